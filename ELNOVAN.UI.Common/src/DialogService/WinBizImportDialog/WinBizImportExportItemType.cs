namespace ELNOVAN.UI.Common.DialogService.WinBizImportDialog
{
    /// <summary>
    /// The parts of a WinBiz import. The value is the bit of the import order that the item sets
    /// (bit 1 the chart of accounts, bit 2 its active flags, and so on), which is how the server
    /// reads the order.
    /// </summary>
    public enum WinBizImportExportItemType
    {
        Kontenplan = 1,
        KontenplanAktivInaktiv = 2,
        Kostenkontenplan = 3,
        KostenkontenplanAktivInaktiv = 4,
        Mehrwertsteuer = 5,
        MehrwertsteuerAktivInaktiv = 6,

        // The names under which the Management import reads the same six bits.
        AdresseData = Kontenplan,
        FibuKontenPlanMwstCodesData = KontenplanAktivInaktiv,
        DebitorAndKreditorenData = Kostenkontenplan,
        CostunitData = KostenkontenplanAktivInaktiv,
        SalesOutputData = Mehrwertsteuer,
        PurchaseInputData = MehrwertsteuerAktivInaktiv,
    }
}
