/*
 * Parses a payment-slip participant number from text into three parts: an ESR code, an account
 * number and a single check digit. It then renders those parts in several fixed layouts. All
 * parsing happens in the write-only Teilnehmernummer setter, which the constructor calls, so the
 * fields always reflect the last value assigned. The setter accepts a form split by dashes or a
 * single token of 4 to 9 characters. For a single token it tries a 4+1 form, then a 2+account+1
 * form, then a shorter fallback, testing each check digit against GetModulo10. The getters and
 * Fehlerhaft work only from the stored parts.
 */
using ELNOVAN.Common.Extensions;
using System;
using System.Text;

namespace ELNOVAN.Common.Banking
{
    public class Teilnehmer
    {
        /// <summary>
        /// Defaults to empty, not null. The formatting properties and Fehlerhaft compare it with
        /// string.Empty to pick the layout.
        /// </summary>
        private string m_ESRCode = string.Empty;
        private string m_Kontonummer = string.Empty;
        private string m_Prüfziffer = string.Empty;

        /// <summary>
        /// Goes through the setter, so construction and later assignment parse the same way.
        /// </summary>
        public Teilnehmer(string teilnehmernummer)
        {
            this.Teilnehmernummer = teilnehmernummer;
        }

        public string Teilnehmernummer
        {
            set
            {
                // Clears all three parts first, so nothing from a previous value survives a failed
                // parse.
                this.m_ESRCode = string.Empty;
                this.m_Kontonummer = string.Empty;
                this.m_Prüfziffer = string.Empty;
                // A value with one dash splits into two pieces and one with three dashes into
                // four. Both skip every branch and leave all parts empty.
                string[] teilnehmernummer = value.GetString().Split('-');
                if (teilnehmernummer.Length == 3)
                {
                    #region teilnehmernummer.Length == 3
                    //// 01-123456-7                        

                    if (teilnehmernummer[0].Trim().Length <= 2)
                    {
                        // Each piece is checked alone. "01-123456-7" fills all three parts, while
                        // "01-1234567-7" leaves only the account empty because that piece has
                        // seven characters.
                        this.m_ESRCode = teilnehmernummer[0].Trim();
                    }
                    if (teilnehmernummer[1].Trim().Length <= 6)
                    {
                        this.m_Kontonummer = teilnehmernummer[1].Trim();
                    }
                    if (teilnehmernummer[2].Trim().Length == 1)
                    {
                        // The check digit is kept only if it is exactly one character after
                        // trimming. It is not verified in this branch; only Fehlerhaft tests it
                        // later.
                        this.m_Prüfziffer = teilnehmernummer[2].Trim();
                    }

                    #endregion
                }
                else if (teilnehmernummer.Length == 1 && teilnehmernummer[0].Length >= 4 && teilnehmernummer[0].Length <= 9)
                {
                    #region teilnehmernummer.Length == 1
                    //// 01123456

                    //// OrangerEZ (4-stellig) + Prüfziffer                    
                    string orangerEZ = teilnehmernummer[0].GetInt32(0).ToString("D");
                    // ToString("D") of an integer has no leading zeros, so this form applies only
                    // when the value has exactly five digits. For example, 12345 gives account
                    // "1234" and check digit "5".
                    if (orangerEZ.Length == 5)
                    {
                        this.m_ESRCode = string.Empty;
                        this.m_Kontonummer = orangerEZ.Substring(0, 4);
                        this.m_Prüfziffer = orangerEZ.Substring(4);

                        // Prüfziffer check
                        string zweitPruefziffer = this.m_Kontonummer.GetModulo10();
                        // On a match the setter returns with ESRCode empty. Otherwise the same
                        // token is read again as the longer form.
                        if (this.m_Prüfziffer.Equals(zweitPruefziffer))
                        {
                            // OrangerEZ Prüfziffer check ok                            
                            return;
                        }
                    }

                    //// Roter EZ (10-99999999 / 01123456-7)
                    this.m_ESRCode = teilnehmernummer[0].Substring(0, 2);
                    // The first two characters are the ESR code, the last one is the check digit
                    // and the rest is the account. "011234567" gives "01", "123456" and "7", and
                    // "1234" gives "12", "3" and "4". The length check above keeps these
                    // substrings in range.
                    this.m_Kontonummer = teilnehmernummer[0].Substring(2, teilnehmernummer[0].Length - 3);
                    this.m_Prüfziffer = teilnehmernummer[0].Substring(teilnehmernummer[0].Length - 1);
                    //// ESRCode, Kontonummer, Prüfziffer müssen vorhanden sein
                    int esrCode = this.m_ESRCode.GetInt32();
                    // A zero ESR code is dropped, but its 0 is still padded to "00" in the check
                    // number below.
                    if (esrCode == 0)
                    {
                        this.m_ESRCode = string.Empty;
                    }
                    int kontonummer = this.m_Kontonummer.GetInt32();
                    // Builds the eight-digit number the check digit is tested against: ESR 1 and
                    // account 123456 give "01123456".
                    string pruefzahl = esrCode.ToString("D2") + kontonummer.ToString("D6");
                    string zweitPruefziffer2 = pruefzahl.GetModulo10();
                    if (pruefzahl.Length != 8 || !this.m_Prüfziffer.Equals(zweitPruefziffer2))
                    {
                        // On failure all parts are cleared, and the token is tried once more as an
                        // account plus check digit with no ESR code.
                        this.m_ESRCode = string.Empty;
                        this.m_Kontonummer = string.Empty;
                        this.m_Prüfziffer = string.Empty;
                        //// FalscheKontonummer Oranger EZ (0-9999999) + Prüfschlüssel  
                        if (teilnehmernummer[0].Length >= 2 && teilnehmernummer[0].Length <= 7)
                        {
                            // Only tokens of 2 to 7 characters get this retry. "12345" gives
                            // account "1234" and check digit "5".
                            this.m_Kontonummer = teilnehmernummer[0].Substring(0, teilnehmernummer[0].Length - 1);
                            this.m_Prüfziffer = teilnehmernummer[0].Substring(teilnehmernummer[0].Length - 1);

                            // OrangerEZ Prüfziffer check                    
                            kontonummer = this.m_Kontonummer.GetInt32();
                            // Padding to four digits keeps accounts up to 9999 at length 4. A
                            // larger account makes the text longer, so it fails below.
                            string pruefzahl2 = kontonummer.ToString("D4");
                            zweitPruefziffer2 = pruefzahl2.GetModulo10();
                            if (pruefzahl2.Length != 4 || !this.m_Prüfziffer.Equals(zweitPruefziffer2))
                            {
                                //OrangerEZ Prüfziffer check falsch
                                this.m_Kontonummer = string.Empty;
                                // ESRCode is already empty here, so a failed retry leaves all
                                // three parts empty.
                                this.m_Prüfziffer = string.Empty;
                            }
                        }
                    }

                    #endregion
                }
            }
        }

        /// <summary>
        /// 2 Stellen getrennt mit -,
        /// Kontonummer ohne führende Nullen,
        /// Prüfziffer 1 Stelle
        /// </summary>
        public string TeilnehmernummerFormatiert
        {
            get
            {
                // Uses only the stored parts and does not test the check digit again. Fehlerhaft
                // tells whether the result is valid.
                int esr = m_Kontonummer.GetInt32();
                int pz = m_Prüfziffer.GetInt32();
                if (!this.m_ESRCode.Equals(string.Empty))
                {
                    //// Roter EZ (10-99999999)
                    int esrCode = this.m_ESRCode.GetInt32();
                    // Dashed layout: two-digit ESR code, the account without padding, then the
                    // check digit.
                    return esrCode.ToString("D2") + "-" + esr.ToString("D") + "-" + pz.ToString("D1");
                }
                //// Orange EZ (XXXX-X)
                return esr.ToString("D4") + pz.ToString("D1");
            }
        }

        /// <summary>
        /// 2 Stellen,
        /// Kontonummer 6 Stellen mit 0 aufgefüllt,
        /// Prüfziffer 1 Stelle
        /// </summary>
        public string TeilnehmernummerUnformatiert
        {
            get
            {
                int esr = m_Kontonummer.GetInt32();
                int pz = m_Prüfziffer.GetInt32();
                if (!this.m_ESRCode.Equals(string.Empty))
                {
                    //// Roter EZ (10-99999999)
                    int esrCode = this.m_ESRCode.GetInt32();
                    // Packs the ESR code, a six-digit account and the check digit into nine
                    // characters. The form without an ESR code gives five.
                    return esrCode.ToString("D2") + esr.ToString("D6") + pz.ToString("D1");
                }
                return esr.ToString("D4") + pz.ToString("D1");
            }
        }

        /// <summary>
        /// 9 Stellen (Pad 0 Left)
        /// </summary>
        public string TeilnehmernummerUnformatiert9
        {
            get
            {
                // D9 pads the integer value of the unformatted text on the left to nine digits.
                return TeilnehmernummerUnformatiert.GetInt32().ToString("D9");
            }
        }

        public bool Fehlerhaft
        {
            get
            {
                //// RoterEZ (10-99999999)
                //// OrangerEZ (0000-9999)
                int kontonummer = this.m_Kontonummer.GetInt32();
                // Whether ESRCode is empty decides which rule applies. Each rule returns false
                // only when the check digit matches GetModulo10 and the account is non-zero.
                if (!this.m_ESRCode.Equals(string.Empty))
                {
                    //// Roter EZ (10-99999999)
                    int esrCode = this.m_ESRCode.GetInt32();
                    string pruefzahl = esrCode.ToString("D2") + kontonummer.ToString("D6");
                    string zweitPruefziffer = pruefzahl.GetModulo10();
                    // An ESR code kept as "00" from the dashed form ends here in true, because the
                    // code must be non-zero.
                    if (pruefzahl.Length.Equals(8) && m_Prüfziffer.Equals(zweitPruefziffer) && esrCode != 0 && kontonummer != 0)
                    {
                        return false;
                    }
                }
                else
                {
                    //// Orange EZ (0000-9999)          
                    string pruefzahl = kontonummer.ToString("D4");
                    string zweitPruefziffer = pruefzahl.GetModulo10();
                    // Padding with "D4" and requiring length 4 rejects accounts above 9999.
                    if (pruefzahl.Length.Equals(4) && m_Prüfziffer.Equals(zweitPruefziffer) && kontonummer != 0)
                    {
                        return false;
                    }
                }
                // Every case that no rule accepts returns true, including all parts empty.
                return true;
            }
        }

        public bool IsRoterEZ
        {
            get
            {
                int esrCodeInt = this.m_ESRCode.GetInt32();
                // Decided by the numeric value, not by emptiness as in the formatting properties.
                // IsOrangerEZ returns the exact opposite.
                return (esrCodeInt >= 10);
            }
        }

        public bool IsOrangerEZ
        {
            get
            {
                int esrCodeInt = this.m_ESRCode.GetInt32();
                return (esrCodeInt < 10);
            }
        }

        public string GetESRCode
        {
            get
            {
                // Returns the stored code as it is, which is empty when it was never set or was
                // cleared.
                return this.m_ESRCode;
            }
        }
    }
}
