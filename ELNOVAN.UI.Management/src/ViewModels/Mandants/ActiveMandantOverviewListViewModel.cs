/*
 * Shows the list of active clients and keeps the shared management menu in step with the selected
 * client. Activated loads the data, restores the last page size and index, rebuilds the menu and
 * subscribes to the view model's own PropertyChanged. Deactivated undoes the subscription and
 * removes the Select entry. While DoNotReloadMandantList is set, ReloadMandantData does nothing,
 * so setting the page index during activation cannot start a load through it.
 */
using System.ComponentModel;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Management;

using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands;
using ELNOVAN.UI.Management.Localization;

using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    public class ActiveMandantOverviewListViewModel : MandantOverviewListViewModelBase
    {
        #region constructors

        public ActiveMandantOverviewListViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        #endregion constructors

        #region overrides

        #region overrides of MandantOverviewListViewModelBase

        public override void Activated()
        {
            base.Activated();
            this.IsActiveMandantList = true;
            this.SearchForActiveMandant = true;
            // The first load runs before paging is restored, with the reload flag still false.
            this.LoadMandantDataCommand.Execute(false);
            this.mandantPageSize = this.LastMandantPageSize;
            // The flag stays true only while the page index is set, then is cleared, so later page
            // changes reload normally.
            this.DoNotReloadMandantList = true;
            if (MandantPageIndex != LastMandantPageIndex)
            {
                MandantPageIndex = LastMandantPageIndex;
            }
            else
            {
                // If the stored index already matches, no change would be raised, so a
                // notification is forced to let listeners show that page.
                OnPropertyChanged(GetPropertyName(() => MandantPageIndex));
            }
            DoNotReloadMandantList = false;

            #region Menu
            this.ManagementViewModel.Menu.Clear();
            if (this.IsMenuNewMandantVisible)
            {
                this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.New, new SwitchManagementViewCommand(this.ManagementViewModel, MainViewType.CreateMandantView)));
            }
            #endregion

            SecurityUserCache.Current.CurrentActionName = ManagementLocalization.Mandanten;

            // The handler is added on each Activated and removed in Deactivated, so the two calls
            // must stay paired or selection changes would be handled more than once.
            this.PropertyChanged += OnPropertyChanged;
        }


        public override void Deactivated()
        {
            base.Deactivated();
            this.PropertyChanged -= this.OnPropertyChanged;
            this.RemoveSelectMenuItem();
        }

        public override void ReloadMandantData()
        {
            if (!this.DoNotReloadMandantList)
            {
                this.ManagementViewModel.IsBusy = true;
                this.LoadMandantDataCommand.Execute(false);
            }
        }
        #endregion overrides of MandantOverviewListViewModelBase

        #endregion overrides

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.SelectedMandant))
            {
                if (this.SelectedMandant != null)
                {
                    // Removing first keeps at most one Select entry in the menu, however often the
                    // selection changes.
                    this.RemoveSelectMenuItem();
                    // The Select entry is added only when this CheckAccess call for Agency and
                    // Owner fails.
                    if (!SecurityUserCache.Current.CheckAccess(Role.Agency, Role.Owner ))
                    {
                        this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Select, this.SelectMandantCommand));
                    }
                }
                else
                {
                    this.RemoveSelectMenuItem();
                }
                // The tools menu is refreshed on every selection change, including when the
                // selection is cleared.
                this.UpdateMandantToolsMenu();
            }
        }
         
        private void RemoveSelectMenuItem()
        {
            // Removal happens only when an entry with the Select header exists.
            if (this.ManagementViewModel.Menu.Any(m => m.Header == ManagementLocalization.Select))
            {
                this.ManagementViewModel.Menu.Remove(this.ManagementViewModel.Menu.Find(m => m.Header == ManagementLocalization.Select));
            }
        }
    }
}
