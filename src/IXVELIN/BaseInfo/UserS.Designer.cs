namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    partial class UserS
    {
        /// <summary>
        /// 必须的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserS));
            this.gbPower = new System.Windows.Forms.GroupBox();
            this.tvPower = new System.Windows.Forms.TreeView();
            this.lbUseYN = new System.Windows.Forms.Label();
            this.cmbUseYN = new System.Windows.Forms.ComboBox();
            this.chkRange2 = new System.Windows.Forms.CheckBox();
            this.lbBusinessRange = new System.Windows.Forms.Label();
            this.chkRange1 = new System.Windows.Forms.CheckBox();
            this.lbWeges = new System.Windows.Forms.Label();
            this.lbPlaceID = new System.Windows.Forms.Label();
            this.cmbPlaceID = new System.Windows.Forms.ComboBox();
            this.lbAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lbTelephone = new System.Windows.Forms.Label();
            this.txtTelephone = new System.Windows.Forms.TextBox();
            this.lbIdentityCard = new System.Windows.Forms.Label();
            this.txtIdentityCard = new System.Windows.Forms.TextBox();
            this.lbBirthDay = new System.Windows.Forms.Label();
            this.txtBirthDay = new System.Windows.Forms.TextBox();
            this.lbSex = new System.Windows.Forms.Label();
            this.cmbSex = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbName0 = new System.Windows.Forms.Label();
            this.lbName1 = new System.Windows.Forms.Label();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbUserID = new System.Windows.Forms.Label();
            this.txtUserID = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.txtWeges = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.cmbFuwu = new System.Windows.Forms.ComboBox();
            this.gbPower.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPower
            // 
            this.gbPower.Controls.Add(this.tvPower);
            this.gbPower.Location = new System.Drawing.Point(337, 10);
            this.gbPower.Name = "gbPower";
            this.gbPower.Size = new System.Drawing.Size(207, 359);
            this.gbPower.TabIndex = 113;
            this.gbPower.TabStop = false;
            this.gbPower.Text = "权限信息";
            // 
            // tvPower
            // 
            this.tvPower.CheckBoxes = true;
            this.tvPower.ItemHeight = 30;
            this.tvPower.Location = new System.Drawing.Point(6, 20);
            this.tvPower.Name = "tvPower";
            this.tvPower.Size = new System.Drawing.Size(194, 329);
            this.tvPower.TabIndex = 85;
            this.tvPower.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvPower_NodeMouseClick);
            // 
            // lbUseYN
            // 
            this.lbUseYN.Location = new System.Drawing.Point(5, 314);
            this.lbUseYN.Name = "lbUseYN";
            this.lbUseYN.Size = new System.Drawing.Size(100, 14);
            this.lbUseYN.TabIndex = 112;
            this.lbUseYN.Text = "退社与否";
            this.lbUseYN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbUseYN.Visible = false;
            // 
            // cmbUseYN
            // 
            this.cmbUseYN.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUseYN.FormattingEnabled = true;
            this.cmbUseYN.Location = new System.Drawing.Point(110, 309);
            this.cmbUseYN.Name = "cmbUseYN";
            this.cmbUseYN.Size = new System.Drawing.Size(174, 20);
            this.cmbUseYN.TabIndex = 12;
            this.cmbUseYN.Visible = false;
            this.cmbUseYN.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbUseYN_KeyPress);
            // 
            // chkRange2
            // 
            this.chkRange2.AutoSize = true;
            this.chkRange2.Checked = true;
            this.chkRange2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRange2.Location = new System.Drawing.Point(186, 393);
            this.chkRange2.Name = "chkRange2";
            this.chkRange2.Size = new System.Drawing.Size(72, 16);
            this.chkRange2.TabIndex = 11;
            this.chkRange2.Text = "后台管理";
            this.chkRange2.UseVisualStyleBackColor = true;
            this.chkRange2.Visible = false;
            this.chkRange2.CheckedChanged += new System.EventHandler(this.chkRange2_CheckedChanged);
            // 
            // lbBusinessRange
            // 
            this.lbBusinessRange.Location = new System.Drawing.Point(5, 284);
            this.lbBusinessRange.Name = "lbBusinessRange";
            this.lbBusinessRange.Size = new System.Drawing.Size(100, 14);
            this.lbBusinessRange.TabIndex = 109;
            this.lbBusinessRange.Text = "是否服务生";
            this.lbBusinessRange.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbBusinessRange.Visible = false;
            // 
            // chkRange1
            // 
            this.chkRange1.AutoSize = true;
            this.chkRange1.Checked = true;
            this.chkRange1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRange1.Location = new System.Drawing.Point(79, 393);
            this.chkRange1.Name = "chkRange1";
            this.chkRange1.Size = new System.Drawing.Size(72, 16);
            this.chkRange1.TabIndex = 10;
            this.chkRange1.Text = "前台管理";
            this.chkRange1.UseVisualStyleBackColor = true;
            this.chkRange1.Visible = false;
            // 
            // lbWeges
            // 
            this.lbWeges.Location = new System.Drawing.Point(5, 254);
            this.lbWeges.Name = "lbWeges";
            this.lbWeges.Size = new System.Drawing.Size(100, 14);
            this.lbWeges.TabIndex = 107;
            this.lbWeges.Text = "基本工资";
            this.lbWeges.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPlaceID
            // 
            this.lbPlaceID.Location = new System.Drawing.Point(26, 420);
            this.lbPlaceID.Name = "lbPlaceID";
            this.lbPlaceID.Size = new System.Drawing.Size(100, 14);
            this.lbPlaceID.TabIndex = 106;
            this.lbPlaceID.Text = "所属部门";
            this.lbPlaceID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbPlaceID.Visible = false;
            // 
            // cmbPlaceID
            // 
            this.cmbPlaceID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlaceID.FormattingEnabled = true;
            this.cmbPlaceID.Location = new System.Drawing.Point(131, 415);
            this.cmbPlaceID.Name = "cmbPlaceID";
            this.cmbPlaceID.Size = new System.Drawing.Size(172, 20);
            this.cmbPlaceID.TabIndex = 8;
            this.cmbPlaceID.Visible = false;
            this.cmbPlaceID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbPlaceID_KeyPress);
            // 
            // lbAddress
            // 
            this.lbAddress.Location = new System.Drawing.Point(5, 225);
            this.lbAddress.Name = "lbAddress";
            this.lbAddress.Size = new System.Drawing.Size(100, 14);
            this.lbAddress.TabIndex = 104;
            this.lbAddress.Text = "住址";
            this.lbAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(110, 220);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(173, 21);
            this.txtAddress.TabIndex = 7;
            this.txtAddress.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAddress_KeyPress);
            // 
            // lbTelephone
            // 
            this.lbTelephone.Location = new System.Drawing.Point(5, 195);
            this.lbTelephone.Name = "lbTelephone";
            this.lbTelephone.Size = new System.Drawing.Size(100, 14);
            this.lbTelephone.TabIndex = 102;
            this.lbTelephone.Text = "电话";
            this.lbTelephone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTelephone
            // 
            this.txtTelephone.Location = new System.Drawing.Point(110, 190);
            this.txtTelephone.Name = "txtTelephone";
            this.txtTelephone.Size = new System.Drawing.Size(173, 21);
            this.txtTelephone.TabIndex = 6;
            this.txtTelephone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTelephone_KeyPress);
            // 
            // lbIdentityCard
            // 
            this.lbIdentityCard.Location = new System.Drawing.Point(5, 165);
            this.lbIdentityCard.Name = "lbIdentityCard";
            this.lbIdentityCard.Size = new System.Drawing.Size(100, 14);
            this.lbIdentityCard.TabIndex = 100;
            this.lbIdentityCard.Text = "身份证号";
            this.lbIdentityCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtIdentityCard
            // 
            this.txtIdentityCard.Location = new System.Drawing.Point(110, 160);
            this.txtIdentityCard.Name = "txtIdentityCard";
            this.txtIdentityCard.Size = new System.Drawing.Size(173, 21);
            this.txtIdentityCard.TabIndex = 5;
            this.txtIdentityCard.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtIdentityCard_KeyPress);
            // 
            // lbBirthDay
            // 
            this.lbBirthDay.Location = new System.Drawing.Point(5, 135);
            this.lbBirthDay.Name = "lbBirthDay";
            this.lbBirthDay.Size = new System.Drawing.Size(100, 14);
            this.lbBirthDay.TabIndex = 98;
            this.lbBirthDay.Text = "出生日期";
            this.lbBirthDay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtBirthDay
            // 
            this.txtBirthDay.Location = new System.Drawing.Point(110, 130);
            this.txtBirthDay.Name = "txtBirthDay";
            this.txtBirthDay.Size = new System.Drawing.Size(173, 21);
            this.txtBirthDay.TabIndex = 4;
            this.txtBirthDay.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtBirthDay_KeyPress);
            // 
            // lbSex
            // 
            this.lbSex.Location = new System.Drawing.Point(5, 105);
            this.lbSex.Name = "lbSex";
            this.lbSex.Size = new System.Drawing.Size(100, 14);
            this.lbSex.TabIndex = 96;
            this.lbSex.Text = "性别";
            this.lbSex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbSex
            // 
            this.cmbSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSex.FormattingEnabled = true;
            this.cmbSex.Location = new System.Drawing.Point(110, 100);
            this.cmbSex.Name = "cmbSex";
            this.cmbSex.Size = new System.Drawing.Size(172, 20);
            this.cmbSex.TabIndex = 3;
            this.cmbSex.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbSex_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(289, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(14, 14);
            this.label4.TabIndex = 94;
            this.label4.Text = "*";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(290, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(14, 14);
            this.label3.TabIndex = 93;
            this.label3.Text = "*";
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(5, 45);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(100, 14);
            this.lbName0.TabIndex = 91;
            this.lbName0.Text = "员工名称(中)";
            this.lbName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbName1
            // 
            this.lbName1.Location = new System.Drawing.Point(5, 75);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new System.Drawing.Size(100, 14);
            this.lbName1.TabIndex = 92;
            this.lbName1.Text = "员工名称(外)";
            this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName0
            // 
            this.txtName0.Location = new System.Drawing.Point(110, 40);
            this.txtName0.MaxLength = 10;
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new System.Drawing.Size(173, 21);
            this.txtName0.TabIndex = 1;
            this.txtName0.TextChanged += new System.EventHandler(this.txtName0_TextChanged);
            this.txtName0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName0_KeyPress);
            // 
            // txtName1
            // 
            this.txtName1.Location = new System.Drawing.Point(110, 70);
            this.txtName1.MaxLength = 10;
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(173, 21);
            this.txtName1.TabIndex = 2;
            this.txtName1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName1_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(290, 14);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(14, 14);
            this.label2.TabIndex = 88;
            this.label2.Text = "*";
            // 
            // lbUserID
            // 
            this.lbUserID.Location = new System.Drawing.Point(5, 15);
            this.lbUserID.Name = "lbUserID";
            this.lbUserID.Size = new System.Drawing.Size(100, 14);
            this.lbUserID.TabIndex = 87;
            this.lbUserID.Text = "员工编号";
            this.lbUserID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtUserID
            // 
            this.txtUserID.Location = new System.Drawing.Point(110, 10);
            this.txtUserID.MaxLength = 4;
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new System.Drawing.Size(172, 21);
            this.txtUserID.TabIndex = 0;
            this.txtUserID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUserID_KeyPress);
            // 
            // txtWeges
            // 
            this.txtWeges.Location = new System.Drawing.Point(110, 249);
            this.txtWeges.Name = "txtWeges";
            this.txtWeges.Size = new System.Drawing.Size(172, 21);
            this.txtWeges.TabIndex = 9;
            this.txtWeges.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtWeges_KeyPress);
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
            this.btnSave.Location = new System.Drawing.Point(457, 386);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 13;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cmbFuwu
            // 
            this.cmbFuwu.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFuwu.FormattingEnabled = true;
            this.cmbFuwu.Items.AddRange(new object[] {
            "是",
            "不是"});
            this.cmbFuwu.Location = new System.Drawing.Point(108, 278);
            this.cmbFuwu.Name = "cmbFuwu";
            this.cmbFuwu.Size = new System.Drawing.Size(174, 20);
            this.cmbFuwu.TabIndex = 115;
            this.cmbFuwu.Visible = false;
            // 
            // UserS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(556, 438);
            this.Controls.Add(this.cmbFuwu);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtWeges);
            this.Controls.Add(this.txtUserID);
            this.Controls.Add(this.gbPower);
            this.Controls.Add(this.lbUseYN);
            this.Controls.Add(this.cmbUseYN);
            this.Controls.Add(this.chkRange2);
            this.Controls.Add(this.lbBusinessRange);
            this.Controls.Add(this.chkRange1);
            this.Controls.Add(this.lbWeges);
            this.Controls.Add(this.lbPlaceID);
            this.Controls.Add(this.cmbPlaceID);
            this.Controls.Add(this.lbAddress);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.lbTelephone);
            this.Controls.Add(this.txtTelephone);
            this.Controls.Add(this.lbIdentityCard);
            this.Controls.Add(this.txtIdentityCard);
            this.Controls.Add(this.lbBirthDay);
            this.Controls.Add(this.txtBirthDay);
            this.Controls.Add(this.lbSex);
            this.Controls.Add(this.cmbSex);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lbName0);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.txtName1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbUserID);
            this.Name = "UserS";
            this.Text = "用户信息管理";
            this.Load += new System.EventHandler(this.UserS_Load);
            this.gbPower.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gbPower;
        private System.Windows.Forms.TreeView tvPower;
        private System.Windows.Forms.Label lbUseYN;
        private System.Windows.Forms.ComboBox cmbUseYN;
        private System.Windows.Forms.CheckBox chkRange2;
        private System.Windows.Forms.Label lbBusinessRange;
        private System.Windows.Forms.CheckBox chkRange1;
        private System.Windows.Forms.Label lbWeges;
        private System.Windows.Forms.Label lbPlaceID;
        private System.Windows.Forms.ComboBox cmbPlaceID;
        private System.Windows.Forms.Label lbAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Label lbTelephone;
        private System.Windows.Forms.TextBox txtTelephone;
        private System.Windows.Forms.Label lbIdentityCard;
        private System.Windows.Forms.TextBox txtIdentityCard;
        private System.Windows.Forms.Label lbBirthDay;
        private System.Windows.Forms.TextBox txtBirthDay;
        private System.Windows.Forms.Label lbSex;
        private System.Windows.Forms.ComboBox cmbSex;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lbName0;
        private System.Windows.Forms.Label lbName1;
        private System.Windows.Forms.TextBox txtName0;
        private System.Windows.Forms.TextBox txtName1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbUserID;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtUserID;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtWeges;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnSave;
        private System.Windows.Forms.ComboBox cmbFuwu;
    }
}
