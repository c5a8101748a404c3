/*
 * Handles three parts of checkout: on-account payment to a credit company, free re-pricing of
 * discountable rows in the consumption grid, and the final confirm button. A company can be chosen
 * from listGZ in three ways: Enter in the company box, Enter in the list, or a mouse click. Each
 * way copies the chosen name and ID, loads the contact, phone, limit and current credit from
 * TBCreditCompany, and moves focus to the amount box. If no row matches, the ID is cleared.
 * btnOKGZ_Click checks the ID, amount and limit before handing them to the main checkout fields.
 * The shared field txt holds the one input highlighted in light yellow; every focus move whitens
 * the old one, reassigns txt and colours the new one.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
namespace TortaVo.RENRONIX.OBRILIO
{
	public partial class CheckOutAT : BaseForm
	{
        //终端挂账控制
        private void txtCompanyGZ_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys are handled only while the suggestion list is showing; otherwise typing in the
            // company box goes through untouched.
            if (listGZ.Visible)
            {
                // KeyValue 40 is the Down arrow, which moves focus into the list so the arrow keys
                // can browse it.
                if (e.KeyValue == 40)
                {
                    listGZ.Focus();
                }
                else if (e.KeyValue == 13)
                {
                    // Enter with nothing selected does nothing and leaves the list open.
                    if (listGZ.SelectedItem == null)
                    {
                        return;
                    }
                    // strGZ is held at 1 only while the company text and tag are written from the
                    // list selection, then set back to 0.
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;

                    // The language suffix picks a localized contact column, which is aliased back
                    // to Contact so the row reads below work whatever the suffix is. Single quotes
                    // in the ID are doubled so they stay inside the SQL string literal.
                    this.strSQL = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, this.strSQL);
                    if (dt.Rows.Count > 0)
                    {
                        txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                        // Limit and current credit are shown with one decimal place, for example
                        // 1000 as 1000.0; btnOKGZ_Click later parses these texts back to decimals.
                        txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                        txtZFGZ.Focus();
                        txtZFGZ.Select(0, txtZFGZ.Text.Length);
                        txt.BackColor = Color.White;
                        txt = txtZFGZ;
                        txt.BackColor = Color.LightYellow;
                    }
                    else
                    {
                        // An empty Tag marks the company as not valid, and btnOKGZ_Click rejects
                        // it.
                        txtCompanyGZ.Tag = "";
                        lbMsgGZ.Text = "挂账单位信息不正确";
                        txtCompanyGZ.Focus();
                        txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                        txt.BackColor = Color.White;
                        txt = txtCompanyGZ;
                        txt.BackColor = Color.LightYellow;
                    }
                    // Clearing the DataSource and hiding the list closes the suggestion list after
                    // either outcome.
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    strGZ = 0;
                }
            }
        }

        private void listGZ_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyValue 38 and 40 are Up and Down; they are left alone so the list's own
                // selection moves.
                if ((e.KeyValue == 38) || (e.KeyValue == 40))
                {
                }
                else if (e.KeyValue == 13)
                {
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;

                    this.strSQL = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";

                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, this.strSQL);
                    if (dt.Rows.Count > 0)
                    {
                        txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                        txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                        txtZFGZ.Focus();
                        txtZFGZ.Select(0, txtZFGZ.Text.Length);
                        txt.BackColor = Color.White;
                        txt = txtZFGZ;
                        txt.BackColor = Color.LightYellow;
                    }
                    else
                    {
                        txtCompanyGZ.Tag = "";
                        lbMsgGZ.Text = "挂账单位信息不正确";
                        txtCompanyGZ.Focus();
                        txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                        txt.BackColor = Color.White;
                        txt = txtCompanyGZ;
                        txt.BackColor = Color.LightYellow;
                    }
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    strGZ = 0;
                }
                else
                {
                    // Any other key sends focus back to the company box so the user can keep
                    // typing.
                    txtCompanyGZ.Focus();
                    txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtCompanyGZ;
                    txt.BackColor = Color.LightYellow;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtZFGZ_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the amount box moves focus to the confirm button rather than confirming
            // straight away.
            if (e.KeyChar == (char)System.Windows.Forms.Keys.Enter)
            {
                btnOKGZ.Select();
            }
        }

        private void btnOKGZ_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag is empty when no company was selected or the lookup found no row.
                if (txtCompanyGZ.Tag.ToString().Trim() == "")
                {
                    this.ShowMessge(1, "挂账单位信息不正确！");
                    lbMsgYH.Text = "挂账单位信息不正确！";
                    return;
                }
                // Only empty text or the exact text 0 is rejected here. Non-numeric text fails the
                // decimal parse in the limit check and ends in the catch block's message box.
                if (txtZFGZ.Text.Trim() == "" || txtZFGZ.Text.Trim() == "0")
                {
                    this.ShowMessge(1, "请正确输入支付金额！");
                    lbMsgGZ.Text = "请正确输入支付金额！";
                    txtZFGZ.Focus();
                    txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtZFGZ;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // The payment is refused if the limit is below the existing credit plus this
                // amount. For example, with limit 1000.0 and credit 800.0, entering 250 gives 1050
                // and is refused, while 200 gives exactly 1000 and passes.
                if (Convert.ToDecimal(txtMaxGZ.Text) < Convert.ToDecimal(txtMoneyGZ.Text) + Convert.ToDecimal(txtZFGZ.Text))
                {
                    this.ShowMessge(1, "挂账金额超出最大挂账限额！");
                    lbMsgGZ.Text = "挂账金额超出最大挂账限额！";
                    txtZFGZ.Focus();
                    txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtZFGZ;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // The amount goes to txtGua and the company ID to its Tag. The company's credit
                // before this payment is stored in chkGua.Tag.
                txtGua.Text = txtZFGZ.Text;
                txtGua.Tag = txtCompanyGZ.Tag;
                chkGua.Tag = txtMoneyGZ.Text;
                // ZhaoLing is called only after txtGua holds the new amount.
                ZhaoLing();
                pnlGZ.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// A mouse click runs the same selection and lookup as Enter, without the null check on the
        /// selected item.
        /// </summary>
        private void listGZ_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                strGZ = 1;
                txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                strGZ = 0;

                this.strSQL = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";

                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, this.strSQL);
                if (dt.Rows.Count > 0)
                {
                    txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                    txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                    txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                    txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                    lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                    txtZFGZ.Focus();
                    txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtZFGZ;
                    txt.BackColor = Color.LightYellow;
                }
                else
                {
                    txtCompanyGZ.Tag = "";
                    lbMsgGZ.Text = "挂账单位信息不正确";
                    txtCompanyGZ.Focus();
                    txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtCompanyGZ;
                    txt.BackColor = Color.LightYellow;
                }
                listGZ.DataSource = null;
                listGZ.Visible = false;
                strGZ = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void chkSY_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking resets the accumulated free discount to 0.0 and clears the reason text.
            // Checking it changes nothing until a row is double-clicked.
            if (!chkSY.Checked) 
            {
                txtSy.Text = "0.0";
                txtMemo.Text = "";
                CheckDosCoutInfo();
            }
        }

        /// <summary>
        /// Opens the price editor only when free discount is enabled and a row is selected.
        /// </summary>
        private void gvConsum_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!chkSY.Checked)
            {
                return;
            }
            if (gvConsum.SelectedRows.Count == 0)
            {
                return;
            }
            // The row must have IsDiscount true and BuyFlag 1 or 5; other rows cannot be
            // re-priced.
            if (Convert.ToBoolean(gvConsum.SelectedRows[0].Cells["IsDiscount"].Value) && (gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "5"))
            {
                txtPriceSY.Text = gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                // The current discounted price is also kept in the Tag, so btnOKSY_Click can work
                // out how much the new price lowers it.
                txtPriceSY.Tag = gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                pnlSY.Visible = true;
                txtPriceSY.Focus();
                txtPriceSY.Select(0, txtPriceSY.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceSY;
                txt.BackColor = Color.LightYellow;
            }
        }

        private void txtPriceSY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)System.Windows.Forms.Keys.Enter)
            {
                btnOKSY.Select();
            }
        }

        private void btnOKSY_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtPriceSY.Text.Trim() == "")
                {
                    this.ShowMessge(1, "请正确输入折后单价！");
                    return;
                }
                // The new unit price is written first, and the line total and discount sum below
                // read it back from the cell.
                gvConsum.SelectedRows[0].Cells["ZPrice"].Value = txtPriceSY.Text;
                // Line total = unit price × count × CountFlag. For example, 8 × 3 × 1 = 24.
                gvConsum.SelectedRows[0].Cells["Price"].Value = Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["ZPrice"].Value) * Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value) * Convert.ToInt32(gvConsum.SelectedRows[0].Cells["CountFlag"].Value);
                // The reduction is added to the running total in txtSy, so several rows can each
                // add their own. For example, Tag 10, new price 8, count 3, CountFlag 1 adds (10 −
                // 8) × 3 = 6.
                txtSy.Text = Convert.ToDecimal(Convert.ToDecimal(txtSy.Text) + (Convert.ToDecimal(txtPriceSY.Tag) - Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["ZPrice"].Value)) * Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value)*Convert.ToInt32(gvConsum.SelectedRows[0].Cells["CountFlag"].Value)).ToString();
                ZhaoLing();
                // Sets the fixed reason text recorded for a free discount.
                txtMemo.Text = "因客人要求，进行任意打折";
                pnlSY.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Confirming runs GetCheckOut with the arguments "0" and 0. Any exception it
                // throws is shown in a message box and does not close the form.
                GetCheckOut("0", 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
