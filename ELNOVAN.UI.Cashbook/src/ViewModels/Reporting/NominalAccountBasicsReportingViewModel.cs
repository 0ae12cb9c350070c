/*
 * Shows a basics report for the current mandant, using the same culture switch and restore as the
 * cost-unit reporting view model. It picks one of four report types from the mandant's
 * ShowCostUnit and ShowVatCode flags. Activated builds the report source and then subscribes to
 * the mandant's PropertyChanged event, so the report is rebuilt when either flag changes while the
 * view is open. Deactivated unsubscribes before restoring the culture captured in Activated.
 * Activated and Deactivated must therefore alternate, or the handler is attached twice or stays
 * attached.
 */
using System;
using System.Globalization;
using System.Threading;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using System.ComponentModel;
using Telerik.Reporting;

namespace ELNOVAN.UI.Cashbook.ViewModels.Reporting
{
    public class NominalAccountBasicsReportingViewModel : BaseViewModel
    {
        #region ctor

        public NominalAccountBasicsReportingViewModel(CashbookViewModel cashbookViewModel)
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

        #region override methods

        public override void Activated()
        {
            base.Activated();

            this.CurrentCulture = Thread.CurrentThread.CurrentCulture.Name;
            this.CashbookViewModel.Menu.Clear();

            this.SetReportSource();
            // Subscribing after the first build means the initial source is made directly, not
            // through the handler. The subscription is on the mandant object current at this
            // moment.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += CurrentMandant_PropertyChanged;
        }

        public override void Deactivated()
        {
            // Removal targets whatever CurrentMandant is at deactivation. It detaches the handler
            // only if that is the same object that was subscribed in Activated.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= CurrentMandant_PropertyChanged;
            // Only the full name is checked. The restored culture is rebuilt from that name with
            // the same separator and date overrides.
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
                CultureInfo.DefaultThreadCurrentCulture = currentCulture;
                CultureInfo.DefaultThreadCurrentUICulture = currentCulture;
                Thread.CurrentThread.CurrentUICulture = currentCulture;
                Thread.CurrentThread.CurrentCulture = currentCulture;
            }

            base.Deactivated();
        }

        #endregion

        private void SetReportSource()
        {
            int mandantNumber = SecurityUserCache.Current.CurrentMandant.MandantNumber;
            var language = SecurityUserCache.Current.CurrentMandant.Sprache ?? Thread.CurrentThread.CurrentCulture.Name;
            // The language is re-checked on every rebuild, including rebuilds from the flag
            // handler. Sprache "de" under de-CH matches the two-letter code and keeps de-CH, while
            // "fr" switches the thread to fr-FR. A null Sprache falls back to the current name and
            // causes no switch.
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
            // The branches run from most to least specific. Both flags true select CostsVats. Only
            // ShowCostUnit selects Costs, only ShowVatCode selects Vats, and neither selects the
            // plain report. Each branch passes the same mandantNumber parameter.
            if (SecurityUserCache.Current.CurrentMandant.ShowCostUnit &&
                SecurityUserCache.Current.CurrentMandant.ShowVatCode)
            {
                var journalReportSource = new TypeReportSource
                                       {
                                           TypeName =
                                               "ELNOVAN.UI.Cashbook.Reports.NominalAccountsBasicsReportCostsVats, ELNOVAN.UI.Cashbook"
                                       };
                journalReportSource.Parameters.Add("mandantNumber", mandantNumber);
                this.JournalReportSource = journalReportSource;
            }
            else if (SecurityUserCache.Current.CurrentMandant.ShowCostUnit)
            {
                var journalReportSource = new TypeReportSource
                {
                    TypeName = "ELNOVAN.UI.Cashbook.Reports.NominalAccountsBasicsReportCosts, ELNOVAN.UI.Cashbook"
                };
                journalReportSource.Parameters.Add("mandantNumber", mandantNumber);
                this.JournalReportSource = journalReportSource;
            }
            else if (SecurityUserCache.Current.CurrentMandant.ShowVatCode)
            {
                var journalReportSource = new TypeReportSource
                {
                    TypeName = "ELNOVAN.UI.Cashbook.Reports.NominalAccountsBasicsReportVats, ELNOVAN.UI.Cashbook"
                };
                journalReportSource.Parameters.Add("mandantNumber", mandantNumber);
                this.JournalReportSource = journalReportSource;
            }
            else
            {
                var journalReportSource = new TypeReportSource
                {
                    TypeName = "ELNOVAN.UI.Cashbook.Reports.NominalAccountsBasicsReport, ELNOVAN.UI.Cashbook"
                };
                journalReportSource.Parameters.Add("mandantNumber", mandantNumber);
                this.JournalReportSource = journalReportSource;
            }
        }

        /// <summary>
        /// Reacts only to the two flags that decide the report type. Any other property change on
        /// the mandant is ignored, and a null PropertyName never matches.
        /// </summary>
        private void CurrentMandant_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ShowCostUnit" || e.PropertyName == "ShowVatCode")
            {
                this.SetReportSource();
            }
        }
    }
}
