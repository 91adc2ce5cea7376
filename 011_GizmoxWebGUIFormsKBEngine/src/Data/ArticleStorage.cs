/*
 * Keeps one cached, in-memory index per storage folder: tag groups, categories, permission sets,
 * licenses, types, groups, authors and articles. It also creates new groups, authors and articles
 * on disk after checking permissions. Get turns a path into a full folder path, builds the storage
 * once and runs Load. Load reads Storage.dat for the shared lists and scans the Groups, Authors
 * and Articles subfolders for items that hold their .dat file. Most lookups lowercase the code
 * first, matching the lowercase keys Load writes. Create methods test the dictionary, take a lock,
 * test again, then save the new item before indexing it.
 */
using System;
using System.IO;
using System.Xml;   
using System.Xml.XPath;
using System.Collections.Generic;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	public class ArticleStorage : ArticleObject
	{
		#region Private Fields

		/// <summary>
		/// Full folder path produced by GetStoragePath; the subfolder paths, ElementFile and Code
		/// are all derived from it.
		/// </summary>
		private string mstrStoragePath = null;
		
		/// <summary>
		/// Guards creation of new entries in mobjStorages so two threads asking for the same path
		/// do not both load it.
		/// </summary>
		private static object mobjStorageCreationLock = new object();
		/// <summary>
		/// Process-wide cache of storages keyed by full path, so each folder is loaded once and the
		/// same instance is shared by all callers of Get.
		/// </summary>
		private static Dictionary<string, ArticleStorage> mobjStorages = new Dictionary<string, ArticleStorage>();

		private ArticleAuthor mobjAnonymous = null;
		
		/// <summary>
		/// Instance lock used only for the lazy lookup in Anonymous.
		/// </summary>
		private object mobjAnonymousLoadLock = new object();
		/// <summary>
		/// These creation locks are static, so they serialize group, author and article creation
		/// across every storage instance, not only this one.
		/// </summary>
		private static readonly object mobjLockGroupCreation = new object();
		private static readonly object mobjLockAuthorCreation = new object();
		private static readonly object mobjLockArticleCreation = new object();

		/// <summary>
		/// The lookup dictionaries are keyed by lowercase code; Load fills them and the Create
		/// methods add to them.
		/// </summary>
		private Dictionary<string, Article> mobjArticles = new Dictionary<string, Article>();
		private Dictionary<string, ArticleLicense> mobjLicenses = new Dictionary<string, ArticleLicense>();
		private Dictionary<string, ArticleType> mobjTypes = new Dictionary<string, ArticleType>();
		private Dictionary<string, ArticleAuthor> mobjAuthors = new Dictionary<string, ArticleAuthor>();
		private Dictionary<string, ArticleTagGroup> mobjTagGroups = new Dictionary<string, ArticleTagGroup>();
		private Dictionary<string, ArticlePermissionSet> mobjPermissionSets = new Dictionary<string, ArticlePermissionSet>();
		private Dictionary<string, ArticleGroup> mobjGroups = new Dictionary<string, ArticleGroup>();
		private Dictionary<string, ArticleCategory> mobjCategories = new Dictionary<string, ArticleCategory>();

		#endregion

		#region Constructor

		/// <summary>
		/// Private, so instances come only through Get, which runs Load before caching the result.
		/// </summary>
		private ArticleStorage(string strStoragePath)
		{
			mstrStoragePath = strStoragePath;
		}

		#endregion

		#region Protected Properties
		
		/// <summary>
		/// The same Storage.dat file that Load reads.
		/// </summary>
		protected override string ElementFile 
		{
			get { return Path.Combine(this.StoragePath, "Storage.dat"); }
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// Writes only the Tags and Categories sections, each child writing its own element;
		/// permission sets, licenses and types are not written by this method.
		/// </summary>
		internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor) 
		{
			objWriter.WriteStartElement("Tags");
			foreach (ArticleTagGroup objTagGroup in this.TagGroups)
			{
				objTagGroup.Save(objWriter, objAuthor);
			}
			objWriter.WriteEndElement();						

			objWriter.WriteStartElement("Categories");
			foreach (ArticleCategory objCategory in this.Categories)
			{
				objCategory.Save(objWriter, objAuthor);
			}
			objWriter.WriteEndElement();						
		}
		
		#endregion
		
		#region Public Methods

		/// <summary>
		/// Matches an existing group by code, ignoring case, and only replaces its label; otherwise
		/// creates and indexes a new group keyed by strCode as passed. A repeated call with "Forms"
		/// after "forms" therefore updates the same group instead of adding a second one.
		/// </summary>
		public ArticleTagGroup CreateOrUpdateTagGroup(string strCode, string strLabel)
		{
			ArticleTagGroup objGroup = null;
			
			foreach (ArticleTagGroup objTagGroup in this.TagGroups)
			{
				if (objTagGroup.Code.Equals(strCode, StringComparison.InvariantCultureIgnoreCase))
				{
					objTagGroup.Label = strLabel;
					objGroup = objTagGroup;
					break;
				}
			}

			if (objGroup == null)
			{
				objGroup = new ArticleTagGroup(this, strCode, strLabel);
				mobjTagGroups.Add(strCode, objGroup);
			}

			return objGroup;
		}
		
		/// <summary>
		/// Same find-or-create rule as CreateOrUpdateTagGroup, applied to the top-level categories.
		/// </summary>
		public ArticleCategory CreateOrUpdateCategory(string strCode, string strLabel)
		{
			ArticleCategory objCategory = null;
			
			foreach (ArticleCategory objCat in this.Categories)
			{
				if (objCat.Code.Equals(strCode, StringComparison.InvariantCultureIgnoreCase))
				{
					objCat.Label = strLabel;
					objCategory = objCat;
					break;
				}
			}

			if (objCategory == null)
			{
				objCategory = new ArticleCategory(this, strCode, strLabel);
				mobjCategories.Add(strCode, objCategory);
			}
	
			return objCategory;
		}


		/// <summary>
		/// Resolves a dotted code such as "articles.create" through GetPermission; a code that
		/// resolves to nothing throws rather than counting as granted.
		/// </summary>
		public void DemandPermission(ArticleAuthor objAuthor, string strPermissionCode)
		{
			ArticlePermission objPermission = this.GetPermission(strPermissionCode);
			if (objPermission != null) 
			{
				DemandPermission(objAuthor, objPermission);
			} else
			{
				throw new ArticlePermissionException(string.Format("Could not resolve permission '{0}'.", strPermissionCode));
			}
		}
		
		/// <summary>
		/// Returns quietly only when an author is given and holds the permission; a null author
		/// throws ArticlePermissionException just like a missing grant.
		/// </summary>
		public void DemandPermission(ArticleAuthor objAuthor, ArticlePermission objPermission)
		{
			if (objPermission == null)
			{
				throw new ArticlePermissionException("Demand permission was called with an invalid permission.");
			}

			if ((objAuthor != null) && (objAuthor.HasPermission(objPermission))) return;
		
			throw new ArticlePermissionException(string.Format("Permission '{0}' not granted.", objPermission.Label));
		}
		
		/// <summary>
		/// Null or empty gives null; otherwise the code is lowercased, so "Intro" and "intro" find
		/// the same article.
		/// </summary>
		public Article GetArticle(string strCode)
		{
			Article objArticle = null;

			if (string.IsNullOrEmpty(strCode)) return objArticle;

			strCode = NormalizeCode(strCode);

			if (mobjArticles.ContainsKey(strCode))
			{ 
				objArticle = mobjArticles[strCode]; 
			} 
			
			return objArticle;
		}
		
		public ArticleLicense GetLicense(string strCode)
		{
			ArticleLicense objLicense = null;
			
			if (string.IsNullOrEmpty(strCode)) return objLicense;

			strCode = NormalizeCode(strCode);

			if (mobjLicenses.ContainsKey(strCode))
			{
				objLicense = mobjLicenses[strCode];
			}

			return objLicense;
		}
		
		/// <summary>
		/// Returns null for an empty code, a code unusable as a folder name, or a code already
		/// taken. The permission check runs first, so an author without "articles.create" gets an
		/// exception even for such input.
		/// </summary>
		public Article CreateArticle(ArticleAuthor objAuthor, string strCode, string strTitle)
		{
			Article objArticle = null;

			DemandPermission(objAuthor, "articles.create");

			if (string.IsNullOrEmpty(strCode)) return objArticle;

			strCode = NormalizeCode(strCode);

			if (!IsFolderName(strCode)) return objArticle;

			// Double-checked: the second test inside the lock stops two threads from both creating
			// the same code.
			if (!mobjArticles.ContainsKey(strCode))
			{
				lock (mobjLockArticleCreation)
				{
					if (!mobjArticles.ContainsKey(strCode))
					{
						objArticle = new Article(this, strCode, true);
						objArticle.Title = strTitle;
						objArticle.SetAuthor(objAuthor);
						objAuthor.Register(objArticle);
						// Saved before being indexed, so if Save throws, the article stays out of
						// mobjArticles.
						objArticle.Save(objAuthor);
						mobjArticles[strCode] = objArticle;
					}
				}
			}

			return objArticle;
		}


		/// <summary>
		/// Lowercases with the invariant culture; null and empty come back unchanged.
		/// </summary>
		public static string NormalizeCode(string strCode)
		{
			if (string.IsNullOrEmpty(strCode)) return strCode;
			return strCode.ToLowerInvariant();
		}

		/// <summary>
		/// Codes become folder names under Articles, Authors and Groups, so "." and ".." and names
		/// with characters invalid in file names are refused.
		/// </summary>
		private static bool IsFolderName(string strCode)
		{
			if (string.IsNullOrEmpty(strCode) || strCode.Trim() == "." || strCode.Trim() == "..") return false;
			return strCode.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// Accepts only lowercase a to z, digits and underscore: "my_kb2" passes, while "My_KB" and
		/// "kb-1" fail; null or empty fails.
		/// </summary>
		public static bool IsValidCode(string strCode)
		{
			if (string.IsNullOrEmpty(strCode)) return false;

			foreach (char chrCharacter in strCode)
			{
				bool booValid = false;

				booValid |= ((chrCharacter >= 'a') && (chrCharacter <= 'z'));
				booValid |= ((chrCharacter >= '0') && (chrCharacter <= '9'));
				booValid |= (chrCharacter == '_');

				if (!booValid) 
				{
					return false;
				}
			}

			return true;
		}

		public ArticleAuthor GetAuthor(string strUsername)
		{
			ArticleAuthor objAuthor = null;
			
			if (string.IsNullOrEmpty(strUsername)) return objAuthor;

			strUsername = NormalizeCode(strUsername);

			if (mobjAuthors.ContainsKey(strUsername))
			{
				objAuthor = mobjAuthors[strUsername];
			}

			return objAuthor;
		}
		
		public ArticleGroup GetGroup(string strGroupCode)
		{
			ArticleGroup objGroup = null;

			if (string.IsNullOrEmpty(strGroupCode)) return objGroup;

			strGroupCode = NormalizeCode(strGroupCode);

			if (mobjGroups.ContainsKey(strGroupCode)) 
			{
				objGroup = mobjGroups[strGroupCode];
			}

			return objGroup;
		}

		public ArticleType GetType(string strTypeCode)
		{
			ArticleType objType= null;

			if (string.IsNullOrEmpty(strTypeCode)) return objType;

			strTypeCode = NormalizeCode(strTypeCode);

			if (mobjTypes.ContainsKey(strTypeCode))
			{
				objType= mobjTypes[strTypeCode];
			}

			return objType;
		}

		/// <summary>
		/// A null caller skips the "authors.create" check. Unlike CreateArticle and CreateGroup, an
		/// existing username returns that author rather than null. A new author gets the username
		/// as display name and joins the "everyone" group before being saved and indexed.
		/// </summary>
		public ArticleAuthor CreateAuthor(ArticleAuthor objAuthor, string strUsername)
		{
			ArticleAuthor objResult = null;

			if (objAuthor != null)
			{
				DemandPermission(objAuthor, "authors.create");
			}

			if (string.IsNullOrEmpty(strUsername)) return objResult;

			strUsername = NormalizeCode(strUsername);

			if (!IsFolderName(strUsername)) return objResult;

			if (!mobjAuthors.ContainsKey(strUsername))
			{
				lock (mobjLockAuthorCreation)
				{
					if (!mobjAuthors.ContainsKey(strUsername))
					{
						objResult = new ArticleAuthor(this, strUsername, true);
						objResult.DisplayName = strUsername;
						objResult.Register(this.GetGroup("everyone"));
						objResult.Save(objAuthor);
						mobjAuthors[strUsername] = objResult;
					}
				}
			} else
			{
				objResult = mobjAuthors[strUsername];
			}

			return objResult;
		}
		
		/// <summary>
		/// Demands "groups.create" before looking at the input; returns null for an empty or
		/// invalid code and also for a code that already exists.
		/// </summary>
		public ArticleGroup CreateGroup(ArticleAuthor objAuthor, string strGroupCode)
		{
			DemandPermission(objAuthor, "groups.create");
			
			ArticleGroup objResult = null;

			if (string.IsNullOrEmpty(strGroupCode)) return objResult;

			strGroupCode = NormalizeCode(strGroupCode);

			if (!IsFolderName(strGroupCode)) return objResult;

			if (!mobjGroups.ContainsKey(strGroupCode))
			{
				lock (mobjLockGroupCreation)
				{
					if (!mobjGroups.ContainsKey(strGroupCode))
					{
						objResult = new ArticleGroup(this, strGroupCode, true);
						objResult.Save(objAuthor);
						mobjGroups[strGroupCode] = objResult;
					}
				}
			}

			return objResult;
		}
		
		#endregion
		
		#region Private Methods

		/// <summary>
		/// Throws ArticleException when the folder or its Storage.dat is missing. Otherwise it
		/// clears and refills every dictionary, so calling it again on a cached instance, as
		/// GetReloaded does, replaces the old contents instead of adding to them.
		/// </summary>
		private void Load()
		{
			if (Directory.Exists(StoragePath)) 
			{
				string strDatFile = Path.Combine(StoragePath, @"Storage.dat");

				if (File.Exists(strDatFile)) 
				{
					XPathDocument objDocument = new XPathDocument(strDatFile);
					XPathNodeIterator objNodes = objDocument.CreateNavigator().Select("Data/Tags/TagGroup|Data/Categories/Category|Data/Articles/Article|Data/Permissions/PermissionSet|Data/Licenses/License|Data/Types/Type");

					mobjTagGroups.Clear();
					mobjCategories.Clear();
					mobjPermissionSets.Clear();
					mobjLicenses.Clear();
					mobjTypes.Clear();

					// Each node's element name picks its loader; a selected node whose name has no
					// loader below is passed over.
					foreach (XPathNavigator objNode in objNodes)
					{
						if (objNode.Name == "TagGroup")
						{
							this.LoadTagGroupd(objNode, strDatFile);
						}
						else
						{
							if (objNode.Name == "Category")
							{
								this.LoadCategory(objNode, strDatFile);
							}
							else
							{
								if (objNode.Name == "PermissionSet")
								{
									this.LoadPermissionSet(objNode, strDatFile);
								}
								else
								{
									if (objNode.Name == "License")
									{
										this.LoadLicense(objNode, strDatFile);
									}
									else
									{
										if (objNode.Name == "Type")
										{
											this.LoadType(objNode, strDatFile);
										}
									}
								}

							}
						}
					}
					
					// A subfolder counts as a group, author or article only when it holds its
					// group.dat, author.dat or article.dat; other folders are ignored.
					mobjGroups.Clear();
					if (Directory.Exists(this.GroupStoragePath))
					{
						foreach (string strDirectory in Directory.GetDirectories(this.GroupStoragePath))
						{
							string strDatPath = Path.Combine(strDirectory, "group.dat");
							// The lowercased folder name is the key, matching the NormalizeCode
							// keys used by the Create and Get methods.
							string strCode = Path.GetFileName(strDirectory).ToLowerInvariant();

							if (File.Exists(strDatPath))
							{
								mobjGroups[strCode] = new ArticleGroup(this, strCode, false);
							}
						}
					}

					mobjAuthors.Clear();
					if (Directory.Exists(this.AuthorStoragePath))
					{
						foreach (string strDirectory in Directory.GetDirectories(this.AuthorStoragePath))
						{
							string strDatPath = Path.Combine(strDirectory, "author.dat");
							string strCode = Path.GetFileName(strDirectory).ToLowerInvariant();

							if (File.Exists(strDatPath))
							{
								mobjAuthors[strCode] = new ArticleAuthor(this, strCode, false);
							}
						}
					}
						
					mobjArticles.Clear();
					if (Directory.Exists(this.ArticleStoragePath))
					{
						foreach (string strDirectory in Directory.GetDirectories(this.ArticleStoragePath))
						{
							string strDatPath = Path.Combine(strDirectory, "article.dat");
							string strCode = Path.GetFileName(strDirectory).ToLowerInvariant();

							if (File.Exists(strDatPath))
							{
								mobjArticles[strCode] = new Article(this, strCode, false);
							}
						}
					}
				} else 
				{
					throw new ArticleException(string.Format("Application storage data '{0}' was not found.", strDatFile));
				}
			} else 
			{
				throw new ArticleException(string.Format("Application storage path '{0}' was not found.", this.StoragePath));
			}
		}

		/// <summary>
		/// Each loader builds the item from its XML node and keys it by its lowercased Code, so a
		/// later node with the same code replaces an earlier one.
		/// </summary>
		private void LoadLicense(XPathNavigator objNode, string strPath)
		{
			ArticleLicense objLicense = new ArticleLicense(this, objNode, strPath);
			mobjLicenses[objLicense.Code.ToLowerInvariant()] = objLicense;  
		}

		private void LoadType(XPathNavigator objNode, string strPath)
		{
			ArticleType objType = new ArticleType(this, objNode, strPath);
			mobjTypes[objType.Code.ToLowerInvariant()] = objType;  
		}

		private void LoadCategory(XPathNavigator objNode, string strPath)
		{
			ArticleCategory objCategory = new ArticleCategory(this, objNode, strPath);
			mobjCategories[objCategory.Code.ToLowerInvariant()] = objCategory;  
		}

		private void LoadTagGroupd(XPathNavigator objNode, string strPath)
		{
			ArticleTagGroup objTagGroup = new ArticleTagGroup(this, objNode, strPath);
			mobjTagGroups[objTagGroup.Code.ToLowerInvariant()] = objTagGroup;  

		}

		private void LoadPermissionSet(XPathNavigator objNode, string strPath)
		{
			ArticlePermissionSet objPermissionSet = new ArticlePermissionSet(this, objNode, strPath);
			mobjPermissionSets[objPermissionSet.Code.ToLowerInvariant()] = objPermissionSet;
		}
		
		#endregion
										
		#region Public Properties
										
		public string StoragePath 
		{
			get { return mstrStoragePath; }
		}

		/// <summary>
		/// Each of these subfolders holds one folder per item, scanned by Load and built by
		/// GetArticlePath, GetAuthorPath and GetAuthorGroupPath.
		/// </summary>
		public string ArticleStoragePath 
		{
			get { return Path.Combine(mstrStoragePath, "Articles"); }
		}

		public string AuthorStoragePath 
		{
			get { return Path.Combine(mstrStoragePath, "Authors"); }
		}

		public string GroupStoragePath 
		{
			get { return Path.Combine(mstrStoragePath, "Groups"); }
		}

		public override ArticleStorage Storage
		{ 
			get { return this; }
		}
		
		/// <summary>
		/// These enumerations are live views of the dictionaries, not copies, so they reflect later
		/// Create calls and reloads.
		/// </summary>
		public IEnumerable<ArticleTagGroup> TagGroups
		{ 
			get { return mobjTagGroups.Values; }
		}
		
		public int TagGroupsCount
		{
			get { return mobjTagGroups.Count; } 
		}
		
		public IEnumerable<ArticlePermissionSet> PermissionSets
		{ 
			get { return mobjPermissionSets.Values; }
		}
		
		public int PermissionSetsCount
		{
			get { return mobjPermissionSets.Count; } 
		}

		public IEnumerable<ArticleLicense> Licenses
		{ 
			get { return mobjLicenses.Values; }
		}

		public int LicensesCount
		{
			get { return mobjLicenses.Count; } 
		}

		public IEnumerable<ArticleType> Types
		{ 
			get { return mobjTypes.Values; }
		}

		public int TypesCount
		{
			get { return mobjTypes.Count; } 
		}


		public IEnumerable<ArticleCategory> Categories
		{ 
			get { return mobjCategories.Values; }
		}
		
		public int CategoriesCount
		{
			get { return mobjCategories.Count; } 
		}

		public IEnumerable<Article> Articles
		{
			get { return mobjArticles.Values;}
		}

		public int ArticlesCount
		{
			get { return mobjArticles.Count; }
		}

		public IEnumerable<ArticleGroup> Groups
		{ 
			get { return mobjGroups.Values; }
		}
		
		public int GroupsCount
		{
			get { return mobjGroups.Count; } 
		}

		public IEnumerable<ArticleAuthor> Authors
		{ 
			get { return mobjAuthors.Values; }
		}
		
		public int AuthorsCount
		{
			get { return mobjAuthors.Count; } 
		}

		/// <summary>
		/// Last segment of the storage path: a storage at "...\KB" has Code "KB"; GetStoragePath
		/// trims trailing separators, so "KB/" yields the same.
		/// </summary>
		public override string Code
		{
			get { return Path.GetFileName(StoragePath); }
		}

		/// <summary>
		/// Looks up the "anonymous" author once under a lock; if no such author exists, the field
		/// stays null and the lookup runs again on the next call.
		/// </summary>
		public ArticleAuthor Anonymous
		{
			get
			{
				if (mobjAnonymous == null)
				{
					lock (mobjAnonymousLoadLock)
					{
						if (mobjAnonymous == null)
						{
							mobjAnonymous = this.GetAuthor("anonymous");
						}
					}
				}

				return mobjAnonymous;
			}
		}

		#endregion

		#region Static Methods

		public static ArticleStorage GetRelative(string strPath)
		{
			return null;
		}

		/// <summary>
		/// In a web request a relative path such as "Data/KB/" is mapped under the application
		/// root; outside one, GetFullPath resolves it against the current directory. The trailing
		/// separator is then trimmed, so "Data/KB/" and "Data/KB" share one cache key.
		/// </summary>
		private static string GetStoragePath(string strPath)
		{
			// If the provided path is not rooted then we map it to the server in case of available HttpContext.
			if (!Path.IsPathRooted(strPath))
			{
				HttpContext objContext = HttpContext.Current;
				if (objContext != null)
				{
					strPath = objContext.Server.MapPath(string.Format("~/{0}", strPath));
				}
			}

			// The path keeps its case and the system's separators: other file systems than
			// Windows' tell case apart.
			return Path.GetFullPath(strPath).TrimEnd('\\', '/', ' ');
		}
		
		/// <summary>
		/// Null or empty gives null. Otherwise it returns the cached storage for the full path, or
		/// builds, loads and caches one under mobjStorageCreationLock.
		/// </summary>
		public static ArticleStorage Get(string strPath)
		{
			ArticleStorage objArticleStorage = null;

			if (string.IsNullOrEmpty(strPath)) return objArticleStorage;

			strPath = GetStoragePath(strPath);

			if (mobjStorages.ContainsKey(strPath))
			{
				objArticleStorage = mobjStorages[strPath];
			} else
			{
				lock (mobjStorageCreationLock) 
				{
					if (mobjStorages.ContainsKey(strPath))
					{
						objArticleStorage = mobjStorages[strPath];
					} else
					{
						// Added to the cache only after Load succeeds, so a Load exception leaves
						// nothing cached and the next call tries again.
						objArticleStorage = new ArticleStorage(strPath);
						objArticleStorage.Load();
						mobjStorages[strPath] = objArticleStorage;
					}
				}
			} 

			return objArticleStorage;
		}

		/// <summary>
		/// Gets the reloaded.
		/// </summary>
		/// <param name="strPath">The string path.</param>
		public static ArticleStorage GetReloaded(string strPath)
		{
			// A cached storage is reloaded in place, so every holder of that instance sees the new
			// data; an uncached path is simply built through Get.
			ArticleStorage objArticleStorage = null;


			strPath = GetStoragePath(strPath);

			if (mobjStorages.ContainsKey(strPath))
			{
				objArticleStorage = mobjStorages[strPath];
				objArticleStorage.Load();
			}
			else
			{
				objArticleStorage = Get(strPath);

			}

			return objArticleStorage;
		}

		#endregion

		#region Internal Methods

		/// <summary>
		/// An item's folder is its storage subfolder plus its Code, for example Articles\intro for
		/// an article coded "intro".
		/// </summary>
		internal string GetArticlePath(Article objArticle)
		{
			return Path.Combine(this.ArticleStoragePath, objArticle.Code);
		}

		internal string GetAuthorPath(ArticleAuthor objAuthor)
		{
			return Path.Combine(this.AuthorStoragePath, objAuthor.Code);
		}

		internal string GetAuthorGroupPath(ArticleGroup objGroup)
		{
			return Path.Combine(this.GroupStoragePath, objGroup.Code);
		}

		#endregion

		#region ArticleCategory

		/// <summary>
		/// Walks a dotted path: the first segment is looked up among the top-level categories, and
		/// each later one through the previous category's indexer. "products.forms" finds top-level
		/// "products", then its child "forms"; a missing child stops the walk and returns null.
		/// </summary>
		public ArticleCategory GetCategory(string strCode)
		{
			ArticleCategory objCategory = null;

			if (string.IsNullOrEmpty(strCode)) return null;

			string[] arrCodes = strCode.Split('.');

			foreach (string strSubCode in arrCodes)
			{
				string strCategoryCode = NormalizeCode(strSubCode);
				
				if (objCategory == null)
				{
					if (mobjCategories.ContainsKey(strCategoryCode))
					{
						objCategory = mobjCategories[strCategoryCode];
					}
				} else
				{
					objCategory = objCategory[strCategoryCode];
					if (objCategory == null) break;
				}
			}

			return objCategory;
		}

		#endregion

		#region ArticleTag

		/// <summary>
		/// Accepts exactly "group.tag", with both parts lowercased: "Forms.Button" looks for tag
		/// "button" in group "forms". A code with one part or three parts returns null.
		/// </summary>
		public ArticleTag GetTag(string strCode)
		{
			if (string.IsNullOrEmpty(strCode)) return null;
			string[] arrCodes = strCode.Split('.');
			if (arrCodes.Length == 2)
			{
				if (mobjTagGroups.ContainsKey(NormalizeCode(arrCodes[0])))
				{
					ArticleTagGroup objGroup = mobjTagGroups[NormalizeCode(arrCodes[0])];
					if (objGroup != null)
					{
						return objGroup[NormalizeCode(arrCodes[1])];
					}
				}
			}

			return null;
		}
		

		#endregion

		#region ArticlePermission

		/// <summary>
		/// Same two-part form as GetTag, e.g. "articles.create", but the parts are used as given,
		/// without lowercasing, so both must match the stored keys exactly.
		/// </summary>
		public ArticlePermission GetPermission(string strCode)
		{
			if (string.IsNullOrEmpty(strCode))return null;
			string[] arrCodes = strCode.Split('.');
			if (arrCodes.Length == 2)
			{
				if (mobjPermissionSets.ContainsKey(arrCodes[0]))
				{
					ArticlePermissionSet objSet = mobjPermissionSets[arrCodes[0]];
					if (objSet != null)
					{
						return objSet[arrCodes[1]];
					}
				}
			}

			return null;
		}

		#endregion

		#region ArticleAuthor[]

		/// <summary>
		/// Gets the authors.
		/// </summary>
		/// <param name="enmQueryType">Type of the query.</param>
		/// <param name="intMaxArticles">The maximum number of articles.</param>
		internal IEnumerable<ArticleAuthor> GetAuthors(AuthorQueryType enmQueryType, int intMaxArticles)
		{
			// Takes authors in dictionary order until the count reaches the limit: with five
			// authors and a limit of 3, the first three come back.
			List<ArticleAuthor> arrAuthors = new List<ArticleAuthor>();
			int intCount = 0;

			foreach (ArticleAuthor objAuthor in this.Authors)
			{
				arrAuthors.Add(objAuthor);
				intCount++;
				if (intCount >= intMaxArticles) break;
			}
			
			return arrAuthors;
		}

		#endregion

		#region Article[]

		/// <summary>
		/// Gets the articles.
		/// </summary>
		/// <param name="enmQueryType">Type of the query.</param>
		/// <param name="intMaxArticles">The maximum number of articles.</param>
		internal IEnumerable<Article> GetArticles(ArticleQueryType enmQueryType, int intMaxArticles)
		{
			// Same counting rule as GetAuthors, applied to articles.
			List<Article> arrArticles = new List<Article>();
			int intCount = 0;

			foreach (Article objArticle in this.Articles)
			{
				arrArticles.Add(objArticle);
				intCount++;
				if (intCount >= intMaxArticles) break;
			}
			
			return arrArticles;
		}

		/// <summary>
		/// Searches all articles.
		/// </summary>
		/// <param name="strQuery">The string query.</param>
		internal IEnumerable<Article> SearchArticles(string strQuery)
		{
			List<Article> arrArticles = new List<Article>();
			// ":drafts" lists articles with a draft revision and ":submitted" those with a
			// submitted revision, published or not. Any other text matches published articles
			// whose title or description contains it, ignoring case, so "grid" finds the title
			// "DataGrid basics".
			bool booDraft = (strQuery == ":drafts");
			bool booSubmitted = (strQuery == ":submitted");
			bool booNormal = (!booDraft) && (!booSubmitted);


			foreach (Article objArticle in this.Articles)
			{

				if (booNormal)
				{
					if (objArticle.IsPublished)
					{
						bool booSelected = false;
						booSelected |= this.SearchArticleTitle(objArticle, strQuery);
						booSelected |= this.SearchArticleDescription(objArticle, strQuery);

						if (booSelected)
						{
							arrArticles.Add(objArticle);
						}
					}
				}
				else
				{
					if (booSubmitted)
					{
						if (objArticle.HasSubmittedRevision)
						{
							arrArticles.Add(objArticle);
						}
					}
					else
					{
						if (booDraft)
						{
							if (objArticle.HadDraftRevision)
							{
								arrArticles.Add(objArticle);
							}
						}
					}
				}
			}

			return arrArticles;
		}

		/// <summary>
		/// An empty description never matches; an empty query matches any non-empty description,
		/// since IndexOf of "" returns 0.
		/// </summary>
		private bool SearchArticleDescription(Article objArticle, string strQuery)
		{
			if (string.IsNullOrEmpty(objArticle.Description)) return false;
			return (objArticle.Description.IndexOf(strQuery, StringComparison.InvariantCultureIgnoreCase) > -1);
		}

		/// <summary>
		/// Same rule as SearchArticleDescription, applied to the title.
		/// </summary>
		private  bool SearchArticleTitle(Article objArticle, string strQuery)
		{
			if (string.IsNullOrEmpty(objArticle.Title)) return false;
			return (objArticle.Title.IndexOf(strQuery, StringComparison.InvariantCultureIgnoreCase) > -1);
		}

		#endregion
	}
}
