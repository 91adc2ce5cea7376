namespace PRIRONOR.Mail.WebClient
{
    partial class LoginForm
    {
        private Gizmox.WebGUI.Forms.ErrorProvider errortxtPassword;
        private Gizmox.WebGUI.Forms.ErrorProvider errortxtUserName;
        private Gizmox.WebGUI.Forms.Panel pnlHeader;
        private Gizmox.WebGUI.Forms.PictureBox picLogo;
        private Gizmox.WebGUI.Forms.Label lblSubCaption;
        private Gizmox.WebGUI.Forms.Label lblCaption;
        private Gizmox.WebGUI.Forms.Panel pnlBody;
        private Gizmox.WebGUI.Forms.TextBox txtPassword;
        private Gizmox.WebGUI.Forms.TextBox txtUserName;
        private Gizmox.WebGUI.Forms.Label lblPassword;
        private Gizmox.WebGUI.Forms.Label lblNomeUtente;
        private Gizmox.WebGUI.Forms.Panel pnlFooter;
        private Gizmox.WebGUI.Forms.Button btnExit;
        private Gizmox.WebGUI.Forms.Button btnOK;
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
            this.components = new System.ComponentModel.Container();
            Gizmox.WebGUI.Common.Resources.ImageResourceHandle imageResourceHandle1 = new Gizmox.WebGUI.Common.Resources.ImageResourceHandle();
            this.errortxtPassword = new Gizmox.WebGUI.Forms.ErrorProvider(this.components);
            this.errortxtUserName = new Gizmox.WebGUI.Forms.ErrorProvider(this.components);
            this.pnlHeader = new Gizmox.WebGUI.Forms.Panel();
            this.picLogo = new Gizmox.WebGUI.Forms.PictureBox();
            this.lblSubCaption = new Gizmox.WebGUI.Forms.Label();
            this.lblCaption = new Gizmox.WebGUI.Forms.Label();
            this.pnlBody = new Gizmox.WebGUI.Forms.Panel();
            this.txtPassword = new Gizmox.WebGUI.Forms.TextBox();
            this.txtUserName = new Gizmox.WebGUI.Forms.TextBox();
            this.lblPassword = new Gizmox.WebGUI.Forms.Label();
            this.lblNomeUtente = new Gizmox.WebGUI.Forms.Label();
            this.pnlFooter = new Gizmox.WebGUI.Forms.Panel();
            this.btnExit = new Gizmox.WebGUI.Forms.Button();
            this.btnOK = new Gizmox.WebGUI.Forms.Button();
            this.SuspendLayout();
            // 
            // errortxtPassword
            // 
            this.errortxtPassword.BlinkRate = 3;
            this.errortxtPassword.BlinkStyle = Gizmox.WebGUI.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.errortxtPassword.DataMember = "";
            this.errortxtPassword.DataSource = "";
            this.errortxtPassword.Icon = null;
            // 
            // errortxtUserName
            // 
            this.errortxtUserName.BlinkRate = 3;
            this.errortxtUserName.BlinkStyle = Gizmox.WebGUI.Forms.ErrorBlinkStyle.BlinkIfDifferentError;
            this.errortxtUserName.DataMember = "";
            this.errortxtUserName.DataSource = "";
            this.errortxtUserName.Icon = null;
            // 
            // pnlHeader
            // 
            this.pnlHeader.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.pnlHeader.BackColor = System.Drawing.Color.White;
            this.pnlHeader.BorderStyle = Gizmox.WebGUI.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.picLogo);
            this.pnlHeader.Controls.Add(this.lblSubCaption);
            this.pnlHeader.Controls.Add(this.lblCaption);
            this.pnlHeader.Dock = Gizmox.WebGUI.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(646, 60);
            this.pnlHeader.TabIndex = 0;
            // 
            // picLogo
            // 
            this.picLogo.Anchor = (Gizmox.WebGUI.Forms.AnchorStyles.Top | Gizmox.WebGUI.Forms.AnchorStyles.Right);
            imageResourceHandle1.File = "msg.gif";
            this.picLogo.Image = imageResourceHandle1;
            this.picLogo.Location = new System.Drawing.Point(579, 13);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(32, 32);
            this.picLogo.SizeMode = Gizmox.WebGUI.Forms.PictureBoxSizeMode.AutoSize;
            this.picLogo.TabIndex = 4;
            // 
            // lblSubCaption
            // 
            this.lblSubCaption.Location = new System.Drawing.Point(54, 30);
            this.lblSubCaption.Name = "lblSubCaption";
            this.lblSubCaption.Size = new System.Drawing.Size(190, 17);
            this.lblSubCaption.TabIndex = 1;
            this.lblSubCaption.Text = "Insert the username and password.";
            // 
            // lblCaption
            // 
            this.lblCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaption.Location = new System.Drawing.Point(13, 13);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(152, 17);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "User authentication";
            // 
            // pnlBody
            // 
            this.pnlBody.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.pnlBody.BorderStyle = Gizmox.WebGUI.Forms.BorderStyle.FixedSingle;
            this.pnlBody.Controls.Add(this.txtPassword);
            this.pnlBody.Controls.Add(this.txtUserName);
            this.pnlBody.Controls.Add(this.lblPassword);
            this.pnlBody.Controls.Add(this.lblNomeUtente);
            this.pnlBody.Dock = Gizmox.WebGUI.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 60);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(646, 352);
            this.pnlBody.TabIndex = 2;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = ((Gizmox.WebGUI.Forms.AnchorStyles)((Gizmox.WebGUI.Forms.AnchorStyles.Top | Gizmox.WebGUI.Forms.AnchorStyles.Left) 
            | Gizmox.WebGUI.Forms.AnchorStyles.Right));
            this.txtPassword.Location = new System.Drawing.Point(98, 101);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(512, 20);
            this.txtPassword.TabIndex = 3;
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = ((Gizmox.WebGUI.Forms.AnchorStyles)((Gizmox.WebGUI.Forms.AnchorStyles.Top | Gizmox.WebGUI.Forms.AnchorStyles.Left) 
            | Gizmox.WebGUI.Forms.AnchorStyles.Right));
            this.txtUserName.Location = new System.Drawing.Point(98, 72);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(512, 20);
            this.txtUserName.TabIndex = 2;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(31, 104);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(61, 17);
            this.lblPassword.TabIndex = 1;
            this.lblPassword.Text = "Password:";
            // 
            // lblNomeUtente
            // 
            this.lblNomeUtente.Location = new System.Drawing.Point(30, 75);
            this.lblNomeUtente.Name = "lblNomeUtente";
            this.lblNomeUtente.Size = new System.Drawing.Size(60, 17);
            this.lblNomeUtente.TabIndex = 0;
            this.lblNomeUtente.Text = "UserName:";
            // 
            // pnlFooter
            // 
            this.pnlFooter.Anchor = Gizmox.WebGUI.Forms.AnchorStyles.None;
            this.pnlFooter.BorderStyle = Gizmox.WebGUI.Forms.BorderStyle.FixedSingle;
            this.pnlFooter.Controls.Add(this.btnExit);
            this.pnlFooter.Controls.Add(this.btnOK);
            this.pnlFooter.Dock = Gizmox.WebGUI.Forms.DockStyle.Bottom;
            this.pnlFooter.Location = new System.Drawing.Point(0, 375);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(646, 37);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = (Gizmox.WebGUI.Forms.AnchorStyles.Top | Gizmox.WebGUI.Forms.AnchorStyles.Right);
            this.btnExit.Location = new System.Drawing.Point(535, 8);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 1;
            this.btnExit.Text = "Close";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = (Gizmox.WebGUI.Forms.AnchorStyles.Top | Gizmox.WebGUI.Forms.AnchorStyles.Right);
            this.btnOK.Location = new System.Drawing.Point(454, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "Enter";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlHeader);
            this.FormStyle = Gizmox.WebGUI.Forms.FormStyle.Application;
            this.Size = new System.Drawing.Size(646, 412);
            this.StartPosition = Gizmox.WebGUI.Forms.FormStartPosition.CenterScreen;
            this.Text = "WebMail";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
