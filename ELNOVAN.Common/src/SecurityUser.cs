/*
 * Per-session state for a logged-in user, built from a User, a mandant id and a year. The
 * accounting period and the first-year flag are derived by AccountingYear from CurrentYear and
 * CurrentMandant. Both of those setters recompute them, so the result always reflects the last
 * value set for either one. CheckAccess combines the role bit mask with the session expiry time.
 * Members without DataMember, including the UI flags, are not part of the serialized contract.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common
{
    [System.Serializable]
    [DataContract]
    public class SecurityUser : BindableBase
    {
        /// <summary>
        /// A null user throws at the first dereference. CurrentYear is assigned before the date
        /// lines, which read it back, and 0 means the present calendar year. CurrentMandant is not
        /// set here, so the CurrentYear setter only stores the value. The period therefore starts
        /// as the full calendar year, ending at 23:59:59 on 31 December. The session lasts 10 hours
        /// from construction.
        /// </summary>
        public SecurityUser(User user, Guid currentMandantId, int currentYear )
        {
            UserID = user.UserID;
            Language = user.Sprache;
            RolesMember = user.RolesMember;
            UserName = user.UserName;
            User = user;
            Description = user.FirstName + " " + user.LastName;
            OfficeID = user.OfficeID;
            CurrentMandantID = currentMandantId;
            CurrentMandantReplicable = false;
            CurrentYear = currentYear == 0 ? DateTime.Now.Year : currentYear;
            CurrentAccountingDateBegin = new DateTime(CurrentYear, 1, 1);
            CurrentAccountingDateEnd = new DateTime(CurrentYear, 12, 31, 23, 59, 59);
            IsCurrentYearFirstFinancialYear = true;
            SessionEnd = DateTime.Now.AddHours(10);
            CurrentThemeName = "Windows8Touch";
        }
        [DataMember]
        public Guid UserID { get; set; }
        [DataMember]
        public Guid OfficeID { get; set; }
        [DataMember]
        [NotMapped]
        public Office Office
        {
            get { return office; }
            set { Set(ref office, value); }
        }
        [DataMember]
        public int RolesMember { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string UserName { get; set; }
        
        private Mandant currentMandant;
        /// <summary>
        /// Null is ignored, so clearing the mandant needs ResetMandant. A non-null mandant also
        /// copies its id, the Replicable flag and the template id, and recomputes the period for
        /// the present CurrentYear. The first-year flag is true when the period starts on or before
        /// the date part of StartFinancialYear. For example, a start 0 days later gives true, and
        /// one a year later gives false.
        /// </summary>
        public Mandant CurrentMandant
        {
            get { return currentMandant;}
            set
            {
                if (value != null)
                {
                    Set(() => CurrentMandant, ref currentMandant, value);

                    CurrentMandantID = value.MandantID;
                    CurrentMandantReplicable = value.Replicable;

                    CurrentAccountingDateBegin = AccountingYear.GetCurrentAccountingDateStart(CurrentYear, value.StartFinancialYear, value.DurationMonthsFirstFinancialYear);
                    CurrentAccountingDateEnd = AccountingYear.GetCurrentAccountingDateEnd(CurrentYear, value.StartFinancialYear, value.DurationMonthsFirstFinancialYear);
                    IsCurrentYearFirstFinancialYear = CurrentAccountingDateBegin.Subtract(value.StartFinancialYear.Date).Days <= 0;
                    TransitoryPostingTemplateId = value.TransitoryPostingsTemplateId;
                }
            }
        }
        [DataMember]
        public string CurrentThemeName { get; set; }
        [DataMember]
        public Guid CurrentMandantID { get; set; }
        [DataMember]
        public Guid? TransitoryPostingTemplateId { get; set; }
        [DataMember]
        public bool CurrentMandantReplicable { get; set; }
        private int currentYear;
        [DataMember]
        public int CurrentYear
        {
            get { return currentYear;}
            set
            {
                Set(() => CurrentYear, ref currentYear, value);
                if (CurrentMandant != null)
                {
                    CurrentAccountingDateBegin = AccountingYear.GetCurrentAccountingDateStart(CurrentYear,
                        CurrentMandant.StartFinancialYear,
                        CurrentMandant.DurationMonthsFirstFinancialYear);
                    CurrentAccountingDateEnd = AccountingYear.GetCurrentAccountingDateEnd(CurrentYear,
                        CurrentMandant.StartFinancialYear,
                        CurrentMandant.DurationMonthsFirstFinancialYear);
                    IsCurrentYearFirstFinancialYear = CurrentAccountingDateBegin.Subtract(CurrentMandant.StartFinancialYear.Date).Days <= 0;
                }
            }
        }
        private bool isCurrentYearFirstFinancialYear;
        [DataMember]
        public bool IsCurrentYearFirstFinancialYear
        {
            get { return isCurrentYearFirstFinancialYear; }
            set { Set(() => IsCurrentYearFirstFinancialYear, ref isCurrentYearFirstFinancialYear, value);}
        }

        private DateTime currentAccountingDateBegin;
        [DataMember]
        public DateTime CurrentAccountingDateBegin
        {
            get { return currentAccountingDateBegin; }
            set { Set(() => CurrentAccountingDateBegin, ref currentAccountingDateBegin, value); }
        }

        private DateTime currentAccountingDateEnd;
        [DataMember]
        public DateTime CurrentAccountingDateEnd
        {
            get { return currentAccountingDateEnd; }
            set { Set(() => CurrentAccountingDateEnd, ref currentAccountingDateEnd, value); }
        }
        /// <summary>
        /// Read by CheckSession. Only the constructor sets it here, to 10 hours after creation.
        /// </summary>
        [DataMember]
        public DateTime SessionEnd { get; set; }

        private bool showAccountKind;
        private string currentMenuString;

        private Office office;

        private bool autoUpdateBelegNummer;

        private bool showSimpleBookingTemplates;

        private long accountCount;

        private User user;

        [DataMember]
        [NotMapped]
        public User User
        {
            get { return user; }
            private set { Set(() => User, ref user, value); }
        }

        private string language;
        [DataMember]
        [NotMapped]
        public string Language
        {
            get { return language; }
            set { Set(() => Language, ref language, value); }
        }

        /// <summary>
        /// Null or a value starting with "de" gives 1, and anything else gives 2. The check is
        /// case-sensitive, so "de-CH" gives 1 while "DE" and "fr-CH" give 2.
        /// </summary>
        [NotMapped]
        public int LanguageCode
        {
            get { return Language != null ? Language.StartsWith("de") ? 1 : 2 : 1; }
        }

        /// <summary>
        /// This flag and the other NotMapped properties below have no DataMember, so their values
        /// are lost when the object is serialized.
        /// </summary>
        [NotMapped]
        public bool ShowAccountKind
        {
            get { return showAccountKind; }
            set { Set(() => ShowAccountKind, ref showAccountKind, value); }
        }
        /// <summary>
        /// The module last opened, kept in the user settings as CurrentMenu.
        /// </summary>
        [NotMapped]
        public string CurrentMenuString
        {
            get { return currentMenuString; }
            set { Set(() => CurrentMenuString, ref currentMenuString, value); }
        }
        [NotMapped]
        public bool AutoUpdateBelegNummer
        {
            get { return autoUpdateBelegNummer; }
            set { Set(() => AutoUpdateBelegNummer, ref autoUpdateBelegNummer, value); }
        }
        [NotMapped]
        public bool ShowSimpleBookingTemplates
        {
            get { return showSimpleBookingTemplates; }
            set { Set(() => ShowSimpleBookingTemplates, ref showSimpleBookingTemplates, value); }
        }
        [NotMapped]
        public long AccountCount
        {
            get { return accountCount; }
            set { Set(() => AccountCount, ref accountCount, value); }
        }

        private string currentActionName;
        [NotMapped]
        public string CurrentActionName
        {
            get { return currentActionName; }
            set { Set(() => CurrentActionName, ref currentActionName, value); }
        }

        private bool farmdataLocked;
        [NotMapped]
        public bool FarmdataLocked
        {
            get { return farmdataLocked; }
            set { Set(() => FarmdataLocked, ref farmdataLocked, value); }
        }

        private bool farmdataLockedPreviousYear;
        [NotMapped]
        public bool FarmdataLockedPreviousYear
        {
            get { return farmdataLockedPreviousYear; }
            set { Set(() => FarmdataLockedPreviousYear, ref farmdataLockedPreviousYear, value); }
        }

        /// <summary>
        /// Writes the backing field through Set directly, because the CurrentMandant setter ignores
        /// null. The accounting dates, the Replicable flag, the template id and the first-year flag
        /// keep their previous values.
        /// </summary>
        public void ResetMandant()
        {
            Set(() => CurrentMandant, ref currentMandant, null);
            CurrentMandantID = Guid.Empty;
            AccountCount = 0;
        }

        /// <summary>
        /// True if the user is logged in
        /// </summary>
        public bool CheckSession
        {
            // Uses local DateTime.Now. The session still counts as valid at exactly SessionEnd.
            get { return SessionEnd >= DateTime.Now; }
        }
        /// <summary>
        /// Check the rights of a certain role
        /// </summary>
        /// <param name="neededRights">list of allowed roles</param>
        /// <returns>true if user's role is member of the given list</returns>
        public bool CheckAccess(params Role[] neededRights)
        {
            bool found = false;
            foreach (var right in neededRights)
            {
                if ((RolesMember & (int)right) == (int)right)
                {
                    // Gefunden
                    found = true;
                    break;
                }
            }
            // Checked after the role loop, so an expired session denies every role, even one that
            // matched.
            if (!CheckSession)
            {
                found = false;
            }

            return found;
        }
    }
}
