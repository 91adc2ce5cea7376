using System;

namespace Gizmox.WebGUI.Common.Extensibility
{
    /// <summary>
    /// The tag that names a control type in the client's manifest.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class MetadataTagAttribute : Attribute
    {
        private string mstrTag;

        public MetadataTagAttribute(string strTag)
        {
            mstrTag = strTag;
        }

        /// <summary>
        /// Gets the tag.
        /// </summary>
        public string Tag
        {
            get { return mstrTag; }
        }
    }
}
