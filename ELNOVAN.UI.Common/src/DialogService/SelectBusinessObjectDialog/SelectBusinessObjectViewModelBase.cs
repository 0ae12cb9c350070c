/*
 * Generic base for the view models behind the business-object selection dialog, holding its title,
 * edit flag, column definitions, item list, selection, search text, and save and delete commands.
 * Derived classes supply the title, columns, items and commands through protected setters. The
 * dialog code-behind reads them through IEditableEntityDialogViewModelBase.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog
{
    public class SelectBusinessObjectViewModelBase<TBusinessObject> : BaseViewModel, IEditableEntityDialogViewModel<TBusinessObject>, IEditableEntityDialogViewModelBase
        where TBusinessObject : BindableBase
    {
        private readonly ObservableCollection<SelectBusinessObjectDialogColumn> columns = new ObservableCollection<SelectBusinessObjectDialogColumn>();
        private readonly ObservableCollection<TBusinessObject> itemsSource = new ObservableCollection<TBusinessObject>();
        private string searchText;
        private string dialogTitle;
        private bool canEdit = true;
        private ICommand saveEntityCommand;
        private ICommand deleteEntityCommand;
        public string DialogTitle
        {
            get => dialogTitle;
            protected set => Set(() => DialogTitle, ref dialogTitle, value);
        }

        public bool CanEdit
        {
            get => canEdit;
            protected set => Set(() => CanEdit, ref canEdit, value);
        }

        /// <summary>
        /// The setter copies the given sequence into the existing collection instead of replacing
        /// it, so bindings to Columns keep the same instance. Passing null throws when the foreach
        /// runs.
        /// </summary>
        public IEnumerable<SelectBusinessObjectDialogColumn> Columns
        {
            get => columns;
            protected set
            {
                columns.Clear();
                foreach (var column in value)
                {
                    columns.Add(column);
                }
            }
        }

        /// <summary>
        /// Follows the same copy-in-place rule as Columns: assigning a list clears the current
        /// items and then adds each new one in order.
        /// </summary>
        public ObservableCollection<TBusinessObject> ItemsSource
        {
            get => itemsSource; 
            protected set
            {
                itemsSource.Clear();
                foreach (var column in value)
                {
                    itemsSource.Add(column);
                }
            }
        }

        /// <summary>
        /// This is a plain auto-property, so setting it goes through no Set call, unlike the other
        /// properties.
        /// </summary>
        public TBusinessObject SelectedItem { get; set; }
        public string SearchText
        {
            get => searchText;
            set => Set(() => SearchText, ref searchText, value);
        }

        public ICommand SaveEntityCommand
        {
            get => saveEntityCommand;
            protected set => Set(() => SaveEntityCommand, ref saveEntityCommand, value);
        }

        public ICommand DeleteEntityCommand
        {
            get => deleteEntityCommand;
            protected set => Set(() => DeleteEntityCommand, ref deleteEntityCommand, value);
        }

        /// <summary>
        /// Virtual so a derived dialog can clear more state on cancel. The base only sets
        /// SelectedItem to null, which is the default for the reference type constrained by
        /// BindableBase.
        /// </summary>
        public virtual void ResetSelectedItem()
        {
            SelectedItem = default(TBusinessObject);
        }
    }
}
