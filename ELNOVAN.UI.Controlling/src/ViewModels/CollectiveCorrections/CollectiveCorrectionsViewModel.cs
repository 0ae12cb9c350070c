/*
 * Backs a screen for correcting many accounting entries of the current accounting period in one
 * grid. Activated loads cached master data and the period's entries into AccountingEntries, then
 * PrepareFilters builds account, contra-account, cost-unit and VAT filter lists from the values
 * those entries actually use. Choosing one filter makes ShrinkFilters narrow the other lists to
 * values that occur alongside it, and choosing an account also runs CalculateBalanceAsync to fill
 * running and daily balances. InitNewBuchungAsync prefills a new row, StartEditingBusinessObject
 * attaches a handler that fills VAT and cost-unit defaults while a row is edited, and
 * SaveBookingAsync persists a row and swaps the saved object into the list. Bulk edit and bulk
 * delete act on SelectedBookings and reload all entries afterwards, which rebuilds the filters.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Cashbook;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Helper;
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Controlling.Commands;
using ELNOVAN.UI.Controlling.ViewModels.Common;
using ELNOVAN.UI.Controlling.Views.CollectiveCorrections;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Telerik.ReportViewer.Common;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace ELNOVAN.UI.Controlling.ViewModels.CollectiveCorrections
{
	/// <summary>
	/// ControllingViewModel comes from the base class and supplies the busy flag and the menu that
	/// Activated fills.
	/// </summary>
	public class CollectiveCorrectionsViewModel : ControllingViewModelBase
	{
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		private Sachkonto selectedFilterAccount;

		private Sachkonto selectedFilterContraAccount;

		private Kostenkonto selectedFilterCostUnit;

		private Mehrwertsteuer selectedFilterVatCode;

		private DateTime minFilterDate;

		private DateTime maxFilterDate;

		private DateTime fromFilterDate;

		private DateTime toFilterDate;

		/// <summary>
		/// True only while one specific account is chosen in the account filter. OnPropertyChanged
		/// sets it.
		/// </summary>
		private bool showSaldo;

		/// <summary>
		/// Assigned from outside through the Grid property. NewCommand, export, sorting and the
		/// selection commands all dereference it, so they need it to be set first.
		/// </summary>
		private RadGridView grid;

		/// <summary>
		/// Holds the label of the sort button. It also acts as the toggle state that ChangeGridView
		/// reads to decide which sort order to apply next.
		/// </summary>
		private string sortButtonText;

		/// <summary>
		/// Guards ShrinkFilters against re-entry. ShrinkFilters sets filter selections, and those
		/// changes can lead back into ShrinkFilters through OnPropertyChanged.
		/// </summary>
		private bool shrinkInProgress;

		/// <summary>
		/// Rows shown in the grid. It holds the period's entries minus those with BuchungsVorgang
		/// Saldovortrag. SaveBookingAsync replaces single items in place, and
		/// LoadAccountEntriesAsync refills the whole list.
		/// </summary>
		public ObservableCollection<Buchung> AccountingEntries { get; } = new ObservableCollection<Buchung>();

		/// <summary>
		/// Active master data copied from AccountsCache in Activated. PrepareFilters and
		/// BuchungPropertyChanged use these lists to turn stored numbers back into objects.
		/// </summary>
		public ObservableCollection<Sachkonto> AllAccounts { get; } = new ObservableCollection<Sachkonto>();

		public ObservableCollection<Kostenkonto> AllCostUnits { get; } = new ObservableCollection<Kostenkonto>();

		public ObservableCollection<Mehrwertsteuer> AllVatCodes { get; } = new ObservableCollection<Mehrwertsteuer>();

		/// <summary>
		/// Filter lists bound to the UI, possibly narrowed by ShrinkFilters. After PrepareFilters,
		/// the first item of each list is a placeholder whose number is the localized "all" text.
		/// </summary>
		public ObservableCollection<Sachkonto> AllFilterAccounts { get; } = new ObservableCollection<Sachkonto>();

		public ObservableCollection<Sachkonto> AllFilterContraAccounts { get; } = new ObservableCollection<Sachkonto>();

		public ObservableCollection<Kostenkonto> AllFilterCostUnits { get; } = new ObservableCollection<Kostenkonto>();

		public ObservableCollection<Mehrwertsteuer> AllFilterVatCodes { get; } = new ObservableCollection<Mehrwertsteuer>();

		/// <summary>
		/// Full filter lists as built by the last PrepareFilters. ShrinkFilters always rebuilds the
		/// narrowed lists from these, so a filter that was narrowed can widen again.
		/// </summary>
		public ObservableCollection<Sachkonto> AllFilterAccountsUnshrinked { get; } = new ObservableCollection<Sachkonto>();

		public ObservableCollection<Sachkonto> AllFilterContraAccountsUnshrinked { get; } = new ObservableCollection<Sachkonto>();

		public ObservableCollection<Kostenkonto> AllFilterCostUnitsUnshrinked { get; } = new ObservableCollection<Kostenkonto>();

		public ObservableCollection<Mehrwertsteuer> AllFilterVatCodesUnshrinked { get; } = new ObservableCollection<Mehrwertsteuer>();

		/// <summary>
		/// Target of bulk edit and bulk delete. StartEditingBusinessObject and UnselectAllCommand
		/// clear it.
		/// </summary>
		public ObservableCollection<Buchung> SelectedBookings { get; } = new ObservableCollection<Buchung>();

		public ObservableCollection<BuchungVorlage> AllBookingTemplates { get; } = new ObservableCollection<BuchungVorlage>();

		/// <summary>
		/// Builds a new collection on every read. Each binding gets its own snapshot of the
		/// accounts flagged IsKontoFinanz or IsTitleFinanz, and additions to that snapshot do not
		/// reach AllAccounts.
		/// </summary>
		public ObservableCollection<Sachkonto> AllFinancialAccounts
		{
			get
			{
				return new ObservableCollection<Sachkonto>((from a in AllAccounts
				where a.IsKontoFinanz || a.IsTitleFinanz
				select a).ToList());
			}
		}

		public Sachkonto SelectedFilterAccount
		{
			get
			{
				return selectedFilterAccount;
			}
			set
			{
				Set<Sachkonto>(() => SelectedFilterAccount, ref selectedFilterAccount, value);
			}
		}

		public Sachkonto SelectedFilterContraAccount
		{
			get
			{
				return selectedFilterContraAccount;
			}
			set
			{
				Set<Sachkonto>(() => SelectedFilterContraAccount, ref selectedFilterContraAccount, value);
			}
		}

		public Kostenkonto SelectedFilterCostUnit
		{
			get
			{
				return selectedFilterCostUnit;
			}
			set
			{
				Set<Kostenkonto>(() => SelectedFilterCostUnit, ref selectedFilterCostUnit, value);
			}
		}

		public Mehrwertsteuer SelectedFilterVat
		{
			get
			{
				return selectedFilterVatCode;
			}
			set
			{
				Set<Mehrwertsteuer>(() => SelectedFilterVat, ref selectedFilterVatCode, value);
			}
		}

		/// <summary>
		/// Activated sets Min/Max and From/To to the bounds of the current accounting period.
		/// LoadAccountEntriesAsync reads the period from SecurityUserCache directly, not from these
		/// properties.
		/// </summary>
		public DateTime MinFilterDate
		{
			get
			{
				return minFilterDate;
			}
			set
			{
				Set(ref minFilterDate, value, false, "MinFilterDate");
			}
		}

		public DateTime MaxFilterDate
		{
			get
			{
				return maxFilterDate;
			}
			set
			{
				Set(ref maxFilterDate, value, false, "MaxFilterDate");
			}
		}

		public DateTime FromFilterDate
		{
			get
			{
				return fromFilterDate;
			}
			set
			{
				Set(ref fromFilterDate, value, false, "FromFilterDate");
			}
		}

		public DateTime ToFilterDate
		{
			get
			{
				return toFilterDate;
			}
			set
			{
				Set(ref toFilterDate, value, false, "ToFilterDate");
			}
		}

		/// <summary>
		/// Read live from the current mandant and has no backing field. Activated therefore raises
		/// change notifications for it and for ShowCostUnit by hand.
		/// </summary>
		public bool ShowVatCode
		{
			get
			{
				return SecurityUserCache.Current.CurrentMandant.ShowVatCode;
			}
		}

		public bool ShowCostUnit
		{
			get
			{
				return SecurityUserCache.Current.CurrentMandant.ShowCostUnit;
			}
		}

		public bool ShowSaldo
		{
			get
			{
				return showSaldo;
			}
			set
			{
				Set(ref showSaldo, value, false, "ShowSaldo");
			}
		}

		public RadGridView Grid
		{
			get
			{
				return grid;
			}
			set
			{
				Set(ref grid, value, false, "Grid");
			}
		}

		public string SortButtonText
		{
			get
			{
				return sortButtonText;
			}
			set
			{
				Set(ref sortButtonText, value, false, "SortButtonText");
			}
		}

		/// <summary>
		/// The eight Previous/Next commands step through the currently narrowed filter lists. Their
		/// CanExecute predicates compare the selection's index with the list bounds.
		/// </summary>
		public ICommand PreviousCostUnitCommand { get; }

		public ICommand NextCostUnitCommand { get; }

		public ICommand PreviousAccountCommand { get; }

		public ICommand NextAccountCommand { get; }

		public ICommand PreviousContraAccountCommand { get; }

		public ICommand NextContraAccountCommand { get; }

		public ICommand PreviousVatCommand { get; }

		public ICommand NextVatCommand { get; }

		public ICommand EditMultipleBookingsCommand { get; }

		public ICommand DeleteMultipleBookingsCommand { get; private set; }

		public ICommand ChangeViewCommand { get; private set; }

		public ICommand SelectAllCommand { get; }

		public ICommand UnselectAllCommand { get; }

		public ICommand InvertSelectionCommand { get; }

		public ICommand NewCommand { get; }

		/// <summary>
		/// Each command wraps one private method. The async ones are awaited inside the delegate,
		/// and exceptions that escape them are not caught here.
		/// </summary>
		public CollectiveCorrectionsViewModel(ControllingViewModel controllingViewModel)
			: base(controllingViewModel)
		{
			PreviousCostUnitCommand = new RelayCommand(async delegate(object p)
			{
				await PreviousCostUnitAsync();
			}, (object p) => CanPreviousCostUnit());
			NextCostUnitCommand = new RelayCommand(async delegate(object p)
			{
				await NextCostUnitAsync();
			}, (object p) => CanNextCostUnit());
			PreviousContraAccountCommand = new RelayCommand(async delegate(object p)
			{
				await PreviousContraAccountAsync();
			}, (object p) => CanPreviousContraAccount());
			NextContraAccountCommand = new RelayCommand(async delegate(object p)
			{
				await NextContraAccountAsync();
			}, (object p) => CanNextContraAccount());
			PreviousAccountCommand = new RelayCommand(async delegate(object p)
			{
				await PreviousAccountAsync();
			}, (object p) => CanPreviousAccount());
			NextAccountCommand = new RelayCommand(async delegate(object p)
			{
				await NextAccountAsync();
			}, (object p) => CanNextAccount());
			PreviousVatCommand = new RelayCommand(async delegate(object p)
			{
				await PreviousVatAsync();
			}, (object p) => CanPreviousVat());
			NextVatCommand = new RelayCommand(async delegate(object p)
			{
				await NextVatAsync();
			}, (object p) => CanNextVat());
			EditMultipleBookingsCommand = new RelayCommand(async delegate(object p)
			{
				await EditMultipleBookingsAsync();
			}, (object p) => CanEditMultipleBookingsAsync());
			DeleteMultipleBookingsCommand = new RelayCommand(async delegate(object p)
			{
				await DeleteMultipleBookingsAsync();
			}, (object p) => CanDeleteMultipleBookingsAsync());
			ChangeViewCommand = new RelayCommand(delegate
			{
				ChangeGridView();
			}, null);
			SelectAllCommand = new RelayCommand(delegate
			{
				SelectAll();
			}, null);
			UnselectAllCommand = new RelayCommand(delegate
			{
				SelectedBookings.Clear();
			}, null);
			InvertSelectionCommand = new RelayCommand(delegate
			{
				InvertSelection();
			}, null);
			// Starts a new-row insert on the Telerik grid. Grid must already be set when this
			// command runs.
			NewCommand = new RelayCommand(delegate
			{
				((GridViewDataControl)Grid).BeginInsert();
			}, null);
		}

		/// <summary>
		/// Setup order matters here. The caches are loaded before their contents are copied, the
		/// entries are loaded before the menu is built, and the property handler is attached last.
		/// The method is async void, so callers cannot await it; the busy flag brackets the whole
		/// run.
		/// </summary>
		public override async void Activated()
		{
			try
			{
				base.Activated();
				ControllingViewModel.IsBusy = true;
				SortButtonText = CommonLocalization.TransactionView;
				// Each LoadAllActive call fills AccountsCache. The Clear/ForEach pairs below copy
				// from that cache, so they must run after the awaits.
				await CacheHelper.LoadAllActiveNominalAccountsAsync();
				await CacheHelper.LoadAllActiveCostUnitsAsync();
				await CacheHelper.LoadAllActiveVatCodesAsync();
				AllAccounts.Clear();
				AccountsCache.AllActiveNominalAccounts.ForEach(AllAccounts.Add);
				AllCostUnits.Clear();
				AccountsCache.AllActiveCostUnits.ForEach(AllCostUnits.Add);
				AllVatCodes.Clear();
				AccountsCache.AllActiveVatCodes.ForEach(AllVatCodes.Add);
				await CacheHelper.LoadAllActiveBookingTemplatesAsync();
				AllBookingTemplates.Clear();
				AccountsCache.AllBookingTemplates.ForEach(AllBookingTemplates.Add);
				MinFilterDate = SecurityUserCache.Current.CurrentAccountingDateBegin;
				MaxFilterDate = SecurityUserCache.Current.CurrentAccountingDateEnd;
				FromFilterDate = SecurityUserCache.Current.CurrentAccountingDateBegin;
				ToFilterDate = SecurityUserCache.Current.CurrentAccountingDateEnd;
				// This first load runs before OnPropertyChanged is attached, so the filter
				// selections set by PrepareFilters do not yet trigger narrowing or balance
				// calculation.
				await LoadAccountEntriesAsync();
				// The menu is cleared first so that activating the screen again does not add
				// duplicate items.
				ControllingViewModel.Menu.Clear();
				ControllingViewModel.Menu.Add(new MenuViewModel(CommonLocalization.EditMultipleBookings, EditMultipleBookingsCommand, null, false, false, false));
				ControllingViewModel.Menu.Add(new MenuViewModel(CommonLocalization.DeleteMultipleBookings, DeleteMultipleBookingsCommand, null, false, false, false));
				MenuViewModel selectionMenu = new MenuViewModel(CommonLocalization.Selection, null, null, false, false, false);
				selectionMenu.SubItems.Add(new MenuViewModel(CommonLocalization.SelectAll, SelectAllCommand, "Ctrl + A", false, false, false));
				selectionMenu.SubItems.Add(new MenuViewModel(CommonLocalization.DeselectAll, UnselectAllCommand, "Ctrl + U", false, false, false));
				selectionMenu.SubItems.Add(new MenuViewModel(CommonLocalization.InvertSelection, InvertSelectionCommand, "Ctrl + I", false, false, false));
				ControllingViewModel.Menu.Add(selectionMenu);
				ControllingViewModel.Menu.Add(new MenuViewModel(CommonLocalization.ExportAsExcelFile, new RelayCommand(async delegate(object p)
				{
					await ExportAsExcelAsync();
				}, null), null, false, false, false));
				// These values depend on the current mandant and showSaldo, which can differ
				// between activations, so bindings are told to re-read them.
				OnPropertyChanged("ShowCostUnit");
				OnPropertyChanged("ShowSaldo");
				OnPropertyChanged("ShowVatCode");
				// Attached on every activation. Deactivated detaches it so the handler does not
				// end up attached twice.
				PropertyChanged += OnPropertyChanged;
			}
			catch (Exception ex)
			{
				// Failures are only logged. The screen stays open with whatever was loaded before
				// the exception, and the finally block still clears the busy flag.
				CollectiveCorrectionsViewModel.log.Warn("Exception occured while activating collective correction. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
			}
			finally
			{
				ControllingViewModel.IsBusy = false;
			}
		}

		/// <summary>
		/// Empties the grid and detaches the filter handler that Activated attached. Filter lists
		/// and selections are kept until the next PrepareFilters.
		/// </summary>
		public override void Deactivated()
		{
			base.Deactivated();
			AccountingEntries.Clear();
			base.PropertyChanged -= OnPropertyChanged;
		}

		/// <summary>
		/// Reloads the entries of the current mandant for the period's begin and end dates taken
		/// from the user cache. It then rebuilds every filter list, so any narrowing done by
		/// ShrinkFilters is replaced.
		/// </summary>
		public async Task LoadAccountEntriesAsync()
		{
			List<Buchung> entries = await new ELNOVAN.CP.Cashbook.Cashbook().GetAccountEntriesBySachkontoAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current.CurrentAccountingDateBegin, SecurityUserCache.Current.CurrentAccountingDateEnd, null);
			// Freshly loaded rows count as persisted, so the grid shows them as saved rather than
			// pending.
			entries.ForEach(delegate(Buchung a)
			{
				a.AsyncBookingSavingState = AsyncBookingSavingState.Saved;
			});
			AccountingEntries.Clear();
			// Entries whose BuchungsVorgang is Saldovortrag are left out of the grid. They also
			// take no part in the filters or the balances.
			entries.Where((Buchung a) => a.BuchungsVorgang != BuchungsVorgang.Saldovortrag).ToList().ForEach(AccountingEntries.Add);
			PrepareFilters();
		}

		/// <summary>
		/// Persists one grid row and returns the object that should replace it. On an exception,
		/// the original booking is returned with state SavingFailed instead of a saved copy.
		/// </summary>
		public async Task<Buchung> SaveBookingAsync(Buchung booking)
		{
			try
			{
				CollectiveCorrectionsViewModel.log.Info($"Start saving booking async from grid. Id: {booking?.Id}, Text: {booking?.Buchungstext}, Konto: {booking?.Konto}, Gegenkonto: {booking?.Gegenkonto}");
				((BindableBase)booking).PropertyChanged -= BuchungPropertyChanged;
				// BuchungPropertyChanged was detached on the line above and is not reattached
				// here. The booking stays without it until StartEditingBusinessObject is called
				// again.
				ELNOVAN.CP.Accounting.Accounting acc = new ELNOVAN.CP.Accounting.Accounting();
				booking.AsyncBookingSavingState = AsyncBookingSavingState.Saving;
				bool buchungsdatumChanged = false;
				// A date outside the period keeps its month and day but takes the period's start
				// year. For example, the 15th of month 3 in another year becomes the 15th of month
				// 3 in the start year. A null date compares false with both bounds and is passed
				// on unchanged.
				if (booking.Buchungsdatum < SecurityUserCache.Current.CurrentAccountingDateBegin || booking.Buchungsdatum > SecurityUserCache.Current.CurrentAccountingDateEnd)
				{
					int year = SecurityUserCache.Current.CurrentAccountingDateBegin.Year;
					int month = booking.Buchungsdatum.HasValue ? booking.Buchungsdatum.Value.Month : 1;
					int day = booking.Buchungsdatum.HasValue ? booking.Buchungsdatum.Value.Day : 1;
					booking.Buchungsdatum = new DateTime(year, month, day);
					buchungsdatumChanged = true;
				}
				// The current mandant's cost-unit and VAT visibility go into the save. The
				// returned object may be a different instance from booking, which is why the list
				// slot is replaced below.
				Buchung result = await acc.SaveAccountEntryAsync(booking, SecurityUserCache.Current, false, ShowCostUnit, ShowVatCode, false);
				CollectiveCorrectionsViewModel.log.Info($"Finished saving booking async from grid. Id: {booking?.Id}, Text: {booking?.Buchungstext}, Konto: {booking?.Konto}, Gegenkonto: {booking?.Gegenkonto}, HasErrors: {((BindableBase)booking)?.HasErrors}");
				// Tells the user about the moved date after the save attempt, whether or not the
				// save reported errors.
				if (buchungsdatumChanged)
				{
					DialogService.Current.Alert(CommonLocalization.BookingDateChanged, CommonLocalization.BookingDateChangedTitle, false);
				}
				// Validation errors on the returned object mark the row SavingFailed rather than
				// throwing. The row stays in the grid either way.
				if (((BindableBase)result).HasErrors)
				{
					CollectiveCorrectionsViewModel.log.Warn($"Failed to save booking async from grid. Id: {booking?.Id}, Text: {booking?.Buchungstext}, Konto: {booking?.Konto}, Gegenkonto: {booking?.Gegenkonto}. Errors: {((BindableBase)booking)?.GetAllErrorsAsString()}");
					result.AsyncBookingSavingState = AsyncBookingSavingState.SavingFailed;
				}
				else
				{
					result.AsyncBookingSavingState = AsyncBookingSavingState.Saved;
				}
				// The list is searched for the instance that was passed in. If the grid no longer
				// holds that instance, the result is returned without being put into the list.
				if (AccountingEntries.IndexOf(booking) >= 0)
				{
					CollectiveCorrectionsViewModel.log.Info("Replacing the current item in grid.");
					AccountingEntries[AccountingEntries.IndexOf(booking)] = result;
				}
				// Rebuilds the filters because the save may have added a new account, contra
				// account, cost unit or VAT code to the data.
				PrepareFilters();
				return result;
			}
			catch (Exception ex)
			{
				// Any exception leaves the original booking in the grid, marked as failed.
				CollectiveCorrectionsViewModel.log.Warn("Exception occured while saving booking async from grid. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
				booking.AsyncBookingSavingState = AsyncBookingSavingState.SavingFailed;
				return booking;
			}
		}

		/// <summary>
		/// Prefills a new row from the current filter selections. When the account filter is null,
		/// the null comparison passes and Konto is set to null; when it is the "all" placeholder,
		/// Konto is left alone. Contra account follows the same rule.
		/// </summary>
		public async Task InitNewBuchungAsync(Buchung buchung)
		{
			if (SelectedFilterAccount?.SachkontoNr != CommonLocalization.AllFilteredSollAccounts)
			{
				buchung.Konto = SelectedFilterAccount?.SachkontoNr;
				try
				{
					ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();
					// Asks the accounting layer for the next free document number for this account
					// within the period. Task.Run keeps that synchronous call off the UI thread.
					int nextFreeNumber = await Task.Run(() => accounting.GetNextFreeBelegNummer(SecurityUserCache.Current, buchung.Konto, SecurityUserCache.Current.CurrentAccountingDateBegin, SecurityUserCache.Current.CurrentAccountingDateEnd));
					// Finds the highest document number already in the grid for this account,
					// ordered by BelegnummerSortable, because grid rows may not yet be reflected
					// in the server's answer.
					string lastNumber = (from a in AccountingEntries
					where a.Konto == buchung.Konto
					orderby a.BelegnummerSortable
					select a).LastOrDefault()?.Belegnummer;
					int lastNumberValue;
					// The larger of the two candidates wins. For example, a next free number of 12
					// and a last grid number of "15" give "16". A last number that is not an
					// integer, such as "A-7", gives "12".
					if (int.TryParse(lastNumber, out lastNumberValue))
					{
						buchung.Belegnummer = Math.Max(nextFreeNumber, lastNumberValue + 1).ToString();
					}
					else
					{
						buchung.Belegnummer = nextFreeNumber.ToString();
					}
				}
				catch (Exception)
				{
				}
			}
			// Any failure while fetching numbers is swallowed, leaving Belegnummer unset while
			// Konto is already assigned. The contra account and the editing setup still run.
			if (SelectedFilterContraAccount?.SachkontoNr != CommonLocalization.AllFilteredContraAccounts)
			{
				buchung.Gegenkonto = SelectedFilterContraAccount?.SachkontoNr;
			}
			// Attaches the defaults handler before the user starts typing in the new row.
			StartEditingBusinessObject(buchung);
		}

		/// <summary>
		/// Clears the bulk selection and attaches BuchungPropertyChanged to the booking. Each call
		/// must be matched by EndEditingBusinessObject or by SaveBookingAsync, otherwise the
		/// handler is attached twice and runs twice per change.
		/// </summary>
		public void StartEditingBusinessObject(Buchung booking)
		{
			SelectedBookings.Clear();
			((BindableBase)booking).PropertyChanged += BuchungPropertyChanged;
		}

		public void EndEditingBusinessObject(Buchung booking)
		{
			((BindableBase)booking).PropertyChanged -= BuchungPropertyChanged;
		}

		/// <summary>
		/// Reacts to this view model's own filter-selection changes. An account change also
		/// refreshes ShowSaldo and the balances; the other filters only narrow the lists.
		/// </summary>
		private async void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "SelectedFilterAccount")
			{
				// The "all" placeholder and a null selection both hide the balance columns.
				ShowSaldo = SelectedFilterAccount != null && SelectedFilterAccount.SachkontoNr != CommonLocalization.AllFilteredSollAccounts;
				// Balances are computed before narrowing. ShrinkFilters can reassign the other
				// filter selections, and those changes come back into this handler.
				await CalculateBalanceAsync();
				ShrinkFilters(true, false, false, false);
			}
			else if (e.PropertyName == "SelectedFilterContraAccount" || e.PropertyName == "SelectedFilterCostUnit" || e.PropertyName == "SelectedFilterVat")
			{
				// Only the flag for the filter that changed is true, so ShrinkFilters leaves that
				// list alone and narrows the other three.
				ShrinkFilters(false, e.PropertyName == "SelectedFilterContraAccount", e.PropertyName == "SelectedFilterCostUnit", e.PropertyName == "SelectedFilterVat");
			}
		}

		/// <summary>
		/// Narrows each filter list to values that occur in entries matching the other three
		/// current selections. For example, with entries (4000/1200), (4100/1200) and (4200/1000)
		/// as account/contra pairs, choosing contra 1200 leaves the account list with the "all"
		/// item plus 4000 and 4100. The flags name the list that triggered the call, and that list
		/// is skipped.
		/// </summary>
		private void ShrinkFilters(bool isFilterAccount = false, bool isFilterContraAccount = false, bool isFilterCostUnit = false, bool isFilterVat = false)
		{
			// A nested call made while the lists are being rebuilt returns at once, so only the
			// outermost call rebuilds them.
			if (shrinkInProgress)
			{
				return;
			}
			shrinkInProgress = true;
			// Each query ignores its own filter and applies the other three. A null selection or
			// the "all" placeholder lets every entry through.
			List<string> accountNumbers = (from a in AccountingEntries
			where (SelectedFilterContraAccount == null || SelectedFilterContraAccount.SachkontoNr == CommonLocalization.AllFilteredContraAccounts || SelectedFilterContraAccount.SachkontoNr == a.Gegenkonto) && (SelectedFilterCostUnit == null || SelectedFilterCostUnit.KostenkontoNr == CommonLocalization.AllCostUnits || SelectedFilterCostUnit.KostenkontoNr == a.Kostenträger) && (SelectedFilterVat == null || SelectedFilterVat.Code == CommonLocalization.AllVat || SelectedFilterVat.Code == a.SteuerCode)
			select a.Konto).Distinct().ToList();
			List<string> contraAccountNumbers = (from a in AccountingEntries
			where (SelectedFilterAccount == null || SelectedFilterAccount.SachkontoNr == CommonLocalization.AllFilteredSollAccounts || SelectedFilterAccount.SachkontoNr == a.Konto) && (SelectedFilterCostUnit == null || SelectedFilterCostUnit.KostenkontoNr == CommonLocalization.AllCostUnits || SelectedFilterCostUnit.KostenkontoNr == a.Kostenträger) && (SelectedFilterVat == null || SelectedFilterVat.Code == CommonLocalization.AllVat || SelectedFilterVat.Code == a.SteuerCode)
			orderby a.Gegenkonto
			select a.Gegenkonto).Distinct().ToList();
			List<string> costUnitNumbers = (from a in AccountingEntries
			where (SelectedFilterAccount == null || SelectedFilterAccount.SachkontoNr == CommonLocalization.AllFilteredSollAccounts || SelectedFilterAccount.SachkontoNr == a.Konto) && (SelectedFilterContraAccount == null || SelectedFilterContraAccount.SachkontoNr == CommonLocalization.AllFilteredContraAccounts || SelectedFilterContraAccount.SachkontoNr == a.Gegenkonto) && (SelectedFilterVat == null || SelectedFilterVat.Code == CommonLocalization.AllVat || SelectedFilterVat.Code == a.SteuerCode)
			orderby a.Kostenträger
			select a.Kostenträger).Distinct().ToList();
			List<string> vatCodes = (from a in AccountingEntries
			where (SelectedFilterAccount == null || SelectedFilterAccount.SachkontoNr == CommonLocalization.AllFilteredSollAccounts || SelectedFilterAccount.SachkontoNr == a.Konto) && (SelectedFilterContraAccount == null || SelectedFilterContraAccount.SachkontoNr == CommonLocalization.AllFilteredContraAccounts || SelectedFilterContraAccount.SachkontoNr == a.Gegenkonto) && (SelectedFilterCostUnit == null || SelectedFilterCostUnit.KostenkontoNr == CommonLocalization.AllCostUnits || SelectedFilterCostUnit.KostenkontoNr == a.Kostenträger)
			orderby a.SteuerCode
			select a.SteuerCode).Distinct().ToList();
			// A list is rebuilt only while its own filter is null or "all". A list whose filter
			// already names a specific value keeps its full contents, so the user can still switch
			// to another value.
			if (!isFilterAccount && (SelectedFilterAccount == null || SelectedFilterAccount.SachkontoNr == CommonLocalization.AllFilteredSollAccounts))
			{
				Sachkonto currentSelectedAccount = SelectedFilterAccount;
				AllFilterAccounts.Clear();
				foreach (Sachkonto account in AllFilterAccountsUnshrinked.ToList())
				{
					if (account.SachkontoNr == CommonLocalization.AllFilteredSollAccounts || accountNumbers.Contains(account.SachkontoNr))
					{
						AllFilterAccounts.Add(account);
					}
				}
				// The rebuilt list holds entries from the Unshrinked list, so the previous
				// selection is found again by number and set back.
				SelectedFilterAccount = AllFilterAccounts.Find((Sachkonto a) => a.SachkontoNr == currentSelectedAccount?.SachkontoNr);
			}
			if (!isFilterContraAccount && (SelectedFilterContraAccount == null || SelectedFilterContraAccount.SachkontoNr == CommonLocalization.AllFilteredContraAccounts))
			{
				Sachkonto currentSelectedContraAccount = SelectedFilterContraAccount;
				AllFilterContraAccounts.Clear();
				foreach (Sachkonto contraAccount in AllFilterContraAccountsUnshrinked.ToList())
				{
					if (contraAccount.SachkontoNr == CommonLocalization.AllFilteredContraAccounts || contraAccountNumbers.Contains(contraAccount.SachkontoNr))
					{
						AllFilterContraAccounts.Add(contraAccount);
					}
				}
				SelectedFilterContraAccount = AllFilterContraAccounts.Find((Sachkonto a) => a.SachkontoNr == currentSelectedContraAccount?.SachkontoNr);
			}
			if (!isFilterCostUnit && (SelectedFilterCostUnit == null || SelectedFilterCostUnit.KostenkontoNr == CommonLocalization.AllCostUnits))
			{
				Kostenkonto currentSelectedCostUnit = SelectedFilterCostUnit;
				AllFilterCostUnits.Clear();
				// Entries without a cost unit add null to costUnitNumbers. The NoCostUnitAvailable
				// placeholder stands for them and stays in the list only while such entries
				// remain. VAT codes below use the same rule with NoVatAvailable.
				foreach (Kostenkonto costUnit in AllFilterCostUnitsUnshrinked.ToList())
				{
					if (costUnit.KostenkontoNr == CommonLocalization.AllCostUnits || costUnitNumbers.Contains(costUnit.KostenkontoNr))
					{
						AllFilterCostUnits.Add(costUnit);
					}
					else if (costUnit.KostenkontoNr == CommonLocalization.NoCostUnitAvailable && costUnitNumbers.Contains(null))
					{
						AllFilterCostUnits.Add(costUnit);
					}
				}
				SelectedFilterCostUnit = AllFilterCostUnits.Find((Kostenkonto a) => a.KostenkontoNr == currentSelectedCostUnit?.KostenkontoNr);
			}
			if (!isFilterVat && (SelectedFilterVat == null || SelectedFilterVat.Code == CommonLocalization.AllVat))
			{
				Mehrwertsteuer currentSelectedVat = SelectedFilterVat;
				AllFilterVatCodes.Clear();
				foreach (Mehrwertsteuer vatCode in AllFilterVatCodesUnshrinked.ToList())
				{
					if (vatCode.Code == CommonLocalization.AllVat || vatCodes.Contains(vatCode.Code))
					{
						AllFilterVatCodes.Add(vatCode);
					}
					else if (vatCode.Code == CommonLocalization.NoVatAvailable && vatCodes.Contains(null))
					{
						AllFilterVatCodes.Add(vatCode);
					}
				}
				SelectedFilterVat = AllFilterVatCodes.Find((Mehrwertsteuer a) => a.Code == currentSelectedVat?.Code);
			}
			// Cleared only at the end, after every selection assignment above has raised its
			// notifications.
			shrinkInProgress = false;
		}

		/// <summary>
		/// Fills defaults on a booking that is being edited. A new contra account brings its
		/// default VAT code and cost unit, an amount change recomputes the tax, and a VAT code
		/// change copies that code's type and rate and recomputes the tax.
		/// </summary>
		private void BuchungPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Buchung booking = sender as Buchung;
			if (booking == null)
			{
				return;
			}
			if (e.PropertyName == "Gegenkonto")
			{
				// The contra account is looked up in the active accounts. A number that is not
				// there yields null, and no defaults are applied.
				Sachkonto currentContraAccount = AllAccounts.Find((Sachkonto a) => a.SachkontoNr == booking.Gegenkonto);
				if (!string.IsNullOrEmpty(currentContraAccount?.DefaultSteuerCode))
				{
					Mehrwertsteuer vat = AccountsCache.AllActiveVatCodes.Find((Mehrwertsteuer v) => v.Code == currentContraAccount.DefaultSteuerCode);
					if (vat != null)
					{
						booking.SteuerCode = vat.Code;
						booking.SteuerArt = vat.Art;
						booking.SteuerSatz = vat.Satz;
						// The tax base is Soll when it is positive, otherwise Haben when positive,
						// otherwise 0. For example, Soll null and Haben 119 give a base of 119.
						// Rounding follows the mandant's VatRounding setting.
						booking.SteuerBetrag = VatHelper.CalculateVat(vat, (booking.Soll.HasValue && booking.Soll.Value > 0m) ? booking.Soll.Value : ((!booking.Haben.HasValue || !(booking.Haben.Value > 0m)) ? 0m : booking.Haben.Value), SecurityUserCache.Current.CurrentMandant.VatRounding);
					}
				}
				// Applies only when the contra account has a default cost unit and its KontoNr is
				// among the active nominal accounts. A default number missing from the active cost
				// units sets Kostenträger to null.
				if (!string.IsNullOrEmpty(currentContraAccount?.DefaultKostenkontoNr) && AccountsCache.AllActiveNominalAccounts.Any((Sachkonto n) => n.KontoNr == currentContraAccount.KontoNr))
				{
					Kostenkonto costUnit = AccountsCache.AllActiveCostUnits.Find((Kostenkonto v) => v.KostenkontoNr == currentContraAccount.DefaultKostenkontoNr);
					booking.Kostenträger = costUnit?.KostenkontoNr;
				}
			}
			else if (e.PropertyName == "Soll" || e.PropertyName == "Haben")
			{
				// Without a VAT code there is nothing to recompute. An unknown code leaves
				// SteuerBetrag unchanged.
				if (string.IsNullOrEmpty(booking.SteuerCode))
				{
					return;
				}
				Mehrwertsteuer vat = AccountsCache.AllActiveVatCodes.Find((Mehrwertsteuer v) => v.Code == booking.SteuerCode);
				if (vat != null)
				{
					booking.SteuerBetrag = VatHelper.CalculateVat(vat, (booking.Soll.HasValue && booking.Soll.Value > 0m) ? booking.Soll.Value : ((!booking.Haben.HasValue || !(booking.Haben.Value > 0m)) ? 0m : booking.Haben.Value), SecurityUserCache.Current.CurrentMandant.VatRounding);
				}
			}
			else
			{
				// Any property other than SteuerCode, and an empty code, ends here without
				// changes.
				if (!(e.PropertyName == "SteuerCode") || string.IsNullOrEmpty(booking.SteuerCode))
				{
					return;
				}
				Mehrwertsteuer vat = AccountsCache.AllActiveVatCodes.Find((Mehrwertsteuer v) => v.Code == booking.SteuerCode);
				if (vat != null)
				{
					booking.SteuerArt = vat.Art;
					booking.SteuerSatz = vat.Satz;
					booking.SteuerBetrag = VatHelper.CalculateVat(vat, (booking.Soll.HasValue && booking.Soll.Value > 0m) ? booking.Soll.Value : ((!booking.Haben.HasValue || !(booking.Haben.Value > 0m)) ? 0m : booking.Haben.Value), SecurityUserCache.Current.CurrentMandant.VatRounding);
				}
			}
		}

		/// <summary>
		/// IndexOf returns -1 when the selection is null or not in the list, so Previous is
		/// disabled in that case.
		/// </summary>
		private bool CanPreviousCostUnit()
		{
			return AllFilterCostUnits.IndexOf(SelectedFilterCostUnit) > 0;
		}

		private async Task PreviousCostUnitAsync()
		{
			SelectedFilterCostUnit = AllFilterCostUnits[AllFilterCostUnits.IndexOf(SelectedFilterCostUnit) - 1];
		}

		private bool CanNextCostUnit()
		{
			// From index -1, Next is enabled whenever the list has at least one item and moves to
			// index 0. For example, with 3 items, Next is enabled at indexes -1, 0 and 1.
			return AllFilterCostUnits.IndexOf(SelectedFilterCostUnit) < AllFilterCostUnits.Count - 1;
		}

		private async Task NextCostUnitAsync()
		{
			// Assigning the selection raises the same change that a manual pick does, so narrowing
			// and balances follow. The other Previous/Next pairs below work the same way on their
			// own lists.
			SelectedFilterCostUnit = AllFilterCostUnits[AllFilterCostUnits.IndexOf(SelectedFilterCostUnit) + 1];
		}

		private bool CanPreviousAccount()
		{
			return AllFilterAccounts.IndexOf(SelectedFilterAccount) > 0;
		}

		private async Task PreviousAccountAsync()
		{
			SelectedFilterAccount = AllFilterAccounts[AllFilterAccounts.IndexOf(SelectedFilterAccount) - 1];
		}

		private bool CanNextAccount()
		{
			return AllFilterAccounts.IndexOf(SelectedFilterAccount) < AllFilterAccounts.Count - 1;
		}

		private async Task NextAccountAsync()
		{
			SelectedFilterAccount = AllFilterAccounts[AllFilterAccounts.IndexOf(SelectedFilterAccount) + 1];
		}

		private bool CanPreviousContraAccount()
		{
			return AllFilterContraAccounts.IndexOf(SelectedFilterContraAccount) > 0;
		}

		private async Task PreviousContraAccountAsync()
		{
			SelectedFilterContraAccount = AllFilterContraAccounts[AllFilterContraAccounts.IndexOf(SelectedFilterContraAccount) - 1];
		}

		private bool CanNextContraAccount()
		{
			return AllFilterContraAccounts.IndexOf(SelectedFilterContraAccount) < AllFilterContraAccounts.Count - 1;
		}

		private async Task NextContraAccountAsync()
		{
			SelectedFilterContraAccount = AllFilterContraAccounts[AllFilterContraAccounts.IndexOf(SelectedFilterContraAccount) + 1];
		}

		private bool CanPreviousVat()
		{
			return AllFilterVatCodes.IndexOf(SelectedFilterVat) > 0;
		}

		private async Task PreviousVatAsync()
		{
			SelectedFilterVat = AllFilterVatCodes[AllFilterVatCodes.IndexOf(SelectedFilterVat) - 1];
		}

		private bool CanNextVat()
		{
			return AllFilterVatCodes.IndexOf(SelectedFilterVat) < AllFilterVatCodes.Count - 1;
		}

		private async Task NextVatAsync()
		{
			SelectedFilterVat = AllFilterVatCodes[AllFilterVatCodes.IndexOf(SelectedFilterVat) + 1];
		}

		/// <summary>
		/// Bulk edit and bulk delete are both enabled as soon as at least one booking is selected.
		/// </summary>
		private bool CanEditMultipleBookingsAsync()
		{
			return SelectedBookings.Any();
		}

		/// <summary>
		/// Hands a copy of the current selection to a modal dialog owned by the main window.
		/// ShowDialog blocks until the dialog closes, and entries are reloaded only if the dialog
		/// reports that it changed something.
		/// </summary>
		private async Task EditMultipleBookingsAsync()
		{
			EditCollectiveCollectionsDialogView view = new EditCollectiveCollectionsDialogView();
			EditCollectiveCollectionsDialogViewModel viewModel = new EditCollectiveCollectionsDialogViewModel();
			viewModel.SelectedBookings.Clear();
			SelectedBookings.ToList().ForEach(viewModel.SelectedBookings.Add);
			viewModel.Activated();
			view.DataContext = viewModel;
			view.Owner = Application.Current.MainWindow;
			view.ShowDialog();
			if (viewModel.HasEditedBookings)
			{
				await LoadAccountEntriesAsync();
			}
		}

		private bool CanDeleteMultipleBookingsAsync()
		{
			return SelectedBookings.Any();
		}

		/// <summary>
		/// Asks for confirmation, then deletes the selected bookings one at a time. It collects
		/// those the accounting layer reports as not deleted and reloads the grid in every case, so
		/// rows that were deleted disappear even when others failed.
		/// </summary>
		private async Task DeleteMultipleBookingsAsync()
		{
			try
			{
				if (!DialogService.Current.Confirm(CommonLocalization.ShouldDeleteMultipleBookings, CommonLocalization.ShouldDeleteMultipleBookingsTitle, null, null, false))
				{
					return;
				}
				ControllingViewModel.IsBusy = true;
				ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();
				List<Buchung> errorList = new List<Buchung>();
				// Deletes run one after another in selection order. A single delete that throws
				// ends the loop, and the catch block then reports one generic error.
				foreach (Buchung booking in SelectedBookings)
				{
					if (!(await accounting.DeleteAccountEntryAsync(booking, SecurityUserCache.Current)))
					{
						errorList.Add(booking);
					}
				}
				// The reload replaces AccountingEntries with fresh objects. errorList still holds
				// the old objects, which only supply the text of the failure report.
				await LoadAccountEntriesAsync();
				if (!errorList.Any())
				{
					CollectiveCorrectionsViewModel.log.Info("Successfully deleted the bookings.");
					DialogService.Current.Alert(CommonLocalization.MultipleBookingsDeletedSuccessfully, CommonLocalization.MultipleBookingsDeletedSuccessfullyTitle, false);
					return;
				}
				StringBuilder message = new StringBuilder();
				message.Append(CommonLocalization.MultipleBookingsDeleteFailed);
				CollectiveCorrectionsViewModel.log.Warn("Failed to delete bookings.");
				foreach (Buchung failedBooking in errorList)
				{
					// Haben is shown when it is positive, otherwise Soll. A null Haben compares
					// false, so Soll is used.
					decimal? amount = (failedBooking.Haben > 0m) ? failedBooking.Haben : failedBooking.Soll;
					CollectiveCorrectionsViewModel.log.Warn(string.Format("Could not delete booking at {0} with text {1} and amount {2}", failedBooking.Buchungsdatum, failedBooking.Buchungstext, amount));
					message.Append(string.Format(CommonLocalization.MultipleBookingsDeleteFailedEntry, failedBooking.Buchungsdatum?.ToShortDateString(), failedBooking.Buchungstext, amount));
				}
				message.Append(CommonLocalization.MultipleBookingsDeleteFailedFooter);
				DialogService.Current.Alert(message.ToString(), CommonLocalization.MultipleBookingsDeleteFailedTitle, false);
			}
			catch (Exception ex)
			{
				CollectiveCorrectionsViewModel.log.Warn("Exception occured while deleting multiple bookings. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
				DialogService.Current.Alert(string.Format(CommonLocalization.DeleteMultipleBookingsUnknownError, ex.Message), CommonLocalization.DeleteMultipleBookingsUnknownErrorTitle, false);
			}
			finally
			{
				ControllingViewModel.IsBusy = false;
			}
		}

		/// <summary>
		/// Fills Saldo and TagesSaldo on every entry of the selected account, in date and
		/// document-number order. Errors are logged and leave the balances as far as they were
		/// computed.
		/// </summary>
		private async Task CalculateBalanceAsync()
		{
			try
			{
				CollectiveCorrectionsViewModel.log.Debug("Start calculating balance.");
				// Null dates sort before any date. If the account has an entry without a date,
				// that entry comes first and the method returns before any balance is set.
				Buchung firstAccountEntry = (from a in AccountingEntries
				where a.Konto == SelectedFilterAccount?.SachkontoNr
				orderby a.Buchungsdatum, a.BelegnummerSortable
				select a).FirstOrDefault();
				CollectiveCorrectionsViewModel.log.Debug($"Finished getting first account entry. Found: {firstAccountEntry != null}");
				if (firstAccountEntry == null || !firstAccountEntry.Buchungsdatum.HasValue)
				{
					return;
				}
				ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
				CollectiveCorrectionsViewModel.log.Debug("Getting balance of first day.");
				// The opening balance is read as of one second before midnight at the start of the
				// first entry's day. If it comes back null, every Saldo and TagesSaldo below stays
				// null because nullable arithmetic propagates it.
				decimal? balance = await Task.Run(() => cashbook.GetTotalBalanceFirstDay(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID, firstAccountEntry.Buchungsdatum.Value.Date.AddSeconds(-1.0), SelectedFilterAccount.SachkontoNr));
				CollectiveCorrectionsViewModel.log.Debug($"Finished getting balance of first day. Balance: {balance}");
				decimal? dailyBalance = balance;
				CollectiveCorrectionsViewModel.log.Debug("Getting buchungsdatum of first entry.");
				// Starting one second before the first day makes the first entry count as a new
				// day, so its daily total is added on the first pass.
				DateTime day = firstAccountEntry.Buchungsdatum.Value.Date.AddSeconds(-1.0);
				CollectiveCorrectionsViewModel.log.Debug("Finished getting buchungsdatum of first entry.");
				firstAccountEntry.Saldo = balance;
				foreach (Buchung entry in from a in AccountingEntries
				where a.Konto == SelectedFilterAccount?.SachkontoNr
				orderby a.Buchungsdatum, a.BelegnummerSortable
				select a)
				{
					// On each new day, the net of all that day's entries for the account is added
					// at once. Every entry of the day therefore shows the end-of-day balance. For
					// example, opening 100 and entries Soll 50 and Haben 20 on one day give
					// TagesSaldo 130 on both rows.
					if (entry.Buchungsdatum.HasValue && day.Date != entry.Buchungsdatum.Value.Date)
					{
						CollectiveCorrectionsViewModel.log.Debug("Start calculating daily balance.");
						day = entry.Buchungsdatum.Value;
						dailyBalance = dailyBalance + (from a in AccountingEntries
						where a.Konto == SelectedFilterAccount?.SachkontoNr && a.Buchungsdatum.HasValue && a.Buchungsdatum.Value.Date == day.Date
						select a).Sum((Buchung a) => a.Soll.GetValueOrDefault() - a.Haben.GetValueOrDefault());
						CollectiveCorrectionsViewModel.log.Debug($"Start calculating daily balance. DailyBalance: {dailyBalance}, Buchungsdatum: {day}");
					}
					CollectiveCorrectionsViewModel.log.Debug("Setting tagessaldo and saldo.");
					entry.TagesSaldo = dailyBalance;
					// The running balance adds each entry's own Soll minus Haben. For example,
					// continuing from 100, the same two entries give Saldo 150, then 130.
					entry.Saldo = balance + entry.Soll.GetValueOrDefault() - entry.Haben.GetValueOrDefault();
					balance = entry.Saldo;
					CollectiveCorrectionsViewModel.log.Debug($"Finished setting tagessaldo and saldo. Tagessaldo: {dailyBalance}, Saldo: {entry.Saldo}");
				}
			}
			catch (Exception ex)
			{
				CollectiveCorrectionsViewModel.log.Warn("Error occured while calculating balance. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Rebuilds all four filter lists from scratch out of the values in AccountingEntries. Each
		/// list starts with an "all" placeholder followed by distinct values in sort order, and the
		/// previous selection is restored by number. Each full list is then copied into its
		/// Unshrinked twin for ShrinkFilters.
		/// </summary>
		private void PrepareFilters()
		{
			Sachkonto currentselectedFilterAccount = SelectedFilterAccount;
			AllFilterAccounts.Clear();
			// A new placeholder object is created on every run, so selections are matched by
			// number rather than by reference.
			AllFilterAccounts.Add(new Sachkonto
			{
				SachkontoNr = CommonLocalization.AllFilteredSollAccounts
			});
			foreach (string AccountString in (from a in AccountingEntries
			orderby a.Konto
			select a.Konto).Distinct())
			{
				Sachkonto sachkonto = AllAccounts.Find((Sachkonto a) => a.SachkontoNr == AccountString);
				if (sachkonto != null)
				{
					AllFilterAccounts.Add(sachkonto);
				}
				else if (!string.IsNullOrEmpty(AccountString))
				{
					AllFilterAccounts.Add(new Sachkonto
					{
						SachkontoNr = AccountString,
						Description = CommonLocalization.Unknown
					});
				}
				else
				{
					// Entries with an empty account number are grouped under the
					// AccountEntryAccountBalance placeholder.
					AllFilterAccounts.Add(new Sachkonto
					{
						SachkontoNr = CommonLocalization.AccountEntryAccountBalance
					});
				}
			}
			// Accounts are matched on KontoNr here, while ShrinkFilters matches on SachkontoNr. A
			// selection that no longer exists falls back to the first item, the "all" placeholder.
			SelectedFilterAccount = ((currentselectedFilterAccount != null) ? (AllFilterAccounts.Find((Sachkonto a) => a.KontoNr == currentselectedFilterAccount.KontoNr) ?? AllFilterAccounts.FirstOrDefault()) : AllFilterAccounts.FirstOrDefault());
			// The Unshrinked copy is taken after the selection is restored. ShrinkFilters narrows
			// from this list from now on.
			AllFilterAccountsUnshrinked.Clear();
			AllFilterAccounts.ToList().ForEach(AllFilterAccountsUnshrinked.Add);
			Sachkonto currentselectedFilterContraAccount = SelectedFilterContraAccount;
			AllFilterContraAccounts.Clear();
			AllFilterContraAccounts.Add(new Sachkonto
			{
				SachkontoNr = CommonLocalization.AllFilteredContraAccounts
			});
			foreach (string contraAccountString in (from a in AccountingEntries
			orderby a.Gegenkonto
			select a.Gegenkonto).Distinct())
			{
				Sachkonto contraAccount = AllAccounts.Find((Sachkonto a) => a.SachkontoNr == contraAccountString);
				if (contraAccount != null)
				{
					AllFilterContraAccounts.Add(contraAccount);
				}
				else if (!string.IsNullOrEmpty(contraAccountString))
				{
					AllFilterContraAccounts.Add(new Sachkonto
					{
						SachkontoNr = contraAccountString,
						Description = CommonLocalization.Unknown
					});
				}
				else
				{
					AllFilterContraAccounts.Add(new Sachkonto
					{
						SachkontoNr = CommonLocalization.AccountEntryAccountBalance
					});
				}
			}
			SelectedFilterContraAccount = ((currentselectedFilterContraAccount != null) ? (AllFilterContraAccounts.Find((Sachkonto a) => a.KontoNr == currentselectedFilterContraAccount.KontoNr) ?? AllFilterContraAccounts.FirstOrDefault()) : AllFilterContraAccounts.FirstOrDefault());
			AllFilterContraAccountsUnshrinked.Clear();
			AllFilterContraAccounts.ToList().ForEach(AllFilterContraAccountsUnshrinked.Add);
			Kostenkonto currentselectedFilterCostUnit = SelectedFilterCostUnit;
			AllFilterCostUnits.Clear();
			AllFilterCostUnits.Add(new Kostenkonto
			{
				KostenkontoNr = CommonLocalization.AllCostUnits
			});
			foreach (string costUnitString in (from a in AccountingEntries
			orderby a.Kostenträger
			select a.Kostenträger).Distinct())
			{
				Kostenkonto kostenkonto = AllCostUnits.Find((Kostenkonto a) => a.KostenkontoNr == costUnitString);
				if (kostenkonto != null)
				{
					AllFilterCostUnits.Add(kostenkonto);
				}
				else if (!string.IsNullOrEmpty(costUnitString))
				{
					AllFilterCostUnits.Add(new Kostenkonto
					{
						KostenkontoNr = costUnitString,
						Description = CommonLocalization.Unknown
					});
				}
				else
				{
					// Entries without a cost unit are represented by the NoCostUnitAvailable
					// placeholder, which ShrinkFilters keeps while such entries remain.
					AllFilterCostUnits.Add(new Kostenkonto
					{
						KostenkontoNr = CommonLocalization.NoCostUnitAvailable
					});
				}
			}
			SelectedFilterCostUnit = ((currentselectedFilterCostUnit != null) ? (AllFilterCostUnits.Find((Kostenkonto a) => a.KostenkontoNr == currentselectedFilterCostUnit.KostenkontoNr) ?? AllFilterCostUnits.FirstOrDefault()) : AllFilterCostUnits.FirstOrDefault());
			AllFilterCostUnitsUnshrinked.Clear();
			AllFilterCostUnits.ToList().ForEach(AllFilterCostUnitsUnshrinked.Add);
			Mehrwertsteuer currentselectedFilterVat = SelectedFilterVat;
			AllFilterVatCodes.Clear();
			AllFilterVatCodes.Add(new Mehrwertsteuer
			{
				Code = CommonLocalization.AllVat
			});
			foreach (string vatCodeString in (from a in AccountingEntries
			orderby a.SteuerCode
			select a.SteuerCode).Distinct())
			{
				Mehrwertsteuer mehrwertsteuer = AllVatCodes.Find((Mehrwertsteuer a) => a.Code == vatCodeString);
				if (mehrwertsteuer != null)
				{
					AllFilterVatCodes.Add(mehrwertsteuer);
				}
				else if (!string.IsNullOrEmpty(vatCodeString))
				{
					AllFilterVatCodes.Add(new Mehrwertsteuer
					{
						Code = vatCodeString,
						Description = CommonLocalization.Unknown
					});
				}
				else
				{
					AllFilterVatCodes.Add(new Mehrwertsteuer
					{
						Code = CommonLocalization.NoVatAvailable
					});
				}
			}
			SelectedFilterVat = ((currentselectedFilterVat != null) ? (AllFilterVatCodes.Find((Mehrwertsteuer a) => a.Code == currentselectedFilterVat.Code) ?? AllFilterVatCodes.FirstOrDefault()) : AllFilterVatCodes.FirstOrDefault());
			AllFilterVatCodesUnshrinked.Clear();
			AllFilterVatCodes.ToList().ForEach(AllFilterVatCodesUnshrinked.Add);
		}

		/// <summary>
		/// Exports the grid as currently shown, with headers and footers, to an xlsx file the user
		/// picks. An empty file name from the dialog means it was cancelled, and nothing is
		/// written.
		/// </summary>
		private async Task ExportAsExcelAsync()
		{
			string extension = "xlsx";
			// The suggested file name starts with the current local time in yyyyMMddHHmmss form,
			// so repeated exports do not collide by default.
			string fileName = DialogService.Current.SaveFileDialog(CommonLocalization.ExportAsExcelSaveDialogTitle, DateTime.Now.ToString("yyyyMMddHHmmss") + "_Export.xlsx", extension, string.Format(CommonLocalization.ExportAsExcelSaveDialogFilter, extension), 0);
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}
			// FileMode.Create replaces an existing file of the same name.
			using (Stream stream = File.Open(fileName, FileMode.Create))
			{
				GridViewDocumentExportOptions options = new GridViewDocumentExportOptions
				{
					ShowColumnFooters = true,
					ShowColumnHeaders = true,
					ShowGroupFooters = true
				};
				// Columns are excluded by position. Adding or moving a column in the grid changes
				// which ones are left out.
				options.ExcludedColumns.Add(((GridViewDataControl)Grid).Columns[1]);
				options.ExcludedColumns.Add(((GridViewDataControl)Grid).Columns[14]);
				((GridViewDataControl)Grid).ExportToXlsx(stream, options);
			}
		}

		/// <summary>
		/// Toggles between two sort orders: ascending and descending by date, document number and
		/// creation time. The button text names the view that the next click will switch to,
		/// starting with TransactionView as set in Activated. If the text matches neither value,
		/// the sort is only cleared.
		/// </summary>
		protected virtual void ChangeGridView()
		{
			((Collection<ISortDescriptor>)(object)((GridViewDataControl)Grid).SortDescriptors).Clear();
			// For example, with the text TransactionView a click sorts ascending and switches the
			// text to StandardView. The next click sorts descending and switches the text back.
			if (SortButtonText == CommonLocalization.TransactionView)
			{
				((Collection<ISortDescriptor>)(object)((GridViewDataControl)Grid).SortDescriptors).Add((ISortDescriptor)new SortDescriptor
				{
					Member = "Buchungsdatum",
					SortDirection = ListSortDirection.Ascending
				});
				((Collection<ISortDescriptor>)(object)((GridViewDataControl)Grid).SortDescriptors).Add((ISortDescriptor)new SortDescriptor
				{
					Member = "BelegnummerSortable",
					SortDirection = ListSortDirection.Ascending
				});
				((Collection<ISortDescriptor>)(object)((GridViewDataControl)Grid).SortDescriptors).Add((ISortDescriptor)new SortDescriptor
				{
					Member = "CreateTS",
					SortDirection = ListSortDirection.Ascending
				});
				SortButtonText = CommonLocalization.StandardView;
			}
			else if (SortButtonText == CommonLocalization.StandardView)
			{
				((Collection<ISortDescriptor>)(object)((GridViewDataControl)Grid).SortDescriptors).Add((ISortDescriptor)new SortDescriptor
				{
					Member = "Buchungsdatum",
					SortDirection = ListSortDirection.Descending
				});
				((Collection<ISortDescriptor>)(object)((GridViewDataControl)Grid).SortDescriptors).Add((ISortDescriptor)new SortDescriptor
				{
					Member = "BelegnummerSortable",
					SortDirection = ListSortDirection.Descending
				});
				((Collection<ISortDescriptor>)(object)((GridViewDataControl)Grid).SortDescriptors).Add((ISortDescriptor)new SortDescriptor
				{
					Member = "CreateTS",
					SortDirection = ListSortDirection.Descending
				});
				SortButtonText = CommonLocalization.TransactionView;
			}
		}

		/// <summary>
		/// Adds the bookings behind the grid rows to SelectedBookings without clearing it first.
		/// Errors are logged only.
		/// </summary>
		private void SelectAll()
		{
			try
			{
				// ChildrenOfType walks the visual tree, so only rows the grid has actually created
				// are reached, not every item in AccountingEntries.
				IEnumerable<GridViewRow> rows = ((DependencyObject)Grid).ChildrenOfType<GridViewRow>();
				if (rows == null || !rows.Any())
				{
					return;
				}
				foreach (GridViewRow row in rows)
				{
					if (row.DataContext is Buchung booking)
					{
						SelectedBookings.Add(booking);
					}
				}
			}
			catch (Exception ex)
			{
				CollectiveCorrectionsViewModel.log.Warn("Exception occured while selecting all. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
			}
		}

		/// <summary>
		/// Selects every visible row that was not selected before and deselects the rest. Rows are
		/// compared by BuchungID, not by reference.
		/// </summary>
		private void InvertSelection()
		{
			try
			{
				// The old selection is copied before clearing, because clearing SelectedBookings
				// would otherwise lose it.
				List<Buchung> previouslySelected = SelectedBookings.ToList();
				SelectedBookings.Clear();
				IEnumerable<GridViewRow> rows = ((DependencyObject)Grid).ChildrenOfType<GridViewRow>();
				if (rows == null || !rows.Any())
				{
					return;
				}
				foreach (GridViewRow row in rows)
				{
					// A previously selected booking whose row is not among the created rows is
					// simply dropped from the selection.
					if (row.DataContext is Buchung booking && !previouslySelected.Any((Buchung r) => r.BuchungID == booking.BuchungID))
					{
						SelectedBookings.Add(booking);
					}
				}
			}
			catch (Exception ex)
			{
				CollectiveCorrectionsViewModel.log.Warn("Exception occured while inverting selection. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
			}
		}
	}
}
