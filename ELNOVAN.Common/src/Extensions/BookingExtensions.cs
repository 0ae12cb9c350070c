/*
 * Builds an inventory entry from a posting whose amount is split across the previous, current and
 * following year. The net amount is prorated to the previous-year share or, failing that, the
 * following-year share. The account comes from template.GetAccount, using the first four digits of
 * the counter account and whether the posting is a debit. The text records the split when the
 * current year has a share.
 */
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Extensions
{
  public static class BookingExtensions
  {
    /// <summary>
    /// Berechnet die Buchungsbelege der Transitorischen Buchungen für die jeweiligen Gegenkonti.
    /// </summary>
    /// <param name="buchung"></param>
    /// <param name="securityUser"></param>
    /// <param name="template"></param>
    /// <returns></returns>
    public static Inventar ConvertToTransistoryBooking(this Buchung buchung, SecurityUser securityUser, TransitoryPostingsTemplate template)
    {
      // Sum of the three year shares; dividing by it below throws DivideByZeroException if the
      // shares cancel to zero.
      var total = buchung.TransistoryBookingYearBefore.GetValueOrDefault() +
                  buchung.TransistoryBookingCurrentYear.GetValueOrDefault() + buchung.TransistoryBookingYearAfter.GetValueOrDefault();
      // Net amount: the debit if positive, else the credit or 0, minus tax.
      var betrag = (buchung.Soll.GetValueOrDefault() > 0 ? buchung.Soll.Value : buchung.Haben ?? 0) - buchung.SteuerBetrag.GetValueOrDefault();
      // The counter account must start with four digits, otherwise Substring or int.Parse throws.
      var gegenkonto = int.Parse(buchung.Gegenkonto.Substring(0, 4));

      var result = new Inventar();


      // Berechnung x - 1
      if (buchung.TransistoryBookingYearBefore.GetValueOrDefault() > 0)
      {
        var inventarArt = buchung.Soll.GetValueOrDefault() > 0 ? TransitoryPostingsType.AssetYearBefore : TransitoryPostingsType.LiabilityYearBefore;
        // Example: net 600 with shares 300/900/0 gives factor 0.5 and an amount of 150, booked to
        // the year before the booking date's year.
        var faktor = betrag / total;
        var restbetrag = buchung.TransistoryBookingYearBefore == null ? (decimal?)null : faktor * buchung.TransistoryBookingYearBefore.Value;

        result.Konto = template.GetAccount(gegenkonto, inventarArt);
        result.Betrag = restbetrag;
        // Buchungsdatum must be set whenever a branch runs, because .Value is read.
        result.Geschäftsjahr = buchung.Buchungsdatum.Value.Year - 1;
      }
      // Berechnung x + 1
      else if (buchung.TransistoryBookingYearAfter.GetValueOrDefault() > 0)
      {
        // Reached only without a positive previous-year share, which therefore takes precedence.
        // The following-year entry keeps the booking date's own year.
        var inventarArt = buchung.Soll.GetValueOrDefault() > 0 ? TransitoryPostingsType.AssetYearAfter : TransitoryPostingsType.LiabilityYearAfter;
        var faktor = betrag / total;
        var restbetrag = buchung.TransistoryBookingYearAfter == null ? (decimal?)null : faktor * buchung.TransistoryBookingYearAfter.Value;

        result.Konto = template.GetAccount(gegenkonto, inventarArt);
        result.Betrag = restbetrag;
        result.Geschäftsjahr = buchung.Buchungsdatum.Value.Year;
      }

      // Berechnung x
      var buchungVorjahr = buchung.TransistoryBookingYearBefore.GetValueOrDefault();
      var buchungAktuellesJahr = buchung.TransistoryBookingCurrentYear.GetValueOrDefault();
      var buchungNachjahr = buchung.TransistoryBookingYearAfter.GetValueOrDefault();

      // Konto, Betrag and Geschäftsjahr stay at their defaults when neither the previous nor the
      // following share is positive.
      result.Belegnummer = "INV";
      result.Buchungstext = buchung.Buchungstext;

      // Without a current-year share, the text stays the original posting text.
      if (buchungAktuellesJahr != 0)
      {
        result.Buchungstext = string.Format("{0} (CHF {1} {2} {3:N0}/{4:N0}/{5:N0})", buchung.Buchungstext,
          betrag, BetriebsdatenLocalization.InventarBuchungstextDistributedIn, buchungVorjahr, buchungAktuellesJahr, buchungNachjahr);
      }

      result.InventarArt = (int)InventoryKind.FinalInventory;
      result.InventarKlasse = (int)InventoryClass.Finances;
      result.Gegenkonto = buchung.Gegenkonto;
      result.Kostenträger = buchung.Kostenträger;
      result.TransistoryBookingId = buchung.Id;
      result.MandantID = securityUser.CurrentMandantID;
      result.CreateTS = System.DateTime.Now;
      result.CreateUser = securityUser.UserName;

      return result;
    }
  }
}
