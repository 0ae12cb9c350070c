/*
 * Describes a bank account statement as a stack of transactions. ITransactionStack carries the
 * account description, statement number, carry-forward and new balance, and lists
 * IAccountStatementTransaction items. Each item has texts, valuta and transaction dates, a credit
 * or debit direction and an amount. Dates and amounts are nullable, so any of them may be absent.
 */
using System;
using System.Collections.Generic;

namespace ELNOVAN.Common.Banking.Common
{
    public enum AccountStatementType
    {
        None,
        Credit,
        Debit
    }

    public interface IAccountStatementTransaction
    {
        string AccountStatement { get; }
        string InformationAccountOwner { get; }
        string TransactionText { get; }
        string AdditionalText { get; }
        DateTime? ValutaDate { get; }
        DateTime? TransactionDate { get; }
        AccountStatementType AccountStatementType { get; }
        decimal? AccountStatementAmount { get; }
    }
    public interface ITransactionStack
    {
        List<IAccountStatementTransaction> Transactions { get; }
        string AccountDescription { get; }
        string AccountStatementNr { get; }
        decimal? CarryForward { get; }
        decimal? NewBalance { get; }
    }
}
