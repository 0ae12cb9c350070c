/*
 * Writes EZAG payment transactions as grouped text records. Transactions sit in a SortedList
 * ordered by the nested comparer, so Serialize walks them by due date and currency and starts a
 * new order block whenever either changes. Each block has a type 00 header before it and a type 97
 * trailer after it, which carries the count and the sum. AcceptEZAGValidator lets a validator
 * visit the file and each transaction in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ELNOVAN.Common.Banking.EZAG;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Banking;

namespace ELNOVAN.DAL.Banking.EZAG
{
  public partial class EZAGFile : IEZAGFile
  {
    /// <summary>
    /// Key and value are the same object; the key only keeps the list sorted by
    /// EZAGTransactionComparerInstance.
    /// </summary>
    private SortedList<IEZAGTransaction, IEZAGTransaction> m_EZAGTransactions;

    #region Constructors

    public EZAGFile()
    {
      m_EZAGTransactions = new SortedList<IEZAGTransaction,
        IEZAGTransaction>(EZAGTransactionComparerInstance);
    }

    #endregion

    #region IEZAGFile Members

    /// <summary>
    /// Callers see transactions in comparer order, not in insertion order.
    /// </summary>
    public IList<IEZAGTransaction> Transactions
    {
      get
      {
        return m_EZAGTransactions.Values;
      }
    }

    public string FileContent { get; set; }

    /// <summary>
    /// Every transaction needs a Fälligkeitsdatum, because the comparer reads its Value.
    /// </summary>
    public void AddTransaction(IEZAGTransaction transaction)
    {
      m_EZAGTransactions.Add(transaction, transaction);
    }

    public void Serialize(TextWriter writer, Hausbank hausbank)
    {
      // The order number continues from the house bank's stored number: with 98 stored, the first
      // block gets 99 and the next wraps to 1.
      Int32 auftragsnummer = hausbank.AuftragNummer.GetInt32(0);
      DateTime? fälligkeitsdatum = null;
      string aufageWährung = string.Empty;
      Int32 transaktionslaufnumer = 0;

      // i only moves at the end of a block, to the first index of the next block; the inner loop
      // always accepts index i, so each pass moves on by at least one.
      for (int i = 0; i < m_EZAGTransactions.Count;)
      {
        IEZAGTransaction transaction = m_EZAGTransactions.Values[i];
        auftragsnummer++;
        if (auftragsnummer > 99)
        {
          auftragsnummer = 1;
        }

        // Sequence numbers restart in each block: the header is 0, the transactions are 1 to n and
        // the trailer is n+1.
        transaktionslaufnumer = 0;
        Int32 totalbetrag = 0;

        fälligkeitsdatum = transaction.Fälligkeitsdatum;
        aufageWährung = transaction.Aufgabewährung;

        EZAGTransaction00 record00 = new EZAGTransaction00
          {
            Fälligkeitsdatum = fälligkeitsdatum,
            Lastkontonummer = transaction.Lastkontonummer,
            Gebührenkontonummer = transaction.Gebührenkontonummer,
            Auftragsnummer = auftragsnummer,
            Transaktionsart = 0,
            Transaktionslaufnummer = transaktionslaufnumer,
          };
        record00.Serialize(writer);

        int insertedRecords = i;
        while (insertedRecords < m_EZAGTransactions.Count)
        {

          // A block ends at the first transaction whose due date (date part only) or currency
          // differs from the block's first; the sort puts matching transactions next to each
          // other.
          if (
            fälligkeitsdatum.Value.Date != m_EZAGTransactions.Values[insertedRecords].Fälligkeitsdatum.Value.Date
            ||
            aufageWährung != m_EZAGTransactions.Values[insertedRecords].Aufgabewährung)
          {
            break;
          }
          transaction = m_EZAGTransactions.Values[insertedRecords];
          transaktionslaufnumer++;
          // The numbers are stored on the transaction before it is written, so its own record
          // carries them.
          transaction.Auftragsnummer = auftragsnummer;
          transaction.Transaktionslaufnummer = transaktionslaufnumer;
          totalbetrag += transaction.Aufgabebetrag;

          // A transaction of any other type still gets a number and counts toward the total, but
          // writes no record.
          switch (transaction.TransactionType)
          {
            case Transaktionsarten.T22:
              EZAGTransaction22 record22 = (EZAGTransaction22)(object)transaction;
              record22.Serialize(writer);
              break;
            case Transaktionsarten.T27:
              EZAGTransaction27 record27 = (EZAGTransaction27)(object)transaction;
              record27.Serialize(writer);
              break;
            case Transaktionsarten.T28:
              EZAGTransaction28 record28 = (EZAGTransaction28)(object)transaction;
              record28.Serialize(writer);
              break;
            case Transaktionsarten.T37:
              EZAGTransaction37 record237 = (EZAGTransaction37)(object)transaction;
              record237.Serialize(writer);
              break;
          } //end switch

          insertedRecords++;
        }//end while

        i = insertedRecords;

        //TA 97
        EZAGTransaction97 record97 = new EZAGTransaction97
        {
          Fälligkeitsdatum = fälligkeitsdatum,
          Lastkontonummer = transaction.Lastkontonummer,
          Gebührenkontonummer = transaction.Gebührenkontonummer,
          Auftragsnummer = auftragsnummer,
          Transaktionsart = 97,
          AnzahlTransaktionen = transaktionslaufnumer,
        };
	      // With three transactions in a block, the trailer reports AnzahlTransaktionen 3 and
	      // takes sequence number 4; its account numbers come from the block's last transaction.
	      transaktionslaufnumer++;
	      record97.Transaktionslaufnummer = transaktionslaufnumer;
        record97.Aufgabewährung = aufageWährung;
        record97.Totalbetrag = totalbetrag;
	      record97.Serialize(writer);

      }//end for
    }

    #endregion

    #region IEZAGSerializable Members


    public void AcceptEZAGValidator(IEZAGValidator ezagValidator)
    {
      if (ezagValidator == null)
      {
        throw new ArgumentNullException("ezagValidator");
      }

      // The validator gets BeginValidate, then one Validate for each transaction in sorted order,
      // then EndValidate.
      ezagValidator.BeginValidate(this);

      foreach (IEZAGTransaction ezagTransaction in m_EZAGTransactions.Keys)
      {
        ezagValidator.Validate(ezagTransaction);
      }

      ezagValidator.EndValidate(this);
    }



    #endregion
  }
}
