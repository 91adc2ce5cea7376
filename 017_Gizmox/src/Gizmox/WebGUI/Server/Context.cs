using System;
using System.Web;
using System.Collections.Generic;
using System.Configuration;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// The context of a request: its request, response, session, the application's forms and
    /// the dialogs to show on the page.
    /// </summary>
    public class Context : IContext, IContextCommongDialogHandler
    {
        #region Members

        private HttpContext mobjHttpContext;
        private Request mobjRequest;
        private Response mobjResponse;
        private Session mobjSession;
        private List<ICommonDialog> mobjDialogs = new List<ICommonDialog>();

        #endregion

        #region Ctor

        public Context(HttpContext objHttpContext)
        {
            mobjHttpContext = objHttpContext;
            mobjRequest = new Request(objHttpContext.Request);
            mobjResponse = new Response(objHttpContext.Response);
            mobjSession = new Session(objHttpContext.Session);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the WebGUI section of web.config.
        /// </summary>
        public static Config Config
        {
            get
            {
                Config objConfig = ConfigurationManager.GetSection("WebGUI") as Config;
                return objConfig != null ? objConfig : new Config();
            }
        }

        public HttpContext HttpContext
        {
            get { return mobjHttpContext; }
        }

        public Request Request
        {
            get { return mobjRequest; }
        }

        public Response Response
        {
            get { return mobjResponse; }
        }

        public Session Session
        {
            get { return mobjSession; }
        }

        ISession IContext.Session
        {
            get { return mobjSession; }
        }

        public IServer Server
        {
            get { return new Server(); }
        }

        /// <summary>
        /// Gets or sets the main form of the requested application, kept in the session.
        /// </summary>
        public IForm MainForm
        {
            get { return mobjSession["WebGUI.MainForm." + mobjRequest.Page] as IForm; }
            set { mobjSession["WebGUI.MainForm." + mobjRequest.Page] = value; }
        }

        /// <summary>
        /// Gets or sets the log-on form of the requested application, kept in the session.
        /// </summary>
        public IForm LogonForm
        {
            get { return mobjSession["WebGUI.LogonForm." + mobjRequest.Page] as IForm; }
            set { mobjSession["WebGUI.LogonForm." + mobjRequest.Page] = value; }
        }

        /// <summary>
        /// Gets the requested page (the application's code).
        /// </summary>
        public string CurrentPage
        {
            get { return mobjRequest.Page; }
        }

        /// <summary>
        /// Gets the current theme: the one the Themes section selects, else the first; null
        /// when none is configured.
        /// </summary>
        public Theme CurrentTheme
        {
            get
            {
                Theme[] arrThemes = Config.Themes;
                if (arrThemes.Length == 0)
                {
                    return null;
                }
                string strSelected = Config.GetSection("Themes").GetAttribute("Selected");
                foreach (Theme objTheme in arrThemes)
                {
                    if (objTheme.Name == strSelected)
                    {
                        return objTheme;
                    }
                }
                return arrThemes[0];
            }
        }

        /// <summary>
        /// Gets the dialogs (message boxes) to show on the page written for this request.
        /// </summary>
        public List<ICommonDialog> Dialogs
        {
            get { return mobjDialogs; }
        }

        #endregion

        #region Methods

        public void ShowDialog(ICommonDialog objCommonDialog, IForm objOwner, EventHandler objCloseHandler, EventHandler objDirectHandler)
        {
            mobjDialogs.Add(objCommonDialog);
        }

        /// <summary>
        /// Gets a variable of the context that a page resource names (%Name%): CurrentPage; an
        /// unknown name gives an empty string.
        /// </summary>
        public virtual string GetContextVariable(string strVariableName)
        {
            return strVariableName == "CurrentPage" ? CurrentPage : string.Empty;
        }

        /// <summary>
        /// Gets the name by which the client calls a member of a component.
        /// </summary>
        protected virtual string GetComponentMethod(IRegisteredComponent objComponent, string strMember)
        {
            return strMember;
        }

        #endregion
    }
}
