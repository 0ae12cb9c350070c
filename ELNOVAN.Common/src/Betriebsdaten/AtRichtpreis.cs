/*
 * Stores one reference-price row as a persistable, serializable entity: a generated Guid key, a
 * Rechnungsjahr, a code, a price unit and five optional decimal amounts. Each property wraps a
 * private field and writes through the base class Set helper. The key uses the overload with an
 * explicit name and a false flag; the rest use the expression form.
 */
using ELNOVAN.Common.Management;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
    [DataContract()]
    public class AtRichtpreis : DeleteableBusinessObject
    {


        /// <summary>
        /// Each new object gets its own fresh Guid key at construction, so it can be told apart
        /// before it is stored. Loaded rows overwrite the key through the setter.
        /// </summary>
        public AtRichtpreis() : base()
        {
            RichtpreisId = Guid.NewGuid();
        }

        [Key]
        [DataMember]
        public Guid RichtpreisId
        {
            get
            {
                return richtpreisId;
            }
            set
            {
                Set(ref richtpreisId, value, false, nameof(RichtpreisId));
            }
        }

        [DataMember]
        public int Rechnungsjahr
        {
            get
            {
                return rechnungsjahr;
            }
            set
            {
                Set(() => Rechnungsjahr, ref rechnungsjahr, value);
            }
        }

        [DataMember]
        public int Code
        {
            get
            {
                return code;
            }
            set
            {
                Set(() => Code, ref code, value);
            }
        }

        [DataMember]
        public int Preiseinheit
        {
            get
            {
                return preiseinheit;
            }
            set
            {
                Set(() => Preiseinheit, ref preiseinheit, value);
            }
        }

        /// <summary>
        /// All price amounts are nullable decimals, so a missing price reads null instead of 0. The
        /// class does not check that PreisVon is below PreisBis, or that Preis falls inside either
        /// range.
        /// </summary>
        [DataMember]
        public decimal? Preis
        {
            get
            {
                return preis;
            }
            set
            {
                Set(() => Preis, ref preis, value);
            }
        }

        [DataMember]
        public decimal? PreisVon
        {
            get
            {
                return preisVon;
            }
            set
            {
                Set(() => PreisVon, ref preisVon, value);
            }
        }

        [DataMember]
        public decimal? PreisBis
        {
            get
            {
                return preisBis;
            }
            set
            {
                Set(() => PreisBis, ref preisBis, value);
            }
        }

        /// <summary>
        /// The Plausi bounds are separate fields from PreisVon and PreisBis, and nothing here
        /// derives one pair from the other.
        /// </summary>
        [DataMember]
        public decimal? PlausiPreisVon
        {
            get
            {
                return plausiPreisVon;
            }
            set
            {
                Set(() => PlausiPreisVon, ref plausiPreisVon, value);
            }
        }

        [DataMember]
        public decimal? PlausiPreisBis
        {
            get
            {
                return plausiPreisBis;
            }
            set
            {
                Set(() => PlausiPreisBis, ref plausiPreisBis, value);
            }
        }

        /// <summary>
        /// Backing fields start at type defaults: 0 for the ints, and null for the nullable
        /// decimals.
        /// </summary>
        private Guid richtpreisId;
        private int rechnungsjahr;
        private int code;
        private int preiseinheit;
        private decimal? preis;
        private decimal? preisVon;
        private decimal? preisBis;
        private decimal? plausiPreisVon;
        private decimal? plausiPreisBis;

    }
}
