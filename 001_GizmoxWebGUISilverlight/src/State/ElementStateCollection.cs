namespace Gizmox.WebGUI.Silverlight.State
{
	/// <summary>
	/// Represents a strong typed collection of ElementState items.
	/// </summary>
	public class ElementStateCollection : ObjectStateCollection<ElementState>
	{
		/// <summary>
		/// Internal, so only this assembly can create the collection for a given owner.
		/// </summary>
		internal ElementStateCollection(object objOwner)
			: base(objOwner)
		{
		}
	}
}
