/*
 * Shows a checkable detail list above a helper panel and keeps the panel in step with the list.
 * When the list selection changes, the first selected object's title, language, version and
 * picture are read by reflection, using the property names held in the four Member strings, and
 * copied into the panel. Then SelectionChanged is raised. Filter changes in the helper panel are
 * copied to the list's filter, and left double clicks raise ItemDoubleClick.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Gizmox.VSIntegration.Dialogs
{
    public partial class ChooseObjectSelectorControlBase : System.Windows.Forms.UserControl
    {

        public ChooseObjectSelectorHelperControl HelperControl;

        public Gizmox.VSIntegration.Controls.ExtendedListView ListControl;

        private string mstrLanguageMember;

        private string mstrPictureMember;

        private string mstrTitleMember;

        private string mstrVersionMember;

        public ChooseObjectSelectorControlBase() : base()
        {
            //This call is required by the designer.
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets the language member.
        /// </summary>
        public string LanguageMember
        {
            get
            {
                return this.mstrLanguageMember;
            }
            set
            {
                this.mstrLanguageMember = value;
            }
        }

        /// <summary>
        /// Gets the picture member.
        /// </summary>
        public string PictureMember
        {
            get
            {
                return this.mstrPictureMember;
            }
            set
            {
                this.mstrPictureMember = value;
            }
        }

        /// <summary>
        /// Gets the title member.
        /// </summary>
        public string TitleMember
        {
            get
            {
                return this.mstrTitleMember;
            }
            set
            {
                this.mstrTitleMember = value;
            }
        }

        /// <summary>
        /// Gets the version member.
        /// </summary>
        public string VersionMember
        {
            get
            {
                return this.mstrVersionMember;
            }
            set
            {
                this.mstrVersionMember = value;
            }
        }

        /// <summary>
        /// Looks up a public property by name on the instance's runtime type and reads it. It
        /// returns objDefault when the name is null or empty or the type has no such property. For
        /// example, with TitleMember "Name" and an object whose Name is "Grid", this returns
        /// "Grid". With an empty TitleMember it returns string.Empty.
        /// </summary>
        private object GetProperty(object objInstance, string strProperty, object objDefault)
        {
            if (!string.IsNullOrEmpty(strProperty))
            {
                Type t = objInstance.GetType();
                PropertyInfo p = t.GetProperty(strProperty);
                if ((p != null))
                {
                    return p.GetValue(objInstance, new object[0]);
                }
            }
            return objDefault;
        }

        private void HelperControl_AssemblySelected(object sender, EventArgs e)
        {
        }

        private void HelperControl_FilterChanged(object sender, EventArgs e)
        {
            // The list applies the helper panel's current filter text.
            this.ListControl.Filter = HelperControl.Filter;
        }

        private void ListControl_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The non-short-circuit & evaluates all three tests. The event is raised only for the
            // left button at non-negative coordinates, and the list, not this control, is passed
            // as sender.
            if (((e.Button == MouseButtons.Left) & (e.X >= 0) & (e.Y >= 0)))
            {
                if ((this.ItemDoubleClick != null))
                {
                    ItemDoubleClick(sender, EventArgs.Empty);
                }
            }
        }

        private void ListControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            object[] objObjects = ListControl.SelectedObjects;
            if (objObjects.Length > 0)
            {
                object obj = objObjects[0];
                // The named properties must return a string (or an Image for the picture) or null,
                // because any other type makes these casts throw.
                HelperControl.Title = (string)GetProperty(obj, this.TitleMember, string.Empty);
                HelperControl.Language = (string)GetProperty(obj, this.LanguageMember, string.Empty);
                HelperControl.Version = (string)GetProperty(obj, this.VersionMember, string.Empty);
                HelperControl.Picture = (Image)GetProperty(obj, this.PictureMember, null);
            }
            else
            {
                // With nothing selected, the panel is cleared so it stops showing the previously
                // selected object.
                HelperControl.Title = string.Empty;
                HelperControl.Language = string.Empty;
                HelperControl.Version = string.Empty;
                HelperControl.Picture = null;
            }
            // Raised in both branches after the panel is updated, so handlers see the panel's new
            // values.
            if ((this.SelectionChanged != null))
            {
                SelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Fires when double clicking item
        /// </summary>
        public event EventHandler ItemDoubleClick;

        /// <summary>
        /// Fires when the selection is changed
        /// </summary>
        public event EventHandler SelectionChanged;
    }

}
