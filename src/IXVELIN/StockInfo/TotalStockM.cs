/*
 * Builds a daily stock summary window: on load it fills a place list and a goods-class list from
 * the database, then runs one large query per search and binds the result to a read-only grid. The
 * query yields, per stock-tracked item, today's purchase, return, transfer-in, transfer-out, count
 * and sales figures plus the current Stock value. A loop then works each row's Stock0 back from
 * Stock by taking off today's movements. The Load handler and the search button both reach the
 * same query routine, and an export button hands the grid to a shared Excel helper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.StockInfo
{
    /// <summary>
    /// Shows stock per item for either the total warehouse (place value "00") or one place,
    /// optionally filtered to one goods class.
    /// </summary>
    public class TotalStockM : BaseForm
    {
        /// <summary>
        /// Shared SQL buffer, rebuilt before every database call in the Load handler and the query
        /// routine.
        /// </summary>
        string strSql = "";
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.DataGridView gvGoods;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.ComboBox cmbPlace;
        private System.Windows.Forms.Label lbPlace;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlaceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuID;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuName;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitID;
        private System.Windows.Forms.DataGridViewTextBoxColumn Stock0;
        private System.Windows.Forms.DataGridViewTextBoxColumn Caigou;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tuihuo;
        private System.Windows.Forms.DataGridViewTextBoxColumn diaoru;
        private System.Windows.Forms.DataGridViewTextBoxColumn diaochu;
        private System.Windows.Forms.DataGridViewTextBoxColumn pandian;
        private System.Windows.Forms.DataGridViewTextBoxColumn shuliang;
        private System.Windows.Forms.DataGridViewTextBoxColumn jine;
        private System.Windows.Forms.DataGridViewTextBoxColumn Stock;
        private System.Windows.Forms.DataGridViewTextBoxColumn aoutoColumn;

        public TotalStockM()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each grid column's DataPropertyName must equal an alias produced by the
        /// query in GetStockInfo, or that column stays empty; the last column has no data and fills
        /// the leftover width.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gvGoods = new System.Windows.Forms.DataGridView();
            this.btnExcel = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lbType = new System.Windows.Forms.Label();
            this.cmbPlace = new System.Windows.Forms.ComboBox();
            this.lbPlace = new System.Windows.Forms.Label();
            this.PlaceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Stock0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Caigou = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tuihuo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diaoru = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.diaochu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pandian = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.shuliang = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.jine = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Stock = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aoutoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.gvGoods)).BeginInit();
            this.SuspendLayout();
            // 
            // gvGoods
            // 
            this.gvGoods.AllowUserToAddRows = false;
            this.gvGoods.AllowUserToDeleteRows = false;
            this.gvGoods.AllowUserToOrderColumns = true;
            this.gvGoods.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvGoods.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvGoods.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvGoods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvGoods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PlaceID,
            this.ClassName,
            this.MenuID,
            this.MenuName,
            this.UnitID,
            this.Stock0,
            this.Caigou,
            this.Tuihuo,
            this.diaoru,
            this.diaochu,
            this.pandian,
            this.shuliang,
            this.jine,
            this.Stock,
            this.aoutoColumn});
            this.gvGoods.EnableHeadersVisualStyles = false;
            this.gvGoods.Location = new System.Drawing.Point(5, 59);
            this.gvGoods.MultiSelect = false;
            this.gvGoods.Name = "gvGoods";
            this.gvGoods.ReadOnly = true;
            this.gvGoods.RowHeadersVisible = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gvGoods.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gvGoods.RowTemplate.Height = 23;
            this.gvGoods.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvGoods.Size = new System.Drawing.Size(1064, 451);
            this.gvGoods.TabIndex = 197;
            // 
            // btnExcel
            // 
            this.btnExcel.BackColor = System.Drawing.Color.Transparent;
            this.btnExcel.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnExcel0;
            this.btnExcel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnExcel.FlatAppearance.BorderSize = 0;
            this.btnExcel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnExcel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnExcel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExcel.ForeColor = System.Drawing.Color.Transparent;
            this.btnExcel.Location = new System.Drawing.Point(1015, 4);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(54, 49);
            this.btnExcel.TabIndex = 198;
            this.btnExcel.UseVisualStyleBackColor = false;
            this.btnExcel.MouseLeave += new System.EventHandler(this.btnExcel_MouseLeave);
            this.btnExcel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnExcel_MouseMove);
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // btnFind
            // 
            this.btnFind.BackColor = System.Drawing.Color.Transparent;
            this.btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind0;
            this.btnFind.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFind.FlatAppearance.BorderSize = 0;
            this.btnFind.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFind.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFind.ForeColor = System.Drawing.Color.Transparent;
            this.btnFind.Location = new System.Drawing.Point(955, 6);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(54, 49);
            this.btnFind.TabIndex = 196;
            this.btnFind.UseVisualStyleBackColor = false;
            this.btnFind.MouseLeave += new System.EventHandler(this.btnFind_MouseLeave);
            this.btnFind.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnFind_MouseMove);
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            this.btnFind.Enter += new System.EventHandler(this.btnFind_Enter);
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(357, 19);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(163, 20);
            this.cmbType.TabIndex = 195;
            // 
            // lbType
            // 
            this.lbType.Location = new System.Drawing.Point(267, 21);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(84, 18);
            this.lbType.TabIndex = 194;
            this.lbType.Text = "商品类别";
            this.lbType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbPlace
            // 
            this.cmbPlace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlace.FormattingEnabled = true;
            this.cmbPlace.Location = new System.Drawing.Point(93, 19);
            this.cmbPlace.Name = "cmbPlace";
            this.cmbPlace.Size = new System.Drawing.Size(163, 20);
            this.cmbPlace.TabIndex = 193;
            // 
            // lbPlace
            // 
            this.lbPlace.Location = new System.Drawing.Point(3, 21);
            this.lbPlace.Name = "lbPlace";
            this.lbPlace.Size = new System.Drawing.Size(84, 18);
            this.lbPlace.TabIndex = 192;
            this.lbPlace.Text = "部门名称";
            this.lbPlace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // PlaceID
            // 
            this.PlaceID.DataPropertyName = "PlaceID";
            this.PlaceID.HeaderText = "部门名称";
            this.PlaceID.Name = "PlaceID";
            this.PlaceID.ReadOnly = true;
            // 
            // ClassName
            // 
            this.ClassName.DataPropertyName = "ClassName";
            this.ClassName.HeaderText = "商品类别";
            this.ClassName.Name = "ClassName";
            this.ClassName.ReadOnly = true;
            this.ClassName.Width = 120;
            // 
            // MenuID
            // 
            this.MenuID.DataPropertyName = "MenuID";
            this.MenuID.HeaderText = "商品编号";
            this.MenuID.Name = "MenuID";
            this.MenuID.ReadOnly = true;
            this.MenuID.Width = 70;
            // 
            // MenuName
            // 
            this.MenuName.DataPropertyName = "MenuName";
            this.MenuName.HeaderText = "商品名称";
            this.MenuName.Name = "MenuName";
            this.MenuName.ReadOnly = true;
            this.MenuName.Width = 140;
            // 
            // UnitID
            // 
            this.UnitID.DataPropertyName = "UnitID";
            this.UnitID.HeaderText = "计量单位";
            this.UnitID.Name = "UnitID";
            this.UnitID.ReadOnly = true;
            this.UnitID.Width = 60;
            // 
            // Stock0
            // 
            this.Stock0.DataPropertyName = "Stock0";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Stock0.DefaultCellStyle = dataGridViewCellStyle3;
            this.Stock0.HeaderText = "昨日库存";
            this.Stock0.Name = "Stock0";
            this.Stock0.ReadOnly = true;
            this.Stock0.Width = 60;
            // 
            // Caigou
            // 
            this.Caigou.DataPropertyName = "Caigou";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Caigou.DefaultCellStyle = dataGridViewCellStyle4;
            this.Caigou.HeaderText = "今日采购";
            this.Caigou.Name = "Caigou";
            this.Caigou.ReadOnly = true;
            this.Caigou.Width = 60;
            // 
            // Tuihuo
            // 
            this.Tuihuo.DataPropertyName = "Tuihuo";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Tuihuo.DefaultCellStyle = dataGridViewCellStyle5;
            this.Tuihuo.HeaderText = "今日退货";
            this.Tuihuo.Name = "Tuihuo";
            this.Tuihuo.ReadOnly = true;
            this.Tuihuo.Width = 60;
            // 
            // diaoru
            // 
            this.diaoru.DataPropertyName = "diaoru";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.diaoru.DefaultCellStyle = dataGridViewCellStyle6;
            this.diaoru.HeaderText = "今日调入";
            this.diaoru.Name = "diaoru";
            this.diaoru.ReadOnly = true;
            this.diaoru.Width = 60;
            // 
            // diaochu
            // 
            this.diaochu.DataPropertyName = "diaochu";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.diaochu.DefaultCellStyle = dataGridViewCellStyle7;
            this.diaochu.HeaderText = "今日调出";
            this.diaochu.Name = "diaochu";
            this.diaochu.ReadOnly = true;
            this.diaochu.Width = 60;
            // 
            // pandian
            // 
            this.pandian.DataPropertyName = "pandian";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.pandian.DefaultCellStyle = dataGridViewCellStyle8;
            this.pandian.HeaderText = "今日盘点";
            this.pandian.Name = "pandian";
            this.pandian.ReadOnly = true;
            this.pandian.Width = 60;
            // 
            // shuliang
            // 
            this.shuliang.DataPropertyName = "shuliang";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.shuliang.DefaultCellStyle = dataGridViewCellStyle9;
            this.shuliang.HeaderText = "销售数量";
            this.shuliang.Name = "shuliang";
            this.shuliang.ReadOnly = true;
            this.shuliang.Width = 60;
            // 
            // jine
            // 
            this.jine.DataPropertyName = "jine";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.jine.DefaultCellStyle = dataGridViewCellStyle10;
            this.jine.HeaderText = "销售金额";
            this.jine.Name = "jine";
            this.jine.ReadOnly = true;
            this.jine.Width = 60;
            // 
            // Stock
            // 
            this.Stock.DataPropertyName = "Stock";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Stock.DefaultCellStyle = dataGridViewCellStyle11;
            this.Stock.HeaderText = "现库存";
            this.Stock.Name = "Stock";
            this.Stock.ReadOnly = true;
            this.Stock.Width = 60;
            // 
            // aoutoColumn
            // 
            this.aoutoColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.aoutoColumn.HeaderText = "";
            this.aoutoColumn.Name = "aoutoColumn";
            this.aoutoColumn.ReadOnly = true;
            // 
            // TotalStockM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1073, 514);
            this.Controls.Add(this.gvGoods);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.cmbPlace);
            this.Controls.Add(this.lbPlace);
            this.Name = "TotalStockM";
            this.Text = "综合库存查询";
            this.Load += new System.EventHandler(this.TotalStockM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvGoods)).EndInit();
            this.ResumeLayout(false);
        }

        //页面加载
        private void TotalStockM_Load(object sender, EventArgs e)
        {
            // Both combo boxes must be bound before GetStockInfo runs, because it reads their
            // SelectedValue; any failure here, including one rethrown from the query, ends in a
            // message box.
            try
            {
                // ParamInfo.LANGUAGE_FLAG picks a language-specific name column, and the alias
                // keeps it named PlaceName so DisplayMember works for every language.
                strSql = "SELECT PlaceName" + ParamInfo.LANGUAGE_FLAG + " PlaceName,PlaceID FROM TBPlace WHERE IsStock='1'";
                DataTable dtTemp = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // A synthetic row with PlaceID "00" is put at index 0, so the total warehouse is
                // the default selection; GetStockInfo treats "00" as the switch to the all-items
                // query.
                DataRow drTemp = dtTemp.NewRow();
                drTemp["PlaceName"] = "总仓库";
                drTemp["PlaceID"] = "00";
                dtTemp.Rows.InsertAt(drTemp, 0);
                cmbPlace.DataSource = dtTemp;
                cmbPlace.DisplayMember = "PlaceName";
                cmbPlace.ValueMember = "PlaceID";
                // Classes 1 and 2 are left out here, matching the ClassID filter in the
                // total-warehouse query.
                strSql="SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName,ClassID FROM TBMenuClass WHERE UseYn=0 AND ClassID<>1 AND ClassID<>2";
                dtTemp = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                drTemp = dtTemp.NewRow();
                drTemp["ClassName"] = "全部类别";
                // ClassID "0" means no class filter; GetStockInfo adds a class condition only when
                // the selected value differs from "0".
                drTemp["ClassID"] = "0";
                dtTemp.Rows.InsertAt(drTemp, 0);
                cmbType.DataSource = dtTemp;
                cmbType.DisplayMember = "ClassName";
                cmbType.ValueMember = "ClassID";
                // The initial load runs with both synthetic first rows selected: total warehouse,
                // all classes.
                GetStockInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //获取库存信息
        private void GetStockInfo()
        {
            // Assembles one SELECT whose per-item figures come from correlated subqueries, runs
            // it, derives Stock0 in memory and binds the table to the grid.
            try
            {           
                #region
                // Manifest IDs and sale times are matched against today's date in yyyyMMdd form,
                // so only today's movements count.
                string strToday = DateTime.Now.ToString("yyyyMMdd");
                string Caigou;//采购总数
                string Tuihuo;// 退货总数
                string diaoru;//调入总数
                string diaochu;//调出总数
                string pandian;//盘点总数
                string shuliang;//销售数量
                string jine;//销售金额
                // Total-warehouse rows come from TBMenuList, one per item; place rows come from
                // TBPlaceGoods, limited to the chosen place.
                if (cmbPlace.SelectedValue.ToString() == "00")//总仓库
                {

                    // substr(ManifestID,1,10) compares a two-letter type prefix plus the 8-digit
                    // date, so "JH" followed by today's date picks today's purchase documents into
                    // the place via InDepot.
                    Caigou = " (select sum(Amount) from TBManifestList where TBManifestList.MenuID=TBMenuList.MenuID and substr(ManifestID,1,10)='JH" + strToday + "' and ManifestID in (select ManifestID from TBManifest where InDepot='" + cmbPlace.SelectedValue.ToString() + "')) Caigou, ";
                    // Returns and transfers-out are summed from OutDepot documents and negated, so
                    // they come back as negative numbers.
                    Tuihuo = " (select sum(Amount)*-1 from TBManifestList where TBManifestList.MenuID=TBMenuList.MenuID and substr(ManifestID,1,10)='TH" + strToday + "' and ManifestID in (select ManifestID from TBManifest where OutDepot='" + cmbPlace.SelectedValue.ToString() + "')) Tuihuo, ";
                    // Transfers in and out both use the "DB" prefix; InDepot versus OutDepot
                    // decides which column a document feeds.
                    diaoru = " (select sum(Amount) from TBManifestList where TBManifestList.MenuID=TBMenuList.MenuID and substr(ManifestID,1,10)='DB" + strToday + "' and ManifestID in (select ManifestID from TBManifest where InDepot='" + cmbPlace.SelectedValue.ToString() + "')) diaoru, ";
                    diaochu = " (select sum(Amount)*-1 from TBManifestList where TBManifestList.MenuID=TBMenuList.MenuID and substr(ManifestID,1,10)='DB" + strToday + "' and ManifestID in (select ManifestID from TBManifest where OutDepot='" + cmbPlace.SelectedValue.ToString() + "')) diaochu, ";
                    pandian = " (select sum(Amount) from TBManifestList where TBManifestList.MenuID=TBMenuList.MenuID and substr(ManifestID,1,10)='PD" + strToday + "' and ManifestID in (select ManifestID from TBManifest where OutDepot='" + cmbPlace.SelectedValue.ToString() + "')) pandian, ";
                    // Today's sales quantity, negated, for rows with BuyFlag 1, 3 or 5; BuyTime's
                    // first 10 characters with dashes removed must equal today's yyyyMMdd.
                    shuliang = "(SELECT CAST(SUM(Counts) AS decimal(18, 1))*-1 FROM TBEndConsumList WHERE  TBEndConsumList.MenuID=TBMenuList.MenuID and " +
                            "   PlaceID='" + cmbPlace.SelectedValue.ToString() + "' and " +
                            " " +
                            " REPLACE(SUBSTR(BuyTime,1, 10), '-', '')='" + strToday + "' AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5)) shuliang, ";
                    // Sales amount multiplies ZPrice by Counts and CountFlag per row before
                    // summing, rounded to one decimal.
                    jine = "(SELECT CAST(SUM(ZPrice * Counts*CountFlag) AS decimal(18, 1)) FROM TBEndConsumList WHERE  TBEndConsumList.MenuID=TBMenuList.MenuID and PlaceID='" + cmbPlace.SelectedValue.ToString() + "' and " +
                                " " +
                                " REPLACE(SUBSTR(BuyTime,1, 10), '-', '')='" + strToday + "' AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5)) jine, ";
                    
                    
                    // Place column is the fixed text for the total warehouse, and Stock0 starts as
                    // '0' because the loop below overwrites it.
                    strSql = "SELECT '总仓库' PlaceID,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,MenuID, MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitID, '0' Stock0,";
                    strSql = strSql +Caigou + Tuihuo + diaoru + diaochu + pandian + shuliang + jine+ "Stock FROM TBMenuList WHERE IsStock='1' AND UseYn=0 AND ClassID<>1 AND ClassID<>2  ";
                    // The class filter is added only for a real class, never for the synthetic "0"
                    // row.
                    if (cmbType.SelectedValue.ToString() != "0")
                    {
                        strSql = strSql + " AND  ClassID=" + cmbType.SelectedValue.ToString();
                    }
                }
                else
                {

                    // Same movement subqueries as the total branch, correlated on
                    // TBPlaceGoods.MenuID and filtered by the selected place.
                    Caigou = " (select sum(Amount) from TBManifestList where TBManifestList.MenuID=TBPlaceGoods.MenuID and substr(ManifestID,1,10)='JH" + strToday + "' and ManifestID in (select ManifestID from TBManifest where InDepot='" + cmbPlace.SelectedValue.ToString() + "')) Caigou, ";
                    Tuihuo = " (select sum(Amount)*-1 from TBManifestList where TBManifestList.MenuID=TBPlaceGoods.MenuID and substr(ManifestID,1,10)='TH" + strToday + "' and ManifestID in (select ManifestID from TBManifest where OutDepot='" + cmbPlace.SelectedValue.ToString() + "')) Tuihuo, ";
                    diaoru = " (select sum(Amount) from TBManifestList where TBManifestList.MenuID=TBPlaceGoods.MenuID and substr(ManifestID,1,10)='DB" + strToday + "' and ManifestID in (select ManifestID from TBManifest where InDepot='" + cmbPlace.SelectedValue.ToString() + "')) diaoru, ";
                    diaochu = " (select sum(Amount)*-1 from TBManifestList where TBManifestList.MenuID=TBPlaceGoods.MenuID and substr(ManifestID,1,10)='DB" + strToday + "' and ManifestID in (select ManifestID from TBManifest where OutDepot='" + cmbPlace.SelectedValue.ToString() + "')) diaochu, ";
                    pandian = " (select sum(Amount) from TBManifestList where TBManifestList.MenuID=TBPlaceGoods.MenuID and substr(ManifestID,1,10)='PD" + strToday + "' and ManifestID in (select ManifestID from TBManifest where OutDepot='" + cmbPlace.SelectedValue.ToString() + "')) pandian, ";

                    shuliang = "(SELECT CAST(SUM(Counts) AS decimal(18, 1))*-1 FROM TBEndConsumList WHERE  TBEndConsumList.MenuID=TBPlaceGoods.MenuID and PlaceID='" + cmbPlace.SelectedValue.ToString() + "' and " +
                             " " +
                             " REPLACE(SUBSTR(BuyTime,1, 10), '-', '')='" + strToday + "' AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5)) shuliang, ";
                    jine = "(SELECT CAST(SUM(ZPrice * Counts*CountFlag) AS decimal(18, 1)) FROM TBEndConsumList WHERE  TBEndConsumList.MenuID=TBPlaceGoods.MenuID and PlaceID='" + cmbPlace.SelectedValue.ToString() + "' and " +
                                " " +
                                " REPLACE(SUBSTR(BuyTime,1, 10), '-', '')='" + strToday + "' AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5)) jine, ";

                    // Names are looked up per row from TBPlace, TBMenuClass, TBMenuList and
                    // TBUnit; the place name is aliased PlaceID to feed the PlaceID grid column.
                    strSql = "SELECT (SELECT PlaceName" + ParamInfo.LANGUAGE_FLAG + " FROM TBPlace WHERE PlaceID=TBPlaceGoods.PlaceID) PlaceID," +
                        "(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID IN (SELECT ClassID FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID)) ClassName," +
                        "MenuID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID) MenuName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID IN (SELECT UnitID FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID)) UnitID, '0' Stock0,";
                    strSql = strSql + Caigou +Tuihuo +diaoru+diaochu+pandian+shuliang+jine+ " Stock ";
                    // Only items flagged IsStock='1' and UseYn=0 that are linked to the selected
                    // place are listed.
                    strSql = strSql + " FROM TBPlaceGoods WHERE MenuID IN (SELECT MenuID FROM TBMenuList WHERE IsStock='1' AND UseYn=0) AND PlaceID='" + cmbPlace.SelectedValue.ToString() + "'";
                    if (cmbType.SelectedValue.ToString() != "0")
                    {
                        strSql = strSql + " AND  MenuID IN (SELECT MenuID FROM TBMenuList WHERE ClassID=" + cmbType.SelectedValue.ToString() + ")";
                    }
                }
                #endregion
                // Any subquery with no matching rows returns NULL, which reads back as an empty
                // string below.
                DataTable UasTemp = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                decimal m_Stock;
                int i;
                // Stock0 = Stock − Caigou − Tuihuo − diaoru − diaochu − pandian − shuliang; with
                // Stock 10, Caigou 3, Tuihuo −1, diaoru 2, diaochu −4, pandian 0 and shuliang −5
                // the result is 10−3+1−2+4−0+5 = 15.
                for (i = 0; i < UasTemp.Rows.Count; i++)
                {
                    m_Stock = 0;
                    // A NULL field gives an empty string, so that term is skipped instead of
                    // failing in Convert.ToDecimal.
                    if (UasTemp.Rows[i]["Stock"].ToString().Trim() != "")
                    {
                        // Stock and the movements can hold fractions (a purchase of 2.5, an
                        // ingredient taken at Nums × count), so they are added up as decimals.
                        m_Stock = m_Stock + Convert.ToDecimal(UasTemp.Rows[i]["Stock"].ToString().Trim());
                    }
                    // The lookup uses "caigou" while the alias is "Caigou"; DataTable column
                    // lookup falls back to a case-insensitive match, so this still finds it.
                    if (UasTemp.Rows[i]["caigou"].ToString().Trim() != "")
                    {
                        m_Stock = m_Stock - Convert.ToDecimal(UasTemp.Rows[i]["caigou"].ToString().Trim());
                    }
                    // Tuihuo and diaochu are already negative, so subtracting them adds the
                    // quantities back.
                    if (UasTemp.Rows[i]["Tuihuo"].ToString().Trim() != "")
                    {
                        m_Stock = m_Stock - Convert.ToDecimal(UasTemp.Rows[i]["Tuihuo"].ToString().Trim());
                    }
                    if (UasTemp.Rows[i]["diaoru"].ToString().Trim() != "")
                    {
                        m_Stock = m_Stock - Convert.ToDecimal(UasTemp.Rows[i]["diaoru"].ToString().Trim());
                    }
                    if (UasTemp.Rows[i]["diaochu"].ToString().Trim() != "")
                    {
                        m_Stock = m_Stock - Convert.ToDecimal(UasTemp.Rows[i]["diaochu"].ToString().Trim());
                    }
                    if (UasTemp.Rows[i]["pandian"].ToString().Trim() != "")
                    {
                        m_Stock = m_Stock - Convert.ToDecimal(UasTemp.Rows[i]["pandian"].ToString().Trim());
                    }
                    if (UasTemp.Rows[i]["shuliang"].ToString().Trim() != "")
                    {
                        m_Stock = m_Stock - Convert.ToDecimal(UasTemp.Rows[i]["shuliang"].ToString().Trim());
                    }
                    // The derived Stock0 replaces the '0' placeholder in the bound table.
                    UasTemp.Rows[i]["Stock0"] = m_Stock.ToString();
                }
                // Binding replaces the grid's previous result on each search.
                gvGoods.DataSource = UasTemp;
            }
            catch (Exception ex)
            {
                // Errors go up to the caller, which shows them in a message box.
                throw ex;
            }
        }

        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind0;
        }

        private void btnFind_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover image swap; MouseLeave puts the normal image back.
            btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind12;
        }

        private void btnFind_Enter(object sender, EventArgs e)
        {
            // When focus reaches the search button, it is sent on to the class combo box.
            cmbType.Select();
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                // Re-runs the query with the current place and class choices.
                GetStockInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnExcel_MouseLeave(object sender, EventArgs e)
        {
            btnExcel.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnExcel0;
        }

        private void btnExcel_MouseMove(object sender, MouseEventArgs e)
        {
            btnExcel.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnExcel1;
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            // Exports the grid as currently bound and shown.
            DataGridViewToExcel.DataGridviewShowToExcel(gvGoods, false);
        }
    }
}
