/*
 * Deserializes the localized countries XML string into an array of Country objects under a
 * "dataroot" root with repeated "Ländercodes" elements.
 */
using System.IO;
using System.Xml.Serialization;

using ELNOVAN.UI.Banking.Localization;

namespace ELNOVAN.UI.Banking.Model
{
    [XmlRoot("dataroot")]
    public class CountryDataRoot
    {
        private Country[] countries;

        [XmlElement("Ländercodes")]
        public Country[] Countries
        {
            get => countries;
            set => countries = value;
        }

        public static Country[] GetAllCountries()
        {
            var serializer = new XmlSerializer(typeof(CountryDataRoot));
            // Each call builds a new serializer and parses the whole string again, so callers that
            // need the list often should keep the result.
            var countryDataRoot = (CountryDataRoot)serializer.Deserialize(new StringReader(BankingLocalization.Countries));
            return countryDataRoot.Countries;
        }
    }
}
