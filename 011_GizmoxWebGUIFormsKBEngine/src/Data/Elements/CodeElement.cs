/*
 * Holds one code block of an article with its language, loads it from and saves it to an XML
 * element named Code, and builds either a read-only CodeView or a CodeElementEditor. The language
 * is kept in the Language attribute and the code is written as CDATA text. The base class drives
 * loading and saving and calls the overrides here. The editor renders a textarea and a language
 * input; when a post carries the code field, it writes both values back into the element and saves
 * it under the current user.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    /// <summary>
    /// A code block of an article, shown formatted for its language.
    /// </summary>
    public class CodeElement : ArticleElement
    {
        #region Member Variables

        /// <summary>
        /// Never null: the SourceCode setter turns null into an empty string. An empty value makes
        /// the view show a missing-content notice.
        /// </summary>
        private string mstrCode = string.Empty;
        /// <summary>
        /// This default holds only for elements that are not loaded from XML, because
        /// LoadAttributes overwrites it.
        /// </summary>
        private string mstrLanguage = "csharp";

        #endregion

        #region Constructors

        internal CodeElement(ArticleContent objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }

        internal CodeElement(ArticleContent objParent, string strCode)
            : base(objParent, strCode)
        {
        }

        #endregion

        #region Load/Save

        protected override string ElementName
        {
            get { return "Code"; }
        }

        protected override void LoadAttributes(XPathNavigator objNode, string strPath)
        {
            base.LoadAttributes(objNode, strPath);
            // GetAttribute returns an empty string, not null, for a missing attribute. A Code node
            // without Language therefore loads with an empty language instead of keeping "csharp".
            mstrLanguage = objNode.GetAttribute("Language", string.Empty);
        }

        protected override void LoadContent(XPathNavigator objNode, string strPath)
        {
            // Value joins all text below the node, so the code loads the same whether it was
            // stored as CDATA or as plain text.
            mstrCode = objNode.Value;
        }

        protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveAttributes(objWriter, objAuthor);
            objWriter.WriteAttributeString("Language", mstrLanguage);
        }

        protected override void SaveContent(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            // Empty code writes no child at all, and that loads back as an empty string.
            if (!string.IsNullOrEmpty(mstrCode))
            {
                objWriter.WriteCData(mstrCode);
            }
        }

        #endregion

        #region Public Properties

        public string SourceCode
        {
            get { return mstrCode; }
            set { mstrCode = value ?? string.Empty; }
        }

        public string Language
        {
            get { return mstrLanguage; }
            set { mstrLanguage = value ?? string.Empty; }
        }

        public override Control CreateViewControl()
        {
            // An empty block renders a placeholder instead of an empty CodeView.
            if (string.IsNullOrEmpty(mstrCode))
            {
                return new ArticleMissingContentView("Code element is empty.");
            }
            CodeView objView = new CodeView();
            objView.Language = mstrLanguage;
            objView.Code = mstrCode;
            return objView;
        }

        public override Control CreateEditableControl()
        {
            return new CodeElementEditor(this);
        }

        #endregion
    }

    /// <summary>
    /// Edits a code block and its language.
    /// </summary>
    public class CodeElementEditor : ArticleElementEditor
    {
        public CodeElementEditor(CodeElement objCodeElement)
            : base(objCodeElement)
        {
        }

        protected override void RenderEditorContent(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("textarea");
            objWriter.WriteAttribute("id", "kb_field_code");
            objWriter.WriteAttribute("style", "width:100%;height:150px;border:none;font-family:monospace;");
            objWriter.Write(">");
            // WriteEncodedText HTML-encodes the code, so a "</textarea>" inside the source stays
            // inside the field.
            objWriter.WriteEncodedText(CodeElement.SourceCode);
            objWriter.WriteEndTag("textarea");
        }

        protected override void RenderEditorToolbarContent(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("td");
            objWriter.Write(">Language: ");
            objWriter.WriteBeginTag("input");
            objWriter.WriteAttribute("id", "kb_field_language");
            // The third argument makes HtmlTextWriter encode the value, so quotes in the language
            // cannot end the attribute.
            objWriter.WriteAttribute("value", CodeElement.Language, true);
            objWriter.Write("/>");
            objWriter.WriteEndTag("td");
        }

        protected override void SumbitChanges(Dictionary<string, string> objArguments)
        {
            // The base runs first. The code field decides whether anything changes here: without
            // kb_field_code the language is ignored and nothing is saved.
            base.SumbitChanges(objArguments);
            if (objArguments.ContainsKey("kb_field_code"))
            {
                CodeElement.SourceCode = objArguments["kb_field_code"];
                if (objArguments.ContainsKey("kb_field_language"))
                {
                    CodeElement.Language = objArguments["kb_field_language"];
                }
                // Saving comes once, after both values are set, so both go out in the same save.
                CodeElement.Save(GetCurrentUser());
            }
        }

        /// <summary>
        /// Casts the element held by the base editor; the constructor hands the base a CodeElement,
        /// so the cast matches.
        /// </summary>
        protected CodeElement CodeElement
        {
            get { return (CodeElement)ArticleElement; }
        }
    }
}
