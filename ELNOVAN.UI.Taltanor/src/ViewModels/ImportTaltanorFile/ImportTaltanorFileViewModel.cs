/*
 * Backs the file-import view: it holds a path, a list of candidate file items, a mirror of that
 * list used to decide importability, and the chosen file names, and it wires the select, import
 * and download-link commands to this instance. IsFileSelected and CanImportTaltanorFiles are
 * computed, so the view model listens to its own PropertyChanged event and to ImportFiles changes
 * to re-announce IsFileSelected. Activated adds two menu entries, attaches those handlers and
 * resets the list and selection, and Deactivated undoes each of these steps.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Taltanor.Commands.ImportTaltanorFile;
using ELNOVAN.UI.Taltanor.Model;
using ELNOVAN.UI.Taltanor.ViewModels.Common;

using ELNOVAN.UI.Taltanor.Localization;
namespace ELNOVAN.UI.Taltanor.ViewModels.ImportTaltanorFile
{
    public class ImportTaltanorFileViewModel : TaltanorViewModelBase
    {
        private string path;
        private readonly ObservableCollection<ImportFakturaFileItem> importFiles = new ObservableCollection<ImportFakturaFileItem>();
        /// <summary>
        /// Within this class it is filled only by UpdateSelectedImportFiles, which copies every
        /// item from ImportFiles; it does not follow later ImportFiles changes by itself.
        /// </summary>
        private readonly ObservableCollection<ImportFakturaFileItem> selectedImportFiles = new ObservableCollection<ImportFakturaFileItem>();

        /// <summary>
        /// Null means nothing has been chosen; IsFileSelected tests only for null, so an empty list
        /// still counts as selected.
        /// </summary>
        private List<string> selectedFiles;

        private ICommand selectTaltanorFileCommand;
        private ICommand importTaltanorFileCommand;
        private ICommand taltanorFakturaDownloadLinkCommand;

        public ImportTaltanorFileViewModel(TaltanorViewModel taltanorViewModel) : base(taltanorViewModel)
        {
            SelectTaltanorFileCommand = new SelectTaltanorFileCommand(this);
            ImportTaltanorFileCommand = new ImportTaltanorFileCommand(this);
            TaltanorFakturaDownloadLinkCommand = new TaltanorFakturaDownloadLinkCommand(this);
        }

        public string Path
        {
            get { return path; }
            set { Set(() => Path, ref path, value); }
        }

        public ObservableCollection<ImportFakturaFileItem> ImportFiles
        {
            get { return importFiles; }
        }

        public ObservableCollection<ImportFakturaFileItem> SelectedImportFiles
        {
            get { return selectedImportFiles; }
        }

        public List<string> SelectedFiles
        {
            get { return selectedFiles; }
            set { Set(() => SelectedFiles, ref selectedFiles, value); }
        }

        public bool IsFileSelected
        {
            get { return SelectedFiles != null; }
        }

        /// <summary>
        /// The result is true when at least one mirrored item has IsValidFaktura set; for example,
        /// three items with one valid give a count of 1, so true, while an empty mirror gives
        /// false.
        /// </summary>
        public bool CanImportTaltanorFiles
        {
            get
            {
                if (SelectedImportFiles != null)
                {
                    return SelectedImportFiles.Count(s => s.IsValidFaktura) > 0;
                }
                return false;
            }
        }

        public ICommand SelectTaltanorFileCommand
        {
            get { return selectTaltanorFileCommand; }
            private set { Set(() => SelectTaltanorFileCommand, ref selectTaltanorFileCommand, value); }
        }

        public ICommand ImportTaltanorFileCommand
        {
            get { return importTaltanorFileCommand; }
            private set { Set(() => ImportTaltanorFileCommand, ref importTaltanorFileCommand, value); }
        }

        public ICommand TaltanorFakturaDownloadLinkCommand
        {
            get { return taltanorFakturaDownloadLinkCommand; }
            private set { Set(() => TaltanorFakturaDownloadLinkCommand, ref taltanorFakturaDownloadLinkCommand, value); }
        }

        public override void Activated()
        {
            base.Activated();
            // Entries are appended without clearing the menu first; Deactivated's Menu.Clear is
            // what removes them.
            TaltanorViewModel.Menu.Add(new MenuViewModel(TaltanorLocalization.MenuTaltanorFakturaDownloadLink, TaltanorFakturaDownloadLinkCommand));
            TaltanorViewModel.Menu.Add(new MenuViewModel(TaltanorLocalization.ImportTaltanorFiles, ImportTaltanorFileCommand));
           
            // The handlers are attached before the resets below, so clearing the list and nulling
            // SelectedFiles already pass through them.
            ImportFiles.CollectionChanged += ImportFilesOnCollectionChanged;
            PropertyChanged += OnPropertyChanged;

            ImportFiles.Clear();
            SelectedFiles = null;
        }

        public override void Deactivated()
        {
            // Handlers are detached only at the end, so the clears below still run through them.
            base.Deactivated();
            TaltanorViewModel.Menu.Clear();
            ImportFiles.Clear();
            SelectedFiles = null;

            ImportFiles.CollectionChanged -= ImportFilesOnCollectionChanged;
            PropertyChanged -= OnPropertyChanged;
        }

        /// <summary>
        /// The mirror is rebuilt from scratch by clearing it and refilling it in ImportFiles order,
        /// so stale items vanish and none are duplicated across calls.
        /// </summary>
        internal void UpdateSelectedImportFiles()
        {
            SelectedImportFiles.Clear();
            foreach (ImportFakturaFileItem item in ImportFiles)
            {
                SelectedImportFiles.Add(item);
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // IsFileSelected is derived from SelectedFiles and has no setter of its own, so a
            // change to SelectedFiles is the signal to re-announce it.
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => SelectedFiles))
            {
                OnPropertyChanged(BindableBase.GetPropertyName(() => IsFileSelected));
            }
        }

        private void ImportFilesOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // Any add, remove or clear on ImportFiles re-announces IsFileSelected, even though its
            // value depends only on SelectedFiles.
            OnPropertyChanged(BindableBase.GetPropertyName(() => IsFileSelected));
        }
    }
}
