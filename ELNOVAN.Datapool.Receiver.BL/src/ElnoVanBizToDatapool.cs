/*
 * Turns one client's bookkeeping export, received as XML, into datapool table rows and replaces
 * that client's stored year with them. ReadFromXml builds an instance whose Representative header
 * and five CDATA sections of semicolon-separated lines are kept as UTF-8 bytes. DispatchElnoVanBiz
 * checks the header against the given office, client and year. It then has one builder method per
 * target table parse its section into a DataTable shaped by
 * StoreDataToSqlServer.GetDatenstrukturFrom, and stops at the first builder that leaves a nonzero
 * code in the shared m_Error field. Only when all six tables are built without a code are the
 * stored rows for the client GUID and year deleted and the new tables saved.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Xml.Serialization;
using ELNOVAN.Datapool.Common;
using ELNOVAN.Datapool.Receiver.DAL;
using System.Text.RegularExpressions;
using System.IO;
using log4net;

namespace ELNOVAN.Datapool.Receiver.BL
{
    /// <summary>
    /// XmlRoot maps the serialized form to a Datapool element. Only the Representative header and
    /// the five CDATA sections are written, because every other public property is marked
    /// XmlIgnore.
    /// </summary>
    [Serializable()]
    [XmlRoot(ElementName = "Datapool")]
    public class ElnoVanBizToDatapool
    {
        /// <summary>
        /// Used only to warn when the old rows cannot be deleted; parse problems are reported
        /// through the error code and ErrorInfo, not logged.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DispatchDataToDatapool));

        /// <summary>
        /// Header of the export, with every value kept as a string. Office, client and year are
        /// parsed in DispatchElnoVanBiz to match the call, and the other fields become rows of the
        /// ElnoVanART table in GetDataTableArt.
        /// </summary>
        [XmlRoot(ElementName = "Representative")]
        [Serializable()]
        public class Representatives
        {
            [XmlElement(ElementName = "OfficeNumber")]
            public string OfficeNumber { get; set; }

            [XmlElement(ElementName = "ClientNumber")]
            public string ClientNumber { get; set; }

            [XmlElement(ElementName = "BusinessYear")]
            public string BusinessYear { get; set; }

            [XmlElement(ElementName = "EvaluationType")]
            public string Auswertungstype { get; set; }

            [XmlElement(ElementName = "Language")]
            public string Sprache { get; set; }

            [XmlElement(ElementName = "Canton")]
            public string Kanton { get; set; }

            [XmlElement(ElementName = "Legalform")]
            public string Rechtsform { get; set; }

            [XmlElement(ElementName = "Propertytype")]
            public string Eigentumsform { get; set; }

            [XmlElement(ElementName = "TaxReferenceNumber")]
            public string SteuerregisterNr { get; set; }

            [XmlElement(ElementName = "Rentalvalue")]
            public string Eigenmietwert { get; set; }

            [XmlElement(ElementName = "Coefficient")]
            public string Wohnrechttilgungskoeffizient { get; set; }

            [XmlElement(ElementName = "ResidencyDeduction")]
            public string Wohnrechtabzug { get; set; }
        }

        /// <summary>
        /// Raw UTF-8 bytes of the journal section. It stays null until the XML carries a Journal
        /// element, and while null the getter yields an empty CDATA section.
        /// </summary>
        private byte[] m_Journal = null;

        /// <summary>
        /// Same storage scheme as m_Journal, for the analytical journal section.
        /// </summary>
        private byte[] m_JournalAnalytical = null;

        /// <summary>
        /// Same storage scheme as m_Journal, for the accounts section.
        /// </summary>
        private byte[] m_Accounts = null;

        /// <summary>
        /// Same storage scheme as m_Journal, for the analytical accounts section.
        /// </summary>
        private byte[] m_AccountsAnalytical = null;

        /// <summary>
        /// Same storage scheme as m_Journal, for the fixed-assets section.
        /// </summary>
        private byte[] m_FixedAssets = null;

        /// <summary>
        /// Shared result code of the whole dispatch, where 0 means no error. Each builder writes
        /// into it, and a later write replaces an earlier one, so it holds the last code set. Only
        /// the assignment of SaveElnoVanBiz's result can set it back to 0.
        /// </summary>
        private int m_Error = 0;

        public ElnoVanBizToDatapool()
        { 
        }

        private Representatives m_Representative;

        [XmlElement(ElementName = "Representative")]
        public Representatives Representative
        {
            get
            {
                // A header set through the setter is returned as is.
                if (m_Representative != null)
                {
                    return m_Representative;
                }

                // Without a set header, a fresh all-empty header is built on every read and is not
                // stored, so changes made to its properties are lost. The setter is the only way
                // to keep a header.
                var representative = new Representatives
                {
                    OfficeNumber = string.Empty,
                    ClientNumber = string.Empty,
                    BusinessYear = string.Empty,
                    Auswertungstype = string.Empty,
                    Sprache = string.Empty,
                    Kanton = string.Empty,
                    Rechtsform = string.Empty,
                    Eigentumsform = string.Empty,
                    SteuerregisterNr = string.Empty,
                    Eigenmietwert = string.Empty,
                    Wohnrechttilgungskoeffizient = string.Empty,
                    Wohnrechtabzug = string.Empty,
                };


                return representative;
            }
            set { this.m_Representative = value; }
        }


        [XmlElement(ElementName = "Journal")]
        public System.Xml.XmlCDataSection Journal
        {
            // Each read builds a new XmlDocument only to create the CDATA node. The text is
            // decoded from the stored bytes, so the builders get back the same string the setter
            // received.
            get
            {
                var doc = new System.Xml.XmlDocument();

                if (m_Journal != null)
                {
                    return doc.CreateCDataSection(Encoding.UTF8.GetString(m_Journal));
                }

                return doc.CreateCDataSection(string.Empty);
            }
            set
            {
                // A null value makes this line throw NullReferenceException. Empty text stores a
                // zero-length array, which the builders treat as a section without data.
                var data = value.InnerText;
                m_Journal = Encoding.UTF8.GetBytes(data);
            }
        }


        [XmlElement(ElementName = "JournalAnalytical")]
        public System.Xml.XmlCDataSection JournalAnalytical
        {
            get
            {
                var doc = new System.Xml.XmlDocument();

                if (m_JournalAnalytical != null)
                {
                    return doc.CreateCDataSection(Encoding.UTF8.GetString(m_JournalAnalytical));
                }

                return doc.CreateCDataSection(string.Empty);
            }
            set
            {
                var data = value.InnerText;
                m_JournalAnalytical = Encoding.UTF8.GetBytes(data);
            }
        }


        [XmlElement(ElementName = "Accounts")]
        public System.Xml.XmlCDataSection Accounts
        {
            get
            {
                var doc = new System.Xml.XmlDocument();

                if (m_Accounts != null)
                {
                    return doc.CreateCDataSection(Encoding.UTF8.GetString(m_Accounts));
                }

                return doc.CreateCDataSection(string.Empty);
            }
            set
            {
                var data = value.InnerText;
                m_Accounts = Encoding.UTF8.GetBytes(data);
            }
        }

        [XmlElement(ElementName = "AccountsAnalytical")]
        public System.Xml.XmlCDataSection AccountsAnalytical
        {
            get
            {
                var doc = new System.Xml.XmlDocument();

                if (m_AccountsAnalytical != null)
                {
                    return doc.CreateCDataSection(Encoding.UTF8.GetString(m_AccountsAnalytical));
                }

                return doc.CreateCDataSection(string.Empty);
            }
            set
            {
                var data = value.InnerText;
                m_AccountsAnalytical = Encoding.UTF8.GetBytes(data);
            }
        }
        [XmlElement(ElementName = "FixedAssets")]
        public System.Xml.XmlCDataSection FixedAssets
        {
            get
            {
                var doc = new System.Xml.XmlDocument();

                if (m_FixedAssets != null)
                {
                    return doc.CreateCDataSection(Encoding.UTF8.GetString(m_FixedAssets));
                }

                return doc.CreateCDataSection(string.Empty);
            }
            set
            {
                var data = value.InnerText;
                m_FixedAssets = Encoding.UTF8.GetBytes(data);
            }
        }

        /// <summary>
        /// The XmlIgnore properties come from the caller, not from the XML. DispatchElnoVanBiz sets
        /// them before any table is built, and the builders write ClientGUID and BusinessYear into
        /// every row.
        /// </summary>
        [XmlIgnore]
        public Guid ClientGUID { get; set; }

        [XmlIgnore]
        public int OfficeNumber { get; set; }

        [XmlIgnore]
        public long ClientNumber { get; set; }

        [XmlIgnore]
        public Int16 BusinessYear { get; set; }

        [XmlIgnore]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Read-only view of m_Error; after a dispatch it holds that dispatch's result code.
        /// </summary>
        [XmlIgnore]
        public int Error { get { return this.m_Error; } }

        /// <summary>
        /// Text for the last exception or rejected account number seen. A later one replaces it,
        /// and a successful dispatch does not clear it.
        /// </summary>
        [XmlIgnore]
        public string ErrorInfo { get; set; }
        /// <summary>
        /// Returns 0 on success or one of these codes: 24 for a header mismatch or a journal date
        /// outside the year, 21 for an empty journal or accounts section, 22 for a line with too
        /// few fields, 23 for a wrong record type, 25 for a parse exception or rejected account
        /// number, 26 for a failed delete, or whatever SaveElnoVanBiz returns.
        /// </summary>
        public int DispatchElnoVanBiz(Guid clientGUID, int officeNumber, long clientNumber, Int16 businessYear, string connectionString)
        {
            ClientGUID = clientGUID;
            OfficeNumber = officeNumber;
            ClientNumber = clientNumber;
            BusinessYear = businessYear;
            ConnectionString = connectionString;

            // Header values are strings; Utils converts them, with 0 passed as the fallback.
            var rep_OfficeNumber = Utils.GetInt32(Representative.OfficeNumber, 0);
            var rep_ClientNumber = Utils.GetLong(Representative.ClientNumber, 0);
            var rep_BusinessYear = Utils.GetInt32(Representative.BusinessYear, 0);

            // All three must equal the arguments. For example, header 12/345/2020 passes with
            // officeNumber 12, clientNumber 345 and businessYear 2020. Any difference returns 24
            // before a store object is even created.
            if (rep_OfficeNumber == OfficeNumber && rep_ClientNumber == ClientNumber && rep_BusinessYear == BusinessYear)
            {
                // The builders run in a fixed order and each result is checked at once, so the
                // first nonzero code stops the dispatch. Since every table is built before
                // DeleteElnoVanBiz, a parse error leaves the stored rows as they were.
                StoreDataToSqlServer m_StoreData = new StoreDataToSqlServer(connectionString);
                // GetDataTableArt has no try block, so an exception raised inside it is not turned
                // into a code and leaves this method uncaught.
                System.Data.DataTable dtElnoVanArt = GetDataTableArt(m_StoreData);
                if (m_Error != 0)
                {
                    return m_Error;
                }
                System.Data.DataTable dtJournal = GetDataTableJournal(m_StoreData);
                if (m_Error != 0)
                {
                    return m_Error;
                }
                System.Data.DataTable dtJournalAnalytical = GetDataTableJournalAnalytical(m_StoreData);
                if (m_Error != 0)
                {
                    return m_Error;
                }

                System.Data.DataTable dtAccounts = GetDataTableAccounts(m_StoreData);
                if (m_Error != 0)
                {
                    return m_Error;
                }
                System.Data.DataTable dtAccountsAnalytical = GetDataTableAccountsAnalytical(m_StoreData);
                if (m_Error != 0)
                {
                    return m_Error;
                }
                System.Data.DataTable dtFixedAssets = GetDataTableFixedAssets(m_StoreData);
                if (m_Error != 0)
                {
                    return m_Error;
                }

                // Old rows for this client GUID and year are removed first. The save runs only if
                // that succeeds, and its result becomes the return value.
                if (m_StoreData.DeleteElnoVanBiz(clientGUID, businessYear))
                {
                    m_Error = m_StoreData.SaveElnoVanBiz(
                        dtElnoVanArt,
                        dtJournal,
                        dtJournalAnalytical,
                        dtAccounts,
                        dtAccountsAnalytical,
                        dtFixedAssets);
                }
                else
                {
                    log.Warn("Error occured while dispachting ElnoVanBiz. Error 26 occured because could not delete from database.");
                    // A failed delete returns 26 without saving, so the new tables are discarded.
                    return 26;
                }

            }
            else
            {
                return 24;
            }

            return m_Error;
        }

        /// <summary>
        /// Writes the header fields as nine feature rows of ElnoVanART, one per feature code;
        /// office, client and year from the header are not written here. Each code string names the
        /// table cell its value belongs to and is split apart in GetElnoVanArtRow.
        /// </summary>
        private System.Data.DataTable GetDataTableArt(StoreDataToSqlServer storeData)
        {
            string tableName = "ElnoVanART";
            System.Data.DataSet dsDatenstruktur = storeData.GetDatenstrukturFrom(tableName);
            System.Data.DataTable dtArt = dsDatenstruktur.Tables[tableName];
            // Rows the structure query brought back are deleted, walking from the last index down.
            // This way a row removed from the collection does not shift the ones still to be
            // visited.
            for (int i = dtArt.Rows.Count - 1; i >= 0; i--)
            {
                dtArt.Rows[i].Delete();
            }

            // Every header row uses sequence 0. An empty field still yields a row, just one
            // without NumValue.
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_2100_21220", 0, this.Representative.Kanton, null));
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_2100_22140", 0, this.Representative.Eigentumsform, null));
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_0100_04700", 0, this.Representative.Wohnrechtabzug, null));
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_2100_2200", 0, this.Representative.Sprache, null));
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_0100_101350", 0, this.Representative.SteuerregisterNr, null));
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_0100_101550", 0, this.Representative.Rechtsform, null));
            // The evaluation type is stored as text; all other header fields go through
            // GetElnoVanArtRow as numeric values.
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_0100_102000", 0, null, this.Representative.Auswertungstype));
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_0100_104701", 0, this.Representative.Eigenmietwert, null));
            dtArt.Rows.Add(GetElnoVanArtRow(dtArt, "M100_0100_104702", 0, this.Representative.Wohnrechttilgungskoeffizient, null));

            return dtArt;
        }

        /// <summary>
        /// Builds one ART row but does not add it; the caller adds it. numvalue and textvalue are
        /// independent, so a row can carry either, both or neither.
        /// </summary>
        private System.Data.DataRow GetElnoVanArtRow(System.Data.DataTable dt, string merkmal, int sequenz, string numvalue, string textvalue)
        {
            // e.g. "M100_2100_21220" => Tabelle: 100, Zeile: 21220, Spalte: 2100
            string[] arrMerkmal = merkmal.Split(new char[] { '_' });
            // The first part loses its leading letter before parsing. A code with fewer than three
            // underscore parts makes the array indexing throw IndexOutOfRangeException.
            int Tabelle = Utils.GetInt32(arrMerkmal[0].Substring(1), 0);
            int Zeile = Utils.GetInt32(arrMerkmal[2], 0);
            int Spalte = Utils.GetInt32(arrMerkmal[1], 0);

            System.Data.DataRow dr = dt.NewRow();
            dr["ClientGUID"] = this.ClientGUID;
            dr["Jahr"] = this.BusinessYear;
            dr["Tabelle"] = Tabelle;
            dr["Zeile"] = Zeile;
            dr["Spalte"] = Spalte;
            dr["Sequenz"] = sequenz;

            // A blank or whitespace-only number leaves NumValue unset. For example, a Kanton of "
            // " gives a row with only the key columns filled.
            if (numvalue != null && !string.IsNullOrEmpty(numvalue.Trim()))
            {
                dr["NumValue"] = Utils.GetDecimal(numvalue);
            }

            if (textvalue != null)
            {
                // The text is stored trimmed, as a parameter value (quotes as sent).
                dr["TextValue"] = textvalue.Trim();
            }


            return dr;
        }

        /// <summary>
        /// Parses the journal section, one booking per line. Each line holds record type 1,
        /// JournalID, JournalType, Datum as day.month.year, Soll, Haben, Betrag, MwstType,
        /// MwstBetrag, the MwstBrutto flag, AnalyticalID and an optional cash-flow list. An empty
        /// section sets 21. A bad line is skipped with a code and parsing goes on, but any
        /// exception ends the section with 25.
        /// </summary>
        public System.Data.DataTable GetDataTableJournal(StoreDataToSqlServer storeData)
        {
            string tableName = "ElnoVanJournal";
            System.Data.DataSet dsDatenstruktur = storeData.GetDatenstrukturFrom(tableName);
            System.Data.DataTable dtJournal = dsDatenstruktur.Tables[tableName];
            for (int i = dtJournal.Rows.Count - 1; i >= 0; i--)
            {
                dtJournal.Rows[i].Delete();
            }

            // Built once per call and reused for every cash-flow entry. The first pattern finds
            // the first run of digits and the second the first ASCII letter.
            var regex_Number = new Regex(@"\d+");
            var regex_Letter = new Regex("[a-zA-Z]");

            // The section text is encoded back to bytes so it can be read line by line through a
            // StreamReader.
            var data = Encoding.UTF8.GetBytes(this.Journal.InnerText);
            if (data.Length == 0)
            {
                m_Error = 21;
                return dtJournal;
            }

            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (StreamReader sr = new StreamReader(ms))
                    {

                        while (!sr.EndOfStream)
                        {
                            var line = sr.ReadLine();
                            // Zero-length lines are skipped silently. A line of only spaces counts
                            // as data and fails the field count with 22.
                            if (line.Length > 0)
                            {
                                var arr = line.Split(';');
                                // Eleven fields are the minimum; fields after the twelfth are
                                // ignored.
                                if (arr.Length >= 11)
                                {
                                    int type = arr[0].GetInt32(0);

                                    // Only record type 1 is accepted; any other value drops the
                                    // line with 23.
                                    if (type == 1)
                                    {
                                        var JournalID = arr[1].GetLong(0);
                                        var JournalType = arr[2].GetString(string.Empty, removeApostropheCharacter: true);
                                        // Today's date is the fallback when the field has fewer
                                        // than three dot-separated parts. Such a line is then kept
                                        // only if the current year equals the business year.
                                        DateTime Datum = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                                        var dateArray = arr[3].GetString(string.Empty, removeApostropheCharacter: true).Split('.');
                                        if (dateArray.Length >= 3)
                                        {
                                            // The parts are read as day, month and year, so
                                            // "31.12.2020" gives 31 December 2020. An impossible
                                            // date such as "31.02.2020" makes the DateTime
                                            // constructor throw, which ends the whole section with
                                            // 25.
                                            Datum = new DateTime(dateArray[2].GetInt32(0), dateArray[1].GetInt32(0), dateArray[0].GetInt32(0));
                                        }

                                        var Soll = arr[4].GetString(string.Empty, removeApostropheCharacter: true);
                                        var Haben = arr[5].GetString(string.Empty, removeApostropheCharacter: true);
                                        var Betrag = arr[6].GetDecimal(decimal.Zero);
                                        var MwstType = arr[7].GetInt32(0);
                                        var MwstBetrag = arr[8].GetDecimal(decimal.Zero);
                                        // Any nonzero integer becomes true and 0 becomes false.
                                        var MwstBrutto = Convert.ToBoolean(arr[9].GetInt32(defaultvalue: 0));
                                        var AnalyticalID = arr[10].GetLong(0);

                                        // The cash-flow field is the twelfth; a line of eleven fields has none.
                                        var GeldflussTaV = arr.Length > 11 ? arr[11].GetString(string.Empty, removeApostropheCharacter: true) : string.Empty;
                                        long GeldflussTeilnahme = 0;
                                        foreach (var v in GeldflussTaV.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                                        {
                                            // Only the first letter of the entry is examined, and
                                            // the comparison is case-sensitive, so "f2" or "XF2"
                                            // adds nothing.
                                            var r_Letter = regex_Letter.Match(v).Value.Trim();
                                            if (!string.IsNullOrEmpty(r_Letter) && r_Letter.Equals("F"))
                                            {
                                                // Only letter "F" entries count: the digits of the
                                                // entry are parsed as a byte and OR-ed into the flag
                                                // set, so "F1,F4" gives 1 | 4 = 5 and "F3,F3" gives
                                                // 3. All digits of the entry are taken, so "F16" adds
                                                // 16. An "F" entry with no digit makes byte.Parse
                                                // throw, which ends the whole journal with error 25.
                                                byte number = byte.Parse(regex_Number.Match(v).Value);
                                                // Only the first run of digits counts, so "F1F2"
                                                // adds 1. A run above 255, such as "F300", makes
                                                // byte.Parse throw OverflowException and ends the
                                                // section with 25.
                                                byte M_mask = number;
                                                GeldflussTeilnahme |= M_mask;
                                            }
                                        }

                                        // Lines dated outside the business year are dropped and
                                        // set error 24, the same code DispatchElnoVanBiz returns
                                        // when client or year do not match; parsing goes on, and
                                        // the caller stops before anything is deleted.
                                        if (Datum.Year == this.BusinessYear)
                                        {
                                            DataRow dr = dtJournal.NewRow();
                                            dr["ClientGUID"] = ClientGUID;
                                            dr["Jahr"] = BusinessYear;
                                            dr["JournalID"] = JournalID;
                                            dr["JournalType"] = JournalType;
                                            dr["Datum"] = Datum;
                                            dr["Soll"] = Soll;
                                            dr["Haben"] = Haben;
                                            dr["Betrag"] = Betrag;
                                            dr["MwstType"] = MwstType;
                                            dr["MwstBetrag"] = MwstBetrag;
                                            dr["MwstBrutto"] = MwstBrutto;
                                            dr["AnalyticalID"] = AnalyticalID;
                                            dr["GeldflussTeilnahme"] = GeldflussTeilnahme;
                                            dtJournal.Rows.Add(dr);
                                        }
                                        else
                                        {
                                            m_Error = 24;
                                        }
                                    }
                                    else
                                    {
                                        // Wrong record type: the line is dropped and parsing
                                        // continues with the next one.
                                        m_Error = 23;
                                    }

                                }
                                else
                                {
                                    // Fewer than eleven fields: the line is dropped with 22 and
                                    // parsing continues.
                                    m_Error = 22;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops reading at the failing line. Rows added before it stay in the
                // table, but the nonzero code keeps DispatchElnoVanBiz from saving them.
                m_Error = 25;
                ErrorInfo = string.Format("Error: {0}", ex.Message);
            }
            return dtJournal;
        }

        /// <summary>
        /// Parses analytical journal lines of record type 2, AnalyticalID, Konto, and Soll and
        /// Haben amounts. Unlike the journal, an empty section is allowed and returns an empty
        /// table without a code.
        /// </summary>
        public System.Data.DataTable GetDataTableJournalAnalytical(StoreDataToSqlServer storeData)
        {
            string tableName = "ElnoVanJournalAnalytical";
            System.Data.DataSet dsDatenstruktur = storeData.GetDatenstrukturFrom(tableName);
            System.Data.DataTable dtJournal = dsDatenstruktur.Tables[tableName];
            for (int i = dtJournal.Rows.Count - 1; i >= 0; i--)
            {
                dtJournal.Rows[i].Delete();
            }

            var data = Encoding.UTF8.GetBytes(this.JournalAnalytical.InnerText);
            if (data.Length == 0)
            {
                return dtJournal;
            }

            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        while (!sr.EndOfStream)
                        {
                            var line = sr.ReadLine();
                            if (line.Length > 0)
                            {
                                var arr = line.Split(';');
                                // Five fields are the minimum, otherwise 22; later fields are
                                // ignored.
                                if (arr.Length >= 5)
                                {
                                    int type = arr[0].GetInt32(0);
                                    // Only record type 2 is accepted; any other value drops the
                                    // line with 23.
                                    if (type == 2)
                                    {
                                        var AnalyticalID = arr[1].GetLong(0);
                                        var Konto = arr[2].GetString(string.Empty, removeApostropheCharacter: true);
                                        var Soll = arr[3].GetDecimal(decimal.Zero);
                                        var Haben = arr[4].GetDecimal(decimal.Zero);

                                        DataRow dr = dtJournal.NewRow();
                                        dr["ClientGUID"] = ClientGUID;
                                        dr["Jahr"] = BusinessYear;
                                        dr["AnalyticalID"] = AnalyticalID;
                                        dr["Konto"] = Konto;
                                        dr["Soll"] = Soll;
                                        dr["Haben"] = Haben;
                                        dtJournal.Rows.Add(dr);
                                    }
                                    else
                                    {
                                        m_Error = 23;
                                    }

                                }
                                else
                                {
                                    m_Error = 22;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Error = 25;
                ErrorInfo = string.Format("Error: {0}", ex.Message);
            }
            return dtJournal;
        }

        /// <summary>
        /// Parses account lines of Hauptgruppe, Untergruppe, Konto, an inactive flag and
        /// Bezeichnung. An empty section sets 21, and this reader decodes explicitly as UTF-8.
        /// </summary>
        private System.Data.DataTable GetDataTableAccounts(StoreDataToSqlServer storeData)
        {
            string tableName = "ElnoVanAccounts";
            System.Data.DataSet dsDatenstruktur = storeData.GetDatenstrukturFrom(tableName);
            System.Data.DataTable dtAccounts = dsDatenstruktur.Tables[tableName];
            for (int i = dtAccounts.Rows.Count - 1; i >= 0; i--)
            {
                dtAccounts.Rows[i].Delete();
            }

            var data = Encoding.UTF8.GetBytes(this.Accounts.InnerText);
            if (data.Length == 0)
            {
                m_Error = 21;
                return dtAccounts;
            }

            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            var line = sr.ReadLine();
                            if (line.Length > 0)
                            {
                                var arr = line.Split(';');
                                if (arr.Length >= 5)
                                {
                                    var Hauptgruppe = arr[0].GetInt32(0);
                                    var Untergruppe = arr[1].GetInt32(0);
                                    var Konto = arr[2].GetString(string.Empty, removeApostropheCharacter: true);
                                    // An account number rejected by
                                    // Utils.IsWholeNumberAndDecimalPoint sets 25 and is named in
                                    // ErrorInfo, yet the row is still built; the code alone stops
                                    // the dispatch.
                                    if (!Utils.IsWholeNumberAndDecimalPoint(Konto))
                                    {
                                        m_Error = 25;
                                        ErrorInfo = string.Format("Konto: {0}", Konto);
                                    }
                                    // Field 3 is an inactive flag, since Aktiv stores its
                                    // negation: "1" stores Aktiv false and "0" stores Aktiv true.
                                    var Aktiv_Bis = Convert.ToBoolean(arr[3].GetInt32(0));
                                    var Bezeichnung = arr[4].GetString(string.Empty, removeApostropheCharacter: true);
                                    // Quotes are doubled before the 120-character cut, so the
                                    // limit counts the doubled quotes. For example, 119 letters
                                    // followed by one quote become 121 characters and are cut back
                                    // to 120, which keeps a single quote.
                                    Bezeichnung = Bezeichnung.Replace("'", "''").Trim();
                                    if (Bezeichnung.Length > 120)
                                    {
                                        Bezeichnung = Bezeichnung.Substring(0, 120);
                                    }

                                    DataRow dr = dtAccounts.NewRow();
                                    dr["ClientGUID"] = ClientGUID;
                                    dr["Jahr"] = BusinessYear;
                                    dr["Hauptgruppe"] = Hauptgruppe;
                                    dr["Untergruppe"] = Untergruppe;
                                    dr["Konto"] = Konto;
                                    dr["Aktiv"] = !Aktiv_Bis;
                                    dr["Bezeichnung"] = Bezeichnung;
                                    dtAccounts.Rows.Add(dr);
                                }
                                else
                                {
                                    m_Error = 22;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Error = 25;
                ErrorInfo = string.Format("Error: {0}", ex.Message);
            }
            return dtAccounts;
        }

        /// <summary>
        /// Parses analytical account lines of Konto, inactive flag and Bezeichnung with the same
        /// steps as GetDataTableAccounts. The differences are that an empty section is allowed
        /// without a code, three fields suffice and the name is cut at 50 characters.
        /// </summary>
        private System.Data.DataTable GetDataTableAccountsAnalytical(StoreDataToSqlServer storeData)
        {
            string tableName = "ElnoVanAccountsAnalytical";
            System.Data.DataSet dsDatenstruktur = storeData.GetDatenstrukturFrom(tableName);
            System.Data.DataTable dtAccountsAnalytical = dsDatenstruktur.Tables[tableName];
            for (int i = dtAccountsAnalytical.Rows.Count - 1; i >= 0; i--)
            {
                dtAccountsAnalytical.Rows[i].Delete();
            }

            var data = Encoding.UTF8.GetBytes(this.AccountsAnalytical.InnerText);
            if (data.Length == 0)
            {
                return dtAccountsAnalytical;
            }

            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (StreamReader sr = new StreamReader(ms, Encoding.UTF8))
                    {
                        while (!sr.EndOfStream)
                        {
                            var line = sr.ReadLine();
                            if (line.Length > 0)
                            {
                                var arr = line.Split(';');
                                if (arr.Length >= 3)
                                {
                                    var Konto = arr[0].GetString(string.Empty, removeApostropheCharacter: true);
                                    // A rejected number sets 25 and is reported under the label
                                    // Kostenkonto in ErrorInfo; the row is still added.
                                    if (!Utils.IsWholeNumberAndDecimalPoint(Konto))
                                    {
                                        m_Error = 25;
                                        ErrorInfo = string.Format("Kostenkonto: {0}", Konto);
                                    }
                                    var Aktiv_Bis = Convert.ToBoolean(arr[1].GetInt32(0));
                                    var Bezeichnung = arr[2].GetString(string.Empty, removeApostropheCharacter: true);
                                    Bezeichnung = Bezeichnung.Replace("'", "''").Trim();
                                    if (Bezeichnung.Length > 50)
                                    {
                                        Bezeichnung = Bezeichnung.Substring(0, 50);
                                    }

                                    DataRow dr = dtAccountsAnalytical.NewRow();
                                    dr["ClientGUID"] = ClientGUID;
                                    dr["Jahr"] = BusinessYear;
                                    dr["Konto"] = Konto;
                                    dr["Aktiv"] = !Aktiv_Bis;
                                    dr["Bezeichnung"] = Bezeichnung;
                                    dtAccountsAnalytical.Rows.Add(dr);
                                }
                                else
                                {
                                    m_Error = 22;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Error = 25;
                ErrorInfo = string.Format("Error: {0}", ex.Message);
            }
            return dtAccountsAnalytical;
        }

        /// <summary>
        /// Parses fixed-asset lines: Konto followed by seven amounts in a fixed column order, from
        /// KumulierteAbschreibungenAmAnfang to Deinvestitionen. There is no record type field and
        /// no account-number check. An empty section returns an empty table without a code.
        /// </summary>
        private System.Data.DataTable GetDataTableFixedAssets(StoreDataToSqlServer storeData)
        {
            string tableName = "ElnoVanFixedAssets";
            System.Data.DataSet dsDatenstruktur = storeData.GetDatenstrukturFrom(tableName);
            System.Data.DataTable dtFixedAssets = dsDatenstruktur.Tables[tableName];
            for (int i = dtFixedAssets.Rows.Count - 1; i >= 0; i--)
            {
                dtFixedAssets.Rows[i].Delete();
            }

            var data = Encoding.UTF8.GetBytes(this.FixedAssets.InnerText);
            if (data.Length == 0)
            {
                return dtFixedAssets;
            }

            try
            {
                using (MemoryStream ms = new MemoryStream(data))
                {
                    using (StreamReader sr = new StreamReader(ms))
                    {
                        while (!sr.EndOfStream)
                        {
                            var line = sr.ReadLine();
                            if (line.Length > 0)
                            {
                                var arr = line.Split(';');
                                // Eight fields are the minimum, otherwise 22; later fields are
                                // ignored.
                                if (arr.Length >= 8)
                                {
                                    var Konto = arr[0].GetString(string.Empty, removeApostropheCharacter: true);
                                    var KumulierteAbschreibungenAmAnfang = arr[1].GetDecimal(decimal.Zero);
                                    var Abschreibungen = arr[2].GetDecimal(decimal.Zero);
                                    var KumulierteAbschreibungenZugänge = arr[3].GetDecimal(decimal.Zero);
                                    var KumulierteAbschreibungenAbgänge = arr[4].GetDecimal(decimal.Zero);
                                    var KumulierteAbschreibungenAmEnde = arr[5].GetDecimal(decimal.Zero);
                                    var Investitionen = arr[6].GetDecimal(decimal.Zero);
                                    var Deinvestitionen = arr[7].GetDecimal(decimal.Zero);

                                    DataRow dr = dtFixedAssets.NewRow();
                                    dr["ClientGUID"] = ClientGUID;
                                    dr["Jahr"] = BusinessYear;
                                    dr["Konto"] = Konto;
                                    dr["KumulierteAbschreibungenAmAnfang"] = KumulierteAbschreibungenAmAnfang;
                                    dr["Abschreibungen"] = Abschreibungen;
                                    dr["KumulierteAbschreibungenZugänge"] = KumulierteAbschreibungenZugänge;
                                    dr["KumulierteAbschreibungenAbgänge"] = KumulierteAbschreibungenAbgänge;
                                    dr["KumulierteAbschreibungenAmEnde"] = KumulierteAbschreibungenAmEnde;
                                    dr["Investitionen"] = Investitionen;
                                    dr["Deinvestitionen"] = Deinvestitionen;
                                    dtFixedAssets.Rows.Add(dr);
                                }
                                else
                                {
                                    m_Error = 22;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Error = 25;
                ErrorInfo = string.Format("Error: {0}", ex.Message);
            }
            return dtFixedAssets;
        }
        /// <summary>
        /// Deserializes a Datapool document into a new instance, filling the header and the section
        /// byte arrays through the property setters. The XmlIgnore values stay at their defaults
        /// until DispatchElnoVanBiz sets them. Malformed XML makes XmlSerializer throw
        /// InvalidOperationException.
        /// </summary>
        public static ElnoVanBizToDatapool ReadFromXml(string data)
        {
            var x = new XmlSerializer(typeof(ElnoVanBizToDatapool));
            ElnoVanBizToDatapool objectFromXml = null;
            using (TextReader txtReader = new StringReader(data))
            {
                objectFromXml = (x.Deserialize(txtReader) as ElnoVanBizToDatapool);
            }

            return objectFromXml;
        }

        /// <summary>
        /// Serializes the header and the five sections back to XML. A missing header is written as
        /// the all-empty default, and a missing section as an empty CDATA section.
        /// </summary>
        public string ToXml()
        {
            var x = new XmlSerializer(typeof(ElnoVanBizToDatapool));

            using (TextWriter writer = new StringWriter())
            {
                x.Serialize(writer, this);
                return writer.ToString();
            }
        }
    }
}
