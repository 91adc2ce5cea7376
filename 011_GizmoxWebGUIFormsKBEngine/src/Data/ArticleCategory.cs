/*
 * Holds one node of the knowledge-base category tree: a category owns child categories keyed by
 * code and a list of articles that register themselves with it. Child categories come from nested
 * Category elements when loaded from XML, or from CreateOrUpdateCategory at run time, and Save
 * writes the same nesting back out. FullCode walks up through parent categories to build a dotted
 * path, stopping at the first parent that is not a category.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    public class ArticleCategory : ArticleObject
    {
        private readonly Dictionary<string, ArticleCategory> mobjCategories = new Dictionary<string, ArticleCategory>();
        /// <summary>
        /// Articles attached through Register and removed through Unregister; nothing in Load fills
        /// this list.
        /// </summary>
        private readonly List<Article> mobjArticles = new List<Article>();


        internal ArticleCategory(ArticleObject objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }


        internal ArticleCategory(ArticleStorage objParent, string strCode, string strLabel)
            : base(objParent, strCode, strLabel)
        {
        }


        internal ArticleCategory(ArticleCategory objParent, string strCode, string strLabel)
            : base(objParent, strCode, strLabel)
        {
        }


        protected override void Load(XPathNavigator objNode, string strPath)
        {
            this.LoadAttributes(objNode, strPath);

            // load categories
            foreach (XPathNavigator objCategoryNode in objNode.Select("Category"))
            {
                // Each child is built from its own Category node and stored under its normalized
                // code, so a later sibling whose code normalizes to the same key replaces the
                // earlier one.
                ArticleCategory objCategory = new ArticleCategory(this, objCategoryNode, strPath);
                mobjCategories[ArticleStorage.NormalizeCode(objCategory.Code)] = objCategory;
            }
        }


        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteStartElement("Category");
            this.SaveAttributes(objWriter, objAuthor);

            foreach (ArticleCategory objCategory in this.Categories)
            {
                objCategory.Save(objWriter, objAuthor);
            }

            objWriter.WriteEndElement();
        }


        public IEnumerable<ArticleCategory> Categories
        {
            get
            {
                return mobjCategories.Values;
            }
        }


        public int CategoriesCount
        {
            get
            {
                return mobjCategories.Count;
            }
        }


        protected override string ElementFile
        {
            get 
            {
                return null;
            }
        }


        /// <summary>
        /// Exact, case-sensitive key lookup that returns null instead of throwing; keys loaded from
        /// XML went through ArticleStorage.NormalizeCode, so callers should pass codes in that
        /// form.
        /// </summary>
        public ArticleCategory this[string strCode]
        {
            get
            {
                if (mobjCategories.ContainsKey(strCode))
                {
                    return mobjCategories[strCode];
                }
                return null;
            }
        }


        /// <summary>
        /// Adds the article only if the list does not already contain it, so repeated calls keep a
        /// single entry.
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


        public ArticleCategory CreateOrUpdateCategory(string strCode, string strLabel)
        {
            ArticleCategory objCategory = null;

            // Existing children are matched case-insensitively; e.g. with a child "Setup", a call
            // with "setup" and "Install" relabels that child and returns it instead of creating a
            // second one.
            foreach (ArticleCategory objCurrentCategory in this.Categories)
            {
                if (objCurrentCategory.Code.Equals(strCode, StringComparison.InvariantCultureIgnoreCase))
                {
                    objCurrentCategory.Label = strLabel;
                    objCategory = objCurrentCategory;
                    break;
                }
            }

            if (objCategory == null)
            {
                objCategory = new ArticleCategory(this, strCode, strLabel);

                // A new child is keyed by strCode exactly as passed.
                mobjCategories.Add(strCode, objCategory);
            }

            return objCategory;
        }

        public IEnumerable<Article> Articles
        {
            get
            {
                return mobjArticles;
            }
        }


        public int ArticlesCount
        {
            get
            {
                return mobjArticles.Count;
            }
        }

        public override string FullCode
        {
            get
            {
                // The recursion ends at the first parent that is not a category, such as the
                // storage; a category "net" under "tools" under the storage yields "tools.net".
                ArticleCategory objParentCategory = Parent as ArticleCategory;

                if (objParentCategory != null)
                {
                    return string.Format("{0}.{1}", objParentCategory.FullCode, this.Code);
                }
                
                return this.Code;
            }
        }


        protected override string ElementName
        {
            get { return "Category"; }
        }
    }
}
