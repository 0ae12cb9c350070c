/*
 * Shows the deactivated mandants in the management view and lets a selected one be reactivated
 * from the command bar. On each activation it reloads the data, restores the last search pattern,
 * page size and page index, clears the command bar and sets the current action name. It watches
 * its own selection changes to add or remove a single Reactivate menu entry. A separate result
 * type pairs a mandant with a list of users.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

using ELNOVAN.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Common;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    public class DeactivatedMandantOverviewListViewModel : MandantOverviewListViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Subscribes to its own PropertyChanged so that changes to SelectedMandant can drive the
        /// command bar entry.
        /// </summary>
        public DeactivatedMandantOverviewListViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
            // Set events
            this.PropertyChanged += OnPropertyChanged;
        }

        #endregion

        #region View event functions

        /// <summary>
        /// If the stored page index equals the current one, the else branch raises the
        /// MandantPageIndex notification directly, so listeners are notified in both cases. The
        /// command bar is then cleared, which drops any Reactivate entry left from a previous
        /// selection.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            IsActiveMandantList = false;

            // Load mandant list
            LoadMandantDataCommand.Execute(true);

            // Restore search pattern
            MandantListSearchPattern = LastMandantListSearchPattern;

            // Restore page size
            mandantPageSize = LastMandantPageSize;

            // Load page index
            if (MandantPageIndex != LastMandantPageIndex)
                MandantPageIndex = LastMandantPageIndex;
            else
                base.OnPropertyChanged(BindableBase.GetPropertyName(() => MandantPageIndex));

            // Clear command bar
            this.ManagementViewModel.Menu.Clear();

            // Set current action name
            SecurityUserCache.Current.CurrentActionName = ManagementLocalization.Mandanten;
        }

        #endregion

        #region Action functions

        public override void ReloadMandantData()
        {
            // When DoNotReloadMandantList is set, the call does nothing and leaves the busy flag
            // and the list unchanged.
            if (!this.DoNotReloadMandantList)
            {
                // Show busy indication
                this.ManagementViewModel.IsBusy = true;

                LoadMandantDataCommand.Execute(true);
            }
        }

        #endregion

        /// <summary>
        /// A selected client can be reactivated; clearing the selection removes the entry.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName(() => SelectedMandant))
            {
                // The entry is looked up by its localized header, so repeated selections never add
                // a second Reactivate item.
                MenuViewModel reactivate = System.Linq.Enumerable.FirstOrDefault(this.ManagementViewModel.Menu, m => m.Header == ManagementLocalization.Reactivate);
                if (SelectedMandant != null && reactivate == null)
                {
                    this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Reactivate, new Commands.Mandants.ReactivateMandantCommand(this)));
                }
                else if (SelectedMandant == null && reactivate != null)
                {
                    this.ManagementViewModel.Menu.Remove(reactivate);
                }
            }
        }
    }
}

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    /// <summary>
    /// Both properties are settable and start as null until assigned.
    /// </summary>
    public class EditMandantResult
    {
        public Mandant Mandant { get; set; }
        public List<User> UsersList { get; set; }
    }
}
