namespace FredCK.FCKeditorV2
{
	/// <summary>
	/// Text direction.
	/// </summary>
	public enum LanguageDirection
	{
		/// <summary>
		/// Left to right.
		/// </summary>
		LeftToRight,

		/// <summary>
		/// Right to left.
		/// </summary>
		RightToLeft
	}
}
