/*
 * Describes one application being packaged as an XML-serializable object. The names and paths of
 * the application and of its solution are written as attributes, while the package list and the
 * list of assemblies kept out of packages are written as element arrays. XmlSerializer uses the
 * parameterless constructor when reading, and the two-argument constructor fills only the
 * application name and path.
 */
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Gizmox.WebGUI.Silverlight.Packaging.Configuration
{
	public class Application
	{
		#region Private
		private string mstrSolutionName = string.Empty;
		private string mstrSolutionPath = string.Empty;
		private string mstrApplicationName = string.Empty;
		private string mstrApplicationPath = string.Empty;
		/// <summary>
		/// Starts as an empty list, so packages can be added without first assigning a list.
		/// </summary>
		private List<Package> mobjPackages = new List<Package>();

            private string mstrBelongsToSolution = string.Empty;

            private List<Assembly> mobjUnPackedDlls = new List<Assembly>();
            #endregion

		#region Public
		public Application()
		{ }

		public Application(string strApplicationName, string strApplicationPath)
		{
			mstrApplicationName = strApplicationName;
			mstrApplicationPath = strApplicationPath;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Returns the application path
		/// </summary>
	    [XmlIgnore]
        public string ApplicationDir
		{
			get
			{
				
					// Example: C:\Work\App\App.csproj gives C:\Work\App. An empty or null path
					// returns null without reaching GetDirectoryName.
					return string.IsNullOrEmpty(mstrApplicationPath) ? null : System.IO.Path.GetDirectoryName(mstrApplicationPath);
				
			}
		}

		[XmlAttribute("application_name")]
		public string ApplicationName
		{
			get
			{
				return mstrApplicationName;
			}
			set
			{
				mstrApplicationName = value;
			}
		}

		[XmlAttribute("application_path")]
		public string ApplicationPath
		{
			get
			{
				return mstrApplicationPath;
			}
			set
			{
				mstrApplicationPath = value;
			}
		}

		[XmlAttribute("solution_name")]
		public string SolutionName
		{
			get
			{
				return mstrSolutionName;
			}
			set
			{
				mstrSolutionName = value;
			}
		}

		[XmlAttribute("solution_path")]
		public string SolutionPath
		{
			get
			{
				return mstrSolutionPath;
			}
			set
			{
				mstrSolutionPath = value;
			}
		}

		[XmlArray("packages")]
		public List<Package> Packages
		{
			get
			{
				return mobjPackages;
			}
			set
			{
				mobjPackages = value;
			}
		}

		/// <summary>
		/// Each item is written under this element with XmlSerializer's default item name for the
		/// Assembly type.
		/// </summary>
		[XmlArray("UnPackedDlls")]
		public List<Assembly> UnPackedDlls
		{
			get
			{
				return mobjUnPackedDlls;
			}
			set
			{
				mobjUnPackedDlls = value;
			}
		}

		
		#endregion
	}
}
