using System;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Events;

namespace ELNOVAN.CP.Management
{
	/// <summary>
	/// Hands a compressed import (Cash database or WinBiz files, serialized as a DataSet) to the
	/// service and reports through events: StatusChanged when the upload starts and when the
	/// service has answered, then ActionFinished with the error text, empty on success. A failed
	/// call does not throw; its message arrives as ErrorText.
	/// </summary>
	public class ManagementImport
	{
		public event EventHandler<StatusChangedEventArgs> StatusChanged;

		public event EventHandler<ActionFinishedEventArgs> ActionFinished;

		public async Task ImportMandantFromCashAsync(string xml, SecurityUser securityUser)
		{
			await ImportAsync(() => new ServiceFactory().GetManagementService().ImportMandantFromCashAsync(xml, securityUser));
		}

		public async Task ImportWinBizDatabaseAsync(string xml, SecurityUser securityUser, int importOrders)
		{
			await ImportAsync(() => new ServiceFactory().GetManagementService().ImportWinBizDatabaseAsync(xml, securityUser, importOrders));
		}

		private async Task ImportAsync(Func<Task<string>> import)
		{
			StatusChanged?.Invoke(this, new StatusChangedEventArgs { Progress = 0, StatusText = string.Empty });
			string errorText;
			try
			{
				errorText = await import();
			}
			catch (Exception exception)
			{
				errorText = exception.Message;
			}
			StatusChanged?.Invoke(this, new StatusChangedEventArgs { Progress = 100, StatusText = string.Empty });
			ActionFinished?.Invoke(this, new ActionFinishedEventArgs { ErrorText = errorText });
		}
	}
}
