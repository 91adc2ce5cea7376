/*
 * Displays text bound from state and positions it using a text-alignment attribute. The
 * constructor applies the theme, attaches a LabelDelegate, and binds Content to Text, Background
 * to Background, and the content alignments to the delegate's properties. The delegate reads one
 * combined alignment attribute and splits it into a horizontal part and a vertical part through
 * AlignmentConvertor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Gizmox.WebGUI.Silverlight.Communication.Convertors;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    public class BindableLabel : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BindableLabel"/> class.
        /// </summary>
        public BindableLabel()
            : base()
        {
            ThemeManager.ApplyTheme(this);

            // The delegate is attached before the bindings below; their Delegate.* paths name
            // LabelDelegate's two alignment properties.
            BindingManager.SetDelegate(this, typeof(LabelDelegate));

            this.SetBinding(BindableLabel.ContentProperty, new Binding("Text"));
            // These bindings set the content alignment, so they place the text inside the label,
            // not the label inside its parent.
            this.SetBinding(BindableLabel.HorizontalContentAlignmentProperty, new Binding("Delegate.HorizontalAlignment"));
            this.SetBinding(BindableLabel.VerticalContentAlignmentProperty, new Binding("Delegate.VerticalAlignment"));
            this.SetBinding(BindableLabel.BackgroundProperty, new Binding("Background"));

        }
        #endregion Constructor

        #region LabelDelegate Class
        /// <summary>
        /// Represents the delegated binding for the <see cref="BindableLabel"/> control.
        /// </summary>
        public class LabelDelegate : BindingDelegate
        {
            #region Delegated Properties

            #region HorizontalAlignment
            /// <summary>
            /// Gets the horizontal alignment.
            /// </summary>
            /// <value>The horizontal alignment.</value>
            public HorizontalAlignment HorizontalAlignment
            {
                get
                {
                    // TA holds one value for both axes, and MiddleCenter is used when it is
                    // absent. VerticalAlignment reads the same attribute and default, so the two
                    // axes always come from one value.
                    return AlignmentConvertor.ConvertToHorizontalAlignment(this.GetValue("TA", "MiddleCenter"));
                }
            }

            #endregion HorizontalAlignment

            #region VerticalAlignment
            /// <summary>
            /// Gets the vertical alignment.
            /// </summary>
            /// <value>The vertical alignment.</value>
            public VerticalAlignment VerticalAlignment
            {
                get
                {
                    return AlignmentConvertor.ConvertToVerticalAlignment(this.GetValue("TA", "MiddleCenter"));
                }
            }

            #endregion VerticalAlignment

            #endregion Delegated Properties
        }
        #endregion LabelDelegate Class
    }
}
