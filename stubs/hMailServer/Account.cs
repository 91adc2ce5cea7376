// Stand-in for the hMailServer COM API: an account of the data file (see Application.cs).
using System.Xml;

namespace hMailServer
{
    /// <summary>
    /// A mail account.
    /// </summary>
    public class Account
    {
        private XmlElement mobjElement;

        internal Account(XmlElement objElement)
        {
            mobjElement = objElement;
        }

        /// <summary>
        /// Gets the account's top IMAP folders.
        /// </summary>
        public IMAPFolders IMAPFolders
        {
            get { return new IMAPFolders(mobjElement); }
        }
    }
}
