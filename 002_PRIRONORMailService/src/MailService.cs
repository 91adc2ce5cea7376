/*
 * Exposes a credential check and an IMAP folder listing by passing the caller's credentials to a
 * new HMailServer wrapper on each call, keeping no state between calls.
 */
using System;
using hMailServer;
using System.Security.Principal;
using PRIRONOR.Mail.ServerWrap;

namespace PRIRONOR.Mail.Service
{
    public class MailService
    {

        public bool Authenticate(string userName, string password)
        {
            try
            {
                HMailServer hMail = new HMailServer();
                return hMail.Authenticate(userName,password);
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }
        /// <summary>
        /// Takes the credentials again rather than relying on an earlier Authenticate call, so each
        /// call stands alone; any exception from the wrapper is rethrown to the caller.
        /// </summary>
        public IMAPFolders GetFolders(string userName, string password)
        {
            try
            {
                HMailServer hMail = new HMailServer();
                return hMail.GetFolders(userName,password);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

    }
}
