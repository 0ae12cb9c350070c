using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ELNOVAN.Common.Banking.Common;

namespace ELNOVAN.Common.Banking.Mt940
{

    /// <summary>
    /// represents a single account statement
    /// </summary>
    public class Mt940Transaction : IAccountStatementTransaction
    {
        #region Fields

        /// <summary>
        /// current entry for account statement
        /// </summary>
        public const string FieldAccountStatement = "61";

        /// <summary>
        /// additional information for account statement
        /// </summary>
        public const string FieldInformationAccountOwner = "86";

        /// <summary>
        /// additional information for account statement as obtained by ZKB
        /// </summary>
        public const string FieldInformationAccountOwner2 = "NS";

        #endregion

        #region Properties

        /// <summary>
        /// account statement field (field 61)
        /// </summary>
        public string AccountStatement => Mt940Extensions.GetValue(Entries, FieldAccountStatement);

        /// <summary>
        /// additional information field for account statement (field 86)
        /// </summary>
        public string InformationAccountOwner
        {
            // Field 86 is preferred. NS is used when 86 is missing or empty.
            get
            {
                string value = Mt940Extensions.GetValue(Entries, FieldInformationAccountOwner);
                return !string.IsNullOrEmpty(value) ? value : Mt940Extensions.GetValue(Entries, FieldInformationAccountOwner2);
            }
        }

        ///<summary>
        /// Informations included in field 86 ("?30")
        /// </summary>
        public virtual string TransactionText
        {
            // Returns the text after the first space of the first "?"-line that has one, or the
            // first line without "?", whichever comes first.
            get
            {
                if (!string.IsNullOrWhiteSpace(InformationAccountOwner))
                {
                    using (StringReader stringReader = new StringReader(InformationAccountOwner))
                    {
                        string line;
                        while ((line = stringReader.ReadLine()) != null)
                        {
                            // : Liste der möglichen TransactionTexts:
                            //http://www.ibzdah.de/sepa/56_Anlage_9_SEPAVerwendungsschlüsselGeschäftsvorfallcodes.pdf
                            if (line.StartsWith("?") && line.IndexOf(' ') > 0)
                            {
                                return line.Substring(line.IndexOf(' ') + 1);
                            }
                            else if (!line.StartsWith("?"))
                            {
                                return line;
                            }
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Additional Information excluding TransactionText
        /// </summary>
        public virtual string AdditionalText
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(InformationAccountOwner))
                {
                    using (StringReader stringReader = new StringReader(InformationAccountOwner))
                    {
                        StringBuilder sb = new StringBuilder();
                        string line;
                        while ((line = stringReader.ReadLine()) != null)
                        {
                            // TransactionText can be null, and then StartsWith throws. Lines that
                            // start with the transaction text are left out.
                            if (!line.StartsWith("?") && !line.StartsWith(TransactionText))
                            {
                                sb.AppendLine(line);
                            }
                        }

                        return sb.ToString();
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// value date (valuta date)
        /// </summary>
        public DateTime? ValutaDate
        {
            get
            {
                // this obtains the valuta date (first six numbers)
                DateTime parsedDateTime;
                // The first six characters of field 61 are the value date, e.g. "240131" gives 31
                // Jan 2024. A field 61 shorter than six characters throws.
                if (!string.IsNullOrEmpty(AccountStatement) && DateTime.TryParseExact(AccountStatement.Substring(0, 6), "yyMMdd", new CultureInfo("de-CH"), DateTimeStyles.None, out parsedDateTime))
                {
                    return parsedDateTime;
                }

                return null;
            }
        }

        /// <summary>
        /// :transaction date (Buchungstag)
        /// </summary>
        public DateTime? TransactionDate
        {
            get
            {
                // the transaction date is set per two digits, month and day
                var asevalutadate = ValutaDate;
                // Characters 6 to 9 hold an optional booking date (MMdd) that has no year.
                if (asevalutadate != null && (AccountStatement?.Length > 6))
                {
                    // A C or D at position 6 means the booking date is absent, so the value date
                    // is returned.
                    if (AccountStatement[6] == 'C' || AccountStatement[6] == 'D')
                    {
                        // Transaction-Date ist not on the 62er Saldo, nimm stattdessen Wertstellungsdatum
                        return ValutaDate;
                    }
                    // a transaction date in January with a valuta date later in the year belongs to the following year
                    DateTime parsedTransactionDate;
                    if (DateTime.TryParseExact(AccountStatement.Substring(6, 4), "MMdd", new CultureInfo("de-CH"), DateTimeStyles.None, out parsedTransactionDate))
                    {
                        // Example: value date 2023-12-30 with booking "0102" gives 2024-01-02;
                        // a December booking with a January value date takes the previous year;
                        // otherwise the value date's year is used.
                        return new DateTime(ValutaDate.Value.Month > parsedTransactionDate.Month && parsedTransactionDate.Month == 01 ? ValutaDate.Value.Year + 1 : (ValutaDate.Value.Month == 01 && parsedTransactionDate.Month == 12 ? ValutaDate.Value.Year - 1 : ValutaDate.Value.Year), parsedTransactionDate.Month, parsedTransactionDate.Day);
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// general type for all transactions
        /// </summary>
        public virtual AccountStatementType AccountStatementType
        {
            // Throws when field 61 is missing or shorter than 11 characters. Position 6 is the
            // mark without a booking date, position 10 the mark with one.
            get
            {
                // is either D or C
                if (AccountStatement[6] == 'C' || AccountStatement[10] == 'C')
                {
                    return AccountStatementType.Credit;
                }
                else if (AccountStatement[6] == 'D' || AccountStatement[10] == 'D')
                {
                    return AccountStatementType.Debit;
                }
                else
                {
                    return AccountStatementType.None;
                }
            }
        }

        /// <summary>
        /// amount of account statement
        /// </summary>
        public virtual decimal? AccountStatementAmount
        {
            get
            {
                // Takes the first run of digits followed by a comma, e.g. "1234,5" from
                // "...C1234,5NTRF". An earlier comma in the field would be picked up instead.
                Regex testRegexZZ = new Regex(@"[0-9]*,([0-9]{1,2})?");
                Match m = testRegexZZ.Match(AccountStatement);
                return m.Success && !string.IsNullOrEmpty(m.Value) ? Mt940Extensions.GetDecimal(m.Value) : null;
            }

        }

        public Dictionary<string, string> Entries { get; } = new Dictionary<string, string>();

        #endregion
    }
}
