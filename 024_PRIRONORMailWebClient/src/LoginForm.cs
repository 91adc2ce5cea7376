/*
 * Collects a user name and password, checks that neither is empty, and authenticates them with
 * MailService. On success it marks the session as logged on and stores both values in session
 * state before closing the form. On failure it shows a warning and leaves the form open. The Close
 * button closes the form without touching the session.
 */
using System;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Interfaces;
using Gizmox.WebGUI.Forms;

namespace PRIRONOR.Mail.WebClient
{
    public partial class LoginForm : Form, ILogonForm
    {
      
        public LoginForm()
        {
            InitializeComponent();
        }

        #region Events Handlers

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both error markers are cleared first, so a field that was fixed since the last
            // attempt no longer shows its old message.
            errortxtUserName.SetError(this.txtUserName, string.Empty);
            errortxtPassword.SetError(this.txtPassword, string.Empty);
            if (this.txtUserName.Text.Equals(string.Empty ) || this.txtPassword.Text.Equals(string.Empty ))
            {
                // Each empty field gets its own message, so both can be flagged in one click, and
                // no authentication call is made.
                if (this.txtUserName.Text.Equals(string.Empty)) errortxtUserName.SetError(this.txtUserName, "Insert username.");
                if (this.txtPassword.Text.Equals(string.Empty)) errortxtPassword.SetError(this.txtPassword, "Insert password.");
            }
            else
            {
                PRIRONOR.Mail.Service.MailService ms = new PRIRONOR.Mail.Service.MailService();
                if (ms.Authenticate(this.txtUserName.Text, this.txtPassword.Text))
                {
                    // MainForm reads "userName" and "password" back from the session to show the
                    // user and fetch folders, so these values must be set before Close.
                    Context.Session.IsLoggedOn = true;
                    Context.Session["userName"] = this.txtUserName.Text;
                    Context.Session["password"] = this.txtPassword.Text;
                    Close();
                }
                else
                {
                   MessageBox.Show("Username or password incorrect.", "Warning");
                }
               
            }
           
        }

        #endregion

    }
}
