/*
 * Lists the current year's deliveries for the signed-in user and saves a delivery inline when the
 * selection moves away from it. Activation loads the list, then attaches this class's
 * PropertyChanged and PropertyChanging handlers and adds the New menu entry; deactivation detaches
 * the handlers. A selection change first saves the item being left, unless IsSwitchingToEditView
 * is set, and then adds or removes the edit/view and delete menu entries. Any change of
 * IsOpeningDelivery reloads the list.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.Delivery;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery
{
	public class DeliveryOverviewViewModel : BetriebsdatenOverviewViewModelBase
	{
		#region members

		static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		readonly ObservableCollection<Lieferung> deliveryList = new ObservableCollection<Lieferung>();

		Lieferung selectedDeliveryItem;

		ELNOVAN.Common.Sachkonto account;

		string title;

		bool isOpeningDelivery,
			isSwitchingToEditView;

		ICommand newCommand, editCommand, deleteCommand;

		#endregion

		#region constructors

		public DeliveryOverviewViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
			: base(betriebsdatenViewModel)
		{
			NewCommand = new SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel, BetriebsdatenViewType.DeliveryCreate);
			EditCommand = new EditDeliveryCommand(this);
			DeleteCommand = new DeleteDeliveryCommand(this);
		}

		#endregion

		#region properties

		public ObservableCollection<Lieferung> DeliveryList => deliveryList;

		public Lieferung SelectedDeliveryItem
		{
			get { return selectedDeliveryItem; }
			set { Set(() => SelectedDeliveryItem, ref selectedDeliveryItem, value); }
		}

		public bool IsOpeningDelivery
		{
			get { return isOpeningDelivery; }
			internal set { Set(() => IsOpeningDelivery, ref isOpeningDelivery, value); }
		}

		/// <summary>
		/// Signals whether this selected <see cref="Lieferung"/> item will switch to
		/// <see cref="DeliveryEditViewModel"/>.
		/// <para>
		/// Used in <see cref="OnPropertyChanging"/> method.
		/// </para>
		/// </summary>
		public bool IsSwitchingToEditView
		{
			get { return isSwitchingToEditView; }
			set { Set(ref isSwitchingToEditView, value); }
		}

		public ICommand NewCommand
		{
			get => newCommand;
			private set { Set(() => NewCommand, ref newCommand, value); }
		}

		public ICommand EditCommand
		{
			get => editCommand;
			private set { Set(() => EditCommand, ref editCommand, value); }
		}

		public ICommand DeleteCommand
		{
			get => deleteCommand;
			set { Set(() => DeleteCommand, ref deleteCommand, value); }
		}

		#endregion

		#region overrides

		public override void Activated()
		{
			base.Activated();

			// The returned task is not awaited, so Activated returns before the list is loaded and
			// before the handlers are attached.
			ActivateAsync();
		}

		protected override async Task ActivateAsync()
		{
            await base.ActivateAsync();

			// Loaded before the handlers are attached, so filling the list saves nothing.
			await LoadDeliveryListAsync();

			// Cleared on every activation so that a flag left set by the previous visit does not
			// stop inline saving.
			IsSwitchingToEditView = false;
			// Attached on every activation and detached in Deactivated; without that pairing, each
			// change would run the handlers more than once.
			PropertyChanged += OnPropertyChanged;
			PropertyChanging += OnPropertyChanging;

			InitMenu();
        }

        protected override async Task InitDataAsync()
        {
            await LoadDeliveryListAsync();
        }

        public override void Deactivated()
		{
			base.Deactivated();

			PropertyChanged -= OnPropertyChanged;
			PropertyChanging -= OnPropertyChanging;
		}

		/// <summary>
		/// The list contents are replaced only when the service returns a list; on null, the old
		/// entries stay. In both cases the selection is set to null. Once the handlers are
		/// attached, this saves the previously selected item and removes the item-specific menu
		/// entries.
		/// </summary>
		public async Task LoadDeliveryListAsync()
		{
			var betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();
			var deliveryEntries = await betriebsdaten.GetLieferungenListAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);

			if (null != deliveryEntries)
			{
				DeliveryList.Clear();
				deliveryEntries.ForEach(DeliveryList.Add);
			}

			SelectedDeliveryItem = null;
		}

		async void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			// The list is reloaded on any change of IsOpeningDelivery, whichever value it takes.
			if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => IsOpeningDelivery))
				await LoadDeliveryListAsync();

			if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedDeliveryItem))
			{
				// update menu entries
				var viewCommand = BetriebsdatenViewModel.Menu.Find(m => m.Header == (SecurityUserCache.Current.FarmdataLocked
					? BetriebsdatenLocalization.View
                    : BetriebsdatenLocalization.Edit));
				var deleteCommand = BetriebsdatenViewModel.Menu.Find(m => m.Header == BetriebsdatenLocalization.Delete);

				// bei nichtvorhandener Auswahl die speziellen Menü-Optionen entfernen
				if (null == SelectedDeliveryItem)
				{
					if (null != viewCommand) RemoveMenuEntry(viewCommand);
					if (null != deleteCommand) RemoveMenuEntry(deleteCommand);
				}
				else
				{
					// Entries are added only when they are missing, so moving from one item to
					// another adds no duplicates.
					if (null == viewCommand)
						AddMenuEntry(new MenuViewModel(SecurityUserCache.Current.FarmdataLocked
							? BetriebsdatenLocalization.View
                            : BetriebsdatenLocalization.Edit, EditCommand), true);
					if (null == deleteCommand)
						AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Delete, DeleteCommand), false);
				}
			}
		}

		void InitMenu()
		{
			AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.New, NewCommand));
		}

		async void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
		{
			// PropertyChanging fires before the new value is stored, so SelectedDeliveryItem is
			// still the item being left, and that item is the one saved.
			if (e.PropertyName == "SelectedDeliveryItem" && null != SelectedDeliveryItem)
				await SaveSelectedItem();
		}

		/// <summary>
		/// Saving is skipped while IsSwitchingToEditView is set, so an item that is being opened in
		/// the edit view is not saved from here.
		/// </summary>
		async Task SaveSelectedItem()
		{
			var item = SelectedDeliveryItem;

			if (null != item && !IsSwitchingToEditView)
			{
				// A null result, which also comes back when saving throws, counts as a failure
				// just like HasErrors, and the item's edits are undone.
				var result = await this.SaveDeliveryEntryAsync(item);

				// check whether errors occured while saving
				if (result?.HasErrors ?? true) item.UndoAllChanges();
				else
				{
					// On success, the re-read entry replaces the old object at the same position.
					// If the item is no longer in the list, nothing is replaced.
					var index = DeliveryList.IndexOf(item);

					// if item is already in list => refresh item in list
					if (index >= 0) DeliveryList[index] = result;
				}
			}
		}

		#endregion

		/// <summary>
		/// Saves delivery list entries in database
		/// </summary>
		public async Task<Lieferung> SaveDeliveryEntryAsync(Lieferung lieferung)
		{
			try
			{
				var betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();

				log.Debug("SaveDeliveryEntryAsync => Try to save internal delivery entry.");

				// save internal delivery list entry
				var tmpEntry = await betriebsdaten.SaveLieferungAsync(SecurityUserCache.Current, lieferung);
				// A null tmpEntry gives false here. The entry is re-read even on failure, using
				// its LieferungID, or Guid.Empty when no entry came back.
				var success = tmpEntry?.HasErrors == false;

				// retrieve again the (just) saved delivery entry
				var savedEntry = await betriebsdaten.GetSingleDeliveryEntryAsync(SecurityUserCache.Current, tmpEntry?.LieferungID ?? Guid.Empty);

				log.Debug($"SaveDeliveryEntryAsync => Finished saving internal delivery entry. HasErrors: {success}");

				// Returns the freshly read entry on success; otherwise it returns the save
				// response with its errors, which may be null.
				return success ? savedEntry : tmpEntry;
			}
			catch (Exception e)
			{
				// Any exception from saving or re-reading is logged and turned into null, which
				// SaveSelectedItem treats as a failed save.
				log.Warn($"SaveDeliveryEntryAsync => Internal delivery entry could not be saved. Exception: {e.Message}, StackTrace: {e.StackTrace}");
				return null;
			}
		}
	}
}
