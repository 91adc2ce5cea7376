/*
 * Creates a new article from a submit form. On postback OnLoad reads the code and title from the
 * KBArticleCode and KBArticleTitle text boxes, checks storage, permission, code and title in that
 * order, creates the article, files it under the current category if there is one and redirects to
 * its edit page. Each failed check adds one configurable message, which is then rendered as labels
 * into the KBErrorMessages placeholder.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using System.Web;
using Gizmox.WebGUI.Forms.KB.Engine.Data;

using Gizmox.WebGUI.Forms.KB.Engine.Data.Elements;
using Gizmox.WebGUI.Forms.KB.Engine.UI.Elements;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    [Serializable()]
    [ParseChildren(false)]
    [ToolboxData("<{0}:ArticleSubmitView runat=server></{0}:ArticleSubmitView>")]
    public class ArticleSubmitView : StorageControl, INamingContainer
    {
        public override StorageViewType ControlViewType
        {
            get
            {
                return StorageViewType.ArticleSubmit;
            }
        }


        protected override void Render(HtmlTextWriter writer)
        {
            this.RenderContents(writer);
        }


        /// <summary>
        /// All form handling happens here after base.OnLoad, so any messages are in place before
        /// the control renders.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Only a postback can create an article; a first visit just renders the form.
            if (this.Page.IsPostBack)
            {
                ArticleStorage objStorage = this.Storage;

                if (objStorage != null)
                {
                    ArticleAuthor objArticleAuthor = this.GetCurrentUser();

                    // Creating requires a resolved user holding the articles.create permission; a
                    // missing user gets the same permission message.
                    if ((objArticleAuthor != null) && objArticleAuthor.HasPermission("articles.create"))
                    {
                        string strSubmitedArticleCode = this.GetSubmitedArticleCode();

                        if (!string.IsNullOrEmpty(strSubmitedArticleCode))
                        {
                            // The code is normalized before validation, so the check applies to
                            // the form the storage uses.
                            strSubmitedArticleCode = ArticleStorage.NormalizeCode(strSubmitedArticleCode);

                            if (ArticleStorage.IsValidCode(strSubmitedArticleCode))
                            {
                                string strSubmitedArticleTitle = this.GetSubmitedArticleTitle();

                                if (!string.IsNullOrEmpty(strSubmitedArticleTitle))
                                {
                                    // create document...
                                    Article objArticle = this.Storage.CreateArticle(objArticleAuthor, strSubmitedArticleCode, strSubmitedArticleTitle);

                                    // redirect to edit this page...
                                    if (objArticle != null)
                                    {
                                        // The submit link names the category it was shown in.
                                        ArticleCategory objCategory = this.GetCurrentCategory();
                                        // Without a current category the article is still created,
                                        // just not filed under any category.
                                        if (objCategory != null)
                                        {
                                            objArticle.Register(objCategory);
                                            objArticle.Save(objArticleAuthor);
                                        }

                                        // Response.Redirect with one argument ends the response,
                                        // so nothing below runs after a successful create.
                                        this.Page.Response.Redirect(StorageView.GetNavigationUrl(this, "articleedit", null, objArticle.Code, null, null));
                                    }
                                    else
                                    {
                                        // A null result from CreateArticle is taken to mean the
                                        // code already exists.
                                        mobjErrorMessages.Add(this.ArticleCodeIsTakenMessage);
                                    }
                                }
                                else
                                {
                                    mobjErrorMessages.Add(this.ArticleTitleCannotBeEmptyMessage);
                                }
                            }
                            else
                            {
                                mobjErrorMessages.Add(this.InvalidArticleCodeMessage);
                            }
                        }
                        else
                        {
                            mobjErrorMessages.Add(this.ArticleCodeCannotBeEmptyMessage);
                        }
                    }
                    else
                    {
                        mobjErrorMessages.Add(this.PermissionDeniedCreatingArticleMessage);
                    }
                }
                else
                {
                    mobjErrorMessages.Add(this.CannotResolveArticleStorageMessage);
                }
            }

            // render error messages...
            if (mobjErrorMessages.Count > 0)
            {
                // Messages are shown only if the markup holds a PlaceHolder with this ID;
                // otherwise they are dropped.
                PlaceHolder objErrorMessages = this.FindControl("KBErrorMessages") as PlaceHolder;

                if (objErrorMessages != null)
                {
                    foreach(string strErrorMessage in mobjErrorMessages)
                    {
                        Label objLabel = new Label();
                        objLabel.Text = strErrorMessage;

                        objErrorMessages.Controls.Add(objLabel);
                    }
                }
            }
        }


        private string GetSubmitedArticleTitle()
        {
            // FindControl searches this naming container, so the text boxes must be children of
            // this control; a missing box yields null, which leads to the empty-code or
            // empty-title message.
            TextBox objKBArticleTitle = this.FindControl("KBArticleTitle") as TextBox;

            if (objKBArticleTitle != null)
            {
                return objKBArticleTitle.Text;
            }

            return null;
        }


        private string GetSubmitedArticleCode()
        {
            TextBox objKBArticleCode = this.FindControl("KBArticleCode") as TextBox;

            if (objKBArticleCode != null)
            {
                return objKBArticleCode.Text;
            }

            return null;
        }


        /// <summary>
        /// Collects messages for this request; OnLoad adds at most one, since the checks stop at
        /// the first failure.
        /// </summary>
        private List<string> mobjErrorMessages = new List<string>();


        /// <summary>
        /// Each message below has a default text that can be replaced through its public property,
        /// for example from markup attributes.
        /// </summary>
        private string mstrArticleCodeIsTakenMessage = "Article code is not available.";


        public string ArticleCodeIsTakenMessage
        {
            get
            {
                return mstrArticleCodeIsTakenMessage;
            }
            set
            {
                mstrArticleCodeIsTakenMessage = value;
            }
        }


        private string mstrArticleTitleCannotBeEmptyMessage = "Article title cannot be empty.";


        public string ArticleTitleCannotBeEmptyMessage
        {
            get
            {
                return mstrArticleTitleCannotBeEmptyMessage;
            }
            set
            {
                mstrArticleTitleCannotBeEmptyMessage = value;
            }
        }


        private string mstrInvalidArticleCodeMessage = "Article code can only contain the following charecters: a..z, 0..9 or underscore.";


        public string InvalidArticleCodeMessage
        {
            get
            {
                return mstrInvalidArticleCodeMessage;
            }
            set
            {
                mstrInvalidArticleCodeMessage = value;
            }
        }


        private string mstrArticleCodeCannotBeEmptyMessage = "Article code cannot be empty";


        public string ArticleCodeCannotBeEmptyMessage
        {
            get
            {
                return mstrArticleCodeCannotBeEmptyMessage;
            }
            set
            {
                mstrArticleCodeCannotBeEmptyMessage = value;
            }
        }


        private string mstrCannotResolveArticleStorageMessage = "Cannot resolve article storage.";


        public string CannotResolveArticleStorageMessage
        {
            get
            {
                return mstrCannotResolveArticleStorageMessage;
            }
            set
            {
                mstrCannotResolveArticleStorageMessage = value;
            }
        }


        private string mstrPermissionDeniedCreatingArticleMessage = "Permission denied creating article.";
        

        public string PermissionDeniedCreatingArticleMessage
        {
            get
            {
                return mstrPermissionDeniedCreatingArticleMessage;
            }
            set
            {
                mstrPermissionDeniedCreatingArticleMessage = value;
            }
        }
    }
}
