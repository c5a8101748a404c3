/*
 * Writes the visible columns and shown rows of a DataGridView to a CSV file. The path comes from
 * ExportPath, or else from a save dialog. A header line of column header texts comes first, then
 * one line per row, with every field quoted. The whole text is built in memory and written in one
 * call, which replaces any existing file at that path. The file is opened afterwards only when the
 * caller asks.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// 导出Excel: the grid is written as a CSV file (UTF-8 with BOM), which Excel opens.
    /// </summary>
    public static class DataGridViewToExcel
    {
        /// <summary>
        /// When set, the file is written here and no save dialog is shown.
        /// </summary>
        public static string ExportPath;

        /// <summary>
        /// 导出表格的可见列; isShowExcle opens the file afterwards.
        /// </summary>
        public static void DataGridviewShowToExcel(DataGridView grid, bool isShowExcle)
        {
            string path = ExportPath;
            if (path == null)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "Excel (*.csv)|*.csv";
                dialog.FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    // Cancelling the dialog ends the export before anything is written.
                    return;
                }
                path = dialog.FileName;
            }

            StringBuilder sb = new StringBuilder();
            string line = "";
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                {
                    // Every field is quoted, so line is non-empty after the first field and the
                    // comma only ever goes between fields. Columns come in index order, not in the
                    // order the user may have dragged them to.
                    line += (line == "" ? "" : ",") + CsvField(column.HeaderText);
                }
            }
            sb.AppendLine(line);
            foreach (DataGridViewRow row in grid.Rows)
            {
                // The empty placeholder row for new entries and any hidden rows are left out of
                // the file.
                if (row.IsNewRow || !row.Visible)
                {
                    continue;
                }
                line = "";
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    if (column.Visible)
                    {
                        // Convert.ToString gives an empty string for null and DBNull cells, so
                        // empty cells export as "".
                        line += (line == "" ? "" : ",") + CsvField(Convert.ToString(row.Cells[column.Index].Value));
                    }
                }
                sb.AppendLine(line);
            }
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(true));

            if (isShowExcle)
            {
                Process.Start(path);
            }
        }

        private static string CsvField(string value)
        {
            // Quotes inside the value are doubled: a"b becomes "a""b".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
