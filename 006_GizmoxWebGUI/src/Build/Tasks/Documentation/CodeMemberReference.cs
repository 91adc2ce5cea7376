namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// A use of a member by name in code. Two references are equal when type and name are.
	/// </summary>
	public class CodeMemberReference
	{
		private readonly CodeReferenceType menmType;
		private readonly string mstrName;

		/// <summary>
		/// Creates a reference.
		/// </summary>
		/// <param name="enmType">The kind of member referenced.</param>
		/// <param name="strName">The name of the member referenced.</param>
		public CodeMemberReference(CodeReferenceType enmType, string strName)
		{
			menmType = enmType;
			mstrName = strName;
		}

		/// <summary>Gets the kind of member referenced.</summary>
		public CodeReferenceType Type
		{
			get { return menmType; }
		}

		/// <summary>Gets the name of the member referenced.</summary>
		public string Name
		{
			get { return mstrName; }
		}

		public override bool Equals(object objOther)
		{
			CodeMemberReference objReference = objOther as CodeMemberReference;
			return objReference != null && objReference.menmType == menmType && objReference.mstrName == mstrName;
		}

		public override int GetHashCode()
		{
			return menmType.GetHashCode() ^ (mstrName == null ? 0 : mstrName.GetHashCode());
		}
	}
}
