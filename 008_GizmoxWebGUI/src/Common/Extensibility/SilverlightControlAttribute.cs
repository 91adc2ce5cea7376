using System;

namespace Gizmox.WebGUI.Common.Extensibility
{
    /// <summary>
    /// The Silverlight control ("TypeName, Assembly") that shows a control type in a style; a
    /// control type may carry one per style.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class SilverlightControlAttribute : Attribute
    {
        private string mstrType;
        private string mstrStyle = string.Empty;

        public SilverlightControlAttribute(string strType)
        {
            mstrType = strType;
        }

        /// <summary>
        /// Gets the Silverlight control type.
        /// </summary>
        public string Type
        {
            get { return mstrType; }
        }

        /// <summary>
        /// Gets or sets the style the mapping applies to (empty for every style).
        /// </summary>
        public string Style
        {
            get { return mstrStyle; }
            set { mstrStyle = value; }
        }
    }
}
