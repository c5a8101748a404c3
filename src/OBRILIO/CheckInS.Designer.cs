namespace TortaVo.RENRONIX.OBRILIO
{
    partial class CheckInS
    {
        /// <summary>
        /// 必需的设计器变量。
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
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckInS));
            this.lbTableID = new System.Windows.Forms.Label();
            this.txtTableID = new System.Windows.Forms.Label();
            this.txtArea = new System.Windows.Forms.Label();
            this.lbArea = new System.Windows.Forms.Label();
            this.txtBase = new System.Windows.Forms.Label();
            this.lbBase = new System.Windows.Forms.Label();
            this.txtService = new System.Windows.Forms.Label();
            this.lbService = new System.Windows.Forms.Label();
            this.chkGroup = new System.Windows.Forms.CheckBox();
            this.txtGroup = new System.Windows.Forms.TextBox();
            this.lbMan = new System.Windows.Forms.Label();
            this.txtMan = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbUser = new System.Windows.Forms.Label();
            this.cmbUser = new System.Windows.Forms.ComboBox();
            this.btnOK = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnCancel = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.lbRemark = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.lbMsg = new System.Windows.Forms.Label();
            this.txtDeposit = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbDeposit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbTableID
            // 
            this.lbTableID.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTableID.Location = new System.Drawing.Point(2, 19);
            this.lbTableID.Name = "lbTableID";
            this.lbTableID.Size = new System.Drawing.Size(113, 23);
            this.lbTableID.TabIndex = 0;
            this.lbTableID.Text = "餐台号:";
            this.lbTableID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTableID
            // 
            this.txtTableID.AutoSize = true;
            this.txtTableID.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtTableID.ForeColor = System.Drawing.Color.Teal;
            this.txtTableID.Location = new System.Drawing.Point(121, 23);
            this.txtTableID.Name = "txtTableID";
            this.txtTableID.Size = new System.Drawing.Size(39, 14);
            this.txtTableID.TabIndex = 1;
            this.txtTableID.Text = "1001";
            // 
            // txtArea
            // 
            this.txtArea.AutoSize = true;
            this.txtArea.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtArea.ForeColor = System.Drawing.Color.Teal;
            this.txtArea.Location = new System.Drawing.Point(332, 23);
            this.txtArea.Name = "txtArea";
            this.txtArea.Size = new System.Drawing.Size(67, 14);
            this.txtArea.TabIndex = 3;
            this.txtArea.Text = "一楼大厅";
            // 
            // lbArea
            // 
            this.lbArea.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbArea.Location = new System.Drawing.Point(224, 19);
            this.lbArea.Name = "lbArea";
            this.lbArea.Size = new System.Drawing.Size(102, 23);
            this.lbArea.TabIndex = 2;
            this.lbArea.Text = "区域:";
            this.lbArea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtBase
            // 
            this.txtBase.AutoSize = true;
            this.txtBase.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtBase.ForeColor = System.Drawing.Color.Teal;
            this.txtBase.Location = new System.Drawing.Point(121, 64);
            this.txtBase.Name = "txtBase";
            this.txtBase.Size = new System.Drawing.Size(15, 14);
            this.txtBase.TabIndex = 5;
            this.txtBase.Text = "0";
            // 
            // lbBase
            // 
            this.lbBase.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbBase.Location = new System.Drawing.Point(2, 60);
            this.lbBase.Name = "lbBase";
            this.lbBase.Size = new System.Drawing.Size(113, 23);
            this.lbBase.TabIndex = 4;
            this.lbBase.Text = "最低消费:";
            this.lbBase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtService
            // 
            this.txtService.AutoSize = true;
            this.txtService.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtService.ForeColor = System.Drawing.Color.Teal;
            this.txtService.Location = new System.Drawing.Point(332, 64);
            this.txtService.Name = "txtService";
            this.txtService.Size = new System.Drawing.Size(15, 14);
            this.txtService.TabIndex = 7;
            this.txtService.Text = "0";
            // 
            // lbService
            // 
            this.lbService.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbService.Location = new System.Drawing.Point(224, 60);
            this.lbService.Name = "lbService";
            this.lbService.Size = new System.Drawing.Size(102, 23);
            this.lbService.TabIndex = 6;
            this.lbService.Text = "服务费:";
            this.lbService.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkGroup
            // 
            this.chkGroup.AutoSize = true;
            this.chkGroup.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkGroup.Location = new System.Drawing.Point(25, 199);
            this.chkGroup.Name = "chkGroup";
            this.chkGroup.Size = new System.Drawing.Size(82, 18);
            this.chkGroup.TabIndex = 8;
            this.chkGroup.Text = "宴席开台";
            this.chkGroup.UseVisualStyleBackColor = true;
            this.chkGroup.CheckedChanged += new System.EventHandler(this.chkGroup_CheckedChanged);
            // 
            // txtGroup
            // 
            this.txtGroup.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtGroup.ForeColor = System.Drawing.Color.DarkGreen;
            this.txtGroup.Location = new System.Drawing.Point(113, 191);
            this.txtGroup.MaxLength = 4;
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.Size = new System.Drawing.Size(67, 26);
            this.txtGroup.TabIndex = 9;
            this.txtGroup.Visible = false;
            this.txtGroup.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGroup_KeyPress);
            // 
            // lbMan
            // 
            this.lbMan.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMan.Location = new System.Drawing.Point(2, 116);
            this.lbMan.Name = "lbMan";
            this.lbMan.Size = new System.Drawing.Size(105, 23);
            this.lbMan.TabIndex = 11;
            this.lbMan.Text = "人数:";
            this.lbMan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMan
            // 
            this.txtMan.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMan.Location = new System.Drawing.Point(113, 113);
            this.txtMan.Name = "txtMan";
            this.txtMan.Size = new System.Drawing.Size(100, 26);
            this.txtMan.TabIndex = 0;
            this.txtMan.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtMan_KeyPress);
            // 
            // lbUser
            // 
            this.lbUser.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbUser.Location = new System.Drawing.Point(224, 114);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(98, 23);
            this.lbUser.TabIndex = 13;
            this.lbUser.Text = "服务生:";
            this.lbUser.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbUser
            // 
            this.cmbUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUser.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbUser.FormattingEnabled = true;
            this.cmbUser.Location = new System.Drawing.Point(324, 113);
            this.cmbUser.Name = "cmbUser";
            this.cmbUser.Size = new System.Drawing.Size(117, 22);
            this.cmbUser.TabIndex = 2;
            this.cmbUser.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbUser_KeyPress);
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
            this.btnOK.Location = new System.Drawing.Point(227, 237);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 29);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定(F5)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
            this.btnCancel.Location = new System.Drawing.Point(346, 237);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 29);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // lbRemark
            // 
            this.lbRemark.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbRemark.Location = new System.Drawing.Point(2, 153);
            this.lbRemark.Name = "lbRemark";
            this.lbRemark.Size = new System.Drawing.Size(105, 23);
            this.lbRemark.TabIndex = 17;
            this.lbRemark.Text = "备注:";
            this.lbRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtRemark
            // 
            this.txtRemark.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtRemark.Location = new System.Drawing.Point(113, 153);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(328, 23);
            this.txtRemark.TabIndex = 3;
            this.txtRemark.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRemark_KeyPress);
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.Location = new System.Drawing.Point(186, 198);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(101, 12);
            this.lbMsg.TabIndex = 18;
            this.lbMsg.Text = "菜品来自此餐台号";
            this.lbMsg.Visible = false;
            // 
            // txtDeposit
            // 
            this.txtDeposit.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtDeposit.Location = new System.Drawing.Point(113, 240);
            this.txtDeposit.Name = "txtDeposit";
            this.txtDeposit.Size = new System.Drawing.Size(100, 26);
            this.txtDeposit.TabIndex = 19;
            this.txtDeposit.Text = "0";
            this.txtDeposit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtDeposit_KeyPress);
            // 
            // lbDeposit
            // 
            this.lbDeposit.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDeposit.Location = new System.Drawing.Point(2, 243);
            this.lbDeposit.Name = "lbDeposit";
            this.lbDeposit.Size = new System.Drawing.Size(105, 23);
            this.lbDeposit.TabIndex = 20;
            this.lbDeposit.Text = "现金押金:";
            this.lbDeposit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CheckInS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(462, 285);
            this.Controls.Add(this.txtDeposit);
            this.Controls.Add(this.lbDeposit);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.txtRemark);
            this.Controls.Add(this.lbRemark);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbUser);
            this.Controls.Add(this.lbUser);
            this.Controls.Add(this.txtMan);
            this.Controls.Add(this.lbMan);
            this.Controls.Add(this.txtGroup);
            this.Controls.Add(this.chkGroup);
            this.Controls.Add(this.txtService);
            this.Controls.Add(this.lbService);
            this.Controls.Add(this.txtBase);
            this.Controls.Add(this.lbBase);
            this.Controls.Add(this.txtArea);
            this.Controls.Add(this.lbArea);
            this.Controls.Add(this.txtTableID);
            this.Controls.Add(this.lbTableID);
            this.Name = "CheckInS";
            this.Text = "顾客开单";
            this.Load += new System.EventHandler(this.CheckInS_Load);
            this.Activated += new System.EventHandler(this.CheckInS_Activated);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbTableID;
        private System.Windows.Forms.Label txtTableID;
        private System.Windows.Forms.Label txtArea;
        private System.Windows.Forms.Label lbArea;
        private System.Windows.Forms.Label txtBase;
        private System.Windows.Forms.Label lbBase;
        private System.Windows.Forms.Label txtService;
        private System.Windows.Forms.Label lbService;
        private System.Windows.Forms.CheckBox chkGroup;
        private System.Windows.Forms.TextBox txtGroup;
        private System.Windows.Forms.Label lbMan;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtMan;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.ComboBox cmbUser;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOK;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnCancel;
        private System.Windows.Forms.Label lbRemark;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label lbMsg;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtDeposit;
        private System.Windows.Forms.Label lbDeposit;
    }
}
