/*
 * Runs three checkout actions on this form: a round-off panel, a free-of-charge settlement and a
 * bill preview print. The round-off path is btnPrice_Click, which fills and shows pnlDJ. The Enter
 * key then moves focus from the amount box to the memo box to the OK button, and btnOKDJ_Click
 * validates the panel and passes a difference to GetCheckOut. The free-of-charge path writes the
 * bill inside one SqlHelper transaction, commits it, and then builds and prints receipts from the
 * same text boxes and gvConsum rows. All amounts are parsed from text boxes with
 * Convert.ToDecimal, so non-numeric text raises an exception that the surrounding catch shows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using Microsoft.Reporting.WinForms;
using System.Data.SQLite;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutA : BaseForm
    {
        /// <summary>
        /// The single member is cast to int (0) for every ShowMessge call in this file.
        /// </summary>
        enum MsgState { 系统 }
        /// <summary>
        /// 抹零结账，产生定价金额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrice_Click(object sender, EventArgs e)
        {
            // Convert.ToDecimal throws on empty or non-numeric text in any payment box, and the
            // catch shows that message instead of opening the panel.
            try
            {
                // The remaining amount is the original price minus every payment already entered,
                // whatever its sign. For example, 200 - 50 card - 0 - 30 bank - 0 - 0 gives 120.0.
                txtYSDJ.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCard.Text) - Convert.ToDecimal(txtCoupon.Text)
                    - Convert.ToDecimal(txtBank.Text) - Convert.ToDecimal(txtGua.Text) - Convert.ToDecimal(txtSy.Text)).ToString("0.0");
                // The panel starts with a zero amount and a default memo, so both validation
                // checks in btnOKDJ_Click pass unless the user clears a box.
                txtJEDJ.Text = "0.0";
                txtMemoDJ.Text = "结账抹零";
                pnlDJ.Visible = true;
                txtJEDJ.Focus();
                // The whole amount is selected so that typing replaces the default "0.0" instead
                // of appending to it.
                txtJEDJ.Select(0, txtJEDJ.Text.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 到下个控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtJEDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is the Enter key. Other keys are left to the text box as normal input.
            if (e.KeyChar == 13)
            {
                txtMemoDJ.Focus();
            }
        }

        /// <summary>
        /// 到下个控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtMemoDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                // Select moves focus to the button without clicking it, so a further Enter or
                // click is needed to confirm.
                btnOKDJ.Select();
            }
        }

        /// <summary>
        /// 抹零确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOKDJ_Click(object sender, EventArgs e)
        {
            try
            {
                // Only blank text is rejected here. Non-numeric text gets past this check and
                // fails in Convert.ToDecimal below, where the catch reports it.
                if (txtJEDJ.Text.Trim() == "")
                {
                    ShowMessge((int)MsgState.系统, "请正确输入任意定价金额！");
                    txtJEDJ.Focus();
                    return;
                }
                if (txtMemoDJ.Text.Trim() == "")
                {
                    ShowMessge((int)MsgState.系统, "请输入任意定价的备注信息！");
                    txtMemoDJ.Focus();
                    return;
                }
                // The second argument is the remaining amount minus the entered amount. For
                // example, 128.5 remaining with 128 entered passes 0.5.
                GetCheckOut("1", Convert.ToDecimal(txtYSDJ.Text) - Convert.ToDecimal(txtJEDJ.Text));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 免单结账处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMian_Click(object sender, EventArgs e)
        {
            // strSql is declared outside the try so that every statement in this method can reuse
            // it.
            string strSql = "";
            try
            {
                //检查备注
                if (txtMemo.Text.Trim() == "")
                {
                    ShowMessge((int)MsgState.系统, "请输入免单结账的备注信息！");
                    txtMemo.Focus();
                    return;
                }
                // Every database write below, up to EndTransaction(true), belongs to this
                // transaction. Any exception before the commit reaches the catch, which ends the
                // transaction with false.
                SqlHelper.BeginTransaction();
                #region 计算数据的初始化
                //收银时间
                DateTime newTime = d.GetServerTime();
                //设置参数
                SQLiteParameter[] param = new SQLiteParameter[33];
                // The 33 slots are filled by index and passed together to the update returned by
                // GetUpdateTBCheckInQuery. Each slot from 0 to 32 is assigned before that call, so
                // the indexes must stay in step with that query.
                param[0] = new SQLiteParameter("InputID", txtInputID.Text);//账单流水号                
                param[1] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);//消费总额
                param[2] = new SQLiteParameter("@BaseConsume", txtMin.Text);//最低消费
                param[3] = new SQLiteParameter("@Service", txtService.Text);//服务费
                //服务小费数据计入
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    // The waiter bonus row is written only when the service charge is positive and
                    // the check-in row holds a non-empty, non-"0" StrUserID.
                    string wuQuery = "select StrUserID from TBCheckIn where InputID=@InputID";
                    string wuid = SqlHelper.ExecuteScalar(CommandType.Text, wuQuery,
                        new SQLiteParameter[] { new SQLiteParameter("@InputID", txtInputID.Text) }).ToString();
                    // An empty result is mapped to "0" so that the single check below covers both
                    // the "no waiter" and "zero" cases.
                    if (wuid == "")
                    {
                        wuid = "0";
                    }
                    if (wuid != "0")
                    {
                        SQLiteParameter[] wu = new SQLiteParameter[3];
                        wu[0] = new SQLiteParameter("@UserID", wuid);
                        wu[1] = new SQLiteParameter("@InputID", txtInputID.Text);
                        wu[2] = new SQLiteParameter("@Service", txtService.Text);
                        strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)" +
                        "VALUES(@UserID,@InputID,@Service)";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, wu);
                    }
                }
                // The amount due is the larger of consumption and minimum spend, plus service. For
                // example, 80 spent with a 100 minimum and 10 service gives 110. When consumption
                // equals the minimum, the else branch gives the same figure.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    param[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));//应付总额
                }
                else
                {
                    param[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));//应付总额
                }
                // Every discount and payment slot is zero or empty because a free bill collects
                // nothing through any payment method.
                param[5] = new SQLiteParameter("@CardDisCount", "0");//卡打折金额
                param[6] = new SQLiteParameter("@DisCountType", "");//方案打折方式
                param[7] = new SQLiteParameter("@DisCountCard", "");//方案打折卡号
                param[8] = new SQLiteParameter("@PointCard", "");//积分抵扣卡号
                param[9] = new SQLiteParameter("@PointNum", "0");//积分抵扣卡余额
                param[10] = new SQLiteParameter("@SuiyiDisCount", "0");//随意打折金额
                param[11] = new SQLiteParameter("@DJDisCount", "0");//定价金额
                param[12] = new SQLiteParameter("@ReceivedCard", "0");//存储卡支付
                param[13] = new SQLiteParameter("@MenberID", "");//存储卡会员ID
                param[14] = new SQLiteParameter("@CardID", "");//存储卡卡ID
                param[15] = new SQLiteParameter("@ReceivedTicket", "0");//代金卷支付
                param[16] = new SQLiteParameter("@ReceivedIC", "0");//IC卡支付
                param[17] = new SQLiteParameter("@ICCardNO", "");//代金卷支付时扣取代金卷卡号
                param[18] = new SQLiteParameter("@ReceivedCredit", "0");//挂账支付
                param[19] = new SQLiteParameter("@CompanyID", "");//单位ID
                param[20] = new SQLiteParameter("@IsSettle", "2");//是否会员结算
                param[21] = new SQLiteParameter("@SettleType", "2");//结算方式
                param[22] = new SQLiteParameter("@ReceivedCash", "0");//银行卡支付
                // Both totals are quantity-weighted sums over all grid rows, whatever their
                // BuyFlag. For example, a row with CPrice 12 and Counts 3 adds 36 to SumCost.
                decimal SumCost = 0;//毛利额
                decimal SumMemberCost = 0;//会员价毛利额
                //遍历数据获取该账单应付账款
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    SumCost += Convert.ToDecimal(gvConsum.Rows[i].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    SumMemberCost += Convert.ToDecimal(gvConsum.Rows[i].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    //免单结账清空所有单价
                    strSql = "UPDATE TBConsumList SET SPrice=0 WHERE InputID=@InputID AND  OrderNo=@OrderNo";
                    // Each grid row's database record, matched by InputID and OrderNo, gets SPrice
                    // set to 0. The grid cells themselves are not changed here, so the receipt
                    // below still prints the grid's prices.
                    SQLiteParameter[] up = new SQLiteParameter[2];
                    up[0] = new SQLiteParameter("@InputID", Convert.ToString(gvConsum.Rows[i].Cells["InputID"].Value));
                    up[1] = new SQLiteParameter("@OrderNo", Convert.ToString(gvConsum.Rows[i].Cells["OrderNo"].Value));
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, up);
                }
                param[23] = new SQLiteParameter("@SumCost", SumCost);//毛利额
                param[24] = new SQLiteParameter("@MPrice", SumMemberCost);//会员价毛利额                
                param[25] = new SQLiteParameter("@Memos", txtMemo.Text);//备注信息
                param[26] = new SQLiteParameter("@EndTime", newTime.ToString("yyyy-MM-dd HH:mm:ss"));//结账时间
                //订单表中最早开始时间
                string strTime;
                // StartTime is read as an "HHmm" text value. MIN gives the earliest start, which
                // marks where a working day begins.
                strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                strTime = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                // An empty result, for example when TBOrderList has no rows, falls back to the
                // calendar date of the server time.
                if (strTime.Trim() == "")
                {
                    param[27] = new SQLiteParameter("@EndWorkTime", newTime.ToString("yyyyMMdd"));//工作日期
                }
                else
                {
                    // A checkout before the earliest start time is counted in the previous working
                    // day. For example, with an earliest start of "0900", a close at 02:30 gives
                    // 230 < 900, so yesterday's date is used.
                    if (Convert.ToInt32(newTime.ToString("HHmm")) < Convert.ToInt32(strTime))
                    {
                        param[27] = new SQLiteParameter("@EndWorkTime", newTime.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        param[27] = new SQLiteParameter("@EndWorkTime", newTime.ToString("yyyyMMdd"));//工作日期
                    }
                }
                param[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);//结账员工
                param[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);//结账营业点
                param[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);//结账收银台
                //读取所有订单时间，根据当前时间判断结账订单
                strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                // Rows are sorted by StartTime, so each row's span runs from its own start up to
                // the next row's start.
                DataTable dtOrder = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // With no rows, the order ID defaults to "1".
                if (dtOrder.Rows.Count == 0)
                {
                    param[31] = new SQLiteParameter("@EndOrderID", "1");
                }
                else if (dtOrder.Rows.Count == 1)
                {
                    // A single row covers the whole day, so its ID is used without any time
                    // comparison.
                    param[31] = new SQLiteParameter("@EndOrderID", dtOrder.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int i = 0; i < dtOrder.Rows.Count; i++)
                    {
                        if (i == dtOrder.Rows.Count - 1)
                        {
                            // The date part comes from newTime, so a close at 03:00, before
                            // today's first order start, belongs to the last order's span that
                            // began the previous day.
                            if ((Convert.ToDateTime(newTime.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":"
                                + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= newTime
                                && newTime < Convert.ToDateTime(newTime.AddDays(1).ToString("yyyy-MM-dd ")
                                + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                || newTime < Convert.ToDateTime(newTime.ToString("yyyy-MM-dd ")
                                + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                param[31] = new SQLiteParameter("@EndOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            // For a row that is not the last, its span runs from its start today
                            // up to the next row's start today. For example, with starts 0600,
                            // 1100 and 1700, a close at 12:30 matches the row for 1100.
                            if (Convert.ToDateTime(newTime.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":"
                            + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= newTime
                            && newTime < Convert.ToDateTime(newTime.ToString("yyyy-MM-dd ")
                            + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                param[31] = new SQLiteParameter("@EndOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                }
                //判断是否需要开发票
                if (txtInvoice.Text.Trim() == "")
                {
                    // A blank invoice box is stored as "0".
                    param[32] = new SQLiteParameter("Invoice", "0");
                }
                else
                {
                    param[32] = new SQLiteParameter("Invoice", txtInvoice.Text);
                }
                //结账操作
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), param);
                // The bill is committed here, before any receipt is built or printed.
                SqlHelper.EndTransaction(true);
                #endregion
                #region 打印免单结账小票
                // These seven named parameters feed the receipt report. The same names are built
                // again in PrintTag for the preview.
                ReportParameter[] reportParam = new ReportParameter[7];
                reportParam[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                // PRINTNUMTYPE "0" prints the table number. Any other value prints four characters
                // of the bill ID starting at index 8, so the bill ID must be at least 12
                // characters long.
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    reportParam[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    reportParam[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }
                reportParam[2] = new ReportParameter("PriceA", "");
                string InType = "";
                InType += "消费 总 额：" + txtPrice.Text + "\r\n";
                //如果消费金额小于最低消费打印最低消费
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    //总消费为最低消费
                    InType += "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    //计算服务费
                    InType += "服  务  费：" + txtService.Text + "\r\n";
                }
                //如果最低消费大于总消费
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    // Payable and waived amounts are printed as the same figure, which is the
                    // larger of consumption and minimum spend, plus service. For example, 80 spent
                    // with a 100 minimum and 10 service prints 110.0 twice.
                    InType += "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    InType += "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                else
                {
                    InType += "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    InType += "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                InType += "免单 备 注：" + txtMemo.Text;
                reportParam[3] = new ReportParameter("InType", InType);
                reportParam[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                reportParam[5] = new ReportParameter("InTime", "收银时间：" + newTime.ToString());
                reportParam[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                //获取订单信息流水线
                DsReport.CheckOutDataTable newTest = new DsReport.CheckOutDataTable();
                // Rows with BuyFlag 1 or 5 print their grid price times quantity. Flags 2 and 4
                // print at 0.0 only when PRINTBACK is "0". Flag 3 always prints at 0.0. Rows with
                // any other flag are left off the receipt.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if ((gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1") || (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5"))
                    {
                        DataRow r = newTest.NewRow();
                        r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        // The line total is SPrice times Counts from the grid, formatted to one
                        // decimal place. For example, 12.5 × 2 gives "25.0".
                        r["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        newTest.Rows.Add(r);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        // Returned items, marked 退, appear only when PRINTBACK is "0", and their
                        // line total is fixed at "0.0" whatever the price.
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow r = newTest.NewRow();
                            r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            r["PC"] = "0.0";
                            newTest.Rows.Add(r);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow r = newTest.NewRow();
                            r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            r["PC"] = "0.0";
                            newTest.Rows.Add(r);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        // Items with BuyFlag 3, marked 增, print at zero whatever PRINTBACK holds.
                        DataRow r = newTest.NewRow();
                        r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        r["PC"] = "0.0";
                        newTest.Rows.Add(r);
                    }
                }
                //打印帐单小票
                for (int i = 0; i < (Convert.ToInt32(ParamInfo.PRINTPAGE0)); i++)
                {
                    // The same table and parameters are printed once for each copy set in
                    // PRINTPAGE0. A value of 0 prints no receipt.
                    PrintCheckOutTag(newTest, reportParam);
                }
                //打印厨单
                PrintCookTag();
                // Setting DialogResult to OK tells the caller the bill was settled before the form
                // closes.
                DialogResult = DialogResult.OK;
                Close();
                #endregion
            }
            catch (Exception ex)
            {
                SqlHelper.EndTransaction(false);
                ShowMessge((int)MsgState.系统, ex.Message);
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors thrown by PrintTag, including parse failures, are shown here, and the
                // form stays open.
                PrintTag();
            }
            catch (Exception ex)
            {
                ShowMessge((int)MsgState.系统, ex.Message);
            }
        }

        /// <summary>
        /// 账单打印
        /// </summary>
        private void PrintTag()
        {
            #region 打印
            try
            {
                //获取流水线
                ReportParameter[] param = new ReportParameter[7];
                param[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    param[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    // Uses the same four characters of the bill ID from index 8 as the free-bill
                    // receipt, so the same length requirement applies.
                    param[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }
                param[2] = new ReportParameter("PriceA", "");
                string InType = "";
                // PriceD starts from the original price and loses each payment only when that
                // payment is positive. For example, 200 with 50 card and 30 bank gives 120.0.
                // btnPrice_Click subtracts these values whatever their sign.
                decimal PriceD = Convert.ToDecimal(txtPriceY.Text);
                InType += "消费 总 额：" + txtPrice.Text + "\r\n";
                //如果消费金额小于最低消费打印最低消费
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    InType += "最低 消 费：" + txtMin.Text + "\r\n";
                }
                //押金金额大于0
                if (Convert.ToDecimal(txtDeposit.Text) > 0)
                {
                    InType += "押金 金 额：" + txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    InType += "服  务  费：" + txtService.Text + "\r\n";
                }
                // The discount is only listed on the bill. It is not subtracted from PriceD.
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    // A selected discount value of "0" labels the line as a member card discount.
                    // Otherwise the label depends on whether txtName.Tag is blank.
                    if (cmbDisCount.SelectedValue.ToString() == "0")
                    {
                        InType += "会员卡打折：" + txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (txtName.Tag.ToString().Trim() == "")
                        {
                            InType += "方案 打 折：" + txtSale.Text + "\r\n";
                        }
                        else
                        {
                            InType += "打折方案/会员卡打折：" + txtSale.Text + "\r\n";
                        }
                    }
                }
                if (Convert.ToDecimal(txtCard.Text) > 0)
                {
                    InType += "存储卡支付：" + txtCard.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtCard.Text);
                }
                if (Convert.ToDecimal(txtCoupon.Text) > 0)
                {
                    InType += "代金卷卡支付：" + txtCoupon.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtCoupon.Text);
                }
                if (Convert.ToDecimal(txtBank.Text) > 0)
                {
                    InType += "银行卡支付：" + txtBank.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtBank.Text);
                }
                if (Convert.ToDecimal(txtGua.Text) > 0)
                {
                    InType += "单位 挂 账：" + txtGua.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtGua.Text);
                }
                if (Convert.ToDecimal(txtSy.Text) > 0)
                {
                    InType += "任意 打 折：" + txtSy.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtSy.Text);
                }
                // The printed amount due is the original price minus the positive payments counted
                // above.
                InType += "应付 金 额：" + PriceD.ToString("0.0") + "\r\n";
                param[3] = new ReportParameter("InType", InType);
                param[4] = new ReportParameter("InUser", "操作员：" + ParamInfo.USER_NAME);
                // The print time comes from the local clock, whereas the free-bill receipt uses
                // the server time from d.GetServerTime().
                param[5] = new ReportParameter("InTime", "打印时间：" + System.DateTime.Now.ToString());
                param[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                //获取订单信息流水线
                DsReport.CheckOutDataTable newTest = new DsReport.CheckOutDataTable();
                // Item rows are built with the same BuyFlag and PRINTBACK rules as the free-bill
                // receipt.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if ((gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1") || (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5"))
                    {
                        DataRow r = newTest.NewRow();
                        r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        r["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        newTest.Rows.Add(r);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow r = newTest.NewRow();
                            r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            r["PC"] = "0.0";
                            newTest.Rows.Add(r);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow r = newTest.NewRow();
                            r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            r["PC"] = "0.0";
                            newTest.Rows.Add(r);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow r = newTest.NewRow();
                        r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        r["PC"] = "0.0";
                        newTest.Rows.Add(r);
                    }
                }
                // The preview prints once through PrintConsumListTag. No database write happens on
                // this path.
                PrintConsumListTag(newTest, param);
            }
            catch (Exception ex)
            {
                // Exceptions are rethrown to the caller, btnPrint_Click, which shows the message.
                throw ex;
            }
            #endregion
        }
    }
}
