namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Undefiniert is -1 because 0 is a real value, OrangerEZ; an unset value must not be taken as
    /// 0.
    /// </summary>
    public enum ZahlungsArt
    {
        Undefiniert = -1,
        /// <summary>
        /// Postfinance orange Einzahlungsschein für die Zahlung innerhalb der Schweiz
        /// 0
        /// </summary>
        OrangerEZ = 0,
        /// <summary>
        /// Postfinance roter Einzahlungsschein für die Zahlung innerhalb der Schweiz
        /// 1
        /// </summary>
        RoterEZ = 1,
        /// <summary>
        /// Bankeinzahlung für Zahlung ins Ausland
        /// 2
        /// </summary>
        ZahlungAusland = 2,
        /// <summary>
        /// Bankeinzahlung für die Zahlung innerhalb der Schweiz
        /// 3
        /// </summary>
        ZahlungSchweiz = 3,
        /// <summary>
        /// Internationale Postzahlungsanweisung für die Zahlung ins Ausland
        /// 4 IPI = International Payment Instruction
        /// </summary>
        IPI = 4,
        /// <summary>
        /// Einzahlungsschein mit Referenznr.
        /// 5
        /// </summary>
        NeuerEZ = 5,
        /// <summary>
        /// Einzahlungsschein mit Schweizerkreuz
        /// 6
        /// </summary>
        Qr = 6,
        /// <summary>
        /// QR-Einzahlungsschein, mit der App gescannt
        /// 7
        /// </summary>
        QrMobile = 7,

        // Names used by the banking screens for the values above
        Unbekannt = Undefiniert,
        OrangerEinzahlungsschein = OrangerEZ,
        Einzahlungsschein_orange = OrangerEZ,
        RoterEinzahlungsschein = RoterEZ,
        Einzahlungsschein_rot = RoterEZ,
        ZahlungInland = ZahlungSchweiz,
        Ipi = IPI,
        QrEinzahlungsschein = Qr,
    }
}
