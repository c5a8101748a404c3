namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    partial class GetPointM
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GetPointM));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lbID = new System.Windows.Forms.Label();
            this.gbPoint = new System.Windows.Forms.GroupBox();
            this.gvPointGoods = new System.Windows.Forms.DataGridView();
            this.GoodsID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoodsName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinusPoint = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MaxNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnNewPoint = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.gpPoint1 = new System.Windows.Forms.GroupBox();
            this.gvPoint1 = new System.Windows.Forms.DataGridView();
            this.GoodsID1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GoodsName1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Num1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinusPoint1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.gbPoint3 = new System.Windows.Forms.GroupBox();
            this.gvPoint2 = new System.Windows.Forms.DataGridView();
            this.GoodsName2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Num2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MinusPoint2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InDate2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserName2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrderID2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lbName = new System.Windows.Forms.Label();
            this.lbPW = new System.Windows.Forms.Label();
            this.txtPW = new System.Windows.Forms.TextBox();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.lbName1 = new System.Windows.Forms.Label();
            this.lbType1 = new System.Windows.Forms.Label();
            this.lbType = new System.Windows.Forms.Label();
            this.lbPoint1 = new System.Windows.Forms.Label();
            this.lbPoint = new System.Windows.Forms.Label();
            this.lbState1 = new System.Windows.Forms.Label();
            this.lbState = new System.Windows.Forms.Label();
            this.btnAddPoint = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPoint = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbPoint.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvPointGoods)).BeginInit();
            this.gpPoint1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvPoint1)).BeginInit();
            this.gbPoint3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvPoint2)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(452, 9);
            this.txtID.MaxLength = 20;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(117, 21);
            this.txtID.TabIndex = 134;
            this.txtID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtID_KeyPress);
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(363, 15);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(83, 15);
            this.lbID.TabIndex = 135;
            this.lbID.Text = "会员卡号";
            this.lbID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbPoint
            // 
            this.gbPoint.Controls.Add(this.gvPointGoods);
            this.gbPoint.Controls.Add(this.btnNewPoint);
            this.gbPoint.Location = new System.Drawing.Point(12, 118);
            this.gbPoint.Name = "gbPoint";
            this.gbPoint.Size = new System.Drawing.Size(286, 275);
            this.gbPoint.TabIndex = 136;
            this.gbPoint.TabStop = false;
            this.gbPoint.Text = "可选赠送物品列表";
            // 
            // gvPointGoods
            // 
            this.gvPointGoods.AllowUserToAddRows = false;
            this.gvPointGoods.AllowUserToDeleteRows = false;
            this.gvPointGoods.AllowUserToOrderColumns = true;
            this.gvPointGoods.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvPointGoods.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvPointGoods.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvPointGoods.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvPointGoods.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GoodsID,
            this.GoodsName,
            this.MinusPoint,
            this.MaxNum,
            this.dataGridViewTextBoxColumn5});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvPointGoods.DefaultCellStyle = dataGridViewCellStyle2;
            this.gvPointGoods.EnableHeadersVisualStyles = false;
            this.gvPointGoods.Location = new System.Drawing.Point(6, 55);
            this.gvPointGoods.MultiSelect = false;
            this.gvPointGoods.Name = "gvPointGoods";
            this.gvPointGoods.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvPointGoods.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.gvPointGoods.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gvPointGoods.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gvPointGoods.RowTemplate.Height = 23;
            this.gvPointGoods.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvPointGoods.Size = new System.Drawing.Size(272, 214);
            this.gvPointGoods.TabIndex = 18;
            this.gvPointGoods.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvPointGoods_CellMouseDoubleClick);
            // 
            // GoodsID
            // 
            this.GoodsID.DataPropertyName = "GoodsID";
            this.GoodsID.HeaderText = "GoodsID";
            this.GoodsID.Name = "GoodsID";
            this.GoodsID.ReadOnly = true;
            this.GoodsID.Visible = false;
            this.GoodsID.Width = 5;
            // 
            // GoodsName
            // 
            this.GoodsName.DataPropertyName = "GoodsName";
            this.GoodsName.HeaderText = "物品名称";
            this.GoodsName.Name = "GoodsName";
            this.GoodsName.ReadOnly = true;
            this.GoodsName.Width = 120;
            // 
            // MinusPoint
            // 
            this.MinusPoint.DataPropertyName = "MinusPoint";
            this.MinusPoint.HeaderText = "减扣积分";
            this.MinusPoint.Name = "MinusPoint";
            this.MinusPoint.ReadOnly = true;
            this.MinusPoint.Width = 60;
            // 
            // MaxNum
            // 
            this.MaxNum.DataPropertyName = "MaxNum";
            this.MaxNum.HeaderText = "最大数量";
            this.MaxNum.Name = "MaxNum";
            this.MaxNum.ReadOnly = true;
            this.MaxNum.Width = 60;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn5.HeaderText = "";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // btnNewPoint
            // 
            this.btnNewPoint.BackColor = System.Drawing.Color.Transparent;
            this.btnNewPoint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNewPoint.BackgroundImage")));
            this.btnNewPoint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnNewPoint.FlatAppearance.BorderSize = 0;
            this.btnNewPoint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnNewPoint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnNewPoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNewPoint.ForeColor = System.Drawing.Color.White;
            this.btnNewPoint.Location = new System.Drawing.Point(6, 20);
            this.btnNewPoint.Name = "btnNewPoint";
            this.btnNewPoint.Size = new System.Drawing.Size(105, 29);
            this.btnNewPoint.TabIndex = 17;
            this.btnNewPoint.Text = "新建兑分物品";
            this.btnNewPoint.UseVisualStyleBackColor = true;
            this.btnNewPoint.Click += new System.EventHandler(this.btnNewPoint_Click);
            // 
            // gpPoint1
            // 
            this.gpPoint1.Controls.Add(this.gvPoint1);
            this.gpPoint1.Controls.Add(this.btnSave);
            this.gpPoint1.Location = new System.Drawing.Point(349, 118);
            this.gpPoint1.Name = "gpPoint1";
            this.gpPoint1.Size = new System.Drawing.Size(282, 275);
            this.gpPoint1.TabIndex = 137;
            this.gpPoint1.TabStop = false;
            this.gpPoint1.Text = "已选赠送物品列表";
            // 
            // gvPoint1
            // 
            this.gvPoint1.AllowUserToAddRows = false;
            this.gvPoint1.AllowUserToDeleteRows = false;
            this.gvPoint1.AllowUserToOrderColumns = true;
            this.gvPoint1.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvPoint1.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvPoint1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.gvPoint1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvPoint1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GoodsID1,
            this.GoodsName1,
            this.Num1,
            this.MinusPoint1,
            this.dataGridViewTextBoxColumn7});
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvPoint1.DefaultCellStyle = dataGridViewCellStyle6;
            this.gvPoint1.EnableHeadersVisualStyles = false;
            this.gvPoint1.Location = new System.Drawing.Point(6, 55);
            this.gvPoint1.MultiSelect = false;
            this.gvPoint1.Name = "gvPoint1";
            this.gvPoint1.ReadOnly = true;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvPoint1.RowHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.gvPoint1.RowHeadersVisible = false;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.Color.Black;
            this.gvPoint1.RowsDefaultCellStyle = dataGridViewCellStyle8;
            this.gvPoint1.RowTemplate.Height = 23;
            this.gvPoint1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvPoint1.Size = new System.Drawing.Size(270, 214);
            this.gvPoint1.TabIndex = 19;
            this.gvPoint1.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvPoint1_CellMouseDoubleClick);
            // 
            // GoodsID1
            // 
            this.GoodsID1.DataPropertyName = "GoodsID1";
            this.GoodsID1.HeaderText = "GoodsID1";
            this.GoodsID1.Name = "GoodsID1";
            this.GoodsID1.ReadOnly = true;
            this.GoodsID1.Visible = false;
            this.GoodsID1.Width = 5;
            // 
            // GoodsName1
            // 
            this.GoodsName1.DataPropertyName = "GoodsName1";
            this.GoodsName1.HeaderText = "物品名称";
            this.GoodsName1.Name = "GoodsName1";
            this.GoodsName1.ReadOnly = true;
            this.GoodsName1.Width = 120;
            // 
            // Num1
            // 
            this.Num1.DataPropertyName = "Num1";
            this.Num1.HeaderText = "数量";
            this.Num1.Name = "Num1";
            this.Num1.ReadOnly = true;
            this.Num1.Width = 50;
            // 
            // MinusPoint1
            // 
            this.MinusPoint1.DataPropertyName = "MinusPoint1";
            this.MinusPoint1.HeaderText = "减扣积分";
            this.MinusPoint1.Name = "MinusPoint1";
            this.MinusPoint1.ReadOnly = true;
            this.MinusPoint1.Width = 70;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn7.HeaderText = "";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.Enabled = false;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(144, 20);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(132, 29);
            this.btnSave.TabIndex = 18;
            this.btnSave.Text = "保存当前赠送物品";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gbPoint3
            // 
            this.gbPoint3.Controls.Add(this.gvPoint2);
            this.gbPoint3.Location = new System.Drawing.Point(12, 401);
            this.gbPoint3.Name = "gbPoint3";
            this.gbPoint3.Size = new System.Drawing.Size(619, 178);
            this.gbPoint3.TabIndex = 138;
            this.gbPoint3.TabStop = false;
            this.gbPoint3.Text = "历时赠送物品列表";
            // 
            // gvPoint2
            // 
            this.gvPoint2.AllowUserToAddRows = false;
            this.gvPoint2.AllowUserToDeleteRows = false;
            this.gvPoint2.AllowUserToOrderColumns = true;
            this.gvPoint2.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvPoint2.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvPoint2.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle9;
            this.gvPoint2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvPoint2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GoodsName2,
            this.Num2,
            this.MinusPoint2,
            this.InDate2,
            this.UserName2,
            this.OrderID2,
            this.dataGridViewTextBoxColumn13});
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gvPoint2.DefaultCellStyle = dataGridViewCellStyle10;
            this.gvPoint2.EnableHeadersVisualStyles = false;
            this.gvPoint2.Location = new System.Drawing.Point(6, 20);
            this.gvPoint2.MultiSelect = false;
            this.gvPoint2.Name = "gvPoint2";
            this.gvPoint2.ReadOnly = true;
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.BackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle11.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle11.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle11.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle11.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle11.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvPoint2.RowHeadersDefaultCellStyle = dataGridViewCellStyle11;
            this.gvPoint2.RowHeadersVisible = false;
            dataGridViewCellStyle12.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle12.SelectionForeColor = System.Drawing.Color.Black;
            this.gvPoint2.RowsDefaultCellStyle = dataGridViewCellStyle12;
            this.gvPoint2.RowTemplate.Height = 23;
            this.gvPoint2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvPoint2.Size = new System.Drawing.Size(607, 152);
            this.gvPoint2.TabIndex = 19;
            // 
            // GoodsName2
            // 
            this.GoodsName2.DataPropertyName = "GoodsName2";
            this.GoodsName2.HeaderText = "物品名称";
            this.GoodsName2.Name = "GoodsName2";
            this.GoodsName2.ReadOnly = true;
            this.GoodsName2.Width = 150;
            // 
            // Num2
            // 
            this.Num2.DataPropertyName = "Num2";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Num2.DefaultCellStyle = dataGridViewCellStyle13;
            this.Num2.HeaderText = "数量";
            this.Num2.Name = "Num2";
            this.Num2.ReadOnly = true;
            this.Num2.Width = 60;
            // 
            // MinusPoint2
            // 
            this.MinusPoint2.DataPropertyName = "MinusPoint2";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.MinusPoint2.DefaultCellStyle = dataGridViewCellStyle14;
            this.MinusPoint2.HeaderText = "减扣积分";
            this.MinusPoint2.Name = "MinusPoint2";
            this.MinusPoint2.ReadOnly = true;
            // 
            // InDate2
            // 
            this.InDate2.DataPropertyName = "InDate2";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.InDate2.DefaultCellStyle = dataGridViewCellStyle15;
            this.InDate2.HeaderText = "兑分日期";
            this.InDate2.Name = "InDate2";
            this.InDate2.ReadOnly = true;
            // 
            // UserName2
            // 
            this.UserName2.DataPropertyName = "UserName2";
            this.UserName2.HeaderText = "经办人";
            this.UserName2.Name = "UserName2";
            this.UserName2.ReadOnly = true;
            // 
            // OrderID2
            // 
            this.OrderID2.DataPropertyName = "OrderID2";
            this.OrderID2.HeaderText = "OrderID";
            this.OrderID2.Name = "OrderID2";
            this.OrderID2.ReadOnly = true;
            this.OrderID2.Visible = false;
            this.OrderID2.Width = 5;
            // 
            // dataGridViewTextBoxColumn13
            // 
            this.dataGridViewTextBoxColumn13.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn13.HeaderText = "";
            this.dataGridViewTextBoxColumn13.Name = "dataGridViewTextBoxColumn13";
            this.dataGridViewTextBoxColumn13.ReadOnly = true;
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(194, 12);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(66, 18);
            this.lbName.TabIndex = 141;
            this.lbName.Text = "会员名称：";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPW
            // 
            this.lbPW.Location = new System.Drawing.Point(378, 40);
            this.lbPW.Name = "lbPW";
            this.lbPW.Size = new System.Drawing.Size(68, 15);
            this.lbPW.TabIndex = 142;
            this.lbPW.Text = "密码";
            this.lbPW.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPW
            // 
            this.txtPW.Location = new System.Drawing.Point(452, 34);
            this.txtPW.MaxLength = 20;
            this.txtPW.Name = "txtPW";
            this.txtPW.Size = new System.Drawing.Size(117, 21);
            this.txtPW.TabIndex = 143;
            this.txtPW.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPW_KeyPress);
            // 
            // btnDel
            // 
            this.btnDel.BackColor = System.Drawing.Color.Transparent;
            this.btnDel.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnDel0;
            this.btnDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.Location = new System.Drawing.Point(304, 295);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(39, 25);
            this.btnDel.TabIndex = 140;
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.MouseLeave += new System.EventHandler(this.btnDel_MouseLeave);
            this.btnDel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnDel_MouseMove);
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnAdd0;
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Location = new System.Drawing.Point(304, 225);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(39, 25);
            this.btnAdd.TabIndex = 139;
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.MouseLeave += new System.EventHandler(this.btnAdd_MouseLeave);
            this.btnAdd.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnAdd_MouseMove);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnFind
            // 
            this.btnFind.BackColor = System.Drawing.Color.Transparent;
            this.btnFind.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnFind0;
            this.btnFind.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFind.FlatAppearance.BorderSize = 0;
            this.btnFind.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFind.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFind.ForeColor = System.Drawing.Color.Transparent;
            this.btnFind.Location = new System.Drawing.Point(577, 9);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(54, 49);
            this.btnFind.TabIndex = 133;
            this.btnFind.UseVisualStyleBackColor = false;
            this.btnFind.MouseLeave += new System.EventHandler(this.btnFind_MouseLeave);
            this.btnFind.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnFind_MouseMove);
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            this.btnFind.Enter += new System.EventHandler(this.btnFind_Enter);
            // 
            // lbName1
            // 
            this.lbName1.AutoSize = true;
            this.lbName1.ForeColor = System.Drawing.Color.Red;
            this.lbName1.Location = new System.Drawing.Point(258, 14);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new System.Drawing.Size(41, 12);
            this.lbName1.TabIndex = 144;
            this.lbName1.Text = "label1";
            // 
            // lbType1
            // 
            this.lbType1.AutoSize = true;
            this.lbType1.ForeColor = System.Drawing.Color.Red;
            this.lbType1.Location = new System.Drawing.Point(80, 14);
            this.lbType1.Name = "lbType1";
            this.lbType1.Size = new System.Drawing.Size(41, 12);
            this.lbType1.TabIndex = 146;
            this.lbType1.Text = "label1";
            // 
            // lbType
            // 
            this.lbType.Location = new System.Drawing.Point(2, 12);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(80, 18);
            this.lbType.TabIndex = 145;
            this.lbType.Text = "会员类型：";
            this.lbType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPoint1
            // 
            this.lbPoint1.AutoSize = true;
            this.lbPoint1.ForeColor = System.Drawing.Color.Red;
            this.lbPoint1.Location = new System.Drawing.Point(80, 36);
            this.lbPoint1.Name = "lbPoint1";
            this.lbPoint1.Size = new System.Drawing.Size(41, 12);
            this.lbPoint1.TabIndex = 148;
            this.lbPoint1.Text = "label1";
            // 
            // lbPoint
            // 
            this.lbPoint.Location = new System.Drawing.Point(2, 34);
            this.lbPoint.Name = "lbPoint";
            this.lbPoint.Size = new System.Drawing.Size(80, 18);
            this.lbPoint.TabIndex = 147;
            this.lbPoint.Text = "当前积分：";
            this.lbPoint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbState1
            // 
            this.lbState1.AutoSize = true;
            this.lbState1.ForeColor = System.Drawing.Color.Red;
            this.lbState1.Location = new System.Drawing.Point(258, 36);
            this.lbState1.Name = "lbState1";
            this.lbState1.Size = new System.Drawing.Size(41, 12);
            this.lbState1.TabIndex = 150;
            this.lbState1.Text = "label1";
            // 
            // lbState
            // 
            this.lbState.Location = new System.Drawing.Point(180, 34);
            this.lbState.Name = "lbState";
            this.lbState.Size = new System.Drawing.Size(80, 18);
            this.lbState.TabIndex = 149;
            this.lbState.Text = "会员状态：";
            this.lbState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnAddPoint
            // 
            this.btnAddPoint.BackColor = System.Drawing.Color.Transparent;
            this.btnAddPoint.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAddPoint.BackgroundImage")));
            this.btnAddPoint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAddPoint.Enabled = false;
            this.btnAddPoint.FlatAppearance.BorderSize = 0;
            this.btnAddPoint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAddPoint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAddPoint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddPoint.ForeColor = System.Drawing.Color.White;
            this.btnAddPoint.Location = new System.Drawing.Point(526, 13);
            this.btnAddPoint.Name = "btnAddPoint";
            this.btnAddPoint.Size = new System.Drawing.Size(87, 29);
            this.btnAddPoint.TabIndex = 151;
            this.btnAddPoint.Text = "赠送积分";
            this.btnAddPoint.UseVisualStyleBackColor = true;
            this.btnAddPoint.Click += new System.EventHandler(this.btnAddPoint_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtPoint);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.btnAddPoint);
            this.groupBox1.Location = new System.Drawing.Point(12, 60);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(619, 48);
            this.groupBox1.TabIndex = 152;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "赠送积分";
            // 
            // txtPoint
            // 
            this.txtPoint.Location = new System.Drawing.Point(403, 18);
            this.txtPoint.MaxLength = 20;
            this.txtPoint.Name = "txtPoint";
            this.txtPoint.Size = new System.Drawing.Size(117, 21);
            this.txtPoint.TabIndex = 152;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(314, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 15);
            this.label1.TabIndex = 153;
            this.label1.Text = "赠送积分数";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // GetPointM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(643, 581);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbState1);
            this.Controls.Add(this.lbState);
            this.Controls.Add(this.lbPoint1);
            this.Controls.Add(this.lbPoint);
            this.Controls.Add(this.lbType1);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.txtPW);
            this.Controls.Add(this.lbPW);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.gbPoint3);
            this.Controls.Add(this.gpPoint1);
            this.Controls.Add(this.gbPoint);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.btnFind);
            this.Name = "GetPointM";
            this.Text = "GetPointM";
            this.Load += new System.EventHandler(this.GetPointM_Load);
            this.gbPoint.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvPointGoods)).EndInit();
            this.gpPoint1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvPoint1)).EndInit();
            this.gbPoint3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvPoint2)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.GroupBox gbPoint;
        private System.Windows.Forms.GroupBox gpPoint1;
        private System.Windows.Forms.GroupBox gbPoint3;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnAdd;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnNewPoint;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnSave;
        private System.Windows.Forms.DataGridView gvPointGoods;
        private System.Windows.Forms.DataGridView gvPoint1;
        private System.Windows.Forms.DataGridView gvPoint2;
        private System.Windows.Forms.DataGridViewTextBoxColumn GoodsID;
        private System.Windows.Forms.DataGridViewTextBoxColumn GoodsName;
        private System.Windows.Forms.DataGridViewTextBoxColumn MinusPoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn MaxNum;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label lbPW;
        private System.Windows.Forms.TextBox txtPW;
        private System.Windows.Forms.Label lbName1;
        private System.Windows.Forms.DataGridViewTextBoxColumn GoodsID1;
        private System.Windows.Forms.DataGridViewTextBoxColumn GoodsName1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Num1;
        private System.Windows.Forms.DataGridViewTextBoxColumn MinusPoint1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.Label lbType1;
        private System.Windows.Forms.Label lbType;
        private System.Windows.Forms.Label lbPoint1;
        private System.Windows.Forms.Label lbPoint;
        private System.Windows.Forms.Label lbState1;
        private System.Windows.Forms.Label lbState;
        private System.Windows.Forms.DataGridViewTextBoxColumn GoodsName2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Num2;
        private System.Windows.Forms.DataGridViewTextBoxColumn MinusPoint2;
        private System.Windows.Forms.DataGridViewTextBoxColumn InDate2;
        private System.Windows.Forms.DataGridViewTextBoxColumn UserName2;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrderID2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnAddPoint;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtPoint;
        private System.Windows.Forms.Label label1;
    }
}
