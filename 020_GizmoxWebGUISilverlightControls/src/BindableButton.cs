using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Gizmox.WebGUI.Silverlight.Communication.Convertors;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// The theme name picks the button template; subclasses pass their own name.
    /// </summary>
    [TemplateTheme("ButtonStyle")]
    public class BindableButton : Button, IBindableControl, ITabableControl
    {
        #region C'tors

        /// <summary>
        /// Initializes a new instance of the <see cref="BindableButton"/> class.
        /// </summary>
        public BindableButton()
        {
            ThemeManager.ApplyTheme(this);
        }

        #endregion

        #region Overriden Event Handling
        /// <summary>
        /// Invoked when an unhandled <see cref="E:System.Windows.Controls.Primitives.ButtonBase.Click"/> routed event reaches an element in its route that is derived from this class. Implement this method to add class handling for this event.
        /// </summary>
        protected override void OnClick()
        {
            //call the base implementation which would create the click event and then raise it
            base.OnClick();

            //fires the global click handler which traverses the visual tree for popup related clicks
            PopupManager.SendClick(this);

            //try to raise a click event since the base implementation mimics a browser behavior
            //which does not fire a real click event before there is a postback
            if (BindingManager.IsBinded(this))
            {
                // A client-side invocation, when it runs, replaces both the server click and the
                // drop-down. Unbound buttons send nothing at all.
                if (!BindingManager.ExecuteClienInvocation(this))
                {
                    //gets if there is a drop down menu defined for this button
                    string dropDownMenu = BindingManager.GetAttribute(this, "DD", "");
                    //if not ther is no drop down menu
                    if (string.IsNullOrEmpty(dropDownMenu))
                    {
                        //create the click event
                        BindingManager.CreateClickEvent(this);

                        //force the send of the client changes
                        BindingManager.RaiseEvents();
                    }
                    else
                    {
                        //show the context menu in a drop down like behavior
                        BindableContextMenu.ShowDropDownInternal(this);
                    }
                }
            }
        }
        #endregion

        #region IBindableControl Members

        /// <summary>
        /// Binds the control to its state.
        /// </summary>
        void IBindableControl.Bind()
        {
            //bind the control
            this.ApplyBindings();
        }

        /// <summary>
        /// Applies the bindings between the control's dependency properties and the control state.
        /// </summary>
        protected virtual void ApplyBindings()
        {
            // Set control binding delegate
            BindingManager.SetDelegate(this, typeof(ButtonBindingDelegate));

            //create a bindable image text content object which wraps the 
            //properties on which we want to inforce binding
            BindableImageTextContent objImageTextContent = new BindableImageTextContent();
            // The image and text are placed inside a separate content object, so setting this
            // content replaces anything the button held before.
            objImageTextContent.SetBinding(BindableImageTextContent.TextProperty, new Binding("Text"));
            objImageTextContent.SetBinding(BindableImageTextContent.ImageProperty, new Binding("Image"));
            objImageTextContent.SetBinding(BindableImageTextContent.LayoutProperty, new Binding("Delegate.TextImageRelation"));
            objImageTextContent.SetBinding(BindableImageTextContent.TextHorizontalAlignmentProperty, new Binding("Delegate.HorizontalTextAlignment"));
            objImageTextContent.SetBinding(BindableImageTextContent.TextVerticalAlignmentProperty, new Binding("Delegate.VerticalTextAlignment"));
            objImageTextContent.SetBinding(BindableImageTextContent.ImageHorizontalAlignmentProperty, new Binding("Delegate.HorizontalImageAlignment"));
            objImageTextContent.SetBinding(BindableImageTextContent.ImageVerticalAlignmentProperty, new Binding("Delegate.VerticalImageAlignment"));

            //set the content
            Content = objImageTextContent;
        }

        #endregion

        #region Layout

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call  <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // The font and cursor are applied after the template so they reach the templated
            // parts.
            base.OnApplyTemplate();

            // Apply the font
            BindingManager.ApplyFont(this);
            // Apply the cursor
            BindingManager.ApplyCursor(this);
        }
        #endregion

        #region ITabableControl Members

        /// <summary>
        /// Gets a value indicating whether the element is enabled in the user interface (UI).
        /// </summary>
        /// <returns>
        /// true if the element is enabled; otherwise, false.
        /// </returns>
        bool ITabableControl.Enabled()
        {
            // This always reports true, whatever IsEnabled says.
            return true;
        }

        /// <summary>
        /// Sets input focus to a <see cref="T:System.Windows.Controls.Control"/>.
        /// </summary>
        void ITabableControl.Focus()
        {
            this.Focus();
        }

        #endregion


        /// <summary>
        /// Holds the client binding delegate
        /// </summary>
        public class ButtonBindingDelegate : BindingDelegate
        {
            /// <summary>
            /// Gets the text image relation
            /// </summary>
            /// <value>The text image relation.</value>
            public BindableTextImageRelation TextImageRelation
            {
                get
                {
                    // The attribute is read as a double and cast to the enum through int; a
                    // missing attribute gives value 0.
                    return (BindableTextImageRelation)(int)GetValue("TIR", 0d);
                }

            }

            /// <summary>
            /// Gets the horizontal image alignment.
            /// </summary>
            /// <value>The horizontal image alignment.</value>
            public HorizontalAlignment HorizontalImageAlignment
            {
                get
                {
                    // IA holds one combined alignment, so both the horizontal and the vertical
                    // image properties are read from it.
                    return AlignmentConvertor.ConvertToHorizontalAlignment(GetValue("IA", "MiddleCenter"));
                }
            }
            /// <summary>
            /// Gets the vertical image alignment.
            /// </summary>
            /// <value>The vertical image alignment.</value>
            public VerticalAlignment VerticalImageAlignment
            {
                get
                {
                    return AlignmentConvertor.ConvertToVerticalAlignment(GetValue("IA", "MiddleCenter"));
                }
            }

            /// <summary>
            /// Gets the horizontal text alignment.
            /// </summary>
            /// <value>The horizontal text alignment.</value>
            public HorizontalAlignment HorizontalTextAlignment
            {
                get
                {
                    return AlignmentConvertor.ConvertToHorizontalAlignment(GetValue("TA", "MiddleCenter"));
                }
            }
            /// <summary>
            /// Gets the vertical text alignment.
            /// </summary>
            /// <value>The vertical text alignment.</value>
            public VerticalAlignment VerticalTextAlignment
            {
                get
                {
                    return AlignmentConvertor.ConvertToVerticalAlignment(GetValue("TA", "MiddleCenter"));
                }
            }

            /// <summary>
            /// Called when [attribute change].
            /// </summary>
            /// <param name="strAttribute">The STR attribute.</param>
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);

                // Each server attribute code is re-raised under the delegate property names bound
                // in ApplyBindings, so those bindings refresh.
                if (strAttribute == "TIR")
                {
                    //notifies that the text image relation changed
                    OnAttributeChange("TextImageRelation");
                }
                else if (strAttribute == "TA")
                {
                    //notifies that the text alignment changed
                    OnAttributeChange("VerticalTextAlignment");
                    // TA feeds both text alignment properties, so both have to be raised.
                    OnAttributeChange("HorizontalTextAlignment");
                }
                else if (strAttribute == "IA")
                {
                    //notifies that the image alignment changed
                    OnAttributeChange("HorizontalImageAlignment");
                    // IA feeds both image alignment properties, so both have to be raised.
                    OnAttributeChange("VerticalImageAlignment");
                }
            }

        }

    }
}
