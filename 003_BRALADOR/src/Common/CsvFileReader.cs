/*
 * Splits each text line of a stream or file into comma-separated fields and writes them into the
 * caller's CsvRow, which is reused from call to call. Existing entries are overwritten by index,
 * new ones are appended and leftovers are removed, so after a successful call the row holds
 * exactly the fields of that line.
 */
using System;
using System.IO;
using System.Linq;

namespace BRALADOR.Common {
  public class CsvFileReader : StreamReader {
    public CsvFileReader(Stream stream) : base(stream) {
    }

    public CsvFileReader(string filename) : base(filename) {
    }

    /// <summary>
    /// Reads a row of data from a CSV file
    /// </summary>
    public bool ReadRow(CsvRow row) {
      // An empty line stops reading just as end of stream does, so later lines are not reached.
      row.LineText = ReadLine();
      if (String.IsNullOrEmpty(row.LineText)) return false;

      Int32 pos = 0;
      Int32 rows = 0;

      while (pos < row.LineText.Length) {
        string value;

        // Special handling for quoted field
        if (row.LineText[pos] == '\"') {
          // Skip initial quote
          pos++;

          // Parse quoted value
          Int32 start = pos;
          while (pos < row.LineText.Length) {
            // Test for quote character
            if (row.LineText[pos] == '\"') {
              // Found one
              pos++;

              // If two quotes together, keep one
              // Otherwise, indicates end of value
              if (pos >= row.LineText.Length || row.LineText[pos] != '\"') {
                // Step back onto the closing quote so the Substring below excludes it; for
                // "a""b",c the value is a""b, which becomes a"b.
                pos--;
                break;
              }
            }

            pos++;
          }
          value = row.LineText.Substring(start, pos - start);
          value = value.Replace("\"\"", "\"");
        }
        else {
          // Parse unquoted value
          Int32 start = pos;
          while (pos < row.LineText.Length && row.LineText[pos] != ',') pos++;
          value = row.LineText.Substring(start, pos - start);
        }

        // Add field to list
        if (rows < row.Count)
          row[rows] = value;
        else
          row.Add(value);

        rows++;

        // Eat up to and including next comma
        while (pos < row.LineText.Length && row.LineText[pos] != ',') pos++;
        // Skip the comma; a trailing comma ends the loop, so a line a, gives one field, not two.
        if (pos < row.LineText.Length) pos++;
      }

      // Delete any unused items
      while (row.Count > rows) row.RemoveAt(rows);

      // Return true if any columns read
      return (row.Count > 0);
    }
  }
}
