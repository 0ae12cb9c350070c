/*
 * Restores the saved payment-archive filter. The current user's settings are loaded on a
 * background worker. Then, in the completion step, the stored filter type and its specific values
 * are applied to the view model. It reads the keys that SaveFilterCommand writes: filter type, max
 * entries for stacks, booking state, and from/to dates for intervals. If loading fails, nothing is
 * changed.
 */
using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.PaymentArchive
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using ELNOVAN.Common.Banking.PaymentArchive;
    using ELNOVAN.Common.Extensions;
    using ELNOVAN.Common.Localization;
    using ELNOVAN.Common.Management;
    using ELNOVAN.CP.Management;
    using ELNOVAN.UI.Banking.ViewModels.PaymentArchive;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.Extensions;

    using Telerik.ReportViewer.Common;

    /// <summary>
    /// Background-worker command: ExecuteAsync only fetches the data, and ExecuteAsyncCompleted
    /// applies it to the view model.
    /// </summary>
    public class RestoreFilterCommand : BaseBackgroundWorkerCommand
    {
        private readonly PaymentArchiveViewModel viewModel;

        public RestoreFilterCommand(PaymentArchiveViewModel viewModel)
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
                // Loads every setting of the current user. Filtering by key happens later, in the
                // completion step.
                List<UserSetting> userSettings = new CP.Management.Management().GetUserSettings(SecurityUserCache.Current.UserID);
                eventArgs.Result = userSettings;
            }
        }

        /// <summary>
        /// Defines a method to be called when an operation is complete.
        /// </summary>
        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // A worker error or a result that is not a setting list yields null, and then nothing
            // is restored.
            var settings = e.Error == null ? e.Result as List<UserSetting> : null;
            if (settings != null)
            {
                var filterType = settings.GetUserSettingAsEnum<PaymentArchiveFilterType>(UserSettingStrings.PaymentArchiveFilter);
                // The filter is chosen by matching its FilterType against the stored enum value.
                viewModel.SelectedFilter = viewModel.FilterList.Find(f => f.FilterType == filterType);

                if (filterType == PaymentArchiveFilterType.Stack)
                {
                    // The stored maximum is matched against MaxItemsList, so only a value present
                    // in that list is selected.
                    int maxEntries = settings.GetUserSetting<int>(UserSettingStrings.PaymentArchiveFilterMaxEntries);
                    viewModel.SelectedMaxItem = viewModel.MaxItemsList.Find(s => s == maxEntries);

                    // The stack filter check is started only when no stack is selected yet.
                    if (viewModel.SelectedStapel == null)
                    {
                        viewModel.CheckPaymentStackFilterAsync();
                    }
                }
                else if (filterType == PaymentArchiveFilterType.BookingState)
                {
                    var state = settings.GetUserSettingAsEnum<BookingEntryState>(UserSettingStrings.PaymentArchiveFilterBookingEntryState);
                    viewModel.SelectedBookingEntryState = viewModel.BookingEntryStateList.Find(s => s.State == state);
                }
                else if (filterType == PaymentArchiveFilterType.Interval)
                {
                    // Dates are restored only when both the From and the To keys exist. If either
                    // is missing, the current interval stays as it is.
                    if (settings.Any(r => r.Key == UserSettingStrings.PaymentArchiveFilterFrom))
                    {
                        if (settings.Any(r => r.Key == UserSettingStrings.PaymentArchiveFilterTo))
                        {
                            var from = settings.GetUserSetting<DateTime>(UserSettingStrings.PaymentArchiveFilterFrom);
                            var to = settings.GetUserSetting<DateTime>(UserSettingStrings.PaymentArchiveFilterTo);
                            viewModel.SelectedDateTimeFrom = from;
                            viewModel.SelectedDateTimeTo = to;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
