/*
 * Provides a window that hosts a Packager control for a project file, with a File menu to open a
 * .csproj file or exit, and OK/Cancel buttons. A project path can come from the constructor or
 * from the open dialog, and each path feeds the packager's InitPakcager method. OK asks the
 * packager to save and closes the window only when that save succeeds. Cancel and Exit both just
 * close the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Gizmox.WebGUI.Silverlight.Packaging
{
	/// <summary>
	/// Silverlight packaging user interface.
	/// </summary>
	public class MainForm: Form
	{
		#region Shadow Variables
		/// <summary>
		/// Shadow variables container.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// VWG menu strip object.
		/// </summary>
		private MenuStrip mobjMenuStrip;

		/// <summary>
		/// File menu item object.
		/// </summary>
		private ToolStripMenuItem mobjFileToolStripMenuItem;

		/// <summary>
		/// Open Menu item object.
		/// </summary>
		private ToolStripMenuItem mobjOpenPToolStripMenuItem;

		/// <summary>
		/// Exit menu item object.
		/// </summary>
		private ToolStripMenuItem mobjExitToolStripMenuItem;

		/// <summary>
		/// Panel that holds the buttons OK and Cancel.
		/// </summary>
		private Panel mobjButtonsPanel;
		/// <summary>
		/// Packaging form cancel button.
		/// </summary>
		private Button mobjButtonCancel;
		/// <summary>
		/// Packaging form ok button.
		/// </summary>
		private Button mobjButtonOK;
		/// <summary>
		/// MainPanel panel object.
		/// </summary>
		private Panel mobjMainPanel;

		/// <summary>
		/// Top panel that holds the instruction labels.
		/// </summary>
		private Panel mobjTopPanel;

		/// <summary>
		/// Splitter control beside the packager control.
		/// </summary>
		private Splitter mobjSplitter;

		/// <summary>
		/// Silverlight packager control.
		/// </summary>
		private Packager mobjPackager;

		/// <summary>
		/// Open file dialog used to open project file.
		/// </summary>
		private OpenFileDialog mobjOpenFileDialog;

		/// <summary>
		/// The instructions label object.
		/// </summary>
		private Label mobjInstructionsLabel;
		/// <summary>
		/// The instructions title label object.
		/// </summary>
		private Label mobjInstructionsTitleLabel;

		#endregion

		#region Disposal Supporting
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True to release managed resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit dispose and when the container
			// exists; the base form is disposed in every case.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer supporting method.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mobjMenuStrip = new System.Windows.Forms.MenuStrip();
			this.mobjFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mobjOpenPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mobjExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mobjButtonsPanel = new System.Windows.Forms.Panel();
			this.mobjButtonCancel = new System.Windows.Forms.Button();
			this.mobjButtonOK = new System.Windows.Forms.Button();
			this.mobjMainPanel = new System.Windows.Forms.Panel();
			this.mobjPackager = new Packager();
			this.mobjSplitter = new System.Windows.Forms.Splitter();
			this.mobjTopPanel = new System.Windows.Forms.Panel();
			this.mobjInstructionsTitleLabel = new System.Windows.Forms.Label();
			this.mobjInstructionsLabel = new System.Windows.Forms.Label();
			this.mobjOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mobjMenuStrip.SuspendLayout();
			this.mobjButtonsPanel.SuspendLayout();
			this.mobjMainPanel.SuspendLayout();
			this.mobjTopPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mobjMenuStrip
			// 
			this.mobjMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjFileToolStripMenuItem});
			this.mobjMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mobjMenuStrip.Name = "mobjMenuStrip";
			this.mobjMenuStrip.Size = new System.Drawing.Size(811, 24);
			this.mobjMenuStrip.TabIndex = 0;
			this.mobjMenuStrip.Text = "menuStrip1";
			// 
			// mobjFileToolStripMenuItem
			// 
			this.mobjFileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjOpenPToolStripMenuItem,
            this.mobjExitToolStripMenuItem});
			this.mobjFileToolStripMenuItem.Name = "mobjFileToolStripMenuItem";
			this.mobjFileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
			this.mobjFileToolStripMenuItem.Text = "File";
			// 
			// mobjOpenPToolStripMenuItem
			// 
			this.mobjOpenPToolStripMenuItem.Name = "mobjOpenPToolStripMenuItem";
			this.mobjOpenPToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
			this.mobjOpenPToolStripMenuItem.Text = "Open VWG/Silverlight Application Project...";
			this.mobjOpenPToolStripMenuItem.Click += new System.EventHandler(this.mobjOpenPToolStripMenuItem_Click);
			// 
			// mobjExitToolStripMenuItem
			// 
			this.mobjExitToolStripMenuItem.Name = "mobjExitToolStripMenuItem";
			this.mobjExitToolStripMenuItem.Size = new System.Drawing.Size(280, 22);
			this.mobjExitToolStripMenuItem.Text = "&Exit";
			this.mobjExitToolStripMenuItem.Click += new System.EventHandler(this.mobjExitToolStripMenuItem_Click);
			// 
			// mobjButtonsPanel
			// 
			this.mobjButtonsPanel.Controls.Add(this.mobjButtonCancel);
			this.mobjButtonsPanel.Controls.Add(this.mobjButtonOK);
			this.mobjButtonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mobjButtonsPanel.Location = new System.Drawing.Point(0, 392);
			this.mobjButtonsPanel.Name = "mobjButtonsPanel";
			this.mobjButtonsPanel.Size = new System.Drawing.Size(811, 55);
			this.mobjButtonsPanel.TabIndex = 2;
			// 
			// mobjButtonCancel
			// 
			this.mobjButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjButtonCancel.Location = new System.Drawing.Point(724, 17);
			this.mobjButtonCancel.Name = "mobjButtonCancel";
			this.mobjButtonCancel.Size = new System.Drawing.Size(75, 23);
			this.mobjButtonCancel.TabIndex = 1;
			this.mobjButtonCancel.Text = "Cancel";
			this.mobjButtonCancel.UseVisualStyleBackColor = true;
			this.mobjButtonCancel.Click += new System.EventHandler(this.mobjButtonCancel_Click);
			// 
			// mobjButtonOK
			// 
			this.mobjButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.mobjButtonOK.Location = new System.Drawing.Point(643, 17);
			this.mobjButtonOK.Name = "mobjButtonOK";
			this.mobjButtonOK.Size = new System.Drawing.Size(75, 23);
			this.mobjButtonOK.TabIndex = 0;
			this.mobjButtonOK.Text = "OK";
			this.mobjButtonOK.UseVisualStyleBackColor = true;
			this.mobjButtonOK.Click += new System.EventHandler(this.mobjButtonOK_Click);
			// 
			// mobjMainPanel
			// 
			this.mobjMainPanel.Controls.Add(this.mobjPackager);
			this.mobjMainPanel.Controls.Add(this.mobjSplitter);
			this.mobjMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjMainPanel.Location = new System.Drawing.Point(0, 91);
			this.mobjMainPanel.Name = "mobjMainPanel";
			this.mobjMainPanel.Size = new System.Drawing.Size(811, 301);
			this.mobjMainPanel.TabIndex = 3;
			// 
			// mobjPackager
			// 
			this.mobjPackager.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjPackager.Location = new System.Drawing.Point(3, 0);
			this.mobjPackager.Name = "mobjPackager";
			this.mobjPackager.Size = new System.Drawing.Size(808, 301);
			this.mobjPackager.TabIndex = 4;
			// 
			// mobjSplitter
			// 
			this.mobjSplitter.Location = new System.Drawing.Point(0, 0);
			this.mobjSplitter.Name = "mobjSplitter";
			this.mobjSplitter.Size = new System.Drawing.Size(3, 301);
			this.mobjSplitter.TabIndex = 3;
			this.mobjSplitter.TabStop = false;
			// 
			// mobjTopPanel
			// 
			this.mobjTopPanel.Controls.Add(this.mobjInstructionsTitleLabel);
			this.mobjTopPanel.Controls.Add(this.mobjInstructionsLabel);
			this.mobjTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mobjTopPanel.Location = new System.Drawing.Point(0, 24);
			this.mobjTopPanel.Name = "mobjTopPanel";
			this.mobjTopPanel.Size = new System.Drawing.Size(811, 67);
			this.mobjTopPanel.TabIndex = 3;
			// 
			// mobjInstructionsTitleLabel
			// 
			this.mobjInstructionsTitleLabel.AutoSize = true;
			this.mobjInstructionsTitleLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjInstructionsTitleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.mobjInstructionsTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.mobjInstructionsTitleLabel.Name = "mobjInstructionsTitleLabel";
			this.mobjInstructionsTitleLabel.Padding = new System.Windows.Forms.Padding(5, 5, 5, 2);
			this.mobjInstructionsTitleLabel.Size = new System.Drawing.Size(294, 20);
			this.mobjInstructionsTitleLabel.TabIndex = 1;
			this.mobjInstructionsTitleLabel.Text = "Visual WebGui Silverlight Packaging Instructions";
			// 
			// mobjInstructionsLabel
			// 
			this.mobjInstructionsLabel.AutoSize = true;
			this.mobjInstructionsLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mobjInstructionsLabel.Location = new System.Drawing.Point(0, 18);
			this.mobjInstructionsLabel.Name = "mobjInstructionsLabel";
			this.mobjInstructionsLabel.Padding = new System.Windows.Forms.Padding(5);
			this.mobjInstructionsLabel.Size = new System.Drawing.Size(809, 49);
			this.mobjInstructionsLabel.TabIndex = 0;
			this.mobjInstructionsLabel.Text = resources.GetString("mobjInstructionsLabel.Text");
			// 
			// mobjOpenFileDialog
			// 
			this.mobjOpenFileDialog.FileName = "openFileDialog1";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(811, 447);
			this.Controls.Add(this.mobjMainPanel);
			this.Controls.Add(this.mobjButtonsPanel);
			this.Controls.Add(this.mobjTopPanel);
			this.Controls.Add(this.mobjMenuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.mobjMenuStrip;
			this.Name = "MainForm";
			this.Text = "Visual WebGui Silverlight Packager";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.mobjMenuStrip.ResumeLayout(false);
			this.mobjMenuStrip.PerformLayout();
			this.mobjButtonsPanel.ResumeLayout(false);
			this.mobjMainPanel.ResumeLayout(false);
			this.mobjTopPanel.ResumeLayout(false);
			this.mobjTopPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region C'tors

		/// <summary>
		/// Initializes a new instance of the MainForm class.
		/// </summary>
		public MainForm()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Initializes a new instance of the MainForm class.
		/// </summary>
		public MainForm(string strProjectPath): this()
		{

			// Chaining to the parameterless constructor runs InitializeComponent first, so
			// mobjPackager exists before the path is passed to it.
			this.mobjPackager.InitPakcager(strProjectPath);
		}
		#endregion

		#region event handlers

		private void mobjExitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		private void mobjButtonCancel_Click(object sender, EventArgs e)
		{
			// Cancel shares the Exit menu handler, so both end in Close without saving.
			this.mobjExitToolStripMenuItem_Click(sender, e);
		}

		private void mobjButtonOK_Click(object sender, EventArgs e)
		{
			// The window stays open when Save returns false, so the user can correct the
			// configuration and press OK again.
			if (this.mobjPackager.Save())
			{
				this.Close();
			}
			else
			{
				MessageBox.Show("Could not save configuration. Please recheck your confguration and save.");
			}
		}

		private void mobjOpenPToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The packager is cleared before the dialog opens, so it stays cleared even if the
			// user picks no file.
			this.mobjPackager.CleanControl();
			this.mobjOpenFileDialog.InitialDirectory = "c:\\";
			this.mobjOpenFileDialog.Filter = ".Net project files|*.csproj";
			// Resetting FileName makes an empty name after the dialog mean no file was chosen,
			// which the check below relies on.
			this.mobjOpenFileDialog.FileName = string.Empty;
			this.mobjOpenFileDialog.ShowDialog();
			if (this.mobjOpenFileDialog.FileName != string.Empty)
			{
				this.mobjPackager.InitPakcager(this.mobjOpenFileDialog.FileName);
				// The packager's load routine runs only after InitPakcager has received the new
				// path.
				this.mobjPackager.mobjPackager_Load(this, new EventArgs());
			}
		}
		#endregion

		#region Private Properties

		private ApplicationContext Context
		{
			get { return ApplicationContext.Current; }
		}

		#endregion

		private void MainForm_Load(object sender, EventArgs e)
		{

		}	
		
	}
}
