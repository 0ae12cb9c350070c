/*
 * Displays the inventory report PDF fetched by the select-data view. That view sets ReportData and
 * ReportType before switching here. On activation, the bytes are wrapped in a memory stream and
 * loaded into a PdfDocumentSource for the viewer; with no data, the document source is cleared.
 */
namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Reporting
{
    #region References

    using ELNOVAN.Common.Betriebsdaten.Model.InventoryReport;
    using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
    using log4net;
    using System.IO;
    using System.Reflection;
    using Telerik.Windows.Documents.Fixed;

    #endregion

    public class PrintInventoryShowDataViewModel : BetriebsdatenViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Fields

        private PrintInventoryReportType reportType;

        private byte[] reportData;

        private PdfDocumentSource documentSource;

        #endregion

        #region Constructors and Destructors

        public PrintInventoryShowDataViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {
        }

        #endregion

        #region Public Properties

        public byte[] ReportData
        {
            get
            {
                return this.reportData;
            }

            set
            {
                this.Set(ref this.reportData, value);
            }
        }

        public PrintInventoryReportType ReportType
        {
            get
            {
                return this.reportType;
            }
            // Set only from within this assembly, by the select-data view before it navigates
            // here.
            internal set
            {
                this.Set(ref this.reportType, value);
            }
        }

        public PdfDocumentSource DocumentSource
        {
            get
            {
                return this.documentSource;
            }
            set
            {
                this.Set(ref this.documentSource, value);
            }
        }

        #endregion

        #region Public methods

        public override void Activated()
        {
            base.Activated();

            if (this.ReportData != null)
            {
                // The stream is created over the report array and given to the document source,
                // which reads the PDF from it.
                var stream = new MemoryStream(this.ReportData);

                this.DocumentSource = new PdfDocumentSource(stream);
            }
            else
            {
                // Clearing the source keeps a previously shown report from staying visible when no
                // data was delivered.
                this.DocumentSource = null;
            }
        }


        #endregion
    }
}
