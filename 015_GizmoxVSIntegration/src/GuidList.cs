using System;
using Microsoft.VisualStudio;

namespace Gizmox.VSIntegration
{
    /// <summary>
    /// The package's guids and command ids (the command set the package and its project flavors
    /// register their commands in), and the Visual Studio command groups the library flavor
    /// answers.
    /// </summary>
    public static class GuidList
    {
        public static readonly Guid VWG_COMMANDSET_GUID = new Guid("9c1f2d4a-5b7e-4c83-a0d6-3e8f71b2c945");

        public static readonly Guid guidVSStd2K = VSConstants.VSStd2K;

        // The data designers' command groups whose commands the library flavor enables.
        public static readonly Guid cmdid_VSD_DataFieldPicker_GUID = new Guid("4e6a3f21-8d0b-4b5c-9e72-1a6c0f3d8b57");
        public static readonly Guid cmdid_VSD_AddNewDb_GUID = new Guid("7b2d9c40-1e5f-4a86-b3d1-6f0e2a9c4d18");
        public static readonly Guid IDG_DSW_TOOLBAR_GUID = new Guid("2f8c6e13-9a4d-47b0-8c25-d5e1b7a03f69");

        // Commands of the project flavors (the package's own are 8196 enable, 8200 activate,
        // 8209 serialization explorer, 8210 upgrade, 12289).
        public const int cmdidAddNewVWGForm = 8193;
        public const int cmdidAddNewVWGControl = 8194;
        public const int cmdidAddNewVWGFormInheritance = 8197;
        public const int cmdidAddNewVWGControlInheritance = 8198;
        public const int cmdidAddNewVWGWrapper = 8199;
        public const int cmdidSetAsStartPage = 8201;
    }
}
