using System;
using System.Collections.Generic;
using System.Linq;

namespace Gizmox.WebGUI.Silverlight.State
{
	/// <summary>
	/// Provides invocation info for a method
	/// </summary>
	public class InvocationInfo
	{
		#region Fields

		/// <summary>
		/// Method arguments to be passed on invocation
		/// </summary>
		private string[] marrArgs;

		/// <summary>
		///  The member instance ref
		/// </summary>
		private int mintTarget = 0;

		/// <summary>
		/// The target method name
		/// </summary>
		private string mstrMember = string.Empty;

		/// <summary>
		/// This method prefix.
		/// </summary>
		private string mstrPrefix = "Instance";

		/// <summary>
		/// Indicates whether the method was handled or not.
		/// </summary>
		private bool mblnHandled = false;

		#endregion

		#region Ctor

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="strMember"></param>
		/// <param name="strTarget"></param>
		/// <param name="arrArgs"></param>
		public InvocationInfo(string strMember, string strTarget, string[] arrArgs)
		{
			// The member is parsed first, so the target default is settled before the arguments
			// are stored.
			SetMember(strMember, strTarget);
			marrArgs = arrArgs;
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="strMember"></param>
		/// <param name="objInvocationState"></param>
		public InvocationInfo(string strMember, ElementState objInvocationState)
		{
			// An empty default target means the target comes only from the "target:" part of the
			// member string, and is 0 otherwise.
			SetMember(strMember, "");
			List<string> objArgs = new List<string>();
			int intIndex = 0;
			// Reads ARG0, ARG1 and so on until the first missing index, so a gap ends the list.
			while (objInvocationState.HasAttribute( string.Format("ARG{0}", intIndex)))
			{
				string strArg = objInvocationState.GetAttribute(string.Format("ARG{0}", intIndex), "");

				//Check if we are processing arg0, which might be
				//the target and not a method argument
				if ( intIndex != 0 || mintTarget.ToString() != strArg)
				{
					// ARG0 is dropped when it equals the target number, so it is not passed twice;
					// for example, with target 5 and ARG0 "5", args start at ARG1.
					objArgs.Add( strArg);
				}
				intIndex++;
			}
			marrArgs = objArgs.ToArray();
		}

		#endregion 


		#region Methods

		/// <summary>
		/// Sets the member name and prefix from a method name and target
		/// </summary>
		/// <param name="strMember"></param>
		/// <param name="strTarget"></param>
		private void SetMember(string strMember, string strTarget)
		{
			// Format is "target:prefix_member". With "7:Grid_Sort_Rows" the target is 7, the
			// prefix is "Grid" and the member is "Sort_Rows".
			string[] arrTargetMemberArgs = strMember.Split(new char[] { ':' });
			if (arrTargetMemberArgs.Length > 0)
			{
				// A non-numeric first part leaves the member empty unless there is a ':' part;
				// with no ':' the whole string is treated only as a target.
				if (!int.TryParse(arrTargetMemberArgs[0], out mintTarget))
				{
					// If no target is passed use the default target argument
					int.TryParse(strTarget, out mintTarget);
				}
			}
			if (arrTargetMemberArgs.Length > 1)
			{
				string[] arrPrefixMemberArgs = arrTargetMemberArgs[1].Split(new char[] { '_' });
				if (arrPrefixMemberArgs.Length > 1)
				{
					mstrPrefix = arrPrefixMemberArgs[0];
					// Only the first '_' splits; the rest is rejoined, so member names can contain
					// underscores.
					mstrMember = string.Join("_", arrPrefixMemberArgs, 1, arrPrefixMemberArgs.Length - 1);
				}
				else
				{
					// Without '_' the prefix stays at the default "Instance".
					mstrMember = arrPrefixMemberArgs[0];
				}
			}
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets target
		/// </summary>
		public int Target
		{
			get
			{
				return mintTarget;
			}
		}

		/// <summary>
		/// Gets the method's prefix
		/// </summary>
		public string Prefix
		{
			get
			{
				return mstrPrefix;
			}
		}

		/// <summary>
		/// Gets the Handled flag
		/// </summary>
		public bool Handled
		{
			get
			{
				return mblnHandled;
			}
			set
			{
				mblnHandled = value;
			}
		}

		/// <summary>
		/// Gets the member name
		/// </summary>
		public string Member
		{
			get
			{
				return mstrMember;
			}
		}

		/// <summary>
		/// Gets the argument at specific index
		/// </summary>
		public string this[int intIndex]
		{
			get
			{
				// Out-of-range indexes return an empty string instead of throwing; a negative
				// index is not guarded.
				if (marrArgs.Length > intIndex)
				{
					return marrArgs[intIndex];
				}
				return string.Empty;
			}
		}

		#endregion
	}
}
