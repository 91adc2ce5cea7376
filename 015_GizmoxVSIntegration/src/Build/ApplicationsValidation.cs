/*
 * Checks, as a build step, that each application in the configuration matches one of the available
 * applications, and logs a warning with the type of each one that does not match instead of
 * stopping the build.
 */
using System;
using System.Runtime.InteropServices;

namespace Gizmox.VSIntegration.Build
{
	/// <summary>
	/// Validate that all configured applications exist in project
	/// </summary>
	[ComVisible(true)]
	public class ApplicationsValidation : BuildTask
	{
		#region Ctor & Methods

		/// <summary>
		/// Executes this instance.
		/// </summary>
		public override void Execute()
		{
			object[] objApplications = Context.Config.AvailableApplications;
			foreach (ConfigApplicationData objPackage in Context.Config.Applications)
			{
				bool blnFound = false;
				foreach (object objInstance in objApplications)
				{
					// The available object's Equals decides the match, with the configured entry
					// passed as its argument.
					if (objInstance.Equals(objPackage))
					{
						blnFound = true;
						break;
					}
				}
				if (!blnFound)
				{
					LogWarning(string.Format("Cannot resolve application of type '{0}'.", objPackage.Type));
				}
			}
		}

		#endregion
	}
}
