/*
 * Turns source text into an HTML table of syntax-colored code for the documentation pages.
 * WriteHTMLBodyCode picks a token reader from the file extension and hands it to the reader
 * overload of WriteHTMLBodyCodeToken, which passes each token to the token overload. That overload
 * wraps the token's text in a color span, a link to a documented property, method, template or
 * class node, or a yellow placeholder span, and recurses into the token's sub tokens. Files with
 * no matching reader are written line by line as encoded plain text. The current node passed down
 * supplies image URLs, name lookups, relative links and HTML text conversion.
 */
namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
    using System;
    using System.Drawing;
    using System.IO;
    using Gizmox.WebGUI.Common.Tokens;
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Web;
    using Gizmox.WebGUI.Common.Tokens.Html;
    using Gizmox.WebGUI.Common.Tokens.Css;
    using Gizmox.WebGUI.Common.Tokens.Xslt;
    using Gizmox.WebGUI.Common.Tokens.JS;

    /// <summary>
    /// Colorizes code.
    /// </summary>
    public class CodeProjectColorizer
    {
        /// <summary>
        /// Writes a tokened colorized reader into html
        /// </summary>
        /// <param name="objWriter"></param>
        /// <param name="objReader"></param>
        /// <param name="objCurrentNode"></param>
        /// <param name="strExtension"></param>
        public static void WriteHTMLBodyCode(StreamWriter objWriter, TextReader objReader, CodeProjectNode  objCurrentNode, string strExtension)
        {
            //Write main code table and location table
            objWriter.Write("<table style=\"width:100%\" class=\"CodeTable\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\">");
            objWriter.Write("<tr>");
            objWriter.Write("<th align=\"left\"></th>");
            // The click handler in the header cell is passed "CodeBlock", the same id given to the
            // div opened on the next line, so the copy action targets the code written below it.
            objWriter.Write(string.Format("<th align=\"right\" ><div onclick=\"CopyCody('{1}')\" style=\"cursor:pointer\"><img src=\"{0}\"/> Copy Code<div></th>", objCurrentNode.GetImageUrl("CopyCode.gif"), "CodeBlock"));
            objWriter.Write("</tr>");
            objWriter.Write("<tr><td colspan=\"2\"><div style=\"padding:10px\" id=\"CodeBlock\">");
            //Read reader and colorize it
            TokenReader objTokenReader = null;
            
            // Extensions are compared with ordinal ==, so case matters: ".XSLT" or ".JS" finds no
            // reader and falls through to the plain-text branch. Both XSLT extensions share one
            // reader type, as do both HTML extensions.
            if (strExtension == ".xslt")
            {
                objTokenReader = new XsltTokenReader(null, objReader);
            }
            else if (strExtension == ".xsl")
            {
                objTokenReader = new XsltTokenReader(null, objReader);
            }
            else if (strExtension == ".html")
            {
                objTokenReader = new HtmlTokenReader(null, objReader);
            }
            else if (strExtension == ".htm")
            {
                objTokenReader = new HtmlTokenReader(null, objReader);
            }
            else if (strExtension == ".js")
            {
                objTokenReader = new JSTokenReader(null, objReader);
            }
            else if (strExtension == ".css")
            {
                objTokenReader = new CssTokenReader(null, objReader);
            }

            // A null reader means no tokenizer is chosen for this extension. The text is still
            // shown, but without color or links.
            if (objTokenReader != null)
            {
                WriteHTMLBodyCodeToken(objWriter, objTokenReader,  objCurrentNode);
            }
            else
            {
                // Each source line becomes one output line ending in <br/>. An empty reader writes
                // nothing between the div tags.
                string lstrCodeLine = null;
                while ((lstrCodeLine = objReader.ReadLine()) != null)
                {
                    // Encoding runs before the space replacement so the inserted "&nbsp;" entities
                    // are not escaped again; a tab becomes four non-breaking spaces.
                    objWriter.WriteLine(string.Format("{0}<br/>", HttpUtility.HtmlEncode(lstrCodeLine).Replace(" ", "&nbsp;").Replace("\t", "&nbsp;&nbsp;&nbsp;&nbsp;")));
                }
            }
            objWriter.Write("</div></tr></tr>");
            objWriter.Write("</table>");
        }

        /// <summary>
        /// Writes a tokened colorized reader into html
        /// </summary>
        /// <param name="objWriter"></param>
        /// <param name="objTokenReader"></param>
        /// <param name="objCurrentNode"></param>
        private static void WriteHTMLBodyCodeToken(StreamWriter objWriter, TokenReader objTokenReader, CodeProjectNode objCurrentNode)
        {
            Token objToken;
            // Reads until the reader returns null. This overload is also reached recursively from
            // the token overload with a token's SubTokens, so nested tokens are written inside
            // their parent's span or anchor.
            while ((objToken = objTokenReader.Read()) != null)
            {
                WriteHTMLBodyCodeToken(objWriter, objToken,  objCurrentNode);
            }
        }

        /// <summary>
        /// Writes a token attributes and content
        /// </summary>
        /// <param name="objWriter"></param>
        /// <param name="objToken"></param>
        /// <param name="objCurrentNode"></param>
        private static void WriteHTMLBodyCodeToken(StreamWriter objWriter, Token objToken, CodeProjectNode objCurrentNode)
        {
            // Color.Empty means "no color". It stays Empty for every token type the switch does
            // not list, and then no color span is opened or closed.
            Color objColor = Color.Empty;
            CodeProjectTypePropertyNode objPropertyNode = null;
            CodeProjectTypeMemberNode objMethodNode = null; 
            CodeProjectTypeMemberNode objTemplateNode = null; 
            CodeProjectTypeMemberNode objClassNode = null; 
            bool blnTagPlaceHolder = false;
            bool blnAttributePlaceHolder = false;
            bool blnContextPlaceHolder = false;

            //Build attribute text element
            switch (objToken.Type)
            {
                // Every case ends in break, so a token sets at most one of these: a color, one
                // lookup node or one placeholder flag. Only one wrapper is therefore opened per
                // token, which keeps the opening tags below and their closing tags correctly
                // nested.
                case TokenType.CssStyleValue:
                case TokenType.XmlOpenTag:
                case TokenType.XmlCloseTag:
                case TokenType.XmlCloseTagEnd:
                case TokenType.XmlAttributeValue:
                case TokenType.XmlFullOpenTag:
                case TokenType.XmlFullOpenTagEnd:
                case TokenType.XmlArrtibuteEqulSign:
                case TokenType.XmlDocType:
                case TokenType.XmlProcessingInstruction:
                case TokenType.XmlOpenTagEnd:
                case TokenType.JsKeyword:
                    objColor = Color.Blue;
                    break;

                case TokenType.Comment:
                    objColor = Color.Green;
                    break;

                case TokenType.CssClassDefinition:
                case TokenType.CssIDSelector:
                case TokenType.CssIdentifier:
                case TokenType.XmlTagName:
                case TokenType.JsString:
                    objColor = Color.Brown;
                    break;

                case TokenType.CssStyleName:
                case TokenType.XmlAttributeName:
                    objColor = Color.Red;
                    break;

                // The token text is trimmed to a bare property name before the lookup. No anchor
                // is written unless the lookup yields a node.
                case TokenType.SkinPlaceHolder:
                    objPropertyNode = objCurrentNode.GetPropertyByName(GetPropertyName(objToken.Content));
                    break;

                case TokenType.JsIdentifier:
                    // Only identifiers shaped like a method name (see IsJsMethod) are looked up.
                    // Other identifiers get neither a link nor a color.
                    if (IsJsMethod(objToken.Content))
                    {
                        objMethodNode = objCurrentNode.GetMethodByName(objToken.Content);
                    }
                    break;

                case TokenType.XsltTemplateReference:
                    objTemplateNode = objCurrentNode.GetTemplateByName(objToken.Content);
                    break;

                case TokenType.CssClassReference:
                    objClassNode = objCurrentNode.GetClassByName(objToken.Content);
                    break;

                // The three placeholder kinds carry no color. They only get a yellow highlight
                // with a fixed tooltip.
                case TokenType.TagPlaceHolder:
                    blnTagPlaceHolder = true;
                    break;

                case TokenType.AttributePlaceHolder:
                    blnAttributePlaceHolder = true;
                    break;

                case TokenType.ContextPlaceHolder:
                    blnContextPlaceHolder = true;
                    break;
            }

            //Write start color tag
            if (objColor != Color.Empty)
            {
                // The color becomes a #RRGGBB string, e.g. Color.Blue gives #0000FF.
                objWriter.Write(string.Format("<span style=\"color:{0};\">", GetWebColor(objColor)));
            }

            //Write start property link
            if (objPropertyNode != null)
            {
                // The link is relative to the page being written (objCurrentNode), and the
                // target's description becomes the hover title.
                objWriter.Write(string.Format("<a href=\"{0}\" title=\"{1}\" style=\"background-color:yellow\">", objCurrentNode.GetRelativeUrl(objPropertyNode.ProjectFile), objPropertyNode.Description));
            }
            
            //Write start template link
            if (objTemplateNode != null)
            {
                objWriter.Write(string.Format("<a href=\"{0}\" title=\"{1}\" style=\"background-color:yellow\">", objCurrentNode.GetRelativeUrl(objTemplateNode.ProjectFile), objTemplateNode.Description));
            }
            //Write start method link
            if (objMethodNode != null)
            {
                objWriter.Write(string.Format("<a href=\"{0}\" title=\"{1}\" style=\"background-color:yellow\">", objCurrentNode.GetRelativeUrl(objMethodNode.ProjectFile), objMethodNode.Description));
            }
            //Write start class link
            if (objClassNode != null)
            {
                objWriter.Write(string.Format("<a href=\"{0}\" title=\"{1}\" style=\"background-color:yellow\">", objCurrentNode.GetRelativeUrl(objClassNode.ProjectFile), objClassNode.Description));
            }

            if (blnContextPlaceHolder)
            {
                objWriter.Write(string.Format("<span style=\"background-color:yellow\" title=\"{0}\">", "Replaced in run time with a context related value."));
            }

            if (blnAttributePlaceHolder)
            {
                objWriter.Write(string.Format("<span style=\"background-color:yellow\" title=\"{0}\">", "Replaced in run time with a short attribute name."));
            }

            if (blnTagPlaceHolder)
            {
                objWriter.Write(string.Format("<span style=\"background-color:yellow\" title=\"{0}\">", "Replaced in run time with a short tag name."));
            }

            //Write sub tokens
            if (objToken.HasSubTokens)
            {
                // A token with sub tokens writes none of its own Content here. Its children are
                // written instead, and each child picks its own color or link inside this token's
                // wrapper.
                WriteHTMLBodyCodeToken(objWriter, objToken.SubTokens, objCurrentNode);
            }
            else
            {
                //Write token content
                objWriter.Write(objCurrentNode.GetHTMLText(objToken.Content).Replace(" ", "&nbsp;"));
            }

            //Write end tags
            if (blnTagPlaceHolder || blnAttributePlaceHolder || blnContextPlaceHolder)
            {
                // One </span> is enough, because the switch sets at most one placeholder flag.
                objWriter.Write("</span>");
            }

            //Close anchor
            if (objPropertyNode != null)
            {
                // At most one of these anchors is open, and an anchor never shares a token with a
                // color span, so this closing order cannot cross tags.
                objWriter.Write("</a>");
            }
            //Close anchor
            if (objTemplateNode != null)
            {
                objWriter.Write("</a>");
            }
            //Close anchor
            if (objMethodNode != null)
            {
                objWriter.Write("</a>");
            }

            //Close anchor
            if (objClassNode != null)
            {
                objWriter.Write("</a>");
            }

            if (objColor != Color.Empty)
            {
                //Write end color tag
                objWriter.Write("</span>");
            }
        }

        /// <summary>
        /// Returns a property name from a token content
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <returns></returns>
        private static string GetPropertyName(string strPropertyName)
        {
            // Removes every "[Skin." and every "]", wherever they occur: "[Skin.BackColor]" gives
            // "BackColor". Text without those pieces comes back unchanged.
            return strPropertyName.Replace("[Skin.", "").Replace("]", "");
        }

        /// <summary>
        /// Determines is a Js method
        /// </summary>
        /// <param name="strTokenContent"></param>
        /// <returns></returns>
        private static bool IsJsMethod(string strTokenContent)
        {
            // The pattern is not anchored, so it matches anywhere in the text. It needs an
            // uppercase letter and at least one more letter or digit, then an underscore, then the
            // same again. "Button_Click" and "xButton_Clickz" match; "button_click" and "A_B" do
            // not.
            return Regex.IsMatch(strTokenContent, "[A-Z][A-Za-z0-9]+[_][A-Z][A-Za-z0-9]+");
        }

        /// <summary>
        /// Returns a color string
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private static string GetWebColor(System.Drawing.Color color)
        {
            // Each channel becomes two uppercase hex digits and alpha is dropped. For example,
            // Color.Red (255, 0, 0) gives "#FF0000" and Color.Brown (165, 42, 42) gives "#A52A2A".
            return "#" + color.R.ToString("X2", CultureInfo.CurrentCulture) + color.G.ToString("X2", CultureInfo.CurrentCulture) + color.B.ToString("X2", CultureInfo.CurrentCulture);
        }
    }
}
