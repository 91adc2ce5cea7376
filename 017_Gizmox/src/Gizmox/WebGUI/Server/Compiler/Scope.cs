using System;
using System.Collections;
using Gizmox.WebGUI.Server.Compiler.Collections;
using Gizmox.WebGUI.Server.Compiler.Definitions;
using Gizmox.WebGUI.Server.Compiler.Resources;
using Gizmox.WebGUI.Server.Compiler.References;
using System.Text.RegularExpressions;
using System.Text;

namespace Gizmox.WebGUI.Server.Compiler
{
	/// <summary>
	/// Defines a single scope in the program.
	/// Scope is a partial alias to a different resource, but it can be other type of scopes as well.
	/// Scope can contain other scopes and define other scopes.
	/// </summary>
	internal abstract class Scope : IDisposable, IReferencesContainer
	{

		#region Members

		private ScopeCollection m_objScopes;		//Member for holding the sub scopes
		private Scope m_objParent;					//Parent scope for scoping 
		private string m_strScopeName;				//Unique scope name (such as the href to the resource containing this scope)
		private int m_intScopeID = -1;				//Current scope unique id
		private object m_objTag;					//Scope tagging

		#endregion

		#region Constructors

		/// <summary>
		/// Constructs the scope object
		/// </summary>
		/// <param name="objParent">Parent scope|Scope</param>
		/// <param name="strScopeName">Unique scope name (such as the href to the resource containing this scope)</param>
		internal Scope(Scope objParent, string strScopeName)
		{
			m_strScopeName = strScopeName;
			m_objParent = objParent;
			// The id is taken from a virtual call made inside the base constructor, so an override
			// runs before the derived constructor body and must not rely on fields set there.
			m_intScopeID = GetScopeID();

		}

		/// <summary>
		/// Renames the scope
		/// </summary>
		internal void SetName(string strName)
		{
			m_strScopeName = strName;
		}

		/// <summary>
		/// Returns the scope unique id
		/// </summary>
		protected virtual int GetScopeID()
		{
			// The base returns 0; the field's initial -1 is always replaced by this call during
			// construction.
			return 0;
		}

		#endregion

		#region Precompilation

		/// <summary>
		/// Triggers the project hierarchy precompilation
		/// </summary>
		protected virtual void PrecompileProject()
		{
			//Performing the precompilation procedure for all the concrete children
			//including the generic part childrens
			if (m_objScopes != null)
			{
				// Reading Scopes rather than the field is safe here because the null check above
				// keeps the lazy getter from creating an empty collection just to walk it.
				foreach (Scope objScope in this.Scopes)
				{
					// The walk is depth first: each child finishes its whole subtree before the
					// next sibling starts.
					objScope.PrecompileProject();
				}
			}
		}

		/// <summary>
		/// Performs definition compilation in the hierarchy
		/// </summary>
		protected virtual void CompileDefinitions()
		{
			//Performing the definitions compilation for all the concrete children
			//including the generic part childrens
			if (m_objScopes != null)
			{
				// Runs the same depth-first walk as precompilation; a scope with no sub scopes
				// created yet is skipped without allocating a collection.
				foreach (Scope objScope in this.Scopes)
				{
					objScope.CompileDefinitions();
				}
			}
		}

		/// <summary>
		/// Performs the references compilation in the hierarchy
		/// </summary>
		protected virtual void CompileReferences()
		{
			//Performing the references compilation for all the concrete children
			//including the generic part childrens
			if (m_objScopes != null)
			{
				foreach (Scope objScope in this.Scopes)
				{
					objScope.CompileReferences();
				}
			}
		}

		/// <summary>
		/// Overridable method for scope collection looks
		/// </summary>
		/// <returns></returns>
		protected virtual ScopeCollection CreateScopeCollection()
		{
			return new ScopeCollection(this);
		}

	    /// <summary>
	    /// Disposes the sub scopes
	    /// </summary>
        public virtual void Dispose()
	    {
	        // Testing the field keeps Dispose from building an empty collection through the lazy
	        // Scopes getter on a scope that never had children.
	        if (m_objScopes != null)
	        {
	            foreach (Scope objScope in this.Scopes)
	            {
	                objScope.Dispose();
	            }
	        }
	    }

		#endregion

		#region Properties

		/// <summary>
		/// Global scope (for direct access to the Global scope)
		/// </summary>
		internal virtual GlobalScope Global
		{
			get
			{
				// Only an override can return a value; a chain of base scopes that reaches a root
				// without an override yields null.
				if (m_objParent == null)
				{
					return null;
				}
				else
				{
					return m_objParent.Global;
				}
			}
		}

		/// <summary>
		/// Container scope (for favorable direct access to the Container scope)
		/// </summary>
		internal virtual Scope Container 
		{ 
			get
			{
				// Like Global, this resolves only where a subclass overrides the property;
				// otherwise the walk ends at the root with null.
				if (m_objParent == null)
				{
					return null;
				}
				else
				{
					return m_objParent.Container;
				}
			}
		}


		/// <summary>
		/// The generic scope (for favorable direct access to the Generic scope)
		/// </summary>
		internal virtual GenericScope Generic 
		{ 
			get
			{
				// Walks up through ParentScope, so the nearest ancestor that overrides this
				// property answers for every scope beneath it.
				if (this.ParentScope != null)
				{
					return this.ParentScope.Generic;
				}
				else
				{
					return null;
				}
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The definitions of the scope
		/// </summary>
		public abstract EntityDefinitionCollection Definitions
		{
			get;
		}

		/// <summary>
		/// The references of the scope
		/// </summary>
		public abstract EntityReferenceCollection References
		{
			get;
		}

		/// <summary>
		/// Unique id for the scope
		/// </summary>
		public int ScopeID
		{
			get
			{
				return m_intScopeID;
			}
		}

		/// <summary>
		/// The scope name
		/// </summary>
		public string Name
		{
			get
			{
				return m_strScopeName;
			}
		}

		/// <summary>
		/// This field can be used to tag the scope with extra data.
		/// </summary>
		public object Tag
		{
			get
			{
				return m_objTag;
			}
			set
			{
				m_objTag = value;
			}
		}

		/// <summary>
		/// The scope parent scope
		/// </summary>
		public Scope ParentScope
		{
			get
			{
				return m_objParent;
			}
		}

		/// <summary>
		/// For easy access to the resource from which the module get its scope, return null if not related to a resource.
		/// </summary>
		public ScopeResource ParentResource
		{
			get
			{
				//First preference to the resource 
				if (this is ScopeResource)
				{
					return ((ScopeResource)this);
				}
				
				//Access the parent resource
				if (this.ParentScope != null)
				{
					return this.ParentScope.ParentResource;
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// The sub scopes
		/// </summary>
		public ScopeCollection Scopes
		{
			get
			{
				// The collection is created on first read through the overridable factory, so a
				// subclass that overrides CreateScopeCollection decides the collection type for
				// every scope it builds.
				if (m_objScopes == null)
				{
					m_objScopes = CreateScopeCollection();
				}
				return m_objScopes;
			}
		}

		#endregion

		#region ScopeExpressions

		/// <summary>
		/// The Regular expressions holder for each scope
		/// </summary>
		internal class ScopeExpressions
		{
			/// <summary>
			/// Keyed by the expression class type; each type is built and compiled once per holder
			/// and then reused.
			/// </summary>
			private Hashtable m_objExpressions;
			private GlobalScope m_objGlobalScope;

			/// <summary>
			/// Creates and holds instances of relative regular expressions
			/// </summary>
			/// <param name="objGlobalScope"></param>
			internal ScopeExpressions(GlobalScope objGlobalScope)
			{
				m_objExpressions = new Hashtable();
				m_objGlobalScope = objGlobalScope;
			}

			/// <summary>
			/// Returns a specific regular expression instance that is bound to a scope expression type
			/// </summary>
			/// <param name="objExpressionType"></param>
			/// <returns></returns>
			public Regex GetExpression(Type objExpressionType)
			{
				//Element of the same type
				Regex objRegex = m_objExpressions[objExpressionType] as Regex;

				//No element was found
				if (objRegex == null)
				{
					//Creating a new expression object and extracting the regualr expression
					m_objExpressions[objExpressionType] = objRegex = ((ScopeExpression)Activator.CreateInstance(objExpressionType, new object[] { m_objGlobalScope })).Expression;
				}

				// The cached Regex for a type is reused on every later call, so extension names
				// added to the global scope after the first request for that type are not picked
				// up.
				return objRegex;
			}
		}

		/// <summary>
		/// Contains a regular expression for a specific scope resource
		/// </summary>
		internal class ScopeExpression
		{
			private StringBuilder m_objStrBldr;
			private Regex m_objRegex;
			private GlobalScope m_objGlobalScope;

			internal ScopeExpression(GlobalScope objGlobalScope)
			{
				m_objStrBldr = new StringBuilder();
				m_objGlobalScope = objGlobalScope;
			}

			/// <summary>
			/// Adds a sub expression to the main expression
			/// </summary>
			/// <param name="strExpression"></param>
			protected void AddExpression(string strExpression)
			{
				// Sub expressions are joined by alternation; at each position the .NET engine
				// tries alternatives left to right, so the order of AddExpression calls decides
				// which token wins when several match.
				if (m_objStrBldr.Length > 0)
				{
					m_objStrBldr.Append("|");
				}
				m_objStrBldr.Append(strExpression);
			}

			/// <summary>
			/// Returns a regular expresssion that describes the regular expressions of the sub half-way regular expressions
			/// </summary>
			public Regex Expression
			{
				get
				{
					// Compiled once on first read; sub expressions added after that point are
					// ignored.
					if (m_objRegex == null)
					{
						// IgnorePatternWhitespace makes the engine skip literal spaces in the
						// pattern, and Multiline lets ^ and $ match at every line break.
						m_objRegex = new Regex(m_objStrBldr.ToString(), RegexOptions.IgnorePatternWhitespace | RegexOptions.Multiline);
					}
					return m_objRegex;
				}
			}

			/// <summary>
			/// The extensions expression
			/// </summary>
			public string ExtensionsExpression
			{
				get
				{
					StringBuilder objSB = new StringBuilder();
					// Each extension name becomes its own alternative with dots escaped; for the
					// name a.b the result is (?<extension>a\.b). With no extensions the result is
					// an empty string.
					foreach (ExtensionDefinition objDefinition in this.m_objGlobalScope.Extensions)
					{
						if (objSB.Length > 0)
						{
							objSB.Append("|");
						}
						objSB.AppendFormat("(?<extension>{0})", objDefinition.Name.Replace(".", "\\."));
					}
					return objSB.ToString();
				}
			}
			#region Javascript specific

			/// <summary>
			/// Defines the JS variable format
			/// </summary>
			public static string JSVariableFormatExpression
			{
				get { return "(?<=[^a-zA-Z0-9]|^)(?<variableformat>mobj|obj|mint|int|marr|arr|mstr|str|mcnt|cnt|mbln|bln|mfnc|fnc)[A-Z][A-Za-z0-9_]*(?=[^a-zA-Z0-9_]|$)"; }
			}
			/// <summary>
			/// Defines the JS function format
			/// </summary>
			public static string JSFunctionFormatExpression
			{
				get { return "(?<=[^a-zA-Z0-9_]|^)(?<functionformat>[A-Z][A-Za-z0-9]+[_][A-Z][A-Za-z0-9]+)(?=[^a-zA-Z0-9_]|$)"; }
			}
			/// <summary>
			/// Defines the Context format
			/// </summary>
			public static string ContextExpression
			{
				get { return "(?<=([^a-zA-Z0-9_]|^))(?<context>Context\\.[a-zA-Z0-9_]+)(?=[^a-zA-Z0-9_]|$)"; }
			}

			/// <summary>
			/// Defines the labels format
			/// <remarks>Deprecated. Leave for backward compatibility</remarks>
			/// </summary>
			public static string LabelExpression
			{
				get { return "(?<=([^a-zA-Z0-9_]|^))(?<label>Labels\\.[a-zA-Z0-9_]+)(?=[^a-zA-Z0-9_]|$)"; }
			}

			/// <summary>
			/// Defines the XML attribute format
			/// </summary>
			public static string XmlAttributeExpression
			{
				get { return "(?<=([^a-zA-Z0-9_]|^))(?<attribute>Attr\\.[a-zA-Z0-9_]+)(?=[^a-zA-Z0-9_]|$)"; }
			}
			/// <summary>
			/// Defines the XML tag format
			/// </summary>
			public static string XmlTagExpression
			{
				get { return "(?<=[^a-zA-Z0-9_]|^)(?<tag>Tags\\.[a-zA-Z0-9_]+)(?=[^a-zA-Z0-9_]|$)"; }
			}

			/// <summary>
			/// Defines the CSS Class format
			/// </summary>
			public static string CSSValidClassFormatExpression
			{
				get { return "(?<=(?:[^a-zA-Z0-9_\\-:]|^))(?<classformat>[A-Z][a-zA-Z0-9]+[\\-][A-Z][a-zA-Z0-9]+)(?=([^a-zA-Z0-9]|$))"; }
			}


			/// <summary>
			/// Defines the JS strings
			/// </summary>
			public static string JSStringExpression
			{
				// The unrolled loop body takes any backslash pair as one unit, so an escaped quote
				// does not end the string; for "a\"b" the whole run of six characters is one
				// match.
				get { return "(?-s)(?<string>\"[^\"\\\\]*(?:\\\\.[^\"\\\\]*)*\")|(?<string>'[^'\\\\]*(?:\\\\.[^'\\\\]*)*')"; }
			}

			/// <summary>
			/// Defines the JS comments
			/// </summary>
			public static string JSCommentsExpression
			{
				// The block-comment branch lets . span lines, while the line-comment branch turns
				// that off and also takes the whitespace before //.
				get { return "(?s)(?<commet>/\\*.*?\\*/)|(?-s)(?m)(?<commet>[\\s\\r\\n\\t]*//.*$)"; }
			}

			/// <summary>
			/// Defines the anonymos functions
			/// </summary>
			public static string JSAnnonymosFunction
			{
				get { return "(?<=[^a-zA-Z0-9_])(?<anonfunction>function)(?=[\\s]*\\()"; }
			}

			/// <summary>
			/// Defines the JS keywords
			/// </summary>
			public static string JSKeywordExpression
			{
				get { return "(?<=[^a-zA-Z0-9_])(?<keyword>null|false|true|var|if|for|new|function|in|break|continue|do|while|untill|try|catch|switch|default|case|delete|else|return)(?=[^a-zA-Z0-9_])"; }
			}

			/// <summary>
			/// Defines the JS numbers
			/// </summary>
			public static string JSNumberExpression
			{
				// The lookbehind needs a preceding character, so a number at the very start of the
				// text is not matched; the same holds for the keyword and anonymous-function
				// patterns.
				get { return "(?<=[^a-zA-Z0-9_])(?<number>-{0,1}[0-9]{1,})(?=[^a-zA-Z0-9_])"; }
			}

			/// <summary>
			/// Defines the JS block
			/// </summary>
			public static string JSBlockExpression
			{
				get { return "(?<blockstart>{)|(?<blockend>})"; }
			}

			/// <summary>
			/// Defines the JS parantases
			/// </summary>
			public static string JSParantasesExpression
			{
				get { return "(?<parstart>\\()|(?<parend>\\))"; }
			}

			/// <summary>
			/// Defines the JS operator
			/// </summary>
			public static string JSOperatorExpression
			{
				get { return "(?<operator>[|+\\-*&%!=><\\[\\]:?])"; }
			}

			/// <summary>
			/// Defines the JS comma
			/// </summary>
			public static string JSCommaExpression
			{
				get { return "(?<comma>[,])"; }
			}

			/// <summary>
			/// Defines the JS dot
			/// </summary>
			public static string JSDotExpression
			{
				get { return "(?<dot>[.])"; }
			}

			/// <summary>
			/// Defines the JS semicolon
			/// </summary>
			public static string JSSemiColonExpression
			{
				get { return "(?<semicolon>[;])"; }
			}

			/// <summary>
			/// Defines the JS function name part
			/// </summary>
			public static string JSFunctionNameExpression
			{
				get { return "(?<=function[\\s]+)(?<function>[$a-zA-Z0-9_]*)(?=[\\s]*\\()"; }
			}

			/// <summary>
			/// Defines the JS variable name part
			/// </summary>
			public static string JSVariableNameExpression
			{
				get { return "(?<=var[\\s]+)(?<variable>[$a-zA-Z0-9_]*)(?=[\\s=;])"; }
			}

			private static string JSWhiteSpace
			{
				get { return "(?<space>[\\s\\r\\n\\t]{1,})"; }
			}

			/// <summary>
			/// Defines the JS white spaces
			/// </summary>
			public static string JSWhiteSpaceExpression
			{
				get
				{
					StringBuilder objSB = new StringBuilder();
					// Each branch takes whitespace only when it touches one of ) { ; } : =, so
					// spaces between two words are left for other alternatives.
					objSB.Append("(?<=[)])" + JSWhiteSpace + "(?=[{])|");
					objSB.Append("(?<=[;])" + JSWhiteSpace + "|");
					objSB.Append(JSWhiteSpace + "(?=[;])|");
					objSB.Append("(?<=[{])" + JSWhiteSpace + "|");
					objSB.Append(JSWhiteSpace + "(?=[{])|");
					objSB.Append("(?<=[}])" + JSWhiteSpace + "|");
					objSB.Append(JSWhiteSpace + "(?=[}])|");
					objSB.Append("(?<=[:])" + JSWhiteSpace + "|");
					objSB.Append(JSWhiteSpace + "(?=[:])|");
					objSB.Append("(?<=[=])" + JSWhiteSpace + "|");
					objSB.Append(JSWhiteSpace + "(?=[=])");
					return objSB.ToString();
				}
			}

			/// <summary>
			/// Defines the JS reference expression
			/// </summary>
			public static string JSReferenceExpression
			{
				// The name part may be empty, so this can match a zero-length run; the regex
				// engine then advances one character to avoid looping.
				get { return "(?<=[^.])(?<reference>[$a-zA-Z0-9_]*)(?=[^$a-zA-Z0-9_])"; }
			}

			/// <summary>
			/// Defines the JS resource expression
			/// </summary>
			public static string JSResourceExpression
			{
				// Matches zero or more name characters anywhere, so as the last alternative it
				// takes whatever the earlier ones left.
				get { return "(?<resource>[$a-zA-Z0-9_]*)"; }
			}

			#endregion

			#region XML specific

			/// <summary>
			/// Defines the xml comments
			/// </summary>
			public static string XMLCommentsExpression
			{
				get { return "(?s)(?<comment><!--.*?-->)"; }
			}

			/// <summary>
			/// Defines the xml processing instructions
			/// </summary>
			public static string XSLInstructionsExpression
			{
				// The lazy .*? ends the match at the first ?> after the <?, whether or not an
				// earlier alternative turned on singleline mode.
				get { return "(?<instruction>\\<\\?.*?\\?\\>)"; }
			}

			/// <summary>
			/// Defines the xml tag start
			/// </summary>
			public static string XMLTagStartExpression
			{
				get { return "(?<tagstart>\\<[\\s]*[a-zA-Z0-9_:-]+)"; }
			}

			/// <summary>
			/// Defines the xml closing tag
			/// </summary>
			public static string XMLTagEndExpression
			{
				get { return "(?<tagend>\\<\\/[\\s]*[a-zA-Z0-9_:-]+[\\s]*\\>)"; }
			}

			/// <summary>
			/// Defines the xml self closing tag end sign
			/// </summary>
			public static string XMLFullTagEndExpression
			{
				get { return "(?<fulltagendsign>\\/\\>)"; }
			}

			/// <summary>
			/// Defines the xml tag end sign
			/// </summary>
			public static string XMLTagEndSignExpression
			{
				get { return "(?<tagendsign>\\>)"; }
			}

			/// <summary>
			/// Defines the xml tag content
			/// </summary>
			public static string XMLTagContentExpression
			{
				// Everything after a > up to the next < becomes content, including whitespace only
				// runs.
				get { return "(?<=\\>)(?<content>[^\\<]*)"; }
			}

			/// <summary>
			/// Defines the xml attribute name
			/// </summary>
			public static string XMLAttributeNameExpression
			{
				// (?!= is a negative lookahead for the two-character text =, not a lookbehind; the
				// name must be followed by an equals sign.
				get { return "(?!=[a-zA-Z0-9_:-])(?<attributename>[a-zA-Z0-9_:-]+)(?=[\\s]*=[\\s]*)"; }
			}

			/// <summary>
			/// Defines the xml attribute value
			/// </summary>
			public static string XMLAttributeValueExpression
			{
				get { return "(?<=[\\s]*=[\\s]*\")(?<attributevalue>[^\"]*)(?=\")"; }
			}

			/// <summary>
			/// Defines the xml attribute value start
			/// </summary>
			public static string XMLAttributeValueStartExpression
			{
				get { return "(?<attributevaluestart>[\\s]*=[\\s]*\")"; }
			}

			/// <summary>
			/// Defines the xml attribute value end
			/// </summary>
			public static string XMLAttributeValueEndExpression
			{
				get { return "(?<attributevalueend>\")"; }
			}

			#endregion

			#region XSL Specific

			/// <summary>
			/// Defines the xml variable references
			/// </summary>
			public static string XSLVariableReferenceExpression
			{
				get { return "(?<=([^a-zA-Z0-9_]|^)\\$)(?<reference>[a-zA-Z0-9_]+)(?=([^a-zA-Z0-9_]|$))"; }
			}

			/// <summary>
			/// Defines the xml white spaces
			/// </summary>
			public static string XSLWhiteSpaceExpression
			{
				// An empty alternative, which matches zero characters at any position it is tried.
				get { return ""; }
			}

			#endregion

			#region HTML specific

			/// <summary>
			/// Defines the HTML doctype
			/// </summary>
			public static string HTMLDoctypeExpression
			{
				get { return "(?s)(?<doctype><!DOCTYPE[^>]*>)"; }
			}

			/// <summary>
			/// Defines the html comments
			/// </summary>
			public static string HTMLCommentsExpression
			{
				get { return ScopeExpression.XMLCommentsExpression; }
			}

			/// <summary>
			/// Defines the html processing instructions
			/// </summary>
			public static string HTMLInstructionsExpression
			{
				get { return ScopeExpression.XSLInstructionsExpression; }
			}

			/// <summary>
			/// Defines the html tag start
			/// </summary>
			public static string HTMLTagStartExpression
			{
				get { return ScopeExpression.XMLTagStartExpression; }
			}

			/// <summary>
			/// Defines the html closing tag
			/// </summary>
			public static string HTMLTagEndExpression
			{
				get { return ScopeExpression.XMLTagEndExpression; }
			}

			/// <summary>
			/// Defines the html self closing tag end sign
			/// </summary>
			public static string HTMLFullTagEndExpression
			{
				get { return ScopeExpression.XMLFullTagEndExpression; }
			}

			/// <summary>
			/// Defines the html tag end sign
			/// </summary>
			public static string HTMLTagEndSignExpression
			{
				get { return ScopeExpression.XMLTagEndSignExpression; }
			}

			/// <summary>
			/// Defines the html tag content
			/// </summary>
			public static string HTMLTagContentExpression
			{
				get { return ScopeExpression.XMLTagContentExpression; }
			}

			/// <summary>
			/// Defines the html attribute name
			/// </summary>
			public static string HTMLAttributeNameExpression
			{
				get { return ScopeExpression.XMLAttributeNameExpression; }
			}

			/// <summary>
			/// Defines the html attribute value
			/// </summary>
			public static string HTMLAttributeValueExpression
			{
				// The quoted form is tried first; the second branch takes an unquoted value up to
				// whitespace, so an unquoted value at the very end of the text is not matched.
				get { return ScopeExpression.XMLAttributeValueExpression + "|" + "(?<=[\\s]*=[\\s]*)(?<attributevalue>[^\\s]*)(?=[\\s])"; }
			}

			/// <summary>
			/// Defines the html attribute value start
			/// </summary>
			public static string HTMLAttributeValueStartExpression
			{
				get { return ScopeExpression.XMLAttributeValueStartExpression; }
			}

			/// <summary>
			/// Defines the html attribute value end
			/// </summary>
			public static string HTMLAttributeValueEndExpression
			{
				get { return ScopeExpression.XMLAttributeValueEndExpression; }
			}

			#endregion

			#region CSS specific

			/// <summary>
			/// Defines the CSS comment format
			/// </summary>
			public static string CSSCommentFormatExpression
			{
				get { return "(?s)(?<comment>/\\*.*?\\*/)"; }
			}

			/// <summary>
			/// Defines the CSS Class format
			/// </summary>
			public static string CSSClassFormatExpression
			{
				get { return "(?<=[\\\\.]+)(?<class>[A-Z][a-zA-Z0-9]+[\\\\-][A-Z][a-zA-Z0-9]+)(?=[\\s]*)"; }
			}
			/// <summary>
			/// Defines the CSS Identity format
			/// </summary>
			public static string CSSIdentityFormatExpression
			{
				get { return "(?<=[#]+)(?<id>[a-zA-Z0-9_-]*)(?=[\\s]*)"; }
			}
			/// <summary>
			/// Defines the CSS Flavor format
			/// </summary>
			public static string CSSFlavorFormatExpression
			{
				get { return "(?<=[^a-zA-Z0-9_-])(?<flavor>Flavor:[^;]+;)"; }
			}

			/// <summary>
			/// Defines the CSS labels format
			/// <remarks>Deprecated. Leave for backward compatibility</remarks>
			/// </summary>
			public static string CSSLabelsFormatExpression
			{
				get { return "(?<=([^a-zA-Z0-9_]|^))(?<label>Labels\\.[a-zA-Z0-9_]+)(?=[^a-zA-Z0-9_]|$)"; }
			}

			/// <summary>
			/// Defines the CSS white spaces format
			/// </summary>
			public static string CSSWhiteSpaceFormatExpression
			{
				get { return "(?<=[^a-zA-Z0-9_-])(?<whitespace>[\\s]+)"; }
			}

			/// <summary>
			/// Defines the CSS block space format
			/// </summary>
			public static string CSSBlockSpaceFormatExpression
			{
				get { return "(?<blockstart>{)|(?<blockend>})"; }
			}

			#endregion
		}

		/// <summary>
		/// Defines the Main expression for HTML
		/// </summary>
		internal class HTMLMainExpression : ScopeExpression
		{
			public HTMLMainExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				// Doctype and comments come before the tag start so that <!DOCTYPE and <!-- are
				// taken whole before any tag rule is tried.
				AddExpression(ScopeExpression.HTMLDoctypeExpression);
				AddExpression(ScopeExpression.HTMLCommentsExpression);
				AddExpression(ScopeExpression.HTMLInstructionsExpression);
				AddExpression(ScopeExpression.HTMLTagStartExpression);
				AddExpression(ScopeExpression.HTMLTagEndExpression);
				AddExpression(ScopeExpression.HTMLFullTagEndExpression);
				AddExpression(ScopeExpression.HTMLTagEndSignExpression);
				// Content is listed after the tag patterns so a > is taken as a tag end sign
				// before content after it is tried.
				AddExpression(ScopeExpression.HTMLTagContentExpression);
				AddExpression(ScopeExpression.HTMLAttributeNameExpression);
				AddExpression(ScopeExpression.HTMLAttributeValueExpression);
				AddExpression(ScopeExpression.HTMLAttributeValueStartExpression);
				AddExpression(ScopeExpression.HTMLAttributeValueEndExpression);
			}
		}

		/// <summary>
		/// Defines the attribute expression for HTML
		/// </summary>
		internal class HTMLAttributeExpression : ScopeExpression
		{
			public HTMLAttributeExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.ContextExpression);
				AddExpression(ScopeExpression.LabelExpression);
				AddExpression(ScopeExpression.JSVariableFormatExpression);
				AddExpression(ScopeExpression.JSFunctionFormatExpression);
				AddExpression(ScopeExpression.CSSValidClassFormatExpression);
				// Added last, so a name that fits a format rule is reported under that rule rather
				// than as an extension; with no extensions this adds an empty alternative.
				AddExpression(this.ExtensionsExpression);
			}
		}

		/// <summary>
		/// Defines the content expression for HTML
		/// </summary>
		internal class HTMLContentExpression : ScopeExpression
		{
			public HTMLContentExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.ContextExpression);
				AddExpression(ScopeExpression.LabelExpression);
				AddExpression(ScopeExpression.JSVariableNameExpression);
				AddExpression(ScopeExpression.JSFunctionNameExpression);
				AddExpression(ScopeExpression.JSVariableFormatExpression);
				AddExpression(ScopeExpression.JSFunctionFormatExpression);
				AddExpression(ScopeExpression.CSSValidClassFormatExpression);
				AddExpression(this.ExtensionsExpression);
			}
		}
		/// <summary>
		/// Defines the Main expression for XSL
		/// </summary>
		internal class XSLMainExpression : ScopeExpression
		{
			public XSLMainExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.XMLCommentsExpression);
				AddExpression(ScopeExpression.XSLInstructionsExpression);
				AddExpression(ScopeExpression.XMLTagStartExpression);
				AddExpression(ScopeExpression.XMLTagEndExpression);
				AddExpression(ScopeExpression.XMLFullTagEndExpression);
				AddExpression(ScopeExpression.XMLTagEndSignExpression);
				AddExpression(ScopeExpression.XMLTagContentExpression);
				AddExpression(ScopeExpression.XMLAttributeNameExpression);
				AddExpression(ScopeExpression.XMLAttributeValueExpression);
				AddExpression(ScopeExpression.XMLAttributeValueStartExpression);
				AddExpression(ScopeExpression.XMLAttributeValueEndExpression);
			}
		}
		/// <summary>
		/// Defines the attribute expression for XSL
		/// </summary>
		internal class XSLAttributeExpression : ScopeExpression
		{
			public XSLAttributeExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.ContextExpression);
				AddExpression(ScopeExpression.LabelExpression);
				AddExpression(ScopeExpression.XSLVariableReferenceExpression);
				AddExpression(ScopeExpression.XmlAttributeExpression);
				AddExpression(ScopeExpression.XmlTagExpression);
				AddExpression(ScopeExpression.JSVariableFormatExpression);
				AddExpression(ScopeExpression.JSFunctionFormatExpression);
				AddExpression(ScopeExpression.CSSValidClassFormatExpression);
				AddExpression(this.ExtensionsExpression);
			}
		}

		/// <summary>
		/// Defines the content expression for XSL
		/// </summary>
		internal class XSLContentExpression : ScopeExpression
		{
			public XSLContentExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.ContextExpression);
				AddExpression(ScopeExpression.LabelExpression);
				AddExpression(ScopeExpression.JSVariableFormatExpression);
				AddExpression(ScopeExpression.JSFunctionFormatExpression);
				AddExpression(ScopeExpression.CSSValidClassFormatExpression);
				AddExpression(this.ExtensionsExpression);
				AddExpression(ScopeExpression.XSLWhiteSpaceExpression);
			}
		}

		/// <summary>
		/// Defines the main expression for JavaScript
		/// </summary>
		internal class JSMainExpression : ScopeExpression
		{
			public JSMainExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				// Strings and comments come first so keywords, numbers and operators inside them
				// are not split out as separate tokens.
				AddExpression(ScopeExpression.JSStringExpression);
				// A // inside a string is already consumed by the string rule, so it is not read
				// as a comment.
				AddExpression(ScopeExpression.JSCommentsExpression);
				AddExpression(ScopeExpression.JSAnnonymosFunction);
				AddExpression(ScopeExpression.JSKeywordExpression);
				AddExpression(ScopeExpression.JSNumberExpression);
				
				AddExpression(ScopeExpression.JSBlockExpression);
				AddExpression(ScopeExpression.JSParantasesExpression);
				AddExpression(ScopeExpression.JSOperatorExpression);
				AddExpression(ScopeExpression.JSCommaExpression);
				AddExpression(ScopeExpression.JSDotExpression);
				AddExpression(ScopeExpression.JSSemiColonExpression);

				AddExpression(ScopeExpression.JSFunctionNameExpression);
				AddExpression(ScopeExpression.JSVariableNameExpression);
				AddExpression(ScopeExpression.JSWhiteSpaceExpression);

				// Reference and resource are the catch-all alternatives; placed earlier, they
				// would swallow names meant for the keyword, function and variable rules.
				AddExpression(ScopeExpression.JSReferenceExpression);
				AddExpression(ScopeExpression.JSResourceExpression);

			}
		}

		/// <summary>
		/// Defines the variable expression of JavaScrip
		/// </summary>
		internal class JSVariableExpression : ScopeExpression
		{
			public JSVariableExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.JSVariableFormatExpression);
			}
		}

		/// <summary>
		/// Defines the function expression of JavaScrip
		/// </summary>
		internal class JSFunctionExpression : ScopeExpression
		{
			public JSFunctionExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.JSFunctionFormatExpression);
			}
		}

		/// <summary>
		/// Defines the string expression of JavaScrip
		/// </summary>
		internal class JSStringExpression : ScopeExpression
		{
			public JSStringExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.ContextExpression);
				AddExpression(ScopeExpression.LabelExpression);
				AddExpression(ScopeExpression.XmlAttributeExpression);
				AddExpression(ScopeExpression.XmlTagExpression);
				AddExpression(ScopeExpression.CSSValidClassFormatExpression);
				AddExpression(ScopeExpression.JSFunctionFormatExpression);
				AddExpression(ScopeExpression.JSVariableFormatExpression);
				AddExpression(this.ExtensionsExpression);
			}
		}

		/// <summary>
		/// Defines the CSS class expression
		/// </summary>
		internal class CSSClassExpression : ScopeExpression
		{
			public CSSClassExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(ScopeExpression.CSSValidClassFormatExpression);
			}
		}

		/// <summary>
		/// The CSS generation scope expression
		/// </summary>
		internal class CSSGeneralExpression : ScopeExpression
		{
			public CSSGeneralExpression(GlobalScope objGlobalScope)
				: base(objGlobalScope)
			{
				AddExpression(CSSCommentFormatExpression );
				AddExpression(CSSClassFormatExpression );
				AddExpression(CSSIdentityFormatExpression );
				AddExpression(CSSFlavorFormatExpression );
				AddExpression(CSSLabelsFormatExpression );
				AddExpression(CSSWhiteSpaceFormatExpression );
				AddExpression(CSSBlockSpaceFormatExpression );
				AddExpression(this.ExtensionsExpression);
			}
		}

		#endregion
	}
}
