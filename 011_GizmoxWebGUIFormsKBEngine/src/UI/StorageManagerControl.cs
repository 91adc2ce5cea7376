/*
 * Web controls for the knowledge base: StorageManagerControl resolves the article storage from a
 * configured path and the current author. When the DotNetNuke user types can be loaded, the author
 * name comes from the DotNetNuke current user. ArticleLicenseEditor renders a license picker for
 * the current article, saves the posted choice, and shows the current license as a link.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Collections.Generic;
using System.Reflection;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI {
    [ToolboxData("<{0}:StorageManagerControl runat=server></{0}:StorageManagerControl>"), Serializable]
    public class StorageManagerControl : WebControl {

        private static MethodInfo mobjGetUserMethod;
        private static PropertyInfo mobjUserNameProperty;
		
        /// <summary>
        /// Looks up the DotNetNuke types by name without throwing. Both members are cached only
        /// when both types load, and both stay null otherwise.
        /// </summary>
        static StorageManagerControl() {
            mobjGetUserMethod = null;
            mobjUserNameProperty = null;
            Type objType = Type.GetType("DotNetNuke.Entities.Users.UserController, DotNetNuke", false);
            Type objInfoType = Type.GetType("DotNetNuke.Entities.Users.UserInfo, DotNetNuke", false);
            if ((objType != null) && (objInfoType != null)){
                mobjGetUserMethod = objType.GetMethod("GetCurrentUserInfo", Type.EmptyTypes);
                mobjUserNameProperty = objInfoType.GetProperty("Username");
            }
		
        }

		private String mstrStoragePath = null; 
		private String mstrStorageAuthentication = null;
		private ArticleStorage mobjStorage = null;
		private ArticleAuthor mobjAuthor = null;
        private Boolean mblnIFrameMode = false;

        private Boolean mblnEditInLocalhostOnly;

        /// <summary>
        /// Reads the current user name once per control instance; an empty name is stored as null
        /// so GetAuthor treats it as absent.
        /// </summary>
        public StorageManagerControl() {
            if ((mobjGetUserMethod != null) && (mobjUserNameProperty != null)){
                Object user = mobjGetUserMethod.Invoke(null, null);
                if (user != null){ 
				    mstrStorageAuthentication =  (String)mobjUserNameProperty.GetValue(user, null);
				    if (String.IsNullOrEmpty(mstrStorageAuthentication)){ 
					    mstrStorageAuthentication = null;
				    }
			    }
            }
        }

        public Boolean IFrameMode{
            get{
                return mblnIFrameMode;
            }
            set{ 
                mblnIFrameMode = value;
            }
        }

        public Boolean EditInLocalhostOnly{
            get{ 
                return mblnEditInLocalhostOnly; 
            }
            set{ 
                 mblnEditInLocalhostOnly = value; 
            }
        }

        /// <summary>
        /// When the DotNetNuke lookup is available, assigned values are ignored and the user name
        /// read in the constructor stays.
        /// </summary>
        public String StorageAuthentication{
            get{ 
				return mstrStorageAuthentication; 
			}
            set{ 
				if (mobjGetUserMethod == null){
					mstrStorageAuthentication = value; 
				}
			}
        }
        
        public String StoragePath{
			get{
				return mstrStoragePath;
			}
			set{ 
                mstrStoragePath = value;
			}
        }
        
        /// <summary>
        /// While StoragePath is empty, this returns null and retries on each read.
        /// </summary>
        public ArticleStorage Storage{ 
			get{ 
				if (mobjStorage == null){ 
					mobjStorage = GetStorage(); 
				}
				return mobjStorage;
			}
		}

		public ArticleAuthor Author { 
			get{ 
				if (mobjAuthor == null){ 
					mobjAuthor = GetAuthor();
				}
				return mobjAuthor;
			}
		}

		private ArticleStorage GetStorage(){
			if (!String.IsNullOrEmpty(mstrStoragePath)){
                return ArticleStorage.Get(mstrStoragePath);
            }
            return null;
        }

		/// <summary>
		/// Finds the author by the authentication name and creates one if it does not exist.
		/// Otherwise it uses the storage's anonymous author, and it throws if there is no storage
		/// either.
		/// </summary>
		private ArticleAuthor GetAuthor(){
			ArticleAuthor objAuthor = null;
            if (!String.IsNullOrEmpty(StorageAuthentication)){ 
                ArticleStorage objStorage = Storage;
                if (objStorage != null){
                    objAuthor = objStorage.GetAuthor(this.StorageAuthentication);
                    if (objAuthor == null){
                        objAuthor = objStorage.CreateAuthor(null, this.StorageAuthentication);
					}
				}
            }
			if (objAuthor == null){ 
                ArticleStorage objStorage = Storage;
                if (objStorage != null){ 
					objAuthor = objStorage.Anonymous;
				}
			}
			if (objAuthor == null){ 
				throw new ArticleException("Could not resolve current user.");
			}
			return objAuthor;
        }
    
    }

	[ToolboxData("<{0}:ArticleLicenseEditor runat=server></{0}:ArticleLicenseEditor>"), Serializable]
	public class ArticleLicenseEditor : EditorControl {

		private Article mobjArticle = null;
		private ArticleStorage mobjArticleStorage = null;
		private String mstrMessage = null;

		public ArticleLicenseEditor() {
		}

		/// <summary>
		/// Renders a ten-row list box with one option per storage license; the option equal to the
		/// article's current license is marked selected.
		/// </summary>
		protected override void RenderEditorContent(HtmlTextWriter objWriter){
			objWriter.WriteBeginTag("select");
			objWriter.WriteAttribute("id", "kb_field_license");
			objWriter.WriteAttribute("size", "10");
			objWriter.WriteAttribute("style", "width:100%;border:none;");
			objWriter.Write(HtmlTextWriter.TagRightChar);
			foreach (ArticleLicense objLicense in Storage.Licenses){ 
				objWriter.WriteBeginTag("option");
				objWriter.WriteAttribute("value", objLicense.Code);
				if (Article.License == objLicense){ 
					objWriter.WriteAttribute("selected", "true");
				}
				objWriter.Write(HtmlTextWriter.TagRightChar);
				objWriter.Write(objLicense.Label);
				objWriter.WriteEndTag("option");
			}
			objWriter.WriteEndTag("select");
		}

		/// <summary>
		/// Only acts when the field was posted. A code that GetLicense cannot resolve becomes null,
		/// and the License setter turns that into the "none" license before saving.
		/// </summary>
		protected override void SumbitChanges(Dictionary<String, String> objArguments){
			base.SumbitChanges(objArguments);
			if (objArguments.ContainsKey("kb_field_license")){
			    Article.License = Storage.GetLicense(objArguments["kb_field_license"]);
                Article.Save(this.StorageControl.GetCurrentUser());
            }
		}

		/// <summary>
		/// Writes the message, then a link to the view for the article's license code, labelled
		/// with that license.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter objWriter) { 
			objWriter.Write(Message);
			objWriter.WriteBeginTag("a");
			objWriter.WriteAttribute("href", StorageView.GetNavigationUrl(this, null, null, null, null, Article.License.Code));
			objWriter.Write(HtmlTextWriter.TagRightChar);
			objWriter.Write(Article.License.Label);
			objWriter.WriteEndTag("a");
		}

		/// <summary>
		/// Fetched once from the storage control and cached for the life of this editor.
		/// </summary>
		protected Article Article{
			get{ 
				if (this.mobjArticle == null){
					this.mobjArticle = this.StorageControl.GetCurrentArticle();
				}
				return this.mobjArticle;
			}
        }

		protected ArticleStorage Storage{ 
			get{ 
				if (this.mobjArticleStorage == null){
					this.mobjArticleStorage = this.StorageControl.Storage;
				}
				return this.mobjArticleStorage;
            }
        }

        public String Message{
            get{
				return this.mstrMessage;
			}
			set{
				this.mstrMessage = value;
			}
		}
	}
}
