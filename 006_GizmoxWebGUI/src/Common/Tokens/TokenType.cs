namespace Gizmox.WebGUI.Common.Tokens
{
	/// <summary>
	/// The kinds of tokens the token readers return.
	/// </summary>
	public enum TokenType
	{
		/// <summary>Plain text, white space and punctuation.</summary>
		Text,
		/// <summary>A comment of any language.</summary>
		Comment,
		/// <summary>[Skin.Name]: replaced in run time with a skin property value.</summary>
		SkinPlaceHolder,
		/// <summary>[Tag.Name]: replaced in run time with a short tag name.</summary>
		TagPlaceHolder,
		/// <summary>[Attribute.Name]: replaced in run time with a short attribute name.</summary>
		AttributePlaceHolder,
		/// <summary>[Context.Name]: replaced in run time with a context related value.</summary>
		ContextPlaceHolder,
		JsKeyword,
		JsIdentifier,
		/// <summary>A string or regular expression literal.</summary>
		JsString,
		/// <summary>The name of a declared function.</summary>
		JsFunctionDeclatation,
		JsFunctionArgument,
		/// <summary>An opening brace.</summary>
		JsStartFunctionBlock,
		/// <summary>A closing brace.</summary>
		JsEndFunctionBlock,
		CssStartBlock,
		CssEndBlock,
		/// <summary>The last class of a selector: the class the rule defines.</summary>
		CssClassDefinition,
		/// <summary>Any other use of a class name.</summary>
		CssClassReference,
		CssIDSelector,
		CssIdentifier,
		CssStyleName,
		CssStyleValue,
		/// <summary>"&lt;" of a start tag.</summary>
		XmlOpenTag,
		/// <summary>"&gt;" ending a start tag.</summary>
		XmlOpenTagEnd,
		XmlFullOpenTag,
		/// <summary>"/&gt;" ending an empty element.</summary>
		XmlFullOpenTagEnd,
		/// <summary>"&lt;/" of an end tag.</summary>
		XmlCloseTag,
		/// <summary>"&gt;" ending an end tag.</summary>
		XmlCloseTagEnd,
		XmlTagName,
		XmlAttributeName,
		XmlArrtibuteEqulSign,
		/// <summary>An attribute value with its quotes.</summary>
		XmlAttributeValue,
		/// <summary>Text between tags.</summary>
		XmlTagContent,
		XmlDocType,
		XmlProcessingInstruction,
		XsltTemplateDefinition,
		XsltTemplateReference,
		XsltParamDefinition,
		/// <summary>A $variable or $param name.</summary>
		XsltMemberReference
	}
}
