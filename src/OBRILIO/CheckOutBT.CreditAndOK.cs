/*
 * Handles two pop-up panels of the check-out form and its final confirm button. The credit panel
 * lets the user type part of a company's ID, query ID or name and pick a match from a drop-down
 * list. It then loads that company's contact, limit and current balance from TBCreditCompany, and
 * takes an amount that must keep the balance within the limit before it is copied to the main
 * form. The discount panel lets the user retype the unit price of one eligible consumption row and
 * adds the saved amount to a running total. Both panels share the txt field, which is the control
 * drawn with a light yellow background, and the strGZ flag, which suppresses searching while code
 * writes into the company box.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutBT : BaseForm
    {
        /// <summary>
        /// Runs on every edit of the company box and rebuilds the suggestion list from a fresh
        /// query. It returns at once while strGZ is 1, so the handlers that write the chosen name
        /// into the box do not start a new search.
        /// </summary>
        private void txtCompanyGZ_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.strGZ == 1)
                {
                    return;
                }
                // A blank or whitespace-only entry clears and hides the list instead of querying,
                // since an empty pattern would match every company.
                if (this.txtCompanyGZ.Text.Trim() == "")
                {
                    this.listGZ.DataSource = null;
                    this.listGZ.Visible = false;
                }
                else
                {
                    // Single quotes are doubled so the typed text stays inside the quoted LIKE
                    // literals.
                    string search = this.txtCompanyGZ.Text.Replace("'", "''");
                    // The language-suffixed name column is aliased back to CompanyName, so the
                    // DisplayMember set below works whatever ParamInfo.LANGUAGE_FLAG holds. Only
                    // rows with UseYn=0 and a state other than 'D' are offered, and a match on the
                    // ID, the query ID or the name is enough.
                    this.b = "SELECT CompanyName" + ParamInfo.LANGUAGE_FLAG + " CompanyName,CompanyID FROM TBCreditCompany WHERE UseYn=0 AND States<>'D' AND (CompanyID LIKE '%" + search + "%' OR  QueryID LIKE '%" + search + "%' OR   CompanyName" + ParamInfo.LANGUAGE_FLAG + " LIKE '%" + search + "%')";
                    DataTable dataTable = SqlHelper.ExecuteTables(CommandType.Text, this.b);
                    // With no match the list is hidden rather than left showing stale rows.
                    if (dataTable.Rows.Count > 0)
                    {
                        this.listGZ.DataSource = dataTable;
                        this.listGZ.DisplayMember = "CompanyName";
                        this.listGZ.ValueMember = "CompanyID";
                        this.listGZ.Visible = true;
                    }
                    else
                    {
                        this.listGZ.DataSource = null;
                        this.listGZ.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Query or binding errors are shown to the user, and the list stays as it was.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Clicking anywhere on the panel dismisses the suggestion list.
        /// </summary>
        private void pnlGZ_Click(object sender, EventArgs e)
        {
            this.listGZ.DataSource = null;
            this.listGZ.Visible = false;
        }

        /// <summary>
        /// Acts only while the list is showing. Down arrow (key code 40) moves focus into the list
        /// so it can be browsed, and Enter (13) takes the highlighted company directly from the
        /// text box.
        /// </summary>
        private void txtCompanyGZ_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.listGZ.Visible)
            {
                if (e.KeyValue == 40)
                {
                    this.listGZ.Focus();
                }
                else if (e.KeyValue == 13)
                {
                    // Enter with nothing highlighted does nothing and leaves the typed text
                    // untouched.
                    if (this.listGZ.SelectedItem == null)
                    {
                        return;
                    }
                    // strGZ is raised around the Text assignment so txtCompanyGZ_TextChanged skips
                    // its search. The company ID goes into Tag, which btnOKGZ_Click later reads to
                    // decide whether a valid company was chosen.
                    this.strGZ = 1;
                    this.txtCompanyGZ.Text = this.listGZ.GetItemText(this.listGZ.SelectedItem);
                    this.txtCompanyGZ.Tag = this.listGZ.SelectedValue.ToString();
                    this.strGZ = 0;
                    // Same selection sequence as listGZ_KeyDown and listGZ_MouseClick: it loads
                    // the contact, phone, limit and current balance for the chosen ID.
                    this.b = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + ((this.txtCompanyGZ.Tag != null) ? this.txtCompanyGZ.Tag.ToString().Replace("'", "''") : null) + "'";
                    DataTable dataTable = SqlHelper.ExecuteTables(CommandType.Text, this.b);
                    if (dataTable.Rows.Count > 0)
                    {
                        this.txtNameGZ.Text = dataTable.Rows[0]["Contact"].ToString();
                        this.txtTelGZ.Text = dataTable.Rows[0]["Tel"].ToString();
                        // Limit and balance are reformatted with one decimal place, so 1500 shows
                        // as "1500.0". btnOKGZ_Click parses these boxes back to decimals for its
                        // limit check.
                        this.txtMaxGZ.Text = Convert.ToDecimal(dataTable.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        this.txtMoneyGZ.Text = Convert.ToDecimal(dataTable.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        this.lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                        this.txtZFGZ.Focus();
                        this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);
                        // The previously highlighted control is reset to white before txt moves to
                        // the amount box and that box is highlighted, so only one input is
                        // highlighted at a time.
                        this.txt.BackColor = Color.White;
                        this.txt = this.txtZFGZ;
                        this.txt.BackColor = Color.LightYellow;
                    }
                    else
                    {
                        // If the ID no longer finds a row, Tag is emptied so the confirm button
                        // rejects the company. Focus returns to the company box with its text
                        // selected for retyping.
                        this.txtCompanyGZ.Tag = "";
                        this.lbMsgGZ.Text = "挂账单位信息不正确";
                        this.txtCompanyGZ.Focus();
                        this.txtCompanyGZ.Select(0, this.txtCompanyGZ.Text.Length);
                        this.txt.BackColor = Color.White;
                        this.txt = this.txtCompanyGZ;
                        this.txt.BackColor = Color.LightYellow;
                    }
                    // Whatever the outcome, the list is closed and the flag is lowered again.
                    this.listGZ.DataSource = null;
                    this.listGZ.Visible = false;
                    this.strGZ = 0;
                }
            }
        }

        /// <summary>
        /// Up (38) and Down (40) are left to the list's own navigation, and Enter picks the
        /// highlighted company. Any other key sends focus and the highlight back to the company box
        /// with its text selected, so the next keystroke replaces the search.
        /// </summary>
        private void listGZ_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue != 38 && e.KeyValue != 40)
                {
                    if (e.KeyValue == 13)
                    {
                        this.strGZ = 1;
                        this.txtCompanyGZ.Text = this.listGZ.GetItemText(this.listGZ.SelectedItem);
                        this.txtCompanyGZ.Tag = this.listGZ.SelectedValue.ToString();
                        this.strGZ = 0;
                        this.b = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + ((this.txtCompanyGZ.Tag != null) ? this.txtCompanyGZ.Tag.ToString().Replace("'", "''") : null) + "'";
                        DataTable dataTable = SqlHelper.ExecuteTables(CommandType.Text, this.b);
                        if (dataTable.Rows.Count > 0)
                        {
                            this.txtNameGZ.Text = dataTable.Rows[0]["Contact"].ToString();
                            this.txtTelGZ.Text = dataTable.Rows[0]["Tel"].ToString();
                            this.txtMaxGZ.Text = Convert.ToDecimal(dataTable.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                            this.txtMoneyGZ.Text = Convert.ToDecimal(dataTable.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                            this.lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                            this.txtZFGZ.Focus();
                            this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);
                            this.txt.BackColor = Color.White;
                            this.txt = this.txtZFGZ;
                            this.txt.BackColor = Color.LightYellow;
                        }
                        else
                        {
                            this.txtCompanyGZ.Tag = "";
                            this.lbMsgGZ.Text = "挂账单位信息不正确";
                            this.txtCompanyGZ.Focus();
                            this.txtCompanyGZ.Select(0, this.txtCompanyGZ.Text.Length);
                            this.txt.BackColor = Color.White;
                            this.txt = this.txtCompanyGZ;
                            this.txt.BackColor = Color.LightYellow;
                        }
                        this.listGZ.DataSource = null;
                        this.listGZ.Visible = false;
                        this.strGZ = 0;
                    }
                    else
                    {
                        this.txtCompanyGZ.Focus();
                        this.txtCompanyGZ.Select(0, this.txtCompanyGZ.Text.Length);
                        this.txt.BackColor = Color.White;
                        this.txt = this.txtCompanyGZ;
                        this.txt.BackColor = Color.LightYellow;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Enter in the amount box moves focus to the confirm button instead of submitting, so a
        /// second Enter presses it.
        /// </summary>
        private void txtZFGZ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.btnOKGZ.Select();
            }
        }

        /// <summary>
        /// Validates the credit entry in order: a chosen company, then a non-blank amount other
        /// than "0", then the limit. An exception, such as from a null Tag or amount text that is
        /// not a number, is caught and its message shown.
        /// </summary>
        private void btnOKGZ_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.txtCompanyGZ.Tag.ToString().Trim() == "")
                {
                    this.ShowMessge(1, "挂账单位信息不正确！");
                    this.lbMsgYH.Text = "挂账单位信息不正确！";
                }
                else if (this.txtZFGZ.Text.Trim() == "" || this.txtZFGZ.Text.Trim() == "0")
                {
                    this.ShowMessge(1, "请正确输入支付金额！");
                    this.lbMsgGZ.Text = "请正确输入支付金额！";
                    this.txtZFGZ.Focus();
                    this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);
                    this.txt.BackColor = Color.White;
                    this.txt = this.txtZFGZ;
                    this.txt.BackColor = Color.LightYellow;
                }
                else if (Convert.ToDecimal(this.txtMaxGZ.Text) < Convert.ToDecimal(this.txtMoneyGZ.Text) + Convert.ToDecimal(this.txtZFGZ.Text))
                {
                    this.ShowMessge(1, "挂账金额超出最大挂账限额！");
                    this.lbMsgGZ.Text = "挂账金额超出最大挂账限额！";
                    this.txtZFGZ.Focus();
                    this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);
                    this.txt.BackColor = Color.White;
                    this.txt = this.txtZFGZ;
                    this.txt.BackColor = Color.LightYellow;
                }
                else
                {
                    // On success the amount, the company ID and the balance before this charge are
                    // copied onto the main form's credit box and check box. ZhaoLing is then
                    // called, and the panel closes with focus on txtPriceF.
                    this.txtGua.Text = this.txtZFGZ.Text;
                    this.txtGua.Tag = this.txtCompanyGZ.Tag;
                    this.chkGua.Tag = this.txtMoneyGZ.Text;
                    this.ZhaoLing();
                    this.pnlGZ.Visible = false;
                    this.txtPriceF.Focus();
                    this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
                    this.txt.BackColor = Color.White;
                    this.txt = this.txtPriceF;
                    this.txt.BackColor = Color.LightYellow;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mouse selection follows the same steps as pressing Enter in the list.
        /// </summary>
        private void listGZ_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                this.strGZ = 1;
                this.txtCompanyGZ.Text = this.listGZ.GetItemText(this.listGZ.SelectedItem);
                this.txtCompanyGZ.Tag = this.listGZ.SelectedValue.ToString();
                this.strGZ = 0;
                this.b = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + ((this.txtCompanyGZ.Tag != null) ? this.txtCompanyGZ.Tag.ToString().Replace("'", "''") : null) + "'";
                DataTable dataTable = SqlHelper.ExecuteTables(CommandType.Text, this.b);
                if (dataTable.Rows.Count > 0)
                {
                    this.txtNameGZ.Text = dataTable.Rows[0]["Contact"].ToString();
                    this.txtTelGZ.Text = dataTable.Rows[0]["Tel"].ToString();
                    this.txtMaxGZ.Text = Convert.ToDecimal(dataTable.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                    this.txtMoneyGZ.Text = Convert.ToDecimal(dataTable.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                    this.lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                    this.txtZFGZ.Focus();
                    this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);
                    this.txt.BackColor = Color.White;
                    this.txt = this.txtZFGZ;
                    this.txt.BackColor = Color.LightYellow;
                }
                else
                {
                    this.txtCompanyGZ.Tag = "";
                    this.lbMsgGZ.Text = "挂账单位信息不正确";
                    this.txtCompanyGZ.Focus();
                    this.txtCompanyGZ.Select(0, this.txtCompanyGZ.Text.Length);
                    this.txt.BackColor = Color.White;
                    this.txt = this.txtCompanyGZ;
                    this.txt.BackColor = Color.LightYellow;
                }
                this.listGZ.DataSource = null;
                this.listGZ.Visible = false;
                this.strGZ = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Unchecking the discount option sets the saved total back to "0.0" and clears the memo
        /// before CheckDosCoutInfo runs. Checking it changes nothing here.
        /// </summary>
        private void chkSY_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkSY.Checked)
            {
                this.txtSy.Text = "0.0";
                this.txtMemo.Text = "";
                this.CheckDosCoutInfo();
            }
        }

        /// <summary>
        /// Opens the price panel only while the discount option is checked, a row is selected, its
        /// IsDiscount cell is true and its BuyFlag is "1" or "5". The current unit price is kept in
        /// txtPriceSY.Tag as the base for the saving computed in btnOKSY_Click.
        /// </summary>
        private void gvConsum_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (this.chkSY.Checked && this.gvConsum.SelectedRows.Count != 0 && Convert.ToBoolean(this.gvConsum.SelectedRows[0].Cells["IsDiscount"].Value) && (this.gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "1" || this.gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "5"))
            {
                this.txtPriceSY.Text = this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                this.txtPriceSY.Tag = this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                this.pnlSY.Visible = true;
                this.txtPriceSY.Focus();
                this.txtPriceSY.Select(0, this.txtPriceSY.Text.Length);
                this.txt.BackColor = Color.White;
                this.txt = this.txtPriceSY;
                this.txt.BackColor = Color.LightYellow;
            }
        }

        /// <summary>
        /// Enter moves focus to the confirm button, as in the credit panel.
        /// </summary>
        private void txtPriceSY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.btnOKSY.Select();
            }
        }

        /// <summary>
        /// Writes the new unit price into the selected row, recomputes its line price and adds the
        /// difference to the saved total.
        /// </summary>
        private void btnOKSY_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.txtPriceSY.Text.Trim() == "")
                {
                    this.ShowMessge(1, "请正确输入折后单价！");
                }
                else
                {
                    // Updates whichever row is still selected after the double-click. Blank input
                    // is refused, but other text is converted as it stands, so a non-number throws
                    // into the catch below.
                    this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value = this.txtPriceSY.Text;
                    this.gvConsum.SelectedRows[0].Cells["Price"].Value = Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value) * Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["Counts"].Value);
                    // The saving is (old price − new price) × Counts, added to txtSy. With old
                    // price 20, new price 15 and Counts 3, Price becomes 45 and 15 is added.
                    // Because Tag keeps the price seen when the panel opened, each edit of a row
                    // adds its own difference.
                    this.txtSy.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtSy.Text) + (Convert.ToDecimal(this.txtPriceSY.Tag) - Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value)) * Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["Counts"].Value)).ToString();
                    this.ZhaoLing();
                    this.txtMemo.Text = "因客人要求，进行任意打折";
                    this.pnlSY.Visible = false;
                    this.txtPriceF.Focus();
                    this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
                    this.txt.BackColor = Color.White;
                    this.txt = this.txtPriceF;
                    this.txt.BackColor = Color.LightYellow;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Confirms check-out by calling GetCheckOut with "0" and zero. Any exception from it is
        /// shown in a message box rather than propagated.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.GetCheckOut("0", 0m);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
