using ELNOVAN.CP.Banking;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using static ELNOVAN.Common.BindableBase;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectQrPaymentAddressDialog
{
    /// <summary>
    /// Dialog listing saved QR-bill payees. Search filters a local copy, and toggling ShowInactive
    /// reloads the list from the banking backend.
    /// </summary>
    public class SelectQrPaymentAddressDialogViewModel : BaseViewModel
    {
        #region Fields

        private ObservableCollection<QrPaymentAddress> itemsSource = new ObservableCollection<QrPaymentAddress>();
        private List<QrPaymentAddress> unfilteredItemsSource = new List<QrPaymentAddress>();
        private bool isBusy;
        private bool showInactive;
        private bool isAccountEntering;
        private QrPaymentAddress selectedItem;
        private string searchText;
        private ICommand confirmCommand;
        private ICommand deactivateCommand;
        private ICommand reactivateCommand;
        private ICommand editCommand;

        #endregion Fields

        #region Constructors

        public SelectQrPaymentAddressDialogViewModel(List<QrPaymentAddress> qrPaymentAddresses)
        {
            // ItemsSource is the displayed, filtered view. unfilteredItemsSource is a separate
            // copy that every search starts from, so filtering never loses entries.
            ItemsSource = new ObservableCollection<QrPaymentAddress>(qrPaymentAddresses);
            unfilteredItemsSource = new List<QrPaymentAddress>(qrPaymentAddresses);
            // Set before the handler is attached, so it triggers no reload and the list passed in
            // is shown as is.
            ShowInactive = false;
            PropertyChanged += OnPropertyChanged;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the items source.
        /// </summary>
        /// <value>
        /// The items source.
        /// </value>
        public ObservableCollection<QrPaymentAddress> ItemsSource
        {
            get { return itemsSource; }
            // Refills the existing collection instead of replacing it, so bindings to this
            // instance keep working.
            protected set
            {
                itemsSource.Clear();
                foreach (var qrPaymentAddress in value)
                    itemsSource.Add(qrPaymentAddress);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is busy.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is busy; otherwise, <c>false</c>.
        /// </value>
        public bool IsBusy
        {
            get { return isBusy; }
            set { Set(() => IsBusy, ref isBusy, value); }
        }

        /// <summary>
        /// Gets or sets if the user is currently entering an account number with or without data provider.
        /// </summary>
        public bool IsAccountEntering
        {
            get { return isAccountEntering; }
            set { Set(() => IsAccountEntering, ref isAccountEntering, value); }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>
        /// The selected item.
        /// </value>
        public QrPaymentAddress SelectedItem
        {
            get { return selectedItem; }
            set { Set(() => SelectedItem, ref selectedItem, value); }
        }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>
        /// The search text.
        /// </value>
        public string SearchText
        {
            get { return searchText; }
            set { Set(() => SearchText, ref searchText, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show the inactive supplier accounts as well.
        /// </summary>
        public bool ShowInactive
        {
            get { return showInactive; }
            set { Set(() => ShowInactive, ref showInactive, value); }
        }

        /// <summary>
        /// Gets or sets the confirm command.
        /// </summary>
        /// <value>
        /// The confirm command.
        /// </value>
        public ICommand ConfirmCommand
        {
            get { return confirmCommand; }
            set { Set(() => ConfirmCommand, ref confirmCommand, value); }
        }

        /// <summary>
        /// Gets or sets the deactivate command.
        /// </summary>
        public ICommand DeactivateCommand
        {
            get { return deactivateCommand; }
            set { Set(() => DeactivateCommand, ref deactivateCommand, value); }
        }

        /// <summary>
        /// Gets or sets the reactivate command.
        /// </summary>
        public ICommand ReactivateCommand
        {
            get { return reactivateCommand; }
            set { Set(() => ReactivateCommand, ref reactivateCommand, value); }
        }

        /// <summary>
        /// Gets or sets the edit command.
        /// </summary>
        /// <value>
        /// The edit command.
        /// </value>
        public ICommand EditCommand
        {
            get { return editCommand; }
            set { Set(ref editCommand, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Resets the selected item.
        /// </summary>
        public virtual void ResetSelectedItem()
        {
            SelectedItem = null;
        }

        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SearchText))
            {
                // An entry stays if any of the six fields contains the search text. For example,
                // "80" matches ZipCode "8001" or an Iban containing "80".
                var filteredItemsSource = unfilteredItemsSource.ToList().FindAll(b =>
                        CheckField(b.Name) ||
                        CheckField(b.Street) ||
                        CheckField(b.StreetNumber) ||
                        CheckField(b.ZipCode) ||
                        CheckField(b.City) ||
                        CheckField(b.Iban)
                    );

                // The same collection is refilled so the bound list updates in place.
                ItemsSource.Clear();
                filteredItemsSource.ForEach(i => ItemsSource.Add(i));
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => ShowInactive))
            {
                // Reloads from the backend, including inactive entries only when ShowInactive is
                // true.
                var qrPaymentAddresses = await new CP.Banking.Banking().GetAllQrPaymentAddressesAsync(SecurityUserCache.Current, ShowInactive);

                // A null result keeps the current list unchanged.
                if (qrPaymentAddresses != null)
                {
                    this.unfilteredItemsSource.Clear();
                    qrPaymentAddresses.ForEach(this.unfilteredItemsSource.Add);
                    // Clearing the search may run the filter above through this same handler. The
                    // refill below shows the full new list in either case.
                    this.SearchText = string.Empty;

                    this.ItemsSource.Clear();
                    this.unfilteredItemsSource.ForEach(this.ItemsSource.Add);
                }
            }
        }

        private bool CheckField(string s)
        {
            // An empty search matches every entry, so the whole list is shown.
            if (string.IsNullOrEmpty(SearchText))
                return true;

            // A null or empty field never matches a non-empty search.
            if (string.IsNullOrEmpty(s))
                return false;

            // Case-insensitive substring match using the current culture, so "zür" matches
            // "Zürich".
            return s.ToLower().Contains(SearchText.ToLower());
        }

        #endregion Methods
    }
}
