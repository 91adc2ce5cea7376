using Gizmox.WebGUI.Licensing;
using Gizmox.WebGUI.MachineIdentity;
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

using System.ComponentModel;
using System.Web;
using System.IO;
using System.Xml;
using System.Diagnostics;

namespace Gizmox.WebGUI.Licensing
{
	/// <summary>
	/// This class contains helper and utility functions for the licensing mechanism
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class LicensingHelper
	{
		#region Static Lock Object & Fields

		private static LicenseCache _objLicenseCache;

		#endregion Static Lock Object & Fields

		#region C'Tor

		/// <summary>
		/// Initializes the <see cref="LicensingHelper"/> class.
		/// </summary>
		static LicensingHelper()
		{
			_objLicenseCache = new LicenseCache();
		}

		#endregion C'Tor

		#region Internal
		/// <summary>
		/// Gets the license cache.
		/// </summary>
		/// <value>The cache.</value>
		internal static LicenseCache Cache
		{
			get
			{
				return _objLicenseCache;
			}
		}
		#endregion

		#region Public members

		/// <summary>
		/// Validates the specified obj type.
		/// </summary>
		/// <param name="objType">Type of the obj.</param>
		public static void Validate(Type objType)
		{
			LicenseManager.Validate(objType);
		}

		/// <summary>
		/// Validates the specified license enabled type throws an exception.
		/// </summary>
		/// <param name="objType">Type of the object.</param>
		/// <param name="instance">The instance.</param>
		/// <returns></returns>
		public static GenericLicense Validate(Type objType, Object instance)
		{
			return LicenseManager.Validate(objType, instance) as GenericLicense;
		}

		/// <summary>
		/// Returns if an object with a specific type has a valid license
		/// </summary>
		/// <param name="type">Type of the object</param>
		/// <returns>True if the object is valid otherwise false</returns>
		public static bool IsLicensed(Type type)
		{
			return LicenseManager.IsLicensed(type);
		}

		/// <summary>
		/// Determines whether the specified type is valid.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public static bool IsValid(Type type)
		{
			return LicenseManager.IsValid(type);
		}

		/// <summary>
		/// Checks if a specific type has a valid license
		/// </summary>
		/// <param name="type">Type of the object to check</param>
		/// <param name="instance">An object instance of the type the last returned license will hold the instance</param>
		/// <param name="license">Returns the license enabled that is associated with the type</param>
		/// <returns>True if the type is licensed otherwise false</returns>
		public static bool IsValid(Type type, Object instance, out GenericLicense license)
		{
			License lic = null;
			bool isValid = LicenseManager.IsValid(type, instance, out lic);
			// A license of another type becomes null here while isValid can still be true.
			license = lic as GenericLicense;
			return isValid;
		}

		#endregion Public members

		#region Activation Methods & Members
		/// <summary>
		/// License Activation entry Method
		/// </summary>
		/// <param name="objType">Type of the object.</param>
		/// <param name="strLicenseFile">The license file.</param>
		public static void Activate(Type objType, string strLicenseFile)
		{
			try
			{
				LicenseProviderBase licenseProvider = null;

				// get the license provider
				LicenseProviderAttribute licenseProviderAtt = Attribute.GetCustomAttribute(objType, typeof(LicenseProviderAttribute), false) as LicenseProviderAttribute;

				if (licenseProviderAtt != null)
				{
					Type type = licenseProviderAtt.LicenseProvider;
					if (type != null)
					{
						// Needs a public parameterless constructor. A provider type not derived
						// from LicenseProviderBase yields null and ends in the error branch.
						licenseProvider = Activator.CreateInstance(type) as LicenseProviderBase;
					}
				}

				if (licenseProvider != null)
				{
					licenseProvider.ActivateLicense(objType, strLicenseFile);
				}
				else
				{
					EventLog.WriteEntry(ResourceStrings.B(10038), ResourceStrings.B(10087), EventLogEntryType.Error);
					// This exception is caught by the handler below, which logs again and rethrows
					// it wrapped as the inner exception.
					throw new LicenseException(objType, null, ResourceStrings.B(10148));
				}

			}
			catch (Exception ex)
			{
				EventLog.WriteEntry(ResourceStrings.B(10038), String.Format(ResourceStrings.B(10213), ex.Message, ex.StackTrace), EventLogEntryType.Error);
				throw new LicenseException(objType, null, ResourceStrings.B(10349), ex);
			}
		}

		/// <summary>
		/// Creates the activation code.
		/// </summary>
		/// <param name="objLicenseCode">The license code.</param>
		/// <param name="objActivationParameters">The activation parameters.</param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static String CreateActivationCode(Guid objLicenseCode, Dictionary<string, string> objActivationParameters)
		{
			Dictionary<string, string> objActivationCodeData = new Dictionary<string, string>();

			if (objActivationParameters != null)
			{
				foreach (string key in objActivationParameters.Keys)
				{
					objActivationCodeData[key] = objActivationParameters[key];
				}
			}

			// Add is used after copying the caller's parameters. A parameter with one of these
			// three keys therefore makes Add throw ArgumentException instead of being replaced by
			// the machine values.
			objActivationCodeData.Add(ResourceStrings.B(10601), objLicenseCode.ToString());
			objActivationCodeData.Add(ResourceStrings.B(10624), MachineInfo.MachineKey);
			objActivationCodeData.Add(ResourceStrings.B(10645), MachineInfo.MachineName);


			// The pairs are serialized into one string and then encrypted.
			return LicenseCrypto.Encrypt(SerializeData(objActivationCodeData));
		}

		/// <summary>
		/// Creates the activation params.
		/// </summary>
		/// <param name="objType">Type of the obj.</param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Dictionary<string, string> CreateActivationParams(Type objType)
		{
			Dictionary<string, string> objActivationParams = new Dictionary<string, string>();

			// get the license file
			LicenseDefinitionsAttribute lic = GetLicenseAttribute(objType);
			if (lic != null)
			{
				objActivationParams[ResourceStrings.B(10668)] = lic.LicenseVersion;
			}

			return objActivationParams;
		}

		/// <summary>
		/// Gets the license data from a license key
		/// </summary>
		/// <param name="strLicenseKey">The license key.</param>
		/// <returns></returns>
		internal static Dictionary<string, string> GetLicenseData(string strLicenseKey)
		{
			Dictionary<string, string> objLicenseData = new Dictionary<string, String>();

			// The status entry keeps its default unless the signature verifies. Failures never
			// throw: each reason, including any exception message, is stored under a second key. A
			// null or empty key returns only the default status.
			objLicenseData[ResourceStrings.B(10697)] = ResourceStrings.B(1997);

			try
			{
				if (!String.IsNullOrEmpty(strLicenseKey))
				{

					XmlDocument doc = new XmlDocument();
					// With no resolver, loading the key does not fetch external DTDs or entities
					// it references.
					doc.XmlResolver = null;
					doc.LoadXml(strLicenseKey);

					XmlNode signature = doc.SelectSingleNode(ResourceStrings.B(10714));

					// if the licese has no signature or othe vlaue in the infodata then it's corrupt
					if (signature != null)
					{
						XmlNode licInfo = doc.SelectSingleNode(ResourceStrings.B(10721));
						if (licInfo != null)
						{
							string strLicenseSignature = signature.InnerText;
							string strLicenseInfoData = licInfo.InnerText;

							// verify the license by checking the signature
							if (LicenseCrypto.VerifyData(strLicenseInfoData, strLicenseSignature))
							{
								// the signature is valid so the license data can be read
								objLicenseData[ResourceStrings.B(10697)] = ResourceStrings.B(2000);
								// Decrypted pairs go into the same dictionary and overwrite any
								// entry with the same key.
								DeserializeData(LicenseCrypto.Decrypt(strLicenseInfoData), objLicenseData);
							}
							else
							{
								objLicenseData[ResourceStrings.B(10728)] = ResourceStrings.B(10761);
							}
						}
						else
						{
							objLicenseData[ResourceStrings.B(10728)] = ResourceStrings.B(10822);
						}

					}
					else
					{
						objLicenseData[ResourceStrings.B(10728)] = ResourceStrings.B(10879);
					}
				}
			}
			catch (Exception ex)
			{
				objLicenseData[ResourceStrings.B(10728)] = ex.Message;
			}
			return objLicenseData;
		}

		/// <summary>
		/// Serializes the data.
		/// </summary>
		/// <param name="objSerializationData">The serialization data.</param>
		/// <returns></returns>
		internal static string SerializeData(Dictionary<string, string> objSerializationData)
		{
			StringBuilder objRetVal = new StringBuilder();

			// iterate over the licnese data and activation params to create a license key
			foreach (string strKey in objSerializationData.Keys)
			{
				if (objRetVal.Length > 0)
				{
					objRetVal.Append(ResourceStrings.B(10946));
				}

				// Values are URL-encoded, so '&' and '=' inside them become %26 and %3d and
				// survive DeserializeData. Keys are written unchanged.
				objRetVal.AppendFormat(ResourceStrings.B(10949), strKey, HttpUtility.UrlEncode(objSerializationData[strKey]));
			}

			return objRetVal.ToString();
		}

		/// <summary>
		/// Deserializes the data.
		/// </summary>
		/// <param name="strSerialzedData">The STR serialzed data.</param>
		/// <param name="objDeserializedData">The obj deserialized data.</param>
		internal static void DeserializeData(string strSerialzedData, Dictionary<string, string> objDeserializedData)
		{
			if (!String.IsNullOrEmpty(strSerialzedData))
			{

				// Example: "a=1&b=x%3dy" yields a="1" and b="x=y". Pieces like "c" or "d=1=2" do
				// not split into exactly two tokens and are skipped. An existing key is
				// overwritten.
				foreach (string strKeyValuePair in strSerialzedData.Split('&'))
				{
					string[] strKeyValuePairTokes = strKeyValuePair.Split('=');
					if (strKeyValuePairTokes.Length == 2)
					{
						objDeserializedData[strKeyValuePairTokes[0]] = HttpUtility.UrlDecode(strKeyValuePairTokes[1]);
					}
				}
			}
		}
		#endregion

		#region License Attribute Static Methods

		/// <summary>
		/// Gets the license attribute.
		/// if the object type does not contain a license defintion attribute it will throw a LicenseException
		/// </summary>
		/// <param name="objType">Type of the object.</param>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static LicenseDefinitionsAttribute GetLicenseAttribute(Type objType)
		{
			foreach (Object objAtt in (objType.GetCustomAttributes(true)))
			{
				if (objAtt != null)
				{
					Type objAttType = objAtt.GetType();

					// Matched by full name rather than type identity, so an attribute type from
					// another loaded copy of the assembly still matches. It is then rebuilt from
					// its property dictionary.
					if (objAttType.FullName == typeof(LicenseDefinitionsAttribute).FullName)
					{
						IDictionary<String, Object> objLicenseProperties = objAtt as IDictionary<String, Object>;
						if (objLicenseProperties != null)
						{
							LicenseDefinitionsAttribute objLicenseAttribute = new LicenseDefinitionsAttribute(objLicenseProperties);
							return objLicenseAttribute;
						}
					}
				}
			}
			// Reached when no attribute matches or none exposes a property dictionary, so this
			// method never returns null.
			throw new LicenseException(objType, null, ResourceStrings.B(10964));

		}
		#endregion License Attribute Static Methods

		#region License Cache

		/// <summary>
		/// Caches the licenses of license enabled types.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class LicenseCache
		{
			#region Static Fields & Members

			private static Dictionary<Type, License> _dicLicenses = null;
			private static string _strSync = "Sync";

			#endregion Static Fields & Members

			#region C'Tor

			internal LicenseCache()
			{
			}

			static LicenseCache()
			{
				_dicLicenses = new Dictionary<Type, License>();
			}
			#endregion

			#region Indexer

			/// <summary>
			/// Gets the <see cref="License"/> with the specified obj type.
			/// </summary>
			/// <param name="objType">Type of the obj.</param>
			/// <returns></returns>
			internal License this[Type objType]
			{
				get
				{
					// Returns null both for a type never cached and for one whose entry was
					// cleared.
					if (_dicLicenses.ContainsKey(objType))
					{
						return _dicLicenses[objType];
					}
					else
					{
						return null;
					}
				}
				set
				{
					lock (_strSync)
					{
						// Clearing stores null instead of removing the key, and adds nothing for
						// an uncached type. Contains and the getter treat a null entry as absent.
						if (value != null)
						{
							_dicLicenses[objType] = value;
						}
						else if (_dicLicenses.ContainsKey(objType))
						{
							_dicLicenses[objType] = null;
						}
					}
				}
			}
			#endregion Indexers
			#region Public Members

			/// <summary>
			/// Determines whether the cache contains the specified type info.
			/// </summary>
			/// <param name="type">The type.</param>
			/// <returns>
			/// 	<c>true</c> if the specified type contains; otherwise, <c>false</c>.
			/// </returns>
			internal bool Contains(Type type)
			{
				if (_dicLicenses.ContainsKey(type))
				{
					return _dicLicenses[type] != null;
				}

				return false;
			}

			internal void InvalidateLocalLicenseByFileName(string strFileName)
			{
				// Compared with LicenseName without directory or extension: "C:\Licenses\Foo.lic"
				// matches "Foo".
				strFileName = Path.GetFileNameWithoutExtension(strFileName);
				List<Type> lstRemoveTypes = new List<Type>();

				foreach (Type objType in _dicLicenses.Keys)
				{
					NamedLicense objNamedLicense = _dicLicenses[objType] as NamedLicense;
					if (objNamedLicense != null)
					{
						if (objNamedLicense.LicenseName == strFileName)
						{
							lstRemoveTypes.Add(objType);
						}
					}

					ConfigLicense objConfigLicense = _dicLicenses[objType] as ConfigLicense;

					if (objConfigLicense != null)
					{
						if (objConfigLicense.LicenseName == strFileName)
						{
							lstRemoveTypes.Add(objType);
						}
					}
				}

				// Clearing runs after the loop because changing an entry while enumerating Keys
				// would throw InvalidOperationException.
				foreach (Type objRemovedType in lstRemoveTypes)
				{
					this[objRemovedType] = null;
				}
			}
			#endregion Public members
		}
		#endregion
	}
}
