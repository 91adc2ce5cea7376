/*
 * Serves as a Visual Studio tool window that lists a solution's project assemblies in a tree,
 * shows the members of the selected node in a second list and their serialization errors in a
 * third. On Load, RefreshWindow clears all three views, applies the two filter menu items, and
 * calls InitializeWindow. InitializeWindow walks each project through the DTE solution, gathers
 * the project's types from the dynamic type service, and adds that project's own output assembly
 * to the tree. Selecting a tree or member node updates the shared current node and reloads the
 * lists, and a double-click opens the node's code. SuspendDrawing and ResumeDrawing share a
 * nesting counter, and while it is above zero, selection changes do not reload the error list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Gizmox.VSIntegration.Windows.Serialization.Nodes;
using Gizmox.VSIntegration.Windows.Serialization.UI;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Design;
using Microsoft.VisualStudio.Shell.Interop;

using EnvDTE;

namespace Gizmox.VSIntegration.Windows.Serialization
{
	public class SerializationWindow : UserControl
	{		
		/// <summary>
		/// Owning pane; it is the fallback source for Visual Studio services and supplies the type
		/// service read in InitializeWindow.
		/// </summary>
		private SerializationWindowPane mobjSerializationPane;
		private DynamicTypeService mobjDynamicTypeService = null;

		private SerializationTree mobjSerializationTree;
		private ImageList mobjIcons;

		private ToolStrip mobjToolStrip;
		private SplitContainer mobjNavigationSplitContainer;
		private Panel mobjToolstripContainer;
		private ToolStripButton mobjRefreshButton;
		private ToolStripDropDownButton mobjSettingsButton;
		private ToolStripMenuItem mobjShowNonSerializableOnlyMenuItem;
		private ToolStripMenuItem mobjShowUIOnlyMenuItem;
		private SplitContainer mobjExceptionsSplitContainer;
		private SerializationErrorList mobjSerializationExceptions;
		private ImageList mobjStates;
		private ToolStripButton mobjFixButton;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton mobjReportButton;
		private SerializationMemberList mobjSerializationMembers;
		/// <summary>
		/// Last element node selected in either the tree or the member list; null when the selected
		/// node is not a SerializationNode.
		/// </summary>
		private ElementNode mobjCurrentNode = null;
		private ToolStripSeparator toolStripSeparator3;
		/// <summary>
		/// File name part of the solution path, so a solution whose FullName ends in App.sln stores
		/// "App.sln"; used by the report through SolutionName.
		/// </summary>
		private string mstrSolutionName = null;
		/// <summary>
		/// Nesting depth of SuspendDrawing calls; each must be matched by one ResumeDrawing so
		/// IsSuspendedDrawing returns to false.
		/// </summary>
		private int mintSuspended = 0;
		
		private System.ComponentModel.IContainer components = null;

		public SerializationWindow(SerializationWindowPane objSerializationPane)
		{			  
			InitializeComponent();
			mobjSerializationPane = objSerializationPane;
		}

		public ImageList StateImages
		{
			get { return mobjStates; }
		}

		public ImageList IconsImages
		{
			get { return mobjIcons; }
		}

		/// <summary>
		/// Asks the site first and only falls back to the pane when that yields null; returns null
		/// if neither has the service.
		/// </summary>
		protected override object GetService(Type objServiceType)
		{
			object objService = base.GetService(objServiceType);

			if (objService == null)
			{
				if (mobjSerializationPane != null)
				{
					objService = mobjSerializationPane.GetVsService(objServiceType);
				}
			}

			return objService;
		}

		internal void RefreshWindow()
		{
			try
			{
				// RefreshWindow suspends once and InitializeWindow suspends again, so the counter
				// reaches 2 and only drops back to 0 after both finally blocks run.
				SuspendDrawing();
				DetachEvents();
				
				ClearAll();
												
				// Loading a null node empties the member list while passing in the current filter
				// states.
				mobjSerializationMembers.LoadNode(null, mobjShowUIOnlyMenuItem.Checked, mobjShowNonSerializableOnlyMenuItem.Checked);
				// Filters are set on the tree before InitializeWindow adds assemblies, so new
				// branches are built with the current menu choices.
				mobjSerializationTree.SetFilters(mobjShowUIOnlyMenuItem.Checked, mobjShowNonSerializableOnlyMenuItem.Checked); 

				InitializeWindow();
			}
			catch (Exception objException)
			{
				MessageBox.Show(objException.Message);
			}
			finally
			{
				ResumeDrawing();
			}
		}

		internal void InitializeWindow()
		{
			try
			{
				// Without a type service nothing is loaded and the window stays empty after
				// ClearAll.
				mobjDynamicTypeService = mobjSerializationPane.TypeService;
				if (mobjDynamicTypeService != null)
				{
					AttachEvents();	
					
					try
					{
						SuspendDrawing();
						IVsSolution objSolution = (IVsSolution)GetService(typeof(SVsSolution));

						if (objSolution != null)
						{
							EnvDTE.DTE objDTE = (EnvDTE.DTE)GetService(typeof(EnvDTE.DTE));

							if (objDTE != null)
							{
								Solution objCurrentSolution = objDTE.Solution;

								if (objCurrentSolution != null)
								{
									mstrSolutionName = System.IO.Path.GetFileName(objCurrentSolution.FullName);

									foreach (Project objProject in objCurrentSolution.Projects)
									{
										try
										{
											if (objProject.CodeModel == null)
											{
												continue;
											}

											IVsHierarchy objHierarchy;
											// Maps the automation project to its VS hierarchy by
											// unique name; the type discovery service is keyed on
											// that hierarchy.
											objSolution.GetProjectOfUniqueName(objProject.FullName, out objHierarchy);
											
											if (objHierarchy != null)
											{
												SetStatus("Getting '{0}' project types.", objProject.Name);
																											
												ITypeDiscoveryService objTypeService = mobjDynamicTypeService.GetTypeDiscoveryService(objHierarchy);
												if (objTypeService != null)
												{
													List<Assembly> objAssemblies = new List<Assembly>();

													// Requests every type deriving from object, with
													// global types included, so referenced assemblies
													// show up alongside the project's own.
													foreach (Type objType in objTypeService.GetTypes(typeof(object), false))
													{
														// Linear Contains check keeps each assembly once, in
														// first-seen order.
														if (!objAssemblies.Contains(objType.Assembly))
														{
															objAssemblies.Add(objType.Assembly);
														}
													}

													if (objAssemblies.Count > 0)
													{
														// Expected output file name, e.g. assembly name
														// MyApp gives "MyApp.dll"; it is compared
														// case-insensitively with the file name of each
														// assembly's CodeBase.
														string strAssemblyName = string.Format("{0}.dll", VWGHelperMethods.GetProjectAssemblyName(objProject));
														foreach (Assembly objAssembly in objAssemblies)
														{
															string strCurrentAssemblyName = System.IO.Path.GetFileName(objAssembly.CodeBase);

															if (strCurrentAssemblyName.Equals(strAssemblyName, StringComparison.InvariantCultureIgnoreCase))
															{
																// Only the first matching assembly is added,
																// together with the full list of assemblies found
																// for that project.
																mobjSerializationTree.Add(objAssembly, objProject, objAssemblies, mobjShowUIOnlyMenuItem.Checked, mobjShowNonSerializableOnlyMenuItem.Checked);
																break;
															}
														}
													}
												}
											}
										}
										catch (Exception objException)
										{
											// Caught per project, so a failing project shows a
											// message and the loop continues with the next one.
											MessageBox.Show(objException.Message);
										}
									}
								}
							}
						}
					}
					finally
					{
						ResumeDrawing();
					}
				}
			}
			catch (Exception objException)
			{
				MessageBox.Show(objException.Message);
			}			
		}

		/// <summary>
		/// Reads the root item's browse object and asks it for its project item id; returns 0 when
		/// the hierarchy offers no IVsBrowseObject.
		/// </summary>
		public uint GetItemId(IVsHierarchy hierarchy) 
		{
			object obj;
			uint id = 0;
			hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int) __VSHPROPID.VSHPROPID_BrowseObject, out obj);
			IVsBrowseObject browseObject = obj as IVsBrowseObject;
			if (browseObject != null) 
			{
				IVsHierarchy pHier;
				browseObject.GetProjectItem(out pHier, out id);
			}
			return id;
		}

		private void ClearAll()
		{
			mobjSerializationTree.ClearAll();
			mobjSerializationMembers.ClearAll();
			mobjSerializationExceptions.ClearAll();
		}

		internal void TerminateWindow()
		{
			DetachEvents();
		}

		private void OnAssemblyRefreshed(object sender, AssemblyRefreshedEventArgs args)
		{							
			SuspendDrawing();

			// Only the assembly is forwarded; the tree rebuilds its branch for it.
			Refresh(args.RefreshedAssembly, args.RefreshedTypes);

			ResumeDrawing();
		}

		private void OnAssemblyDeleted(object sender, AssemblyDeletedEventArgs args)
		{
			SuspendDrawing();

			Delete(args.DeletedAssembly, args.DeletedTypes);

			ResumeDrawing();
		}

		private void DetachEvents()
		{
			if (mobjDynamicTypeService != null)
			{
			}
		}

		private void AttachEvents()
		{			
			if (mobjDynamicTypeService != null)
			{
			}
		}

		private void Refresh(Assembly objAssembly, Type[] objTypes)
		{
			mobjSerializationTree.Refresh(objAssembly);
		}

		private void Delete(Assembly objAssembly, Type[] objTypes)
		{
			mobjSerializationTree.Delete(objAssembly);
		}

		/// <summary>
		/// Also suspends layout on the tree and member list, which is balanced by ResumeDrawing's
		/// ResumeLayout calls.
		/// </summary>
		internal void SuspendDrawing()
		{
			mintSuspended++;

			mobjSerializationTree.SuspendLayout();
			mobjSerializationMembers.SuspendLayout();
		}

		internal void ResumeDrawing()
		{
			mintSuspended--;

			mobjSerializationTree.ResumeLayout();
			mobjSerializationMembers.ResumeLayout();
		}		

		#region Serialization Tree events
		/// <summary>
		/// Selection in the tree loads the members of the chosen node with the current filters,
		/// then the errors, then resets the status bar to Ready.
		/// </summary>
		private void OnSerializationTreeAfterSelect(object sender, TreeViewEventArgs e)
		{
			mobjCurrentNode = GetElementNode(e.Node);
			SetStatus("Loading '{0}' members.",  e.Node.Text);

			mobjSerializationMembers.LoadNode(mobjCurrentNode, mobjShowUIOnlyMenuItem.Checked, mobjShowNonSerializableOnlyMenuItem.Checked);
			// While drawing is suspended, as during RefreshWindow, the error list is not reloaded
			// on selection.
			if (!IsSuspendedDrawing)
			{
				SetStatus("Loading '{0}' exceptions.",  e.Node.Text);
				mobjSerializationExceptions.SetNode(mobjCurrentNode);
			}           		
			SetStatus();
		}
		#endregion

		#region Serialization Members events
		private void OnSerializationMembersAfterSelect(object sender, EventArgs e)
		{			
			mobjCurrentNode = GetElementNode(mobjSerializationMembers.SelectedNode);
			if (mobjCurrentNode != null)
			{
				if (!IsSuspendedDrawing)
				{
					SetStatus("Loading '{0}' exceptions.",  mobjCurrentNode.Name);
					mobjSerializationExceptions.SetNode(mobjCurrentNode);
					SetStatus();
				}
			}		
		}
		#endregion

		private bool IsSuspendedDrawing
		{
			get { return mintSuspended > 0; }
		}

		/// <summary>
		/// Returns null for any tree node that is not a SerializationNode, such as plain grouping
		/// nodes.
		/// </summary>
		private ElementNode GetElementNode(TreeNode objNode)
		{
			ElementNode objElementNode = null;
			SerializationNode objSerializationNode = objNode as SerializationNode;
			if (objSerializationNode != null)
			{
				objElementNode = objSerializationNode.ElementNode;
			}
			return objElementNode;
		}

		private void OnRefreshButtonClick(object sender, EventArgs e)
		{
			VWGHelperMethods.SetVsStatusBarText("Refreshing serialization explorer.");
			RefreshWindow();
			VWGHelperMethods.SetVsStatusBarText("Ready");
		}

		private void OnSerializationTreeDoubleClick(object sender, EventArgs e)
		{
			SerializationNode objNode = mobjSerializationTree.SelectedNode as SerializationNode;
			if (objNode != null)
			{
				DoDefault(objNode.ElementNode);
			}
		}

		private void OnSerializationMembersDoubleClick(object sender, EventArgs e)
		{
			SerializationNode objSerializationNode = mobjSerializationMembers.SelectedNode;
			if (objSerializationNode != null)
			{
				DoDefault(objSerializationNode.ElementNode);
			}
		}

		/// <summary>
		/// Null-tolerant, so double-clicks on nodes without an element node do nothing.
		/// </summary>
		private void DoDefault(ElementNode objElementNode)
		{
			if (objElementNode != null)
			{
				objElementNode.ShowCode();
			}
		}

		private void OnSerializationExceptionsListDoubleClick(object sender, EventArgs e)
		{
			DoDefault(mobjSerializationExceptions.SelectedNode);
		}

		private void OnFixButtonClick(object sender, EventArgs e)
		{
			// States in the tree and member list are repainted only when Fix reports success;
			// otherwise the views are left as they were.
			if (mobjSerializationExceptions.Fix())
			{
				SetStatus("Refreshing statuses.");
				mobjSerializationTree.RefreshStates();
				mobjSerializationMembers.RefreshStates();				
				SetStatus();
			}
		}

		private void OnReportButtonClick(object sender, EventArgs e)
		{
			// The report pulls its data from this window, such as Solution and SolutionName.
			SerializationReport objReport = new SerializationReport();
			objReport.Generate(this);
			objReport.Show();
		}

		public SolutionNode Solution
		{
			get { return mobjSerializationTree.Solution; }
		}

		public string SolutionName
		{
			get { return mstrSolutionName; }
		}

		/// <summary>
		/// Resets the Visual Studio status bar to Ready after a long step.
		/// </summary>
		public static void SetStatus()
		{
			SetStatus("Ready");
		}

		public static void SetStatus(string strText)
		{
			VWGHelperMethods.SetVsStatusBarText(strText);
		}

		public static void SetStatus(string strText, params object[] objParams)
		{
			VWGHelperMethods.SetVsStatusBarText(strText, objParams);
		}

		private void mobjSerializationMembers_AfterSelect(object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Each toggle of either filter rebuilds the whole window from the solution rather than
		/// filtering existing nodes.
		/// </summary>
		private void OnShowSerializableMenuItemCheckedChanged(object sender, EventArgs e)
		{
			RefreshWindow(); 
		}

		private void OnShowUIOnlyMenuItemCheckedChanged(object sender, EventArgs e)
		{
			RefreshWindow();
		}

		/// <summary>
		/// Population happens here rather than in the constructor, because the pane field is
		/// assigned only after InitializeComponent returns.
		/// </summary>
		private void SerializationWindow_Load(object sender, EventArgs e)
		{
			RefreshWindow();
			VWGHelperMethods.SetVsStatusBarText("Ready");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// components owns the two image lists created in InitializeComponent, so disposing it
			// releases them.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SerializationWindow));
			this.mobjIcons = new System.Windows.Forms.ImageList(this.components);
			this.mobjStates = new System.Windows.Forms.ImageList(this.components);
			this.mobjToolStrip = new System.Windows.Forms.ToolStrip();
			this.mobjRefreshButton = new System.Windows.Forms.ToolStripButton();
			this.mobjSettingsButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.mobjShowNonSerializableOnlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mobjShowUIOnlyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.mobjFixButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mobjReportButton = new System.Windows.Forms.ToolStripButton();
			this.mobjNavigationSplitContainer = new System.Windows.Forms.SplitContainer();
			this.mobjSerializationTree = new Gizmox.VSIntegration.Windows.Serialization.UI.SerializationTree();
			this.mobjExceptionsSplitContainer = new System.Windows.Forms.SplitContainer();
			this.mobjSerializationMembers = new Gizmox.VSIntegration.Windows.Serialization.UI.SerializationMemberList();
			this.mobjSerializationExceptions = new Gizmox.VSIntegration.Windows.Serialization.UI.SerializationErrorList();
			this.mobjToolstripContainer = new System.Windows.Forms.Panel();
			this.mobjToolStrip.SuspendLayout();
			this.mobjNavigationSplitContainer.Panel1.SuspendLayout();
			this.mobjNavigationSplitContainer.Panel2.SuspendLayout();
			this.mobjNavigationSplitContainer.SuspendLayout();
			this.mobjExceptionsSplitContainer.Panel1.SuspendLayout();
			this.mobjExceptionsSplitContainer.Panel2.SuspendLayout();
			this.mobjExceptionsSplitContainer.SuspendLayout();
			this.mobjToolstripContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// mobjIcons
			// 
			this.mobjIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjIcons.ImageStream")));
			this.mobjIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.mobjIcons.Images.SetKeyName(0, "Assembly");
			this.mobjIcons.Images.SetKeyName(1, "Field");
			this.mobjIcons.Images.SetKeyName(2, "Library");
			this.mobjIcons.Images.SetKeyName(3, "Namespace");
			this.mobjIcons.Images.SetKeyName(4, "Type");
			this.mobjIcons.Images.SetKeyName(5, "BaseType");
			this.mobjIcons.Images.SetKeyName(6, "Interface");
			this.mobjIcons.Images.SetKeyName(7, "Project");
			this.mobjIcons.Images.SetKeyName(8, "BaseTypes");
			this.mobjIcons.Images.SetKeyName(9, "DerivedTypes");
			this.mobjIcons.Images.SetKeyName(10, "LockedType");
			this.mobjIcons.Images.SetKeyName(11, "LockedField");
			this.mobjIcons.Images.SetKeyName(12, "References");
			// 
			// mobjStates
			// 
			this.mobjStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mobjStates.ImageStream")));
			this.mobjStates.TransparentColor = System.Drawing.Color.Transparent;
			this.mobjStates.Images.SetKeyName(0, "Messages");
			this.mobjStates.Images.SetKeyName(1, "Warnings");
			this.mobjStates.Images.SetKeyName(2, "Errors");
			this.mobjStates.Images.SetKeyName(3, "Valid");
			// 
			// mobjToolStrip
			// 
			this.mobjToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.mobjToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjRefreshButton,
            this.mobjSettingsButton,
            this.toolStripSeparator3,
            this.mobjFixButton,
            this.toolStripSeparator2,
            this.mobjReportButton});
			this.mobjToolStrip.Location = new System.Drawing.Point(1, 0);
			this.mobjToolStrip.Name = "mobjToolStrip";
			this.mobjToolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.mobjToolStrip.Size = new System.Drawing.Size(746, 25);
			this.mobjToolStrip.TabIndex = 1;
			this.mobjToolStrip.Text = "Refresh";
			// 
			// mobjRefreshButton
			// 
			this.mobjRefreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mobjRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjRefreshButton.Image")));
			this.mobjRefreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mobjRefreshButton.Name = "mobjRefreshButton";
			this.mobjRefreshButton.Size = new System.Drawing.Size(23, 22);
			this.mobjRefreshButton.Text = "Refresh the current view";
			this.mobjRefreshButton.Click += new System.EventHandler(this.OnRefreshButtonClick);
			// 
			// mobjSettingsButton
			// 
			this.mobjSettingsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mobjSettingsButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mobjShowNonSerializableOnlyMenuItem,
            this.mobjShowUIOnlyMenuItem});
			this.mobjSettingsButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjSettingsButton.Image")));
			this.mobjSettingsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mobjSettingsButton.Name = "mobjSettingsButton";
			this.mobjSettingsButton.Size = new System.Drawing.Size(29, 22);
			this.mobjSettingsButton.Text = "Change the current view settings";
			// 
			// mobjShowNonSerializableOnlyMenuItem
			// 
			this.mobjShowNonSerializableOnlyMenuItem.CheckOnClick = true;
			this.mobjShowNonSerializableOnlyMenuItem.Name = "mobjShowNonSerializableOnlyMenuItem";
			this.mobjShowNonSerializableOnlyMenuItem.Size = new System.Drawing.Size(204, 22);
			this.mobjShowNonSerializableOnlyMenuItem.Text = "Show Non-Serializable Only";
			this.mobjShowNonSerializableOnlyMenuItem.CheckedChanged += new System.EventHandler(this.OnShowSerializableMenuItemCheckedChanged);
			// 
			// mobjShowUIOnlyMenuItem
			// 
			this.mobjShowUIOnlyMenuItem.Checked = true;
			this.mobjShowUIOnlyMenuItem.CheckOnClick = true;
			this.mobjShowUIOnlyMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mobjShowUIOnlyMenuItem.Name = "mobjShowUIOnlyMenuItem";
			this.mobjShowUIOnlyMenuItem.Size = new System.Drawing.Size(204, 22);
			this.mobjShowUIOnlyMenuItem.Text = "Show UI Only";
			this.mobjShowUIOnlyMenuItem.CheckedChanged += new System.EventHandler(this.OnShowUIOnlyMenuItemCheckedChanged);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
			// 
			// mobjFixButton
			// 
			this.mobjFixButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mobjFixButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjFixButton.Image")));
			this.mobjFixButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mobjFixButton.Name = "mobjFixButton";
			this.mobjFixButton.Size = new System.Drawing.Size(23, 22);
			this.mobjFixButton.Text = "Fix current error list";
			this.mobjFixButton.Click += new System.EventHandler(this.OnFixButtonClick);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
			// 
			// mobjReportButton
			// 
			this.mobjReportButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mobjReportButton.Image = ((System.Drawing.Image)(resources.GetObject("mobjReportButton.Image")));
			this.mobjReportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mobjReportButton.Name = "mobjReportButton";
			this.mobjReportButton.Size = new System.Drawing.Size(23, 22);
			this.mobjReportButton.Text = "Print the error list";
			this.mobjReportButton.Click += new System.EventHandler(this.OnReportButtonClick);
			// 
			// mobjNavigationSplitContainer
			// 
			this.mobjNavigationSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjNavigationSplitContainer.Location = new System.Drawing.Point(0, 25);
			this.mobjNavigationSplitContainer.Name = "mobjNavigationSplitContainer";
			// 
			// mobjNavigationSplitContainer.Panel1
			// 
			this.mobjNavigationSplitContainer.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
			this.mobjNavigationSplitContainer.Panel1.Controls.Add(this.mobjSerializationTree);
			this.mobjNavigationSplitContainer.Panel1.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
			// 
			// mobjNavigationSplitContainer.Panel2
			// 
			this.mobjNavigationSplitContainer.Panel2.BackColor = System.Drawing.Color.Transparent;
			this.mobjNavigationSplitContainer.Panel2.Controls.Add(this.mobjExceptionsSplitContainer);
			this.mobjNavigationSplitContainer.Size = new System.Drawing.Size(748, 552);
			this.mobjNavigationSplitContainer.SplitterDistance = 227;
			this.mobjNavigationSplitContainer.TabIndex = 2;
			this.mobjNavigationSplitContainer.TabStop = false;
			// 
			// mobjSerializationTree
			// 
			this.mobjSerializationTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.mobjSerializationTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjSerializationTree.HideSelection = false;
			this.mobjSerializationTree.ImageIndex = 0;
			this.mobjSerializationTree.ImageList = this.mobjIcons;
			this.mobjSerializationTree.Location = new System.Drawing.Point(1, 0);
			this.mobjSerializationTree.Name = "mobjSerializationTree";
			this.mobjSerializationTree.SelectedImageIndex = 0;
			this.mobjSerializationTree.Size = new System.Drawing.Size(225, 551);
			this.mobjSerializationTree.StateImageList = this.mobjStates;
			this.mobjSerializationTree.TabIndex = 0;
			this.mobjSerializationTree.DoubleClick += new System.EventHandler(this.OnSerializationTreeDoubleClick);
			this.mobjSerializationTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.OnSerializationTreeAfterSelect);
			// 
			// mobjExceptionsSplitContainer
			// 
			this.mobjExceptionsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjExceptionsSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.mobjExceptionsSplitContainer.Name = "mobjExceptionsSplitContainer";
			this.mobjExceptionsSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// mobjExceptionsSplitContainer.Panel1
			// 
			this.mobjExceptionsSplitContainer.Panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
			this.mobjExceptionsSplitContainer.Panel1.Controls.Add(this.mobjSerializationMembers);
			this.mobjExceptionsSplitContainer.Panel1.Padding = new System.Windows.Forms.Padding(1, 0, 1, 1);
			// 
			// mobjExceptionsSplitContainer.Panel2
			// 
			this.mobjExceptionsSplitContainer.Panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
			this.mobjExceptionsSplitContainer.Panel2.Controls.Add(this.mobjSerializationExceptions);
			this.mobjExceptionsSplitContainer.Panel2.Padding = new System.Windows.Forms.Padding(1);
			this.mobjExceptionsSplitContainer.Size = new System.Drawing.Size(517, 552);
			this.mobjExceptionsSplitContainer.SplitterDistance = 286;
			this.mobjExceptionsSplitContainer.TabIndex = 5;
			// 
			// mobjSerializationMembers
			// 
			this.mobjSerializationMembers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjSerializationMembers.ImageList = this.mobjIcons;
			this.mobjSerializationMembers.Location = new System.Drawing.Point(1, 0);
			this.mobjSerializationMembers.Name = "mobjSerializationMembers";
			this.mobjSerializationMembers.Size = new System.Drawing.Size(515, 285);
			this.mobjSerializationMembers.StateImageList = this.mobjStates;
			this.mobjSerializationMembers.TabIndex = 0;
			this.mobjSerializationMembers.AfterSelect += new System.EventHandler(this.OnSerializationMembersAfterSelect);
			this.mobjSerializationMembers.MembersDoubleClick += new System.EventHandler(this.OnSerializationMembersDoubleClick);
			// 
			// mobjSerializationExceptions
			// 
			this.mobjSerializationExceptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mobjSerializationExceptions.Location = new System.Drawing.Point(1, 1);
			this.mobjSerializationExceptions.Name = "mobjSerializationExceptions";
			this.mobjSerializationExceptions.Size = new System.Drawing.Size(515, 260);
			this.mobjSerializationExceptions.SmallImageList = this.mobjIcons;
			this.mobjSerializationExceptions.StateImageList = this.mobjStates;
			this.mobjSerializationExceptions.TabIndex = 0;
			this.mobjSerializationExceptions.ListDoubleClick += new System.EventHandler(this.OnSerializationExceptionsListDoubleClick);
			// 
			// mobjToolstripContainer
			// 
			this.mobjToolstripContainer.AutoSize = true;
			this.mobjToolstripContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(172)))), ((int)(((byte)(168)))), ((int)(((byte)(153)))));
			this.mobjToolstripContainer.Controls.Add(this.mobjToolStrip);
			this.mobjToolstripContainer.Dock = System.Windows.Forms.DockStyle.Top;
			this.mobjToolstripContainer.Location = new System.Drawing.Point(0, 0);
			this.mobjToolstripContainer.Name = "mobjToolstripContainer";
			this.mobjToolstripContainer.Padding = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.mobjToolstripContainer.Size = new System.Drawing.Size(748, 25);
			this.mobjToolstripContainer.TabIndex = 4;
			// 
			// SerializationWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(242)))), ((int)(((byte)(232)))));
			this.Controls.Add(this.mobjNavigationSplitContainer);
			this.Controls.Add(this.mobjToolstripContainer);
			this.Name = "SerializationWindow";
			this.Size = new System.Drawing.Size(748, 577);
			this.Load += new System.EventHandler(this.SerializationWindow_Load);
			this.mobjToolStrip.ResumeLayout(false);
			this.mobjToolStrip.PerformLayout();
			this.mobjNavigationSplitContainer.Panel1.ResumeLayout(false);
			this.mobjNavigationSplitContainer.Panel2.ResumeLayout(false);
			this.mobjNavigationSplitContainer.ResumeLayout(false);
			this.mobjExceptionsSplitContainer.Panel1.ResumeLayout(false);
			this.mobjExceptionsSplitContainer.Panel2.ResumeLayout(false);
			this.mobjExceptionsSplitContainer.ResumeLayout(false);
			this.mobjToolstripContainer.ResumeLayout(false);
			this.mobjToolstripContainer.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
