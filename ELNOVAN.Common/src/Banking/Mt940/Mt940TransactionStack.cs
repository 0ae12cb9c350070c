using System.Collections.Generic;
using ELNOVAN.Common.Banking.Common;

namespace ELNOVAN.Common.Banking.Mt940
{
    /// <summary>
    /// Represents a transaction object, which consists of one or multiple transaction fields 61 + 86,
    /// one transaction is associated with the field 20
    /// </summary>
    public class Mt940TransactionStack : ITransactionStack
    {
        #region Fields
        public Dictionary<string, string> Entries { get; } = new Dictionary<string, string>();

        public List<IAccountStatementTransaction> Transactions { get; } = new List<IAccountStatementTransaction>();

        /// <summary>
        /// current statement statement stack number (field 20)
        /// </summary>
        public const string FieldTransactionReferenceNumber = "20";

        /// <summary>
        /// account no (field 25)
        /// </summary>
        public const string FieldAccountDescription = "25";

        /// <summary>
        /// account statement stack number (field 28C)
        /// </summary>
        public const string FieldAccountStatementNr = "28C";
        /// <summary>
        /// (ZKB):account statement stack number (field 28)
        /// </summary>
        public const string FieldAccountStatementNrBekb = "28";

        /// <summary>
        /// start balance for current transaction stack (field 60F)
        /// </summary>
        public const string FieldCarryForward = "60F";
        /// <summary>
        /// start balance for current statement stack (field 60M)
        /// </summary>
        public const string FieldCarryForwardPostfinance = "60M";

        /// <summary>
        /// balance after last account statement of a transaction stack was processed (field 62A)
        /// </summary>
        public const string FieldNewBalance = "62A";
        /// <summary>
        /// balance after last account statement of a transaction stack was processed (field 62F)
        /// </summary>
        public const string FieldNewBalance2 = "62F";

        /// <summary>
        /// present saldo of account in configured currency (field 64)
        /// </summary>
        public const string FieldValutaSaldo1 = "64";

        /// <summary>
        /// present saldo of account in configured currency (field 65)
        /// </summary>
        public const string FieldValutaSaldo2 = "65";

        #endregion

        #region Constructors

        public Mt940TransactionStack(string completeEntryAsString)
        {
            CompleteEntryAsString = completeEntryAsString;
        }
        #endregion

        #region Properties

        public string TransactionReferenceNumber => Mt940Extensions.GetValue(Entries, FieldTransactionReferenceNumber);

        public string AccountDescription => Mt940Extensions.GetValue(Entries, FieldAccountDescription);

        /// <summary>
        /// Takes the part before '/', e.g. "00012/001" gives "00012". 28C is preferred over 28, and
        /// the result is empty if neither exists.
        /// </summary>
        public string AccountStatementNr
        {
            get
            {
                string accountStatementNr = string.Empty;
                if (Entries.ContainsKey(FieldAccountStatementNr))
                {
                    accountStatementNr = Mt940Extensions.GetValue(Entries, FieldAccountStatementNr).Split('/')[0];
                }
                else if (Entries.ContainsKey(FieldAccountStatementNrBekb))
                {
                    accountStatementNr = Mt940Extensions.GetValue(Entries, FieldAccountStatementNrBekb).Split('/')[0];
                }

                return accountStatementNr;
            }
        }

        /// <summary>
        /// 60M is used only when the key 60F is absent, not when 60F fails to parse.
        /// </summary>
        public decimal? CarryForward => Entries.ContainsKey(FieldCarryForward) ? Mt940Extensions.GetDecimalWithCurrency(Mt940Extensions.GetValue(Entries, FieldCarryForward)) : Mt940Extensions.GetDecimalWithCurrency(Mt940Extensions.GetValue(Entries, FieldCarryForwardPostfinance));

        public decimal? NewBalance
        {
            get
            {
                // Unlike CarryForward, this falls back to 62F whenever 62A gives null, also when
                // 62A exists but does not parse.
                decimal? consolidatedDecimal = Mt940Extensions.GetDecimalWithCurrency(Mt940Extensions.GetValue(Entries, FieldNewBalance));
                return consolidatedDecimal != null ? consolidatedDecimal : Mt940Extensions.GetDecimalWithCurrency(Mt940Extensions.GetValue(Entries, FieldNewBalance2));
            }
        }


        public decimal? ValutaSaldo
        {
            get
            {
                decimal? consolidatedDecimal = Mt940Extensions.GetDecimalWithCurrency(Mt940Extensions.GetValue(Entries, FieldValutaSaldo1));
                // Falls back to 65 whenever 64 gives null; only the first value of each key is
                // kept.
                return consolidatedDecimal != null ? consolidatedDecimal : Mt940Extensions.GetDecimalWithCurrency(Mt940Extensions.GetValue(Entries, FieldValutaSaldo2));
            }
        }

        public string CompleteEntryAsString { get; private set; }
        #endregion
    }
}
