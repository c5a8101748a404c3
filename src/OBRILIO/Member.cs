/*
 * A modal card-entry dialog: the OK handler trims the typed card number and rejects an empty one.
 * It then queries TBMenberInfo for a matching row not in state 'D', reading the member type's
 * IsDiscount through a subquery. On a match it writes both values into the static ParamInfo fields
 * before returning OK, so a caller should read them only after ShowDialog returns OK. Cancel or
 * Escape returns Cancel and leaves them as they were.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 会员刷卡: looks the card up in TBMenberInfo and, when found, sets ParamInfo.MEM_ID (the
    /// member id) and ParamInfo.MEM_DIS (the member type's IsDiscount) and closes with OK.
    /// </summary>
    public class Member : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbCard;
        private TextBox txtCard;
        private Button btnOK;
        private Button btnCancel;

        public Member()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtCard.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入会员卡号！");
                    txtCard.Focus();
                    return;
                }
                // Cards whose state is 'D' are not found, as in the checkout forms.
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, "SELECT MenberID,(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount FROM TBMenberInfo WHERE CardID=@CardID AND States<>'D'",
                    new SQLiteParameter("@CardID", txtCard.Text.Trim()));
                // No row means the card is unknown or in state 'D'; selecting the text lets the
                // next keystrokes replace it.
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(1, "会员卡号不正确！");
                    txtCard.Focus();
                    txtCard.SelectAll();
                    return;
                }
                // If several rows match, only the first is used; IsDiscount becomes an empty
                // string when the subquery finds no member type.
                ParamInfo.MEM_ID = dt.Rows[0]["MenberID"].ToString();
                ParamInfo.MEM_DIS = dt.Rows[0]["IsDiscount"].ToString();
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
            this.lbCard = new System.Windows.Forms.Label();
            this.txtCard = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbCard
            // 
            this.lbCard.Location = new System.Drawing.Point(12, 20);
            this.lbCard.Name = "lbCard";
            this.lbCard.Size = new System.Drawing.Size(80, 23);
            this.lbCard.TabIndex = 0;
            this.lbCard.Text = "会员卡号";
            this.lbCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCard
            // 
            this.txtCard.Location = new System.Drawing.Point(98, 21);
            this.txtCard.Name = "txtCard";
            this.txtCard.Size = new System.Drawing.Size(180, 21);
            this.txtCard.TabIndex = 1;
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
            // Member
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(300, 104);
            this.Controls.Add(this.lbCard);
            this.Controls.Add(this.txtCard);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "Member";
            this.Text = "会员";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
