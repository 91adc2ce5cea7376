using System;
using System.ComponentModel;
using System.Web;
using System.IO;

namespace Gizmox.WebGUI.Licensing
{
    #region LocalLicenseProvider

    /// <summary>
    /// Virtual base class used for license validation for local ASP.NET applications
    /// </summary>    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class LocalLicenseProvider: LicenseProviderBase
    {
        #region Class Members

        /// <summary>
        /// Keep a static fileSystemWatcher to invalidate cached licenses when the corresponding file has changed
        /// </summary>
        private static FileSystemWatcher mobjFileSystemWatcher;

        #endregion Class Members

        #region Constructors

        /// <summary>
        /// Static ctor
        /// </summary>
        static LocalLicenseProvider()
        {
            // Errors are swallowed so the type still loads. LicensingDirectory then depends on how
            // far this setup got before the Path assignment.
            try
            {
                string strSystemDataver = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Resources.LicensingStrings.LicensingSubDirName);
                mobjFileSystemWatcher = new FileSystemWatcher();

                //Verify that the folder exists
                if (!Directory.Exists(strSystemDataver))
                {
                    DirectoryInfo objNewLicenseDirectory = Directory.CreateDirectory(strSystemDataver);
                }
                // The watched folder is also the licensing directory for every
                // LocalLicenseProvider subclass.
                mobjFileSystemWatcher.Path = strSystemDataver;
                mobjFileSystemWatcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.LastWrite | NotifyFilters.LastAccess;
                mobjFileSystemWatcher.Filter = Resources.LicensingStrings.LicenseFilter;
                // Every file event invalidates cached licenses by file name, so external edits
                // take effect on the next GetLicense.
                mobjFileSystemWatcher.Changed += new FileSystemEventHandler(OnFileSystemWatcherChanged);
                mobjFileSystemWatcher.Created += new FileSystemEventHandler(OnFileSystemWatcherCreated);
                mobjFileSystemWatcher.Deleted += new FileSystemEventHandler(OnjFileSystemWatcherDeleted);
                mobjFileSystemWatcher.Renamed += new RenamedEventHandler(OnFileSystemWatcherRenamed);
                // Events are raised only after all handlers are attached.
                mobjFileSystemWatcher.EnableRaisingEvents = true;
            }
            catch
            {
                // Ignore any error
            }
        }

        /// <summary>
        /// Instance ctor
        /// </summary>
        protected LocalLicenseProvider()
            : base()
        {
        }

        /// <summary>
        /// Method to to be called when the file is renamed
        /// </summary>
        private static void OnFileSystemWatcherRenamed(object sender, RenamedEventArgs e)
        {
            // The old name is the one invalidated, because the cached license came from the file
            // under that name.
            LicensingHelper.Cache.InvalidateLocalLicenseByFileName(e.OldName);
        }

        /// <summary>
        /// Method to to be called when the file is deleted
        /// </summary>
        private static void OnjFileSystemWatcherDeleted(object sender, FileSystemEventArgs e)
        {
            LicensingHelper.Cache.InvalidateLocalLicenseByFileName(e.Name);
        }

        /// <summary>
        /// Method to to be called when the file is created
        /// </summary>
        private static void OnFileSystemWatcherCreated(object sender, FileSystemEventArgs e)
        {
            LicensingHelper.Cache.InvalidateLocalLicenseByFileName(e.Name);
        }

        /// <summary>
        /// Method to to be called when the file changed
        /// </summary>
        private static void OnFileSystemWatcherChanged(object sender, FileSystemEventArgs e)
        {
            LicensingHelper.Cache.InvalidateLocalLicenseByFileName(e.Name);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Return the map path to the licensing directory
        /// </summary>
        protected override string LicensingDirectory
        {
            get { return Gizmox.WebGUI.Licensing.LocalLicenseProvider.mobjFileSystemWatcher.Path; }
        }

        #endregion Properties
    }
    #endregion LocalLicenseProvider

}
