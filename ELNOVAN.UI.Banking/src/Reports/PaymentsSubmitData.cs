namespace ELNOVAN.UI.Banking.Reports
{
    using ELNOVAN.Common;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.Common.Banking.DTA;
    using ELNOVAN.Common.Enums;

    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Carries one payment submission as plain properties: the generated file and `Pain001Content`
    /// text, the DTA results, the format, the chosen `Hausbank`, the transmission date, the order
    /// number and the `IsVertrag` flag.
    /// </summary>
    public class PaymentsSubmitData
    {
        public string PaymentsFileContent { get; set; }
        public string Pain001Content { get; set; }
        /// <summary>
        /// There is no initializer, so this is null until a caller assigns a list.
        /// </summary>
        public List<DTATransactionResult> DTATransactions { get; set; }
        public ZahlungsFormat PaymentsFileFormat { get; set; }
        public Hausbank SelectedHausbank { get; set; }
        public DateTime Übermittlungsdatum { get; set; }
        public int AuftragNummer { get; set; }
        public bool IsVertrag { get; set; }
    }
}
