/*
 * Abstract provider base whose licensing directory is a "Licenses" subfolder under the common
 * application data folder; the folder is created if it is missing. A static file watcher on that
 * folder listens for .lic files being changed, created, deleted or renamed. Each event clears the
 * cached local license for that file name, so the next request reads the file again. Any error
 * during setup is swallowed.
 */
#define FW3_0
#define TRACE

using System;
using Gizmox.WebGUI.Common;
using Gizmox.WebGUI.Common.Resources;
using System.ComponentModel;
using System.Resources;

namespace Gizmox.WebGUI.Licensing
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class LocalLicenseProvider : LicenseProviderBase
	{
		#region Static Members
		/// <summary>
		/// One watcher is shared by every derived provider; its Path also serves as the licensing
		/// directory.
		/// </summary>
		private static System.IO.FileSystemWatcher mobjFileSystemWatcher = null;

		static LocalLicenseProvider()
		{
			mobjFileSystemWatcher = null;
			try
			{
                string strLicensesWorkingDirectory = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Gizmox\Licenses");
                 mobjFileSystemWatcher = new System.IO.FileSystemWatcher();

                 if (!System.IO.Directory.Exists(strLicensesWorkingDirectory))
                 {
                     System.IO.Directory.CreateDirectory(strLicensesWorkingDirectory);
                 }
                 mobjFileSystemWatcher.Path = strLicensesWorkingDirectory;

				// Reports file-name, directory-name, last-write and last-access changes, so merely
				// reading a .lic file can also clear its cache entry.
				mobjFileSystemWatcher.NotifyFilter = System.IO.NotifyFilters.FileName |	System.IO.NotifyFilters.DirectoryName |						
					System.IO.NotifyFilters.LastWrite | 
					System.IO.NotifyFilters.LastAccess;
				mobjFileSystemWatcher.Filter = "*.lic";
				mobjFileSystemWatcher.Changed += new System.IO.FileSystemEventHandler(OnFileSystemWatcherChanged);
				mobjFileSystemWatcher.Created += new System.IO.FileSystemEventHandler(OnFileSystemWatcherCreated);
				mobjFileSystemWatcher.Deleted += new System.IO.FileSystemEventHandler(OnjFileSystemWatcherDeleted);
				mobjFileSystemWatcher.Renamed += new System.IO.RenamedEventHandler(OnFileSystemWatcherRenamed);
				mobjFileSystemWatcher.EnableRaisingEvents = true;
			}
			catch
			{
				//Initialization failed
			}
		}
				
		/// <summary>
		/// Uses the old name so the entry cached under the previous file name is removed.
		/// </summary>
		private static void OnFileSystemWatcherRenamed(object sender, System.IO.RenamedEventArgs e)
		{
			LicensingHelper.Cache.InvalidateLocalLicenseByFileName(e.OldName);		
		}

		private static void OnjFileSystemWatcherDeleted(object sender, System.IO.FileSystemEventArgs e)
		{
			LicensingHelper.Cache.InvalidateLocalLicenseByFileName(e.Name);
		}

		private static void OnFileSystemWatcherCreated(object sender, System.IO.FileSystemEventArgs e)
		{
			LicensingHelper.Cache.InvalidateLocalLicenseByFileName(e.Name);			
		}

		private static void OnFileSystemWatcherChanged(object sender, System.IO.FileSystemEventArgs e)
		{
			LicensingHelper.Cache.InvalidateLocalLicenseByFileName(e.Name);			
		}
						
		#endregion

		#region Overriden Properties
		//Directory when licenses are saved/loaded
		protected override string LicensingDirectory
		{
			get
			{
				// Returns the folder set in the type initializer.
				return mobjFileSystemWatcher.Path;
			}
		}
		#endregion
	}
}
