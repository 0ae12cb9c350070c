/*
 * Describes one file picked up for import. It holds the file name, its origin path, whether it
 * came out of a zip, its text content and a validity flag. All of these are set by the constructor
 * and stay writable afterwards.
 */
namespace ELNOVAN.UI.Taltanor.Model
{
    public class ImportFakturaFileItem
    {
        public ImportFakturaFileItem(string fakturaFile, string fakturaOriginPathFile, bool isZip, string fakturaContent, bool isValidFaktura)
        {
            FakturaFile = fakturaFile;
            FakturaOriginPathFile = fakturaOriginPathFile;
            IsZip = isZip;
            FakturaContent = fakturaContent;
            IsValidFaktura = isValidFaktura;
        }

        public string FakturaFile { get; set; }
        public string FakturaOriginPathFile { get; set; }
        public bool IsZip { get; set; }
        public string FakturaContent { get; set; }
        public bool IsValidFaktura { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays 0 until a caller assigns it.
        /// </summary>
        public int ItemIndex { get; set; }
    }
}
