using System;
using System.Xml;
using System.Reflection;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// A theme of the Themes section of web.config: its attributes (Name, Assembly = the theme's
    /// type, SilverlightAssembly) and the theme object it creates.
    /// </summary>
    public class Theme
    {
        #region Members

        private XmlElement mobjElement;
        private Forms.Skins.Theme mobjInstance = null;

        #endregion

        #region Ctor

        public Theme(XmlElement objElement)
        {
            mobjElement = objElement;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the theme's name.
        /// </summary>
        public string Name
        {
            get { return this["Name"]; }
        }

        /// <summary>
        /// Gets an attribute of the theme's element, or null when it has none.
        /// </summary>
        public string this[string strName]
        {
            get { return mobjElement.HasAttribute(strName) ? mobjElement.GetAttribute(strName) : null; }
        }

        /// <summary>
        /// Gets the assembly of the theme's type (its Assembly attribute), or null when the type
        /// can't be loaded.
        /// </summary>
        public Assembly Assembly
        {
            get
            {
                Type objType = this["Assembly"] == null ? null : Type.GetType(this["Assembly"], false);
                return objType == null ? null : objType.Assembly;
            }
        }

        /// <summary>
        /// Gets the theme object, created once from the type its Assembly attribute names.
        /// </summary>
        public Forms.Skins.Theme Instance
        {
            get
            {
                if (mobjInstance == null)
                {
                    mobjInstance = (Forms.Skins.Theme)Activator.CreateInstance(Type.GetType(this["Assembly"], true));
                }
                return mobjInstance;
            }
        }

        #endregion
    }
}
