/*
 * Runs the payment side panels of the checkout form and its main confirm button. There are three
 * panels: a bank-card panel, a credit-account panel that looks up companies in TBCreditCompany,
 * and a per-item price override on the gvConsum grid. Each panel is opened by a checkbox or grid
 * double-click. Its confirm button validates the input, writes the result into a summary box
 * (txtBank, txtGua, txtSy or the grid row), calls ZhaoLing, hides the panel and returns focus to
 * txtPriceF. The shared field txt holds the currently highlighted input and must be non-null
 * before any focus move, since each move repaints it. The flag strGZ mutes the company search
 * while the code itself writes a picked name into the search box.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Drawing.Drawing2D;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;


namespace TortaVo.RENRONIX.OBRILIO
{
    //处理区
    public partial class CheckOutST : BaseForm
    {
        #region -银行按扭
        /// <summary>
        /// Runs on both check and uncheck. Each time it clears the card number and refills both
        /// amount boxes from Zhifu(), so reopening the panel starts fresh. Only unchecking clears
        /// the posted bank amount and its card number in txtBank.Tag, then calls ZhaoLing on the
        /// reset values.
        /// </summary>
        private void chkBank_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                txtNunYH.Text = "";
                txtYSYH.Text = Zhifu();
                txtZFYH.Text = Zhifu();
                lbMsgYH.Text = "请输入银行卡号和支付金额后单击确定按钮";
                pnlYH.Visible = chkBank.Checked;
                if (chkBank.Checked)
                {
                    txtNunYH.Focus();
                    txtNunYH.Select(0, txtNunYH.Text.Length);
                    // The highlight swap paints the previously highlighted box white, points txt
                    // at the new box, then paints that one light yellow. The same three steps
                    // follow every focus move in this file, which keeps exactly one box
                    // highlighted.
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtNunYH;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                }
                else
                {
                    txtBank.Tag = "";
                    txtBank.Text = "0.0";
                    ZhaoLing();
                }
            }
            catch (Exception ex)
            {
                // Exceptions here go back to the caller instead of to a message box as in the
                // other handlers.
                throw ex;
            }
        }

        private void txtNunYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyChar 13 is Enter. It moves from card number to amount, and txtZFYH_KeyPress moves
            // from amount to btnOKYH, so keyboard-only entry ends on the confirm button.
            if (e.KeyChar == 13)
            {
                txtZFYH.Select();
            }
        }

        private void txtZFYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKYH.Select();
            }
        }

        private void btnOKYH_Click(object sender, EventArgs e)
        {
            try
            {
                // The amount is compared as trimmed text, so only an empty box or exactly "0" is
                // refused here; focus and highlight then return to the amount box.
                if (txtZFYH.Text.Trim() == "" || txtZFYH.Text.Trim() =="0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgYH.Text = "请正确输入支付金额！";
                    txtZFYH.Focus();
                    txtZFYH.Select(0, txtZFYH.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtZFYH;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                    return;
                }
                // The amount is posted to txtBank and the card number rides along in its Tag;
                // ZhaoLing runs only after both are set.
                txtBank.Text = txtZFYH.Text;
                txtBank.Tag = txtNunYH.Text;
                ZhaoLing();
                pnlYH.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = System.Drawing.Color.White;
                txt = txtPriceF;
                txt.BackColor = System.Drawing.Color.LightYellow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region -挂账按扭
        /// <summary>
        /// Clears company, dropdown, contact, phone, limit and balance on every toggle, so a
        /// company ID left in txtCompanyGZ.Tag never carries into a new entry. Unchecking also
        /// clears the posted credit amount in txtGua and its company Tag.
        /// </summary>
        private void chkGua_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                txtCompanyGZ.Text = "";
                txtCompanyGZ.Tag = "";
                listGZ.Items.Clear();
                txtNameGZ.Text = "";
                txtTelGZ.Text = "";
                txtMaxGZ.Text = "0.0";
                txtMoneyGZ.Text = "0.0";
                txtYSGZ.Text = Zhifu();
                txtZFGZ.Text = Zhifu();
                lbMsgGZ.Text = "请选择要进行挂账的单位信息";
                pnlGZ.Visible = chkGua.Checked;
                if (chkGua.Checked)
                {
                    txtCompanyGZ.Focus();
                    txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtCompanyGZ;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                }
                else
                {
                    txtGua.Tag = "";
                    txtGua.Text = "0.0";
                    ZhaoLing();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtCompanyGZ_TextChanged(object sender, EventArgs e)
        {
            try
            { 
                // strGZ is 1 only while a dropdown pick writes the company name into this box.
                // Returning here stops that write from wiping the Tag just set and from re-running
                // the search.
                if(strGZ==1)
                {
                    return;
                }
                // Typing changes the company, so any earlier pick no longer applies.
                txtCompanyGZ.Tag = "";
                if (txtCompanyGZ.Text.Trim() == "")
                {
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    return;
                }
                // Single quotes are doubled so the typed text stays inside the SQL string literals
                // below.
                string search = txtCompanyGZ.Text.Replace("'", "''");
                // Matches the text anywhere in CompanyID, QueryID or the name column for the
                // current language, which is the column name plus LANGUAGE_FLAG. That column is
                // aliased back to CompanyName so DisplayMember works for every language. Only rows
                // with UseYn=0 and States other than 'D' are listed.
                strSql = "SELECT CompanyName"+ParamInfo.LANGUAGE_FLAG+" CompanyName,CompanyID FROM TBCreditCompany WHERE UseYn=0 AND States<>'D' AND (CompanyID LIKE '%" + search + "%' OR  QueryID LIKE '%" + search + "%' OR   CompanyName"+ParamInfo.LANGUAGE_FLAG+" LIKE '%" + search + "%')";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // With no match the list is unbound and hidden, so Down and Enter in
                // txtCompanyGZ_KeyDown do nothing until the text matches again.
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
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clicking the panel background closes the dropdown without picking a company.
        /// </summary>
        private void pnlGZ_Click(object sender, EventArgs e)
        {
            listGZ.DataSource = null;
            listGZ.Visible = false;
        }

        /// <summary>
        /// Acts only while the dropdown is shown. Down arrow (40) moves focus into the list, and
        /// Enter (13) takes the list's current selection, the same pick made by listGZ_KeyDown and
        /// listGZ_MouseClick.
        /// </summary>
        private void txtCompanyGZ_KeyDown(object sender, KeyEventArgs e)
        {
            if (listGZ.Visible)
            {
                if (e.KeyValue == 40)
                {
                    listGZ.Focus();
                }
                else if (e.KeyValue == 13)//回车
                {
                    // Enter with nothing selected leaves the box, its Tag and the dropdown
                    // unchanged.
                    if (listGZ.SelectedItem == null)
                    {
                        return;
                    }
                    // Setting strGZ around the text write makes txtCompanyGZ_TextChanged return
                    // early, so the Tag assigned next survives.
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;
                    // Reloads contact, phone, limit (MaxMoney) and current balance (CreditAmount)
                    // for the picked ID. Both amounts are shown with one decimal, e.g. 5000 shows
                    // as "5000.0", and btnOKGZ_Click later parses these texts back.
                    strSql = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    if (dt.Rows.Count > 0)
                    {
                        txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                        txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                        txtZFGZ.Focus();
                        txtZFGZ.Select(0, txtZFGZ.Text.Length);
                        txt.BackColor = System.Drawing.Color.White;
                        txt = txtZFGZ;
                        txt.BackColor = System.Drawing.Color.LightYellow;
                    }
                    else
                    {
                        // If the ID matches no row, the Tag is cleared so btnOKGZ_Click refuses
                        // the entry until a valid company is picked.
                        txtCompanyGZ.Tag = "";
                        lbMsgGZ.Text = "挂账单位信息不正确";
                        txtCompanyGZ.Focus();
                        txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                        txt.BackColor = System.Drawing.Color.White;
                        txt = txtCompanyGZ;
                        txt.BackColor = System.Drawing.Color.LightYellow;
                    }
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    strGZ = 0;
                    return;
                }
            }
        }

        private void listGZ_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Up (38) and Down (40) are left to the list for moving its selection, and Enter
                // picks. Any other key sends focus back to the search box, so typing continues
                // there.
                if (e.KeyValue == 38 || e.KeyValue == 40)
                {
                    return;
                }
                else if (e.KeyValue == 13)//回车
                {
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;
                    // Same lookup as the Enter path in txtCompanyGZ_KeyDown; on success focus
                    // moves to the amount box, otherwise back to the search box.
                    strSql = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    if (dt.Rows.Count > 0)
                    {
                        txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                        txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                        txtZFGZ.Focus();
                        txtZFGZ.Select(0, txtZFGZ.Text.Length);
                        txt.BackColor = System.Drawing.Color.White;
                        txt = txtZFGZ;
                        txt.BackColor = System.Drawing.Color.LightYellow;
                    }
                    else
                    {
                        txtCompanyGZ.Tag = "";
                        lbMsgGZ.Text = "挂账单位信息不正确";
                        txtCompanyGZ.Focus();
                        txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                        txt.BackColor = System.Drawing.Color.White;
                        txt = txtCompanyGZ;
                        txt.BackColor = System.Drawing.Color.LightYellow;
                    }
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    strGZ = 0;
                    return;
                }
                else 
                {
                    txtCompanyGZ.Focus();
                    txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtCompanyGZ;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtZFGZ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKGZ.Select();
            }
        }

        private void btnOKGZ_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run in order: a company picked and found (non-empty Tag), then a
                // non-empty amount that is not "0", then the credit limit.
                if (txtCompanyGZ.Tag.ToString().Trim() == "")
                {
                    ShowMessge(1, "挂账单位信息不正确！");
                    lbMsgGZ.Text = "挂账单位信息不正确！";
                    return;
                }

                if (txtZFGZ.Text.Trim() == "" || txtZFGZ.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgGZ.Text = "请正确输入支付金额！";
                    txtZFGZ.Focus();
                    txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtZFGZ;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                    return;
                }

                // Rejects when the limit is below balance plus this amount. With limit 5000.0 and
                // balance 4200.0, an entry of 900 gives 5100 and is refused, while 800 gives
                // exactly 5000 and passes because equality is allowed. Non-numeric text throws
                // here and shows in the message box below.
                if (Convert.ToDecimal(txtMaxGZ.Text) < Convert.ToDecimal(txtMoneyGZ.Text) + Convert.ToDecimal(txtZFGZ.Text))
                {
                    ShowMessge(1, "挂账金额超出最大挂账限额！");
                    lbMsgGZ.Text = "挂账金额超出最大挂账限额！";
                    txtZFGZ.Focus();
                    txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtZFGZ;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                    return;
                }
                // Posts the amount to txtGua and the company ID to its Tag, and keeps the balance
                // read at lookup time in chkGua.Tag.
                txtGua.Text = txtZFGZ.Text;
                txtGua.Tag = txtCompanyGZ.Tag;
                chkGua.Tag = txtMoneyGZ.Text;
                ZhaoLing();
                pnlGZ.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = System.Drawing.Color.White;
                txt = txtPriceF;
                txt.BackColor = System.Drawing.Color.LightYellow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mouse pick path; it performs the same lookup and focus handling as the two Enter paths.
        /// </summary>
        private void listGZ_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                strGZ = 1;
                txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                strGZ = 0;
                strSql = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                if (dt.Rows.Count > 0)
                {
                    txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                    txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                    txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                    txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                    lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                    txtZFGZ.Focus();
                    txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtZFGZ;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                }
                else
                {
                    txtCompanyGZ.Tag = "";
                    lbMsgGZ.Text = "挂账单位信息不正确";
                    txtCompanyGZ.Focus();
                    txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtCompanyGZ;
                    txt.BackColor = System.Drawing.Color.LightYellow;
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
        #endregion

        #region -实用按扭
        /// <summary>
        /// Only unchecking acts: it discards the accumulated txtSy amount and the memo, then calls
        /// CheckDosCoutInfo. Checking only enables the grid double-click below.
        /// </summary>
        private void chkSY_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkSY.Checked)
            {
                txtSy.Text = "0.0";
                txtMemo.Text = "";
                CheckDosCoutInfo();
            }
        }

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
            // Only rows with IsDiscount true and BuyFlag "1" or "5" open the price panel; other
            // rows are ignored without a message.
            if (Convert.ToBoolean(gvConsum.SelectedRows[0].Cells["IsDiscount"].Value) == true && (gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "5"))
            {
                txtPriceSY.Text = gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                // The Tag keeps the price from before editing, because btnOKSY_Click needs it
                // after the ZPrice cell has been overwritten.
                txtPriceSY.Tag = gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                pnlSY.Visible = true;
                txtPriceSY.Focus();
                txtPriceSY.Select(0, txtPriceSY.Text.Length);
                txt.BackColor = System.Drawing.Color.White;
                txt = txtPriceSY;
                txt.BackColor = System.Drawing.Color.LightYellow;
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
                // Only an empty price is refused here; text that fails to convert throws below and
                // shows in the message box.
                if (txtPriceSY.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入折后单价！");
                    return;
                }
                // The order matters. The new price is written to ZPrice first, so the next two
                // lines read the new value while txtPriceSY.Tag still holds the old one.
                gvConsum.SelectedRows[0].Cells["ZPrice"].Value = txtPriceSY.Text;
                // The line total is ZPrice × Counts × CountFlag, e.g. 8 × 3 × 1 = 24.
                gvConsum.SelectedRows[0].Cells["Price"].Value =Convert.ToDecimal( gvConsum.SelectedRows[0].Cells["ZPrice"].Value)*Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value) *Convert.ToInt32(gvConsum.SelectedRows[0].Cells["CountFlag"].Value);
                // Adds (old price − new price) × Counts × CountFlag to txtSy. For example, old 10,
                // new 8, Counts 3 and CountFlag 1 add 6. A second edit of the same row to 7 starts
                // from Tag 8 and adds 3, giving 9 = (10 − 7) × 3, so repeated edits accumulate
                // correctly until chkSY is unchecked.
                txtSy.Text = (Convert.ToDecimal(txtSy.Text) + (Convert.ToDecimal(txtPriceSY.Tag) - Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["ZPrice"].Value)) * Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value) * Convert.ToInt32(gvConsum.SelectedRows[0].Cells["CountFlag"].Value)).ToString(); 
                ZhaoLing();
                // The memo is set to a fixed text after each override; unchecking chkSY clears it.
                txtMemo.Text = "因客人要求，进行任意打折";
                pnlSY.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = System.Drawing.Color.White;
                txt = txtPriceF;
                txt.BackColor = System.Drawing.Color.LightYellow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }
        #endregion

        #region -按扭事件
        /// <summary>
        /// Main confirm passes "0" and 0 to GetCheckOut, and any exception it raises is shown as a
        /// message.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                GetCheckOut("0", 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
