/*
 * View model for a dialog that edits one booking, built on AccountViewModelBase. Activated resets
 * the totals, fills the account, cost unit, VAT code and booking template lists from
 * AccountsCache, and subscribes to changes of the security user and its current mandant. It then
 * defines the account entry kinds, computes the balance and finally runs the base activation.
 * SaveAsync stores CurrentAccountEntry through Accounting and returns true only when the saved
 * result has no errors, so the caller knows whether the dialog may close.
 */
using System;
using System.Threading.Tasks;
using System.Reflection;

using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Common.Cache;

using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Extensions;

using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Cashbook;


using log4net;


namespace ELNOVAN.UI.Controlling.ViewModels.CollectiveCorrections
{
	public class EditSingleBookingDialogViewModel : AccountViewModelBase<Buchung, ControllingViewModel>
	{
		private ControllingViewModel controllingViewModel;
		private bool isBusy;
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		public EditSingleBookingDialogViewModel(ControllingViewModel controllingViewModel)
			: base(controllingViewModel)
		{
			this.ControllingViewModel = controllingViewModel;
		}

		public ControllingViewModel ControllingViewModel
		{
			get
			{
				return controllingViewModel;
			}
			private set
			{
				this.Set(ref controllingViewModel, value);
			}
		}

		/// <summary>
		/// The payment grid is always hidden in this dialog, whatever the base class would show.
		/// </summary>
		public override bool IsPaymentGridVisible
		{
			get
			{
				return false;
			}
		}

		public bool IsBusy
		{
			get
			{
				return isBusy;
			}
			set
			{
				Set(ref isBusy, value);
			}
		}

		public override async void Activated()
		{
			// Every activation starts from a zero CHF total and a full-year balance view.
			TotalAmountChf = decimal.Zero;
			SaldoViewType = SaldoViewType.FullYear;

			// The booking template and VAT clearing commands, and the new-template option, are set
			// up only when the module view model and its menu exist.
			if (ModuleViewModel != null && ModuleViewModel.Menu != null)
			{
				ShowBookingTemplatesCommand = new RelayCommand(
					 (p) =>
					 {
						  // Soll and Haben are kept before the template dialog opens and written
						  // back afterwards, so picking a template keeps the amounts already
						  // entered.
						  decimal? sollOld = CurrentBooking?.Soll;
						  decimal? habenOld = CurrentBooking?.Haben;
						  decimal? steuerBetragOld = CurrentBooking?.SteuerBetrag;

						  IsBookingTemplateDialogShown = true;
						  DialogService.Current.SelectBookingTemplate(this, CurrentAccountEntry.Buchungstext);
						  IsBookingTemplateDialogShown = false;

						  if (CurrentBooking != null)
						  {
							  CurrentBooking.Soll = sollOld;
							  CurrentBooking.Haben = habenOld;
						  }
					 });

				ClearVatSelectionCommand = new RelayCommand(
					 (o) =>
					 {
						 SelectedVat = null;
					 });

				IsNewBookingTemplateVisible = true;
			}

			// Each list is cleared before it is refilled, so a repeated activation does not add
			// duplicate entries.
			AllAccounts.Clear();
			AccountsCache.AllActiveNominalAccounts.ForEach(n => { AllAccounts.Add(n); });

			AllCostUnits.Clear();
			AccountsCache.AllActiveCostUnits.ForEach(n => { AllCostUnits.Add(n); });

			AllVatCodes.Clear();
			AccountsCache.AllActiveVatCodes.ForEach(n => { AllVatCodes.Add(n); });

			AllBookingTemplates.Clear();
			AccountsCache.AllBookingTemplates.ForEach(n => { AllBookingTemplates.Add(n); });

			SecurityUserCache.Current.PropertyChanged += OnSecurityUserPropertyChanged;
			SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged;

			CanEditBookingDate = true;
			FinishedEditing += OnFinishedEditing;

			AccountEntryKinds.Clear();
			// Each kind matches a booking when either the account flag or the title flag of that
			// category is set; SelectCurrentAccountEntryKind then chooses among these five kinds.
			AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Unspecified, CommonLocalization.AccountEntryTypeUnspecified, s => s.IsKontoUnbestimmt || s.IsTitleUnbestimmt));
			AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.EarningsExpenses, CommonLocalization.AccountEntryTypeEarningsExpenses, s => s.IsKontoErfolg || s.IsTitleErfolg));
			AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.PrivateExpenses, CommonLocalization.AccountEntryTypePrivateExpenses, s => s.IsKontoPrivat || s.IsTitlePrivat));
			AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.FinancialTransactions, CommonLocalization.AccountEntryTypeFinancialTransactions, s => s.IsKontoFinanz || s.IsTitleFinanz));
			AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Investigations, CommonLocalization.AccountEntryTypeInvestigations, s => s.IsKontoInvestition || s.IsTitleInvestition));
			SelectCurrentAccountEntryKind();

			await CalculateBalanceAsync();

			try
			{
				var cashBook = new ELNOVAN.CP.Cashbook.Cashbook();
				// The total balance for the current mandant, up to the end of the accounting
				// period, is computed on a worker thread for the financial account's number. If it
				// fails, only a warning is logged and TotalBalance keeps its previous value.
				TotalBalance = await Task.Run(
				   () => cashBook.GetTotalBalanceAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current.CurrentAccountingDateEnd, FinancialAccount.SachkontoNr));
			}
			catch (Exception e)
			{
				log.Warn("Could not update total balance. Message: " + e.Message + ", StackTrace: " + e.StackTrace);
			}

			// Update the vat combo box again, because it may be disabled (if the booking account is nominal account), which is not shown by default
			OnPropertyChanged("ShowVatCode");

			// The base activation runs last, after all local state is prepared.
			base.Activated();
		}
		
		public async Task<bool> SaveAsync()
		{
			try
			{
				// IsBusy stays true for the whole save and is reset in the finally block on
				// success, error or exception.
				this.IsBusy = true;

				var accountingInstance = new Accounting();
				var savedBooking = await accountingInstance.SaveAccountEntryAsync(
					CurrentAccountEntry,
					SecurityUserCache.Current,
					ShowAccountKind, ShowCostUnit, ShowVatCode, false);

				// Only close window when the save operation is successful
				var result = !savedBooking.HasErrors;

				// A result without errors returns true, so the caller can close the dialog.
				if (result)
				{
					return true;
				}
				else
				{
					// Update all changes done in CurrentBooking. This is important since the new account entry may be the same
					// as before => BindableBase.OnPropertyChanged checks if the property has really changed and does not invoke
					// the event when nothing changed. Therefore we would loose the changes done in CurrentBooking.
					SetCurrentAccountEntry(savedBooking);
				}

				return false;
			}
			catch (Exception e)
			{
				log.Warn("Exception occured while saving single booking. Message: " + e.Message + ", StackTrace: " + e.StackTrace);
				// An exception is logged and reported as false, so the dialog stays open.
				return false;
			}
			finally
			{
				this.IsBusy = false;
			}
		}

		/// <summary>
		/// Switching to another booking after a save does nothing in this dialog.
		/// </summary>
		protected override void SaveAndSwitchBooking() { }
	}
}
