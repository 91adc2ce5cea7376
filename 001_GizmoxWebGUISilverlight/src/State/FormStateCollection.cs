/*
 * Keeps a form's child forms and mirrors them into the application. A form is registered when it
 * is actually inserted during a commit or set into a slot, and it is unregistered before removal.
 * Popup windows go to the application's popup list, upload forms to the upload registry, and other
 * forms to the session's Forms list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Gizmox.WebGUI.Silverlight.Communication;

namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Represents a collection of form elements
    /// </summary>
    public class FormStateCollection : ObjectStateCollection<FormState>
    {
        #region Members
        /// <summary>
        /// Null when the one-argument constructor is used, in which case no registering or
        /// unregistering happens.
        /// </summary>
        private Session mobjSession = null;
        #endregion

        #region Ctor
        /// <summary>
        /// A new instance of the class.
        /// </summary>
        /// <param name="objOwner">The collection owner</param>
        internal FormStateCollection(object objOwner, Session objSession)
            : base(objOwner)
        {
            mobjSession = objSession;
        }



        /// <summary>
        /// A new instance of the class.
        /// </summary>
        /// <param name="objOwner">The collection owner</param>
        internal FormStateCollection(object objOwner)
            : base(objOwner)
        {

        }
        #endregion

        #region Protected Methods

        protected override void RemoveItem(int index)
        {
            // The item is read before base.RemoveItem removes it and unregisters its component.
            UnregisterForm(base[index]);
            base.RemoveItem(index);
        }

        protected override void SetItem(int index, FormState item)
        {
            RegisterForm(item);
            base.SetItem(index, item);
        }

        protected override void InsertItem(int index, FormState item)
        {

            // Outside a commit the base class only queues the item, so registration waits until
            // Commit inserts it while IsCommiting is true.
            if (IsCommiting)
            {
                RegisterForm(item);
            }
            base.InsertItem(index, item);


        }

        #region Private Methods

        private void RegisterForm(FormState item)
        {
            if (mobjSession != null)
            {
                // The checks run in order: PopupWindow type, then the IsOpenFileDialog attribute,
                // then the session's Forms list, where Contains keeps a form from being added
                // twice.
                if (item.Type == "PopupWindow")                
                {
                    Session.App.AddPopup(item);
                }else

                if (item.IsAttribute("IsOpenFileDialog", "1"))
                {
                    Session.Current.RegisterUploadForm(item);
                }
                else
                {
                    if (!mobjSession.Forms.Contains(item))
                    {
                        mobjSession.Forms.Add(item);
                    }

                }
            }
        }

        private void UnregisterForm(FormState item)
        {
            if (mobjSession != null)
            {
                if (item.Type == "PopupWindow")
                {
                    // Popups are marked as closed by the server before leaving the popup list;
                    // every other form is removed from Forms only if it is present.
                    item.IsServerClosed = true;
                    Session.App.RemovePopup(item);
                }
                else
                {
                    if (mobjSession.Forms.Contains(item))
                    {
                        mobjSession.Forms.Remove(item);
                    }
                }

            }

        }
        #endregion
        #endregion
    }
}
