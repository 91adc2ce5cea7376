using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Gizmox.WebGUI.Silverlight.Packaging
{
	/// <summary>
	/// Starts the packager. Arguments: [project file] [configuration] [platform] [/silent].
	/// The configuration and platform pick the projects' output folders; silent mode packages
	/// the project without showing the form.
	/// </summary>
	public static class Program
	{
		#region Private
		private static List<string> mobjArguments = new List<string>();
		private static bool mblnIsSilent;
		private static string mstrConfigurationName = "Debug";
		private static string mstrPlatformName = "AnyCPU";
		#endregion

		#region Main
		[STAThread]
		public static void Main(string[] arrArguments)
		{
			foreach (string strArgument in arrArguments)
			{
				if (string.Equals(strArgument, "/silent", StringComparison.OrdinalIgnoreCase))
				{
					mblnIsSilent = true;
				}
				else
				{
					mobjArguments.Add(strArgument);
				}
			}
			// The code joins paths with '\', which Mono resolves only in absolute paths.
			if (mobjArguments.Count > 0)
			{
				mobjArguments[0] = Path.GetFullPath(mobjArguments[0]);
			}
			if (mobjArguments.Count > 1)
			{
				mstrConfigurationName = mobjArguments[1];
			}
			if (mobjArguments.Count > 2)
			{
				mstrPlatformName = mobjArguments[2];
			}

			Application.EnableVisualStyles();
			if (mblnIsSilent && mobjArguments.Count > 0)
			{
				Packager objPackager = new Packager();
				objPackager.InitPakcager(mobjArguments[0]);
				objPackager.CreatePackages();
			}
			else
			{
				Application.Run(mobjArguments.Count > 0 ? new MainForm(mobjArguments[0]) : new MainForm());
			}
		}
		#endregion

		#region Properties
		public static bool IsSilent
		{
			get
			{
				return mblnIsSilent;
			}
		}

		public static string ConfigurationName
		{
			get
			{
				return mstrConfigurationName;
			}
		}

		public static string PlatformName
		{
			get
			{
				return mstrPlatformName;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Opens the same project in a new, interactive instance, so the user can mend what a
		/// silent run could not save.
		/// </summary>
		public static void OpenNewApplicationInstance()
		{
			Process.Start(Application.ExecutablePath, "\"" + string.Join("\" \"", mobjArguments.ToArray()) + "\"");
		}
		#endregion
	}
}
