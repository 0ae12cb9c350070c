/*
 * Splits comma separated text into rows of string fields, decoding UTF-8 through the StreamReader
 * base. ReadRow first skips or reports empty lines as the EmptyLineBehavior given to the
 * constructor says, then walks the line one character at a time. While a quoted field is open it
 * reads further lines itself, so one ReadRow call can consume several physical lines.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ELNOVAN.Common.Helper
{
    /// <summary>
    /// Reads a comma separated file row by row. A field in double quotes may hold commas, line
    /// breaks and doubled quotes ("").
    /// </summary>
    public class CsvFileReader : StreamReader
    {
        private const char Delimiter = ',';
        private const char Quote = '"';

        private readonly EmptyLineBehavior emptyLineBehavior;

        public CsvFileReader(Stream stream, EmptyLineBehavior emptyLineBehavior = EmptyLineBehavior.NoColumns)
            : base(stream, Encoding.UTF8)
        {
            this.emptyLineBehavior = emptyLineBehavior;
        }

        /// <summary>
        /// Reads the next row into columns; returns false at the end of the file.
        /// </summary>
        public bool ReadRow(List<string> columns)
        {
            string line;
            while (true)
            {
                line = ReadLine();
                if (line == null)
                {
                    return false;
                }

                if (line.Length > 0)
                {
                    break;
                }

                // An empty line outside a quoted field is handled here; a value not among the
                // three cases falls out of the switch and the loop reads on, skipping the line.
                switch (emptyLineBehavior)
                {
                    case EmptyLineBehavior.NoColumns:
                        columns.Clear();
                        return true;
                    case EmptyLineBehavior.EmptyColumn:
                        columns.Clear();
                        columns.Add(string.Empty);
                        return true;
                    case EmptyLineBehavior.EndOfFile:
                        return false;
                }
            }

            columns.Clear();
            var pos = 0;
            while (true)
            {
                var value = new StringBuilder();
                if (pos < line.Length && line[pos] == Quote)
                {
                    pos++;
                    while (true)
                    {
                        if (pos == line.Length)
                        {
                            // the quoted field goes on in the next line
                            var next = ReadLine();
                            if (next == null)
                            {
                                break;
                            }

                            // ReadLine has dropped the line ending, so a break inside a quoted
                            // field is stored as a single \n whatever the file used. If the file
                            // ends before the closing quote, the field keeps what was read so far.
                            value.Append('\n');
                            line = next;
                            pos = 0;
                            continue;
                        }

                        if (line[pos] == Quote)
                        {
                            if (pos + 1 < line.Length && line[pos + 1] == Quote)
                            {
                                value.Append(Quote);
                                pos += 2;
                                continue;
                            }

                            pos++;
                            break;
                        }

                        value.Append(line[pos++]);
                    }
                }

                // Text after a closing quote up to the next comma is appended as well, so "ab"cd
                // gives abcd.
                while (pos < line.Length && line[pos] != Delimiter)
                {
                    value.Append(line[pos++]);
                }

                columns.Add(value.ToString());
                if (pos >= line.Length)
                {
                    return true;
                }

                // Steps past the comma; a line ending in a comma thus yields a last empty field,
                // e.g. a, gives "a" and "".
                pos++;
            }
        }
    }
}
