/*
 * WPF implementation of the banking dialog service. Each method builds a view and sets a view
 * model as its DataContext; most also set the main window as owner. It then blocks in ShowDialog
 * and reads the outcome from a captured local or from the view model. The selection dialogs get
 * their Confirm, Cancel, Edit, Deactivate and Reactivate commands here, so those commands capture
 * both the dialog and the view model. Deactivate and reactivate save through a new Banking
 * instance and put the stored object into ItemsSource. Edit opens a nested modal edit dialog.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.QrPayments;
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.Hausbank;
using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;
using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.BankingAddressChangedDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.EditQrPaymentAddressDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.EditZahlungsverbindungDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectQrPaymentAddressDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectZahlungsverbindungDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.ShowPaymentFileCreatedDialog;
using ELNOVAN.UI.Banking.Views.Hausbank;
using ELNOVAN.UI.Banking.Views.Kontoabgleich;
using ELNOVAN.UI.Banking.Views.Menu;
using ELNOVAN.UI.Banking.Views.SubmitPayments;
using ELNOVAN.UI.Banking.Views.Zahlungen.BankingAddressChangedDialog;
using ELNOVAN.UI.Banking.Views.Zahlungen.EditQrPaymentAddressDialog;
using ELNOVAN.UI.Banking.Views.Zahlungen.EditZahlungsverbindungDialog;
using ELNOVAN.UI.Banking.Views.Zahlungen.SelectQrPaymentAddressDialog;
using ELNOVAN.UI.Banking.Views.Zahlungen.SelectZahlungsverbindungDialog;
using ELNOVAN.UI.Banking.Views.Zahlungen.ShowPaymentFileCreatedDialog;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Banking.DialogService
{
  using Banking = ELNOVAN.CP.Banking.Banking;

  public class WpfDialogService : IBankingDialogService
  {
    /// <summary>
    /// Returns the Bankenstamm captured by the confirm command, or null when the dialog is closed
    /// any other way; with a null view model no commands are wired and the result is always null.
    /// </summary>
    public Bankenstamm ShowSelectBankenstammDialog(ISelectBankenstammViewModel viewModel)
    {
      Bankenstamm bankenstamm = null;

      // Create dialog
      SelectBankenstammDialog dialog = new SelectBankenstammDialog();

      if (viewModel != null)
      {
        // Init ok button
        viewModel.ConfirmCommand = new RelayCommand((p) =>
        {
          bankenstamm = viewModel.SelectedBankenstamm;
          dialog.Close();
        },
        (p) =>
        {
          // Confirm is enabled only while something is selected, so a non-null result always comes
          // from a confirmation.
          return viewModel.SelectedBankenstamm != null;
        });

        // Each opening resets the group to the first entry and clears the filter; this assumes
        // BankGroupList holds at least one entry.
        viewModel.SelectedBankGroup = viewModel.BankGroupList[0];
        viewModel.BankenstammFilter = string.Empty;

        viewModel.CancelCommand = new RelayCommand((p) =>
        {
          dialog.Close();
        });

        // The load is not awaited, so the dialog opens at once and the list fills while it is
        // shown.
        viewModel.LoadBankenstammAsync(true);
      }

      // Initialize dialog
      dialog.DataContext = viewModel;

      // Initialize Owner
      dialog.Owner = System.Windows.Application.Current.MainWindow;

      // Show dialog
      dialog.ShowDialog();

      // Return dialog result
      return bankenstamm;
    }

    /// <summary>
    /// Returns the selected Zahlungsverbindung only if the dialog closed with a true result, which
    /// only the confirm command sets; any other close returns null.
    /// </summary>
    public Zahlungsverbindung ShowSelectZahlungsverbindungDialog(SelectZahlungsverbindungDialogViewModel viewModel)
    {
      bool? dialogResult = null;

      // Create dialog
      SelectZahlungsverbindungDialog dialog = new SelectZahlungsverbindungDialog();

      // Initialize dialog
      dialog.DataContext = viewModel;

      // The Closed handler copies the result into a local because it is read only after ShowDialog
      // returns.
      dialog.Closed += (confirmDialog, eventArgs) =>
      {
        dialogResult = eventArgs.DialogResult;
      };

      // Initialize Owner
      dialog.Owner = System.Windows.Application.Current.MainWindow;

      // Init ok button
      viewModel.ConfirmCommand = new RelayCommand((p) =>
      {
        // The result is true only if an item is selected; the can-execute check already requires
        // this.
        dialog.DialogResult = viewModel != null && viewModel.SelectedItem != null;
        dialog.Close();
      },
      (p) =>
      {
        return viewModel.SelectedItem != null;
      });

      // Init deactivate button
      viewModel.DeactivateCommand = new RelayCommand(async (p) =>
      {
        // Init banking
        Banking banking = new Banking();

        // Mark zahlungsverbindung for deactivation
        viewModel.SelectedItem.Deactivated = true;

        // The item flagged above is saved on a worker thread, and the object returned by the save
        // replaces the selected item in ItemsSource.
        var result = await Task.Run(() =>
        {
          // Update
          return banking.UpdateZahlungsverbindung(SecurityUserCache.Current, viewModel.SelectedItem);
        });

        // Update Collection
        int index = viewModel.ItemsSource.IndexOf(viewModel.SelectedItem);
        // IndexOf gives -1 if the selected item is no longer in ItemsSource; then nothing is
        // replaced.
        if (index >= 0)
        {
          // Update Collection
          viewModel.ItemsSource[index] = result;
        }
      },
      (p) =>
      {
        return viewModel.SelectedItem != null;
      });

      // Opens the edit dialog modally, then reloads the list through InitAsync, which is not
      // awaited.
      viewModel.EditCommand = new RelayCommand(async (p) =>
      {
        // Init dialog
        await EditZahlungsverbindungDialog(viewModel.SelectedItem);
        viewModel.InitAsync();
      },
      (p) =>
      {
        return viewModel.SelectedItem != null;
      });

      // Init reactivate button
      viewModel.ReactivateCommand = new RelayCommand(async (p) =>
      {
        // Init banking
        Banking banking = new Banking();

        // Mark zahlungsverbindung for activation
        viewModel.SelectedItem.Deactivated = false;

        // Same save-and-replace path as deactivation, with the Deactivated flag cleared.
        var result = await Task.Run(() =>
        {
          // Update
          return banking.UpdateZahlungsverbindung(SecurityUserCache.Current, viewModel.SelectedItem);
        });

        // Update Collection
        int index = viewModel.ItemsSource.IndexOf(viewModel.SelectedItem);
        if (index >= 0)
        {
          // Update Collection
          viewModel.ItemsSource[index] = result;
        }
      },
      (p) =>
      {
        return viewModel.SelectedItem != null;
      });

      // Show dialog
      dialog.ShowDialog();

      // Return dialog result
      if (dialogResult.HasValue && dialogResult.Value)
      {
        return viewModel?.SelectedItem;
      }
      else
      {
        // On cancel nothing is chosen, so the payment stays as it was.
        return null;
      }
    }

    /// <summary>
    /// Follows the same pattern as the Zahlungsverbindung dialog. Deactivation here is a soft
    /// delete through DeleteTS and DeleteUser, saved with SavePaymentAddressAsync. A cancelled
    /// dialog returns a new structured-address QrPaymentAddress instead of null.
    /// </summary>
    public QrPaymentAddress ShowSelectQrPaymentAddressDialog(SelectQrPaymentAddressDialogViewModel viewModel)
    {
      bool? dialogResult = null;

      // Create dialog
      SelectQrPaymentAddressDialogView dialog = new SelectQrPaymentAddressDialogView();

      // Initialize dialog
      dialog.DataContext = viewModel;

      dialog.Closed += (confirmDialog, eventArgs) =>
      {
        dialogResult = eventArgs.DialogResult;
      };

      // Initialize Owner
      dialog.Owner = System.Windows.Application.Current.MainWindow;

      // Init ok button
      viewModel.ConfirmCommand = new RelayCommand((p) =>
      {
        dialog.DialogResult = viewModel != null && viewModel.SelectedItem != null;
        dialog.Close();
      },
      (p) =>
      {
        return viewModel.SelectedItem != null;
      });

      // Init deactivate button
      viewModel.DeactivateCommand = new RelayCommand(async (p) =>
      {
        // Init banking
        Banking banking = new Banking();

        // Mark qrAddress for deactivation
        viewModel.SelectedItem.DeleteTS = DateTime.Now;
        // DeleteTS and DeleteUser together mark the address as deleted; reactivation clears both.
        viewModel.SelectedItem.DeleteUser = SecurityUserCache.Current.UserName;

        var result = await banking.SavePaymentAddressAsync(SecurityUserCache.Current, viewModel.SelectedItem);

        // Update Collection
        int index = viewModel.ItemsSource.IndexOf(viewModel.SelectedItem);
        // The item is replaced only if it is still in the list and the save returned an object.
        if (index >= 0 && result != null)
        {
          // Update Collection
          viewModel.ItemsSource[index] = result;
        }
      },
      (p) =>
      {
        return viewModel.SelectedItem != null;
      });

      // Unlike the Zahlungsverbindung edit, the list is not reloaded after this edit dialog
      // closes.
      viewModel.EditCommand = new RelayCommand(async (p) =>
      {
        // Init dialog
        await EditQrPaymentAddressDialog(viewModel.SelectedItem);
      },
      (p) =>
      {
        return viewModel.SelectedItem != null;
      });

      // Init reactivate button
      viewModel.ReactivateCommand = new RelayCommand(async (p) =>
      {
        // Init banking
        Banking banking = new Banking();

        // Mark QrAddress for activation
        viewModel.SelectedItem.DeleteTS = null;
        viewModel.SelectedItem.DeleteUser = null;

        var result = await banking.SavePaymentAddressAsync(SecurityUserCache.Current, viewModel.SelectedItem);

        // Update Collection
        int index = viewModel.ItemsSource.IndexOf(viewModel.SelectedItem);
        if (index >= 0)
        {
          // Update Collection
          viewModel.ItemsSource[index] = result;
        }
      },
      (p) =>
      {
        return viewModel.SelectedItem != null;
      });

      // Show dialog
      dialog.ShowDialog();

      // Return dialog result
      if (dialogResult.HasValue && dialogResult.Value)
      {
        return viewModel?.SelectedItem;
      }
      else
      {
        // Cancel yields an empty address of structured type instead of null.
        return new QrPaymentAddress()
        {
          AddressType = QrPaymentAddressType.StructuredAddress
        };
      }
    }

    /// <summary>
    /// Shows the QR text as the DataContext of a modal dialog; no owner is set here.
    /// </summary>
    public void ShowQrCode(string qrCodeText)
    {
      // Create dialog
      QrCodeDialog dialog = new QrCodeDialog
      {
        DataContext = qrCodeText
      };

      // Show dialog
      dialog.ShowDialog();
    }

    public void ShowBankingAddressesChangedDialog(BankingAddressChangedDialogViewModel viewModel)
    {
      // Create dialog
      BankingAddressChangedDialogView dialog = new BankingAddressChangedDialogView
      {
        DataContext = viewModel
      };

      // Show dialog
      dialog.ShowDialog();
    }

    /// <summary>
    /// The Zahlungsverbindung is assigned before ActivateAsync runs, whereas the QR variant below
    /// assigns its address afterwards. The task completes when the dialog closes.
    /// </summary>
    public async Task EditZahlungsverbindungDialog(Zahlungsverbindung zahlungsverbindung)
    {
      var dialog = new EditZahlungsverbindungDialogView();

      var viewModel = new EditZahlungsverbindungDialogViewModel();
      viewModel.Zahlungsverbindung = zahlungsverbindung;

      await viewModel.ActivateAsync();

      dialog.DataContext = viewModel;

      dialog.ShowDialog();
    }

    public async Task EditQrPaymentAddressDialog(QrPaymentAddress qrPaymentAddress)
    {
      var dialog = new EditQrPaymentAddressDialogView();

      var viewModel = new EditQrPaymentAddressDialogViewModel();
      // ActivateAsync finishes before the address is assigned to the view model.
      await viewModel.ActivateAsync();

      viewModel.QrPaymentAddress = qrPaymentAddress;

      dialog.DataContext = viewModel;

      dialog.ShowDialog();
    }

    public void ShowPaymentFileCreatedDialog(string fileName)
    {
      ShowPaymentFileCreatedDialogViewModel viewModel = new ShowPaymentFileCreatedDialogViewModel()
      {
        FileName = fileName
      };

      ShowPaymentFileCreatedDialogView dialog = new ShowPaymentFileCreatedDialogView()
      {
        Owner = System.Windows.Application.Current.MainWindow
      };

      dialog.DataContext = viewModel;

      dialog.ShowDialog();
    }

    /// <summary>
    /// Nothing is awaited, so ShowDialog blocks and the returned task is already complete. The
    /// result is whatever the view model put into DialogResult while the dialog was open.
    /// </summary>
    public async Task<Model.BankInstituteDialogResult> ShowBankInstituteDialogAsync(KontoabgleichBank kontoabgleichBank, BankingViewModel bankingViewModel)
    {
      var viewModel = new BankInstituteDialogViewModel(bankingViewModel) { KontoabgleichBank = kontoabgleichBank };

      BankInstituteDialogView dialog = new BankInstituteDialogView
      {
        Owner = System.Windows.Application.Current.MainWindow,
        DataContext = viewModel,
      };

      dialog.ShowDialog();

      return viewModel.DialogResult;
    }


    /// <summary>
    /// Returns the view model's flag for a camt file imported from file while the dialog was open.
    /// </summary>
    public async Task<bool> ShowBankInstituteFileDownloadDialogAsync(string bankUrl)
    {
      var viewModel = new BankInstituteFileDownloadDialogViewModel() { BankUrl = bankUrl };

      BankInstituteFileDownloadDialogView dialog = new BankInstituteFileDownloadDialogView
      {
        Owner = System.Windows.Application.Current.MainWindow,
        DataContext = viewModel,
      };

      dialog.ShowDialog();

      return viewModel.IsCamtImportedFromFile;
    }

    /// <summary>
    /// Runs synchronously like the other bank institute dialogs and returns the view model's
    /// DialogResult.
    /// </summary>
    public async Task<Model.PaymentBankInstituteDialogResult> ShowPaymentBankInstituteDialogAsync(Hausbank hausbank)
    {
      var viewModel = new PaymentBankInstituteDialogViewModel() { SelectedHausbank = hausbank, };

      PaymentBankInstituteDialogView dialog = new PaymentBankInstituteDialogView
      {
        Owner = System.Windows.Application.Current.MainWindow,
        DataContext = viewModel,
      };

      dialog.ShowDialog();

      return viewModel.DialogResult;
    }
  }
}
