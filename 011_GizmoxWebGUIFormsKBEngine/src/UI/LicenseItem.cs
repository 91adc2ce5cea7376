using System.ComponentModel;
using Gizmox.WebGUI.Forms.KB.Engine.Data;
using System.Web;

namespace Gizmox.WebGUI.Forms.KB.Engine.UI
{
    /// <summary>
    /// Provides a representation of an article license.
    /// </summary>
    [ToolboxItem(false)]
    public class LicenseItem : GeneralItem
    {

        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseItem"/> class.
        /// </summary>
        /// <param name="objLicense">The license.</param>
        internal LicenseItem(ArticleLicense objLicense)
        {
            // The license is stored as given. No null check is made here.
            mobjLicense = objLicense;
        }
        #endregion

        #region Members

        private readonly ArticleLicense mobjLicense = null;

        #endregion
        
        /// <summary>
        /// Gets the license.
        /// </summary>
        public ArticleLicense License
        {
            get
            {
                return mobjLicense;
            }
        }

        /// <summary>
        /// Gets the item link.
        /// </summary>
        public string ItemLink
        {
            get
            {
               // Navigates by license code alone, with every other navigation value passed as
               // null.
               return StorageView.GetNavigationUrl(this, null, null,null,null, mobjLicense.Code);
            }
        }

        public override string EditLink
        {
            get
            {
                // Licenses offer no edit link and report themselves as not editable.
                return null;
            }
        }

        public override bool IsEditable
        {
            get
            {
                return false;
            }
        }
    }
}
