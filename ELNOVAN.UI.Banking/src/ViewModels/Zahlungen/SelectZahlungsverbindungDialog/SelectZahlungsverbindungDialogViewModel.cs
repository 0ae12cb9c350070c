/*
 * Backs a dialog for choosing a Zahlungsverbindung for one Teilnehmernummer and ZahlungsArt. The
 * list comes either from a ready list passed to the constructor or from a background load in
 * InitAsync that widens its filters step by step until it finds entries. The last loaded list is
 * kept unfiltered, and SearchText narrows ItemsSource from it in memory. Changing
 * ShowAllZahlungsArt, ShowAllKonten or ShowInactive reloads the list from the banking backend
 * instead. The OnPropertyChanged handler is attached only after the initial flags are set, so
 * setting them at start never starts a reload. The commands are plain settable properties that are
 * filled from outside.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectZahlungsverbindungDialog
{
    public class SelectZahlungsverbindungDialogViewModel : BaseViewModel
    {
        /// <summary>
        /// The bound collection; it is never replaced, only cleared and refilled, so a view bound
        /// to this instance keeps seeing the changes.
        /// </summary>
        ObservableCollection<Zahlungsverbindung> itemsSource = new ObservableCollection<Zahlungsverbindung>();
        /// <summary>
        /// The full result of the last load; every search filters from this list and not from
        /// ItemsSource, so a shorter search text can bring back hidden entries.
        /// </summary>
        List<Zahlungsverbindung> unfilteredItemsSource = new List<Zahlungsverbindung>();
        bool isBusy;
        bool showAllZahlungsArt;
        bool showAllKonten;
        bool showInactive;
        bool isAccountEntering;
        string teilnehmerNummer;
        ZahlungsArt zahlungsArt;

        Zahlungsverbindung selectedItem;
        string searchText;
        ICommand confirmCommand;
        ICommand deactivateCommand;
        ICommand reactivateCommand;
        ICommand editCommand;

        /// <summary>
        /// Starts the background load right away; the filter flags and the property handler are set
        /// only when that load completes.
        /// </summary>
        public SelectZahlungsverbindungDialogViewModel(string teilnehmerNummer, ZahlungsArt zahlungsArt, bool isAccountEntering)
        {
            Teilnehmernummer = teilnehmerNummer;
            this.zahlungsArt = zahlungsArt;
            this.isAccountEntering = isAccountEntering;
            InitAsync();
        }

        /// <summary>
        /// With a ready list no backend query runs; the flags are set to false before the handler
        /// is attached on the last line, so these assignments cannot trigger a reload.
        /// </summary>
        public SelectZahlungsverbindungDialogViewModel(List<Zahlungsverbindung> zahlungsverbindungList, string teilnehmerNummer, ZahlungsArt zahlungsArt, bool isAccountEntering)
        {
            Teilnehmernummer = teilnehmerNummer;
            this.zahlungsArt = zahlungsArt;
            this.isAccountEntering = isAccountEntering;
            ItemsSource = new ObservableCollection<Zahlungsverbindung>(zahlungsverbindungList);
            unfilteredItemsSource = new List<Zahlungsverbindung>(zahlungsverbindungList);
            ShowAllKonten = false;
            ShowAllZahlungsArt = false;
            ShowInactive = false;
            PropertyChanged += OnPropertyChanged;
        }
        #region Properties
        public ObservableCollection<Zahlungsverbindung> ItemsSource
        {
            get { return itemsSource; }
            // Copies the items into the existing collection instead of replacing it, in line with
            // the rule on the itemsSource field.
            protected set
            {
                itemsSource.Clear();
                foreach (var b in value)
                {
                    itemsSource.Add(b);
                }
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
                Set(() => IsBusy, ref isBusy, value);
            }
        }
        public bool IsAccountEntering
        {
            get { return isAccountEntering; }
            set { this.Set(() => IsAccountEntering, ref isAccountEntering, value); }
        }
        public Zahlungsverbindung SelectedItem
        {
            get
            {
                return selectedItem;
            }
            set
            {
                Set(() => SelectedItem, ref selectedItem, value);
            }
        }
        public string SearchText
        {
            get
            {
                return searchText;
            }
            set
            {
                Set(() => SearchText, ref searchText, value);
            }
        }
        public string Teilnehmernummer
        {
            get { return teilnehmerNummer; }
            set { Set(() => Teilnehmernummer, ref teilnehmerNummer, value); }
        }
        public ZahlungsArt ZahlungsArt
        {
            get { return zahlungsArt; }
            set { Set(() => ZahlungsArt, ref zahlungsArt, value); }
        }
        public bool ShowAllZahlungsArt
        {
            get { return showAllZahlungsArt; }
            set { Set(() => ShowAllZahlungsArt, ref showAllZahlungsArt, value); }
        }
        public bool ShowAllKonten
        {
            get { return showAllKonten; }
            set { Set(() => ShowAllKonten, ref showAllKonten, value); }
        }
        public bool ShowInactive
        {
            get { return showInactive; }
            set { Set(() => ShowInactive, ref showInactive, value); }
        }
        #endregion
        #region Commands
        public ICommand ConfirmCommand
        {
            get { return confirmCommand; }
            set { Set(() => ConfirmCommand, ref confirmCommand, value); }
        }
        public ICommand DeactivateCommand
        {
            get { return deactivateCommand; }
            set { Set(() => DeactivateCommand, ref deactivateCommand, value); }
        }
        public ICommand ReactivateCommand
        {
            get { return reactivateCommand; }
            set { Set(() => ReactivateCommand, ref reactivateCommand, value); }
        }
        public ICommand EditCommand
        {
            get { return this.editCommand; }
            set { Set(ref editCommand, value); }
        }

        public virtual void ResetSelectedItem()
        {
            SelectedItem = null;
        }

        /// <summary>
        /// Queries with progressively wider filters; the last three arguments are ZahlungsArt
        /// widening, all accounts and inactive entries, as in the reload. The order is (F,F,F),
        /// then (F,T,F), then, when not entering an account, (T,T,F) and (T,T,T). When entering an
        /// account, an empty second result goes straight to (F,T,T), so the ZahlungsArt restriction
        /// stays. Example: IsAccountEntering true and the first two queries empty, so the third
        /// query is (F,T,T).
        /// </summary>
        public void InitAsync()
        {
            IsBusy = true;

            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                InitResult result = new InitResult();
                var accCP = new ELNOVAN.CP.Banking.Banking();
                // The fields are read on the worker thread; the flags that go with each query
                // travel back in InitResult rather than being set on the view model here.
                result.ZahlungsverbindungList = accCP.GetAllZahlungsverbindungFiltered(SecurityUserCache.Current, teilnehmerNummer, zahlungsArt, false, false, false);

                if (result.ZahlungsverbindungList == null || !result.ZahlungsverbindungList.Any())
                {
                    // Wenn keine Konten gefunden werden, die Anzeige auf alle setzen
                    result.ShowAllZahlungsArt = false;
                    result.ShowAllKonten = true;
                    result.ZahlungsverbindungList = accCP.GetAllZahlungsverbindungFiltered(SecurityUserCache.Current, teilnehmerNummer, zahlungsArt, false, true, false);

                    if (result.ZahlungsverbindungList == null || !result.ZahlungsverbindungList.Any())
                    {
                        // When entering an account, the ZahlungsArt restriction is never lifted.
                        if (!IsAccountEntering)
                        {
                            result.ShowAllZahlungsArt = true;
                            result.ShowAllKonten = true;
                            result.ZahlungsverbindungList = accCP.GetAllZahlungsverbindungFiltered(SecurityUserCache.Current, teilnehmerNummer, zahlungsArt, true, true, false);

                            if (result.ZahlungsverbindungList == null || !result.ZahlungsverbindungList.Any())
                            {
                                result.ShowAllZahlungsArt = true;
                                result.ShowAllKonten = true;
                                result.ShowAllInactive = true;
                                result.ZahlungsverbindungList = accCP.GetAllZahlungsverbindungFiltered(SecurityUserCache.Current, teilnehmerNummer, zahlungsArt, true, true, true);
                            }
                        }
                    }

                    // Reached only when entering an account; after the earlier branch, this is the
                    // only widening that adds inactive entries in that mode.
                    if ((result.ZahlungsverbindungList == null || !result.ZahlungsverbindungList.Any()) && IsAccountEntering)
                    {
                        result.ShowAllZahlungsArt = false;
                        result.ShowAllKonten = true;
                        result.ShowAllInactive = true;
                        result.ZahlungsverbindungList = accCP.GetAllZahlungsverbindungFiltered(SecurityUserCache.Current, teilnehmerNummer, zahlungsArt, false, true, true);
                    }

                }

                args.Result = result;

            };

            worker.RunWorkerCompleted += (sender, args) =>
            {
                IsBusy = false;

                // If DoWork threw, the list and flags stay unchanged, but IsBusy is still cleared
                // and the handler is still attached.
                var result = args.Error == null ? args.Result as InitResult : null;
                if (result != null)
                {
                    ItemsSource = new ObservableCollection<Zahlungsverbindung>(result.ZahlungsverbindungList);
                    unfilteredItemsSource = new List<Zahlungsverbindung>(result.ZahlungsverbindungList);
                    // These flags are set before the handler is attached below, so they update the
                    // view without starting a second backend query.
                    ShowAllKonten = result.ShowAllKonten;
                    ShowAllZahlungsArt = result.ShowAllZahlungsArt;
                    ShowInactive = result.ShowAllInactive;
                }
                // Attaching the handler only now keeps the flag assignments above from each
                // starting a reload.
                PropertyChanged += OnPropertyChanged;

            };

            worker.RunWorkerAsync();
        }

        /// <summary>
        /// A SearchText change filters the cached list in memory, while a change to any of the
        /// three flags runs a new backend query with their current values.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SearchText))
            {
                // Position: Wo etwas gesucht werden kann im gefundenen Konto
                var ret = unfilteredItemsSource.ToList().FindAll(b => CheckField(b.ZugunstenVonName) ||
                                                            CheckField(b.ZugunstenVonAdresse) ||
                                                            CheckField(b.ZugunstenVonStrasse) ||
                                                            CheckField(b.ZugunstenVonPLZ) ||
                                                            CheckField(b.ZugunstenVonOrt) ||
                                                            CheckField(b.BankKurzbezeichnung));
                // The filtered matches replace the contents in place. Example: "bern" matches an
                // entry whose ZugunstenVonOrt is "Bern", because the comparison ignores case.
                ItemsSource.Clear();
                ret.ForEach(i => ItemsSource.Add(i));
            }
            else if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => ShowAllZahlungsArt) ||
                propertyChangedEventArgs.PropertyName == GetPropertyName(() => ShowAllKonten) ||
                propertyChangedEventArgs.PropertyName == GetPropertyName(() => ShowInactive))
            {
                // The current flag fields are read on the worker thread when the query runs, not
                // when the change happened.
                BackgroundWorker worker = new BackgroundWorker();

                worker.DoWork += (o, args) =>
                {
                    var accCP = new ELNOVAN.CP.Banking.Banking();
                    args.Result = accCP.GetAllZahlungsverbindungFiltered(SecurityUserCache.Current, teilnehmerNummer, zahlungsArt, showAllZahlungsArt, showAllKonten, showInactive);
                };

                worker.RunWorkerCompleted += (o, args) =>
                {
                    var result = args.Error == null ? args.Result as List<Zahlungsverbindung> : null;
                    if (result != null)
                    {
                        // The cache is refilled before SearchText is cleared, so if the clear
                        // raises the search branch, that branch already filters the new list. The
                        // explicit refill below then leaves ItemsSource holding the whole list
                        // either way.
                        unfilteredItemsSource.Clear();
                        result.ForEach(unfilteredItemsSource.Add);
                        SearchText = string.Empty;
                        ItemsSource.Clear();
                        unfilteredItemsSource.ForEach(ItemsSource.Add);
                    }
                };

                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// An empty search matches every item, and an empty or null field never matches a non-empty
        /// search. Otherwise the check is a case-insensitive substring test, using the current
        /// culture's ToLower.
        /// </summary>
        private bool CheckField(string s)
        {

            if (string.IsNullOrEmpty(SearchText)) return true;
            if (string.IsNullOrEmpty(s)) return false;
            return s.ToLower().Contains(SearchText.ToLower());
        }

        #endregion
    }
    /// <summary>
    /// Carries the loaded list and the flags that produced it from DoWork to RunWorkerCompleted;
    /// ShowAllInactive is applied to ShowInactive.
    /// </summary>
    public class InitResult
    {
        public bool ShowAllZahlungsArt
        {
            get;
            set;
        }
        public bool ShowAllKonten
        {
            get;
            set;
        }
        public bool ShowAllInactive
        {
            get;
            set;
        }
        public List<Zahlungsverbindung> ZahlungsverbindungList
        {
            get;
            set;
        }
    }
}
