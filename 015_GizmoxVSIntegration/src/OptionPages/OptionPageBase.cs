using System.ComponentModel;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Gizmox.VSIntegration.OptionPages
{
    /// <summary>
    ///   Defines a base class for option pages.
    /// </summary>
    public class OptionPageBase : DialogPage
    {
        /// <summary>
        ///   Gets the Window.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                // A new panel is created on every read of Window. It sits at the top-left and
                // keeps a link back to this page.
                OptionPagePanelBase objPanel = CreateOptionPagePanel();
                objPanel.Location = new System.Drawing.Point(0, 0);
                objPanel.OptionsPage = this;
                return objPanel;
            }//propgett
        }//property

        #region Protected methods

        /// <summary>
        ///   Creates the Option Page Panel.
        /// </summary>
        protected virtual OptionPagePanelBase CreateOptionPagePanel()
        {
            // Subclasses override this to supply their own panel; otherwise the base panel is
            // used.
            return new OptionPagePanelBase();
        }//method

        #endregion
    }//class
}//namespace
