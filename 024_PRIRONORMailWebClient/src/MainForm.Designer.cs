namespace PRIRONOR.Mail.WebClient
{
    partial class MainForm
    {
        private Gizmox.WebGUI.Forms.MainMenu webMailMenu;
        private Gizmox.WebGUI.Forms.MenuItem mnuFile;
        private Gizmox.WebGUI.Forms.MenuItem mnuLogOff;
        private Gizmox.WebGUI.Forms.ToolBar webMailToolbar;
        private Gizmox.WebGUI.Forms.StatusBar webMailstatusBar;
        private Gizmox.WebGUI.Forms.NavigationTabs webMailNavTabs;
        private Gizmox.WebGUI.Forms.TabPage mailTabPage;
        private Gizmox.WebGUI.Forms.TabPage contactsTabPage;
        private Gizmox.WebGUI.Forms.Splitter splitter1;
        private Gizmox.WebGUI.Forms.Panel pnlControl;
        private Gizmox.WebGUI.Forms.StatusBarPanel sbpUser;
        private Gizmox.WebGUI.Forms.TreeView treeFolder;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            Gizmox.WebGUI.Common.Resources.IconResourceHandle iconResourceHandle1 = new Gizmox.WebGUI.Common.Resources.IconResourceHandle();
            Gizmox.WebGUI.Common.Resources.ImageResourceHandle imageResourceHandle1 = new Gizmox.WebGUI.Common.Resources.ImageResourceHandle();
            Gizmox.WebGUI.Common.Resources.ImageResourceHandle imageResourceHandle2 = new Gizmox.WebGUI.Common.Resources.ImageResourceHandle();
            this.webMailMenu = new Gizmox.WebGUI.Forms.MainMenu();
            this.mnuFile = new Gizmox.WebGUI.Forms.MenuItem();
            this.mnuLogOff = new Gizmox.WebGUI.Forms.MenuItem();
            this.webMailToolbar = new Gizmox.WebGUI.Forms.ToolBar();
            this.webMailstatusBar = new Gizmox.WebGUI.Forms.StatusBar();
            this.sbpUser = new Gizmox.WebGUI.Forms.StatusBarPanel();
            this.webMailNavTabs = new Gizmox.WebGUI.Forms.NavigationTabs();
            this.mailTabPage = new Gizmox.WebGUI.Forms.TabPage();
            this.treeFolder = new Gizmox.WebGUI.Forms.TreeView();
            this.contactsTabPage = new Gizmox.WebGUI.Forms.TabPage();
            this.splitter1 = new Gizmox.WebGUI.Forms.Splitter();
            this.pnlControl = new Gizmox.WebGUI.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.sbpUser)).BeginInit();
            this.SuspendLayout();
            // 
            // webMailMenu
            // 
            this.webMailMenu.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.webMailMenu.Dock = Gizmox.WebGUI.Forms.DockStyle.Top;
            this.webMailMenu.Location = new System.Drawing.Point(0, 0);
            this.webMailMenu.MenuItems.AddRange(new Gizmox.WebGUI.Forms.MenuItem[] {
            this.mnuFile});
            this.webMailMenu.Name = "webMailMenu";
            this.webMailMenu.Size = new System.Drawing.Size(100, 22);
            // 
            // mnuFile
            // 
            this.mnuFile.Index = 0;
            this.mnuFile.MenuItems.AddRange(new Gizmox.WebGUI.Forms.MenuItem[] {
            this.mnuLogOff});
            this.mnuFile.Text = "&File";
            // 
            // mnuLogOff
            // 
            iconResourceHandle1.File = "LogOff.png";
            this.mnuLogOff.Icon = iconResourceHandle1;
            this.mnuLogOff.Text = "Log Off";
            this.mnuLogOff.Click += new System.EventHandler(this.mnuLogOff_Click);
            // 
            // webMailToolbar
            // 
            this.webMailToolbar.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.webMailToolbar.Appearance = Gizmox.WebGUI.Forms.ToolBarAppearance.Normal;
            this.webMailToolbar.Dock = Gizmox.WebGUI.Forms.DockStyle.Top;
            this.webMailToolbar.DragHandle = true;
            this.webMailToolbar.DropDownArrows = false;
            this.webMailToolbar.ImageList = null;
            this.webMailToolbar.Location = new System.Drawing.Point(0, 0);
            this.webMailToolbar.MenuHandle = true;
            this.webMailToolbar.Name = "webMailToolbar";
            this.webMailToolbar.RightToLeft = false;
            this.webMailToolbar.ShowToolTips = true;
            this.webMailToolbar.TabIndex = 0;
            // 
            // webMailstatusBar
            // 
            this.webMailstatusBar.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.webMailstatusBar.Dock = Gizmox.WebGUI.Forms.DockStyle.Bottom;
            this.webMailstatusBar.Location = new System.Drawing.Point(0, 489);
            this.webMailstatusBar.Name = "webMailstatusBar";
            this.webMailstatusBar.Panels.AddRange(new Gizmox.WebGUI.Forms.StatusBarPanel[] {
            this.sbpUser});
            this.webMailstatusBar.ShowPanels = true;
            this.webMailstatusBar.Size = new System.Drawing.Size(685, 22);
            this.webMailstatusBar.TabIndex = 1;
            this.webMailstatusBar.Text = "webMailstatusBar";
            // 
            // sbpUser
            // 
            this.sbpUser.AutoSize = Gizmox.WebGUI.Forms.StatusBarPanelAutoSize.Contents;
            this.sbpUser.Text = "user";
            // 
            // webMailNavTabs
            // 
            this.webMailNavTabs.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.webMailNavTabs.Controls.Add(this.mailTabPage);
            this.webMailNavTabs.Controls.Add(this.contactsTabPage);
            this.webMailNavTabs.CustomStyle = "Navigation";
            this.webMailNavTabs.Dock = Gizmox.WebGUI.Forms.DockStyle.Left;
            this.webMailNavTabs.IsCollapsable = false;
            this.webMailNavTabs.Location = new System.Drawing.Point(0, 28);
            this.webMailNavTabs.Multiline = false;
            this.webMailNavTabs.Name = "webMailNavTabs";
            this.webMailNavTabs.SelectedIndex = 0;
            this.webMailNavTabs.Size = new System.Drawing.Size(240, 461);
            this.webMailNavTabs.TabIndex = 2;
            // 
            // mailTabPage
            // 
            this.mailTabPage.Controls.Add(this.treeFolder);
            imageResourceHandle1.File = "mail.png";
            this.mailTabPage.Image = imageResourceHandle1;
            this.mailTabPage.Location = new System.Drawing.Point(4, 22);
            this.mailTabPage.Name = "mailTabPage";
            this.mailTabPage.Size = new System.Drawing.Size(232, 435);
            this.mailTabPage.TabIndex = 0;
            this.mailTabPage.Text = "Mail";
            // 
            // treeFolder
            // 
            this.treeFolder.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.treeFolder.BorderStyle = Gizmox.WebGUI.Forms.BorderStyle.FixedSingle;
            this.treeFolder.Dock = Gizmox.WebGUI.Forms.DockStyle.Fill;
            this.treeFolder.Location = new System.Drawing.Point(0, 0);
            this.treeFolder.Name = "treeFolder";
            this.treeFolder.Size = new System.Drawing.Size(232, 435);
            this.treeFolder.TabIndex = 0;
            // 
            // contactsTabPage
            // 
            imageResourceHandle2.File = "contacts.png";
            this.contactsTabPage.Image = imageResourceHandle2;
            this.contactsTabPage.Location = new System.Drawing.Point(4, 22);
            this.contactsTabPage.Name = "contactsTabPage";
            this.contactsTabPage.Size = new System.Drawing.Size(232, 435);
            this.contactsTabPage.TabIndex = 0;
            this.contactsTabPage.Text = "Contacts";
            // 
            // splitter1
            // 
            this.splitter1.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.splitter1.Dock = Gizmox.WebGUI.Forms.DockStyle.Left;
            this.splitter1.Location = new System.Drawing.Point(240, 28);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 461);
            this.splitter1.TabIndex = 3;
            // 
            // pnlControl
            // 
            this.pnlControl.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.pnlControl.Dock = Gizmox.WebGUI.Forms.DockStyle.Fill;
            this.pnlControl.Location = new System.Drawing.Point(240, 28);
            this.pnlControl.Name = "pnlControl";
            this.pnlControl.Size = new System.Drawing.Size(445, 461);
            this.pnlControl.TabIndex = 4;
            // 
            // MainForm
            // 
            this.Controls.Add(this.pnlControl);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.webMailNavTabs);
            this.Controls.Add(this.webMailstatusBar);
            this.Controls.Add(this.webMailToolbar);
            this.FormStyle = Gizmox.WebGUI.Forms.FormStyle.Application;
            this.Menu = this.webMailMenu;
            this.Size = new System.Drawing.Size(685, 511);
            this.StartPosition = Gizmox.WebGUI.Forms.FormStartPosition.CenterScreen;
            this.Text = "WebMail";
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.sbpUser)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
