namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// Represent a Returns Code Element 
	/// </summary>
	internal class CodeReturns : CodeElement
	{
		/// <summary>
		/// Starts empty so Push can append fragments in arrival order. The value comes only from
		/// Push calls.
		/// </summary>
		private string mstrValue = string.Empty;

		//Creates a new instance
		internal CodeReturns(string strDefinition, int intCodeLine)
			: base("Returns", intCodeLine)
		{}

		#region Properties

		/// <summary>
		/// The value of the returns element
		/// </summary>
		public string Value
		{
			get { return mstrValue; }
		}

		#endregion

		#region Parsing

		/// <summary>
		/// Processes the content of the element
		/// </summary>
		/// <param name="strDefinition"></param>
		internal override void Push(string strDefinition)
		{
			//Append definition
			mstrValue += strDefinition;
		}

		#endregion
	}
}
