/*
 * Maps one Taltanor VAT code (number, German and French descriptions, rate, net/gross flag) to a
 * JalleroTwin VAT code, and turns lists of these mappings into XML and back. A static list of
 * JalleroTwin codes is shared by all instances and backs the lookups in Init,
 * JalleroTwinMwstDescription and AllActiveVatCodes, so their results depend on what was last
 * assigned to VatCodes. An instance built from XML holds only the JalleroTwin code string. Init
 * resolves that string to a Mehrwertsteuer object and then subscribes to PropertyChanged, so that
 * choosing another object writes its Code back and refreshes the derived display strings.
 */
using ELNOVAN.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ELNOVAN.Common.Taltanor
{
    [DataContract]
    public class MwstCodeZuordnung : BindableBase
    {
        private string taltanorMwst;
        private string taltanorMwstDescriptionDe;
        private string taltanorMwstDescriptionFr;
        private decimal taltanorMwstSatz;
        private bool taltanorMwstNetto;
        private string taltanorMwstNr;
        private string jalleroTwinMwstNr;
        private string jalleroTwinMwstKonten;
        private Mehrwertsteuer jalleroTwinMwst;
        private string sprache;
        /// <summary>
        /// Starts as an empty list and can only be replaced through the VatCodes setter, which
        /// rejects null, so it is never null.
        /// </summary>
        private static List<Mehrwertsteuer> vatCodes = new List<Mehrwertsteuer>();

        /// <summary>
        /// A single shared "none" entry with code "-"; AllActiveVatCodes overwrites its Description
        /// on every read, so all returned lists start with this same object.
        /// </summary>
        private static Mehrwertsteuer mwst = new Mehrwertsteuer
        {
            Code = "-",
            Description = "Keine",
        };

        public MwstCodeZuordnung()
        {
        }

        /// <summary>
        /// The jalleroTwinMwst argument is a code string stored in JalleroTwinMwstNr; the
        /// JalleroTwinMwst object stays null until Init runs. TaltanorMwstNr is not set here.
        /// </summary>
        public MwstCodeZuordnung(string taltanorMwst, string taltanorMwstDescriptionDe, string taltanorMwstDescriptionFr, decimal taltanorMwstSatz, bool taltanorMwstNetto, string jalleroTwinMwst, string jalleroTwinMwstKonten, string sprache)
        {
            this.TaltanorMwst = taltanorMwst;
            this.TaltanorMwstDescriptionDe = taltanorMwstDescriptionDe;
            this.TaltanorMwstDescriptionFr = taltanorMwstDescriptionFr;
            this.TaltanorMwstSatz = taltanorMwstSatz;
            this.TaltanorMwstNetto = taltanorMwstNetto;
            this.JalleroTwinMwstNr = jalleroTwinMwst;
            this.JalleroTwinMwstKonten = jalleroTwinMwstKonten;
            this.Sprache = sprache;
        }

        public static List<Mehrwertsteuer> VatCodes
        {
            get { return vatCodes; }
            set
            {
                // A null assignment is ignored and the previous list is kept.
                if (value != null)
                {
                    vatCodes = value;
                }
            }
        }

        /// <summary>
        /// Builds a new list on each read, with the "none" entry first and then the codes whose
        /// Aktiv is true, in VatCodes order; for VatCodes A (active), B (inactive), C (active) the
        /// result is "-", A, C.
        /// </summary>
        public static List<Mehrwertsteuer> AllActiveVatCodes
        {
            get
            {
                // Keine-Eintrag
                mwst.Description = Localization.TaltanorLocalization.NoVat;
                List<Mehrwertsteuer> result = new List<Mehrwertsteuer> { mwst };
                if (vatCodes != null)
                {
                    result.AddRange(vatCodes?.FindAll(v => v.Aktiv));
                }
                return result;
            }
        }

        [DataMember]
        public string TaltanorMwst
        {
            get { return this.taltanorMwst; }
            set
            {
                Set(() => TaltanorMwst, ref taltanorMwst, value);
            }
        }

        [DataMember]
        public string TaltanorMwstDescriptionDe
        {
            get { return this.taltanorMwstDescriptionDe; }
            set
            {
                Set(() => TaltanorMwstDescriptionDe, ref taltanorMwstDescriptionDe, value);
            }
        }

        [DataMember]
        public string TaltanorMwstDescriptionFr
        {
            get { return this.taltanorMwstDescriptionFr; }
            set
            {
                Set(() => TaltanorMwstDescriptionFr, ref taltanorMwstDescriptionFr, value);
            }
        }

        public string TaltanorMwstDescription
        {
            get
            {
                // Null, empty or any value containing "de", such as "de-CH", selects German;
                // anything else, such as "fr-CH" or "it", falls back to French.
                if (string.IsNullOrEmpty(Sprache) || Sprache.Contains("de"))
                {
                    return TaltanorMwstDescriptionDe;
                }
                return TaltanorMwstDescriptionFr;
            }
        }

        [DataMember]
        public decimal TaltanorMwstSatz
        {
            get { return this.taltanorMwstSatz; }
            set
            {
                Set(() => TaltanorMwstSatz, ref taltanorMwstSatz, value);
            }
        }

        [DataMember]
        public bool TaltanorMwstNetto
        {
            get { return this.taltanorMwstNetto; }
            set
            {
                Set(() => TaltanorMwstNetto, ref taltanorMwstNetto, value);
            }
        }

        [DataMember]
        public string TaltanorMwstNr
        {
            get { return this.taltanorMwstNr; }
            set
            {
                Set(() => TaltanorMwstNr, ref taltanorMwstNr, value);
            }
        }

        private string TaltanorBruttoNetto
        {
            get
            {
                if (TaltanorMwstNetto == true)
                {
                    return Localization.ManagementLocalization.VatNetto;
                }

                return Localization.ManagementLocalization.VatBrutto;
            }
        }

        [DataMember]
        public string JalleroTwinMwstNr
        {
            get { return this.jalleroTwinMwstNr; }
            set
            {
                Set(() => JalleroTwinMwstNr, ref jalleroTwinMwstNr, value);
            }
        }

        [DataMember]
        public string JalleroTwinMwstKonten
        {
            get { return this.jalleroTwinMwstKonten; }
            set
            {
                Set(() => JalleroTwinMwstKonten, ref jalleroTwinMwstKonten, value);
            }
        }

        public Mehrwertsteuer JalleroTwinMwst
        {
            get { return jalleroTwinMwst; }
            set { Set(() => JalleroTwinMwst, ref jalleroTwinMwst, value); }
        }

        /// <summary>
        /// Looks the code up in VatCodes on every read, independently of the JalleroTwinMwst
        /// object. It returns null when no code is set, the localized no-VAT text when the code is
        /// not in the list, and otherwise "Description (rate%) BruttoNetto".
        /// </summary>
        public string JalleroTwinMwstDescription
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(JalleroTwinMwstNr))
                {
                    Mehrwertsteuer mwst = VatCodes.Find(v => v.Code == JalleroTwinMwstNr);
                    if (mwst != null)
                    {
                        return $"{mwst.Description} ({mwst.Satz.ToString()}%) {mwst.BruttoNetto}";
                    }
                    else
                    {
                        return Localization.TaltanorLocalization.NoVat;
                    }
                }
                return null;
            }
        }

        [DataMember]
        public string Sprache
        {
            get { return this.sprache; }
            set { Set(() => Sprache, ref sprache, value); }
        }

        public string TaltanorMwstDisplayName
        {
            // For number "2", a German description "Normalsatz", rate 7.7 and net set, this gives
            // "2 Normalsatz (7.7%)" followed by the localized net label; the rate is formatted
            // with the current culture.
            get { return $"{TaltanorMwstNr} {TaltanorMwstDescription} ({TaltanorMwstSatz.ToString()}%) {TaltanorBruttoNetto}"; }
        }

        public string JalleroTwinMwstDisplayName
        {
            get
            {
                if (JalleroTwinMwst != null)
                {
                    return $"{JalleroTwinMwst.Code} - {JalleroTwinMwst.Description} ({JalleroTwinMwst.Satz}%) {JalleroTwinMwst.BruttoNetto}";
                }
                // Empty until JalleroTwinMwst has been resolved, for example by Init.
                return string.Empty;
            }
        }

        public void Init()
        {
            // The lookup runs before the handler is attached, so this assignment does not pass
            // through OnPropertyChanged and does not write the number back. An unknown code leaves
            // the object null but keeps JalleroTwinMwstNr.
            JalleroTwinMwst = (!string.IsNullOrWhiteSpace(JalleroTwinMwstNr) && VatCodes != null) ? VatCodes.Find(v => v.Code == JalleroTwinMwstNr) : null;
            this.PropertyChanged += OnPropertyChanged;
        }

        public static string ConvertToXml(List<MwstCodeZuordnung> entries, bool writeStartElement = true)
        {
            var sb = new StringBuilder();
            // Without the start element the XML declaration is omitted, so the result can be
            // embedded in another document.
            using (var writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = !writeStartElement }))
            {
                if (writeStartElement)
                {
                    writer.WriteStartDocument();
                }

                ConvertToXml(entries, writer);

                // Closes the MwstZuordnung root that the overload opens but leaves open.
                writer.WriteEndElement();

                if (writeStartElement)
                {
                    writer.WriteEndDocument();
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens the MwstZuordnung root and writes one TaltanorMwst element with seven children per
        /// entry. TaltanorMwstNr is not written. The rate uses current-culture formatting and the
        /// net flag is written as "True" or "False". The caller must close the root.
        /// </summary>
        public static void ConvertToXml(List<MwstCodeZuordnung> entries, XmlWriter writer)
        {
            writer.WriteStartElement("MwstZuordnung");

            foreach (var v in entries)
            {
                writer.WriteStartElement("TaltanorMwst");
                writer.WriteElementString("TaltanorMwst", v.TaltanorMwst);
                writer.WriteElementString("TaltanorMwstDe", v.TaltanorMwstDescriptionDe);
                writer.WriteElementString("TaltanorMwstFr", v.TaltanorMwstDescriptionFr);
                writer.WriteElementString("TaltanorMwstSatz", v.TaltanorMwstSatz.ToString());
                writer.WriteElementString("TaltanorMwstNetto", v.TaltanorMwstNetto.ToString());
                writer.WriteElementString("JalleroTwinMwst", v.JalleroTwinMwstNr);
                writer.WriteElementString("JalleroTwinMwstKonten", v.JalleroTwinMwstKonten);
                writer.WriteEndElement();
            }
        }

        public static List<MwstCodeZuordnung> ConvertXmlToMwstCodeZuordnungList(SecurityUser securityUser, string xml, string selectNodes = "/MwstZuordnung/TaltanorMwst")
        {
            List<MwstCodeZuordnung> result = new List<MwstCodeZuordnung>();

            var xmlDoc = new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the input are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xml);

            // The default path matches the layout that ConvertToXml writes; other paths can select
            // the same element shape elsewhere in a larger document.
            foreach (XmlNode node in xmlDoc.SelectNodes(selectNodes))
            {
                string taltanorMwst = GetString(node, "TaltanorMwst");
                string taltanorMwstDe = GetString(node, "TaltanorMwstDe");
                string taltanorMwstFr = GetString(node, "TaltanorMwstFr");
                decimal taltanorMwstSatz = GetString(node, "TaltanorMwstSatz").GetDecimal();
                // Only "False", in any case, gives false; "false" gives false, while "True", an
                // empty value or any other text gives true.
                bool taltanorMwstNetto = string.Compare(GetString(node, "TaltanorMwstNetto"), "False", true) != 0;
                string jalleroTwinMwst = GetString(node, "JalleroTwinMwst");
                string jalleroTwinMwstKonten = GetString(node, "JalleroTwinMwstKonten");

                // Every mapping receives the user's language, which later selects its German or
                // French description.
                result.Add(new MwstCodeZuordnung(taltanorMwst, taltanorMwstDe, taltanorMwstFr, taltanorMwstSatz, taltanorMwstNetto, jalleroTwinMwst, jalleroTwinMwstKonten, securityUser.Language));
            }

            return result;
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Relays changes of stored values to the read-only properties derived from them, so
            // that bound views refresh.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => TaltanorMwstNr))
            {
                OnPropertyChanged(GetPropertyName(() => TaltanorMwstDescription));
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => JalleroTwinMwstNr))
            {
                OnPropertyChanged(GetPropertyName(() => JalleroTwinMwstDisplayName));
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => JalleroTwinMwst))
            {
                // Keeps the stored code in step with the chosen object; choosing null clears the
                // code.
                JalleroTwinMwstNr = JalleroTwinMwst != null ? JalleroTwinMwst.Code : null;
                OnPropertyChanged(GetPropertyName(() => JalleroTwinMwstDisplayName));
            }
        }

        private static string GetString(XmlNode node, string elementName)
        {
            // Reads the text of the first matching child. A missing child makes SelectSingleNode
            // return null, and reading InnerText then throws a NullReferenceException, which stops
            // the whole parse.
            return node.SelectSingleNode(elementName).InnerText;
        }
    }
}
