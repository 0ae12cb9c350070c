/*
 * Shows one report family in a report viewer. Activated remembers the thread's culture name,
 * clears the parent menu, builds the report source and starts listening to the current client's
 * property changes. SetReportSource may switch the culture of the whole process to the client's
 * language before it builds a TypeReportSource for the chosen variant with the client's number as
 * a parameter. Deactivated stops listening and switches back to the remembered culture if it
 * differs. A change to ShowCostUnit or ShowVatCode rebuilds the source while the screen is open.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Reporting;

namespace ELNOVAN.UI.Cashbook.ViewModels.Reporting
{
    /// <summary>
    /// Report screen of one report family (journal, statement of account, cost units, VAT codes,
    /// booking templates): shows the family's variant that matches the client's cost-unit and
    /// tax-code settings ("Costs", "Vats", "CostsVats" appended to the report name) in the
    /// client's language, like NominalAccountBasicsReportingViewModel.
    /// </summary>
    public class ReportingViewModel : BaseViewModel
    {
        /// <summary>
        /// Base name of the family; GetReportTypeName appends the variant suffixes to it.
        /// </summary>
        private readonly string reportName;
        private readonly bool hasCostsVariant;
        private readonly bool hasVatsVariant;
        private ReportSource journalReportSource;
        /// <summary>
        /// Thread culture name taken at activation and restored on deactivation.
        /// </summary>
        private string currentCulture;

        public ReportingViewModel(CashbookViewModel cashbookViewModel, string reportName, bool hasCostsVariant, bool hasVatsVariant)
        {
            this.CashbookViewModel = cashbookViewModel;
            this.reportName = reportName;
            this.hasCostsVariant = hasCostsVariant;
            this.hasVatsVariant = hasVatsVariant;
        }

        public CashbookViewModel CashbookViewModel { get; }

        public ReportSource JournalReportSource
        {
            get { return this.journalReportSource; }
            set { Set(() => this.JournalReportSource, ref journalReportSource, value); }
        }

        public override void Activated()
        {
            base.Activated();

            // Taken before SetReportSource, which may change the culture.
            this.currentCulture = Thread.CurrentThread.CurrentCulture.Name;
            this.CashbookViewModel.Menu.Clear();

            this.SetReportSource();
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += CurrentMandant_PropertyChanged;
        }

        public override void Deactivated()
        {
            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= CurrentMandant_PropertyChanged;
            // The names are compared ignoring case; restoring goes through SetCulture, so the
            // restored culture also gets the Swiss separators and date pattern.
            if (!this.currentCulture.Equals(Thread.CurrentThread.CurrentCulture.Name, StringComparison.CurrentCultureIgnoreCase))
            {
                SetCulture(this.currentCulture);
            }

            base.Deactivated();
        }

        /// <summary>
        /// The type name of the variant to show, e.g. "JournalReportCostsVats" when both settings
        /// are on and the family has both columns.
        /// </summary>
        public string GetReportTypeName()
        {
            var mandant = SecurityUserCache.Current.CurrentMandant;
            // A suffix is added only when the family has that variant and the client setting is
            // on: CostUnitReport (false, true) with both settings on gives "CostUnitReportVats".
            var name = this.reportName
                + (this.hasCostsVariant && mandant.ShowCostUnit ? "Costs" : string.Empty)
                + (this.hasVatsVariant && mandant.ShowVatCode ? "Vats" : string.Empty);

            // Assembly-qualified type name that TypeReportSource resolves, so a class with this
            // exact name must exist in the ELNOVAN.UI.Cashbook assembly.
            return $"ELNOVAN.UI.Cashbook.Reports.{name}, ELNOVAN.UI.Cashbook";
        }

        private void SetReportSource()
        {
            var mandant = SecurityUserCache.Current.CurrentMandant;
            // Without a client language the current culture is kept. A language that matches
            // either the full name or the two-letter code counts as a match, so "de" under "de-CH"
            // keeps the culture and "fr" under "de-CH" switches it.
            var language = mandant.Sprache ?? Thread.CurrentThread.CurrentCulture.Name;
            if (!language.Equals(Thread.CurrentThread.CurrentCulture.Name, StringComparison.CurrentCultureIgnoreCase) &&
                !language.Equals(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName, StringComparison.CurrentCultureIgnoreCase))
            {
                SetCulture(language);
            }

            // A new source is built on every call, and assigning it notifies the view so the
            // viewer loads the report again.
            var reportSource = new TypeReportSource { TypeName = this.GetReportTypeName() };
            reportSource.Parameters.Add("mandantNumber", mandant.MandantNumber);
            this.JournalReportSource = reportSource;
        }

        /// <summary>
        /// The culture of the given name with Swiss separators and date pattern, for this thread and
        /// for new threads.
        /// </summary>
        private static void SetCulture(string name)
        {
            var culture = CultureInfo.CreateSpecificCulture(name);
            culture.NumberFormat.CurrencyDecimalSeparator = ".";
            culture.NumberFormat.CurrencyGroupSeparator = "'";
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.NumberFormat.NumberGroupSeparator = "'";
            culture.NumberFormat.PercentDecimalSeparator = ".";
            culture.NumberFormat.PercentGroupSeparator = "'";
            culture.DateTimeFormat.DateSeparator = ".";
            culture.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
            // The defaults also apply to threads started later, not only to the current one.
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;
            Thread.CurrentThread.CurrentCulture = culture;
        }

        private void CurrentMandant_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these two settings change the variant, so any other property change is ignored.
            if (e.PropertyName == "ShowCostUnit" || e.PropertyName == "ShowVatCode")
            {
                this.SetReportSource();
            }
        }
    }
}
