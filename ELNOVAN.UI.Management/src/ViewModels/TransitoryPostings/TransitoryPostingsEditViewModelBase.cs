/*
 * Saves a transitory-postings template edited on a new or edit screen, or leads back to the
 * overview. Activated replaces the shared menu with Save and Cancel. Save runs SaveAsync, which
 * holds the busy flag while the server call runs. A returned template that carries errors is kept
 * on screen and its errors are alerted; MainView switches to the overview only after an error-free
 * save.
 */
using System;
using System.Threading.Tasks;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;

namespace ELNOVAN.UI.Management.ViewModels.TransitoryPostings
{
    /// <summary>
    /// Base of the new and edit screens of a transitory-postings template: the menu saves the
    /// template or returns to the overview.
    /// </summary>
    public abstract class TransitoryPostingsEditViewModelBase : ManagementViewModelBase
    {
        private TransitoryPostingsTemplate transitoryPostingsTemplate;

        protected TransitoryPostingsEditViewModelBase(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        public TransitoryPostingsTemplate TransitoryPostingsTemplate
        {
            get { return transitoryPostingsTemplate; }
            set { Set(() => TransitoryPostingsTemplate, ref transitoryPostingsTemplate, value); }
        }

        public override void Activated()
        {
            base.Activated();
            ManagementViewModel.Menu.Clear();
            // Save can run only while a template is set; the RelayCommand's second delegate is its
            // can-execute check.
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Save, new RelayCommand(async p => await SaveAsync(), p => TransitoryPostingsTemplate != null)));
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Cancel, new RelayCommand(p => ManagementViewModel.MainView = MainViewType.TransitoryPostingsOverview)));
        }

        /// <summary>
        /// A template the server returns with errors stays on screen so they show.
        /// </summary>
        private async Task SaveAsync()
        {
            // IsBusy is cleared in finally, so it falls back on success, on the early error return
            // and after an exception alike.
            ManagementViewModel.IsBusy = true;
            try
            {
                var management = new CP.Management.Management();
                var saved = await management.SaveTransitoryPostingsTemplateAsync(SecurityUserCache.Current, TransitoryPostingsTemplate);
                // A null result or a result with errors keeps the screen open. With a null result
                // there is nothing to show, so the alert gets a null message.
                if (saved == null || saved.HasErrors)
                {
                    if (saved != null)
                    {
                        TransitoryPostingsTemplate = saved;
                    }
                    DialogService.Current.Alert(saved?.GetAllErrorsAsString(), ManagementLocalization.Error);
                    return;
                }

                ManagementViewModel.MainView = MainViewType.TransitoryPostingsOverview;
            }
            catch (Exception e)
            {
                DialogService.Current.Alert(e.Message, ManagementLocalization.Error);
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }
    }
}
