/*
 * A Telerik window for picking one row from the selectList grid. Clicking OK, double-clicking the
 * grid or pressing Return in it all end in HandleOkClicked, which closes with DialogResult true.
 * Cancel closes with false.
 */
using ELNOVAN.UI.Cashbook.Common;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.SelectListItemDialog
{
    public partial class SelectListItemDialog : RadWindow
    {
        public SelectListItemDialog()
        {
            InitializeComponent();

            // Set the custom keyboard command provider on the selection grid
            this.selectList.KeyboardCommandProvider = new CustomKeyboardCommandProvider(this.selectList);
        }

        private void OnOkClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.HandleOkClicked();
        }

        private void OnCancelClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Focusing the grid on load lets arrow keys and Return work at once, without a click into
        /// the list first.
        /// </summary>
        private void RadWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            this.selectList.Focus();
        }

        private void RadGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.HandleOkClicked();
        }

        /// <summary>
        /// Only Return confirms here; every other key is left to the grid.
        /// </summary>
        private void RadGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                this.HandleOkClicked();
            }
        }

        /// <summary>
        /// Setting DialogResult to true before closing is what lets the caller tell a confirmation
        /// apart from Cancel.
        /// </summary>
        private void HandleOkClicked()
        {
            this.DialogResult = true;
            this.Close();
        }
    }
}
