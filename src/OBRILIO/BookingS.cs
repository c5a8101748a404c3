/*
 * Shows a booking form that either creates a new booking or edits an existing one, depending on
 * whether the constructor gets an empty id. On load it fills the remark choices, the booked and
 * free tables, and the dish catalogue from SQLite through SqlHelper, then keeps the user's picks
 * in two places: the tvTable2 tree for tables and the in-memory TB_MENU table bound to the gvMenu
 * grid for dishes. Tree and grid handlers move tables between the free list and the booked list,
 * and add, count up or remove dish rows. btnOK_Click validates the inputs and writes the booking
 * header, its dish lines and the table assignments. In edit mode it relies on arrTable, recorded
 * at load, to release the tables the booking held before.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using System.Data;
using System.Data.SQLite;


#endregion

namespace TortaVo.RENRONIX.OBRILIO
{
    public class BookingS : BaseForm
    {
        /// <summary>
        /// Supplies the server clock in btnOK_Click; booking IDs and InDate stamps come from that
        /// time, not from the local clock.
        /// </summary>
        GlovalFunction gDate = new GlovalFunction();
        /// <summary>
        /// Scratch SQL text shared by every query in the form; each method overwrites it right
        /// before use, so its value only matters between assignment and execution.
        /// </summary>
        string sql = "";
        #region set control wb

        /// <summary>
        /// Win32 window-style index and the edit-control digits-only flag, combined in
        /// gvMenu_EditingControlShowing to switch the grid's text editor between numeric and free
        /// input.
        /// </summary>
        public const int GWL_STYLE = -16;
        public const int ES_NUMBER = 0x2000;

        /// <summary>
        /// Win32 calls used to read textBox1's style and write it, with ES_NUMBER added or removed,
        /// onto the grid's editing control.
        /// </summary>
        [DllImport("User32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("User32.dll")]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        #endregion
        #region 声明

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires every event handler. The order of gvMenu's columns matters:
        /// MenuName is 0, Counts 1, Price 2, Remark 3, then the hidden MenuID and ClassID and the
        /// unbound AutoCol filler. The grid handlers test indexes 1 and 3 by number. Counts accepts
        /// at most two characters, so a count typed in the grid runs from 0 to 99. Tree nodes use
        /// image 0 for areas and classes and 1 (or 2 when selected) for tables and dishes.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BookingS));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbBase = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtCounts = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbCounts = new System.Windows.Forms.Label();
            this.Times = new System.Windows.Forms.DateTimePicker();
            this.txtYajin = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lbYajin = new System.Windows.Forms.Label();
            this.dates = new System.Windows.Forms.DateTimePicker();
            this.lbTime = new System.Windows.Forms.Label();
            this.txtTel = new System.Windows.Forms.TextBox();
            this.lbTel = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lbName = new System.Windows.Forms.Label();
            this.gbTable = new System.Windows.Forms.GroupBox();
            this.btnTable2 = new System.Windows.Forms.Button();
            this.btnTable1 = new System.Windows.Forms.Button();
            this.tvTable2 = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvTable1 = new System.Windows.Forms.TreeView();
            this.gbMenu = new System.Windows.Forms.GroupBox();
            this.gvMenu = new System.Windows.Forms.DataGridView();
            this.MenuName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Counts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Remark = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.MenuID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.btnOK = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnMenu2 = new System.Windows.Forms.Button();
            this.btnMenu1 = new System.Windows.Forms.Button();
            this.tvMenu = new System.Windows.Forms.TreeView();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.gbBase.SuspendLayout();
            this.gbTable.SuspendLayout();
            this.gbMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // gbBase
            // 
            this.gbBase.Controls.Add(this.label1);
            this.gbBase.Controls.Add(this.txtCounts);
            this.gbBase.Controls.Add(this.lbCounts);
            this.gbBase.Controls.Add(this.Times);
            this.gbBase.Controls.Add(this.txtYajin);
            this.gbBase.Controls.Add(this.txtRemark);
            this.gbBase.Controls.Add(this.label4);
            this.gbBase.Controls.Add(this.lbYajin);
            this.gbBase.Controls.Add(this.dates);
            this.gbBase.Controls.Add(this.lbTime);
            this.gbBase.Controls.Add(this.txtTel);
            this.gbBase.Controls.Add(this.lbTel);
            this.gbBase.Controls.Add(this.txtName);
            this.gbBase.Controls.Add(this.lbName);
            this.gbBase.Location = new System.Drawing.Point(5, 5);
            this.gbBase.Name = "gbBase";
            this.gbBase.Size = new System.Drawing.Size(288, 230);
            this.gbBase.TabIndex = 159;
            this.gbBase.TabStop = false;
            this.gbBase.Text = "预订基本信息";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(219, 152);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 172;
            this.label1.Text = "每餐台";
            // 
            // txtCounts
            // 
            this.txtCounts.Location = new System.Drawing.Point(93, 116);
            this.txtCounts.Name = "txtCounts";
            this.txtCounts.Size = new System.Drawing.Size(187, 21);
            this.txtCounts.TabIndex = 171;
            this.txtCounts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCounts_KeyPress);
            // 
            // lbCounts
            // 
            this.lbCounts.Location = new System.Drawing.Point(4, 116);
            this.lbCounts.Name = "lbCounts";
            this.lbCounts.Size = new System.Drawing.Size(82, 23);
            this.lbCounts.TabIndex = 170;
            this.lbCounts.Text = "客人人数";
            this.lbCounts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Times
            // 
            this.Times.CustomFormat = "HH:mm";
            this.Times.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.Times.Location = new System.Drawing.Point(215, 84);
            this.Times.Name = "Times";
            this.Times.ShowUpDown = true;
            this.Times.Size = new System.Drawing.Size(65, 21);
            this.Times.TabIndex = 169;
            this.Times.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Times_KeyPress);
            // 
            // txtYajin
            // 
            this.txtYajin.Location = new System.Drawing.Point(95, 148);
            this.txtYajin.Name = "txtYajin";
            this.txtYajin.Size = new System.Drawing.Size(120, 21);
            this.txtYajin.TabIndex = 165;
            this.txtYajin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYajin_KeyPress);
            // 
            // txtRemark
            // 
            this.txtRemark.Location = new System.Drawing.Point(94, 179);
            this.txtRemark.Multiline = true;
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(188, 44);
            this.txtRemark.TabIndex = 163;
            this.txtRemark.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRemark_KeyPress);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 179);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 23);
            this.label4.TabIndex = 164;
            this.label4.Text = "客户留言";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbYajin
            // 
            this.lbYajin.Location = new System.Drawing.Point(6, 148);
            this.lbYajin.Name = "lbYajin";
            this.lbYajin.Size = new System.Drawing.Size(82, 23);
            this.lbYajin.TabIndex = 162;
            this.lbYajin.Text = "预订押金";
            this.lbYajin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dates
            // 
            this.dates.CustomFormat = "yyyy-MM-dd";
            this.dates.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dates.Location = new System.Drawing.Point(94, 84);
            this.dates.Name = "dates";
            this.dates.Size = new System.Drawing.Size(121, 21);
            this.dates.TabIndex = 160;
            this.dates.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dates_KeyPress);
            // 
            // lbTime
            // 
            this.lbTime.Location = new System.Drawing.Point(6, 82);
            this.lbTime.Name = "lbTime";
            this.lbTime.Size = new System.Drawing.Size(82, 23);
            this.lbTime.TabIndex = 9;
            this.lbTime.Text = "预抵时间";
            this.lbTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTel
            // 
            this.txtTel.Location = new System.Drawing.Point(94, 51);
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(188, 21);
            this.txtTel.TabIndex = 6;
            this.txtTel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTel_KeyPress);
            // 
            // lbTel
            // 
            this.lbTel.Location = new System.Drawing.Point(6, 51);
            this.lbTel.Name = "lbTel";
            this.lbTel.Size = new System.Drawing.Size(82, 23);
            this.lbTel.TabIndex = 7;
            this.lbTel.Text = "联系电话";
            this.lbTel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(94, 20);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(188, 21);
            this.txtName.TabIndex = 4;
            this.txtName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName_KeyPress);
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(6, 20);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(82, 23);
            this.lbName.TabIndex = 5;
            this.lbName.Text = "客人名称";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // gbTable
            // 
            this.gbTable.Controls.Add(this.btnTable2);
            this.gbTable.Controls.Add(this.btnTable1);
            this.gbTable.Controls.Add(this.tvTable2);
            this.gbTable.Controls.Add(this.tvTable1);
            this.gbTable.Location = new System.Drawing.Point(299, 5);
            this.gbTable.Name = "gbTable";
            this.gbTable.Size = new System.Drawing.Size(538, 230);
            this.gbTable.TabIndex = 160;
            this.gbTable.TabStop = false;
            this.gbTable.Text = "餐台信息";
            // 
            // btnTable2
            // 
            this.btnTable2.BackColor = System.Drawing.Color.Transparent;
            this.btnTable2.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnDel0;
            this.btnTable2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTable2.FlatAppearance.BorderSize = 0;
            this.btnTable2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTable2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTable2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTable2.ForeColor = System.Drawing.Color.Transparent;
            this.btnTable2.Location = new System.Drawing.Point(240, 130);
            this.btnTable2.Name = "btnTable2";
            this.btnTable2.Size = new System.Drawing.Size(50, 30);
            this.btnTable2.TabIndex = 165;
            this.btnTable2.UseVisualStyleBackColor = false;
            this.btnTable2.MouseLeave += new System.EventHandler(this.btnTable2_MouseLeave);
            this.btnTable2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnTable2_MouseMove);
            this.btnTable2.Click += new System.EventHandler(this.btnTable2_Click);
            // 
            // btnTable1
            // 
            this.btnTable1.BackColor = System.Drawing.Color.Transparent;
            this.btnTable1.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnAdd0;
            this.btnTable1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnTable1.FlatAppearance.BorderSize = 0;
            this.btnTable1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnTable1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnTable1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTable1.ForeColor = System.Drawing.Color.Transparent;
            this.btnTable1.Location = new System.Drawing.Point(240, 79);
            this.btnTable1.Name = "btnTable1";
            this.btnTable1.Size = new System.Drawing.Size(50, 30);
            this.btnTable1.TabIndex = 164;
            this.btnTable1.UseVisualStyleBackColor = false;
            this.btnTable1.MouseLeave += new System.EventHandler(this.btnTable1_MouseLeave);
            this.btnTable1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnTable1_MouseMove);
            this.btnTable1.Click += new System.EventHandler(this.btnTable1_Click);
            // 
            // tvTable2
            // 
            this.tvTable2.ImageIndex = 0;
            this.tvTable2.ImageList = this.imageList1;
            this.tvTable2.ItemHeight = 25;
            this.tvTable2.Location = new System.Drawing.Point(298, 14);
            this.tvTable2.Name = "tvTable2";
            this.tvTable2.SelectedImageIndex = 0;
            this.tvTable2.Size = new System.Drawing.Size(234, 210);
            this.tvTable2.TabIndex = 1;
            this.tvTable2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvTable2_MouseDoubleClick);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "house.png");
            this.imageList1.Images.SetKeyName(1, "cup.png");
            // 
            // tvTable1
            // 
            this.tvTable1.ImageIndex = 0;
            this.tvTable1.ImageList = this.imageList1;
            this.tvTable1.ItemHeight = 25;
            this.tvTable1.Location = new System.Drawing.Point(7, 14);
            this.tvTable1.Name = "tvTable1";
            this.tvTable1.SelectedImageIndex = 0;
            this.tvTable1.Size = new System.Drawing.Size(227, 210);
            this.tvTable1.TabIndex = 0;
            this.tvTable1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvTable1_MouseDoubleClick);
            this.tvTable1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvTable1_AfterSelect);
            this.tvTable1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvTable1_AfterExpand);
            // 
            // gbMenu
            // 
            this.gbMenu.Controls.Add(this.gvMenu);
            this.gbMenu.Controls.Add(this.textBox1);
            this.gbMenu.Controls.Add(this.btnOK);
            this.gbMenu.Controls.Add(this.btnMenu2);
            this.gbMenu.Controls.Add(this.btnMenu1);
            this.gbMenu.Controls.Add(this.tvMenu);
            this.gbMenu.Location = new System.Drawing.Point(5, 241);
            this.gbMenu.Name = "gbMenu";
            this.gbMenu.Size = new System.Drawing.Size(833, 324);
            this.gbMenu.TabIndex = 161;
            this.gbMenu.TabStop = false;
            this.gbMenu.Text = "菜品信息";
            // 
            // gvMenu
            // 
            this.gvMenu.AllowUserToAddRows = false;
            this.gvMenu.AllowUserToDeleteRows = false;
            this.gvMenu.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvMenu.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvMenu.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvMenu.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvMenu.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MenuName,
            this.Counts,
            this.Price,
            this.Remark,
            this.MenuID,
            this.ClassID,
            this.AutoCol});
            this.gvMenu.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gvMenu.EnableHeadersVisualStyles = false;
            this.gvMenu.Location = new System.Drawing.Point(419, 13);
            this.gvMenu.MultiSelect = false;
            this.gvMenu.Name = "gvMenu";
            this.gvMenu.RowHeadersVisible = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gvMenu.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gvMenu.RowTemplate.Height = 23;
            this.gvMenu.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvMenu.Size = new System.Drawing.Size(408, 264);
            this.gvMenu.TabIndex = 18;
            this.gvMenu.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvMenu_CellMouseDoubleClick);
            this.gvMenu.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.gvMenu_EditingControlShowing);
            // 
            // MenuName
            // 
            this.MenuName.DataPropertyName = "MenuName";
            this.MenuName.HeaderText = "菜品名称";
            this.MenuName.Name = "MenuName";
            this.MenuName.ReadOnly = true;
            this.MenuName.Width = 110;
            // 
            // Counts
            // 
            this.Counts.DataPropertyName = "Counts";
            dataGridViewCellStyle3.Format = "N0";
            dataGridViewCellStyle3.NullValue = null;
            this.Counts.DefaultCellStyle = dataGridViewCellStyle3;
            this.Counts.HeaderText = "数量";
            this.Counts.MaxInputLength = 2;
            this.Counts.Name = "Counts";
            this.Counts.Width = 60;
            // 
            // Price
            // 
            this.Price.DataPropertyName = "Price";
            dataGridViewCellStyle4.NullValue = null;
            this.Price.DefaultCellStyle = dataGridViewCellStyle4;
            this.Price.HeaderText = "单价";
            this.Price.Name = "Price";
            this.Price.ReadOnly = true;
            this.Price.Width = 60;
            // 
            // Remark
            // 
            this.Remark.DataPropertyName = "Remark";
            this.Remark.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.Remark.HeaderText = "备注";
            this.Remark.Name = "Remark";
            this.Remark.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Remark.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Remark.Width = 155;
            // 
            // MenuID
            // 
            this.MenuID.DataPropertyName = "MenuID";
            this.MenuID.HeaderText = "MenuID";
            this.MenuID.Name = "MenuID";
            this.MenuID.ReadOnly = true;
            this.MenuID.Visible = false;
            // 
            // ClassID
            // 
            this.ClassID.DataPropertyName = "ClassID";
            this.ClassID.HeaderText = "ClassID";
            this.ClassID.Name = "ClassID";
            this.ClassID.ReadOnly = true;
            this.ClassID.Visible = false;
            // 
            // AutoCol
            // 
            this.AutoCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AutoCol.HeaderText = "";
            this.AutoCol.Name = "AutoCol";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(460, 233);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 21);
            this.textBox1.TabIndex = 168;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Font = new System.Drawing.Font("SimSun", 11F);
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(720, 283);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(107, 35);
            this.btnOK.TabIndex = 162;
            this.btnOK.Text = "确认预订";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnMenu2
            // 
            this.btnMenu2.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu2.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnDel0;
            this.btnMenu2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMenu2.FlatAppearance.BorderSize = 0;
            this.btnMenu2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMenu2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMenu2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMenu2.ForeColor = System.Drawing.Color.Transparent;
            this.btnMenu2.Location = new System.Drawing.Point(365, 139);
            this.btnMenu2.Name = "btnMenu2";
            this.btnMenu2.Size = new System.Drawing.Size(50, 30);
            this.btnMenu2.TabIndex = 167;
            this.btnMenu2.UseVisualStyleBackColor = false;
            this.btnMenu2.MouseLeave += new System.EventHandler(this.btnMenu2_MouseLeave);
            this.btnMenu2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMenu2_MouseMove);
            this.btnMenu2.Click += new System.EventHandler(this.btnMenu2_Click);
            // 
            // btnMenu1
            // 
            this.btnMenu1.BackColor = System.Drawing.Color.Transparent;
            this.btnMenu1.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnAdd0;
            this.btnMenu1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMenu1.FlatAppearance.BorderSize = 0;
            this.btnMenu1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMenu1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMenu1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMenu1.ForeColor = System.Drawing.Color.Transparent;
            this.btnMenu1.Location = new System.Drawing.Point(365, 88);
            this.btnMenu1.Name = "btnMenu1";
            this.btnMenu1.Size = new System.Drawing.Size(50, 30);
            this.btnMenu1.TabIndex = 166;
            this.btnMenu1.UseVisualStyleBackColor = false;
            this.btnMenu1.MouseLeave += new System.EventHandler(this.btnMenu1_MouseLeave);
            this.btnMenu1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMenu1_MouseMove);
            this.btnMenu1.Click += new System.EventHandler(this.btnMenu1_Click);
            // 
            // tvMenu
            // 
            this.tvMenu.ImageIndex = 0;
            this.tvMenu.ImageList = this.imageList2;
            this.tvMenu.ItemHeight = 25;
            this.tvMenu.Location = new System.Drawing.Point(7, 13);
            this.tvMenu.Name = "tvMenu";
            this.tvMenu.SelectedImageIndex = 0;
            this.tvMenu.Size = new System.Drawing.Size(352, 311);
            this.tvMenu.TabIndex = 0;
            this.tvMenu.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.tvMenu_MouseDoubleClick);
            this.tvMenu.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvMenu_AfterSelect);
            this.tvMenu.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvMenu_AfterExpand);
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "folder.png");
            this.imageList2.Images.SetKeyName(1, "page.png");
            this.imageList2.Images.SetKeyName(2, "page1.png");
            // 
            // BookingS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(842, 570);
            this.Controls.Add(this.gbMenu);
            this.Controls.Add(this.gbTable);
            this.Controls.Add(this.gbBase);
            this.Name = "BookingS";
            this.Text = "预约管理";
            this.Load += new System.EventHandler(this.BookingS_Load);
            this.gbBase.ResumeLayout(false);
            this.gbBase.PerformLayout();
            this.gbTable.ResumeLayout(false);
            this.gbMenu.ResumeLayout(false);
            this.gbMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvMenu)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Empty for a new booking, otherwise the BookingID being edited. Load, GetTableInfo,
        /// GetMenuInfo and btnOK_Click all branch on it.
        /// </summary>
        private string id_ = "";

        #region 窗体变量

        System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.GroupBox gbBase;
        private System.Windows.Forms.TextBox txtTel;
        private System.Windows.Forms.Label lbTel;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.Label lbTime;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lbYajin;
        private System.Windows.Forms.DateTimePicker dates;
        private NumTextBox txtYajin;
        private System.Windows.Forms.GroupBox gbTable;
        private System.Windows.Forms.TreeView tvTable2;
        private System.Windows.Forms.TreeView tvTable1;
        private System.Windows.Forms.GroupBox gbMenu;
        private System.Windows.Forms.TreeView tvMenu;
        private ImageButton btnOK;
        private System.Windows.Forms.DataGridView gvMenu;
        private System.Windows.Forms.Button btnTable1;
        private System.Windows.Forms.Button btnTable2;
        private System.Windows.Forms.Button btnMenu2;
        private System.Windows.Forms.Button btnMenu1;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Counts;
        private System.Windows.Forms.DataGridViewTextBoxColumn Price;
        private System.Windows.Forms.DataGridViewComboBoxColumn Remark;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassID;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCol;
        private System.Windows.Forms.DateTimePicker Times;
        private NumTextBox txtCounts;
        private System.Windows.Forms.Label lbCounts;
        private System.Windows.Forms.Label label1;
        #endregion

        /// <summary>
        /// Backing store of gvMenu, with one row per dish keyed by MenuID. Adding a dish that is
        /// already present raises its Counts instead of adding a second row. Every column holds
        /// text, including Counts and Price.
        /// </summary>
        DataTable TB_MENU = new DataTable();
        /// <summary>
        /// Table IDs the booking held when the form opened; filled only in edit mode by
        /// GetTableInfo. Saving uses it to clear those tables before claiming the current picks.
        /// </summary>
        System.Collections.ArrayList arrTable = new System.Collections.ArrayList();

        #endregion
        #region Functions

        #region 窗体初始化 BookingS(string id)

        /// <summary>
        /// Only stores the id; all data loading waits for the Load event.
        /// </summary>
        public BookingS(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        /// <summary>
        /// Builds a quoted SQL literal by doubling embedded single quotes, e.g. a'b becomes 'a''b'.
        /// Null is treated as empty and gives ''.
        /// </summary>
        private static string SqlText(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

        #endregion

        #endregion

        #region Events

        #region 窗体加载事件 BookingS_Load()

        /// <summary>
        /// Runs once when the form opens. Any exception from the loaders below, including the ones
        /// GetTableInfo and GetMenuInfo rethrow, ends up in this catch as a message box, leaving
        /// the form partly filled.
        /// </summary>
        private void BookingS_Load(object sender, EventArgs e)
        {
            try
            {
                txtName.Text = "";
                txtTel.Text = "";
                txtYajin.Text = "0";
                txtRemark.Text = "";
                // The column name is suffixed with ParamInfo.LANGUAGE_FLAG, so the text comes from
                // whichever suffixed column that flag selects. It is aliased back to RemarkName so
                // the code below can read it under a fixed name.
                sql = "SELECT RemarkName" + ParamInfo.LANGUAGE_FLAG + " RemarkName,RemarkID FROM TBRemark WHERE RemarkType=0";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                DataTable dt1 = new DataTable();
                DataColumn dc = new DataColumn("RemarkName");
                dt1.Columns.Add(dc);
                dc = new DataColumn("RemarkID");
                dt1.Columns.Add(dc);
                // The first choice has ID "0". New dish rows default their Remark to "0", so they
                // show this entry until the user picks another.
                DataRow dr = dt1.NewRow();
                dr["RemarkName"] = "无备注";
                dr["RemarkID"] = "0";
                dt1.Rows.Add(dr);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    dr = dt1.NewRow();
                    dr["RemarkName"] = dt.Rows[i]["RemarkName"].ToString();
                    dr["RemarkID"] = dt.Rows[i]["RemarkID"].ToString();
                    dt1.Rows.Add(dr);
                }
                Remark.DataSource = dt1;
                Remark.DisplayMember = "RemarkName";
                Remark.ValueMember = "RemarkID";

                // A blank or whitespace id means a new booking, so the fields start empty with a
                // zero deposit.
                if (id_.Trim() == "")
                {
                    txtName.Text = "";
                    txtTel.Text = "";
                    txtCounts.Text = "";
                    txtYajin.Text = "0";
                    txtRemark.Text = "";
                }
                else
                {
                    sql = "SELECT * FROM TBBookingMain WHERE BookingID=" + SqlText(id_);
                    dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    // If the booking ID matches no row, Save is disabled and loading stops here,
                    // so neither the table trees nor the dish catalogue are filled.
                    if (dt.Rows.Count == 0)
                    {
                        ShowMessge(1, "预订信息有误！");
                        btnOK.Enabled = false;
                        return;
                    }
                    txtName.Text = dt.Rows[0]["GuestName"].ToString();
                    txtTel.Text = dt.Rows[0]["Tel"].ToString();
                    txtCounts.Text = dt.Rows[0]["GuestCount"].ToString();
                    txtYajin.Text = dt.Rows[0]["Deposit"].ToString();
                    txtRemark.Text = dt.Rows[0]["Remark"].ToString();
                    // Both pickers get the same stored StrTime. dates shows only its date part and
                    // Times only its hour and minute, and btnOK_Click recombines them.
                    dates.Value = Convert.ToDateTime(dt.Rows[0]["StrTime"].ToString());
                    Times.Value = Convert.ToDateTime(dt.Rows[0]["StrTime"].ToString());
                }

                // The table trees are filled before the dish data. Both rely on id_ and are
                // skipped if the booking row was missing.
                GetTableInfo();
                GetMenuInfo();
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        #endregion

        #region 餐台设定

        /// <summary>
        /// Fills tvTable2 with the booking's current tables (edit mode only) and tvTable1 with
        /// every area, each holding its free tables. Table nodes carry their AreaID in Tag so they
        /// can later return to the matching area node.
        /// </summary>
        private void GetTableInfo()
        {
            try
            {
                if (id_ != "")
                {
                    sql = "SELECT Tables FROM TBBookingMain WHERE BookingID=" + SqlText(id_);
                    object obj = SqlHelper.ExecuteScalar(CommandType.Text, sql);
                    // DBNull in the Tables column disables saving and returns before the
                    // free-table tree is built.
                    if (obj is DBNull)
                    {
                        ShowMessge(1, "预订信息有误！");
                        btnOK.Enabled = false;
                        return;
                    }
                    string str = obj.ToString();
                    // Tables is stored as a comma-joined list of table IDs, the same format
                    // btnOK_Click writes, e.g. "A1,A2" gives two nodes.
                    string[] strArr = str.Split(',');
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        sql = "SELECT TableID,AreaID FROM TBTableList WHERE TableID=" + SqlText(strArr[i]);
                        DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                        TreeNode node1 = new TreeNode(strArr[i], 1, 1);
                        node1.Tag = dt.Rows[0]["AreaID"].ToString();
                        tvTable2.Nodes.Add(node1);

                        // Remembers the original assignment so saving can release these tables
                        // even if the user moves them back to the free list.
                        arrTable.Add(strArr[i]);
                    }
                }

                sql = "SELECT AreaName" + ParamInfo.LANGUAGE_FLAG + " AreaName,AreaID FROM TBTableArea ORDER BY OrderID";
                DataTable AreaTable = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // Free tables are those with an empty BookingID whose type has OpenType 0. The
                // booking's own tables are already taken, so they appear only in tvTable2.
                sql = "SELECT TableID,AreaID FROM TBTableList WHERE BookingID='' AND TableType IN (SELECT TypeID FROM TBTableType WHERE OpenType=0) ORDER BY OrderID";
                DataTable TableTable = SqlHelper.ExecuteTables(CommandType.Text, sql);

                for (int i = 0; i < AreaTable.Rows.Count; i++)
                {
                    TreeNode node1 = new TreeNode(AreaTable.Rows[i]["AreaName"].ToString(), 0, 0);
                    node1.Tag = AreaTable.Rows[i]["AreaID"].ToString();

                    // DataTable filter expression that picks this area's tables from the single
                    // query result instead of querying per area.
                    DataRow[] drs = TableTable.Select("AreaID=" + AreaTable.Rows[i]["AreaID"].ToString());
                    for (int j = 0; j < drs.Length; j++)
                    {
                        TreeNode node2 = new TreeNode(drs[j]["TableID"].ToString(), 1, 1);
                        node2.Tag = drs[j]["AreaID"].ToString();
                        node1.Nodes.Add(node2);
                    }
                    tvTable1.Nodes.Add(node1);
                }
            }
            catch (Exception E)
            {
                // Passes the failure up to BookingS_Load, whose catch shows it.
                throw E;
            }
        }

        /// <summary>
        /// Selecting an area jumps the selection to its first table, so a table is selected
        /// whenever the area has any.
        /// </summary>
        private void tvTable1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (tvTable1.SelectedNode.Nodes.Count > 0)
                {
                    tvTable1.SelectedNode = tvTable1.SelectedNode.Nodes[0];
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Keeps only the area that contains the selected table expanded and collapses every other
        /// root node.
        /// </summary>
        private void tvTable1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeNode NODE = new TreeNode();
                if (tvTable1.SelectedNode.Parent.Parent == null)
                {
                    NODE = tvTable1.SelectedNode.Parent;
                }
                for (int i = 0; i < tvTable1.Nodes.Count; i++)
                {
                    if (tvTable1.Nodes[i] != NODE)
                    {
                        tvTable1.Nodes[i].Collapse();
                    }
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Moves the selected table from the free list to the booked list; area nodes (level 0) are
        /// ignored. The new node copies the text and the AreaID tag.
        /// </summary>
        private void tvTable1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvTable1.SelectedNode == null)
                return;
            if (tvTable1.SelectedNode.Level == 0)
                return;
            TreeNode node1 = new TreeNode(tvTable1.SelectedNode.Text, 1, 1);
            node1.Tag = tvTable1.SelectedNode.Tag;
            tvTable2.Nodes.Add(node1);
            tvTable1.Nodes.Remove(tvTable1.SelectedNode);
        }

        /// <summary>
        /// Returns a booked table to the free tree under the area node whose Tag equals the table's
        /// AreaID. It is appended at the end of that area, not in OrderID position.
        /// </summary>
        private void tvTable2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvTable2.SelectedNode == null)
                return;
            TreeNode node1 = new TreeNode(tvTable2.SelectedNode.Text, 1, 1);
            node1.Tag = tvTable2.SelectedNode.Tag;
            for (int i = 0; i < tvTable1.Nodes.Count; i++)
            {
                // If no area matches, the loop finds nothing and the table is still removed from
                // tvTable2 below, so it leaves both lists.
                if (tvTable1.Nodes[i].Tag.ToString().Trim() == node1.Tag.ToString().Trim())
                {
                    tvTable1.Nodes[i].Nodes.Add(node1);
                    break;
                }
            }
            tvTable2.Nodes.Remove(tvTable2.SelectedNode);
        }

        /// <summary>
        /// The add and delete buttons swap between the 0 and 1 images as the mouse enters and
        /// leaves; the four pairs below work the same way.
        /// </summary>
        private void btnTable1_MouseLeave(object sender, EventArgs e)
        {
            btnTable1.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnAdd0;
        }

        private void btnTable1_MouseMove(object sender, MouseEventArgs e)
        {
            btnTable1.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnAdd1;
        }

        private void btnTable2_MouseLeave(object sender, EventArgs e)
        {
            btnTable2.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnDel0;
        }

        private void btnTable2_MouseMove(object sender, MouseEventArgs e)
        {
            btnTable2.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnDel1;
        }
        #endregion

        #region 菜单选择

        private void btnMenu1_MouseLeave(object sender, EventArgs e)
        {
            btnMenu1.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnAdd0;
        }

        private void btnMenu1_MouseMove(object sender, MouseEventArgs e)
        {
            btnMenu1.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnAdd1;
        }

        private void btnMenu2_MouseLeave(object sender, EventArgs e)
        {
            btnMenu2.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnDel0;
        }

        private void btnMenu2_MouseMove(object sender, MouseEventArgs e)
        {
            btnMenu2.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnDel1;
        }

        /// <summary>
        /// Button form of tvTable1_MouseDoubleClick, with the same level check, guarded by a
        /// message-box catch.
        /// </summary>
        private void btnTable1_Click(object sender, EventArgs e)
        {
            try
            {
                if (tvTable1.SelectedNode == null)
                    return;
                if (tvTable1.SelectedNode.Level == 0)
                    return;
                TreeNode node1 = new TreeNode(tvTable1.SelectedNode.Text, 1, 1);
                node1.Tag = tvTable1.SelectedNode.Tag;
                tvTable2.Nodes.Add(node1);
                tvTable1.Nodes.Remove(tvTable1.SelectedNode);
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Button form of tvTable2_MouseDoubleClick, returning the selected booked table to its
        /// area.
        /// </summary>
        private void btnTable2_Click(object sender, EventArgs e)
        {
            try
            {
                if (tvTable2.SelectedNode == null)
                    return;
                TreeNode node1 = new TreeNode(tvTable2.SelectedNode.Text, 1, 1);
                node1.Tag = tvTable2.SelectedNode.Tag;
                for (int i = 0; i < tvTable1.Nodes.Count; i++)
                {
                    if (tvTable1.Nodes[i].Tag.ToString().Trim() == node1.Tag.ToString().Trim())
                    {
                        tvTable1.Nodes[i].Nodes.Add(node1);
                        break;
                    }
                }
                tvTable2.Nodes.Remove(tvTable2.SelectedNode);
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Replaces TB_MENU with an empty table whose column names match the grid columns'
        /// DataPropertyName values, so binding fills MenuName through ClassID. AutoCol has no
        /// property and stays unbound.
        /// </summary>
        private void SetMenuTable()
        {
            TB_MENU = new DataTable();
            DataColumn dc = new DataColumn("MenuName");
            TB_MENU.Columns.Add(dc);
            dc = new DataColumn("Counts");
            TB_MENU.Columns.Add(dc);
            dc = new DataColumn("Price");
            TB_MENU.Columns.Add(dc);
            dc = new DataColumn("Remark");
            TB_MENU.Columns.Add(dc);
            dc = new DataColumn("MenuID");
            TB_MENU.Columns.Add(dc);
            dc = new DataColumn("ClassID");
            TB_MENU.Columns.Add(dc);        
        }

        #endregion

        #region 菜单设定

        /// <summary>
        /// Loads the booking's saved dish lines into TB_MENU, binds it to the grid, then rebuilds
        /// the dish catalogue tree. Exceptions are rethrown to BookingS_Load.
        /// </summary>
        private void GetMenuInfo()
        {
            try
            {
                SetMenuTable();
                if (id_.Trim() != "")
                {
                    // Each line's name, sale price and class are looked up from TBMenuList by
                    // correlated subqueries on MenuID, with the name taken from the
                    // language-suffixed column.
                    this.sql = "SELECT MenuID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBBookingList.MenuID) MenuName,Counts,(SELECT SPrice FROM TBMenuList WHERE MenuID=TBBookingList.MenuID) Price,Remark,(SELECT ClassID FROM TBMenuList WHERE MenuID=TBBookingList.MenuID) ClassID FROM TBBookingList WHERE BookingID=" + SqlText(id_);
                    DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        DataRow dr = TB_MENU.NewRow();
                        dr["MenuID"] = dt1.Rows[i]["MenuID"].ToString();
                        dr["Price"] = dt1.Rows[i]["Price"].ToString();
                        dr["ClassID"] = dt1.Rows[i]["ClassID"].ToString();
                        dr["MenuName"] = dt1.Rows[i]["MenuName"].ToString();
                        dr["Counts"] = dt1.Rows[i]["Counts"].ToString();
                        dr["Remark"] = dt1.Rows[i]["Remark"].ToString();
                        TB_MENU.Rows.Add(dr);
                    }
                }

                // Binding after filling shows the saved lines at once. Later changes to TB_MENU
                // rows show in the grid through the binding.
                gvMenu.DataSource = TB_MENU;

                TreeNode tn = new TreeNode();
                TreeNode tnS = new TreeNode();
                TreeNode tnE = new TreeNode();

                tvMenu.Nodes.Clear();
                // Only dishes on sale, not stopped and with UseYn 0 are offered.
                this.sql = "SELECT MenuID ,MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName,SPrice ,ClassID FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0  ORDER BY OrderID";
                DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sql);
                this.sql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName,ParentID,OrderID FROM TBMenuClass WHERE ClassID<>1 AND UseYn=0";
                DataTable dtClass = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // Top-level classes are the ones whose ParentID equals their own ClassID. Class 1
                // and classes with UseYn other than 0 are excluded by the query.
                DataRow[] dataRows = dtClass.Select("ClassID=ParentID");

                for (int i = 0; i < dataRows.Length; i++)
                {
                    

                    tn = new TreeNode(dataRows[i]["ClassName"].ToString(), 0, 0);
                    tn.Tag = "";
                    // Subclasses of this root, skipping the root itself since it is its own
                    // parent. If any exist, the tree gets three levels: root, subclass, dish.
                    DataRow[] datarow0 = dtClass.Select("ParentID=" + dataRows[i]["ClassID"].ToString() + " AND ParentID<>ClassID");
                    if (datarow0.Length > 0)
                    {        
                        for (int j = 0; j < datarow0.Length; j++)
                        {
                            tnS = new TreeNode(datarow0[j]["ClassName"].ToString(), 0, 0);
                            tnS.Tag = "";
                            DataRow[] datarow1 = dtMenu.Select("ClassID=" + datarow0[j]["ClassID"].ToString());

                            for (int k = 0; k < datarow1.Length; k++)
                            {
                                tnE = new TreeNode(datarow1[k]["MenuName"].ToString() + "   ￥" + datarow1[k]["SPrice"].ToString(), 1, 2);
                                // The leaf Tag packs the data a dish row needs as
                                // name|MenuID|price|ClassID. The add handlers split it on '|' and
                                // read indexes 0 to 3.
                                tnE.Tag = datarow1[k]["MenuName"].ToString() + "|" + datarow1[k]["MenuID"].ToString() + "|" + datarow1[k]["SPrice"].ToString() + "|" + datarow1[k]["ClassID"].ToString();
                                tnS.Nodes.Add(tnE);
                            }
                            tn.Nodes.Add(tnS);
                        }
                    }
                    else
                    {
                        // A root with no subclasses holds its dishes directly. In the branch
                        // above, only subclass dishes are added, so dishes whose ClassID is the
                        // root itself are not shown there.
                        DataRow[] datarow1 = dtMenu.Select("ClassID=" + dataRows[i]["ClassID"].ToString());
                        for (int k = 0; k < datarow1.Length; k++)
                        {
                            tnE = new TreeNode(datarow1[k]["MenuName"].ToString() + "   ￥" + datarow1[k]["SPrice"].ToString(), 1, 2);
                            tnE.Tag = datarow1[k]["MenuName"].ToString() + "|" + datarow1[k]["MenuID"].ToString() + "|" + datarow1[k]["SPrice"].ToString() + "|" + datarow1[k]["ClassID"].ToString();
                            tn.Nodes.Add(tnE);
                        }
                    }
                    
                    tvMenu.Nodes.Add(tn);
                }
            }
            catch (Exception E)
            {
                throw E;
            }
        }

        /// <summary>
        /// Selecting a class descends to its first child. Setting SelectedNode raises AfterSelect
        /// again, so a root with subclasses ends on the first dish of its first subclass.
        /// </summary>
        private void tvMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (tvMenu.SelectedNode.Nodes.Count > 0)
                {
                    tvMenu.SelectedNode = tvMenu.SelectedNode.Nodes[0];
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Finds the root of the selected node, its parent for a subclass or dish at level 1 or the
        /// grandparent for a dish at level 2, then collapses every other root.
        /// </summary>
        private void tvMenu_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
                TreeNode tn = new TreeNode();
                if (tvMenu.SelectedNode.Parent.Parent == null)
                {
                    tn = tvMenu.SelectedNode.Parent;
                }
                else
                {
                    tn = tvMenu.SelectedNode.Parent.Parent;
                }
                for (int i = 0; i < tvMenu.Nodes.Count; i++)
                {
                    if (tvMenu.Nodes[i] != tn)
                    {
                        tvMenu.Nodes[i].Collapse();
                    }
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Adds the double-clicked dish to TB_MENU; class nodes, which have children, are ignored.
        /// </summary>
        private void tvMenu_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                if (tvMenu.SelectedNode.Nodes.Count > 0)
                    return;
                string str = tvMenu.SelectedNode.Tag.ToString();
                string[] strArr = str.Split('|');
                DataRow[] r;

                // Looks the dish up by MenuID in TB_MENU's filter syntax, with the ID quoted as a
                // string because the column holds text.
                r = TB_MENU.Select("MenuID='" + strArr[1] + "'");
                if (r.Length > 0)//已存在
                {
                    // A repeat pick raises the count: "2" is parsed to 2, becomes 3 and is stored
                    // back as text.
                    r[0]["Counts"] = Convert.ToInt32(r[0]["Counts"]) + 1;
                }
                else
                {
                    DataRow dr = TB_MENU.NewRow();
                    dr["Price"] = strArr[2];
                    dr["MenuName"] = strArr[0];
                    dr["Counts"] = "1";
                    // "0" is the ID of the no-remark entry added in Load, so the Remark combo
                    // shows that entry.
                    dr["Remark"] = "0";
                    dr["MenuID"] = strArr[1];
                    dr["ClassID"] = strArr[3];
                    TB_MENU.Rows.Add(dr);
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Only the text-box editor is changed; the Remark column (index 3) uses a combo box editor
        /// and is left alone.
        /// </summary>
        private void gvMenu_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                if (((DataGridView)sender).CurrentCell.ColumnIndex == 1)//数字
                {
                    // Copies the style of the hidden textBox1 and adds or removes ES_NUMBER, so
                    // the grid's shared editing control takes digits only in column index 1 and
                    // any text elsewhere. The editing control is reused across cells, so the flag
                    // has to be cleared again for the other columns.
                    SetWindowLong(e.Control.Handle, GWL_STYLE, GetWindowLong(textBox1.Handle, GWL_STYLE) | ES_NUMBER);
                }
                else
                {
                    SetWindowLong(e.Control.Handle, GWL_STYLE, GetWindowLong(textBox1.Handle, GWL_STYLE) & ~ES_NUMBER);
                }
            }
        }

        /// <summary>
        /// Removes the dish under the double-click from TB_MENU; the bound grid drops the row.
        /// Header clicks have RowIndex -1 and are ignored.
        /// </summary>
        private void gvMenu_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)
                    return;
                // Double-clicks on columns 1 and 3 are ignored; any other cell removes the whole
                // line for that dish.
                if (e.ColumnIndex == 1 ||e.ColumnIndex==3)
                    return;
                // Columns 1 and 3 are Counts and Remark, the only editable bound columns, which is
                // why double-clicks there do not remove the row. The lookup uses the current row's
                // hidden MenuID, which the full-row selection moves to the clicked row.
                DataRow[] r = TB_MENU.Select("MenuID='" + gvMenu.CurrentRow.Cells["MenuID"].Value.ToString() + "'");
                if (r.Length == 0)
                    return;
                TB_MENU.Rows.Remove(r[0]);
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Button form of tvMenu_MouseDoubleClick, with a null check for no selection.
        /// </summary>
        private void btnMenu1_Click(object sender, EventArgs e)
        {
            try
            {
                if (tvMenu.SelectedNode == null)
                    return;
                if (tvMenu.SelectedNode.Nodes.Count > 0) return;
                string str = tvMenu.SelectedNode.Tag.ToString();
                string[] strArr = str.Split('|');
                DataRow[] r;

                r = TB_MENU.Select("MenuID='" + strArr[1] + "'");
                if (r.Length > 0)//已存在
                {
                    r[0]["Counts"] = Convert.ToInt32(r[0]["Counts"]) + 1;
                }
                else
                {
                    DataRow dr = TB_MENU.NewRow();
                    dr["Price"] = strArr[2];
                    dr["MenuName"] = strArr[0];
                    dr["Counts"] = "1";
                    dr["Remark"] = "0";
                    dr["MenuID"] = strArr[1];
                    dr["ClassID"] = strArr[3];
                    TB_MENU.Rows.Add(dr);
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        /// <summary>
        /// Removes the grid's current dish line, whatever its count, by matching its MenuID in
        /// TB_MENU.
        /// </summary>
        private void btnMenu2_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvMenu.CurrentRow == null)
                    return;

                DataRow[] r = TB_MENU.Select("MenuID='" + gvMenu.CurrentRow.Cells["MenuID"].Value.ToString() + "'");
                if (r.Length == 0)
                    return;
                TB_MENU.Rows.Remove(r[0]);
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }
        #endregion

        #region 输入设定

        /// <summary>
        /// Enter moves focus along the form: name, phone, date, time, guest count, deposit, remark,
        /// then the save button; each handler below is one step.
        /// </summary>
        private void txtName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtTel.Select();
            }
        }

        private void txtTel_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                dates.Select();
            }
        }

        private void dates_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                Times.Select();
            }
        }

        private void Times_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtCounts.Select();
            }
        }

        private void txtCounts_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtYajin.Select();
            }
        }

        private void txtYajin_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtRemark.Select();
            }
        }

        /// <summary>
        /// The remark box is multiline, yet Enter here also moves focus to the save button.
        /// </summary>
        private void txtRemark_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnOK.Select();
            }
        }

        #endregion

        #region 预订保存事件 btnOK_Click()

        /// <summary>
        /// Validates the form and then writes the booking. A new booking gets a generated ID and an
        /// insert. An edit updates the header, replaces all dish lines, releases the original
        /// tables and claims the current ones. Any exception is shown in a message box and the form
        /// stays open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string id = "";
                // Server time drives the ID prefix and the InDate stamps, while the past-time
                // check below uses the local DateTime.Now.
                DateTime D = this.gDate.GetServerTime();
                if (txtName.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入客人名称！");
                    return;
                }
                if (txtTel.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入联系电话！");
                    return;
                }
                // Empty deposit or guest count is saved as "0". The fields are changed in place,
                // so the user sees the substituted value.
                if (txtYajin.Text.Trim() == "")
                    txtYajin.Text = "0";
                if (txtCounts.Text.Trim() == "")
                    txtCounts.Text = "0";
                // At least one table must be booked; this also keeps the trailing-comma trim below
                // from working on an empty string.
                if (tvTable2.Nodes.Count == 0)
                {
                    ShowMessge(1, "请设定餐台信息！");
                    return;
                }

                // Joins the date part of dates with the hour and minute of Times, seconds forced
                // to 00, and rejects any moment earlier than the local clock.
                if (Convert.ToDateTime(Convert.ToDateTime(dates.Value.ToString("yyyy-MM-dd ") + Times.Value.ToString("HH:mm:00"))) < DateTime.Now )
                {
                    ShowMessge(1, "预定时间不能小于当前时间！");
                    return;
                }

                // New booking path: the ID is generated, then the header, the dish lines and the
                // table claims are written in that order.
                if (id_.Trim() == "")
                {
                    SQLiteParameter[] SQLiteParameter = new SQLiteParameter[15];
                    //生成预订编码
                    sql = "SELECT MAX(BookingID) FROM TBBookingMain WHERE SUBSTR(BookingID,1,8)='" + D.ToString("yyyyMMdd") + "'";
                    // MAX over IDs whose first eight characters are today's yyyyMMdd on the
                    // server. With no match MAX yields NULL, which comes back as DBNull, and
                    // DBNull.ToString() is "".
                    id = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                    if (id == "")
                    {
                        SQLiteParameter[0] = new SQLiteParameter("@BookingID", D.ToString("yyyyMMdd") + "0001");
                    }
                    else
                    {
                        // Takes the four-digit counter after the date and adds one, e.g. a suffix
                        // of 0041 gives 0042. The format "0000" pads to at least four digits, so
                        // 9999 would become 10000.
                        SQLiteParameter[0] = new SQLiteParameter("@BookingID", D.ToString("yyyyMMdd") + (Convert.ToInt32(Convert.ToInt32(id.Substring(8, 4)) + 1)).ToString("0000"));
                    }
                    id = SQLiteParameter[0].Value.ToString();
                    SQLiteParameter[1] = new SQLiteParameter("@CheckInFlag", "1");
                    SQLiteParameter[2] = new SQLiteParameter("@GuestName", txtName.Text);
                    SQLiteParameter[3] = new SQLiteParameter("@GuestCount", txtCounts.Text);
                    SQLiteParameter[4] = new SQLiteParameter("@Tel", txtTel.Text);
                    SQLiteParameter[5] = new SQLiteParameter("@StrTime", Convert.ToDateTime(dates.Value.ToString("yyyy-MM-dd ") + Times.Value.ToString("HH:mm:00")));
                    SQLiteParameter[6] = new SQLiteParameter("@OrderID", "0");
                    SQLiteParameter[7] = new SQLiteParameter("@EndTime", Convert.ToDateTime("1900-01-01").ToString("yyyy-MM-dd HH:mm:ss"));
                    SQLiteParameter[8] = new SQLiteParameter("@BookingFlag", "1");
                    SQLiteParameter[9] = new SQLiteParameter("@Deposit", txtYajin.Text);
                    // Joins the booked table IDs with commas and drops the last one, e.g. A1 and
                    // A2 give "A1,A2", the format GetTableInfo splits.
                    string strTables = "";
                    for (int i = 0; i < tvTable2.Nodes.Count; i++)
                    {
                        strTables += tvTable2.Nodes[i].Text + ",";
                    }
                    strTables = strTables.Substring(0, strTables.Length - 1);
                    SQLiteParameter[10] = new SQLiteParameter("@Tables", strTables);
                    SQLiteParameter[11] = new SQLiteParameter("@Adds", "");
                    SQLiteParameter[12] = new SQLiteParameter("@Remark", txtRemark.Text);
                    SQLiteParameter[13] = new SQLiteParameter("@InDate", D.ToString("yyyy-MM-dd HH:mm:ss"));
                    SQLiteParameter[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);

                    sql = "INSERT INTO TBBookingMain (BookingID,CheckInFlag,GuestName,GuestCount,Tel,StrTime,OrderID,EndTime,BookingFlag,Deposit,Tables,Adds,Remark,InDate,InUser)VALUES(@BookingID,@CheckInFlag,@GuestName,@GuestCount,@Tel,@StrTime,@OrderID,@EndTime,@BookingFlag,@Deposit,@Tables,@Adds,@Remark,@InDate,@InUser)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, SQLiteParameter);

                    // One TBBookingList row per TB_MENU row, all under the new ID and the same
                    // server timestamp.
                    for (int i = 0; i < TB_MENU.Rows.Count; i++)
                    {
                        SQLiteParameter[] SQLiteParameter1 = new SQLiteParameter[6];
                        SQLiteParameter1[0] = new SQLiteParameter("@BookingID", id);
                        SQLiteParameter1[1] = new SQLiteParameter("@MenuID", TB_MENU.Rows[i]["MenuID"].ToString());
                        SQLiteParameter1[2] = new SQLiteParameter("@Counts", TB_MENU.Rows[i]["Counts"].ToString());
                        SQLiteParameter1[3] = new SQLiteParameter("@Remark", TB_MENU.Rows[i]["Remark"].ToString());
                        SQLiteParameter1[4] = new SQLiteParameter("@InDate", D.ToString("yyyy-MM-dd HH:mm:ss"));
                        SQLiteParameter1[5] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);

                        sql = "INSERT INTO TBBookingList (BookingID,MenuID,Counts,Remark,InDate,InUser)VALUES(@BookingID,@MenuID,@Counts,@Remark,@InDate,@InUser)";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, SQLiteParameter1);
                    }

                    // Claims each booked table: state "1" becomes 3 with the booking ID, any other
                    // state keeps its value and only gets the booking ID. A DBNull state leaves
                    // the table untouched.
                    for (int i = 0; i < tvTable2.Nodes.Count; i++)
                    {
                        sql = "SELECT TableState FROM TBTableList WHERE TableID=" + SqlText(tvTable2.Nodes[i].Text);
                        object obj = SqlHelper.ExecuteScalar(CommandType.Text, sql);
                        if (obj is DBNull)
                        {

                        }
                        else if (obj.ToString() == "1")
                        {
                            sql = "UPDATE TBTableList SET TableState=3,BookingID=@BookingID WHERE TableID=@TableID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@BookingID", id), new SQLiteParameter("@TableID", tvTable2.Nodes[i].Text) });
                        }
                        else
                        {
                            sql = "UPDATE TBTableList SET BookingID=@BookingID WHERE TableID=@TableID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@BookingID", id), new SQLiteParameter("@TableID", tvTable2.Nodes[i].Text) });
                        }
                    }
                    ShowMessge(1, "预订成功！");
                    // OK tells the caller the booking was stored before the form closes.
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
                else
                {
                    // Edit path keeps the existing ID and updates the header fields the form
                    // shows. CheckInFlag, OrderID, EndTime and BookingFlag are left as stored.
                    id = id_;
                    SQLiteParameter[] SQLiteParameter = new SQLiteParameter[10];
                    SQLiteParameter[0] = new SQLiteParameter("@BookingID", id);
                    SQLiteParameter[1] = new SQLiteParameter("@GuestName", txtName.Text);
                    SQLiteParameter[2] = new SQLiteParameter("@GuestCount", txtCounts.Text);
                    SQLiteParameter[3] = new SQLiteParameter("@Tel", txtTel.Text);
                    SQLiteParameter[4] = new SQLiteParameter("@StrTime", Convert.ToDateTime(dates.Value.ToString("yyyy-MM-dd ") + Times.Value.ToString("HH:mm:00")));
                    SQLiteParameter[5] = new SQLiteParameter("@Deposit", txtYajin.Text);
                    string strTables = "";
                    for (int i = 0; i < tvTable2.Nodes.Count; i++)
                    {
                        strTables += tvTable2.Nodes[i].Text + ",";
                    }
                    strTables = strTables.Substring(0, strTables.Length - 1);
                    SQLiteParameter[6] = new SQLiteParameter("@Tables", strTables);
                    SQLiteParameter[7] = new SQLiteParameter("@Remark", txtRemark.Text);
                    SQLiteParameter[8] = new SQLiteParameter("@InDate", D.ToString("yyyy-MM-dd HH:mm:ss"));
                    SQLiteParameter[9] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);

                    sql = "UPDATE TBBookingMain SET GuestName=@GuestName,GuestCount=@GuestCount,Tel=@Tel,StrTime=@StrTime,Deposit=@Deposit,Tables=@Tables,Remark=@Remark,InDate=@InDate,InUser=@InUser WHERE BookingID=@BookingID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, SQLiteParameter);

                    // All saved dish lines are deleted and rebuilt from TB_MENU, so grid removals
                    // and count changes take effect without matching individual lines.
                    sql = "DELETE FROM TBBookingList WHERE BookingID=@BookingID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@BookingID", id) });
                    for (int i = 0; i < TB_MENU.Rows.Count; i++)
                    {
                        SQLiteParameter[] SQLiteParameter1 = new SQLiteParameter[6];

                        SQLiteParameter1[0] = new SQLiteParameter("BookingID", id);
                        SQLiteParameter1[1] = new SQLiteParameter("MenuID", TB_MENU.Rows[i]["MenuID"].ToString());
                        SQLiteParameter1[2] = new SQLiteParameter("Counts", TB_MENU.Rows[i]["Counts"].ToString());
                        SQLiteParameter1[3] = new SQLiteParameter("Remark", TB_MENU.Rows[i]["Remark"].ToString());
                        SQLiteParameter1[4] = new SQLiteParameter("InDate", D);
                        SQLiteParameter1[5] = new SQLiteParameter("InUser", ParamInfo.USER_ID);

                        sql = "INSERT INTO TBBookingList (BookingID,MenuID,Counts,Remark,InDate,InUser)VALUES(@BookingID,@MenuID,@Counts,@Remark,@InDate,@InUser)";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, SQLiteParameter1);

                    }

                    // Releases every table the booking held at load: state "3" returns to 1 with
                    // the booking cleared, other states only lose the booking ID. This runs before
                    // the claim loop, so a table kept in the booking is cleared and then claimed
                    // again.
                    for (int i = 0; i < arrTable.Count; i++)
                    {
                        sql = "SELECT TableState FROM TBTableList WHERE TableID=" + SqlText(arrTable[i].ToString());
                        object obj = SqlHelper.ExecuteScalar(CommandType.Text, sql);
                        if (obj is DBNull)
                        {

                        }
                        else if (obj.ToString() == "3")
                        {
                            sql = "UPDATE TBTableList SET TableState=1,BookingID='' WHERE TableID=@TableID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@TableID", arrTable[i].ToString()) });
                        }
                        else
                        {
                            sql = "UPDATE TBTableList SET BookingID='' WHERE TableID=@TableID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@TableID", arrTable[i].ToString()) });
                        }
                    }

                    // Claims the current picks with the same rules as the new-booking path. With
                    // an original A1,A2 and current A2,A3, A1 ends free while A2 and A3 carry the
                    // booking ID.
                    for (int i = 0; i < tvTable2.Nodes.Count; i++)
                    {
                        sql = "SELECT TableState FROM TBTableList WHERE TableID=" + SqlText(tvTable2.Nodes[i].Text);
                        object obj = SqlHelper.ExecuteScalar(CommandType.Text, sql);
                        if (obj is DBNull)
                        {

                        }
                        else if (obj.ToString() == "1")
                        {
                            sql = "UPDATE TBTableList SET TableState=3,BookingID=@BookingID WHERE TableID=@TableID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@BookingID", id), new SQLiteParameter("@TableID", tvTable2.Nodes[i].Text) });
                        }
                        else
                        {
                            sql = "UPDATE TBTableList SET BookingID=@BookingID WHERE TableID=@TableID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@BookingID", id), new SQLiteParameter("@TableID", tvTable2.Nodes[i].Text) });
                        }
                    }
                    ShowMessge(1, "预订成功！");
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(E.Message);
            }
        }

        #endregion

        #endregion

    }
}
