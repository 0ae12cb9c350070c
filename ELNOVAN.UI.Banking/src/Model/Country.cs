/*
 * A country read from XML, carrying a code and German, French and Italian names. DisplayName picks
 * one of these names from the language of the current security user.
 */
using System.Xml.Serialization;

using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Banking.Model
{
    public class Country
    {
        private string countryCode;
        private string germanName;
        private string frenchName;
        private string italianName;

        /// <summary>
        /// The element names are fixed by the XML source and must match its tags exactly, or the
        /// values stay null after deserialization.
        /// </summary>
        [XmlElement("Landescode")]
        public string CountryCode
        {
            get => countryCode;
            set => countryCode = value;
        }

        [XmlElement("Deutsch")]
        public string GermanName
        {
            get => germanName;
            set => germanName = value;
        }

        [XmlElement("Französisch")]
        public string FrenchName
        {
            get => frenchName;
            set => frenchName = value;
        }

        [XmlElement("Italienisch")]
        public string ItalianName
        {
            get => italianName;
            set => italianName = value;
        }

        public string DisplayName
        {
            get
            {
                // A blank language or any language string containing "de" falls back to German.
                // The checks are plain substring tests run in this order, so "fr-CH" gives
                // FrenchName, "it" gives ItalianName, and "en-US" matches none and returns null.
                if (string.IsNullOrWhiteSpace(SecurityUserCache.Current.Language) || SecurityUserCache.Current.Language.Contains("de"))
                {
                    return GermanName;
                }

                if (SecurityUserCache.Current.Language.Contains("fr"))
                {
                    return FrenchName;
                }

                if (SecurityUserCache.Current.Language.Contains("it"))
                {
                    return ItalianName;
                }

                return null;
            }
        }
    }
}
