namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Represents a general contents item
    /// </summary>
    [ToolboxItem(false)]
    public class GeneralItem : System.Web.UI.Control, INamingContainer, IContentsItem
    {
        #region Members

        /// <summary>
        /// Holds the content item id
        /// </summary>
        private string mstrContentID;

        /// <summary>
        /// Holds the content title
        /// </summary>
        private string mstrContentTitle = "";

        /// <summary>
        /// Holds the content indication
        /// </summary>
        private bool mblnIsContent = false;

        #endregion Members

        /// <summary>
        /// Sets the content item details
        /// </summary>
        /// <param name="blnIsContent">True if this is the content or false if it is an info</param>
        /// <param name="strContentID">The content id</param>
        /// <param name="strContentTitle">Content title</param>
        public void SetContentItem(bool blnIsContent, string strContentID, string strContentTitle)
        {
            // ContentID stays null and ContentTitle stays empty until this is called. Render only
            // writes the anchor when blnIsContent is true.
            this.mblnIsContent = blnIsContent;
            this.mstrContentID = strContentID;
            this.mstrContentTitle = strContentTitle;
        }

        #region Overridden Events

        /// <summary>
        /// Notifies about page rendering
        /// </summary>
        /// <param name="writer">The html text writer to use in rendering</param>
        protected override void Render(HtmlTextWriter writer)
        {
            //See if content
            if (this.mblnIsContent)
            {
                // The anchor is written before the child content so links can jump to it. Its id
                // is the content id plus "_anchor", so "intro" gives "intro_anchor". WriteBeginTag
                // leaves the tag open, which is why "></a>" is written by hand.
                writer.WriteBeginTag("a");
                writer.WriteAttribute("id", string.Format("{0}_anchor", this.mstrContentID));
                writer.Write("></a>");
            }

            //Call the base 
            base.Render(writer);
        }

        #endregion
    
        #region IContentsItem Members

        /// <summary>
        /// Gets the content indication
        /// </summary>
        public bool IsContent
        {
            get
            {
                return this.mblnIsContent;
            }
        }

        /// <summary>
        /// Gets the content ID
        /// </summary>
        public string ContentID
        {
            get
            {
                return this.mstrContentID;
            }
        }

        /// <summary>
        /// Gets the content item title
        /// </summary>
        public string ContentTitle
        {
            get
            {
                return this.mstrContentTitle;
            }
        }

        /// <summary>
        /// Gets the edit item link
        /// </summary>
        public virtual string EditLink
        {
            get
            {
                // By default there is no edit link. Derived items override this together with
                // IsEditable.
                return null;
            }
        }
        
        /// <summary>
        /// Gets an indication whether this category is editable
        /// </summary>
        public virtual bool IsEditable
        {
            get
            {
                // Not editable by default, which matches the null EditLink.
                return false;
            }
        }

        #endregion
    }
}
