/*
 * A settled-bill query window: it lists bills from TBCheckIn for one counter, a bill or table
 * number fragment and an hour range, and shows their payment totals in a label. It also shows the
 * item lines of the selected bill in a second grid. Load fills the date pickers and the counter
 * list, then runs GetConsumMain followed by GetConsumList. That order matters: GetConsumMain
 * rebinds gvManifest, and GetConsumList reads the current row of that grid. The date preset panel,
 * the search button and grid clicks all re-enter the same two methods, and every query is built as
 * text into the shared strSQL field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using TortaVo.RENRONIX.Properties;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;



namespace TortaVo.RENRONIX.IXVELIN.TotalCount
{
    /// <summary>
    /// 收银明显查询
    /// </summary>
    public class QueryMoneyM : Common.Controls.BaseForm
    {
        /// <summary>
        /// Scratch buffer for SQL text. Each query step overwrites it just before running, so
        /// nothing in it carries over from one call to the next.
        /// </summary>
        string strSQL = "";
        private System.Windows.Forms.Panel pnlDate;
        private System.Windows.Forms.Label lbMonth1;
        private System.Windows.Forms.Label lbQianDay;
        private System.Windows.Forms.Label lbMonth2;
        private System.Windows.Forms.Label lbWeek1;
        private System.Windows.Forms.Label lbMonth3;
        private System.Windows.Forms.Label lbYesterday;
        private System.Windows.Forms.Label lbToDay;
        private System.Windows.Forms.Button btnDate;
        /// <summary>
        /// Its text is matched as a substring of both InputID and TableID. When it is empty the
        /// pattern becomes '%%', which matches every bill.
        /// </summary>
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtID;
        private System.Windows.Forms.Label lbID;
        /// <summary>
        /// Bound in Load to the counter IDs. GetConsumMain concatenates its SelectedValue into both
        /// queries, so the binding must exist before the first query runs.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbCount;
        private System.Windows.Forms.Label lbCount;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtDate2;
        /// <summary>
        /// Both pickers show hour precision, and the filter compares them only to the hour as
        /// yyyyMMddHH strings. Minutes and seconds on either bound are ignored.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtDate1;
        private System.Windows.Forms.Label lbDate;
        private System.Windows.Forms.Button btnFind;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public QueryMoneyM()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryMoneyM));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.lbMonth1 = new System.Windows.Forms.Label();
            this.lbQianDay = new System.Windows.Forms.Label();
            this.lbMonth2 = new System.Windows.Forms.Label();
            this.lbWeek1 = new System.Windows.Forms.Label();
            this.lbMonth3 = new System.Windows.Forms.Label();
            this.lbYesterday = new System.Windows.Forms.Label();
            this.lbToDay = new System.Windows.Forms.Label();
            this.btnDate = new System.Windows.Forms.Button();
            this.txtID = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbID = new System.Windows.Forms.Label();
            this.cmbCount = new System.Windows.Forms.ComboBox();
            this.lbCount = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dtDate2 = new System.Windows.Forms.DateTimePicker();
            this.dtDate1 = new System.Windows.Forms.DateTimePicker();
            this.lbDate = new System.Windows.Forms.Label();
            this.btnFind = new System.Windows.Forms.Button();
            this.gbGoods = new System.Windows.Forms.GroupBox();
            this.gvConsum = new System.Windows.Forms.DataGridView();
            this.TableID1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Counts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BuyFlagName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.aoutoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gvManifest = new System.Windows.Forms.DataGridView();
            this.InputID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TableID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.EndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SettleType1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ConsumPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceivedCash = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceivedTicket = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceivedCard = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceivedIC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReceivedCredit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CardDisCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FreeMoney = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Invoice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GroupID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.autoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbMsg = new System.Windows.Forms.Label();
            this.btnExcel = new System.Windows.Forms.Button();
            this.pnlDate.SuspendLayout();
            this.gbGoods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvConsum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvManifest)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlDate
            // 
            this.pnlDate.BackColor = System.Drawing.Color.White;
            this.pnlDate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDate.Controls.Add(this.lbMonth1);
            this.pnlDate.Controls.Add(this.lbQianDay);
            this.pnlDate.Controls.Add(this.lbMonth2);
            this.pnlDate.Controls.Add(this.lbWeek1);
            this.pnlDate.Controls.Add(this.lbMonth3);
            this.pnlDate.Controls.Add(this.lbYesterday);
            this.pnlDate.Controls.Add(this.lbToDay);
            this.pnlDate.Location = new System.Drawing.Point(286, 41);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(108, 182);
            this.pnlDate.TabIndex = 165;
            this.pnlDate.Visible = false;
            // 
            // lbMonth1
            // 
            this.lbMonth1.Location = new System.Drawing.Point(2, 96);
            this.lbMonth1.Name = "lbMonth1";
            this.lbMonth1.Size = new System.Drawing.Size(100, 23);
            this.lbMonth1.TabIndex = 18;
            this.lbMonth1.Text = "最近一个月";
            this.lbMonth1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMonth1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.lbMonth1.Click += new System.EventHandler(this.label_Click);
            // 
            // lbQianDay
            // 
            this.lbQianDay.Location = new System.Drawing.Point(3, 50);
            this.lbQianDay.Name = "lbQianDay";
            this.lbQianDay.Size = new System.Drawing.Size(100, 23);
            this.lbQianDay.TabIndex = 3;
            this.lbQianDay.Text = "前天";
            this.lbQianDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbQianDay.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.lbQianDay.Click += new System.EventHandler(this.label_Click);
            // 
            // lbMonth2
            // 
            this.lbMonth2.Location = new System.Drawing.Point(2, 119);
            this.lbMonth2.Name = "lbMonth2";
            this.lbMonth2.Size = new System.Drawing.Size(100, 23);
            this.lbMonth2.TabIndex = 17;
            this.lbMonth2.Text = "本月";
            this.lbMonth2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMonth2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.lbMonth2.Click += new System.EventHandler(this.label_Click);
            // 
            // lbWeek1
            // 
            this.lbWeek1.Location = new System.Drawing.Point(3, 73);
            this.lbWeek1.Name = "lbWeek1";
            this.lbWeek1.Size = new System.Drawing.Size(100, 23);
            this.lbWeek1.TabIndex = 2;
            this.lbWeek1.Text = "最近7天";
            this.lbWeek1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbWeek1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.lbWeek1.Click += new System.EventHandler(this.label_Click);
            // 
            // lbMonth3
            // 
            this.lbMonth3.Location = new System.Drawing.Point(3, 142);
            this.lbMonth3.Name = "lbMonth3";
            this.lbMonth3.Size = new System.Drawing.Size(100, 23);
            this.lbMonth3.TabIndex = 16;
            this.lbMonth3.Text = "上月";
            this.lbMonth3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbMonth3.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.lbMonth3.Click += new System.EventHandler(this.label_Click);
            // 
            // lbYesterday
            // 
            this.lbYesterday.Location = new System.Drawing.Point(4, 27);
            this.lbYesterday.Name = "lbYesterday";
            this.lbYesterday.Size = new System.Drawing.Size(100, 23);
            this.lbYesterday.TabIndex = 1;
            this.lbYesterday.Text = "昨天";
            this.lbYesterday.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbYesterday.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.lbYesterday.Click += new System.EventHandler(this.label_Click);
            // 
            // lbToDay
            // 
            this.lbToDay.BackColor = System.Drawing.Color.Gainsboro;
            this.lbToDay.Location = new System.Drawing.Point(4, 4);
            this.lbToDay.Name = "lbToDay";
            this.lbToDay.Size = new System.Drawing.Size(100, 23);
            this.lbToDay.TabIndex = 0;
            this.lbToDay.Text = "今天";
            this.lbToDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbToDay.MouseMove += new System.Windows.Forms.MouseEventHandler(this.label_MouseMove);
            this.lbToDay.Click += new System.EventHandler(this.label_Click);
            // 
            // btnDate
            // 
            this.btnDate.FlatAppearance.BorderSize = 0;
            this.btnDate.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDate.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDate.Image = ((System.Drawing.Image)(resources.GetObject("btnDate.Image")));
            this.btnDate.Location = new System.Drawing.Point(375, 19);
            this.btnDate.Name = "btnDate";
            this.btnDate.Size = new System.Drawing.Size(20, 21);
            this.btnDate.TabIndex = 164;
            this.btnDate.UseVisualStyleBackColor = true;
            this.btnDate.Click += new System.EventHandler(this.btnDate_Click);
            // 
            // txtID
            // 
            this.txtID.AcceptsReturn = true;
            this.txtID.Location = new System.Drawing.Point(632, 18);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(143, 21);
            this.txtID.TabIndex = 163;
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(540, 21);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(88, 18);
            this.lbID.TabIndex = 162;
            this.lbID.Text = "帐单号";
            this.lbID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbCount
            // 
            this.cmbCount.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCount.FormattingEnabled = true;
            this.cmbCount.Location = new System.Drawing.Point(450, 19);
            this.cmbCount.Name = "cmbCount";
            this.cmbCount.Size = new System.Drawing.Size(95, 20);
            this.cmbCount.TabIndex = 161;
            this.cmbCount.Visible = true;
            // 
            // lbCount
            // 
            this.lbCount.Location = new System.Drawing.Point(385, 22);
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(61, 18);
            this.lbCount.TabIndex = 160;
            this.lbCount.Text = "收银台";
            this.lbCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbCount.Visible = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(220, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 14);
            this.label1.TabIndex = 159;
            this.label1.Text = "～";
            // 
            // dtDate2
            // 
            this.dtDate2.CustomFormat = "yyyy年MM月dd日HH时";
            this.dtDate2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDate2.Location = new System.Drawing.Point(244, 19);
            this.dtDate2.Name = "dtDate2";
            this.dtDate2.ShowUpDown = true;
            this.dtDate2.Size = new System.Drawing.Size(130, 21);
            this.dtDate2.TabIndex = 158;
            // 
            // dtDate1
            // 
            this.dtDate1.CustomFormat = "yyyy年MM月dd日HH时";
            this.dtDate1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtDate1.Location = new System.Drawing.Point(82, 19);
            this.dtDate1.Name = "dtDate1";
            this.dtDate1.ShowUpDown = true;
            this.dtDate1.Size = new System.Drawing.Size(132, 21);
            this.dtDate1.TabIndex = 157;
            // 
            // lbDate
            // 
            this.lbDate.Location = new System.Drawing.Point(4, 21);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(76, 16);
            this.lbDate.TabIndex = 156;
            this.lbDate.Text = "日期范围";
            this.lbDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.btnFind.Location = new System.Drawing.Point(783, 4);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(54, 49);
            this.btnFind.TabIndex = 155;
            this.btnFind.UseVisualStyleBackColor = false;
            this.btnFind.MouseLeave += new System.EventHandler(this.btnFind_MouseLeave);
            this.btnFind.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnFind_MouseMove);
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            this.btnFind.Enter += new System.EventHandler(this.btnFind_Enter);
            // 
            // gbGoods
            // 
            this.gbGoods.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbGoods.Controls.Add(this.gvConsum);
            this.gbGoods.Location = new System.Drawing.Point(-3, 324);
            this.gbGoods.Name = "gbGoods";
            this.gbGoods.Size = new System.Drawing.Size(912, 210);
            this.gbGoods.TabIndex = 167;
            this.gbGoods.TabStop = false;
            this.gbGoods.Text = "商品信息";
            // 
            // gvConsum
            // 
            this.gvConsum.AllowUserToAddRows = false;
            this.gvConsum.AllowUserToDeleteRows = false;
            this.gvConsum.AllowUserToOrderColumns = true;
            this.gvConsum.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvConsum.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvConsum.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvConsum.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvConsum.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvConsum.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TableID1,
            this.MenuName,
            this.SPrice,
            this.ZPrice,
            this.Counts,
            this.Price,
            this.BuyFlagName,
            this.UnitName,
            this.ClassName,
            this.InDate,
            this.InUser,
            this.aoutoColumn});
            this.gvConsum.EnableHeadersVisualStyles = false;
            this.gvConsum.Location = new System.Drawing.Point(7, 20);
            this.gvConsum.MultiSelect = false;
            this.gvConsum.Name = "gvConsum";
            this.gvConsum.ReadOnly = true;
            this.gvConsum.RowHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gvConsum.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gvConsum.RowTemplate.Height = 23;
            this.gvConsum.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvConsum.Size = new System.Drawing.Size(896, 190);
            this.gvConsum.TabIndex = 13;
            // 
            // TableID1
            // 
            this.TableID1.DataPropertyName = "TableID1";
            this.TableID1.HeaderText = "餐台号";
            this.TableID1.Name = "TableID1";
            this.TableID1.ReadOnly = true;
            this.TableID1.Visible = false;
            // 
            // MenuName
            // 
            this.MenuName.DataPropertyName = "MenuName";
            this.MenuName.HeaderText = "商品名称";
            this.MenuName.Name = "MenuName";
            this.MenuName.ReadOnly = true;
            this.MenuName.Width = 120;
            // 
            // SPrice
            // 
            this.SPrice.DataPropertyName = "SPrice";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.SPrice.DefaultCellStyle = dataGridViewCellStyle3;
            this.SPrice.HeaderText = "单价";
            this.SPrice.Name = "SPrice";
            this.SPrice.ReadOnly = true;
            this.SPrice.Width = 70;
            // 
            // ZPrice
            // 
            this.ZPrice.DataPropertyName = "ZPrice";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ZPrice.DefaultCellStyle = dataGridViewCellStyle4;
            this.ZPrice.HeaderText = "折后单价";
            this.ZPrice.Name = "ZPrice";
            this.ZPrice.ReadOnly = true;
            this.ZPrice.Width = 70;
            // 
            // Counts
            // 
            this.Counts.DataPropertyName = "Counts";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Counts.DefaultCellStyle = dataGridViewCellStyle5;
            this.Counts.HeaderText = "数量";
            this.Counts.Name = "Counts";
            this.Counts.ReadOnly = true;
            this.Counts.Width = 70;
            // 
            // Price
            // 
            this.Price.DataPropertyName = "Price";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Price.DefaultCellStyle = dataGridViewCellStyle6;
            this.Price.HeaderText = "金额";
            this.Price.Name = "Price";
            this.Price.ReadOnly = true;
            this.Price.Width = 80;
            // 
            // BuyFlagName
            // 
            this.BuyFlagName.DataPropertyName = "BuyFlagName";
            this.BuyFlagName.HeaderText = "方式";
            this.BuyFlagName.Name = "BuyFlagName";
            this.BuyFlagName.ReadOnly = true;
            this.BuyFlagName.Visible = false;
            // 
            // UnitName
            // 
            this.UnitName.DataPropertyName = "UnitName";
            this.UnitName.HeaderText = "单位";
            this.UnitName.Name = "UnitName";
            this.UnitName.ReadOnly = true;
            // 
            // ClassName
            // 
            this.ClassName.DataPropertyName = "ClassName";
            this.ClassName.HeaderText = "类别";
            this.ClassName.Name = "ClassName";
            this.ClassName.ReadOnly = true;
            this.ClassName.Width = 120;
            // 
            // InDate
            // 
            this.InDate.DataPropertyName = "InDate";
            this.InDate.HeaderText = "购买时间";
            this.InDate.Name = "InDate";
            this.InDate.ReadOnly = true;
            this.InDate.Width = 120;
            // 
            // InUser
            // 
            this.InUser.DataPropertyName = "InUser";
            this.InUser.HeaderText = "操作员";
            this.InUser.Name = "InUser";
            this.InUser.ReadOnly = true;
            // 
            // aoutoColumn
            // 
            this.aoutoColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.aoutoColumn.HeaderText = "";
            this.aoutoColumn.Name = "aoutoColumn";
            this.aoutoColumn.ReadOnly = true;
            // 
            // gvManifest
            // 
            this.gvManifest.AllowUserToAddRows = false;
            this.gvManifest.AllowUserToDeleteRows = false;
            this.gvManifest.AllowUserToOrderColumns = true;
            this.gvManifest.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gvManifest.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvManifest.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvManifest.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gvManifest.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvManifest.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.InputID,
            this.TableID,
            this.EndTime,
            this.SettleType1,
            this.ConsumPrice,
            this.ReceivedCash,
            this.ReceivedTicket,
            this.ReceivedCard,
            this.ReceivedIC,
            this.ReceivedCredit,
            this.CardDisCount,
            this.FreeMoney,
            this.Invoice,
            this.GroupID,
            this.autoCol});
            this.gvManifest.EnableHeadersVisualStyles = false;
            this.gvManifest.Location = new System.Drawing.Point(4, 72);
            this.gvManifest.MultiSelect = false;
            this.gvManifest.Name = "gvManifest";
            this.gvManifest.ReadOnly = true;
            this.gvManifest.RowHeadersVisible = false;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.gvManifest.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.gvManifest.RowTemplate.Height = 23;
            this.gvManifest.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvManifest.Size = new System.Drawing.Size(896, 246);
            this.gvManifest.TabIndex = 168;
            this.gvManifest.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvManifest_CellMouseClick);
            // 
            // InputID
            // 
            this.InputID.DataPropertyName = "InputID";
            this.InputID.FillWeight = 150F;
            this.InputID.HeaderText = "账单号";
            this.InputID.Name = "InputID";
            this.InputID.ReadOnly = true;
            // 
            // TableID
            // 
            this.TableID.DataPropertyName = "TableID";
            this.TableID.HeaderText = "餐台号";
            this.TableID.Name = "TableID";
            this.TableID.ReadOnly = true;
            this.TableID.Visible = false;
            // 
            // EndTime
            // 
            this.EndTime.DataPropertyName = "EndTime";
            this.EndTime.FillWeight = 120F;
            this.EndTime.HeaderText = "结账时间";
            this.EndTime.Name = "EndTime";
            this.EndTime.ReadOnly = true;
            this.EndTime.Width = 120;
            // 
            // SettleType1
            // 
            this.SettleType1.DataPropertyName = "SettleType1";
            this.SettleType1.HeaderText = "结账方式";
            this.SettleType1.Name = "SettleType1";
            this.SettleType1.ReadOnly = true;
            this.SettleType1.Visible = false;
            // 
            // ConsumPrice
            // 
            this.ConsumPrice.DataPropertyName = "ConsumPrice";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ConsumPrice.DefaultCellStyle = dataGridViewCellStyle9;
            this.ConsumPrice.HeaderText = "消费总额";
            this.ConsumPrice.Name = "ConsumPrice";
            this.ConsumPrice.ReadOnly = true;
            // 
            // ReceivedCash
            // 
            this.ReceivedCash.DataPropertyName = "ReceivedCash";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ReceivedCash.DefaultCellStyle = dataGridViewCellStyle10;
            this.ReceivedCash.HeaderText = "实收现金";
            this.ReceivedCash.Name = "ReceivedCash";
            this.ReceivedCash.ReadOnly = true;
            // 
            // ReceivedTicket
            // 
            this.ReceivedTicket.DataPropertyName = "ReceivedTicket";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ReceivedTicket.DefaultCellStyle = dataGridViewCellStyle11;
            this.ReceivedTicket.HeaderText = "代金卷金额";
            this.ReceivedTicket.Name = "ReceivedTicket";
            this.ReceivedTicket.ReadOnly = true;
            // 
            // ReceivedCard
            // 
            this.ReceivedCard.DataPropertyName = "ReceivedCard";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ReceivedCard.DefaultCellStyle = dataGridViewCellStyle12;
            this.ReceivedCard.HeaderText = "会员卡结算金额";
            this.ReceivedCard.Name = "ReceivedCard";
            this.ReceivedCard.ReadOnly = true;
            // 
            // ReceivedIC
            // 
            this.ReceivedIC.DataPropertyName = "ReceivedIC";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ReceivedIC.DefaultCellStyle = dataGridViewCellStyle13;
            this.ReceivedIC.HeaderText = "银行卡金额";
            this.ReceivedIC.Name = "ReceivedIC";
            this.ReceivedIC.ReadOnly = true;
            // 
            // ReceivedCredit
            // 
            this.ReceivedCredit.DataPropertyName = "ReceivedCredit";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.ReceivedCredit.DefaultCellStyle = dataGridViewCellStyle14;
            this.ReceivedCredit.HeaderText = "挂账金额";
            this.ReceivedCredit.Name = "ReceivedCredit";
            this.ReceivedCredit.ReadOnly = true;
            this.ReceivedCredit.Visible = false;
            // 
            // CardDisCount
            // 
            this.CardDisCount.DataPropertyName = "CardDisCount";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CardDisCount.DefaultCellStyle = dataGridViewCellStyle15;
            this.CardDisCount.HeaderText = "优惠金额";
            this.CardDisCount.Name = "CardDisCount";
            this.CardDisCount.ReadOnly = true;
            // 
            // FreeMoney
            // 
            this.FreeMoney.DataPropertyName = "FreeMoney";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.FreeMoney.DefaultCellStyle = dataGridViewCellStyle16;
            this.FreeMoney.HeaderText = "免单金额";
            this.FreeMoney.Name = "FreeMoney";
            this.FreeMoney.ReadOnly = true;
            this.FreeMoney.Visible = false;
            // 
            // Invoice
            // 
            this.Invoice.DataPropertyName = "Invoice";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Invoice.DefaultCellStyle = dataGridViewCellStyle17;
            this.Invoice.HeaderText = "发票金额";
            this.Invoice.Name = "Invoice";
            this.Invoice.ReadOnly = true;
            this.Invoice.Visible = false;
            // 
            // GroupID
            // 
            this.GroupID.DataPropertyName = "GroupID";
            this.GroupID.HeaderText = "GroupID";
            this.GroupID.Name = "GroupID";
            this.GroupID.ReadOnly = true;
            this.GroupID.Visible = false;
            // 
            // autoCol
            // 
            this.autoCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.autoCol.HeaderText = "";
            this.autoCol.Name = "autoCol";
            this.autoCol.ReadOnly = true;
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.ForeColor = System.Drawing.Color.DarkGreen;
            this.lbMsg.Location = new System.Drawing.Point(6, 56);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(41, 12);
            this.lbMsg.TabIndex = 169;
            this.lbMsg.Text = "label2";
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
            this.btnExcel.Location = new System.Drawing.Point(843, 4);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(54, 49);
            this.btnExcel.TabIndex = 191;
            this.btnExcel.UseVisualStyleBackColor = false;
            this.btnExcel.MouseLeave += new System.EventHandler(this.btnExcel_MouseLeave);
            this.btnExcel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnExcel_MouseMove);
            this.btnExcel.Click += new System.EventHandler(this.btnExcel_Click);
            // 
            // QueryMoneyM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(906, 539);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.cmbCount);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.gvManifest);
            this.Controls.Add(this.gbGoods);
            this.Controls.Add(this.pnlDate);
            this.Controls.Add(this.btnDate);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.lbCount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dtDate2);
            this.Controls.Add(this.dtDate1);
            this.Controls.Add(this.lbDate);
            this.Controls.Add(this.btnFind);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "QueryMoneyM";
            this.Text = "收银明显查询";
            this.Load += new System.EventHandler(this.QueryMoneyM_Load);
            this.pnlDate.ResumeLayout(false);
            this.gbGoods.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvConsum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvManifest)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.GroupBox gbGoods;
        private System.Windows.Forms.DataGridView gvConsum;
        /// <summary>
        /// GetConsumList reads the hidden GroupID column and the InputID column from this grid's
        /// current row. Columns bind through DataPropertyName, so the SQL aliases must keep those
        /// names.
        /// </summary>
        private System.Windows.Forms.DataGridView gvManifest;
        private System.Windows.Forms.DataGridViewTextBoxColumn TableID1;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn Counts;
        private System.Windows.Forms.DataGridViewTextBoxColumn Price;
        private System.Windows.Forms.DataGridViewTextBoxColumn BuyFlagName;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassName;
        private System.Windows.Forms.DataGridViewTextBoxColumn InDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn InUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn aoutoColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn InputID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TableID;
        private System.Windows.Forms.DataGridViewTextBoxColumn EndTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn SettleType1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ConsumPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceivedCash;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceivedTicket;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceivedCard;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceivedIC;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceivedCredit;
        private System.Windows.Forms.DataGridViewTextBoxColumn CardDisCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn FreeMoney;
        private System.Windows.Forms.DataGridViewTextBoxColumn Invoice;
        private System.Windows.Forms.DataGridViewTextBoxColumn GroupID;
        private System.Windows.Forms.DataGridViewTextBoxColumn autoCol;
        private System.Windows.Forms.Label lbMsg;
        private System.Windows.Forms.Button btnExcel;

        private void QueryMoneyM_Load(object sender, EventArgs e)
        {
            try
            {
                // Formatting to "yyyy-MM-dd 00:00:00" and parsing the text back drops the time of
                // day. For example, 14:37 becomes midnight of the same day, so the default range
                // runs from midnight to now.
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                dtDate2.Value = DateTime.Now;

                // 获得吧台信息
                strSQL = "SELECT '吧台'||EndCounterID CounterName,EndCounterID FROM TBCheckIn WHERE EndCounterID<>0 GROUP BY EndCounterID";
                // Lists each nonzero EndCounterID once, with a display name built by string
                // concatenation inside the SQL.
                DataTable tb = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // When there are no such rows, a placeholder counter 0 is added. This keeps the
                // combo non-empty, so SelectedValue is never null when GetConsumMain concatenates
                // it.
                if (tb.Rows.Count == 0)
                {
                    DataRow ro1 = tb.NewRow();
                    ro1["CounterName"] = "吧台0";
                    ro1["EndCounterID"] = "0";
                    tb.Rows.Add(ro1);
                }
                cmbCount.DataSource = tb;
                cmbCount.DisplayMember = "CounterName";
                cmbCount.ValueMember = "EndCounterID";

                // The bill list must be bound first; otherwise GetConsumList finds no selected row
                // and clears the details grid.
                GetConsumMain();
                GetConsumList();
            }
            catch (Exception ex)
            {
                throw ex;
                
            }

        }

        #region "消费主表查询"

        /// <summary>
        /// 消费主表查询
        /// </summary>
        private void GetConsumMain()
        {
            try
            {
                // Single quotes are doubled so the text can sit inside the quoted LIKE literals
                // below.
                string strID = txtID.Text.Replace("'", "''");
                // Settle type 2 is handled apart from the others: its ReceivedCash shows as 0 and
                // moves into FreeMoney. CardDisCount shows the sum of three discount fields. For
                // the date filter, the first 13 characters of StrTime, in the form "YYYY-MM-DD
                // HH", lose their '-' and ' ' characters to become "YYYYMMDDHH". That string is
                // compared with each picker's yyyyMMddHH, and both bounds are inclusive. So an end
                // hour of 23 takes in every minute from 23:00 to 23:59.
                strSQL = "SELECT InputID,TableID,EndTime,"
                       + "CASE SettleType WHEN 0 THEN '正常' WHEN 1 THEN '任意定价' WHEN 2 THEN '免单' WHEN 3 THEN '退单' WHEN 4 THEN '一台多开直接结账' WHEN 5 THEN '一台多开手动结账' END SettleType1,"
                       + "SumShould ConsumPrice,CASE SettleType WHEN 2 THEN 0 ELSE ReceivedCash END ReceivedCash,ReceivedTicket,ReceivedCard,ReceivedIC,ReceivedCredit,CardDisCount+SuiyiDisCount+DJDisCount CardDisCount,CASE SettleType WHEN 2 THEN ReceivedCash ELSE 0 END FreeMoney,Invoice,GroupID"
                       + " FROM TBCheckIn WHERE IsSettle=1 AND EndCounterID=" + cmbCount.SelectedValue.ToString()
                       + " AND (InputID LIKE '%" + strID + "%' OR TableID LIKE '%" + strID + "%')"
                       + " AND   REPLACE(REPLACE(SUBSTR(StrTime, 1, 13), '-', ''), ' ', '')>='" + dtDate1.Value.ToString("yyyyMMddHH")
                       + "' AND  REPLACE(REPLACE(SUBSTR(StrTime, 1, 13), '-', ''), ' ', '')<='" + dtDate2.Value.ToString("yyyyMMddHH")
                       + "' ORDER BY EndTime DESC";
                // Only bills with IsSettle=1 at the chosen counter appear, newest EndTime first.
                this.gvManifest.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSQL);     
                //合计统计
                strSQL = "SELECT SUM(SumShould) ConsumPrice,SUM(CASE SettleType WHEN 2 THEN 0 ELSE ReceivedCash END) ReceivedCash,SUM(ReceivedTicket) ReceivedTicket,SUM(ReceivedCard) ReceivedCard,SUM(ReceivedIC) ReceivedIC,SUM(ReceivedCredit) ReceivedCredit,SUM(CardDisCount+SuiyiDisCount+DJDisCount) CardDisCount,SUM(CASE SettleType WHEN 2 THEN ReceivedCash ELSE 0 END) FreeMoney,SUM(Invoice) Invoice"
                       + " FROM TBCheckIn WHERE IsSettle=1 AND EndCounterID=" + cmbCount.SelectedValue.ToString()
                       + " AND (InputID LIKE '%" + strID + "%' OR TableID LIKE '%" + strID + "%')"
                       + " AND   REPLACE(REPLACE(SUBSTR(StrTime, 1, 13), '-', ''), ' ', '')>='" + dtDate1.Value.ToString("yyyyMMddHH")
                       + "' AND  REPLACE(REPLACE(SUBSTR(StrTime, 1, 13), '-', ''), ' ', '')<='" + dtDate2.Value.ToString("yyyyMMddHH")
                       + "'";
            
                // The totals query uses the same filter. An aggregate without GROUP BY returns one
                // row even when nothing matches, with NULL sums in that case.
                DataTable tb = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // The label captions come from one pipe-separated TBComboList entry.
                // ParamInfo.LANGUAGE_FLAG is appended to the column name to choose which ItemText
                // column is read.
                strSQL = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='JZFS'";
                // The captions are matched to the nine totals by position, so the entry must split
                // into at least nine parts. If it has fewer, indexing Zf throws, and the exception
                // is rethrown from the catch below.
                string[] Zf = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString().Split('|');
              
                // Both this branch and the blank-sum branch below show zero for every caption.
                if (tb.Rows.Count == 0)
                {
                    lbMsg.Text = Zf[0] + "：0.0  " + Zf[1] + "：0.0  " + Zf[2] + "：0.0  " + Zf[3] + "：0.0  " + Zf[4] + "：0.0  " + Zf[5] + "：0.0  " + Zf[6] + "：0.0  " + Zf[7] + "：0.0  " + Zf[8] + "：0.0";

                }
                else
                {
                    // A NULL sum converts to an empty string, so a blank ConsumPrice is used as
                    // the sign that no bill matched.
                    if (tb.Rows[0]["ConsumPrice"].ToString().Trim() == "") 
                    {
                        lbMsg.Text = Zf[0] + "：0.0  " + Zf[1] + "：0.0  " + Zf[2] + "：0.0  " + Zf[3] + "：0.0  " + Zf[4] + "：0.0  " + Zf[5] + "：0.0  " + Zf[6] + "：0.0  " + Zf[7] + "：0.0  " + Zf[8] + "：0.0";
                    }
                    else
                    {
                        // Each sum is rounded to one decimal, so 1234.56 shows as "1234.6". Items
                        // are separated by two spaces.
                        lbMsg.Text = Zf[0] + "：" + Convert.ToDecimal(tb.Rows[0]["ConsumPrice"].ToString()).ToString("0.0") + "  "
                        + Zf[1] + "：" + Convert.ToDecimal(tb.Rows[0]["ReceivedCash"].ToString()).ToString("0.0") + "  "
                        + Zf[2] + "：" + Convert.ToDecimal(tb.Rows[0]["ReceivedTicket"].ToString()).ToString("0.0") + "  "
                        + Zf[3] + "：" + Convert.ToDecimal(tb.Rows[0]["ReceivedCard"].ToString()).ToString("0.0") + "  "
                        + Zf[4] + "：" + Convert.ToDecimal(tb.Rows[0]["ReceivedIC"].ToString()).ToString("0.0") + "  "
                        + Zf[5] + "：" + Convert.ToDecimal(tb.Rows[0]["ReceivedCredit"].ToString()).ToString("0.0") + "  "
                        + Zf[6] + "：" + Convert.ToDecimal(tb.Rows[0]["CardDisCount"].ToString()).ToString("0.0") + "  "
                        + Zf[7] + "：" + Convert.ToDecimal(tb.Rows[0]["FreeMoney"].ToString()).ToString("0.0") + "  "
                        + Zf[8] + "：" + Convert.ToDecimal(tb.Rows[0]["Invoice"].ToString()).ToString("0.0");
                    }
                }
             
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 消费明细查询
        /// </summary>
        private void GetConsumList()
        {
            try
            {
                // With no selected bill, the details grid is cleared instead of left showing a
                // stale bill.
                if (gvManifest.SelectedRows.Count == 0)
                {
                    this.gvConsum.DataSource = null;
                    return;
                }
    
                // A blank GroupID means a single bill, so only its own lines are loaded. Otherwise
                // the lines of every bill sharing the group are loaded together.
                if (gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim() == "")
                {
                    // Price is computed as ZPrice*Counts*CountFlag. The correlated subselects turn
                    // the stored IDs into names, using the language suffix, and TableID1 gives
                    // each line's table.
                    strSQL = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBEndConsumList.InputID) TableID1,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,SPrice,ZPrice,"
                           + " Counts,ZPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBEndConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBEndConsumList.ClassID) ClassName,BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBEndConsumList.InUser) InUser"
                           + " FROM TBEndConsumList WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Replace("'", "''")
                           + "' ORDER BY OrderNo"; 
                }
                else
                {
                    // 获得合单账单
                    strSQL = "SELECT InputID FROM TBCheckIn WHERE GroupID='" + gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim().Replace("'", "''") + "'";

                    // Collects every InputID in the group. The selected bill carries this GroupID,
                    // so it normally appears here as well.
                    DataTable tb = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    strSQL = "SELECT  (SELECT TableID FROM TBCheckIn WHERE InputID=TBEndConsumList.InputID) TableID1,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,SPrice,ZPrice,"
                          + " Counts,ZPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBEndConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBEndConsumList.ClassID) ClassName,BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBEndConsumList.InUser) InUser"
                          + " FROM TBEndConsumList WHERE ";
                    // Builds an OR chain with one clause per grouped bill.
                    for (int i = 0; i < tb.Rows.Count; i++)
                    {
                        strSQL = strSQL + "InputID='" + tb.Rows[i]["InputID"].ToString().Replace("'", "''") + "' OR ";
                    }
                    // Removes the trailing "OR " (three characters). For example, "InputID='A' OR
                    // InputID='B' OR " becomes "InputID='A' OR InputID='B' ". This relies on the
                    // loop having added at least one clause.
                    strSQL = strSQL.Substring(0, strSQL.Length - 3);
                    // Ordering by table first keeps the lines of each merged bill together.
                    strSQL += " ORDER BY TableID1,OrderNo"; 
                }
                this.gvConsum.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSQL);

            }
            catch (Exception ex)
            {
                // Errors here go to a message box, while GetConsumMain passes its exceptions on to
                // the caller.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            // Puts back the normal image when the pointer leaves the button.
            this.btnFind.BackgroundImage = Resources.btnFind0;
        }

        private void btnFind_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the hover image while the pointer is over the button.
            this.btnFind.BackgroundImage = Resources.btnFind12;

        }
        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFind_Click(object sender, EventArgs e)
        {
            // Reruns the bill query with the current filters, then reloads the details for
            // whichever row is current after rebinding.
            try
            {
                // 得到账单记录
                GetConsumMain();
                // 得到选中账单的消费明细
                GetConsumList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
           
        }

        /// <summary>
        /// focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            // When the search button gains focus, for example by tabbing, focus moves straight to
            // the bill number box instead.
            this.txtID.Focus();
        }

        private void btnDate_Click(object sender, EventArgs e)
        {
            try
            {
                // The preset panel starts hidden and is only hidden again from label_Click.
                pnlDate.Visible = true;
                pnlDate.BringToFront();
                pnlDate.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void label_MouseMove(object sender, MouseEventArgs e)
        {
            // Resets all seven preset labels before highlighting the one under the pointer, so
            // only one label is shaded at a time.
            this.lbToDay.BackColor = Color.White;
            this.lbYesterday.BackColor = Color.White;
            this.lbQianDay.BackColor = Color.White;
            this.lbWeek1.BackColor = Color.White;
            this.lbMonth1.BackColor = Color.White;
            this.lbMonth2.BackColor = Color.White;
            this.lbMonth3.BackColor = Color.White;

            ((Label)sender).BackColor = Color.Gainsboro;
        }

        private void label_Click(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            // The presets are chosen by control Name, so a designer rename would make that preset
            // do nothing except close the panel.
            switch (lb.Name)
            {
                case "lbToDay":
                    this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                    // The end is set to 23:00 rather than midnight. Because the filter works to
                    // the hour, 23:00 takes in the whole last hour of the day.
                    this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                    GetConsumMain();
                    break;
                case "lbYesterday":
                    this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 00:00:00"));
                    this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 23:00:00"));
                    GetConsumMain();
                    break;
                case "lbQianDay":
                    this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd 00:00:00"));
                    this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd 23:00:00"));
                    GetConsumMain();
                    break;
                case "lbWeek1":
                    // Runs from midnight seven days ago to the end of today, which covers eight
                    // calendar days including today.
                    this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd 00:00:00"));
                    this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                    GetConsumMain();
                    break;
                case "lbMonth1":
                    // AddMonths(-1) keeps the same day number where possible, so the range starts
                    // on that day of the previous month.
                    this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd 00:00:00"));
                    this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                    GetConsumMain();
                    break;
                case "lbMonth2":
                    // The "-01" literal fixes the start at the first day of the current month.
                    this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM" + "-01" + " 00:00:00"));
                    this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                    GetConsumMain();
                    break;
                case "lbMonth3":
                    // AddMonths(-1) before formatting also rolls January back to December of the
                    // previous year.
                    this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM" + "-01" + " 00:00:00"));
                    // The first of the current month at 23:00, minus one day, gives the last day
                    // of the previous month at 23:00, whether that month has 28, 29, 30 or 31
                    // days.
                    this.dtDate2.Value = Convert.ToDateTime(Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM" + "-01" + " 23:00:00")).AddDays(-1));
                    GetConsumMain();
                    break;
            }
            // The panel is closed and the details refreshed after any label click. Because
            // GetConsumMain has just rebound gvManifest, GetConsumList reads its new current row.
            this.pnlDate.Visible = false;
            GetConsumList();
        }

        private void gvManifest_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Nothing is reloaded when no row is selected.
                if (gvManifest.SelectedRows.Count == 0)
                {
                    return;
                }
                // Any cell click reloads the details from the grid's current row.
                GetConsumList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnExcel_MouseLeave(object sender, EventArgs e)
        {
            // Puts back the normal image when the pointer leaves the button.
            this.btnExcel.BackgroundImage = Resources.btnExcel0;
        }

        private void btnExcel_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the hover image while the pointer is over the button.
            this.btnExcel.BackgroundImage = Resources.btnExcel1;
        }

        private void btnExcel_Click(object sender, EventArgs e)
        {
            // Exports the bill grid only, not the item grid, through the shared
            // DataGridViewToExcel helper.
            DataGridViewToExcel.DataGridviewShowToExcel(gvManifest, false);
        }
    }
}
