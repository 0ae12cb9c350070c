/*
 * Describes a currency keyed by its code of up to three characters, with a name of up to 30
 * characters and a sign of up to three. It also defines the CHF and EUR code constants; the
 * Hausbank constructor uses Chf as its default currency.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Banking
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Waehrung: DeleteableBusinessObject
    {
        private string waehrungsCode;
        [Key]
        [DataMember]
        [StringLength(3, ErrorMessageResourceType = typeof(BankingLocalization),
                       ErrorMessageResourceName = "ErrorMaxLength3")]
        public string WaehrungsCode
        {
            get => waehrungsCode;
            set => Set(() => WaehrungsCode, ref waehrungsCode, value);
        }

        private string bezeichnung;
        [DataMember]
        [StringLength(30, ErrorMessageResourceType = typeof(BankingLocalization),
                       ErrorMessageResourceName = "ErrorMaxLength30")]
        public string Bezeichnung
        {
            get => bezeichnung;
            set => Set(() => Bezeichnung, ref bezeichnung, value);
        }

        private string zeichen;
        /// <summary>
        /// Zahlung.CurrencySign shows this sign and falls back to the currency code when the sign
        /// is null.
        /// </summary>
        [DataMember]
        [StringLength(3, ErrorMessageResourceType = typeof(BankingLocalization),
                       ErrorMessageResourceName = "ErrorMaxLength3")]
        public string Zeichen
        {
            get => zeichen;
            set => Set(() => Zeichen, ref zeichen, value);
        }

        public const string Chf = "CHF";
        public const string Euro = "EUR";

        /// <summary>
        /// No DataMember, so this list is not serialized with the currency.
        /// </summary>
        public IList<Hausbank> Hausbanks { get; set; }
    }
}
