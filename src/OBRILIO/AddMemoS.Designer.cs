namespace TortaVo.RENRONIX.OBRILIO
{
    partial class AddMemoS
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMemoS));
            this.cmbMemo = new System.Windows.Forms.ComboBox();
            this.lbID = new System.Windows.Forms.Label();
            this.lbBack = new System.Windows.Forms.Label();
            this.upBack = new System.Windows.Forms.NumericUpDown();
            this.btnMemo = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.upBack)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbMemo
            // 
            this.cmbMemo.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmbMemo.FormattingEnabled = true;
            this.cmbMemo.Location = new System.Drawing.Point(80, 24);
            this.cmbMemo.Name = "cmbMemo";
            this.cmbMemo.Size = new System.Drawing.Size(331, 22);
            this.cmbMemo.TabIndex = 0;
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(12, 23);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(62, 23);
            this.lbID.TabIndex = 7;
            this.lbID.Text = "备注内容";
            this.lbID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbBack
            // 
            this.lbBack.AutoSize = true;
            this.lbBack.ForeColor = System.Drawing.Color.Red;
            this.lbBack.Location = new System.Drawing.Point(174, 80);
            this.lbBack.Name = "lbBack";
            this.lbBack.Size = new System.Drawing.Size(65, 12);
            this.lbBack.TabIndex = 8;
            this.lbBack.Text = "退菜数量：";
            // 
            // upBack
            // 
            this.upBack.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.upBack.ForeColor = System.Drawing.Color.Red;
            this.upBack.Location = new System.Drawing.Point(249, 73);
            this.upBack.Name = "upBack";
            this.upBack.ReadOnly = true;
            this.upBack.Size = new System.Drawing.Size(59, 26);
            this.upBack.TabIndex = 9;
            // 
            // btnMemo
            // 
            this.btnMemo.BackColor = System.Drawing.Color.Transparent;
            this.btnMemo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnMemo.BackgroundImage")));
            this.btnMemo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnMemo.FlatAppearance.BorderSize = 0;
            this.btnMemo.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnMemo.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnMemo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMemo.ForeColor = System.Drawing.Color.White;
            this.btnMemo.Location = new System.Drawing.Point(326, 71);
            this.btnMemo.Name = "btnMemo";
            this.btnMemo.Size = new System.Drawing.Size(85, 29);
            this.btnMemo.TabIndex = 6;
            this.btnMemo.Text = "确 定";
            this.btnMemo.UseVisualStyleBackColor = true;
            this.btnMemo.Click += new System.EventHandler(this.btnMemo_Click);
            // 
            // AddMemoS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.LightCyan;
            this.ClientSize = new System.Drawing.Size(441, 121);
            this.Controls.Add(this.upBack);
            this.Controls.Add(this.lbBack);
            this.Controls.Add(this.lbID);
            this.Controls.Add(this.btnMemo);
            this.Controls.Add(this.cmbMemo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddMemoS";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "添加备注";
            this.Load += new System.EventHandler(this.AddMemoS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.upBack)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cmbMemo;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnMemo;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.Label lbBack;
        private System.Windows.Forms.NumericUpDown upBack;
    }
}
