using System;
using Gizmox.WebGUI.Common.Interfaces;

namespace Gizmox.WebGUI.Forms
{
    /// <summary>
    /// A message shown to the user: handed to the context, which shows it on the next page.
    /// </summary>
    public class MessageBox : ICommonDialog
    {
        private string mstrText;
        private string mstrCaption;

        private MessageBox(string strText, string strCaption)
        {
            mstrText = strText;
            mstrCaption = strCaption;
        }

        public string Text
        {
            get { return mstrText; }
        }

        public string Caption
        {
            get { return mstrCaption; }
        }

        /// <summary>
        /// Shows the text with the caption.
        /// </summary>
        public static void Show(string strText, string strCaption)
        {
            ((IContextCommongDialogHandler)VWGContext.Current).ShowDialog(new MessageBox(strText, strCaption), null, null, null);
        }
    }
}
