using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security;

namespace Gizmox.WebGUI.Licensing
{
    #region GenericLicenseEdition

    /// <summary>
    /// Base class for concrete license
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class GenericLicense : License
    {
        #region Class Members

        /// <summary>
        /// Raw license text. Null or empty means absent, and every parameter then reads as empty.
        /// </summary>
        private string mstrkey;
        /// <summary>
        /// Filled on the first parameter lookup and kept for the life of the object.
        /// </summary>
        Dictionary<string, string> mobjLicenseParametersDictionary;
        private LicenseDefinitionsAttribute mobjLicenseDefinitions;
        #endregion Class Members

        #region Constructors

        /// <summary>
        /// Default ctor for genric license implementation
        /// </summary>
        internal GenericLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
        {
            mstrkey = strLicenseKey;
            mobjLicenseDefinitions = objLicenseDefinitions;
        }

        #endregion Constructors

        #region Override Implementation

        public override void Dispose()
        {
            // Required by License
        }

        /// <summary>
        /// Gets the LicenseKey
        /// </summary>
        public override string LicenseKey
        {
            get { return this.mstrkey; }
        }

        #endregion Override Implementation

        #region Public Properties

        /// <summary>
        /// Gets the product version information (based on criteria when generating license file)
        /// </summary>
        public string VersionNumber
        {
            get { return mobjLicenseDefinitions.ProductVersion;}
        }

        /// <summary>
        /// Gets the licensed product version information (based on criteria when generating license file)
        /// </summary>
        public string LicenseVersion
        {
            get { return this[Resources.LicensingStrings.LicenseVersionNumberParameter]; }
        }

        /// <summary>
        /// Gets the license agreement name
        /// </summary>
        public string LicenseAgreementName
        {
            get { return mobjLicenseDefinitions.LicenseAgreementName; }
        }

        /// <summary>
        /// Gets the license name
        /// </summary>
        public string LicenseName
        {
            get { return mobjLicenseDefinitions.LicenseName; }
        }
        
        /// <summary>
        /// Returns the current license status
        /// </summary>
        public virtual LicenseStatus Status
        {
            // Order matters. The community and express flags win before the key check and the
            // validity check. An absent key reads those flags as false, so it still reaches the
            // Absent branch.
            get
            {
                // First check if this is a community license
                if (this.IsCommunityLicense)
                    return LicenseStatus.Community;

                // First check if this is an express license
                if (this.IsExpressLicense)
                    return LicenseStatus.Express;
                
                // Check if this an absent license
                if (string.IsNullOrEmpty(this.mstrkey))
                    return LicenseStatus.Absent;
                  
                // Now check valid and evalutation
                if (this.IsValid)
                {
                    // Now check evaluation and valid
                    if (this.IsEvaluation)
                    {
                        // Check for expiration
                        if (this.IsExpired)
                            return LicenseStatus.Expired;
                        return LicenseStatus.Evaluation;
                    }
                    return LicenseStatus.Valid;
                }
                // Return invalid
                return LicenseStatus.InValid;
            }
        }

        /// <summary>
        /// Returns true if the license is valid
        /// </summary>
        private bool IsValid
        {
            get {
                // The license type in the key must equal the definitions' LicenseType. Any
                // mismatch is logged to the event log and fails.
                if (this[Resources.LicensingStrings.LicenseTypeParameter] == mobjLicenseDefinitions.LicenseType)
                {
                    // No need to validate machine when using a standard or express license
                    if (this.IsCommunityLicense || this.IsExpressLicense)
                        return true;

                    // Verify that the license file version matches the development version
                    if (this.IsPerpetual && this.LicenseVersion != mobjLicenseDefinitions.LicenseVersion)
                    {
                        // Reached only for perpetual keys whose version differs from the
                        // definitions. Time-limited keys skip the version check.
                        System.Diagnostics.EventLog.WriteEntry(Resources.LicensingStrings.LogLicensingValidity,
                               string.Format(Resources.LicensingStrings.ExceptionInvalidLicenseVersioin, 
                                    mobjLicenseDefinitions.LicenseVersion, this.LicenseVersion),
                                System.Diagnostics.EventLogEntryType.Error);
                        return false;
                    }

                    // Check that we are in the right MachinName
                    if (MachineInformation.MachineName.ToLower() == this.LicensedMachineName.ToLower())
                    {
                        // MachineName is ok, no need to check other parameters
                        return true;
                    }

                    
                    // Machine names are compared after ToLower. A missing name parameter reads as
                    // empty and does not match a non-empty machine name.
                    System.Diagnostics.EventLog.WriteEntry(Resources.LicensingStrings.LogLicensingValidity,
                           string.Format(Resources.LicensingStrings.ExceptionInvalidLicenseMachine, MachineInformation.MachineName, this.LicensedMachineName),
                            System.Diagnostics.EventLogEntryType.Error);
                    return false;
                }
                System.Diagnostics.EventLog.WriteEntry(Resources.LicensingStrings.LogLicensingValidity,
                           string.Format(Resources.LicensingStrings.ExceptionInvalidLicenseType, this[Resources.LicensingStrings.LicenseTypeParameter], mobjLicenseDefinitions.LicenseType),
                            System.Diagnostics.EventLogEntryType.Error);
                return false;
            }
        }

        /// <summary>
        /// Gets the licensed machine key
        /// </summary>
        private string LicensedMachineKey
        {
            get { return this[Resources.LicensingStrings.MachineKeyParameter]; }
        }

        
        /// <summary>
        /// Gets the licensed machine name
        /// </summary>
        private string LicensedMachineName
        {
            get { return this[Resources.LicensingStrings.MachineNameParameter]; }
        }
        
        /// <summary>
        /// Returns true if the license is a community license
        /// </summary>
        private bool IsCommunityLicense
        {
            // Flags match only the exact text "true". "True" or a missing parameter reads as
            // false. The same rule applies to the express, evaluation and perpetual flags.
            get { return this[Resources.LicensingStrings.CommunityLicenseParameter] == "true"; }
        }

        /// <summary>
        /// Returns true if the license is a express license
        /// </summary>
        private bool IsExpressLicense
        {
            get { return this[Resources.LicensingStrings.ExpressLicenseParameter] == "true"; }
        }

        /// <summary>
        /// Returns true if evaluation has expired
        /// </summary>
        internal bool IsExpired
        {
            get {
                // Perpetual keys never expire here. Every other key compares the local time
                // against ExpiresOn.
                if (!this.IsPerpetual)
                    return DateTime.Now > this.ExpiresOn;
                
                return false;
            }
        }

        /// <summary>
        /// Gets the license issue date
        /// </summary>
        private DateTime CreatedOn
        {
            get
            {
                long lngdate;
                // Created holds a DateTime tick count. A missing or unparseable value falls back
                // to now, so a period counts from the moment of the call.
                if (long.TryParse(this[Resources.LicensingStrings.CreatedParameter], out lngdate))
                {
                    return new DateTime(lngdate);
                }
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Gets the license's products evaluation period (In days)
        /// </summary>
        private int EvaluationDays
        {
            get {
                int intEvaluationDays;
                // A period stored in the key overrides the definitions' period, which defaults to
                // 30 days.
                if (int.TryParse(this[Resources.LicensingStrings.EvalutationPeriodParameter], out intEvaluationDays))
                {
                    return intEvaluationDays;
                }
                return mobjLicenseDefinitions.EvalutationPeriod;
            }
        }
        
        /// <summary>
        /// Returns true if the license is a evaluation license
        /// </summary>
        private bool IsEvaluation
        {
            get { return this[Resources.LicensingStrings.EvaluationParameter] == "true"; }
        }
        
        /// <summary>
        /// Returns tru if the license is perpetual 
        /// </summary>
        private bool IsPerpetual
        {
            get
            {
                return this[Resources.LicensingStrings.PerpetualParameter] == "true";
            }
        }
        
        
        /// <summary>
        /// Returns a date representation of evalutation period
        /// </summary>
        public virtual DateTime ExpiresOn
        {
            get
            {
                // Add evaluaiton port
                if (IsEvaluation)
                    return this.CreatedOn.AddDays(EvaluationDays);

                // Evaluation is checked first, so an evaluation key gets its end date from the
                // period even if it is also flagged perpetual. IsExpired still reports false for
                // such a key.
                if (this.IsPerpetual)
                    return new DateTime(3000, 1, 1);

                int intDaysToExpiration = 0;

                if (int.TryParse(this[Resources.LicensingStrings.DaysPeriodParameter], out intDaysToExpiration))
                {
                    return this.CreatedOn.AddDays(intDaysToExpiration);
                }

                // With no usable days parameter the license counts as ended a day ago.
                // DaysToExpiration is then negative and IsExpired true.
                return DateTime.Now.AddDays(-1);
            }
        }

        /// <summary>
        /// Gets the number of days until license or evaluation expires
        /// </summary>
        public int DaysToExpiration
        {
            // TimeSpan.Days truncates toward zero. 36 hours left gives 1, and 12 hours past the
            // end gives 0, not -1.
            get { return (int)(new TimeSpan(this.ExpiresOn.Ticks - DateTime.Now.Ticks).Days); }
        }
        #endregion Public Properties

        #region Private Properties/Methods

        /// <summary>
        /// Gets a single license parameter
        /// </summary>
        internal string this[string strParameterName]
        {
            get
            {
                // An empty key never triggers parsing. An unknown parameter, or a parse that
                // returns null, also yields an empty string. A null parse result leaves the field
                // null, so parsing is retried on the next lookup.
                if (!string.IsNullOrEmpty(this.mstrkey))
                {
                    if (this.mobjLicenseParametersDictionary == null)
                        this.mobjLicenseParametersDictionary = LicensingHelper.GetLicenseData(this.mstrkey);
                    if ((this.mobjLicenseParametersDictionary != null)
                        && (this.mobjLicenseParametersDictionary.ContainsKey(strParameterName)))
                        return mobjLicenseParametersDictionary[strParameterName];
                }

                return string.Empty;
            }
        }
        #endregion Private Properties/Methods
    }
    #endregion GenericLicenseEdition
}
