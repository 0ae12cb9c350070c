namespace ELNOVAN.Common.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ManagementLocalization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManagementLocalization() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELNOVAN.Common.Localization.ManagementLocalization", typeof(ManagementLocalization).Assembly);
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
        
        internal static string ErrorEMail {
            get {
                return ResourceManager.GetString("ErrorEMail", resourceCulture);
            }
        }
        
        internal static string ErrorMandantNumber {
            get {
                return ResourceManager.GetString("ErrorMandantNumber", resourceCulture);
            }
        }
        
        internal static string ErrorMandantNumber1to23 {
            get {
                return ResourceManager.GetString("ErrorMandantNumber1to23", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength1 {
            get {
                return ResourceManager.GetString("ErrorMaxLength1", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength10 {
            get {
                return ResourceManager.GetString("ErrorMaxLength10", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength100 {
            get {
                return ResourceManager.GetString("ErrorMaxLength100", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength128 {
            get {
                return ResourceManager.GetString("ErrorMaxLength128", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength20 {
            get {
                return ResourceManager.GetString("ErrorMaxLength20", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength30 {
            get {
                return ResourceManager.GetString("ErrorMaxLength30", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength50 {
            get {
                return ResourceManager.GetString("ErrorMaxLength50", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength60 {
            get {
                return ResourceManager.GetString("ErrorMaxLength60", resourceCulture);
            }
        }
        
        internal static string ErrorMaxLength64 {
            get {
                return ResourceManager.GetString("ErrorMaxLength64", resourceCulture);
            }
        }
        
        internal static string ErrorOfficeNumber {
            get {
                return ResourceManager.GetString("ErrorOfficeNumber", resourceCulture);
            }
        }
        
        internal static string ErrorStringEmpty {
            get {
                return ResourceManager.GetString("ErrorStringEmpty", resourceCulture);
            }
        }
        
        internal static string PasswordNotValid {
            get {
                return ResourceManager.GetString("PasswordNotValid", resourceCulture);
            }
        }
        
        internal static string VatBrutto {
            get {
                return ResourceManager.GetString("VatBrutto", resourceCulture);
            }
        }
        
        internal static string VatNetto {
            get {
                return ResourceManager.GetString("VatNetto", resourceCulture);
            }
        }
    }
}
