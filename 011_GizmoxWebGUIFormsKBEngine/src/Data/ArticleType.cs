/*
 * Represents one article type read from a Storage.dat node and keeps the articles registered with
 * it. The type is written back as a "Type" element through the shared attribute writer.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Summary description for ArticleType.
	/// </summary>
	public class ArticleType : ArticleObject
	{
		#region Private Fields

		private List<Article> mobjArticles = new List<Article>();

		#endregion

		#region Constructor

		internal ArticleType(ArticleStorage objParent, XPathNavigator objNode, string strPath)
			: base(objParent, objNode, strPath) 
		{
		}

		#endregion

		#region Protected Properties

		protected override string ElementFile 
		{
			get { return null; }
		}
		
		internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor) 
		{
			objWriter.WriteStartElement("Type");
			this.SaveAttributes(objWriter, objAuthor);
			objWriter.WriteEndElement();						
		}

		protected override string ElementName 
		{
			get { return "Type"; }
		}
		
		#endregion

		/// <summary>
		/// Register skips an article already listed and Unregister skips one that is absent, so
		/// each article appears at most once.
		/// </summary>
		internal void Register(Article objArticle)
		{
			if (!mobjArticles.Contains(objArticle))
			{
				mobjArticles.Add(objArticle);
			}
		}
		
		internal void Unregister(Article objArticle)
		{
			if (mobjArticles.Contains(objArticle))
			{
				mobjArticles.Remove(objArticle);
			}
		}
	}
}
