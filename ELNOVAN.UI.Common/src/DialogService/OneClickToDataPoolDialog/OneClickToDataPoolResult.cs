namespace ELNOVAN.UI.Common.DialogService.OneClickToDataPoolDialog
{
    /// <summary>
    /// Whether the one-click transfer was confirmed, which transfers were chosen, and the path of the
    /// shared ATE database.
    /// </summary>
    public class OneClickToDataPoolResult
    {
        public OneClickToDataPoolResult(bool confirmed, bool sendCash = false, bool writeInventories = false, bool sendWinBiz = false, bool sendDaldaRia = false, string ateSharedPath = null)
        {
            Confirmed = confirmed;
            SendCash = sendCash;
            WriteInventories = writeInventories;
            SendWinBiz = sendWinBiz;
            SendDaldaRia = sendDaldaRia;
            AteSharedPath = ateSharedPath;
        }

        public bool Confirmed { get; private set; }

        public bool SendCash { get; private set; }

        public bool WriteInventories { get; private set; }

        public bool SendWinBiz { get; private set; }

        public bool SendDaldaRia { get; private set; }

        public string AteSharedPath { get; private set; }
    }
}
