using System;
using System.Text.RegularExpressions;

namespace Gizmox.WebGUI.Server.Compiler.Locators
{
	/// <summary>
	/// Summary description for MatchLocator.
	/// </summary>
	internal class MatchLocator : Locator
	{
		//Index of first match
		int _intIndex;  

		//Length of match
		int _intLength;  

		internal MatchLocator(Scope objScope, Match objMatch) : base(objScope)
		{
			//Set default value(s)
			this._intIndex = objMatch.Index;
			this._intLength = objMatch.Length;
		} 

		/// <summary>
		/// Nested matches are relative to the container's value. For example, a container at 100
		/// with an inner match at 5 gives index 105 in the resource text.
		/// </summary>
		internal MatchLocator(Scope objScope, Match objContainerMatch, Match objMatch) : base(objScope)
		{
			//Set default value(s)
			this._intIndex = objContainerMatch.Index + objMatch.Index;
			this._intLength = objMatch.Length;
		} 


		public override int Length
		{
			get
			{
				return this._intLength;
			}
		}

		public override int Index
		{
			get
			{
				return this._intIndex;
			}
		}
	}
}
