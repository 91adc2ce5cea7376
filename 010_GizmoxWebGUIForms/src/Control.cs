/*
 * Holds a control's place, text, look and children in plain fields. Each property only stores or
 * returns its field, with no checks and no change events. Code that needs the request's context
 * reads it through Context on each call rather than keeping it. A click reaches handlers through
 * PerformClick, then OnClick, then the Click event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections.ObjectModel;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Forms
{
    /// <summary>
    /// The base of every control: its place (Location/Size or Dock), text, children and Click.
    /// </summary>
    public class Control : Component
    {
        #region Members

        private string mstrName = string.Empty;
        private string mstrText = string.Empty;
        private string mstrCustomStyle = string.Empty;
        private Point mobjLocation = Point.Empty;
        private Size mobjSize = Size.Empty;
        private DockStyle menmDock = DockStyle.None;
        /// <summary>
        /// Anchoring starts at Top and Left, so a control whose Anchor is never set keeps its
        /// distance to the top and left edges of its parent.
        /// </summary>
        private AnchorStyles menmAnchor = AnchorStyles.Top | AnchorStyles.Left;
        private BorderStyle menmBorderStyle = BorderStyle.None;
        /// <summary>
        /// Color.Empty is no real color; it stands for a back color that was never set.
        /// </summary>
        private Color mobjBackColor = Color.Empty;
        /// <summary>
        /// Null means the control has no font of its own.
        /// </summary>
        private Font mobjFont = null;
        private int mintTabIndex = 0;
        /// <summary>
        /// The constructor makes this collection and Controls has no setter, so a control keeps the
        /// same child collection for its whole life.
        /// </summary>
        private ControlCollection mobjControls = null;

        private string mstrErrorText = string.Empty;

        #endregion

        #region Events

        public event EventHandler Click;

        #endregion

        #region Ctor

        public Control()
        {
            mobjControls = new ControlCollection();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the context of the current request.
        /// </summary>
        public IContext Context
        {
            get
            {
                // The context is read anew on each get, so it is the one current at the time of
                // the call, not the one current when the control was made.
                return VWGContext.Current;
            }
        }

        public string Name
        {
            get { return mstrName; }
            set { mstrName = value; }
        }

        public virtual string Text
        {
            get { return mstrText; }
            set { mstrText = value; }
        }

        public string CustomStyle
        {
            get { return mstrCustomStyle; }
            set { mstrCustomStyle = value; }
        }

        public Point Location
        {
            get { return mobjLocation; }
            set { mobjLocation = value; }
        }

        public Size Size
        {
            get { return mobjSize; }
            set { mobjSize = value; }
        }

        public DockStyle Dock
        {
            get { return menmDock; }
            set { menmDock = value; }
        }

        public AnchorStyles Anchor
        {
            get { return menmAnchor; }
            set { menmAnchor = value; }
        }

        public BorderStyle BorderStyle
        {
            get { return menmBorderStyle; }
            set { menmBorderStyle = value; }
        }

        public Color BackColor
        {
            get { return mobjBackColor; }
            set { mobjBackColor = value; }
        }

        public Font Font
        {
            get { return mobjFont; }
            set { mobjFont = value; }
        }

        public int TabIndex
        {
            get { return mintTabIndex; }
            set { mintTabIndex = value; }
        }

        /// <summary>
        /// Gets the error text an ErrorProvider set for this control (shown beside it).
        /// </summary>
        public string ErrorText
        {
            get { return mstrErrorText; }
            // Only code in this assembly can set the text; to everyone else it is read-only.
            internal set { mstrErrorText = value; }
        }

        public ControlCollection Controls
        {
            get { return mobjControls; }
        }

        #endregion

        #region Methods

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool blnPerformLayout)
        {
        }

        /// <summary>
        /// Raises the Click event (the router calls it for the posted control).
        /// </summary>
        public void PerformClick()
        {
            // EventArgs.Empty is passed because a click carries no data of its own.
            OnClick(EventArgs.Empty);
        }

        protected virtual void OnClick(EventArgs objArgs)
        {
            // Click is null while no handler is subscribed, so the check keeps an unhandled click
            // from throwing. An override of OnClick must call this base method or Click is never
            // raised.
            if (Click != null)
            {
                Click(this, objArgs);
            }
        }

        #endregion

        #region ControlCollection

        /// <summary>
        /// The child controls, the first one in front.
        /// </summary>
        public class ControlCollection : Collection<Control>
        {
        }

        #endregion
    }
}
