/*
 * Reads ShopID and ShopName from TBSystemConfig when the form loads and shows them in two
 * read-only text boxes; the form writes nothing back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.Wang
{
    /// <summary>
    /// Menu item "微信管理员注册" (TBProgram MenuPath 'Wang.Weixin'). Nothing in the program keeps
    /// a WeChat administrator, so the form only shows the shop the registration belongs to.
    /// </summary>
    public class Weixin : Common.Controls.BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label lbShopID;
        private Label lbShopName;
        private TextBox txtShopID;
        private TextBox txtShopName;

        public Weixin()
        {
            InitializeComponent();
        }

        private void Weixin_Load(object sender, EventArgs e)
        {
            try
            {
                // Only the first returned row is used, and with no rows both boxes stay empty.
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, "SELECT ShopID,ShopName FROM TBSystemConfig");
                if (dt.Rows.Count > 0)
                {
                    txtShopID.Text = dt.Rows[0]["ShopID"].ToString();
                    txtShopName.Text = dt.Rows[0]["ShopName"].ToString();
                }
            }
            catch (Exception ex)
            {
                // A failed query is reported in a message box, and the form stays open.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            this.lbShopID = new System.Windows.Forms.Label();
            this.lbShopName = new System.Windows.Forms.Label();
            this.txtShopID = new System.Windows.Forms.TextBox();
            this.txtShopName = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            this.lbShopID.Location = new System.Drawing.Point(3, 23);
            this.lbShopID.Name = "lbShopID";
            this.lbShopID.Size = new System.Drawing.Size(90, 15);
            this.lbShopID.Text = "门店编号";
            this.lbShopID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtShopID.Location = new System.Drawing.Point(100, 20);
            this.txtShopID.Name = "txtShopID";
            this.txtShopID.ReadOnly = true;
            this.txtShopID.Size = new System.Drawing.Size(200, 21);
            this.lbShopName.Location = new System.Drawing.Point(3, 53);
            this.lbShopName.Name = "lbShopName";
            this.lbShopName.Size = new System.Drawing.Size(90, 15);
            this.lbShopName.Text = "门店名称";
            this.lbShopName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.txtShopName.Location = new System.Drawing.Point(100, 50);
            this.txtShopName.Name = "txtShopName";
            this.txtShopName.ReadOnly = true;
            this.txtShopName.Size = new System.Drawing.Size(200, 21);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 100);
            this.Controls.Add(this.lbShopID);
            this.Controls.Add(this.txtShopID);
            this.Controls.Add(this.lbShopName);
            this.Controls.Add(this.txtShopName);
            this.Name = "Weixin";
            this.Text = "微信管理员注册";
            this.Load += new System.EventHandler(this.Weixin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
