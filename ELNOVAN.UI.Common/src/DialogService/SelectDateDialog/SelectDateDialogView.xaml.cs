/*
 * Code-behind for the date selection window: each button sets DialogResult, true on confirm and
 * false on cancel, then closes the window.
 */
using System.Windows;

namespace ELNOVAN.UI.Common.DialogService.SelectDateDialog
{
    public partial class SelectDateDialogView
    {
        public SelectDateDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The caller reads DialogResult true as a confirmed date.
        /// </summary>
        private void ConfirmButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void CancelButtonClicked(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
