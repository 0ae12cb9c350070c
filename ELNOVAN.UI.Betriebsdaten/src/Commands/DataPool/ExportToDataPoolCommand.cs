/*
 * Exports the business and account data of the current user's mandant to the data pool, but only
 * once the user's data pool user name and password settings are both present and non-empty.
 * ExecuteAsync reads the user settings through the management layer. If either value is missing it
 * alerts and stops; otherwise it awaits the export and shows the result dialog for a non-null
 * result. The view model's IsBusy flag is raised at the start and cleared in finally on every
 * path. Any exception is logged as a warning and not rethrown.
 */
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Localization;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.Commands.DataPool
{
	/// <summary>
	/// Command which exports the business and account data to the datapool.
	/// </summary>
	public class ExportToDatapoolCommand : BaseLockableAsyncCommand
	{
		/// <summary>
		/// One logger is shared by all instances and named after the declaring type.
		/// </summary>
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		
		/// <summary>
		/// This can be null, so every use below is guarded, and CanExecute then returns false.
		/// </summary>
		private readonly BetriebsdatenViewModel viewModel;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel"><see cref="BetriebsdatenViewModel"/></param>
		public ExportToDatapoolCommand(BetriebsdatenViewModel viewModel)
		{
			this.viewModel = viewModel;
		}

		/// <summary>
		/// This command can be executed as long as the viewmodel isn't null.
		/// </summary>
		/// <param name="parameter">This parameter isn't used.</param>
		/// <returns>Returns true if the command can be executed.</returns>
		public override bool CanExecute(object parameter)
		{
			// The null check is combined with the base lockable command's own condition.
			return (viewModel != null) && base.CanExecute(parameter);
		}

		/// <summary>
		/// Checks that the data pool credentials are set, exports the data asynchronously and shows the result.
		/// </summary>
		/// <param name="parameter">The parameter is not used.</param>
		public override async Task ExecuteAsync(object parameter)
		{
			try
			{
				if (viewModel != null)
				{
					viewModel.IsBusy = true;
				}

				Log.Info($"ExportToDatapoolCommand => Checking if username and password has been set to export to datapool. Started by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}");

				var management = new CP.Management.Management();
				var userSettings = management.GetUserSettings(SecurityUserCache.Current.UserID);
				// Find returns null when no setting has that key, so the check below covers both
				// an absent setting and an empty value.
				var dataPoolUser = userSettings.Find(u => u.Key == UserSettingStrings.DataPoolUser);
				var dataPoolPassword = userSettings.Find(u => u.Key == UserSettingStrings.DataPoolPassword);

				if (dataPoolUser == null || string.IsNullOrEmpty(dataPoolUser.Value) || dataPoolPassword == null || string.IsNullOrEmpty(dataPoolPassword.Value))
				{
					// The user name is logged, but for the password only whether it is set.
					Log.Warn($"ExportToDatapoolCommand => Username and/or password has not been set. Username: {dataPoolUser?.Value}, Password set: {!string.IsNullOrEmpty(dataPoolPassword?.Value)}");
					DialogService.Current.Alert(BetriebsdatenLocalization.DataPoolUserNotSet, BetriebsdatenLocalization.DataPoolUserNotSetTitle);
					if (viewModel != null)
					{
						viewModel.IsBusy = false;
					}

					return;
				}

				var betriebsdatenManager = new CP.Betriebsdaten.Betriebsdaten();

				Log.Info($"ExportToDatapoolCommand => Started by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}");
				// IsBusy stays true for the whole awaited export.
				var exportToDatapoolResult = await betriebsdatenManager.ExportToDataPoolAsync(SecurityUserCache.Current);
				Log.Info($"ExportToDatapoolCommand => Finished by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}. Successful: {exportToDatapoolResult?.Successful}");

				// A null result shows no dialog; the log line above then prints an empty
				// Successful value.
				if (exportToDatapoolResult != null)
				{
					DialogService.Current.ShowExportToDataPoolResult(true, exportToDatapoolResult);
				}
			}
			catch (System.Exception exception)
			{
				// The exception is swallowed here, so the user gets no alert and only the log
				// records it.
				Log.Warn($"ExportToDatapoolCommand => Exception occured while executing the export to datapool command. Exception Message: {exception.Message}, StackTrace: {exception.StackTrace}");
			}
			finally
			{
				if (viewModel != null)
				{
					viewModel.IsBusy = false;
				}
			}
		}
	}
}
