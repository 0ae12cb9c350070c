using System.Collections.Generic;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Taltanor;

namespace ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog
{
    /// <summary>
    /// The text of a Taltanor settings file: the first line holds the rebooking scheme, the second
    /// the VAT code mapping, each a compressed list (Zip.CompressList) or empty. The bundled defaults
    /// are such a text with the first line alone.
    /// </summary>
    public static class TaltanorSettingsFile
    {
        public static string Write(List<UmkontierungsschemaEntry> umkontierungsschema, List<MwstCodeZuordnung> mwstCodeZuordnung)
        {
            return (umkontierungsschema == null ? string.Empty : Zip.CompressList(umkontierungsschema)) + "\n"
                + (mwstCodeZuordnung == null ? string.Empty : Zip.CompressList(mwstCodeZuordnung)) + "\n";
        }

        public static List<UmkontierungsschemaEntry> ReadUmkontierungsschema(string text)
        {
            string line = Line(text, 0);
            return string.IsNullOrEmpty(line) ? null : Zip.DecompressList<UmkontierungsschemaEntry>(line);
        }

        public static List<MwstCodeZuordnung> ReadMwstCodeZuordnung(string text)
        {
            string line = Line(text, 1);
            return string.IsNullOrEmpty(line) ? null : Zip.DecompressList<MwstCodeZuordnung>(line);
        }

        private static string Line(string text, int index)
        {
            string[] lines = (text ?? string.Empty).Replace("\r", string.Empty).Split('\n');
            return index < lines.Length ? lines[index].Trim() : null;
        }
    }
}
