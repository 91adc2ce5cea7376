using System;
using System.Web;
using System.Xml;
using System.Text;

namespace Gizmox.WebGUI.Server
{
    /// <summary>
    /// Serves the client's manifest: an XML document (root MNF) with an entry per configured
    /// control and the sections a client adds.
    /// </summary>
    public abstract class Manifest : IHttpHandler
    {
        #region Ctor

        public Manifest(Context objContext)
        {
        }

        #endregion

        #region Methods

        public bool IsReusable
        {
            get { return false; }
        }

        public void ProcessRequest(HttpContext objHttpContext)
        {
            objHttpContext.Response.ContentType = "text/xml";
            XmlTextWriter objXmlWriter = new XmlTextWriter(objHttpContext.Response.Output);
            objXmlWriter.WriteStartElement("MNF");
            foreach (Type objControlType in Context.Config.Controls)
            {
                WriteManifestControl(objControlType, objXmlWriter);
            }
            WriteManifestSections(objXmlWriter);
            objXmlWriter.WriteEndElement();
            objXmlWriter.Flush();
        }

        /// <summary>
        /// Writes the entry of a control type.
        /// </summary>
        protected abstract void WriteManifestControl(Type objControlType, XmlTextWriter objXmlWriter);

        /// <summary>
        /// Writes the attributes of a control type's entry.
        /// </summary>
        protected abstract void WriteManifestAttributes(Type objControlType, XmlTextWriter objXmlWriter);

        /// <summary>
        /// Writes the content of a control type's entry.
        /// </summary>
        protected abstract void WriteManifestContent(Type objControlType, XmlTextWriter objXmlWriter);

        /// <summary>
        /// Writes the manifest's sections after the controls.
        /// </summary>
        protected abstract void WriteManifestSections(XmlTextWriter objXmlWriter);

        #endregion
    }
}
