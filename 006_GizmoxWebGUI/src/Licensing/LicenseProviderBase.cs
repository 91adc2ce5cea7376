using System;
using System.ComponentModel;
using System.IO;

namespace Gizmox.WebGUI.Licensing
{
    /// <summary>
    /// Base license provider that loads license files and caches the resulting licenses.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class LicenseProviderBase : LicenseProvider
    {

        #region LicenseProvider Members

        /// <summary>
        /// Gets intrnal license.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="allowExceptions">if set to <c>true</c> [allow exceptions].</param>
        /// <returns></returns>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            License result = null;
            
            // On a miss or a cleared entry the license is loaded and cached, including an
            // EmptyLicense result. Later calls return the cached license and do not touch the file
            // until ActivateLicense or InvalidateLocalLicenseByFileName clears the entry.
            if(LicensingHelper.Cache.Contains(type))
            {
                result = LicensingHelper.Cache[type];
            }
           
            if (result == null)
            {
                result = this.GetLicenseInternal(context, type, instance, allowExceptions);                
                LicensingHelper.Cache[type] = result;
            }
            return result;           
        }

        /// <summary>
        /// Gets intrnal license.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="type">The type.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="allowExceptions">if set to <c>true</c> [allow exceptions].</param>
        /// <returns></returns>
        internal virtual License GetLicenseInternal(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            LicenseDefinitionsAttribute objLicenseDefinitions = LicensingHelper.GetLicenseAttribute(type);
            if (objLicenseDefinitions != null)
            {
                // The path is LicensingDirectory plus LicenseName plus ".lic", so the name "Core"
                // gives "<dir>\Core.lic". ActivateLicense writes to the same formula, and the two
                // must stay in step for an activated file to be found.
                string strLicensedFile = Path.Combine(this.LicensingDirectory, objLicenseDefinitions.LicenseName) + ".lic";
                
                if (File.Exists(strLicensedFile))
                {
                    string strLicenseKey = File.ReadAllText(strLicensedFile);
                    if (!string.IsNullOrEmpty(strLicenseKey))
                    { 
                        return this.CreateLicense(strLicenseKey, objLicenseDefinitions);
                    }
                }
                
                // A missing or empty file gives an EmptyLicense instead of an exception.
                return new EmptyLicense(objLicenseDefinitions);
            }
            throw new LicenseException(type, instance, "Could not resolve license specifications.");
        }

        /// <summary>
        /// Activates the license.
        /// </summary>
        /// <param name="objType">Type of the obj.</param>
        /// <param name="strLicenseFile">The license file.</param>
        internal void ActivateLicense(Type objType, string strLicenseFile)
        {
            LicenseDefinitionsAttribute objLicenseDefintions = LicensingHelper.GetLicenseAttribute(objType);
            if (objLicenseDefintions != null)
            {
                //Create a temporary license file
                GenericLicense objLicense = CreateLicense(strLicenseFile, objLicenseDefintions) as GenericLicense;
               
                //Verify the license as valid
                if(objLicense != null)
                {
                     //Check if license is invalid
                    if(objLicense.Status == LicenseStatus.InValid || objLicense.Status == LicenseStatus.Absent)
                    {                        
                        System.Diagnostics.EventLog.WriteEntry("Visual WebGui Activation" , string.Format("Invalid Activation Key error occured.\n\n License Status: {0}" ,objLicense.Status.ToString()), System.Diagnostics.EventLogEntryType.Error);
                        throw new LicenseException(objType, null, "Invalid license key.");                       
                    }
                    else
                    {
                        // Expiry is only checked for keys whose status is neither InValid nor
                        // Absent.
                        if (objLicense.IsExpired)
                        {                         
                            System.Diagnostics.EventLog.WriteEntry("Visual WebGui Activation" ,"Expired Activation Key error occured.\n\n License Status: IsExpired" ,System.Diagnostics.EventLogEntryType.Error);
                            throw new LicenseException(objType, null, "License validity has expired.");
                        }
                    }                          
                }
                
                try
                {
                    //Create a file name but in onder for the name not to conflict with the name casing
                    //we enforce the name from the license defintions
                    string strLicenseFileName = Path.Combine(this.LicensingDirectory, objLicenseDefintions.LicenseName) + ".lic";

                    //Delete the evental file before creating the license file
                    if (File.Exists(strLicenseFileName))
                    {
                        File.Delete(strLicenseFileName);
                    }
               
                    // CreateDirectory does nothing when the directory already exists. It is needed
                    // on the first activation, before the licensing directory exists.
                    Directory.CreateDirectory(Path.GetDirectoryName(strLicenseFileName));
                    File.WriteAllText(strLicenseFileName, strLicenseFile);                   
                    // The entry is cleared only after the write succeeds, so the next GetLicense
                    // reads the new file instead of the stale cached license.
                    LicensingHelper.Cache[objType] = null;
                }
                catch (Exception exc)
                {                    
                    System.Diagnostics.EventLog.WriteEntry("Visual WebGui Activation", string.Format( "Error occured while creating license file\n\nMessage: {0}\n\nStack Trace:{1}", exc.Message, exc.StackTrace), System.Diagnostics.EventLogEntryType.Error);
                    throw exc;
                }
            }
        }

        /// <summary>
        /// Creates a license object from a license key.
        /// </summary>
        /// <param name="strLicenseKey">The license key content.</param>
        /// <param name="objLicenseDefinitions">The license definitions of the licensed type.</param>
        /// <returns>The license created from the key.</returns>
        protected abstract License CreateLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions);

        /// <summary>
        /// Gets the licensing directory.
        /// </summary>
        /// <value>The licensing directory.</value>
        protected abstract string LicensingDirectory{get;}

        #endregion
    }
}
