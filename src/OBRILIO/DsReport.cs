/*
 * Defines a DataSet with two string-only tables, AddConsum and CheckOut, which its constructor
 * adds and report layouts read by those names. Only CheckOut has a typed row: its overrides make
 * NewRow build a CheckOutRow, so the cast in NewCheckOutRow holds.
 */
using System.Data;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// Typed DataSet holding the rows that the printed reports list.
    /// </summary>
    public class DsReport : DataSet
    {
        public DsReport()
        {
            this.DataSetName = "DsReport";
            // The table names come from each table's base constructor call.
            this.Tables.Add(new AddConsumDataTable());
            this.Tables.Add(new CheckOutDataTable());
        }

        /// <summary>
        /// Kitchen ticket lines: name, quantity/unit, note.
        /// </summary>
        public class AddConsumDataTable : DataTable
        {
            public AddConsumDataTable()
                : base("AddConsum")
            {
                this.Columns.Add("NM", typeof(string));
                this.Columns.Add("NUM", typeof(string));
                this.Columns.Add("MSG", typeof(string));
            }
        }

        /// <summary>
        /// Receipt lines: name, price×quantity, amount.
        /// </summary>
        public class CheckOutDataTable : DataTable
        {
            public CheckOutDataTable()
                : base("CheckOut")
            {
                this.Columns.Add("NM", typeof(string));
                this.Columns.Add("NUM", typeof(string));
                this.Columns.Add("PC", typeof(string));
            }

            public CheckOutRow NewCheckOutRow()
            {
                // The cast holds because NewRowFromBuilder below always returns a CheckOutRow.
                return (CheckOutRow)this.NewRow();
            }

            public void AddCheckOutRow(CheckOutRow row)
            {
                this.Rows.Add(row);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                // DataTable.NewRow builds its rows through this override.
                return new CheckOutRow(builder);
            }

            protected override System.Type GetRowType()
            {
                return typeof(CheckOutRow);
            }
        }

        /// <summary>
        /// It adds no members; its columns are read by name.
        /// </summary>
        public class CheckOutRow : DataRow
        {
            internal CheckOutRow(DataRowBuilder rb)
                : base(rb)
            {
            }
        }
    }
}
