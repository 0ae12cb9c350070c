/*
 * Base for banking view models that keeps the parent BankingViewModel and offers a helper that
 * refills a given collection from BankingCache.WaehrungList, reading the cache off the calling
 * thread.
 */
namespace ELNOVAN.UI.Banking.ViewModels.Common
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.Cache;

    using ELNOVAN.UI.Common.ViewModels;

    public abstract class BankingViewModelBase : BaseViewModel
    {
        private BankingViewModel bankingViewModel;

        public BankingViewModelBase(BankingViewModel bankingViewModel)
        {
            this.BankingViewModel = bankingViewModel;
        }

        #region Properties
        public BankingViewModel BankingViewModel
        {
            get
            {
                return this.bankingViewModel;
            }

            private set
            {
                this.Set(() => this.BankingViewModel, ref this.bankingViewModel, value);
            }
        }
        #endregion

        #region Methods
        protected async Task LoadWaehrungAsync(ObservableCollection<Waehrung> waehrungList)
        {
            // The cache property is read inside Task.Run so the read runs on a thread pool thread;
            // the await then resumes on the caller's captured context.
            List<Waehrung> loadingResult = await Task.Run(() =>
            {
                return BankingCache.WaehrungList;
            });

            // The passed collection is cleared and refilled in place, not replaced, so anything
            // holding that instance sees the new items.
            waehrungList.Clear();
            loadingResult.ForEach(waehrungList.Add);
        }
        #endregion

    }
}
