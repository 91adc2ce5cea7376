/*
 * Feeds fixed JavaScript, CSS, XSLT and HTML snippets to the four token readers. It checks that
 * the leaf tokens' contents, joined, give back each source exactly, and which text each token type
 * picks out. Leaves flattens a reader's tokens depth first, and Of filters them by type while
 * keeping source order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Gizmox.WebGUI.Common.Tokens;
using Gizmox.WebGUI.Common.Tokens.Css;
using Gizmox.WebGUI.Common.Tokens.Html;
using Gizmox.WebGUI.Common.Tokens.JS;
using Gizmox.WebGUI.Common.Tokens.Xslt;
using Xunit;

namespace Gizmox.Tests.Tokens
{
	public class TokenReaderTests
	{
		/// <summary>
		/// The leaf tokens (sub tokens where a token has them), in order.
		/// </summary>
		private static List<Token> Leaves(TokenReader objReader)
		{
			List<Token> objTokens = new List<Token>();
			Token objToken;
			// Read gives null at the end of input.
			while ((objToken = objReader.Read()) != null)
			{
				// Only leaves are kept, never a parent's own content, so joining the contents
				// never counts any text twice.
				if (objToken.HasSubTokens) objTokens.AddRange(Leaves(objToken.SubTokens));
				else objTokens.Add(objToken);
			}
			return objTokens;
		}

		private static string[] Of(List<Token> objTokens, TokenType enmType)
		{
			return objTokens.Where(t => t.Type == enmType).Select(t => t.Content).ToArray();
		}

		/// <summary>
		/// Holds a regex literal with quote characters and a string containing "}" inside nested
		/// braces, so a reader that took either as a boundary would fail the tests below.
		/// </summary>
		private const string Js = "/// <summary>x</summary>\nfunction A_B(a, b)\n{\n  // inner\n  var r = /[\"']/g; if (a) { C_D(\"}\"); }\n}\n";
		/// <summary>
		/// Holds a // comment, a compound selector list, a bracketed skin placeholder and a last
		/// declaration without a semicolon.
		/// </summary>
		private const string Css = "// doc\n.Parent .Child, #id div:hover\n{\n  border: 1px solid [Skin.Border];\n  color: red\n}\n";
		private const string Xslt = "<?xml version=\"1.0\"?>\n<xsl:stylesheet>\n<!--/// <template name=\"t\"/>-->\n<xsl:template name=\"t\"><xsl:param name=\"p\"/>\n<div class=\"A B\" onclick=\"A_B(1)\"><xsl:value-of select=\"$p\"/>[Skin.Text]</div><xsl:call-template name=\"u\"/></xsl:template>\n</xsl:stylesheet>";
		private const string Html = "<!DOCTYPE html><html><script src=\"a.js\"></script><script type=\"text/javascript\">if (a < b) { C_D(); }</script><style>.X { color: red }</style><p>t &amp; t</p></html>";

		[Fact]
		public void EveryReaderGivesBackItsWholeSource()
		{
			// Joining must reproduce every character, whitespace included, so no reader may drop
			// or repeat text.
			Assert.Equal(Js, string.Concat(Leaves(new JSTokenReader(null, new StringReader(Js))).Select(t => t.Content)));
			Assert.Equal(Css, string.Concat(Leaves(new CssTokenReader(null, new StringReader(Css))).Select(t => t.Content)));
			Assert.Equal(Xslt, string.Concat(Leaves(new XsltTokenReader(null, new StringReader(Xslt))).Select(t => t.Content)));
			Assert.Equal(Html, string.Concat(Leaves(new HtmlTokenReader(null, new StringReader(Html))).Select(t => t.Content)));
		}

		[Fact]
		public void JsReadsFunctionsStringsRegexAndNestedContexts()
		{
			List<Token> objTokens = Leaves(new JSTokenReader(null, new StringReader(Js)));
			Assert.Equal(new[] { "A_B" }, Of(objTokens, TokenType.JsFunctionDeclatation));
			Assert.Equal(new[] { "a", "b" }, Of(objTokens, TokenType.JsFunctionArgument));
			Assert.Equal(new[] { "/[\"']/g", "\"}\"" }, Of(objTokens, TokenType.JsString));
			Assert.Contains("C_D", Of(objTokens, TokenType.JsIdentifier));
			// There are two pairs, the function body and the if block. The "}" inside the string
			// literal is not counted as a third end.
			Assert.Equal(2, Of(objTokens, TokenType.JsStartFunctionBlock).Length);
			Assert.Equal(2, Of(objTokens, TokenType.JsEndFunctionBlock).Length);

			// The doc comment is top level; the comment inside the function is not.
			Token[] arrComments = objTokens.Where(t => t.Type == TokenType.Comment).ToArray();
			Assert.Null(arrComments[0].Context.Parent);
			Assert.NotNull(arrComments[1].Context.Parent);
			Assert.Equal(4, arrComments[1].LineNumber);
		}

		[Fact]
		public void CssReadsClassesStylesAndPlaceHolders()
		{
			List<Token> objTokens = Leaves(new CssTokenReader(null, new StringReader(Css)));
			Assert.Equal(new[] { "// doc" }, Of(objTokens, TokenType.Comment));
			// In ".Parent .Child" the last class is defined, and the earlier one is only
			// referenced.
			Assert.Equal(new[] { "Child" }, Of(objTokens, TokenType.CssClassDefinition));
			Assert.Equal(new[] { "Parent" }, Of(objTokens, TokenType.CssClassReference));
			Assert.Equal(new[] { "#id" }, Of(objTokens, TokenType.CssIDSelector));
			Assert.Equal(new[] { "div" }, Of(objTokens, TokenType.CssIdentifier));
			Assert.Equal(new[] { "border", "color" }, Of(objTokens, TokenType.CssStyleName));
			Assert.Equal(new[] { "[Skin.Border]" }, Of(objTokens, TokenType.SkinPlaceHolder));
		}

		[Fact]
		public void XsltReadsTemplatesParamsReferencesAndScripts()
		{
			List<Token> objTokens = Leaves(new XsltTokenReader(null, new StringReader(Xslt)));
			Assert.Equal(new[] { "t" }, Of(objTokens, TokenType.XsltTemplateDefinition));
			Assert.Equal(new[] { "p" }, Of(objTokens, TokenType.XsltParamDefinition));
			Assert.Equal(new[] { "u" }, Of(objTokens, TokenType.XsltTemplateReference));
			// The $p in value-of is a member reference to p, given without the dollar sign.
			Assert.Equal(new[] { "p" }, Of(objTokens, TokenType.XsltMemberReference));
			Assert.Equal(new[] { "A", "B" }, Of(objTokens, TokenType.CssClassReference));
			Assert.Equal(new[] { "A_B" }, Of(objTokens, TokenType.JsIdentifier));
			Assert.Equal(new[] { "[Skin.Text]" }, Of(objTokens, TokenType.SkinPlaceHolder));
			Assert.Contains("/// <template name=\"t\"/>", Of(objTokens, TokenType.Comment));
			Assert.Equal(4, objTokens.First(t => t.Content == "xsl:template").LineNumber);
		}

		[Fact]
		public void HtmlReadsScriptAndStyleContent()
		{
			List<Token> objTokens = Leaves(new HtmlTokenReader(null, new StringReader(Html)));
			Assert.Equal(new[] { "<!DOCTYPE html>" }, Of(objTokens, TokenType.XmlDocType));
			// Only C_D is picked out, which shows that the inline script was read as JavaScript
			// even though it holds "<".
			Assert.Equal(new[] { "C_D" }, Of(objTokens, TokenType.JsIdentifier).Where(s => s == "C_D").ToArray());
			Assert.Equal(new[] { "X" }, Of(objTokens, TokenType.CssClassDefinition));
			// Each opening and each closing tag gives a name, so the two script elements give four
			// entries and the doctype gives none.
			Assert.Equal(new[] { "html", "script", "script", "script", "script", "style", "style", "p", "p", "html" }, Of(objTokens, TokenType.XmlTagName));
		}
	}
}
