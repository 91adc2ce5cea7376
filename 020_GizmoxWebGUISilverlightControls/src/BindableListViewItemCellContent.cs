using System.Windows;
using System.Windows.Media;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a Silverlight list view item cell.
    /// </summary>
    [TemplateTheme("ListViewItemCellContentStyle")]
	public partial class BindableListViewItemCellContent : BindableControl
	{
        /// <summary>
        /// The Text dependency property
        /// </summary>
		public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
			"Text", typeof(string), typeof(BindableListViewItemCellContent), null);
        /// <summary>
        /// The Image dependency property
        /// </summary>
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register(
			"Image", typeof(ImageSource), typeof(BindableListViewItemCellContent), null);

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableListViewItemCellContent"/> class.
        /// </summary>
        public BindableListViewItemCellContent()
		{
			// Uses the cell content style.
			DefaultStyleKey = typeof(BindableListViewItemCellContent);
		}

		/// <summary>
		/// Text shown in the cell.
		/// </summary>
		public string Text
		{
			get
			{
				return (string)GetValue(TextProperty);
			}
			set
			{
				SetValue(TextProperty, value);
			}
		}

		/// <summary>
		/// Image shown in the cell.
		/// </summary>
		public ImageSource Image
		{
			get
			{
				return (ImageSource)GetValue(ImageProperty);
			}
			set
			{
				SetValue(ImageProperty, value);
			}
		}
	}

    /// <summary>
    /// BindableListViewItemImageCell class.
    /// </summary>
	public class BindableListViewItemImageCell : BindableListViewItemCellContent
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableListViewItemImageCell"/> class.
        /// </summary>
		public BindableListViewItemImageCell()
		{
			// Uses the image cell style instead of the plain cell style.
			DefaultStyleKey = typeof(BindableListViewItemImageCell);
		}
	}
}
