/*
 * Stores one paragraph of an article as text inside a Paragraph XML element and supplies the
 * controls that show or edit it. On load the text is read from the node, and on save it is written
 * back as CDATA. The view control is a Label, and the editable control is a ParagraphEditor. The
 * editor renders an FCKeditor with a fixed ID. On submit it takes the posted field whose key ends
 * with that ID, copies it into Content and saves the element under the current user.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.Config;
using Gizmox.WebGUI.Forms.KB.Engine.UI;
using System.Web.UI;
using FredCK.FCKeditorV2;
using System.Web.UI.WebControls;
namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    /// <summary>
    /// Paragraph element for content.
    /// </summary>
    public class ParagraphElement : ArticleElement
    {
        #region Member Variables

        private string mstrContent = string.Empty;

        #endregion

        #region Constructors

        internal ParagraphElement(ArticleContent objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }
        internal ParagraphElement(ArticleContent objParent, string strCode)
            : base(objParent, strCode)
        {
        }
        #endregion

        #region Protected/Private Methods

        protected override string ElementName
        {
            get
            {
                return "Paragraph";
            }
        }

        protected override void LoadContent(XPathNavigator objNode, string strPath)
        {
            // An element node's Value is the concatenated text of all its descendants, so a CDATA
            // section written by SaveContent comes back as plain text.
            this.mstrContent = objNode.Value;
        }

        #endregion

        #region Public Properties

        public string Content
        {
            get
            {
                return this.mstrContent;
            }
            set
            {
                this.mstrContent = value;
            }
        }

        protected override void SaveContent(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            // Empty content writes no CDATA at all, and reading that empty element back yields an
            // empty string again.
            if (!string.IsNullOrEmpty(this.mstrContent))
            {
                objWriter.WriteCData(this.mstrContent);
            }
        }

        public override System.Web.UI.Control CreateViewControl()
        {
            Label objLabel = new Label();
            objLabel.Text = this.Content;
            return objLabel;
        }

        public override System.Web.UI.Control CreateEditableControl()
        {
            return new ParagraphEditor(this);
        }

        #endregion
    }

    /// <summary>
    /// As an INamingContainer, this control has ASP.NET prefix its children's unique IDs with its
    /// own, so the editor's posted field key ends with kb_fck_field_code rather than equalling it.
    /// </summary>
    public class ParagraphEditor : ArticleElementEditor, INamingContainer
    {
        public ParagraphEditor(ParagraphElement objParagraphElement)
            : base(objParagraphElement)
        {
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }
        protected override void RenderEditorContent(System.Web.UI.HtmlTextWriter objWriter)
        {
            FCKeditor objEditor = new FCKeditor();
            objEditor.ID = "kb_fck_field_code"; 
            // Prefixing ~ makes the editor's base path application-relative; the check stops a
            // path that already starts with ~ from getting a second one.
            if (!objEditor.BasePath.StartsWith("~"))
            {
                objEditor.BasePath = "~" + objEditor.BasePath;
            }
            objEditor.Value = this.ParagraphElement.Content;
            objEditor.ToolbarSet = "Basic";
            objEditor.ForcePasteAsPlainText = true;
            objEditor.Config["LinkUpload"] = "false";
            objEditor.Config["LinkBrowser"] = "false";
            objEditor.Config["LinkDlgHideAdvanced"] = "true";
            Controls.Add(objEditor);
            this.RenderContents(objWriter);
        }

        protected override void SumbitChanges(System.Collections.Generic.Dictionary<string, string> objArguments)
        {
            base.SumbitChanges(objArguments);

            bool blnUpdated = false;
            // Only the first key ending with the editor ID is used; for a posted key like
            // ctl00$edit$kb_fck_field_code the content is replaced and the loop stops.
            foreach (string strKey in objArguments.Keys)
            {
                if (strKey.EndsWith("kb_fck_field_code"))
                {
                    blnUpdated = true;
                    ParagraphElement.Content = objArguments[strKey];
                    break; 
                }
            }
            // Saving happens only when the editor's field was posted, so a submit without it
            // leaves the stored paragraph untouched.
            if (blnUpdated)
            {
                ParagraphElement.Save(StorageControl.GetCurrentUser());
            }
        }
        protected ParagraphElement ParagraphElement
        {
            // The cast relies on the base editor having been built with a ParagraphElement, which
            // the constructor ensures.
            get { return (ParagraphElement)ArticleElement; }
        }
    }
}
