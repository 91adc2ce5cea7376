/*
 * Holds a header line of an article with its level, stored as an XML Header element. Its Type
 * attribute names a HeaderType value and its text is the header. The view maps the level to an
 * HTML heading tag and encodes the text. The editor renders a text input and a select listing
 * every HeaderType name. On a post that carries the text field, it copies the text, and the level
 * if posted, into the element and saves it under the current user.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
    /// <summary>
    /// A header line of an article, at one of the HeaderType levels.
    /// </summary>
    public class HeaderElement : ArticleElement
    {
        #region Member Variables

        private string mstrText = string.Empty;
        /// <summary>
        /// This level is kept when the Type attribute is missing or empty, because LoadAttributes
        /// only parses a non-empty value.
        /// </summary>
        private HeaderType menmHeaderType = HeaderType.Heading1;

        #endregion

        #region Constructors

        internal HeaderElement(ArticleContent objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }

        internal HeaderElement(ArticleContent objParent, string strCode)
            : base(objParent, strCode)
        {
        }

        #endregion

        #region Load/Save

        protected override string ElementName
        {
            get { return "Header"; }
        }

        protected override void LoadAttributes(XPathNavigator objNode, string strPath)
        {
            base.LoadAttributes(objNode, strPath);
            string strType = objNode.GetAttribute("Type", string.Empty);
            if (!string.IsNullOrEmpty(strType))
            {
                // Parsing ignores case, so "title" and "TITLE" both load as Title. A name that
                // matches no member throws ArgumentException out of loading.
                menmHeaderType = (HeaderType)Enum.Parse(typeof(HeaderType), strType, true);
            }
        }

        protected override void LoadContent(XPathNavigator objNode, string strPath)
        {
            // Value gathers all text below the node as the header text.
            mstrText = objNode.Value;
        }

        protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveAttributes(objWriter, objAuthor);
            objWriter.WriteAttributeString("Type", menmHeaderType.ToString());
        }

        protected override void SaveContent(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            // WriteString escapes markup characters, so the text loads back unchanged.
            objWriter.WriteString(mstrText);
        }

        #endregion

        #region Public Properties

        public string Text
        {
            get { return mstrText; }
            set { mstrText = value ?? string.Empty; }
        }

        public HeaderType HeaderType
        {
            get { return menmHeaderType; }
            set { menmHeaderType = value; }
        }

        public override Control CreateViewControl()
        {
            if (string.IsNullOrEmpty(mstrText))
            {
                return new ArticleMissingContentView("Header element is empty.");
            }
            string strTag;
            // Each level maps one tag below its name: Title to h1, Heading1 to h2, Heading2 to h3,
            // and any other HeaderType value to h4.
            switch (menmHeaderType)
            {
                case HeaderType.Title: strTag = "h1"; break;
                case HeaderType.Heading1: strTag = "h2"; break;
                case HeaderType.Heading2: strTag = "h3"; break;
                default: strTag = "h4"; break;
            }
            // Example: Heading2 with the text "A < B" renders "<h3>A &lt; B</h3>".
            return new LiteralControl(string.Format("<{0}>{1}</{0}>", strTag, HttpUtility.HtmlEncode(mstrText)));
        }

        public override Control CreateEditableControl()
        {
            return new HeaderElementEditor(this);
        }

        #endregion
    }

    /// <summary>
    /// Edits a header's text and level.
    /// </summary>
    public class HeaderElementEditor : ArticleElementEditor
    {
        public HeaderElementEditor(HeaderElement objHeaderElement)
            : base(objHeaderElement)
        {
        }

        protected override void RenderEditorContent(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("input");
            objWriter.WriteAttribute("id", "kb_field_text");
            objWriter.WriteAttribute("style", "width:100%;border:none;");
            // The third argument encodes the text, so quotes in the header cannot close the value
            // attribute.
            objWriter.WriteAttribute("value", HeaderElement.Text, true);
            objWriter.Write("/>");
        }

        protected override void RenderEditorToolbarContent(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("td");
            objWriter.Write(">");
            objWriter.WriteBeginTag("select");
            objWriter.WriteAttribute("id", "kb_field_header_type");
            objWriter.Write(">");
            // Enum.GetNames lists the members sorted by their values. The option equal to the
            // current level is marked selected, so an unchanged post sends the same level back.
            foreach (string strType in Enum.GetNames(typeof(HeaderType)))
            {
                objWriter.WriteBeginTag("option");
                objWriter.WriteAttribute("value", strType);
                if (strType == HeaderElement.HeaderType.ToString())
                {
                    objWriter.WriteAttribute("selected", "true");
                }
                objWriter.Write(">");
                objWriter.Write(strType);
                objWriter.WriteEndTag("option");
            }
            objWriter.WriteEndTag("select");
            objWriter.WriteEndTag("td");
        }

        protected override void SumbitChanges(Dictionary<string, string> objArguments)
        {
            base.SumbitChanges(objArguments);
            if (objArguments.ContainsKey("kb_field_text"))
            {
                HeaderElement.Text = objArguments["kb_field_text"];
                if (objArguments.ContainsKey("kb_field_header_type"))
                {
                    // This parse is case-sensitive. That is enough while the posted value is one
                    // of the option names written above; any other string throws
                    // ArgumentException.
                    HeaderElement.HeaderType = (HeaderType)Enum.Parse(typeof(HeaderType), objArguments["kb_field_header_type"]);
                }
                // One save after both fields are applied; without kb_field_text neither field is
                // applied and nothing is saved.
                HeaderElement.Save(GetCurrentUser());
            }
        }

        protected HeaderElement HeaderElement
        {
            // Casts the element held by the base editor; the constructor hands the base a
            // HeaderElement.
            get { return (HeaderElement)ArticleElement; }
        }
    }
}
