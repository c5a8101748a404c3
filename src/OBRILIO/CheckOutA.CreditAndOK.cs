/*
 * Handles the credit-account ("挂账") and free-discount ("任意打折") panels of the checkout form.
 * Picking a company from listGZ, by Enter or mouse click, loads its contact, phone, credit ceiling
 * and current balance from TBCreditCompany into the credit panel. btnOKGZ checks the entered
 * amount against that ceiling and then copies the amount and company ID into txtGua.
 * Double-clicking a grid row opens the price panel, and btnOKSY rewrites that row's price and adds
 * the reduction to txtSy. Both confirm paths call ZhaoLing and return focus to txtPriceF.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 描述：结帐管理窗口
    /// 日期：2010-05-07
    /// </summary>
    public partial class CheckOutA : BaseForm
    {
        /// <summary>
        /// Up and Down arrows (38, 40) do nothing here, so the list keeps its own selection
        /// movement. Enter (13) takes the highlighted company. Any other key sends focus back to
        /// txtCompanyGZ so typing continues there.
        /// </summary>
        private void listGZ_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyValue == 38 || e.KeyValue == 40)
                {
                }
                else if (e.KeyValue == 13)
                {
                    // strGZ is 1 only while txtCompanyGZ.Text is being written and drops back to 0
                    // right after, so anything reading it during that assignment can tell the
                    // change came from the list.
                    strGZ = 1;

                    txtCompanyGZ.Text = this.listGZ.GetItemText(this.listGZ.SelectedItem);
                    txtCompanyGZ.Tag = this.listGZ.SelectedValue.ToString();
                    strGZ = 0;

                    // The company ID is quoted with single quotes doubled before it is put into
                    // the SQL text. ParamInfo.LANGUAGE_FLAG is appended to the contact column
                    // name, which picks the column suffix, and the result is aliased back to
                    // Contact.
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text,
                        "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'");

                    // Ceiling and balance are reformatted to one decimal place. For example, 5000
                    // shows as "5000.0". btnOKGZ later parses these same text boxes.
                    if (dt.Rows.Count > 0)
                    {
                        txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                        txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";

                        this.txtZFGZ.Focus();
                        this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);
                    }
                    else
                    {
                        // Clearing the Tag marks the selection as invalid, and btnOKGZ refuses to
                        // continue while it is blank.
                        txtCompanyGZ.Tag = "";
                        lbMsgGZ.Text = "挂账单位信息不正确";

                        this.txtCompanyGZ.Focus();
                        this.txtCompanyGZ.Select(0, this.txtCompanyGZ.Text.Length);
                    }

                    // The list is unbound and hidden in both outcomes, so it has to be filled
                    // again before the next pick.
                    this.listGZ.DataSource = null;
                    this.listGZ.Visible = false;
                    strGZ = 0;
                }
                else
                {
                    // Any key other than the arrows or Enter hands focus back to the company text
                    // box.
                    this.txtCompanyGZ.Focus();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Enter in the amount box moves focus to the confirm button instead of submitting
        /// directly.
        /// </summary>
        private void txtZFGZ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.btnOKGZ.Select();
            }
        }

        /// <summary>
        /// Runs three checks in order, and each failure stops with a message and leaves the panel
        /// open.
        /// </summary>
        private void btnOKGZ_Click(object sender, EventArgs e)
        {
            try
            {
                // txtCompanyGZ.Tag holds the company ID set by the list handlers, or "" after a
                // failed lookup.
                if (txtCompanyGZ.Tag.ToString().Trim() == "")
                {
                    ShowMessge(0x01, "挂账单位信息不正确！");
                    lbMsgGZ.Text = "挂账单位信息不正确！";

                    return;
                }

                // Only a blank entry or the literal "0" is caught here.
                if (txtZFGZ.Text.Trim() == "" || txtZFGZ.Text.Trim() == "0")
                {
                    ShowMessge(0x01, "请正确输入支付金额！");
                    lbMsgGZ.Text = "请正确输入支付金额！";

                    this.txtZFGZ.Focus();
                    this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);

                    return;
                }

                // The balance plus the new amount may equal the ceiling but not go over it. For
                // example, with ceiling 5000.0 and balance 4200.0, entering 800 passes (5000 is
                // not less than 5000) and entering 900 is rejected (5100).
                if (Convert.ToDecimal(txtMaxGZ.Text) < Convert.ToDecimal(txtMoneyGZ.Text) + Convert.ToDecimal(txtZFGZ.Text))
                {
                    ShowMessge(0x01, "挂账金额超出最大挂账限额！");
                    lbMsgGZ.Text = "挂账金额超出最大挂账限额！";

                    this.txtZFGZ.Focus();
                    this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);

                    return;
                }

                // txtGua carries the amount and its Tag the company ID. chkGua.Tag keeps the
                // company's balance text as it was before this charge.
                this.txtGua.Text = txtZFGZ.Text;
                this.txtGua.Tag = txtCompanyGZ.Tag;
                this.chkGua.Tag = txtMoneyGZ.Text;

                // ZhaoLing runs only after the credit amount is in txtGua.
                ZhaoLing();

                pnlGZ.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Does the same lookup as the Enter branch of listGZ_KeyDown, triggered by a mouse click
        /// on the list.
        /// </summary>
        private void listGZ_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                strGZ = 1;

                txtCompanyGZ.Text = this.listGZ.GetItemText(this.listGZ.SelectedItem);
                txtCompanyGZ.Tag = this.listGZ.SelectedValue.ToString();
                strGZ = 0;

                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text,
                    "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'");

                if (dt.Rows.Count > 0)
                {
                    txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                    txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                    txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                    txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                    lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";

                    this.txtZFGZ.Focus();
                    this.txtZFGZ.Select(0, this.txtZFGZ.Text.Length);
                }
                else
                {
                    txtCompanyGZ.Tag = "";
                    lbMsgGZ.Text = "挂账单位信息不正确";

                    this.txtCompanyGZ.Focus();
                    this.txtCompanyGZ.Select(0, this.txtCompanyGZ.Text.Length);
                }

                this.listGZ.DataSource = null;
                this.listGZ.Visible = false;
                strGZ = 0;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Unchecking the free-discount option zeroes the accumulated reduction and clears the
        /// memo, then CheckDosCoutInfo runs. Checking it changes nothing here.
        /// </summary>
        private void chkSY_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.chkSY.Checked)
            {
                this.txtSy.Text = "0.0";
                this.txtMemo.Text = "";

                CheckDosCoutInfo();
            }
        }

        /// <summary>
        /// Opens the price panel only when free discount is enabled and a row is selected.
        /// </summary>
        private void gvConsum_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!this.chkSY.Checked)
            {
                ShowMessge(0x01, "请选择任意打折选项！");
                return;
            }

            if (gvConsum.SelectedRows.Count == 0)
            {
                return;
            }

            // The row must be marked discountable and have BuyFlag "1" or "5". Other rows ignore
            // the double-click.
            if (Convert.ToBoolean(this.gvConsum.SelectedRows[0].Cells["IsDiscount"].Value) &&
                (this.gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "1" ||
                this.gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "5"))
            {
                // The price is copied into Tag as well, so btnOKSY can compute the difference
                // against the price as it was when the panel opened.
                txtPriceSY.Text = this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                txtPriceSY.Tag = this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                pnlSY.Visible = true;

                txtPriceSY.Focus();
                txtPriceSY.Select(0, txtPriceSY.Text.Length);
            }
        }

        /// <summary>
        /// Enter moves focus to the price panel's confirm button.
        /// </summary>
        private void txtPriceSY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                this.btnOKSY.Select();
            }
        }

        /// <summary>
        /// Only an empty price is rejected. Non-numeric text fails at Convert.ToDecimal and is
        /// shown by the catch block.
        /// </summary>
        private void btnOKSY_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtPriceSY.Text.Trim() == "")
                {
                    ShowMessge(0x01, "请正确输入折后单价！");
                    return;
                }

                this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value = txtPriceSY.Text;
                // The row total becomes the new unit price × Counts × CountFlag.
                this.gvConsum.SelectedRows[0].Cells["Price"].Value = Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value) *
                     Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["Counts"].Value) *
                     Convert.ToInt32(this.gvConsum.SelectedRows[0].Cells["CountFlag"].Value);

                // The reduction adds to txtSy, so repeated edits accumulate. For example, price 20
                // lowered to 15 with Counts 2 and CountFlag 1 sets Price to 30 and adds (20 − 15)
                // × 2 × 1 = 10 to txtSy.
                this.txtSy.Text = (Convert.ToDecimal(txtSy.Text) +
                    (Convert.ToDecimal(this.txtPriceSY.Tag) - Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["ZPrice"].Value)) *
                    Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["Counts"].Value) *
                    Convert.ToInt32(this.gvConsum.SelectedRows[0].Cells["CountFlag"].Value)).ToString();

                ZhaoLing();

                // The memo is set to a fixed reason text whenever a free discount is applied.
                txtMemo.Text = "因客人要求，进行任意打折";

                pnlSY.Visible = false;
                this.txtPriceF.Focus();
                this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// The main confirm button calls GetCheckOut with the arguments "0" and 0, and any
        /// exception is shown in a message box.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                GetCheckOut("0", 0);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
    }
}
