using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Collections;
using System.Web;
using System.IO;

using Gizmox.WebGUI.Server.Compiler.Sections;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Server.Compiler.Definitions;
using Gizmox.WebGUI.Server.Compiler.References;
using Gizmox.WebGUI.Server.Compiler.Collectors;

namespace Gizmox.WebGUI.Server.Compiler.Resources
{
	/// <summary>
	/// This is the main Class that holds the Html resource.
	/// </summary>
	class HtmlResource : ScopeResource
	{
		#region Private Members

		// Main Instance of Html Regular Exprestion Indexer
		static private Regex mobjRegularExpression;

		// Main Instance of Attribute Regular Exprestion Indexer
		static private Regex mobjAttributeRegularExpression;

		// Main Instance of Content Regular Exprestion Indexer
		static private Regex mobjContentRegularExpression;

		#endregion Private Members

		#region Ctor

		/// <summary>
		/// Creates a new HtmlResource
		/// </summary>
		/// <param name="objParent"></param>
		/// <param name="strResourcePath"></param>
		/// <param name="strResourceName"></param>
		/// <param name="strBrowserExtension"></param>
		/// <param name="strThemeFilter"></param>
		public HtmlResource(Scope objParent, string strResourcePath, string strResourceName, string strBrowserExtension, string strThemeFilter)
			:base(objParent, strResourcePath, strResourceName, strBrowserExtension, strThemeFilter)
		{
		}

		/// <summary>
		/// Creates a new HtmlResource
		/// </summary>
		/// <param name="objParent"></param>
		/// <param name="objResourceStream"></param>
		/// <param name="strResourceName"></param>
		/// <param name="strBrowserExtension"></param>
		/// <param name="strThemeFilter"></param>
		public HtmlResource(Scope objParent, Stream objResourceStream, string strResourceName, string strBrowserExtension, string strThemeFilter)
			:base(objParent, objResourceStream, strResourceName, strBrowserExtension, strThemeFilter)
		{
		}

		#endregion Ctor

		#region Properties

		/// <summary>
		/// Main Instance of Html Regular Exprestion Indexer
		/// </summary>
		private Regex RegularExprestion
		{
			// The expression is fetched once and kept in a static field shared by every
			// HtmlResource; two threads arriving together may both fetch it, and the last
			// assignment wins.
			get
			{
				if (mobjRegularExpression == null)
				{
					mobjRegularExpression = Global.Expressions.GetExpression(typeof(Gizmox.WebGUI.Server.Compiler.Scope.HTMLMainExpression));
				}
				return mobjRegularExpression;
			}
		}

		/// <summary>
		/// Main Instance of Attribute Regular Exprestion Indexer
		/// </summary>
		private Regex AttributeRegularExprestion
		{
			// Cached in a static field like the main expression, so it is shared across all
			// HtmlResource instances.
			get
			{
				if (mobjAttributeRegularExpression == null)
				{
					mobjAttributeRegularExpression = Global.Expressions.GetExpression(typeof(Gizmox.WebGUI.Server.Compiler.Scope.HTMLAttributeExpression));
				}
				return mobjAttributeRegularExpression;
			}
		}


		/// <summary>
		/// Main Instance of Content Regular Exprestion Indexer
		/// </summary>
		private Regex ContentRegularExprestion
		{
			// Cached in a static field like the main expression, so it is shared across all
			// HtmlResource instances.
			get
			{
				if (mobjContentRegularExpression == null)
				{
					mobjContentRegularExpression = Global.Expressions.GetExpression(typeof(Gizmox.WebGUI.Server.Compiler.Scope.HTMLContentExpression));
				}
				return mobjContentRegularExpression;
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Initilize scope index 
		/// </summary>
		override protected void InitializeIndex()
		{
			// Retrieve Resource Text Data
			String strResourceText = this.ResourceText;
			// A resource with no text gets no sections, definitions or references at all.
			if (null != strResourceText)
			{
				// Reset current tag value
				String strCurrentTagValue = "";

				// Allocate tag stack
				Stack objTagStack = new Stack();

				// Set the scope to the current scope
				Scope objScope = this;

				// Run on all matches
				for (Match objMainMatch = this.RegularExprestion.Match(strResourceText);
					objMainMatch.Success;
					objMainMatch = objMainMatch.NextMatch())
				{
					// Empty matches carry no tag or content, so they are skipped before any group
					// is tested.
					if (objMainMatch.Value == "")
						continue;

					// Check if tag start
					if (objMainMatch.Groups["tagstart"].Success == true)
					{
						// Push tag value to stack
						if (strCurrentTagValue != "")
						{
							// An empty tag value is never pushed, so the first tag of the document
							// leaves the stack empty and a later pop cannot bring back "".
							objTagStack.Push(strCurrentTagValue);
						}

						// Get current tag value
						strCurrentTagValue = objMainMatch.Value.Replace("<", "").Trim();
					}
					// Check if full tag is an end sign
					else if (objMainMatch.Groups["fulltagendsign"].Success == true)
					{
						// Pop tag value from stack
						if (objTagStack.Count > 0)
						{
							// A self-closing tag end restores the enclosing tag; when the stack is
							// empty the current tag value stays as it was.
							strCurrentTagValue = (String)objTagStack.Pop();
						}

					}
					// Check if attribute name
					else if (objMainMatch.Groups["attributename"].Success == true)
					{
						// Attribute names are not indexed
					}
					// Check if html comment
					else if (objMainMatch.Groups["comment"].Success && 
						Global.Comments == false)
					{
						// Comments are turned into sections only outside script tags, since
						// comment markers inside a script belong to the script text. The test is
						// case-insensitive, so "SCRIPT" counts as a script too.
						if ((strCurrentTagValue != null) && 
							(strCurrentTagValue.ToLower() != "script"))
						{

							// Add comment section
							this.Sections.Add(new CommentSection(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch)));
						}
					}
					// Check if attribute value end
					else if (objMainMatch.Groups["attributevalueend"].Success == true)
					{
						// Attribute value ends are not indexed
					}
					// Check if attribute value
					else if (objMainMatch.Groups["attributevalue"].Success == true)
					{
						// Run on all content matches
						for (Match objAttributeMatch = AttributeRegularExprestion.Match(objMainMatch.Value);
							objAttributeMatch.Success;
							objAttributeMatch = objAttributeMatch.NextMatch())
						{
							// Check if variable format
							if (objAttributeMatch.Groups["variableformat"].Success)
							{

								// Add Script Reference
								objScope.References.Add(new ScriptReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objAttributeMatch), objAttributeMatch.Value));
							}
							// Check if function format
							else if (objAttributeMatch.Groups["functionformat"].Success)
							{
								// Ignore ID_ and VWG_ prefixed methods (they are System methods)
								if (objAttributeMatch.Value.StartsWith("ID_") == false &&
									objAttributeMatch.Value.StartsWith("VWG_") == false)
								{
									// Add Script Reference
									objScope.References.Add(new ScriptReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objAttributeMatch), objAttributeMatch.Value));
								}
							}
							// Check if class format
							else if (objAttributeMatch.Groups["classformat"].Success)
							{
								// Add Class Reference
								objScope.References.Add(new ClassReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objAttributeMatch), objAttributeMatch.Value));
							}
							// Check if label
							else if (objAttributeMatch.Groups["label"].Success)
							{
								// Add Label Reference
								objScope.References.Add(new LabelReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(this, objMainMatch, objAttributeMatch), objAttributeMatch.Value));
							}
							// Check if context
							else if (objAttributeMatch.Groups["context"].Success)
							{
								// Add Context Reference
								objScope.References.Add(new ContextReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(this, objMainMatch, objAttributeMatch), objAttributeMatch.Value));
							}
							// Check if extension
							else if (objAttributeMatch.Groups["extension"].Success)
							{
								// Add Extension Reference
								objScope.References.Add(new ExtensionReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(this, objMainMatch, objAttributeMatch), objAttributeMatch.Value));
							}
						}
					}
					// Check if content
					else if (objMainMatch.Groups["content"].Success == true)
					{
						// Run on all content matches
						for (Match objContentMatch = ContentRegularExprestion.Match(objMainMatch.Value);
							objContentMatch.Success;
							objContentMatch = objContentMatch.NextMatch())
						{

							// Check if white space
							if (objContentMatch.Groups["whitespace"].Success == true)
							{
								// Whitespace runs become ignore sections only when
								// Global.WhiteSpaces is false; otherwise they stay in the output
								// untouched.
								if (Global.WhiteSpaces == false)
								{
									// Add white spaces ignore section
									this.Sections.Add(new IgnoreSection(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objContentMatch)));
								}
							}
								// Check for variable
							else if (objContentMatch.Groups["variable"].Success)
							{

								// Create new variable definition
								VariableDefinition objVariableDefinition = new VariableDefinition(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objContentMatch), objContentMatch.Value);
								// Variables declared in content are added as definitions of this
								// scope, while the "variableformat" matches below are added as
								// references to names defined elsewhere.
								objScope.Definitions.Add(objVariableDefinition);

							}
								// Check for function
							else if (objContentMatch.Groups["function"].Success)
							{
								// Create new function delcaration
								FunctionDecleration objFunctionDefinition = new FunctionDecleration(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objContentMatch), objContentMatch.Value);
								// Function declarations are added as definitions of this scope.
								// Only function references with an ID_ or VWG_ prefix are skipped;
								// declarations keep every name.
								objScope.Definitions.Add(objFunctionDefinition);

							}
								// Check if variable format
							else if (objContentMatch.Groups["variableformat"].Success)
							{
								// Add Script Reference
								objScope.References.Add(new ScriptReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objContentMatch), objContentMatch.Value));
							}
								// Check if function format
							else if (objContentMatch.Groups["functionformat"].Success)
							{
								// Ignore ID_ and VWG_ prefixed methods (they are System methods)
								if (objContentMatch.Value.StartsWith("ID_") == false &&
									objContentMatch.Value.StartsWith("VWG_") == false)
								{
									// Add Script Reference
									objScope.References.Add(new ScriptReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objContentMatch), objContentMatch.Value));
								}
							}
								// Check if class format
							else if (objContentMatch.Groups["classformat"].Success)
							{
								// Add Class Reference
								objScope.References.Add(new ClassReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(objScope, objMainMatch, objContentMatch), objContentMatch.Value));
							}
								// Check if label
							else if (objContentMatch.Groups["label"].Success)
							{
								// Add Label Reference
								objScope.References.Add(new LabelReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(this, objMainMatch, objContentMatch), objContentMatch.Value));
							}
								// Check if context
							else if (objContentMatch.Groups["context"].Success)
							{
								// Add Context Reference
								objScope.References.Add(new ContextReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(this, objMainMatch, objContentMatch), objContentMatch.Value));
							}
								// Check if extension
							else if (objContentMatch.Groups["extension"].Success)
							{
								// Add Extension Reference
								objScope.References.Add(new ExtensionReference(objScope, new Gizmox.WebGUI.Server.Compiler.Locators.MatchLocator(this, objMainMatch, objContentMatch), objContentMatch.Value));
							}
						}
					}
					// Check if tag end
					if (objMainMatch.Groups["tagend"].Success == true)
					{
						// Pop tag value from stack
						if (objTagStack.Count > 0)
						{
							// This check is separate from the else-if chain above, so a match that
							// opened a tag and also carries "tagend" pops right away. Tags with no
							// content are therefore handled in one match.
							strCurrentTagValue = (String)objTagStack.Pop();
						}
					}
				}
			}
		}

		/// <summary>
		/// Defines if the resouce is of a legal collector type
		/// </summary>
		/// <param name="objCollector"></param>
		/// <returns></returns>
		override public bool IsValiedCollectorType(Type objCollector)
		{
			// Only the two HTML collector types accept this resource; any other collector type is
			// refused.
			return (objCollector ==  typeof(HtmlCollector) ||
				objCollector ==  typeof(HtmlCollector.GenericCollector));
		}
		#endregion Methods
	}
}
