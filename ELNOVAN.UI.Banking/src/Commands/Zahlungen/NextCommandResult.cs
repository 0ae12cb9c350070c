namespace ELNOVAN.UI.Banking.Commands.Zahlungen
{
    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.ViewModels.Zahlungen;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;

    /// <summary>
    /// Result of the next command
    /// </summary>
    public class NextCommandResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is success.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is success; otherwise, <c>false</c>.
        /// </value>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the zahlung.
        /// </summary>
        /// <value>
        /// The zahlung.
        /// </value>
        public Zahlung Zahlung { get; set; }

        /// <summary>
        /// Gets or sets the qr payment.
        /// </summary>
        /// <value>
        /// The qr payment.
        /// </value>
        public QrPayment QrPayment { get; set; }

        /// <summary>
        /// Gets or sets the codierzeile.
        /// </summary>
        /// <value>
        /// The codierzeile.
        /// </value>
        public string Codierzeile { get; set; }
        
        /// <summary>
        /// Gets or sets the matching zahlungsverbindung list.
        /// </summary>
        /// <value>
        /// The matching zahlungsverbindung list.
        /// </value>
        public System.Collections.Generic.List<Zahlungsverbindung> MatchingZahlungsverbindungList { get; set; }
        
        /// <summary>
        /// Gets or sets all zahlungsverbindung list.
        /// </summary>
        /// <value>
        /// All zahlungsverbindung list.
        /// </value>
        public System.Collections.Generic.List<Zahlungsverbindung> AllZahlungsverbindungList { get; set; }
    }
}
