/*
 * Saves the current payment-archive filter as user settings. On a background worker it builds
 * key/value settings for the filter type and its type-specific values. It stamps each setting with
 * the current user's ID and saves them in one call. The completion step shows a success alert only
 * when the save returned true; every other outcome shows the failure alert. RestoreFilterCommand
 * reads these keys back.
 */
using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.PaymentArchive
{
    using System.Collections.Generic;
    using System.ComponentModel;

    using ELNOVAN.Common.Banking.PaymentArchive;
    using ELNOVAN.Common.Localization;
    using ELNOVAN.Common.Management;
    using ELNOVAN.CP.Management;
    using ELNOVAN.UI.Banking.ViewModels.PaymentArchive;
    using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;

    /// <summary>
    /// Background-worker command: ExecuteAsync builds and saves the settings, and
    /// ExecuteAsyncCompleted reports the outcome.
    /// </summary>
    public class SaveFilterCommand : BaseBackgroundWorkerCommand
    {
        private readonly PaymentArchiveViewModel viewModel;

        public SaveFilterCommand(PaymentArchiveViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        #region Overrides of BaseBackgroundWorkerCommand

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null;
        }

        /// <summary>
        /// Defines an operation to perfom on a different thread 
        /// Gets that called asynchronous.
        /// </summary>
        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            if (CanExecute(parameter))
            {
                var settings = new List<UserSetting>();

                // Without a selected filter, the list stays empty, but the save call still runs.
                if (this.viewModel.SelectedFilter != null)
                {
                    // The filter type is stored as its enum name, which RestoreFilterCommand reads
                    // back with GetUserSettingAsEnum.
                    settings.Add(
                        new UserSetting
                            {
                                Key = UserSettingStrings.PaymentArchiveFilter,
                                Value = this.viewModel.SelectedFilter.FilterType.ToString()
                            });

                    if (this.viewModel.SelectedFilter.FilterType == PaymentArchiveFilterType.Stack)
                    {
                        // When no maximum is selected, -1 is stored. For example, an empty
                        // SelectedMaxItem is saved as "-1".
                        settings.Add(
                            new UserSetting
                                {
                                    Key = UserSettingStrings.PaymentArchiveFilterMaxEntries,
                                    Value = this.viewModel.SelectedMaxItem.HasValue ? this.viewModel.SelectedMaxItem.Value.ToString() : (-1).ToString()
                                });
                    }

                    // The booking state is saved only when one is selected. Otherwise just the
                    // filter type is stored.
                    if (this.viewModel.SelectedFilter.FilterType == PaymentArchiveFilterType.BookingState && this.viewModel.SelectedBookingEntryState != null)
                    {
                        settings.Add(
                            new UserSetting
                                {
                                    Key = UserSettingStrings.PaymentArchiveFilterBookingEntryState,
                                    Value = this.viewModel.SelectedBookingEntryState.State.ToString()
                                });
                    }

                    if (this.viewModel.SelectedFilter.FilterType == PaymentArchiveFilterType.Interval)
                    {
                        // Both dates are written with the default DateTime.ToString() format of
                        // the current culture. Restoring needs both keys to be present.
                        settings.Add(
                            new UserSetting
                                {
                                    Key = UserSettingStrings.PaymentArchiveFilterFrom,
                                    Value = this.viewModel.SelectedDateTimeFrom.ToString()
                                });

                        settings.Add(
                            new UserSetting
                                {
                                    Key = UserSettingStrings.PaymentArchiveFilterTo,
                                    Value = this.viewModel.SelectedDateTimeTo.ToString()
                                });
                    }
                }

                // Every setting gets the current user's ID before saving.
                settings.ForEach(u => u.UserID = SecurityUserCache.Current.UserID);
                bool isSave = new CP.Management.Management().SaveUserSettings(settings, SecurityUserCache.Current);
                // The bool result from SaveUserSettings is handed to the completion step.
                eventArgs.Result = isSave;

            }
        }
        /// <summary>
        /// Defines a method to be called when an operation is complete.
        /// </summary>
        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // Success requires no worker error and a result that is the bool true. A null result
            // from a skipped run also falls through to the failure alert.
            if (e.Error == null && e.Result is bool && (bool)e.Result)
            {
                DialogService.Current.Alert(
                Localization.BankingLocalization.FilterSavedSuccessfully,
                Localization.BankingLocalization.FilterSavedSuccessfullyTitle,
                false);
            }
            else
            {
                // Also covers the case where CanExecute was false and nothing was saved.
                DialogService.Current.Alert(
                Localization.BankingLocalization.FilterSaveFailed,
                Localization.BankingLocalization.FilterSaveFailedTitle,
                false);
            }
            
        }

        #endregion
    }
}
