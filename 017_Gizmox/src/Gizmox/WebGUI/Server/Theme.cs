using System;
using System.Xml;
using System.Reflection;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// A theme of the Themes section of web.config (Theme element: Name, Type or Assembly,
    /// SilverlightAssembly).
    /// </summary>
    public class Theme
    {
        #region Members

        private XmlElement mobjElement;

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
        /// Gets the assembly that holds the theme's resources: the assembly of its Type, else the
        /// assembly its Assembly attribute names; null when neither can be loaded.
        /// </summary>
        public Assembly Assembly
        {
            get
            {
                if (this["Type"] != null)
                {
                    Type objType = Type.GetType(this["Type"], false);
                    return objType == null ? null : objType.Assembly;
                }
                try
                {
                    return this["Assembly"] == null ? null : Assembly.Load(this["Assembly"]);
                }
                catch (System.IO.IOException)
                {
                    return null;
                }
            }
        }

        #endregion
    }
}
