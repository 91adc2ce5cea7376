/*
 * Base for compiler scopes whose content is a resource text read from a file path, a supplied
 * stream or an assembly manifest resource; the scope is named "<theme filter>:<resource name>".
 * Precompiling calls the empty virtual InitializeIndex for subclasses to override. Write streams
 * the text to the output, replacing each located definition or reference and dropping comment and
 * ignore sections. The WriteStart and WriteEnd hooks wrap that output, and a CollectorController
 * supplies the context, label, tag, attribute and flavor values.
 */
using System;
using System.IO;
using System.Reflection;

using Gizmox.WebGUI.Server.Compiler.Collectors;
using Gizmox.WebGUI.Server.Compiler.Collections;
using Gizmox.WebGUI.Server.Compiler.Definitions;
using Gizmox.WebGUI.Server.Compiler.Locators;
using Gizmox.WebGUI.Server.Compiler.References;
using Gizmox.WebGUI.Server.Compiler.Sections;



namespace Gizmox.WebGUI.Server.Compiler.Resources
{
    internal abstract class ScopeResource : ContentScope
    {
        private string m_strBrowserExtension;
        private string m_strThemeFilter;
        private string m_strResourcePath;
        private bool m_blnIsPath;
        private Stream m_objResourceStream;
        private Assembly m_objResourceAssembly;
        private string m_strResourceName;

        public abstract bool IsValiedCollectorType(Type objCollector);

        /// <summary>
        /// Contructor for resource path scope
        /// </summary>
        public ScopeResource(Scope objParent, string strResourcePath, string strResourceName, string strBrowserExtension, string strThemeFilter)
            : base(objParent, strThemeFilter + ":" + strResourceName)
        {
            // Only the path is kept; ResourceStream opens the file lazily.
            m_strResourcePath = strResourcePath;
            m_blnIsPath = true;
            m_strBrowserExtension = strBrowserExtension;
            m_strThemeFilter = strThemeFilter;
        }

        /// <summary>
        /// Contructor for resource stream scope
        /// </summary>
        public ScopeResource(Scope objParent, Stream objResourceStream, string strResourceName, string strBrowserExtension, string strThemeFilter)
            : base(objParent, strThemeFilter + ":" + strResourceName)
        {
            // ResourceStream returns this stream as given, and Dispose closes it.
            m_objResourceStream = objResourceStream;
            m_blnIsPath = false;
            m_strBrowserExtension = strBrowserExtension;
            m_strThemeFilter = strThemeFilter;
        }

        /// <summary>
        /// Contructor for resource assembly scope
        /// </summary>
        public ScopeResource(Scope objParent, Assembly objResourceAssembly, string strResourceName, string strBrowserExtension, string strThemeFilter)
            : base(objParent, strThemeFilter + ":" + strResourceName)
        {
            // Nothing is opened here. ResourceStream asks Global.GetResourceStream on every read,
            // which applies the theme filter.
            m_strResourceName = strResourceName;
            m_objResourceAssembly = objResourceAssembly;
            m_objResourceStream = null;
            m_blnIsPath = false;
            m_strBrowserExtension = strBrowserExtension;
            m_strThemeFilter = strThemeFilter;
        }
        /// <summary>
        /// Returns extension for the current browser type
        /// </summary>
        public string BrowserExtension
        {
            get { return m_strBrowserExtension; }
        }
        /// <summary>
        /// Returns filter of theme that current scope is running in.
        /// </summary>
        public string ThemeFilter
        {
            get { return m_strThemeFilter; }
        }
        /// <summary>
        /// Returns the resource name
        /// </summary>
        internal string ResourceName
        {
            get
            {
                // Removes every occurrence of the browser extension, then keeps the text after the
                // first colon. With extension ".ie", "Default:Forms.ie.js" becomes
                // "Default:Forms.js" and then "Forms.js".
                string strName = this.Name;
                if (this.BrowserExtension != String.Empty)
                {
                    strName = strName.Replace(this.BrowserExtension, String.Empty);
                }
                if (strName.IndexOf(":") > -1)
                {
                    strName = strName.Substring(strName.IndexOf(":") + 1);
                }
                return strName;
            }
        }

        /// <summary>
        /// Gets a stream that holds the content of this scope
        /// </summary>
        internal Stream ResourceStream
        {
            get
            {
                // A path-backed file is opened once and cached in m_objResourceStream; if the file
                // does not exist, the result is null. Assembly-backed content is not cached, so
                // every read of this property fetches a new stream.
                if (m_blnIsPath && m_objResourceStream == null && File.Exists(m_strResourcePath))
                {
                    m_objResourceStream = File.OpenRead(m_strResourcePath);
                }
                if (m_objResourceAssembly != null && m_objResourceStream == null)
                {
                    return Global.GetResourceStream(m_objResourceAssembly, m_strResourceName, this.ThemeFilter);
                }
                return m_objResourceStream;
            }
        }

        /// <summary>
        /// Gets a string that holds the script content.
        /// </summary>
        public string ResourceText
        {
            get
            {
                // An absent resource yields an empty string, not null.
                string strText = "";
                if (this.ResourceStream != null)
                {
                    StreamReader objScriptReader = new StreamReader(this.ResourceStream);
                    // Rewinds so that a cached stream already read by an earlier call or by Write
                    // is read from its start.
                    objScriptReader.BaseStream.Position = 0;
                    strText = objScriptReader.ReadToEnd();
                }
                return strText;
            }
        }

        /// <summary>
        /// Pre-compile this reource definition.
        /// </summary>
        protected override void DoPrecompileContent()
        {
            //parse and identify all entities in content
            InitializeIndex();
        }

        /// <summary>
        /// Initialize the index object of the content
        /// </summary>
        protected virtual void InitializeIndex()
        { }

        /// <summary>
        /// Hook written before the body in Write; empty here.
        /// </summary>
        internal virtual void WriteStart(StreamWriter objStreamWriter, CollectorController objController)
        {}

        /// <summary>
        /// Write changed content
        /// </summary>
        internal virtual void Write(StreamWriter objStreamWriter, CollectorController objController)
        {
            // Entities are taken in list order while the reader only moves forward. The collection
            // must therefore be in ascending Index order, without overlaps, for the copied gaps to
            // line up.
            LocatorContainerCollection objEntities = this.CollectEntities();
            Stream objStream = this.ResourceStream;
            // Rewinding requires a seekable stream, and it lets Write run again on a cached
            // stream.
            objStream.Position = 0;
            StreamReader objStreamReader = new StreamReader(objStream);
            char[] chrData;
            int intFromIndex = 0;
            // intBufferIndex is the number of source characters already consumed; intFromIndex
            // walks the entity list.
            int intBufferIndex = 0;


            //Write initialize content.
            this.WriteStart(objStreamWriter, objController);

            while (true)
            {
                //Gether input--
                ILocatorContainer objEntity = null;
                if (intFromIndex < objEntities.Count)
                {
                    objEntity = objEntities[intFromIndex];
                    intFromIndex++;
                }
                //--Gether input

                if (objEntity == null)
                {
                    break;
                }

                int intIndex = objEntity.Locator.Index;
                // Copies the untouched text between the previous entity and this one. Example:
                // with intBufferIndex at 10 and an entity at Index 25 with Length 4, 15 characters
                // are copied, the replacement is written, 4 source characters are read and
                // discarded, and intBufferIndex ends at 29.
                if (intBufferIndex < intIndex)
                {
                    chrData = new char[intIndex - intBufferIndex];
                    objStreamReader.Read(chrData, 0, intIndex - intBufferIndex);
                    objStreamWriter.Write(chrData);
                    intBufferIndex = intIndex;
                }

                // A definition is replaced by its Address; its original characters are read into
                // chrData only to skip them.
                if (objEntity is EntityDefinition)
                {
                    EntityDefinition objEntityDefinition = ((EntityDefinition)objEntity);
                    objStreamWriter.Write(objEntityDefinition.Address);
                    intBufferIndex += objEntityDefinition.Locator.Length;
                    chrData = new char[objEntityDefinition.Locator.Length];
                    objStreamReader.Read(chrData, 0, objEntityDefinition.Locator.Length);
                }
                else if (objEntity is EntityReference)
                {
                    EntityReference objEntityReference = (EntityReference)objEntity;
                    // These reference kinds get their text from the controller. The marker text
                    // ("Context.", "Labels.", "Tags.", "Attr.", or "Flavor:" and ";") is first
                    // removed from the name. The base CollectorController echoes the rest back and
                    // returns an empty flavor.
                    if (objEntityReference is ContextReference)
                    {
                        objStreamWriter.Write(objController.GetContextParam(this, objEntityReference.Name.Replace("Context.", "")));
                    }
                    else if (objEntityReference is LabelReference)
                    {
                        LabelReference objLabelReference = (LabelReference)objEntityReference;
                        objStreamWriter.Write(objController.GetLabelValue(this, objEntityReference.Name.Replace("Labels.", ""), objLabelReference.Escaping));
                    }
                    else if (objEntityReference is TagReference)
                    {
                        objStreamWriter.Write(objController.GetTagName(this, objEntityReference.Name.Replace("Tags.", "")));
                    }
                    else if (objEntityReference is AttributeReference)
                    {
                        objStreamWriter.Write(objController.GetAttributeName(this, objEntityReference.Name.Replace("Attr.", "")));
                    }
                    else if (objEntityReference is FlavorReference)
                    {
                        objStreamWriter.Write(objController.GetFlavorValue(this, objEntityReference.Name.Replace("Flavor:", "").Replace(";", "")));
                    }
                    else
                    {
                        // Any other reference is written as its Address.
                        objStreamWriter.Write(objEntityReference.Address);
                    }
                    intBufferIndex += objEntityReference.Locator.Length;
                    chrData = new char[objEntityReference.Locator.Length];
                    objStreamReader.Read(chrData, 0, objEntityReference.Locator.Length);
                }
                else if (objEntity is CommentSection)
                {
                    // Comment and ignore sections are consumed without writing anything, so they
                    // vanish from the output.
                    intBufferIndex += ((CommentSection)objEntity).Locator.Length;
                    chrData = new char[((CommentSection)objEntity).Locator.Length];
                    objStreamReader.Read(chrData, 0, ((CommentSection)objEntity).Locator.Length);
                }
                else if (objEntity is IgnoreSection)
                {
                    intBufferIndex += ((IgnoreSection)objEntity).Locator.Length;
                    chrData = new char[((IgnoreSection)objEntity).Locator.Length];
                    objStreamReader.Read(chrData, 0, ((IgnoreSection)objEntity).Locator.Length);
                }

            }

            // Write the rest of the content to the target file
            objStreamWriter.Write(objStreamReader.ReadToEnd());

            //Write ending of file.
            this.WriteEnd(objStreamWriter, objController);

        }

        /// <summary>
        /// Hook written after the remaining text; empty here.
        /// </summary>
        internal virtual void WriteEnd(StreamWriter objStreamWriter, CollectorController objController)
        {}

        /// <summary>
        /// Releases resorces
        /// </summary>
        public override void Dispose()
        {
            // Only the stream held in m_objResourceStream is closed. Any exception from closing is
            // ignored, so base.Dispose still runs.
            if (m_objResourceStream != null)
            {
               try
                {
                    m_objResourceStream.Close();
                }catch(Exception){}
            }
            base.Dispose();
        }
    }
}
