using System;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using System.Runtime.InteropServices;

namespace Gizmox.VSIntegration.PropertyPages
{
    /// <summary>
    /// Manages the property page for customizing your application package.
    /// </summary>
    [Guid("DB4EDAF6-4169-4b81-982D-B27ECA3B8DCB")]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class VWGDeploymentPropertyPage : VWGConfigPropertyPageBase
    {
        #region Protected Members

        /// <summary>
        /// Gets the title text for the tab itself  
        /// </summary>
        protected override string Title
        {
            // Caption shown on this property page's tab.
            get { return "Deployment"; }
        }

        /// <summary>
        /// Gets the <see cref="System.Type"/> of the <see cref="UserControl"/> that is the actual UI of the property page.
        /// </summary>
        protected override Type ControlType
        {
            // The UserControl type that forms this page's UI. Changing it changes the panel shown
            // for the deployment settings.
            get { return typeof(VWGDeploymentPropertyPagePanel); }
        }

        #endregion
    }
}
