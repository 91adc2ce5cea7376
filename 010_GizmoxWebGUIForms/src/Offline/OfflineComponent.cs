namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// A client variable that holds a component; subclasses write its client methods.
	/// </summary>
	public class OfflineComponent : OfflineValue
	{
		#region Fields

		/// <summary>
		/// The context that writes the code
		/// </summary>
		private OfflineContext mobjContext;

		/// <summary>
		/// The server component, if any
		/// </summary>
		private IOfflineComponent mobjComponent;

		/// <summary>
		/// The client variable name
		/// </summary>
		private string mstrName;

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineComponent"/&gt; class
		/// </summary>
		public OfflineComponent()
		{
		}

		/// <summary>
		/// Creates a new instance of the &lt;see cref="OfflineComponent"/&gt; class
		/// </summary>
		/// <param name="objContext">The offline context</param>
		/// <param name="objComponent">The server component, if any</param>
		/// <param name="strVariableName">The client variable name</param>
		internal OfflineComponent(OfflineContext objContext, IOfflineComponent objComponent, string strVariableName)
		{
			Init(objContext, objComponent, strVariableName);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the client variable name
		/// </summary>
		public string Name
		{
			get { return mstrName; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Binds the component to its context and client variable
		/// </summary>
		internal void Init(OfflineContext objContext, IOfflineComponent objComponent, string strVariableName)
		{
			mobjContext = objContext;
			mobjComponent = objComponent;
			mstrName = strVariableName;
		}

		/// <summary>
		/// Gets an invocation of a client method of the component as code
		/// </summary>
		protected string GetMethodInvocation(string strMember, params OfflineValue[] arrArguments)
		{
			return mobjContext.GetMethodInvocation(mstrName, strMember, arrArguments);
		}

		/// <summary>
		/// Adds an invocation of a client method of the component
		/// </summary>
		protected void AddMethodInvocation(string strMember, params OfflineValue[] arrArguments)
		{
			mobjContext.AddMethodInvocation(mstrName, strMember, arrArguments);
		}

		/// <summary>
		/// Gets the component as client code
		/// </summary>
		public override string ToCode(OfflineContext objContext)
		{
			return mstrName;
		}

		#endregion
	}
}
