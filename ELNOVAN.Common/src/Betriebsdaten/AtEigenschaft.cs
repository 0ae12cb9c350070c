/*
 * Holds one row of an attribute table as a persistable, serializable entity. The row has a
 * generated Guid key, integer codes for type, element, language and validity years, optional texts
 * and values, and optional reference codes. Every property wraps a private field and writes
 * through the base class Set helper, so all changes take the one path that base defines. Every
 * public property is marked DataMember, so all of them travel with DataContract serialization.
 */
using ELNOVAN.Common.Management;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
    [DataContract()]
    public class AtEigenschaft : DeleteableBusinessObject
    {


        /// <summary>
        /// A fresh Guid is assigned here so a new instance has a usable key before it is saved.
        /// Rows loaded by the ORM or set by callers replace it through the setter afterwards.
        /// DataContract deserialization does not run this constructor, so a deserialized key comes
        /// from the stream instead.
        /// </summary>
        public AtEigenschaft() : base()
        {
            AtEigenschaftId = Guid.NewGuid();
        }

        [Key]
        [DataMember]
        public Guid AtEigenschaftId
        {
            get
            {
                return atEigenschaftId;
            }
            set
            {
                // Only the key uses the four-argument Set overload with false and an explicit
                // name. The other properties pass a property expression. Keep that split when
                // adding or changing members, because the two overloads are distinct paths in the
                // base class.
                Set(ref atEigenschaftId, value, false, nameof(AtEigenschaftId));
            }
        }

        [DataMember]
        public int Typ
        {
            get
            {
                return typ;
            }
            set
            {
                Set(() => Typ, ref typ, value);
            }
        }

        /// <summary>
        /// GueltigAbJahr and GueltigBisJahr are stored as given; nothing in this class compares the
        /// start year with the end year.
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

        [DataMember]
        public int ElementCode
        {
            get
            {
                return elementCode;
            }
            set
            {
                Set(() => ElementCode, ref elementCode, value);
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
        /// Nullable fields such as this one keep null apart from 0. An unset FunktionsCode reads
        /// null, while an unset Typ or ElementCode reads 0.
        /// </summary>
        [DataMember]
        public int? FunktionsCode
        {
            get
            {
                return funktionsCode;
            }
            set
            {
                Set(() => FunktionsCode, ref funktionsCode, value);
            }
        }

        [DataMember]
        public string KurzText
        {
            get
            {
                return kurzText;
            }
            set
            {
                Set(() => KurzText, ref kurzText, value);
            }
        }

        [DataMember]
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                Set(() => Text, ref text, value);
            }
        }

        [DataMember]
        public string ZusatzText
        {
            get
            {
                return zusatztext;
            }
            set
            {
                Set(() => ZusatzText, ref zusatztext, value);
            }
        }

        [DataMember]
        public int? Wert
        {
            get
            {
                return wert;
            }
            set
            {
                Set(() => Wert, ref wert, value);
            }
        }

        [DataMember]
        public int? Wert2
        {
            get
            {
                return wert2;
            }
            set
            {
                Set(() => Wert2, ref wert2, value);
            }
        }

        /// <summary>
        /// BezugsTyp and BezugsElementCode are plain nullable codes with no navigation property or
        /// foreign key attribute, so this class itself does not tie them to another row.
        /// </summary>
        [DataMember]
        public int? BezugsTyp
        {
            get
            {
                return bezugsTyp;
            }
            set
            {
                Set(() => BezugsTyp, ref bezugsTyp, value);
            }
        }

        [DataMember]
        public int? BezugsElementCode
        {
            get
            {
                return bezugsElementCode;
            }
            set
            {
                Set(() => BezugsElementCode, ref bezugsElementCode, value);
            }
        }

        [DataMember]
        public int? SequenzNummer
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

        /// <summary>
        /// Backing fields keep their type defaults until a setter runs: 0 for ints, and null for
        /// strings and nullable ints.
        /// </summary>
        private Guid atEigenschaftId;
        private int typ;
        private int gueltigAbJahr;
        private int gueltigBisJahr;
        private int elementCode;
        private int sprache;
        private int? funktionsCode;
        private string kurzText;
        private string text;
        private string zusatztext;
        private int? wert;
        private int? wert2;
        private int? bezugsTyp;
        private int? bezugsElementCode;
        private int? sequenzNummer;

    }
}
