namespace ELNOVAN.UI.Common.Model
{
    /// <summary>
    /// Error codes of writing the inventories to WinBiz. The result dialog shows the text of the
    /// resource DataPoolExportErrorCode{code}.
    /// </summary>
    public static class WinBizErrorCodes
    {
        public const int WriteInventoriesLocked = 901;
        public const int CanNotReadInventories = 902;
        public const int CanNotDeleteCostJournal = 903;
        public const int CanNotDeleteJournal = 904;
        public const int CanNotReadWinBizData = 905;
        public const int ErrorWhileCalculatingInventoryData = 906;
        public const int CanNotInsertJournal = 907;
        public const int CanNotInsertCostJournal = 908;
    }
}
