/*
 * Asks for a positive quantity and hands it back through ParamInfo.CHAN_NUM rather than a
 * property, so the caller reads that shared value after an OK result.
 */
using System;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 修改数量: asks a new quantity for the selected line, puts it in ParamInfo.CHAN_NUM and
    /// closes with OK.
    /// </summary>
    public class ChangeNum : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbNum;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtNum;
        private Button btnOK;
        private Button btnCancel;

        public ChangeNum()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Text that is not a number makes Convert.ToDecimal throw; the catch shows the
                // message and the dialog stays open, as it does for zero or less.
                if (txtNum.Text.Trim() == "" || Convert.ToDecimal(txtNum.Text) <= 0)
                {
                    ShowMessge(1, "请正确输入商品数量！");
                    txtNum.Focus();
                    txtNum.SelectAll();
                    return;
                }
                // The trimmed text is stored, not the parsed decimal, so "2.50" stays "2.50".
                ParamInfo.CHAN_NUM = txtNum.Text.Trim();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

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
            this.lbNum = new System.Windows.Forms.Label();
            this.txtNum = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbNum
            // 
            this.lbNum.Location = new System.Drawing.Point(12, 20);
            this.lbNum.Name = "lbNum";
            this.lbNum.Size = new System.Drawing.Size(80, 23);
            this.lbNum.TabIndex = 0;
            this.lbNum.Text = "数量";
            this.lbNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNum
            // 
            this.txtNum.Location = new System.Drawing.Point(98, 21);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(180, 21);
            this.txtNum.TabIndex = 1;
            this.txtNum.Text = "1";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(98, 58);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(85, 29);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确 定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(193, 58);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(85, 29);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取 消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // ChangeNum
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 104);
            this.Controls.Add(this.lbNum);
            this.Controls.Add(this.txtNum);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "ChangeNum";
            this.Text = "修改数量";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
