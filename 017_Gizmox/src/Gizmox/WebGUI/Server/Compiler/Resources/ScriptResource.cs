using System;
using System.IO;
using System.Text.RegularExpressions;
using Gizmox.WebGUI.Server.Compiler.Scopes;
using Gizmox.WebGUI.Server.Compiler.Sections;
using Gizmox.WebGUI.Server.Compiler.Collectors;
using Gizmox.WebGUI.Server.Compiler.Definitions;
using Gizmox.WebGUI.Server.Compiler.References;
using Gizmox.WebGUI.Server.Compiler.Locators;

namespace Gizmox.WebGUI.Server.Compiler.Resources
{
	//! <summary>
	//! Summary description for ScriptResource.
	//! </summary>
	//! <remarks>
	//! Defines a specific resource that handles script files, parsing and compiling
	//! of referenced objects and resources.
	//! </remarks>
	internal class ScriptResource : ScopeResource
	{
		//Marches any script related items
		private static Regex _objRegularExprestion;
		private static Regex _objVariableRegularExpresion;
		private static Regex _objFunctionRegularExpresion;
		private static Regex _objStringsRegularExpresion;

		/// <summary>
		/// Initializes a new instance of ScriptResource class.	
		/// </summary>
		public ScriptResource(Scope objParent, string strResourcePath, string strResourceName, string strBrowserExtension, string strThemeFilter) : base(objParent, strResourcePath, strResourceName, strBrowserExtension, strThemeFilter)
		{
		}


		/// <summary>
		/// Initializes a new instance of ScriptResource class.	
		/// </summary>
		public ScriptResource(Scope objParent, Stream objResourceStream, string strResourceName, string strBrowserExtension, string  strThemeFilter) : base(objParent, objResourceStream, strResourceName, strBrowserExtension, strThemeFilter)
		{
		}


		/// <summary>
		/// Checks whether the collector type can collect script resources.
		/// </summary>
		public override bool IsValiedCollectorType(Type objCollector)
		{
			// The type is compared exactly, so subclasses of these collectors are not accepted.
			return (objCollector == typeof(ScriptCollector) || objCollector == typeof(ScriptCollector.GenericCollector));
		}

		/// <summary>
		/// Indexing resource reference and locators
		/// </summary>
		protected override void InitializeIndex()
		{
			string strContent = this.ResourceText;
			if (strContent != null)
			{
				//Iterate through each match and index the element
				for(Match objMatch = RegularExprestion.Match(strContent); objMatch.Success; objMatch = objMatch.NextMatch())
				{
					// Empty matches are skipped so that zero-length hits create no entries.
					if (objMatch.Value != string.Empty)
					{
						//STEP 1
						//Handle variables
						if (objMatch.Groups["variable"].Success)
						{
							if (VariableRegularExpresion.IsMatch(objMatch.Value))
							{
								// Names matching either the variable pattern or the function
								// pattern are both recorded as variable definitions here.
								this.Definitions.Add(new VariableDefinition(
									this, new MatchLocator(this, objMatch), objMatch.Value));
							}
							else if (FunctionRegularExpresion.IsMatch(objMatch.Value))
							{
								this.Definitions.Add(new VariableDefinition(
									this, new MatchLocator(this, objMatch), objMatch.Value));
							}
						}
						//STEP 2
						//Handle reference
						else if (objMatch.Groups["reference"].Success)
						{
							if (VariableRegularExpresion.IsMatch(objMatch.Value))
							{
								this.References.Add(new ScriptReference(
									this, new MatchLocator(this,  objMatch), objMatch.Value));
							}
							else if (FunctionRegularExpresion.IsMatch(objMatch.Value))
							{
								this.References.Add(new ScriptReference(
									this, new MatchLocator(this, objMatch), objMatch.Value));
							}
						}
						//STEP 3
						//Handle resource
						else if (objMatch.Groups["resource"].Success)
						{
							if (VariableRegularExpresion.IsMatch(objMatch.Value))
							{
								this.References.Add(new VariableReference(
									this, new MatchLocator(this,  objMatch), objMatch.Value));
							}
							else if (FunctionRegularExpresion.IsMatch(objMatch.Value))
							{
								this.References.Add(new FunctionReference(
									this, new MatchLocator(this, objMatch), objMatch.Value));
							}
						}
						//STEP 4
						//Handle white spaces
						else if (objMatch.Groups["space"].Success)
						{
							if (!Global.WhiteSpaces)
							{
								this.Sections.Add(new IgnoreSection(
									this, new MatchLocator(this, objMatch)));
							}
						}
						//STEP 5
						//Handle function definition
						else if (objMatch.Groups["function"].Success)
						{
							if (FunctionRegularExpresion.IsMatch(objMatch.Value))
							{
								//Add function declerations
								this.Definitions.Add(new FunctionDecleration(
									this, new MatchLocator(this, objMatch), objMatch.Value));

								//Add function scope
								ScriptFunction objFunction = new ScriptFunction(this, objMatch.Value, this);
								// Index consumes the matches up to the function's closing brace
								// and returns that match, so the outer loop continues after the
								// body.
								objMatch = objFunction.Index(objMatch);
								Scopes.Add(objFunction);
							}
						}
						//STEP 6
						//Handle comments
						else if (objMatch.Groups["commet"].Success)
						{
							if (!Global.Comments)
							{
								this.Sections.Add(new CommentSection(
									this, new MatchLocator(this, objMatch)));
							}
						}
						//STEP 7
						//Handle anonymous function definition
						else if (objMatch.Groups["anonfunction"].Success)
						{
							// The match right after the anonymous marker is skipped before the
							// function is indexed.
							objMatch = objMatch.NextMatch();

							//Add function scope
							ScriptFunction objFunction = new ScriptFunction(this, "[anonymos]", this);
							objMatch = objFunction.Index(objMatch);
							Scopes.Add(objFunction);
						}
						//STEP 8
						//Handle string scoeps
						else if (objMatch.Groups["string"].Success)
						{
							//Handle strings
							for(Match objStringMatch = StringsRegularExpresion.Match(objMatch.Value); objStringMatch.Success; 
								objStringMatch = objStringMatch.NextMatch())
							{
								//STEP 1
								//Was founded as a valid class id
								if (objStringMatch.Groups["classformat"].Success)
								{
									//Add only custom classes.
									if (!objStringMatch.Value.StartsWith("ID_") && 
										!objStringMatch.Value.StartsWith("VWG_"))
									{
										this.References.Add(new ClassReference(
											this, 
											new MatchLocator(this, objMatch, objStringMatch), 
											objStringMatch.Value));
									}
								}
								//STEP 1
								//Was founded as a valid label id
								else if (objStringMatch.Groups["label"].Success)
								{
									this.References.Add(new LabelReference(
										this, 
										new MatchLocator(this, objMatch, objStringMatch), 
										objStringMatch.Value));
								}
								//STEP 2
								//Was founded as a valid tag id
								else if (objStringMatch.Groups["tag"].Success)
								{
									this.References.Add(new TagReference(
										this, 
										new MatchLocator(this, objMatch, objStringMatch), 
										objStringMatch.Value));
								}
								//STEP 3
								//Was founded as a valid attribute id
								else if (objStringMatch.Groups["attribute"].Success)
								{
									this.References.Add(new AttributeReference(
										this, 
										new MatchLocator(this, objMatch, objStringMatch), 
										objStringMatch.Value));
								}
								//STEP 4
								//Was founded as a valid context id
								else if (objStringMatch.Groups["context"].Success)
								{
									this.References.Add(new ContextReference(
										this, 
										new MatchLocator(this, objMatch, objStringMatch), 
										objStringMatch.Value));
								}
								//STEP 5_b
								//Was founded as a valid variable id
								else if (objStringMatch.Groups["variableformat"].Success)
								{
									this.References.Add(new VariableReference(
										this, 
										new MatchLocator(this, objMatch, objStringMatch), 
										objStringMatch.Value)); 
								}
								//STEP 5_c
								//Was founded as a valid method id
								else if (objStringMatch.Groups["functionformat"].Success)
								{
									//Add only custom methods.
									if (!objStringMatch.Value.StartsWith("ID_") && 
										!objStringMatch.Value.StartsWith("VWG_"))
									{
										this.References.Add(new FunctionReference(
											this, 
											new MatchLocator(this, objMatch, objStringMatch), 
											objStringMatch.Value));
									}
								}
								//STEP 5_d
								//Was founded as an extension
								else if (objStringMatch.Groups["extension"].Success)
								{
									this.References.Add(new ExtensionReference(
										this, 
										new MatchLocator(this, objMatch, objStringMatch), 
										objStringMatch.Value));
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Initializes regular expression
		/// </summary>
		private Regex RegularExprestion
		{
			get
			{
				//Check if regular expression is initalized
				if (_objRegularExprestion == null)
				{
					//Get the instance of the regular expression
					_objRegularExprestion = Global.Expressions.GetExpression(typeof(Scope.JSMainExpression));
				}
				return _objRegularExprestion;
			}
		}

		/// <summary>
		/// Return a regular expression for matches that are valid javascript variables.
		/// </summary>
		internal Regex VariableRegularExpresion
		{
			get
			{
				//Check if regular expression is initalized
				if (_objVariableRegularExpresion == null)
				{
					//Get the instance of the regular expression
					_objVariableRegularExpresion = Global.Expressions.GetExpression(typeof(Scope.JSVariableExpression));
				}
				return _objVariableRegularExpresion;
			}
		}

		/// <summary>
		/// Return a regular expression for matches that are valid javascript functions.
		/// </summary>
		internal Regex FunctionRegularExpresion
		{
			get
			{
				//Check if regular expression is initalized
				if (_objFunctionRegularExpresion == null)
				{
					//Get the instance of the regular expression
					_objFunctionRegularExpresion = Global.Expressions.GetExpression(typeof(Scope.JSFunctionExpression));
				}
				return _objFunctionRegularExpresion;
			}
		}


		/// <summary>
		/// Return a regular expression for strings.
		/// </summary>
		internal Regex StringsRegularExpresion
		{
			get
			{
				//Check if regular expression is initalized
				if (_objStringsRegularExpresion == null)
				{
					//Get the instance of the regular expression
					_objStringsRegularExpresion = Global.Expressions.GetExpression(typeof(Scope.JSStringExpression));
				}
				return _objStringsRegularExpresion;
			}
		}

		/// <summary>
		/// Outputs start sections of each resource
		/// </summary>
		/// <param name="objStreamWriter">Stream writer.</param>
		internal override void WriteStart(StreamWriter objStreamWriter, CollectorController objController)
		{
			// Each script resource is preceded by just an empty line.
			objStreamWriter.WriteLine("");
		}

		//!-----------------------------------------
		//! Internal Class(s)
		//!-----------------------------------------
		internal class ScriptFunction : ContentScope
		{
			//!-----------------------------------------
			//! Member(s)
			//!-----------------------------------------
			private ScriptResource _objScriptResource;

			//!-----------------------------------------
			//! Constructor(s)
			//!-----------------------------------------

			/// <summary>
			/// Initializes a new instance of ScriptFunction class.	
			/// </summary>
			public ScriptFunction(Scope objParent, string strFunctionName, ScriptResource objScriptResource) : base(objParent, strFunctionName)
			{
				this._objScriptResource = objScriptResource;
			}

			/// <summary>
			/// Creates Unique Scope ID
			/// </summary>
			/// <returns></returns>
			protected override int GetScopeID()
			{
				return Global.GenerateScopeID();
			}

			/// <summary>
			/// Indexing siript
			/// </summary>
			/// <param name="objMatch"></param>
			/// <returns></returns>
			internal Match Index(Match objMatch)
			{
				// blnParameter is true between the parentheses that come before the body. Changes
				// to it are ignored once the body has started, so calls inside the body do not
				// count as parameters.
				bool blnParameter = false;
				bool blnBody = false;
				int intBlock = 0;

				//Iterate over all definitions
				for(; objMatch.Success; objMatch = objMatch.NextMatch())
				{
					if (objMatch.Groups["parstart"].Success)
					{
						//Check if there is no yet a block
						if (!blnBody)
						{
							//Set parameter match
							blnParameter = true;
						}
					}
					else if (objMatch.Groups["parend"].Success)
					{
						//Check if there is no yet a block
						if (!blnBody)
						{
							//Set parameter match
							blnParameter = false;
						}
					}
					else if (objMatch.Groups["blockstart"].Success)
					{
						// Only the outermost brace marks the body; nested braces just increase the
						// depth.
						if (intBlock == 0)
						{
							//Set flag to first block of function
							blnBody = true;
						}
						intBlock += 1;
					}
					else if (objMatch.Groups["blockend"].Success)
					{
						// The closing brace at depth 1 ends the function, and the loop breaks
						// while still positioned on that match.
						if (intBlock == 1)
						{
							//Stop function
							blnBody = false;
							// When the closing brace is never found, the loop runs out of matches
							// and returns a match whose Success is false.
							break;
						}
						intBlock -= 1;
					}
					else if (objMatch.Groups["commet"].Success)
					{
						if (!Global.Comments)
						{
							this.Sections.Add(new CommentSection(
								this, new MatchLocator(this, objMatch)));
						}
					}
					//STEP 8
					//Handle references
					else if (objMatch.Groups["reference"].Success)
					{
						//Within function parameters
						if (blnParameter)
						{
							// Inside the parameter list, references become argument definitions
							// for this function's scope.
							if (_objScriptResource.VariableRegularExpresion.IsMatch(objMatch.Value))
							{
								this.Definitions.Add(new ArgumentDefinition(
									this, new MatchLocator(this, objMatch),  objMatch.Value));
							}
						}
						//Within function blocks
						else if (blnBody)
						{
							if (_objScriptResource.VariableRegularExpresion.IsMatch(objMatch.Value))
							{
								this.References.Add(new VariableReference(
									this, new MatchLocator(this, objMatch), objMatch.Value));
							}
							else if (_objScriptResource.FunctionRegularExpresion.IsMatch(objMatch.Value))
							{
								this.References.Add(new FunctionReference(
									this, new MatchLocator(this, objMatch), objMatch.Value));
							}
						}
					}
					//STEP 4
					//Handle variables
					else if (objMatch.Groups["variable"].Success)
					{
						if (_objScriptResource.VariableRegularExpresion.IsMatch(objMatch.Value))
						{
							this.Definitions.Add(new VariableDefinition(
								this, new MatchLocator(this, objMatch), objMatch.Value, true));
						}
					}
					//STEP 2
					//Handle resource
					else if (objMatch.Groups["resource"].Success)
					{
						//Check for variables
						if (_objScriptResource.VariableRegularExpresion.IsMatch(objMatch.Value))
						{
							this.References.Add(new VariableReference(
								this, new MatchLocator(this, objMatch), objMatch.Value, true));
						}
						else if (_objScriptResource.FunctionRegularExpresion.IsMatch(objMatch.Value))
						{
							this.References.Add(new FunctionReference(
								this, new MatchLocator(this, objMatch), objMatch.Value));
						}
					}
					//STEP 3
					//Handle white spaces
					else if (objMatch.Groups["space"].Success)
					{
						if (!Global.WhiteSpaces)
						{
							this.Sections.Add(new IgnoreSection(
								this, new MatchLocator(this, objMatch)));
						}
					}
					//STEP 5
					//Handle functions definition
					else if (objMatch.Groups["function"].Success)
					{
						if (blnBody)
						{
							//Add function declerations
							this.Definitions.Add(new FunctionDecleration(
								this, new MatchLocator(this, objMatch), objMatch.Value));

							//Add function scope
							ScriptFunction objFunction = new ScriptFunction(this, objMatch.Value, _objScriptResource);
							// Index returns the nested function's closing brace match, so the
							// enclosing function continues after the nested body.
							objMatch = objFunction.Index(objMatch);
							Scopes.Add(objFunction);
						}
					}
					//STEP 7
					//Handle anonymous function definition
					else if (objMatch.Groups["anonfunction"].Success)
					{
						objMatch = objMatch.NextMatch();

						//Add function scope
						ScriptFunction objFunction = new ScriptFunction(this, "[anonymos]", _objScriptResource);
						objMatch = objFunction.Index(objMatch);
						Scopes.Add(objFunction);
					}
					//STEP 8
					//Handle strings
					else if (objMatch.Groups["string"].Success)
					{
						//Handle strings
						for(Match objStringMatch = _objScriptResource.StringsRegularExpresion.Match(objMatch.Value); objStringMatch.Success; 
							objStringMatch = objStringMatch.NextMatch())
						{
							//STEP 1
							//Was founded as a valid clas s id
							if (objStringMatch.Groups["classformat"].Success)
							{
								if (!objStringMatch.Value.StartsWith("ID_") && !objStringMatch.Value.StartsWith("VWG_"))
								{
									this.References.Add(new ClassReference(
										this, 
										new MatchLocator(this, objMatch, objStringMatch), 
										objStringMatch.Value));
								}
							}
							//STEP 1
							//Was founded as a valid label id
							else if (objStringMatch.Groups["label"].Success)
							{
								this.References.Add(new LabelReference(
									this, 
									new MatchLocator(this, objMatch, objStringMatch), 
									objStringMatch.Value));
							}
							//STEP 2
							//Was founded as a valid tag id
							else if (objStringMatch.Groups["tag"].Success)
							{
								this.References.Add(new TagReference(
									this, 
									new MatchLocator(this, objMatch, objStringMatch), 
									objStringMatch.Value));
							}
							//STEP 3
							//Was founded as a valid attribute id
							else if (objStringMatch.Groups["attribute"].Success)
							{
								this.References.Add(new AttributeReference(
									this, 
									new MatchLocator(this, objMatch, objStringMatch), 
									objStringMatch.Value));
							}
							//STEP 4
							//Was founded as a valid context id
							else if (objStringMatch.Groups["context"].Success)
							{
								this.References.Add(new ContextReference(
									this, 
									new MatchLocator(this, objMatch, objStringMatch), 
									objStringMatch.Value));
							}
							//STEP 5_b
							//Was founded as a valid variable id
							else if (objStringMatch.Groups["variableformat"].Success)
							{
								this.References.Add(new VariableReference(
									this, 
									new MatchLocator(this, objMatch, objStringMatch), 
									objStringMatch.Value)); 
							}
							//STEP 5c
							//Was founded as a valid method id
							else if (objStringMatch.Groups["functionformat"].Success)
							{
								//Add only custom methods.
								if (!objStringMatch.Value.StartsWith("ID_") && 
									!objStringMatch.Value.StartsWith("VWG_"))
								{
									this.References.Add(new FunctionReference(
										this, 
										new MatchLocator(this, objMatch, objStringMatch), 
										objStringMatch.Value));
								}
							}
							//STEP 5_d
							//Was founded as an extension
							else if (objStringMatch.Groups["extension"].Success)
							{
								this.References.Add(new ExtensionReference(
									this, 
									new MatchLocator(this, objMatch, objStringMatch), 
									objStringMatch.Value));
							}
						}
					}
				}
				return objMatch;
			}

			internal override Scope Container
			{
				get
				{
					// A script function acts as its own container, so names resolve first within
					// the function.
					return this;
				}
			}
		}
	}
}
