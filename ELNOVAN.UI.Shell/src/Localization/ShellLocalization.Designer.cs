namespace ELNOVAN.UI.Shell.Localization {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ShellLocalization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal ShellLocalization() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELNOVAN.UI.Shell.Localization.ShellLocalization", typeof(ShellLocalization).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AlertWrongUsername.
        /// </summary>
        public static string AlertWrongUsername {
            get {
                return ResourceManager.GetString("AlertWrongUsername", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AlertWrongUsernameTitle.
        /// </summary>
        public static string AlertWrongUsernameTitle {
            get {
                return ResourceManager.GetString("AlertWrongUsernameTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to AppsMenuTitle.
        /// </summary>
        public static string AppsMenuTitle {
            get {
                return ResourceManager.GetString("AppsMenuTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CouldNotSendTanNumber.
        /// </summary>
        public static string CouldNotSendTanNumber {
            get {
                return ResourceManager.GetString("CouldNotSendTanNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to CouldNotSendTanNumberTitle.
        /// </summary>
        public static string CouldNotSendTanNumberTitle {
            get {
                return ResourceManager.GetString("CouldNotSendTanNumberTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ImportAccountsFirstDescription {0}.
        /// </summary>
        public static string ImportAccountsFirstDescription {
            get {
                return ResourceManager.GetString("ImportAccountsFirstDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ImportAccountsFirstTitle.
        /// </summary>
        public static string ImportAccountsFirstTitle {
            get {
                return ResourceManager.GetString("ImportAccountsFirstTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Info.
        /// </summary>
        public static string Info {
            get {
                return ResourceManager.GetString("Info", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to InfoContent {0} {1} {2} {3} {4}.
        /// </summary>
        public static string InfoContent {
            get {
                return ResourceManager.GetString("InfoContent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Licence.
        /// </summary>
        public static string Licence {
            get {
                return ResourceManager.GetString("Licence", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LicenseDialogLicensedFor.
        /// </summary>
        public static string LicenseDialogLicensedFor {
            get {
                return ResourceManager.GetString("LicenseDialogLicensedFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to LicenseDialogNotLicensedFor.
        /// </summary>
        public static string LicenseDialogNotLicensedFor {
            get {
                return ResourceManager.GetString("LicenseDialogNotLicensedFor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MissingSelectedMandantDescription.
        /// </summary>
        public static string MissingSelectedMandantDescription {
            get {
                return ResourceManager.GetString("MissingSelectedMandantDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MissingSelectedMandantTitle.
        /// </summary>
        public static string MissingSelectedMandantTitle {
            get {
                return ResourceManager.GetString("MissingSelectedMandantTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RestartRequired.
        /// </summary>
        public static string RestartRequired {
            get {
                return ResourceManager.GetString("RestartRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RestartRequiredTitle.
        /// </summary>
        public static string RestartRequiredTitle {
            get {
                return ResourceManager.GetString("RestartRequiredTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SelectedMandantDoesNotExists.
        /// </summary>
        public static string SelectedMandantDoesNotExists {
            get {
                return ResourceManager.GetString("SelectedMandantDoesNotExists", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SelectedMandantDoesNotExistsTitle.
        /// </summary>
        public static string SelectedMandantDoesNotExistsTitle {
            get {
                return ResourceManager.GetString("SelectedMandantDoesNotExistsTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WrongTanNumber.
        /// </summary>
        public static string WrongTanNumber {
            get {
                return ResourceManager.GetString("WrongTanNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to WrongTanNumberTitle.
        /// </summary>
        public static string WrongTanNumberTitle {
            get {
                return ResourceManager.GetString("WrongTanNumberTitle", resourceCulture);
            }
        }
    }
}
