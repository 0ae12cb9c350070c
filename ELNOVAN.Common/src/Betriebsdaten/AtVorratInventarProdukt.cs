/*
 * Models one stock and inventory product entry as a persistable, serializable entity. It has a
 * generated Guid key, a level (Ebene), its own Node and a ParentNode string, a code and product
 * number, a name, and accounting strings. It also holds its own validity years and language, plus
 * nullable parent-side counterparts of those three. Each property wraps a private field and writes
 * through the base class Set helper. The key, Ebene and Code use the overload with an explicit
 * name and a false flag; every other property uses the expression form.
 */
using ELNOVAN.Common.Management;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
    [DataContract()]
    public class AtVorratInventarProdukt : DeleteableBusinessObject
    {


        /// <summary>
        /// Creates a fresh Guid key for each new object. Stored or set values replace it through
        /// the setter, and DataContract deserialization takes it from the stream without running
        /// this constructor.
        /// </summary>
        public AtVorratInventarProdukt() : base()
        {
            VorratInventarProduktId = Guid.NewGuid();
        }

        [Key]
        [DataMember]
        public Guid VorratInventarProduktId
        {
            get
            {
                return vorratInventarProduktId;
            }
            set
            {
                Set(ref vorratInventarProduktId, value, false, nameof(VorratInventarProduktId));
            }
        }

        /// <summary>
        /// Ebene, like Code, shares the key's Set overload with false. Switching it to the
        /// expression form would send its writes down the other base class path.
        /// </summary>
        [DataMember]
        public int Ebene
        {
            get
            {
                return ebene;
            }
            set
            {
                Set(ref ebene, value, false, nameof(Ebene));
            }
        }

        /// <summary>
        /// ParentNode is a plain string, not a foreign key or navigation property. Links between
        /// rows are therefore only as consistent as the strings written into Node and ParentNode.
        /// </summary>
        [DataMember]
        public string ParentNode
        {
            get
            {
                return parentnode;
            }
            set
            {
                Set(() => ParentNode, ref parentnode, value);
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
                Set(ref code, value, false, nameof(Code));
            }
        }

        [DataMember]
        public string Node
        {
            get
            {
                return node;
            }
            set
            {
                Set(() => Node, ref node, value);
            }
        }

        [DataMember]
        public int ProductNumber
        {
            get
            {
                return productNumber;
            }
            set
            {
                Set(() => ProductNumber, ref productNumber, value);
            }
        }

        [DataMember]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                Set(() => Name, ref name, value);
            }
        }

        /// <summary>
        /// The accounting strings have no length attribute here, unlike the same-named fields in
        /// AtTierart, so neither validation nor the model caps them.
        /// </summary>
        [DataMember]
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
        public string KostenTraeger
        {
            get
            {
                return kostenTraeger;
            }
            set
            {
                Set(() => KostenTraeger, ref kostenTraeger, value);
            }
        }

        /// <summary>
        /// The entry's own validity years and language are non-nullable ints, so they read 0 when
        /// unset and are stored without any ordering check.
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
        /// The Parent-suffixed year and language fields are nullable, so a row may leave them null,
        /// while its own GueltigAbJahr, GueltigBisJahr and Sprache always hold a number. The class
        /// does not copy values between the two sets.
        /// </summary>
        [DataMember]
        public int? GueltigAbJahrParent
        {
            get
            {
                return gueltigAbJahrParent;
            }
            set
            {
                Set(() => GueltigAbJahrParent, ref gueltigAbJahrParent, value);
            }
        }

        [DataMember]
        public int? GueltigBisJahrParent
        {
            get
            {
                return gueltigBisJahrParent;
            }
            set
            {
                Set(() => GueltigBisJahrParent, ref gueltigBisJahrParent, value);
            }
        }

        [DataMember]
        public int? SpracheParent
        {
            get
            {
                return spracheParent;
            }
            set
            {
                Set(() => SpracheParent, ref spracheParent, value);
            }
        }

        /// <summary>
        /// Backing fields start at type defaults: null for the strings and Parent-suffixed ints,
        /// and 0 for the other ints.
        /// </summary>
        private Guid vorratInventarProduktId;
        private int ebene;
        private string parentnode;
        private int code;
        private string node;
        private int productNumber;
        private string name;
        private string bilanzkonto;
        private string gegenkonto;
        private string kostenTraeger;
        private int gueltigAbJahr;
        private int gueltigBisJahr;
        private int sprache;
        private int? gueltigAbJahrParent;
        private int? gueltigBisJahrParent;
        private int? spracheParent;

    }
}
