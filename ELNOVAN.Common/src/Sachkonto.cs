/*
 * Holds one account of a Mandant, with its audit stamps, and classifies its number into kinds.
 * Each property with a backing field goes through Set, so the BusinessObject base records it for
 * undo unless it is NotMapped, and validates it against the StringLength limits. Numbers of four
 * or more characters are accounts and are matched by their first four digits against fixed
 * inclusive ranges; shorter numbers are titles and match a kind when they begin some account range
 * of that kind. AccountEntryKind takes the first matching account kind in a fixed order. A second
 * PropertyChanged handler, attached in the constructor and again after deserialization, records a
 * business error for a blank Description.
 */
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace ELNOVAN.Common
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Sachkonto : BusinessObject, IAccount
    {
        public Sachkonto()
        {
            // Subscribed after the base constructor has attached its handlers, so on each change
            // the base handler runs before this class's one.
            InitSachkonto();
        }
        #region DML DATA

        private Guid mandantID;
        [DataMember]
        public Guid MandantID
        {
            get { return mandantID; }
            set { Set(() => MandantID, ref mandantID, value); }
        }

        private Guid sachkontoID;
        [DataMember]
        [Key]
        public Guid SachkontoID
        {
            get { return sachkontoID; }
            set { Set(() => SachkontoID, ref sachkontoID, value); }
        }

        private string sachkontoNr;
        /// <summary>
        /// These StringLength limits are checked by the base Validate, with messages taken from
        /// ManagementLocalization.
        /// </summary>
        [DataMember]
        [Index]
        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string SachkontoNr
        {
            get { return sachkontoNr; }
            set { Set(() => SachkontoNr, ref sachkontoNr, value); }
        }

        private string description;
        [DataMember]
        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        public string Description
        {
            get { return description; }
            set { Set(() => Description, ref description, value); }
        }

        private int vatTyp;
        [DataMember]
        public int VatTyp
        {
            get { return vatTyp; }
            set { Set(() => VatTyp, ref vatTyp, value); }
        }

        private bool aktiv;
        [DataMember]
        public bool Aktiv
        {
            get { return aktiv; }
            set { Set(() => Aktiv, ref aktiv, value); }
        }

        private string defaultKostenkontoNr;
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string DefaultKostenkontoNr
        {
            get { return defaultKostenkontoNr; }
            set { Set(() => DefaultKostenkontoNr, ref defaultKostenkontoNr, value); }
        }

        /// <summary>
        /// NotMapped and no DataMember: changes are not recorded for undo and the value does not
        /// survive serialization; the same holds for DefaultSteuerCodeDescription.
        /// </summary>
        private string defaultKostenkontoDescription;
        [NotMapped]
        public string DefaultKostenkontoDescription
        {
            get { return defaultKostenkontoDescription; }
            set { Set(() => DefaultKostenkontoDescription, ref defaultKostenkontoDescription, value); }
        }

        private string defaultSteuerCode;
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string DefaultSteuerCode
        {
            get { return defaultSteuerCode; }
            set { Set(() => DefaultSteuerCode, ref defaultSteuerCode, value); }
        }

        private string defaultSteuerCodeDescription;
        [NotMapped]
        public string DefaultSteuerCodeDescription
        {
            get { return defaultSteuerCodeDescription; }
            set { Set(() => DefaultSteuerCodeDescription, ref defaultSteuerCodeDescription, value); }
        }

        private DateTime? createTS;
        [DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? CreateTS
        {
            get { return createTS; }
            set { Set(() => CreateTS, ref createTS, value); }
        }

        private string createUser;
        /// <summary>
        /// No message resource is given, so a value over 30 characters gets the framework's default
        /// StringLength message.
        /// </summary>
        [DataMember]
        [StringLength(30)]
        public string CreateUser
        {
            get
            {
                return createUser;
            }

            set
            {
                Set(() => CreateUser, ref createUser, value);
            }
        }

        private DateTime? updateTS;
        [DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? UpdateTS
        {
            get { return updateTS; }
            set { Set(() => UpdateTS, ref updateTS, value); }
        }

        private string updateUser;
        [DataMember]
        [StringLength(30)]
        public string UpdateUser
        {
            get
            {
                return updateUser;
            }

            set
            {
                Set(() => UpdateUser, ref updateUser, value);
            }
        }

        private DateTime? deleteTS;
        [DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? DeleteTS
        {
            get { return deleteTS; }
            set { Set(() => DeleteTS, ref deleteTS, value); }
        }

        private string deleteUser;
        [DataMember]
        [StringLength(30)]
        public string DeleteUser
        {
            get
            {
                return deleteUser;
            }

            set
            {
                Set(() => DeleteUser, ref deleteUser, value);
            }
        }

        /// <summary>
        /// Timestamp marks this as the row version Entity Framework checks for concurrent updates.
        /// </summary>
        private byte[] timeStamp;
        [DataMember]
        [Timestamp]
        public byte[] TimeStamp
        {
            get { return timeStamp; }
            set { Set(() => TimeStamp, ref timeStamp, value); }
        }

        /// <summary>
        /// Not a DataMember, so it is not serialized; not NotMapped, so its changes are recorded
        /// for undo.
        /// </summary>
        private Mandant mandant;
        public virtual Mandant Mandant
        {
            get { return mandant; }
            set { Set(() => Mandant, ref mandant, value); }
        }
        #endregion

        #region NOT MAPPED

        [NotMapped]
        public DateTime SortDate
        {
            get
            {
                // Chosen by precedence, not by latest date: DeleteTS, else UpdateTS, else
                // CreateTS. With CreateTS and UpdateTS set and DeleteTS null the result is
                // UpdateTS. A record with no stamp sorts at DateTime.Now, which moves on every
                // read.
                DateTime result = DateTime.Now;

                if (DeleteTS != null)
                {
                    result = (DateTime)DeleteTS;
                }
                else if (UpdateTS != null)
                {
                    result = (DateTime)UpdateTS;
                }
                else if (CreateTS != null)
                {
                    result = (DateTime)CreateTS;
                }

                return result;
            }
        }

        [NotMapped]
        public bool IsNew
        {
            get
            {
                // New means CreateUser has not been stamped; CreateTS is not looked at.
                return CreateUser == null;
            }
        }

        [NotMapped]
        public bool IsDeleted
        {
            get
            {
                return DeleteTS != null;
            }
        }

        /// <summary>
        /// A plain flag: its setter raises no change events, so it is never recorded for undo.
        /// </summary>
        [NotMapped]
        public bool IsParent { get; set; }

        [NotMapped]
        public bool IsTitle
        {
            get
            {
                // Throws on a null SachkontoNr. Every Konto and Title check depends on this split:
                // "12" is a title, "1200" or longer is an account.
                return SachkontoNr.Length < 4;
            }
        }

        // Finanzerechnung –> Flüssige Mittel –> Kassen- , Bank- und Postkonten
        [NotMapped]
        public bool IsKontoFinanz
        {
            get
            {
                if (!IsTitle)
                {
                    // 1000 - 1039, 2100 - 2109
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{4}").ToString();
                    // Only the first four digits count, so "10105" is read as "1010" and falls in
                    // 1000-1039. Comparing equal-length digit strings follows numeric order, so
                    // each pair is an inclusive range. A number not starting with four digits
                    // matches none.
                    if ((String.Compare(kontoNr, "1000") >= 0 && String.Compare(kontoNr, "1039") <= 0) || (String.Compare(kontoNr, "2100") >= 0 && String.Compare(kontoNr, "2109") <= 0))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Privatrechnung –> Privatkonto –> Privatkonto I , Privatkonto II
        [NotMapped]
        public bool IsKontoPrivat
        {
            get
            {
                if (!IsTitle)
                {
                    // 1080-1089 and 9910-9919 also belong to other kinds, so one number can pass
                    // several of these checks; AccountEntryKind decides which kind wins.
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{4}").ToString();
                    // 1080 - 1089, 2800 - 2899, 9910 - 9919
                    if ((String.Compare(kontoNr, "1080") >= 0 && String.Compare(kontoNr, "1089") <= 0) ||
                        (String.Compare(kontoNr, "2800") >= 0 && String.Compare(kontoNr, "2899") <= 0) ||
                        (String.Compare(kontoNr, "9910") >= 0 && String.Compare(kontoNr, "9919") <= 0))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Investitionsrechnung –> Investition –> Anlagevermögen , Konten des Sonderabschlusses
        [NotMapped]
        public bool IsKontoInvestition
        {
            get
            {
                if (!IsTitle)
                {
                    // 1090 - 1099, 9910 - 9919
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{4}").ToString();
                    // 9910-9919 overlaps Privat, Erfolg and Unbestimmt; AccountEntryKind checks
                    // this property first, so those numbers end up as Investigations.
                    if ((String.Compare(kontoNr, "1090") >= 0 && String.Compare(kontoNr, "1099") <= 0) || (String.Compare(kontoNr, "9910") >= 0 && String.Compare(kontoNr, "9919") <= 0))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // Ebenrechnung –> Ergebnisrechnung –> Erfolgskonten
        [NotMapped]
        public bool IsKontoErfolg
        {
            get
            {
                if (!IsTitle)
                {
                    // 1080 - 1089, 3000 - 3899, 4000 - 6799, 6900 - 8999, 9910 - 9919
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{4}").ToString();
                    // The gaps matter: 3900-3999 and 6800-6899 lie between the ranges, so 6850,
                    // for example, is not an Erfolg account.
                    if ((String.Compare(kontoNr, "1080") >= 0 && String.Compare(kontoNr, "1089") <= 0) ||
                        (String.Compare(kontoNr, "3000") >= 0 && String.Compare(kontoNr, "3899") <= 0) ||
                        (String.Compare(kontoNr, "4000") >= 0 && String.Compare(kontoNr, "6799") <= 0) ||
                        (String.Compare(kontoNr, "6900") >= 0 && String.Compare(kontoNr, "8999") <= 0) ||
                        (String.Compare(kontoNr, "9910") >= 0 && String.Compare(kontoNr, "9919") <= 0))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        // null              –> Kontenrahmen SKR03 –> Nicht spezifiziert
        [NotMapped]
        public bool IsKontoUnbestimmt
        {
            get
            {
                if (!IsTitle)
                {
                    // 1040 - 1089, 1140 - 1199, 1400 - 1499, 2110 - 2299, 2400 - 2599, 9910 - 9919
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{4}").ToString();
                    // This checks only the range list; which kind an account finally gets is
                    // decided in AccountEntryKind.
                    if ((String.Compare(kontoNr, "1040") >= 0 && String.Compare(kontoNr, "1089") <= 0) ||
                        (String.Compare(kontoNr, "1140") >= 0 && String.Compare(kontoNr, "1199") <= 0) ||
                        (String.Compare(kontoNr, "1400") >= 0 && String.Compare(kontoNr, "1499") <= 0) ||
                        (String.Compare(kontoNr, "2110") >= 0 && String.Compare(kontoNr, "2299") <= 0) ||
                        (String.Compare(kontoNr, "2400") >= 0 && String.Compare(kontoNr, "2599") <= 0) ||
                        (String.Compare(kontoNr, "9910") >= 0 && String.Compare(kontoNr, "9919") <= 0))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool IsTitleFinanz
        {
            get
            {
                if (IsTitle)
                {
                    // A title matches when it begins some account range of the same kind:
                    // 1000-1039 starts with 1, 10 and 100-103, and 2100-2109 with 2, 21 and 210.
                    // Each length is compared only with values of that length, and a title not
                    // starting with a digit reaches none of the branches.
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{1,3}").ToString();
                    // 1, 2, 10, 21, 100 - 103, 210
                    if (kontoNr.Length == 1)
                    {
                        return String.Compare(kontoNr, "1") == 0 || String.Compare(kontoNr, "2") == 0;
                    }
                    else if (kontoNr.Length == 2)
                    {
                        return String.Compare(kontoNr, "10") == 0 || String.Compare(kontoNr, "21") == 0;
                    }
                    else if (kontoNr.Length == 3)
                    {
                        return (String.Compare(kontoNr, "100") >= 0 && String.Compare(kontoNr, "103") <= 0) || String.Compare(kontoNr, "210") == 0;
                    }
                }

                return false;
            }
        }

        // Privatrechnung –> Titel –> Privatkonto
        [NotMapped]
        public bool IsTitlePrivat
        {
            get
            {
                if (IsTitle)
                {
                    // Same prefix rule: 1, 10 and 108 from 1080-1089; 2, 28 and 280-289 from
                    // 2800-2899; 9, 99 and 991 from 9910-9919.
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{1,3}").ToString();
                    // 1, 2, 9, 10, 28, 99, 108, 280 - 289, 991
                    if (kontoNr.Length == 1)
                    {
                        return String.Compare(kontoNr, "1") == 0 || String.Compare(kontoNr, "2") == 0 || String.Compare(kontoNr, "9") == 0;
                    }
                    else if (kontoNr.Length == 2)
                    {
                        return String.Compare(kontoNr, "10") == 0 || String.Compare(kontoNr, "28") == 0 || String.Compare(kontoNr, "99") == 0;
                    }
                    else if (kontoNr.Length == 3)
                    {
                        return String.Compare(kontoNr, "108") == 0 || (String.Compare(kontoNr, "280") >= 0 && String.Compare(kontoNr, "289") <= 0) || String.Compare(kontoNr, "991") == 0;
                    }
                }

                return false;
            }
        }

        // Investitionsrechnung –> Titel –> Investition
        [NotMapped]
        public bool IsTitleInvestition
        {
            get
            {
                if (IsTitle)
                {
                    // Prefixes of 1090-1099 and 9910-9919 only.
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{1,3}").ToString();
                    // 1, 9, 10, 99, 109, 991
                    if (kontoNr.Length == 1)
                    {
                        return String.Compare(kontoNr, "1") == 0 || String.Compare(kontoNr, "9") == 0;
                    }
                    else if (kontoNr.Length == 2)
                    {
                        return String.Compare(kontoNr, "10") == 0 || String.Compare(kontoNr, "99") == 0;
                    }
                    else if (kontoNr.Length == 3)
                    {
                        return String.Compare(kontoNr, "109") == 0 || String.Compare(kontoNr, "991") == 0;
                    }
                }

                return false;
            }
        }

        // Ebenrechnung –> Titel –> Erfolgskonten
        [NotMapped]
        public bool IsTitleErfolg
        {
            get
            {
                if (IsTitle)
                {
                    // The prefixes of 3000-3899, 4000-6799 and 6900-8999 cover every digit from 3
                    // to 9, so the title "6" matches although 6800-6899 is not an Erfolg account;
                    // at two and three digits, 68 and 680-689 do not match.
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{1,3}").ToString();
                    // 1, 3 - 9, 10, 30 - 38, 40 - 67, 69 - 89, 99, 108, 300 - 389, 400 - 679, 690 - 899, 991
                    if (kontoNr.Length == 1)
                    {
                        return String.Compare(kontoNr, "1") == 0 || (String.Compare(kontoNr, "3") >= 0 && String.Compare(kontoNr, "9") <= 0);
                    }
                    else if (kontoNr.Length == 2)
                    {
                        return String.Compare(kontoNr, "10") == 0 || (String.Compare(kontoNr, "30") >= 0 && String.Compare(kontoNr, "38") <= 0) || (String.Compare(kontoNr, "40") >= 0 && String.Compare(kontoNr, "67") <= 0) || (String.Compare(kontoNr, "69") >= 0 && String.Compare(kontoNr, "89") <= 0) || String.Compare(kontoNr, "99") == 0;
                    }
                    else if (kontoNr.Length == 3)
                    {
                        return String.Compare(kontoNr, "108") == 0 || (String.Compare(kontoNr, "300") >= 0 && String.Compare(kontoNr, "389") <= 0) || (String.Compare(kontoNr, "400") >= 0 && String.Compare(kontoNr, "679") <= 0) || (String.Compare(kontoNr, "690") >= 0 && String.Compare(kontoNr, "899") <= 0) || String.Compare(kontoNr, "991") == 0;
                    }
                }

                return false;
            }
        }

        // null              –> Kontenrahmen SKR03 –> Nicht spezifiert
        [NotMapped]
        public bool IsTitleUnbestimmt
        {
            get
            {
                if (IsTitle)
                {
                    string kontoNr = Regex.Match(SachkontoNr, @"^\d{1,3}").ToString();
                    // 1, 2, 9, 10 - 11, 14, 21 - 22, 24 - 25, 99, 104 - 108 ,114 - 119, 140 - 149, 211 - 229, 240 - 259, 991
                    if (kontoNr.Length == 1)
                    {
                        return String.Compare(kontoNr, "1") == 0 || String.Compare(kontoNr, "2") == 0 || String.Compare(kontoNr, "9") == 0;
                    }
                    else if (kontoNr.Length == 2)
                    {
                        // && binds tighter than ||, so each pair joined by && is one inclusive
                        // range, as in the parenthesised checks.
                        return String.Compare(kontoNr, "10") >= 0 && String.Compare(kontoNr, "11") <= 0 || String.Compare(kontoNr, "14") == 0 || String.Compare(kontoNr, "21") >= 0 && String.Compare(kontoNr, "22") <= 0 || String.Compare(kontoNr, "24") >= 0 && String.Compare(kontoNr, "25") <= 0 || String.Compare(kontoNr, "99") == 0;
                    }
                    else if (kontoNr.Length == 3)
                    {
                        // Prefixes: 104-108 from 1040-1089, 114-119 from 1140-1199, 140-149 from
                        // 1400-1499, 211-229 from 2110-2299, 240-259 from 2400-2599.
                        return String.Compare(kontoNr, "104") >= 0 && String.Compare(kontoNr, "108") <= 0 || String.Compare(kontoNr, "114") >= 0 && String.Compare(kontoNr, "119") <= 0 || String.Compare(kontoNr, "140") >= 0 && String.Compare(kontoNr, "149") <= 0 || String.Compare(kontoNr, "211") >= 0 && String.Compare(kontoNr, "229") <= 0 || String.Compare(kontoNr, "240") >= 0 && String.Compare(kontoNr, "259") <= 0 || String.Compare(kontoNr, "991") == 0;
                    }
                }

                return false;
            }
        }

        [NotMapped]
        public AccountEntryKind AccountEntryKind
        {
            get
            {
                // The order settles overlaps: 9915 also passes Privat, Erfolg and Unbestimmt but
                // returns Investigations because that check comes first; 1085 fails Investition
                // and Finanz and returns PrivateExpenses. Erfolg thus never gets 1080-1089 or
                // 9910-9919, and Unspecified only comes from 1040-1079, 1140-1199, 1400-1499,
                // 2110-2299 and 2400-2599. Titles, and numbers outside every range such as 6850,
                // give None.
                if (IsKontoInvestition)
                {
                    return AccountEntryKind.Investigations;
                }
                else if (IsKontoFinanz)
                {
                    return AccountEntryKind.FinancialTransactions;
                }
                else if (IsKontoPrivat)
                {
                    return AccountEntryKind.PrivateExpenses;
                }
                else if (IsKontoErfolg)
                {
                    return AccountEntryKind.EarningsExpenses;
                }
                else if (IsKontoUnbestimmt)
                {
                    return AccountEntryKind.Unspecified;
                }
                else
                {
                    return AccountEntryKind.None;
                }
            }
        }

        [NotMapped]
        public string KontoNr
        {
            get
            {
                // Same value as SachkontoNr under the name KontoNr; writes go through the
                // SachkontoNr setter, so undo entries, validation and change events use the name
                // SachkontoNr.
                return SachkontoNr;
            }
            set
            {
                SachkontoNr = value;
            }
        }


        [NotMapped]
        public string AccountText
        {
            get
            {
                // Number and description joined by one space, e.g. "1200" and "Bank" give "1200
                // Bank"; a null part formats as empty.
                return String.Format("{0} {1}", SachkontoNr, Description);
            }
        }

        #endregion
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Handles only Description, and only when it is null, empty or whitespace. With
            // AutoValidateOnChange on, the base handler has just removed the business errors for
            // Description, so a blank Description is left with this one message.
            if (e.PropertyName == GetPropertyName(() => Description) && string.IsNullOrWhiteSpace(Description))
            {
                if (!BusinessErrors.ContainsKey(GetPropertyName(() => Description)))
                {
                    BusinessErrors.Add(GetPropertyName(() => Description), new List<string>());
                }

                BusinessErrors[GetPropertyName(() => Description)].Add(ManagementLocalization.ErrorStringEmpty);
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext c)
        {
            // Deserialization skips the constructor, so the Description handler is attached here;
            // the base class's own callback restores the base handlers.
            InitSachkonto();
        }

        private void InitSachkonto()
        {
            this.PropertyChanged += OnPropertyChanged;
        }
    }
}
