/*
 * Holds one row's cells by column name and converts a cell on request with Convert and the
 * invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityUtilities
{
    /// <summary>
    /// One row's cells by column name; an empty cell reads as 0 or ""; a missing column throws.
    /// </summary>
    public class ExcelRow
    {
        private readonly Dictionary<string, object> _cells = new Dictionary<string, object>();

        /// <summary>
        /// Pairs names and values by index, and a repeated name keeps the later cell.
        /// </summary>
        public ExcelRow(string[] columns, object[] values)
        {
            for (var i = 0; i < columns.Length; i++)
            {
                _cells[columns[i]] = values[i];
            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds a numeric cell half to even, so 2.5 gives 2 and 3.5 gives 4; text
        /// such as "12" is parsed, but "1.5" throws.
        /// </summary>
        public int GetInt(string column)
        {
            return Convert.ToInt32(Get(column), CultureInfo.InvariantCulture);
        }

        public float GetFloat(string column)
        {
            return Convert.ToSingle(Get(column), CultureInfo.InvariantCulture);
        }

        public string GetString(string column)
        {
            return Convert.ToString(Get(column), CultureInfo.InvariantCulture);
        }

        private object Get(string column)
        {
            return _cells[column];
        }
    }
}
