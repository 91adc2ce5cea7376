/*
 * Represents one assembly entry, either in a package or in an application's unpacked list, with
 * every value serialized as an XML attribute. Name, path and type come from configuration.
 * Version, culture and public key token start empty, and LoadAssemblyData fills them from the
 * identity of the loaded file. RemovedByUser is a flag that is stored with the entry.
 */
using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Gizmox.WebGUI.Silverlight.Packaging.Configuration
{
	public class Assembly
	{
			#region Private
					private AssemblyType menmAssemblyType;
					private bool mbolRemovedByUser;
					private string mstrAssemblyName = string.Empty;
					private string mstrAssemblyPath = string.Empty;
					private string mstrVersion = string.Empty;
					private string mstrCulture = string.Empty;
					private string mstrPublicKeyToken = string.Empty;
			#endregion

			#region Public

				/// <summary>
				/// XmlSerializer needs this constructor: it creates the object first and then sets
				/// each attribute-backed property.
				/// </summary>
				public Assembly()
				{ }

				/// <summary>
				/// Version, culture and token stay empty until LoadAssemblyData reads them from the
				/// file.
				/// </summary>
				public Assembly(string strAssemblyName, string strAssemblyPath, AssemblyType enmAssemblyType)
				{
						mstrAssemblyName = strAssemblyName;
						mstrAssemblyPath = strAssemblyPath;
						menmAssemblyType = enmAssemblyType;
				}

			#endregion

			#region Properties

				[XmlAttribute("name")]
				public string Name
				{
						get
						{
								return mstrAssemblyName;
						}
						set
						{
								mstrAssemblyName = value;
						}
				}

				[XmlAttribute("path")]
				public string Path
				{
						get
						{
								return mstrAssemblyPath;
						}
						set
						{
								mstrAssemblyPath = value;
						}
				}

				/// <summary>
				/// Written as the enum member name; reading a name that is not a member makes
				/// deserialization fail.
				/// </summary>
				[XmlAttribute("type")]
				public AssemblyType Type
				{
						get
						{
								return menmAssemblyType;
						}
						set
						{
								menmAssemblyType = value;
						}
				}

				[XmlAttribute("version")]
				public string Version
				{
						get
						{
								return mstrVersion;
						}
						set
						{
								mstrVersion = value;
						}
				}


				[XmlAttribute("culture")]
				public string Culture
				{
						get 
						{ 
								return mstrCulture; 
						}
						set 
						{ 
								mstrCulture = value;
						}
				}

				/// <summary>
				/// Holds the text after PublicKeyToken= in the assembly's display name, which is
				/// the word null for an unsigned assembly.
				/// </summary>
				[XmlAttribute("publicKeyToken")]
				public string PublicKeyToken
				{
						get
						{
								return mstrPublicKeyToken;
						}
						set
						{
								mstrPublicKeyToken = value;
						}
				}

				/// <summary>
				/// Serialized as true or false, and left false when the attribute is absent on
				/// reading.
				/// </summary>
				[XmlAttribute("removedByUser")]
				public bool RemovedByUser
				{
						get
						{
								return mbolRemovedByUser;
						}
						set
						{
								mbolRemovedByUser = value;
						}
				}

			#endregion
	}
}
