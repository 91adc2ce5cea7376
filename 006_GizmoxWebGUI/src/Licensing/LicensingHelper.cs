/*
 * Static entry point for the licensing layer. The Validate and IsValid overloads forward to
 * LicenseManager, which calls the provider named on the type, while Activate builds that provider
 * itself and has it write a new license file. One shared LicenseCache maps each licensed type to
 * its resolved License; providers read and fill it, and activation or invalidation by file name
 * reset entries to null so the next lookup reloads from disk. License keys are XML whose data part
 * is verified, decrypted and parsed from the URL-encoded key=value format that SerializeData
 * produces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Management;
using System.Reflection;
using System.Text;
using System.Web;
using System.Xml;
using System.IO;

namespace Gizmox.WebGUI.Licensing
{
    /// <summary>
    /// Generic helper functions collection
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class LicensingHelper
    {
        #region Fields

        /// <summary>
        /// The single cache instance exposed through Cache; its backing dictionary is static, so
        /// every LicenseCache instance would see the same entries anyway.
        /// </summary>
        private static LicenseCache mobjLicenseCache;

        #endregion

        #region C'tor

        static LicensingHelper()
        {
            mobjLicenseCache = new LicenseCache();
        }

        #endregion

        #region Properties

        internal static LicenseCache Cache
        {
            get { return mobjLicenseCache; }
        }

        #endregion

        #region Licensing Methods

        /// <summary>
        /// Validates the license of a delegated type.
        /// </summary>
        public static void Validate(Type objType)
        {
            // LicenseManager.Validate throws LicenseException when no valid license can be
            // granted, so this overload reports failure only through exceptions.
            LicenseManager.Validate(objType);
        }

        /// <summary>
        /// Validates the license of a delegated type.
        /// </summary>
        public static GenericLicense Validate(Type objType, object instance)
        {
            // The result is null when the granted license is not a GenericLicense, even though
            // validation succeeded.
            return LicenseManager.Validate(objType, instance) as GenericLicense;
        }

        /// <summary>
        /// Determines whether a class has a license provider associated with it.
        /// </summary>
        public static bool IsLicensed(Type type)
        {
            return LicenseManager.IsLicensed(type);
        }

        /// <summary>
        /// Determines whether the specified type has a valid license.
        /// </summary>
        public static bool IsValid(Type type)
        {
            return LicenseManager.IsValid(type);
        }

        /// <summary>
        /// Determines whether the specified type has a valid license.
        /// </summary>
        public static bool IsValid(Type type, object instance, out GenericLicense license)
        {
            License objLicense = null;
            
            // The out license is cast as well; callers get null for any non-GenericLicense while
            // blnIsValid still carries the real check.
            bool blnIsValid = LicenseManager.IsValid(type, instance, out objLicense);
            license = objLicense as GenericLicense;
            return blnIsValid;
        }

        /// <summary>
        /// Activates the specified LS3 license.
        /// </summary>
        /// <param name="objType">The license type to be activated.</param>
        /// <param name="strLicenseFile">The LS3 Activation file content.</param>
        /// <exception cref="LicenseException"/>
        public static void Activate(Type objType, string strLicenseFile)
        {
            try
            {
                LicenseProviderBase objProvider = null;
                // The attribute is read from objType only (inherit is false). The provider needs a
                // public parameterless constructor and must derive from LicenseProviderBase, whose
                // ActivateLicense is internal.
                LicenseProviderAttribute objProviderAttribute = (LicenseProviderAttribute)Attribute.GetCustomAttribute(objType, typeof(LicenseProviderAttribute), false);
                if (objProviderAttribute != null)
                {
                    Type objProviderType = objProviderAttribute.LicenseProvider;
                    if (objProviderType != null)
                    {
                        objProvider = Activator.CreateInstance(objProviderType) as LicenseProviderBase;
                    }
                }
                if (objProvider != null)
                {
                    objProvider.ActivateLicense(objType, strLicenseFile);
                }
                else
                {
                    // This exception is raised inside the try, so the catch below also handles it:
                    // it is logged a second time and reaches the caller wrapped in the activation
                    // LicenseException.
                    EventLog.WriteEntry("Visual WebGui Activation", "Cannot create license provider", EventLogEntryType.Error);
                    throw new LicenseException(objType, null, "Could not find license provider.");
                }
            }
            catch (Exception exc)
            {
                EventLog.WriteEntry("Visual WebGui Activation", String.Format("Error occured on activation process\n\nMessage: {0}\n\n Stack Trace:{1}", exc.Message, exc.StackTrace), EventLogEntryType.Error);
                // Every failure leaves as this LicenseException with the original kept as inner
                // exception, including invalid or expired keys and file write errors from
                // ActivateLicense.
                throw new LicenseException(objType, null, "Activation failed. Check that the license code you are using is copied correctly and is still valid for this product version.", exc);
            }
        }

        #endregion

        #region Activation methods

        /// <summary>
        /// Creates an Activation Code.
        /// </summary>
        /// <param name="objLicenseCode">The license code.</param>
        /// <param name="objActivationParameters">The activation parameters.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string CreateActivationCode(Guid objLicenseCode, Dictionary<string, string> objActivationParameters)
        {
            Dictionary<string, string> objLicenseData = new Dictionary<string, string>();
            if (objActivationParameters != null)
            {
                foreach (string strKey in objActivationParameters.Keys)
                {
                    // Caller parameters are copied so the three fixed entries below can be added
                    // without changing the caller's dictionary.
                    objLicenseData[strKey] = objActivationParameters[strKey];
                }
            }
            // Add throws ArgumentException if the parameters already hold LicenseCode, MachineKey
            // or MachineName, so these three values always come from this method.
            objLicenseData.Add("LicenseCode", objLicenseCode.ToString());
            objLicenseData.Add("MachineKey", EnvironmentHelper.MachineKey);
            objLicenseData.Add("MachineName", EnvironmentHelper.MachineName);
            return EncriptionHelper.Encrypt(SerializeData(objLicenseData));
        }

        /// <summary>
        /// Creates the activation params.
        /// </summary>
        /// <param name="objType">Type of the object.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Dictionary<string, string> CreateActivationParams(Type objType)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            // GetLicenseAttribute throws rather than returning null when the type has no
            // definitions, so such a type fails here instead of yielding an empty dictionary.
            LicenseDefinitionsAttribute objLicenseAttribute = GetLicenseAttribute(objType);
            if (objLicenseAttribute != null)
            {
                result["LicenseVersion"] = objLicenseAttribute.LicenseVersion;
            }
            return result;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Gets the license data.
        /// </summary>
        /// <param name="strLicenseKey">Key of the license.</param>
        /// <returns></returns>
        internal static Dictionary<string, string> GetLicenseData(string strLicenseKey)
        {
            // $IsValid starts as "0", so every early exit and every caught exception reports an
            // invalid key; failures also add $ValidationError. A null or empty key returns only
            // $IsValid "0" with no error message.
            Dictionary<string, string> result = new Dictionary<string, string>();
            result["$IsValid"] = "0";
            try
            {
                if (!string.IsNullOrEmpty(strLicenseKey))
                {
                    XmlDocument objDoc = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities
                    // referenced by the key text.
                    objDoc.XmlResolver = null;
                    objDoc.LoadXml(strLicenseKey);                                      
                    // The expected shape is a root element L with a signature child S and a data
                    // child D; any other root name fails this lookup.
                    XmlNode objSignature = objDoc.SelectSingleNode("L/S");
                    if (objSignature != null)
                    {
                        XmlNode objData = objDoc.SelectSingleNode("L/D");
                        if (objData != null)
                        {
                            string strSignature = objSignature.InnerText;
                            string strData = objData.InnerText;
                            // The signature is checked against the still-encrypted data text. Only
                            // after it verifies is $IsValid set to "1" and the decrypted payload
                            // parsed into the same dictionary.
                            if (EncriptionHelper.VerifyData(strData, strSignature))
                            {
                                result["$IsValid"] = "1";
                                DeserializeData(EncriptionHelper.Decrypt(strData)                                    
                                    , result);                                
                            }
                            else
                            {
                                result["$ValidationError"] = "License could not be verified.";
                            }
                        }
                        else
                        {
                            result["$ValidationError"] = "Could not find license data.";
                        }
                    }
                    else
                    {
                        result["$ValidationError"] = "Could not find license signiture.";
                    }
                }
            }
            catch (Exception exc)
            {
                // Malformed XML and any exception from verification or decryption become a message
                // rather than being thrown, so callers must inspect the returned entries.
                result["$ValidationError"] = exc.Message;
            }
            return result;
        }

        /// <summary>
        /// Serializes the data.
        /// </summary>
        /// <param name="objSerializationData">The object serialization data.</param>
        /// <returns></returns>
        internal static string SerializeData(Dictionary<string, string> objSerializationData)
        {
            StringBuilder objBuilder = new StringBuilder();
            foreach (string strKey in objSerializationData.Keys)
            {
                if (objBuilder.Length > 0)
                {
                    objBuilder.Append("&");
                }                
                // Keys are written as-is and values are URL-encoded, so '&' and '=' inside values
                // cannot split a pair. For example, LicenseCode "a&b" and MachineName "WEB 01"
                // give "LicenseCode=a%26b&MachineName=WEB+01".
                objBuilder.AppendFormat("{0}={1}",strKey,HttpUtility.UrlEncode(objSerializationData[strKey]));
            }
            return objBuilder.ToString();
        }

        /// <summary>
        /// Deserializes the data.
        /// </summary>
        /// <param name="strSerialzedData">The string serialzed data.</param>
        /// <param name="objDeserializedData">The deserialized data.</param>
        /// <returns></returns>
        internal static void DeserializeData(string strSerialzedData, Dictionary<string, string> objDeserializedData)
        {
            if (!string.IsNullOrEmpty(strSerialzedData))
            {
                string[] strPairs = strSerialzedData.Split('&');
                foreach (string strPair in strPairs)
                {
                    // A pair is kept only when it splits into exactly two parts, so "x" or "x=y=z"
                    // is skipped. Kept values are URL-decoded, so "MachineName=WEB+01" stores "WEB
                    // 01", and they replace any entry with the same key, including entries already
                    // in the dictionary.
                    string[] strKeyValue = strPair.Split('=');
                    if (strKeyValue.Length == 2)
                    {
                        objDeserializedData[strKeyValue[0]] = HttpUtility.UrlDecode(strKeyValue[1]);
                    }                   
                }
            }
        }

        /// <summary>
        /// Loads the license definitions from an object type.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <returns></returns>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static LicenseDefinitionsAttribute GetLicenseAttribute(Type objType)
        {
            // Inherited attributes are included. Attributes are matched by full type name rather
            // than type identity, so a same-named attribute type from another assembly also
            // matches; it must expose its settings as IDictionary<string, object>, from which a
            // new attribute is built.
            object[] attributes = objType.GetCustomAttributes(true);
            //Iterates the attribute list until one is found matching the LicenseDefinitions attribute
            if (attributes.Length > 0)
            {
                foreach (object objAttribute in attributes)
                {
                    if (objAttribute != null)
                    {
                        Type attributeType = objAttribute.GetType();
                        if (attributeType.FullName == typeof(LicenseDefinitionsAttribute).FullName)
                        {
                            IDictionary<string, object> result = objAttribute as IDictionary<string, object>;
                            if (result != null)
                            {
                                return new LicenseDefinitionsAttribute(result);
                            }
                        }
                    }
                }
            }
            // A name match without the dictionary shape is skipped; when nothing qualifies a
            // LicenseException is thrown, so this method never returns null.
            throw new LicenseException(objType, null, "Could not resolve license definitions.");
        }

        #endregion

        #region LicenseCache Class

        /// <summary>
        /// Caches resolved licenses by type.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class LicenseCache
        {
            #region Fields

            /// <summary>
            /// Entries may map to null, which Contains treats as not cached.
            /// </summary>
            private static Dictionary<Type, License> mobjLicenseCache = null;
            private static string mstrLicenseCacheLock = "mstrLicenseCacheLock";

            #endregion

            #region C'tor

            internal LicenseCache()
            {
            }

            static LicenseCache()
            {
                mobjLicenseCache = new Dictionary<Type, License>();
            }

            #endregion

            #region Internal methods

            internal License this[Type objType]
            {
                get
                {
                    if (mobjLicenseCache.ContainsKey(objType))
                    {
                        return mobjLicenseCache[objType];
                    }
                    return null;
                }
                set
                {
                    //Enters a locked scope
                    lock (mstrLicenseCacheLock)
                    {
                        if (value != null)
                        {
                            mobjLicenseCache[objType] = value;
                        }
                        else
                        {
                            // A null value only clears an existing entry and never adds a key. The
                            // key stays with a null value, so Contains returns false and
                            // LicenseProviderBase.GetLicense reloads the license file.
                            if (mobjLicenseCache.ContainsKey(objType))
                            {
                                mobjLicenseCache[objType] = null;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Determines whether the cache holds a license for the specified type.
            /// </summary>
            /// <param name="type">Type of the obj.</param>
            /// <returns>
            ///     <c>true</c> if the specified type has a cached license; otherwise, <c>false</c>.
            /// </returns>
            internal bool Contains(Type type)
            {
                if (mobjLicenseCache.ContainsKey(type))
                {
                    // An entry reset to null counts as absent, which is what makes assigning null
                    // act as invalidation.
                    return mobjLicenseCache[type] != null;
                }
                return false;
            }

            /// <summary>
            /// Invalidates the local license by file name.
            /// </summary>
            /// <param name="strFileName">Name of the STR file.</param>
            internal void InvalidateLocalLicenseByFileName(string strFileName)
            {
                // Only the bare name is compared, case-sensitively: "Licenses\Product.lic" becomes
                // "Product" and is matched against LicenseName of cached LocalLicense and
                // EmptyLicense entries. Entries of other license types are left as they are.
                strFileName = Path.GetFileNameWithoutExtension(strFileName);
                // Matching types are collected first and reset after the loop, so the dictionary
                // is not changed while its keys are enumerated.
                List<Type> removedTypes = new List<Type>();
                foreach (Type objType in mobjLicenseCache.Keys)
                {
                    LocalLicense objLicense = mobjLicenseCache[objType] as LocalLicense;
                    if (objLicense != null)
                    {
                        if (objLicense.LicenseName == strFileName)
                        {
                            removedTypes.Add(objType);
                        }
                    }
                    EmptyLicense objEmptyLicense = mobjLicenseCache[objType] as EmptyLicense;
                    if (objEmptyLicense != null)
                    {
                        if (objEmptyLicense.LicenseName == strFileName)
                        {
                            removedTypes.Add(objType);
                        }
                    }
                }

                //Remove by from the license cache, next time the process will try and
                //load the license from stratch.
                foreach (Type objType in removedTypes)
                {
                    mobjLicenseCache[objType] = null;
                }
            }

            #endregion
        }

        #endregion
    }
}
