using System;
using Gizmox.WebGUI.Common.Extensibility;

namespace Gizmox.WebGUI.Server.Configuration
{
    /// <summary>
    /// The client metadata of control types, read from their attributes.
    /// </summary>
    public static class Metadata
    {
        /// <summary>
        /// Gets the tag of a control type (MetadataTag), or null when it has none.
        /// </summary>
        public static string GetTag(Type objControlType, bool blnInherit)
        {
            object[] arrAttributes = objControlType.GetCustomAttributes(typeof(MetadataTagAttribute), blnInherit);
            return arrAttributes.Length > 0 ? ((MetadataTagAttribute)arrAttributes[0]).Tag : null;
        }

        /// <summary>
        /// Gets the Silverlight controls a control type maps to (SilverlightControl), one per style.
        /// </summary>
        public static MetadataControl[] GetSilverlightControls(Type objControlType)
        {
            object[] arrAttributes = objControlType.GetCustomAttributes(typeof(SilverlightControlAttribute), false);
            MetadataControl[] arrControls = new MetadataControl[arrAttributes.Length];
            for (int intIndex = 0; intIndex < arrAttributes.Length; intIndex++)
            {
                SilverlightControlAttribute objAttribute = (SilverlightControlAttribute)arrAttributes[intIndex];
                arrControls[intIndex] = new MetadataControl(objAttribute.Style, objAttribute.Type);
            }
            return arrControls;
        }
    }

    /// <summary>
    /// A Silverlight control a control type maps to in a style.
    /// </summary>
    public class MetadataControl
    {
        private string mstrStyle;
        private string mstrType;

        public MetadataControl(string strStyle, string strType)
        {
            mstrStyle = strStyle;
            mstrType = strType;
        }

        public string Style
        {
            get { return mstrStyle; }
        }

        public string Type
        {
            get { return mstrType; }
        }
    }
}
