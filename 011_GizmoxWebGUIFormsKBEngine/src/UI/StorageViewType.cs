using System;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Represents storage view type.
	/// </summary>
	[Flags]
	public enum StorageViewType
	{
		/// <summary>
		/// Represents an invalid view.
		/// </summary>
		InvalidView = 0x01,

		/// <summary>
		/// Represents a category view.
		/// </summary>
		CategoryView = 0x02,

		/// <summary>
		/// Represents a category edit.
		/// </summary>
		CategoryEdit = 0x04,

		/// <summary>
		/// Represents an article view.
		/// </summary>
		ArticleView = 0x08,

		/// <summary>
		/// Represents an article edit.
		/// </summary>
		ArticleEdit = 0x10,

		/// <summary>
		/// Represents the main view.
		/// </summary>
		MainView = 0x20,

		/// <summary>
		/// Represents an author view.
		/// </summary>
		AuthorView = 0x40,

		/// <summary>
		/// Represents an author edit.
		/// </summary>
		AuthorEdit = 0x80,

		/// <summary>
		/// Represents an article submit.
		/// </summary>
		ArticleSubmit = 0x100,

		/// <summary>
		/// Represents an search view.
		/// </summary>
		SearchView = 0x200
	}
}
