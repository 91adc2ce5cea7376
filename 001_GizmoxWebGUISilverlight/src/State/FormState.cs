/*
 * Holds the client-side state of a form window. Position, size and window state are read from
 * short attribute codes, and maximized and start-position rules are layered over ControlState's
 * defaults. Child forms are kept in a separate FormStateCollection that is committed before the
 * inherited controls. Minimized windows of all forms share one static list, maintained by
 * AddMinimizedWindow and RemoveMinimizedWindow; WindowMinimized and WindowResize walk this list to
 * lay minimized windows out in rows along the bottom of the host and to shift later ones. Ready
 * and Closing are raised through SetReady and SetClosing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Gizmox.WebGUI.Silverlight.Communication;
using System.ComponentModel;

namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Represents the form state
    /// </summary>
    public class FormState : ControlState
    {
        #region Members
        /// <summary>
        /// Pixel constants for the minimized strip. Each window is MinimizedWindowWidth wide with
        /// MinimizedWindowsSpace between neighbours. The first row sits MinimizedWindowTotalHeight
        /// above the host's bottom edge, each new row rises by MinimizedWindowHeight, and
        /// MainWindowLeftSpace is kept free at the right edge when deciding whether to wrap.
        /// </summary>
        private const int MinimizedWindowHeight = 38;
        private const int MinimizedWindowWidth = 150;
        private const int MinimizedWindowTotalHeight = 50;
        private const int MinimizedWindowsSpace = 15;
        private const int MainWindowLeftSpace = 20;
        /// <summary>
        /// Static, so it is shared by every form; WindowMinimized sets it to minus
        /// MinimizedWindowHeight whenever a row wraps, then adds it to the previous window's top.
        /// </summary>
        private static double mdblHeight = 0;
        private static FormState[] marrEmptyFormCollection = new FormState[0];

        private FormStateCollection mobjForms;

        /// <summary>
        /// Static list shared by every form, kept in the order AddMinimizedWindow was called; that
        /// order decides which minimized window comes before another. Entries stay until
        /// RemoveMinimizedWindow, even after their WS attribute stops being "1", which is why the
        /// neighbour lookups filter by WS.
        /// </summary>
        private static List<FormState> mobjMinimizedWindows = new List<FormState>();
        private bool mblnIsServerClosed = false;
        /// <summary>
        /// Set by SetReady; nothing shown here resets it.
        /// </summary>
        private bool mblnIsReady = false;
        #endregion

        #region Events
        public event EventHandler Closing;

        public event EventHandler Ready;
        #endregion

        #region Ctor
        internal FormState(Session objSession, ElementState objOwner, int intOrderTracker)
            : base(objSession, objOwner, intOrderTracker)
        {

        }
        #endregion
        #region Members


        /// <summary>
        /// Gets a value indicating whether this instance is modal.
        /// </summary>
        public bool IsModal
        {
            get
            {
                // The form is modal only when TP is exactly "ModalWindow"; a missing attribute
                // reads as the empty string and gives false.
                return GetAttribute("TP", "") == "ModalWindow";
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is ready.
        /// </summary>
        public bool IsReady
        {
            get
            {
                return mblnIsReady;
            }
        }
        /// <summary>
        /// Sets the ready.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetReady()
        {
            // The flag is set before Ready is raised, so handlers already see IsReady as true.
            mblnIsReady = true;
            if (Ready != null)
            {
                Ready(this, EventArgs.Empty);
            }
        }
        /// <summary>
        /// Sets the closing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void SetClosing()
        {
            // Raises Closing without changing any state of the form.
            if (Closing != null)
            {
                Closing(this, EventArgs.Empty);
            }
        }


        /// <summary>
        /// Gets the maximize box.
        /// </summary>
        public bool MaximizeBox
        {
            get
            {
                return (this.GetAttribute("MXE", false));
            }
        }

        /// <summary>
        /// Gets the minimize box.
        /// </summary>
        public bool MinimizeBox
        {
            get
            {
                return (this.GetAttribute("MNE", false));
            }
        }


        public BindableFormStartPosition FormStartPosition
        {
            get
            {
                // FSP is read as a number, 2 when absent, and cast straight to the enum, so a
                // number with no named member falls to the default branches in Top and Left.
                return (BindableFormStartPosition)((int)(this.GetAttribute("FSP", 2D)));
            }
        }

        /// <summary>
        /// Gets the y position.

        /// </summary>
        public override int Top
        {
            get
            {
                int intTop = 0;
                // A maximized form sits at -4 whatever its start position.
                if (WindowState == FormWindowState.Maximized)
                {
                    return -4;
                }
                else
                {
                    // Except in Manual, the stored T is ignored and recomputed on each read.
                    // Centring uses the host height and the raw H attribute; for example, host 600
                    // and H 200 give 300 - 100 = 200.
                    switch (FormStartPosition)
                    {
                        case BindableFormStartPosition.Manual:
                            // Manual keeps a stored T and falls back to the centred value only
                            // when T is missing.
                            intTop = (int)GetAttribute("T", (double)Application.Current.Host.Content.ActualHeight / (double)2 - GetAttribute("H", 0d) / (double)2);
                            break;

                        case BindableFormStartPosition.CenterParent:
                            intTop = (int)((double)Application.Current.Host.Content.ActualHeight / (double)2 - GetAttribute("H", 0D) / (double)2);
                            break;
                        case BindableFormStartPosition.CenterScreen:
                            intTop = (int)((double)Application.Current.Host.Content.ActualHeight / (double)2 - GetAttribute("H", 0D) / (double)2);
                            break;
                        case BindableFormStartPosition.WindowsDefaultLocation:
                            intTop = (int)((double)Application.Current.Host.Content.ActualHeight / (double)2 - GetAttribute("H", 0D) / (double)2);
                            break;
                        case BindableFormStartPosition.WindowsDefaultBounds:
                            intTop = 0;
                            break;
                        default:
                            intTop = (int)((double)Application.Current.Host.Content.ActualWidth / (double)2 - GetAttribute("W", 0D) / (double)2);
                            break;
                    }
                    // The computed top is written back into T, so reading this property changes
                    // the attribute, and a later Manual read returns this value.
                    this.SetAttribute("T", intTop.ToString());
                    return intTop;
                }
            }
        }

        /// <summary>
        /// Gets the control height

        /// </summary>
        public override double Height
        {
            get
            {
                // Maximized height is the host height minus 40, so 768 gives 728; otherwise H is
                // used, or 200 when H is missing.
                if (WindowState == FormWindowState.Maximized)
                {
                    double dblHeight = Application.Current.Host.Content.ActualHeight;
                    return dblHeight - 40;

                }
                else
                    return GetAttribute("H", 200d);
            }
        }
        /// <summary>
        /// Gets the x position.
        /// </summary>
        public override int Left
        {
            get
            {

                int intLeft = 0;
                // Follows the same rules as Top on the horizontal axis: -4 when maximized, 0 for
                // WindowsDefaultBounds, the stored L for Manual, and otherwise centred. For
                // example, host width 1000 and W 400 give 500 - 200 = 300, and the result is
                // written back into L.
                if (WindowState == FormWindowState.Maximized)
                {
                    return -4;

                }
                else
                {
                    switch (FormStartPosition)
                    {
                        case BindableFormStartPosition.Manual:
                            intLeft = (int)GetAttribute("L", (double)Application.Current.Host.Content.ActualWidth / (double)2 - GetAttribute("W", 0D) / (double)2);
                            break;

                        case BindableFormStartPosition.CenterParent:
                            intLeft = (int)((double)Application.Current.Host.Content.ActualWidth / (double)2 - GetAttribute("W", 0D) / (double)2);
                            break;
                        case BindableFormStartPosition.CenterScreen:
                            intLeft = (int)((double)Application.Current.Host.Content.ActualWidth / (double)2 - GetAttribute("W", 0D) / (double)2);
                            break;
                        case BindableFormStartPosition.WindowsDefaultLocation:
                            intLeft = (int)((double)Application.Current.Host.Content.ActualWidth / (double)2 - GetAttribute("W", 0D) / (double)2);
                            break;
                        case BindableFormStartPosition.WindowsDefaultBounds:
                            intLeft = 0;
                            break;
                        default:
                            intLeft = (int)((double)Application.Current.Host.Content.ActualWidth / (double)2 - GetAttribute("W", 0D) / (double)2);
                            break;
                    }
                    this.SetAttribute("L", intLeft.ToString());
                    return intLeft;
                }
            }
        }

        /// <summary>
        /// Gets the control Width
        /// </summary>
        public override double Width
        {
            get
            {
                // Maximized width is the host width minus 16, so 1024 gives 1008; otherwise W is
                // used, or 200 when W is missing.
                if (WindowState == FormWindowState.Maximized)
                {
                    double dblWidth = Application.Current.Host.Content.ActualWidth;
                    return dblWidth - 16;

                }
                else
                    return GetAttribute("W", 200d);
            }
        }

        /// <summary>
        /// Gets or sets the state of the window.
        /// </summary>
        /// <value>The state of the window.</value>
        public FormWindowState WindowState
        {
            get
            {
                // WS holds "0", "1" or "2" for Normal, Minimized and Maximized; any other text,
                // and a missing WS, read as Normal.
                string strWindowState = this.GetAttribute("WS", "0");
                switch (strWindowState)
                {
                    case "0": return FormWindowState.Normal;
                    case "1": return FormWindowState.Minimized;
                    case "2": return FormWindowState.Maximized;
                }

                return FormWindowState.Normal;
            }
            set
            {
                // Stores the enum's numeric value as a byte; the getter expects to read it back as
                // the text "0", "1" or "2".
                SetAttribute("WS", (byte)value);
            }
        }

        /// <summary>
        /// Gets the child forms.

        /// </summary>
        public ICollection<FormState> Forms
        {
            get
            {
                return FormsInternal;
            }
        }


        /// <summary>
        /// Gets the form style (Status, seting etc..)
        /// </summary>
        /// <value>The form style.</value>
        public Gizmox.WebGUI.Silverlight.Controls.BindableFormStyle FormStyle
        {
            get
            {
                // Only an S attribute equal to "0" gives Normal; otherwise the result is Mdi.
                return (IsAttribute("S", "0")) ? Gizmox.WebGUI.Silverlight.Controls.BindableFormStyle.Normal : Gizmox.WebGUI.Silverlight.Controls.BindableFormStyle.Mdi;
            }
        }

        /// <summary>
        /// Gets the child forms internal.
        /// </summary>
        private FormStateCollection FormsInternal
        {
            get
            {
                if (mobjForms == null)
                {
                    // Created on first use and given the session, so the collection can register
                    // each inserted child form with it.
                    mobjForms = new FormStateCollection(this, Session);
                }

                return mobjForms;
            }
        }
        /// <summary>
        /// Gets or sets a value indicating whether the form was closed by the server.
        /// </summary>
        public bool IsServerClosed
        {
            get
            {
                return mblnIsServerClosed;
            }
            set
            {
                // FormStateCollection sets this to true when it unregisters a popup form.
                mblnIsServerClosed = value;
                
            }
        }

        /// <summary>
        /// Closes the form.

        /// </summary>
        public void Close()
        {
            // Close acts only when the parent is a FormState; removal goes through the parent's
            // forms collection, which unregisters this form. With any other parent, or none,
            // nothing happens.
            FormState objForm = Parent as FormState;
            if (objForm != null)
            {
                objForm.RemoveChild(this);
            }


        }
        #endregion
        #region Methods
        #region Protected Methods

        /// <summary>
        /// Appends the child
        /// </summary>
        /// <param name="objElementState">The element child</param>
        protected override void AppedChildInternal(ElementState objElementState)
        {
            FormState objFormState = objElementState as FormState;
            if (objFormState != null)
            {
                // Child forms go to the forms collection rather than the controls; outside a
                // commit the collection only queues them until Commit inserts them.
                FormsInternal.Add(objFormState);
            }
            else
            {
                base.AppedChildInternal(objElementState);
            }
        }

        /// <summary>
        /// Dispose objects
        /// </summary>
        /// <param name="blnDisposing">Indicates if the object is being disposed</param>
        protected override void Dispose(bool blnDisposing)
        {
            // The inherited disposal, which also disposes child controls, runs before the child
            // forms are disposed.
            base.Dispose(blnDisposing);

            //Dispose of all child forms
            if (mobjForms != null)
            {
                foreach (FormState objFormState in mobjForms)
                {
                    ((IDisposable)objFormState).Dispose();
                }
            }
        }
        #endregion

        #region Internal Members



        internal override void Commit()
        {
            // Child forms are committed only while this form is not removed, and before
            // base.Commit, which commits the controls and then this element.
            if (!IsRemoved)
            {
                //Commit childs              
                if (mobjForms != null)
                {
                    mobjForms.Commit();
                }

            }
            base.Commit();
        }

        internal void DeleteContentAndControl()
        {
            // base.DeleteContent runs ControlState's version, which deletes child controls; the
            // next call runs this class's override, which deletes child forms.
            base.DeleteContent();

            DeleteContent();
        }


        /// <summary>
        /// This override deletes only child forms and does not touch child controls;
        /// DeleteContentAndControl does both.
        /// </summary>
        internal override void DeleteContent()
        {
            //Delete all child forms content
            if (mobjForms != null)
            {
                foreach (FormState objForm in mobjForms)
                {
                    objForm.Delete();
                }
            }
        }

        internal override void Delete()
        {

            // This element is deleted through the inherited path first, then each child form is
            // deleted.
            base.Delete();
            //Delete all child forms
            if (mobjForms != null)
            {
                foreach (FormState objForm in mobjForms)
                {
                    objForm.Delete();
                }
            }
        }

        internal override void RemoveChild(ElementState objElementState)
        {
            FormState objForm = objElementState as FormState;
            if (objForm != null)
            {
                //Perform safe collection remove procedure
                if (mobjForms != null)
                {
                    // Removal happens only when the collection already exists, so removing never
                    // creates it; FormStateCollection.RemoveItem unregisters the form.
                    FormsInternal.Remove(objForm);
                }

            }
            else
            {
                base.RemoveChild(objElementState);
            }
        }

        #endregion

        /// <summary>
        /// Get the state in the minimized window collection before this window.
        /// </summary>
        /// <returns></returns>
        private FormState GetPrevWindowState()
        {
            FormState objPrevWin = null;

            // Walks the shared list in order and remembers the last window before this one whose
            // WS is "1". For example, [A minimized, B normal, this] returns A; if this form is not
            // listed, null is returned.
            for (int i = 0; i < mobjMinimizedWindows.Count; i++)
            {
                FormState objWindow = mobjMinimizedWindows[i];
                if (objWindow.Id == this.Id)
                {
                    return objPrevWin;
                }
                
                string strWindowState = objWindow.GetAttribute("WS", "0");
                if (strWindowState == "1")
                {
                    objPrevWin = objWindow;
                }
            }

            return null;
        }

        /// <summary>
        /// Get the state in the minimized window collection after this window.
        /// </summary>
        /// <returns></returns>
        private FormState GetNextWindowState()
        {
            bool blnFound = false;
            for (int i = 0; i < mobjMinimizedWindows.Count; i++)
            {
                FormState objWindow = mobjMinimizedWindows[i];
                // Returns the first window after this one whose WS is "1", or null when there is
                // none or this form is not listed.
                if (blnFound)
                {
                    string strWindowState = objWindow.GetAttribute("WS", "0");
                    if (strWindowState == "1")
                    {
                        return objWindow;
                    }
                }

                if (objWindow.Id == this.Id)
                {
                    blnFound = true;
                }
            }
            return null;
        }

        public void WindowMinimized()
        {
            string strWindowState = string.Empty;
            double dblTop = 0;
            double dblLeft = 0;

            FormState objPrevWin = GetPrevWindowState();
            FormState objNextWin = GetNextWindowState();

            if (objPrevWin != null)
            {
                dblTop = objPrevWin.GetAttribute("T", 0D);
                dblLeft = objPrevWin.GetAttribute("L", 0D) + MinimizedWindowWidth + MinimizedWindowsSpace;
                // The window is placed one slot right of the previous minimized window and wraps
                // past the right margin. For example, with host width 1000 and previous L 800,
                // left is 965, and 965 + 150 exceeds 980, so the window starts a new row at left
                // 0, 38 above the previous top.
                if (dblLeft + MinimizedWindowWidth > Application.Current.Host.Content.ActualWidth - MainWindowLeftSpace)
                {
                    //next row
                    mdblHeight = -MinimizedWindowHeight;
                    dblLeft = 0;
                    dblTop = mdblHeight + dblTop;
                }
            }
            else
            {
                // The first minimized window goes to the bottom-left corner, 50 above the host's
                // truncated height, so a height of 600.5 gives 550.
                dblTop = (int)(Application.Current.Host.Content.ActualHeight - MinimizedWindowTotalHeight);
                dblLeft = 0;
            }
            strWindowState = this.GetAttribute("WS", "0");
            // Positions are applied only when this form is minimized. A maximized form instead
            // gets -4, -4 and the full host size, and any other state keeps its attributes.
            if (strWindowState == "1")
            {
                this.SetAttribute("L", dblLeft.ToString());
                this.SetAttribute("T", dblTop.ToString());
            }
            else if (strWindowState == "2")
            {
                this.SetAttribute("L", "-4");
                this.SetAttribute("T", "-4");
                this.SetAttribute("W", Application.Current.Host.Content.ActualWidth.ToString());
                this.SetAttribute("H", Application.Current.Host.Content.ActualHeight.ToString());
            }

            if (objNextWin != null)
            {
                // Each window repositions the next minimized one, so every minimized window after
                // this one is reflowed in list order.
                objNextWin.WindowMinimized();
            }
        }

        public void WindowResize()
        {
            double dblTop = 0;
            double dblLeft = 0;

            FormState objNextWin = GetNextWindowState();
            if (objNextWin != null)
            {
                // The call recurses to the end of the chain first, so each window's position is
                // read before it is overwritten. This window's L and T then move to the next
                // minimized window, which gets a new layout revision. For example, later windows
                // at 165 and 330 move to 0 and 165 when this one is at 0.
                objNextWin.WindowResize();
                dblTop = GetAttribute("T", 0D);
                dblLeft = GetAttribute("L", 0D);
                objNextWin.SetAttribute("L", dblLeft.ToString());
                objNextWin.SetAttribute("T", dblTop.ToString());
                objNextWin.UpdateLayout();
            }
        }

        public void AddMinimizedWindow()
        {
            // List.Add does not check for duplicates, so calling this twice lists the form twice.
            mobjMinimizedWindows.Add(this);
        }

        public void RemoveMinimizedWindow()
        {
            // Removes one occurrence; other minimized windows keep their positions until
            // WindowMinimized or WindowResize moves them.
            mobjMinimizedWindows.Remove(this);
        }
        #endregion
    }
}
