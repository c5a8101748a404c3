using System;
using System.Drawing;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Controls
{
    /// <summary>
    /// DataGridView with a sum row under the data. The sum row is a read-only one-row grid that is
    /// put in the parent right under this grid when the grid is added to it; the grid gives up that
    /// height (plus SummaryRowSpace), so both together keep the bounds the form set. Its cells under
    /// the SummaryColumns hold the total of those columns over all rows; the first column shows
    /// SumRowHeaderText when DisplaySumRowHeader is set (the row header cell if row headers are
    /// shown). Columns follow this grid's widths, order and visibility. Properties are read when
    /// the grid is added to its parent.
    /// </summary>
    public class GridViewSummary : DataGridView
    {
        private bool displaySumRowHeader = false;
        private string sumRowHeaderText = "";
        private bool sumRowHeaderTextBold = false;
        private string[] summaryColumns = new string[0];
        private Color summaryRowBackColor = SystemColors.Info;
        private int summaryRowSpace = 0;
        private bool summaryRowVisible = true;
        private DataGridView sumRow = new DataGridView();

        public bool DisplaySumRowHeader
        {
            get { return displaySumRowHeader; }
            set { displaySumRowHeader = value; }
        }

        public string SumRowHeaderText
        {
            get { return sumRowHeaderText; }
            set { sumRowHeaderText = value; }
        }

        public bool SumRowHeaderTextBold
        {
            get { return sumRowHeaderTextBold; }
            set { sumRowHeaderTextBold = value; }
        }

        /// <summary>
        /// Names of the columns to total.
        /// </summary>
        public string[] SummaryColumns
        {
            get { return summaryColumns; }
            set { summaryColumns = value; }
        }

        public Color SummaryRowBackColor
        {
            get { return summaryRowBackColor; }
            set { summaryRowBackColor = value; }
        }

        /// <summary>
        /// Gap in pixels between the grid and the sum row.
        /// </summary>
        public int SummaryRowSpace
        {
            get { return summaryRowSpace; }
            set { summaryRowSpace = value; }
        }

        public bool SummaryRowVisible
        {
            get { return summaryRowVisible; }
            set { summaryRowVisible = value; }
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (!summaryRowVisible || Parent == null || sumRow.Parent != null)
                return;

            sumRow.AllowUserToAddRows = false;
            sumRow.AllowUserToDeleteRows = false;
            sumRow.AllowUserToResizeColumns = false;
            sumRow.AllowUserToResizeRows = false;
            sumRow.ColumnHeadersVisible = false;
            sumRow.ReadOnly = true;
            sumRow.ScrollBars = ScrollBars.None;
            sumRow.TabStop = false;
            sumRow.Font = Font;
            sumRow.BackgroundColor = summaryRowBackColor;
            sumRow.DefaultCellStyle.BackColor = summaryRowBackColor;
            sumRow.DefaultCellStyle.SelectionBackColor = summaryRowBackColor;
            sumRow.DefaultCellStyle.SelectionForeColor = sumRow.DefaultCellStyle.ForeColor;
            sumRow.RowHeadersVisible = RowHeadersVisible;
            sumRow.RowHeadersWidth = RowHeadersWidth;
            sumRow.RowHeadersDefaultCellStyle.BackColor = summaryRowBackColor;
            sumRow.RowTemplate.Height = RowTemplate.Height;

            // One row plus one pixel of border above and below.
            int height = RowTemplate.Height + 2;
            Height -= height + summaryRowSpace;
            sumRow.SetBounds(Left, Bottom + summaryRowSpace, Width, height);
            sumRow.Anchor = (Anchor & (AnchorStyles.Left | AnchorStyles.Right))
                | ((Anchor & AnchorStyles.Bottom) != 0 ? AnchorStyles.Bottom : AnchorStyles.Top);
            Parent.Controls.Add(sumRow);
            RefreshSummary();
        }

        protected override void OnDataBindingComplete(DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(e);
            RefreshSummary();
        }

        protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
        {
            base.OnRowsAdded(e);
            RefreshSummary();
        }

        protected override void OnRowsRemoved(DataGridViewRowsRemovedEventArgs e)
        {
            base.OnRowsRemoved(e);
            RefreshSummary();
        }

        protected override void OnColumnWidthChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            RefreshSummary();
        }

        protected override void OnColumnDisplayIndexChanged(DataGridViewColumnEventArgs e)
        {
            base.OnColumnDisplayIndexChanged(e);
            RefreshSummary();
        }

        /// <summary>
        /// Rebuilds the sum row: the columns as this grid shows them, then the totals.
        /// </summary>
        private void RefreshSummary()
        {
            if (sumRow.Parent == null)
                return;

            sumRow.Rows.Clear();
            sumRow.Columns.Clear();
            DataGridViewColumn[] ordered = new DataGridViewColumn[Columns.Count];
            foreach (DataGridViewColumn column in Columns)
                ordered[column.DisplayIndex] = column;
            foreach (DataGridViewColumn column in ordered)
            {
                DataGridViewTextBoxColumn sumColumn = new DataGridViewTextBoxColumn();
                sumColumn.Name = column.Name;
                sumColumn.Width = column.Width;
                sumColumn.Visible = column.Visible;
                sumColumn.DefaultCellStyle = column.DefaultCellStyle.Clone();
                sumColumn.DefaultCellStyle.BackColor = summaryRowBackColor;
                sumColumn.DefaultCellStyle.SelectionBackColor = summaryRowBackColor;
                sumColumn.DefaultCellStyle.SelectionForeColor = sumRow.DefaultCellStyle.ForeColor;
                sumRow.Columns.Add(sumColumn);
            }
            if (sumRow.Columns.Count == 0)
                return;
            sumRow.Rows.Add();
            DataGridViewRow summary = sumRow.Rows[0];

            if (displaySumRowHeader)
            {
                DataGridViewCell headerCell = RowHeadersVisible ? (DataGridViewCell)summary.HeaderCell : summary.Cells[0];
                headerCell.Value = sumRowHeaderText;
                if (sumRowHeaderTextBold)
                    headerCell.Style.Font = new Font(Font, FontStyle.Bold);
            }

            foreach (string name in summaryColumns)
            {
                decimal sum = 0;
                foreach (DataGridViewRow row in Rows)
                {
                    object value = row.Cells[name].Value;
                    if (value != null && value != DBNull.Value)
                        sum += Convert.ToDecimal(value);
                }
                summary.Cells[name].Value = sum;
            }
            sumRow.ClearSelection();
        }
    }
}
