using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio;

namespace Gizmox.VSIntegration.PropertyPages
{
    /// <summary>
    /// VWG property page used to define common preoject properties.
    /// </summary>
    [Guid("74EF2025-0DA6-4ed4-BB4A-462638F0A869")]
	[ComVisible(true)]
	public class VWGGeneralPropertyPage : VWGConfigPropertyPageBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="VWGGeneralPropertyPage"/> class.
		/// </summary>
        public VWGGeneralPropertyPage()
        {
        }

		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
        protected override string Title {
            // Tab title shown for this page.
            get { return "General"; }
        }

		/// <summary>
		/// Gets the type of the control.
		/// </summary>
		/// <value>The type of the control.</value>
        protected override System.Type ControlType {
            // The base page builds a panel of this type as its content.
            get { return typeof(VWGGeneralPropertyPagePanel); }
		}
    }
}
