using System;
using System.IO;
using System.Security.AccessControl;

namespace Gizmox.WebGUI.Deployment.FileManipulation 
{
	/// <summary>
	/// Summary description for DirectoryElement.
	/// </summary>
	public class DirectoryElement
	{

		/// <summary>
        /// Copy Directory content from one directory to another
		/// </summary>
		/// <param name="strOriginalPath">The source directory</param>
		/// <param name="strNewPath">The destination directory</param>
		public static void CopyDirectory(string strOriginalPath, string strNewPath)
		{
			//
            // get the original directory info
			//
			DirectoryInfo objDirectory = new DirectoryInfo(strOriginalPath);

			//
            // Check if the directory contains any items
			//
			if (objDirectory.Exists && (objDirectory.GetDirectories().Length > 0 || objDirectory.GetFiles().Length > 0))
			{
				// Subfolders are copied before this folder's files. An empty source folder copies
				// nothing, so the destination folder is only created for subfolders.
				foreach (DirectoryInfo objInnerDirectory in objDirectory.GetDirectories())
				{
					if (!Directory.Exists(Path.Combine(strNewPath, objInnerDirectory.Name)))
					{
						Directory.CreateDirectory(Path.Combine(strNewPath, objInnerDirectory.Name));
					}      

					//
                    // Start over the whole process for the new directory
					//
					CopyDirectory(objInnerDirectory.FullName, Path.Combine(strNewPath, objInnerDirectory.Name));
				}

				//
                // start copying the files
				//
				foreach (FileInfo objFile in objDirectory.GetFiles()) 
				{              
					//
                    // Copy the file to the new location
					//
					File.Copy(Path.Combine(strOriginalPath, objFile.Name), Path.Combine(strNewPath, objFile.Name), true);
				}
			}
		}


		/// <summary>
        /// Creates a Directory
		/// </summary>
		/// <param name="strPath">Directory path</param>
		public static void CreateDirectory(string strPath)
		{
			// Create the destination directory
			Directory.CreateDirectory (strPath);
		}


		/// <summary>
        /// Deletes all directory contents
		/// </summary>
		/// <param name="strPath">path to clean</param>
		public static void DeleteAllDirectoryContents(string strPath)
		{
			//
            // Get the directory object
			//
			DirectoryInfo objDirectory = new DirectoryInfo(strPath);

			//
            // Clean all files in directory
			//
			foreach (FileInfo objFile in objDirectory.GetFiles()) 
			{              
				//
				// Delete the file
				//
				objFile.Delete();
			}

			//
            // Delete all sub directories
			//
			foreach (DirectoryInfo objInnerDirectory in objDirectory.GetDirectories()) 
			{              
				//
				// Delete the sub directory
				//
				DirectoryElement.DeleteDirectory(objInnerDirectory.FullName);
			}
		}


		/// <summary>
        /// Deletes a complete directory recursively
		/// </summary>
		/// <param name="strPath">Directory to remove</param>
		public static void DeleteDirectory(string strPath)
		{
			//
            // Get the directory info
			//
			DirectoryInfo objDirectory = new DirectoryInfo(strPath);

			//
			// check exists
			//
			if (objDirectory.Exists)
			{
				//
				// get the directorysecutiy for the directory
				//
				try
				{
					DirectorySecurity objDirectorySecurity = new DirectorySecurity(objDirectory.FullName, AccessControlSections.Access);
					//
					// Apply the access rules deposited in the objDirectorySecurity
					// object to the directory objDirectory
					//
					objDirectory.SetAccessControl(objDirectorySecurity); 
				}
				catch (PlatformNotSupportedException)
				{
					// No access control lists on this platform (Mono): nothing to apply.
				}
				//
				// Delete the directory with all its contents.
				//
				bool blnRetry = false;
				// An UnauthorizedAccessException ends the loop silently, leaving the folder in
				// place. Only a "not empty" error tries again.
				do
				{
					blnRetry = false;
					try
					{
						objDirectory.Delete(true);
					}
					catch(UnauthorizedAccessException)
					{
					}
					catch(IOException objIOException)
					{
						//
						// Directory is not empty
						//
						if (objIOException.Message.ToLower().Contains("directory not empty"))
						{
							//
							// Try again...
							//
							blnRetry = true;
						}
					}
				}while(blnRetry);
			}
		}


		/// <summary>
        /// Sets all attributed in a directory to "normal"
		/// </summary>
		/// <param name="strPath">Directory path</param>
		/// <param name="blnRecursive">should set recursively?</param>
		public static void SetAttributesToNormal(string strPath, bool blnRecursive)
		{
			// Both modes require the root to exist; the private recursive overload quietly skips a
			// missing path instead.
			if (!Directory.Exists(strPath))
			{
				//
                // Throw an exception
				//
				throw new Exception(string.Format("Directory \"{0}\" does not exist and it's attributes cannot be set", strPath));
			}


			// The recursive overload clears attributes on files in every nested folder. The branch
			// below only touches the files directly in this folder.
			if (blnRecursive)
			{
				//
                // Set Attributes recursively
				//
				SetAttributesToNormal(strPath);
			}
			else
			{
				//
				// Get Directory content
				//
				DirectoryInfo objDirectory = new DirectoryInfo(strPath);

				//
				// Set Directory as normal
				//
				if (objDirectory.Attributes != FileAttributes.Directory)
				{
					//
					// Set the new attributes
					//
					objDirectory.Attributes = FileAttributes.Directory;
				}

				//
				// Get all files and set them to normal
				//
				foreach (FileInfo objFile in objDirectory.GetFiles()) 
				{
					//
					// Set File as normal
					//
					if (objFile.Attributes != FileAttributes.Normal)
					{
						//
						// Set the new attributes
						//
						objFile.Attributes = FileAttributes.Normal;
					}
				}
			}
		}


		/// <summary>
        /// Copies files from a directory to another "as is"
		/// </summary>
		/// <param name="strOrigPath"></param>
		/// <param name="strDestPath"></param>
		/// <param name="blnRecursive"></param>
		public static void CopyFiles(string strOrigPath, string strDestPath, bool blnRecursive, params string[] arrExtensions)
		{
			// Both folders must already exist. Files directly in the source are copied even when
			// the copy is recursive.
			if ((Directory.Exists(strOrigPath)) &&  (Directory.Exists(strDestPath)))
			{
				//
				// Check if should copy recursively
				//
				if(blnRecursive)
				{
					//
					// recursive copy
					//
					RecursiveCopyFiles(strOrigPath, strDestPath, arrExtensions);
				}

				// When copying recursively, RecursiveCopyFiles also copies this level's files
				// first, so this second copy overwrites them with the same content.
				DirectoryInfo objDirectory = new DirectoryInfo(strOrigPath);
				//
				// Copy all the desired files
				//
				CopyFilesAsRequired(objDirectory, strDestPath, arrExtensions);
			}
			else
			{
				throw new Exception("Directory does not exist and so flies cannot be copied.");
			}
		}


		/// <summary>
        /// Removes all the empty folders in a directory, recursively
		/// </summary>
		/// <param name="objParentDirectory">The directory to start from</param>
		public static void RemoveEmptyFolders(DirectoryInfo objParentDirectory)
		{
			//
			// Only if the directory exists
			//
			if(objParentDirectory.Exists)
			{
				//
				// Go over all the inner directories
				//
				foreach (DirectoryInfo objInnerDirectory in objParentDirectory.GetDirectories())
				{
					//
					// Don't remove the SVN folders
					//
					if (!(objInnerDirectory.Name.Equals("_svn") || objInnerDirectory.Name.Equals(".svn")))
					{
							//
							// If the folder does not contain any directories
							//
							if (objInnerDirectory.GetDirectories().Length == 0)
							{
								//
								// If the folder does not contain any files
								//
								if (objInnerDirectory.GetFiles().Length == 0)
								{
									//
									// We can safely remove the folder
									//
									objInnerDirectory.Delete();
								}
							}
							else
							{
								//
								// Recursively check the directories
								//
								RemoveEmptyFolders(objInnerDirectory);
							}
					}
				}
			}
		}


		/// <summary>
        /// Identify if a folder contains another directory
		/// </summary>
		/// <param name="strParentPath">The id of the folder to search in</param>
		/// <param name="strDirName">The name of the folder to search</param>
		/// <param name="blnRecuresive">Denotes if the search should be recursive</param>
		/// <returns>Returns true if the folder exists (or is nested), false otherwise</returns>
		public static bool ContainsDirectory(string strParentPath, string strDirName, bool blnRecuresive)
		{
			//
            // Get parent directory
			//
			DirectoryInfo objDirectory = new DirectoryInfo(strParentPath);

			//
			// Check if directory exists
			//
			if (!objDirectory.Exists)
			{
				//
				// return false
				//
				return false;
			}
			

			//
			// Go over all the inner directories
			//
			if (!blnRecuresive)
			{
				//
				// Execute non recursive search
				//
				foreach (DirectoryInfo objSubDirectory in objDirectory.GetDirectories())
				{
					//
					// Check if matches
					//
					if (objSubDirectory.Name.Equals(strDirName))
					{
						//
						// Return true
						//
						return true;
					}
				}

				//
				// Return false
				//
				return false;
			}
			else
			{
				//
				// Execute recuresive search, and return result
				//
				return RecursiveFindDirectoryByName(strParentPath, strDirName);
			}
		}

		#region Private Methods

		/// <summary>
        /// Copies all needed files from a directory to another
		/// </summary>
		/// <param name="strOrigPath">Source Directory</param>
		/// <param name="strDestPath">destination directory</param>
		private static void RecursiveCopyFiles(string strOrigPath, string strDestPath, params string[] arrExtensions)
		{
			DirectoryInfo objDirectory = new DirectoryInfo(strOrigPath);

			// Every folder's files are copied, leaf folders included.
			{
				//
				// Copy all the desired files
				//
				CopyFilesAsRequired(objDirectory, strDestPath, arrExtensions);

				//
				// Check for subdirectories
				//
				foreach (DirectoryInfo objSubDirectory in objDirectory.GetDirectories())
				{
					if (!Directory.Exists(Path.Combine(strDestPath, objSubDirectory.Name)))
					{
						// Destination subfolders are created before their contents are known; ones
						// that end up empty are removed afterwards by RemoveEmptyFolders.
						Directory.CreateDirectory(Path.Combine(strDestPath, objSubDirectory.Name));
					}              
					
					RecursiveCopyFiles(objSubDirectory.FullName, Path.Combine(strDestPath, objSubDirectory.Name), arrExtensions);
				}

				//
                // Clean up all the un-neccessary folders
				//
				RemoveEmptyFolders(new DirectoryInfo(strDestPath));
			}
		}


		/// <summary>
        /// Performes the file copy logic
		/// </summary>
		/// <param name="objDirectory"></param>
		/// <param name="strDestPath"></param>
		private static void CopyFilesAsRequired(DirectoryInfo objDirectory, string strDestPath, string[] arrExtensions)
		{
			//
			// Copy all files
			//
			foreach (FileInfo objFile in objDirectory.GetFiles())
			{
				// A null or empty extension list means every file is copied.
				if(arrExtensions != null && arrExtensions.Length > 0)
				{
					//
					// Go over file extensions
					//
					foreach (string strExtension in arrExtensions)
					{
						//
						// Check if should copy
						//
						if (objFile.Extension.Contains(strExtension)) 
						{
							// Copy to destination file
							objFile.CopyTo(Path.Combine(strDestPath, objFile.Name), true);

							// Stops after the first matching extension so each file is copied only
							// once.
							break;
						}
					}
				}
				else
				{
					//
					// Copy to destination file
					//
					objFile.CopyTo(Path.Combine(strDestPath, objFile.Name), true);
				}
			}
		}


		/// <summary>
		/// Sets attributes recursively
		/// </summary>
		/// <param name="strPath">The parent path to start from</param>
		private static void SetAttributesToNormal(string strPath)
		{
			//
			// Get parent directory
			//
			DirectoryInfo objDirectory = new DirectoryInfo(strPath);

			//
			// Check if the directory exists
			//
			if (!objDirectory.Exists)
			{
				//
				// Do nothing
				//
				return;
			}


			//
			// Set Directory as normal
			//
			if (objDirectory.Attributes != FileAttributes.Directory)
			{
				//
				// Set the new attributes
				//
				objDirectory.Attributes = FileAttributes.Directory;
			}

		
			//
			// Get all directories
			//
			foreach (DirectoryInfo objCurrentDirectory in objDirectory.GetDirectories()) 
			{
				//
				// Check all subdirectories
				//
				SetAttributesToNormal(objCurrentDirectory.FullName);
			}


			//
			// Get all files and set them to normal
			//
			foreach (FileInfo objFile in objDirectory.GetFiles()) 
			{
				//
				// Set File as normal
				//
				if (objFile.Attributes != FileAttributes.Normal)
				{
					//
					// Set the new attributes
					//
					objFile.Attributes = FileAttributes.Normal;
				}
			}
		}


		/// <summary>
		/// Performes a recursive scan of the folders, to identify a folder by its name
		/// </summary>
		/// <param name="strParentPath">The id of the parent folder</param>
		/// <param name="strDirName">The name of the directory</param>
		/// <returns>true if directory by that name or the scope of the folder exists, false otherwise</returns>
		private static bool RecursiveFindDirectoryByName(string strParentPath, string strDirName)
		{
			//
            // Get parent directory
			//
			DirectoryInfo objDirectory = new DirectoryInfo(strParentPath);
			//
			// Check all subdirectories
			//
			foreach (DirectoryInfo objSubDirectory in objDirectory.GetDirectories())
			{
				// The comparison is ordinal and case-sensitive. Direct children are checked before
				// nested folders, one subfolder at a time.
				if (objSubDirectory.Name.Equals(strDirName))
				{
					//
					// Return true
					//
					return true;
				}

				//
				// Go over possible nested subdirectories
				//
				if (RecursiveFindDirectoryByName(objSubDirectory.FullName, strDirName))
				{
					return true;
				}
			}
			//
			// Nothing found
			//
			return false;
		}
		#endregion
	}
}
