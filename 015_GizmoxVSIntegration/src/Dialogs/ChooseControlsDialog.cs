/*
 * Shows a two-tab dialog for picking controls and namespaces. When the base dialog's available
 * objects change, they fill the Controls list as they are, and the Namespaces list with the
 * namespace entries derived from them. Checked objects coming from the base are pushed into both
 * lists. The result handed back to the base is the namespace list's checked items followed by the
 * controls list's checked items. InitializeComponent runs in the constructor, so the selector
 * fields exist before either override touches them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Gizmox.VSIntegration.Controls;

namespace Gizmox.VSIntegration.Dialogs
{
    /// <summary>
    /// Provides a multiple controls selection dialog.
    /// </summary>
    public class ChooseControlsDialog : ChooseDialogBase
    {
        #region Members

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private TabControl mobjTabControl;
        private ChooseTypeSelectorControl ControlsSelector;
        private ChooseNamespaceSelectorControl NamespaceSelector;

        #endregion Members

        /// <summary>
        /// Initializes a new instance of the ChooseControlsDialog class.
        /// </summary>
        public ChooseControlsDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called when [available objects changed]. Used by deriving classes to take actions when list changes.
        /// </summary>
        /// <param name="arrOldObjects">The array old objects.</param>
        /// <param name="arrNewObjects">The ARR new objects.</param>
        protected override void OnAvailableObjectsChanged(object[] arrOldObjects, object[] arrNewObjects)
        {
            base.OnAvailableObjectsChanged(arrOldObjects, arrNewObjects);
            this.ControlsSelector.ListControl.Objects = arrNewObjects;
            // The namespace list is rebuilt from the new array on every change, and a null array
            // leaves it null.
            this.NamespaceSelector.ListControl.Objects = GetNamespaces(arrNewObjects);
        }

        /// <summary>
        /// Called when [checked objects changed]. Used by deriving classes to take actions when list changes.
        /// </summary>
        /// <param name="arrOldObjects">The array old objects.</param>
        /// <param name="arrNewObjects">The ARR new objects.</param>
        protected override void OnCheckedObjectsChanged(object[] arrOldObjects, object[] arrNewObjects)
        {
            base.OnCheckedObjectsChanged(arrOldObjects, arrNewObjects);
            this.ControlsSelector.ListControl.CheckedObjects = arrNewObjects;
            this.NamespaceSelector.ListControl.CheckedObjects = arrNewObjects;
        }

        /// <summary>
        /// Gets a value indicating objects that are to be returned by this dialog.
        /// </summary>
        /// <value></value>
        protected override object[] GetCheckedObjects()
        {
            List<object> objSelectedObjects = new List<object>();
            object[] arrNamespaces = NamespaceSelector.ListControl.CheckedObjects;
            object[] arrControls = ControlsSelector.ListControl.CheckedObjects;
            // Namespace entries come first in the returned array, then control entries. Both
            // arrays are read from the list controls at the moment of the call.
            objSelectedObjects.AddRange(arrNamespaces);
            objSelectedObjects.AddRange(arrControls);
            return objSelectedObjects.ToArray();
        }

        /// <summary>
        /// Reduces control entries to namespace entries and returns null for null input. It skips
        /// items that are not ConfigControlData and items whose Namespace is null or empty. A new
        /// namespace entry is added whenever the assembly recorded for a namespace changes.
        /// </summary>
        private object[] GetNamespaces(object[] arrControls)
        {
            if (arrControls == null)
            {
                return null;
            }
            else
            {
                Dictionary<string, string> objMap = new Dictionary<string, string>();
                List<ConfigControlData> objData = new List<ConfigControlData>();
                foreach (object objObject in arrControls)
                {
                    ConfigControlData objConfigControlData = objObject as ConfigControlData;
                    if (objConfigControlData != null)
                    {
                        if (!string.IsNullOrEmpty(objConfigControlData.Namespace))
                        {
                            // An entry is added when the namespace is unseen or its last recorded
                            // assembly differs. Example: controls in the order (N, A1), (N, A1),
                            // (N, A2), (N, A1) yield three entries. The second is skipped, the
                            // third differs from A1, and the fourth differs from A2.
                            if (!objMap.ContainsKey(objConfigControlData.Namespace) || 
                                (objMap.ContainsKey(objConfigControlData.Namespace) && objMap[objConfigControlData.Namespace] != objConfigControlData.Assembly))
                            {

                                // Overwriting the map value means later items are compared only
                                // with the most recent assembly for that namespace.
                                objMap[objConfigControlData.Namespace] = objConfigControlData.Assembly;
                                objData.Add(objConfigControlData.CreateNamespaceData());
                            }
                        }
                    }
                }

                return objData.ToArray();
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on managed disposal, while base disposal runs in both
            // cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a tab control that fills the content panel, with a Controls tab and a Namespaces
        /// tab, each hosting a docked selector. The controls selector takes title, picture, version
        /// and culture from the named data members. The namespace selector sets no picture or
        /// language member.
        /// </summary>
        private void InitializeComponent()
        {
            this.ControlsSelector = new ChooseTypeSelectorControl();
            this.NamespaceSelector = new ChooseNamespaceSelectorControl();
            this.mobjTabControl = new System.Windows.Forms.TabControl();
            System.Windows.Forms.TabPage mobjTabControls = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TabPage mobjTabNamespaces = new System.Windows.Forms.TabPage();
            this.ContentPanel.SuspendLayout();
            mobjTabControls.SuspendLayout();
            mobjTabNamespaces.SuspendLayout();
            this.mobjTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.mobjTabControl);
            this.ContentPanel.Size = new System.Drawing.Size(549, 323);
            // 
            // mobjTabControls
            // 
            mobjTabControls.Controls.Add(this.ControlsSelector);
            mobjTabControls.Location = new System.Drawing.Point(4, 22);
            mobjTabControls.Name = "mobjTabControls";
            mobjTabControls.Padding = new System.Windows.Forms.Padding(13);
            mobjTabControls.Size = new System.Drawing.Size(541, 297);
            mobjTabControls.TabIndex = 0;
            mobjTabControls.Text = "Controls";
            mobjTabControls.UseVisualStyleBackColor = true;
            // 
            // ControlsSelector
            // 
            this.ControlsSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ControlsSelector.LanguageMember = "AssemblyCulture";
            this.ControlsSelector.Location = new System.Drawing.Point(13, 13);
            this.ControlsSelector.Name = "ControlsSelector";
            this.ControlsSelector.PictureMember = "ToolBoxPicture";
            this.ControlsSelector.Size = new System.Drawing.Size(515, 271);
            this.ControlsSelector.TabIndex = 0;
            this.ControlsSelector.Tag = "s";
            this.ControlsSelector.TitleMember = "Name";
            this.ControlsSelector.VersionMember = "AssemblyVersion";
            // 
            // mobjTabNamespaces
            // 
            mobjTabNamespaces.Controls.Add(this.NamespaceSelector);
            mobjTabNamespaces.Location = new System.Drawing.Point(4, 22);
            mobjTabNamespaces.Name = "mobjTabNamespaces";
            mobjTabNamespaces.Padding = new System.Windows.Forms.Padding(13);
            mobjTabNamespaces.Size = new System.Drawing.Size(541, 297);
            mobjTabNamespaces.TabIndex = 1;
            mobjTabNamespaces.Text = "Namespaces";
            mobjTabNamespaces.UseVisualStyleBackColor = true;
            // 
            // NamespaceSelector
            // 
            this.NamespaceSelector.Dock = System.Windows.Forms.DockStyle.Fill;
            this.NamespaceSelector.LanguageMember = null;
            this.NamespaceSelector.Location = new System.Drawing.Point(13, 13);
            this.NamespaceSelector.Name = "NamespaceSelector";
            this.NamespaceSelector.PictureMember = null;
            this.NamespaceSelector.Size = new System.Drawing.Size(515, 271);
            this.NamespaceSelector.TabIndex = 0;
            // 
            // mobjTabControl
            // 
            this.mobjTabControl.Controls.Add(mobjTabControls);
            this.mobjTabControl.Controls.Add(mobjTabNamespaces);
            this.mobjTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mobjTabControl.Location = new System.Drawing.Point(0, 0);
            this.mobjTabControl.Name = "mobjTabControl";
            this.mobjTabControl.SelectedIndex = 0;
            this.mobjTabControl.Size = new System.Drawing.Size(549, 323);
            this.mobjTabControl.TabIndex = 1;
            // 
            // ChooseControlsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 369);
            this.Name = "ChooseControlsDialog";
            this.Text = "Choose Controls";
            this.Controls.SetChildIndex(this.ContentPanel, 0);
            this.ContentPanel.ResumeLayout(false);
            mobjTabControls.ResumeLayout(false);
            mobjTabNamespaces.ResumeLayout(false);
            this.mobjTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
