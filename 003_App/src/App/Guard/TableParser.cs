/*
 * Turns the bytes or text of a point list into records. DecodeBytes picks a text encoding;
 * ParseTable then keeps the non-blank lines, chooses one delimiter for the whole file with
 * PickDelimiter, and passes each row's fields to ReadRecord. The delimiter also decides the
 * decimal mark: decimal commas are read only when comma is not the delimiter. A first row that is
 * not a point becomes the header, later unreadable rows are counted, and repeated labels are
 * reported as warnings. The global using lets other files call these members without the class
 * name.
 */
global using static App.Guard.TableParser;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace App.Guard
{
    /// <summary>
    /// Reads a delimited table of points: label, an optional tag, X, Y and an optional height per
    /// row. Rows that cannot be read are skipped and counted.
    /// </summary>
    internal static class TableParser
    {
        /// <summary>
        /// FirstValue and SecondValue hold X and Y in column order; ThirdValue is the height, null
        /// when the row has only two numbers.
        /// </summary>
        internal sealed class ParsedRecord
        {
            public string Label { get; set; }
            public string Tag { get; set; }
            public double FirstValue { get; set; }
            public double SecondValue { get; set; }
            public double? ThirdValue { get; set; }
        }

        internal sealed class ParseResult
        {
            public List<ParsedRecord> Records { get; } = new List<ParsedRecord>();
            /// <summary>
            /// Set only when no record was read, so a result has either records or this message.
            /// </summary>
            public string ErrorMessage { get; set; }
            public int SkippedRows { get; set; }
            /// <summary>The file's heading row, or the column order that was read.</summary>
            public string Header { get; set; }
            /// <summary>
            /// Holds up to five skipped-row notes followed by up to five duplicate-label notes.
            /// </summary>
            public List<string> Warnings { get; } = new List<string>();
        }

        /// <summary>Text by byte-order mark, else UTF-8 when valid, else the Greek ANSI code page.</summary>
        internal static string DecodeBytes(byte[] data)
        {
            // Byte-order marks are tested first and stripped from the decoded text.
            if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE) return Encoding.Unicode.GetString(data, 2, data.Length - 2);
            if (data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF) return Encoding.BigEndianUnicode.GetString(data, 2, data.Length - 2);
            if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) return Encoding.UTF8.GetString(data, 3, data.Length - 3);
            // Strict UTF-8 throws on invalid bytes, so ANSI text falls through instead of becoming
            // replacement characters.
            try { return new UTF8Encoding(false, true).GetString(data); }
            catch (DecoderFallbackException)
            {
                // If that code page cannot be loaded, as on .NET Core without a registered
                // code-page provider, Latin-1 (28591) is used.
                try { return Encoding.GetEncoding(1253).GetString(data); }
                catch { return Encoding.GetEncoding(28591).GetString(data); }
            }
        }

        /// <summary>';' or tab when present, else ',' when it splits rows into 3 or more fields, else blanks.</summary>
        private static char[] PickDelimiter(IList<string> lines)
        {
            // Only the first 20 lines are sampled; a single ';' among them wins over tabs and
            // commas.
            string sample = string.Join("\n", lines.Take(20));
            if (sample.Contains(';')) return new[] { ';' };
            if (sample.Contains('\t')) return new[] { '\t' };
            // Comma needs at least half the sampled lines to split into three or more fields: with
            // 3 lines, 2 such lines suffice (2 × 2 ≥ 3). With no lines the test passes and comma
            // is chosen.
            if (lines.Take(20).Count(l => l.Split(',').Length >= 3) * 2 >= Math.Min(20, lines.Count)) return new[] { ',' };
            // Blank fallback; ParseTable then drops empty fields, so runs of spaces act as one
            // separator.
            return new[] { ' ' };
        }

        private static bool TryNumber(string text, bool decimalComma, out double value)
        {
            // Invariant parsing: with decimalComma, "12,5" becomes 12.5; group separators such as
            // "1.234,5" fail.
            text = text.Trim();
            if (decimalComma) text = text.Replace(',', '.');
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        internal static ParseResult ParseTable(string text)
        {
            var result = new ParseResult();
            // Splitting on '\n' and trimming '\r' handles both LF and CRLF. Blank lines are
            // removed before counting, so row numbers in warnings count only non-blank lines.
            var lines = (text ?? "").Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0).ToList();
            char[] delimiter = PickDelimiter(lines);
            // Comma decimals are off only when commas separate fields.
            bool decimalComma = delimiter[0] != ',';
            bool anyTag = false, anyHeight = false;

            for (int row = 0; row < lines.Count; row++)
            {
                string[] fields = lines[row].Split(delimiter, delimiter[0] == ' ' ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None)
                    .Select(f => f.Trim().Trim('"')).ToArray();
                var record = ReadRecord(fields, decimalComma);
                if (record == null)
                {
                    // A first row that is not a point is the heading.
                    if (row == 0 && result.Header == null) { result.Header = string.Join(", ", fields); continue; }
                    result.SkippedRows++;
                    // Quotes the line with its 1-based number among non-blank lines, for the first
                    // five skipped rows only.
                    if (result.Warnings.Count < 5) result.Warnings.Add("Row " + (row + 1) + " was skipped: " + lines[row].Trim());
                    continue;
                }
                anyTag |= record.Tag != null;
                anyHeight |= record.ThirdValue.HasValue;
                result.Records.Add(record);
            }

            // Without a heading row the header lists the columns seen: any tag adds ", tag" and
            // any height adds ", H".
            if (result.Header == null)
                result.Header = "label" + (anyTag ? ", tag" : "") + ", X, Y" + (anyHeight ? ", H" : "");
            // Labels are compared ordinally and case-sensitively; only the first five repeated
            // labels are named.
            foreach (var label in result.Records.GroupBy(r => r.Label).Where(g => g.Count() > 1).Select(g => g.Key).Take(5))
                result.Warnings.Add("The label " + label + " appears more than once.");
            // The skipped count is included when any rows were skipped, for example "(4 rows could
            // not be read)."
            if (result.Records.Count == 0)
                result.ErrorMessage = "No points were found in the file" + (result.SkippedRows > 0 ? " (" + result.SkippedRows + " rows could not be read)." : ".");
            return result;
        }

        /// <summary>label [tag] X Y [H]; null when the row is not such a point.</summary>
        private static ParsedRecord ReadRecord(string[] fields, bool decimalComma)
        {
            // Needs a non-empty label plus at least two more fields.
            if (fields.Length < 3 || fields[0].Length == 0) return null;
            var record = new ParsedRecord { Label = fields[0] };
            int at = 1;
            // Field 1 is taken as a tag only in rows of four or more fields where it is not a
            // number. "P1;A;10;20" gives tag A; "P1;10;20;5" reads X, Y and H. An empty field 1 is
            // skipped, with Tag left null.
            if (fields.Length >= 4 && !TryNumber(fields[1], decimalComma, out _))
            {
                record.Tag = fields[1].Length > 0 ? fields[1] : null;
                at = 2;
            }
            var rest = fields.Skip(at).Where(f => f.Length > 0).ToArray();
            var numbers = new List<double>();
            foreach (string f in rest)
            {
                // Reading stops at the first non-number; NaN and infinity count as non-numbers.
                if (!TryNumber(f, decimalComma, out double n) || double.IsNaN(n) || double.IsInfinity(n)) break;
                numbers.Add(n);
            }
            // A row needs two numbers, and either every remaining field parsed or three numbers
            // were read. "P1 10 20 x" is rejected, while "P1 10 20 5 note" gives H = 5. Numbers
            // after the third are ignored.
            if (numbers.Count < 2 || numbers.Count != rest.Length && numbers.Count < 3) return null;
            record.FirstValue = numbers[0];
            record.SecondValue = numbers[1];
            if (numbers.Count >= 3) record.ThirdValue = numbers[2];
            return record;
        }
    }
}
