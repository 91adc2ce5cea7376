using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Editors.PropertyPages;

namespace Gizmox.VSIntegration.PropertyPages
{
	/// <summary>
	/// Base page for project property pages
	/// </summary>
	public abstract class VWGProjectPropertyPageBase : VWGPropertyPageBase
	{
		/// <summary>
		/// Gets whether the data on the page is valid
		/// </summary>
		/// <value></value>
		/// <returns>true if the data on the page is valid; otherwise, false.</returns>
		public override bool IsValidData
		{
			// Always true, so the property page host never blocks applying or closing this page on
			// validation.
			get
			{
				return true;
			}
		}

		/// <summary>
		/// pass in the name of the property and the value it should be set to
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="value"></param>
		public override void SetPropertyString(string propertyName, string value)
		{
			// Writes straight to the project, then marks the page dirty so the host knows there
			// are changes to apply. The order matters: the dirty status follows a completed write.
			VWGHelperMethods.SetProjectProperty(this.Project, propertyName, value);
			base.OnStatusChange(PROPPAGESTATUS.Dirty);
		}

		/// <summary>
		/// Gets the specified string property
		/// </summary>
		/// <param name="propertyName">Property name to get</param>
		/// <returns></returns>
		public override string GetPropertyString(string propertyName)
		{
			// Reads the live project value each time; nothing is cached on the page.
			return VWGHelperMethods.GetProjectProperty(this.Project, propertyName);
		}
	}
}
