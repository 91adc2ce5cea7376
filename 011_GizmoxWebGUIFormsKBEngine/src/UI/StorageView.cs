using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.ComponentModel;

using System.Reflection;
using System.Web.UI;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
	/// <summary>
	/// Storage View control
	/// </summary>
	[Serializable]
	[ToolboxData("<{0}:StorageView runat=server></{0}:StorageView>")]
	[ParseChildren(typeof(StorageControl), DefaultProperty = "Views", ChildrenAsProperties = true)]
	public class StorageView : StorageControl, INamingContainer
	{
		/// <summary>
		/// The list of storage view controls.
		/// </summary>
		private readonly List<StorageControl> mobjViews = new List<StorageControl>();

		/// <summary>
		/// The external navigation url method.
		/// </summary>
		private static MethodInfo mobjNavigateUrlMethod;

		/// <summary>
		/// Initializes the <see cref="StorageView"/> class.
		/// </summary>
		static StorageView()
		{
			// DotNetNuke is resolved by reflection, and the false argument returns null instead of
			// throwing when it is absent. In that case, plain KB.aspx URLs are built.
			Type objGlobalsType = Type.GetType("DotNetNuke.Common.Globals, DotNetNuke", false);
			if (objGlobalsType != null)
			{
				// Stays null if this overload does not exist.
				mobjNavigateUrlMethod = objGlobalsType.GetMethod("NavigateURL", new Type[] { typeof(String), typeof(String[]) });
			}
		}

		/// <summary>
		/// Called by the ASP.NET page framework to notify server controls that use composition-based implementation to create any child controls they contain in preparation for posting back or rendering.
		/// </summary>
		protected override void CreateChildControls()
		{
			base.CreateChildControls();
			var enmViewType = GetCurrentViewType();
			foreach (var objControl in mobjViews)
			{
				// The first view whose type flags contain every bit of the current view type wins.
				// So the order of Views matters, and only one view is added and sets the page
				// title.
				if ((objControl.ControlViewType & enmViewType) == enmViewType)
				{
					objControl.IsEditable = GetEditableFromView(enmViewType);
					this.Controls.Add(objControl);
					this.Page.Title = objControl.GetCurrentPageTitle();
					break;
				}
			}
		}

		/// <summary>
		/// Raises the <see cref="E:PreRender"/> event.
		/// </summary>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (StorageManager != null)
			{
				if (StorageManager.IFrameMode)
				{
					StorageControl.RegisterScript(this.Page, "jquery.js");
					StorageControl.RegisterScript(this.Page, "jquery.kbframe.js");
				}
			}
		}

		/// <summary>
		/// Gets the editable from view.
		/// </summary>
		/// <param name="enmViewType">Type of the view.</param>
		/// <returns></returns>
		private bool GetEditableFromView(StorageViewType enmViewType)
		{
			if (StorageManager != null)
			{
				if (StorageManager.EditInLocalhostOnly)
				{
					if (this.Page.Request.Url.Host.ToLowerInvariant() != "localhost")
					{
						return false;
					}
				}
			}

			if ((enmViewType & StorageViewType.ArticleEdit) == StorageViewType.ArticleEdit)
			{
				return true;
			}
			else if ((enmViewType & StorageViewType.CategoryEdit) == StorageViewType.CategoryEdit)
			{
				return true;
			}
			else if ((enmViewType & StorageViewType.AuthorEdit) == StorageViewType.AuthorEdit)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the views.
		/// </summary>
		/// <value>
		/// The controls.
		/// </value>
		public List<StorageControl> Views
		{
			get
			{
				return mobjViews;
			}
		}

		public static string GetNavigationUrl(Control objControl, string strView, string strCategory, string strArticle, string strAuthor, string strLicense)
		{
			System.Text.StringBuilder objUrl = new System.Text.StringBuilder();
            AppendNavigationUrlParam(objUrl, "category", strCategory);
            AppendNavigationUrlParam(objUrl, "article", strArticle);
            AppendNavigationUrlParam(objUrl, "author", strAuthor);
            AppendNavigationUrlParam(objUrl, "license", strLicense);
            AppendNavigationUrlParam(objUrl, "view", strView);
            // For example, article "a b" with view "edit" gives "article=a+b&view=edit" once the
            // trailing '&' is trimmed.
            string strUrl = objUrl.ToString().Trim('?', '&');

			if (mobjNavigateUrlMethod != null)
			{
			
				// Each "name=value" pair is passed as a separate array entry, with a null first
				// argument.
				return (string)mobjNavigateUrlMethod.Invoke(null, new object[] { null, strUrl.Split('&') });
			}
            // With no parameters this yields "<app path>/KB.aspx?", which GetMainViewUrl trims.
            return string.Format("{0}/KB.aspx?{1}", KBHandler.GetApplicationPath(), strUrl);
		}

		public static string GetMainViewUrl()
		{
			return GetNavigationUrl(null, null, null, null, null, null).TrimEnd('?', '&');
		}

		/// <summary>
		/// The name must match an embedded resource. For example, "up.png" becomes
		/// "Gizmox.WebGUI.Forms.KB.Engine.Images.up.png". objControl must belong to a page.
		/// </summary>
		public static string GetImageResourceUrl(Control objControl, string strImage)
		{
			return objControl.Page.ClientScript.GetWebResourceUrl(typeof(StorageControl),
			string.Format("Gizmox.WebGUI.Forms.KB.Engine.Images.{0}", strImage));
		}

		public static string GetScriptResourceUrl(Control objControl, string strScript)
		{
			return objControl.Page.ClientScript.GetWebResourceUrl(typeof(StorageControl),
			string.Format("Gizmox.WebGUI.Forms.KB.Engine.Scripts.{0}", strScript));
		}

		private static void AppendNavigationUrlParam(System.Text.StringBuilder objUrl, string strName, string strValue)
		{
			if (!string.IsNullOrEmpty(strValue))
			{
                objUrl.AppendFormat("{0}={1}&", strName, System.Web.HttpUtility.UrlEncode(strValue));
			}
		}
	}
}
