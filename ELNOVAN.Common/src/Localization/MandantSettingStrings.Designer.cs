namespace ELNOVAN.Common.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class MandantSettingStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MandantSettingStrings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ELNOVAN.Common.Localization.MandantSettingStrings", typeof(MandantSettingStrings).Assembly);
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
        
        public static string AteBetriebsdaten {
            get {
                return ResourceManager.GetString("AteBetriebsdaten", resourceCulture);
            }
        }
        
        public static string AteBodennutzung {
            get {
                return ResourceManager.GetString("AteBodennutzung", resourceCulture);
            }
        }
        
        public static string AteDivisoren {
            get {
                return ResourceManager.GetString("AteDivisoren", resourceCulture);
            }
        }
        
        public static string AteGrundstücke {
            get {
                return ResourceManager.GetString("AteGrundstücke", resourceCulture);
            }
        }
        
        public static string AteImportDialogShown {
            get {
                return ResourceManager.GetString("AteImportDialogShown", resourceCulture);
            }
        }
        
        public static string AteLastImport {
            get {
                return ResourceManager.GetString("AteLastImport", resourceCulture);
            }
        }
        
        public static string AtePath {
            get {
                return ResourceManager.GetString("AtePath", resourceCulture);
            }
        }
        
        public static string AteTierregister {
            get {
                return ResourceManager.GetString("AteTierregister", resourceCulture);
            }
        }
        
        public static string ClientUserLocked {
            get {
                return ResourceManager.GetString("ClientUserLocked", resourceCulture);
            }
        }
        
        public static string DefaultHausbank {
            get {
                return ResourceManager.GetString("DefaultHausbank", resourceCulture);
            }
        }
        
        public static string TaltanorDefaultKostenkonto {
            get {
                return ResourceManager.GetString("TaltanorDefaultKostenkonto", resourceCulture);
            }
        }
        
        public static string TaltanorDefaultSachkonto {
            get {
                return ResourceManager.GetString("TaltanorDefaultSachkonto", resourceCulture);
            }
        }
        
        public static string TaltanorFinanzkonto {
            get {
                return ResourceManager.GetString("TaltanorFinanzkonto", resourceCulture);
            }
        }
        
        public static string TaltanorMwstSchemaDefault {
            get {
                return ResourceManager.GetString("TaltanorMwstSchemaDefault", resourceCulture);
            }
        }
        
        public static string TaltanorRabattKostenkonto {
            get {
                return ResourceManager.GetString("TaltanorRabattKostenkonto", resourceCulture);
            }
        }
        
        public static string TaltanorRabattSachkonto {
            get {
                return ResourceManager.GetString("TaltanorRabattSachkonto", resourceCulture);
            }
        }
        
        public static string TaltanorUmkontierungsschemaDefault {
            get {
                return ResourceManager.GetString("TaltanorUmkontierungsschemaDefault", resourceCulture);
            }
        }
        
        public static string MandantBackupPath {
            get {
                return ResourceManager.GetString("MandantBackupPath", resourceCulture);
            }
        }
        
        public static string MandantImportFromCashPath {
            get {
                return ResourceManager.GetString("MandantImportFromCashPath", resourceCulture);
            }
        }
        
        public static string PrefixDemoMandant {
            get {
                return ResourceManager.GetString("PrefixDemoMandant", resourceCulture);
            }
        }
        
        public static string Produktionsform {
            get {
                return ResourceManager.GetString("Produktionsform", resourceCulture);
            }
        }
        
        public static string Produktionskatasterzone {
            get {
                return ResourceManager.GetString("Produktionskatasterzone", resourceCulture);
            }
        }
        
        public static string ProfiUserLocked {
            get {
                return ResourceManager.GetString("ProfiUserLocked", resourceCulture);
            }
        }
        
        public static string ShowCostUnit {
            get {
                return ResourceManager.GetString("ShowCostUnit", resourceCulture);
            }
        }
        
        public static string Sprache {
            get {
                return ResourceManager.GetString("Sprache", resourceCulture);
            }
        }
        
        public static string StatistikZuordnungBetriebstyp {
            get {
                return ResourceManager.GetString("StatistikZuordnungBetriebstyp", resourceCulture);
            }
        }
        
        public static string StatistikZuordnungEigentumsverhaeltnis {
            get {
                return ResourceManager.GetString("StatistikZuordnungEigentumsverhaeltnis", resourceCulture);
            }
        }
        
        public static string StatistikZuordnungGroesse {
            get {
                return ResourceManager.GetString("StatistikZuordnungGroesse", resourceCulture);
            }
        }
        
        public static string StatistikZuordnungLandbauform {
            get {
                return ResourceManager.GetString("StatistikZuordnungLandbauform", resourceCulture);
            }
        }
        
        public static string StatistikZuordnungRegion {
            get {
                return ResourceManager.GetString("StatistikZuordnungRegion", resourceCulture);
            }
        }
        
        public static string VatMethod {
            get {
                return ResourceManager.GetString("VatMethod", resourceCulture);
            }
        }
        
        public static string VatRounding {
            get {
                return ResourceManager.GetString("VatRounding", resourceCulture);
            }
        }
        
        public static string WinBiz9ExportPath {
            get {
                return ResourceManager.GetString("WinBiz9ExportPath", resourceCulture);
            }
        }
        
        public static string WinBiz9ImportOrder {
            get {
                return ResourceManager.GetString("WinBiz9ImportOrder", resourceCulture);
            }
        }
        
        public static string WinBiz9ImportPath {
            get {
                return ResourceManager.GetString("WinBiz9ImportPath", resourceCulture);
            }
        }
        
        public static string Zusatz1 {
            get {
                return ResourceManager.GetString("Zusatz1", resourceCulture);
            }
        }
        
        public static string Zusatz2 {
            get {
                return ResourceManager.GetString("Zusatz2", resourceCulture);
            }
        }
        
        public static string Zusatz3 {
            get {
                return ResourceManager.GetString("Zusatz3", resourceCulture);
            }
        }
        
        public static string Zusatz4 {
            get {
                return ResourceManager.GetString("Zusatz4", resourceCulture);
            }
        }
    }
}
