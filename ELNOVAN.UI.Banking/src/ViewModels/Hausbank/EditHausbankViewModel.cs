/*
 * On activation, looks up the Bankenstamm matching the current Hausbank's BCNummer and FilialeID
 * on a background thread and, once the lookup finishes, selects it as SelectedBankenstamm.
 */
using System.ComponentModel;
using ELNOVAN.CP.Banking;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Common.Views;

namespace ELNOVAN.UI.Banking.ViewModels.Hausbank
{
	public class EditHausbankViewModel : EditHausbankViewModelBase
	{
		public EditHausbankViewModel(BankingViewModel bankingViewModel)
			: base(bankingViewModel)
		{ }

		public override void Activated()
		{
			base.Activated();

			var worker = new BackgroundWorker();

			worker.DoWork += (sender, args) =>
			{
				var bankingCP = new ELNOVAN.CP.Banking.Banking();
				// BCNummer and FilialeID are read from Hausbank on the worker thread, not at the
				// moment of activation.
				args.Result = bankingCP.GetBankenstamm(SecurityUserCache.Current, Hausbank.BCNummer, Hausbank.FilialeID);
			};

			worker.RunWorkerCompleted += (sender, args) =>
			{
				// A failed lookup, or a result that is not a Bankenstamm, leaves
				// SelectedBankenstamm unchanged rather than clearing it.
				var selectedBank = args.Error == null ? args.Result as global::ELNOVAN.Common.Banking.Bankenstamm : null;
				if (selectedBank != null)
					SelectedBankenstamm = selectedBank;
			};

			worker.RunWorkerAsync();
		}
	}
}
