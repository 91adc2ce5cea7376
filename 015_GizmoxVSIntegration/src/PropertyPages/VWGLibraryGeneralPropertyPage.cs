using System;
using System.Runtime.InteropServices;

namespace Gizmox.VSIntegration.PropertyPages
{
    /// <summary>
    /// Property page of a library project: the web.config its designers use (project property
    /// ConfigFilePath).
    /// </summary>
    [Guid("3A0E4F6B-2C51-4B8D-A3F2-7E9C1D5B8A24")]
    [ComVisible(true)]
    public class VWGLibraryGeneralPropertyPage : VWGProjectPropertyPageBase
    {
        protected override string Title
        {
            get { return "General"; }
        }

        protected override Type ControlType
        {
            get { return typeof(VWGLibraryGeneralPropertyPagePanel); }
        }
    }
}
