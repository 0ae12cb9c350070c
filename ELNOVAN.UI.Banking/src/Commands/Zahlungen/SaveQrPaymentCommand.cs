/*
 * Saves a payment from the QR form together with its receiver address, then leaves the form.
 * ExecuteAsync validates the payment locally first, and only a valid payment reaches the service.
 * The receiver address is looked up by IBAN and is then saved as new, reused, or replaced after
 * asking the user; after that the payment itself is saved. Validation errors and errors on the
 * returned payment both end in the same alert, and the form stays open. After a clean save the
 * command either starts EditAccountingDataCommand or returns to the previous view through
 * CancelCommand. The accountingDataEntered flag decides whether the finally block clears the busy
 * flag.
 */
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.QrEinzahlungsschein;
namespace ELNOVAN.UI.Banking.Commands.Zahlungen
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    using ConfirmOrCancelDialog = ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog;
    using System.Reflection;
    using System.Threading.Tasks;
    using ELNOVAN.Common.Banking.QrPayments.PaymentValidation;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using Commands.CreatedPayments;
    using log4net;
    using ViewModels;
    using System;

    // ReSharper disable ClassNeverInstantiated.Global

    /// <summary>
    /// Saves a qr payment
    /// </summary>
    public class SaveQrPaymentCommand : BaseAsyncCommand
    {
        /// <summary>
        /// The logger
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region ViewModel

        /// <summary>
        /// The view model
        /// </summary>
        private readonly QrEinzahlungsscheinViewModel viewModel;

        #endregion

        /// <summary>
        /// Whether the accounting data is entered after saving
        /// </summary>
        private readonly bool enterAccountingData;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveQrPaymentCommand"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public SaveQrPaymentCommand(QrEinzahlungsscheinViewModel viewModel, bool enterAccountingData)
        {
            this.viewModel = viewModel;
            // When true, a successful save continues into the accounting data step; when false,
            // the form returns to the view it came from.
            this.enterAccountingData = enterAccountingData;
        }

        /// <summary>
        /// Determines whether the command can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>
        /// <c>true</c> if the command can be executed; otherwise, <c>false</c>
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            // Saving is blocked for a read-only form and while IsEnteringAccount is set on the
            // view model.
            return this.viewModel != null && this.viewModel.QrPayment != null && !this.viewModel.IsReadOnly && !this.viewModel.IsEnteringAccount;
        }

        /// <summary>
        /// Execute the method for the given command instance
        /// </summary>
        /// <param name="parameter">
        /// The command parameter
        /// </param>
        public override async Task ExecuteAsync(object parameter)
        {
            // Stays false on the cancel and error returns and for exceptions thrown before the
            // accounting step starts, so those paths clear the busy flag in finally.
            var accountingDataEntered = false;
            try
            {
                // The null-conditional reads keep this log line from throwing when the payment or
                // its address is missing.
                Log.Info($"{this.GetType().Name} => Started to save payment. Amount: {viewModel?.QrPayment?.Amount}, Receiver IBAN: {viewModel?.QrPayment?.PaymentReceiverAddress?.Iban}");

                viewModel.BankingViewModel.IsBusy = true;

                var banking = new CP.Banking.Banking();
                var qrPayment = viewModel.QrPayment;

                // Validation runs locally before any service call, so an invalid payment writes
                // neither an address nor a payment.
                PaymentValidationResult validationResult = PaymentValidationHelper.ValidateQrPayment(qrPayment);

                if (validationResult.Successful)
                {
                    //check if payment address exists:
                    Log.Debug($"SaveQrPaymentCommand => Started to get payment address for iban: {viewModel?.QrPayment?.PaymentReceiverAddress?.Iban}");
                    // The address stored for the entered IBAN decides which of three ways the
                    // receiver address takes below.
                    ELNOVAN.Common.Banking.QrPaymentAddress foundAddress =
                        await banking.GetQrPaymentAddressByIbanAsync(SecurityUserCache.Current, viewModel.QrPayment?.PaymentReceiverAddress?.Iban);
                    Log.Debug($"{this.GetType().Name} => Finished to get payment address for iban: {viewModel?.QrPayment?.PaymentReceiverAddress?.Iban}. Found: {foundAddress != null}");
                    if (foundAddress == null)
                    {
                        Log.Debug($"SaveQrPaymentCommand => Payment address not found. Started to save payment address for iban: {viewModel?.QrPayment?.PaymentReceiverAddress?.Iban}");
                        //save new payment address
                        var savedAddress = await banking.SavePaymentAddressAsync(SecurityUserCache.Current, viewModel.QrPayment?.PaymentReceiverAddress);
                        // If no address is stored for the IBAN, the entered one is saved as new.
                        // When that save returns null, the payment is linked to Guid.Empty.
                        Log.Debug($"{this.GetType().Name} => Finished saved payment address for iban: {viewModel?.QrPayment?.PaymentReceiverAddress?.Iban}. Successful: {savedAddress != null}");

                        //save payment and link address:
                        qrPayment.PaymentReceiverAddressId = savedAddress?.QrPaymentAddressId??Guid.Empty;
                    }
                    else //foundAddress is found
                    {
                        //if the address is the same use the old one   
                        if (foundAddress.Name == qrPayment.PaymentReceiverAddress?.Name &&
                                foundAddress.Street == qrPayment.PaymentReceiverAddress?.Street &&
                                foundAddress.StreetNumber == qrPayment.PaymentReceiverAddress?.StreetNumber &&
                                foundAddress.ZipCode == qrPayment.PaymentReceiverAddress?.ZipCode &&
                                foundAddress.City == qrPayment.PaymentReceiverAddress?.City &&
                                foundAddress.Country == qrPayment.PaymentReceiverAddress?.Country &&
                                foundAddress.AddressType == qrPayment.PaymentReceiverAddress?.AddressType
                           )
                        {
                            // All seven compared fields match, so the stored address object
                            // replaces the entered one and the payment keeps the existing record.
                            Log.Debug($"SaveQrPaymentCommand => Payment address for iban: {viewModel?.QrPayment?.PaymentReceiverAddress?.Iban} is the same. Use existing payment address.");
                            qrPayment.PaymentReceiverAddress = foundAddress;
                        }
                        else // address has changed => ask for overwrite
                        {
                            Log.Debug($"SaveQrPaymentCommand => Payment address for iban: {viewModel?.QrPayment?.PaymentReceiverAddress?.Iban} is the different. Ask user which address should be used.");
                            // Any differing field leads to a three-way dialog that shows the
                            // stored and the entered full address and returns confirmed, not
                            // confirmed or cancelled.
                            ConfirmOrCancelDialog.ConfirmOrCancelDialogResult dialogResult = DialogService.Current.
                            ConfirmOrCancel(
                                string.Format(BankingLocalization.QrPaymentAddressChangedDescription, foundAddress.FullAddress, qrPayment.PaymentReceiverAddress?.FullAddress),
                                BankingLocalization.QrPaymentAddressChangedTitle,
                                true,
                                BankingLocalization.QrPaymentAddressChangedCancel,
                                BankingLocalization.QrPaymentAddressChangedOk);
                            // Confirmed: the stored address is stamped with a delete time and user
                            // and saved first, then the entered address is saved as a separate
                            // record.
                            if (dialogResult == ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Confirmed) // overwrite old address
                            {
                                Log.Debug($"SaveQrPaymentCommand => User has confirmed to save the new address: {qrPayment.PaymentReceiverAddress.FullAddress}");
                                //deactivate old addess:
                                foundAddress.DeleteTS = DateTime.Now;
                                foundAddress.DeleteUser = SecurityUserCache.Current.UserName;
                                Log.Debug($"SaveQrPaymentCommand => Deactivating old address.");
                                await banking.SavePaymentAddressAsync(SecurityUserCache.Current, foundAddress);
                                Log.Debug("SaveQrPaymentCommand => Finished deactivating old address. Saving new address.");

                                //save new address:
                                qrPayment.PaymentReceiverAddress.QrPaymentAddressId = Guid.NewGuid();
                                //make sure the new address has no creation values yet:
                                qrPayment.PaymentReceiverAddress.CreateTS = null;
                                // A fresh id and cleared creation fields mean the entered address
                                // carries none of the stored record's identity when it is saved.
                                qrPayment.PaymentReceiverAddress.CreateUser = null;
                                await banking.SavePaymentAddressAsync(SecurityUserCache.Current, qrPayment.PaymentReceiverAddress);
                                Log.Debug("SaveQrPaymentCommand => Finished saving new address.");
                            }
                            else if (dialogResult == ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.NotConfirmed)// use old one  
                            {
                                Log.Debug($"SaveQrPaymentCommand => Use the old address.");
                                // Not confirmed: the stored address is used as in the equal case,
                                // and no address is written.
                                qrPayment.PaymentReceiverAddress = foundAddress;
                            }
                            else
                            {
                                Log.Debug("SaveQrPaymentCommand => User has cancelled the saving process because he pressed cancel in the dialog of changing the address.");
                                // Cancel returns without saving; busy is reset in finally.
                                return;
                            }
                        }
                    }

                    Log.Debug($"{this.GetType().Name} => Saving qr payment with id {qrPayment.QrPaymentId}.");
                    // The view model's payment, which qrPayment still refers to at this point, is
                    // saved. The returned object replaces qrPayment, so the error check below
                    // reads the service's result.
                    qrPayment = await banking.SaveQrPaymentAsync(SecurityUserCache.Current, viewModel.QrPayment);
                    Log.Debug($"{this.GetType().Name} => Finished saving qr payment with id {qrPayment.QrPaymentId}.");
                    // An execution date outside the period from CurrentAccountingDateBegin to
                    // CurrentAccountingDateEnd only raises a warning, since the payment is already
                    // saved. For example, a date after the period end shows the current year next
                    // to the execution date's year.
                    if (SecurityUserCache.Current.CurrentAccountingDateEnd < viewModel.QrPayment.ExecutionDate || SecurityUserCache.Current.CurrentAccountingDateBegin > viewModel.QrPayment.ExecutionDate)
                    {
                        DialogService.Current.Alert(
                           string.Format(BankingLocalization.WrongYearDescription, SecurityUserCache.Current.CurrentYear, viewModel.QrPayment.ExecutionDate.Year),
                           BankingLocalization.WrongYearTitle,
                           false);
                    }
                }
                else //there are validation errors:
                {
                    // Earlier errors are cleared so the payment carries only this validation's
                    // Errors and BusinessErrors, which the HasErrors check below then reads.
                    qrPayment.Errors.Clear();
                    qrPayment.BusinessErrors.Clear();
                    foreach (var locError in validationResult.Errors)
                    {
                        qrPayment.Errors.Add(locError.Key, locError.Value);
                    }
                    foreach (var locBusinessError in validationResult.BusinessErrors)
                    {
                        qrPayment.BusinessErrors.Add(locBusinessError.Key, locBusinessError.Value);
                    }
                }

                // Both paths meet here: a failed local validation or errors on the payment
                // returned by the service stop the command before it leaves the form.
                if (qrPayment.HasErrors)
                {
                    if (qrPayment != null)
                    {
                        // The view model gets the checked payment so the form shows its errors.
                        viewModel.QrPayment  = qrPayment;
                    }
                    // GetAllErrorsAsString builds the alert text, and the early return leaves the
                    // busy reset to finally.
                    DialogService.Current.Alert(qrPayment.GetAllErrorsAsString(), BankingLocalization.QrPaymentSavingFailedTitle, false);
                    return;
                }

                if (this.enterAccountingData)
                {
                    // Only Belegleser and CreatedPayments are passed on as a view to refresh; any
                    // other previous view gives null.
                    BankingViewType? refreshViewType = viewModel.LastViewType == BankingViewType.Belegleser
                        || viewModel.LastViewType == BankingViewType.CreatedPayments
                            ? (BankingViewType?)viewModel.LastViewType : null;

                    var editAccountingDataCommand = new EditAccountingDataCommand(viewModel, refreshViewType);
                    // The flag is set before Execute runs, so the finally block skips its reset
                    // whatever Execute does.
                    accountingDataEntered = true;
                    editAccountingDataCommand.Execute(qrPayment);
                }
                else
                {
                    // Without the accounting step, CancelCommand returns the form to LastViewType
                    // and the busy flag is cleared.
                    var cancelCommand = new Commands.Common.CancelCommand(viewModel.BankingViewModel, viewModel.LastViewType);
                    cancelCommand.Execute(null);
                    viewModel.BankingViewModel.IsBusy = false;
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged with its message and stack trace and shown as a generic
                // failure. Address writes made before the exception are not undone.
                Log.Warn($"Exception occured while saving a qr payment. Message: {exception.Message}, StackTrace: {exception.StackTrace}");
                DialogService.Current.Alert(
                    BankingLocalization.QrPaymentSavingFailed,
                    BankingLocalization.QrPaymentSavingFailedTitle,
                    false);
            }
            finally
            {
                // Once the accounting step has started, it owns the busy state.
                if (!accountingDataEntered)
                    viewModel.BankingViewModel.IsBusy = false;
            }
        }
    }

    // ReSharper restore ClassNeverInstantiated.Global
}
