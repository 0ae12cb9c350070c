/*
 * Lists the VAT codes of the current mandant and offers a single Save menu entry. On activation,
 * LoadAllVatCodes fetches the codes on a background worker and replaces the contents of
 * AllVatCodes when the worker completes. IsBusy is true while a load runs.
 */
using ELNOVAN.Common;
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Cashbook.Commands.Vat;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Common.Localization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ELNOVAN.UI.Cashbook.ViewModels.Vat
{
    public class VatListViewModel : BaseViewModel
    {
        #region private fields

        private CashbookViewModel parentViewModel;
        private bool isBusy;
        /// <summary>
        /// This single collection instance is only cleared and refilled, never replaced, which is
        /// why the property needs no setter.
        /// </summary>
        private readonly ObservableCollection<Mehrwertsteuer> allVatCodes = new ObservableCollection<Mehrwertsteuer>();

        #endregion

        #region ctor

        public VatListViewModel(CashbookViewModel parentViewModel)
        {
            this.ParentViewModel = parentViewModel;
        }

        #endregion        
        
        #region public properties

        public ObservableCollection<Mehrwertsteuer> AllVatCodes
        {
            get { return this.allVatCodes; }
        }

        public bool IsBusy
        {
            get { return this.isBusy; }
            set { this.Set(() => this.IsBusy, ref this.isBusy, value); }
        }      

        public CashbookViewModel ParentViewModel
        {
            get { return this.parentViewModel; }
            private set { this.Set(() => this.ParentViewModel, ref this.parentViewModel, value); }
        }

        #endregion

        #region public methods

        public override void Activated()
        {
            base.Activated();

            LoadAllVatCodes();

            this.parentViewModel.Menu.Clear();
            // The menu is built right after the load starts, so Save is shown before the codes
            // arrive.
            this.parentViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.Save, new SaveVatListCommand(this)) { Tag = CommonLocalization.Save } );
        }

        #endregion

        #region private methods

        internal void LoadAllVatCodes()
        {
            this.IsBusy = true;

            // The worker raises RunWorkerCompleted on the synchronization context that was current
            // when RunWorkerAsync was called. When it is started from the UI thread, the
            // collection is changed there.
            var bwLoadAllVatCodes = new BackgroundWorker();
            bwLoadAllVatCodes.DoWork += (sender, args) =>
            {
                var accounting = new ELNOVAN.CP.Accounting.Accounting();
                args.Result = accounting.GetVatCodes(SecurityUserCache.Current.CurrentMandant.MandantID, false);
            };
            bwLoadAllVatCodes.RunWorkerCompleted += (sender, args) =>
            {
                // A result that is not a List<Mehrwertsteuer> turns into null through the cast and
                // leaves the old entries in place. Overlapping loads each clear and refill the
                // collection, so the last one to finish wins, and the first one to finish already
                // resets IsBusy.
                var allVatCodes = args.Error == null ? args.Result as List<Mehrwertsteuer> : null;
                if (allVatCodes != null)
                {
                    this.AllVatCodes.Clear();
                    allVatCodes.ForEach(n =>
                    {
                        this.AllVatCodes.Add(n);
                    });
                }
                // After an exception in DoWork the result is not read, so this line is still
                // reached and the screen does not stay busy.
                this.IsBusy = false;
            };

            bwLoadAllVatCodes.RunWorkerAsync();
        }

        #endregion
    }
}
