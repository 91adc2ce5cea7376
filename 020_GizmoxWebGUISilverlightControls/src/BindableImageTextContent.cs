/*
 * A Silverlight templated control that places an image and a text block in the cells of a
 * two-by-two grid taken from its template. OnApplyTemplate looks up the named image, text, row and
 * column parts, then UpdateVisualLayout assigns grid cells and spans from Layout and sizes the
 * rows and columns from the two text alignments. Layout and both text alignment properties share
 * one change callback that reruns UpdateVisualLayout, so changing any of them rearranges the grid
 * at once. The other properties have no callback here, and changing them does not rerun the
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Browser;
using System.Windows.Media;

namespace Gizmox.WebGUI.Silverlight.Controls
{
	/// <summary>
	/// A control whose look comes from a default style keyed by its own type, which must supply the
	/// named parts read in OnApplyTemplate.
	/// </summary>
	public class BindableImageTextContent : Control
	{
		/// <summary>
		/// Identifies the ImageMargin property
		/// </summary>
		public static DependencyProperty ImageMarginProperty = DependencyProperty.Register(
			"ImageMargin",
			typeof(Thickness),
			typeof(BindableImageTextContent),
			null);

		/// <summary>
		/// Identifies the Image property
		/// </summary>
		public static DependencyProperty ImageProperty = DependencyProperty.Register(
			"Image",
			typeof(ImageSource),
			typeof(BindableImageTextContent),
			null);

		/// <summary>
		/// Identifies the Layout property
		/// </summary>
		public static DependencyProperty LayoutProperty = DependencyProperty.Register(
			"Layout",
			typeof(BindableTextImageRelation),
			typeof(BindableImageTextContent),
			new PropertyMetadata(OnLayoutPropertyChanged));

		/// <summary>
		/// Identifies the TextHorizontalAlignment property
		/// </summary>
		public static DependencyProperty TextHorizontalAlignmentProperty = DependencyProperty.Register(
			"TextHorizontalAlignment",
			typeof(HorizontalAlignment),
			typeof(BindableImageTextContent),
			new PropertyMetadata(OnLayoutPropertyChanged));


		/// <summary>
		/// Identifies the TextVerticalAlignment property
		/// </summary>
		public static DependencyProperty TextVerticalAlignmentProperty = DependencyProperty.Register(
			"TextVerticalAlignment",
			typeof(VerticalAlignment),
			typeof(BindableImageTextContent),
			new PropertyMetadata(OnLayoutPropertyChanged));

		/// <summary>
		/// Identifies the ImageHorizontalAlignment property
		/// </summary>
		public static DependencyProperty ImageHorizontalAlignmentProperty = DependencyProperty.Register(
			"ImageHorizontalAlignment",
			typeof(HorizontalAlignment),
			typeof(BindableImageTextContent),
			null);


		/// <summary>
		/// Identifies the ImageVerticalAlignment property
		/// </summary>
		public static DependencyProperty ImageVerticalAlignmentProperty = DependencyProperty.Register(
			"ImageVerticalAlignment",
			typeof(VerticalAlignment),
			typeof(BindableImageTextContent),
			null);

		/// <summary>
		/// Identifies the TextMargin property
		/// </summary>
		public static DependencyProperty TextMarginProperty = DependencyProperty.Register(
			"TextMargin",
			typeof(Thickness),
			typeof(BindableImageTextContent),
			null);



		/// <summary>
		/// Identifies the Text property
		/// </summary>
		public static DependencyProperty TextProperty = DependencyProperty.Register(
			"Text",
			typeof(string),
			typeof(BindableImageTextContent),
			null);


		/// <summary>
		/// Template parts, null until OnApplyTemplate runs, and left null when the template has no
		/// part of that name or it has a different type.
		/// </summary>
		private Image mobjImage = null;
		private TextBlock mobjText = null;
		private ColumnDefinition mobjFirstColumn = null; 
		private ColumnDefinition mobjSecondColumn = null;
		private RowDefinition mobjFirstRow = null; 
		private RowDefinition mobjSecondRow = null ;


		/// <summary>
		/// Setting Layout and the text alignments here can raise the layout callback, but no
		/// template parts exist yet, so UpdateVisualLayout does nothing until OnApplyTemplate.
		/// </summary>
		public BindableImageTextContent()
		{
			this.DefaultStyleKey = typeof(BindableImageTextContent);
			this.Layout = BindableTextImageRelation.ImageBeforeText;
			this.HorizontalTextAlignment = HorizontalAlignment.Center;
			this.VerticalTextAlignment = VerticalAlignment.Center;

		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}



		public BindableTextImageRelation Layout
		{
			get { return (BindableTextImageRelation)GetValue(LayoutProperty); }
			set { SetValue(LayoutProperty, value); }
		}



		public HorizontalAlignment HorizontalTextAlignment
		{
			get { return (HorizontalAlignment)GetValue(TextHorizontalAlignmentProperty); }
			set { SetValue(TextHorizontalAlignmentProperty, value); }
		}

		public VerticalAlignment VerticalTextAlignment
		{
			get { return (VerticalAlignment)GetValue(TextVerticalAlignmentProperty); }
			set { SetValue(TextVerticalAlignmentProperty, value); }
		}

		public HorizontalAlignment HorizontalImageAlignment
		{
			get { return (HorizontalAlignment)GetValue(ImageHorizontalAlignmentProperty); }
			set { SetValue(ImageHorizontalAlignmentProperty, value); }
		}

		public VerticalAlignment VerticalImageAlignment
		{
			get { return (VerticalAlignment)GetValue(ImageVerticalAlignmentProperty); }
			set { SetValue(ImageVerticalAlignmentProperty, value); }
		}

		public ImageSource Image
		{
			get { return (ImageSource)GetValue(ImageProperty); }
			set { SetValue(ImageProperty, value); }
		}

		public Thickness ImageMargin
		{
			get { return (Thickness)GetValue(ImageMarginProperty); }
			set { SetValue(ImageMarginProperty, value); }
		}

		public Thickness TextMargin
		{
			get { return (Thickness)GetValue(TextMarginProperty); }
			set { SetValue(TextMarginProperty, value); }
		}

		/// <summary>
		/// Static callback registered by Layout and both text alignment properties; a sender that
		/// is not this control is ignored.
		/// </summary>
		private static void OnLayoutPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			BindableImageTextContent oValue = d as BindableImageTextContent;
			if (oValue != null)
			{
				oValue.UpdateVisualLayout();
			}
		}


		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			// GetTemplateChild gives null for a missing name, and the as-casts give null for a
			// part of another type; UpdateVisualLayout checks for these nulls.
			mobjImage = GetTemplateChild("ImageElement") as Image;
			mobjText = GetTemplateChild("TextElement") as TextBlock;

			mobjFirstColumn = GetTemplateChild("FirstColumn_Element") as ColumnDefinition;
			mobjSecondColumn = GetTemplateChild("SecondColumn_Element") as ColumnDefinition;
			mobjFirstRow = GetTemplateChild("FirstRow_Element") as RowDefinition;
			mobjSecondRow = GetTemplateChild("SecondRow_Element") as RowDefinition;

			// Applies the current Layout and alignments once the parts exist, because changes made
			// before this point found no parts to move.
			this.UpdateVisualLayout();
		}


		private void UpdateVisualLayout()
		{
			// Without both the image and the text parts there is nothing to place, so the method
			// returns with no change.
			if ((mobjImage != null) && (mobjText != null))
			{
				// Each layout puts image and text in separate cells of a two-by-two grid, except
				// Overlay, which puts both in cell (0,0) and lets the image span both rows and
				// both columns so the text sits on top of it. The spans of an earlier layout are
				// cleared first, as this runs again whenever the layout changes.
				Grid.SetRowSpan(mobjImage, 1);
				Grid.SetColumnSpan(mobjImage, 1);
				switch (this.Layout)
				{
					// Image in row 0 spanning both columns, text below it in row 1, column 0.
					case BindableTextImageRelation.ImageAboveText:
						Grid.SetColumn(mobjImage, 0);
						Grid.SetRow(mobjImage, 0);
						Grid.SetColumn(mobjText, 0);
						Grid.SetRow(mobjText, 1);
						Grid.SetColumnSpan(mobjImage, 2);

						break;
					// Image in column 0 spanning both rows, text in column 1, row 0.
					case BindableTextImageRelation.ImageBeforeText:
						Grid.SetColumn(mobjImage, 0);
						Grid.SetRow(mobjImage, 0);
						Grid.SetColumn(mobjText, 1);
						Grid.SetRow(mobjText, 0);
						Grid.SetRowSpan(mobjImage, 2);

						break;
					case BindableTextImageRelation.Overlay:
						Grid.SetColumn(mobjImage, 0);
						Grid.SetRow(mobjImage, 0);
						Grid.SetColumn(mobjText, 0);
						Grid.SetRow(mobjText, 0);
						Grid.SetRowSpan(mobjImage, 2);
						Grid.SetColumnSpan(mobjImage, 2);

						break;
					// Text in cell (0,0), image in row 1 spanning both columns.
					case BindableTextImageRelation.TextAboveImage:
						Grid.SetColumn(mobjText, 0);
						Grid.SetRow(mobjText , 0);
						Grid.SetColumn(mobjImage, 0);
						Grid.SetRow(mobjImage, 1);
						Grid.SetColumnSpan(mobjImage, 2);

						break;
					// Mirror of ImageBeforeText: image in column 1 spanning both rows, text in
					// column 0. A Layout value that matches no case keeps the earlier cells, but
					// with the image spans reset to one.
					case BindableTextImageRelation.TextBeforeImage:
						Grid.SetColumn(mobjImage, 1);
						Grid.SetRow(mobjImage, 0);
						Grid.SetColumn(mobjText, 0);
						Grid.SetRow(mobjText, 0);
						Grid.SetRowSpan(mobjImage, 2);

						break;
				}

				// Row and column sizing runs only when the second column and second row were found
				// in the template.
				if ((mobjSecondColumn !=null) && (mobjSecondRow != null))
				{
					// Sizes of an earlier layout or alignment are set back to a star first.
					mobjFirstRow.Height = new GridLength(1, GridUnitType.Star);
					mobjSecondRow.Height = new GridLength(1, GridUnitType.Star);
					mobjFirstColumn.Width = new GridLength(1, GridUnitType.Star);
					mobjSecondColumn.Width = new GridLength(1, GridUnitType.Star);

					// An Auto row shrinks to its content while the other, still a star, takes all
					// the space that is left. Bottom makes the second row Auto and Top makes the
					// first row Auto. Any other value, such as Stretch, keeps both rows as equal
					// stars.
					switch (this.VerticalTextAlignment)
					{
							case VerticalAlignment.Bottom :
							mobjSecondRow.Height = GridLength.Auto;
							break;
							case VerticalAlignment.Center :
							// For the stacked layouts the first row becomes Auto. For Overlay and
							// the side-by-side layouts the second row becomes Auto. For example,
							// ImageAboveText with Center gives row 0 Auto and row 1 a star.
							if (
								(Layout == BindableTextImageRelation.ImageAboveText) || 
								(Layout == BindableTextImageRelation.TextAboveImage) 
								)
							{
								mobjFirstRow.Height = GridLength.Auto;
							}
							else if (Layout == BindableTextImageRelation.Overlay)
							{
								mobjSecondRow.Height = GridLength.Auto;
							}
							else
							{
								mobjSecondRow.Height = GridLength.Auto;
							}
							
							break;
							case VerticalAlignment.Top :
							mobjFirstRow.Height = GridLength.Auto;
							break;
					}



					// Same scheme for columns: Left makes the first column Auto and Right the
					// second, while Stretch keeps both as equal stars.
					switch (this.HorizontalTextAlignment)
					{
							case HorizontalAlignment.Center :
							// For the side-by-side layouts the first column becomes Auto.
							// Otherwise, for Overlay and the stacked layouts, the second column
							// becomes Auto. For example, TextBeforeImage with Center gives column
							// 0 Auto and column 1 a star.
							if (
								(Layout == BindableTextImageRelation.ImageBeforeText) || 
								(Layout == BindableTextImageRelation.TextBeforeImage) 
								)
							{
								mobjFirstColumn.Width = GridLength.Auto;
							}
							else if (Layout== BindableTextImageRelation.Overlay)
							{
								mobjSecondColumn.Width = GridLength.Auto;
							}
							else
							{
								mobjSecondColumn.Width = GridLength.Auto;
							}

							break;
							case HorizontalAlignment.Left :
							mobjFirstColumn.Width = GridLength.Auto;
							break;
							case HorizontalAlignment.Right :
							mobjSecondColumn.Width = GridLength.Auto;
							break;
					}
				}


			}
		}
	}
}
