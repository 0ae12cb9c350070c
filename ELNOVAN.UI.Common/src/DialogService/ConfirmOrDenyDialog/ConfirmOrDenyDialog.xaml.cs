/*
 * Shows a modal yes/no question with an optional third button and returns the one that closed it.
 * ShowDialog builds the window owned by the main window, renders the message through
 * DialogMessage.Create, sets the button texts and visibility, waits, and then returns the result
 * field the click handlers leave.
 */
using System.Windows;
using ELNOVAN.UI.Common.Localization;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.ConfirmOrDenyDialog
{
    /// <summary>
    /// Asks a yes/no question. A cancel button shows only when its text is given; it and closing
    /// the window give None.
    /// </summary>
    public partial class ConfirmOrDenyDialog : RadWindow
    {
        /// <summary>
        /// Starts as None, and only the yes and no handlers change it.
        /// </summary>
        private ConfirmOrDenyDialogResult result = ConfirmOrDenyDialogResult.None;

        public ConfirmOrDenyDialog()
        {
            InitializeComponent();
        }

        public static ConfirmOrDenyDialogResult ShowDialog(string message, string title, bool isHtml, string yesButtonString, string noButtonString, string cancelButtonString)
        {
            var dialog = new ConfirmOrDenyDialog { Header = title, Owner = Application.Current.MainWindow };
            dialog.messageContent.Content = DialogMessage.Create(message, isHtml);
            dialog.yesButton.Content = yesButtonString ?? CommonLocalization.Yes;
            dialog.noButton.Content = noButtonString ?? CommonLocalization.No;
            // Unlike yes and no, the cancel text has no default: a null text collapses the button.
            // For example, ShowDialog(message, title, false, null, null, null) shows only Yes and
            // No.
            dialog.cancelButton.Content = cancelButtonString;
            dialog.cancelButton.Visibility = cancelButtonString == null ? Visibility.Collapsed : Visibility.Visible;
            dialog.ShowDialog();
            return dialog.result;
        }

        private void OnYesClicked(object sender, RoutedEventArgs e)
        {
            result = ConfirmOrDenyDialogResult.Yes;
            Close();
        }

        private void OnNoClicked(object sender, RoutedEventArgs e)
        {
            result = ConfirmOrDenyDialogResult.No;
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            result = ConfirmOrDenyDialogResult.None;
            Close();
        }
    }
}
