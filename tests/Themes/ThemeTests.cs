using System;
using System.IO;
using System.Web;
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
                Context objContext = new Context(new HttpContext(new HttpRequest("MainForm.wgx", "http://127.0.0.1/MainForm.wgx", ""), new HttpResponse(TextWriter.Null)));
                return objContext.CurrentTheme.Name + " " + objContext.CurrentTheme.Instance.GetType().FullName;
            }
        }

        private static string CurrentThemeWhenSelected(string strSelected)
        {
            string strConfig = Path.GetTempFileName();
            File.WriteAllText(strConfig, "<configuration><configSections><section name=\"WebGUI\" type=\"Gizmox.WebGUI.Server.Config, Gizmox.WebGUI.Server\" /></configSections>" +
                "<WebGUI><Themes Selected=\"" + strSelected + "\">" +
                "<Theme Name=\"Vista\" Assembly=\"Gizmox.WebGUI.Forms.Themes.Vista, Gizmox.WebGUI.Forms.Themes\" />" +
                "<Theme Name=\"Gmail\" Assembly=\"Gizmox.WebGUI.Forms.Themes.Gmail, Gizmox.WebGUI.Forms.Themes\" />" +
                "</Themes></WebGUI></configuration>");
            AppDomainSetup objSetup = new AppDomainSetup();
            objSetup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            objSetup.ConfigurationFile = strConfig;
            AppDomain objDomain = AppDomain.CreateDomain("Themes", null, objSetup);
            try
            {
                return ((Probe)objDomain.CreateInstanceAndUnwrap(typeof(Probe).Assembly.FullName, typeof(Probe).FullName)).CurrentTheme();
            }
            finally
            {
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
