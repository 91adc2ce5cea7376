/*
 * Adapts the ASP.NET session state to the framework's ISession, reading and writing entries by
 * name.
 */
using System.Web.SessionState;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// The per-user state, kept in the ASP.NET session.
    /// </summary>
    public class Session : ISession
    {
        private HttpSessionState mobjSessionState;

        public Session(HttpSessionState objSessionState)
        {
            mobjSessionState = objSessionState;
        }

        public string SessionID
        {
            get { return mobjSessionState.SessionID; }
        }

        public bool IsLoggedOn
        {
            // An unset or non-bool entry reads as false, so a new session starts logged off; the
            // is check keeps the cast from failing.
            get { return mobjSessionState["WebGUI.IsLoggedOn"] is bool && (bool)mobjSessionState["WebGUI.IsLoggedOn"]; }
            set { mobjSessionState["WebGUI.IsLoggedOn"] = value; }
        }

        public object this[string strName]
        {
            get { return mobjSessionState[strName]; }
            set { mobjSessionState[strName] = value; }
        }
    }
}
