/*
 * Holds the state that a booking-template selection dialog binds to: the chosen template, a filter
 * string, two display flags, four commands and three template lists. Each settable property passes
 * a lambda naming itself, plus its backing field, to the base Set helper, so the member is
 * identified without a string literal. The lists are created once and exposed only through
 * getters, so callers fill or clear them in place while a bound view keeps the same instance.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.SelectBookingTemplateDialog
{
    public class FilteredBookingTemplateDialogViewModel : BaseViewModel, ISelectBookingTemplateViewModel
    {
        /// <summary>
        /// These three lists are readonly and their properties have no setter. Any refresh has to
        /// use Clear and Add on these instances, because a new collection cannot be swapped in from
        /// outside.
        /// </summary>
        private readonly ObservableCollection<BuchungVorlage> allFilteredBookingTemplates = new ObservableCollection<BuchungVorlage>();
        private readonly ObservableCollection<BuchungVorlage> allCompleteBookingTemplates = new ObservableCollection<BuchungVorlage>();
        private readonly ObservableCollection<BuchungVorlage> allBookingTemplates = new ObservableCollection<BuchungVorlage>();
        private BuchungVorlage selectedBookingTemplate;
        private string selectBookingTemplateFilterText;
        private ICommand selectBookingTemplateCommand;
        private ICommand cancelSelectBookingTemplateCommand;
        private ICommand editBookingTemplateCommand;
        private ICommand deleteBookingTemplateCommand;
        private bool showAllTemplates;
        private bool isRegexVisible;

        public BuchungVorlage SelectedBookingTemplate
        {
            get => selectedBookingTemplate;
            set => Set(() => SelectedBookingTemplate, ref selectedBookingTemplate, value);
        }
        public string SelectBookingTemplateFilterText
        {
            get => selectBookingTemplateFilterText;
            set => Set(() => SelectBookingTemplateFilterText, ref selectBookingTemplateFilterText, value);
        }
        /// <summary>
        /// The commands have public setters, so the code that opens the dialog assigns their
        /// behavior after construction. Until that happens they are null.
        /// </summary>
        public ICommand SelectBookingTemplateCommand
        {
            get => selectBookingTemplateCommand;
            set => Set(() => SelectBookingTemplateCommand, ref selectBookingTemplateCommand, value);
        }
        public ICommand CancelSelectBookingTemplateCommand
        {
            get => cancelSelectBookingTemplateCommand;
            set => Set(() => CancelSelectBookingTemplateCommand, ref cancelSelectBookingTemplateCommand, value);
        }
        public ICommand EditBookingTemplateCommand
        {
            get => editBookingTemplateCommand;
            set => Set(() => EditBookingTemplateCommand, ref editBookingTemplateCommand, value);
        }
        public ICommand DeleteBookingTemplateCommand
        {
            get => deleteBookingTemplateCommand;
            set => Set(() => DeleteBookingTemplateCommand, ref deleteBookingTemplateCommand, value);
        }
        public ObservableCollection<BuchungVorlage> AllBookingTemplates => allBookingTemplates;
        public ObservableCollection<BuchungVorlage> AllFilteredBookingTemplates => allFilteredBookingTemplates;
        public ObservableCollection<BuchungVorlage> AllCompleteBookingTemplates => allCompleteBookingTemplates;
        /// <summary>
        /// ShowAllTemplates and IsRegexVisible are stored flags only. Nothing in this class reacts
        /// to them, so choosing between the lists is left to whatever binds to them.
        /// </summary>
        public bool ShowAllTemplates
        {
            get => showAllTemplates;
            set => Set(() => ShowAllTemplates, ref showAllTemplates, value);
        }

        public bool IsRegexVisible
        {
            get => isRegexVisible;
            set => Set(() => IsRegexVisible, ref isRegexVisible, value);
        }
    }
}
