using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;

namespace ELNOVAN.Common.Banking.Camt053
{
    /// <summary>
    /// Reads the statements of a camt.053 bank-to-customer statement (any camt.053.001.xx version:
    /// the elements are found by local name under the document's own namespace).
    /// </summary>
    public static class Camt053Parser
    {
        /// <summary>
        /// NotCamt053 when the text is no camt.053 document, NoEntries when its statements hold no
        /// entry, Ok otherwise.
        /// </summary>
        public static Task<Camt053ParseResult> CheckParseAsync(string text)
        {
            return Task.Run(() =>
            {
                List<Camt053Statement> statements;
                try
                {
                    statements = Parse(text);
                }
                catch (Exception)
                {
                    return Camt053ParseResult.NotCamt053;
                }

                return statements.Any(s => s.Entries.Count > 0) ? Camt053ParseResult.Ok : Camt053ParseResult.NoEntries;
            });
        }

        /// <summary>
        /// Parses the statements; throws FormatException when the text is no camt.053 document.
        /// </summary>
        public static List<Camt053Statement> Parse(string text)
        {
            XDocument document;
            try
            {
                document = XDocument.Parse(text);
            }
            catch (XmlException e)
            {
                throw new FormatException("The text is no XML document.", e);
            }

            var root = document.Root;
            XNamespace ns = root.Name.Namespace;
            if (root.Name.LocalName != "Document" || !ns.NamespaceName.Contains("camt.053"))
            {
                throw new FormatException("The document is no camt.053 statement.");
            }

            var report = root.Element(ns + "BkToCstmrStmt");
            if (report == null)
            {
                throw new FormatException("The document has no BkToCstmrStmt element.");
            }

            return report.Elements(ns + "Stmt").Select(stmt => new Camt053Statement
            {
                Id = (string)stmt.Element(ns + "Id"),
                IbanAccountOwner = (string)stmt.Element(ns + "Acct")?.Element(ns + "Id")?.Element(ns + "IBAN"),
                Entries = stmt.Elements(ns + "Ntry").Select(ntry => new Camt053Entry
                {
                    Amount = decimal.Parse((string)ntry.Element(ns + "Amt") ?? "0", CultureInfo.InvariantCulture),
                    Currency = (string)ntry.Element(ns + "Amt")?.Attribute("Ccy"),
                    CreditDebit = (string)ntry.Element(ns + "CdtDbtInd") == "DBIT" ? CreditDebitCode.DBIT : CreditDebitCode.CRDT,
                    BookingDate = GetDate(ntry.Element(ns + "BookgDt"), ns),
                    ValueDate = GetDate(ntry.Element(ns + "ValDt"), ns),
                    AdditionalInformation = (string)ntry.Element(ns + "AddtlNtryInf")
                }).ToList()
            }).ToList();
        }

        /// <summary>
        /// A date is given either as Dt (date) or as DtTm (date and time).
        /// </summary>
        private static DateTime? GetDate(XElement dateChoice, XNamespace ns)
        {
            var value = (string)dateChoice?.Element(ns + "Dt") ?? (string)dateChoice?.Element(ns + "DtTm");
            return value == null ? (DateTime?)null : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
        }
    }

    /// <summary>
    /// One statement of a camt.053 document: the account (IBAN) and its entries.
    /// </summary>
    public class Camt053Statement
    {
        public string Id { get; set; }

        public string IbanAccountOwner { get; set; }

        public List<Camt053Entry> Entries { get; set; } = new List<Camt053Entry>();
    }

    /// <summary>
    /// One entry (booking) of a statement.
    /// </summary>
    public class Camt053Entry
    {
        public decimal Amount { get; set; }

        public string Currency { get; set; }

        public CreditDebitCode CreditDebit { get; set; }

        public DateTime? BookingDate { get; set; }

        public DateTime? ValueDate { get; set; }

        public string AdditionalInformation { get; set; }
    }
}
