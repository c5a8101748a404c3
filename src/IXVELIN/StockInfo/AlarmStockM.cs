/*
 * Shows goods whose stock has fallen to or below their alarm level, filtered by a place and a
 * goods category, in a read-only grid that can be exported to Excel. On load the two combo boxes
 * are filled from the database, each with an extra first row whose value is "0", and the grid is
 * then filled once. GetStockInfo reads both combo selections, builds the SQL text and binds the
 * result to the grid. The Find button reruns it, and the Excel button exports whatever the grid
 * currently shows.
 */
namespace TortaVo.RENRONIX.IXVELIN.StockInfo {
    using TortaVo.RENRONIX.Common.Controls;
    using TortaVo.RENRONIX.Common.Function;
    using TortaVo.RENRONIX.Properties;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class AlarmStockM : BaseForm {
        /// <summary>
        /// Scratch text for the most recent query, overwritten by each load or search.
        /// </summary>
        string strSQL = "";
        private Label lbPlace;
        private DataGridView gvGoods;
        private Button btnFind;
        private ComboBox cmbType;
        private Label lbType;
        private ComboBox cmbPlace;
        private DataGridViewTextBoxColumn PlaceID;
        private DataGridViewTextBoxColumn ClassName;
        private DataGridViewTextBoxColumn MenuID;
        private DataGridViewTextBoxColumn MenuName;
        private DataGridViewTextBoxColumn UnitID;
        private DataGridViewTextBoxColumn AlarmStock;
        private DataGridViewTextBoxColumn Stock;
        /// <summary>
        /// Unbound Fill column that takes up the spare grid width, so the fixed-width data columns
        /// keep their sizes.
        /// </summary>
        private DataGridViewTextBoxColumn aoutoColumn;
        private Button btnExcel;
        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each column's DataPropertyName must match a column alias in both queries in
        /// GetStockInfo; renaming an alias on either side leaves that grid column empty.
        /// </summary>
        private void InitializeComponent() {
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle style2 = new DataGridViewCellStyle();
            DataGridViewCellStyle style3 = new DataGridViewCellStyle();
            DataGridViewCellStyle style4 = new DataGridViewCellStyle();
            this.lbPlace = new Label();
            this.gvGoods = new DataGridView();
            this.PlaceID = new DataGridViewTextBoxColumn();
            this.ClassName = new DataGridViewTextBoxColumn();
            this.MenuID = new DataGridViewTextBoxColumn();
            this.MenuName = new DataGridViewTextBoxColumn();
            this.UnitID = new DataGridViewTextBoxColumn();
            this.AlarmStock = new DataGridViewTextBoxColumn();
            this.Stock = new DataGridViewTextBoxColumn();
            this.aoutoColumn = new DataGridViewTextBoxColumn();
            this.cmbType = new ComboBox();
            this.lbType = new Label();
            this.cmbPlace = new ComboBox();
            this.btnFind = new Button();
            this.btnExcel = new Button();
            ((ISupportInitialize)this.gvGoods).BeginInit();
            base.SuspendLayout();
            this.lbPlace.Location = new Point(4, 0x15);
            this.lbPlace.Name = "lbPlace";
            this.lbPlace.Size = new Size(0x54, 0x12);
            this.lbPlace.TabIndex = 0xa9;
            this.lbPlace.Text = "部门名称";
            this.lbPlace.TextAlign = ContentAlignment.MiddleRight;
            this.gvGoods.AllowUserToAddRows = false;
            this.gvGoods.AllowUserToDeleteRows = false;
            this.gvGoods.AllowUserToOrderColumns = true;
            this.gvGoods.BackgroundColor = Color.AliceBlue;
            this.gvGoods.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = Color.WhiteSmoke;
            cellStyle.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            cellStyle.ForeColor = SystemColors.WindowText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.HighlightText;
            cellStyle.WrapMode = DataGridViewTriState.True;
            this.gvGoods.ColumnHeadersDefaultCellStyle = cellStyle;
            this.gvGoods.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvGoods.Columns.AddRange(new DataGridViewColumn[] { this.PlaceID, this.ClassName, this.MenuID, this.MenuName, this.UnitID, this.AlarmStock, this.Stock, this.aoutoColumn });
            this.gvGoods.EnableHeadersVisualStyles = false;
            this.gvGoods.Location = new Point(6, 0x3b);
            this.gvGoods.MultiSelect = false;
            this.gvGoods.Name = "gvGoods";
            this.gvGoods.ReadOnly = true;
            this.gvGoods.RowHeadersVisible = false;
            style2.SelectionBackColor = Color.Lime;
            style2.SelectionForeColor = Color.Black;
            this.gvGoods.RowsDefaultCellStyle = style2;
            this.gvGoods.RowTemplate.Height = 0x17;
            this.gvGoods.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvGoods.Size = new Size(0x300, 0x1bb);
            this.gvGoods.TabIndex = 0xae;
            this.PlaceID.DataPropertyName = "PlaceID";
            this.PlaceID.HeaderText = "部门名称";
            this.PlaceID.Name = "PlaceID";
            this.PlaceID.ReadOnly = true;
            this.PlaceID.Width = 160;
            this.ClassName.DataPropertyName = "ClassName";
            this.ClassName.HeaderText = "商品类别";
            this.ClassName.Name = "ClassName";
            this.ClassName.ReadOnly = true;
            this.ClassName.Width = 120;
            this.MenuID.DataPropertyName = "MenuID";
            this.MenuID.HeaderText = "商品编号";
            this.MenuID.Name = "MenuID";
            this.MenuID.ReadOnly = true;
            this.MenuID.Width = 80;
            this.MenuName.DataPropertyName = "MenuName";
            this.MenuName.HeaderText = "商品名称";
            this.MenuName.Name = "MenuName";
            this.MenuName.ReadOnly = true;
            this.MenuName.Width = 140;
            this.UnitID.DataPropertyName = "UnitID";
            this.UnitID.HeaderText = "计量单位";
            this.UnitID.Name = "UnitID";
            this.UnitID.ReadOnly = true;
            this.UnitID.Width = 80;
            style3.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.AlarmStock.DefaultCellStyle = style3;
            this.AlarmStock.DataPropertyName = "AlarmStock";
            this.AlarmStock.HeaderText = "报警库存";
            this.AlarmStock.Name = "AlarmStock";
            this.AlarmStock.ReadOnly = true;
            this.AlarmStock.Width = 80;
            style4.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.Stock.DefaultCellStyle = style4;
            this.Stock.DataPropertyName = "Stock";
            this.Stock.HeaderText = "现库存";
            this.Stock.Name = "Stock";
            this.Stock.ReadOnly = true;
            this.Stock.Width = 80;
            this.aoutoColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.aoutoColumn.HeaderText = "";
            this.aoutoColumn.Name = "aoutoColumn";
            this.aoutoColumn.ReadOnly = true;
            this.cmbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new Point(0x166, 0x13);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new Size(0xa3, 20);
            this.cmbType.TabIndex = 0xac;
            this.lbType.Location = new Point(0x10c, 0x15);
            this.lbType.Name = "lbType";
            this.lbType.Size = new Size(0x54, 0x12);
            this.lbType.TabIndex = 0xab;
            this.lbType.Text = "商品类别";
            this.lbType.TextAlign = ContentAlignment.MiddleRight;
            this.cmbPlace.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPlace.FormattingEnabled = true;
            this.cmbPlace.Location = new Point(0x5e, 0x13);
            this.cmbPlace.Name = "cmbPlace";
            this.cmbPlace.Size = new Size(0xa3, 20);
            this.cmbPlace.TabIndex = 170;
            this.btnFind.BackColor = Color.Transparent;
            this.btnFind.BackgroundImage = Resources.btnFind0;
            this.btnFind.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnFind.FlatAppearance.BorderSize = 0;
            this.btnFind.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnFind.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnFind.FlatStyle = FlatStyle.Flat;
            this.btnFind.ForeColor = Color.Transparent;
            this.btnFind.Location = new Point(0x284, 4);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new Size(0x36, 0x31);
            this.btnFind.TabIndex = 0xad;
            this.btnFind.UseVisualStyleBackColor = false;
            this.btnFind.MouseLeave += new EventHandler(this.btnFind_MouseLeave);
            this.btnFind.MouseMove += new MouseEventHandler(this.btnFind_MouseMove);
            this.btnFind.Click += new EventHandler(this.btnFind_Click);
            this.btnFind.Enter += new EventHandler(this.btnFind_Enter);
            this.btnExcel.BackColor = Color.Transparent;
            this.btnExcel.BackgroundImage = Resources.btnExcel0;
            this.btnExcel.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnExcel.FlatAppearance.BorderSize = 0;
            this.btnExcel.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnExcel.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnExcel.FlatStyle = FlatStyle.Flat;
            this.btnExcel.ForeColor = Color.Transparent;
            this.btnExcel.Location = new Point(720, 4);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new Size(0x36, 0x31);
            this.btnExcel.TabIndex = 0xbf;
            this.btnExcel.UseVisualStyleBackColor = false;
            this.btnExcel.MouseLeave += new EventHandler(this.btnExcel_MouseLeave);
            this.btnExcel.MouseMove += new MouseEventHandler(this.btnExcel_MouseMove);
            this.btnExcel.Click += new EventHandler(this.btnExcel_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x30a, 0x1fa);
            base.Controls.Add(this.btnExcel);
            base.Controls.Add(this.lbPlace);
            base.Controls.Add(this.gvGoods);
            base.Controls.Add(this.btnFind);
            base.Controls.Add(this.cmbType);
            base.Controls.Add(this.lbType);
            base.Controls.Add(this.cmbPlace);
            base.Name = "AlarmStockM";
            this.Text = "AlarmStockM";
            base.Load += new EventHandler(this.AlarmStockM_Load);
            ((ISupportInitialize)this.gvGoods).EndInit();
            base.ResumeLayout(false);
        }

        private IContainer components = null;

        public AlarmStockM() {
            this.InitializeComponent();
        }

        private void AlarmStockM_Load(object sender, EventArgs e) {
            try {
                // LANGUAGE_FLAG is appended to pick the language-specific name column, and the
                // alias restores the plain name so DisplayMember stays "PlaceName".
                this.strSQL = string.Concat("SELECT PlaceName", ParamInfo.LANGUAGE_FLAG, " PlaceName,PlaceID FROM TBPlace WHERE IsStock='1'");
                DataTable table;
                table = SqlHelper.ExecuteTables(CommandType.Text, this.strSQL);

                DataRow row;
                // Inserting at index 0 makes the "0" row the default selection, so the first
                // search covers the whole warehouse and all categories.
                row = table.NewRow();
                row["PlaceName"] = "总仓库";
                row["PlaceID"] = "0";
                table.Rows.InsertAt(row, 0);
                this.cmbPlace.DataSource = table;
                this.cmbPlace.DisplayMember = "PlaceName";
                this.cmbPlace.ValueMember = "PlaceID";

                // Classes 1 and 2 are also excluded in both queries in GetStockInfo, so the list
                // and the results stay consistent.
                this.strSQL = string.Concat("SELECT ClassName", ParamInfo.LANGUAGE_FLAG, " ClassName,ClassID FROM TBMenuClass WHERE UseYn=0 AND ClassID<>1 AND ClassID<>2");
                table = SqlHelper.ExecuteTables(CommandType.Text, this.strSQL);
                row = table.NewRow();
                row["ClassName"] = "全部类别";
                row["ClassID"] = "0";
                table.Rows.InsertAt(row, 0);
                this.cmbType.DataSource = table;
                this.cmbType.DisplayMember = "ClassName";
                this.cmbType.ValueMember = "ClassID";

                // Must run after both DataSource assignments, because GetStockInfo calls ToString
                // on both SelectedValue properties.
                this.GetStockInfo();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void GetStockInfo() {
            try {
                // Place "0" reads stock from TBMenuList and fills the place column with a fixed
                // label; any other place reads that place's stock from TBPlaceGoods.
                if (this.cmbPlace.SelectedValue.ToString() == "0") {
                    // AlarmStock<>0 skips goods with no alarm level; >= includes goods exactly at
                    // the threshold, e.g. alarm 10 with stock 10 is listed, with stock 11 it is
                    // not.
                    this.strSQL = "SELECT '总仓库' PlaceID,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,MenuID, MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitID,AlarmStock,Stock "
                        + " FROM TBMenuList WHERE IsStock='1' AND UseYn=0 AND AlarmStock<>0 AND AlarmStock>=Stock AND ClassID<>1 AND ClassID<>2 ";
                    if (this.cmbType.SelectedValue.ToString() != "0") {
                        // Convert.ToInt64 makes the class filter numeric; a non-numeric value
                        // throws, and the caller shows the message.
                        this.strSQL = this.strSQL + " AND  ClassID=" + Convert.ToInt64(this.cmbType.SelectedValue).ToString();
                    }
                }
                else {
                    // Class and unit names are looked up through the goods' MenuID, because
                    // TBPlaceGoods is queried here instead of TBMenuList.
                    this.strSQL = "SELECT (SELECT PlaceName" + ParamInfo.LANGUAGE_FLAG + " FROM TBPlace WHERE PlaceID=TBPlaceGoods.PlaceID) PlaceID,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID IN (SELECT ClassID FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID)) ClassName,MenuID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID) MenuName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID IN (SELECT UnitID FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID)) UnitID,AlarmStock,Stock"
                        + " FROM TBPlaceGoods WHERE MenuID IN (SELECT MenuID FROM TBMenuList WHERE IsStock='1' AND UseYn=0) AND AlarmStock<>0 AND AlarmStock>=Stock ";
                    // Doubling single quotes keeps the place ID inside the SQL string literal.
                    this.strSQL = this.strSQL + " AND PlaceID='" + this.cmbPlace.SelectedValue.ToString().Replace("'", "''") + "'";
                    if (this.cmbType.SelectedValue.ToString() != "0") {
                        this.strSQL = this.strSQL + " AND  MenuID IN (SELECT MenuID FROM TBMenuList WHERE ClassID=" + Convert.ToInt64(this.cmbType.SelectedValue).ToString() + ")";
                    }
                }
                // Replaces any earlier result; an empty table leaves the grid with headers only.
                this.gvGoods.DataSource = SqlHelper.ExecuteTables(CommandType.Text, this.strSQL);
            }
            catch (Exception ex) {
                // Passes the error up so Load or the Find handler shows it in a message box.
                throw ex;
            }
        }

        private void btnFind_MouseLeave(object sender, EventArgs e) {
            this.btnFind.BackgroundImage = Resources.btnFind0;
        }

        private void btnFind_MouseMove(object sender, MouseEventArgs e) {
            this.btnFind.BackgroundImage = Resources.btnFind12;
        }

        private void btnFind_Enter(object sender, EventArgs e) {
            // Focus that enters the Find button, for example by Tab, is sent on to the category
            // combo box.
            this.cmbType.Select();
        }

        private void btnFind_Click(object sender, EventArgs e) {
            try {
                this.GetStockInfo();
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnExcel_MouseLeave(object sender, EventArgs e) {
            this.btnExcel.BackgroundImage = Resources.btnExcel0;
        }

        private void btnExcel_MouseMove(object sender, MouseEventArgs e) {
            this.btnExcel.BackgroundImage = Resources.btnExcel1;
        }

        private void btnExcel_Click(object sender, EventArgs e) {
            // Exports the grid as currently shown, including any column order the user has
            // changed.
            DataGridViewToExcel.DataGridviewShowToExcel(this.gvGoods, false);
        }
    }
}
