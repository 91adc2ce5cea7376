using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Drawing;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// One application entry in the configuration file, written as an Application element with
    /// attributes and nested Meta children.
    /// </summary>
    public class ConfigApplicationData : ConfigTypeData
    {
        #region Members

        /// <summary>
        /// Auth Type
        /// </summary>
        private string mstrAuthentication = "Default";

        /// <summary>
        /// Code for form.
        /// </summary>
        private string mstrCode = string.Empty;

        /// <summary>
        /// Location of the application assembly.
        /// </summary>
        private string mstrDirectory = string.Empty;

        /// <summary>
        /// Stateless
        /// </summary>
        private string mstrStateless = "False";

        /// <summary>
        /// Force HTTPS
        /// </summary>
        private string mstrForceSSL = "False";

        /// <summary>
        /// Meta information of application
        /// </summary>
        private ConfigMetaDataData[] mobjMetaDataEntries = null;

        
        #endregion

        #region ... Ctor ...
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigApplicationData"/> class.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        public ConfigApplicationData(System.Type objType)
        {
            // Load splits the assembly-qualified name, so Name is already set when the next line
            // copies it into Code.
            Load(objType.AssemblyQualifiedName);
            this.Code = this.Name;
            // CodeBase is a location string in URI form, not a plain file path.
            mstrDirectory = objType.Assembly.CodeBase;
        }

      
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigApplicationData"/> class.
        /// </summary>
        public ConfigApplicationData()
        {
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the stateless.
        /// </summary>
        /// <value>The stateless.</value>
        public string Stateless
        {
            get
            {
                return mstrStateless;
            }
            set
            {
                mstrStateless = value;
            }
        }

        /// <summary>
        /// Gets or sets the force SSL flag.
        /// </summary>
        /// <value>The force SSL flag.</value>
        public string ForceSSL
        {
            get
            {
                return mstrForceSSL;
            }
            set
            {
                mstrForceSSL = value;
            }
        }

        /// <summary>
        /// Returns the form's toolbox picture.
        /// </summary>
        /// <value>The toolbox picture.</value>
        public override System.Drawing.Image ToolBoxPicture
        {
            get
            {
                // A new Bitmap is built on every read from an embedded resource. Each caller
                // receives its own image.
                return new Bitmap(typeof(ConfigApplicationData).Assembly.GetManifestResourceStream("Gizmox.VSIntegration.Resources.Form.gif"));
            }
        }

        /// <summary>
        /// Gets or sets the auth Type.
        /// </summary>
        /// <value>auth type.</value>                
        public string Authentication
        {
            get
            {
                return mstrAuthentication;
            }
            set
            {
                mstrAuthentication = value;
            }
        }

        /// <summary>
        /// Gets or sets the Meta Data Entries
        /// </summary>
        public ConfigMetaDataData[] MetaDataEntries
        {
            get
            {
                return mobjMetaDataEntries;
            }
            set
            {
                mobjMetaDataEntries = value;
            }
        }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>The code.</value>
        public string Code
        {
            get
            {
                return mstrCode;
            }
            set
            {
                mstrCode = value;
            }
        }

        /// <summary>
        /// Gets the location of the application assembly.
        /// </summary>
        /// <value>The location of the application assembly.</value>
        public string Directory
        {
            get
            {
                return mstrDirectory;
            }
        }

        /// <summary>
        /// Gets the element.
        /// </summary>
        /// <value>The element.</value>
        protected override string ElementName
        {
            get
            {
                return "Application";
            }
        }
 
        #region Collection Methods

        public override bool Equals(object obj)
        {
            ConfigApplicationData objForm = obj as ConfigApplicationData;

            // Make sure same type
            if (objForm != null)
            {
                // Make sure same name
                if (objForm.Name == this.Name)
                {
                    // Make sure same namespace
                    if (objForm.Namespace == this.Namespace)
                    {
                        // Make sure same version
                        if (objForm.Assembly == this.Assembly)
                        {
                            // Entries differ only in the detail of their assembly name.
                            return true;
                        }
                        else if (objForm.Assembly.Length < this.Assembly.Length)
                        {
                            return this.Assembly.StartsWith(objForm.Assembly);
                        }
                        else
                        {
                            return objForm.Assembly.StartsWith(this.Assembly);
                        }
                    }
                }
            }

            // GetHashCode is not overridden, so this equality suits list lookups only and not
            // hashed collections.
            return false;
        }
        #endregion
        #endregion

        #region ... Protected Methods ...

        /// <summary>
        /// Loads the specific form data.
        /// </summary>
        /// <param name="objElement">The element.</param>
        protected override void Load(XmlElement objElement)
        {
            // Attributes missing from the element reload as the same defaults used by the field
            // initializers.
            Code = GetAttributeValue(objElement, "Code");
            Type = GetAttributeValue(objElement, "Type");
            Authentication = GetAttributeValue(objElement, "Authentication", "Default");
            Stateless = GetAttributeValue(objElement, "Stateless", "False");
            ForceSSL = GetAttributeValue(objElement, "ForceSSL", "False");

            // GetElementsByTagName searches all descendants, not only direct children, so nested
            // Meta elements are also collected.
            XmlNodeList objMetaNodes = objElement.GetElementsByTagName("Meta");

            // With no Meta nodes the previous MetaDataEntries value is kept rather than cleared.
            if (objMetaNodes != null && objMetaNodes.Count > 0)
            {
                List<ConfigMetaDataData> objMetaDataEntries = new List<ConfigMetaDataData>();
                ConfigMetaDataData objMetaData;

                foreach (XmlNode objNode in objMetaNodes)
                {
                    objMetaData = new ConfigMetaDataData();
                    // A node that is not an XmlElement is passed on as null.
                    objMetaData.LoadMetaData(objNode as XmlElement);
                    objMetaDataEntries.Add(objMetaData);
                }

                this.MetaDataEntries = objMetaDataEntries.ToArray();
            }

        }

        /// <summary>
        /// Saves the  data of the form.
        /// </summary>
        /// <param name="objElement">The element.</param>
        protected override void Save(XmlElement objElement)
        {
            if (objElement != null)
            {
                objElement.SetAttribute("Code", Code);
                objElement.SetAttribute("Type", Type);
                objElement.SetAttribute("Authentication", Authentication);
                objElement.SetAttribute("Stateless", Stateless);
                objElement.SetAttribute("ForceSSL", ForceSSL);

                // Meta children can only be rebuilt when there is a document to create elements
                // in. The attributes above are written either way.
                if (objElement.OwnerDocument != null)
                {
                    // Clear all
                    XmlNodeList objMetaNodes = objElement.GetElementsByTagName("Meta");
                    if (objMetaNodes != null && objMetaNodes.Count > 0)
                    {
                        // The node list is live, so every removal shrinks it, and the code always
                        // removes index 0. A Meta element that is not a direct child would make
                        // RemoveChild throw.
                        while (objMetaNodes.Count > 0)
                        {
                            objElement.RemoveChild(objMetaNodes[0]);
                        }
                    }

                    // Create meta data
                    if (this.MetaDataEntries != null)
                    {
                        // Old Meta elements are removed before the new ones are appended, so
                        // saving twice does not duplicate them.
                        foreach (ConfigMetaDataData objMetaData in this.MetaDataEntries)
                        {
                            XmlElement objNewElement = objElement.OwnerDocument.CreateElement("Meta");
                            objMetaData.SaveMetaData(objNewElement);
                            objElement.AppendChild(objNewElement);
                        }
                    }
                }

            }
        }
        #endregion

    }
}
