/*
 * Base for every license type. It holds the key string and the product's
 * LicenseDefinitionsAttribute. The indexer reads individual key fields: it decodes the key once
 * through LicensingHelper.GetLicenseData and caches the result. Status checks, in order: the
 * community and express flags, an empty key, validity, then evaluation expiry. Validity means the
 * license type matches, perpetual licenses match the license version, and the machine name
 * matches. Failed checks write an error entry to the Windows event log.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Gizmox.WebGUI.Licensing
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	/// <summary>
	/// Generic license class that all other license types are inherited from
	/// </summary>
    public abstract class GenericLicense : License
    {
		#region Class Members
		private string mstrLicenseKey = null;
		/// <summary>
		/// Stays null until the indexer runs with a non-empty key. If GetLicenseData returns null,
		/// the decode is tried again on every lookup.
		/// </summary>
		private Dictionary<string, string> mobjLicenseData = null;
		private LicenseDefinitionsAttribute mobjLicenseDefinitionsAttribute = null;

		internal GenericLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
		{										
			mstrLicenseKey = strLicenseKey;			
			mobjLicenseDefinitionsAttribute = objLicenseDefinitions;
		}

		public override void Dispose()
		{

		}
		#endregion

		#region Overriden Public Properties
		public override string LicenseKey
		{
			get 
			{
				return mstrLicenseKey;
			}
		}

		public string VersionNumber
		{
			get
			{
				return mobjLicenseDefinitionsAttribute.ProductVersion;			
			}
		}

		public string LicenseVersion
		{
			get
			{
				return this["LicenseVersion"];
			}
		}

		public string LicenseAgreementName
		{
			get
			{
				return mobjLicenseDefinitionsAttribute.LicenseAgreementName;
			}
		}

		public string LicenseName
		{
			get
			{
				return mobjLicenseDefinitionsAttribute.LicenseName;
			}
		}
		
		/// <summary>
		/// The order matters: the community and express flags win over everything else. An empty
		/// key gives Absent. For example, an evaluation key that passes IsValid but whose ExpiresOn
		/// has passed gives Expired.
		/// </summary>
		public virtual LicenseStatus Status
		{
			get
			{
				if (IsCommunityLicense)
				{
					return LicenseStatus.Community;
				}
				else if (IsExpressLicense)
				{
					return LicenseStatus.Express;
				}
				else
				{
					if (string.IsNullOrEmpty(mstrLicenseKey))
					{
						return LicenseStatus.Absent;
					}
					else
					{
						//Check marker are valid
						if (IsValid)
						{
							if (IsEvaluation)
							{
								if (IsExpired)
								{
									return LicenseStatus.Expired;
								}
								else
								{
									return LicenseStatus.Evaluation;
								}
							}
							else
							{
								return LicenseStatus.Valid;
							}
						}
						else
						{
							return LicenseStatus.InValid;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Check if license is valid and belongs to the right product
		/// </summary>
		private bool IsValid
		{
			// A missing LicenseType field reads as an empty string, which matches only an
			// attribute whose LicenseType is also empty.
			get
			{
				//Check license type
				if (this["LicenseType"] == mobjLicenseDefinitionsAttribute.LicenseType)
				{
					if (!IsCommunityLicense && !IsExpressLicense)
					{
						//Check perpetual license to check version
						if (IsPerpetual)
						{
							//Check license version
							if (LicenseVersion != mobjLicenseDefinitionsAttribute.LicenseVersion)
							{
								// Only perpetual licenses get the version check; a mismatch logs
								// both versions and fails.
								EventLog.WriteEntry("Visual WebGui Activation", string.Format("License version is incompatible. Product License version is '{0}' Current License version is '{1}'", mobjLicenseDefinitionsAttribute.LicenseVersion, LicenseVersion), EventLogEntryType.Error);
								return false;
							}

						}
						//Last check MachineName
						if (EnvironmentHelper.MachineName.ToLower() == LicensedMachineName.ToLower())
						{
							// The current and licensed machine names matched after both were
							// lower-cased, so case does not matter.
							return true;
						}
						else
						{
							EventLog.WriteEntry("Visual WebGui Activation", string.Format("Machine name is incompatible with the current license, This Machine name is '{0}' Licensed Machine name is '{1}'", EnvironmentHelper.MachineName, LicensedMachineName), EventLogEntryType.Error);
							return false;				
						}
					}
					else
					{
						return true;
					}
				}
				else
				{
					EventLog.WriteEntry("Visual WebGui Activation", string.Format("License type ('{0}') does not agree with product license type ('{1}')", this["LicenseType"], mobjLicenseDefinitionsAttribute.LicenseType), EventLogEntryType.Error);
					return false;
				}
			}
		}

		private string LicensedMachineKey
		{
			get
			{
				return this["MachineKey"];
			}
		}

		private string LicensedMachineName
		{
			get
			{
				return this["MachineName"];
			}
		}

		private bool IsCommunityLicense
		{
			get
			{
				// A field counts as set only when it is exactly "1"; a missing field reads as
				// empty and gives false.
				return this["IsCommunityLicense"] == "1";
			}
		}

		private bool IsExpressLicense
		{
			get
			{
				return this["IsExpressLicense"] == "1";
			}
		}
		
		internal bool IsExpired
		{
			get
			{
				// A perpetual license never expires, whatever ExpiresOn returns.
				if (IsPerpetual)
				{
					return false;
				}
				return DateTime.Now > ExpiresOn;
			}
		}

		private DateTime CreatedOn
		{
			get
			{
				long lngResult;

				// The creation time is stored as a tick count. If it is missing or cannot be
				// parsed, the current time is used, read again on each call.
				if (long.TryParse(this["CreatedOn"], out lngResult))
				{
					return new DateTime(lngResult);
				}
				else
				{
					return DateTime.Now;
				}
			}
		}

		private int EvaluationDays
		{
			get
			{
				int intResult;

				// The field name is spelled "EvalutationPeriod". If it is missing or not an
				// integer, the attribute's period is used, which defaults to 30.
				if (int.TryParse(this["EvalutationPeriod"], out intResult))
				{
					return intResult;
				}
				else
				{
					return mobjLicenseDefinitionsAttribute.EvalutationPeriod;
				}
			}
		}

		private bool IsEvaluation
		{
			get
			{
				return this["IsEvaluation"] == "1";
			}
		}

		private bool IsPerpetual
		{
			get
			{
				return this["IsPerpetual"] == "1";
			}
		}

		public virtual DateTime ExpiresOn
		{
			get
			{
				int intResult;

				if (IsEvaluation)
				{
					// For example, a creation time with a 30-day period gives an expiry 30 days
					// after creation.
					return CreatedOn.AddDays(EvaluationDays);
				}
				else
				{
					if (IsPerpetual)
					{
						// Perpetual licenses get a fixed date far in the future.
						return new DateTime(3000, 1, 1);
					}
					else
					{
						intResult = 0;

						if (int.TryParse(this["ValidityMonths"], out intResult))
						{
							return CreatedOn.AddDays(intResult);
						}
						else
						{
							// Without a parsable validity field, expiry is set to one day before
							// now, so IsExpired is true.
							return DateTime.Now.AddDays(-1);
						}
					}
				}
			}
		}

		public int DaysToExpiration
		{
			get
			{				
				// TimeSpan.Days truncates toward zero: 36 hours left gives 1, and a past expiry
				// gives zero or a negative number.
				return TimeSpan.FromTicks(this.ExpiresOn.Ticks - DateTime.Now.Ticks).Days;
			}
		}
		#endregion


		#region Miscellaneous
		/// <summary>
		/// Returns string.Empty, never null, for an empty key, a key that cannot be decoded or a
		/// missing field, so comparisons such as == "1" are simply false.
		/// </summary>
		internal string this[string strParameterName]
		{
			get
			{
				if (!string.IsNullOrEmpty(mstrLicenseKey))
				{
					if (mobjLicenseData == null)
					{
						mobjLicenseData = LicensingHelper.GetLicenseData(mstrLicenseKey);
					}

					if (mobjLicenseData != null)
					{
						if (mobjLicenseData.ContainsKey(strParameterName))
						{
							return mobjLicenseData[strParameterName];
						}
					}
				}
				return string.Empty;
			}
		}
		#endregion
    }
}
