using System;
using System.ComponentModel;

namespace Gizmox.WebGUI.Licensing
{
    /// <summary>
    /// Enum for the licensing status
    /// </summary>
    public enum LicenseStatus
    {
        /// <summary>
        /// Members take implicit values in order from 0, so Valid is also the default of an
        /// uninitialised LicenseStatus, and inserting or reordering members changes the numbers of
        /// every later state.
        /// </summary>
        Valid,
        InValid,
        Evaluation,
        Expired,
        Absent,
        Community,
        Express
    };

    /// <summary>
    /// Contains all the Guids for the licensing type and relevant Visaual Studio guids.
    /// According to Visual Studio rules (RegistrationAttribute.RegisterInfo) Licensing guids
    /// need to be marked as EditorBrowsableState.Never.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class LicensingGuids
    {
        #region CommunityLibraryProject Guid's
        /// <summary>
        /// Project Guid for CommunityLibraryProjectWizard
        /// </summary>
        public const string CommunityLibraryProjectGuid = "742c9f09-8a82-4560-b832-4446926181fb";
        /// <summary>
        /// Each project Guid is paired with its own factory Guid in the same region; keep the pairs
        /// together and distinct from every other pair.
        /// </summary>
        public const string CommunityLibraryProjectFactoryGuid = "569088d8-91ea-4684-b013-9dbdbb8f40e3";
        #endregion

        #region CommunityApplicationProject Guid's
        /// <summary>
        /// Project Guid for Community Application Project
        /// </summary>
        public const string CommunityApplicationProjectGuid = "c9b1bb12-f5cf-46bc-b2cf-c79492197d94";
        /// <summary>
        /// Public const strings are copied into the assemblies that reference them at build time,
        /// so a changed value only reaches them once they are rebuilt.
        /// </summary>
        public const string CommunityApplicationProjectFactoryGuid = "f5ed058f-53ad-4941-a0b0-20df0ece52fd"; 
        #endregion

        #region ProfesionalApplicationProject Guid's
        /// <summary>
        /// Project Guid for Professional Application Project
        /// </summary>
        public const string ProfesionalApplicationProjectGuid = "5ea548bf-ac1d-4070-8cc9-01c9e54cc9a0";
        /// <summary>
        /// The member name keeps the spelling "Profesional"; renaming it breaks every reference to
        /// it.
        /// </summary>
        public const string ProfesionalApplicationProjectFactoryGuid = "563295b5-8906-4a76-be2d-ff8e711c1204";
        #endregion

        #region ProfesionalLibraryProject Guid's
        /// <summary>
        /// Project Guid for ProfesionalLibraryProject
        /// </summary>
        public const string ProfessionalLibraryProjectGuid = "2cd24b19-0936-4b30-b597-c3dcc1755aa2";
        /// <summary>
        /// This pair uses the spelling "Professional", unlike the application pair above.
        /// </summary>
        public const string ProfessionalLibraryProjectFactoryGuid = "80d85812-7475-4db8-9a61-dd0ef1ebd354";
        #endregion

        #region Additional projects Guid's
        /// <summary>
        /// Project Guid for CSBaseProject
        /// </summary>
        internal const string CSBaseProjectGuid = "fae04ec0-301f-11d3-bf4b-00c04f79efbc";

        /// <summary>
        /// Project Guid for VBBaseProject
        /// </summary>
        internal const string VBBaseProjectGuid = "f184b08f-c81c-45f6-a57f-5abd9991f28f";

        /// <summary>
        /// Project Guid for WebApplicationProject
        /// </summary>
        internal const string WebApplicationProjectGuid = "349c5851-65df-11da-9384-00065b846f21";
        #endregion
    }
}
