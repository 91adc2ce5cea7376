#pragma warning disable 1591

namespace Gizmox.VSIntegration {
    /// <summary>
    ///   Strongly-typed and parameterized string resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Gizmox.VSIntegration.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string AspCompat {
            get {
                return ResourceManager.GetString("AspCompat", resourceCulture);
            }
        }
        
        internal static string Authentication {
            get {
                return ResourceManager.GetString("Authentication", resourceCulture);
            }
        }
        
        internal static string Extension {
            get {
                return ResourceManager.GetString("Extension", resourceCulture);
            }
        }
        
        internal static string ForceDomain {
            get {
                return ResourceManager.GetString("ForceDomain", resourceCulture);
            }
        }
        
        internal static string ForceHTTPS {
            get {
                return ResourceManager.GetString("ForceHTTPS", resourceCulture);
            }
        }
        
        internal static string ForcePort {
            get {
                return ResourceManager.GetString("ForcePort", resourceCulture);
            }
        }
        
        internal static string GZipCompression {
            get {
                return ResourceManager.GetString("GZipCompression", resourceCulture);
            }
        }
        
        internal static string IconsPreloading {
            get {
                return ResourceManager.GetString("IconsPreloading", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_AssemblyLoadFailure {
            get {
                return ResourceManager.GetString("InheritanceDialog_AssemblyLoadFailure", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_AssemblyLoadFailure_Title {
            get {
                return ResourceManager.GetString("InheritanceDialog_AssemblyLoadFailure_Title", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_FileExists {
            get {
                return ResourceManager.GetString("InheritanceDialog_FileExists", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_FileExists_Title {
            get {
                return ResourceManager.GetString("InheritanceDialog_FileExists_Title", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_FileNotExist {
            get {
                return ResourceManager.GetString("InheritanceDialog_FileNotExist", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_FileNotExist_Title {
            get {
                return ResourceManager.GetString("InheritanceDialog_FileNotExist_Title", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_ReferenceAddFailure {
            get {
                return ResourceManager.GetString("InheritanceDialog_ReferenceAddFailure", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_ReferenceAddFailure_Title {
            get {
                return ResourceManager.GetString("InheritanceDialog_ReferenceAddFailure_Title", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_ReferenceAddFailureCrossProjectError {
            get {
                return ResourceManager.GetString("InheritanceDialog_ReferenceAddFailureCrossProjectError", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_TemplatesMissing {
            get {
                return ResourceManager.GetString("InheritanceDialog_TemplatesMissing", resourceCulture);
            }
        }
        
        internal static string InheritanceDialog_TemplatesMissing_Title {
            get {
                return ResourceManager.GetString("InheritanceDialog_TemplatesMissing_Title", resourceCulture);
            }
        }
        
        internal static string InlineWindows {
            get {
                return ResourceManager.GetString("InlineWindows", resourceCulture);
            }
        }
        
        internal static string KeepConnectedInterval {
            get {
                return ResourceManager.GetString("KeepConnectedInterval", resourceCulture);
            }
        }
        
        internal static string KeepConnectedLimitation {
            get {
                return ResourceManager.GetString("KeepConnectedLimitation", resourceCulture);
            }
        }
        
        internal static string PrivateVersion {
            get {
                return ResourceManager.GetString("PrivateVersion", resourceCulture);
            }
        }
        
        internal static string SilverlightExtension {
            get {
                return ResourceManager.GetString("SilverlightExtension", resourceCulture);
            }
        }
        
        internal static string SkinsPreloading {
            get {
                return ResourceManager.GetString("SkinsPreloading", resourceCulture);
            }
        }
        
        internal static string StaticResources {
            get {
                return ResourceManager.GetString("StaticResources", resourceCulture);
            }
        }
        
        internal static string UseFlashForUpload {
            get {
                return ResourceManager.GetString("UseFlashForUpload", resourceCulture);
            }
        }
        
        internal static string VWG_DisableCachingSwitch {
            get {
                return ResourceManager.GetString("VWG_DisableCachingSwitch", resourceCulture);
            }
        }
        
        internal static string VWG_DisableObscuringSwitch {
            get {
                return ResourceManager.GetString("VWG_DisableObscuringSwitch", resourceCulture);
            }
        }
        
        internal static string VWG_EnableClientShortcuts {
            get {
                return ResourceManager.GetString("VWG_EnableClientShortcuts", resourceCulture);
            }
        }
        
        internal static string VWG_SessionTracingSwitch {
            get {
                return ResourceManager.GetString("VWG_SessionTracingSwitch", resourceCulture);
            }
        }
        
        internal static string VWG_ShowClientErrorsSwitch {
            get {
                return ResourceManager.GetString("VWG_ShowClientErrorsSwitch", resourceCulture);
            }
        }
        
        internal static string VWG_ShowDebuggerSwitch {
            get {
                return ResourceManager.GetString("VWG_ShowDebuggerSwitch", resourceCulture);
            }
        }
        
        internal static string VWG_TracingSwitch {
            get {
                return ResourceManager.GetString("VWG_TracingSwitch", resourceCulture);
            }
        }
        
        internal static string VWG_TracingThresholdSwitch {
            get {
                return ResourceManager.GetString("VWG_TracingThresholdSwitch", resourceCulture);
            }
        }
    }
}

#pragma warning restore 1591
