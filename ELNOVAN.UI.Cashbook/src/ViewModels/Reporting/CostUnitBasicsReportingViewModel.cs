/*
 * On activation, records the thread culture name, clears the parent menu and builds a Telerik
 * report source for the report type named in SetReportSource, passing the current mandant's
 * MandantNumber as "mandantNumber". Before building the source, the thread culture can be switched
 * to the mandant's Sprache. Every culture installed here is given "." decimal separators, "'"
 * group separators and dd.MM.yyyy short dates. Deactivated compares the thread culture against the
 * name recorded in Activated and restores it if it differs, so Activated must have run first.
 */
using System;
using System.Globalization;
using System.Threading;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Reporting;

namespace ELNOVAN.UI.Cashbook.ViewModels.Reporting
{
    public class CostUnitBasicsReportingViewModel : BaseViewModel
    {
        #region ctor

        public CostUnitBasicsReportingViewModel(CashbookViewModel cashbookViewModel)
        {
            this.CashbookViewModel = cashbookViewModel;
        }

        #endregion

        #region public properties

        public CashbookViewModel CashbookViewModel
        {
            get { return this.cashbookViewModel; }
            private set { this.Set(() => this.CashbookViewModel, ref this.cashbookViewModel, value); }
        }

        public ReportSource JournalReportSource
        {
            get { return this.journalReportSource; }
            set { Set(() => this.JournalReportSource, ref journalReportSource, value); }
        }

        /// <summary>
        /// Holds the culture name read in Activated. It stays null until the first activation, and
        /// Deactivated reads it without a null check.
        /// </summary>
        public string CurrentCulture
        {
            get { return this.currentCulture; }
            set { Set(() => this.CurrentCulture, ref currentCulture, value); }
        }

        #endregion

        #region private fields

        private ReportSource journalReportSource;
        private CashbookViewModel cashbookViewModel;
        private string currentCulture;

        #endregion

        public override void Activated()
        {
            base.Activated();
           
            // Read before SetReportSource can switch cultures, so it records the culture that was
            // in effect when the view opened.
            this.CurrentCulture = Thread.CurrentThread.CurrentCulture.Name;
            this.CashbookViewModel.Menu.Clear();
            this.SetReportSource();
        }

        public override void Deactivated()
        {
            // Only the full name is compared. The restored culture is created anew from that name
            // and given the same separator and date overrides, not the instance that was active
            // before.
            if (!this.CurrentCulture.Equals(Thread.CurrentThread.CurrentCulture.Name, StringComparison.CurrentCultureIgnoreCase))
            {
                var currentCulture = CultureInfo.CreateSpecificCulture(this.CurrentCulture);
                currentCulture.NumberFormat.CurrencyDecimalSeparator = ".";
                currentCulture.NumberFormat.CurrencyGroupSeparator = "'";
                currentCulture.NumberFormat.NumberDecimalSeparator = ".";
                currentCulture.NumberFormat.NumberGroupSeparator = "'";
                currentCulture.NumberFormat.PercentDecimalSeparator = ".";
                currentCulture.NumberFormat.PercentGroupSeparator = "'";
                currentCulture.DateTimeFormat.DateSeparator = ".";
                currentCulture.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
                // The default properties cover threads that have not set their own culture, while
                // the next two lines change only the calling thread.
                CultureInfo.DefaultThreadCurrentCulture = currentCulture;
                CultureInfo.DefaultThreadCurrentUICulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentCulture;
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }

            base.Deactivated();
        }

        private void SetReportSource()
        {
            int mandantNumber = SecurityUserCache.Current.CurrentMandant.MandantNumber;
            var language = SecurityUserCache.Current.CurrentMandant.Sprache ?? Thread.CurrentThread.CurrentCulture.Name;
            // The switch is skipped when Sprache matches the full name or the two-letter code.
            // With thread culture de-CH, Sprache "de" or "de-CH" keeps it, while "fr" fails both
            // tests and becomes fr-FR. A null Sprache falls back to the current name and never
            // switches. A name .NET does not know makes CreateSpecificCulture throw.
            if (!language.Equals(Thread.CurrentThread.CurrentCulture.Name,
                                 StringComparison.CurrentCultureIgnoreCase) &&
                !language.Equals(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName,
                                 StringComparison.CurrentCultureIgnoreCase))
            {
                var culture = CultureInfo.CreateSpecificCulture(language);
                culture.NumberFormat.CurrencyDecimalSeparator = ".";
                culture.NumberFormat.CurrencyGroupSeparator = "'";
                culture.NumberFormat.NumberDecimalSeparator = ".";
                culture.NumberFormat.NumberGroupSeparator = "'";
                culture.NumberFormat.PercentDecimalSeparator = ".";
                culture.NumberFormat.PercentGroupSeparator = "'";
                culture.DateTimeFormat.DateSeparator = ".";
                culture.DateTimeFormat.ShortDatePattern = "dd.MM.yyyy";
                CultureInfo.DefaultThreadCurrentCulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
                Thread.CurrentThread.CurrentCulture = culture;
            }
            
            // The report is found by its assembly-qualified type name only when it is resolved at
            // runtime, so renaming or moving that class breaks nothing at compile time.
            var journalReportSource = new TypeReportSource
                                       {
                                           TypeName = "ELNOVAN.UI.Cashbook.Reports.CostUnitsBasicsReport, ELNOVAN.UI.Cashbook"
                                       };
             journalReportSource.Parameters.Add("mandantNumber", mandantNumber);
             this.JournalReportSource = journalReportSource;
        }
    }
}
