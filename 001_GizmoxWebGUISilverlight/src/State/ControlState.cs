using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Defines a control state
    /// </summary>
    public class ControlState : ComponentState
    {
        #region Members

        /// <summary>
        /// Flag bit 64 marks a pending layout revision; UpdateLayout sets it and Commit clears it
        /// after raising "LREV".
        /// </summary>
        private const int FL_LAYOUTUPDATED = 64;
        /// <summary>
        /// Shared zero-length array; being empty, it can be read from many instances without any
        /// copying.
        /// </summary>
        private static ControlState[] marrEmptyControlCollection = new ControlState[0];
        private ControlStateCollection mobjControls = null;
        private bool mblnIsTagLoaded = true;
        #endregion
        #region Ctor

        internal ControlState(Session objSession, ElementState objOwner, int intOrderTracker)
            : base(objSession, objOwner, intOrderTracker)
        {

        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets or sets a value indicating whether IsTagLoaded.
        /// </summary>
        public bool IsTagLoaded
        {
            get
            {
                return mblnIsTagLoaded;
            }
            set
            {
                // Raises IsTagLoaded only on a real change, so assigning the same value twice
                // notifies bindings once.
                if (mblnIsTagLoaded != value)
                {
                    mblnIsTagLoaded = value;
                    this.OnPropertyChanged("IsTagLoaded");
                }
            }
        }


        /// <summary>
        /// Gets a value indicating whether this instance has a padding.
        /// </summary>
        public bool HasPadding
        {
            get
            {
                // True as soon as any of the five padding attributes is present, even if its value
                // is zero.
                bool blnHasPadding = false;
                blnHasPadding |= HasAttribute("PA");
                blnHasPadding |= HasAttribute("PT");
                blnHasPadding |= HasAttribute("PL");
                blnHasPadding |= HasAttribute("PB");
                blnHasPadding |= HasAttribute("PR");
                return blnHasPadding;
            }
        }
        /// <summary>
        /// Gets the padding all.
        /// </summary>
        public int PaddingAll
        {
            get
            {
                return (int)this.GetAttribute("PA", 0D);
            }
        }

        /// <summary>
        /// Gets the top padding.
        /// </summary>
        public int PaddingTop
        {
            get
            {
                return (int)this.GetAttribute("PT", 0D);
            }
        }

        /// <summary>
        /// Gets the left padding.
        /// </summary>
        public int PaddingLeft
        {
            get
            {
                return (int)this.GetAttribute("PL", 0D);
            }
        }

        /// <summary>
        /// Gets the bottom padding.
        /// </summary>
        public int PaddingBottom
        {
            get
            {
                return (int)this.GetAttribute("PB", 0D);
            }
        }

        /// <summary>
        /// Gets the horizontal scroll bars state.
        /// </summary>
        public ScrollBarVisibility HorizontalScrollBarsVisibility
        {
            get
            {
                // "H" or "B" gives Auto; any other value, or no "SB" attribute at all, hides the
                // horizontal bar.
                return (IsAttribute("SB", "H") || IsAttribute("SB", "B")) ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;
            }
        }

        /// <summary>
        /// Gets the vertical scroll bars state.
        /// </summary>
        public ScrollBarVisibility VerticalScrollBarsVisibility
        {
            get
            {
                // "V" or "B" gives Auto; any other value, or no "SB" attribute at all, hides the
                // vertical bar.
                return (IsAttribute("SB", "V") || IsAttribute("SB", "B")) ? ScrollBarVisibility.Auto : ScrollBarVisibility.Hidden;
            }
        }

        #endregion


        #region Properties




        /// <summary>
        /// Gets the parent ID

        /// </summary>
        public string ParentID
        {
            get
            {
                // A control with no parent reports an empty string, never null.
                if (Parent != null)
                {
                    return Parent.Id;
                }
                else return String.Empty;
            }
        }

        /// <summary>
        /// Gets the right padding.

        /// </summary>
        public int PaddingRight
        {
            get
            {
                return (int)this.GetAttribute("PR", 0D);
            }
        }
        /// <summary>
        /// Gets the bottom.
        /// </summary>
        public int Bottom
        {
            get
            {
                return (int)this.GetAttribute("B", 0D);
            }
        }
        /// <summary>
        /// Gets the Childs.
        /// </summary>
        public ICollection<ControlState> Controls
        {
            get
            {
                return ControlsInternal;
            }
        }

        /// <summary>
        /// Gets the Childs internal.
        /// </summary>
        private ControlStateCollection ControlsInternal
        {
            get
            {
                // The collection is created on first use and hooked to OnControlsCollectionChanged
                // only once, so a control that never gets children never allocates one.
                if (mobjControls == null)
                {
                    mobjControls = new ControlStateCollection(this);
                    mobjControls.CollectionChanged += OnControlsCollectionChanged;
                }
                return mobjControls;
            }
        }

        /// <summary>
        /// Called when a control added or removed from control Controls collection.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnControlsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or reset of child controls is reported as an update of the
            // "Controls" attribute.
            OnAttributeChanged("Controls", UpdateMode.Update);
        }
        /// <summary>
        /// Gets the control height
        /// </summary>
        public virtual double Height
        {
            get
            {
                return this.GetAttribute("H", 0D);
            }
        }

        /// <summary>
        /// Gets the control Width
        /// </summary>
        public virtual double Width
        {
            get
            {
                return this.GetAttribute("W", 0D);
            }
        }

        /// <summary>
        /// Gets the x position.
        /// </summary>
        public virtual int Left
        {
            get
            {
                return (int)this.GetAttribute("L", 0D);
            }
        }

        /// <summary>
        /// Gets the y position.

        /// </summary>
        public virtual int Top
        {
            get
            {
                return (int)this.GetAttribute("T", 0D);
            }
        }
        /// <summary>
        /// Gets the control Location
        /// </summary>
        public Point Location
        {
            get
            {
                return new Point(Left, Top);
            }
        }

        /// <summary>
        /// Gets the right.


        /// </summary>
        public int Right
        {
            get
            {
                return (int)this.GetAttribute("R", 0D);
            }
        }
        /// <summary>
        /// Gets the control size
        /// </summary>
        public Size Size
        {
            get
            {
                return new Size(Width, Height);
            }
        }

        /// <summary>
        /// Gets the control Dock
        /// </summary>
        public StateDock Dock
        {
            get
            {
                // A missing or unknown code gives StateDock.None.
                string strDock = GetAttribute("D");
                switch (strDock)
                {
                    case "T":
                        return StateDock.Top;
                    case "B":
                        return StateDock.Bottom;
                    case "L":
                        // In a right-to-left session left and right docking are swapped, so "L"
                        // docks to the right edge.
                        return Session.IsRTLSession ? StateDock.Right : StateDock.Left;
                    case "R":
                        return Session.IsRTLSession ? StateDock.Left : StateDock.Right;
                    case "F":
                        return StateDock.Fill;
                    default:
                        return StateDock.None;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is horizonatal docking].
        /// </summary>
        public bool HorizonatalDocking
        {
            get
            {
                // Reads Dock twice; each read parses "D" again and applies the right-to-left
                // mapping.
                return Dock == StateDock.Bottom || Dock == StateDock.Top;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is vertical docking].
        /// </summary>
        public bool VerticalDocking
        {
            get
            {
                return Dock == StateDock.Right || Dock == StateDock.Left;
            }
        }

        /// <summary>
        /// Gets the control Anchor
        /// </summary>
        public StateAnchor Anchor
        {
            get
            {
                string strAnchor = GetAttribute("A");
                if (!string.IsNullOrEmpty(strAnchor))
                {
                    StateAnchor enmAnchor = StateAnchor.None;
                    // Each letter is tested separately, so the order of letters and any extra
                    // characters make no difference; "LTR" gives Left, Top and Right.
                    if (strAnchor.Contains("L"))
                    {
                        enmAnchor |= StateAnchor.Left;
                    }

                    if (strAnchor.Contains("R"))
                    {
                        enmAnchor |= StateAnchor.Right;
                    }

                    if (strAnchor.Contains("B"))
                    {
                        enmAnchor |= StateAnchor.Bottom;
                    }

                    if (strAnchor.Contains("T"))
                    {
                        enmAnchor |= StateAnchor.Top;
                    }
                    if (enmAnchor != StateAnchor.None)
                    {
                        // Clears the None bits so that a non-empty result holds only the edge
                        // flags that were found.
                        enmAnchor = enmAnchor & (~StateAnchor.None);
                    }
                    return enmAnchor;
                }
                else
                {
                    return StateAnchor.None;
                }

            }
        }

        /// <summary>
        /// Gets the padding.
        /// </summary>
        public Thickness Padding
        {
            get
            {
                // With no padding attributes the padding is zero on every side.
                if (!HasPadding)
                {
                    return new Thickness(0);
                }


                // "PA" overrides the per-side values even when some of them are also present.
                if (HasAttribute("PA"))
                {
                    return new Thickness(PaddingAll);
                }
                else
                {
                    return new Thickness(PaddingLeft, PaddingTop, PaddingRight, PaddingBottom);
                }
            }
        }



        #endregion

        /// <summary>
        /// Handles a change in an attribute
        /// </summary>
        /// <param name="strName">The attribute name</param>
        /// <param name="enmUpdateMode">The collection update mode</param>
        internal override void OnAttributeChanged(string strName, UpdateMode enmUpdateMode)
        {
            base.OnAttributeChanged(strName, enmUpdateMode);
            // Attributes set while the element is being created do not bump the parent layout
            // revision.
            if (enmUpdateMode != UpdateMode.Create)
            {
                //If the attribute that hass changed is a layout attribute then update the form tag layout revision
                switch (strName)
                {
                    case "V":
                    case "D":
                    case "A":
                    case "H":
                    case "W":
                    case "L":
                    case "T":
                        // Visibility, dock, anchor, size or position changes invalidate the layout
                        // of the containing control, not of this control.
                        ControlState objControlContainer = Parent as ControlState;
                        if (objControlContainer != null)
                        {
                            objControlContainer.UpdateLayout();
                        }
                        break;
                }


            }
        }

        /// <summary>
        /// Gets a value indicating whether the form layout is updated
        /// </summary>
        internal bool IsLayoutUpdated
        {
            get
            {
                return GetFlag(FL_LAYOUTUPDATED);
            }
        }

        /// <summary>
        /// Gets the current layout revision
        /// </summary>
        public int LayoutRevision
        {
            get
            {
                return Revision;
            }
        }

        /// <summary>
        /// Updates the layout of the form
        /// </summary>
        internal void UpdateLayout()
        {
            // Bumps the revision that LayoutRevision reports; the flag postpones the "LREV"
            // notification until the next Commit.
            mintRevision++;
            SetFlag(FL_LAYOUTUPDATED, true);
        }

        /// <summary>
        /// Gets the selected e.
        /// </summary>
        public string Selected
        {
            get
            {
                return GetAttribute("SE");
            }
        }

        /// <summary>
        /// Gets the errormessage.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return GetAttribute("EM", "");
            }
        }

        /// <summary>
        /// Gets the cursor.
        /// </summary>
        /// <value>The cursor.</value>
        public Cursor Cursor
        {
            get
            {
                // Server sends either framework-style names or CSS-style names; unknown or empty
                // values give null.
                string strCursor = GetAttribute("CUR", "");
                if (!String.IsNullOrEmpty(strCursor))
                {
                    switch (strCursor)
                    {
                        case "Arrow":
                            return Cursors.Arrow;
                        case "IBeam":
                        case "text":
                            return Cursors.IBeam;
                        case "WaitCursor":
                        case "wait":
                            return Cursors.Wait;
                        case "Hand":
                        case "pointer":
                            return Cursors.Hand;
                        case "SizeWE":
                            return Cursors.SizeWE;
                        case "SizeNS":
                            return Cursors.SizeNS;
                        case "No":
                        case "not-allowed":
                            // Both "No" and "not-allowed" map to Cursors.None.
                            return Cursors.None;

                    }
                }
                return null;
            }
        }
        #region Protected Methods

        /// <summary>
        /// Appends the child
        /// </summary>
        /// <param name="objElementState">The element child</param>
        protected override void AppedChildInternal(ElementState objElementState)
        {

            // Child controls go to the Controls collection; any other element kind is handled by
            // the base class.
            ControlState objControlState = objElementState as ControlState;
            if (objControlState != null)
            {
                //Perform safe collection add procedure
                if (ControlsInternal.Contains(objControlState))
                {
                    // Removing first means that adding the same child again moves it to the end
                    // instead of listing it twice.
                    ControlsInternal.Remove(objControlState);
                }

                ControlsInternal.Add(objControlState);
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
            base.Dispose(blnDisposing);

            //Dispose of all child controls
            if (mobjControls != null)
            {
                // Disposes each child control; this runs after the base class has disposed.
                foreach (ControlState objControlState in mobjControls)
                {
                    ((IDisposable)objControlState).Dispose();
                }
            }
        }
        #endregion
        #region Terminating Event
        public event EventHandler Terminating;

        internal void Terminate()
        {
            // Raised only when a handler is attached; with no subscribers Terminate does nothing.
            if (Terminating != null)
            {
                Terminating(this, EventArgs.Empty);
            }
        }
        #endregion
        /// <summary>
        /// Gets the form this element is part of
        /// </summary>
        public FormState Form
        {
            get
            {
                // Walks up through the parent controls until it reaches a FormState; a control
                // with no form among its ancestors returns null.
                if (Parent != null)
                {
                    FormState objForm = Parent as FormState;
                    if (objForm != null)
                    {
                        return objForm;
                    }

                    ControlState objControl = Parent as ControlState;
                    if (objControl != null)
                    {
                        return objControl.Form;
                    }
                }

                return null;
            }
        }
        #region Internal Members

        internal override void Commit()
        {
            // Children of a removed control are not committed.
            if (!IsRemoved)
            {
                //Commit childs              
                if (mobjControls != null)
                {
                    mobjControls.Commit();
                }
            }

            //If layout changed then update the revision attributes
            if (IsLayoutUpdated)
            {
                // The flag is cleared before "LREV" is raised, so the revision is reported once
                // for each Commit.
                SetFlag(FL_LAYOUTUPDATED, false);
                OnAttributeChanged("LREV", UpdateMode.Update);
            }

            // Base commit runs last, after children and the layout revision are done.
            base.Commit();
        }

        internal override void DeleteContent()
        {
            base.DeleteContent();

            //Delete all controls
            if (mobjControls != null)
            {
                foreach (ControlState objControlState in mobjControls)
                {
                    objControlState.Delete();
                }
            }
        }

        internal override void RemoveChild(ElementState objElementState)
        {
            ControlState objElement = objElementState as ControlState;
            if (objElement != null)
            {
                //Perform safe collection remove procedure
                if (mobjControls != null)
                {
                    // Only removes when the collection already exists, so removing from a control
                    // with no children does not create one.
                    ControlsInternal.Remove(objElement);
                }
            }
            else
            {
                base.RemoveChild(objElementState);
            }
        }



        #endregion
        protected override void OnAttributeChange(string strAttribute)
        {
            base.OnAttributeChange(strAttribute);
            // Translates the short attribute codes into the property names that bindings listen
            // to.
            if(strAttribute == "BG"){
                this.OnPropertyChanged("Background");
            }else if(strAttribute == "FR"){
                this.OnPropertyChanged("Foreground");
            }else if(strAttribute == "W"){
                this.OnPropertyChanged("Width");
            }else if(strAttribute == "H"){
                this.OnPropertyChanged("Height");
            }else if(strAttribute == "EM"){
                this.OnPropertyChanged("ErrorMessage");
            }else if(strAttribute == "BR"|| strAttribute == "BS"){
                this.OnPropertyChanged("Border");
            }else if (strAttribute == "LREV"){
                this.OnPropertyChanged("LayoutRevision");
            }
         }
    }
}
