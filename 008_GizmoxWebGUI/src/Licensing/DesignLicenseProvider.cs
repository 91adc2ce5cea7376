using System;
using System.ComponentModel;
using System.Web;
using Gizmox.WebGUI.Licensing;

namespace Gizmox.WebGUI.Licensing
{
    #region DesignLicenseProvider

    /// <summary>
    /// Virtual base class used for license validation for ASP.NET applications
    /// </summary>    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class DesignLicenseProvider : LocalLicenseProvider
    {
        #region Constructors

        /// <summary>
        /// Initialize the public folder path once
        /// </summary>
        public DesignLicenseProvider() 
        {
        }

        #endregion Constructors

        /// <summary>
        /// Gets the GenericLicense object
        /// </summary>
        /// <param name="context"></param>
        /// <param name="type"></param>
        /// <param name="instance"></param>
        /// <param name="allowExceptions"></param>
        /// <returns></returns>
        internal override License GetLicenseInternal(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            // In the designer no file is read. An AbsentLicense is returned, and GetLicense then
            // caches it for the type until the entry is invalidated.
            if (context.UsageMode == LicenseUsageMode.Designtime)
            {
                return new AbsentLicense(type);
            }
            return base.GetLicenseInternal(context, type, instance, allowExceptions);
        }

        /// <summary>
        ///  Create the concrete license object
        /// </summary>
        /// <param name="strLicenseKey"></param>
        /// <param name="objLicenseDefinitions"></param>
        /// <returns></returns>
        protected override License CreateLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
        {
            // Keys read from the shared local licensing folder become DesignLicense objects.
            return new DesignLicense(strLicenseKey, objLicenseDefinitions);
        }
    }
    #endregion DesignLicenseProvider
}
