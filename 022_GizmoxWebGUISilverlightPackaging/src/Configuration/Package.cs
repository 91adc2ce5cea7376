using System.Collections.Generic;
using System.Xml.Serialization;

namespace Gizmox.WebGUI.Silverlight.Packaging.Configuration
{
	/// <summary>
	/// A Silverlight package (one .xap file) and the assemblies it holds, XML-serialized in the
	/// deployment file.
	/// </summary>
	public class Package
	{
		#region Private
		private string mstrPackageName = string.Empty;
		private PackageType menmPackageType;
		private List<Assembly> mobjAssemblies = new List<Assembly>();
		#endregion

		#region Public
		/// <summary>
		/// Needed by XmlSerializer.
		/// </summary>
		public Package()
		{ }

		public Package(string strPackageName, PackageType enmPackageType)
		{
			mstrPackageName = strPackageName;
			menmPackageType = enmPackageType;
		}

		/// <summary>
		/// Deep copy, so a project's packages never share assemblies with the tool's default
		/// packages they are made from.
		/// </summary>
		public Package(Package objPackage) : this(objPackage.Name, objPackage.Type)
		{
			foreach (Assembly objAssembly in objPackage.Assemblies)
			{
				Assembly objCopy = new Assembly(objAssembly.Name, objAssembly.Path, objAssembly.Type);
				objCopy.Version = objAssembly.Version;
				objCopy.Culture = objAssembly.Culture;
				objCopy.PublicKeyToken = objAssembly.PublicKeyToken;
				objCopy.RemovedByUser = objAssembly.RemovedByUser;
				mobjAssemblies.Add(objCopy);
			}
		}
		#endregion

		#region Properties
		[XmlAttribute("name")]
		public string Name
		{
			get
			{
				return mstrPackageName;
			}
			set
			{
				mstrPackageName = value;
			}
		}

		[XmlAttribute("type")]
		public PackageType Type
		{
			get
			{
				return menmPackageType;
			}
			set
			{
				menmPackageType = value;
			}
		}

		[XmlArray("assemblies")]
		public List<Assembly> Assemblies
		{
			get
			{
				return mobjAssemblies;
			}
			set
			{
				mobjAssemblies = value;
			}
		}
		#endregion
	}
}
