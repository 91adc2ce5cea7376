using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// Base class for properties and nodes.
    /// </summary>
    public abstract class ArticleObject
    {
        string mstrCode;
        readonly ArticleObject mobjParent;
        string mstrLabel;
        private readonly object mobjSaveLock = new object();

        /// <summary>
        /// Empty constructor.
        /// </summary>
        internal ArticleObject()
        {
        }

        /// <summary>
        /// Gets the property element's .xml file.
        /// </summary>
        protected abstract string ElementFile { get; }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="strCode"></param>
        /// <param name="blnIsNew"></param>
        protected ArticleObject(ArticleObject objParent, string strCode, bool blnIsNew)
            : this(objParent, strCode)
        {
            // Existing elements are loaded from their element file right away. A new element
            // starts from code and label only, and its file is written on the first save.
            if (!blnIsNew)
            {
            
                string strFilePath = ElementFile;
                if(!string.IsNullOrEmpty(strFilePath))
                {
                    if (File.Exists(strFilePath))
                    {
                        XmlReaderSettings objSettings = new XmlReaderSettings();
                        // DTDs are ignored and no resolver is set, so the file cannot pull in
                        // external entities while it loads.
                        objSettings.DtdProcessing = DtdProcessing.Ignore;
                        objSettings.XmlResolver = null;
                        using (XmlReader objReader = XmlReader.Create(strFilePath, objSettings))
                        {
                            XPathDocument objDocument = new XPathDocument(objReader);
                            XPathNavigator objNavigator = objDocument.CreateNavigator();
                            // This moves from the document root to the top element, the "Data"
                            // wrapper written by OnSave.
                            objNavigator.MoveToFirstChild();
                            Load(objNavigator, strFilePath);
                        }
                    }
                    else
                    {
                        // A missing file for an existing element is treated as an error. With no
                        // ElementFile at all, the element simply stays unloaded.
                        throw new ArticleException(string.Format("Could not find article file at '{0}'.", strFilePath));
                    }
                }
            }
        }

        /// <summary>
        /// Allocates a new instance.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="objNode"></param>
        /// <param name="strPath"></param>
        internal ArticleObject( ArticleObject objParent, XPathNavigator objNode, string strPath)
        {
            // Any load failure is wrapped with the concrete type name so that the failing element
            // kind is visible.
            try
            {
                mobjParent = objParent;
                Load(objNode, strPath);
            }
            catch(Exception e)
            {
                throw new ArticleException(string.Format("Failed to load '{0}' article element.", GetType().Name), e);
            }
        }

        /// <summary>
        /// Allocates a new instance.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="strCode"></param>
        public ArticleObject(ArticleObject objParent, string strCode)
            : this(objParent, strCode, strCode)
        {
        }


        /// <summary>
        /// Allocates a new instance.
        /// </summary>
        /// <param name="objParent"></param>
        /// <param name="strCode"></param>
        /// <param name="strLabel"></param>
        public ArticleObject(ArticleObject objParent, string strCode, string strLabel)
        {
            mobjParent = objParent;
            mstrCode = strCode;
            mstrLabel = strLabel;
        }

        /// <summary>
        /// Loads the node from the storage XML.
        /// </summary>
        protected virtual void Load(XPathNavigator objNode, string strPath)
        {
            LoadAttributes(objNode, strPath);
            foreach (XPathNavigator objChildNode in objNode.Select("*"))
            {
                if(objChildNode.Name == "Properties")
                {
                    LoadProperties(objChildNode, strPath);
                }
                else if(objChildNode.Name == "Nodes")
                {
                    LoadNodes(objChildNode, strPath);
                }
            }
        }



        /// <summary>
        /// Loads the node from the storage XML.
        /// </summary>
        protected virtual void LoadAttributes(XPathNavigator objNode, string strPath)
        {
            //load the label attribute

            mstrLabel =  objNode.GetAttribute("Label", "");



            //load the attributes

            if(string.IsNullOrEmpty(mstrCode))
            {
                mstrCode = objNode.GetAttribute("Code", "");
                if (string.IsNullOrEmpty(mstrCode))
                {
                    throw new ArticleException(string.Format("Article element '{0}' was missing Code attribute at '{1}'",
                       objNode.Name,
                       strPath));
                }
            }
        }


        /// <summary>
        /// Loads the node from the storage XML.
        /// </summary>
        void LoadNodes(XPathNavigator objNodes, string strPath)
        {
            foreach (XPathNavigator objNode in objNodes.Select("*"))
            {
                //handles sub node loading

                LoadNode(objNode, strPath);
            }
        }

        protected virtual void LoadNode(XPathNavigator objNode, string strPath)
        {
        }

        /// <summary>
        /// Loads the node from the storage XML.
        /// </summary>
        void LoadProperties(XPathNavigator objPropertiesNode, string strPath)
        {
            foreach (XPathNavigator objPropertyNode in objPropertiesNode.Select("*"))
            {
                //handles property loading

                LoadProperty(objPropertyNode.Name, objPropertyNode.Value, strPath);
            }

        }

        protected virtual void LoadProperty(string strName, string strValue, string strPath)
        {
        }

        /// <summary>
        /// Saves the properties in standard format.
        /// </summary>
        internal virtual void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            //write attributes, override this method if you need
            //to change attributes.
            
            SaveAttributes(objWriter, objAuthor);
            
            //write properties
            objWriter.WriteStartElement("Properties");
            SaveProperties(objWriter, objAuthor);

            //override this method to save additional properties

            objWriter.WriteEndElement();


            //write nodes
            objWriter.WriteStartElement("Nodes");
            SaveNodes(objWriter, objAuthor);

            //override this method to save additional node

            objWriter.WriteEndElement();
        }


        protected virtual void SaveNodes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
        }

        /// <summary>
        /// Saves the attributes in standard format.
        /// </summary>
        protected virtual void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteAttributeString("Code", this.Code);
            objWriter.WriteAttributeString("Label", Label);
        }

        /// <summary>
        /// Saves the properties in standard format.
        /// </summary>
        protected virtual void SaveProperties(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
        }
        
        /// <summary>
        /// Gets the item code.
        /// </summary>
        /// <returns></returns>
        public virtual string Code
        {
            get
            {
                return mstrCode;
            }
        }



        /// <summary>
        /// Gets the full item code.
        /// </summary>
        /// <returns></returns>
        public virtual string FullCode
        {
            get
            {
                if (Parent != null)
                {
                    return string.Format("{0}.{1}", Parent.FullCode, Code);
                }
                else
                {
                    return Code;
                }
            }
        }



        /// <summary>
        /// Gets the display label.
        /// </summary>
        public virtual string Label
        {
            get
            {
                return mstrLabel;
            }
            internal set
            {
                mstrLabel = value;
            }
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public virtual ArticleObject Parent
        {
            get
            {
                return mobjParent;
            }
        }

        /// <summary>
        /// Gets the storage.
        /// </summary>
        public virtual ArticleStorage Storage
        {
            get
            {
                if(mobjParent != null)
                {
                    return mobjParent.Storage;
                }
                return null;
            }
        }


        /// <summary>
        /// Gets the directory of the element file.
        /// </summary>
        /// <returns></returns>
        internal virtual string ElementPath
        {
            get
            {
                if (ElementFile != null)
                {
                    return Path.GetDirectoryName(ElementFile);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Saves the node.
        /// </summary>
        /// <param name="objAuthor"></param>
        public void Save(ArticleAuthor objAuthor)
        {
            Save(NormalizeAuthor(objAuthor), false);
        }

        /// <summary>
        /// A null author maps to the "anonymous" author of the storage. This throws if the element
        /// has no storage.
        /// </summary>
        ArticleAuthor NormalizeAuthor(ArticleAuthor objAuthor)
        {
            if (objAuthor == null)
            {
                //find the anonymous author added to each storage on deployment
                return Storage.GetAuthor("anonymous");
            }
            else
            {
                return objAuthor;
            }
        }

        /// <summary>
        /// Saves the node.
        /// </summary>
        /// <param name="objAuthor"></param>
        public void Save(ArticleAuthor objAuthor, bool blnIsRevision)
        {
            // The lock is per instance. Two instances of the same element file are not serialized
            // against each other.
            lock (mobjSaveLock)
            {
                OnSave(NormalizeAuthor(objAuthor), blnIsRevision);
            }
        }

        /// <summary>
        /// Writes the node data to its element file.
        /// </summary>
        /// <returns></returns>
        protected virtual void OnSave(ArticleAuthor objAuthor, bool blnIsRevision)
        {
            string strFilePath = ElementFile;
            if(!string.IsNullOrEmpty(strFilePath))
            {
                if (!Directory.Exists(ElementPath))
                {
                    Directory.CreateDirectory(ElementPath);
                }


                //if we are required to create a file revision,
                //check if there is a current version and back it
                //up if so.
                if (blnIsRevision)
                {
                    if (File.Exists(strFilePath))
                    {
                        string strFilePathCopy = null;
                        int intCopyNumber = 0;
                        do
                        {
                            intCopyNumber++;
                            // Replace touches every ".dat" in the path, including any in directory
                            // names, and a path without ".dat" maps to itself.
                            strFilePathCopy = strFilePath.Replace(".dat", string.Format(".{0}.dat", intCopyNumber));
                        }
                        while (File.Exists(strFilePathCopy));
                        File.Copy(strFilePath, strFilePathCopy, true);
                    }
                }


                // The writer is not in a using block, so an exception in Save leaves the file open
                // and partly written.
                XmlTextWriter objWriter = new XmlTextWriter(ElementFile, System.Text.Encoding.UTF8);
                objWriter.Formatting = Formatting.Indented;
                objWriter.WriteProcessingInstruction("xml", "version=\"1.0\" encoding=\"utf-8\"");
                objWriter.WriteStartElement("Data");
                Save(objWriter, objAuthor); 
                objWriter.WriteEndElement();
                objWriter.Flush();
                objWriter.Close();
            }
            else
            {
                throw new ArticleException("Element is not presistable.");
            }
        }



        /// <summary>
        /// Returns a string representation of this object 
        /// and it's value.
        /// </summary>
        /// <remarks>
        /// Used for debugging only.
        /// </remarks>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("{0}:[{1}]", ElementName, ElementData);
        }

        /// <summary>
        /// Evaluates object equality.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            ArticleObject objRight = obj as ArticleObject;
            if (objRight != null)
            {
                if (objRight.GetType() == GetType())
                {
                    return FullCode.Equals(objRight.FullCode, StringComparison.InvariantCultureIgnoreCase);
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the element name used while evaluating
        /// ToString method.
        /// </summary>
        protected virtual string ElementName
        {
            get
            {
                return GetType().Name;
            }
        }

        /// <summary>
        /// Gets the element data used while evaluating
        /// ToString method.
        /// </summary>
        protected virtual string ElementData
        {
            get
            {
                return string.Format("Code={0}", Code);
            }
        }
    }
}
