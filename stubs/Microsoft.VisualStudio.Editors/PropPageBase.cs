// Stand-in for Visual Studio's private Microsoft.VisualStudio.Editors assembly: the property page
// base classes the Visual Studio package derives from (called members only). The page is an OLE
// property page: it creates its control on Activate, shows it in the host's window and reports
// its status to the page site.
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;

namespace Microsoft.VisualStudio.Editors.PropertyPages
{
    /// <summary>
    /// Status a page reports to its site (values as the OLE PROPPAGESTATUS flags).
    /// </summary>
    public enum PROPPAGESTATUS
    {
        Dirty = 1,
        Validate = 2,
        Clean = 4
    }

    /// <summary>
    /// Base of a property page hosted through IPropertyPage.
    /// </summary>
    public abstract class PropPageBase : IPropertyPage
    {
        private IPropertyPageSite mobjPageSite = null;
        private Control mobjControl = null;
        private object[] marrObjects = null;

        /// <summary>Tab title of the page.</summary>
        protected abstract string Title { get; }

        /// <summary>Type of the page's control.</summary>
        protected abstract Type ControlType { get; }

        /// <summary>Creates the page's control.</summary>
        protected virtual Control CreateControl()
        {
            return (Control)Activator.CreateInstance(this.ControlType);
        }

        /// <summary>Receives the objects whose properties the page shows.</summary>
        protected virtual void SetObjects(uint nObjects, object[] arrObjects)
        {
            marrObjects = arrObjects;
        }

        /// <summary>Tells the page site that the page's status changed.</summary>
        protected virtual void OnStatusChange(PROPPAGESTATUS enmStatus)
        {
            if (mobjPageSite != null)
            {
                mobjPageSite.OnStatusChange((uint)enmStatus);
            }
        }

        void IPropertyPage.SetPageSite(IPropertyPageSite objPageSite)
        {
            mobjPageSite = objPageSite;
        }

        void IPropertyPage.Activate(IntPtr hWndParent, RECT[] arrRect, int intModal)
        {
            if (mobjControl == null)
            {
                mobjControl = CreateControl();
                PropPageUserControlBase objPage = mobjControl as PropPageUserControlBase;
                if (objPage != null)
                {
                    objPage.Init(marrObjects);
                }
            }
            NativeMethods.SetParent(mobjControl.Handle, hWndParent);
            ((IPropertyPage)this).Move(arrRect);
        }

        void IPropertyPage.Deactivate()
        {
            if (mobjControl != null)
            {
                mobjControl.Dispose();
                mobjControl = null;
            }
        }

        void IPropertyPage.GetPageInfo(PROPPAGEINFO[] arrInfo)
        {
            if (arrInfo != null && arrInfo.Length > 0)
            {
                arrInfo[0].cb = (uint)System.Runtime.InteropServices.Marshal.SizeOf(typeof(PROPPAGEINFO));
                arrInfo[0].pszTitle = this.Title;
                arrInfo[0].SIZE.cx = mobjControl != null ? mobjControl.Width : 400;
                arrInfo[0].SIZE.cy = mobjControl != null ? mobjControl.Height : 300;
            }
        }

        void IPropertyPage.SetObjects(uint nObjects, object[] arrObjects)
        {
            SetObjects(nObjects, arrObjects);
        }

        void IPropertyPage.Show(uint intCmdShow)
        {
            if (mobjControl != null)
            {
                mobjControl.Visible = intCmdShow != 0;
            }
        }

        void IPropertyPage.Move(RECT[] arrRect)
        {
            if (mobjControl != null && arrRect != null && arrRect.Length > 0)
            {
                mobjControl.SetBounds(arrRect[0].left, arrRect[0].top, arrRect[0].right - arrRect[0].left, arrRect[0].bottom - arrRect[0].top);
            }
        }

        int IPropertyPage.IsPageDirty()
        {
            PropPageUserControlBase objPage = mobjControl as PropPageUserControlBase;
            return objPage != null && objPage.IsDirty ? 0 : 1;
        }

        int IPropertyPage.Apply()
        {
            OnStatusChange(PROPPAGESTATUS.Clean);
            return 0;
        }

        void IPropertyPage.Help(string strHelpDir)
        {
        }

        int IPropertyPage.TranslateAccelerator(MSG[] arrMsg)
        {
            return 1;
        }

        private static class NativeMethods
        {
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            public static extern IntPtr SetParent(IntPtr hWndChild, IntPtr hWndNewParent);
        }
    }

    /// <summary>
    /// Base of a property page's control.
    /// </summary>
    public class PropPageUserControlBase : UserControl
    {
        /// <summary>Initialises the page's controls; called once when the page is activated.</summary>
        protected virtual void InitPage()
        {
        }

        /// <summary>Whether the page holds changes not yet applied.</summary>
        protected virtual bool IsPageDirty()
        {
            return false;
        }

        internal bool IsDirty
        {
            get { return IsPageDirty(); }
        }

        private object[] marrObjects = null;

        /// <summary>The properties of the project the page edits (its first browse object).</summary>
        protected VSLangProj.ProjectProperties ProjectProperties
        {
            get { return marrObjects != null && marrObjects.Length > 0 ? marrObjects[0] as VSLangProj.ProjectProperties : null; }
        }

        internal void Init(object[] arrObjects)
        {
            marrObjects = arrObjects;
            InitPage();
        }
    }
}
