/*
 * Shared base for commands that import mandant data from a Jet database file. A subclass such as
 * ImportInventarCommand decides in HasData whether the file holds importable rows, stores the path
 * in DatabasePath, and starts the import with OnStatusChanged and OnActionFinished attached to its
 * events. OnStatusChanged copies progress and status text into the shared ManagementViewModel.
 * OnActionFinished either reports the import's error or saves the path as a mandant setting,
 * reloads the account count, the current mandant and the visible page of mandants, and applies
 * them on the UI thread before raising CommandFinished. Both of its failure paths end in
 * HandleError, which also clears the busy flag.
 */
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Management;
using ELNOVAN.Common.Events;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using log4net;
using System;
using System.Data.OleDb;
using System.Reflection;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common;
using System.Linq;
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public abstract class ImportCommandBase : BaseAsyncCommand
	{
		/// <summary>
		/// Raised on the UI thread once a successful import has refreshed the user cache and the
		/// mandant list; it is not raised when HandleError runs instead.
		/// </summary>
		public event EventHandler CommandFinished;

		protected MandantOverviewListViewModelBase ViewModel { get; set; }

		protected ILog Log { get; } = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Set by the subclass in HasData and ExecuteAsync and read by OnActionFinished, which
		/// saves it as the MandantImportFromCashPath setting; when one command instance is reused,
		/// the last value set wins.
		/// </summary>
		protected string DatabasePath { get; set; }


		public ImportCommandBase(MandantOverviewListViewModelBase viewModel)
		{
			ViewModel = viewModel;
		}

		public abstract Task<bool> HasData(string databasePath);
		

		/// <summary>
		/// Clears the busy flag in every case, including a null or successful result; a dialog
		/// appears only for a failed result when suppressDialog is false.
		/// </summary>
		public void HandleError(ImportCashCommandResult result, bool suppressDialog = false)
		{
			ViewModel.ManagementViewModel.IsBusy = false;

			if (result != null && !result.Success && !suppressDialog)
			{
				// A message that names the Jet OLE DB provider, in any letter case, is replaced by
				// the fixed provider-error text and is not logged.
				if (result.Message.IndexOf("Microsoft.Jet.OLEDB.4.0", StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					DialogService.Current.Alert(ManagementLocalization.ImportMandantFromCashErrorProvider, ManagementLocalization.Error);
				}
				else
				{
					Log.ErrorFormat("Failed to Import from Cash. Exception: {0}, Stack Trace: {1}", result.Message, result.StackTrace);
					// The Confirm call also gets a flag telling whether the message contains a <p>
					// tag; choosing the details button opens a second alert with the message and
					// the stack trace wrapped in <p> elements.
					if (DialogService.Current.Confirm(result.Message, ManagementLocalization.Error, ManagementLocalization.ShowErrorDetails, ManagementLocalization.Cancel, result.Message.Contains("<p>")))
					{
						DialogService.Current.Alert(string.Format("<p>{0}</p><p>{1}</p>", result.Message, result.StackTrace), ManagementLocalization.Error, true);
					}
				}
			}
		}

		protected void OnStatusChanged(object sender, StatusChangedEventArgs statusChangedEventArgs)
		{
			ViewModel.ManagementViewModel.Progress = statusChangedEventArgs.Progress;
			ViewModel.ManagementViewModel.BusyContentName = statusChangedEventArgs.StatusText;
		}

		/// <summary>
		/// async void event handler: an exception in the steps after the import is caught here and
		/// shown through HandleError.
		/// </summary>
		protected async void OnActionFinished(object sender, ActionFinishedEventArgs actionFinishedEventArgs)
		{
			ImportCashCommandResult result = new ImportCashCommandResult();

			// An error text reported by the import skips all saving and reloading; Success is set
			// to false so that HandleError shows it.
			if (!string.IsNullOrEmpty(actionFinishedEventArgs.ErrorText))
			{
				result.Success = false;
				result.Message = actionFinishedEventArgs.ErrorText;
				HandleError(result);
			}
			else
			{
				try
				{
				ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
				var mandantSetting = new ELNOVAN.Common.Management.MandantSetting()
				{
					Key = MandantSettingStrings.MandantImportFromCashPath,
					Value = DatabasePath,
					MandantID = SecurityUserCache.Current.CurrentMandant.MandantID
				};
				// Saved under the current mandant's ID, so the path is stored for whichever
				// mandant is current when the import finishes.
				await management.SaveMandantSettingsAsync(new List<MandantSetting> { mandantSetting }, SecurityUserCache.Current);

				//Reset cache
				AccountsCache.ResetCache();
				result.Success = true;

				Accounting accounting = new Accounting();
				// The blocking data-access calls run through Task.Run. Their results are only
				// collected here and applied to shared state inside the dispatcher call below.
				result.AccountCount = await Task.Run(() => accounting.CountNominalAccounts(SecurityUserCache.Current.CurrentMandant.MandantID, true));

				Mandant updatedMandant = await Task.Run(() => management.GetMandant(SecurityUserCache.Current.CurrentMandant.MandantID, SecurityUserCache.Current));
				result.Mandant = updatedMandant;

				// A zero MandantPageSize falls back to LastMandantPageSize; for example, a size of
				// 0 with a last size of 25 reloads 25 mandants of page MandantPageIndex.
				int pageSize = ViewModel.MandantPageSize > 0 ? ViewModel.MandantPageSize : ViewModel.LastMandantPageSize;
				int pageIndex = ViewModel.MandantPageIndex;
				List<Mandant> mandantList = await Task.Run(() => management.GetMandants(SecurityUserCache.Current, false, ViewModel.MandantListSearchPattern, pageSize, pageIndex));

				result.MandantList = mandantList;
				
				// The busy flag, the user cache and the bound MandantList are changed on the UI
				// thread; the list is cleared and refilled in place rather than replaced, so its
				// reference stays the same.
				Application.Current.Dispatcher.Invoke(() =>
				{
					ViewModel.ManagementViewModel.IsBusy = false;
					if (result.Success)
					{
						SecurityUserCache.Current.AccountCount = result.AccountCount;
						SecurityUserCache.Current.CurrentMandant = result.Mandant;

						ViewModel.MandantList.Clear();
						foreach (Mandant mandant in mandantList)
							ViewModel.MandantList.Add(mandant);

						CommandFinished?.Invoke(this, EventArgs.Empty);
					}
				});
				}
				catch (Exception exception)
				{
					result.Success = false;
					result.Message = exception.Message;
					result.StackTrace = exception.StackTrace;
					// Errors from saving or reloading are shown on the UI thread, with message and
					// stack trace, through the same HandleError path.
					Application.Current.Dispatcher.Invoke(() => HandleError(result));
				}
			}
		}

		/// <summary>
		/// Runs a scalar COUNT query on an already opened connection and reports whether the count
		/// is above zero. Any failure, such as a missing table, is logged as a warning and counts
		/// as no entries.
		/// </summary>
		protected async Task<bool> HasTableEntriesAsync(string commandText, OleDbConnection cashConnection)
		{
			try
			{
				OleDbCommand inventarBuchung = new OleDbCommand(commandText, cashConnection);
				return await Task.Run(() => (int)inventarBuchung.ExecuteScalar() > 0);
			}
			catch (Exception exception)
			{
				Log.Warn(string.Format("HasData => Failed because table 'atwInventarBuchung' could not be read. Message: {0}, StackTrace: {1}", exception.Message, exception.StackTrace));
				return false;
			}
		}
	}
}
