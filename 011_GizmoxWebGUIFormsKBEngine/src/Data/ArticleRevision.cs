namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
    /// <summary>
    /// An earlier content of an article, kept as article.content.N.dat when a newer one is published.
    /// </summary>
    public class ArticleRevision : ArticleObject
    {
        internal ArticleRevision(Article objArticle, string strFileName)
            : base(objArticle, strFileName)
        {
        }

        protected override string ElementFile
        {
            get { return null; }
        }

        protected override string ElementName
        {
            get { return "Revision"; }
        }
    }
}
