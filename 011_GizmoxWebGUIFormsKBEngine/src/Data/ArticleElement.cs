using System.Xml.XPath;
using System.Xml;
using System.Collections.Generic;
using System.Web.UI;
using System.Xml.Xsl;
using DOMDocument = System.Xml.XmlDocument;
using DOMNode = System.Xml.XmlNode;
using Gizmox.WebGUI.Forms.KB.Engine.Configuration;
using Gizmox.WebGUI.Forms.KB.Engine.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Element with custom behaviors
	/// </summary>
	public abstract class ArticleElement : ArticleObject
	{
		#region Creation

		/// <summary>
		/// Creates the view control.
		/// </summary>
		/// <returns></returns>
		public abstract Control CreateViewControl();

		/// <summary>
		/// Initializes a new instance of the <see cref="ArticleElement"/> class.
		/// </summary>
		/// <param name="objParent">The parent.</param>
		/// <param name="objNode">The node.</param>
		/// <param name="strPath">The STR path.</param>
		internal ArticleElement(ArticleContent objParent, XPathNavigator objNode, string strPath)
			: base(objParent, objNode, strPath)
		{
		}

		/// <summary>
		/// Creates an instance of an ArticleElement from an element code
		/// </summary>
		/// <param name="objParent">Current element parent</param>
		/// <param name="strCode">The element code</param>
		internal ArticleElement(ArticleContent objParent, string strCode)
			: base(objParent, strCode)
		{
		}

		#endregion

		#region Save/Load

		/// <summary>
		/// Saves the attributes.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
		{
			// Code is written as an attribute so Load can restore the element's identity from the
			// saved XML.
			objWriter.WriteAttributeString("Code", this.Code);
		}

		/// <summary>
		/// Saves the specified writter.
		/// </summary>
		/// <param name="objWriter">The writter.</param>
		/// <param name="objAuthor">The author.</param>
		internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
		{
			//Write start element
			objWriter.WriteStartElement(this.ElementName);

			//Call save attribute for current element
			this.SaveAttributes(objWriter, objAuthor);
			//Call save loaded elements (for current element)
			this.SaveContent(objWriter, objAuthor);

			//End element
			objWriter.WriteEndElement();
		}

		/// <summary>
		/// Called when [load].
		/// </summary>
		/// <param name="objNode">The node.</param>
		/// <param name="strPath">The STR path.</param>
		protected override void Load(XPathNavigator objNode, string strPath)
		{
			// Attributes are read before content, the same order Save writes them, so content
			// loading can rely on the Code attribute already being set.
			this.LoadAttributes(objNode, strPath);
			this.LoadContent(objNode, strPath);
		}

		/// <summary>
		/// Loads the content.
		/// </summary>
		/// <param name="objNode">The node.</param>
		/// <param name="strPath">The STR path.</param>
		protected virtual void LoadContent(XPathNavigator objNode, string strPath)
		{
		}

		/// <summary>
		/// Saves the content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		/// <param name="objAuthor">The author.</param>
		protected virtual void SaveContent(XmlWriter objWriter, ArticleAuthor objAuthor)
		{
		}

		/// <summary>
		/// Saves the element through its parent content.
		/// </summary>
		/// <param name="objAuthor">The author.</param>
		/// <param name="blnIsRevision">if set to <c>true</c> [BLN is revision].</param>
		protected override void OnSave(ArticleAuthor objAuthor, bool blnIsRevision)
		{
			//Call Content's save method instead of own's Save method
			((ArticleContent)this.Parent).Save(objAuthor, blnIsRevision);
		}
		#endregion

		#region Install/Uninstall

		/// <summary>
		/// Gets the element file.
		/// </summary>
		/// <value>The element file.</value>
		protected override string ElementFile
		{
			get
			{
				// Elements have no file of their own; they are stored inside their parent
				// content's XML, so install and uninstall have nothing to copy.
				return null;
			}
		}
		#endregion

		#region Editable Element

		/// <summary>
		/// Creates Editable Control.
		/// </summary>
		/// <returns>Editable control</returns>
		public virtual Control CreateEditableControl()
		{
			// The editable control wraps the view control, so a subclass that returns null from
			// CreateViewControl gets no editor either.
			Control objResultControl = this.CreateViewControl();

			if (objResultControl != null)
			{
				//If creation of editable control succedded, then create an editor control
				EditorControl objEditorControl = new EditorControl();

				//Add the view control to the editor control
				objEditorControl.Controls.Add(objResultControl);

				// The editor now owns the view control as its only child.
				return objEditorControl;
			}

			return null;
		}

		#endregion

		#region Operations

		/// <summary>
		/// Moves up in the article.
		/// </summary>
		/// <returns>Result</returns>
		internal bool MoveUp()
		{
			// Ordering is kept by the parent content, which reports whether the move happened, for
			// example false at the first position.
			return ((ArticleContent)this.Parent).MoveElementUp(this);
		}

		/// <summary>
		/// Moves down in the article.
		/// </summary>
		/// <returns>Result</returns>
		internal bool MoveDown()
		{
			return ((ArticleContent)this.Parent).MoveElementDown(this);
		}

		/// <summary>
		/// Deletes the element in the article.
		/// </summary>
		/// <returns>Result</returns>
		internal bool Delete()
		{
			// Removal is done by the parent content, which holds the element list and reports
			// whether it succeeded.
			return ((ArticleContent)this.Parent).DeleteElement(this);
		}
		#endregion

		#region Uploaded File Operations

		internal ArticleObject Owner
		{
			get
			{
				// Content parent is the owner of the article element
				ArticleObject objArticleContent;

				// The owner is two levels up: the element's parent is the content, and the
				// content's parent is the article, author or group. A parentless element has no
				// owner.
				objArticleContent = this.Parent;

				if(objArticleContent == null)
				{
					return null;
				}
				else
				{
					// Element parent is content, owner is above content
					return (objArticleContent.Parent);
				}
			}
		}

		internal string OwnerCode
		{
			get
			{
				object objOwner;
				
				objOwner = this.Owner;

				if (objOwner == null)
				{
					// An element without an owner gives an empty code rather than null.
					return string.Empty;
				}
				else
				{
					return ((ArticleObject)objOwner).Code;
				}
			}
		}

		public IEnumerable<ArticleResource> OwnerResources
		{
			get
			{
				ArticleFileWithResources objOwnerWithResources;

				// Only owners that carry resources can supply them; any other owner, or none,
				// yields an empty array, so callers can enumerate without a null check.
				objOwnerWithResources = this.Owner as ArticleFileWithResources;

				if (objOwnerWithResources != null)
				{
					return objOwnerWithResources.Resources;
				}
				else
				{
					//Empty resource collection
					return (new ArticleResource[0]);
				}
			}
		}

		internal string OwnerDirectory
		{
			get
			{
				object objOwner;
				
				objOwner = this.Owner;

				if(objOwner == null)
					return string.Empty;

				// The directory name comes from the owner's type. An owner that is none of these
				// three types gets an empty string, the same as a missing owner.
				if (objOwner is Article)
				{
					return "Articles";
				}
				else if (objOwner is ArticleAuthor)
				{
					return "Authors";
				}else if (objOwner is ArticleGroup)
				{
					return "Groups";
				}

				return string.Empty;
			}
		}

		#endregion
	}
}
