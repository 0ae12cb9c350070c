/*
 * Lists the transitory-postings templates loaded through the management client and lets the user
 * add, edit, delete or set one as default. Activated resets the shared menu to New, names the
 * current action, subscribes OnPropertyChanged and starts the load. Deactivated unsubscribes and
 * clears the selection. Changes of CurrentTemplate reach OnPropertyChanged, which adds or removes
 * the selection-dependent menu entries. Delete and set-default reload the list from the server
 * afterwards.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;

namespace ELNOVAN.UI.Management.ViewModels.TransitoryPostings
{
    /// <summary>
    /// Lists the office's transitory-postings templates. New is always in the menu; Edit, Delete
    /// and Set as default only while a template is selected.
    /// </summary>
    public class TransitoryPostingsOverviewViewModel : ManagementViewModelBase
    {
        private TransitoryPostingsTemplate currentTemplate;

        public TransitoryPostingsOverviewViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        public ObservableCollection<TransitoryPostingsTemplate> TransitoryPostingsTemplates { get; } = new ObservableCollection<TransitoryPostingsTemplate>();

        public TransitoryPostingsTemplate CurrentTemplate
        {
            get { return currentTemplate; }
            set { Set(() => CurrentTemplate, ref currentTemplate, value); }
        }

        public override void Activated()
        {
            base.Activated();
            ManagementViewModel.Menu.Clear();
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.New, new RelayCommand(p => ManagementViewModel.MainView = MainViewType.TransitoryPostingsNew)));
            SecurityUserCache.Current.CurrentActionName = ManagementLocalization.TransitoryPostings;
            // Paired with the unsubscribe in Deactivated, so each activation has one handler.
            PropertyChanged += OnPropertyChanged;
            // Not awaited; IsBusy covers the load.
            LoadTemplatesAsync();
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= OnPropertyChanged;
            // This runs after the handler is gone, so the menu is not touched; the next Activated
            // clears it anyway.
            CurrentTemplate = null;
        }

        private async Task LoadTemplatesAsync()
        {
            ManagementViewModel.IsBusy = true;
            try
            {
                var management = new CP.Management.Management();
                var templates = await management.GetAllTransitoryPostingTemplatesAsync(SecurityUserCache.Current);
                // The list is cleared only after the call returns, so an exception from the call
                // leaves the old entries in place; a null result leaves the list empty.
                TransitoryPostingsTemplates.Clear();
                templates?.ForEach(TransitoryPostingsTemplates.Add);
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }

        private void EditTemplate()
        {
            // The edit screen works on this same template instance.
            ManagementViewModel.TransitoryPostingsEditViewModel.TransitoryPostingsTemplate = CurrentTemplate;
            ManagementViewModel.MainView = MainViewType.TransitoryPostingsEdit;
        }

        private async Task DeleteTemplateAsync()
        {
            var management = new CP.Management.Management();
            // The delete call is made only with a selection; a false result leaves the selection
            // and the list unchanged.
            if (CurrentTemplate != null && await management.DeleteTransitoryPostingsTemplateAsync(SecurityUserCache.Current, CurrentTemplate))
            {
                // Clearing the selection first removes the selection-dependent entries from the
                // menu through OnPropertyChanged.
                CurrentTemplate = null;
                await LoadTemplatesAsync();
            }
        }

        private async Task SetDefaultTemplateAsync()
        {
            var management = new CP.Management.Management();
            if (CurrentTemplate != null)
            {
                await management.SetDefaultTransitoryPostingsTemplateAsync(SecurityUserCache.Current, CurrentTemplate);
                await LoadTemplatesAsync();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != GetPropertyName(() => CurrentTemplate))
            {
                return;
            }

            // The Edit entry stands for all three, since in this class they are added and removed
            // together, so one lookup tells whether they are present.
            bool hasItems = ManagementViewModel.Menu.Any(m => m.Header == ManagementLocalization.Edit);
            // Example: selecting a template while Edit is absent adds three entries; picking
            // another one while they exist adds nothing, as the commands read CurrentTemplate when
            // run.
            if (CurrentTemplate != null && !hasItems)
            {
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Edit, new RelayCommand(p => EditTemplate())));
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Delete, new RelayCommand(async p => await DeleteTemplateAsync())));
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.SetAsDefault, new RelayCommand(async p => await SetDefaultTemplateAsync())));
            }
            else if (CurrentTemplate == null && hasItems)
            {
                // First needs each header present; the three were added together and Edit was
                // found above.
                foreach (var header in new[] { ManagementLocalization.Edit, ManagementLocalization.Delete, ManagementLocalization.SetAsDefault })
                {
                    ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.First(m => m.Header == header));
                }
            }
        }
    }
}
