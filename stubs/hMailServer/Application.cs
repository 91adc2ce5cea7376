// Stand-in for the hMailServer COM API (a Windows mail server, not available here): the members
// the mail client calls, answered from a data file of accounts, passwords and IMAP folder trees.
// The file's path is the appSettings value "hMailServer.DataFile" (relative to the application
// folder); its form:
//   <Accounts>
//     <Account Address="..." Password="...">
//       <Folder ID="1" Name="INBOX"> <Folder ID="2" Name="..."/> </Folder>
//     </Account>
//   </Accounts>
using System;
using System.IO;
using System.Xml;
using System.Configuration;

namespace hMailServer
{
    /// <summary>
    /// The server application.
    /// </summary>
    public interface Application
    {
        /// <summary>
        /// Gets the account of an address and password, or null when they don't match.
        /// </summary>
        Account Authenticate(string Username, string Password);
    }

    /// <summary>
    /// The server application's class: reads the data file on each Authenticate.
    /// </summary>
    public class ApplicationClass : Application
    {
        public Account Authenticate(string Username, string Password)
        {
            string strPath = ConfigurationManager.AppSettings["hMailServer.DataFile"];
            if (string.IsNullOrEmpty(strPath))
            {
                throw new InvalidOperationException("The appSettings value hMailServer.DataFile is not set.");
            }
            XmlDocument objDocument = new XmlDocument();
            objDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strPath));
            foreach (XmlElement objAccount in objDocument.DocumentElement.SelectNodes("Account"))
            {
                if (string.Equals(objAccount.GetAttribute("Address"), Username, StringComparison.OrdinalIgnoreCase)
                    && objAccount.GetAttribute("Password") == Password)
                {
                    return new Account(objAccount);
                }
            }
            return null;
        }
    }
}
