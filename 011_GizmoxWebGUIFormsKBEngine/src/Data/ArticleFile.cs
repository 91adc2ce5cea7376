using System;


using System.Xml;
using System.Xml.XPath;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Base for stored objects that keep creator, updater and their timestamps as XML attributes.
	/// </summary>
	public abstract class ArticleFile : ArticleObject
	{
		#region Internals

		ArticleAuthor mobjCreatedBy = null;

		ArticleAuthor mobjUpdatedBy = null;

		/// <summary>
		/// Both timestamps default to construction time until LoadAttributes replaces them.
		/// </summary>
		DateTime mobjCreatedOn = DateTime.Now;

		DateTime mobjUpdatedOn = DateTime.Now;

		#endregion

		#region Construction

		protected ArticleFile(ArticleObject objParent, String strCode, bool blnIsNew)
			: base(objParent, strCode, blnIsNew)
		{
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Gets the creator.
		/// </summary>
		/// <value>
		/// The creator.
		/// </value>
		public ArticleAuthor CreatedBy
		{
			get { return mobjCreatedBy; }
		}

		/// <summary>
		/// Gets the author.
		/// </summary>
		/// <value>
		/// The author.
		/// </value>
		public ArticleAuthor UpdatedBy
		{
			get { return mobjUpdatedBy; }
		}

		/// <summary>
		/// Gets the created on.
		/// </summary>
		/// <value>
		/// The created on.
		/// </value>
		public DateTime CreatedOn
		{
			get { return mobjCreatedOn; }
		}

		/// <summary>
		/// Gets the updated on.
		/// </summary>
		/// <value>
		/// The updated on.
		/// </value>
		public DateTime UpdatedOn
		{
			get { return mobjUpdatedOn; }
		}

		/// <summary>
		/// Sets the author.
		/// </summary>
		/// <param name="objAuthor">The author.</param>
		internal void SetAuthor(ArticleAuthor objAuthor)
		{
			mobjCreatedBy = objAuthor;
		}

		#endregion

		/// <summary>
		/// Loads the attributes.
		/// </summary>
		/// <param name="objNode">The node.</param>
		/// <param name="strPath">The path.</param>
		protected override void LoadAttributes(XPathNavigator objNode, string strPath)
		{
			//Get created by
			String strCreatedBy = objNode.GetAttribute("CreatedBy", "");
			if (!string.IsNullOrEmpty(strCreatedBy))
			{
				mobjCreatedBy = Storage.GetAuthor(strCreatedBy);
				if (mobjCreatedBy == null)
				{
					// An author code that no longer resolves falls back to the anonymous author.
					mobjCreatedBy = Storage.Anonymous;
				}
				// Covers the case where both the lookup and the fallback give null.
				if (mobjCreatedBy != null)
				{
					Article objArticle = this as Article;
					if (objArticle != null)
					{
						// Only Article instances are registered with their creator.
						mobjCreatedBy.Register(objArticle);
					}
				}
			}
			//Get created on
			String strCreatedOn = objNode.GetAttribute("CreatedOn", "");
			if (!string.IsNullOrEmpty(strCreatedOn))
			{
				long lngTicks = 0;
				// A value that fails to parse leaves 0 ticks, which gives DateTime.MinValue.
				long.TryParse(strCreatedOn, out lngTicks);
				mobjCreatedOn = new DateTime(lngTicks);
			}

			//Get updated by
			String strUpdatedBy = objNode.GetAttribute("UpdatedBy", "");
			if (!string.IsNullOrEmpty(strUpdatedBy))
			{
				mobjUpdatedBy = Storage.GetAuthor(strUpdatedBy);
				if (mobjUpdatedBy == null)
				{
					mobjUpdatedBy = Storage.Anonymous;
				}
			}
			//Get updated on
			String strUpdatedOn = objNode.GetAttribute("UpdatedOn", "");
			if (!string.IsNullOrEmpty(strUpdatedOn))
			{
				long lngTicks = 0;
				long.TryParse(strUpdatedOn, out lngTicks);
				mobjUpdatedOn = new DateTime(lngTicks);
			}
		}


		/// <summary>
		/// Saves the attributes.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		/// <param name="objAuthor">The author.</param>
		protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
		{
			// Every save records the saving author and the current time as the update. The creator
			// is set only when none is known yet.
			mobjUpdatedBy = objAuthor;
			mobjUpdatedOn = DateTime.Now;
			mobjCreatedBy = (mobjCreatedBy != null) ? mobjCreatedBy : objAuthor;
			objWriter.WriteAttributeString("CreatedBy", GetAuthorUsername(mobjCreatedBy));
			// CreatedOn is never changed by saving. For a new object it keeps its construction
			// time.
			objWriter.WriteAttributeString("CreatedOn", mobjCreatedOn.Ticks.ToString());
			objWriter.WriteAttributeString("UpdatedBy", GetAuthorUsername(objAuthor));
			objWriter.WriteAttributeString("UpdatedOn", mobjUpdatedOn.Ticks.ToString());
		}

		/// <summary>
		/// Gets the name of the author username.
		/// </summary>
		/// <param name="objAuthor">The author.</param>
		/// <returns></returns>
		private string GetAuthorUsername(ArticleAuthor objAuthor)
		{
			// A null author is written as an empty string, which LoadAttributes treats as absent.
			if(objAuthor != null)
			{
				return objAuthor.Code ;
			}
			return "";
		}

	}
}
