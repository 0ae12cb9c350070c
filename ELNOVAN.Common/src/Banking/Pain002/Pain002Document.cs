/*
 * XmlSerializer classes for a pain.002 status report, rooted at Document, with every type bound to
 * the single namespace in Document.Ns. Deserializing builds a tree from the group header and the
 * original group status down through each original payment block to its transactions, their status
 * reasons and their original references. Choice elements land in one Item member whose runtime
 * type, or an ItemElementName value, tells which element was present. Each status enum has a
 * Specified flag that the serializer sets when that element occurred.
 */
using System;
using System.Xml.Serialization;

// XML classes of the Swiss payment status report pain.002.001.03.ch.02 (Swiss Payment Standards), with the
// elements the pain.002 parser reads.
namespace DorsaTo.eBanking.DAL.ISO20022.Pain002
{
    [XmlRoot("Document", Namespace = Ns, IsNullable = false)]
    [XmlType(Namespace = Ns)]
    public class Document
    {
        /// <summary>
        /// The xmlns of the input must equal this string exactly, or XmlSerializer rejects the root
        /// element as not expected.
        /// </summary>
        public const string Ns = "http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd";

        public CustomerPaymentStatusReportV03CH CstmrPmtStsRpt { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class CustomerPaymentStatusReportV03CH
    {
        public GroupHeader36CH GrpHdr { get; set; }

        public OriginalGroupInformation20CH OrgnlGrpInfAndSts { get; set; }

        /// <summary>
        /// XmlElement on the array reads repeated OrgnlPmtInfAndSts elements straight under the
        /// report, with no wrapper element.
        /// </summary>
        [XmlElement("OrgnlPmtInfAndSts")]
        public OriginalPaymentInformation1CH[] OrgnlPmtInfAndSts { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class GroupHeader36CH
    {
        public string MsgId { get; set; }

        public DateTime CreDtTm { get; set; }

        public PartyIdentification32CH InitgPty { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class PartyIdentification32CH
    {
        public string Nm { get; set; }

        public Party6ChoiceCH Id { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class Party6ChoiceCH
    {
        /// <summary>
        /// The element name picks the type: OrgId yields OrganisationIdentification4CH, and PrvtId
        /// yields PersonIdentification5CH.
        /// </summary>
        [XmlElement("OrgId", typeof(OrganisationIdentification4CH))]
        [XmlElement("PrvtId", typeof(PersonIdentification5CH))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class OrganisationIdentification4CH
    {
        public string BICOrBEI { get; set; }

        [XmlElement("Othr")]
        public GenericIdentification[] Othr { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class PersonIdentification5CH
    {
        [XmlElement("Othr")]
        public GenericIdentification[] Othr { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class GenericIdentification
    {
        public string Id { get; set; }

        /// <summary>
        /// ToString returns Id, so an Othr entry prints as its identifier.
        /// </summary>
        public override string ToString()
        {
            return Id;
        }
    }

    [XmlType(Namespace = Document.Ns)]
    public class OriginalGroupInformation20CH
    {
        public string OrgnlMsgId { get; set; }

        public string OrgnlMsgNmId { get; set; }

        /// <summary>
        /// An absent GrpSts reads as ACTC, the enum's first value, so only GrpStsSpecified being
        /// false shows that it was missing.
        /// </summary>
        public TransactionGroupStatus3Code GrpSts { get; set; }

        [XmlIgnore]
        public bool GrpStsSpecified { get; set; }

        [XmlElement("StsRsnInf")]
        public StatusReasonInformation8CH[] StsRsnInf { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class OriginalPaymentInformation1CH
    {
        public string OrgnlPmtInfId { get; set; }

        /// <summary>
        /// Same pattern: check PmtInfStsSpecified before trusting PmtInfSts.
        /// </summary>
        public TransactionGroupStatus3Code PmtInfSts { get; set; }

        [XmlIgnore]
        public bool PmtInfStsSpecified { get; set; }

        [XmlElement("StsRsnInf")]
        public StatusReasonInformation8CH[] StsRsnInf { get; set; }

        [XmlElement("TxInfAndSts")]
        public PaymentTransactionInformation25CH[] TxInfAndSts { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class PaymentTransactionInformation25CH
    {
        public string OrgnlInstrId { get; set; }

        public string OrgnlEndToEndId { get; set; }

        /// <summary>
        /// The individual status enum has no RCVD or PART, so a TxSts with either value makes
        /// deserialization fail; an absent TxSts reads as ACTC with TxStsSpecified false.
        /// </summary>
        public TransactionIndividualStatus3CodeCH TxSts { get; set; }

        [XmlIgnore]
        public bool TxStsSpecified { get; set; }

        [XmlElement("StsRsnInf")]
        public StatusReasonInformation8CH[] StsRsnInf { get; set; }

        public OriginalTransactionReference13CH OrgnlTxRef { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class StatusReasonInformation8CH
    {
        public StatusReason6ChoiceCH Rsn { get; set; }

        [XmlElement("AddtlInf")]
        public string[] AddtlInf { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class StatusReason6ChoiceCH
    {
        /// <summary>
        /// Cd and Prtry both deserialize into the string Item; XmlChoiceIdentifier stores which one
        /// occurred in ItemElementName, which keeps a code and a proprietary reason with equal text
        /// apart.
        /// </summary>
        [XmlElement("Cd", typeof(string))]
        [XmlElement("Prtry", typeof(string))]
        [XmlChoiceIdentifier("ItemElementName")]
        public string Item { get; set; }

        [XmlIgnore]
        public StatusReasonChoiceType ItemElementName { get; set; }
    }

    /// <summary>
    /// The member names must equal the element names Cd and Prtry for the choice mapping to work;
    /// IncludeInSchema false keeps this helper enum out of schema export.
    /// </summary>
    [XmlType(Namespace = Document.Ns, IncludeInSchema = false)]
    public enum StatusReasonChoiceType
    {
        Cd,
        Prtry
    }

    [XmlType(Namespace = Document.Ns)]
    public class OriginalTransactionReference13CH
    {
        public RemittanceInformation5CH RmtInf { get; set; }

        public CashAccount16CH CdtrAcct { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class RemittanceInformation5CH
    {
        [XmlElement("Ustrd")]
        public string[] Ustrd { get; set; }

        [XmlElement("Strd")]
        public StructuredRemittanceInformation7[] Strd { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class StructuredRemittanceInformation7
    {
        public CreditorReferenceInformation2 CdtrRefInf { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class CreditorReferenceInformation2
    {
        public string Ref { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class CashAccount16CH
    {
        public AccountIdentification4ChoiceCH Id { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public class AccountIdentification4ChoiceCH
    {
        /// <summary>
        /// An IBAN arrives as a string and an Othr as a GenericIdentification, so the runtime type
        /// of Item shows which account form was sent.
        /// </summary>
        [XmlElement("IBAN", typeof(string))]
        [XmlElement("Othr", typeof(GenericIdentification))]
        public object Item { get; set; }
    }

    [XmlType(Namespace = Document.Ns)]
    public enum TransactionGroupStatus3Code
    {
        ACTC,
        RCVD,
        PART,
        RJCT,
        PDNG,
        ACCP,
        ACSP,
        ACSC,
        ACWC
    }

    [XmlType(Namespace = Document.Ns)]
    public enum TransactionIndividualStatus3CodeCH
    {
        ACTC,
        ACCP,
        ACSP,
        ACSC,
        ACWC,
        PDNG,
        RJCT
    }
}
