using System.Collections.Generic;

namespace UnityUtilities
{
    /// <summary>
    /// A sheet's rows below its header row.
    /// </summary>
    public class ExcelSheet
    {
        public readonly List<ExcelRow> Rows = new List<ExcelRow>();
    }
}
