using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using Gizmox.WebGUI.Silverlight.Controls;

namespace Gizmox.WebGUI.Silverlight.State
{
    /// <summary>
    /// Describes an event.
    /// </summary>
    public class Event
    {
        private bool mblnTypeOnlyUnique;
        private bool mblnUnique;
        private string mstrSource;
        private string mstrTarget;
        private string mstrType;
        private Dictionary<string, string> mobjProperties = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="Event"/> class.
        /// </summary>
        /// <param name="strSource">The source.</param>
        /// <param name="strType">Type of the event.</param>
        public Event(string strSource, string strType)
        {
            // This overload leaves the event without a target and with both uniqueness flags off.
            mstrSource = strSource;
            mstrTarget = null;
            mstrType = strType;
            mblnUnique = false;
            mblnTypeOnlyUnique = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Event"/> class.
        /// </summary>
        /// <param name="strSource">The source.</param>
        /// <param name="strType">Type of the event.</param>
        /// <param name="strTarget">The target.</param>
        /// <param name="blnUnique">if set to <c>true</c> [unique].</param>
        /// <param name="blnTypeOnlyUnique">if set to <c>true</c> [type only unique].</param>
        public Event(string strSource, string strType, string strTarget, bool blnUnique, bool blnTypeOnlyUnique)
        {
            mstrSource = strSource;
            mstrTarget = strTarget;
            mstrType = strType;
            mblnUnique = blnUnique;
            mblnTypeOnlyUnique = blnTypeOnlyUnique;
        }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>The source.</value>
        public string Source
        {
            get { return mstrSource; }
        }

        /// <summary>
        /// Gets the target.
        /// </summary>
        /// <value>The target.</value>
        public string Target
        {
            get { return mstrTarget; }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get { return mstrType; }
        }

        /// <summary>
        /// Gets a value indicating whether the event is type only.
        /// </summary>
        /// <value>
        /// <c>true</c> if [type only unique]; otherwise, <c>false</c>.
        /// </value>
        public bool TypeOnlyUnique
        {
            get { return mblnTypeOnlyUnique; }
        }

        /// <summary>
        /// Gets a value indicating whether the event is unique.
        /// </summary>
        /// <value><c>true</c> if unique; otherwise, <c>false</c>.</value>
        public bool Unique
        {
            get { return mblnUnique; }
        }

        /// <summary>
        /// Gets the event properties.s
        /// </summary>
        public System.Collections.Generic.ICollection<string> Properties
        {
            get 
            {
                if (mobjProperties != null)
                {
                    return mobjProperties.Keys;
                }

                // Returns an empty collection, never null, when no property was ever set.
                return new string[]{};
            }
        }

        /// <summary>
        /// Sets the a event property value.
        /// </summary>
        /// <param name="strName">Name of the property.</param>
        /// <param name="strValue">The value.</param>
        /// <returns></returns>
        public void SetProperty(string strName, string strValue)
        {
            if (mobjProperties == null)
            {
                // The dictionary is only created on the first SetProperty, so events without
                // properties carry none.
                mobjProperties = new System.Collections.Generic.Dictionary<string, string>();
            }

            // Setting the same name twice overwrites the earlier value.
            mobjProperties[strName] = strValue;
        }

        /// <summary>
        /// Sets the a event property reference.
        /// </summary>
        /// <param name="strName">Name of the property.</param>
        /// <param name="objElement">The objElement.</param>
        public void SetProperty(string strName, FrameworkElement objElement)
        {
            // An element with no element state is ignored, so the property is not set at all.
            State.ElementState objElementState = BindingManager.GetElementState(objElement);
            if (objElementState != null)
            {
                SetProperty(strName, objElementState.Id);
            }
        }

        /// <summary>
        /// Gets the event property object.
        /// </summary>
        /// <param name="strName">Name of the property.</param>
        /// <returns></returns>
        public string GetProperty(string strName)
        {
            if (mobjProperties != null)
            {
                if (mobjProperties.ContainsKey(strName))
                {
                    return mobjProperties[strName];
                }
            }

            // A missing property reads as an empty string, so it cannot be told apart from a
            // property set to empty.
            return string.Empty;
        }
    }
}
