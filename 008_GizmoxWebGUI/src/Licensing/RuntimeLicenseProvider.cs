using System;
using System.ComponentModel;
using System.Web;

namespace Gizmox.WebGUI.Licensing
{
    #region RuntimeLicenseProvider

    /// <summary>
    /// Virtual base class used for license validation for runtime ASP.NET applications
    /// </summary>    
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RuntimeLicenseProvider : LicenseProviderBase
    {
        #region Constructors

        public RuntimeLicenseProvider(): base()
        {
        }
        
        #endregion Constructors

        #region Properties

        /// <summary>
        /// Return the map path to the licensing directory
        /// </summary>
        protected override string LicensingDirectory
        {
            // Resolved against the current web application through HttpContext, so this works only
            // while a request is being handled. No watcher covers this folder, so file changes
            // here do not invalidate cached entries through this class.
            get { return HttpContext.Current.Server.MapPath(Resources.LicensingStrings.LicensingSubDirName); }
        }

        #endregion Properties

        #region Method

        /// <summary>
        /// Gets the <seealso cref="GenericLicense"/> object
        /// </summary>
        /// <param name="context"></param>
        /// <param name="type"></param>
        /// <param name="instance"></param>
        /// <param name="allowExceptions"></param>
        /// <returns></returns>
        internal override License GetLicenseInternal(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (context.UsageMode == LicenseUsageMode.Designtime)
            {
                // In the designer no file is read. An AbsentLicense is returned and cached for the
                // type.
                return new AbsentLicense(type);
            }
            return base.GetLicenseInternal(context, type, instance, allowExceptions);
        }

        #endregion Methods

        /// <summary>
        ///  Create the concrete license object
        /// </summary>
        /// <param name="strLicenseKey"></param>
        /// <param name="objLicenseDefinitions"></param>
        /// <returns></returns>
        protected override License CreateLicense(string strLicenseKey, LicenseDefinitionsAttribute objLicenseDefinitions)
        {
            // Keys from the application's licensing folder become RuntimeLicense objects.
            return new RuntimeLicense(strLicenseKey, objLicenseDefinitions);
        }

    }
    #endregion RuntimeLicenseProvider
}
