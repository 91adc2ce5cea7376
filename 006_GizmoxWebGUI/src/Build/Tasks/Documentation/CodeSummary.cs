namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// Represents a Summary Code Element 
	/// </summary>
	internal class CodeSummary : CodeElement
	{
		/// <summary>
		/// Starts empty so Push can append fragments in arrival order. The value comes only from
		/// Push calls.
		/// </summary>
		private string mstrValue = string.Empty;

		//Creates a new instance
		internal CodeSummary(string strDefinition, int intCodeLine)
			: base("Summary", intCodeLine)
		{ }

		#region Properties

		/// <summary>
		/// The value of the summary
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
