/*
 * View models for editing a booking template (BuchungVorlage) from the account reconciliation
 * screen. The base class holds the shared bindable state and clears the menu on activation. The
 * create variant snapshots the criterion and saves either the selected text wrapped in a group or
 * the changed criterion as the Regex. The edit variant copies the template's Regex into the
 * criterion and writes it back on save, and it also offers Cancel. Both variants save through
 * Cashbook.SaveBookingTemplate on a background task, then either show the returned template with
 * an alert or clear the booking template caches and run EditTransactionCommand.
 */
using System;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Banking.Commands.BookTransaction;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;

namespace ELNOVAN.UI.Banking.ViewModels.KontoabgleichBookingTemplate
{
    using Cashbook = ELNOVAN.CP.Cashbook.Cashbook;
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public abstract class KontoabgleichBookingTemplateViewModelBase : Common.BankingViewModelBase
    {
        #region Fields

        private string zuordnungskriterium;
        private BuchungVorlage buchungVorlage;
        private string buchungstext;
        private bool isNewBookingTemplate;
        #endregion

        public KontoabgleichBookingTemplateViewModelBase(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {

        }
        /// <summary>
        /// Create returns true and edit returns false.
        /// </summary>
        public abstract bool IsNewBookingTemplate
        {
            get;
        }
        #region Properties

        public BuchungVorlage BuchungVorlage
        {
            get { return this.buchungVorlage; }
            set { this.Set(() => this.BuchungVorlage, ref this.buchungVorlage, value); }
        }

        public string Zuordnungskriterium
        {
            get { return this.zuordnungskriterium; }
            set { this.Set(() => this.Zuordnungskriterium, ref this.zuordnungskriterium, value); }
        }

        public string Buchungstext
        {
            get { return this.buchungstext; }
            set { this.Set(() => this.Buchungstext, ref this.buchungstext, value); }
        }

        private string selectedText;

        public string SelectedText
        {
            get { return this.selectedText; }
            set { this.Set(() => this.SelectedText, ref this.selectedText, value); }
        }

        #endregion

        public override void Activated()
        {
            base.Activated();
            // Subclasses clear the menu again and add their own entries after this call.
            this.BankingViewModel.Menu.Clear();
        }


    }

    public class KontoabgleichCreateBookingTemplateViewModel : KontoabgleichBookingTemplateViewModelBase {
        #region Properties
        
        private string oldZuordnungskriterium;

        public string OldZuordnungskriterium
        {
            get { return this.oldZuordnungskriterium; }
            set { this.Set(() => this.OldZuordnungskriterium, ref this.oldZuordnungskriterium, value); }
        }
        #endregion
        public KontoabgleichCreateBookingTemplateViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {

        }
        public override bool IsNewBookingTemplate
        {
            get { return true; }
        }

        public override void Activated()
        {
            base.Activated();

            if (!String.IsNullOrEmpty(this.Zuordnungskriterium))
            {
                // Snapshot used to detect edits; when the criterion is null or empty, the previous
                // snapshot, possibly null, is kept.
                this.OldZuordnungskriterium = String.Copy(this.Zuordnungskriterium);
            }
            this.BankingViewModel.Menu.Clear();
            // Save is enabled when text is selected or the criterion differs from the snapshot;
            // with "ABC" at activation, unchanged and nothing selected, it stays disabled.
            this.BankingViewModel.Menu.Add(new ELNOVAN.UI.Common.ViewModels.MenuViewModel(BankingLocalization.MenuSave, new RelayCommand(async p => await SaveBuchungsvorlageAsync(), p => !String.IsNullOrEmpty(SelectedText) || this.OldZuordnungskriterium != Zuordnungskriterium)));
        }

        #region Methods
        private async Task SaveBuchungsvorlageAsync() {
            this.BankingViewModel.IsBusy = true;
            try
            {

            // With no template, nothing is saved and only the busy flag toggles.
            if (this.BuchungVorlage != null) {
                // A selection wins over the criterion and is wrapped as a regex group, so "Miete"
                // becomes "(Miete)"; if neither applies, the Regex is left as it is but the
                // template is still saved.
                if (!String.IsNullOrEmpty(SelectedText)) {
                    this.BuchungVorlage.Regex = "(" + SelectedText + ")";
                } else if (this.OldZuordnungskriterium != Zuordnungskriterium) {
                    this.BuchungVorlage.Regex = Zuordnungskriterium;
                }

                Cashbook cashbook = new Cashbook();
                // The save runs on a thread-pool task so the UI thread is not blocked, and it
                // returns a template.
                var result = await Task.Run(() => cashbook.SaveBookingTemplate(this.BuchungVorlage, SecurityUserCache.Current));
                if (result.HasErrors) {
                    // The returned template replaces the bound one, so bindings see what the save
                    // sent back.
                    this.BuchungVorlage = result;
                    DialogService.Current.Alert(BankingLocalization.ErrorBookingTemplateDescription, BankingLocalization.ErrorBookingTemplateTitle);
                } else {
                    // Both caches are emptied so they no longer hold template lists from before
                    // the save.
                    AccountsCache.AllBookingTemplates.Clear();
                    AccountsCache.AllBookingTemplatesWithRegex.Clear();
                    new EditTransactionCommand(this.BankingViewModel.KontoabgleichViewModel).Execute(null);
                }

            }
            }
            finally
            {
                // Runs even when the save throws, so busy never stays set.
                this.BankingViewModel.IsBusy = false;
            }
        }
        #endregion
    }
    public class KontoabgleichEditBookingTemplateViewModel : KontoabgleichBookingTemplateViewModelBase
    {
        #region Fields
        private bool _isNewBookingTemplate;

        #endregion
        public KontoabgleichEditBookingTemplateViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {

        }

        
        public override bool IsNewBookingTemplate
        {
            get { return false; }
        }
        public override void Activated()
        {
            base.Activated();
            if (this.BuchungVorlage != null)
            {
                // Re-read on every activation, so edits made before a re-activation are
                // overwritten.
                this.Zuordnungskriterium = this.BuchungVorlage.Regex;
            }
            this.BankingViewModel.Menu.Clear();
            // Save looks at the template's stored Regex, not at Zuordnungskriterium, and Cancel
            // switches to BookTransaction without saving.
            this.BankingViewModel.Menu.Add(new ELNOVAN.UI.Common.ViewModels.MenuViewModel(BankingLocalization.MenuSave, new RelayCommand(async p => await SaveBuchungsvorlageAsync(), p => this.BuchungVorlage != null && !string.IsNullOrEmpty(this.BuchungVorlage.Regex))));
            this.BankingViewModel.Menu.Add(new ELNOVAN.UI.Common.ViewModels.MenuViewModel(BankingLocalization.MenuCancel, new RelayCommand(p => { this.BankingViewModel.BankingViewType = BankingViewType.BookTransaction; })));
        }

        #region Methods
        private async Task SaveBuchungsvorlageAsync()
        {
            this.BankingViewModel.IsBusy = true;
            try
            {
            if (this.BuchungVorlage != null)
            {
                Cashbook cashbook = new Cashbook();
                // The criterion is always written back, even when it is unchanged or empty.
                this.BuchungVorlage.Regex = Zuordnungskriterium;
                var result = await Task.Run(() => cashbook.SaveBookingTemplate(this.BuchungVorlage, SecurityUserCache.Current));
                if (result.HasErrors)
                {
                    this.BuchungVorlage = result;
                    DialogService.Current.Alert(BankingLocalization.ErrorBookingTemplateDescription, BankingLocalization.ErrorBookingTemplateTitle);
                }
                else
                {
                    AccountsCache.AllBookingTemplates.Clear();
                    AccountsCache.AllBookingTemplatesWithRegex.Clear();
                    new EditTransactionCommand(this.BankingViewModel.KontoabgleichViewModel).Execute(null);
                }

            }
            }
            finally
            {
                this.BankingViewModel.IsBusy = false;
            }
        }
        #endregion
    }
}
