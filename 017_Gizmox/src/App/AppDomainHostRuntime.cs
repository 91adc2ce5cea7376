/*
 * Supplies a hosting runtime whose application id, physical and virtual paths, and domain id are
 * read once, in the constructor, from named data slots of the current AppDomain. The bin directory
 * is derived from the application path at that time. The code-generation directory sits inside a
 * private temporary folder that is created only on first use. Dispose removes that folder if it
 * exists. Each instance owns one RuntimeCache, returned by every GetCache call.
 */
using System;
using System.IO;
using System.Web;
using Gizmox.WebGUI.Hosting;

namespace App
{
	internal class AppDomainHostRuntime:HostRuntime, IDisposable
	{
		private string mstrTempDirectory;
		private string mstrAppDomain;
		private string mstrAppId;
		private string mstrAppPath;
		private string mstrAppVirtualPath;
		private string mstrDomainId;
		private string mstrBinDirectory;
		private RuntimeCache mobjCache = new RuntimeCache();
				
		public AppDomainHostRuntime()
		{
		    AppDomain appDomain = AppDomain.CurrentDomain;
		    // GetData yields null for a slot that was never set, so these fields may be null; a
		    // slot holding a non-string makes the cast throw.
		    this.mstrAppDomain = (string) appDomain.GetData(".appDomain");
		    this.mstrAppId = (string) appDomain.GetData(".appId");
		    this.mstrAppPath = (string) appDomain.GetData(".appPath");
		    this.mstrAppVirtualPath = (string) appDomain.GetData(".appVPath");
		    this.mstrDomainId = (string) appDomain.GetData(".domainId");
		    // For example, an application path of C:\site gives C:\site\bin; a null path makes
		    // Path.Combine throw, so construction fails.
		    this.mstrBinDirectory = Path.Combine(this.mstrAppPath, "bin");		
		}

        private string TempDirectory
        {
            get
            {
                if (mstrTempDirectory == null)
                {
                    // The "P" format wraps the GUID in parentheses, giving a new uniquely named
                    // folder under the user's temp path for each instance.
                    mstrTempDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("P"));
                    Directory.CreateDirectory(mstrTempDirectory);
                }

                return mstrTempDirectory;
            }
        }

        protected override string GetAppDomainAppId()
        {
            return mstrAppId;
        }

        protected override string GetAppDomainAppPath()
        {
            return mstrAppPath;
        }

        protected override string GetAppDomainAppVirtualPath()
        {
            return mstrAppVirtualPath;
        }

        protected override string GetAppDomainId()
        {
            return mstrDomainId;
        }

        protected override string GetBinDirectory()
        {
            return mstrBinDirectory;
        }

        protected override HostCache GetCache()
        {
            return mobjCache;
        }

        protected override string GetCodegenDir()
        {
            // Only the parent folder is created here; the codegendir subfolder itself is not
            // created.
            return Path.Combine(TempDirectory, "codegendir");
        }

        void IDisposable.Dispose()
        {
        	try
            {
                // The null check means the folder is deleted only if TempDirectory was ever read.
                if (mstrTempDirectory != null)
                {
                    // The delete is recursive, and any failure, such as a locked file, is
                    // swallowed so that disposal never throws.
                    Directory.Delete(mstrTempDirectory, true);
                }
            }
            catch
            {
            }
        }
	}
}
