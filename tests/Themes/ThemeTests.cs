/*
 * Checks that the theme named by the Themes element's Selected attribute becomes the current
 * theme. Each check writes a temporary configuration file and creates an application domain that
 * uses it. It then calls Probe inside that domain through a cross-domain proxy, so each selection
 * is read from its own configuration.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using Gizmox.WebGUI.Server;
using Xunit;

namespace Gizmox.Tests.Themes
{
    public class ThemeTests
    {
        /// <summary>Runs in an application domain whose configuration is the given web.config.</summary>
        public class Probe : MarshalByRefObject
        {
            public string CurrentTheme()
            {
                // Once an HttpContext exists, Mono reads the site's web.config instead of this
                // domain's; CurrentTheme reads only the configuration, so no HttpContext is made.
                Context objContext = (Context)FormatterServices.GetUninitializedObject(typeof(Context));
                // Returns the theme's name and its instance's full type name joined by a space,
                // such as "Gmail Gizmox.WebGUI.Forms.Themes.Gmail".
                return objContext.CurrentTheme.Name + " " + objContext.CurrentTheme.Instance.GetType().FullName;
            }
        }

        private static string CurrentThemeWhenSelected(string strSelected)
        {
            string strConfig = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".config");
            File.WriteAllText(strConfig, "<configuration><configSections><section name=\"WebGUI\" type=\"Gizmox.WebGUI.Server.Config, Gizmox.WebGUI.Server\" /></configSections>" +
                "<WebGUI><Themes Selected=\"" + strSelected + "\">" +
                "<Theme Name=\"Vista\" Assembly=\"Gizmox.WebGUI.Forms.Themes.Vista, Gizmox.WebGUI.Forms.Themes\" />" +
                "<Theme Name=\"Gmail\" Assembly=\"Gizmox.WebGUI.Forms.Themes.Gmail, Gizmox.WebGUI.Forms.Themes\" />" +
                "</Themes></WebGUI></configuration>");
            AppDomainSetup objSetup = new AppDomainSetup();
            // The new domain uses this domain's base directory, so it loads the test and framework
            // assemblies from the same place.
            objSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            objSetup.ConfigurationFile = strConfig;
            AppDomain objDomain = AppDomain.CreateDomain("Themes", null, objSetup);
            try
            {
                // The Probe is made in the new domain and only a proxy comes back, so CurrentTheme
                // runs there against that domain's configuration.
                return ((Probe)objDomain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName)).CurrentTheme();
            }
            finally
            {
                // This runs on failure too, so neither the domain nor the temporary file stays
                // behind.
                AppDomain.Unload(objDomain);
                File.Delete(strConfig);
            }
        }

        [Fact]
        public void TheConfiguredThemeIsCreatedAsTheCurrentOneAndAnotherNameSelectsTheOther()
        {
            Assert.Equal("Gmail Gizmox.WebGUI.Forms.Themes.Gmail", CurrentThemeWhenSelected("Gmail"));
            Assert.Equal("Vista Gizmox.WebGUI.Forms.Themes.Vista", CurrentThemeWhenSelected("Vista"));
        }
    }
}
