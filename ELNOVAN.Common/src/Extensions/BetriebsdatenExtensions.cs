using System;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Management;
using System.Collections.Generic;

namespace ELNOVAN.Common.Extensions
{
  public static class BetriebsdatenExtensions
  {
    public static IEnumerable<TSource> DistinctBy<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
    {
      // Keeps the first item for each key and preserves source order; evaluation is deferred.
      HashSet<TResult> seenKeys = new HashSet<TResult>();
      foreach (TSource item in source)
        if (seenKeys.Add(selector(item)))
          yield return item;
    }

    public static int GetIntValue(this List<MandantSetting> list, string key)
    {
      // A null list, a missing key or a non-integer value all yield 0.
      MandantSetting mandantSetting = list?.Find(m => m.Key == key);
      if (mandantSetting?.Value != null)
      {
        int result;
        if (int.TryParse(mandantSetting.Value, out result))
          return result;
      }

      return 0;
    }

    public static bool GetBoolValue(this List<MandantSetting> list, string key, bool defaultValue = false)
    {
      var mandantSetting = list?.Find(m => m.Key == key);
      // A null setting falls back to defaultValue; bool.TryParse accepts only "true" or "false"
      // without regard to case.
      return mandantSetting.GetBoolValue(defaultValue);
    }

    public static bool GetBoolValue(this MandantSetting setting, bool defaultValue = false)
    {
      if (setting?.Value != null)
      {
        if (bool.TryParse(setting.Value, out var result))
          return result;
      }

      return defaultValue;
    }

    public static string GetStringValue(this List<MandantSetting> list, string key)
    {
      // A missing list, key or value yields an empty string and never null.
      return list?.Find(m => m.Key == key)?.Value ?? string.Empty;
    }

    /// <summary>
    /// Type codes of the At properties (AtEigenschaft.Typ). Units are type 10, as the WinBiz export
    /// reads them; the other types follow in the order of the farm data screens.
    /// </summary>
    public enum DataType
    {
      ProductionKatasterZone = 1,
      ProductionForm = 2,
      OperationType = 3,
      Canton = 4,
      Region = 5,
      Size = 6,
      PropertyRelation = 7,
      AgriculturalStatistics = 8,
      Status = 9,
      Unit = 10
    }

    /// <summary>
    /// Element codes of the units (AtEigenschaft.ElementCode of type Unit) the farm size uses.
    /// </summary>
    public enum Unit
    {
      HectareAnzahlBetriebsgrösse = 1,
      StundenArbeitbetrag = 2
    }

    /// <summary>
    /// Element codes of the status (AtEigenschaft.ElementCode of type Status).
    /// </summary>
    public enum Status
    {
      Stundenbeträge = 1
    }
  }
}
