/*
 * Code-behind for a Telerik window that lists business objects in a grid whose columns come from
 * the view model. It turns grid edits and deletions into calls on view-model commands. Each
 * handler reads the DataContext as IEditableEntityDialogViewModelBase and skips the view-model
 * call when that cast yields null. OK closes the window as it is, while cancel first clears the
 * view model's selection.
 */
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog
{
    /// <summary>
    /// Interaktionslogik für SelectBusinessObjectDialog.xaml
    /// </summary>
    public partial class SelectBusinessObjectDialog : RadWindow
    {
        public SelectBusinessObjectDialog()
        {
            this.InitializeComponent();
        }

        private void OnOkClicked(object sender, RoutedEventArgs e)
        {
            HandleOkClicked();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            // Cancel resets the selected item before closing, whereas OK leaves it as chosen.
            var vm = this.DataContext as IEditableEntityDialogViewModelBase;
            vm?.ResetSelectedItem();
            Close();
        }

        private void HandleOkClicked()
        {
            Close();
        }

        private void RadGridView_OnLoaded(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as IEditableEntityDialogViewModelBase;
            if (vm != null)
            {
                // Each configured column becomes a grid column with its Column string as the
                // binding path. For example, a column ("Name", "Bezeichnung") binds the Name
                // property and shows Bezeichnung as its header.
                foreach (var column in vm.Columns)
                {
                    this.selectList.Columns.Add(new GridViewDataColumn
                    {
                        Header = column.Header,
                        DataMemberBinding = new System.Windows.Data.Binding(column.Column)
                    });
                }
            }
        }

        private void GridViewDataControl_OnRowEditEnded(object sender, GridViewRowEditEndedEventArgs e)
        {
            if (e.EditAction == Telerik.Windows.Controls.GridView.GridViewEditAction.Cancel)
            {
                // User Aborted Edit, we can just return here
                return;
            }

            var vm = this.DataContext as IEditableEntityDialogViewModelBase;
            // A committed edit passes the edited row to the save command. A null view model or a
            // null command skips the save without any error.
            vm?.SaveEntityCommand?.Execute(e.EditedItem);
        }

        private void GridViewDataControl_OnDeleted(object sender, GridViewDeletedEventArgs e)
        {
            var vm = this.DataContext as IEditableEntityDialogViewModelBase;
            // Each deleted row is sent to the delete command on its own, with one Execute call per
            // item.
            foreach (var remoteAccount in e.Items)
            {
                vm?.DeleteEntityCommand?.Execute(remoteAccount);
            }
        }
    }
}
