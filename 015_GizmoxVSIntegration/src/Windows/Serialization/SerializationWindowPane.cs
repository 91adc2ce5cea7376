/*
 * Hosts the serialization window control in a Visual Studio tool window pane and lets that control
 * reach Visual Studio services through the pane. The control is created on the first read of
 * Window and torn down in Dispose.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Design;

namespace Gizmox.VSIntegration.Windows.Serialization
{
    /// <summary>
    /// The serialization explorer tool window: hosts the SerializationWindow control and hands it
    /// the Visual Studio services.
    /// </summary>
    [Guid("0C3E0A2B-6F55-4C4B-9C35-5C2D7E1B9A61")]
    public class SerializationWindowPane : ToolWindowPane
    {
        #region Members

        /// <summary>
        /// Stays null until Window is first read, and is set back to null when the pane is
        /// disposed.
        /// </summary>
        private SerializationWindow mobjWindow = null;

        #endregion

        #region C'Tor

        public SerializationWindowPane()
            : base(null)
        {
            this.Caption = "Serialization Explorer";
        }

        #endregion

        #region Properties

        /// <summary>The pane's content control.</summary>
        public override IWin32Window Window
        {
            get
            {
                if (mobjWindow == null)
                {
                    // Runs once per pane, passing the pane so the control can call GetVsService.
                    mobjWindow = new SerializationWindow(this);
                }
                return mobjWindow;
            }
        }

        /// <summary>The type service that resolves each project's types.</summary>
        internal DynamicTypeService TypeService
        {
            // The as cast gives null when the service is missing or of another type, so callers
            // must check.
            get { return GetVsService(typeof(DynamicTypeService)) as DynamicTypeService; }
        }

        #endregion

        #region Methods

        /// <summary>Gets a Visual Studio service.</summary>
        internal object GetVsService(Type objServiceType)
        {
            return GetService(objServiceType);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && mobjWindow != null)
            {
                // TerminateWindow runs before Dispose; clearing the field afterwards makes a
                // second Dispose call skip both.
                mobjWindow.TerminateWindow();
                mobjWindow.Dispose();
                mobjWindow = null;
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
