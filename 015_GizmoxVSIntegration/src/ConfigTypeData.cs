/*
 * Holds a type reference as an assembly-qualified name string and derives its parts from it. The
 * Type setter splits the string into Name, Namespace and Assembly, and Load(string) feeds it. The
 * reflection-backed properties turn the string into a live Type through ClassType on every read
 * and give null or empty results when that fails. ElementName plugs the class into the base
 * ConfigDataElement's XML load and save path.
 */
using System;
using System.Drawing;
using System.ComponentModel;

namespace Gizmox.VSIntegration
{
    public class ConfigTypeData : ConfigDataElement
    {
        #region Members
        protected string mstrAssembly = string.Empty;
        protected string mstrType;
        protected string mstrName = string.Empty;
        protected string mstrNamespace = string.Empty;

        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the type of the class.
        /// </summary>
        /// <value>The type of the class.</value>
        public Type ClassType
        {
            // Resolves the stored string with Type.GetType on each access. It returns null when
            // the string is empty or the type is not found. AssemblyVersion, AssemblyCulture and
            // ToolBoxPicture repeat this lookup several times per read.
            get
            {
                Type objClassType = null;

                // Taken from attribute instead
                if (!string.IsNullOrEmpty(this.Type))
                {
                    objClassType = System.Type.GetType(this.Type);
                }

                return objClassType;
            }
        }

        public string AssemblyVersion
        {
            get
            {
                string strVersion = string.Empty;

                System.Reflection.AssemblyName objName = null;
                if (ClassType != null && ClassType.Assembly != null && (objName =
                    ClassType.Assembly.GetName()) != null)
                {
                    strVersion = objName.Version.ToString();
                }

                return strVersion;
            }
        }

        public virtual Image ToolBoxPicture
        {
            get
            {
                Image image = null;

                // Get the type description
                if (ClassType != null)
                {
                    System.ComponentModel.AttributeCollection acAttributes = TypeDescriptor.GetAttributes(ClassType);
                    if (acAttributes != null)
                    {
                        // Reads the ToolboxBitmapAttribute through TypeDescriptor and asks for the
                        // small image; a missing attribute or a non-Bitmap result leaves null.
                        ToolboxBitmapAttribute tbAttrib = acAttributes[typeof(ToolboxBitmapAttribute)] as ToolboxBitmapAttribute;
                        if (tbAttrib != null)
                        {
                            image = tbAttrib.GetImage(this.ClassType, false) as Bitmap;
                        }
                    }
                }

                return image;
            }
        }

        public string AssemblyCulture
        {
            get
            {
                string strCulture = string.Empty;

                System.Reflection.AssemblyName objName = null;
                if (ClassType != null && ClassType.Assembly != null && (objName =
                    ClassType.Assembly.GetName()) != null)
                {
                    // Gives the NativeName of the assembly's culture, or empty when the type
                    // cannot be resolved.
                    strCulture = objName.CultureInfo.NativeName;
                }

                return strCulture;
            }
        }

        /// <summary>
        /// Gets the assembly.
        /// </summary>
        /// <value>The assembly.</value>
        public string Assembly
        {
            get
            {
                return mstrAssembly;
            }
        }

        protected override string ElementName
        {
            get
            {
                // Returned by the base class's IConfigDataElement.Name; ConfigApplicationData
                // overrides it with Application.
                return "Type";
            }
        }


        /// <summary>
        /// Gets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name
        {
            get
            {
                return mstrName;
            }
            set
            {
                mstrName = value;
            }
        }

        /// <summary>
        /// Gets the Namespace.
        /// </summary>
        /// <value>The Namespace.</value>
        public string Namespace
        {
            get
            {
                return mstrNamespace;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public string Type
        {
            get
            {

                return mstrType;
            }
            set
            {
                // Assigning the current value again does nothing. Null or empty replaces only the
                // stored string and leaves Name, Namespace and Assembly from the previous value.
                if (mstrType != value)
                {
                    mstrType = value;

                    if (!String.IsNullOrEmpty(mstrType))
                    {
                        //Split type and namespace
                        String strTypeAndAssembly = mstrType;
                        String[] strArray = strTypeAndAssembly.Split(new char[] { ',' });
                        if (strArray.Length > 0)
                        {
                            string[] strTypeAndNamespace = strArray[0].Split(new char[] { '.' });
                            // With no dot, the whole first part becomes Name and Namespace becomes
                            // empty. Name is not trimmed, so any leading spaces stay.
                            mstrName = strTypeAndNamespace[strTypeAndNamespace.Length - 1];

                            // Set namespace
                            mstrNamespace = String.Join(".", strTypeAndNamespace, 0, strTypeAndNamespace.Length - 1).Trim(new char[] { ' ', '\'' });
                        }

                        // Set assembly
                        if (strArray.Length > 1)
                        {
                            // Without a comma, Assembly keeps its previous value rather than being
                            // cleared.
                            mstrAssembly = String.Join(",", strArray, 1, strArray.Length - 1).Trim(new char[] { ' ', '\'' });
                        }
                    }
                }
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Loads the specified type.
        /// </summary>
        /// <param name="strType">Type of the control.</param>
        /// <returns></returns>
        protected bool Load(string strType)
        {
            // Returns false and leaves every field unchanged for null or empty input; otherwise
            // the Type setter parses the string.
            if (!string.IsNullOrEmpty(strType))
            {
                this.Type = strType;
                return true;
            }

            return false;
        }
        #endregion

    }
}
