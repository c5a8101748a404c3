using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 结账
    /// </summary>
    public partial class CheckOutST : BaseForm
    {
        #region 方法
        #region 任意定价事件
        /// <summary>
        /// Opens the round-off panel: it fills in the amount still owed, sets the round-off amount
        /// to zero and a default memo, then puts focus on the round-off amount box.
        /// </summary>
        private void btnPrice_Click(object sender, EventArgs e)
        {
            try
            {
                // Amount still owed is the price minus card, coupon, bank, credit and other
                // payments, formatted to one decimal; for example 100 − 20 − 10 − 0 − 0 − 0 gives
                // "70.0". Text that is not a number throws, and the catch below shows the message.
                txtYSDJ.Text = Convert.ToDecimal((Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCard.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtBank.Text) - Convert.ToDecimal(txtGua.Text) - Convert.ToDecimal(txtSy.Text))).ToString("0.0");
                txtJEDJ.Text = "0.0";
                txtMemoDJ.Text = "结账抹零";

                pnlDJ.Visible = true;

                txtJEDJ.Focus();
                txtJEDJ.Select(0, txtJEDJ.Text.Length);

                // The shared txt field holds the highlighted box, so the old one is reset to white
                // before the new one turns light yellow.
                txt.BackColor = Color.White;
                txt = txtJEDJ;
                txt.BackColor = Color.LightYellow;
            }
            catch(Exception ex) 
            {
                MessageBox.Show(ex.Message);
            }     
        }
        #endregion        
        #region 回车事件
        /// <summary>
        /// Enter moves focus from the amount box to the memo box and moves the highlight with it.
        /// </summary>
        private void txtJEDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtMemoDJ.Focus();
                txtMemoDJ.Select(0, txtMemoDJ.Text.Length);

                txt.BackColor = Color.White;
                txt = txtMemoDJ;
                txt.BackColor = Color.LightYellow;
            }
        }
        private void txtMemoDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter in the memo box only selects the confirm button; it does not click it.
                btnOKDJ.Select();
            }
        }
        #endregion
        #region 确定任意定价
        private void btnOKDJ_Click(object sender, EventArgs e)
        {
            try
            {
                // Blank or whitespace-only input is rejected before any conversion, and focus and
                // highlight go back to the empty box.
                if (txtJEDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入任意定价金额！");
                    txtJEDJ.Focus();
                    txtJEDJ.Select(0, txtJEDJ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtJEDJ;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                if (txtMemoDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入任意定价的备注信息！");
                    txtMemoDJ.Focus();
                    txtMemoDJ.Select(0, txtMemoDJ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtMemoDJ;
                    txt.BackColor = Color.LightYellow;
                    return;
                }                

                // Checks out with the owed amount minus the round-off; for example 70.0 − 0.5
                // passes 69.5.
                GetCheckOut("1",Convert.ToDecimal(txtYSDJ.Text) - Convert.ToDecimal(txtJEDJ.Text));
            }
            catch (Exception ex) 
            {
                MessageBox.Show(ex.Message);            
            }        
        }
        #endregion
        #endregion
    }
}
