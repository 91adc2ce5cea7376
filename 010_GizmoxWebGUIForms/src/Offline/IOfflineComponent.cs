namespace Gizmox.WebGUI.Forms.Offline
{
	/// <summary>
	/// A server component that client code can reach by its ID.
	/// </summary>
	public interface IOfflineComponent
	{
		/// <summary>
		/// Gets the component ID the client looks it up by
		/// </summary>
		long ID { get; }

		/// <summary>
		/// Gets the component name
		/// </summary>
		string Name { get; }
	}
}
