// Stand-in for the hMailServer COM API: IMAP folders of the data file (see Application.cs).
using System.Xml;

namespace hMailServer
{
    /// <summary>
    /// The IMAP folders under an account or a folder.
    /// </summary>
    public class IMAPFolders
    {
        private XmlNodeList mobjFolders;

        internal IMAPFolders(XmlElement objParent)
        {
            mobjFolders = objParent.SelectNodes("Folder");
        }

        public int Count
        {
            get { return mobjFolders.Count; }
        }

        public IMAPFolder this[int Index]
        {
            get { return new IMAPFolder((XmlElement)mobjFolders[Index]); }
        }
    }

    /// <summary>
    /// An IMAP folder.
    /// </summary>
    public class IMAPFolder
    {
        private XmlElement mobjElement;

        internal IMAPFolder(XmlElement objElement)
        {
            mobjElement = objElement;
        }

        public int ID
        {
            get { return int.Parse(mobjElement.GetAttribute("ID")); }
        }

        public string Name
        {
            get { return mobjElement.GetAttribute("Name"); }
        }

        public IMAPFolders SubFolders
        {
            get { return new IMAPFolders(mobjElement); }
        }
    }
}
