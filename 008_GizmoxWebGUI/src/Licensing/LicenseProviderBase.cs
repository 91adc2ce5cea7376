/*
 * Supplies licenses to the ComponentModel licensing system. It reads a license file named after
 * the type's LicenseDefinitionsAttribute from a directory that each subclass chooses. GetLicense
 * checks the shared LicensingHelper.Cache first and otherwise calls the overridable
 * GetLicenseInternal. That method hands the file text to the subclass's CreateLicense, or returns
 * an AbsentLicense when there is no usable file. ActivateLicense checks new license text the same
 * way, then replaces the file and clears the type's cache entry so the next GetLicense rereads it.
 */
using System;
using System.IO;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing
{
    #region LicenseProviderBase
    /// <summary>
    /// Virtual base class used for license validation
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class LicenseProviderBase: LicenseProvider
    {
        #region Overrides

        /// <summary>
        /// Gets a <seealso cref="GenericLicense"/> object instance
        /// </summary>
        /// <param name="context"></param>
        /// <param name="type"></param>
        /// <param name="instance"></param>
        /// <param name="allowExceptions"></param>
        /// <returns></returns>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            License license = null;
            // An entry cached as null, as ActivateLicense leaves it, counts as a miss below and is
            // rebuilt.
            if (LicensingHelper.Cache.Contains(type))
                license = LicensingHelper.Cache[type];
            if (license == null)
            {
                // Whatever is returned, including an AbsentLicense, is cached. A missing file is
                // therefore not looked for again until the cache entry is cleared or replaced.
                license = this.GetLicenseInternal(context, type, instance, allowExceptions);
                LicensingHelper.Cache[type] = license;
            }
            return license;
        }

        #endregion Overrides

        #region Properties

        protected abstract string LicensingDirectory { get; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Gets the license object by type
        /// </summary>
        /// <remarks>
        /// This method uses the <seealso cref="LicenseDefinitionsAttribute"/> instance 
        /// to generate a <seealso cref="GenericLicense"/> representation of the license file
        /// If no license is retrieved for the corresponding type, a generic license 
        /// (signifying absence of a valid license) is returned.
        /// </remarks>
        /// <returns></returns>
        internal virtual License GetLicenseInternal(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            LicenseDefinitionsAttribute objLicenseDefinitionsAttribute = LicensingHelper.GetLicenseAttribute(type);
            if (objLicenseDefinitionsAttribute != null)
            {
                // The extension is appended after Path.Combine, so it joins the file name rather
                // than the directory. For example, the name VWGDesignTime.1.0.0 gives the
                // directory path plus VWGDesignTime.1.0.0 followed by that extension.
                string fileName = Path.Combine(this.LicensingDirectory, objLicenseDefinitionsAttribute.LicenseName) + Resources.LicensingStrings.LicenseFileExtension;
                if (File.Exists(fileName))
                {
                    string strLicenseFile = File.ReadAllText(fileName);
                    // An empty file counts as no license and falls through to an AbsentLicense.
                    if (!string.IsNullOrEmpty(strLicenseFile))
                    {
                        return this.CreateLicense(strLicenseFile, objLicenseDefinitionsAttribute);
                    }
                }
                return new Gizmox.WebGUI.Licensing.AbsentLicense(objLicenseDefinitionsAttribute);
            }
            // Only a type without the definitions attribute raises an exception here; a missing or
            // empty file does not.
            throw new LicenseException(type, instance, Resources.LicensingStrings.ExceptionInvalidType);
        }

        /// <summary>
        ///  Create the concrete license object
        /// </summary>
        /// <param name="strLicenseKey"></param>
        /// <param name="objLicenseDefinitions"></param>
        /// <returns></returns>
        protected abstract License CreateLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions);

        /// <summary>
        /// Activates a license file
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="strLicenseFile"></param>
        internal void ActivateLicense(Type objType, string strLicenseFile)
        {
            LicenseDefinitionsAttribute objLicenseDefinitionsAttribute = LicensingHelper.GetLicenseAttribute(objType);
            if (objLicenseDefinitionsAttribute != null)
            {
                // The license is first built from the new text in memory, so the existing file
                // stays in place if the text is rejected. If CreateLicense returns something other
                // than a GenericLicense, the status and expiry checks are skipped.
                GenericLicense objLicense = this.CreateLicense(strLicenseFile, objLicenseDefinitionsAttribute) as GenericLicense;

                if (objLicense != null)
                {
                    
                    //Failed license
                    if (objLicense.Status == LicenseStatus.InValid || 
                        objLicense.Status == LicenseStatus.Absent)
                    {
                        // An Invalid or Absent status, for example a key whose type parameter
                        // differs from the attribute's LicenseType, is logged to the event log and
                        // rejected. Evaluation and Valid statuses pass on to the expiry check.
                        System.Diagnostics.EventLog.WriteEntry(Resources.LicensingStrings.LogLicensingActivation, 
                            string.Format(Resources.LicensingStrings.ExceptionInvalidLicenseStatus, objLicense.Status.ToString()),
                            System.Diagnostics.EventLogEntryType.Error);
                        throw new LicenseException(objType, null, Resources.LicensingStrings.ExceptionInvalidLicense);
                    }

                    //Check for expiration
                    if (objLicense.IsExpired)
                    {
                        // Status reports Expired only for evaluation keys. This separate check
                        // also rejects a non-perpetual key whose days period has run out.
                        System.Diagnostics.EventLog.WriteEntry(Resources.LicensingStrings.LogLicensingActivation, 
                            Resources.LicensingStrings.ExceptionExpiredLicense,
                            System.Diagnostics.EventLogEntryType.Error);
                        throw new LicenseException(objType, null, Resources.LicensingStrings.ExceptionExpiredLicense);
                    }
                }

                //Activate license
                try
                {
                    string fileName = Path.Combine(this.LicensingDirectory, objLicenseDefinitionsAttribute.LicenseName) + Resources.LicensingStrings.LicenseFileExtension;
                    if (File.Exists(fileName))
                        File.Delete(fileName);
                    // The directory is created before writing, so activation also works when it
                    // does not exist yet. CreateDirectory does nothing when the directory is
                    // already there.
                    DirectoryInfo objNewLicenseDirectory = Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    File.WriteAllText(fileName, strLicenseFile);
                    // A null entry makes the next GetLicense treat the type as uncached and read
                    // the new file.
                    LicensingHelper.Cache[objType] = null;
                }
                catch (Exception ex)
                {
                    // Any failure while replacing the file is logged with its message and stack
                    // trace, then thrown again to the caller.
                    System.Diagnostics.EventLog.WriteEntry(Resources.LicensingStrings.LogLicensingActivation,
                    string.Format(Resources.LicensingStrings.ExceptionActivationFailed, ex.Message, ex.StackTrace),
                    System.Diagnostics.EventLogEntryType.Error);
                    throw ex;
                }
            }
        }

        #endregion Methods
    }
    #endregion LicenseProviderBase
}
