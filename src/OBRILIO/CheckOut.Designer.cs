namespace TortaVo.RENRONIX.OBRILIO
{
    partial class CheckOut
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckOut));
            this.panel1 = new System.Windows.Forms.Panel();
            this.chkPrint = new System.Windows.Forms.CheckBox();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.btnOK = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lbMem = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txt4 = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.txt3 = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.txt2 = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.txt1 = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.f4 = new System.Windows.Forms.Label();
            this.f3 = new System.Windows.Forms.Label();
            this.f2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdo5 = new System.Windows.Forms.RadioButton();
            this.rdo4 = new System.Windows.Forms.RadioButton();
            this.rdo3 = new System.Windows.Forms.RadioButton();
            this.rdo2 = new System.Windows.Forms.RadioButton();
            this.rdo1 = new System.Windows.Forms.RadioButton();
            this.f1 = new System.Windows.Forms.Label();
            this.lb1 = new System.Windows.Forms.Label();
            this.lb4 = new System.Windows.Forms.Label();
            this.lb3 = new System.Windows.Forms.Label();
            this.lb2 = new System.Windows.Forms.Label();
            this.lbYS = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbXF = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.chkPrint);
            this.panel1.Controls.Add(this.txtMemo);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.groupBox2);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(566, 463);
            this.panel1.TabIndex = 0;
            // 
            // chkPrint
            // 
            this.chkPrint.AutoSize = true;
            this.chkPrint.ForeColor = System.Drawing.Color.DarkGreen;
            this.chkPrint.Location = new System.Drawing.Point(10, 414);
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.Size = new System.Drawing.Size(72, 16);
            this.chkPrint.TabIndex = 28;
            this.chkPrint.Text = "打印(F5)";
            this.chkPrint.UseVisualStyleBackColor = true;
            // 
            // txtMemo
            // 
            this.txtMemo.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMemo.Location = new System.Drawing.Point(147, 411);
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.Size = new System.Drawing.Size(265, 23);
            this.txtMemo.TabIndex = 26;
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(362, 412);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(8, 20);
            this.button1.TabIndex = 27;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(92, 407);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 28);
            this.label4.TabIndex = 25;
            this.label4.Text = "备注：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.btnOK.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(441, 406);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(114, 29);
            this.btnOK.TabIndex = 24;
            this.btnOK.Text = "结帐(空格键)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lbMem);
            this.groupBox2.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox2.ForeColor = System.Drawing.Color.DarkGreen;
            this.groupBox2.Location = new System.Drawing.Point(7, 333);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(548, 54);
            this.groupBox2.TabIndex = 14;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "会员信息";
            // 
            // lbMem
            // 
            this.lbMem.AutoSize = true;
            this.lbMem.Location = new System.Drawing.Point(18, 25);
            this.lbMem.Name = "lbMem";
            this.lbMem.Size = new System.Drawing.Size(49, 14);
            this.lbMem.TabIndex = 0;
            this.lbMem.Text = "会员：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txt4);
            this.groupBox1.Controls.Add(this.txt3);
            this.groupBox1.Controls.Add(this.txt2);
            this.groupBox1.Controls.Add(this.txt1);
            this.groupBox1.Controls.Add(this.f4);
            this.groupBox1.Controls.Add(this.f3);
            this.groupBox1.Controls.Add(this.f2);
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.f1);
            this.groupBox1.Controls.Add(this.lb1);
            this.groupBox1.Controls.Add(this.lb4);
            this.groupBox1.Controls.Add(this.lb3);
            this.groupBox1.Controls.Add(this.lb2);
            this.groupBox1.Controls.Add(this.lbYS);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lbXF);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Bold);
            this.groupBox1.ForeColor = System.Drawing.Color.DarkGreen;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(564, 327);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "付款结账";
            // 
            // txt4
            // 
            this.txt4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt4.Font = new System.Drawing.Font("Microsoft YaHei", 14F, System.Drawing.FontStyle.Bold);
            this.txt4.ForeColor = System.Drawing.Color.Red;
            this.txt4.Location = new System.Drawing.Point(201, 278);
            this.txt4.Name = "txt4";
            this.txt4.Size = new System.Drawing.Size(230, 32);
            this.txt4.TabIndex = 22;
            this.txt4.Text = "0.0";
            this.txt4.Visible = false;
            // 
            // txt3
            // 
            this.txt3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt3.Font = new System.Drawing.Font("Microsoft YaHei", 14F, System.Drawing.FontStyle.Bold);
            this.txt3.ForeColor = System.Drawing.Color.Red;
            this.txt3.Location = new System.Drawing.Point(201, 233);
            this.txt3.Name = "txt3";
            this.txt3.Size = new System.Drawing.Size(230, 32);
            this.txt3.TabIndex = 21;
            this.txt3.Text = "0.0";
            // 
            // txt2
            // 
            this.txt2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt2.Font = new System.Drawing.Font("Microsoft YaHei", 14F, System.Drawing.FontStyle.Bold);
            this.txt2.ForeColor = System.Drawing.Color.Red;
            this.txt2.Location = new System.Drawing.Point(201, 190);
            this.txt2.Name = "txt2";
            this.txt2.Size = new System.Drawing.Size(230, 32);
            this.txt2.TabIndex = 20;
            this.txt2.Text = "0.0";
            this.txt2.TextChanged += new System.EventHandler(this.txt2_TextChanged);
            // 
            // txt1
            // 
            this.txt1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt1.Font = new System.Drawing.Font("Microsoft YaHei", 14F, System.Drawing.FontStyle.Bold);
            this.txt1.ForeColor = System.Drawing.Color.Red;
            this.txt1.Location = new System.Drawing.Point(201, 144);
            this.txt1.Name = "txt1";
            this.txt1.Size = new System.Drawing.Size(230, 32);
            this.txt1.TabIndex = 19;
            this.txt1.Text = "0.0";
            // 
            // f4
            // 
            this.f4.AutoSize = true;
            this.f4.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.f4.Location = new System.Drawing.Point(438, 289);
            this.f4.Name = "f4";
            this.f4.Size = new System.Drawing.Size(56, 16);
            this.f4.TabIndex = 18;
            this.f4.Text = "( F4 )";
            this.f4.Visible = false;
            // 
            // f3
            // 
            this.f3.AutoSize = true;
            this.f3.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.f3.Location = new System.Drawing.Point(438, 242);
            this.f3.Name = "f3";
            this.f3.Size = new System.Drawing.Size(56, 16);
            this.f3.TabIndex = 17;
            this.f3.Text = "( F3 )";
            // 
            // f2
            // 
            this.f2.AutoSize = true;
            this.f2.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.f2.Location = new System.Drawing.Point(438, 198);
            this.f2.Name = "f2";
            this.f2.Size = new System.Drawing.Size(56, 16);
            this.f2.TabIndex = 16;
            this.f2.Text = "( F2 )";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdo5);
            this.groupBox3.Controls.Add(this.rdo4);
            this.groupBox3.Controls.Add(this.rdo3);
            this.groupBox3.Controls.Add(this.rdo2);
            this.groupBox3.Controls.Add(this.rdo1);
            this.groupBox3.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.groupBox3.ForeColor = System.Drawing.Color.DarkGreen;
            this.groupBox3.Location = new System.Drawing.Point(8, 75);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(547, 54);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "支付方式(左右键移动)";
            // 
            // rdo5
            // 
            this.rdo5.AutoSize = true;
            this.rdo5.Location = new System.Drawing.Point(437, 23);
            this.rdo5.Name = "rdo5";
            this.rdo5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdo5.Size = new System.Drawing.Size(81, 18);
            this.rdo5.TabIndex = 4;
            this.rdo5.Text = "组合结账";
            this.rdo5.UseVisualStyleBackColor = true;
            this.rdo5.CheckedChanged += new System.EventHandler(this.rdo5_CheckedChanged);
            // 
            // rdo4
            // 
            this.rdo4.AutoSize = true;
            this.rdo4.Location = new System.Drawing.Point(338, 23);
            this.rdo4.Name = "rdo4";
            this.rdo4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdo4.Size = new System.Drawing.Size(67, 18);
            this.rdo4.TabIndex = 3;
            this.rdo4.Text = "代金券";
            this.rdo4.UseVisualStyleBackColor = true;
            // 
            // rdo3
            // 
            this.rdo3.AutoSize = true;
            this.rdo3.Location = new System.Drawing.Point(232, 23);
            this.rdo3.Name = "rdo3";
            this.rdo3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdo3.Size = new System.Drawing.Size(67, 18);
            this.rdo3.TabIndex = 2;
            this.rdo3.Text = "银行卡";
            this.rdo3.UseVisualStyleBackColor = true;
            // 
            // rdo2
            // 
            this.rdo2.AutoSize = true;
            this.rdo2.Location = new System.Drawing.Point(116, 23);
            this.rdo2.Name = "rdo2";
            this.rdo2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdo2.Size = new System.Drawing.Size(67, 18);
            this.rdo2.TabIndex = 1;
            this.rdo2.Text = "存值卡";
            this.rdo2.UseVisualStyleBackColor = true;
            // 
            // rdo1
            // 
            this.rdo1.AutoSize = true;
            this.rdo1.Checked = true;
            this.rdo1.Location = new System.Drawing.Point(24, 23);
            this.rdo1.Name = "rdo1";
            this.rdo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.rdo1.Size = new System.Drawing.Size(53, 18);
            this.rdo1.TabIndex = 0;
            this.rdo1.TabStop = true;
            this.rdo1.Text = "现金";
            this.rdo1.UseVisualStyleBackColor = true;
            // 
            // f1
            // 
            this.f1.AutoSize = true;
            this.f1.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.f1.Location = new System.Drawing.Point(438, 153);
            this.f1.Name = "f1";
            this.f1.Size = new System.Drawing.Size(56, 16);
            this.f1.TabIndex = 15;
            this.f1.Text = "( F1 )";
            // 
            // lb1
            // 
            this.lb1.ForeColor = System.Drawing.Color.Black;
            this.lb1.Location = new System.Drawing.Point(2, 147);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(209, 28);
            this.lb1.TabIndex = 12;
            this.lb1.Text = "实收   金额：";
            this.lb1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lb4
            // 
            this.lb4.ForeColor = System.Drawing.Color.Black;
            this.lb4.Location = new System.Drawing.Point(-4, 279);
            this.lb4.Name = "lb4";
            this.lb4.Size = new System.Drawing.Size(215, 28);
            this.lb4.TabIndex = 8;
            this.lb4.Text = "代金券金额：";
            this.lb4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lb4.Visible = false;
            // 
            // lb3
            // 
            this.lb3.ForeColor = System.Drawing.Color.Black;
            this.lb3.Location = new System.Drawing.Point(-8, 236);
            this.lb3.Name = "lb3";
            this.lb3.Size = new System.Drawing.Size(219, 28);
            this.lb3.TabIndex = 6;
            this.lb3.Text = "顾客   找零：";
            this.lb3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lb2
            // 
            this.lb2.ForeColor = System.Drawing.Color.Black;
            this.lb2.Location = new System.Drawing.Point(-2, 191);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(213, 28);
            this.lb2.TabIndex = 4;
            this.lb2.Text = "顾客   支付：";
            this.lb2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbYS
            // 
            this.lbYS.AutoSize = true;
            this.lbYS.Font = new System.Drawing.Font("Microsoft YaHei", 21F, System.Drawing.FontStyle.Bold);
            this.lbYS.ForeColor = System.Drawing.Color.Red;
            this.lbYS.Location = new System.Drawing.Point(132, 28);
            this.lbYS.Name = "lbYS";
            this.lbYS.Size = new System.Drawing.Size(59, 37);
            this.lbYS.TabIndex = 3;
            this.lbYS.Text = "0.0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(25, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 28);
            this.label3.TabIndex = 2;
            this.label3.Text = "应收金额：";
            // 
            // lbXF
            // 
            this.lbXF.AutoSize = true;
            this.lbXF.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbXF.ForeColor = System.Drawing.Color.Red;
            this.lbXF.Location = new System.Drawing.Point(489, 41);
            this.lbXF.Name = "lbXF";
            this.lbXF.Size = new System.Drawing.Size(32, 21);
            this.lbXF.TabIndex = 1;
            this.lbXF.Text = "0.0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft YaHei", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(407, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "消费总额：";
            // 
            // CheckOut
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(566, 463);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CheckOut";
            this.Text = "CheckOut";
            this.Load += new System.EventHandler(this.CheckOut_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbXF;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbYS;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb2;
        private System.Windows.Forms.Label lb3;
        private System.Windows.Forms.Label lb4;
        private System.Windows.Forms.Label lb1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label f4;
        private System.Windows.Forms.Label f3;
        private System.Windows.Forms.Label f2;
        private System.Windows.Forms.Label f1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rdo5;
        private System.Windows.Forms.RadioButton rdo4;
        private System.Windows.Forms.RadioButton rdo3;
        private System.Windows.Forms.RadioButton rdo2;
        private System.Windows.Forms.RadioButton rdo1;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.Label label4;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOK;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lbMem;
        private System.Windows.Forms.CheckBox chkPrint;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txt4;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txt3;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txt2;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txt1;
    }
}
