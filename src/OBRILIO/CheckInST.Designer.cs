namespace TortaVo.RENRONIX.OBRILIO
{
    partial class CheckInST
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
            this.lbUser1 = new System.Windows.Forms.Label();
            this.lbRemark = new System.Windows.Forms.Label();
            this.txtRemark = new System.Windows.Forms.TextBox();
            this.lbMsg = new System.Windows.Forms.Label();
            this.txtDeposit = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbDeposit = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btn0 = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnBak = new System.Windows.Forms.Button();
            this.btn9 = new System.Windows.Forms.Button();
            this.btn6 = new System.Windows.Forms.Button();
            this.btn3 = new System.Windows.Forms.Button();
            this.btn8 = new System.Windows.Forms.Button();
            this.btn5 = new System.Windows.Forms.Button();
            this.btn2 = new System.Windows.Forms.Button();
            this.btn7 = new System.Windows.Forms.Button();
            this.btn4 = new System.Windows.Forms.Button();
            this.btn1 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lbUser = new System.Windows.Forms.Label();
            this.lbUserJian = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbTableID
            // 
            this.lbTableID.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTableID.Location = new System.Drawing.Point(29, 21);
            this.lbTableID.Name = "lbTableID";
            this.lbTableID.Size = new System.Drawing.Size(113, 23);
            this.lbTableID.TabIndex = 0;
            this.lbTableID.Text = "餐台号:";
            this.lbTableID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtTableID
            // 
            this.txtTableID.AutoSize = true;
            this.txtTableID.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtTableID.ForeColor = System.Drawing.Color.Teal;
            this.txtTableID.Location = new System.Drawing.Point(148, 25);
            this.txtTableID.Name = "txtTableID";
            this.txtTableID.Size = new System.Drawing.Size(39, 14);
            this.txtTableID.TabIndex = 1;
            this.txtTableID.Text = "1001";
            // 
            // txtArea
            // 
            this.txtArea.AutoSize = true;
            this.txtArea.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtArea.ForeColor = System.Drawing.Color.Teal;
            this.txtArea.Location = new System.Drawing.Point(398, 23);
            this.txtArea.Name = "txtArea";
            this.txtArea.Size = new System.Drawing.Size(67, 14);
            this.txtArea.TabIndex = 3;
            this.txtArea.Text = "一楼大厅";
            // 
            // lbArea
            // 
            this.lbArea.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbArea.Location = new System.Drawing.Point(290, 19);
            this.lbArea.Name = "lbArea";
            this.lbArea.Size = new System.Drawing.Size(102, 23);
            this.lbArea.TabIndex = 2;
            this.lbArea.Text = "区域:";
            this.lbArea.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtBase
            // 
            this.txtBase.AutoSize = true;
            this.txtBase.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtBase.ForeColor = System.Drawing.Color.Teal;
            this.txtBase.Location = new System.Drawing.Point(148, 66);
            this.txtBase.Name = "txtBase";
            this.txtBase.Size = new System.Drawing.Size(15, 14);
            this.txtBase.TabIndex = 5;
            this.txtBase.Text = "0";
            // 
            // lbBase
            // 
            this.lbBase.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbBase.Location = new System.Drawing.Point(29, 62);
            this.lbBase.Name = "lbBase";
            this.lbBase.Size = new System.Drawing.Size(113, 23);
            this.lbBase.TabIndex = 4;
            this.lbBase.Text = "最低消费:";
            this.lbBase.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtService
            // 
            this.txtService.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtService.ForeColor = System.Drawing.Color.Teal;
            this.txtService.Location = new System.Drawing.Point(398, 64);
            this.txtService.Name = "txtService";
            this.txtService.Size = new System.Drawing.Size(15, 14);
            this.txtService.TabIndex = 7;
            this.txtService.Text = "0";
            // 
            // lbService
            // 
            this.lbService.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbService.Location = new System.Drawing.Point(290, 60);
            this.lbService.Name = "lbService";
            this.lbService.Size = new System.Drawing.Size(102, 23);
            this.lbService.TabIndex = 6;
            this.lbService.Text = "服务费:";
            this.lbService.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkGroup
            // 
            this.chkGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkGroup.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.chkGroup.Location = new System.Drawing.Point(330, 178);
            this.chkGroup.Name = "chkGroup";
            this.chkGroup.Size = new System.Drawing.Size(82, 18);
            this.chkGroup.TabIndex = 8;
            this.chkGroup.Text = "宴席开台";
            this.chkGroup.UseVisualStyleBackColor = true;
            this.chkGroup.CheckedChanged += new System.EventHandler(this.chkGroup_CheckedChanged);
            // 
            // txtGroup
            // 
            this.txtGroup.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtGroup.Font = new System.Drawing.Font("SimSun", 16F, System.Drawing.FontStyle.Bold);
            this.txtGroup.ForeColor = System.Drawing.Color.DarkGreen;
            this.txtGroup.Location = new System.Drawing.Point(418, 170);
            this.txtGroup.MaxLength = 4;
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.Size = new System.Drawing.Size(100, 32);
            this.txtGroup.TabIndex = 9;
            this.txtGroup.Visible = false;
            this.txtGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtGroup_MouseDown);
            // 
            // lbMan
            // 
            this.lbMan.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMan.Location = new System.Drawing.Point(29, 114);
            this.lbMan.Name = "lbMan";
            this.lbMan.Size = new System.Drawing.Size(105, 23);
            this.lbMan.TabIndex = 11;
            this.lbMan.Text = "人数:";
            this.lbMan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMan
            // 
            this.txtMan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMan.Font = new System.Drawing.Font("SimSun", 16F, System.Drawing.FontStyle.Bold);
            this.txtMan.Location = new System.Drawing.Point(140, 111);
            this.txtMan.Margin = new System.Windows.Forms.Padding(3, 30, 3, 3);
            this.txtMan.MaxLength = 3;
            this.txtMan.Name = "txtMan";
            this.txtMan.Size = new System.Drawing.Size(100, 32);
            this.txtMan.TabIndex = 0;
            this.txtMan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtMan_MouseDown);
            // 
            // lbUser1
            // 
            this.lbUser1.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbUser1.Location = new System.Drawing.Point(294, 112);
            this.lbUser1.Name = "lbUser1";
            this.lbUser1.Size = new System.Drawing.Size(98, 23);
            this.lbUser1.TabIndex = 13;
            this.lbUser1.Text = "服务生:";
            this.lbUser1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbRemark
            // 
            this.lbRemark.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbRemark.Location = new System.Drawing.Point(36, 459);
            this.lbRemark.Name = "lbRemark";
            this.lbRemark.Size = new System.Drawing.Size(51, 23);
            this.lbRemark.TabIndex = 17;
            this.lbRemark.Text = "备注:";
            this.lbRemark.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbRemark.Visible = false;
            // 
            // txtRemark
            // 
            this.txtRemark.Font = new System.Drawing.Font("SimSun", 16F);
            this.txtRemark.Location = new System.Drawing.Point(93, 454);
            this.txtRemark.Name = "txtRemark";
            this.txtRemark.Size = new System.Drawing.Size(32, 32);
            this.txtRemark.TabIndex = 3;
            this.txtRemark.Visible = false;
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.Location = new System.Drawing.Point(524, 181);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(101, 12);
            this.lbMsg.TabIndex = 18;
            this.lbMsg.Text = "菜品来自此餐台号";
            this.lbMsg.Visible = false;
            // 
            // txtDeposit
            // 
            this.txtDeposit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDeposit.Font = new System.Drawing.Font("SimSun", 16F, System.Drawing.FontStyle.Bold);
            this.txtDeposit.Location = new System.Drawing.Point(140, 170);
            this.txtDeposit.Name = "txtDeposit";
            this.txtDeposit.Size = new System.Drawing.Size(100, 32);
            this.txtDeposit.TabIndex = 19;
            this.txtDeposit.Text = "0";
            this.txtDeposit.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtDeposit_MouseDown);
            // 
            // lbDeposit
            // 
            this.lbDeposit.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbDeposit.Location = new System.Drawing.Point(29, 175);
            this.lbDeposit.Name = "lbDeposit";
            this.lbDeposit.Size = new System.Drawing.Size(105, 23);
            this.lbDeposit.TabIndex = 20;
            this.lbDeposit.Text = "现金押金:";
            this.lbDeposit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(504, 330);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(89, 156);
            this.btnOK.TabIndex = 55;
            this.btnOK.Text = "开 台";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(504, 249);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 75);
            this.btnCancel.TabIndex = 54;
            this.btnCancel.Text = "取 消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btn0
            // 
            this.btn0.Location = new System.Drawing.Point(418, 411);
            this.btn0.Name = "btn0";
            this.btn0.Size = new System.Drawing.Size(80, 75);
            this.btn0.TabIndex = 53;
            this.btn0.Text = "0";
            this.btn0.UseVisualStyleBackColor = true;
            this.btn0.Click += new System.EventHandler(this.btn_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(418, 330);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(80, 75);
            this.btnClear.TabIndex = 52;
            this.btnClear.Text = "清 除";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnBak
            // 
            this.btnBak.Font = new System.Drawing.Font("SimSun", 12F);
            this.btnBak.Location = new System.Drawing.Point(418, 249);
            this.btnBak.Name = "btnBak";
            this.btnBak.Size = new System.Drawing.Size(80, 75);
            this.btnBak.TabIndex = 51;
            this.btnBak.Text = "<—";
            this.btnBak.UseVisualStyleBackColor = true;
            this.btnBak.Click += new System.EventHandler(this.btnBak_Click);
            // 
            // btn9
            // 
            this.btn9.Location = new System.Drawing.Point(332, 411);
            this.btn9.Name = "btn9";
            this.btn9.Size = new System.Drawing.Size(80, 75);
            this.btn9.TabIndex = 50;
            this.btn9.Text = "9";
            this.btn9.UseVisualStyleBackColor = true;
            this.btn9.Click += new System.EventHandler(this.btn_Click);
            // 
            // btn6
            // 
            this.btn6.Location = new System.Drawing.Point(332, 330);
            this.btn6.Name = "btn6";
            this.btn6.Size = new System.Drawing.Size(80, 75);
            this.btn6.TabIndex = 49;
            this.btn6.Text = "6";
            this.btn6.UseVisualStyleBackColor = true;
            this.btn6.Click += new System.EventHandler(this.btn_Click);
            // 
            // btn3
            // 
            this.btn3.Location = new System.Drawing.Point(332, 249);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(80, 75);
            this.btn3.TabIndex = 48;
            this.btn3.Text = "3";
            this.btn3.UseVisualStyleBackColor = true;
            this.btn3.Click += new System.EventHandler(this.btn_Click);
            // 
            // btn8
            // 
            this.btn8.Location = new System.Drawing.Point(246, 411);
            this.btn8.Name = "btn8";
            this.btn8.Size = new System.Drawing.Size(80, 75);
            this.btn8.TabIndex = 47;
            this.btn8.Text = "8";
            this.btn8.UseVisualStyleBackColor = true;
            this.btn8.Click += new System.EventHandler(this.btn_Click);
            // 
            // btn5
            // 
            this.btn5.Location = new System.Drawing.Point(246, 330);
            this.btn5.Name = "btn5";
            this.btn5.Size = new System.Drawing.Size(80, 75);
            this.btn5.TabIndex = 46;
            this.btn5.Text = "5";
            this.btn5.UseVisualStyleBackColor = true;
            this.btn5.Click += new System.EventHandler(this.btn_Click);
            // 
            // btn2
            // 
            this.btn2.Location = new System.Drawing.Point(246, 249);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(80, 75);
            this.btn2.TabIndex = 45;
            this.btn2.Text = "2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.Click += new System.EventHandler(this.btn_Click);
            // 
            // btn7
            // 
            this.btn7.Location = new System.Drawing.Point(160, 411);
            this.btn7.Name = "btn7";
            this.btn7.Size = new System.Drawing.Size(80, 75);
            this.btn7.TabIndex = 44;
            this.btn7.Text = "7";
            this.btn7.UseVisualStyleBackColor = true;
            this.btn7.Click += new System.EventHandler(this.btn_Click);
            // 
            // btn4
            // 
            this.btn4.Location = new System.Drawing.Point(160, 330);
            this.btn4.Name = "btn4";
            this.btn4.Size = new System.Drawing.Size(80, 75);
            this.btn4.TabIndex = 43;
            this.btn4.Text = "4";
            this.btn4.UseVisualStyleBackColor = true;
            this.btn4.Click += new System.EventHandler(this.btn_Click);
            // 
            // btn1
            // 
            this.btn1.Location = new System.Drawing.Point(160, 249);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(80, 75);
            this.btn1.TabIndex = 42;
            this.btn1.Text = "1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new System.EventHandler(this.btn_Click);
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lbUser);
            this.panel1.Controls.Add(this.lbUserJian);
            this.panel1.Location = new System.Drawing.Point(398, 104);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(165, 39);
            this.panel1.TabIndex = 56;
            // 
            // lbUser
            // 
            this.lbUser.BackColor = System.Drawing.Color.White;
            this.lbUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbUser.Location = new System.Drawing.Point(0, 0);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(137, 37);
            this.lbUser.TabIndex = 2;
            this.lbUser.Text = "label2";
            this.lbUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbUser.Click += new System.EventHandler(this.label1_Click);
            // 
            // lbUserJian
            // 
            this.lbUserJian.BackColor = System.Drawing.Color.White;
            this.lbUserJian.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbUserJian.Font = new System.Drawing.Font("SimSun", 16F);
            this.lbUserJian.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lbUserJian.Location = new System.Drawing.Point(137, 0);
            this.lbUserJian.Name = "lbUserJian";
            this.lbUserJian.Size = new System.Drawing.Size(26, 37);
            this.lbUserJian.TabIndex = 1;
            this.lbUserJian.Text = "▼";
            this.lbUserJian.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lbUserJian.Click += new System.EventHandler(this.label1_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btn3);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.lbTableID);
            this.panel2.Controls.Add(this.btnOK);
            this.panel2.Controls.Add(this.txtTableID);
            this.panel2.Controls.Add(this.btnCancel);
            this.panel2.Controls.Add(this.lbArea);
            this.panel2.Controls.Add(this.btn0);
            this.panel2.Controls.Add(this.txtArea);
            this.panel2.Controls.Add(this.btnClear);
            this.panel2.Controls.Add(this.lbBase);
            this.panel2.Controls.Add(this.btnBak);
            this.panel2.Controls.Add(this.txtBase);
            this.panel2.Controls.Add(this.btn9);
            this.panel2.Controls.Add(this.lbService);
            this.panel2.Controls.Add(this.btn6);
            this.panel2.Controls.Add(this.txtService);
            this.panel2.Controls.Add(this.chkGroup);
            this.panel2.Controls.Add(this.btn8);
            this.panel2.Controls.Add(this.txtGroup);
            this.panel2.Controls.Add(this.btn5);
            this.panel2.Controls.Add(this.lbMan);
            this.panel2.Controls.Add(this.btn2);
            this.panel2.Controls.Add(this.txtMan);
            this.panel2.Controls.Add(this.btn7);
            this.panel2.Controls.Add(this.lbUser1);
            this.panel2.Controls.Add(this.btn4);
            this.panel2.Controls.Add(this.lbRemark);
            this.panel2.Controls.Add(this.btn1);
            this.panel2.Controls.Add(this.txtRemark);
            this.panel2.Controls.Add(this.txtDeposit);
            this.panel2.Controls.Add(this.lbMsg);
            this.panel2.Controls.Add(this.lbDeposit);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(675, 523);
            this.panel2.TabIndex = 57;
            // 
            // CheckInST
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 523);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CheckInST";
            this.Text = "顾客开单";
            this.Load += new System.EventHandler(this.CheckInST_Load);
            this.Activated += new System.EventHandler(this.CheckInST_Activated);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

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
        private System.Windows.Forms.Label lbUser1;
        private System.Windows.Forms.Label lbRemark;
        private System.Windows.Forms.TextBox txtRemark;
        private System.Windows.Forms.Label lbMsg;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtDeposit;
        private System.Windows.Forms.Label lbDeposit;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btn0;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnBak;
        private System.Windows.Forms.Button btn9;
        private System.Windows.Forms.Button btn6;
        private System.Windows.Forms.Button btn3;
        private System.Windows.Forms.Button btn8;
        private System.Windows.Forms.Button btn5;
        private System.Windows.Forms.Button btn2;
        private System.Windows.Forms.Button btn7;
        private System.Windows.Forms.Button btn4;
        private System.Windows.Forms.Button btn1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Label lbUserJian;
        private System.Windows.Forms.Panel panel2;
    }
}
