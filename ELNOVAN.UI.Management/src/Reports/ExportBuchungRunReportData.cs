/*
 * Bundles a Mandant, an export run and a file name into one bindable object for report binding.
 * Each property writes through the base class Set helper, passing its own property name.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Management;

namespace ELNOVAN.UI.Management.Reports
{
    public class ExportBuchungRunReportData : BindableBase
    {
        private Mandant mandant;
        private ExportBuchungRun exportBuchungRun;
        private string fileName;

        /// <summary>
        /// Assigns through the properties rather than the fields, so initial values pass through
        /// Set the same way later changes do.
        /// </summary>
        public ExportBuchungRunReportData(Mandant mandant, ExportBuchungRun exportBuchungRun, string fileName)
        {
            this.Mandant = mandant;
            this.ExportBuchungRun = exportBuchungRun;
            this.FileName = fileName;
        }

        public Mandant Mandant {
            get { return this.mandant; }
            set { Set(ref this.mandant, value, false, "Mandant"); }
        }

        public ExportBuchungRun ExportBuchungRun {
            get { return this.exportBuchungRun; }
            set { Set(ref this.exportBuchungRun, value, false, "ExportBuchungRun"); }
        }

        public string FileName {
            get { return this.fileName; }
            set { Set(ref this.fileName, value, false, "FileName"); }
        }
    }
}
