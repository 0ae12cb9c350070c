using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.OneClickToDataPoolDialog
{
    /// <summary>
    /// The transfers of the one-click export to the data pool. The WinBiz transfers (send, and write
    /// the inventories back) are offered only with a WinBiz database, the DaldaRia transfer only with
    /// an ATE database; what is offered starts checked.
    /// </summary>
    public class OneClickToDataPoolDialogViewModel : BaseViewModel
    {
        private bool isCashChecked = true;
        private bool isWriteInventoriesChecked;
        private bool isWinBizChecked;
        private bool isDaldaRiaChecked;
        private string ateSharedPath;

        public OneClickToDataPoolDialogViewModel(bool hasWinBiz, bool hasDaldaRia, string ateSharedPath)
        {
            HasWinBiz = hasWinBiz;
            HasDaldaRia = hasDaldaRia;
            IsWinBizChecked = hasWinBiz;
            IsWriteInventoriesChecked = hasWinBiz;
            IsDaldaRiaChecked = hasDaldaRia;
            AteSharedPath = ateSharedPath;
        }

        public bool HasWinBiz { get; private set; }

        public bool HasDaldaRia { get; private set; }

        public bool IsCashChecked
        {
            get { return isCashChecked; }
            set { Set(() => IsCashChecked, ref isCashChecked, value); }
        }

        public bool IsWriteInventoriesChecked
        {
            get { return isWriteInventoriesChecked; }
            set { Set(() => IsWriteInventoriesChecked, ref isWriteInventoriesChecked, value); }
        }

        public bool IsWinBizChecked
        {
            get { return isWinBizChecked; }
            set { Set(() => IsWinBizChecked, ref isWinBizChecked, value); }
        }

        public bool IsDaldaRiaChecked
        {
            get { return isDaldaRiaChecked; }
            set { Set(() => IsDaldaRiaChecked, ref isDaldaRiaChecked, value); }
        }

        public string AteSharedPath
        {
            get { return ateSharedPath; }
            set { Set(() => AteSharedPath, ref ateSharedPath, value); }
        }
    }
}
