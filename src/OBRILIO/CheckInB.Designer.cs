namespace TortaVo.RENRONIX.OBRILIO
{
    partial class CheckInB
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckInB));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnOK = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.gvCheckIn = new System.Windows.Forms.DataGridView();
            this.CHK = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TableID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AreaName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BaseConsume = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Waiter = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Deposit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtTel = new System.Windows.Forms.Label();
            this.lbTel = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.txtMan = new System.Windows.Forms.Label();
            this.lbMan = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gvCheckIn)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(454, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 29);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "取消(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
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
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(337, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 29);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "确定(F5)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gvCheckIn
            // 
            this.gvCheckIn.AllowUserToAddRows = false;
            this.gvCheckIn.AllowUserToDeleteRows = false;
            this.gvCheckIn.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvCheckIn.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCheckIn.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvCheckIn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvCheckIn.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CHK,
            this.TableID,
            this.AreaName,
            this.BaseConsume,
            this.Service,
            this.Waiter,
            this.Deposit,
            this.AutoCol});
            this.gvCheckIn.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gvCheckIn.EnableHeadersVisualStyles = false;
            this.gvCheckIn.Location = new System.Drawing.Point(2, 48);
            this.gvCheckIn.MultiSelect = false;
            this.gvCheckIn.Name = "gvCheckIn";
            this.gvCheckIn.RowHeadersVisible = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gvCheckIn.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gvCheckIn.RowTemplate.Height = 23;
            this.gvCheckIn.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvCheckIn.Size = new System.Drawing.Size(588, 235);
            this.gvCheckIn.TabIndex = 22;
            // 
            // CHK
            // 
            this.CHK.DataPropertyName = "CHK";
            this.CHK.HeaderText = "选择";
            this.CHK.Name = "CHK";
            this.CHK.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CHK.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.CHK.Width = 40;
            // 
            // TableID
            // 
            this.TableID.DataPropertyName = "TableID";
            this.TableID.HeaderText = "餐台号";
            this.TableID.Name = "TableID";
            this.TableID.ReadOnly = true;
            this.TableID.Width = 80;
            // 
            // AreaName
            // 
            this.AreaName.DataPropertyName = "AreaName";
            this.AreaName.HeaderText = "区域";
            this.AreaName.Name = "AreaName";
            this.AreaName.ReadOnly = true;
            // 
            // BaseConsume
            // 
            this.BaseConsume.DataPropertyName = "BaseConsume";
            this.BaseConsume.HeaderText = "最低消费";
            this.BaseConsume.Name = "BaseConsume";
            this.BaseConsume.ReadOnly = true;
            this.BaseConsume.Width = 80;
            // 
            // Service
            // 
            this.Service.DataPropertyName = "Service";
            this.Service.HeaderText = "服务费";
            this.Service.Name = "Service";
            this.Service.ReadOnly = true;
            this.Service.Width = 80;
            // 
            // Waiter
            // 
            this.Waiter.DataPropertyName = "Waiter";
            this.Waiter.HeaderText = "服务生";
            this.Waiter.Name = "Waiter";
            this.Waiter.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Waiter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Deposit
            // 
            this.Deposit.DataPropertyName = "Deposit";
            this.Deposit.HeaderText = "预订押金";
            this.Deposit.Name = "Deposit";
            this.Deposit.ReadOnly = true;
            this.Deposit.Width = 80;
            // 
            // AutoCol
            // 
            this.AutoCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AutoCol.HeaderText = "";
            this.AutoCol.Name = "AutoCol";
            // 
            // txtTel
            // 
            this.txtTel.AutoSize = true;
            this.txtTel.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtTel.ForeColor = System.Drawing.Color.Teal;
            this.txtTel.Location = new System.Drawing.Point(301, 18);
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(67, 14);
            this.txtTel.TabIndex = 26;
            this.txtTel.Text = "一楼大厅";
            // 
            // lbTel
            // 
            this.lbTel.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTel.Location = new System.Drawing.Point(193, 14);
            this.lbTel.Name = "lbTel";
            this.lbTel.Size = new System.Drawing.Size(102, 23);
            this.lbTel.TabIndex = 25;
            this.lbTel.Text = "联系电话:";
            this.lbTel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName
            // 
            this.txtName.AutoSize = true;
            this.txtName.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName.ForeColor = System.Drawing.Color.Teal;
            this.txtName.Location = new System.Drawing.Point(123, 18);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(39, 14);
            this.txtName.TabIndex = 24;
            this.txtName.Text = "1001";
            // 
            // lbName
            // 
            this.lbName.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbName.Location = new System.Drawing.Point(4, 14);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(113, 23);
            this.lbName.TabIndex = 23;
            this.lbName.Text = "宾客名称:";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMan
            // 
            this.txtMan.AutoSize = true;
            this.txtMan.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMan.ForeColor = System.Drawing.Color.Teal;
            this.txtMan.Location = new System.Drawing.Point(494, 18);
            this.txtMan.Name = "txtMan";
            this.txtMan.Size = new System.Drawing.Size(67, 14);
            this.txtMan.TabIndex = 28;
            this.txtMan.Text = "一楼大厅";
            // 
            // lbMan
            // 
            this.lbMan.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMan.Location = new System.Drawing.Point(409, 14);
            this.lbMan.Name = "lbMan";
            this.lbMan.Size = new System.Drawing.Size(79, 23);
            this.lbMan.TabIndex = 27;
            this.lbMan.Text = "人数:";
            this.lbMan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("SimSun", 12F);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(12, 304);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(312, 16);
            this.label1.TabIndex = 29;
            this.label1.Text = "如不是预定开台，请取消选择项后进行操作";
            // 
            // CheckInB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 337);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMan);
            this.Controls.Add(this.lbMan);
            this.Controls.Add(this.txtTel);
            this.Controls.Add(this.lbTel);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.gvCheckIn);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "CheckInB";
            this.Text = "预约开单";
            this.Load += new System.EventHandler(this.CheckInB_Load);
            this.Activated += new System.EventHandler(this.CheckInB_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.gvCheckIn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private TortaVo.RENRONIX.Common.Controls.ImageButton btnCancel;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOK;
        private System.Windows.Forms.DataGridView gvCheckIn;
        private System.Windows.Forms.Label txtTel;
        private System.Windows.Forms.Label lbTel;
        private System.Windows.Forms.Label txtName;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CHK;
        private System.Windows.Forms.DataGridViewTextBoxColumn TableID;
        private System.Windows.Forms.DataGridViewTextBoxColumn AreaName;
        private System.Windows.Forms.DataGridViewTextBoxColumn BaseConsume;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service;
        private System.Windows.Forms.DataGridViewComboBoxColumn Waiter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Deposit;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCol;
        private System.Windows.Forms.Label txtMan;
        private System.Windows.Forms.Label lbMan;
        private System.Windows.Forms.Label label1;
    }
}
