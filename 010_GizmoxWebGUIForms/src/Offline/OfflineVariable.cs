using System;

namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// A client variable, or any client reference that can be read, indexed and assigned.
	/// </summary>
	public class OfflineVariable : OfflineValue
	{
		#region Fields

		/// <summary>
		/// The context that writes the code of this variable
		/// </summary>
		private OfflineContext mobjContext;

		/// <summary>
		/// The client identifier (or reference expression)
		/// </summary>
		private string mstrName;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineVariable"/&gt; class
		/// </summary>
		/// <param name="objContext">The offline context</param>
		/// <param name="strName">The client identifier</param>
		internal OfflineVariable(OfflineContext objContext, string strName)
		{
			mobjContext = objContext;
			mstrName = strName;
		}

		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineVariable"/&gt; class
		/// </summary>
		public OfflineVariable()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the context that writes the code of this variable
		/// </summary>
		public OfflineContext Context
		{
			get { return mobjContext; }
			internal set { mobjContext = value; }
		}

		/// <summary>
		/// Gets the client identifier
		/// </summary>
		public string Name
		{
			get { return mstrName; }
			internal set { mstrName = value; }
		}

		/// <summary>
		/// Gets the value the variable holds
		/// </summary>
		public OfflineValue Value
		{
			get { return this; }
		}

		/// <summary>
		/// Gets or sets a member of the client object
		/// </summary>
		/// <param name="strMember">The member name</param>
		public OfflineVariable this[string strMember]
		{
			get { return new OfflineVariable(mobjContext, string.Format("{0}.{1}", mstrName, strMember)); }
			set { mobjContext.AddVariableAssignment(string.Format("{0}.{1}", mstrName, strMember), value); }
		}

		/// <summary>
		/// Gets an element of the client object by a client index
		/// </summary>
		/// <param name="objIndex">The index</param>
		public OfflineVariable this[OfflineValue objIndex]
		{
			get { return new OfflineVariable(mobjContext, string.Format("{0}[{1}]", mstrName, objIndex.ToCode(mobjContext))); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds an invocation of a method of the client object
		/// </summary>
		/// <param name="strMember">The method name</param>
		/// <param name="arrArguments">The invocation arguments</param>
		public void Invoke(string strMember, params OfflineValue[] arrArguments)
		{
			mobjContext.AddMethodInvocation(mstrName, strMember, arrArguments);
		}

		/// <summary>
		/// Gets the variable as client code
		/// </summary>
		public override string ToCode(OfflineContext objContext)
		{
			return mstrName;
		}

		#endregion
	}
}
