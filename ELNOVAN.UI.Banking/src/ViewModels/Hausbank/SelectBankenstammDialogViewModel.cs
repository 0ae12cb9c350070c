/*
 * Backs a dialog for picking a Bankenstamm entry from a paged, filterable list. Each load runs on
 * a BackgroundWorker, which asks the banking controller for one page and the total count. A reset
 * load also fetches the bank matching the prefilter numbers and the page holding it. The
 * completion handler then copies the result into the bound properties. Changes to the selected
 * group or page index start loads through the view model's own PropertyChanged handler, and a
 * page-size change also stores the size as a user setting. A version counter drops superseded
 * results, and two flags hold back reloads during initialization and while a reset load writes its
 * page index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Banking;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Hausbank
{
    public class SelectBankenstammDialogViewModel : BaseViewModel, ISelectBankenstammViewModel
    {
        /// <summary>
        /// Fixed choices for PageSizeList; the constructor's default of 20 is one of them.
        /// </summary>
        private readonly ObservableCollection<int> pageSizeCollection = new ObservableCollection<int> { 10, 20, 50, 100 };

        private ObservableCollection<ELNOVAN.Common.Banking.Bankenstamm> bankenstammList = new ObservableCollection<ELNOVAN.Common.Banking.Bankenstamm>();
        private ObservableCollection<BankGroup> bankGroupList = new ObservableCollection<BankGroup>();

        private ELNOVAN.Common.Banking.Bankenstamm preselectedBankenstamm;
        private ELNOVAN.Common.Banking.Bankenstamm selectedBankenstamm;
        private BankGroup selectedBankGroup;

        private string bankenstammFilter;
        private int prefilteredBCNumber;
        private int prefilteredFilialID;

        private int pageIndex;
        private int pageSize;
        private int itemCount;
        private bool isLoading;
        /// <summary>
        /// Incremented by every load. A completion whose captured id no longer matches is
        /// discarded, so only the newest load updates the list.
        /// </summary>
        private int loadVersion;

        /// <summary>
        /// Set to the argument of each load. While it is true, SelectedBankGroup and PageIndex
        /// changes start no load, which lets the completion handler write the looked-up PageIndex
        /// without triggering another load.
        /// </summary>
        private bool resetPageIndex;
        private bool isInitializing;

        private ICommand confirmCommand;
        private ICommand cancelCommand;

        public SelectBankenstammDialogViewModel()
        {
            // Both defaults are set before the handler is attached, so they neither save a setting
            // nor start a load. None of the constructor's steps loads the list itself.
            this.ItemCount = 50;
            this.PageSize = 20;

            this.PropertyChanged += this.OnPropertyChanged;

            this.LoadBankGroup();
            this.Init();
        }

        public event EventHandler FinishedActivating;

        public ObservableCollection<ELNOVAN.Common.Banking.Bankenstamm> BankenstammList => this.bankenstammList;

        public ELNOVAN.Common.Banking.Bankenstamm PreselectedBankenstamm
        {
            get { return this.preselectedBankenstamm; }
            set { Set(() => this.PreselectedBankenstamm, ref this.preselectedBankenstamm, value); }
        }

        public ELNOVAN.Common.Banking.Bankenstamm SelectedBankenstamm
        {
            get { return this.selectedBankenstamm; }
            set { Set(() => this.SelectedBankenstamm, ref this.selectedBankenstamm, value); }
        }

        public ObservableCollection<BankGroup> BankGroupList
        {
            get { return this.bankGroupList; }
            internal set { Set(() => this.BankGroupList, ref this.bankGroupList, value); }
        }

        public BankGroup SelectedBankGroup
        {
            get { return this.selectedBankGroup; }
            set { Set(() => this.SelectedBankGroup, ref this.selectedBankGroup, value); }
        }

        public string BankenstammFilter
        {
            get { return this.bankenstammFilter; }
            set { Set(() => this.BankenstammFilter, ref this.bankenstammFilter, value); }
        }

        public ObservableCollection<int> PageSizeList => this.pageSizeCollection;

        public int PageIndex
        {
            get { return this.pageIndex; }
            // Negative values are stored as 0, so a request for page -1 leaves PageIndex at 0.
            set { Set(() => this.PageIndex, ref this.pageIndex, (((value >= 0)) ? value : 0)); }
        }

        public int PageSize
        {
            get { return this.pageSize; }
            set { Set(() => this.PageSize, ref this.pageSize, value); }
        }

        public int ItemCount
        {
            get { return this.itemCount; }
            private set { Set(() => this.ItemCount, ref this.itemCount, value); }
        }

        public bool IsLoading
        {
            get { return this.isLoading; }
            internal set { Set(() => this.IsLoading, ref this.isLoading, value); }
        }

        public int PrefilteredBCNumber
        {
            get { return this.prefilteredBCNumber; }
            set { Set(() => this.PrefilteredBCNumber, ref this.prefilteredBCNumber, value); }
        }

        public int PrefilteredFilialID
        {
            get { return this.prefilteredFilialID; }
            set { Set(() => this.PrefilteredFilialID, ref this.prefilteredFilialID, value); }
        }

        public ICommand ConfirmCommand
        {
            get { return this.confirmCommand; }
            set { Set(() => this.ConfirmCommand, ref this.confirmCommand, value); }
        }

        public ICommand CancelCommand
        {
            get { return this.cancelCommand; }
            set { Set(() => this.CancelCommand, ref this.cancelCommand, value); }
        }

        public void LoadBankenstammAsync(bool resetPageIndex)
        {
            this.IsLoading = true;
            // Captured by the completion handler to tell whether a newer load started in the
            // meantime.
            var loadId = ++this.loadVersion;

            // Stays -1 on non-reset loads, so the completion handler only restores a selection
            // after a reset load.
            var selectedBankenstammId = -1;
            this.resetPageIndex = resetPageIndex;

            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (o, args) =>
            {
                var result = new SelectBankenstammDialogResult();

                var controller = new ELNOVAN.CP.Banking.Banking();

                // Inside the lambda this is the method parameter, not the field, so the worker
                // keeps this load's value even if a later load changes the field.
                if (resetPageIndex)
                {
                    // A reset load replaces both selections with the bank matching the prefilter
                    // numbers. When none matches, both become null and the id stays -1.
                    var selectedItem = controller.GetBankenstamm(SecurityUserCache.Current, this.PrefilteredBCNumber, this.PrefilteredFilialID);

                    this.SelectedBankenstamm = selectedItem;
                    this.PreselectedBankenstamm = selectedItem;

                    // Both properties hold the same item at this point, so the result is its id or
                    // -1.
                    selectedBankenstammId = this.SelectedBankenstamm != null
                        ? this.SelectedBankenstamm.BankenstammID
                        : this.PreselectedBankenstamm != null
                            ? this.PreselectedBankenstamm.BankenstammID
                            : -1;
                }

                var pageIndex = resetPageIndex ? 0 : this.PageIndex;
                // The page index is only looked up when the prefiltered bank was found. Otherwise
                // a reset load uses page 0, which result.PageIndex keeps and is applied below;
                // other loads use the current PageIndex.
                if (resetPageIndex && this.SelectedBankenstamm != null)
                {
                    // Passes the same filter, page size and group as the fetch below. With no
                    // group selected, -1 is sent, which is also the id of the first BankGroupList
                    // entry.
                    pageIndex = controller.GetBankenstammPageIndex(SecurityUserCache.Current, selectedBankenstammId,
                        this.BankenstammFilter, this.PageSize, (this.SelectedBankGroup != null ? this.SelectedBankGroup.Id : -1));

                    result.PageIndex = pageIndex;
                }

                result.BankenstammList = controller.GetAllBankenstamm(SecurityUserCache.Current, this.BankenstammFilter, this.PageSize,
                    pageIndex, (this.SelectedBankGroup != null ? this.SelectedBankGroup.Id : -1));

                result.ItemCount = controller.GetBankenstammCount(SecurityUserCache.Current, this.BankenstammFilter, this.PageSize,
                    pageIndex, (this.SelectedBankGroup != null ? this.SelectedBankGroup.Id : -1));

                args.Result = result;
            };
            backgroundWorker.RunWorkerCompleted += (o, args) =>
            {
                // A superseded load returns here without clearing IsLoading or raising
                // FinishedActivating; the newest load does both.
                if (loadId != this.loadVersion)
                {
                    return;
                }

                this.IsLoading = false;

                if (args.Error == null && args.Result is SelectBankenstammDialogResult)
                {
                    var result = (SelectBankenstammDialogResult)args.Result;

                    this.BankenstammList.Clear();
                    result.BankenstammList.ForEach(this.BankenstammList.Add);

                    // Example: a reset load found id 42. If the fetched page contains 42, that
                    // list instance becomes the selection. Otherwise SelectedBankenstamm keeps the
                    // object fetched on the worker, since the preselection carries the same id.
                    if (selectedBankenstammId > 0)
                    {
                        if (result.BankenstammList.Any(b => b.BankenstammID == selectedBankenstammId))
                        {
                            this.SelectedBankenstamm = result.BankenstammList.Find(b => b.BankenstammID == selectedBankenstammId);
                        }
                        else if (this.PreselectedBankenstamm != null)
                        {
                            if (result.BankenstammList.Any(b => b.BankenstammID == this.PreselectedBankenstamm.BankenstammID))
                            {
                                this.SelectedBankenstamm = result.BankenstammList.Find(b => b.BankenstammID == this.PreselectedBankenstamm.BankenstammID);
                            }
                        }
                    }

                    this.ItemCount = result.ItemCount;

                    if (resetPageIndex)
                    {
                        // PageIndex is written while the resetPageIndex field is still true, so
                        // OnPropertyChanged ignores this change. Clearing the flag first would let
                        // this assignment start another load.
                        this.PageIndex = result.PageIndex;
                        this.resetPageIndex = false;
                    }
                }
                else if (resetPageIndex)
                {
                    this.resetPageIndex = false;
                }

                // This is raised after every completed load that was not superseded, including
                // one that produced no result.
                if (this.FinishedActivating != null)
                {
                    this.FinishedActivating(this, EventArgs.Empty);
                }
            };
            backgroundWorker.RunWorkerAsync();
        }

        private void LoadBankGroup()
        {
            this.BankGroupList.Clear();
            // The first entry uses id -1, the same value the loads send when no group is selected.
            this.BankGroupList.Add(new BankGroup(-1, BankingLocalization.BankGroupDefault));
            this.BankGroupList.Add(new BankGroup(1, BankingLocalization.BankGroup1));
            this.BankGroupList.Add(new BankGroup(2, BankingLocalization.BankGroup2));
            this.BankGroupList.Add(new BankGroup(4, BankingLocalization.BankGroup4));
            this.BankGroupList.Add(new BankGroup(5, BankingLocalization.BankGroup5));
            this.BankGroupList.Add(new BankGroup(6, BankingLocalization.BankGroup6));
            this.BankGroupList.Add(new BankGroup(7, BankingLocalization.BankGroup7));
            this.BankGroupList.Add(new BankGroup(8, BankingLocalization.BankGroup8));
            this.BankGroupList.Add(new BankGroup(9, BankingLocalization.BankGroup9));

            // Selecting the first group under isInitializing keeps OnPropertyChanged from starting
            // a load during construction.
            this.isInitializing = true;
            this.SelectedBankGroup = this.BankGroupList[0];
            this.isInitializing = false;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A group change reloads with a reset, which re-applies the prefilter and recomputes
            // the page. A page-index change reloads without one and keeps the requested page.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.SelectedBankGroup)
                || propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.PageIndex))
            {
                if (!this.resetPageIndex)
                {
                    if (!this.isInitializing)
                    {
                        this.LoadBankenstammAsync(propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.SelectedBankGroup));
                    }
                }
            }

            // Unlike group and page changes, a page-size change is not held back by a reset load
            // in progress.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.PageSize))
            {
                if (!this.isInitializing)
                {
                    // The save runs on its own worker with no completion handler. It proceeds
                    // alongside the reload below, and nothing waits for it or checks its outcome.
                    var backgroundWorker = new BackgroundWorker();
                    backgroundWorker.DoWork += (s, args) =>
                    {
                        var controller = new ELNOVAN.CP.Management.Management();

                        var settings = new List<UserSetting>();
                        settings.Add(new UserSetting { Key = UserSettingStrings.BankenstammPageSize, Value = this.PageSize.ToString(), UserID = SecurityUserCache.Current.UserID });

                        controller.SaveUserSettings(settings, SecurityUserCache.Current);
                    };
                    backgroundWorker.RunWorkerAsync();

                    // A reset load either moves to the page holding the prefiltered bank or goes
                    // back to page 0.
                    this.LoadBankenstammAsync(true);
                }
            }
        }

        private void Init()
        {
            // This stays set until stored settings arrive. While it is set, page-size and group
            // changes neither save nor reload. It is cleared when a settings list is returned or
            // when loading the settings fails.
            this.isInitializing = true;

            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (sender, args) =>
            {
                var controller = new ELNOVAN.CP.Management.Management();
                args.Result = controller.GetUserSettings(SecurityUserCache.Current.UserID);
            };
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                if (args.Error == null && args.Result is List<UserSetting>)
                {
                    var userSettings = (List<UserSetting>)args.Result;

                    var size = userSettings.GetUserSetting<int>(UserSettingStrings.BankenstammPageSize);
                    // A stored size of zero or less leaves PageSize at 20. While isInitializing is
                    // still set, assigning it neither saves the setting nor reloads.
                    if (size > 0)
                    {
                        this.PageSize = size;
                    }

                    this.isInitializing = false;
                }
                else if (args.Error != null)
                {
                    this.isInitializing = false;
                }
            };
            backgroundWorker.RunWorkerAsync();
        }
    }

    /// <summary>
    /// Carries one load's results from the worker to its completion handler. PageIndex stays 0
    /// unless the page holding the prefiltered bank was looked up.
    /// </summary>
    internal class SelectBankenstammDialogResult
    {
        public List<ELNOVAN.Common.Banking.Bankenstamm> BankenstammList { get; internal set; }

        public int ItemCount { get; internal set; }

        public int PageIndex { get; internal set; }
    }
}
