/*
 * Wraps another handler so that an exception thrown while it processes a request is sent to the
 * client as a single XML element. IsReusable comes from the wrapped handler, and
 * IRequiresSessionState makes session state available to it.
 */
using System;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Xml;

namespace Gizmox.WebGUI.Server.Silverlight
{
    class SafeXmlHttpHandler : IHttpHandler, IRequiresSessionState
    {
        IHttpHandler m_objHandler;

        internal SafeXmlHttpHandler(IHttpHandler objHandler)
        {
            m_objHandler = objHandler;
        }

        #region IHttpHandler Members

        public bool IsReusable
        {
            get { return m_objHandler.IsReusable; }
        }

        public void ProcessRequest(HttpContext context)
        {
            try
            {
                m_objHandler.ProcessRequest(context);
            }
            catch (Exception e)
            {
                // Anything the failed handler already wrote stays in the stream, so the Er element
                // with message MS, source SR and trace TRC follows it.
                XmlTextWriter objWriter = new XmlTextWriter(context.Response.OutputStream, Encoding.UTF8);
                objWriter.WriteStartElement("Er");
                objWriter.WriteAttributeString("MS", e.Message);
                objWriter.WriteAttributeString("SR", e.Source);
                objWriter.WriteAttributeString("TRC", e.StackTrace.ToString());
                objWriter.WriteEndElement();
                // Flushed but not closed, so the response stream stays open.
                objWriter.Flush();
            }
        }
        #endregion
    }
}
