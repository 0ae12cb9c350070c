namespace ELNOVAN.Common.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class UserSettingStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UserSettingStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELNOVAN.Common.Localization.UserSettingStrings", typeof(UserSettingStrings).Assembly);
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
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string AutoUpdateBelegNummer {
            get {
                return ResourceManager.GetString("AutoUpdateBelegNummer", resourceCulture);
            }
        }
        
        public static string BankenstammPageSize {
            get {
                return ResourceManager.GetString("BankenstammPageSize", resourceCulture);
            }
        }
        
        public static string CurrentMandant {
            get {
                return ResourceManager.GetString("CurrentMandant", resourceCulture);
            }
        }
        
        public static string CurrentMenu {
            get {
                return ResourceManager.GetString("CurrentMenu", resourceCulture);
            }
        }
        
        public static string CurrentYear {
            get {
                return ResourceManager.GetString("CurrentYear", resourceCulture);
            }
        }
        
        public static string DataPoolPassword {
            get {
                return ResourceManager.GetString("DataPoolPassword", resourceCulture);
            }
        }
        
        public static string DataPoolUser {
            get {
                return ResourceManager.GetString("DataPoolUser", resourceCulture);
            }
        }
        
        public static string DemoSuffix {
            get {
                return ResourceManager.GetString("DemoSuffix", resourceCulture);
            }
        }
        
        public static string IsMenuPinned {
            get {
                return ResourceManager.GetString("IsMenuPinned", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string MandantPageSize {
            get {
                return ResourceManager.GetString("MandantPageSize", resourceCulture);
            }
        }
        
        public static string PaymentArchiveFilter {
            get {
                return ResourceManager.GetString("PaymentArchiveFilter", resourceCulture);
            }
        }
        
        public static string PaymentArchiveFilterBookingEntryState {
            get {
                return ResourceManager.GetString("PaymentArchiveFilterBookingEntryState", resourceCulture);
            }
        }
        
        public static string PaymentArchiveFilterFrom {
            get {
                return ResourceManager.GetString("PaymentArchiveFilterFrom", resourceCulture);
            }
        }
        
        public static string PaymentArchiveFilterMaxEntries {
            get {
                return ResourceManager.GetString("PaymentArchiveFilterMaxEntries", resourceCulture);
            }
        }
        
        public static string PaymentArchiveFilterTo {
            get {
                return ResourceManager.GetString("PaymentArchiveFilterTo", resourceCulture);
            }
        }
        
        public static string ShowAccountKind {
            get {
                return ResourceManager.GetString("ShowAccountKind", resourceCulture);
            }
        }
        
        public static string ShowSimpleBookingTemplates {
            get {
                return ResourceManager.GetString("ShowSimpleBookingTemplates", resourceCulture);
            }
        }
        
        public static string TanSendingMethod {
            get {
                return ResourceManager.GetString("TanSendingMethod", resourceCulture);
            }
        }
        
        public static string ThemeName {
            get {
                return ResourceManager.GetString("ThemeName", resourceCulture);
            }
        }
        
        public static string WindowHeight {
            get {
                return ResourceManager.GetString("WindowHeight", resourceCulture);
            }
        }
        
        public static string WindowLeft {
            get {
                return ResourceManager.GetString("WindowLeft", resourceCulture);
            }
        }
        
        public static string WindowState {
            get {
                return ResourceManager.GetString("WindowState", resourceCulture);
            }
        }
        
        public static string WindowTop {
            get {
                return ResourceManager.GetString("WindowTop", resourceCulture);
            }
        }
        
        public static string WindowWidth {
            get {
                return ResourceManager.GetString("WindowWidth", resourceCulture);
            }
        }
    }
}
