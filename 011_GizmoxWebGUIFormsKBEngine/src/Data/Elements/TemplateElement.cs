using System;
using System.Xml;
using System.Xml.XPath;

using Gizmox.WebGUI.Forms.KB.Engine.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data.Elements
{
	/// <summary>
	/// Element that shows one message from a fixed set, selected by the Name attribute. MsgBox and
	/// MsgNewSectionsAddedSoon also use the Text parameter.
	/// </summary>
	public class TemplateElement : ArticleElement
	{

		#region Private Fields

		/// <summary>
		/// The template text.
		/// </summary>
		private string mtsrText = "";

		/// <summary>
		/// The template name.
		/// </summary>
		private string mstrTemplate = string.Empty;

		#endregion Private Fields

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="TemplateElement"/> class.
		/// </summary>
		/// <param name="objParent">The parent.</param>
		/// <param name="objNode">The obj node.</param>
		/// <param name="strPath">The path.</param>
		internal TemplateElement(ArticleContent objParent, XPathNavigator objNode, string strPath)
			: base(objParent, objNode, strPath)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="TemplateElement"/> class.
		/// </summary>
		/// <param name="objParent">The parent.</param>
		/// <param name="strCode">The code.</param>
		internal TemplateElement(ArticleContent objParent, string strCode)
			: base(objParent, strCode)
		{
		}

		#endregion Construction

		#region Public Methods

		/// <summary>
		/// Saves the attributes.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		/// <param name="objAuthor">The author.</param>
		protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
		{
			base.SaveAttributes(objWriter, objAuthor);
			//Set name
			objWriter.WriteAttributeString("Name", mstrTemplate);
			// Empty Text is not written. On load, a missing attribute reads back as an empty
			// string.
			if (!string.IsNullOrEmpty(Text))
			{
				objWriter.WriteAttributeString("Text", Text);
			}
		}

		/// <summary>
		/// Loads the attributes.
		/// </summary>
		/// <param name="objNode">The node.</param>
		/// <param name="strPath">The path.</param>
		protected override void LoadAttributes(XPathNavigator objNode, string strPath)
		{
			base.LoadAttributes(objNode, strPath);
			// A missing Name gives an empty template, so CreateViewControl shows the
			// missing-content view.
			mstrTemplate = objNode.GetAttribute("Name", "");
			mtsrText = objNode.GetAttribute("Text", "");

		}

		/// <summary>
		/// Saves the content.
		/// </summary>
		/// <param name="objWriter">The writer.</param>
		/// <param name="objAuthor">The author.</param>
		protected override void SaveContent(XmlWriter objWriter, ArticleAuthor objAuthor)
		{
			base.SaveContent(objWriter, objAuthor);
		}

		/// <summary>
		/// Loads the content.
		/// </summary>
		/// <param name="objNode">The node.</param>
		/// <param name="strPath">The path.</param>
		protected override void LoadContent(XPathNavigator objNode, string strPath)
		{
			base.LoadContent(objNode, strPath);
		}

		/// <summary>
		/// Gets the name of the element.
		/// </summary>
		/// <value>
		/// The name of the element.
		/// </value>
		protected override string ElementName
		{
			get
			{
				return "Template";
			}
		}

		#endregion Public Methods

		#region Public Members

		/// <summary>
		/// Gets the rendered control.
		/// </summary>
		/// <returns></returns>
		public override System.Web.UI.Control CreateViewControl()
		{
			// An empty name shows a placeholder instead of the "Unknown template" text.
			if (string.IsNullOrEmpty(Template))
			{
				return new ArticleMissingContentView("Template element is empty.");
			}
			TemplateView objView = new TemplateView();
			// GetText returns markup in which any contributor text is already HTML-encoded.
			objView.Template = GetText();
			return objView;
		}

		/// <summary>
		/// Gets the editable control.
		/// </summary>
		/// <returns></returns>
		public override System.Web.UI.Control CreateEditableControl()
		{
			return new TemplateElementEditor(this);
		}

		#endregion Public Members

		#region Public Members

		/// <summary>
		/// Gets or sets the template.
		/// </summary>
		/// <value>
		/// The template.
		/// </value>
		public string Template
		{
			get
			{
				return mstrTemplate;
			}
			set
			{
				if (value == null)
				{
					mstrTemplate = string.Empty;
				}
				else
				{
					mstrTemplate = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		/// <value>
		/// The text.
		/// </value>
		public string Text
		{
			get
			{
				return mtsrText;
			}
			set
			{
				if (value == null)
				{
					mtsrText = string.Empty;
				}
				else
				{
					mtsrText = value;
				}
			}
		}

		public string GetText()
		{

			String strText = string.Empty;


			// Matching here is case-sensitive, while the editor's option selection compares
			// case-insensitively.
			switch (Template)
			{
				case "MsgBox":
					{
						return System.Web.HttpUtility.HtmlEncode(Text);
					}


				case "MsgNewSectionsAddedSoon":
					{
						strText = "This article will have a few sections added to it soon, based on the " +
							"following article type skeleton: {0}";

						// For example, Text "NewHowToTemplate" links to article
						// "w_NewHowToTemplate", with link text "HowTo" taken from GetParameter.
						string strSkeletonArtcile =
							string.Format("<a href='{0}'>{1}</a>",
						System.Web.HttpUtility.HtmlAttributeEncode(StorageView.GetNavigationUrl(null, null, null, "w_" + Text, null, null)),
						System.Web.HttpUtility.HtmlEncode(GetParameter()));

						// The fixed sentence has a single {0} slot, which receives the anchor.
						return string.Format(strText, strSkeletonArtcile);
					}


				default:
					{
						return System.Web.HttpUtility.HtmlEncode(GetText(Template));
					}
			}

		}

		/// <summary>
		/// Fixed catalog of display texts, also used for the editor's option labels. An
		/// unrecognised code yields "Unknown template : " followed by the code.
		/// </summary>
		public static string GetText(string Template)
		{


			switch (Template)
			{
				case "MsgBeingWorkedOn":
					return "This article is being worked on by Gizmox.";

				case "MsgBox":
					return "Free text entered by a contributor.";

				case "MsgInaccurate":
					return "The contents of this page are inaccurate or out of date.";

				case "MsgInappropriate":
					return "The contents of this page is inappropriate for this Wiki and need to be replaced or removed.";

				case "MsgNeedsCSharpcode":
					return "The conversion of this code to C# has not been completed yet.";

				case "MsgNeedsVB.NETcode":
					return "The conversion of this code to VB.NET has not been completed yet.";

				case "MsgNeedsWork":
					return "This article needs more work to complete.";

				case "MsgRequiresContent":
					return "This article missing it's contents and needs writing.";

				case "MsgSectionNeedsWork":
					return "This part of the article has not been completed yet.";

				case "MsgNewSectionsAddedSoon":
					string strText = "This article will have a few sections added to it soon, based on a article type skeleton";
					return strText;

				default:
					return string.Format("Unknown template : {0}", Template);
			}
		}

		/// <summary>
		/// Only these two templates take a parameter. The editor disables the textarea for all
		/// others.
		/// </summary>
		public bool HasParameters()
		{
			return Template == "MsgBox" || Template == "MsgNewSectionsAddedSoon";

		}

		internal string GetParameter()
		{
			switch (Template)
			{
				case "MsgBox":
					return Text;
				case "MsgNewSectionsAddedSoon":
					// Drops the first three characters and then every "Template" substring. For
					// example, "NewHowToTemplate" gives "HowTo". Text shorter than three
					// characters is kept whole.
					return (Text.Length >= 3 ? Text.Substring(3) : Text).Replace("Template", "");
			}
			// For templates without a parameter, the display text is returned and shown in the
			// disabled textarea.
			return GetText(Template);
		}

		internal void SetParameter(string parameter)
		{
			// Templates without a parameter leave Text unchanged.
			switch (Template)
			{
				case "MsgBox":
					Text = parameter;
					break;
				case "MsgNewSectionsAddedSoon":
					// Inverse of GetParameter: "HowTo" is stored as "NewHowToTemplate". The round
					// trip changes a parameter that itself contains "Template".
					Text = string.Format("New{0}Template", parameter);
					break;
			}
		}


		#endregion Public Members

	}
}
