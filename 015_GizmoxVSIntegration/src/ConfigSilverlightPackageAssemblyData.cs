/*
 * Wraps one "Package" XML element of the configuration so it can be handled as a Silverlight
 * assembly entry, with its name stored in the element's "name" attribute. Name, IsResolved,
 * IsSystem and Icon all work from that attribute, while Parent wraps the enclosing element as a
 * ConfigSilverlightPackageData. Equality is by name prefix, not by exact name.
 */
using System;
using System.Xml;

namespace Gizmox.VSIntegration
{
	public class ConfigSilverlightPackageAssemblyData
	{
		#region Fields

		private ConfigData mobjConfigData = null;
		private XmlElement mobjData = null;

		#endregion

		#region Constructors

		internal ConfigSilverlightPackageAssemblyData(ConfigData objConfigData, XmlElement objData)
		{
			mobjConfigData = objConfigData;
			mobjData = objData;
		}

		/// <summary>
		/// Builds a new "Package" element through the config data and stores the assembly name on
		/// it.
		/// </summary>
		internal ConfigSilverlightPackageAssemblyData(ConfigData objConfigData, string strAssembly)
		{
			mobjConfigData = objConfigData;
			mobjData = mobjConfigData.CreateElement("Package");
			Name = strAssembly;
		}

		#endregion

		#region Properties

		public string Name
		{
			get { return mobjData.GetAttribute("name"); }
			set { mobjData.SetAttribute("name", value); }
		}

		public bool IsResolved
		{
			// Counts as resolved when the helper returns a non-empty reference for this name
			// against the project instance; the result drives Icon.
			get { return string.IsNullOrEmpty(Gizmox.VSIntegration.VWGHelperMethods.ResolveSilverlightReference(mobjConfigData.Project.ProjectInstance, this.Name)) == false; }
		}

		public bool IsSystem
		{
			get { return Gizmox.VSIntegration.VWGHelperMethods.IsSilverlightSystemAssembly(this.Name); }
		}

		public ConfigSilverlightPackageData Parent
		{
			get
			{
				ConfigSilverlightPackageData objResult = null;
				XmlElement objParent = mobjData.ParentNode as XmlElement;
				if (objParent != null)
				{
					// A new wrapper is built on every read, so two reads give two distinct objects
					// over the same element.
					objResult = new ConfigSilverlightPackageData(mobjConfigData, objParent);
				}

				return objResult;
			}
		}

		#endregion

		#region Methods

		public override bool Equals(object obj)
		{
			ConfigSilverlightPackageAssemblyData objData = obj as ConfigSilverlightPackageAssemblyData;
			if (objData != null)
			{
				if (objData.Name == this.Name)
				{
					return true;
				}
				else
				{
					// The shorter name must be a prefix of the longer one, so "System.Windows"
					// equals "System.Windows.Controls", and the order of the two operands does not
					// matter.
					if (objData.Name.Length < this.Name.Length)
						return this.Name.StartsWith(objData.Name);
					else
						return objData.Name.StartsWith(this.Name);
				}
			}
			
			return false;
		}

		#endregion

		public string Icon
		{
			get
			{
				if (IsResolved)
				{
					return "assembly";
				}
				else
				{
					return "assembly_with_alert";
				}
			}
		}

		public int Indent
		{
			get
			{
				return 2;
			}
		}

		internal XmlElement Data
		{
			get { return mobjData; }
		}
	}
}
