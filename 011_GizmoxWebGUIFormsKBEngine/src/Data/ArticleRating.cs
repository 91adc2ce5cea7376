/*
 * Holds one rating an author gives, as a value and the time it was given, and reads and writes it
 * as a Rating XML element. LoadAttributes overwrites the defaults only with attributes that parse.
 * Save wraps SaveAttributes, which writes RatedOn and Value after the base attributes. The rated
 * article is looked up in storage by Code on first access and then kept.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using Gizmox.WebGUI.Forms.KB.Engine.Utils;
using Gizmox.WebGUI.Forms.KB.Engine.UI;
using System.Web.UI;
using Gizmox.WebGUI.Forms.KB.Engine.Config;

namespace Gizmox.WebGUI.Forms.KB.Engine.Data
{
	/// <summary>
	/// Article Rating
	/// </summary>
	public class ArticleRating : ArticleObject
	{
        #region Member Variables

        /// <summary>
        /// Starts at construction time and is kept when the RatedOn attribute is absent or is not a
        /// whole number.
        /// </summary>
        private DateTime mobjRatedOn = DateTime.Now;
        private Article mobjArticle = null;
        /// <summary>
        /// Starts at 5 and is kept when the Value attribute is absent or is not an integer.
        /// </summary>
        private int mintValue = 5;

        #endregion
        
        #region Constructors

        internal ArticleRating(ArticleAuthor objParent, XPathNavigator objNode, string strPath)
            : base(objParent, objNode, strPath)
        {
        }
        internal ArticleRating(ArticleAuthor objParent, string strCode)
            : base(objParent, strCode)
        {
        }

        #endregion
        #region Public Methods
        internal override void Save(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            objWriter.WriteStartElement("Rating");
            this.SaveAttributes(objWriter, objAuthor);
            objWriter.WriteEndElement();
        }
        #endregion

        #region Protected/Private Methods
        protected override void SaveAttributes(XmlWriter objWriter, ArticleAuthor objAuthor)
        {
            base.SaveAttributes(objWriter, objAuthor);
            // Stored as a raw tick count so LoadAttributes can rebuild the exact instant with new
            // DateTime(ticks); the DateTimeKind is not written, so a loaded value comes back as
            // Unspecified.
            objWriter.WriteAttributeString("RatedOn", this.mobjRatedOn.Ticks.ToString());
            objWriter.WriteAttributeString("Value", this.mintValue.ToString());
        }

        protected override void LoadAttributes(XPathNavigator objNode, string strPath)
        {
            base.LoadAttributes(objNode, strPath);

            string strRatedOn = objNode.GetAttribute("RatedOn", "");
            if (!string.IsNullOrEmpty(strRatedOn))
            {
                long lngDate = 0;
                // A non-numeric text such as abc fails TryParse and leaves the current RatedOn in
                // place instead of throwing.
                if (long.TryParse(strRatedOn, out lngDate))
                {
                    this.mobjRatedOn = new DateTime(lngDate);
                }
            }

            string strValue = objNode.GetAttribute("Value", "");
            if (!string.IsNullOrEmpty(strValue))
            {
                int intValue = 0;
                if (int.TryParse(strValue, out intValue))
                {
                    // Assigned straight to the field, not through the Value setter, so Validate is
                    // not applied to values read from XML.
                    this.mintValue = intValue;
                }
            }
        }

        protected override string ElementFile
        {
            get { return null; }
        }
        protected override string ElementName
        {
            get { return "Rating"; }
        }

        #endregion

        #region Public Properties

        public DateTime RatedOn
        {
            get { return this.mobjRatedOn; }
        }
        public Article Article
        {
            get 
            {
                // Fetched from storage by Code on first read and cached; a null result is not
                // cached, so the lookup repeats on the next read.
                if (this.mobjArticle == null)
                {
                    this.mobjArticle = this.Storage.GetArticle(this.Code);
                }
                return this.mobjArticle; 
            }
        }
        public int Value
        {
            get { return this.mintValue; }
            set 
            {
                // Validate runs before the assignment, so a rejected value throws and leaves the
                // old rating unchanged.
                ArticleRating.Validate(value);
                this.mintValue = value; 
            }
        }
        public static void Validate(int intRating)
        {
            // Accepts 0 through 5 inclusive; for example 6 or -1 throws ArticleException.
            if (intRating < 0 || intRating > 5)
            {
                throw new ArticleException("Rating should be between 1 to 5.");
            }
        }
        #endregion
	}
}
