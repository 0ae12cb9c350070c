/*
 * Describes one animal-kind row as a persistable, serializable entity: codes, accounting strings,
 * a price unit, weight and age ranges, a GVE factor, ordering, language and validity years. Each
 * property wraps a private field and writes through the base class Set helper. As in the other At
 * classes, only the key uses the overload that takes an explicit name and a false flag. MaxLength
 * caps the three account-like strings at ten characters, both for the mapped column size and for
 * data-annotation validation. The other members carry no length or range rule.
 */
using ELNOVAN.Common.Management;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
    [DataContract()]
    public class AtTierart : DeleteableBusinessObject
    {


        /// <summary>
        /// Assigns a fresh Guid key at construction. Loaders replace it with the stored value
        /// through the setter. DataContract deserialization skips this constructor and takes the
        /// key from the stream.
        /// </summary>
        public AtTierart() : base()
        {
            AtTierartId = Guid.NewGuid();
        }

        [Key]
        [DataMember]
        public Guid AtTierartId
        {
            get
            {
                return atTierartId;
            }
            set
            {
                Set(ref atTierartId, value, false, nameof(AtTierartId));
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

        /// <summary>
        /// Values longer than ten characters fail MaxLength validation and exceed the mapped column
        /// size. Gegenkonto and KstTraeger share this limit, while Bezeichnung has none.
        /// </summary>
        [DataMember]
        [MaxLength(10)]
        public string Bilanzkonto
        {
            get
            {
                return bilanzkonto;
            }
            set
            {
                Set(() => Bilanzkonto, ref bilanzkonto, value);
            }
        }

        [DataMember]
        public int CodeBenutzer
        {
            get
            {
                return codeBenutzer;
            }
            set
            {
                Set(() => CodeBenutzer, ref codeBenutzer, value);
            }
        }

        [DataMember]
        public string Bezeichnung
        {
            get
            {
                return bezeichnung;
            }
            set
            {
                Set(() => Bezeichnung, ref bezeichnung, value);
            }
        }

        [DataMember]
        [MaxLength(10)]
        public string Gegenkonto
        {
            get
            {
                return gegenkonto;
            }
            set
            {
                Set(() => Gegenkonto, ref gegenkonto, value);
            }
        }

        [DataMember]
        [MaxLength(10)]
        public string KstTraeger
        {
            get
            {
                return kstTraeger;
            }
            set
            {
                Set(() => KstTraeger, ref kstTraeger, value);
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
        /// Gewicht and the four range bounds are nullable, so an unset bound reads null rather than
        /// 0. Nothing here checks that Gewicht lies between GewichtsrahmenVon and
        /// GewichtsrahmenBis, or that a Von value is below its Bis value.
        /// </summary>
        [DataMember]
        public decimal? Gewicht
        {
            get
            {
                return gewicht;
            }
            set
            {
                Set(() => Gewicht, ref gewicht, value);
            }
        }

        [DataMember]
        public decimal? GewichtsrahmenVon
        {
            get
            {
                return gewichtsrahmenVon;
            }
            set
            {
                Set(() => GewichtsrahmenVon, ref gewichtsrahmenVon, value);
            }
        }

        [DataMember]
        public decimal? GewichtsrahmenBis
        {
            get
            {
                return gewichtsrahmenBis;
            }
            set
            {
                Set(() => GewichtsrahmenBis, ref gewichtsrahmenBis, value);
            }
        }

        [DataMember]
        public decimal? AltersrahmenVon
        {
            get
            {
                return altersrahmenVon;
            }
            set
            {
                Set(() => AltersrahmenVon, ref altersrahmenVon, value);
            }
        }

        [DataMember]
        public decimal? AltersrahmenBis
        {
            get
            {
                return altersrahmenBis;
            }
            set
            {
                Set(() => AltersrahmenBis, ref altersrahmenBis, value);
            }
        }

        /// <summary>
        /// Unlike the weight and age fields, GveFaktor is a non-nullable decimal, so a row that
        /// never sets it holds 0 rather than null. For example, 12 animals multiplied by an unset
        /// factor give 0.
        /// </summary>
        [DataMember]
        public decimal GveFaktor
        {
            get
            {
                return gveFaktor;
            }
            set
            {
                Set(() => GveFaktor, ref gveFaktor, value);
            }
        }

        /// <summary>
        /// SequenzNummer is non-nullable here, unlike in AtEigenschaft, so every row carries an
        /// order value, which is 0 when unset.
        /// </summary>
        [DataMember]
        public int SequenzNummer
        {
            get
            {
                return sequenzNummer;
            }
            set
            {
                Set(() => SequenzNummer, ref sequenzNummer, value);
            }
        }

        [DataMember]
        public int Sprache
        {
            get
            {
                return sprache;
            }
            set
            {
                Set(() => Sprache, ref sprache, value);
            }
        }

        /// <summary>
        /// Validity years are plain ints stored as given. An unset year reads 0, and the start year
        /// is not compared with the end year.
        /// </summary>
        [DataMember]
        public int GueltigAbJahr
        {
            get
            {
                return gueltigAbJahr;
            }
            set
            {
                Set(() => GueltigAbJahr, ref gueltigAbJahr, value);
            }
        }

        [DataMember]
        public int GueltigBisJahr
        {
            get
            {
                return gueltigBisJahr;
            }
            set
            {
                Set(() => GueltigBisJahr, ref gueltigBisJahr, value);
            }
        }

        /// <summary>
        /// Fields stay at their type defaults until set: null for strings and nullable decimals,
        /// and 0 for the ints and gveFaktor.
        /// </summary>
        private Guid atTierartId;
        private int code;
        private string bilanzkonto;
        private int codeBenutzer;
        private string bezeichnung;
        private string gegenkonto;
        private string kstTraeger;
        private int preiseinheit;
        private decimal? gewicht;
        private decimal? gewichtsrahmenVon;
        private decimal? gewichtsrahmenBis;
        private decimal? altersrahmenVon;
        private decimal? altersrahmenBis;
        private decimal gveFaktor;
        private int  sequenzNummer;
        private int sprache;
        private int gueltigAbJahr;
        private int gueltigBisJahr;

    }
}
