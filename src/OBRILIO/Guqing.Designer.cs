namespace TortaVo.RENRONIX.OBRILIO
{
    partial class Guqing
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Guqing));
            this.lbPlace = new System.Windows.Forms.Label();
            this.cmbPlace = new System.Windows.Forms.ComboBox();
            this.btnQuery = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.gbMenu1 = new System.Windows.Forms.GroupBox();
            this.list1 = new System.Windows.Forms.ListBox();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.gbMenu2 = new System.Windows.Forms.GroupBox();
            this.list2 = new System.Windows.Forms.ListBox();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lbID = new System.Windows.Forms.Label();
            this.gbMenu1.SuspendLayout();
            this.gbMenu2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbPlace
            // 
            this.lbPlace.Location = new System.Drawing.Point(3, 9);
            this.lbPlace.Name = "lbPlace";
            this.lbPlace.Size = new System.Drawing.Size(64, 23);
            this.lbPlace.TabIndex = 6;
            this.lbPlace.Text = "部门名称";
            this.lbPlace.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbPlace
            // 
            this.cmbPlace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlace.FormattingEnabled = true;
            this.cmbPlace.Location = new System.Drawing.Point(71, 9);
            this.cmbPlace.Name = "cmbPlace";
            this.cmbPlace.Size = new System.Drawing.Size(102, 20);
            this.cmbPlace.TabIndex = 7;
            this.cmbPlace.SelectedIndexChanged += new System.EventHandler(this.cmbPlace_SelectedIndexChanged);
            // 
            // btnQuery
            // 
            this.btnQuery.BackColor = System.Drawing.Color.Transparent;
            this.btnQuery.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnQuery.BackgroundImage")));
            this.btnQuery.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnQuery.FlatAppearance.BorderSize = 0;
            this.btnQuery.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnQuery.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnQuery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnQuery.ForeColor = System.Drawing.Color.White;
            this.btnQuery.Location = new System.Drawing.Point(358, 5);
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(77, 24);
            this.btnQuery.TabIndex = 8;
            this.btnQuery.Text = "查  询";
            this.btnQuery.UseVisualStyleBackColor = true;
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(346, 351);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(89, 29);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // gbMenu1
            // 
            this.gbMenu1.Controls.Add(this.list1);
            this.gbMenu1.Location = new System.Drawing.Point(6, 35);
            this.gbMenu1.Name = "gbMenu1";
            this.gbMenu1.Size = new System.Drawing.Size(183, 310);
            this.gbMenu1.TabIndex = 161;
            this.gbMenu1.TabStop = false;
            this.gbMenu1.Text = "正常菜品";
            // 
            // list1
            // 
            this.list1.FormattingEnabled = true;
            this.list1.ItemHeight = 12;
            this.list1.Location = new System.Drawing.Point(7, 21);
            this.list1.Name = "list1";
            this.list1.Size = new System.Drawing.Size(170, 280);
            this.list1.TabIndex = 0;
            this.list1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.list1_MouseDoubleClick);
            // 
            // btnDel
            // 
            this.btnDel.BackColor = System.Drawing.Color.Transparent;
            this.btnDel.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnDel0;
            this.btnDel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDel.FlatAppearance.BorderSize = 0;
            this.btnDel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDel.ForeColor = System.Drawing.Color.Transparent;
            this.btnDel.Location = new System.Drawing.Point(196, 155);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(50, 30);
            this.btnDel.TabIndex = 165;
            this.btnDel.UseVisualStyleBackColor = false;
            this.btnDel.MouseLeave += new System.EventHandler(this.btnDel_MouseLeave);
            this.btnDel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnDel_MouseMove);
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnAdd0;
            this.btnAdd.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnAdd.FlatAppearance.BorderSize = 0;
            this.btnAdd.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.ForeColor = System.Drawing.Color.Transparent;
            this.btnAdd.Location = new System.Drawing.Point(195, 96);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(50, 30);
            this.btnAdd.TabIndex = 164;
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.MouseLeave += new System.EventHandler(this.btnAdd_MouseLeave);
            this.btnAdd.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnAdd_MouseMove);
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // gbMenu2
            // 
            this.gbMenu2.Controls.Add(this.list2);
            this.gbMenu2.Location = new System.Drawing.Point(252, 36);
            this.gbMenu2.Name = "gbMenu2";
            this.gbMenu2.Size = new System.Drawing.Size(183, 309);
            this.gbMenu2.TabIndex = 166;
            this.gbMenu2.TabStop = false;
            this.gbMenu2.Text = "沽清菜品";
            // 
            // list2
            // 
            this.list2.FormattingEnabled = true;
            this.list2.ItemHeight = 12;
            this.list2.Location = new System.Drawing.Point(6, 20);
            this.list2.Name = "list2";
            this.list2.Size = new System.Drawing.Size(170, 280);
            this.list2.TabIndex = 1;
            this.list2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.list2_MouseDoubleClick);
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(248, 7);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(84, 21);
            this.txtID.TabIndex = 0;
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(185, 8);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(64, 23);
            this.lbID.TabIndex = 168;
            this.lbID.Text = "菜品编码";
            this.lbID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Guqing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 392);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.gbMenu2);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.gbMenu1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnQuery);
            this.Controls.Add(this.cmbPlace);
            this.Controls.Add(this.lbPlace);
            this.Name = "Guqing";
            this.Text = "菜品沽清管理";
            this.Load += new System.EventHandler(this.Guqing_Load);
            this.gbMenu1.ResumeLayout(false);
            this.gbMenu2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbPlace;
        private System.Windows.Forms.ComboBox cmbPlace;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnQuery;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnSave;
        private System.Windows.Forms.GroupBox gbMenu1;
        private System.Windows.Forms.ListBox list1;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.GroupBox gbMenu2;
        private System.Windows.Forms.ListBox list2;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lbID;
    }
}
