/*
 * Runs the checkout form's stock deduction, bill printing, on-screen keypad, discount plan choice
 * and close handling. SetStockInfo writes stock changes for a menu item and its component goods
 * straight to the database. PrintTag reads the form's amount text boxes and the consumption grid,
 * then hands report parameters and rows to PrintCheckOutTag. The keypad handlers all work on the
 * shared txt field, which textBox_MouseDown sets to the text box last clicked. lbUser_Click stores
 * the chosen plan in lbUser's Text and Tag, and PrintTag later reads that Tag to pick the discount
 * label.
 */
namespace TortaVo.RENRONIX.OBRILIO
{
    using TortaVo.RENRONIX.Common;
    using TortaVo.RENRONIX.Common.Controls;
    using TortaVo.RENRONIX.Common.Function;
    using Microsoft.Reporting.WinForms;
    using System;
    using System.Data;
    using System.Data.SQLite;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class CheckOutST : BaseForm
    {
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            try
            {
                SQLiteParameter[] cmdParms;
                if (isStock == 1)
                {
                    // The amount is sent as a two-decimal string, for example 1.5 * 1 becomes
                    // "1.50".
                    cmdParms = new SQLiteParameter[] { new SQLiteParameter("@PlaceID", placeId), new SQLiteParameter("@MenuID", menuID), new SQLiteParameter("@Stock", Convert.ToDecimal((decimal) (count * flag)).ToString("0.00")) };
                    this.sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, this.sql, cmdParms);
                }
                // This runs whatever isStock is, so the item's components are deducted even when
                // the item itself is not stock-tracked.
                cmdParms = new SQLiteParameter[] { new SQLiteParameter("@MenuID", menuID) };
                // The subqueries look up each component's IsStock and PlaceID in TBMenuList, keyed
                // by the component's GoodsID.
                this.sql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID=@MenuID";
                DataTable dataSource = SqlHelper.ExecuteTables(CommandType.Text, this.sql, cmdParms);
                for (int i = 0; i < dataSource.Rows.Count; i++)
                {
                    if (dataSource.Rows[i]["IsStock"].ToString() == "1")
                    {
                        // PlaceID can hold a comma-separated list. With more than one entry the
                        // deduction goes to ParamInfo.PLACE_ID, otherwise to the single entry.
                        // placeId is set again for each stock-tracked row, so a value never
                        // carries over from one row to the next.
                        string[] strArray = dataSource.Rows[i]["PlaceID"].ToString().Split(new char[] { ',' });
                        if (strArray.Length > 1)
                        {
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = strArray[0];
                        }
                        // The quantity is Nums * count * flag. For example Nums 0.5, count 3 and
                        // flag 1 give "1.50".
                        cmdParms = new SQLiteParameter[] { new SQLiteParameter("@PlaceID", placeId), new SQLiteParameter("@MenuID", dataSource.Rows[i]["GoodsID"].ToString()), new SQLiteParameter("@Stock", Convert.ToDecimal((decimal) ((Convert.ToDecimal(dataSource.Rows[i]["Nums"].ToString()) * count) * flag)).ToString("0.00")) };
                        this.sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, this.sql, cmdParms);
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        /// <summary>
        /// PrintTag rethrows its errors, so this handler is where print failures reach the user,
        /// through ShowMessge.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                this.PrintTag();
            }
            catch (Exception exception)
            {
                this.ShowMessge(1, exception.Message);
            }
        }

        /// <summary>
        /// Builds seven report parameters: bill number, table and guest count, an empty PriceA, the
        /// multi-line amount summary, operator, print time, and shop name with phone. Any parse
        /// failure in the amount boxes surfaces as an exception to btnPrint_Click.
        /// </summary>
        private void PrintTag()
        {
            try
            {
                ReportParameter[] args = new ReportParameter[7];
                args[0] = new ReportParameter("InputID", "账单号：" + this.txtInputID.Text.Trim());
                args[1] = new ReportParameter("TableID", "餐台号：" + this.txtTable.Text + "   [" + this.txtGuestCount.Text + "位]");
                args[2] = new ReportParameter("PriceA", "");
                string str = "";
                // num starts from txtPriceY, and each positive card, coupon, bank, account or
                // arbitrary-discount amount is subtracted from it. For example txtPriceY 100 with
                // card 30 and bank 20 prints a payable of 50.0.
                decimal num = Convert.ToDecimal(this.txtPriceY.Text);
                str = str + "消费 总 额：" + this.txtPrice.Text + @"
";
                // The minimum-spend line is printed only when the total is below txtMin.
                if (Convert.ToDecimal(this.txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)))
                {
                    str = str + "最低 消 费：" + this.txtMin.Text + @"
";
                }
                if (Convert.ToDecimal(this.txtDeposit.Text) > 0M)
                {
                    str = str + "押金 金 额：" + this.txtDeposit.Text + @"
";
                }
                if (Convert.ToDecimal(this.txtService.Text) > 0M)
                {
                    str = str + "服  务  费：" + this.txtService.Text + @"
";
                }
                if (Convert.ToDecimal(this.txtSale.Text) > 0M)
                {
                    // lbUser.Tag "0" selects the first discount label. Otherwise an empty
                    // txtName.Tag selects the plan label, and anything else selects the combined
                    // label.
                    if (this.lbUser.Tag.ToString() == "0")
                    {
                        str = str + "会员卡打折：" + this.txtSale.Text + @"
";
                    }
                    else if (this.txtName.Tag.ToString().Trim() == "")
                    {
                        str = str + "方案 打 折：" + this.txtSale.Text + @"
";
                    }
                    else
                    {
                        str = str + "打折方案/会员卡打折：" + this.txtSale.Text + @"
";
                    }
                }
                if (Convert.ToDecimal(this.txtCard.Text) > 0M)
                {
                    str = str + "存储卡支付：" + this.txtCard.Text + @"
";
                    num = (decimal) (num - Convert.ToDecimal(this.txtCard.Text));
                }
                if (Convert.ToDecimal(this.txtCoupon.Text) > 0M)
                {
                    str = str + "代金卷卡支付：" + this.txtCoupon.Text + @"
";
                    num = (decimal) (num - Convert.ToDecimal(this.txtCoupon.Text));
                }
                if (Convert.ToDecimal(this.txtBank.Text) > 0M)
                {
                    str = str + "银行卡支付：" + this.txtBank.Text + @"
";
                    num = (decimal) (num - Convert.ToDecimal(this.txtBank.Text));
                }
                if (Convert.ToDecimal(this.txtGua.Text) > 0M)
                {
                    str = str + "单位 挂 账：" + this.txtGua.Text + @"
";
                    num = (decimal) (num - Convert.ToDecimal(this.txtGua.Text));
                }
                if (Convert.ToDecimal(this.txtSy.Text) > 0M)
                {
                    str = str + "任意 打 折：" + this.txtSy.Text + @"
";
                    num = (decimal) (num - Convert.ToDecimal(this.txtSy.Text));
                }
                // The remainder is printed with one decimal place, so 49.95 prints as a rounded
                // one-decimal value.
                str = str + "应付 金 额：" + num.ToString("0.0") + @"
";
                args[3] = new ReportParameter("InType", str);
                args[4] = new ReportParameter("InUser", "操作员：" + ParamInfo.USER_NAME);
                args[5] = new ReportParameter("InTime", "打印时间：" + DateTime.Now.ToString());
                args[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                // Each grid row becomes at most one report row, or none, with name (NM), price ×
                // count text (NUM) and amount (PC).
                DsReport.CheckOutDataTable table = new DsReport.CheckOutDataTable();
                for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                {
                    DataRow row;
                    // BuyFlag "1" or "5" rows are priced at SPrice * Counts, so 12.5 × 2 gives
                    // "25.0". Flags "2" and "4" print only when PRINTBACK is "0", with a suffix
                    // and 0.0. Flag "3" always prints with a suffix and 0.0. Any other flag is
                    // skipped.
                    if ((this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1") || (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5"))
                    {
                        row = table.NewRow();
                        row["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        row["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        row["PC"] = Convert.ToDecimal((decimal) (Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value))).ToString("0.0");
                        table.Rows.Add(row);
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            row = table.NewRow();
                            row["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            row["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            row["PC"] = "0.0";
                            table.Rows.Add(row);
                        }
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            row = table.NewRow();
                            row["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            row["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            row["PC"] = "0.0";
                            table.Rows.Add(row);
                        }
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        row = table.NewRow();
                        row["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        row["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        row["PC"] = "0.0";
                        table.Rows.Add(row);
                    }
                }
                // Both the rows and the parameters are passed on together, so their names must
                // match what the report expects.
                this.PrintCheckOutTag(table, args);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Puts the previous target's background back to white and highlights the new one. It
        /// selects all of the text so the next keypad press replaces it, because btn_Click clears a
        /// selection before appending.
        /// </summary>
        private void textBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.txt.BackColor = Color.White;
            this.txt = (TextBox)sender;
            this.txt.BackColor = Color.LightYellow;
            this.txt.Select(0, this.txt.Text.Length);
        }

        /// <summary>
        /// Any selected text is removed first, then the button's caption is appended at the end of
        /// the text, not at the caret.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            if (this.txt == null)
            {
                MessageBox.Show("请选择要输入信息的文本框！");
            }
            else
            {
                if (this.txt.SelectedText != "")
                {
                    this.txt.SelectedText = "";
                }
                this.txt.Text = this.txt.Text + ((Button)sender).Text;
            }
        }

        /// <summary>
        /// Removes the last character. Text that is empty or only whitespace is left untouched.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            if (this.txt.Text.Trim() != "")
            {
                this.txt.Text = this.txt.Text.Substring(0, this.txt.Text.Length - 1);
            }
        }

        /// <summary>
        /// Empties the current keypad target.
        /// </summary>
        private void button25_Click(object sender, EventArgs e)
        {
            this.txt.Text = "";
        }

        /// <summary>
        /// Opens the plan dialog next to groupBox4 and panel2, and updates only when the user
        /// confirms.
        /// </summary>
        private void lbUser_Click(object sender, EventArgs e)
        {
            if (this.cmbFangan != null)
            {
                this.cmbFangan.Location = new System.Drawing.Point(this.groupBox4.Location.X + this.panel2.Location.X + 3, this.Location.Y + 30);
                if (this.cmbFangan.ShowDialog() == DialogResult.OK)
                {
                    this.lbUser.Text = this.cmbFangan.SelectText;
                    this.lbUser.Tag = this.cmbFangan.SelectValue;
                    try
                    {
                        // When ISPOINT is "0" and a plan other than "0" is chosen, the member
                        // fields are reset and btnFind is disabled. In every other case btnFind is
                        // enabled.
                        if (ParamInfo.ISPOINT == "0")
                        {
                            if (this.lbUser.Tag.ToString() != "0")
                            {
                                this.txtDisCount.Text = "";
                                this.txtDisCount.Tag = "";
                                this.txtPoint.Text = "0.0";
                                this.txtName.Text = "";
                                this.btnFind.Enabled = false;
                            }
                            else
                            {
                                this.btnFind.Enabled = true;
                            }
                        }
                        else
                        {
                            this.btnFind.Enabled = true;
                        }
                        // CheckDosCoutInfo runs after lbUser.Tag holds the new selection.
                        this.CheckDosCoutInfo();
                    }
                    catch (Exception exception)
                    {
                        throw exception;
                    }
                }
            }
        }

        private void CheckOutST_FormClosed(object sender, FormClosedEventArgs e)
        {
            // When KEXIAN is not "0", the customer display is switched to change mode and shows
            // txtPriceL on close.
            if (ParamInfo.KEXIAN != "0")
            {
                this.disliay.DispiayType = CustomerDispiayType.Change;
                this.disliay.DisplayData(this.txtPriceL.Text);
            }
        }

        /// <summary>
        /// Releases the designer components before the base form disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
