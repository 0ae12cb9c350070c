using ELNOVAN.Common;
using ELNOVAN.CP.Accounting;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.Services.CostUnitInformation;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ELNOVAN.UI.Cashbook.ViewModels.CostUnitInformation
{
	/// <summary>
	/// ViewModel for <see cref="ELNOVAN.UI.Cashbook.Views.CostUnitInformation.CostUnitInformationView"/>.
	/// </summary>
	public class CostUnitInformationViewModel : BaseViewModel
	{
		#region Fields

		private ICostUnitInformationService costUnitInformationService;
		private CashbookViewModel cashbookViewModel;
		private Kostenkonto costUnit;
		private Sachkonto nominalAccount;
		private List<WinBizBuchung> accountingDataList = new List<WinBizBuchung>();
		private decimal difference;
		private decimal profitFinacialAccounts;
		private decimal balanceCostUnits;

		#endregion Fields

		#region Properties


		/// <summary>
		/// List of cost units.
		/// </summary>
		public ObservableCollection<Kostenkonto> CostUnits { get; } = new ObservableCollection<Kostenkonto>();

		/// <summary>
		/// List of nominal accounts.
		/// </summary>
		public ObservableCollection<Sachkonto> NominalAccounts { get; } = new ObservableCollection<Sachkonto>();

		/// <summary>
		/// Unfiltered list of nominal accounts.
		/// </summary>
		public List<Sachkonto> UnfilteredNominalAccountList { get; } = new List<Sachkonto>();

		/// <summary>
		/// List of all accounting data for this cost unit information.
		/// </summary>
		public List<WinBizBuchung> UnfilteredAccountingDataList { get; } = new List<WinBizBuchung>();

		/// <summary>
		/// Parent <see cref="CashbookViewModel"/>.
		/// </summary>
		public CashbookViewModel CashbookViewModel
		{
			get => cashbookViewModel;
			private set => Set(ref cashbookViewModel, value);
		}

		/// <summary>
		/// Service for getting information about cost units.
		/// </summary>
		public ICostUnitInformationService CostUnitInformationService
		{
			get => costUnitInformationService;
			private set => Set(ref costUnitInformationService, value);
		}

		/// <summary>
		/// Currently choosen cost unit.
		/// </summary>
		public Kostenkonto CostUnit
		{
			get => costUnit;
			set => Set(ref costUnit, value);
		}

		/// <summary>
		/// Currently choosen nominal account.
		/// </summary>
		public Sachkonto NominalAccount
		{
			get => nominalAccount;
			set => Set(ref nominalAccount, value);
		}

		/// <summary>
		/// Filtered list of accounting data by <see cref="CostUnit"/> and <see cref="NominalAccount"/>.
		/// </summary>
		public List<WinBizBuchung> AccountingDataList
		{
			get => accountingDataList;
			set => Set(ref accountingDataList, value);
		}

		/// <summary>
		/// Difference between balance of cost units and profit of financial accounts.
		/// </summary>
		public decimal Difference
		{
			get => difference;
			set => Set(ref difference, value);
		}

		/// <summary>
		/// Profit of financial accounts.
		/// </summary>
		public decimal ProfitFinancialAccounts
		{
			get => profitFinacialAccounts;
			set => Set(ref profitFinacialAccounts, value);
		}

		/// <summary>
		/// Balance of cost units.
		/// </summary>
		public decimal BalanceCostUnits
		{
			get => balanceCostUnits;
			set => Set(ref balanceCostUnits, value);
		}

		/// <summary>
		/// Command to decrease position of current cost unit.
		/// </summary>
		public ICommand PreviousCostUnitCommand { get; }

		/// <summary>
		/// Command to increase position of current cost unit.
		/// </summary>
		public ICommand NextCostUnitCommand { get; }

		/// <summary>
		/// Command to decrease position of current nominal account.
		/// </summary>
		public ICommand PreviousNominalAccountCommand { get; }

		/// <summary>
		/// Command to increase position of current nominal account.
		/// </summary>
		public ICommand NextNominalAccountCommand { get; }

		#endregion Properties

		/// <summary>
		/// Initializes a new instance of the <see cref="CostUnitInformationViewModel"/> class.
		/// </summary>
		/// <param name="cashbookViewModel"><see cref="CashbookViewModel"/>.</param>
		public CostUnitInformationViewModel(CashbookViewModel cashbookViewModel)
		{
			CashbookViewModel = cashbookViewModel;

			// The service is created here directly rather than passed in, so every instance reads
			// through WinBizCostUnitInformationService.
			CostUnitInformationService = new WinBizCostUnitInformationService();

			PreviousCostUnitCommand = new RelayCommand(async p => await PreviousCostUnitAsync(), p => CanPreviousCostUnit());
			NextCostUnitCommand = new RelayCommand(async p => await NextCostUnitAsync(), p => CanNextCostUnit());

			PreviousNominalAccountCommand = new RelayCommand(async p => await PreviousNominalAccountAsync(), p => CanPreviousNominalAccount());
			NextNominalAccountCommand = new RelayCommand(async p => await NextNominalAccountAsync(), p => CanNextNominalAccount());
		}

		/// <summary>
		/// Called when this ViewModel is activated.
		/// </summary>
		public override void Activated()
		{
			base.Activated();
			CashbookViewModel.Menu.Clear();

			// The task is not awaited, so Activated returns before data is loaded. Failures are
			// logged inside ActivateAsync.
			ActivateAsync();
		}

		/// <summary>
		/// Asynchronous activating action.
		/// </summary>
		public async Task ActivateAsync()
		{
			// Any exception is logged as a warning and swallowed. Collections filled before the
			// failure keep their partial contents.
			try
			{
				// The busy flag is reset in finally, whether loading succeeds, fails, or canRead
				// is false.
				CashbookViewModel.IsBusy = true;

				log.Info($"Activating cost unit information. User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");

				var canRead = await CostUnitInformationService.CanReadFromAccountingSoftwareAsync();
				log.Debug($"Checking if data can be read from accounting software. Result: {canRead}, User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");

				// When the accounting software cannot be read, all lists and totals keep their
				// previous values and no filter handler is attached.
				if (canRead)
				{
					log.Debug($"Getting cost units. User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");
					var costUnitsList = await CostUnitInformationService.GetCostUnitsAsync();
					log.Debug($"Finished getting cost units. Count: {costUnitsList.Count}, User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");

					CostUnits.Clear();

					// A placeholder with only a Description set stands for "no cost unit filter".
					// It is always at index 0, so the navigation commands treat it as the first
					// position.
					CostUnits.Add(new Kostenkonto { Description = CashbookLocalization.All });
					costUnitsList.ForEach(CostUnits.Add);

					log.Debug($"Getting nominal accounts. User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");
					var nominalAccountList = await CostUnitInformationService.GetNominalAccountsAsync();
					log.Debug($"Finished getting nominal accounts. Count: {nominalAccountList.Count}, User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");

					UnfilteredNominalAccountList.Clear();
					UnfilteredNominalAccountList.AddRange(nominalAccountList);

					log.Debug($"Getting accounting data. User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");
					var accountingData = await CostUnitInformationService.GetAccountingDataAsync();
					log.Debug($"Finished getting accounting data. Count: {accountingData.Count}, User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");

					// AccountingDataList and UnfilteredAccountingDataList end up as two separate
					// lists over the same bookings. Clear/AddRange on the unfiltered list does not
					// touch the list assigned here.
					AccountingDataList = accountingData;
					UnfilteredAccountingDataList.Clear();
					UnfilteredAccountingDataList.AddRange(accountingData);

					NominalAccounts.Clear();

					// A placeholder meaning "no nominal account filter", kept at index 0 like the
					// cost unit placeholder.
					NominalAccounts.Add(new Sachkonto { Description = CashbookLocalization.All });
					// Only accounts that appear as Gegenkonto in at least one booking are offered,
					// ordered by SachkontoNr, as the filter and the rebuilds in OnPropertyChanged
					// match on Gegenkonto.
					UnfilteredNominalAccountList.Where(n => AccountingDataList.Any(a => a.Gegenkonto == n.SachkontoNr)).OrderBy(n => n.SachkontoNr).ForEach(NominalAccounts.Add);

					log.Debug($"Getting fibu soll. User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");
					var fibuSoll = await CostUnitInformationService.GetDebitFinancialAccountingAsync(accountingData);
					log.Debug($"Finished getting fibu soll. Result: {fibuSoll}, User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");

					var fibuHaben = await CostUnitInformationService.GetCreditFinancialAccountingAsync(accountingData);
					log.Debug($"Finished getting fibu haben. Result: {fibuHaben}, User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");

					BalanceCostUnits = await CostUnitInformationService.GetBalanceCostUnitsAsync();
					log.Debug($"Finished getting balance cost units. Result: {BalanceCostUnits}, User: {SecurityUserCache.Current.UserName}, MandantId: {SecurityUserCache.Current.CurrentMandantID}");

					// Profit is credit minus debit. For example, credit 1500 and debit 1200 give a
					// profit of 300. With a cost unit balance of 350, Difference is 350 - 300 =
					// 50.
					ProfitFinancialAccounts = fibuHaben - fibuSoll;
					Difference = BalanceCostUnits - ProfitFinancialAccounts;

					// Selects the "All" placeholder, so every booking is shown at first.
					CostUnit = CostUnits.FirstOrDefault();
					NominalAccount = NominalAccounts.FirstOrDefault();

					// The filter handler is attached only after CostUnit and NominalAccount get
					// their initial values, so those assignments do not trigger filtering. It is
					// attached on every successful activation, and Deactivated removes one
					// subscription each time.
					this.PropertyChanged += OnPropertyChanged;
				}
			}
			catch (Exception e)
			{
				log.Warn($"{nameof(CostUnitInformationViewModel)} => Exception occured while activating cost unit information. Message: {e.Message}, StackTrace: {e.StackTrace}");
			}
			finally
			{
				CashbookViewModel.IsBusy = false;
			}
		}

		/// <summary>
		/// Called when this ViewModel is deactivated.
		/// </summary>
		public override void Deactivated()
		{
			base.Deactivated();
			PropertyChanged -= OnPropertyChanged;

		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(CostUnit) || e.PropertyName == nameof(NominalAccount))
			{
				log.Debug($"Filtering data by cost unit {CostUnit?.KostenkontoNr} and nominal account {NominalAccount?.SachkontoNr}");
				// The "All" entry is recognised by its localized Description, not by identity. A
				// real cost unit or account whose description equals CashbookLocalization.All
				// would also disable the filter. A new cost unit resets the nominal account to "All"
				// below, so the old account does not narrow its bookings.
				AccountingDataList = UnfilteredAccountingDataList.Where(a =>
					(CostUnit == null || CostUnit?.Description == CashbookLocalization.All || a.Kostenträger == CostUnit.KostenkontoNr)
					&& (e.PropertyName == nameof(CostUnit) || NominalAccount == null || NominalAccount?.Description == CashbookLocalization.All || a.Gegenkonto == NominalAccount.SachkontoNr)).ToList();
				log.Debug($"Finished filtering data by cost unit {CostUnit?.KostenkontoNr} and nominal account {NominalAccount?.SachkontoNr}. Count: {AccountingDataList.Count}");
			}

			if (e.PropertyName == nameof(CostUnit))
			{
				log.Debug($"Filtering nominal accounts by cost unit {CostUnit?.KostenkontoNr}");

				NominalAccounts.Clear();

				NominalAccounts.Add(new Sachkonto { Description = CashbookLocalization.All });
				// Nominal accounts are rebuilt from AccountingDataList, which the filter above has
				// just narrowed by the new cost unit alone. The cost unit test inside the lambda
				// repeats that filter.
				UnfilteredNominalAccountList.Where(n => AccountingDataList.Any(a => ((CostUnit == null || CostUnit?.Description == CashbookLocalization.All || a.Kostenträger == CostUnit.KostenkontoNr) &&
					a.Gegenkonto == n.SachkontoNr)))
					.OrderBy(n => n.SachkontoNr).ForEach(NominalAccounts.Add);

				// The handler is detached so the reset to the "All" entry does not re-enter this
				// method. AccountingDataList, filtered by the cost unit alone, already matches it.
				PropertyChanged -= OnPropertyChanged;
				NominalAccount = NominalAccounts.FirstOrDefault();
				PropertyChanged += OnPropertyChanged;
				log.Debug($"Finished filtering nominal accounts by cost unit {CostUnit?.KostenkontoNr}. Count: {NominalAccounts.Count}");

			}
		}

		/// <summary>
		/// IndexOf returns -1 when CostUnit is not in the list, for example null. The command is
		/// then disabled here, but CanNextCostUnit stays enabled and moves to index 0.
		/// </summary>
		private bool CanPreviousCostUnit() => CostUnits.IndexOf(CostUnit) > 0;

		private async Task PreviousCostUnitAsync()
		{
			// Changing CostUnit raises PropertyChanged, which refilters the bookings and resets
			// NominalAccount to "All".
			CostUnit = CostUnits[CostUnits.IndexOf(CostUnit) - 1];
		}

		private bool CanNextCostUnit() => CostUnits.IndexOf(CostUnit) < CostUnits.Count - 1;

		private async Task NextCostUnitAsync()
		{
			CostUnit = CostUnits[CostUnits.IndexOf(CostUnit) + 1];
		}

		private bool CanPreviousNominalAccount() => NominalAccounts.IndexOf(NominalAccount) > 0;

		private async Task PreviousNominalAccountAsync()
		{
			NominalAccount = NominalAccounts[NominalAccounts.IndexOf(NominalAccount) - 1];
		}

		/// <summary>
		/// With only the "All" entry present, Count - 1 is 0, so both nominal account commands are
		/// disabled.
		/// </summary>
		private bool CanNextNominalAccount() => NominalAccounts.IndexOf(NominalAccount) < NominalAccounts.Count - 1;

		private async Task NextNominalAccountAsync()
		{
			NominalAccount = NominalAccounts[NominalAccounts.IndexOf(NominalAccount) + 1];
		}

		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
