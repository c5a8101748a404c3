/*
 * Lets the cashier write off part of the bill at checkout. The price button works out the balance
 * still owed and opens a panel with an amount field set to 0.0 and a default note. Pressing Enter
 * moves focus from the amount to the note, then to the OK button. OK checks both fields and passes
 * the balance minus the entered amount to GetCheckOut.
 */
using System;
using System.Windows.Forms;
using System.Data;

using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
	public partial class CheckOutS : BaseForm
	{
        private void btnPrice_Click(object sender, EventArgs e)
        {
            try
            {
                // The balance is the price minus the card, coupon, bank, Gua and Sy fields, shown
                // to one decimal place. A blank or non-numeric field throws and ends up in the
                // catch.
                txtYSDJ.Text = (Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCard.Text) - Convert.ToDecimal(txtCoupon.Text)
                   - Convert.ToDecimal(txtBank.Text) - Convert.ToDecimal(txtGua.Text) - Convert.ToDecimal(txtSy.Text))).ToString("0.0");
                txtJEDJ.Text = "0.0";
                txtMemoDJ.Text = "结账抹零";
                this.pnlDJ.Visible = true;
                this.txtJEDJ.Focus();
                // Selecting the whole default makes the first keystroke replace it.
                this.txtJEDJ.Select(0, txtJEDJ.Text.Length);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtJEDJ_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // KeyChar 13 is Enter.
            if (e.KeyChar == 13)
            {
                txtMemoDJ.Focus();
            }
        }

        private void txtMemoDJ_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKDJ.Select();
            }
        }

        private void btnOKDJ_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (txtJEDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入任意定价金额！");
                    txtJEDJ.Focus();
                    return;
                }
                if (txtMemoDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入任意定价的备注信息！");
                    txtMemoDJ.Focus();
                    return;
                }

                // For example, a balance of 105.3 with 5.3 entered passes 100.0.
                GetCheckOut("1", Convert.ToDecimal(txtYSDJ.Text) - Convert.ToDecimal(txtJEDJ.Text));

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
