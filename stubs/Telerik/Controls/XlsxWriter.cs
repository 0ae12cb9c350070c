// Part of the stand-in for Telerik UI for WPF: the xlsx file RadGridView.ExportToXlsx writes (one sheet; numbers as
// numbers, dates as text, everything else as inline text), built with System.IO.Compression.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security;
using System.Text;

namespace Telerik.Windows.Controls
{
    internal static class XlsxWriter
    {
        public static void Write(Stream stream, IList<IList<object>> rows)
        {
            using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                Add(archive, "[Content_Types].xml",
                    "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                    "<Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                    "<Default Extension=\"xml\" ContentType=\"application/xml\"/>" +
                    "<Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
                    "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>" +
                    "</Types>");
                Add(archive, "_rels/.rels",
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/>" +
                    "</Relationships>");
                Add(archive, "xl/workbook.xml",
                    "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                    "<sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
                Add(archive, "xl/_rels/workbook.xml.rels",
                    "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" +
                    "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet1.xml\"/>" +
                    "</Relationships>");

                var sheet = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
                for (int r = 0; r < rows.Count; r++)
                {
                    sheet.Append("<row r=\"").Append(r + 1).Append("\">");
                    for (int c = 0; c < rows[r].Count; c++)
                    {
                        string reference = ColumnName(c) + (r + 1);
                        object value = rows[r][c];
                        if (value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint || value is long || value is ulong
                            || value is float || value is double || value is decimal)
                        {
                            sheet.Append("<c r=\"").Append(reference).Append("\"><v>")
                                .Append(Convert.ToString(value, CultureInfo.InvariantCulture)).Append("</v></c>");
                        }
                        else if (value != null)
                        {
                            string text = value is DateTime date ? date.ToString("d", CultureInfo.CurrentCulture) : value.ToString();
                            sheet.Append("<c r=\"").Append(reference).Append("\" t=\"inlineStr\"><is><t>")
                                .Append(SecurityElement.Escape(text)).Append("</t></is></c>");
                        }
                    }

                    sheet.Append("</row>");
                }

                sheet.Append("</sheetData></worksheet>");
                Add(archive, "xl/worksheets/sheet1.xml", sheet.ToString());
            }
        }

        private static string ColumnName(int index)
        {
            string name = string.Empty;
            for (index++; index > 0; index = (index - 1) / 26)
            {
                name = (char)('A' + (index - 1) % 26) + name;
            }

            return name;
        }

        private static void Add(ZipArchive archive, string name, string xml)
        {
            using (var writer = new StreamWriter(archive.CreateEntry(name).Open(), new UTF8Encoding(false)))
            {
                writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>");
                writer.Write(xml);
            }
        }
    }
}
