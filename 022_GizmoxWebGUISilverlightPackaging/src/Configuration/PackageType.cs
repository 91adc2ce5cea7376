namespace Gizmox.WebGUI.Silverlight.Packaging.Configuration
{
	/// <summary>
	/// A primary package is the one the Silverlight client loads first; the others are loaded on
	/// demand.
	/// </summary>
	public enum PackageType
	{
		Primary,
		NonPrimary
	}
}
