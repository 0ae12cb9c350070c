using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectQrPaymentAddressDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectZahlungsverbindungDialog;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Controlling.Views.BookingTemplates.SelectQrPaymentAddressDialog;
using ELNOVAN.UI.Controlling.Views.BookingTemplates.SelectZahlungsverbindungDialog;

namespace ELNOVAN.UI.Controlling.DialogServiceModule
{
    /// <summary>
    /// Access point for the dialogs of the Controlling module.
    /// </summary>
    public static class ControllingDialogService
    {
        public static IControllingDialogService Instance { get; } = new WpfControllingDialogService();
    }

    /// <summary>
    /// Shows the pickers of the booking templates as modal windows over the main window. Confirm
    /// (button, double click, Return) hands back the selected item; Cancel hands back null, and so
    /// does New, whose fresh entry is no stored payee and is not in the list.
    /// </summary>
    public class WpfControllingDialogService : IControllingDialogService
    {
        public Zahlungsverbindung ShowSelectZahlungsverbindungDialog(IEnumerable<Zahlungsverbindung> zahlungsverbindungs)
        {
            var viewModel = new SelectZahlungsverbindungDialogViewModel(zahlungsverbindungs.ToList(), null, ZahlungsArt.Undefiniert, false);
            var dialog = new SelectZahlungsverbindungDialogView { DataContext = viewModel, Owner = Application.Current.MainWindow };
            viewModel.ConfirmCommand = new RelayCommand(p =>
            {
                dialog.DialogResult = true;
                dialog.Close();
            }, p => viewModel.SelectedItem != null);

            return dialog.ShowDialog() == true && viewModel.ItemsSource.Contains(viewModel.SelectedItem) ? viewModel.SelectedItem : null;
        }

        public QrPaymentAddress ShowSelectQrPaymentAddressDialog(IEnumerable<QrPaymentAddress> qrPaymentAddresses)
        {
            var viewModel = new SelectQrPaymentAddressDialogViewModel(qrPaymentAddresses.ToList());
            var dialog = new SelectQrPaymentAddressDialogView { DataContext = viewModel, Owner = Application.Current.MainWindow };
            viewModel.ConfirmCommand = new RelayCommand(p =>
            {
                dialog.DialogResult = true;
                dialog.Close();
            }, p => viewModel.SelectedItem != null);

            return dialog.ShowDialog() == true && viewModel.ItemsSource.Contains(viewModel.SelectedItem) ? viewModel.SelectedItem : null;
        }
    }
}
