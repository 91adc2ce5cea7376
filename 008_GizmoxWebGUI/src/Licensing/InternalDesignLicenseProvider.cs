using System;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing
{
    #region InternalDesignLicenseProvider

    /// <summary>
    /// License provider used for validating the design time license in every usage mode
    /// </summary>    
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class InternalDesignLicenseProvider : LocalLicenseProvider
    {
        #region Constructors

        public InternalDesignLicenseProvider()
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
            // Unlike the design, server and runtime providers, there is no designer shortcut here.
            // The license file is read in every usage mode, including design time.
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
            // Keys become DesignLicense objects, the same as with DesignLicenseProvider.
            return new DesignLicense(strLicenseKey, objLicenseDefinitions);
        }
    }
    #endregion InternalDesignLicenseProvider
}
