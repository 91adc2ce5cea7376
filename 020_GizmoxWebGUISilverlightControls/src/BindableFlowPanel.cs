using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Gizmox.WebGUI.Silverlight.State;
using PanelType = System.Windows.Controls.Panel;
using Gizmox.WebGUI.Silverlight.Common;

namespace Gizmox.WebGUI.Silverlight.Controls
{
    /// <summary>
    /// A panel whose state is read through BindableFlowPanelDelegate.
    /// </summary>
    public class BindableFlowPanel : BindablePanel
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of BindableFlowPanel.
        /// </summary>
        public BindableFlowPanel()
        {
            DefaultStyleKey = typeof(BindableFlowPanel);
        }
        #endregion

        #region Overriden Properties
        /// <summary>
        ///  Override the DelegateType to specify 
        ///  the delegate class type.
        /// </summary>
        protected override Type DelegateType
        {
            get
            {
                return typeof(BindableFlowPanelDelegate);
            }
        }
        #endregion

        #region Binding Delegates
        /// <summary>
        /// Defines the BindableFlowPanelDelegate type.
        /// </summary>
        public class BindableFlowPanelDelegate
            : BindablePanelDelegate
        {
            /// <summary>
            /// Gets the FlowDirection.
            /// </summary>
            public BindableFlowPanelDirection FlowDirection
            {
                get
                {
                    // Without an "FD" attribute the direction is the enum value 1; the stored
                    // number is cast straight to the enum.
                    return (BindableFlowPanelDirection)this.GetValue("FD", 1d);
                }
            }
        }
        #endregion
    }
}
