using System;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Forms
{
    /// <summary>
    /// A form: a top control the router keeps in the session, loads on first show and closes.
    /// </summary>
    public class Form : Control, IForm
    {
        #region Members

        private Button mobjAcceptButton = null;
        private Button mobjCancelButton = null;
        private MainMenu mobjMenu = null;
        private FormStyle menmFormStyle = FormStyle.Application;
        private FormStartPosition menmStartPosition = FormStartPosition.WindowsDefaultLocation;
        private bool mblnLoaded = false;
        private bool mblnClosed = false;
        private string mstrID = Guid.NewGuid().ToString("N");

        #endregion

        #region Events

        public event EventHandler Load;

        #endregion

        #region Properties

        public Button AcceptButton
        {
            get { return mobjAcceptButton; }
            set { mobjAcceptButton = value; }
        }

        public Button CancelButton
        {
            get { return mobjCancelButton; }
            set { mobjCancelButton = value; }
        }

        public MainMenu Menu
        {
            get { return mobjMenu; }
            set { mobjMenu = value; }
        }

        public FormStyle FormStyle
        {
            get { return menmFormStyle; }
            set { menmFormStyle = value; }
        }

        public FormStartPosition StartPosition
        {
            get { return menmStartPosition; }
            set { menmStartPosition = value; }
        }

        /// <summary>
        /// Gets the id that tells this form instance's post backs from stale ones.
        /// </summary>
        public string ID
        {
            get { return mstrID; }
        }

        /// <summary>
        /// Gets whether Close was called.
        /// </summary>
        public bool IsClosed
        {
            get { return mblnClosed; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Closes the form; the router drops it after the current event.
        /// </summary>
        public void Close()
        {
            mblnClosed = true;
        }

        /// <summary>
        /// Raises Load the first time the form is shown.
        /// </summary>
        public void Show()
        {
            if (!mblnLoaded)
            {
                mblnLoaded = true;
                OnLoad(EventArgs.Empty);
            }
        }

        protected virtual void OnLoad(EventArgs objArgs)
        {
            if (Load != null)
            {
                Load(this, objArgs);
            }
        }

        #endregion
    }
}
