/*
 * Shows the logged-on user's mailbox. On load, it reads the user name and password that the login
 * form stored in session state and shows the name in the status bar. It then fills the folder tree
 * from MailService.GetFolders, recursing into each folder's subfolders. Log off clears the
 * session's logged-on flag and the context's main form.
 */
using System;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Forms;
using hMailServer;
using PRIRONOR.Mail.Service;

namespace PRIRONOR.Mail.WebClient
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception thrown here or inside LoadImapFolder, which rethrows, ends up in
                // this message box instead of stopping the form.
                sbpUser.Text = "Username :" + Context.Session["userName"].ToString();
                LoadImapFolder();
            }catch(Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
            }

        }

        /// <summary>
        /// load folders for user account
        /// </summary>
        private void LoadImapFolder()
        {
            try
            {
                 MailService ms = new MailService();
                 IMAPFolders folder = ms.GetFolders(Context.Session["userName"].ToString(), Context.Session["password"].ToString());
                 // Credentials no longer accepted give no folders, so the tree stays empty.
                 if (folder == null)
                     return;
                 // Each top-level folder becomes a root node, and its whole subtree is built
                 // before the node is added to the tree.
                 for (int i = 0; i < folder.Count; i++)
                 {
                     IMAPFolder ifolder = folder[i];
                     TreeNode node = new TreeNode();
                     // The node Name carries the folder ID as text, for example ID 5 becomes "5",
                     // while Text holds the name shown to the user.
                     node.Name = ifolder.ID.ToString();
                     node.Text = ifolder.Name;
                     SubFolders(ifolder.SubFolders, node);
                     treeFolder.Nodes.Add(node);
                 }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// load sub folders for user account
        /// </summary>
        private void SubFolders(IMAPFolders folders, TreeNode nodeRoot)
        {
            try
            {
                // The recursion stops at a folder whose SubFolders has Count 0, because the loop
                // body never runs for it.
                for (int i = 0; i < folders.Count; i++)
                {
                    IMAPFolder ifolder = folders[i];
                    TreeNode node = new TreeNode();
                    node.Name = ifolder.ID.ToString();
                    node.Text = ifolder.Name;
                    SubFolders(ifolder.SubFolders, node);
                    nodeRoot.Nodes.Add(node);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        private void mnuLogOff_Click(object sender, EventArgs e)
        {
            // Both values are reset together, so the session is no longer marked as logged on and
            // no main form stays attached.
            Context.Session.IsLoggedOn = false;
            Context.MainForm = null;
        }

    }
}
