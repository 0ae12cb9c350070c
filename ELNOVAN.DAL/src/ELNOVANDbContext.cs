using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Management;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;

namespace ELNOVAN.DAL
{
    /// <seealso cref="System.Data.Entity.DbContext" />
    public class ELNOVANDbContext : DbContext
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ELNOVANDbContext"/> class.
        /// </summary>
        public ELNOVANDbContext()
            : base("ELNOVANDbContext")
        {
            // With proxy creation off, entities come back as plain instances of their own classes,
            // so lazy loading through navigation properties does not happen and change tracking
            // relies on snapshot comparison; related data must be loaded explicitly, for example
            // with Include, or it stays null or empty.
            Configuration.ProxyCreationEnabled = false;
        }

        /// <summary>
        /// Gets or sets the application version.
        /// </summary>
        /// <value>
        /// The application version.
        /// </value>
        public DbSet<AppVersion> AppVersion { get; set; }

        /// <summary>
        /// Gets or sets the apps usages.
        /// </summary>
        /// <value>
        /// The apps usages.
        /// </value>
        public DbSet<AppsUsage> AppsUsages { get; set; }

        /// <summary>
        /// Gets or sets the log entries.
        /// </summary>
        /// <value>
        /// The log entries.
        /// </value>
        public DbSet<LogEntry> LogEntries { get; set; }

        /// <summary>
        /// Gets or sets the offices.
        /// </summary>
        /// <value>
        /// The offices.
        /// </value>
        public DbSet<Office> Offices { get; set; }

        /// <summary>
        /// Gets or sets the users.
        /// </summary>
        /// <value>
        /// The users.
        /// </value>
        public DbSet<User> Users { get; set; }

        /// <summary>
        /// Gets or sets the user settings.
        /// </summary>
        /// <value>
        /// The user settings.
        /// </value>
        public DbSet<UserSetting> UserSettings { get; set; }

        /// <summary>
        /// Gets or sets the user groups.
        /// </summary>
        /// <value>
        /// The user groups.
        /// </value>
        public DbSet<UserGroup> UserGroups { get; set; }

        /// <summary>
        /// Gets or sets the user alarms.
        /// </summary>
        /// <value>
        /// The user alarms.
        /// </value>
        public DbSet<UserAlarm> UserAlarms { get; set; }

        /// <summary>
        /// Gets or sets the user alarm users.
        /// </summary>
        /// <value>
        /// The user alarm users.
        /// </value>
        public DbSet<UserAlarmUser> UserAlarmUsers { get; set; }

        /// <summary>
        /// Gets or sets the features.
        /// </summary>
        /// <value>
        /// The features.
        /// </value>
        public DbSet<Feature> Features { get; set; }
        /// <summary>
        /// Gets or sets the mandants.
        /// </summary>
        /// <value>
        /// The mandants.
        /// </value>
        public DbSet<Mandant> Mandants { get; set; }

        /// <summary>
        /// Gets or sets the mandant settings.
        /// </summary>
        /// <value>
        /// The mandant settings.
        /// </value>
        public DbSet<MandantSetting> MandantSettings { get; set; }

        /// <summary>
        /// Gets or sets the transitory postings templates.
        /// </summary>
        /// <value>
        /// The transitory postings templates.
        /// </value>
        public DbSet<TransitoryPostingsTemplate> TransitoryPostingsTemplates { get; set; }

        /// <summary>
        /// Gets or sets the transitory postings account assignments.
        /// </summary>
        /// <value>
        /// The transitory postings account assignments.
        /// </value>
        public DbSet<TransitoryPostingsAccountAssignment> TransitoryPostingsAccountAssignments { get; set; }

        /// <summary>
        /// Gets or sets the Buchungs.
        /// </summary>
        /// <value>
        /// The Buchungs.
        /// </value>
        public DbSet<Buchung> Buchungs { get; set; }

        /// <summary>
        /// Gets or sets the ExportBuchung runs.
        /// </summary>
        /// <value>
        /// The ExportBuchung runs.
        /// </value>
        public DbSet<ExportBuchungRun> ExportBuchungRuns { get; set; }
        /// <summary>
        /// Gets or sets the BuchungVorlages.
        /// </summary>
        /// <value>
        /// The BuchungVorlages.
        /// </value>
        public DbSet<BuchungVorlage> BuchungVorlages { get; set; }

        /// <summary>
        /// Gets or sets the Sachkontos.
        /// </summary>
        /// <value>
        /// The Sachkontos.
        /// </value>
        public DbSet<Sachkonto> Sachkontos { get; set; }

        /// <summary>
        /// Gets or sets the Kostenkontos.
        /// </summary>
        /// <value>
        /// The Kostenkontos.
        /// </value>
        public DbSet<Kostenkonto> Kostenkontos { get; set; }

        /// <summary>
        /// Gets or sets the Mehrwertsteuers.
        /// </summary>
        /// <value>
        /// The Mehrwertsteuers.
        /// </value>
        public DbSet<Mehrwertsteuer> Mehrwertsteuers { get; set; }

        /// <summary>
        /// Gets or sets the Zahlungs.
        /// </summary>
        /// <value>
        /// The Zahlungs.
        /// </value>
        public DbSet<Zahlung> Zahlungs { get; set; }

        /// <summary>
        /// Gets or sets the Zahlung buchungs.
        /// </summary>
        /// <value>
        /// The Zahlung buchungs.
        /// </value>
        public DbSet<ZahlungBuchung> ZahlungBuchungs { get; set; }

        /// <summary>
        /// Gets or sets the Zahlungsverbindungs.
        /// </summary>
        /// <value>
        /// The Zahlungsverbindungs.
        /// </value>
        public DbSet<Zahlungsverbindung> Zahlungsverbindungs { get; set; }

        /// <summary>
        /// Gets or sets the Stapels.
        /// </summary>
        /// <value>
        /// The Stapels.
        /// </value>
        public DbSet<Stapel> Stapels { get; set; }

        /// <summary>
        /// Gets or sets the Stapel log files.
        /// </summary>
        /// <value>
        /// The Stapel log files.
        /// </value>
        public DbSet<StapelLogFile> StapelLogFiles { get; set; }

        /// <summary>
        /// Gets or sets the Hausbanks.
        /// </summary>
        /// <value>
        /// The Hausbanks.
        /// </value>
        public DbSet<Hausbank> Hausbanks { get; set; }

        /// <summary>
        /// Gets or sets the Bank institute.
        /// </summary>
        /// <value>
        /// The Bank institute.
        /// </value>
        public DbSet<BankInstitute> BankInstitutes { get; set; }

        /// <summary>
        /// Gets or sets the Bankenstamms.
        /// </summary>
        /// <value>
        /// The Bankenstamms.
        /// </value>
        public DbSet<Bankenstamm> Bankenstamms { get; set; }

        /// <summary>
        /// Gets or sets the Waehrungs.
        /// </summary>
        /// <value>
        /// The Waehrungs.
        /// </value>
        public DbSet<Waehrung> Waehrungs { get; set; }

        /// <summary>
        /// Gets or sets the Kontoauszugs.
        /// </summary>
        /// <value>
        /// The Kontoauszugs.
        /// </value>
        public DbSet<Kontoauszug> Kontoauszugs { get; set; }

        /// <summary>
        /// Gets or sets the Kontoauszug Durchlaufs.
        /// </summary>
        /// <value>
        /// The Kontoauszug Durchlaufs.
        /// </value>
        public DbSet<KontoauszugDurchlauf> KontoauszugDurchlaufs { get; set; }

        /// <summary>
        /// Gets or sets the Kontoauszug Durchlauf files.
        /// </summary>
        /// <value>
        /// The Kontoauszug Durchlauf files.
        /// </value>
        public DbSet<KontoauszugDurchlaufFile> KontoauszugDurchlaufFiles { get; set; }

        /// <summary>
        /// Gets or sets the Allowed Bank Transmissions.
        /// </summary>
        /// <value>
        /// The Allowed Bank Transmissions.
        /// </value>
        public DbSet<AllowedBankTransmission> AllowedBankTransmissions { get; set; }

        /// <summary>
        /// Gets or sets the Inventars.
        /// </summary>
        /// <value>
        /// The Inventars.
        /// </value>
        public DbSet<Inventar> Inventars { get; set; }

        /// <summary>
        /// Gets or sets the Grundstuecks.
        /// </summary>
        /// <value>
        /// The Grundstuecks.
        /// </value>
        public DbSet<Grundstueck> Grundstuecks { get; set; }

        /// <summary>
        /// Gets or sets the Bodennutzungs.
        /// </summary>
        /// <value>
        /// The Bodennutzungs.
        /// </value>
        public DbSet<Bodennutzung> Bodennutzungs { get; set; }

        /// <summary>
        /// Gets or sets the Bodennutzung details.
        /// </summary>
        /// <value>
        /// The Bodennutzung details.
        /// </value>
        public DbSet<BodennutzungDetail> BodennutzungDetails { get; set; }

        /// <summary>
        /// Gets or sets the Lieferungs.
        /// </summary>
        /// <value>
        /// The Lieferungs.
        /// </value>
        public DbSet<Lieferung> Lieferungs { get; set; }

        /// <summary>
        /// Gets or sets the Divisors.
        /// </summary>
        /// <value>
        /// The Divisors.
        /// </value>
        public DbSet<Divisor> Divisors { get; set; }

        /// <summary>
        /// Gets or sets the AtRichtpreises.
        /// </summary>
        /// <value>
        /// The AtRichtpreises.
        /// </value>
        public DbSet<AtRichtpreis> AtRichtpreises { get; set; }

        /// <summary>
        /// Gets or sets the AtVorratInventarProdukts.
        /// </summary>
        /// <value>
        /// The AtVorratInventarProdukts.
        /// </value>
        public DbSet<AtVorratInventarProdukt> AtVorratInventarProdukts { get; set; }

        /// <summary>
        /// Gets or sets the AtEigenschafts.
        /// </summary>
        /// <value>
        /// The AtEigenschafts.
        /// </value>
        public DbSet<AtEigenschaft> AtEigenschafts { get; set; }

        /// <summary>
        /// Gets or sets the AtTierarts.
        /// </summary>
        /// <value>
        /// The AtTierarts.
        /// </value>
        public DbSet<AtTierart> AtTierarts { get; set; }

        /// <summary>
        /// Gets or sets the AtKulturs.
        /// </summary>
        /// <value>
        /// The AtKulturs.
        /// </value>
        public DbSet<AtKultur> AtKulturs { get; set; }

        /// <summary>
        /// Gets or sets the AtKulturbezeichnungs.
        /// </summary>
        /// <value>
        /// The AtKulturbezeichnungs.
        /// </value>
        public DbSet<AtKulturbezeichnung> AtKulturbezeichnungs { get; set; }

        /// <summary>
        /// Gets or sets the AtInventarKontoAtwins.
        /// </summary>
        /// <value>
        /// The AtInventarKontoAtwins.
        /// </value>
        public DbSet<AtInventarKontoElnovan> AtInventarKontoAtwins { get; set; }

        /// <summary>
        /// Gets or sets the QrPayments.
        /// </summary>
        /// <value>
        /// The QrPayments.
        /// </value>
        public DbSet<QrPayment> QrPayments { get; set; }

        /// <summary>
        /// Gets or sets the QrPaymentAddress.
        /// </summary>
        /// <value>
        /// The QrPaymentAddress.
        /// </value>
        public DbSet<QrPaymentAddress> QrPaymentAddresses { get; set; }

        /// <summary>
        /// Gets or sets the farmdata document numbers.
        /// </summary>
        /// <value>
        /// The farmdata document numbers.
        /// </value>
        public DbSet<FarmdataDocumentNumber> FarmdataDocumentNumbers { get; set; }

        /// <summary>
        /// Gets or sets the farmdata document number ranges.
        /// </summary>
        /// <value>
        /// The farmdata document number ranges.
        /// </value>
        public DbSet<FarmdataDocumentNumberRange> FarmdataDocumentNumberRanges { get; set; }

        /// <summary>
        /// Runs once per context type when the model is first built, and the result is cached for
        /// later instances, so changes here take effect only on a new application domain or a
        /// rebuilt database.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Without this convention removal, table names would be pluralized from the entity
            // class names; the tables take the singular class names instead, so Buchung maps to
            // table Buchung, not a pluralized form, and raw SQL or external tools must use those
            // names.
            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            // Disables cascade delete for every required one-to-many relationship in the model, so
            // deleting a parent that still has dependent rows fails with a foreign key error
            // instead of silently removing the dependents; callers must delete or reassign
            // children first.
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();

            // Many-to-many link between users and mandants, stored in a separate join table with
            // no entity class of its own; rows are added and removed only through the two
            // navigation collections.
            modelBuilder.Entity<User>()
                .HasMany(u => u.Mandants)
                .WithMany(m => m.Users)
                .Map(a =>
                {
                    // Explicit join table name, because the default name would be derived from the
                    // two entity names and would depend on which side is configured.
                    a.ToTable("MandantUser");
                    // Left key refers to User, the side on which HasMany is declared; swapping the
                    // two keys would store user ids in the mandant column and break existing data.
                    a.MapLeftKey("UserID");
                    // Right key refers to Mandant, the side named in WithMany.
                    a.MapRightKey("MandantID");
                });
        }
    }
}
