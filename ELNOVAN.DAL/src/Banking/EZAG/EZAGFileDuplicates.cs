/*
 * Orders transactions by the calendar date of Fälligkeitsdatum and then by Aufgabewährung,
 * compared case-insensitively. A pair that matches on both returns -1 instead of 0, so the
 * SortedList never sees a duplicate key and accepts several transactions with the same date and
 * currency.
 */
using System;
using System.Collections.Generic;
using ELNOVAN.Common.Banking.EZAG;

namespace ELNOVAN.DAL.Banking.EZAG
{
  public partial class EZAGFile
  {
    public static readonly EZAGTransactionComparer EZAGTransactionComparerInstance =
      new EZAGTransactionComparer();

    public class EZAGTransactionComparer : IComparer<IEZAGTransaction>
    {
      public int Compare(IEZAGTransaction x, IEZAGTransaction y)
      {
        if (x.Fälligkeitsdatum.Value.Date > y.Fälligkeitsdatum.Value.Date)
        {
          return 1;
        }
        
        if(y.Fälligkeitsdatum.Value.Date > x.Fälligkeitsdatum.Value.Date)
        {
          return -1;
        }

        int yHasG = String.Compare(x.Aufgabewährung, y.Aufgabewährung, true, System.Globalization.CultureInfo.InvariantCulture);
        if (yHasG < 0)
        {
          return -1;
        }

        if (yHasG > 0)
        {
          return 1;
        }

        return -1;
      }
    }
  }
}
