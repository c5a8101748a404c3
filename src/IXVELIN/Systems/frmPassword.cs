/*
 * Changes the logged-in user's password. The new value must be typed twice and match; pressing
 * Enter moves focus from the first box to the second, then to the button. The update is keyed on
 * ParamInfo.USER_ID.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.Systems
{
    public partial class frmPassword : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        string strSql = "";
        public frmPassword()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Enter is the only key handled; other keys type normally.
        /// </summary>
        private void txtPW1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtPW2.Select();
            }
        }

        private void txtPW2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.btnOK.Select();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The empty checks trim whitespace, but the match check and the stored value use
                // the text exactly as typed, so "  a" and "a" do not match.
                if (txtPW1.Text.Trim() == "")
                {
                    this.ShowMessge(1, "请输入新密码！");
                    txtPW1.Focus();
                    return;
                }
                if (txtPW2.Text.Trim() == "")
                {
                    this.ShowMessge(1, "请输入确认密码！");
                    txtPW2.Focus();
                    return;
                }
                if (txtPW1.Text != txtPW2.Text)
                {
                    this.ShowMessge(1, "新密码和确认密码不一致！");
                    txtPW1.Focus();
                    return;
                }
                // Single quotes are doubled in both values. A null USER_ID becomes '', so the
                // WHERE clause still parses.
                this.strSql = "UPDATE TBUserInfo SET PassWord='" + txtPW1.Text.Replace("'", "''") + "' WHERE UserID='" + (ParamInfo.USER_ID ?? "").Replace("'", "''") + "'";
                SqlHelper.ExecuteNonQuery(CommandType.Text, this.strSql);
                this.ShowMessge(1, "密码修改成功！");
            }
            catch (Exception ex)
            {
                // Any failure, including a database error, is shown as a plain message box and the
                // form stays open.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
