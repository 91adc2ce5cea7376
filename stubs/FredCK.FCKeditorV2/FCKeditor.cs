// Stand-in for the FCKeditor ASP.NET control (FredCK.FCKeditorV2), which is not served by any
// package registry. It keeps the members the knowledge base calls and edits the value in a plain
// textarea instead of the rich text editor; the toolbar and editor settings are kept, not applied.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace FredCK.FCKeditorV2
{
    /// <summary>
    /// An editor field that renders its Value in a textarea and reads it back on post back.
    /// </summary>
    public class FCKeditor : Control, IPostBackDataHandler
    {
        private readonly NameValueCollection mobjConfig = new NameValueCollection();

        public FCKeditor()
        {
            BasePath = "/fckeditor/";
            Value = string.Empty;
            ToolbarSet = "Default";
        }

        /// <summary>
        /// Gets or sets the editor's script folder (not used by this textarea).
        /// </summary>
        public string BasePath { get; set; }

        public string Value { get; set; }

        public string ToolbarSet { get; set; }

        public bool ForcePasteAsPlainText { get; set; }

        /// <summary>
        /// Gets the editor settings by name.
        /// </summary>
        public NameValueCollection Config
        {
            get { return mobjConfig; }
        }

        protected override void Render(HtmlTextWriter objWriter)
        {
            objWriter.WriteBeginTag("textarea");
            objWriter.WriteAttribute("id", ClientID);
            objWriter.WriteAttribute("name", UniqueID);
            objWriter.WriteAttribute("rows", "10");
            objWriter.WriteAttribute("style", "width:100%;");
            objWriter.Write(">");
            objWriter.Write(HttpUtility.HtmlEncode(Value));
            objWriter.WriteEndTag("textarea");
        }

        bool IPostBackDataHandler.LoadPostData(string strPostDataKey, NameValueCollection objPostCollection)
        {
            string strValue = objPostCollection[strPostDataKey];
            if (strValue == null || strValue == Value)
            {
                return false;
            }
            Value = strValue;
            return true;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }
    }
}
