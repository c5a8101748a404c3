/*
 * Handles the stock deduction, bill printing and closing steps of a checkout form. SetStockInfo
 * subtracts a signed quantity from an item's stock at one place, then subtracts the scaled
 * quantity for each component listed for that item in TBMenuGoods. PrintTag builds report
 * parameters from the form's amount boxes, works out the amount still due, and fills a CheckOut
 * table from the consumption grid by BuyFlag. It then passes both to PrintCheckOutTag;
 * btnPrint_Click calls it and shows any error. On close, the customer display shows txtPriceL when
 * KEXIAN is not "0".
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Media;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using Microsoft.Reporting.WinForms;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutS : BaseForm
    {
        /// <summary>
        /// 库存
        /// </summary>
        /// <param name="menuID"></param>
        /// <param name="count"></param>
        /// <param name="flag"></param>
        private void SetStockInfo(string menuID, decimal count, int flag,int isStock,string placeId)
        {
            // Errors are shown in a message box and not rethrown, so a failure here does not stop
            // the caller, and updates already run stay applied.
            try
            {
                //修改对应的商品的库存
                if (isStock == 1)
                {
                    // Only items whose isStock is 1 change their own stock row at the given
                    // placeId; components are handled below either way.
                    SQLiteParameter[] param = new SQLiteParameter[3];
                    param[0] = new SQLiteParameter("@PlaceID", placeId);
                    param[1] = new SQLiteParameter("@MenuID", menuID);
                    // The amount is count times flag, so the sign of flag decides the direction:
                    // count 2 with flag 1 subtracts 2.00, while flag -1 adds 2.00 back.
                    param[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));
                    sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);
                }
                //修改对应商品的套餐内商品的库存
                sql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID='" + (menuID ?? "").Replace("'", "''") + "'";
                // IsStock and PlaceID come from TBMenuList for each component GoodsID; quotes in
                // menuID are doubled, and a null menuID is treated as an empty string.
                DataTable dtStock = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // When the item has no component rows, only the step above runs.
                for (int i = 0; i < dtStock.Rows.Count; i++)
                {
                    if (dtStock.Rows[i]["IsStock"].ToString() == "1")
                    {
                        // PlaceID may hold several places separated by commas; an empty value
                        // splits into one empty entry, which is then used as is.
                        string[] places = dtStock.Rows[i]["PlaceID"].ToString().Split(',');
                        if (places.Length > 1)
                        {
                            // A component listed at more than one place takes its stock from
                            // ParamInfo.PLACE_ID, and the placeId argument is overwritten for the
                            // rest of the loop.
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = places[0];
                        }

                        SQLiteParameter[] param = new SQLiteParameter[3];
                        param[0] = new SQLiteParameter("@PlaceID", placeId);
                        param[1] = new SQLiteParameter("@MenuID", dtStock.Rows[i]["GoodsID"].ToString());
                        // Each component is scaled by its Nums: Nums 3, count 2, flag 1 subtracts
                        // 6.00 from that component.
                        param[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dtStock.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));
                        sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }
        /// <summary>
        /// 打印账单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Any error from building or printing the bill, including text boxes that do not parse
            // as decimals, ends up in the message shown here.
            try
            {
                PrintTag();
            }
            catch (Exception err)
            {
                this.ShowMessge(1, err.Message);
            }
        }
        /// <summary>
        /// 打印标签
        /// </summary>
        private void PrintTag()
        {
            try
            {
                // Seven parameters feed the report; PriceA is always sent as an empty string.
                ReportParameter[] param = new ReportParameter[7];
                param[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                param[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                param[2] = new ReportParameter("PriceA", "");
                //组合打印消费内容
                string UserMessage = "";
                // The amount due starts from txtPriceY, and each payment or discount box above
                // zero is subtracted: with txtPriceY 100, card 30 and coupon 10, the due line
                // reads 60.0.
                decimal UsePrice = Convert.ToDecimal(txtPriceY.Text);
                UserMessage = UserMessage + "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum-spend line appears only when the total is below the minimum.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    UserMessage = UserMessage + "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtDeposit.Text) > 0)
                {
                    UserMessage = UserMessage + "押金 金 额：" + txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    UserMessage = UserMessage + "服  务  费：" + txtService.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    // The discount label depends on the selected discount value being "0" and on
                    // whether txtName.Tag is empty; either lookup throws if the value or tag is
                    // null.
                    if (cmbDisCount.SelectedValue.ToString() == "0")
                    {
                        UserMessage = UserMessage + "会员卡打折：" + txtSale.Text + "\r\n";
                    }
                    else if (txtName.Tag.ToString().Trim() == "")
                    {
                        UserMessage = UserMessage + "方案 打 折：" + txtSale.Text + "\r\n";
                    }
                    else
                    {
                        UserMessage = UserMessage + "打折方案/会员卡打折：" + txtSale.Text + "\r\n";
                    }
                }
                if (Convert.ToDecimal(txtCard.Text) > 0)
                {
                    UserMessage = UserMessage + "存储卡支付：" + txtCard.Text + "\r\n";
                    UsePrice -= Convert.ToDecimal(txtCard.Text);
                }
                if (Convert.ToDecimal(txtCoupon.Text) > 0)
                {
                    UserMessage = UserMessage + "代金卷卡支付：" + txtCoupon.Text + "\r\n";
                    UsePrice -= Convert.ToDecimal(txtCoupon.Text);
                }
                if (Convert.ToDecimal(txtBank.Text) > 0)
                {
                    UserMessage = UserMessage + "银行卡支付：" + txtBank.Text + "\r\n";
                    UsePrice -= Convert.ToDecimal(txtBank.Text);
                }
                if (Convert.ToDecimal(txtGua.Text) > 0)
                {
                    UserMessage = UserMessage + "单位 挂 账：" + txtGua.Text + "\r\n";
                    UsePrice -= Convert.ToDecimal(txtGua.Text);
                }
                if (Convert.ToDecimal(txtSy.Text) > 0)
                {
                    UserMessage = UserMessage + "任意 打 折：" + txtSy.Text + "\r\n";
                    UsePrice -= Convert.ToDecimal(txtSy.Text);
                }

                // The due amount is printed with one decimal, so 60.25 shows as 60.3.
                UserMessage = UserMessage + "应付 金 额：" + UsePrice.ToString("0.0") + "\r\n";
                param[3] = new ReportParameter("InType", UserMessage);
                param[4] = new ReportParameter("InUser", "操作员：" + ParamInfo.USER_NAME);
                param[5] = new ReportParameter("InTime", "打印时间：" + DateTime.Now.ToString());
                param[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                //循环菜名信息
                DsReport.CheckOutDataTable dtCheckOut = new DsReport.CheckOutDataTable();
                // BuyFlag 1 and 5 rows are priced, and 3 rows are always listed at zero. Rows with
                // 2 or 4 are listed at zero only when PRINTBACK is "0", and any other flag is left
                // off the bill.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow newRow;
                        newRow = dtCheckOut.NewRow();
                        newRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        newRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        // The line amount is unit price times count: 12.5 × 2 gives "25.0".
                        newRow["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        dtCheckOut.Rows.Add(newRow);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow newRow;
                            newRow = dtCheckOut.NewRow();
                            // Returned items are tagged with a suffix and carry no amount, so they
                            // do not add to the printed total.
                            newRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            newRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            newRow["PC"] = "0.0";
                            dtCheckOut.Rows.Add(newRow);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4") //转菜
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow newRow;
                            newRow = dtCheckOut.NewRow();
                            // Transferred items follow the same rule as returned ones and depend
                            // on the same PRINTBACK setting.
                            newRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            newRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            newRow["PC"] = "0.0";
                            dtCheckOut.Rows.Add(newRow);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow newRow;
                        newRow = dtCheckOut.NewRow();
                        // Gifted items are printed whatever PRINTBACK holds, with their price and
                        // count shown but a zero amount.
                        newRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        newRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        newRow["PC"] = "0.0";
                        dtCheckOut.Rows.Add(newRow);
                    }
                }
                this.PrintCheckOutTag(dtCheckOut, param);
            }
            catch (Exception err)
            {
                // The error goes back to btnPrint_Click, which shows the message.
                throw err;
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 窗口关闭时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckOutS_FormClosed(object sender, FormClosedEventArgs e)
        {
            // When the customer display is enabled, it switches to change mode and shows the
            // change amount from txtPriceL as the form closes.
            if (ParamInfo.KEXIAN != "0")
            {
                disliay.DispiayType = CustomerDispiayType.Change;
                disliay.DisplayData(txtPriceL.Text);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
