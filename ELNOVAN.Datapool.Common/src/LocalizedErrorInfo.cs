/*
 * Maps an integer error number to a message text read from the matching Localization member, using
 * one switch with a shared fallback. There is no state, so each call depends only on the number
 * passed in, and a caller can pass any int without an exception from this method.
 */
namespace ELNOVAN.Datapool.Common
{
    /// <summary>
    /// Liefert die lokalisierte Fehlermeldung
    /// </summary>
    public class LocalizedErrorInfo
    {
        /// <summary>
        /// Übergibt die Fehlermeldung abhängig von der gesetzten Sprache
        /// </summary>
        /// <param name="errorNr">Fehlernummer</param>
        public string GetLocalizedErrorInfo(int errorNr)
        {
            // The empty initial value is never returned, because every branch of the switch,
            // including default, assigns errorText.
            string errorText = string.Empty;

            // Numbers 0 to 6 and 12 to 29 each read the member whose suffix is the number padded
            // to three digits, e.g. errorNr 17 reads Localization.E017 and errorNr 4 reads
            // Localization.E004.
            switch (errorNr)
            { 
                case 0:
                    errorText = Localization.E000;
                    break;
                case 1:
                    errorText = Localization.E001;
                    break;
                case 2:
                    errorText = Localization.E002;
                    break;
                case 3:
                    errorText = Localization.E003;
                    break;
                case 4:
                    errorText = Localization.E004;
                    break;
                case 5:
                    errorText = Localization.E005;
                    break;
                case 6:
                    errorText = Localization.E006;
                    break;
                case 12:
                    errorText = Localization.E012;
                    break;
                case 13:
                    errorText = Localization.E013;
                    break;
                case 14:
                    errorText = Localization.E014;
                    break;
                case 15:
                    errorText = Localization.E015;
                    break;
                case 16:
                    errorText = Localization.E016;
                    break;
                case 17:
                    errorText = Localization.E017;
                    break;
                case 18:
                    errorText = Localization.E018;
                    break;
                case 19:
                    errorText = Localization.E019;
                    break;
                case 20:
                    errorText = Localization.E020;
                    break;
                case 21:
                    errorText = Localization.E021;
                    break;
                case 22:
                    errorText = Localization.E022;
                    break;
                case 23:
                    errorText = Localization.E023;
                    break;
                case 24:
                    errorText = Localization.E024;
                    break;
                case 25:
                    errorText = Localization.E025;
                    break;
                case 26:
                    errorText = Localization.E026;
                    break;
                case 27:
                    errorText = Localization.E027;
                    break;
                case 28:
                    errorText = Localization.E028;
                    break;
                case 29:
                    errorText = Localization.E029;
                    break;
                // Numbers with no case of their own, such as 7 to 10, 11 itself, negative values
                // or anything above 29 like 30, all land here and return the E011 text. A new code
                // therefore needs its own case, or it silently shows this fallback message.
                default:
                    errorText = Localization.E011;
                    break;
            }

            return errorText;
        }
    }
}
