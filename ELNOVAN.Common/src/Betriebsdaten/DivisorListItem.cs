/*
 * Flattens up to three divisors of one cost account, Mandant and year into a single row object for
 * display. For each of the Umfang, Leistung and Free divisors it keeps the Divisor object itself,
 * plus separate type, value, unit and decimals properties. It also exposes a read-only formatted
 * string derived from value and decimals through ConvertValueToFormattedString. The formatted
 * strings have no backing field, so the constructor listens to the object's own PropertyChanged
 * event and raises a change for DivisorLeistungValueFormatted whenever the Leistung value or
 * decimals change. Clone builds a new item from the current property values.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.Common.Betriebsdaten
{
    /// <summary>
    /// Klasse DivisorListItem : Contoir für die Divisorenverwaltung
    /// </summary>
    public class DivisorListItem : BusinessObject, ICloneable
    {
        /// <summary>
        /// Konstruktor ohne Parameter
        /// </summary>
        public DivisorListItem()
        {
            // Fügt bei Änderungen eine Methode hinzu
            this.PropertyChanged += (p, e) =>
                {
                    // Damit die formatierte Anzeige beim ändern des DivisorWerts aktualisiert wird
                    if (e.PropertyName == GetPropertyName(() => this.DivisorLeistungValue) || e.PropertyName == GetPropertyName(() => this.DivisorLeistungDecimals))
                        // Ruft die OnPropertyChanged Methode auf der Basisklasse auf. Damit das bindung im GUI funktioniert und die Anzeige aktualisiert wird
                        OnPropertyChanged(GetPropertyName(() => this.DivisorLeistungValueFormatted));
                };
        }

        /// <summary>
        /// DivisorId
        /// </summary>
        public Guid DivisorID
        {
            get { return this.divisorID; }
            set { this.Set(() => this.DivisorID, ref this.divisorID, value); }
        }

        /// <summary>
        /// Mandanten Id
        /// </summary>
        public Guid MandantID
        {
            get { return this.mandantID; }
            set { this.Set(() => this.MandantID, ref this.mandantID, value); }
        }

        /// <summary>
        /// Jahr
        /// </summary>
        public int Jahr
        {
            get { return this.jahr; }
            set { this.Set(() => this.Jahr, ref this.jahr, value); }
        }

        public int KostenkontoType
        { 
            get { return this.kostenkontoType; }
            set { this.Set(() => this.KostenkontoType, ref this.kostenkontoType, value); }
        }         

        public string KostenkontoNr
        {
            get { return this.kostenkontoNr; }
            set { this.Set(() => this.KostenkontoNr, ref this.kostenkontoNr, value); }
        }  

        /// <summary>
        /// Divisor has no matching property, so this text does not come from any of the three
        /// Divisor objects held by the item.
        /// </summary>
        public string KostenkontoBezeichnung
        {
            get { return this.kostenkontoBezeichnung; }
            set { this.Set(() => this.KostenkontoBezeichnung, ref this.kostenkontoBezeichnung, value); }
        }

        /// <summary>
        /// DivisorUmfang
        /// </summary>
        public Divisor DivisorUmfang
        {
            get { return this.divisorUmfang; }
            // Unlike the scalar setters, this overload takes the property name as a literal string
            // plus a false flag, so renaming the property means updating the string by hand.
            set 
            { 
                // Navigation Property muss manuell gesetzte werden.
                Set(ref this.divisorUmfang, value, false, "DivisorUmfang"); 
            }
        }

        public int DivisorUmfangType
        {
            get { return this.divisorUmfangType; }
            set { this.Set(() => this.DivisorUmfangType, ref this.divisorUmfangType, value); }
        }

        /// <summary>
        /// Null means no value, and the formatted string then shows as empty.
        /// </summary>
        public decimal? DivisorUmfangValue
        {
            get { return this.divisorUmfangValue; }
            set { this.Set(() => this.DivisorUmfangValue, ref this.divisorUmfangValue, value); }
        }

        /// <summary>
        /// Recomputed on every read from DivisorUmfangValue and DivisorUmfangDecimals, so it has no
        /// field of its own and changes only through those two inputs.
        /// </summary>
        public string DivisorUmfangValueFormatted
        {
            get { return ConvertValueToFormattedString(DivisorUmfangValue, DivisorUmfangDecimals); }
        }

        public int DivisorUmfangUnit
        {
            get { return this.divisorUmfangUnit; }
            set { this.Set(() => this.DivisorUmfangUnit, ref this.divisorUmfangUnit, value); }
        }

        public int DivisorUmfangDecimals
        {
            get { return this.divisorUmfangDecimals; }
            set { this.Set(() => this.DivisorUmfangDecimals, ref this.divisorUmfangDecimals, value); }
        }
        /// <summary>
        /// DivisorLeistung
        /// </summary>
        public Divisor DivisorLeistung
        {
            get { return this.divisorLeistung; }
            set 
            {
                Set(ref this.divisorLeistung, value, false, "DivisorLeistung");
            }
        }

        public int DivisorLeistungType
        {
            get { return this.divisorLeistungType; }
            set { this.Set(() => this.DivisorLeistungType, ref this.divisorLeistungType, value); }
        }

        public decimal? DivisorLeistungValue
        {
            get { return this.divisorLeistungValue; }
            set { this.Set(() => this.DivisorLeistungValue, ref this.divisorLeistungValue, value); }
        }

        /// <summary>
        /// The constructor's handler raises a change for this name when DivisorLeistungValue or
        /// DivisorLeistungDecimals changes, so a binding shows the new text without a separate
        /// notification.
        /// </summary>
        public string DivisorLeistungValueFormatted
        {
            get { return ConvertValueToFormattedString(DivisorLeistungValue, DivisorLeistungDecimals); }
        }

        public int DivisorLeistungUnit
        {
            get { return this.divisorLeistungUnit; }
            set { this.Set(() => this.DivisorLeistungUnit, ref this.divisorLeistungUnit, value); }
        }

        /// <summary>
        /// Editing this changes how DivisorLeistungValueFormatted renders, and any value other than
        /// 0, 1 or 2 makes that string empty.
        /// </summary>
        public int DivisorLeistungDecimals
        {
            get { return this.divisorLeistungDecimals; }
            set { this.Set(() => this.DivisorLeistungDecimals, ref this.divisorLeistungDecimals, value); }
        }
        /// <summary>
        /// DivisorFree
        /// </summary>
        public Divisor DivisorFree
        {
            get { return this.divisorFree; }
            set 
            {
                Set(ref this.divisorFree, value, false, "DivisorFree");
            }
        }

        public int DivisorFreeType
        {
            get { return this.divisorFreeType; }
            set { this.Set(() => this.DivisorFreeType, ref this.divisorFreeType, value); }
        }

        public decimal? DivisorFreeValue
        {
            get { return this.divisorFreeValue; }
            set { this.Set(() => this.DivisorFreeValue, ref this.divisorFreeValue, value); }
        }

        public string DivisorFreeValueFormatted
        {
            get { return ConvertValueToFormattedString(DivisorFreeValue, DivisorFreeDecimals); }
        }

        public int DivisorFreeUnit
        {
            get { return this.divisorFreeUnit; }
            set { this.Set(() => this.DivisorFreeUnit, ref this.divisorFreeUnit, value); }
        }

        public int DivisorFreeDecimals
        {
            get { return this.divisorFreeDecimals; }
            set { this.Set(() => this.DivisorFreeDecimals, ref this.divisorFreeDecimals, value); }
        }
 

        public virtual Mandant Mandant
        {
            get { return this.mandant; }
            set { this.Set(() => this.Mandant, ref this.mandant, value); }
        }

        #region private member

        private Guid divisorID;
        
        private Guid mandantID;

        private int jahr;
      
        private int kostenkontoType;

        private string kostenkontoNr;        

        private string kostenkontoBezeichnung;

        private Divisor divisorUmfang;

        private int divisorUmfangType;

        private decimal? divisorUmfangValue;

        private int divisorUmfangUnit;

        private int divisorUmfangDecimals;

        private int divisorLeistungType;
      
        private Divisor divisorLeistung;    

        private decimal? divisorLeistungValue;

        private int divisorLeistungUnit;

        private int divisorLeistungDecimals;
     
        private Divisor divisorFree;
     
        private int divisorFreeType;

        private decimal? divisorFreeValue;

        private int divisorFreeUnit;

        private int divisorFreeDecimals;
       
        private Mandant mandant;
        #endregion

        /// <summary>
        /// Formats a divisor value with the current culture's group and decimal separators, using
        /// format n0, n1 or n2 as chosen by divisorValueDecimals. Under en-US, (1234.56m, 1) gives
        /// 1,234.6 and (1234.56m, 2) gives 1,234.56. It reads no instance state, so it formats any
        /// value passed in the same way.
        /// </summary>
        public string ConvertValueToFormattedString(decimal? divisorValue, int divisorValueDecimals)
        {
            
            // Every branch requires a value that is not null and is above zero. Null, 0 and
            // negative values fall through, so (0m, 2) returns an empty string.
            if (divisorValueDecimals == 0)
            {
                if (divisorValue != null && divisorValue > 0)
                    return string.Format("{0:n0}", divisorValue);
            }
            
            if (divisorValueDecimals == 1)
            {
                if (divisorValue != null && divisorValue > 0)
                    return string.Format("{0:n1}", divisorValue);
            }

            if (divisorValueDecimals == 2)
            {
                if (divisorValue != null && divisorValue > 0)
                    return string.Format("{0:n2}", divisorValue);
            }
            
            // Also reached for any decimal count outside 0 to 2: for example, (5m, 3) returns an
            // empty string rather than 5.000.
            return String.Empty;
        }

        /// <summary> 
        /// Objektinstanz der Klasse DivisorListItem
        ///</summary>
        /// <returns>Datenobjekt vom Type DivisorListItem</returns>        
        public object Clone()
        {
            // Copies every settable property through the setters of a fresh item, including the
            // three Divisor references and Mandant. The formatted strings need no copying because
            // they derive from the copied values. The new item's constructor attaches its own
            // change handler.
            return new DivisorListItem()
            {
                DivisorID = this.DivisorID,
                MandantID = this.MandantID,
                Jahr = this.Jahr,
                KostenkontoType = this.KostenkontoType,
                KostenkontoNr = this.KostenkontoNr,
                KostenkontoBezeichnung = this.KostenkontoBezeichnung,
                DivisorUmfang = this.DivisorUmfang,
                DivisorUmfangType = this.DivisorUmfangType,
                DivisorUmfangValue = this.DivisorUmfangValue,
                DivisorUmfangUnit = this.DivisorUmfangUnit,
                DivisorUmfangDecimals = this.DivisorUmfangDecimals,
                DivisorLeistung = this.DivisorLeistung,
                DivisorLeistungType = this.DivisorLeistungType,
                DivisorLeistungValue = this.DivisorLeistungValue,
                DivisorLeistungUnit = this.DivisorLeistungUnit,
                DivisorLeistungDecimals = this.DivisorLeistungDecimals,
                DivisorFree = this.DivisorFree,
                DivisorFreeType = this.DivisorFreeType,
                DivisorFreeValue = this.DivisorFreeValue,
                DivisorFreeUnit = this.DivisorFreeUnit,
                DivisorFreeDecimals = this.DivisorFreeDecimals,
                Mandant = this.Mandant
            };
        }        
    }
}
