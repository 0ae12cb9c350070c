/*
 * A bindable, data-contract record that maps an article number and its German and French
 * descriptions to expense and revenue ledger and cost accounts, plus a counter, a changed flag and
 * a language. Static methods turn a list of entries into XML with short element names and read
 * such XML back, taking the language from the SecurityUser passed in. The language itself is never
 * written to the XML. Once AttachPropertyChanged has been called, editing any of the four account
 * properties sets Mutiert to true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using ELNOVAN.Common;

namespace ELNOVAN.Common.Taltanor
{
    [Serializable]
    [DataContract]
    public class UmkontierungsschemaEntry : BindableBase
    {
        /// <summary>
        /// Backing fields for the public properties. Every property setter writes its field through
        /// the base class's Set, passing a lambda that names the property.
        /// </summary>
        private int taltanorArtikelNummer;
        private string taltanorArtikelBezeichnungDeutsch;
        private string taltanorArtikelBezeichnungFranzoesisch;
        private string sprache;
        private string aufwandSachkonto;
        private string aufwandKostenkonto;
        private string ertragSachkonto;
        private string ertragKostenkonto;
        private int zaehler;
        private bool mutiert;


        /// <summary>
        /// Leaves every field at its default: 0, null or false.
        /// </summary>
        public UmkontierungsschemaEntry()
        {
        }

        /// <summary>
        /// Assigns through the property setters. The change handler can only be attached after
        /// construction, so these assignments never set Mutiert on their own.
        /// </summary>
        public UmkontierungsschemaEntry(int taltanorArtikelNummer, string taltanorArtikelBezeichnungDeutsch, string taltanorArtikelBezeichnungFranzoesisch, string aufwandSachkonto, string aufwandKostenkonto, string ertragSachkonto, string ertragKostenkonto, int zaehler, bool mutiert, string sprache)
        {
            TaltanorArtikelNummer = taltanorArtikelNummer;
            TaltanorArtikelBezeichnungDeutsch = taltanorArtikelBezeichnungDeutsch;
            TaltanorArtikelBezeichnungFranzoesisch = taltanorArtikelBezeichnungFranzoesisch;
            AufwandSachkonto = aufwandSachkonto;
            AufwandKostenkonto = aufwandKostenkonto;
            ErtragSachkonto = ertragSachkonto;
            ErtragKostenkonto = ertragKostenkonto;
            Zaehler = zaehler;
            Mutiert = mutiert;
            Sprache = sprache;
        }

        [DataMember]
        public int TaltanorArtikelNummer
        {
            get { return taltanorArtikelNummer; }
            set { Set(() => TaltanorArtikelNummer, ref taltanorArtikelNummer, value); }
        }

        [DataMember]
        public string TaltanorArtikelBezeichnungDeutsch
        {
            get { return taltanorArtikelBezeichnungDeutsch; }
            set { Set(() => TaltanorArtikelBezeichnungDeutsch, ref taltanorArtikelBezeichnungDeutsch, value); }
        }

        [DataMember]
        public string TaltanorArtikelBezeichnungFranzoesisch
        {
            get { return taltanorArtikelBezeichnungFranzoesisch; }
            set { Set(() => TaltanorArtikelBezeichnungFranzoesisch, ref taltanorArtikelBezeichnungFranzoesisch, value); }
        }

        public string TaltanorArtikelBezeichnung
        {
            // German is used when Sprache is null or empty, or contains "de" anywhere, compared
            // case-sensitively. So "de-CH" gives German, while "fr-CH" or "DE" give French. This
            // property has no DataMember attribute, so it is not serialized.
            get { return string.IsNullOrEmpty(Sprache) || Sprache.Contains("de") ? taltanorArtikelBezeichnungDeutsch : taltanorArtikelBezeichnungFranzoesisch; }
        }

        [DataMember]
        public string AufwandSachkonto
        {
            get { return aufwandSachkonto; }
            set { Set(() => AufwandSachkonto, ref aufwandSachkonto, value); }
        }

        [DataMember]
        public string AufwandKostenkonto
        {
            get { return aufwandKostenkonto; }
            set { Set(() => AufwandKostenkonto, ref aufwandKostenkonto, value); }
        }

        [DataMember]
        public string ErtragSachkonto
        {
            get { return ertragSachkonto; }
            set { Set(() => ErtragSachkonto, ref ertragSachkonto, value); }
        }

        [DataMember]
        public string ErtragKostenkonto
        {
            get { return ertragKostenkonto; }
            set { Set(() => ErtragKostenkonto, ref ertragKostenkonto, value); }
        }

        [DataMember]
        public int Zaehler
        {
            get { return zaehler; }
            set { Set(() => Zaehler, ref zaehler, value); }
        }

        [DataMember]
        public bool Mutiert
        {
            get { return mutiert; }
            set { Set(() => Mutiert, ref mutiert, value); }
        }

        [DataMember]
        public string Sprache
        {
            get { return sprache; }
            set { Set(() => Sprache, ref sprache, value); }
        }

        /// <summary>
        /// When writeStartElement is true, the entries are wrapped in start- and end-document
        /// calls. The text is read only after the writer is disposed, which flushes it into the
        /// StringBuilder.
        /// </summary>
        public static string ConvertToXml(List<UmkontierungsschemaEntry> entries, bool writeStartElement = true)
        {
            var stringBuilder = new StringBuilder();
            using (var xmlWriter = XmlWriter.Create(stringBuilder))
            {
                if (writeStartElement)
                {
                    xmlWriter.WriteStartDocument();
                }

                ConvertToXml(entries, xmlWriter);

                if (writeStartElement)
                {
                    xmlWriter.WriteEndDocument();
                }
            }

            return stringBuilder.ToString();
        }

        public static void ConvertToXml(List<UmkontierungsschemaEntry> entries, XmlWriter writer)
        {
            // Writes one root element with one child per entry, so an empty list gives an empty
            // root. The element names must match those read in
            // ConvertXmlToUmkontierungsschemaEntries.
            writer.WriteStartElement("ArtikelKontierungen");
            foreach (var entry in entries)
            {
                writer.WriteStartElement("ArtikelKontierung");

                writer.WriteElementString("AGN", entry.TaltanorArtikelNummer.ToString());
                writer.WriteElementString("Bez", entry.TaltanorArtikelBezeichnungDeutsch);
                writer.WriteElementString("Des", entry.TaltanorArtikelBezeichnungFranzoesisch);
                writer.WriteElementString("ASkto", entry.AufwandSachkonto);
                writer.WriteElementString("AKkto", entry.AufwandKostenkonto);
                writer.WriteElementString("ESkto", entry.ErtragSachkonto);
                writer.WriteElementString("EKkto", entry.ErtragKostenkonto);
                writer.WriteElementString("Zae", entry.Zaehler.ToString());
                // A bool's ToString gives "True" or "False", which bool.TryParse reads back.
                writer.WriteElementString("Mut", entry.Mutiert.ToString());
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
        }

        /// <summary>
        /// Selects nodes with the given XPath, whose default matches the layout ConvertToXml
        /// writes, and reads each field from a child element of the same name.
        /// </summary>
        public static List<UmkontierungsschemaEntry> ConvertXmlToUmkontierungsschemaEntries(SecurityUser securityUser, string xml, string selectNodes = "/ArtikelKontierungen/ArtikelKontierung")
        {
            var listEntries = new List<UmkontierungsschemaEntry>();

            var xmlDocument = new XmlDocument();
            xmlDocument.LoadXml(xml);

            foreach (XmlNode xmlNode in xmlDocument.SelectNodes(selectNodes))
            {
                var idString = GetString(xmlNode, "AGN");
                var idValue = 0;

                // A missing number or one that does not parse leaves idValue at 0, because
                // TryParse sets its out value to 0 on failure.
                int.TryParse(idString, out idValue);

                var aufwandSachkonto = GetString(xmlNode, "ASkto");
                var aufwandKosenkonto = GetString(xmlNode, "AKkto");
                var bezeichnungDeutsch = GetString(xmlNode, "Bez");
                var bezeichnungFranzoesisch = GetString(xmlNode, "Des");
                var ertragSachkonto = GetString(xmlNode, "ESkto");

                var ertragKostenkonto = GetString(xmlNode, "EKkto");

                var zaehlerString = GetString(xmlNode, "Zae");
                var zaehlerValue = 0;
                int.TryParse(zaehlerString, out zaehlerValue);

                var mutiert = GetString(xmlNode, "Mut");
                var mutiertValue = false;
                // bool.TryParse accepts "True" or "False" in any case; any other text leaves the
                // flag false.
                bool.TryParse(mutiert, out mutiertValue);

                // The constructor takes the four account strings by position, so their order here
                // must stay in step with its parameter list. The language comes from securityUser,
                // not from the XML.
                listEntries.Add(new UmkontierungsschemaEntry(idValue, bezeichnungDeutsch, bezeichnungFranzoesisch, aufwandSachkonto, aufwandKosenkonto, ertragSachkonto, ertragKostenkonto, zaehlerValue, mutiertValue, securityUser.Language));
            }

            return listEntries;
        }

        /// <summary>
        /// Calling this more than once subscribes the handler again, which is harmless because it
        /// only sets a flag to true. Entries built from XML are not attached by this class.
        /// </summary>
        public void AttachPropertyChanged()
        {
            PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only the four account properties count. Changes to the descriptions, counter or
            // language leave Mutiert as it is, and if setting Mutiert raises the event again, its
            // name matches none of the four.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => AufwandKostenkonto)
                || propertyChangedEventArgs.PropertyName == GetPropertyName(() => AufwandSachkonto)
                || propertyChangedEventArgs.PropertyName == GetPropertyName(() => ErtragKostenkonto)
                || propertyChangedEventArgs.PropertyName == GetPropertyName(() => ErtragSachkonto))
            {
                Mutiert = true;
            }
        }

        /// <summary>
        /// Every field element must be present: SelectSingleNode returns null for a missing
        /// element, and reading InnerText on null then throws.
        /// </summary>
        private static string GetString(XmlNode node, string elementName)
        {
            var xmlNode = node.SelectSingleNode(elementName);
            return xmlNode.InnerText;
        }
    }
}
