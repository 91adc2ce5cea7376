using System;
using System.Web;
using Gizmox.WebGUI.Forms;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// Serves a form page (&lt;FormCode&gt;.wgx): shows the application's form, or its log-on form
    /// while the session is not logged on; on a post back applies the posted values and raises
    /// Click on the posted control; drops a closed form and a main form set to null.
    /// </summary>
    public class FormHandler : IHttpHandler
    {
        #region Members

        private Context mobjContext;

        #endregion

        #region Ctor

        public FormHandler(Context objContext)
        {
            mobjContext = objContext;
        }

        #endregion

        #region Methods

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            string strCode = mobjContext.Request.Page;
            Type objFormType = Context.Config.GetApplicationType(strCode);
            if (objFormType == null)
            {
                throw new HttpException(404, "No application " + strCode);
            }
            Type objLogonType = Context.Config.GetLogonType(strCode);

            Form objForm = GetForm(objFormType, objLogonType);
            if (mobjContext.Request.IsPostback && mobjContext.Request["__form"] == objForm.ID)
            {
                ApplyValues(objForm);
                RaiseEvent(objForm, mobjContext.Request["__event"]);

                // A closed form is dropped; a closed log-on form that logged the session on
                // leads to the main form, any other closed form ends the application's page.
                if (objForm.IsClosed)
                {
                    bool blnLogon = objForm == mobjContext.LogonForm;
                    if (blnLogon)
                    {
                        mobjContext.LogonForm = null;
                    }
                    else
                    {
                        mobjContext.MainForm = null;
                    }
                    if (!blnLogon || !mobjContext.Session.IsLoggedOn)
                    {
                        new PageWriter(mobjContext).WriteClosed(objForm, strCode);
                        return;
                    }
                }
                objForm = GetForm(objFormType, objLogonType);
            }
            objForm.Show();
            new PageWriter(mobjContext).Write(objForm, strCode);
        }

        /// <summary>
        /// Gets the form to show, creating it when the session has none.
        /// </summary>
        private Form GetForm(Type objFormType, Type objLogonType)
        {
            if (objLogonType != null && !mobjContext.Session.IsLoggedOn)
            {
                if (mobjContext.LogonForm == null)
                {
                    mobjContext.LogonForm = (Form)Activator.CreateInstance(objLogonType);
                }
                return (Form)mobjContext.LogonForm;
            }
            if (mobjContext.MainForm == null)
            {
                mobjContext.MainForm = (Form)Activator.CreateInstance(objFormType);
            }
            return (Form)mobjContext.MainForm;
        }

        /// <summary>
        /// Applies the posted values (named by control) to the form's text boxes.
        /// </summary>
        private void ApplyValues(Control objControl)
        {
            foreach (Control objChild in objControl.Controls)
            {
                string strValue = mobjContext.Request[objChild.Name];
                if (objChild is TextBox && strValue != null)
                {
                    objChild.Text = strValue;
                }
                ApplyValues(objChild);
            }
        }

        /// <summary>
        /// Raises Click on the posted control: a control name, or "Menu.i.j" for a menu item.
        /// </summary>
        private void RaiseEvent(Form objForm, string strEvent)
        {
            if (string.IsNullOrEmpty(strEvent))
            {
                return;
            }
            if (strEvent.StartsWith("Menu.") && objForm.Menu != null)
            {
                MenuItemCollection objItems = objForm.Menu.MenuItems;
                MenuItem objItem = null;
                foreach (string strIndex in strEvent.Substring(5).Split('.'))
                {
                    objItem = objItems[int.Parse(strIndex)];
                    objItems = objItem.MenuItems;
                }
                objItem.PerformClick();
                return;
            }
            Control objControl = FindControl(objForm, strEvent);
            if (objControl != null)
            {
                objControl.PerformClick();
            }
        }

        private Control FindControl(Control objControl, string strName)
        {
            foreach (Control objChild in objControl.Controls)
            {
                Control objFound = objChild.Name == strName ? objChild : FindControl(objChild, strName);
                if (objFound != null)
                {
                    return objFound;
                }
            }
            return null;
        }

        #endregion
    }
}
