/*
 * Saves the house bank being edited and reports the outcome back to the edit form. BeforeExecute
 * runs first: it sets the busy flag and adjusts the form's Hausbank in place. ExecuteAsync then
 * saves that object through the banking service on the background worker, joins the service's
 * business errors into one message and, on success, hands the saved object to
 * SetDefaultHausbankCommand. ExecuteAsyncCompleted clears the busy flag and either switches to the
 * overview or maps the errors onto the form's fields. HausbankSaveCommandResult carries the
 * outcome from the worker to the completion step.
 */
namespace ELNOVAN.UI.Banking.Commands.Hausbank
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Banking.ViewModels.Hausbank;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using global::ELNOVAN.Common.Banking;

    /// <summary>
    /// Result of saving a hausbank
    /// </summary>
    internal class HausbankSaveCommandResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is success.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is success; otherwise, <c>false</c>.
        /// </value>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the error MSG.
        /// </summary>
        /// <value>
        /// The error MSG.
        /// </value>
        public string ErrorMsg { get; set; }

        /// <summary>
        /// Gets or sets the hausbank.
        /// </summary>
        /// <value>
        /// The hausbank.
        /// </value>
        public ELNOVAN.Common.Banking.Hausbank Hausbank { get; set; }
    }

    /// <summary>
    /// Save Hausbank
    /// </summary>
    public class SaveHausbankCommand : BaseBackgroundWorkerCommand
    {
        /// <summary>
        /// The view model
        /// </summary>
        private EditHausbankViewModelBase viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveHausbankCommand" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public SaveHausbankCommand(EditHausbankViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            // All three conditions must hold. BeforeExecute and ExecuteAsync check this again
            // themselves, so when it is false nothing is changed or saved and the completion step
            // only clears the busy flag.
            return this.viewModel != null && this.viewModel.Hausbank != null && this.viewModel.SelectedBankenstamm != null;
        }

        /// <summary>
        /// Befores the execute.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);
            // Busy is set before the CanExecute check, so it is set on every run;
            // ExecuteAsyncCompleted clears it on each of its paths.
            this.viewModel.BankingViewModel.IsBusy = true;
            if (this.CanExecute(parameter))
            {
                // The changes below are made directly on the view model's object, which
                // ExecuteAsync later sends to the service.
                ELNOVAN.Common.Banking.Hausbank hausbank = this.viewModel.Hausbank;

                if (this.viewModel.SelectedBankenstamm != null)
                {
                    // A key equal to BankingLocalization.KeinVertrag is a list entry rather than a
                    // real key, so it is stored as null.
                    if (hausbank.Bankschluessel == BankingLocalization.KeinVertrag)
                    {
                        hausbank.Bankschluessel = null;
                    }

                    // An empty or whitespace BankKonto falls back to the account text typed in the
                    // form; a non-empty one is kept.
                    if (string.IsNullOrWhiteSpace(hausbank.BankKonto) && !string.IsNullOrWhiteSpace(this.viewModel.BuchhaltungKontoText))
                    {
                        hausbank.BankKonto = this.viewModel.BuchhaltungKontoText;
                    }

                    // Without a selected SelectedUebermittlungsFormat, DtaTeilnehmer keeps its
                    // previous value.
                    if (this.viewModel.SelectedUebermittlungsFormat != null)
                    {
                        hausbank.DtaTeilnehmer = this.viewModel.SelectedUebermittlungsFormat.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Executes the asynchronous method.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="eventArgs">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            // The result starts with IsSuccess false and reaches e.Result only when CanExecute
            // holds.
            var result = new HausbankSaveCommandResult();

            if (this.CanExecute(parameter))
            {
                CP.Banking.Banking cp = new CP.Banking.Banking();
                ELNOVAN.Common.Banking.Hausbank hausbank = this.viewModel.Hausbank;

                if (this.viewModel.SelectedBankenstamm != null)
                {                    
                    // IsDefault is read before the save and copied onto the returned object.
                    // SetDefaultHausbankCommand decides from IsDefault whether to write or clear
                    // the tenant default, so it must see the value the user chose.
                    bool isDefault = hausbank.IsDefault;
                    var savedHausbank = cp.SaveHausbank(SecurityUserCache.Current, hausbank);
                    savedHausbank.IsDefault = isDefault;
                    // Success means the returned object reports no errors; a thrown exception ends
                    // up in e.Error for the completion step instead.
                    result.IsSuccess = !savedHausbank.HasErrors;

                    ArrayList errorList = new ArrayList();

                    // Each entry's messages are joined by new lines, then all entries are joined
                    // the same way and the whole text is trimmed. For example, {Bankschluessel:
                    // [a, b], Sachkonto: [c]} gives a, b and c on three lines, in dictionary
                    // order.
                    foreach (KeyValuePair<string, List<string>> keyValuePair in savedHausbank.BusinessErrors)
                    {
                        errorList.Add(string.Join(Environment.NewLine, keyValuePair.Value.ToArray()));
                    }

                    result.ErrorMsg = string.Join(Environment.NewLine, (string[])errorList.ToArray(typeof(string))).Trim();

                    if (result.IsSuccess)
                    {
                        // The default setting is touched only after a successful save, so a
                        // rejected house bank does not become the default.
                        var setAsDefaultHausbankCommand = new SetDefaultHausbankCommand(this.viewModel.BankingViewModel);
                        setAsDefaultHausbankCommand.Execute(savedHausbank);
                    }

                    // The returned object is passed back on failure too, because the completion
                    // step reads its BusinessErrors to mark fields.
                    result.Hausbank = savedHausbank;
                }

                eventArgs.Result = result;
            }
        }

        /// <summary>
        /// Executes the completed.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // On an exception the message is shown and the method returns before e.Result is read,
            // because RunWorkerCompletedEventArgs.Result throws when Error is set.
            if (e.Error != null)
            {
                this.viewModel.BankingViewModel.IsBusy = false;
                DialogService.Current.Alert(e.Error.Message, BankingLocalization.ErrorTile, false);
                return;
            }

            // Result is null when ExecuteAsync skipped the save; in that case only the busy flag
            // is cleared.
            var result = e.Result as HausbankSaveCommandResult;

            this.viewModel.BankingViewModel.IsBusy = false;

            if (result != null)
            {
                if (result.IsSuccess && result.Hausbank != null)
                {
                    this.viewModel.BankingViewModel.BankingViewType = ViewModels.BankingViewType.HausbankOverview;
                }
                else
                {
                    var savedHausbank = result.Hausbank;
                    viewModel.Errors.Clear();
                    // Service error keys are mapped to the names of the form's bound properties.
                    // Keys other than these four appear only in the alert text.
                    if (savedHausbank != null && savedHausbank.BusinessErrors.ContainsKey("Bankschluessel"))
                    {
                        viewModel.Errors.Add("SelectedBankschlüssel", savedHausbank.BusinessErrors["Bankschluessel"]);
                    }

                    if (savedHausbank != null && savedHausbank.BusinessErrors.ContainsKey("HausbankType"))
                    {
                        viewModel.Errors.Add("SelectedHausbankType", savedHausbank.BusinessErrors["HausbankType"]);
                    }

                    if (savedHausbank != null && savedHausbank.BusinessErrors.ContainsKey("WaehrungsCode"))
                    {
                        viewModel.Errors.Add("SelectedWaehrung", savedHausbank.BusinessErrors["WaehrungsCode"]);
                    }

                    if (savedHausbank != null && savedHausbank.BusinessErrors.ContainsKey("Sachkonto"))
                    {
                        viewModel.Errors.Add("SelectedBuchhaltungKonto", savedHausbank.BusinessErrors["Sachkonto"]);
                    }

                    // ErrorsChanged is raised for all four names, including those without a new
                    // entry, so errors cleared above also disappear from the form.
                    viewModel.OnErrorsChanged("SelectedBankschlüssel");
                    viewModel.OnErrorsChanged("SelectedHausbankType");
                    viewModel.OnErrorsChanged("SelectedWaehrung");
                    viewModel.OnErrorsChanged("SelectedBuchhaltungKonto");

                    // From here on the form shows the object returned by the service instead of
                    // the one it edited.
                    viewModel.Hausbank = savedHausbank;

                    DialogService.Current.Alert(result.ErrorMsg, BankingLocalization.ErrorTile, false);
                }
            }
        }
    }
}
