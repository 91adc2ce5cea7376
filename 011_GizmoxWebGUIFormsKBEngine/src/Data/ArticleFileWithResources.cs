/*
 * Models a knowledge-base article whose state lives in a folder of files: an XML element file, a
 * content file, a comments file, copied resource files, and draft copies of the element and
 * content files. ArticleFileWithResources keeps the list of attached resource files, reads and
 * writes it as Resource elements, and copies or deletes the files in ElementPath. Article adds
 * title, description, license, status and tag, type and category lists on top of that. Editing
 * goes through a second Article whose Parent is the published one and which reads and writes the
 * draft files. Publish copies the draft's fields back, syncs the tag, type and category
 * registrations, publishes the content and deletes the draft files.
 */
using System;
using System.IO;
using System.Web;
using System.Xml;
using System.Web.UI;
using System.Collections;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data {
	#region Articles 

	#region ArticleFileWithResources 

	/// <summary>
	/// Keeps the in-memory list of resources in step with the files on disk: each entry is added or
	/// removed together with its copied file.
	/// </summary>
	public abstract class ArticleFileWithResources : ArticleFile {

        /// <summary>
        /// Entries are matched by Code case-insensitively, and each entry is owned by this object.
        /// </summary>
        private List<ArticleResource> mobjResources = new List<ArticleResource>();

        protected ArticleFileWithResources(ArticleObject objParent, String strCode, Boolean blnIsNew)
            : base(objParent, strCode, blnIsNew){
        }

        /// <summary>
        /// Runs once per child node during loading; only nodes named Resource become resources, and
        /// every other node is left to the base class.
        /// </summary>
        protected override void LoadNode(XPathNavigator objNode, String strPath) { 
            base.LoadNode(objNode, strPath);
            if (objNode.Name == "Resource"){
		        mobjResources.Add(new ArticleResource(this, objNode, strPath));
	        }
        }

        /// <summary>
        /// Returns null at this level; Article overrides it to return its draft.
        /// </summary>
        public virtual ArticleFileWithResources Draft{
            get{ 
               return null;
            }
        }

        /// <summary>
        /// Writes one empty Resource element per resource, carrying only its Code, after the base
        /// nodes; LoadNode reads these elements back.
        /// </summary>
        protected override void SaveNodes(XmlWriter objWriter, ArticleAuthor objAuthor) { 
	        base.SaveNodes(objWriter, objAuthor);
	        foreach (ArticleResource objResource in this.Resources){
		        objWriter.WriteStartElement("Resource");
		        objWriter.WriteAttributeString("Code", objResource.Code);
		        objWriter.WriteEndElement();
	        }
        }

        /// <summary>
        /// Returns null when no file was posted; otherwise the upload is saved under a name that
        /// does not clash with an existing resource.
        /// </summary>
        public ArticleResource AddResource(HttpPostedFile objFile){
            ArticleResource objResource = null;
            if (objFile != null){
                // Path.GetFileName keeps only the last part of the client-supplied name, so a full
                // client path such as a drive and folders does not become part of the resource
                // code.
                String strResourceName = GetAvailableResourceName(Path.GetFileName(objFile.FileName));
                String strDestination = Path.Combine(this.ElementPath, strResourceName);             
                objFile.SaveAs(strDestination);
                objResource = new ArticleResource(this,strResourceName);
                mobjResources.Add(objResource);
            }
            return objResource;
        }
     
        /// <summary>
        /// Checks only the in-memory list, not the folder. For "photo.png", if "photo.png" is taken
        /// it tries "photo_2.png", then "photo_3.png", and so on until one is free. The comparison
        /// ignores case, so "PHOTO.PNG" also counts as taken.
        /// </summary>
        private String GetAvailableResourceName(String strName){
	         String strResourceName = strName;
             Boolean blnExists;
             int sufix = 1;
             do{
                 blnExists = false;
                 foreach (ArticleResource objResource in mobjResources){
                     if (objResource.Code.Equals(strResourceName, StringComparison.InvariantCultureIgnoreCase)){
                         blnExists = true;
                         break;
                     } 
                 }
                 if (blnExists){
                     sufix++;
                     // The suffix is always built from the original name, not the last candidate,
                     // so suffixes replace each other rather than pile up.
                     strResourceName = String.Format("{0}_{1}{2}", Path.GetFileNameWithoutExtension(strName), sufix, Path.GetExtension(strName));
                 } 
             }
             while (blnExists);
	         return strResourceName;
        }

        /// <summary>
        /// Copies an existing server file in under strName, or under a numbered variant of it. If
        /// strFile does not exist, it returns null and copies nothing.
        /// </summary>
        public ArticleResource AddResource(String strFile, String strName){
            ArticleResource objResource = null;
	        if (File.Exists(strFile)){
		        String strResourceName = GetAvailableResourceName(strName);
		        String strDestination = Path.Combine(this.ElementPath, strResourceName);             
		        File.Copy(strFile, strDestination);
		        objResource = new ArticleResource(this,strResourceName);
                mobjResources.Add(objResource);
	        }
            return objResource;
        }

        /// <summary>
        /// An unknown name (case-insensitive) is silently ignored.
        /// </summary>
        public void RemoveResource(String strName) {
	        ArticleResource objResourceToRemove = null;
	        foreach (ArticleResource objResource in mobjResources){
		        if (objResource.Code.Equals(strName, StringComparison.InvariantCultureIgnoreCase)){
			        objResourceToRemove = objResource;
			        break;
		        } 
	        }
	        if (objResourceToRemove == null){
		        return;
	        }
	        // The list entry is removed even when its file is already gone from disk.
	        if (File.Exists(objResourceToRemove.ResourceFile)){
		        File.Delete(objResourceToRemove.ResourceFile);
	        }
	        mobjResources.Remove(objResourceToRemove);
        }

        /// <summary>
        /// Replaces the resource list with new entries built from the draft's codes and owned by
        /// this object. Only the list changes here; no files are copied.
        /// </summary>
        internal void PublishResources(ArticleFileWithResources objDraft){
            mobjResources.Clear();
            foreach (ArticleResource objResource in objDraft.Resources){
                mobjResources.Add(new ArticleResource(this, objResource.Code));
            }
        }

        public IEnumerable<ArticleResource> Resources{
	        get { 
		        return this.mobjResources; 
	        }
        }

    }

	#endregion 

	#region Article 

	/// <summary>
	/// A published article and its draft are two instances of this class. The draft's Parent is the
	/// published article, and the Parent check in the file and status properties points the draft
	/// at the .draft. files.
	/// </summary>
	public class Article : ArticleFileWithResources {

		private String mstrTitle = String.Empty;
		private String mstrDescription = null;
		public ArticleLicense mobjLicense = null;
		private List<ArticleTag> mobjTags = new List<ArticleTag>();
		private List<ArticleType> mobjTypes = new List<ArticleType>();
		private List<ArticleCategory> mobjCategories = new List<ArticleCategory>();
		/// <summary>
		/// Stays null until Revisions or RevisionsCount first reads the content files;
		/// ResetRevisions sets it back to null.
		/// </summary>
		private List<ArticleRevision> mobjRevisions = null;
        private Object mobjRevisionsLoadLock = new Object();
        /// <summary>
        /// Stored status as read from the Status attribute. The Status property can report it
        /// differently for a draft instance.
        /// </summary>
        private ArticleStatus menmStatus = ArticleStatus.Draft;
		/// <summary>
		/// Cached draft instance, created lazily under mobjDraftCreateLock and cleared by
		/// ResetDraft.
		/// </summary>
		private Article mobjDraft = null;
        private Object mobjDraftCreateLock = new Object();
		private Object mobjCommentsLock = new Object();
		private Object mobjPublishLock = new Object();

		internal Article(ArticleStorage objStorage, String strCode, Boolean blnIsNew) : base(objStorage, strCode, blnIsNew) {
		}

		/// <summary>
		/// Passes the published article as parent, so the draft resolves ArticleFile and
		/// ContentFile to the .draft. files.
		/// </summary>
		private Article(Article objArticle)
			: base(objArticle, objArticle.Code, false) {
		}

		protected override void LoadProperty(String strName, String strValue, String strPath) {
			base.LoadProperty(strName, strValue, strPath);
			if (strName == "Title"){
				this.mstrTitle = strValue;
			}
			if (strName == "Description"){
				this.mstrDescription = strValue;
			}
		}

		protected override void LoadAttributes(XPathNavigator objNode, string strPath) {
			base.LoadAttributes(objNode, strPath);
			String strStatus = objNode.GetAttribute("Status", "");
			if (!String.IsNullOrEmpty(strStatus)){
				// Parsing ignores case. Enum.Parse throws when the text names no ArticleStatus
				// value.
				this.menmStatus = (ArticleStatus)Enum.Parse(typeof(ArticleStatus), strStatus, true);
			}

            String strLicense = objNode.GetAttribute("License", "");
			if (!String.IsNullOrEmpty(strLicense)){
				mobjLicense = Storage.GetLicense(strLicense);
			}
			// An unknown or missing License code falls back to the license coded "none", so
			// mobjLicense is normally set after loading.
			if (mobjLicense == null) {
				mobjLicense = Storage.GetLicense("none");
			}
		}

		/// <summary>
		/// Codes that the storage does not resolve are dropped. Register is called while IsDraft
		/// still follows the status loaded from the attributes.
		/// </summary>
		protected override void LoadNode(XPathNavigator objNode, string strPath) {
			base.LoadNode(objNode, strPath);
			if (objNode.Name == "Tag"){
				ArticleTag objTag = Storage.GetTag(objNode.GetAttribute("Code", ""));
				if (objTag != null){
					Register(objTag);
				} 
			}else if (objNode.Name == "Type"){
				ArticleType objType = Storage.GetType(objNode.GetAttribute("Code", ""));
				if (objType != null){
					Register(objType);
				} 
			}else if (objNode.Name == "Category"){
				ArticleCategory objCategory = Storage.GetCategory(objNode.GetAttribute("Code", ""));
				if (objCategory != null){
					Register(objCategory);
				} 
			}
		}

		protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor) {
			base.SaveAttributes(objWriter, objAuthor);
			// Writes Status rather than the field, so a draft instance saves Draft where its
			// stored value is Publish.
			objWriter.WriteAttributeString("Status", this.Status.ToString());
			if (mobjLicense != null){
				objWriter.WriteAttributeString("License", this.mobjLicense.Code);
			}
		}

		protected override void SaveProperties(XmlWriter objWriter, ArticleAuthor objAuthor){
			base.SaveProperties(objWriter, objAuthor);
			objWriter.WriteElementString("Title", this.mstrTitle);
			objWriter.WriteElementString("Description", this.mstrDescription);
		}

		protected override void SaveNodes(XmlWriter objWriter, ArticleAuthor objAuthor) {
			base.SaveNodes(objWriter, objAuthor);
			foreach (ArticleTag objTag in Tags){
				objWriter.WriteStartElement("Tag");
				objWriter.WriteAttributeString("Code", objTag.FullCode);
				objWriter.WriteEndElement();
			}
			foreach (ArticleType objType in Types){
				objWriter.WriteStartElement("Type");
				objWriter.WriteAttributeString("Code", objType.Code);
				objWriter.WriteEndElement();
			}
			foreach (ArticleCategory objCategory in Categories){
				objWriter.WriteStartElement("Category");
				objWriter.WriteAttributeString("Code", objCategory.FullCode);
				objWriter.WriteEndElement();
			}
		}

        /// <summary>
        /// Null is never kept by the setter: assigning null, or reading an unset value, swaps in
        /// the license coded "none".
        /// </summary>
        public ArticleLicense License{
			get{ 
                if (mobjLicense == null){
					mobjLicense = this.Storage.GetLicense("none");
				}
				return mobjLicense;
			}
			set{ 
                if (value == null){ 
					mobjLicense = this.Storage.GetLicense("none");
				}else{
					mobjLicense = value;
				}
			}
		}

        /// <summary>
        /// False both for no license and for the "none" license.
        /// </summary>
        public Boolean HasLicense{
			get{ 
                if (mobjLicense != null) { 
					return !mobjLicense.Code.Equals("none", StringComparison.InvariantCultureIgnoreCase);
				}else
					return false;
			}
		}

        public String Title{
			get{ 
                return this.mstrTitle; 
            }
			set{ 
                this.mstrTitle = value; 
            }
		}

        public String Description{
			get{
                return this.mstrDescription; 
            }
			set{ 
                this.mstrDescription = value; 
            }
		}

        public override ArticleFileWithResources Draft{
			get{
                return this.ArticleDraft;
            }
		}

		/// <summary>
		/// A draft returns itself. A published article lazily creates its draft with double-checked
		/// locking, seeding the draft files from the published files on first use.
		/// </summary>
		public Article ArticleDraft{
			get{ 
                if (IsDraft){
					return this;
				}
				if (mobjDraft == null){
                    lock(this.mobjDraftCreateLock){
                        if (mobjDraft == null){
                            // An existing draft file is kept, so edits saved earlier survive;
                            // without it and without a published file there is nothing to copy
                            // from.
                            if (!File.Exists(ArticleDraftFile)){ 
                                if (File.Exists(ArticleFile)){ 
                                    File.Copy(ArticleFile, ArticleDraftFile);
                                }else{ 
                                    throw new ArticleException("Article draft cannot be created as there is no published article.");
                                }
                            }
                            // A missing content file is not an error; the draft simply starts
                            // without a content draft file.
                            if (!File.Exists(ContentDraftFile)){ 
                                if (File.Exists(ContentFile)){ 
                                    File.Copy(ContentFile, ContentDraftFile);
                                }
                            }
                            mobjDraft =  new Article(this);
                        }
                    }
                }
				return mobjDraft;
			}
        }

        /// <summary>
        /// True for any status other than Publish, and always true for a draft instance, even one
        /// whose stored status is Publish.
        /// </summary>
        public Boolean IsDraft{
			get{ 
                return ((this.menmStatus != ArticleStatus.Publish) || (this.Parent is Article));
			}
		}

        public Boolean IsPublished{
			get{ 
                return (this.menmStatus == ArticleStatus.Publish); 
            }
		}

        public Boolean IsSubmitted{
			get{
                return (this.menmStatus == ArticleStatus.Submitted); 
            }
        }

        /// <summary>
        /// Looks at the draft only if it has already been created; it never forces creation.
        /// </summary>
        internal Boolean HasSubmittedRevision{
			get{ 
                Boolean blnHasSubmittedRevision = IsSubmitted;
				if (!blnHasSubmittedRevision){
					if(mobjDraft != null){
						blnHasSubmittedRevision = mobjDraft.IsSubmitted;
					}
				}
				return blnHasSubmittedRevision;
			}
		}

        /// <summary>
        /// Like HasSubmittedRevision, it consults mobjDraft only when the draft is already loaded.
        /// </summary>
        internal Boolean HadDraftRevision{
			get{ 
                Boolean blnHadDraftRevision = IsDraft;
				if (!blnHadDraftRevision){
					if(mobjDraft != null){
						blnHadDraftRevision = (mobjDraft.Status == ArticleStatus.Draft);
					}
				}
				return blnHadDraftRevision;
			}
		}

        /// <summary>
        /// Cuts at 300 characters; a 450-character description returns its first 300, and a null
        /// description returns the fixed notice.
        /// </summary>
        public String ShortDescription{
			get{
				if (this.mstrDescription != null){
					if (this.mstrDescription.Length > 300){
						return this.mstrDescription.Substring(0, 300);
					}else
						return this.mstrDescription;
				}else
					return "This article is missing the description.";
			}
		}

        /// <summary>
        /// Tags with an empty label are skipped. Labels "A", "" and "B" give "A, B".
        /// </summary>
        public String TagsDescription{
            get{
				System.Text.StringBuilder objDescription = new System.Text.StringBuilder();
				foreach (ArticleTag objTag in this.Tags){
					if (!String.IsNullOrEmpty(objTag.Label)){
						if (objDescription.Length > 0){
							objDescription.Append(", ");
						}
						objDescription.Append(objTag.Label);
					}
				}
				return objDescription.ToString();
			}
        }

        /// <summary>
        /// Emits FullCode followed by ";" for each labelled tag, so two tags give "a;b;" with a
        /// trailing separator.
        /// </summary>
        public String TagsValue{ 
			get{
				System.Text.StringBuilder objDescription = new System.Text.StringBuilder();
				foreach (ArticleTag objTag in Tags){
					if (!String.IsNullOrEmpty(objTag.Label)){
						objDescription.Append(objTag.FullCode + ";");
					}
				}
				return objDescription.ToString();
			}
        }

		public String ArticlePath{
			get{ 
                return Storage.GetArticlePath(this); 
            }
		}

		internal override String ElementPath{ 
            get{
                return this.ArticlePath; 
            }
		}

		/// <summary>
		/// For a draft instance, this resolves to article.draft.dat, which is also what ElementFile
		/// returns.
		/// </summary>
		public String ArticleFile{
			get{ 
				if (this.Parent is Article){ 
					return ArticleDraftFile;
				}
				return Path.Combine(this.ArticlePath, "article.dat");
			}
		}

		internal String ArticleDraftFile{
			get{
                return Path.Combine(this.ArticlePath, "article.draft.dat"); 
            }
		}

		internal String ContentFile{
			get{ 
				if (this.Parent is Article){ 
					return ContentDraftFile;
				}
				return Path.Combine(this.ArticlePath, "article.content.dat");
			}
		}

		internal String ContentDraftFile{
			get{ 
                return Path.Combine(this.ArticlePath, "article.content.draft.dat"); 
            }
		}

		protected override String ElementFile{
			get{ 
                return this.ArticleFile;
            }
		}

		public IEnumerable<ArticleTag> Tags{
			get{ 
                return mobjTags; 
            }
		}

        public IEnumerable<ArticleType> Types{
			get{ 
                return mobjTypes; 
            }
		}

        public IEnumerable<ArticleCategory> Categories{
			get{ 
                return mobjCategories; 
            }
		}        

        /// <summary>
        /// When the article is not a draft, the type also records the article. Drafts only change
        /// their own list until Publish syncs them.
        /// </summary>
        public void Register(ArticleType objArticleType){
			if ((objArticleType != null)){
				if (!mobjTypes.Contains(objArticleType)){
					if (!IsDraft){
						objArticleType.Register(this);
					}
					mobjTypes.Add(objArticleType);
				}
			}
		}

        public void Unregister(ArticleType objArticleType){
			if ((objArticleType != null)){
				if (mobjTypes.Contains(objArticleType)){
					if (!IsDraft){
						objArticleType.Unregister(this);
					}
					mobjTypes.Remove(objArticleType);
				}
			}
		}

        public void Register(ArticleTag objArticleTag){
			if ((objArticleTag != null)){
				if (!mobjTags.Contains(objArticleTag)){
					if (!IsDraft){
						objArticleTag.Register(this);
					}
					mobjTags.Add(objArticleTag);
				}
			}
		}

        public void Unregister(ArticleTag objArticleTag){
			if ((objArticleTag != null)){
				if (mobjTags.Contains(objArticleTag)){
					if (!IsDraft){
						objArticleTag.Unregister(this);
					}
					mobjTags.Remove(objArticleTag);
				}
			}
		}

        /// <summary>
        /// Unlike the type and tag overloads, this one does not check for null.
        /// </summary>
        public void Register(ArticleCategory objArticleCategory){
			if (!mobjCategories.Contains(objArticleCategory)){
				if (!IsDraft){
					objArticleCategory.Register(this);
				}
				mobjCategories.Add(objArticleCategory);
			}
		}

        public void Unregister(ArticleCategory objArticleCategory){
			if (mobjCategories.Contains(objArticleCategory)){
				if (!IsDraft){
					objArticleCategory.Unregister(this);
				}
				mobjCategories.Remove(objArticleCategory);
			}
		}

        /// <summary>
        /// EnsureRevisionLoaded leaves the list non-null, so the cached list is what is returned.
        /// </summary>
        public IEnumerable<ArticleRevision> Revisions{ 
			get{
				if (EnsureRevisionLoaded()){
					return mobjRevisions;
				} 
				return new ArticleRevision[] { };
			}
        }

        internal void ResetRevisions() {
            mobjRevisions = null;
        }

        /// <summary>
        /// Double-checked lock so concurrent callers build the list once. Every content file in
        /// ArticlePath matching the pattern becomes one revision, except draft files.
        /// </summary>
        private Boolean EnsureRevisionLoaded(){
            if (mobjRevisions == null){
                lock(mobjRevisionsLoadLock) {
                    if (mobjRevisions == null) {
                        mobjRevisions = new List<ArticleRevision>();
                        String[] objFiles = Directory.GetFiles(ArticlePath, "article.content.*.dat");
                        foreach (String objFile in objFiles){
                            // Skips files with ".draft." in their names, such as
                            // article.content.draft.dat.
                            if (!objFile.Contains(".draft.")){
                                mobjRevisions.Add(new ArticleRevision(this, Path.GetFileName(objFile)));
                            }
                        }
                    }
                }
			}
			return mobjRevisions != null;
		}

		public Int32 RevisionsCount{ 
			get{
				if (EnsureRevisionLoaded()){
					return mobjRevisions.Count;
				} 
				return 0;
			}
        }

		/// <summary>
		/// A draft instance reports Draft while its stored value is Publish, so a fresh copy of a
		/// published file does not look published.
		/// </summary>
		public ArticleStatus Status{ 
			get{ 
                if (this.Parent is Article){ 
					if (this.menmStatus == ArticleStatus.Publish){ 
						return ArticleStatus.Draft; 
					
					} 
				} 
				return this.menmStatus; 
			} 
		}

		public Double Score{ 
            get{ 
				return 4.5; 
 			}
		}

		protected override String ElementName{ 
            get{ 
                return "Article"; 
            }
		}

		/// <summary>
		/// Adds the title to the base data string, as ",Title=My article" after whatever the base
		/// returns.
		/// </summary>
		protected override String ElementData{ 
			get{ 
                return base.ElementData + ",Title=" + this.Title; 
            }
		}

        internal String CommentsFile{
            get{
                return Path.Combine(this.ArticlePath, "article.comments.dat");
	        }
        }

        /// <summary>
        /// The third argument is true when the content file is absent, so a new content object is
        /// made; for a draft this checks the draft content file.
        /// </summary>
        public ArticleContent GetContent(){
	        if (File.Exists(this.ContentFile)){
                return new ArticleContent(this, this.Code, false);
            }else{
                return new ArticleContent(this, this.Code, true);
	        }
        }

        public ArticleComments GetComments(){
	        if (File.Exists(this.CommentsFile)){
                return new ArticleComments(this, this.Code, false);
            }else{
                return new ArticleComments(this, this.Code, true);
	        }
        }

        public void AddComment(String strTitle, String strBody, ArticleAuthor objAuthor){
	        this.AddComment(null, strTitle, strBody, objAuthor);
        }
        
        /// <summary>
        /// The lock makes the load, insert and save of the comments file a single step per article,
        /// so two concurrent comments do not overwrite each other.
        /// </summary>
        public void AddComment(String strParentComment, String strTitle, String strBody, ArticleAuthor objAuthor){
	        lock (this.mobjCommentsLock){
		        ArticleComments objComments = GetComments();
                if (objComments != null){
			        // A comment is added only if the parent lookup and GetNextCode both succeed.
			        // The file is saved either way.
			        ArticleObject objParentComment = objComments.GetComment(strParentComment);
			        if (objParentComment != null){
				        String strSubCode = objComments.GetNextCode(objParentComment);
				        if (!String.IsNullOrEmpty(strSubCode)){
					        ArticleComment objComment = new ArticleComment(objParentComment, strSubCode, strTitle, strBody, objAuthor);
					        objComment.Attach();
				        }
			        }
			        objComments.Save(objAuthor);
		        }
	        }
        }

		/// <summary>
		/// Collects other articles from the categories in order. The count is checked after each
		/// add, so at most six articles are returned.
		/// </summary>
		public Article[] GetRelatedArticles() { 
			Int32 intCount = 0;
			List<Article> objNewsList = new List<Article>();
			foreach (ArticleCategory objCategory in Categories){
				foreach (Article objArticle in objCategory.Articles){
					if (objArticle != this){
						intCount++;
						objNewsList.Add(objArticle);
						if (intCount > 5){
							break;
						}
					}
				}
				if (intCount > 5){
					break;
				}
			}
			return objNewsList.ToArray();
		}

		/// <summary>
		/// A submitted article cannot be submitted again. Otherwise the creator may submit, and
		/// anyone else needs "articles.edit".
		/// </summary>
		internal Boolean CanSubmit(ArticleAuthor objUser){ 
            if (IsSubmitted){
				return false;
			}
			if (CreatedBy == objUser){
				return true;
			}
			return objUser.HasPermission("articles.edit");
		}

		/// <summary>
		/// Once submitted, only holders of "articles.publish" may edit, even the creator.
		/// </summary>
		public Boolean CanEdit(ArticleAuthor objUser){ 
            if (this.IsSubmitted){
				return objUser.HasPermission("articles.publish");
			}
			if (CreatedBy == objUser){
				return true;
			}
			return objUser.HasPermission("articles.edit");
		}

		internal Boolean CanPublish(ArticleAuthor objUser){ 
            return objUser.HasPermission("articles.publish");
		}

		/// <summary>
		/// A never-published or submitted article is published in place. A published article
		/// publishes its pending draft. A draft instance hands the work to its published parent.
		/// </summary>
		public void Publish(ArticleAuthor objAuthor){ 
            if (IsDraft || IsSubmitted){
				// The parent is published, so its call goes to the draft-copy branch and uses its
				// cached mobjDraft.
				if (Parent is Article){ 
					((Article)Parent).Publish(objAuthor);
				}else{ 
                    lock(mobjPublishLock){
						this.menmStatus =  ArticleStatus.Publish;
						Save(objAuthor);
						// Registration is deferred while the article is a draft, so on first
						// publish it runs here for every tag, type and category.
						foreach (ArticleTag objTag in Tags){
							objTag.Register(this);
						}
						foreach (ArticleType objType in Types){
							objType.Register(this);
						}
						foreach (ArticleCategory objCategory in Categories){
							objCategory.Register(this);
						}
					}
				}
			}else{ 
                if (mobjDraft != null){
					lock(mobjPublishLock){
						// Checked again inside the lock because another thread may have published
						// and cleared the draft meanwhile.
						if (mobjDraft != null){
							Title = mobjDraft.Title;
							Description = mobjDraft.Description;
                            License = mobjDraft.License;
                            PublishResources(mobjDraft);
							menmStatus = ArticleStatus.Publish;
							// This article is not a draft here, so the Register and Unregister
							// calls inside these diffs also update the tag, category and type
							// side.
							PublishTags(mobjDraft.Tags);
							PublishCategories(mobjDraft.Categories);
							PublishTypes(mobjDraft.Types);
							Save(objAuthor, true);
							// The content is read from the draft's content file and published into
							// this article before the draft files are deleted.
							ArticleContent objContent = mobjDraft.GetContent();
							if (objContent != null){
								objContent.Publish(objAuthor, this);
							}
							// A new content revision may now exist, so the list is reloaded on
							// next use.
							ResetRevisions();
							ResetDraft();
						}
					}
				}
			}
		}

		/// <summary>
		/// Deletes both draft files and drops the cached draft, so the next ArticleDraft read
		/// copies fresh files from the published ones.
		/// </summary>
		private void ResetDraft(){ 
            lock(mobjDraftCreateLock){ 
                if (File.Exists(ArticleDraftFile)){
					File.Delete(ArticleDraftFile);
				}
				if (File.Exists(ContentDraftFile)){
					File.Delete(ContentDraftFile);
				}
				mobjDraft = null;
			}
		}

		/// <summary>
		/// Unregisters tags missing from the draft and registers new ones; tags in both lists are
		/// left untouched. Old {a,b} and new {b,c} unregister a and register c.
		/// </summary>
		private void PublishTags(IEnumerable<ArticleTag> objTags){ 
            List<ArticleTag> objOldTags = new List<ArticleTag>(Tags);
            List<ArticleTag> objNewTags = new List<ArticleTag>(objTags);
            foreach (ArticleTag objTag in objOldTags){
	            if (objNewTags.Contains(objTag) == false){
		            Unregister(objTag);
	            }
            }
            foreach (ArticleTag objTag in objNewTags){
	            if (objOldTags.Contains(objTag) == false){
		            Register(objTag);
	            }
            }
        }

		private void PublishCategories(IEnumerable<ArticleCategory> objCategories){ 
            List<ArticleCategory> objOldCategories = new List<ArticleCategory>(this.Categories);
            List<ArticleCategory> objNewCategories = new List<ArticleCategory>(objCategories);
            foreach (ArticleCategory objCategory in objOldCategories){
	            if (objNewCategories.Contains(objCategory) == false){
		            Unregister(objCategory);
	            }
            }
            foreach (ArticleCategory objCategory in objNewCategories){
	            if (objOldCategories.Contains(objCategory) == false){
		            Register(objCategory);
	            }
            }
        }

		private void PublishTypes(IEnumerable<ArticleType> objTypes){ 
            List<ArticleType> objOldTypes = new List<ArticleType>(this.Types);
            List<ArticleType> objNewTypes = new List<ArticleType>(objTypes);
            foreach (ArticleType objType in objOldTypes){
	            if (objNewTypes.Contains(objType) == false){
		            Unregister(objType);
	            }
            }
            foreach (ArticleType objType in objNewTypes){
	            if (objOldTypes.Contains(objType) == false){
		            Register(objType);
	            }
            }
        }

		/// <summary>
		/// Does nothing on an article that is not a draft; otherwise it stores Submitted and saves.
		/// </summary>
		internal void Submit(ArticleAuthor objAuthor){

			if (IsDraft){ 
				this.menmStatus = ArticleStatus.Submitted;
				this.Save(objAuthor);
			}
		}

    }

	#endregion 

	#endregion 
}
