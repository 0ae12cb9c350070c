/*
 * Shows a printable account statement. Activation replaces the banking menu with a single Cancel
 * entry that returns to the Kontoauszug view. It then builds a Telerik TypeReportSource for the
 * KontoauszugReport type, passing the current Mandant's number, a two-letter language code and a
 * French or German title. KontoauszugList is static, so every instance shares one collection.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Reporting;

namespace ELNOVAN.UI.Banking.ViewModels.KontoauszugDrucken
{
    using Kontoauszug = ELNOVAN.Common.Banking.Kontoauszug;
	public class KontoauszugDruckenViewModel : BankingViewModelBase
	{
		private static ObservableCollection<Kontoauszug> kontoauszugList = new ObservableCollection<Kontoauszug>();
		private Telerik.Reporting.ReportSource kontoauszugReportSource;

		public KontoauszugDruckenViewModel(BankingViewModel bankingViewModel)
			: base(bankingViewModel)
		{ }

		public static ObservableCollection<Kontoauszug> KontoauszugList
		{
			get { return kontoauszugList; }
			set { kontoauszugList = value; }
		}

		public ReportSource KontoauszugReportSource
		{
			get { return kontoauszugReportSource; }
			set { Set(() => KontoauszugReportSource, ref kontoauszugReportSource, value); }
		}

		public override void Activated()
		{
			base.Activated();

			BankingViewModel.Menu.Clear();
			BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Cancel,
				new RelayCommand(p =>
				{
					BankingViewModel.BankingViewType = BankingViewType.Kontoauszug;
				}), null, false, false, false));

			// The report source is rebuilt on every activation, so a change of Mandant or language
			// is picked up.
			SetReportSource();
		}

		private void SetReportSource()
		{
			var typeReportSource = new TypeReportSource();
			typeReportSource.TypeName = "ELNOVAN.UI.Banking.Reports.KontoauszugReport, ELNOVAN.UI.Banking";

			var mandant = SecurityUserCache.Current.CurrentMandant.MandantNumber;
			// Falls back to the thread's culture name when the Mandant has no Sprache, e.g.
			// "fr-CH" yields "fr" and "de-DE" yields "de".
			var sprache = CultureInfo.CreateSpecificCulture(SecurityUserCache.Current.CurrentMandant.Sprache ?? Thread.CurrentThread.CurrentCulture.Name).TwoLetterISOLanguageName;

			typeReportSource.Parameters.Add("sprache", sprache);
			typeReportSource.Parameters.Add("mandantNumber", mandant.ToString());
			// Only the code "fr" gets the French title, and any other language, such as "it" or
			// "en", gets the German one.
			typeReportSource.Parameters.Add("titel", sprache == "fr" ? "Extrait de compte" : "Kontoauszug");

			KontoauszugReportSource = typeReportSource;
		}
	}
}
