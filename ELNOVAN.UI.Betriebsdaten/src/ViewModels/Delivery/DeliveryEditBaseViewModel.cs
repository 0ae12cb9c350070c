/*
 * Base for the create and edit delivery screens, holding the entry being edited plus the Save and
 * Cancel commands. Save is built once in the constructor; Cancel and the menu entries are rebuilt
 * on every activation. Activation also subscribes to property changes of the current mandant, and
 * deactivation clears the menu and unsubscribes. Activated and Deactivated must therefore
 * alternate, or the handler would be attached more than once.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten.Model.StockInventory;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.Delivery;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery
{
	public class DeliveryEditBaseViewModel : DeliveryBaseViewModel
	{
		#region members

		readonly ObservableCollection<ProductItem>
			productItems = new ObservableCollection<ProductItem>();

		Lieferung
			deliveryEntry;

		ICommand
			saveCommand, cancelCommand;

		#endregion

		#region constructors

		public DeliveryEditBaseViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
			: base(betriebsdatenViewModel)
		{
		    SaveCommand = new SaveDeliveryCommand(this);
		}

		#endregion

		#region overrides

        public override Lieferung DeliveryEntry
		{
			get { return deliveryEntry; }
			set { Set(() => DeliveryEntry, ref deliveryEntry, value); }
		}

        public ICommand SaveCommand
		{
			get => saveCommand;
			private set { Set(() => SaveCommand, ref saveCommand, value); }
		}

		public ICommand CancelCommand
		{
			get => cancelCommand;
			private set { Set(() => CancelCommand, ref cancelCommand, value); }
		}

		public override void Activated()
		{
			base.Activated();

			// Cancel rolls back every pending edit on the entry, clears its change tracking and
			// returns to the delivery overview. With no entry loaded it does nothing at all, not
			// even navigate.
			CancelCommand = new RelayCommand(p =>
			{
				if (null != DeliveryEntry)
				{
					DeliveryEntry.UndoAllChanges();
					DeliveryEntry.ResetChanges();

					new SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel, BetriebsdatenViewType.DeliveryOverview)
						.Execute(null);
				}
			});

			InitMenu();

            // Fachdaten entsperrt / gesperrt
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged;
		}

		/// <summary>
		/// When the mandant reports a change to the property named like ShowCostUnit, unsaved edits
		/// on the entry are undone and its change tracking is reset. Without an entry the event is
		/// ignored.
		/// </summary>
		void OnCurrentMandantPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			if (propertyChangedEventArgs.PropertyName ==
				GetPropertyName(() => ShowCostUnit) && null != DeliveryEntry)
			{
				DeliveryEntry.UndoAllChanges();
				DeliveryEntry.ResetChanges();
            }
		}

		public override void Deactivated()
		{
			base.Deactivated();

			// Removes every entry of the shared menu, not only the Save and Cancel entries added
			// by InitMenu.
			BetriebsdatenViewModel.Menu.Clear();

			SecurityUserCache.Current.CurrentMandant.PropertyChanged -= OnCurrentMandantPropertyChanged;
		}

		#endregion

		#region methods

		void InitMenu()
		{
			// Save gets the Ctrl+S gesture and Cancel gets Esc; the Save entry also carries the
			// common Save label as its Tag.
			AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Save, SaveCommand, "Ctrl+S")
			{ Tag = CommonLocalization.Save });

			AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Cancel, CancelCommand, "Esc"), true);
		}

		#endregion
	}
}
