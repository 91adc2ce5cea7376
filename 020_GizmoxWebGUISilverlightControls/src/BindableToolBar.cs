/*
 * Builds a toolbar whose items come from the bound state's "Controls" collection. Each item is
 * wrapped in a BindableToolBarItem and bound as it is prepared. The toolbar delegate maps the "S"
 * attribute to an appearance: Normal when the attribute is empty or missing, Flat otherwise. That
 * attribute drives the "Flat" and "Normal" visual states through AppearanceProperty's change
 * callback. OnApplyTemplate sets the initial state without transitions, because the callback does
 * not fire while the value is still the default.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.State;
using Gizmox.WebGUI.Silverlight.Drawing;
using Gizmox.WebGUI.Silverlight.Common;
using Gizmox.WebGUI.Silverlight.Common.Types;
using Gizmox.WebGUI.Silverlight.Common.Interfaces;
using Gizmox.WebGUI.Silverlight.Common.Enum;
using System.Windows.Markup;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// Represents a bindable ToolBar control.
    /// </summary>
    [TemplateTheme("ToolBarStyle")]
    public class BindableToolBar
        : BindableItemsControl
    {
        /// <summary>
        /// Bound one-way to "Delegate.Appearance" and registered in the static constructor with a
        /// callback that switches the visual state.
        /// </summary>
        public static readonly DependencyProperty AppearanceProperty;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of BindableToolBar.
        /// </summary>
        public BindableToolBar()
        {
            DefaultStyleKey = typeof(BindableToolBar);
            ThemeManager.ApplyTheme(this);
            RTLSupport.SetIsLayout(this);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Applies the bindings to the control.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // The delegate is set before the bindings that read "Delegate.Appearance".
            BindingManager.SetDelegate(this, typeof(ToolBarBindingDelegate));
            this.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Controls"));
            this.SetBinding(AppearanceProperty, new Binding("Delegate.Appearance"));
        }
        /// <summary>
        /// Instructs the framework to the Apply template.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ChangeVisualStates(false);
        }
        /// <summary>
        /// Changes visual states.
        /// </summary>
        /// <param name="blnUserTransitions"></param>
        private void ChangeVisualStates(bool blnUserTransitions)
        {
            // Any appearance other than Flat maps to the "Normal" state.
            if (this.Appearance == BindableToolBarAppearance.Flat)
            {
                VisualStates.GoToState(this, blnUserTransitions, "Flat");
            }
            else
            {
                VisualStates.GoToState(this, blnUserTransitions, "Normal");
            }
        }

        #endregion

        #region Overriden Methods

        /// <summary>
        /// Creates a new ToolBarItem container.
        /// </summary>
        /// <returns></returns>
        protected override DependencyObject GetContainerForItemOverride()
        {
            // Each generated container is marked as RTL content so that it follows the toolbar's
            // layout direction.
            BindableToolBarItem objToolBarItem = new BindableToolBarItem();
            RTLSupport.SetIsContent(objToolBarItem);
            return objToolBarItem;
        }
        /// <summary>
        /// Returns a value indicating whether the specified item is a ToolBarItem.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            // Items that are already toolbar items are used directly, with no extra container.
            return (item is BindableToolBarItem);
        }
        /// <summary>
        /// Prepares the element for the ToolBarItem.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="item"></param>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // Binding happens here, once the item has its data, rather than in the container
            // factory.
            BindableToolBarItem objToolBarItem = element as BindableToolBarItem;
            if (objToolBarItem != null)
            {
                ((IBindableControl)objToolBarItem).Bind();
            }
        }

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the ToolBar appearance.
        /// </summary>
        public BindableToolBarAppearance Appearance
        {
            get { return (BindableToolBarAppearance)this.GetValue(AppearanceProperty); }
        }
        #endregion

        #region Binding Delegates

        /// <summary>
        /// Defines the ToolBarBindingDelegate type.
        /// </summary>
        public class ToolBarBindingDelegate
            : BindingDelegate
        {
            /// <summary>
            /// Gets the ToolBar appearance.
            /// </summary>
            public BindableToolBarAppearance Appearance
            {
                get {
                    // For example, an "S" of "" yields Normal, and any other value yields Flat.
                    if (this.GetValue<String>("S", "") == ""){
                        return BindableToolBarAppearance.Normal; 
                    }else{
                        return BindableToolBarAppearance.Flat;
                    }
                }
            }
            protected override void OnAttributeChange(string strAttribute)
            {
                base.OnAttributeChange(strAttribute);
                // Only "S" affects Appearance. Raising the notification lets the binding push the
                // new value into AppearanceProperty, whose callback then animates to the new
                // state.
                if (strAttribute == "S")
                {
                    this.OnPropertyChanged("Appearance");
                }
            }

        }

        #endregion
        static BindableToolBar()
        {
            // The callback passes true, so changes after load use transitions; the first state is
            // set in OnApplyTemplate with false.
            AppearanceProperty = DependencyProperty.Register("Appearance", typeof(BindableToolBarAppearance), typeof(BindableToolBar), new PropertyMetadata(default(BindableToolBarAppearance), (d, e) => ((BindableToolBar)d).ChangeVisualStates(true)));
        }
    }
}
