/*
 * Supplies the values a resource writer puts in place of context, label, flavor, tag and attribute
 * references, plus the browser extension and theme filter. This base version returns names
 * unchanged, an empty flavor, ".ie" and the default theme's full name. Every member is virtual, so
 * a subclass can supply other values.
 */
using Gizmox.WebGUI.Forms;

namespace Gizmox.WebGUI.Server.Compiler.Collectors
{
    internal class CollectorController
    {
        public CollectorController()
        {
        }

        public virtual string BrowserExtension {
            get { return ".ie"; }
        }
        public virtual string ThemeFilter
        {
            get { return Theme.Default.FullName; }
        }

        public virtual string GetContextParam(Scope objOwner, string strParam)
        {
            return strParam;
        }
        public virtual string GetLabelValue(Scope objOwner, string strLabel, LabelEscaping enmEscaping)
        {
            return strLabel;
        }
        public virtual string GetFlavorValue(Scope objOwner, string strFlavor)
        {
            return "";
        }

        public virtual string GetTagName(Scope objOwner, string strTagName)
        {
            return strTagName;
        }

        public virtual string GetAttributeName(Scope objOwner, string strAttributeName)
        {
            return strAttributeName;
        }
    }
}
