/*
 * Shows a list box item whose values come from a server-side component state through a binding
 * delegate. The constructor registers BindableColorListBoxItemDelegate with BindingManager. That
 * delegate reads the state's text and offers it both unchanged and converted to a color string.
 * When the state reports a change to its "TX" attribute, the delegate raises a change notification
 * for Text so bindings on it refresh.
 */
using System.Windows;
using Gizmox.WebGUI.Silverlight;
using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using Gizmox.WebGUI.Common;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a custom extended BindableListBoxItem with color binding support.
    /// </summary>
    public class BindableColorListBoxItem : BindableListBoxItem
    {

        #region Declarations

        public static readonly DependencyProperty ItemColorProperty;

        #endregion

        #region Constructors

        public BindableColorListBoxItem()
        {
            // Binding mechanism
            this.DataContext = null;
            BindingManager.SetDelegate(this, typeof(BindableColorListBoxItemDelegate));

        }
        #endregion

        #region Class - BindableColorListBoxItemDelegate

        public class BindableColorListBoxItemDelegate : BindingDelegate
        {
            #region Constructors

            public BindableColorListBoxItemDelegate()
            {
            }
            #endregion

            #region Class - BindableColorListBoxItemDelegate - Properties

            /// <summary>
            /// Gets the item Color.
            /// </summary>
            public string ItemColor
            {
                get
                {
                    // The state text is read as an HTML color string through ColorConvertor, and
                    // the string form of the resulting color is returned.
                    return ColorConvertor.FromHtml(this.State.Text).ToString();
                }
            }


            /// <summary>
            /// Gets the item's text
            /// </summary>
            public string Text
            {
                get
                {
                    return this.State.Text;
                }
            }

            #endregion

            #region Class - BindableColorListBoxItemDelegate - Methods

            /// <summary>
            /// Handle attribute changes.
            /// Maps state attribute values to delegate properties.
            /// </summary>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);
                // Only the "TX" attribute is mapped here, and it is announced as a change of Text;
                // every other attribute is left to the base handling above.
                if (strAttribute == "TX")
                {
                    this.OnPropertyChanged("Text");
                }
            }
            #endregion

        }
        #endregion
    }
}
