/*
 * Runs two side panels of the checkout form and its final confirm button. For charge-to-account
 * payment, typing in the company box searches TBCreditCompany and shows matches in a drop list.
 * Picking a match with Enter or a mouse click loads the company's contact, limit and current
 * balance. The OK button then checks the limit and copies the amount and company ID into the main
 * payment fields before calling ZhaoLing. For the arbitrary discount, an eligible consumption row
 * gets a new unit price, and the price cut is added to the running total in txtSy. The shared flag
 * strGZ stops the search while a selection writes into the company box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutS : BaseForm
    {

        #region 挂账付款

        private void txtCompanyGZ_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // strGZ is 1 only while a list selection writes the company text. Returning here
                // stops that write from starting a new search and from clearing the Tag the
                // selection is about to set.
                if (strGZ == 1) return;
                // Any manual edit drops the chosen company ID. btnOKGZ treats an empty Tag as "no
                // company selected".
                txtCompanyGZ.Tag = "";
                if (txtCompanyGZ.Text.Trim() == "")
                {
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    return;
                }
                // Doubling single quotes keeps the typed keyword inside the SQL string literal.
                // For example, O'Neil becomes O''Neil.
                string keyword = txtCompanyGZ.Text.Replace("'", "''");
                // Only rows with UseYn=0 and States other than 'D' are listed. The keyword can
                // match the ID, the QueryID or the name column for the current language. That name
                // column is aliased back to CompanyName so DisplayMember works whatever the
                // language suffix is.
                strSql = @"SELECT CompanyName" + ParamInfo.LANGUAGE_FLAG + @" CompanyName,CompanyID FROM TBCreditCompany
                            WHERE UseYn=0 AND States<>'D' AND (CompanyID LIKE '%" + keyword
               + "%' OR  QueryID LIKE '%" + keyword + "%' OR   CompanyName"
               + ParamInfo.LANGUAGE_FLAG + " LIKE '%" + keyword + @"%')";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                if (dt.Rows.Count > 0)
                {
                    listGZ.DataSource = dt;
                    listGZ.DisplayMember = "CompanyName";
                    listGZ.ValueMember = "CompanyID";
                    listGZ.Visible = true;
                }
                else
                {
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                }
            }
            catch (Exception ex)  { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// A click anywhere on the panel closes the suggestion list without choosing anything.
        /// </summary>
        private void pnlGZ_Click(object sender, EventArgs e)
        {
            listGZ.DataSource = null;
            listGZ.Visible = false;
        }

        #region 挂账查询列表区域
        private void txtCompanyGZ_KeyDown(object sender, KeyEventArgs e)
        {
            if (listGZ.Visible)
            {
                // Key value 40 is Down arrow, which moves focus into the list so the user can
                // browse it. Key value 13 is Enter, which accepts the item currently selected.
                if (e.KeyValue == 40)
                    listGZ.Focus();
                else if (e.KeyValue == 13)
                {
                    // The selection logic below is repeated in listGZ_KeyDown and
                    // listGZ_MouseClick, so a change must be made in all three handlers.
                    if (listGZ.SelectedItem == null) return;
                    // Raising strGZ before setting Text stops txtCompanyGZ_TextChanged from
                    // clearing the Tag set on the next line.
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;
                    // The company ID is reloaded from the Tag rather than the list row, so it
                    // picks up Tel, Contact, MaxMoney and the current CreditAmount.
                    strSql = @"SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + @" Contact,MaxMoney,CreditAmount
                                      FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    if (dt.Rows.Count > 0)
                    {
                        txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                        // Both amounts are shown with one decimal, for example 1250 becomes
                        // "1250.0". btnOKGZ later parses these texts back to run the limit check.
                        txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                        txtZFGZ.Focus(); txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    }
                    else
                    {
                        // If no row comes back, the Tag is cleared so that OK refuses the payment
                        // until a valid company is chosen.
                        txtCompanyGZ.Tag = "";
                        lbMsgGZ.Text = "挂账单位信息不正确";
                        txtCompanyGZ.Focus(); txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    }
                    // The list is hidden whether or not the lookup succeeded.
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
                // Up and Down arrows return early and are left to the list for moving the
                // selection. Any key other than Enter sends focus back to the company box.
                if (e.KeyValue == 38 || e.KeyValue == 40) return;
                else if (e.KeyValue == 13)
                {
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;
                    strSql = @"SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + @" Contact,MaxMoney,CreditAmount
                                  FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    if (dt.Rows.Count > 0)
                    {
                        txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                        txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                        txtZFGZ.Focus(); txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    }
                    else
                    {
                        txtCompanyGZ.Tag = "";
                        lbMsgGZ.Text = "挂账单位信息不正确";
                        txtCompanyGZ.Focus(); txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    }
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    strGZ = 0;
                }
                else
                {
                    txtCompanyGZ.Focus();
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        private void txtZFGZ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                // Enter in the amount box moves focus to the OK button, so a second Enter confirms
                // the payment.
                btnOKGZ.Select();
            }
        }

        private void btnOKGZ_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty Tag means no company was confirmed through the list, or the lookup for
                // it failed.
                if (txtCompanyGZ.Tag.ToString().Trim() == "")
                {
                    ShowMessge(1, "挂账单位信息不正确！");
                    lbMsgGZ.Text = "挂账单位信息不正确！";
                    return;
                }
                // Only an empty entry or the exact text "0" is caught here. Text that is not a
                // number fails in Convert.ToDecimal below and is shown by the catch.
                if (txtZFGZ.Text.Trim() == "" || txtZFGZ.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgGZ.Text = "请正确输入支付金额！";
                    txtZFGZ.Focus(); txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    return;
                }
                // The new total may not pass the limit. For example, with limit 1000.0 and current
                // balance 800.0, a payment of 250 gives 1050, which is more than 1000, so it is
                // refused, while a payment of 200 is allowed.
                if (Convert.ToDecimal(txtMaxGZ.Text) < Convert.ToDecimal(txtMoneyGZ.Text) + Convert.ToDecimal(txtZFGZ.Text))
                {
                    ShowMessge(1, "挂账金额超出最大挂账限额！");
                    lbMsgGZ.Text = "挂账金额超出最大挂账限额！";
                    txtZFGZ.Focus(); txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    return;
                }
                // The amount, the company ID and the balance before this payment are stored on the
                // main form's Gua controls for later use. ZhaoLing runs after the amount is set.
                txtGua.Text = txtZFGZ.Text;
                txtGua.Tag = txtCompanyGZ.Tag;
                chkGua.Tag = txtMoneyGZ.Text;
                ZhaoLing();
                pnlGZ.Visible = false;
                txtPriceF.Focus(); txtPriceF.Select(0, txtPriceF.Text.Length);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }

        /// <summary>
        /// Has the same effect as pressing Enter on a list item. It is reached by a mouse click on
        /// the list.
        /// </summary>
        private void listGZ_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                strGZ = 1;
                txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                strGZ = 0;
                strSql = @"SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + @" Contact,MaxMoney,CreditAmount
                              FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                if (dt.Rows.Count > 0)
                {
                    txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                    txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                    txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                    txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                    lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                    txtZFGZ.Focus(); txtZFGZ.Select(0, txtZFGZ.Text.Length);
                }
                else
                {
                    txtCompanyGZ.Tag = "";
                    lbMsgGZ.Text = "挂账单位信息不正确";
                    txtCompanyGZ.Focus(); txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                }
                listGZ.DataSource = null;
                listGZ.Visible = false;
                strGZ = 0;
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        #endregion
        #endregion

        #region 任意打折

        private void chkSY_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the option resets the discount total to "0.0" and clears the memo before
            // CheckDosCoutInfo runs.
            if (chkSY.Checked == false)
            {
                txtSy.Text = "0.0";
                txtMemo.Text = "";
                CheckDosCoutInfo();
            }
        }

        private void gvConsum_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (chkSY.Checked == false)
            {
                ShowMessge(1, "请选择任意打折选项！");
                return;
            }
            if (gvConsum.SelectedRows.Count == 0) return;
            // Only rows flagged IsDiscount with BuyFlag "1" or "5" can be repriced. Other rows are
            // silently ignored.
            if (Convert.ToBoolean(gvConsum.SelectedRows[0].Cells["IsDiscount"].Value) &&
                (gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "1"
                || gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "5"))
            {
                txtPriceSY.Text = gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                // The Tag keeps the unit price from when the panel opened, so the confirm step can
                // work out how much was taken off.
                txtPriceSY.Tag = gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                pnlSY.Visible = true;
                txtPriceSY.Focus(); txtPriceSY.Select(0, txtPriceSY.Text.Length);
            }
        }

        private void txtPriceSY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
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
                    ShowMessge(1, "请正确输入折后单价！");
                    return;
                }
                // This assumes the row selected when the panel opened is still selected. The new
                // price is written first because the line below reads it back from the cell.
                gvConsum.SelectedRows[0].Cells["ZPrice"].Value = txtPriceSY.Text;
                // The row total is rebuilt as unit price × Counts × CountFlag. For example, 15 × 2
                // × 1 gives 30.
                gvConsum.SelectedRows[0].Cells["Price"].Value = Convert.ToDecimal(
                    gvConsum.SelectedRows[0].Cells["ZPrice"].Value) *
                    Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value) *
                    Convert.ToInt32(gvConsum.SelectedRows[0].Cells["CountFlag"].Value);
                // The cut is added onto the existing discount rather than replacing it, so edits
                // to several rows add up. For example, with the old price 20, the new price 15,
                // Counts 2 and CountFlag 1, txtSy goes up by 10.
                txtSy.Text = Convert.ToDecimal(Convert.ToDecimal(txtSy.Text) + (Convert.ToDecimal(
                    txtPriceSY.Tag) - Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["ZPrice"].Value)) *
                    Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value) *
                    Convert.ToInt32(gvConsum.SelectedRows[0].Cells["CountFlag"].Value)).ToString();
                ZhaoLing();
                txtMemo.Text = "因客人要求，进行任意打折";
                pnlSY.Visible = false;
                txtPriceF.Focus(); txtPriceF.Select(0, txtPriceF.Text.Length);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // This is the normal confirm path. It hands the fixed arguments "0" and 0 to
                // GetCheckOut, and the catch shows any error in a message box.
                GetCheckOut("0", 0);
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
        }


    }
}
