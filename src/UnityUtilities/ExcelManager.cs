/*
 * Turns workbook bytes into an ExcelBook, reading sheet by sheet and row by row. A sheet's first
 * non-blank row becomes its column names, and each later non-blank row becomes an ExcelRow built
 * from those names and the row's values.
 */
using System;
using System.IO;
using System.Text;
using ExcelDataReader;

namespace UnityUtilities
{
    public static class ExcelManager
    {
        static ExcelManager()
        {
            // ExcelDataReader asks for code page 1252 even for xlsx; .NET has it in the box but unregistered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Reads a workbook (xlsx or xls): each sheet's first row names its columns; empty rows are
        /// skipped.
        /// </summary>
        public static ExcelBook LoadExcel(byte[] bytes)
        {
            var book = new ExcelBook();
            using (var reader = ExcelReaderFactory.CreateReader(new MemoryStream(bytes)))
            {
                do
                {
                    var sheet = new ExcelSheet();
                    string[] columns = null;
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        for (var i = 0; i < values.Length; i++)
                        {
                            values[i] = reader.GetValue(i);
                        }
                        // Rows whose cells are all null or blank text are skipped before the
                        // header too, so a blank first row leaves the second row as the header.
                        if (Array.TrueForAll(values, v => v == null || v.ToString().Length == 0))
                        {
                            continue;
                        }
                        if (columns == null)
                        {
                            // A null header cell becomes an empty name, and repeated names
                            // collapse into one key in ExcelRow, where the later cell wins.
                            columns = Array.ConvertAll(values, v => v == null ? string.Empty : v.ToString());
                        }
                        else
                        {
                            sheet.Rows.Add(new ExcelRow(columns, values));
                        }
                    }
                    // A sheet with only a header row, or with no rows at all, is still stored,
                    // with no rows.
                    book.Sheets[reader.Name] = sheet;
                }
                while (reader.NextResult());
            }
            return book;
        }
    }
}
