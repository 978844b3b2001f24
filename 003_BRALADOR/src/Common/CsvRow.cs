using System.Collections.Generic;

namespace BRALADOR.Common
{
    /// <summary>
    /// One row of a CSV file: its fields, and the line they were read from.
    /// </summary>
    public class CsvRow : List<string>
    {
        public string LineText { get; set; }
    }
}
