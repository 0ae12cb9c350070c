namespace ELNOVAN.Common.Banking.Camt053
{
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:iso:std:iso:20022:tech:xsd:camt.053.001.04", IncludeInSchema=false)]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    public enum ItemChoiceType3 {
        
        Cd,
        
        Prtry,
    }
}
