using System.IO;

namespace Gizmox.WebGUI.Build.Tasks.Documentation
{
	/// <summary>
	/// Where the documented folders and files come from; items are whatever object the storage
	/// uses for them.
	/// </summary>
	public interface IReflectorStorage
	{
		/// <summary>Retrieves the sub folders of a folder.</summary>
		object[] GetFolders(object objFolder);

		/// <summary>Retrieves the files of a folder.</summary>
		object[] GetFiles(object objFolder);

		/// <summary>Opens a file.</summary>
		Stream GetFile(object objFile);

		/// <summary>Gets the name of an item.</summary>
		string GetFileName(object objItem);

		/// <summary>Verifies whether an item exists.</summary>
		bool Exists(object objFile);

		/// <summary>Gets the extension of an item.</summary>
		string GetExtension(object objFile);

		/// <summary>Gets the full path of an item.</summary>
		string GetFullPath(object objItem);

		/// <summary>Gets the description of an item.</summary>
		string GetDescirption(object objItem);
	}
}
