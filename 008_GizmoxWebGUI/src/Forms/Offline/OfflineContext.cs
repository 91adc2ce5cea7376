using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO;
using Gizmox.WebGUI.Common.Forms.Offline;

namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// Creates and manages client code that supports the execution of code on the client side.
	/// </summary>
	public class OfflineContext
	{
		#region Constants

		/// <summary>
		/// The identifier under the window scope that holds the event executor
		/// </summary>
		internal const string CALLBACK_IDENTIFIER_NAME = "__callback";

		#endregion

		#region Fields

		/// <summary>
		/// A list of all of the variables that were already created in the scope of this &lt;see cref="OfflineContext"/&gt;
		/// </summary>
		private readonly List<string> m_objCreatedVariables = new List<string>();

		/// <summary>
		/// A string writer that holds the code
		/// </summary>
		private StringWriter m_objCode = new StringWriter();

		/// <summary>
		/// The object that represents the offline component
		/// </summary>
		private readonly object m_objOfflineComponent;

		/// <summary>
		/// The current scope
		/// </summary>
		private Scope m_objCurrentScope;

		/// <summary>
		/// The object that can be used to access the global variables
		/// </summary>
		private readonly OfflineGlobals m_offlineGlobals;

		/// <summary>
		/// The object that can be used to reference the arguments of the client event
		/// </summary>
		private OfflineEventArguments m_offlineEventArguments;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineContext"/&gt; class
		/// </summary>
		public OfflineContext()
		{
			m_offlineGlobals = new OfflineGlobals(this);
			m_offlineEventArguments = new OfflineEventArguments(this);
		}

		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineContext"/&gt; class
		/// </summary>
		public OfflineContext(object objComponent) : this()
		{
			m_objOfflineComponent = objComponent;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Writes the code needed to initialize the offline storage schema
		/// </summary>
		public void InitializeStorageSchema()
		{
			// The database size is 5 * 1024 * 1024 = 5242880 bytes.
			m_objCode.WriteLine("var db = openDatabase(\"GUISessionStore\", \"\", \"OfflineDB\", 5 * 1024 * 1024);");
			m_objCode.WriteLine("db.transaction(function (tx) {");
			m_objCode.WriteLine("tx.executeSql(\"create table if not exists ClientSession (Name, Value, Context)\", [], function() {}, function() {});");
			// The transaction callback is left open on purpose. Later ExecuteSQL calls write
			// "tx.executeSql" inside it, and closing the scope writes "} );".
			OpenScope(ScopeType.Transaction, "} );");
		}

		/// <summary>
		/// Creates a variable
		/// </summary>
		/// <param name="strName">The variable name</param>
		public OfflineVariable CreateVariable(string strName)
		{
			return CreateVariable(strName, (OfflineValue) null);
		}

		/// <summary>
		/// Opens the scope of a client function
		/// </summary>
		/// <param name="strName">The function name</param>
		/// <param name="arrParameters">The names of the function parameters</param>
		public OfflineVariable StartFunction(string strName, params string[] arrParameters)
		{
			m_objCode.WriteLine(string.Format("function {0} ({1}) {{", strName, string.Join(", ", arrParameters)));
			OpenScope(ScopeType.Function, "}");
			// The returned reference uses window scope, because function declarations at the top
			// level become window properties.
			return new OfflineVariable(this, string.Format("window.{0}", strName));
		}

		/// <summary>
		/// Creates an event
		/// </summary>
		/// <param name="strSourceId">The client ID of the source component</param>
		/// <param name="strEventType">The type of the event</param>
		/// <param name="strTargetId">The client ID of the event target</param>
		/// <param name="blnUnique">Determines if the event will be unique or not</param>
		/// <param name="blnTypeOnlyUnique">Determines if a unique event will checked based on its type only</param>
		public OfflineVariable CreateEvent(OfflineValue strSourceId, OfflineValue strEventType, OfflineValue strTargetId, OfflineValue blnUnique, OfflineValue blnTypeOnlyUnique)
		{
			return this.CreateVariable("objEvent", new OfflineExpression(this.GetMethodInvocation("wg.Event", "create", strSourceId, strEventType, strTargetId, blnUnique, blnTypeOnlyUnique)));
		}

		/// <summary>
		/// Raises a list of events
		/// </summary>
		/// <param name="objCallbackDelegate">A function that handles the server response</param>
		public void RaiseEvents(OfflineVariable objCallbackDelegate)
		{
			this.AddMethodInvocation("wg.Event", "send", objCallbackDelegate);
		}

		/// <summary>
		/// Raises a list of events
		/// </summary>
		public void RaiseEvents()
		{
			this.AddMethodInvocation("wg.Event", "send");
		}

		/// <summary>
		/// Sets an event attribute
		/// </summary>
		/// <param name="objEvent">The event</param>
		/// <param name="strName">The attribute name</param>
		/// <param name="strValue">The attribute value</param>
		public void SetEventAttribute(OfflineVariable objEvent, OfflineValue strName, OfflineValue strValue)
		{
			this.AddMethodInvocation("wg.Event", "set", objEvent, strName, strValue);
		}

		/// <summary>
		/// Closes the scope of the last opened function
		/// </summary>
		public void EndFunction()
		{
			CloseScope(ScopeType.Function);
		}

		/// <summary>
		/// Opens the scope of a client asynchronous function
		/// </summary>
		/// <param name="strName">The function name</param>
		/// <param name="arrParameters">The names of the function parameters</param>
		public OfflineVariable StartAsyncFunction(string strName, params string[] arrParameters)
		{
			// The callback identifier is always appended after the caller's parameters. Callers
			// must therefore pass their own arguments first and the continuation function last,
			// which matches how InvokeAsyncFunction writes its call.
			List<string> arrAsyncParameters = new List<string>(arrParameters);
			arrAsyncParameters.Add(CALLBACK_IDENTIFIER_NAME);
			m_objCode.WriteLine(string.Format("function {0} ({1}) {{", strName, string.Join(", ", arrAsyncParameters.ToArray())));
			OpenScope(ScopeType.AsyncFunction, "}");
			return new OfflineVariable(this, string.Format("window.{0}", strName));
		}

		/// <summary>
		/// Closes the scope of the last opened asynchronous function
		/// </summary>
		public void EndAsyncFunction()
		{
			CloseScope(ScopeType.AsyncFunction);
		}

		/// <summary>
		/// Clears a previously started input method handler
		/// </summary>
		/// <param name="objHandler">The object that represents the handler</param>
		public void ClearTimeout(OfflineValue objHandler)
		{
			m_objCode.WriteLine(string.Format("clearTimeout({0});", GetValueAsCode(objHandler)));
		}

		/// <summary>
		/// Opens the scope of a client input method that will be called once after a specific minimum amount of time
		/// </summary>
		/// <param name="objMiliseconds">The time to wait before calling the input method</param>
		public OfflineValue StartTimeout(OfflineValue objMiliseconds)
		{
			// The handle is assigned to a uniquely named variable, so it can later be passed to
			// ClearTimeout. The delay appears only in the closing code, after the body.
			string strHandler = GetUniqueVariableName("objTimeoutHandler");
			m_objCode.WriteLine(string.Format("var {0} = setTimeout(function () {{", strHandler));
			OpenScope(ScopeType.Timeout, string.Format("}}, {0});", GetValueAsCode(objMiliseconds)));
			return new OfflineVariable(this, strHandler);
		}

		/// <summary>
		/// Closes the scope of the last opened input method
		/// </summary>
		public void EndTimeout()
		{
			CloseScope(ScopeType.Timeout);
		}

		/// <summary>
		/// Clears a previously started interval handler
		/// </summary>
		/// <param name="objHandler">The object that represents the handler</param>
		public void ClearInterval(OfflineValue objHandler)
		{
			m_objCode.WriteLine(string.Format("clearInterval({0});", this.GetValueAsCode(objHandler)));
		}

		/// <summary>
		/// Opens the scope of a client input method that will be called repeatedly with a specific minimum amount of time
		/// </summary>
		/// <param name="objMiliseconds">The time between each call</param>
		public OfflineValue StartInterval(OfflineValue objMiliseconds)
		{
			// As with timeouts, the interval length goes into the closing code, so it is written
			// when the interval scope ends.
			string strHandler = this.GetUniqueVariableName("objIntervalHandler");
			m_objCode.WriteLine(string.Format("var {0} = setInterval(function () {{", strHandler));
			OpenScope(ScopeType.Interval, string.Format("}}, {0});", GetValueAsCode(objMiliseconds)));
			return new OfflineVariable(this, strHandler);
		}

		/// <summary>
		/// Closes the scope of the last opened intrevraled input method
		/// </summary>
		public void EndInterval()
		{
			CloseScope(ScopeType.Interval);
		}

		/// <summary>
		/// Opens the scope of a client try block
		/// </summary>
		public void StartTry()
		{
			m_objCode.WriteLine("try {");
			OpenScope(ScopeType.Try, "}");
		}

		/// <summary>
		/// Closes the scope of the last opened try block
		/// </summary>
		public void EndTry()
		{
			CloseScope(ScopeType.Try);
		}

		/// <summary>
		/// Opens the scope of a client catch block
		/// </summary>
		public OfflineException StartCatch()
		{
			// Generate the identifier name 
			string strIdentifierName = GetUniqueVariableName("objException");
			m_objCode.WriteLine(string.Format("catch ({0}) {{", strIdentifierName));
			OpenScope(ScopeType.Catch, "}");
			return new OfflineException(this, strIdentifierName);
		}
		
		/// <summary>
		/// Closes the scope of the last opened catch block
		/// </summary>
		public void EndCatch()
		{
			CloseScope(ScopeType.Catch);
		}

		/// <summary>
		/// Terminares current context execution.
		/// </summary>
		public void Terminate()
		{
			OfflineVariable objWindow = this.GetVariable("window");
			objWindow.Invoke("stop");
		}

		/// <summary>
		/// Gets a JSON object from the specified url formated with the name and value passed.
		/// </summary>
		/// <param name="objUrl">A string containing the URL to which the request is sent.</param>
		/// <param name="objData">A map or string that is sent to the server with the request.</param>
		public OfflineVariable GetJSON(OfflineValue objUrl, OfflineValue objData)
		{
			// Generate the identifier name 
			string strIdentifierName = GetUniqueVariableName("data");

			m_objCode.WriteLine(
				string.Format("jQuery.getJSON({0}, {1}, function ({2}) {{",
				GetValueAsCode(objUrl),
				GetValueAsCode(objData),
				strIdentifierName));

			OpenScope(ScopeType.GetJSON, "});");
			return new OfflineVariable(this, strIdentifierName);
		}

		/// <summary>
		/// Gets a JSON object from the specified url
		/// </summary>
		/// <param name="objUrl">A string containing the URL to which the request is sent.</param>
		/// <param name="intTimeout">Indicates the time in milliseconds to wait before aborting the request.</param>
		public OfflineVariable GetJSON(OfflineValue objUrl, int intTimeout)
		{
			// Generate the identifier name 
			string strIdentifierName = GetUniqueVariableName("data");
			// A zero or negative timeout uses the plain getJSON form. A positive one switches to
			// jQuery.ajax, so that the timeout can be specified; only that form closes an object too.
			string strCloseCode = "});";
			if (intTimeout <= 0)
			{
				// Add the function code with no timeout
				this.m_objCode.WriteLine(string.Format("jQuery.getJSON({0}, function({1}) {{", GetValueAsCode(objUrl), strIdentifierName));
			}
			else
			{
				// Add the function code with timeout
				this.m_objCode.WriteLine(string.Format("jQuery.ajax({{ url: {0}, timeout: {1}, success: function({2}){{",
					GetValueAsCode(objUrl),
					intTimeout,
					strIdentifierName));
				strCloseCode = "}});";
			}
			// Open the scope
			OpenScope(ScopeType.GetJSONWithTimeout, strCloseCode);
			return new OfflineVariable(this, strIdentifierName);
		}

		/// <summary>
		/// Gets a JSON object from the specified url
		/// </summary>
		/// <param name="objUrl">A string containing the URL to which the request is sent.</param>
		public OfflineVariable GetJSON(OfflineValue objUrl)
		{
			// The value -1 selects the branch without a timeout.
			return GetJSON(objUrl, -1);
		}

		/// <summary>
		/// Invokes the specified client function
		/// </summary>
		/// <param name="strName">Name of the client function</param>
		/// <param name="arrArguments">The client function's arguments list</param>
		public OfflineVariable InvokeFunction(string strName, params OfflineValue[] arrArguments)
		{
			return CreateVariable("objResult", new OfflineExpression(GetMethodInvocation("window", strName, arrArguments)));
		}

		/// <summary>
		/// Invokes the specified asynchronous function
		/// </summary>
		/// <param name="objFunction">The function</param>
		/// <param name="arrArguments">The arguments that have to be passed to the function</param>
		public OfflineVariable InvokeAsyncFunction(OfflineVariable objFunction, params OfflineValue[] arrArguments)
		{
			// The "typeof" guard opened here stays open. The callback scope returned below sits
			// inside it, and the caller closes both scopes.
			StartIf(new OfflineExpression("typeof {0} !== \"undefined\"", objFunction.Name));
			return InvokeAsyncFunction(objFunction.Name, arrArguments);
		}

		/// <summary>
		/// Invokes the specified asynchronous function
		/// </summary>
		/// <param name="strName">The name of the function</param>
		/// <param name="arrArguments">The arguments that have to be passed to the function</param>
		public OfflineVariable InvokeAsyncFunction(string strName, params OfflineValue[] arrArguments)
		{
			// Generate the identifier name 
			string strIdentifierName = GetUniqueVariableName("objResult");
			// With no arguments, the continuation becomes the only argument. This avoids emitting
			// a leading ", ".
			if (arrArguments != null && arrArguments.Length > 0)
			{
				m_objCode.WriteLine(string.Format("window.{0}({1}, function ({2}) {{", strName, this.GetArgumentsCode(arrArguments), strIdentifierName));
			}
			else
			{
				m_objCode.WriteLine(string.Format("window.{0}(function ({1}) {{", strName, strIdentifierName));
			}
			
			OpenScope(ScopeType.AsyncMethodCallback, "});");
			return new OfflineVariable(this, strIdentifierName);
		}

		/// <summary>
		/// Adds a method invokation code
		/// </summary>
		/// <param name="strName">The method name</param>
		/// <param name="arrArguments">The invokation arguments</param>
		public void Invoke(string strName, params OfflineValue[] arrArguments)
		{
			AddMethodInvocation("window", strName, arrArguments);
		}

		/// <summary>
		/// Invokes the specified function
		/// </summary>
		/// <param name="objFunction">The function</param>
		/// <param name="arrArguments">The arguments that have to be passed to the function</param>
		public void Invoke(OfflineVariable objFunction, params OfflineValue[] arrArguments)
		{
			// The "typeof" check skips the call when the function was never defined on the client.
			// Without it, the script would stop at the call.
			StartIf(new OfflineExpression(string.Format("typeof {0} !== \"undefined\"", objFunction.Name)));
			AddMethodInvocation(objFunction.Name, null, arrArguments);
			EndIf();
		}

		/// <summary>
		/// Invokes the specified function
		/// </summary>
		/// <param name="objFunction">The function</param>
		/// <param name="arrArguments">The arguments that have to be passed to the function</param>
		public OfflineVariable InvokeFunction(OfflineVariable objFunction, params OfflineValue[] arrArguments)
		{
			// The guard opened here stays open around the result variable, so the caller has to
			// end it with EndIf.
			StartIf(new OfflineExpression(string.Format("typeof {0} !== \"undefined\"", objFunction.Name)));
			return CreateVariable("objResult", new OfflineExpression(GetMethodInvocation(objFunction.Name, null, arrArguments)));
		}
		
		/// <summary>
		/// Adds a return statement
		/// </summary>
		/// <param name="objReturnValue">The value to return</param>
		public void ReturnValue(OfflineValue objReturnValue)
		{
			// A null value is returned as "undefined" rather than as an empty return.
			string strReturnValue = null;
			if (objReturnValue != null)
			{
				strReturnValue = objReturnValue.ToCode(this);
			}
			else
			{
				strReturnValue = "undefined";
			}

			// Inside an async function the value cannot be returned directly. It is passed to the
			// callback parameter appended by StartAsyncFunction, followed by a bare return, so the
			// caller's continuation runs exactly once.
			if (this.m_objCurrentScope != null)
			{
				if (m_objCurrentScope.InScope(ScopeType.AsyncFunction))
				{
					// Write the async call back
					m_objCode.WriteLine(string.Format("{0}({1});", CALLBACK_IDENTIFIER_NAME, strReturnValue));
					//  Write the return statement
					m_objCode.WriteLine("return;");
					return;
				}
			}
			// Write as is
			m_objCode.WriteLine(string.Format("return {0};", strReturnValue));
		}

		/// <summary>
		/// Creates a variable
		/// </summary>
		/// <param name="strName">The variable name</param>
		/// <param name="objValue">The variable value</param>
		public OfflineVariable CreateVariable(string strName, OfflineValue objValue)
		{
			return CreateVariable<OfflineVariable>(strName, objValue);
		}

		/// <summary>
		/// Creates a variable of the specified type with the specified name and initial value
		/// </summary>
		/// <param name="strName">The variable name</param>
		/// <param name="objValue">The variable value</param>
		/// <returns>A varible of the specified type</returns>
		public VariableType CreateVariable<VariableType>(string strName, OfflineValue objValue) where VariableType : OfflineVariable, new()
		{
			string strRealName = GetUniqueVariableName(strName);
			if (objValue != null)
			{
				m_objCode.WriteLine(string.Format("var {0} = {1};", strRealName, GetValueAsCode(objValue)));
			}
			else
			{
				m_objCode.WriteLine(string.Format("var {0};", strRealName));
			}
			VariableType objVariable = new VariableType();
			objVariable.Context = this;
			// The variable keeps the generated unique name, which can differ from the one
			// requested. Code written later must use Name rather than the original string.
			objVariable.Name = strRealName;
			return objVariable;
		}

		public ComponentType CreateComponentVariable<ComponentType>(string strName, OfflineValue objValue) where ComponentType : OfflineComponent, new()

		{
			string strRealName;
			strRealName = GetUniqueVariableName(strName);
			if (objValue != null)
			{
				m_objCode.WriteLine(string.Format("var {0} = {1};", strRealName, GetValueAsCode(objValue)));
			}
			else
			{
				m_objCode.WriteLine(string.Format("var {0};", strRealName));
			}
			ComponentType objVariable = new ComponentType();
			// This is initialised without a server-side component, because the client value comes
			// from an expression.
			objVariable.Init(this, null, strRealName);
			return objVariable;
		}
		
		
		/// <summary>
		/// Gets a variable that is already created
		/// </summary>
		/// <param name="strName">The name of the variable</param>
		/// <returns>The variable</returns>
		public OfflineVariable GetVariable(string strName)
		{
			return new OfflineVariable(this, strName);
		}

		/// <summary>
		/// Gets a parameter
		/// </summary>
		/// <param name="strName">The identifier of the parameter</param>
		/// <returns>The parameter</returns>
		public OfflineParameter GetParameter(string strName)
		{
			return new OfflineParameter(this, strName);
		}

		private void OpenScope(ScopeType enmScopeType, string strCloseCode)
		{
			this.m_objCurrentScope = new Scope(this.m_objCurrentScope, enmScopeType, strCloseCode);
		}

		/// <summary>
		/// Close the scope defined by the specified type
		/// </summary>
		/// <param name="arrScopeTypes">The type of the scopes to close</param>
		private void CloseScope(params ScopeType[] arrScopeTypes)
		{
			this.CloseScope(false, arrScopeTypes);
		}

		/// <summary>
		/// Close the scope defined by the specified type
		/// </summary>
		/// <param name="arrScopeTypes">The type of the scopes to close</param>
		private void CloseScope(bool blnCloseAll, params ScopeType[] arrScopeTypes)
		{
			// Scopes are closed from the innermost outward, and each one writes its own closing
			// code. If the innermost scope is not one of the requested types, it is popped and the
			// call repeats. For example, asking to close an If while a For is open inside it
			// writes "}" for the For and then "}" for the If.
			if (this.m_objCurrentScope != null)
			{
				m_objCode.WriteLine(m_objCurrentScope.ClosingCode);
				foreach (ScopeType enmScopeType in arrScopeTypes)
				{
					if (this.m_objCurrentScope.Type == enmScopeType)
					{
						this.m_objCurrentScope = this.m_objCurrentScope.Parent;
						return;
					}
				}
				this.m_objCurrentScope = this.m_objCurrentScope.Parent;
				this.CloseScope(blnCloseAll, arrScopeTypes);
			}
			else
			{
				// Reaching the root without a match throws, unless closing everything was
				// requested. CloseScopes asks for that with an empty type list, so nothing ever
				// matches and every open scope is closed down to the root.
				if (!blnCloseAll)
				{
					throw new Exception("You are trying to close a scope that was never opened.");
				}
			}
		}

		/// <summary>
		/// Opens the scope of a statement that will be executed when the condition is true
		/// </summary>
		/// <param name="objCondition">The condition</param>
		public void StartIf(OfflineValue objCondition)
		{
			// A null condition opens no scope at all. A matching EndIf would then close whichever
			// scope happens to be enclosing.
			if (objCondition != null)
			{
				m_objCode.WriteLine(string.Format("if ({0}) {{", objCondition.ToCode(this)));
				OpenScope(ScopeType.If, "}");
			}
		}

		/// <summary>
		/// Opens the scope of a statement that will be executed when the condition is false
		/// </summary>
		public void StartElse()
		{
			// The else branch has to follow the closing brace of the preceding if or else-if. It
			// then reopens as an If scope, so a later EndIf or StartElseIf closes it like any
			// other branch.
			CloseScope(ScopeType.If, ScopeType.ElseIf);
			m_objCode.WriteLine("else {");
			OpenScope(ScopeType.If, "}");
		}

		/// <summary>
		/// Opens the scope of a statement that will be executed when the condition is false but another condition is true
		/// </summary>
		/// <param name="objCondition">The condition</param>
		public void StartElseIf(OfflineValue objCondition)
		{
			if (objCondition != null)
			{
				// The previous branch is closed only when a condition is supplied. A null
				// condition writes nothing and leaves the current branch open.
				CloseScope(ScopeType.If, ScopeType.ElseIf);
				m_objCode.WriteLine(string.Format("else if ({0}) {{", objCondition.ToCode(this)));
				OpenScope(ScopeType.ElseIf, "}");
			}
		}

		/// <summary>
		/// Closes the scope of the last opened if statement
		/// </summary>
		public void EndIf()
		{
			CloseScope(ScopeType.If, ScopeType.ElseIf);
		}

		/// <summary>
		/// Adds a showMessageBox() method invokation
		/// </summary>
		/// <param name="objMessage">The message</param>
		public void ShowMessageBox(OfflineValue objMessage)
		{
			this.AddMethodInvocation("alert", null, objMessage);
		}

		/// <summary>
		/// Adds a window["confirm"]() method invokation
		/// </summary>
		/// <param name="objMessage">The message</param>
		public OfflineVariable ShowConfirmationBox(OfflineValue objMessage)
		{
			return this.InvokeFunction("confirm", objMessage);
		}
		
		/// <summary>
		/// Executes a SQL statment
		/// </summary>
		/// <param name="objSQL">The SQL text</param>
		/// <param name="arrSQLParameters">Optional. The SQL parameters</param>
		public OfflineArray ExecuteSQL(OfflineValue objSQL, params OfflineValue[] arrSQLParameters)
		{
			// Generate the identifier name 
			string strIdentifierName = GetUniqueVariableName("objExecuteResult");
			// Each statement opens a nested Transaction scope for its result callback, so later
			// statements run only after this one succeeds. The parameters go in an array, and the
			// returned array refers to the rows of the callback's result set.
			m_objCode.WriteLine(string.Format("tx.executeSql({0}, [{1}], function(tx, {2}) {{", objSQL.ToCode(this), GetArgumentsCode(arrSQLParameters), strIdentifierName));
			OpenScope(ScopeType.Transaction, "});");
			return new OfflineArray(this, strIdentifierName + ".rows");
		}

		/// <summary>
		/// Adds a wg.Form.ShowMask() method invokation
		/// </summary>
		public void ShowMask()
		{
			AddMethodInvocation("wg.Form", "showMask");
		}

		/// <summary>
		/// Adds a wg.Form.HideMask() method invokation
		/// </summary>
		public void HideMask()
		{
			AddMethodInvocation("wg.Form", "hideMask");
		}

		/// <summary>
		/// Adds a debugger; statement
		/// </summary>
		public void Debug()
		{
			m_objCode.WriteLine("debugger;");
		}

		/// <summary>
		/// Adds break point statement
		/// </summary>
		public void Break()
		{
			m_objCode.WriteLine("break;");
		}

		/// <summary>
		/// Creates a variable that holds an offline component that wraps another server side component
		/// </summary>
		/// <param name="objComponent">THe server side component</param>
		/// <returns>The offline component</returns>
		public OfflineComponent GetOfflineComponent(IOfflineComponent objComponent)
		{
			return GetOfflineComponent<OfflineComponent>(objComponent);
		}

		/// <summary>
		/// Creates a variable that holds an offline component that wraps another server side component
		/// </summary>
		/// <param name="objComponent">THe server side component</param>
		/// <typeparam name="ComponentType">The type of the component object</typeparam>
		/// <returns>The offline component</returns>
		public ComponentType GetOfflineComponent<ComponentType>(IOfflineComponent objComponent) where ComponentType : OfflineComponent, new()
		{
			if (objComponent != null)
			{
				string strVariableName = GetVariableName(objComponent);
				ComponentType objOfflineComponent = new ComponentType();
				objOfflineComponent.Init(this, objComponent, strVariableName);
				// The variable is declared when the component is wrapped, so the wrapper can be
				// used only in statements written after this call. A null component writes nothing
				// and returns null.
				this.m_objCode.WriteLine(string.Format("var {0} = {1};", strVariableName, string.Format("wg.Form.getComponent({0})", objComponent.ID)));
				return objOfflineComponent;
			}
			return null;
		}

		/// <summary>
		/// Gets an object that enables access to the global variables during run-time
		/// </summary>
		public OfflineGlobals Globals
		{
			get
			{
				return m_offlineGlobals;
			}
		}

		/// <summary>
		/// Gets an object that enables access to the client event arguments during run-time
		/// </summary>
		public OfflineEventArguments EventArguments
		{
			get
			{
				return m_offlineEventArguments;
			}
		}

		/// <summary>
		/// Gets an object that provides access to the offline mode state
		/// </summary>
		public OfflineValue IsInOfflineMode
		{
			get
			{
				return new OfflineExpression(this.GetMethodInvocation("wg.Form", "getIsInOfflineMode"));
			}
		}

		/// <summary>
		/// Creates a while loop.
		/// </summary>
		/// <param name="strCondition">The condition expression to evaluate</param>
		/// <param name="arrParameters">The condition expression parameters.</param>
		public void StartWhile(string strCondition, params OfflineValue[] arrParameters)
		{
			StartWhile(new OfflineExpression(strCondition, arrParameters));
		}

		/// <summary>
		/// Creates a while loop.
		/// </summary>
		/// <param name="objCondition">The condition expression to evaluate</param>
		public void StartWhile(OfflineValue objCondition)
		{
			this.m_objCode.WriteLine(string.Format("while ({0}) {{", GetValueAsCode(objCondition)));
			OpenScope(ScopeType.While, "}");
		}

		/// <summary>
		/// End the last created while statement.
		/// </summary>
		public void EndWhile()
		{
			CloseScope(ScopeType.While);
		}

		/// <summary>
		/// Creats a for...in loop.
		/// </summary>
		/// <param name="strVariableName">The loop variable name.</param>
		/// <param name="objArray">The array to loop on.</param>
		public OfflineVariable StartForEach(string strVariableName, OfflineValue objArray)
		{
			// The array expression is used as a name, without copying it. It is evaluated again
			// for the length and for each element.
			OfflineVariable objIterator = new OfflineVariable(this, objArray.ToCode(this));
			// The index name "i" is made unique, so nested loops get "i", "i1" and so on. The
			// element variable is declared inside the For scope, so EndForEach closes both.
			OfflineVariable objIterationIndex = StartFor("i", 0, objIterator["length"]);
			return this.CreateVariable(strVariableName, objIterator[objIterationIndex]);
		}

		/// <summary>
		/// Ends the last created for...in loop.
		/// </summary>
		public void EndForEach()
		{
			CloseScope(ScopeType.For);
		}

		/// <summary>
		/// Creats a for loop.
		/// </summary>
		/// <param name="strVariableName">The loop variable name.</param>
		/// <param name="objFrom">Starts the iteration from.</param>
		/// <param name="objTo">Ends the iteration to.</param>
		public OfflineVariable StartFor(string strVariableName, OfflineValue objFrom, OfflineValue objTo)
		{
			string strLoopIdentifier = GetUniqueVariableName(strVariableName);
			m_objCode.WriteLine(string.Format("for (var {0} = {1}; {0} < {2}; {0}++) {{", strLoopIdentifier, GetValueAsCode(objFrom), GetValueAsCode(objTo)));
			OpenScope(ScopeType.For, "}");
			return new OfflineVariable(this, strLoopIdentifier);
		}

		/// <summary>
		/// End the last created for loop.
		/// </summary>
		public void EndFor()
		{
			CloseScope(ScopeType.For);
		}

		/// <summary>
		/// Gets the name of the offline component variable
		/// </summary>
		/// <param name="objComponent">The server side component</param>
		/// <returns>The name of the offline component variable</returns>
		private string GetVariableName(IOfflineComponent objComponent)
		{
			// An unnamed component falls back to "objComponent_" followed by its ID. The result is
			// still made unique, so two components with the same name do not collide.
			string strVariableName = objComponent.Name;
			if (string.IsNullOrEmpty(strVariableName))
			{
				strVariableName = string.Format("objComponent_{0}", objComponent.ID);
			}
			return GetUniqueVariableName(strVariableName);
		}

		/// <summary>
		/// Generates a unique variable name from a specified name
		/// </summary>
		/// <param name="strName">The name</param>
		/// <returns>A unique variable name</returns>
		private string GetUniqueVariableName(string strName)
		{
			// Names are reserved for the lifetime of this context, and ResetCode does not clear
			// them. Asking for "objResult" three times gives "objResult", "objResult1" and
			// "objResult2". Every generated identifier depends on this, so two nested callbacks
			// never shadow each other.
			int intIteration = 0;
			string strUniqueVariableName = strName;
			while (m_objCreatedVariables.Contains(strUniqueVariableName))
			{
				intIteration++;
				strUniqueVariableName = string.Format("{0}{1}", strName, intIteration);
			}
			m_objCreatedVariables.Add(strUniqueVariableName);
			return strUniqueVariableName;
		}

		/// <summary>
		/// Adds code that will result in a method invokation
		/// </summary>
		/// <param name="strTarget">The name of the invokation target object</param>
		/// <param name="strMember">The name of the target object member</param>
		/// <param name="arrArguments">The list of arguments</param>
		internal void AddMethodInvocation(string strTarget, string strMember, params OfflineValue[] arrArguments)
		{
			m_objCode.WriteLine(string.Format("{0};",GetMethodInvocation(strTarget, strMember, arrArguments)));
		}

		/// <summary>
		/// Adds code that will result in a variable assingment
		/// </summary>
		/// <param name="strVaraibleName">The name of the target variable</param>
		/// <param name="objValue">The value that will be assigned to the variable</param>
		public void AddVariableAssignment(string strVaraibleName, OfflineValue objValue)
		{
			m_objCode.WriteLine(string.Format("{0} = {1};", strVaraibleName, GetValueAsCode(objValue)));
		}

		/// <summary>
		/// Gets the value of a specified object as code
		/// </summary>
		/// <param name="objValue">The object</param>
		/// <returns>The value as code</returns>
		private string GetValueAsCode(OfflineValue objValue)
		{
			// A null value yields null, which string.Format writes as an empty string, so the
			// generated text simply leaves that slot blank.
			if (objValue != null)
			{
				return objValue.ToCode(this);
			}
			return null;
		}

		/// <summary>
		/// Gets the value of a method invokation as code
		/// </summary>
		/// <param name="strTarget">The name of the invokation target object</param>
		/// <param name="strMember">The name of the target object member</param>
		/// <param name="arrArguments">The list of arguments</param>
		/// <returns>The value as code</returns>
		internal string GetMethodInvocation(string strTarget, string strMember, params OfflineValue[] arrArguments)
		{
			// A named member is emitted in bracket form, for example wg.Event["send"](cb). With no
			// member, the target itself is called, for example alert("x").
			if (!string.IsNullOrEmpty(strMember))
			{
				return string.Format("{0}[\"{1}\"]({2})", strTarget, strMember, GetArgumentsCode(arrArguments));
			}
			return string.Format("{0}({1})", strTarget, GetArgumentsCode(arrArguments));
		}

		/// <summary>
		/// Gets a list of arguments as code
		/// </summary>
		/// <param name="arrArguments">The list of arguments</param>
		/// <returns>An arguments list</returns>
		internal string GetArgumentsCode(OfflineValue[] arrArguments)
		{
			StringBuilder objArguments = new StringBuilder();
			// A null element is written as "undefined" so that argument positions are kept. A null
			// array throws when the foreach enumerates it.
			foreach (OfflineValue objArgument in arrArguments)
			{
				if (objArguments.Length > 0)
				{
					objArguments.Append(", ");
				}
				if (objArgument != null)
				{
					objArguments.Append(objArgument.ToCode(this));
				}
				else
				{
					objArguments.Append("undefined");
				}
			}
			return objArguments.ToString();
		}

		/// <summary>
		/// Gets a string that represents the generated code
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ToCode()
		{
			return m_objCode.ToString();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetCode()
		{
			// Only the text is discarded. Open scopes and reserved names remain.
			this.m_objCode = new StringWriter();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void CloseScopes()
		{
			// All open scopes are closed without an error, even when none is open.
			this.CloseScope(true);
		}

		/// <summary>
		/// Preloads all of the images in a web page 
		/// </summary>
		/// <param name="intBlockSize">Indicates the maximum number of image sources that should be loaded with each request. A value of 0 or negative means no block should be used. A non-0 value will be ignored in Internet Explorer</param>
		/// <param name="intPreloadInterval">The interval in milliseconds between image loading follow-up attemps when processing requests while webpage is not fully loaded?</param>
		/// <param name="intRequestTimeout">The time in milliseconds to wait for each of the request responses</param>
		public void PreloadImages(int intBlockSize, int intPreloadInterval, int intRequestTimeout, PreloadImagesCompleteEventHandler onPreloadImagesComplete)
		{
			// Define the globals to use
			OfflineVariable fncCompareCounters = null;
			OfflineVariable fncOnLoad = null;
			OfflineVariable fncOnError = null;
			// These declarations go before the functions that use them, because onLoad, onError
			// and compareCounters read and update them as shared client variables.
			OfflineVariable blnAllImageSourcesLoaded = this.CreateVariable("blnAllImageSourcesLoaded", false);
			PreloadImagesCompleteEventTargetComponent objEventTarget = new PreloadImagesCompleteEventTargetComponent(onPreloadImagesComplete);
			OfflineVariable strPreloadImagesCompleteEventTargetID = this.CreateVariable("strPreloadImagesCompleteEventTargetID", objEventTarget.ID);
			OfflineVariable intTotalImagesToLoad = this.CreateVariable("intTotalImagesToLoad", 0);
			OfflineVariable intTotalImagesLoaded = this.CreateVariable("intTotalImagesLoaded", 0);
			OfflineVariable intTotalImagesLoadedThroughError = this.CreateVariable("intTotalImagesLoadedThroughError", 0);
			
			#region Functions and Events creation
			
			#region Defining the compareCounters function

			/* This function is invoked each time one of the image soruces is loaded, either successfully or due to a failure. 
			 * The function checks to see whether all of the images are loaded, and if the case - will create an event that 
			 * will be sent back to the server.
			 */

			this.StartIf(new OfflineExpression("typeof Gizmox === \"undefined\""));
			fncCompareCounters = this.StartFunction("compareCounters");
			// The completion event is raised only when every image has been counted as loaded or
			// failed, and only after the last block was reported with blnAllImageSourcesLoaded
			// set. With 10 images expected, 7 loaded and 3 errors, the check passes.
			this.StartIf(new OfflineExpression("{1} == {2} + {3} && {0} == true", blnAllImageSourcesLoaded, intTotalImagesToLoad, intTotalImagesLoaded, intTotalImagesLoadedThroughError));	
			// The last two arguments mark the event as unique by type only, so repeated
			// completions do not queue duplicate events.
			OfflineVariable objEvent = this.CreateEvent(strPreloadImagesCompleteEventTargetID, "PreloadImagesComplete", null, true, true);
			this.SetEventAttribute(objEvent, "TotalImagesLoaded", intTotalImagesLoaded);
			this.SetEventAttribute(objEvent, "TotalImagesFailedWithError", intTotalImagesLoadedThroughError);
			this.RaiseEvents();
			this.EndIf();
			this.EndFunction();
			this.EndIf();
			
			#endregion

			#region Defining the onLoad function

			/* On IE, functions with two arguments and more seem to not be referenceable. 
			 * This is why for each argument that the function needs to refer, we will create a variable and have it
			 * hold the value of the argument that is passed to the function.
			 * Then when the function is being called, we will assume that the arguments were passed ok. */

			this.StartIf(new OfflineExpression("typeof Gizmox === \"undefined\""));
			fncOnLoad = this.StartFunction("onLoad");
			// onLoad and onError each increment one counter and then recheck, so the final image
			// triggers the completion test whichever way it ends.
			this.AddVariableAssignment(intTotalImagesLoaded.ToCode(this), new OfflineExpression("{0} + 1", intTotalImagesLoaded));
			this.Invoke(fncCompareCounters);
			this.EndFunction();
			this.EndIf();
			
			#endregion

			#region Defining the onError function
			
			/* On IE, functions with two arguments and more seem to not be referenceable. 
			 * This is why for each argument that the function needs to refer, we will create a variable and have it
			 * hold the value of the argument that is passed to the function.
			 * Then when the function is being called, we will assume that the arguments were passed ok. */

			this.StartIf(new OfflineExpression("typeof Gizmox === \"undefined\""));
			fncOnError = this.StartFunction("onError");
			this.AddVariableAssignment(intTotalImagesLoadedThroughError.ToCode(this), new OfflineExpression("{0} + 1", intTotalImagesLoadedThroughError));
			this.Invoke(fncCompareCounters);
			this.EndFunction();	
			this.EndIf();

			#endregion

			#endregion

			// Without a completion handler, the overload at the end passes nulls, and the counting
			// and completion steps are then skipped.
			this.StartPreloadingImages(intBlockSize, intPreloadInterval, intRequestTimeout, fncCompareCounters, fncOnLoad, fncOnError, blnAllImageSourcesLoaded, intTotalImagesToLoad);
		}

		/// <summary>
		/// Preloads all of the images in a web page 
		/// </summary>
		/// <param name="intBlockSize">Indicates the maximum number of image sources that should be loaded with each request. A value of 0 or negative means no block should be used. A non-0 value will be ignored in Internet Explorer</param>
		/// <param name="intPreloadInterval">The interval in milliseconds between image loading follow-up attemps when processing requests while webpage is not fully loaded?</param>
		/// <param name="intRequestTimeout">The time in milliseconds to wait for each of the request responses</param>
		private void StartPreloadingImages(int intBlockSize, int intPreloadInterval, int intRequestTimeout, OfflineVariable fncCompareCounters, OfflineVariable fncOnLoad, OfflineVariable fncOnError, OfflineVariable blnAllImageSourcesLoaded, OfflineVariable intTotalImagesToLoad)
		{
			// Define the local variables to use
			OfflineVariable intLastImageSourceIndexParsed = this.CreateVariable("intLastImageSourceIndexParsed", 0);
			OfflineVariable intBlockSizeValue = this.CreateVariable("intBlockSize", intBlockSize);
			
			#region Get the url for the image sources

			#region Defining the url variable and setting the value to the external static gateway address

			// The block size goes both into the gateway URL and into a client variable.
			OfflineVariable strUrl = this.CreateVariable("strUrl", OfflineDataStaticGateway.GetUrl<PreloadAllImagesGateway>(
				"GetPreloadImagesData", "intBlockSize", intBlockSize.ToString()));
			#endregion

			#region Defining a timer to invoke the event preload all images again if for some reason they were not successfully cached

			// Every request runs inside the interval, so fetching repeats until one of the else
			// branches below clears the handle.
			OfflineValue intImagePreloadStabilizer = this.StartInterval(intPreloadInterval);

			#endregion

			#region Obtaining the JSON data that holds the image Urls

			// This block will get executed depending on the offline mode state
			this.StartIf(new OfflineExpression("{0}", this.IsInOfflineMode));

			// Get the Json
			OfflineVariable objJson = this.GetJSON(new OfflineExpression("{0} + \"?render=\" + {1}", strUrl, intLastImageSourceIndexParsed), intRequestTimeout);

			#region Parse the information returned from the getJSON request

			// From the parameters retrieved from the request that was issue by the code block above, we get the parameter that holds 
			// the data Json.
			this.StartIf(objJson);

			OfflineVariable objData = this.CreateVariable("objData", new OfflineExpression("{0}", objJson.Value));

			// We will continue to have executed this code block while the backend returns image sources;
			// an empty block means all of them were sent
			this.StartIf(new OfflineExpression("{0}.length", objData.Value));

			// The total is increased by the length of each block returned, so it grows across
			// requests.
			if (intTotalImagesToLoad != null)
			{
				this.AddVariableAssignment(
					intTotalImagesToLoad.Name,
					new OfflineExpression("{0} + {1}.length", intTotalImagesToLoad, objData.Value));
			}

			OfflineVariable objIterator = this.StartForEach("objImageData", objJson);

			// Get the image source
			OfflineVariable objImage = this.CreateVariable("objImage", new OfflineExpression("{0}.src", objIterator));

			// Only an image data item with a source is loaded.
			this.StartIf(new OfflineExpression("{0}", objImage));		

			// Create the image element
			OfflineVariable objScript = this.CreateVariable("objResult", new OfflineExpression(this.GetMethodInvocation("document", "createElement", "img")));

			this.StartIf(new OfflineExpression("{0}", objScript));

			// Assign the onload and onerror events handler function names to the image load and error events
			if (fncOnError != null && fncOnLoad != null)
			{
				// The handlers are attached only when the completion functions exist. Without
				// them, the count of loaded images cannot complete.
				objScript["onerror"] = fncOnError;
				objScript["onload"] = fncOnLoad;
			}

			this.AddVariableAssignment(new OfflineExpression("{0}.src", objScript).ToCode(this), objImage.Value);

			// Increment the OfflineVariable to point at the last image source found to have been successfully parsed
			this.AddVariableAssignment("intLastImageSourceIndexParsed", new OfflineExpression("1 + {0}", intLastImageSourceIndexParsed));

			this.EndIf();

			this.EndIf();

			this.EndForEach();

			// Stop the interval in case of a performance error
			this.StartElse();

			// Clear the preload all image timeout if all images were correctly cached
			this.ClearInterval(intImagePreloadStabilizer);

			// Setting the flag before calling compareCounters lets the completion check pass once
			// the counters agree.
			if (fncCompareCounters != null && blnAllImageSourcesLoaded != null)
			{
				this.AddVariableAssignment(blnAllImageSourcesLoaded.Name, true);
				this.Invoke(fncCompareCounters);
			}

			this.EndIf();

			// Clear the preload all image timeout if at least one image source was correctly cached
			this.StartElse();
			this.ClearInterval(intImagePreloadStabilizer);

			this.EndIf();

			// Clear the preload all image timeout if the request did not return a Json object
			this.StartElse();
			this.ClearInterval(intImagePreloadStabilizer);
			
			this.EndIf();

			#endregion

			#endregion

			// Closing the interval writes the interval length, which ends the setInterval call.
			this.EndInterval();			
			
			#endregion
		}

		/// <summary>
		/// Preloads all of the images in a web page 
		/// </summary>
		/// <param name="intBlockSize">Indicates the maximum number of image sources that should be loaded with each request. A value of 0 or negative means no block should be used. A non-0 value will be ignored in Internet Explorer</param>
		/// <param name="intPreloadInterval">The interval in milliseconds between image loading follow-up attemps when processing requests while webpage is not fully loaded?</param>
		/// <param name="intRequestTimeout">The time in milliseconds to wait for each of the request responses</param>
		public void PreloadImages(int intBlockSize, int intPreloadInterval, int intRequestTimeout)
		{
			this.StartPreloadingImages(intBlockSize, intPreloadInterval, intRequestTimeout, null, null, null, null, null);
		}

		#endregion

		#region Classes

		/// <summary>
		/// This class provides access to the &lt;see cref="OfflineContext"/&gt; client event arguments
		/// </summary>
		public class OfflineEventArguments
		{
			#region Fields

			/// <summary>
			/// A reference to the local &lt;see cref="OfflineContext"/&gt;
			/// </summary>
			private readonly OfflineContext m_objOfflineContext;

			#endregion

			#region Constructors
			
			/// <summary>
			/// Creates a new instance of the &lt;see cref="OfflineEventArguments"/&gt; class
			/// </summary>
			/// <param name="objOfflineContext">The &lt;see cref="OfflineContext"/&gt; in which those values are available</param>
			internal OfflineEventArguments(OfflineContext objOfflineContext)
			{
				this.m_objOfflineContext = objOfflineContext;
			}

			#endregion

			#region Indexer

			/// <summary>
			/// Gets an event argument
			/// </summary>
			/// <param name="strName">The argument name</param>
			public OfflineValue this[string strName]
			{
				get
				{
					// Create a copy
					OfflineVariable objVariable = this.m_objOfflineContext.CreateVariable("objEventArgumentCopy", new OfflineExpression("null"));
					this.m_objOfflineContext.StartIf(new OfflineExpression("window.__eventManager != null"));
					this.m_objOfflineContext.AddVariableAssignment(objVariable.Name, new OfflineExpression("window.__eventManager.{0}", strName));
					this.m_objOfflineContext.EndIf();
					return objVariable;
				}
			}

			#endregion

			public ComponentType GetSourceComponent<ComponentType>() where ComponentType : OfflineComponent, new()
			{
				OfflineVariable objSourceID = this.m_objOfflineContext.CreateVariable("objSourceID", this["SrcElement"]);
				ComponentType objSourceComponent = m_objOfflineContext.CreateComponentVariable<ComponentType>("objSourceComponent", new OfflineExpression("null"));
				// The lookup runs only when the source element exists and has getAttribute.
				// Otherwise the component variable stays null.
				this.m_objOfflineContext.StartIf(new OfflineExpression("{0} && {1}.getAttribute", objSourceID, objSourceID));
				this.m_objOfflineContext.AddVariableAssignment(objSourceComponent.Name, new OfflineExpression("wg.Form.getComponent({0}.getAttribute(\"_instance\"))", objSourceID));
				this.m_objOfflineContext.EndIf();
				return objSourceComponent;
			}

		    public ComponentType GetMemberComponent<ComponentType>() where ComponentType : OfflineComponent, new()
		    {
		        OfflineVariable objTargetID = this.m_objOfflineContext.CreateVariable("objTargetID", this["SrcElement"]);
                OfflineVariable objMemberID = this.m_objOfflineContext.CreateVariable("objMemberID", this["objMemberID"]);
                ComponentType objMemberComponent = m_objOfflineContext.CreateComponentVariable<ComponentType>("objMemberComponent", new OfflineExpression("null"));
		        // Both the target element and the member identifier have to be present before the
		        // component is looked up. Otherwise the variable stays null.
		        this.m_objOfflineContext.StartIf(new OfflineExpression("{0} && {1}.getAttribute && {2} && {3}", objTargetID, objTargetID, objMemberID, objMemberID));
				this.m_objOfflineContext.AddVariableAssignment(objMemberComponent.Name, new OfflineExpression("wg.Form.getComponent({1}, {0}.getAttribute(\"_instance\"))", objTargetID, objMemberID));
                this.m_objOfflineContext.EndIf();
		        return objMemberComponent;
			}
		}

		/// <summary>
		/// This class provides access to the &lt;see cref="OfflineContext"/&gt; global variables
		/// </summary>
		public class OfflineGlobals
		{
			#region Fields

			/// <summary>
			/// A reference to the local &lt;see cref="OfflineContext"/&gt;
			/// </summary>
			private readonly OfflineContext m_objContext;

			#endregion

			#region Constructors
			
			/// <summary>
			/// Creates a new instance of the &lt;see cref="OfflineGlobals"/&gt; class
			/// </summary>
			/// <param name="objContext">The &lt;see cref="OfflineContext"/&gt; to which those values belongs</param>
			internal OfflineGlobals(OfflineContext objContext)
			{
				this.m_objContext = objContext;
			}

			#endregion

			#region Indexer

			/// <summary>
			/// Gets the value of a global variable
			/// </summary>
			/// <param name="strName">The global variable name</param>
			public OfflineValue this[string strName]
			{
				get
				{
					return new OfflineWindowVariable(strName);
				}
				set
				{
					// The setter writes the assignment to the code immediately, while the getter
					// only returns a reference. A null value assigns the JavaScript null.
					string strIdentifier = (new OfflineWindowVariable(strName)).ToCode(this.m_objContext);
					string strValue;

					if (value != null)
					{
						strValue = value.ToCode(this.m_objContext);
					}
					else
					{
						strValue = "null";
					}
					this.m_objContext.m_objCode.WriteLine("{0} = {1};", strIdentifier, strValue);
				}
			}

			#endregion
		}

		/// <summary>
		/// This class represents a client error raised while executing client code
		/// </summary>
		public class OfflineException : OfflineVariable
		{
			#region Constructors

			/// <summary>
			/// Creates a new instance of the &lt;see cref="OfflineException"/&gt; class
			/// </summary>
			/// <param name="objContext">The offline context</param>
			/// <param name="strIdentifierName">The identifier name</param>
			internal OfflineException(OfflineContext objContext, string strIdentifierName) : base(objContext, strIdentifierName) { }

			#endregion

			#region Properties

			/// <summary>
			/// Gets an exception message
			/// </summary>
			public OfflineValue Message
			{
				get
				{
					return this["message"];
				}
			}

			/// <summary>
			/// Gets an exception name
			/// </summary>
			public OfflineValue Name
			{
				get
				{
					return this["name"];
				}
			}

			#endregion
		}

		#endregion
	}
}
