/*
 * Holds the state shared by the create and edit client screens and keeps each pick list in step
 * with its assignments. The derived screen fills the full lists and the selected lists. The
 * filtered lists are computed from them and rebuilt on every change of a selected list, but only
 * between Activated and Deactivated, while the handlers are attached. Activated also replaces the
 * management menu with Save and Cancel. Properties raise change notification through Set, so bound
 * views follow each assignment.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands.Mandants;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    /// <summary>
    /// Base of the create and edit client screens: the edited client, the users and user groups
    /// assigned to it, and the client settings (WinBiz and AT paths, AT import parts) that
    /// SaveMandantCommand stores with it. The filtered lists show what is still left to pick.
    /// </summary>
    public abstract class EditMandantViewModelBase : ManagementViewModelBase
    {
        #region Fields

        private Mandant editMandant;
        /// <summary>
        /// The edit screen fills these from the stored client settings. A setting that is not
        /// stored is null for the paths and false for the flags.
        /// </summary>
        private string winBizPath;
        private string atePath;
        private bool ateBetriebsdaten;
        private bool ateBodennutzung;
        private bool ateDivisoren;
        private bool ateGrundstuecke;
        private bool ateTierregister;

        #endregion

        #region Constructors

        protected EditMandantViewModelBase(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
            // Created once per screen and reused by the Save menu entry that Activated adds.
            SaveMandantCommand = new SaveMandantCommand(this);
        }

        #endregion

        #region Properties

        public Mandant EditMandant
        {
            get { return editMandant; }
            set { Set(() => EditMandant, ref editMandant, value); }
        }

        /// <summary>
        /// UsersList holds every user offered, SelectedUsers the ones assigned, and
        /// FilteredUsersList those still left to pick. The user groups follow the same three-part
        /// pattern.
        /// </summary>
        public ObservableCollection<User> UsersList { get; } = new ObservableCollection<User>();

        public ObservableCollection<User> FilteredUsersList { get; } = new ObservableCollection<User>();

        public ObservableCollection<User> SelectedUsers { get; } = new ObservableCollection<User>();

        public ObservableCollection<UserGroup> UserGroupsList { get; } = new ObservableCollection<UserGroup>();

        public ObservableCollection<UserGroup> FilteredUserGroupsList { get; } = new ObservableCollection<UserGroup>();

        public ObservableCollection<UserGroup> SelectedUserGroups { get; } = new ObservableCollection<UserGroup>();

        public string WinBizPath
        {
            get { return winBizPath; }
            set { Set(() => WinBizPath, ref winBizPath, value); }
        }

        public string AtePath
        {
            get { return atePath; }
            set { Set(() => AtePath, ref atePath, value); }
        }

        public bool AteBetriebsdaten
        {
            get { return ateBetriebsdaten; }
            set { Set(() => AteBetriebsdaten, ref ateBetriebsdaten, value); }
        }

        public bool AteBodennutzung
        {
            get { return ateBodennutzung; }
            set { Set(() => AteBodennutzung, ref ateBodennutzung, value); }
        }

        public bool AteDivisoren
        {
            get { return ateDivisoren; }
            set { Set(() => AteDivisoren, ref ateDivisoren, value); }
        }

        public bool AteGrundstuecke
        {
            get { return ateGrundstuecke; }
            set { Set(() => AteGrundstuecke, ref ateGrundstuecke, value); }
        }

        public bool AteTierregister
        {
            get { return ateTierregister; }
            set { Set(() => AteTierregister, ref ateTierregister, value); }
        }

        public SaveMandantCommand SaveMandantCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The menu gets Save and Cancel, and the filtered lists follow the picks while the screen
        /// is shown.
        /// </summary>
        public override void Activated()
        {
            base.Activated();
            // The handlers are attached here and removed in Deactivated. Each Activated therefore
            // needs a matching Deactivated, or the handlers stack and each change rebuilds the
            // list more than once.
            SelectedUsers.CollectionChanged += OnSelectedUsersChanged;
            SelectedUserGroups.CollectionChanged += OnSelectedUserGroupsChanged;

            // Clearing first drops the menu entries of the previously shown screen.
            ManagementViewModel.Menu.Clear();
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Save, SaveMandantCommand));
            // Cancel only switches the main view back to the client list; SaveMandantCommand is
            // not run.
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Cancel, new RelayCommand(p => ManagementViewModel.MainView = MainViewType.MandantOverviewList)));
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Once detached, later changes to the selected lists no longer rebuild the filtered
            // lists of a screen that is not shown.
            SelectedUsers.CollectionChanged -= OnSelectedUsersChanged;
            SelectedUserGroups.CollectionChanged -= OnSelectedUserGroupsChanged;
        }

        /// <summary>
        /// Users are matched by UserID, so a picked copy still hides the listed one.
        /// </summary>
        protected void UpdateFilteredUsersList()
        {
            FilteredUsersList.Clear();
            // Each listed user is checked against every picked one; for example, 200 users and 10
            // picks give up to 2000 comparisons. The order of UsersList is kept.
            foreach (var user in UsersList.Where(u => SelectedUsers.All(s => s.UserID != u.UserID)))
            {
                FilteredUsersList.Add(user);
            }
        }

        protected void UpdatedFilteredUserGroupsList()
        {
            FilteredUserGroupsList.Clear();
            // Same rule for groups, matched by UserGroupId, keeping the order of UserGroupsList.
            foreach (var userGroup in UserGroupsList.Where(g => SelectedUserGroups.All(s => s.UserGroupId != g.UserGroupId)))
            {
                FilteredUserGroupsList.Add(userGroup);
            }
        }

        private void OnSelectedUsersChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Every change kind, including the Reset raised by Clear, triggers a full rebuild.
            UpdateFilteredUsersList();
        }

        private void OnSelectedUserGroupsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdatedFilteredUserGroupsList();
        }

        #endregion
    }
}
