namespace ELNOVAN.Common.Banking.Camt053
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:camt.053.001.04")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum TaxRecordPeriod1Code {
        
        MM01,

        MM02,

        MM03,

        MM04,

        MM05,

        MM06,

        MM07,

        MM08,

        MM09,

        MM10,

        MM11,

        MM12,

        QTR1,

        QTR2,

        QTR3,

        QTR4,

        HLF1,

        HLF2,
    }
}
