/*
 * Checks a user's credentials against hMailServer and returns that user's IMAP folders. Each
 * method creates its own Application and authenticates separately, so no state is shared and no
 * call order is needed.
 */
using hMailServer;

namespace PRIRONOR.Mail.ServerWrap
{
    public class HMailServer
    {
        public bool Authenticate(string userName, string password)
        {
            try
            {
                Application objApplication = new ApplicationClass();
                Account objAccount = objApplication.Authenticate(userName, password);
                // A null account means the credentials were rejected, so false is returned; any
                // returned account gives true.
                if(objAccount == null)
                    return false;
                else
                    return true;
            }
            catch (System.Exception exception)
            {
                throw exception;
            }
        }

        public IMAPFolders GetFolders(string userName, string password)
        {
            try
            {
                Application objApplication = new ApplicationClass();
                // GetFolders authenticates on its own rather than relying on an earlier
                // Authenticate call.
                Account objAccount = objApplication.Authenticate(userName, password);
                // With wrong credentials the account is null, so no folders are returned.
                if (objAccount == null)
                    return null;
                // The account's folder collection is returned as is, with no copying or filtering.
                return objAccount.IMAPFolders;
            }
            catch (System.Exception exception)
            {
                throw exception;
            }
        }
    }
}
