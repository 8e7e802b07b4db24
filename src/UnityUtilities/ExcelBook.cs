/*
 * Holds a loaded workbook's sheets by sheet name; ExcelManager fills it.
 */
using System.Collections.Generic;

namespace UnityUtilities
{
    public class ExcelBook
    {
        public readonly Dictionary<string, ExcelSheet> Sheets = new Dictionary<string, ExcelSheet>();
    }
}
