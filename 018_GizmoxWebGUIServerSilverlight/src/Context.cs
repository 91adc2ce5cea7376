/*
 * Extends the base request context to answer Silverlight context variables from the shared client
 * configuration and to write component method references as the component's numeric id and member
 * name. Variable names not handled here fall through to the base implementation. The configuration
 * is fetched from the shared instance on first use and cached in this context.
 */
using System;
using System.Web;

using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Resources;
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Forms;
using Gizmox.WebGUI.Server;
using Gizmox.WebGUI.Server.Configuration;
using Gizmox.WebGUI.Server.Silverlight.Configuration;

namespace Gizmox.WebGUI.Server.Silverlight
{
    /// <summary>
    /// Client WebGUI Context for asp.net
    /// </summary>
    public class Context : global::Gizmox.WebGUI.Server.Context
    {
        private ClientConfig m_objClientConfig;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="objHttpContext"></param>
        public Context(HttpContext objHttpContext)
            : base(objHttpContext)
        {
        }

        public override string GetContextVariable(string strVariableName)
        {
            switch (strVariableName)
            {
                
                // Returns the theme's assembly name without version details, e.g.
                // "Theme.Silverlight".
                case "SilverlightTheme":
                    return ClientConfig.GetThemeAssembly(base.CurrentTheme);
                case "SilverlightXAP":
                    return ClientConfig.Packages.PrimaryPackage;
                case "SilverlightDebugPageName":
                    // Example: page "Form1" with extension ".swgx" gives "Form1.swgx?debug=1".
                    return string.Format("{0}{1}?debug=1", base.CurrentPage, ClientConfig.Extension);
                case "SilverlightExtension":
                    return ClientConfig.Extension;
            }

            return base.GetContextVariable(strVariableName);
        }

        /// <summary>
        /// Produces "id:member". A null component gives id 0, and a member that starts with the
        /// component's type name plus an underscore loses that prefix. Example: a Button with Guid
        /// 42 and member "Button_Click" gives "42:Click"; member "Click" is kept as is.
        /// </summary>
        protected override string GetComponentMethod(IRegisteredComponent objComponent, string strMember)
        {
            long lid = 0;
            if (objComponent != null)
            {
                lid = objComponent.Guid;
                string prefix = string.Format("{0}_", objComponent.GetType().Name);
                if (strMember.StartsWith(prefix))
                {
                    strMember = strMember.Substring(prefix.Length);
                }
            }
            return string.Format("{0}:{1}", lid, strMember);
        }

        private ClientConfig ClientConfig
        {
            get
            {
                if (m_objClientConfig == null)
                {
                    m_objClientConfig = ClientConfig.GetInstance();
                }
                return m_objClientConfig;
            }
        }
    }
}
