/*
 * Shows a modal question with three buttons and returns the one that closed it. ShowDialog builds
 * the window, fills the message through DialogMessage.Create and sets the button texts. It then
 * blocks until the window closes and reads the result field that the click handlers set just
 * before closing.
 */
using System.Windows;
using ELNOVAN.UI.Common.Localization;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog
{
    /// <summary>
    /// Asks a question with yes, no and cancel.
    /// </summary>
    public partial class ConfirmOrCancelDialog : RadWindow
    {
        /// <summary>
        /// Only the yes and no handlers move it away from Cancel, so a window closed by its own
        /// frame returns this starting value.
        /// </summary>
        private ConfirmOrCancelDialogResult result = ConfirmOrCancelDialogResult.Cancel;

        public ConfirmOrCancelDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null button texts take Yes, No and Cancel.
        /// </summary>
        public static ConfirmOrCancelDialogResult ShowDialog(string message, string title, bool isHtml, string yesButtonString, string noButtonString, string cancelButtonString)
        {
            var dialog = new ConfirmOrCancelDialog { Header = title, Owner = Application.Current.MainWindow };
            dialog.messageContent.Content = DialogMessage.Create(message, isHtml);
            dialog.yesButton.Content = yesButtonString ?? CommonLocalization.Yes;
            dialog.noButton.Content = noButtonString ?? CommonLocalization.No;
            dialog.cancelButton.Content = cancelButtonString ?? CommonLocalization.Cancel;
            // Blocks until a click handler or the window frame closes the dialog, so result is
            // final once this returns.
            dialog.ShowDialog();
            return dialog.result;
        }

        private void OnYesClicked(object sender, RoutedEventArgs e)
        {
            result = ConfirmOrCancelDialogResult.Confirm;
            Close();
        }

        private void OnNoClicked(object sender, RoutedEventArgs e)
        {
            result = ConfirmOrCancelDialogResult.NotConfirmed;
            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            result = ConfirmOrCancelDialogResult.Cancel;
            Close();
        }
    }
}
