/*
 * Helpers for Swiss payment data. GetBankwerktag finds the next bank working day by stepping past
 * weekends, fixed holidays and Easter-based holidays, and the other date methods build on it.
 * IBANs and creditor references are checked with a shared mod-97 rule, where IBANCleaner turns
 * letters into digits and IBANModulo divides the long digit string; ConvertToIban uses the same
 * pair to build check digits. The GetString, GetInt32 and GetDecimal overloads return a default
 * instead of throwing, and the banking methods use them for parsing. Nothing is stored between
 * calls.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using ELNOVAN.Common.Helper;

namespace ELNOVAN.Common.Extensions
{
  public static class BankingExtensions
  {
    #region Properties

    public static bool IsBankwerktag(this DateTime dateTime)
    {
      // GetBankwerktag keeps the time of day, so the difference is zero whole days only when the
      // date itself is a working day; a Saturday yields the following Monday, two days later, and
      // so gives false.
      return GetBankwerktag(dateTime).Subtract(dateTime).Days == 0;
    }

    #endregion

    #region Public Methods

    public static DateTime GetNextBankwerktag(this DateTime dateTime)
    {
      // Starts from midnight of the following day, so the result is never the input date and has
      // no time of day.
      return GetBankwerktag(dateTime.Date.AddDays(1));
    }

    /// <summary>
    /// Moves forward one day at a time until the date is neither a weekend nor a listed holiday; a
    /// date that already qualifies comes back unchanged, with its time of day.
    /// </summary>
    public static DateTime GetBankwerktag(this DateTime dateTime)
    {
      var isValid = false;
      while (!isValid)
      {
        isValid = true;
        if (dateTime.DayOfWeek == DayOfWeek.Saturday || dateTime.DayOfWeek == DayOfWeek.Sunday) isValid = false;

        // Neujahr
        if (dateTime.Date == new DateTime(dateTime.Year, 1, 1).Date)
          isValid = false;
        // Bundesfeiertag
        if (dateTime.Date == new DateTime(dateTime.Year, 8, 1).Date)
          isValid = false;
        // Weihnachten
        if (dateTime.Date == new DateTime(dateTime.Year, 12, 25).Date)
          isValid = false;

        // The holiday dates are worked out again on every pass from the current year, so stepping
        // from 31 December into January uses the new year's Easter.
        var year = dateTime.Year;

        int kapZähler, kapNenner;
        // Century-dependent constants of Gauss's Easter formula; years 1900 to 2099 share the pair
        // 24 and 5.
        if (year < 1700)
        {
          kapZähler = 22;
          kapNenner = 2;
        }
        else if (year < 1800)
        {
          kapZähler = 23;
          kapNenner = 3;
        }
        else if (year < 1900)
        {
          kapZähler = 23;
          kapNenner = 4;
        }
        else if (year < 2100)
        {
          kapZähler = 24;
          kapNenner = 5;
        }
        else if (year < 2200)
        {
          kapZähler = 24;
          kapNenner = 6;
        }
        else
        {
          kapZähler = 25;
          kapNenner = 0;
        }

        // Easter falls on March day 22+f+g. For 2024: c=10, d=0, e=1, f=4, g=5, which gives 31
        // March.
        var c = year % 19;
        var d = year % 4;
        var e = year % 7;
        var f = (19 * c + kapZähler) % 30;
        var g = (2 * d + 4 * e + 6 * f + kapNenner) % 7;

        int ostersonntag;
        int osterMonat;
        int karfreitagDatum;
        int karfreitagMonat;
        int ostermontagDatum;
        int ostermontagMonat;
        int auffahrtDatum;
        int auffahrtMonat;
        int pfingstsonntagDatum;
        int pfingstsonntagMonat;
        int pfingstmontagDatum;
        int pfingstmontagMonat;

        var märzTag = 22 + f + g;
        // Past 31 March, Easter is April day f+g-9. For 2025: f=23, g=6, so March day 51 becomes
        // 20 April.
        if (märzTag > 31)
        {
          osterMonat = 4;
          ostersonntag = f + g - 9;

          // The formula's two exceptions move 26 April back to 19 April and, under the listed
          // conditions, 25 April to 18 April.
          if (ostersonntag == 26)
            ostersonntag = 19;
          else if ((ostersonntag == 25) && (f == 28) && (g == 6) && (c > 10))
            ostersonntag = 18;

          // Pentecost is 49 days after Easter: day+19 counted in May, or minus 31 in June; 20
          // April gives 8 June.
          pfingstsonntagDatum = ostersonntag + 19;
          if (pfingstsonntagDatum > 31)
          {
            pfingstsonntagDatum = pfingstsonntagDatum - 31;
            pfingstsonntagMonat = 6;
          }
          else
          {
            pfingstsonntagMonat = 5;
          }

          // Good Friday falls back into March when Easter is on 1 or 2 April.
          karfreitagDatum = ostersonntag - 2;
          if (karfreitagDatum < 1)
          {
            karfreitagDatum = karfreitagDatum + 31;
            karfreitagMonat = 3;
          }
          else
          {
            karfreitagMonat = 4;
          }

          ostermontagDatum = ostersonntag + 1;
          ostermontagMonat = 4;

          // Ascension is 39 days after Easter: the April day plus 9 is read as a May day, e.g. 20
          // April gives 29 May, and values past 31 move into June.
          auffahrtDatum = ostersonntag + 9;
          if (auffahrtDatum > 31)
          {
            auffahrtDatum = auffahrtDatum - 31;
            auffahrtMonat = 6;
          }
          else
          {
            auffahrtMonat = 5;
          }

          pfingstmontagDatum = pfingstsonntagDatum + 1;
          // Only a Pentecost Sunday on 31 May pushes Whit Monday to 1 June.
          if (pfingstmontagDatum == 32)
          {
            pfingstmontagDatum = 1;
            pfingstmontagMonat = 6;
          }
          else
          {
            pfingstmontagMonat = pfingstsonntagMonat;
          }
        }
        else
        {
          // March Easter in 2024 gives Good Friday 29 March, Easter Monday 1 April, Ascension 9
          // May and Pentecost 19 May.
          osterMonat = 3;
          ostersonntag = märzTag;

          pfingstsonntagDatum = ostersonntag - 12;
          pfingstsonntagMonat = 5;

          karfreitagDatum = ostersonntag - 2;
          karfreitagMonat = 3;

          ostermontagDatum = ostersonntag + 1;
          if (ostermontagDatum == 32)
          {
            ostermontagDatum = 1;
            ostermontagMonat = 4;
          }
          else
          {
            ostermontagMonat = 3;
          }

          auffahrtDatum = ostersonntag - 22;
          // Easter on 22 March gives 0 here, which stands for 30 April.
          if (auffahrtDatum == 0)
          {
            auffahrtDatum = 30;
            auffahrtMonat = 4;
          }
          else
          {
            auffahrtMonat = 5;
          }

          pfingstmontagDatum = pfingstsonntagDatum + 1;
          pfingstmontagMonat = 5;
        }

        // Karfreitag
        if (dateTime.Date == new DateTime(dateTime.Year, karfreitagMonat, karfreitagDatum).Date) isValid = false;
        // Ostersonntag
        if (dateTime.Date == new DateTime(dateTime.Year, osterMonat, ostersonntag).Date) isValid = false;
        // Ostermontag
        if (dateTime.Date == new DateTime(dateTime.Year, ostermontagMonat, ostermontagDatum).Date) isValid = false;
        // Auffahrt
        if (dateTime.Date == new DateTime(dateTime.Year, auffahrtMonat, auffahrtDatum).Date) isValid = false;
        // Pfingstsonntag
        if (dateTime.Date == new DateTime(dateTime.Year, pfingstsonntagMonat, pfingstsonntagDatum).Date) isValid = false;
        // Pfingstmontag
        if (dateTime.Date == new DateTime(dateTime.Year, pfingstmontagMonat, pfingstmontagDatum).Date) isValid = false;

        // Advancing keeps the time of day, and the loop runs every check again on the new date.
        if (!isValid)
          dateTime = dateTime.AddDays(1);
      }

      return dateTime;
    }

    public static string GetModulo11(this string prüfString)
    {
      var result = 0;
      var sum = 0;
      var stellen = prüfString.Length;
      // Weights cycle 2 to 7 from the rightmost character, and non-digits count as 0 through
      // GetInt32. For "123": 3·2+2·3+1·4=16, 16 mod 11=5, result 6, returned as "06".
      for (var i = stellen; i > 0; i--)
      {
        sum += GetInt32(prüfString.Substring(i - 1, 1)) * ((stellen - i) % 6 + 2);
      }

      // A sum divisible by 11 gives 0; otherwise the result lies between 1 and 10, and D2 pads it
      // to two characters, so 10 comes back as "10".
      if (sum % 11 != 0)
        result = 11 - (sum % 11);
      return result.ToString("D2");
    }

    public static string GetModulo10(this string prüfString)
    {
      var sum = 0;
      var result = 0;
      var h = 0;

      // Each digit is added to the running value and the sum mod 10 is mapped through this table;
      // the entries are used as given.
      var modulo10 = new[] { 0, 9, 4, 6, 8, 2, 7, 1, 3, 5 };

      for (var i = 0; i < prüfString.Length; i++)
      {
        // The char goes to the object overload of GetInt32, where Convert.ToInt32 gives its
        // character code. Subtracting 48 turns '0' to '9' into 0 to 9, and any other character
        // falls outside and is skipped.
        h = GetInt32(prüfString[i]) - 48;
        if (h < 0 || h > 9)
          continue;
        sum = modulo10[(sum + h) % 10];
      }

      // A final value of 0 gives check digit 0, otherwise 10 minus it. For "1" the value becomes
      // the table entry at index 1, which is 9, so the result is "1".
      result = (10 - sum) % 10;
      return result.ToString();
    }

    public static bool IsCreditorReference(this string creditorReference)
    {
      if (creditorReference == null)
        return false;

      // Remove all Whitespaces
      var clone = creditorReference.Replace(" ", string.Empty).ToUpper();

      // The length bound of 5 to 25 applies after spaces are removed and letters uppercased.
      if (clone.Length > 25 || clone.Length < 5)
        return false;

      var countryCode = clone.Substring(0, 2);
      var isoCheckDigit = clone.Substring(2, 2);
      var accountReference = clone.Substring(4);

      if (!IsNumeric(isoCheckDigit))
        return false;

      // The first four characters move to the end with the check digits replaced by "00", letters
      // become numbers, and 98 minus the remainder mod 97 must equal the two given digits; the two
      // leading characters are not matched against any list.
      var checkSource = IBANCleaner(accountReference + countryCode + "00");
      var checkDigit = 98 - IBANModulo(checkSource, 97);
      if (checkDigit != int.Parse(isoCheckDigit))
        return false;

      return true;
    }

    public static bool IsIBAN(this string konto)
    {
      if (konto == null)
        return false;

      // Remove all Whitespaces
      var clone = konto.Replace(" ", "");

      // Only blanks are removed here; each part is uppercased below so that IBANCleaner, which
      // maps uppercase letters only, sees every letter.
      if (clone.Length > 34 || clone.Length < 5)
        return false;

      var countryCode = clone.Substring(0, 2).ToUpper();
      var isoCheckDigit = clone.Substring(2, 2).ToUpper();
      var accountNumber = clone.Substring(4).ToUpper();

      if (!IsNumeric(isoCheckDigit))
        return false;

      // The country prefix must pass BankingHelper.IsLaendercode before the checksum is computed.
      if (!BankingHelper.IsLaendercode(countryCode, true))
        return false;

      // Same mod-97 rule as IsCreditorReference: rearranged string, letters turned into numbers,
      // and 98 minus the remainder must match the given check digits.
      var checkSource = IBANCleaner(accountNumber + countryCode + "00");
      var checkDigit = 98 - IBANModulo(checkSource, 97);
      if (checkDigit != int.Parse(isoCheckDigit))
        return false;

      return true;
    }

    public static string ConvertToIban(this string kontoNummer, int clearingNummer, string countryCode = "CH")
    {
      // Every character other than an ASCII letter or digit is stripped. The account is then
      // left-padded with zeros to 12 characters and the clearing number to 5 digits; longer values
      // are kept as they are.
      kontoNummer = System.Text.RegularExpressions.Regex.Replace(kontoNummer, @"([^A-Za-z0-9])", "");
      var konto = kontoNummer;
      for (var i = 0; i < 12 - kontoNummer.Length; i++)
        konto = "0" + konto;

      var Clearingnr = clearingNummer.ToString();

      for (var i = 0; i < 5 - clearingNummer.ToString().Length; i++)
        Clearingnr = "0" + Clearingnr;

      var checkSource = IBANCleaner(Clearingnr + konto + countryCode + "00");
      var checkDigit = 98 - IBANModulo(checkSource, 97);
      // Example: clearing 762 and account 123 become 00762 and 000000000123, and the result is the
      // country code, two check digits, then these 17 characters.
      return countryCode + checkDigit.ToString("00") + Clearingnr + konto;
    }

    public static string GetIBANformatiert(this string konto)
    {
      // Spaces are removed, the text uppercased and a space inserted after every four characters,
      // so a 21-character IBAN becomes five groups of four and one of one. Input failing IsIBAN,
      // null included, is returned untouched.
      return konto.IsIBAN() ? Regex.Replace(konto.Replace(" ", string.Empty).ToUpper(), ".{4}", "$0 ").Trim() : konto;
    }

    public static string GetIBANunformatiert(this string konto)
    {
      return konto.IsIBAN() ? konto.Replace(" ", string.Empty).ToUpper() : konto;
    }

    public static string GetReferenznummerFormated(this string referenzNr)
    {
      // Null or blank input comes back as an empty string, and non-numeric text stays as trimmed.
      referenzNr = GetString(referenzNr, true);
      if (!string.IsNullOrWhiteSpace(referenzNr))
      {
        var v = GetDecimal(referenzNr.Replace(" ", string.Empty));
        // Only a positive numeric value is reformatted, grouped by its digit count. Above 16
        // digits it is zero-padded to 27 digits as 2 plus five groups of 5; 11 to 16 digits are
        // padded to at least 15 and grouped 1+5+5+5; shorter values use the unpadded pattern.
        if (v > 0)
        {
          if (v.ToString("#").Trim().Length > 16)
            referenzNr = v.ToString("00 00000 00000 00000 00000 00000").Trim();
          else if (v.ToString("#").Trim().Length > 10)
            referenzNr = v.ToString("# 00000 00000 00000").Trim();
          else
            referenzNr = v.ToString("## ##### ##### ##### ##### #####").Trim();
        }
      }

      return referenzNr;
    }

    public static int GetBankleitzahl(this string konto)
    {
      if (konto.IsIBAN())
      {
        // The raw two-letter prefix picks the bank code length through the BankingHelper
        // predicates, tried in this order with the first match winning. The code is read after the
        // four-character prefix of the unformatted IBAN, and the last case starts one character
        // later. A non-numeric code, non-IBAN input or no matching predicate gives 0.
        if (BankingHelper.IsBankleitzahl45(konto.Substring(0, 2), true))
          return GetInt32(GetIBANunformatiert(konto).Substring(4, 5));
        if (BankingHelper.IsBankleitzahl42(konto.Substring(0, 2), true))
          return GetInt32(GetIBANunformatiert(konto).Substring(4, 2));
        if (BankingHelper.IsBankleitzahl43(konto.Substring(0, 2), true))
          return GetInt32(GetIBANunformatiert(konto).Substring(4, 3));
        if (BankingHelper.IsBankleitzahl44(konto.Substring(0, 2), true))
          return GetInt32(GetIBANunformatiert(konto).Substring(4, 4));
        if (BankingHelper.IsBankleitzahl46(konto.Substring(0, 2), true))
          return GetInt32(GetIBANunformatiert(konto).Substring(4, 6));
        if (BankingHelper.IsBankleitzahl47(konto.Substring(0, 2), true))
          return GetInt32(GetIBANunformatiert(konto).Substring(4, 7));
        if (BankingHelper.IsBankleitzahl48(konto.Substring(0, 2), true))
          return GetInt32(GetIBANunformatiert(konto).Substring(4, 8));
        if (BankingHelper.IsBankleitzahl55(konto.Substring(0, 2), true))
          return GetInt32(GetIBANunformatiert(konto).Substring(5, 5));
      }

      return 0;
    }

    public static bool IsEsrIBAN(this string konto)
    {
      // A Swiss IBAN counts only when its bank code lies in 30000 to 31999, both bounds included.
      if (konto.IsIBAN() && BankingHelper.IsLaendercodeSchweiz(konto.Substring(0, 2), true))
      {
        var clearingNr = konto.GetBankleitzahl();
        if (clearingNr >= 30000 && clearingNr <= 31999)
          return true;
      }

      return false;
    }

    #endregion Public Methods

    #region Private Methods

    private static string IBANCleaner(string iban)
    {
      // Replaces each uppercase letter with a number, A=10 through Z=35. Lowercase letters and
      // other characters pass through, so callers uppercase first.
      for (var i = 65; i <= 90; i++)
      {
        var alphaZwischen = i - 64 + 9;
        var alphakomplett = ((char)i).ToString();
        iban = iban.Replace(alphakomplett, alphaZwischen.ToString());
      }

      return iban; // return cleaned IBAN
    }

    private static int IBANModulo(string sModulus, int iTeiler)
    {
      // Long division on a digit string too long for an int. Digits are read until the running
      // chunk reaches the divisor, and the remainder becomes the prefix of the next chunk. For
      // "1234" mod 97: 123 leaves 26, 264 leaves 70, result 70.
      int iStelle, iCounter, iTeilung, iPower, iQuotient, iRest;
      string sZahl = "", sErgebnis = "";
      iPower = 0;
      iCounter = 0;

      while (iCounter <= sModulus.Length - 1)
      {
        try
        {
          // A chunk that fails to parse counts as 0. Because the carried remainder is below the
          // divisor and digits are added one at a time, a chunk has at most one digit more than
          // the divisor.
          iQuotient = int.Parse(sZahl + sModulus.Substring(iPower, iCounter - iPower + 1));
        }
        catch (Exception)
        {
          iQuotient = 0;
        }

        if (iQuotient >= iTeiler)
        {
          iRest = iQuotient / iTeiler;
          iTeilung = iRest * iTeiler;
          iStelle = iQuotient - iTeilung;
          sZahl = iStelle.ToString();
          sErgebnis = sErgebnis + iRest;
          iPower = iCounter + 1;
          iCounter = iPower;
          continue;
        }

        if (sErgebnis != "")
          sErgebnis = sErgebnis + "0";
        iCounter++;
      }

      // Digits read after the last reduction still form a value below the divisor, so they are
      // added to the remainder to give the result.
      if (iPower <= sModulus.Length)
        sZahl = sZahl + sModulus.Substring(iPower);

      try
      {
        // A failing parse returns 0, which the callers turn into check digit 98.
        return int.Parse(sZahl);
      }
      catch (Exception)
      {
        return 0;
      }
    }

    public static bool IsSWIFT(this string swiftCode)
    {
      // Six letters, then a letter or a digit 2–9, then a digit or a letter other than O, then an
      // optional three-character branch code, all in uppercase. The pattern has no anchors, so
      // IsMatch is true when any part of the input matches.
      var regexp = "[A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}";
      var myRegex = new Regex(regexp);
      return myRegex.IsMatch(swiftCode);
    }

    public static bool IsWholeNumber(this string strNumber)
    {
      // True when no character lies outside 0–9, which includes the empty string.
      var notWholeDollar = new Regex("[^0-9]");
      return !notWholeDollar.IsMatch(strNumber);
    }

    private static bool IsNumeric(string value)
    {
      try
      {
        // int.Parse with default styles also accepts surrounding whitespace and a leading sign,
        // and it fails past the int range.
        int.Parse(value);
        return true;
      }
      catch
      {
        return false;
      }
    }

    public static bool IsDecimal(this string value)
    {
      try
      {
        // Parsing follows the current culture, so the accepted decimal separator depends on it.
        decimal.Parse(value);
        return true;
      }
      catch
      {
        return false;
      }
    }

    private static bool IsAlpha(string strToCheck)
    {
      // Accepts only ASCII letters; the empty string passes.
      var objAlphaPattern = new Regex("[^a-zA-Z]");
      return !objAlphaPattern.IsMatch(strToCheck);
    }

    public static bool IsAlphaNumeric(this string strToCheck)
    {
      // Accepts only ASCII letters and digits; the empty string passes.
      var objAlphaNumericPattern = new Regex("[^a-zA-Z0-9]");
      return !objAlphaNumericPattern.IsMatch(strToCheck);
    }

    public static string GetString(this string value)
    {
      return GetString(value, string.Empty);
    }

    public static string GetString(this string value, string defaultValue)
    {
      return GetString(value, defaultValue, false);
    }

    public static string GetString(this string value, bool trim)
    {
      return GetString(value, string.Empty, trim);
    }

    public static string GetString(this string value, string defaultValue, bool trim)
    {
      // All string overloads end here: null becomes empty, trimming is optional, and an empty
      // result is replaced by defaultValue, which may itself be null.
      var fieldValue = value == null ? string.Empty : value.ToString();
      if (trim)
        fieldValue = fieldValue.Trim();
      return fieldValue.Length == 0 ? defaultValue : fieldValue;
    }

    public static string GetString(this object value)
    {
      return GetString(value, string.Empty);
    }

    public static string GetString(this object value, string defaultValue)
    {
      return GetString(value, defaultValue, false);
    }

    public static string GetString(this object value, string defaultValue, bool trim)
    {
      var fieldValue = string.Empty;
      // Strings pass as they are and other objects go through ToString, whose exceptions are
      // swallowed and leave an empty value; the string overload then applies trim and default.
      if (value == null) // Wert ist nicht bekannt
        fieldValue = string.Empty;
      else if (value is string) // Wert ist string
        fieldValue = (string)value;
      else
        try
        {
          // Wert ist nicht string
          fieldValue = value.ToString();
        }
        catch (Exception)
        {
        }

      return GetString(fieldValue, defaultValue, trim);
    }

    public static string GetStringMaxLength(this object field, int length)
    {
      // The null default makes null, empty or blank input return null. Longer values are cut to
      // the first length characters, e.g. "  abcdef " with 3 gives "abc".
      var fieldValue = GetString(field, null, true);
      return string.IsNullOrEmpty(fieldValue) || fieldValue.Length <= length ? fieldValue : fieldValue.Substring(0, length);
    }

    public static int GetInt32(this string value)
    {
      return GetInt32(value, 0);
    }

    public static int GetInt32(this string value, int defaultValue)
    {
      int num;
      // Text that fails to parse returns defaultValue instead of throwing.
      return int.TryParse(value, out num) ? num : defaultValue;
    }

    public static int GetInt32(this object value)
    {
      return GetInt32(value, 0);
    }

    public static int GetInt32(this object value, int defaultValue)
    {
      try
      {
        // Convert.ToInt32 maps a char to its character code, which GetModulo10 relies on; a
        // failing conversion returns defaultValue.
        return Convert.ToInt32(value);
      }
      catch (Exception)
      {
        return defaultValue;
      }
    }

    public static decimal GetDecimal(this string value)
    {
      return GetDecimal(value, 0);
    }

    public static decimal GetDecimal(this string value, decimal defaultValue)
    {
      decimal num;
      // Text that fails to parse returns defaultValue, so GetReferenznummerFormated then sees 0.
      return decimal.TryParse(value, out num) ? num : defaultValue;
    }

    public static decimal GetDecimal(this object value)
    {
      return GetDecimal(value, 0);
    }

    public static decimal GetDecimal(this object value, decimal defaultValue)
    {
      try
      {
        // A failing conversion returns defaultValue.
        return Convert.ToDecimal(value);
      }
      catch (Exception)
      {
        return defaultValue;
      }
    }

    #endregion Private Methods
    /// <summary>
    /// Turns on a bit at the specificed bit position
    /// </summary>
    /// <param name="value">Value to modify</param>
    /// <param name="bitToTurnOn">Bit to turn on (by position)</param>
    /// <returns>Modified value</returns>
    public static int TurnBitOn(this int value, int bitToTurnOn)
    {
      // The second argument is a mask ORed in as it is, not a position: TurnBitOn(1, 4) gives 5.
      return value | bitToTurnOn;
    }
    /// <summary>
    /// Turns off a bit at the specificed bit position
    /// </summary>
    /// <param name="value">Value to modify</param>
    /// <param name="bitToTurnOff">Bit to turn off (by position)</param>
    /// <returns>Modified value</returns>
    public static int TurnBitOff(this int value, int bitToTurnOff)
    {
      // Clears every bit set in the mask: TurnBitOff(7, 2) gives 5.
      return value & (~bitToTurnOff);
    }
    /// <summary>
    /// Flips a bit at the specificed bit position
    /// </summary>
    /// <param name="value">Value to modify</param>
    /// <param name="bitToFlip">Bit to flip (by position)</param>
    /// <returns>Modified value</returns>
    public static int FlipBit(this int value, int bitToFlip)
    {
      // XOR with the mask: FlipBit(5, 4) gives 1.
      return value ^ bitToFlip;
    }
    /// <summary>
    /// Turns on a bit at the specificed offset
    /// </summary>
    /// <param name="value">Value to modify</param>
    /// <param name="bitPosition">Bit to turn on (by offset)</param>
    /// <returns>Modified value</returns>
    public static int TurnBitPositionOn(this int value, int bitPosition)
    {
      // C# uses only the low five bits of the shift count, so offset 32 acts like 0.
      // TurnBitPositionOn(1, 2) gives 5.
      return value | (1 << bitPosition);
    }
    /// <summary>
    /// Turns off a bit at the specificed offset
    /// </summary>
    /// <param name="value">Value to modify</param>
    /// <param name="bitPosition">Bit to turn off (by offset)</param>
    /// <returns>Modified value</returns>
    public static int TurnBitPositionOff(this int value, int bitPosition)
    {
      // TurnBitPositionOff(5, 0) gives 4.
      return value & ~(1 << bitPosition);
    }
    /// <summary>
    /// Flips a bit at the specificed offset
    /// </summary>
    /// <param name="value">Value to modify</param>
    /// <param name="bitPosition">Bit to flip (by offset)</param>
    /// <returns>Modified value</returns>
    public static int FlipBitPosition(this int value, int bitPosition)
    {
      // FlipBitPosition(4, 2) gives 0.
      return value ^ (1 << bitPosition);
    }
    /// <summary>
    /// Determines if a bit is on at the specified bit offset
    /// </summary>
    /// <param name="value">Value to check</param>
    /// <param name="bitPosition">Bit position to check</param>
    /// <returns>True (on) or False (off)</returns>
    public static bool IsBitSet(this int value, int bitPosition)
    {
      // Offset 31 works because both sides are then int.MinValue. IsBitSet(5, 2) is true and
      // IsBitSet(5, 1) is false.
      return (value & (1 << bitPosition)) == (1 << bitPosition);
    }
    ///<summary>
    ///Removes the specified suffix from the end of the current instance if the instance ends with it,
    ///according the type of search to use for the specified string.
    ///</summary>
    ///<returns>
    ///A string that is equivalent to the current string without the trailing <paramref name="suffixToRemove"/>. 
    ///If the current instance does not end with <paramref name="suffixToRemove"/> or one of the arguments is null, the method returns the current instance unchanged.
    ///</returns>
    ///<param name="input">The string to trim.</param>
    ///<param name="suffixToRemove">A <see cref="System.String"/> to be removed from the end.</param>
    ///<param name="comparisonType">One of the enumeration values that specifies the rules for the search.</param>
    ///<example>The following code snippet trims the suffix _Mobile from the test string, ignoring the case.
    ///<code>
    ///string test = "";
    ///string result = test.TrimEnd("_Mobile", StringComparison.InvariantCultureIgnoreCase);
    ///</code>
    ///</example>
    public static string TrimEnd(this string input, string suffixToRemove, StringComparison comparisonType)
    {
      // Removes one occurrence only: "a_Mobile_Mobile" loses just the last "_Mobile".
      if (input != null && suffixToRemove != null && input.EndsWith(suffixToRemove, comparisonType))
        return input.Substring(0, input.Length - suffixToRemove.Length);
      return input;
    }
  }
}
