using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Commands.NominalAccounts;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Cashbook.ViewModels.NominalAccounts
{
    /// <summary>
    /// Lists the nominal accounts of the current client and puts a single save action into the
    /// parent cash-book menu while this screen is active.
    /// </summary>
    public class NominalAccountsListViewModel : BaseViewModel
    {
        private bool isBusy;

        public NominalAccountsListViewModel(CashbookViewModel parentViewModel)
        {
            this.ParentViewModel = parentViewModel;
        }

        public ObservableCollection<Sachkonto> AllNominalAccounts { get; } = new ObservableCollection<Sachkonto>();

        public bool IsBusy
        {
            get { return this.isBusy; }
            set { this.Set(() => this.IsBusy, ref this.isBusy, value); }
        }

        public CashbookViewModel ParentViewModel { get; }

        public override async void Activated()
        {
            base.Activated();

            this.ParentViewModel.Menu.Clear();
            this.ParentViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.Save, new SaveNominalAccountListCommand(this)) { Tag = CommonLocalization.Save });

            await this.LoadAllNominalAccounts();
        }

        /// <summary>
        /// Loads all nominal accounts of the client, active or not; a failed load keeps the list.
        /// </summary>
        public async Task LoadAllNominalAccounts()
        {
            this.IsBusy = true;
            try
            {

            var accounting = new ELNOVAN.CP.Accounting.Accounting();
            var allNominalAccounts = await Task.Run(() => accounting.GetNominalAccounts(SecurityUserCache.Current.CurrentMandantID, false));
            if (allNominalAccounts != null)
            {
                this.AllNominalAccounts.Clear();
                allNominalAccounts.ForEach(this.AllNominalAccounts.Add);
            }

            }
            finally
            {
                this.IsBusy = false;
            }
        }
    }
}
