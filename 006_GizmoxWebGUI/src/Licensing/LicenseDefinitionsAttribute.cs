/*
 * Attribute that holds a license's specifications in a string-keyed dictionary and also exposes
 * that dictionary as a read-only IDictionary. The public constructor, used in attribute syntax,
 * stores LicenseName and LicenseType; named arguments go through the property setters into the
 * same dictionary. Getters return a default when a key is absent. The internal constructor wraps
 * an existing dictionary, and the setters write nothing when that dictionary is read-only.
 * Interface members that would modify the dictionary throw NotSupportedException; read members
 * pass through to the dictionary.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing
{
	/// <summary>
	/// Holds the license specifications of a licensed type.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class LicenseDefinitionsAttribute : Attribute, IDictionary<string, object> 
	{
		/// <summary>
		/// The setters store strings, but a wrapped dictionary may hold other types; the int getter
		/// converts them through a TypeConverter.
		/// </summary>
		IDictionary<string, object> mobjLicenseSpesifications = null;

		public LicenseDefinitionsAttribute(string strLicenseName, string strLicenseType)
		{			
			mobjLicenseSpesifications = new Dictionary<String, object>();
			mobjLicenseSpesifications["LicenseName"] = strLicenseName;
			mobjLicenseSpesifications["LicenseType"] = strLicenseType;
		}
		/// <summary>
		/// Keeps a reference to the given dictionary instead of copying it, so later changes to it
		/// show through the properties.
		/// </summary>
		internal LicenseDefinitionsAttribute(IDictionary<string, object> objLicenseSpesifications)
		{			
             mobjLicenseSpesifications = objLicenseSpesifications;			
		}

        #region Mandatory Fields
        public string LicenseName	
		{
			get
			{
				return GetValue("LicenseName", "");
			}
		}

		public string LicenseType	
		{
			get
			{
                return GetValue("LicenseType", "");
			}
		}
		#endregion

        #region Optional - With default value
        public string EvaluationCode	
		{
			get
			{
				// Defaults to the empty Guid in its string form.
				return GetValue("EvaluationCode", Guid.Empty.ToString());       
			}
            set
            {
                // Null is ignored. A non-GUID string makes the Guid constructor throw
                // FormatException. A valid one is stored in the standard lowercase hyphenated
                // form.
                if (value != null)
                    SetValue("EvaluationCode", new Guid(value).ToString());
            }
        }
	

		public int EvalutationPeriod	
		{
			get
			{
				return GetValue("EvalutationPeriod", 30);
			}
            set
            {
                // Stored as a string and parsed back by the int GetValue overload.
                SetValue("EvalutationPeriod", value.ToString());
            }
        }

        public string LicenseAgreementName		
		{
			get
			{
				return GetValue("LicenseAgreementName", string.Empty);
			}
            set
            {
                SetValue("LicenseAgreementName", value);
            }
		}

        public string ProductVersion		
        {
            get
            {
                return GetValue("ProductVersion", "Unknown version");
            }
            set
            {
                SetValue("ProductVersion", value);
            }
        }

        public string LicenseVersion		
        {
            get
            {
                return GetValue("LicenseVersion", "Unknown version");
            }
            set
            {
                SetValue("LicenseVersion", value);
            }
        }
        #endregion

        #region Optional - Empty default value
        public string ProductName		
        {
            get
            {
                // Falls back to LicenseName when no product name has been set.
                return GetValue("ProductName", LicenseName);
            }
            set
            {
                // Null or empty values are ignored, so the LicenseName fallback stays in effect.
                if (!string.IsNullOrEmpty(value))
                    SetValue("ProductName", value);
            }
        }

        public string ProductDescription
        {
            get
            {
                return GetValue("ProductDescription", "");
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                    SetValue("ProductDescription", value);
            }
        }
        #endregion
		
		#region Values Getter
		/// <summary>
		/// Returns the stored value only if it exists, is not null, converts to a string and parses
		/// as an int; for example "45" gives 45, while "abc" or a missing key gives the default.
		/// </summary>
		private int GetValue(string strKey, int intDefault)
		{
			if (mobjLicenseSpesifications.ContainsKey(strKey))
			{
				Object objValue = mobjLicenseSpesifications[strKey];

				//Check not null value
				if (objValue != null)
				{
					//Get value converter
					TypeConverter objConverter = System.ComponentModel.TypeDescriptor.GetConverter(objValue);

					//Check converter to string avaialble
					if (objConverter != null)
					{
						//Check value can convert to string
						if (objConverter.CanConvertTo(typeof(string)))
						{
							int intRetValue = 0;

							//Check can pase value to int
							if (int.TryParse(objConverter.ConvertToString(objValue), out intRetValue))
							{
								return intRetValue;
							}
						}
					}
				}
			}
			return intDefault;
		}

		private Guid GetValue(string strKey, Guid objDefault)
		{
			if (mobjLicenseSpesifications.ContainsKey(strKey))
			{
				try
				{
					return new Guid((string)mobjLicenseSpesifications[strKey]);
				}
				catch
				{
					return objDefault;
				}
			}
			else return objDefault;
		}

		private string GetValue(string strKey, string strDefault)
		{
			if (mobjLicenseSpesifications.ContainsKey(strKey))
			{
				// The cast throws InvalidCastException if the stored value is not a string. A key
				// that is present with a null value returns null, not the default.
				return (string)mobjLicenseSpesifications[strKey];
			}
			else return strDefault;
		}
		#endregion


		#region Values Setter
		private void SetValue(string strKey, string strDefault)
		{

			// Writes nothing when the dictionary is read-only, and raises no error.
			if (!mobjLicenseSpesifications.IsReadOnly)
			{
				mobjLicenseSpesifications[strKey] = strDefault;
			}
		}
		#endregion
    
		#region IDictionary<string,object> Members

		/// <summary>
		/// Changes through the interface are refused; only the typed property setters can write.
		/// </summary>
		void IDictionary<string, object>.Add(string key, object value)
		{
			throw new NotSupportedException();
		}

		bool IDictionary<string, object>.ContainsKey(string key)
		{
			return mobjLicenseSpesifications.ContainsKey(key);
		}

		ICollection<string> IDictionary<string, object>.Keys
		{
            get { throw new Exception("The method or operation is not implemented."); }
		}

		bool IDictionary<string, object>.Remove(string key)
		{
			throw new NotSupportedException();
		}

		bool IDictionary<string, object>.TryGetValue(string key, out object value)
		{
			return mobjLicenseSpesifications.TryGetValue(key, out value);
		}

		ICollection<object> IDictionary<string, object>.Values
		{
			get { return mobjLicenseSpesifications.Values; }
		}

		object IDictionary<string, object>.this[string key]
		{
			get
			{
				return mobjLicenseSpesifications[key];
			}
			set
			{
				throw new NotSupportedException();
			}
		}
		#endregion

		#region ICollection<KeyValuePair<string,object>> Members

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
			return mobjLicenseSpesifications.Contains(item);
		}

		void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex)
		{
			mobjLicenseSpesifications.CopyTo(array, arrayIndex);
		}

		int ICollection<KeyValuePair<string, object>>.Count
		{
			get { return mobjLicenseSpesifications.Count; }
		}

		bool ICollection<KeyValuePair<string, object>>.IsReadOnly
		{
			// Always reports read-only to interface callers, even though the property setters can
			// still write.
			get { return true; }
		}

		bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item)
		{
			throw new NotSupportedException();
		}

		#endregion

		#region IEnumerable<KeyValuePair<string,object>> Members

		IEnumerator<KeyValuePair<string, object>> IEnumerable<KeyValuePair<string, object>>.GetEnumerator()
		{
			return mobjLicenseSpesifications.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return mobjLicenseSpesifications.GetEnumerator();
		}

		#endregion
	}
}
