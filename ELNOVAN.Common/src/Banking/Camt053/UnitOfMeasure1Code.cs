namespace ELNOVAN.Common.Banking.Camt053
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:camt.053.001.04")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum UnitOfMeasure1Code {
        
        PIEC,

        TONS,

        FOOT,

        GBGA,

        USGA,

        GRAM,

        INCH,

        KILO,

        PUND,

        METR,

        CMET,

        MMET,

        LITR,

        CELI,

        MILI,

        GBOU,

        USOU,

        GBQA,

        USQA,

        GBPI,

        USPI,

        MILE,

        KMET,

        YARD,

        SQKI,

        HECT,

        ARES,

        SMET,

        SCMT,

        SMIL,

        SQMI,

        SQYA,

        SQFO,

        SQIN,

        ACRE,
    }
}
