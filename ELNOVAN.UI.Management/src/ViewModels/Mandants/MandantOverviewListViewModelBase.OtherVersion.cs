/*
 * Holds the state and the commands of the mandant overview list. This includes the lazily resolved
 * ManagementViewModel that carries the shared busy and progress display, the mandant list with its
 * selection, search pattern and paging values, and a long set of command properties. Each command
 * object except the DelegateCommand is created on first read from the view model itself, so the
 * commands work by reading and writing these properties; the import commands, for example, reload
 * MandantList using MandantListSearchPattern, MandantPageSize and MandantPageIndex. Selecting the
 * mandant that is already current refreshes the copy kept in SecurityUserCache, and
 * MandantCanBeDeleted derives from the selection and the user's admin role.
 */
using ELNOVAN.UI.Common.ViewModels;
using System.Windows.Input;
using System.Collections.Generic;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Reporting;
using ELNOVAN.UI.Common.Constants;
using ELNOVAN.UI.Management.Messages;
using ELNOVAN.Common;
using Microsoft.Practices.Unity;
using ELNOVAN.UI.Management.Messages.Mandant;
using ELNOVAN.Common.Events;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Commands.Mandants;
using ELNOVAN.UI.Management.Commands.MandantBackups;
using ELNOVAN.UI.Management.Commands.MandantCopies;
using System.ComponentModel;
using ELNOVAN.CP.Banking;
using System.Windows;
using ELNOVAN.Sepa;
using ELNOVAN.Common.Accounting;
using ELNOVAN.Common.Helper;
using ELNOVAN.CP.Accounting;
using Telerik.Windows.Controls;
using ELNOVAN.UI.Management.Commands.Export;
using Telerik.Windows.Data;
using System.Collections;
using ELNOVAN.CP.Betriebsdaten;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
	public abstract partial class MandantOverviewListViewModelBase : BaseViewModel
    {
        /// <summary>
        /// Returns this instance. Every command class below is constructed with it, so commands see
        /// the concrete subclass's state through the MandantOverviewListViewModelBase members.
        /// </summary>
        protected MandantOverviewListViewModelBase WorkingViewModel => this;

        private ManagementViewModelBase _managementViewModel;
        /// <summary>
        /// Resolved from the container on first read and cached. Commands set IsBusy, Progress and
        /// BusyContentName on it, so all commands of this view model share one busy display.
        /// </summary>
        public ManagementViewModelBase ManagementViewModel
        {
            get
            {
                if (_managementViewModel == null)
                    _managementViewModel = Container.Resolve<ManagementViewModelBase>();
                return _managementViewModel;
            }
            set
            {
                // Assignment stores any value, including null, which makes the next read resolve
                // an instance from the container again; PropertyChanged is raised even when the
                // value is unchanged.
                if (_managementViewModel != value)
                    _managementViewModel = value;
                OnPropertyChanged("ManagementViewModel");
            }
        }               

		private IList<Mandant> _mandantList;
		/// <summary>
		/// Created empty on first read when nothing has been assigned. ImportCommandBase clears and
		/// refills this same list after an import instead of assigning a new one.
		/// </summary>
		public IList<Mandant> MandantList
		{
			get
			{
				if (_mandantList == null)
					_mandantList = new List<Mandant>();
				return _mandantList;
			}
			set
			{
				// Assigning null makes the next read create a new empty List<Mandant>; the
				// notification is raised on every assignment.
				if (_mandantList != value)
					_mandantList = value;
				OnPropertyChanged("MandantList");
			}
		}

		private Mandant _selectedMandant;
		/// <summary>
		/// Selecting a mandant does not make it current. Only a selection that matches the current
		/// mandant's ID refreshes the cached copy.
		/// </summary>
		public Mandant SelectedMandant
		{
			get
			{
				return _selectedMandant;
			}
			set
			{
				// Only a real change runs the current-mandant logic; the notifications below are
				// raised even when the same mandant is assigned again.
				if (_selectedMandant != value)
				{
					_selectedMandant = value;
					// Acts only when the selection is the mandant already current in
					// SecurityUserCache, which requires CurrentMandant to be set for the
					// comparison; selecting a different mandant leaves the current one untouched
					// here.
					if (_selectedMandant != null && _selectedMandant.MandantID == SecurityUserCache.Current.CurrentMandant.MandantID)
                    {
                        // Both flags on ManagementViewModel must be true, otherwise the cache is
                        // left as it is.
                        if (ManagementViewModel.IsMandantPanelBarItemSelected && ManagementViewModel.IsMandantOverviewListItemSelected)
                        { 
                            long mandantId = _selectedMandant.MandantID;
                            // IDs of zero or below are skipped; for example, a selected mandant
                            // with ID 0 leaves the cache unchanged even when it matches the
                            // current ID.
                            if (mandantId > 0)
                            {
                                // Replaces the cached current mandant with the selected instance,
                                // which has the same ID but may carry other field values from the
                                // list, and turns on the nominal scheme flag.
                                SecurityUserCache.Current.CurrentMandant = _selectedMandant;
                                SecurityUserCache.Current.IsNominalSchemeEnabled = true;
                            }
                        }
					}
				}

                // MandantCanBeDeleted depends on the selection, so its notification is raised with
                // every assignment to keep bound controls in step.
                OnPropertyChanged("MandantCanBeDeleted");
                OnPropertyChanged("SelectedMandant");
			}
		}

        /// <summary>
        /// Recomputed on each read and refreshed through the notification raised by the
        /// SelectedMandant setter.
        /// </summary>
        public bool MandantCanBeDeleted
        {
            get
            {
                // True only for an admin with a selected mandant whose ID is positive and whose
                // LastTransferDate is null. For example, ID 12 without a transfer date gives true,
                // while the same mandant with any transfer date, or a non-admin user, gives false.
                bool isAdmin = SecurityUserCache.Current.IsCurrentUserInSpecificRole(DataConstants.ADMIN_ROLE_ID);
                if (!isAdmin)
                    return false;

                if (_selectedMandant != null)
                {
                    if (_selectedMandant.MandantID > 0 && _selectedMandant.LastTransferDate == null)
                        return true;
                }
                return false;
            }
        }

        private int _accountCount;
        public int AccountCount
        {
            get
            {
                return _accountCount;
            }
            set
            {
                // As with the other simple properties here, the setter raises PropertyChanged even
                // when the value is unchanged.
                if (_accountCount != value)
                    _accountCount = value;
                OnPropertyChanged("AccountCount");
            }
        }

        /// <summary>
        /// Passed by ImportCommandBase to GetMandants as the search pattern when the list is
        /// reloaded after an import.
        /// </summary>
        private string _mandantListSearchPattern;
        public string MandantListSearchPattern
        {
            get
            {
                return _mandantListSearchPattern;
            }
            set
            {
                if (_mandantListSearchPattern != value)
                    _mandantListSearchPattern = value;
                // An empty string is stored as null, so "" and null mean the same; whitespace such
                // as " " is kept as given.
                if (_mandantListSearchPattern == "")
                    _mandantListSearchPattern = null;
                OnPropertyChanged("MandantListSearchPattern");
            }
        }

        /// <summary>
        /// Page size used for list reloads; ImportCommandBase treats 0 as unset and falls back to
        /// LastMandantPageSize.
        /// </summary>
        private int _mandantPageSize;
        public int MandantPageSize
        {
            get
            { return _mandantPageSize; }
            set
            {
                if (_mandantPageSize != value)
                    _mandantPageSize = value;
                OnPropertyChanged("MandantPageSize");
            }
        }

        /// <summary>
        /// Page index passed together with the page size to GetMandants after an import.
        /// </summary>
        private int _mandantPageIndex;
        public int MandantPageIndex
        {
            get
            { return _mandantPageIndex; }
            set
            {
                if (_mandantPageIndex != value)
                    _mandantPageIndex = value;
                OnPropertyChanged("MandantPageIndex");
            }
        }

        /// <summary>
        /// Each command property below follows one pattern: the command is built on first read with
        /// WorkingViewModel, and the same instance is returned afterwards, so bindings and callers
        /// share it for the lifetime of this view model.
        /// </summary>
        private ICommand _refreshMandantList;
        public ICommand RefreshMandantList
        {
            get
            {
                if (_refreshMandantList == null)
                {
                    // Backed by RefreshMandantListCommand; unlike most properties here, the
                    // property name carries no Command suffix.
                    _refreshMandantList = new RefreshMandantListCommand(WorkingViewModel);
                }
                return _refreshMandantList;
            }
        }

        /// <summary>
        /// Backed by MandantListSearchChangedCommand. Like every command class here, it is bound to
        /// this view model, not to ManagementViewModel.
        /// </summary>
        private ICommand _mandantListSearchChangedCommand;
        public ICommand MandantListSearchChangedCommand
        {
            get
            {
                if (_mandantListSearchChangedCommand == null)
                {
                    _mandantListSearchChangedCommand = new MandantListSearchChangedCommand(WorkingViewModel);
                }
                return _mandantListSearchChangedCommand;
            }
        }

        /// <summary>
        /// The export commands mostly come in pairs: one property for the single-mandant class and
        /// one whose class name carries Serie. Each property holds its own instance built from the
        /// same view model.
        /// </summary>
        private ICommand _exportMandantDialogCommand;
        public ICommand ExportMandantDialogCommand
        {
            get
            {
                if (_exportMandantDialogCommand == null)
                {
                    _exportMandantDialogCommand = new ExportMandantDialogCommand(WorkingViewModel);
                }
                return _exportMandantDialogCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of ExportMandantDialogCommand; here the word order is SerieExport,
        /// while the later pairs use ExportSerie, matching their class names.
        /// </summary>
        private ICommand _serieExportMandantDialogCommand;
        public ICommand SerieExportMandantDialogCommand
        {
            get
            {
                if (_serieExportMandantDialogCommand == null)
                {
                    _serieExportMandantDialogCommand = new SerieExportMandantDialogCommand(WorkingViewModel);
                }
                return _serieExportMandantDialogCommand;
            }
        }

        /// <summary>
        /// Backed by ExportMandantCommand; its Serie counterpart, ExportSerieMandantCommand, is
        /// declared further down after the property-list commands.
        /// </summary>
        private ICommand _exportMandantCommand;
        public ICommand ExportMandantCommand
        {
            get
            {
                if (_exportMandantCommand == null)
                {
                    _exportMandantCommand = new ExportMandantCommand(WorkingViewModel);
                }
                return _exportMandantCommand;
            }
        }

        /// <summary>
        /// Backed by ExportMandantGBNetCommand; no Serie counterpart is declared here.
        /// </summary>
        private ICommand _exportMandantGBNetCommand;
        public ICommand ExportMandantGBNetCommand
        {
            get
            {
                if (_exportMandantGBNetCommand == null)
                {
                    _exportMandantGBNetCommand = new ExportMandantGBNetCommand(WorkingViewModel);
                }
                return _exportMandantGBNetCommand;
            }
        }

        /// <summary>
        /// Backed by ExportMandantGBNetPropertyListCommand, an instance separate from the GBNet
        /// export above.
        /// </summary>
        private ICommand _exportMandantGBNetPropertyListCommand;
        public ICommand ExportMandantGBNetPropertyListCommand
        {
            get
            {
                if (_exportMandantGBNetPropertyListCommand == null)
                {
                    _exportMandantGBNetPropertyListCommand = new ExportMandantGBNetPropertyListCommand(WorkingViewModel);
                }
                return _exportMandantGBNetPropertyListCommand;
            }
        }

        /// <summary>
        /// Print-view export for a single mandant; ExportSerieMandantPrintViewCommand below is its
        /// Serie counterpart.
        /// </summary>
        private ICommand _exportMandantPrintViewCommand;
        public ICommand ExportMandantPrintViewCommand
        {
            get
            {
                if (_exportMandantPrintViewCommand == null)
                {
                    _exportMandantPrintViewCommand = new ExportMandantPrintViewCommand(WorkingViewModel);
                }
                return _exportMandantPrintViewCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of ExportMandantPrintViewCommand, built from the same view model.
        /// </summary>
        private ICommand _exportSerieMandantPrintViewCommand;
        public ICommand ExportSerieMandantPrintViewCommand
        {
            get
            {
                if (_exportSerieMandantPrintViewCommand == null)
                {
                    _exportSerieMandantPrintViewCommand = new ExportSerieMandantPrintViewCommand(WorkingViewModel);
                }
                return _exportSerieMandantPrintViewCommand;
            }
        }

        /// <summary>
        /// First of six single-mandant accounts-summary print-view commands: the plain summary,
        /// followed by the Effect, Approvement, Asset, Passive and Lose variants, each backed by
        /// its own class.
        /// </summary>
        private ICommand _exportMandantPrintViewAccountsSummaryCommand;
        public ICommand ExportMandantPrintViewAccountsSummaryCommand
        {
            get
            {
                if (_exportMandantPrintViewAccountsSummaryCommand == null)
                {
                    _exportMandantPrintViewAccountsSummaryCommand = new ExportMandantPrintViewAccountsSummaryCommand(WorkingViewModel);
                }
                return _exportMandantPrintViewAccountsSummaryCommand;
            }
        }

        /// <summary>
        /// Effect variant of the single-mandant accounts summary.
        /// </summary>
        private ICommand _exportMandantPrintViewAccountsSummaryEffectCommand;
        public ICommand ExportMandantPrintViewAccountsSummaryEffectCommand
        {
            get
            {
                if (_exportMandantPrintViewAccountsSummaryEffectCommand == null)
                {
                    _exportMandantPrintViewAccountsSummaryEffectCommand = new ExportMandantPrintViewAccountsSummaryEffectCommand(WorkingViewModel);
                }
                return _exportMandantPrintViewAccountsSummaryEffectCommand;
            }
        }

        /// <summary>
        /// Approvement variant; in the Serie group its counterpart comes last, not second.
        /// </summary>
        private ICommand _exportMandantPrintViewAccountsSummaryApprovementCommand;
        public ICommand ExportMandantPrintViewAccountsSummaryApprovementCommand
        {
            get
            {
                if (_exportMandantPrintViewAccountsSummaryApprovementCommand == null)
                {
                    _exportMandantPrintViewAccountsSummaryApprovementCommand = new ExportMandantPrintViewAccountsSummaryApprovementCommand(WorkingViewModel);
                }
                return _exportMandantPrintViewAccountsSummaryApprovementCommand;
            }
        }

        /// <summary>
        /// Asset variant of the single-mandant accounts summary.
        /// </summary>
        private ICommand _exportMandantPrintViewAccountsSummaryAssetCommand;
        public ICommand ExportMandantPrintViewAccountsSummaryAssetCommand
        {
            get
            {
                if (_exportMandantPrintViewAccountsSummaryAssetCommand == null)
                {
                    _exportMandantPrintViewAccountsSummaryAssetCommand = new ExportMandantPrintViewAccountsSummaryAssetCommand(WorkingViewModel);
                }
                return _exportMandantPrintViewAccountsSummaryAssetCommand;
            }
        }

        /// <summary>
        /// Passive variant of the single-mandant accounts summary.
        /// </summary>
        private ICommand _exportMandantPrintViewAccountsSummaryPassiveCommand;
        public ICommand ExportMandantPrintViewAccountsSummaryPassiveCommand
        {
            get
            {
                if (_exportMandantPrintViewAccountsSummaryPassiveCommand == null)
                {
                    _exportMandantPrintViewAccountsSummaryPassiveCommand = new ExportMandantPrintViewAccountsSummaryPassiveCommand(WorkingViewModel);
                }
                return _exportMandantPrintViewAccountsSummaryPassiveCommand;
            }
        }

        /// <summary>
        /// Lose variant, the last of the single-mandant accounts-summary group.
        /// </summary>
        private ICommand _exportMandantPrintViewAccountsSummaryLoseCommand;
        public ICommand ExportMandantPrintViewAccountsSummaryLoseCommand
        {
            get
            {
                if (_exportMandantPrintViewAccountsSummaryLoseCommand == null)
                {
                    _exportMandantPrintViewAccountsSummaryLoseCommand = new ExportMandantPrintViewAccountsSummaryLoseCommand(WorkingViewModel);
                }
                return _exportMandantPrintViewAccountsSummaryLoseCommand;
            }
        }

        /// <summary>
        /// The six Serie accounts-summary commands follow in the order plain, Effect, Asset,
        /// Passive, Lose, Approvement, which differs from the single-mandant order above.
        /// </summary>
        private ICommand _exportSerieMandantPrintViewAccountsSummaryCommand;
        public ICommand ExportSerieMandantPrintViewAccountsSummaryCommand
        {
            get
            {
                if (_exportSerieMandantPrintViewAccountsSummaryCommand == null)
                {
                    _exportSerieMandantPrintViewAccountsSummaryCommand = new ExportSerieMandantPrintViewAccountsSummaryCommand(WorkingViewModel);
                }
                return _exportSerieMandantPrintViewAccountsSummaryCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of the Effect variant.
        /// </summary>
        private ICommand _exportSerieMandantPrintViewAccountsSummaryEffectCommand;
        public ICommand ExportSerieMandantPrintViewAccountsSummaryEffectCommand
        {
            get
            {
                if (_exportSerieMandantPrintViewAccountsSummaryEffectCommand == null)
                {
                    _exportSerieMandantPrintViewAccountsSummaryEffectCommand = new ExportSerieMandantPrintViewAccountsSummaryEffectCommand(WorkingViewModel);
                }
                return _exportSerieMandantPrintViewAccountsSummaryEffectCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of the Asset variant.
        /// </summary>
        private ICommand _exportSerieMandantPrintViewAccountsSummaryAssetCommand;
        public ICommand ExportSerieMandantPrintViewAccountsSummaryAssetCommand
        {
            get
            {
                if (_exportSerieMandantPrintViewAccountsSummaryAssetCommand == null)
                {
                    _exportSerieMandantPrintViewAccountsSummaryAssetCommand = new ExportSerieMandantPrintViewAccountsSummaryAssetCommand(WorkingViewModel);
                }
                return _exportSerieMandantPrintViewAccountsSummaryAssetCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of the Passive variant.
        /// </summary>
        private ICommand _exportSerieMandantPrintViewAccountsSummaryPassiveCommand;
        public ICommand ExportSerieMandantPrintViewAccountsSummaryPassiveCommand
        {
            get
            {
                if (_exportSerieMandantPrintViewAccountsSummaryPassiveCommand == null)
                {
                    _exportSerieMandantPrintViewAccountsSummaryPassiveCommand = new ExportSerieMandantPrintViewAccountsSummaryPassiveCommand(WorkingViewModel);
                }
                return _exportSerieMandantPrintViewAccountsSummaryPassiveCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of the Lose variant.
        /// </summary>
        private ICommand _exportSerieMandantPrintViewAccountsSummaryLoseCommand;
        public ICommand ExportSerieMandantPrintViewAccountsSummaryLoseCommand
        {
            get
            {
                if (_exportSerieMandantPrintViewAccountsSummaryLoseCommand == null)
                {
                    _exportSerieMandantPrintViewAccountsSummaryLoseCommand = new ExportSerieMandantPrintViewAccountsSummaryLoseCommand(WorkingViewModel);
                }
                return _exportSerieMandantPrintViewAccountsSummaryLoseCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of the Approvement variant, declared last in its group.
        /// </summary>
        private ICommand _exportSerieMandantPrintViewAccountsSummaryApprovementCommand;
        public ICommand ExportSerieMandantPrintViewAccountsSummaryApprovementCommand
        {
            get
            {
                if (_exportSerieMandantPrintViewAccountsSummaryApprovementCommand == null)
                {
                    _exportSerieMandantPrintViewAccountsSummaryApprovementCommand = new ExportSerieMandantPrintViewAccountsSummaryApprovementCommand(WorkingViewModel);
                }
                return _exportSerieMandantPrintViewAccountsSummaryApprovementCommand;
            }
        }

        /// <summary>
        /// Backed by ExportMandantCommandExtended; here the Extended suffix follows Command in both
        /// the property name and the class name.
        /// </summary>
        private ICommand _exportMandantCommandExtended;
        public ICommand ExportMandantCommandExtended
        {
            get
            {
                if (_exportMandantCommandExtended == null)
                {
                    _exportMandantCommandExtended = new ExportMandantCommandExtended(WorkingViewModel);
                }
                return _exportMandantCommandExtended;
            }
        }

        /// <summary>
        /// Serie counterpart of ExportMandantCommandExtended.
        /// </summary>
        private ICommand _exportSerieMandantCommandExtended;
        public ICommand ExportSerieMandantCommandExtended
        {
            get
            {
                if (_exportSerieMandantCommandExtended == null)
                {
                    _exportSerieMandantCommandExtended = new ExportSerieMandantCommandExtended(WorkingViewModel);
                }
                return _exportSerieMandantCommandExtended;
            }
        }

        /// <summary>
        /// Backed by ExportMandantShowMailDialogCommand; the Serie version follows directly.
        /// </summary>
        private ICommand _exportMandantShowMailDialogCommand;
        public ICommand ExportMandantShowMailDialogCommand
        {
            get
            {
                if (_exportMandantShowMailDialogCommand == null)
                {
                    _exportMandantShowMailDialogCommand = new ExportMandantShowMailDialogCommand(WorkingViewModel);
                }
                return _exportMandantShowMailDialogCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of the mail-dialog command above.
        /// </summary>
        private ICommand _exportSerieMandantShowMailDialogCommand;
        public ICommand ExportSerieMandantShowMailDialogCommand
        {
            get
            {
                if (_exportSerieMandantShowMailDialogCommand == null)
                {
                    _exportSerieMandantShowMailDialogCommand = new ExportSerieMandantShowMailDialogCommand(WorkingViewModel);
                }
                return _exportSerieMandantShowMailDialogCommand;
            }
        }

        /// <summary>
        /// Backed by ExportMandantShowCleanUpAccountsDialogCommand; the Serie version follows
        /// directly.
        /// </summary>
        private ICommand _exportMandantShowCleanUpAccountsDialogCommand;
        public ICommand ExportMandantShowCleanUpAccountsDialogCommand
        {
            get
            {
                if (_exportMandantShowCleanUpAccountsDialogCommand == null)
                {
                    _exportMandantShowCleanUpAccountsDialogCommand = new ExportMandantShowCleanUpAccountsDialogCommand(WorkingViewModel);
                }
                return _exportMandantShowCleanUpAccountsDialogCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of the clean-up-accounts dialog command.
        /// </summary>
        private ICommand _exportSerieMandantShowCleanUpAccountsDialogCommand;
        public ICommand ExportSerieMandantShowCleanUpAccountsDialogCommand
        {
            get
            {
                if (_exportSerieMandantShowCleanUpAccountsDialogCommand == null)
                {
                    _exportSerieMandantShowCleanUpAccountsDialogCommand = new ExportSerieMandantShowCleanUpAccountsDialogCommand(WorkingViewModel);
                }
                return _exportSerieMandantShowCleanUpAccountsDialogCommand;
            }
        }

        /// <summary>
        /// Backed by ExportMandantPropertyCompleteDialogCommand; the Serie version follows
        /// directly.
        /// </summary>
        private ICommand _exportMandantPropertyCompleteDialogCommand;
        public ICommand ExportMandantPropertyCompleteDialogCommand
        {
            get
            {
                if (_exportMandantPropertyCompleteDialogCommand == null)
                {
                    _exportMandantPropertyCompleteDialogCommand = new ExportMandantPropertyCompleteDialogCommand(WorkingViewModel);
                }
                return _exportMandantPropertyCompleteDialogCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of the property-complete dialog command.
        /// </summary>
        private ICommand _exportSerieMandantPropertyCompleteDialogCommand;
        public ICommand ExportSerieMandantPropertyCompleteDialogCommand
        {
            get
            {
                if (_exportSerieMandantPropertyCompleteDialogCommand == null)
                {
                    _exportSerieMandantPropertyCompleteDialogCommand = new ExportSerieMandantPropertyCompleteDialogCommand(WorkingViewModel);
                }
                return _exportSerieMandantPropertyCompleteDialogCommand;
            }
        }

        /// <summary>
        /// In this group the two Serie dialog commands are declared before their single-mandant
        /// counterparts, which follow after
        /// ExportSerieMandantShowRemoveAccountentriesDialogCommand.
        /// </summary>
        private ICommand _exportSerieMandantShowDeleteTransferpositionsDialogCommand;
        public ICommand ExportSerieMandantShowDeleteTransferpositionsDialogCommand
        {
            get
            {
                if (_exportSerieMandantShowDeleteTransferpositionsDialogCommand == null)
                {
                    _exportSerieMandantShowDeleteTransferpositionsDialogCommand = new ExportSerieMandantShowDeleteTransferpositionsDialogCommand(WorkingViewModel);
                }
                return _exportSerieMandantShowDeleteTransferpositionsDialogCommand;
            }
        }

        /// <summary>
        /// Serie dialog command for account entries;
        /// ExportMandantShowRemoveAccountentriesDialogCommand below is its single-mandant
        /// counterpart.
        /// </summary>
        private ICommand _exportSerieMandantShowRemoveAccountentriesDialogCommand;
        public ICommand ExportSerieMandantShowRemoveAccountentriesDialogCommand
        {
            get
            {
                if (_exportSerieMandantShowRemoveAccountentriesDialogCommand == null)
                {
                    _exportSerieMandantShowRemoveAccountentriesDialogCommand = new ExportSerieMandantShowRemoveAccountentriesDialogCommand(WorkingViewModel);
                }
                return _exportSerieMandantShowRemoveAccountentriesDialogCommand;
            }
        }

        /// <summary>
        /// Single-mandant counterpart of the Serie transfer-positions dialog command above.
        /// </summary>
        private ICommand _exportMandantShowDeleteTransferpositionsDialogCommand;
        public ICommand ExportMandantShowDeleteTransferpositionsDialogCommand
        {
            get
            {
                if (_exportMandantShowDeleteTransferpositionsDialogCommand == null)
                {
                    _exportMandantShowDeleteTransferpositionsDialogCommand = new ExportMandantShowDeleteTransferpositionsDialogCommand(WorkingViewModel);
                }
                return _exportMandantShowDeleteTransferpositionsDialogCommand;
            }
        }

        /// <summary>
        /// Single-mandant counterpart of the Serie account-entries dialog command above.
        /// </summary>
        private ICommand _exportMandantShowRemoveAccountentriesDialogCommand;
        public ICommand ExportMandantShowRemoveAccountentriesDialogCommand
        {
            get
            {
                if (_exportMandantShowRemoveAccountentriesDialogCommand == null)
                {
                    _exportMandantShowRemoveAccountentriesDialogCommand = new ExportMandantShowRemoveAccountentriesDialogCommand(WorkingViewModel);
                }
                return _exportMandantShowRemoveAccountentriesDialogCommand;
            }
        }

        /// <summary>
        /// Serie property-list import; its single-mandant counterpart,
        /// ExportMandantImportPropertyListCommand, follows after the cut-off-date command.
        /// </summary>
        private ICommand _exportSerieMandantImportPropertyListCommand;
        public ICommand ExportSerieMandantImportPropertyListCommand
        {
            get
            {
                if (_exportSerieMandantImportPropertyListCommand == null)
                {
                    _exportSerieMandantImportPropertyListCommand = new ExportSerieMandantImportPropertyListCommand(WorkingViewModel);
                }
                return _exportSerieMandantImportPropertyListCommand;
            }
        }

        /// <summary>
        /// Serie cut-off-date dialog command; the separate ShowCutOffDateMandantCommand further
        /// down is backed by a class of another name.
        /// </summary>
        private ICommand _exportSerieMandantShowCutOffDateDialogCommand;
        public ICommand ExportSerieMandantShowCutOffDateDialogCommand
        {
            get
            {
                if (_exportSerieMandantShowCutOffDateDialogCommand == null)
                {
                    _exportSerieMandantShowCutOffDateDialogCommand = new ExportSerieMandantShowCutOffDateDialogCommand(WorkingViewModel);
                }
                return _exportSerieMandantShowCutOffDateDialogCommand;
            }
        }
        /// <summary>
        /// Single-mandant counterpart of ExportSerieMandantImportPropertyListCommand.
        /// </summary>
        private ICommand _exportMandantImportPropertyListCommand;
        public ICommand ExportMandantImportPropertyListCommand
        {
            get
            {
                if (_exportMandantImportPropertyListCommand == null)
                {
                    _exportMandantImportPropertyListCommand = new ExportMandantImportPropertyListCommand(WorkingViewModel);
                }
                return _exportMandantImportPropertyListCommand;
            }
        }

        /// <summary>
        /// Serie counterpart of ExportMandantCommand, declared apart from it.
        /// </summary>
        private ICommand _exportSerieMandantCommand;
        public ICommand ExportSerieMandantCommand
        {
            get
            {
                if (_exportSerieMandantCommand == null)
                {
                    _exportSerieMandantCommand = new ExportSerieMandantCommand(WorkingViewModel);
                }
                return _exportSerieMandantCommand;
            }
        }


        /// <summary>
        /// Backed by OpenMandantListCommand, which, like the commands above, receives this view
        /// model.
        /// </summary>
        private ICommand _openMandantListCommand;
        public ICommand OpenMandantListCommand
        {
            get
            {
                if (_openMandantListCommand == null)
                {
                    _openMandantListCommand = new OpenMandantListCommand(WorkingViewModel);
                }
                return _openMandantListCommand;
            }
        }

        /// <summary>
        /// Backed by ShowCreateMandantCommand; CreateMandantCommand further down is a separate
        /// instance of another class.
        /// </summary>
        private ICommand _showCreateMandantCommand;
        public ICommand ShowCreateMandantCommand
        {
            get
            {
                if (_showCreateMandantCommand == null)
                {
                    _showCreateMandantCommand = new ShowCreateMandantCommand(WorkingViewModel);
                }
                return _showCreateMandantCommand;
            }
        }

        /// <summary>
        /// Backed by CopyMandantLastTransferNextYearCommand; CreateMandantCopyCommand further down
        /// is backed by a different class.
        /// </summary>
        private ICommand _copyMandantLastTransferNextYearCommand;
        public ICommand CopyMandantLastTransferNextYearCommand
        {
            get
            {
                if (_copyMandantLastTransferNextYearCommand == null)
                {
                    _copyMandantLastTransferNextYearCommand = new CopyMandantLastTransferNextYearCommand(WorkingViewModel);
                }
                return _copyMandantLastTransferNextYearCommand;
            }
        }

        /// <summary>
        /// Backed by ShowEditMandantCommand; UpdateMandantCommand further down is a separate
        /// instance of another class.
        /// </summary>
        private ICommand _showEditMandantCommand;
        public ICommand ShowEditMandantCommand
		{
			get
			{
				if (_showEditMandantCommand == null)
				{
					_showEditMandantCommand = new ShowEditMandantCommand(WorkingViewModel);
				}
				return _showEditMandantCommand;
            }
        }

        /// <summary>
        /// Backed by ShowReportCommand, built on first read.
        /// </summary>
        private ICommand _showReportCommand;
        public ICommand ShowReportCommand
        {
            get
            {
                if (_showReportCommand == null)
                {
                    _showReportCommand = new ShowReportCommand(WorkingViewModel);
                }
                return _showReportCommand;
            }
        }

        /// <summary>
        /// Backed by ShowSloCommand, built on first read.
        /// </summary>
        private ICommand _showSloCommand;
        public ICommand ShowSloCommand
        {
            get
            {
                if (_showSloCommand == null)
                {
                    _showSloCommand = new ShowSloCommand(WorkingViewModel);
                }
                return _showSloCommand;
            }
        }

        /// <summary>
        /// Backed by ShowCreateInventarexportCommand, built on first read.
        /// </summary>
        private ICommand _showCreateInventarexportCommand;
        public ICommand ShowCreateInventarexportCommand
        {
            get
            {
                if (_showCreateInventarexportCommand == null)
                {
                    _showCreateInventarexportCommand = new ShowCreateInventarexportCommand(WorkingViewModel);
                }
                return _showCreateInventarexportCommand;
            }
        }

        /// <summary>
        /// Backed by ShowSaveInventarPDF_AsCommand; the property keeps the class's underscore
        /// spelling.
        /// </summary>
        private ICommand _showSaveInventarPDF_AsCommand;
        public ICommand ShowSaveInventarPDF_AsCommand
        {
            get
            {
                if (_showSaveInventarPDF_AsCommand == null)
                {
                    _showSaveInventarPDF_AsCommand = new ShowSaveInventarPDF_AsCommand(WorkingViewModel);
                }
                return _showSaveInventarPDF_AsCommand;
            }
        }

        /// <summary>
        /// Backed by ExportInventarPDF; the property and the class share this name without a
        /// Command suffix.
        /// </summary>
        private ICommand _exportInventarPDF;
        public ICommand ExportInventarPDF
        {
            get
            {
                if (_exportInventarPDF == null)
                {
                    _exportInventarPDF = new ExportInventarPDF(WorkingViewModel);
                }
                return _exportInventarPDF;
            }
        }

        /// <summary>
        /// Backed by ShowMailingInventarPDF_Command, built on first read.
        /// </summary>
        private ICommand _showMailingInventarPDF_Command;
        public ICommand ShowMailingInventarPDF_Command
        {
            get
            {
                if (_showMailingInventarPDF_Command == null)
                {
                    _showMailingInventarPDF_Command = new ShowMailingInventarPDF_Command(WorkingViewModel);
                }
                return _showMailingInventarPDF_Command;
            }
        }


        /// <summary>
        /// Backed by SaveInventarHTML_AsCommand, built on first read.
        /// </summary>
        private ICommand _saveInventarHTML_AsCommand;
        public ICommand SaveInventarHTML_AsCommand
        {
            get
            {
                if (_saveInventarHTML_AsCommand == null)
                {
                    _saveInventarHTML_AsCommand = new SaveInventarHTML_AsCommand(WorkingViewModel);
                }
                return _saveInventarHTML_AsCommand;
            }
        }



        /// <summary>
        /// Backed by ShowEditInventarCommand, built on first read.
        /// </summary>
        private ICommand _showEditInventarCommand;
        public ICommand ShowEditInventarCommand
        {
            get
            {
                if (_showEditInventarCommand == null)
                {
                    _showEditInventarCommand = new ShowEditInventarCommand(WorkingViewModel);
                }
                return _showEditInventarCommand;
            }
        }

        /// <summary>
        /// The property is named ReleaseInventarCommand but holds an ImportInventarReleaseCommand
        /// instance.
        /// </summary>
        private ICommand _releaseInventarCommand;
        public ICommand ReleaseInventarCommand
        {
            get
            {
                if (_releaseInventarCommand == null)
                {
                    _releaseInventarCommand = new ImportInventarReleaseCommand(WorkingViewModel);
                }
                return _releaseInventarCommand;
            }
        }

        /// <summary>
        /// Backed by ShowMoveMandantCommand, built on first read.
        /// </summary>
        private ICommand _showMoveMandantCommand;
        public ICommand ShowMoveMandantCommand
        {
            get
            {
                if (_showMoveMandantCommand == null)
                {
                    _showMoveMandantCommand = new ShowMoveMandantCommand(WorkingViewModel);
                }
                return _showMoveMandantCommand;
            }
        }

        /// <summary>
        /// Backed by ShowCutOffDateMandantCommand, a class distinct from the Serie cut-off-date
        /// dialog command above.
        /// </summary>
        private ICommand _showCutOffDateMandantCommand;
        public ICommand ShowCutOffDateMandantCommand
        {
            get
            {
                if (_showCutOffDateMandantCommand == null)
                {
                    _showCutOffDateMandantCommand = new ShowCutOffDateMandantCommand(WorkingViewModel);
                }
                return _showCutOffDateMandantCommand;
            }
        }

        /// <summary>
        /// Backed by ToggleMandantCommand, built on first read.
        /// </summary>
        private ICommand _toggleMandantCommand;
        public ICommand ToggleMandantCommand
        {
            get
            {
                if (_toggleMandantCommand == null)
                {
                    _toggleMandantCommand = new ToggleMandantCommand(WorkingViewModel);
                }
                return _toggleMandantCommand;
            }
        }

        /// <summary>
        /// Backed by DeleteMandantCommand; MandantCanBeDeleted above is the property that exposes
        /// the admin and transfer-date condition for the current selection.
        /// </summary>
        private ICommand _deleteMandantCommand;
        public ICommand DeleteMandantCommand
        {
            get
            {
                if (_deleteMandantCommand == null)
                {
                    _deleteMandantCommand = new DeleteMandantCommand(WorkingViewModel);
                }
                return _deleteMandantCommand;
            }
        }

        /// <summary>
        /// Backed by CreateMandantCommand, a separate instance from ShowCreateMandantCommand.
        /// </summary>
        private ICommand _createMandantCommand;
		public ICommand CreateMandantCommand
		{
			get
			{
				if (_createMandantCommand == null)
				{
					_createMandantCommand = new CreateMandantCommand(WorkingViewModel);
				}
				return _createMandantCommand;
			}
		}

        /// <summary>
        /// Backed by RestoreMandantBackupCommand, built on first read.
        /// </summary>
        private ICommand _restoreMandantBackupCommand;
        public ICommand RestoreMandantBackupCommand
        {
            get
            {
                if (_restoreMandantBackupCommand == null)
                {
                    _restoreMandantBackupCommand = new RestoreMandantBackupCommand(WorkingViewModel);
                }
                return _restoreMandantBackupCommand;
            }
        }

        /// <summary>
        /// Backed by CreateMandantBackupCommand; CreateSkrCoreMandantBackupCommand below holds a
        /// separate instance of another class.
        /// </summary>
        private ICommand _createMandantBackupCommand;
        public ICommand CreateMandantBackupCommand
        {
            get
            {
                if (_createMandantBackupCommand == null)
                {
                    _createMandantBackupCommand = new CreateMandantBackupCommand(WorkingViewModel);
                }
                return _createMandantBackupCommand;
            }
        }

        /// <summary>
        /// Backed by CreateSkrCoreMandantBackupCommand, built on first read.
        /// </summary>
        private ICommand _createSkrCoreMandantBackupCommand;
        public ICommand CreateSkrCoreMandantBackupCommand
        {
            get
            {
                if (_createSkrCoreMandantBackupCommand == null)
                {
                    _createSkrCoreMandantBackupCommand = new CreateSkrCoreMandantBackupCommand(WorkingViewModel);
                }
                return _createSkrCoreMandantBackupCommand;
            }
        }

        /// <summary>
        /// Backed by CreateMandantCopyCommand, built on first read.
        /// </summary>
        private ICommand _createMandantCopyCommand;
        public ICommand CreateMandantCopyCommand
        {
            get
            {
                if (_createMandantCopyCommand == null)
                {
                    _createMandantCopyCommand = new CreateMandantCopyCommand(WorkingViewModel);
                }
                return _createMandantCopyCommand;
            }
        }

        /// <summary>
        /// Backed by ImportMandantFromCsvCommand, built on first read.
        /// </summary>
        private ICommand _importMandantFromCsvCommand;
        public ICommand ImportMandantFromCsvCommand
        {
            get
            {
                if (_importMandantFromCsvCommand == null)
                {
                    _importMandantFromCsvCommand = new ImportMandantFromCsvCommand(WorkingViewModel);
                }
                return _importMandantFromCsvCommand;
            }
        }

        /// <summary>
        /// Backed by ImportMandantFromCashCommand, built on first read.
        /// </summary>
        private ICommand _importMandantFromCashCommand;
        public ICommand ImportMandantFromCashCommand
        {
            get
            {
                if (_importMandantFromCashCommand == null)
                {
                    _importMandantFromCashCommand = new ImportMandantFromCashCommand(WorkingViewModel);
                }
                return _importMandantFromCashCommand;
            }
        }

        /// <summary>
        /// Backed by UpdateMandantCommand, built on first read.
        /// </summary>
        private ICommand _updateMandantCommand;
		public ICommand UpdateMandantCommand
		{
			get
			{
				if (_updateMandantCommand == null)
				{
					_updateMandantCommand = new UpdateMandantCommand(WorkingViewModel);
				}
				return _updateMandantCommand;
			}
		}

        /// <summary>
        /// Backed by ImportMandantFromInventarCommand, a class distinct from ImportInventarCommand.
        /// </summary>
        private ICommand _importMandantFromInventarCommand;
        public ICommand ImportMandantFromInventarCommand
        {
            get
            {
                if (_importMandantFromInventarCommand == null)
                {
                    _importMandantFromInventarCommand = new ImportMandantFromInventarCommand(WorkingViewModel);
                }
                return _importMandantFromInventarCommand;
            }
        }

        /// <summary>
        /// Backed by BuildAccountTreeCommand, built on first read.
        /// </summary>
        private ICommand _buildAccountTreeCommand;
        public ICommand BuildAccountTreeCommand
        {
            get
            {
                if (_buildAccountTreeCommand == null)
                {
                    _buildAccountTreeCommand = new BuildAccountTreeCommand(WorkingViewModel);
                }
                return _buildAccountTreeCommand;
            }
        }

        /// <summary>
        /// Backed by SaveMandantSettingsCommand, built on first read.
        /// </summary>
        private ICommand _saveMandantSettingsCommand;
        public ICommand SaveMandantSettingsCommand
        {
            get
            {
                if (_saveMandantSettingsCommand == null)
                {
                    _saveMandantSettingsCommand = new SaveMandantSettingsCommand(WorkingViewModel);
                }
                return _saveMandantSettingsCommand;
            }
        }

        /// <summary>
        /// Backed by CheckLegalFormCommand, built on first read.
        /// </summary>
        private ICommand _checkLegalFormCommand;
        public ICommand CheckLegalFormCommand
        {
            get
            {
                if (_checkLegalFormCommand == null)
                {
                    _checkLegalFormCommand = new CheckLegalFormCommand(WorkingViewModel);
                }
                return _checkLegalFormCommand;
            }
        }

        /// <summary>
        /// Unlike the others, typed as DelegateCommand rather than ICommand. It is built from two
        /// methods of this class, OnExportMandantPrintViewDataOptions to execute and
        /// CanExportMandantPrintViewDataOptions to decide whether it is enabled, instead of a
        /// command class that takes the view model.
        /// </summary>
        private DelegateCommand _exportMandantPrintViewDataOptionsCommand;
        public DelegateCommand ExportMandantPrintViewDataOptionsCommand
        {
            get
            {
                if (_exportMandantPrintViewDataOptionsCommand == null)
                {
                    _exportMandantPrintViewDataOptionsCommand = new DelegateCommand(OnExportMandantPrintViewDataOptions, CanExportMandantPrintViewDataOptions);
                }
                return _exportMandantPrintViewDataOptionsCommand;
            }
        }
    }
}
