/*
 * Holds a product's license settings in a string-keyed dictionary, filled from attribute arguments
 * and named properties and read by the license and provider classes. Typed properties read through
 * GetValue overloads, which fall back to a default when a key is missing. They write through
 * SetValue, which does nothing when the dictionary is read-only. The explicit IDictionary
 * implementation exposes the same entries, but every mutating member throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing
{
    /// <summary>
    /// Contains information related to a licensed product
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LicenseDefinitionsAttribute : Attribute, IDictionary<string, object>
    {
        #region Members

        /// <summary>
        /// License parameters
        /// </summary>
        private IDictionary<string, object> mobjLicenseSpesifications;

        #endregion Members

        #region Constructors

        /// <summary>
        /// Creates a license definitions attribute with a license name and type
        /// </summary>
        public LicenseDefinitionsAttribute(string strLicenseName, string strLicenseType)
        {
             // The public constructor creates its own mutable dictionary, so named-property
             // setters, which the language applies after the constructor runs, can store their
             // values.
             mobjLicenseSpesifications =  new Dictionary<string, object>();

            // Set initial license type and name
            mobjLicenseSpesifications[Resources.LicensingStrings.LicenseNameParameter] = strLicenseName;
            mobjLicenseSpesifications[Resources.LicensingStrings.LicenseTypeParameter] = strLicenseType;
        }

        /// <summary>
        /// Creates an definitions attribute from a license a dictionary
        /// </summary>
        internal LicenseDefinitionsAttribute(IDictionary<string, object> objLicenseSpesifications)
        {
            // The given dictionary is kept by reference. If it is read-only, every setter silently
            // leaves it unchanged, because SetValue checks IsReadOnly.
            mobjLicenseSpesifications = objLicenseSpesifications;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the licenced product name
        /// </summary>
        public string LicenseName
        {
            // Falls back to an empty string when the name key is missing. ProductName in turn
            // falls back to this value.
            get { return GetValue(Resources.LicensingStrings.LicenseNameParameter, ""); }
        }

         /// <summary>
        /// Gets the licenced license type definition (unique license type guid)
        /// </summary>
        public string LicenseType
        {
            get { return GetValue(Resources.LicensingStrings.LicenseTypeParameter, ""); }
        }

        /// <summary>
        /// Gets / Sets an evaluation code key value used to improve evaluation security
        /// </summary>
        public string EvaluationCode
        {
            get {
                string strParameterName = Resources.LicensingStrings.EvaluationCodeParameter;
                Guid objEmptyKey = Guid.Empty;
                return GetValue(strParameterName, objEmptyKey.ToString());
            }
            set { 
                // A null value is ignored. Any other value is parsed as a GUID and stored in its
                // default string form, so "{7BDB7527-CD6D-43ea-BF78-4F8FB04E62A5}" is stored as
                // "7bdb7527-cd6d-43ea-bf78-4f8fb04e62a5". Malformed text makes the Guid
                // constructor throw FormatException.
                if (value != null)
                    SetValue(
                        Resources.LicensingStrings.EvaluationCodeParameter,
                        new Guid(value).ToString());
            }
        }
        
        public int EvalutationPeriod
        {
            // A missing or unparsable value gives 30 days. The setter stores the number as text,
            // so 30 is stored as "30", and the int GetValue parses it back to 30.
            get { return GetValue(Resources.LicensingStrings.EvalutationPeriodParameter, 30); }
            set { SetValue(Resources.LicensingStrings.EvalutationPeriodParameter, value.ToString()); }
        }

        public string LicenseAgreementName
        {
            get { return GetValue(Resources.LicensingStrings.LicenseAgreementNameParameter, string.Empty); }
            set { SetValue(Resources.LicensingStrings.LicenseAgreementNameParameter, value); }
        }

        /// <summary>
        /// Gets / Sets the product version (major only)
        /// </summary>
        public string ProductVersion
        {
            // When not set, ProductVersion and LicenseVersion both default to the assembly's
            // product version. A perpetual key's version is therefore compared with that value
            // unless LicenseVersion is given explicitly.
            get { return GetValue(Resources.LicensingStrings.ProductVersionParameter, Resources.AssemblyVersion.ProductVersion); }
            set { SetValue(Resources.LicensingStrings.ProductVersionParameter, value); }
        }

        /// <summary>
        /// Gets / Sets the license version
        /// </summary>
        public string LicenseVersion
        {
            get { return GetValue(Resources.LicensingStrings.LicenseVersionNumberParameter, Resources.AssemblyVersion.ProductVersion); }
            set { SetValue(Resources.LicensingStrings.LicenseVersionNumberParameter, value); }
        }

        /// <summary>
        /// Gets / Sets the name of the product
        /// </summary>
        public string ProductName
        {
            // Unlike the other setters, the ProductName and ProductDescription setters ignore null
            // or empty values, so the getter's fallback stays in effect.
            get { return GetValue(Resources.LicensingStrings.ProductNameParameter, LicenseName); }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    SetValue(Resources.LicensingStrings.ProductNameParameter, value);
            }
        }

        /// <summary>
        /// Gets / Sets the description of the product
        /// </summary>
        public string ProductDescription
        {
            get { return GetValue(Resources.LicensingStrings.ProductDescriptionParameter, string.Empty); }
            set {
                if (!string.IsNullOrEmpty(value))
                    SetValue(Resources.LicensingStrings.ProductDescriptionParameter, value); 
            }
        }

        #endregion Properties

        #region Methods


        /// <summary>
        /// Turns the stored object into text with its TypeDescriptor converter and parses that text
        /// as an int, so both a boxed int and a numeric string work. Null, non-convertible or
        /// non-numeric values yield intDefault.
        /// </summary>
        private int GetValue(string strKey, int intDefault)
        {
            if (mobjLicenseSpesifications.ContainsKey(strKey))
            {
                object value = mobjLicenseSpesifications[strKey];
                if (value != null)
                {
                    System.ComponentModel.TypeConverter c = System.ComponentModel.TypeDescriptor.GetConverter(value);
                    if ((c != null) && c.CanConvertTo(typeof(string)))
                    {
                        int intValue = 0;
                        if (Int32.TryParse(c.ConvertToString(value), out intValue))
                            return intValue;
                    }
                }
            }
            return intDefault;
        }

        /// <summary>
        /// Returns objDefault both when the key is missing and when the stored value cannot be cast
        /// to a string or parsed as a GUID, because any failure is caught.
        /// </summary>
        private Guid GetValue(string strKey, Guid objDefault)
        {
            if (mobjLicenseSpesifications.ContainsKey(strKey))
                try
                {
                    return new Guid((string)mobjLicenseSpesifications[strKey]);
                }
                catch
                {
                    return objDefault;
                }

            return objDefault;
        }

        /// <summary>
        /// Returns the stored value even when it is null; strDefault is used only when the key is
        /// absent. A stored value that is not a string makes the cast throw.
        /// </summary>
        private string GetValue(string strKey, string strDefault)
        {
            if (mobjLicenseSpesifications.ContainsKey(strKey))
                return (string)mobjLicenseSpesifications[strKey];
            return strDefault;
        }

        /// <summary>
        /// Stores strDefault under strKey. When the dictionary reports itself read-only, the write
        /// is skipped silently with no error.
        /// </summary>
        private void SetValue(string strKey, string strDefault)
        {
            if (!mobjLicenseSpesifications.IsReadOnly)
                mobjLicenseSpesifications[strKey] = strDefault;
        }

        #endregion Methods

        #region IDictionary<string,object> Implementation

        /// <summary>
        /// Add, Remove, Clear and the indexer setter all throw NotSupportedException, so through
        /// the interface the specifications can only be read. The typed property setters are the
        /// only write path.
        /// </summary>
        void IDictionary<string, object>.Add(string key, object value)
        {
            throw new NotSupportedException();
        }

        bool IDictionary<string, object>.ContainsKey(string key)
        {
            return this.mobjLicenseSpesifications.ContainsKey(key);
        }

        ICollection<string> IDictionary<string, object>.Keys
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        bool IDictionary<string, object>.Remove(string key)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Forwards to the inner dictionary, so lookups use its key comparer. For the dictionary
        /// built by the public constructor, that is case-sensitive ordinal comparison.
        /// </summary>
        bool IDictionary<string, object>.TryGetValue(string key, out object value)
        {
            return this.mobjLicenseSpesifications.TryGetValue(key, out value);
        }

        ICollection<object> IDictionary<string, object>.Values
        {
            get { return this.mobjLicenseSpesifications.Values; }
        }

        object IDictionary<string, object>.this[string key]
        {
            get
            {
                return this.mobjLicenseSpesifications[key];
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item)
        {
            throw new NotSupportedException();
        }

        void ICollection<KeyValuePair<string, object>>.Clear()
        {
            throw new NotSupportedException();
        }

        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item)
        {
            return this.mobjLicenseSpesifications.Contains(item);
        }

        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
        {
            this.mobjLicenseSpesifications.CopyTo(array, arrayIndex);
        }

        int ICollection<KeyValuePair<string, object>>.Count
        {
            get { return this.mobjLicenseSpesifications.Count; }
        }

        /// <summary>
        /// Reports true for the interface view, even though the typed setters can still change the
        /// inner dictionary.
        /// </summary>
        bool ICollection<KeyValuePair<string, object>>.IsReadOnly
        {
            get { return true; }
        }

        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Enumeration walks the inner dictionary directly. With the Dictionary from the public
        /// constructor, calling a setter mid-enumeration invalidates the enumerator.
        /// </summary>
        IEnumerator<KeyValuePair<string, object>> IEnumerable<KeyValuePair<string, object>>.GetEnumerator()
        {
            return this.mobjLicenseSpesifications.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.mobjLicenseSpesifications.GetEnumerator();
        }

        #endregion IDictionary<string,object> Implementation
    }
}
