using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Editors;
using Microsoft.VisualStudio.Editors.PropertyPages;

namespace Gizmox.VSIntegration.PropertyPages
{
	#region VWGPropertyPageBase

	/// <summary>
	/// Base class for VisualWebGUIconfig editors
	/// </summary>
	[ComVisible(true), Guid("569088D8-91EA-4684-B013-9DBDBB8F40E3")]
	public abstract class VWGPropertyPageBase : PropPageBase, IDisposable
	{
		#region Ctor & Overrides

		/// <summary>
		/// Create the UI control we use for the property page, this calls our virtual CreateControl so that 
		/// the derived class can create its control.
		/// </summary>
		protected override System.Windows.Forms.Control CreateControl()
		{
			return Panel;
		}

		#endregion

		#region Property Accessors

		/// <summary>
		/// The UI or "panel" for this property page
		/// </summary>
		protected VWGPropertyPagePanelBase Panel
		{
			get
			{
				if (mobjControl == null)
				{
					// The typed panel is built only when the page reports valid data; otherwise an
					// empty base panel is shown. The result is cached, so a page that starts
					// invalid keeps the empty panel for its lifetime.
					if (this.IsValidData == true)
					{
						// ControlType must name a VWGPropertyPagePanelBase subclass with a public
						// constructor taking this page, or CreateInstance throws.
						mobjControl = (VWGPropertyPagePanelBase) Activator.CreateInstance(ControlType, this);
					}
					else
					{
						mobjControl = new VWGPropertyPagePanelBase();
					}
				}
				return mobjControl;
			}
		}

		/// <summary>
		/// Returns the IVsHierarchy object of the project associated with the current hierarchy
		/// </summary>
		protected IVsHierarchy CurrentHierarchy
		{
			get
			{
				return mobjCurrentHierarchy;
			}
		}

		/// <summary>
		/// Returns the active configuration project which is an IVsProject object
		/// </summary>
		public IVsProject Project
		{
			get
			{
				return mobjCurrentProject;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this page is dirty or not.
		/// </summary>
		public bool IsDirty
		{
			get
			{
				// The argument is ignored by this base implementation; derived pages may use it to
				// include panel state.
				return GetIsPageDirty(false);
			}
		}

		/// <summary>
		/// Gets ProjectData wrapper instance
		/// </summary>
		protected ProjectData CurrentProjectData
		{
			get
			{
				if (mobjProjectData == null)
				{
					// Resolved once from Project and cached; a later SetObjects that changes the
					// project does not refresh it.
					mobjProjectData = VWGDataHelperMethods.GetProject(this.Project);
				}
				return mobjProjectData;
			}
		}

		#endregion

		#region Property Overrides

		/// <summary>
		/// Figure out which CurrentHierarchy and CurrentProject we're working with.
		/// </summary>
		/// <param name="nObjects"></param>
		/// <param name="arrObjects"></param>
		protected override void SetObjects(uint nObjects, object[] arrObjects)
		{
			base.SetObjects(nObjects, arrObjects);

			// With no objects the hierarchy and project are reset; with objects that are not
			// IVsBrowseObject the previous values stay.
			if (nObjects > 0)
			{
				IVsBrowseObject objBrowseObject = arrObjects[0] as IVsBrowseObject;
				if (objBrowseObject != null)
				{
					UInt32 itemid = 0;
					// The item id is not used; only the owning hierarchy matters here.
					objBrowseObject.GetProjectItem(out mobjCurrentHierarchy, out itemid);
					if (mobjCurrentHierarchy != null)
					{
						mobjCurrentProject = VWGHelperMethods.GetProject(mobjCurrentHierarchy);
					}
				}
			}
			else
			{
				mobjCurrentHierarchy = null;
				mobjCurrentProject = null;
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Convert string representation to CheckState enum. 
		/// </summary>
		public CheckState GetCheckState(string strValue)
		{
			switch (strValue)
			{
				case "On":
					return CheckState.Checked;
				case "Off":
					return CheckState.Unchecked;
				case "True":
					return CheckState.Checked;
				case "False":
					return CheckState.Unchecked;
				// An empty string is the only input that yields Indeterminate; any unrecognized
				// text, including different casing such as "true", is read as Unchecked.
				case "":
					return CheckState.Indeterminate;
				default:  // Should not be here - return unchecked
					return CheckState.Unchecked;
			}
		}

		/// <summary>
		/// Gets a value from the property using the property name to identify it.
		/// </summary>
		public virtual string GetPropertyString(string propertyName)
		{
			return string.Empty;
		}

		/// <summary>
		/// Gets a value as CheckState from the property using the property name to identify it.
		/// </summary>
		public virtual CheckState GetPropertyCheckState(string propertyName)
		{
			// Defaults to Checked when a page does not override it.
			return CheckState.Checked;
		}

		/// <summary>
		/// Gets a value as object from the property using the property name to identify it.
		/// </summary>
		public virtual object GetPropertyObject(string propertyName)
		{
			return null;
		}

		/// <summary>
		/// Normalizes specified value
		/// </summary>
		/// <param name="propertyName">Property name for which the Normalize method will be called</param>
		/// <param name="value">Value to be normalized</param>
		/// <returns>Normalized value</returns>
		public virtual string Normalize(string propertyName, string value)
		{
			VWGHelperMethods.VerifyStringArgument(propertyName, "propertyName");
			VWGHelperMethods.VerifyNonNullArgument(value, "value");

			// Only surrounding whitespace is removed; both arguments are checked first, so a null
			// value or an invalid property name is rejected before trimming.
			return value.Trim();
		}

		/// <summary>
		/// Sets a value on a property using the property name to identify it.
		/// </summary>
		public virtual void SetPropertyString(string propertyName, string value)
		{
			OnPropertyChanged(propertyName, GetPropertyString(propertyName));
		}

		/// <summary>
		/// Returns if the specified value is different from the one of specified property name.
		/// </summary>
		public virtual bool IsPropertyChanged(string propertyName, string value)
		{
			string valueCur = GetPropertyString(propertyName);
			// Ordinal comparison against the converted current value, so "true" and "True" differ
			// and both trigger a write.
			if (!string.Equals(value, valueCur, StringComparison.Ordinal))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets a value on a property using the property name to identify it.
		/// </summary>
		public virtual void SetPropertyCheckState(string propertyName, CheckState enmCheckState)
		{
			OnPropertyChanged(propertyName, GetPropertyCheckState(propertyName));
		}

		/// <summary>
		/// Returns if the specified CheckState is different from the one of specified property name.
		/// </summary>
		public virtual bool IsPropertyCheckStateChanged(string propertyName, CheckState enmCheckState)
		{
			CheckState stateCur = GetPropertyCheckState(propertyName);
			if (stateCur != enmCheckState)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets a value on a property using the property name to identify it.
		/// </summary>
		public virtual void SetPropertyObject(string propertyName, object objValue)
		{
			OnPropertyChanged(propertyName, GetPropertyObject(propertyName));
		}

		/// <summary>
		/// Occurs when the value of any property is changed
		/// </summary>
		internal void OnPropertyChanged(string propertyName, object objOldValue)
		{
		}

		/// <summary>
		/// Returns if the specified object is different from the one of specified property name.
		/// </summary>
		public virtual bool IsPropertyObjectChanged(string propertyName, object objValue)
		{
			object objCur = GetPropertyObject(propertyName);
			// Reference comparison: a boxed value type or an equal but distinct string always
			// counts as changed, so the setter writes and commits it again.
			if (objCur != objValue)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Validates the new property value before the new value is assigned.
		/// </summary>
		public virtual bool IsValidPropertyValue(string strPropertyName, string strValue)
		{
			return true;
		}

		#endregion

		#region Update Methods

		/// <summary>
		/// Updates the property page UI from the data associated with the object
		/// </summary>
		public virtual void Update()
		{
			// The page is marked dirty on every accepted change, and the host is told through
			// OnStatusChange so it can react to the modified state.
			mblnIsDirty = true;
			OnStatusChange(PROPPAGESTATUS.Dirty);
		}

		/// <summary>
		/// Is valid access to the current config
		/// </summary>
		public virtual bool IsValidData
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets if the property page or any of its panels are modified and has not been saved
		/// </summary>
		public virtual bool GetIsPageDirty(bool blnIsDirtyPanel)
		{
			return mblnIsDirty;
		}

		/// <summary>
		/// Saves modified values of panels after activation switch between panels
		/// </summary>
		public virtual void Save()
		{
			mblnIsDirty = false;
		}

		#endregion

		#region Clear/Dispose

		/// <summary>
		/// Clear all local properties
		/// </summary>
		public virtual void Dispose()
		{
		}

		#endregion

		#region Private ivars
		private IVsHierarchy mobjCurrentHierarchy = null;
		private IVsProject mobjCurrentProject = null;
		private ProjectData mobjProjectData = null;
		private bool mblnIsDirty = false;
		private VWGPropertyPagePanelBase mobjControl = null;
		#endregion
	}

	#endregion

	#region VWGConfigPropertyPageBase

	/// <summary>
	/// Config property page base facilitates direct access to the specific config elements
	/// </summary>
	public abstract class VWGConfigPropertyPageBase : VWGPropertyPageBase
	{
		#region Ctor & Overrides

		/// <summary>
		/// Default ctor
		/// </summary>
		public VWGConfigPropertyPageBase()
			: base()
		{
		}

		#endregion

		#region Property Accessors

		/// <summary>
		/// Config access wrapper property
		/// </summary>
		protected ConfigData Config
		{
			get
			{
				if (mobjConfig == null)
				{
					// The config is loaded only while web.config is closed, and the check runs
					// only on the first load; once cached, later accesses never repeat it.
					if (VWGHelperMethods.IsConfigFileOpened(this.Project))
					{
						throw new InvalidOperationException("Please close the web.config file before you use this editor.");
					}
					mobjConfig = CurrentProjectData.GetConfigData();
				}
				return mobjConfig;
			}
		}

		#endregion

		#region Property Overrides

		/// <summary>
		/// Gets a value from the property using the property name to identify it.
		/// </summary>
		public override string GetPropertyString(string strPath)
		{
			if ((this.Config != null) && this.Config.IsValid)
			{
				System.Reflection.PropertyInfo objPropertyInfo = mobjConfigType.GetProperty(strPath);
				if (objPropertyInfo != null)
				{
					System.ComponentModel.TypeConverter objTypeConverter = System.ComponentModel.TypeDescriptor.GetConverter(objPropertyInfo.PropertyType);
					if (objTypeConverter != null)
					{
						return objTypeConverter.ConvertToString(objPropertyInfo.GetValue(Config, null));
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Is valid access to the current config
		/// </summary>
		public override bool IsValidData
		{
			get
			{
				// Reading Config here can throw InvalidOperationException when web.config is open
				// in an editor; Panel relies on this getter, so control creation fails in that
				// case instead of falling back to the empty panel.
				return Config.IsValid;
			}
		}

		/// <summary>
		/// Gets a value as object from the property using the property name to identify it.
		/// </summary>
		public override object GetPropertyObject(string strPath)
		{
			if (Config != null)
			{
				System.Reflection.PropertyInfo objPropertyInfo = mobjConfigType.GetProperty(strPath);
				if (objPropertyInfo != null)
				{
					return objPropertyInfo.GetValue(Config, null);
				}
			}
			return null;
		}

		/// <summary>
		/// Validates the new property value before the new value is assigned.
		/// </summary>
		public override bool IsValidPropertyValue(string strPropertyName, string strValue)
		{
			bool boolHasConverter = false;
			if (mobjConfigType != null)
			{
				System.Reflection.PropertyInfo objPropertyInfo = mobjConfigType.GetProperty(strPropertyName);
				if (objPropertyInfo != null)
				{
					System.ComponentModel.TypeConverter objTypeConverter = System.ComponentModel.TypeDescriptor.GetConverter(objPropertyInfo.PropertyType);
					if (objTypeConverter != null)
					{
						try
						{
							// The converted value is discarded; a property counts as valid only
							// when it exists on ConfigData, has a converter and the string
							// converts without throwing.
							object objReturnVal = objTypeConverter.ConvertFromString(strValue);
							boolHasConverter = true;
						}
						catch
						{
						}
					}
				}
			}

			return boolHasConverter;
		}

		/// <summary>
		/// Sets a value on a property using the property name to identify it.
		/// </summary>
		public override void SetPropertyObject(string strPath, object value)
		{
			if (Config != null)
			{
				try
				{
					if (IsPropertyObjectChanged(strPath, value))
					{
						base.SetPropertyObject(strPath, value);
						System.Reflection.PropertyInfo objPropertyInfo = mobjConfigType.GetProperty(strPath);
						if (objPropertyInfo != null)
						{
							// The value is assigned as given, with no conversion; a value of the
							// wrong type throws and is swallowed below.
							objPropertyInfo.SetValue(mobjConfig, value, null);
							Update();
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Gets a value as CheckState from the property using the property name to identify it.
		/// </summary>
		public override CheckState GetPropertyCheckState(string strPath)
		{
			// A blank string from GetPropertyString maps to Indeterminate, so an invalid config or
			// an unknown property name shows as a third-state checkbox rather than unchecked.
			return GetCheckState(GetPropertyString(strPath));
		}

		/// <summary>
		/// Sets a value on a property using the property name to identify it.
		/// </summary>
		public override void SetPropertyCheckState(string propertyName, CheckState enmCheckState)
		{
			// Indeterminate is compared like any other state but has no case below, so it writes
			// nothing yet still calls Update, which marks the page dirty and commits the config.
			if (IsPropertyCheckStateChanged(propertyName, enmCheckState))
			{
				switch (enmCheckState)
				{
					case CheckState.Checked:
						SetPropertyString(propertyName, "True");
						break;
					case CheckState.Unchecked:
						SetPropertyString(propertyName, "False");
						break;
				}
				Update();
			}
		}

		/// <summary>
		/// Sets a value on a property using the property name to identify it.
		/// </summary>
		public override void SetPropertyString(string strPath, string value)
		{
			if (Config != null)
			{
				try
				{
					if (IsPropertyChanged(strPath, value))
					{
						// The base call reports the change with the value read before SetValue, so
						// the old value is captured ahead of the write.
						base.SetPropertyString(strPath, value);
						System.Reflection.PropertyInfo objPropertyInfo = mobjConfigType.GetProperty(strPath);
						if (objPropertyInfo != null)
						{
							System.ComponentModel.TypeConverter objTypeConverter = System.ComponentModel.TypeDescriptor.GetConverter(objPropertyInfo.PropertyType);
							if (objTypeConverter != null)
							{
								// Properties whose converter cannot read strings are skipped
								// silently, with no write and no Update.
								if (objTypeConverter.CanConvertFrom(typeof(string)))
								{
									// Any exception from conversion or the setter is swallowed by
									// the surrounding catch, so a bad value leaves the config
									// unchanged and the page clean.
									objPropertyInfo.SetValue(mobjConfig, objTypeConverter.ConvertFromString(value), null);
									Update();
								}
							}
						}
					}
				}
				catch
				{
				}
			}
		}

		#endregion

		#region Update Methods

		/// <summary>
		/// Updates the property page UI from the data associated with the object
		/// </summary>
		public override void Update()
		{
			base.Update();

			// If config element exists , commit its changes
			if (mobjConfig != null)
			{
				// Update(true) runs before Commit so the element's pending values are included in
				// what is committed.
				mobjConfig.Update(true);
				mobjConfig.Commit();
			}
		}

		/// <summary>
		/// Saves any changes made in the UI back to the associated object
		/// </summary>
		public override void Save()
		{
			base.Save();
		}

		#endregion

		#region Clear/Dispose

		/// <summary>
		/// Clear all local properties
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			// The config wrapper is disposed and cleared so a later access to Config reloads it
			// and repeats the open-file check.
			if (mobjConfig != null)
			{
				mobjConfig.Dispose();
				mobjConfig = null;
			}
		}

		#endregion

		#region Private ivars
		private ConfigData mobjConfig = null;
		/// <summary>
		/// All reflection lookups resolve property names against ConfigData, so page property names
		/// must match its public property names exactly.
		/// </summary>
		private System.Type mobjConfigType = typeof(ConfigData);
		#endregion
	}

	#endregion

	#region VWGRegistrationPropertyPage
	/// <summary>
	/// Registration property page
	/// </summary>
	[ComVisible(true), Guid("A81A7CA7-57B9-4334-A554-28BBB0AE7A18")]
	public class VWGRegistrationPropertyPage : VWGConfigPropertyPageBase
	{
		#region Properties

		protected override string Title { get { return "Registration"; } }

		protected override Type ControlType { get { return typeof(VWGRegistrationPropertyPagePanel); } }
		#endregion
	}
	#endregion
}
