/*
 * Handles three checkout actions on the form: setting an arbitrary final price, checking a bill
 * out free, and printing the running bill. The arbitrary-price flow goes through three steps.
 * btnPrice_Click prefills the panel, the Enter-key handlers step from amount to memo to OK, and
 * btnOKDJ_Click checks the fields and passes the round-off difference to GetCheckOut. The free
 * checkout writes the bonus, consumption and check-in changes inside one SqlHelper transaction and
 * commits before printing any receipt. Every handler shares the field txt as the currently
 * highlighted input: each focus change paints the old box white, then reassigns txt and paints the
 * new box light yellow.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using Microsoft.Reporting.WinForms;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutAT : BaseForm
    {
        #region 任意定价
        /// <summary>
        /// Prefills the price panel with the amount still owed: txtPriceY minus txtCard, txtCoupon,
        /// txtBank, txtGua and txtSy, formatted to one decimal. For example, 100 minus 20 in
        /// txtCard and 30 in txtBank gives "50.0". Any text that is not a number makes
        /// Convert.ToDecimal throw, and the message box shows the error before the panel is made
        /// visible.
        /// </summary>
        private void btnPrice_Click(object sender, EventArgs e)
        {
            try
            {
                //任意定价
                txtYSDJ.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCard.Text)
                    - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtBank.Text) - Convert.ToDecimal(txtGua.Text)
                    - Convert.ToDecimal(txtSy.Text)).ToString("0.0");
                // The entered price starts at zero and the memo gets a default text, so only the
                // amount has to be typed before OK.
                txtJEDJ.Text = "0.0";
                txtMemoDJ.Text = "结账抹零";
                pnlDJ.Visible = true;
                txtJEDJ.Focus();
                // Selecting the whole text lets the first keystroke replace the prefilled value.
                txtJEDJ.Select(0, txtJEDJ.Text.Length);
                // The old box is reset before txt is reassigned; in the other order the old box
                // would stay yellow.
                txt.BackColor = System.Drawing.Color.White;
                txt = txtJEDJ;
                txt.BackColor = System.Drawing.Color.LightYellow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Enter (character 13) moves focus and highlight from the price box to the memo; other
        /// keys are left to the text box.
        /// </summary>
        private void txtJEDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                txtMemoDJ.Focus();
                txtMemoDJ.Select(0, txtMemoDJ.Text.Length);
                txt.BackColor = System.Drawing.Color.White;
                txt = txtMemoDJ;
                txt.BackColor = System.Drawing.Color.LightYellow;
            }
        }
        /// <summary>
        /// Enter in the memo moves focus to the OK button; txt is not reassigned, so the memo keeps
        /// its highlight.
        /// </summary>
        private void txtMemoDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKDJ.Select();
            }
        }
        /// <summary>
        /// Checks that amount and memo are not blank and returns focus and highlight to the first
        /// empty one. It then calls GetCheckOut with "1" and the prefilled due amount minus the
        /// entered price: 53.6 due with 50 entered passes 3.6. Only blankness is checked here, so
        /// text that is not a number throws in Convert.ToDecimal and reaches the message box.
        /// </summary>
        private void btnOKDJ_Click(object sender, EventArgs e)
        {
            try
            {
                //定价
                if (txtJEDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入任意定价金额！");
                    txtJEDJ.Focus();
                    txtJEDJ.Select(0, txtJEDJ.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtJEDJ;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                    return;
                }
                if (txtMemoDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入任意定价的备注信息！");
                    txtMemoDJ.Focus();
                    txtMemoDJ.Select(0, txtMemoDJ.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtMemoDJ;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                    return;
                }
                GetCheckOut("1", Convert.ToDecimal(txtYSDJ.Text) - Convert.ToDecimal(txtJEDJ.Text));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion 任意定价
        #region 免单结账
        /// <summary>
        /// Checks the bill out with nothing collected. In one transaction it records any waiter
        /// service bonus, sets the sale price of each grid row's consumption record to zero and
        /// updates the check-in record with settlement fields, business day and shift. After the
        /// commit it prints the receipt PRINTPAGE0 times, calls PrintCookTag and closes the form
        /// with DialogResult.OK.
        /// </summary>
        private void btnMian_Click(object sender, EventArgs e)
        {
            string strSQL = "";
            SQLiteParameter[] paras;
            DataTable dt;
            string strTime = "";

            try
            {
                // The memo is required before any database work, so an empty memo returns without
                // opening a transaction.
                if (txtMemo.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入免单结账的备注信息！");
                    txtMemo.Focus();
                    txtMemo.Select(0, txtMemo.Text.Length);
                    txt.BackColor = System.Drawing.Color.White;
                    txt = txtMemo;
                    txt.BackColor = System.Drawing.Color.LightYellow;
                    return;
                }
                // Everything from here to EndTransaction(true) commits as one unit: bonus row,
                // price zeroing and check-in update.
                SqlHelper.BeginTransaction();

                //计算报表数据
                DateTime dtTime = dMem.GetServerTime();
                // Filled by index up to p[32] and sent with the statement from
                // GetUpdateTBCheckInQuery; the order of the slots is the order in which they are
                // assigned below.
                SQLiteParameter[] p = new SQLiteParameter[33];
                p[0] = new SQLiteParameter("InputID", txtInputID.Text);
                p[1] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                p[2] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                p[3] = new SQLiteParameter("@Service", txtService.Text);
                //服务员提成
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    // The bonus row goes to the user stored on the check-in record; an empty or
                    // "0" value means no waiter, and no row is written.
                    strSQL = "select StrUserID from TBCheckIn where InputID=@InputID";
                    string strUserID = SqlHelper.ExecuteScalar(CommandType.Text, strSQL,
                        new SQLiteParameter[] { new SQLiteParameter("@InputID", txtInputID.Text) }).ToString();
                    if (strUserID == "")
                        strUserID = "0";
                    if (strUserID != "0")
                    {
                        paras = new SQLiteParameter[3];
                        paras[0] = new SQLiteParameter("@UserID", strUserID);
                        paras[1] = new SQLiteParameter("@InputID", txtInputID.Text);
                        paras[2] = new SQLiteParameter("@Service", txtService.Text);
                        strSQL = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, paras);
                    }
                }
                //计算数据
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    // The amount due is the larger of consumption and minimum charge, plus
                    // service: consumption 80, minimum 100 and service 10 give 110. Equal values
                    // take the else branch with the same result.
                    p[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                }
                else
                {
                    p[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                }
                // No card, coupon, credit or cash amount is taken in this checkout, so slots 5 to
                // 22 carry "0" or empty strings, with IsSettle and SettleType both "2".
                p[5] = new SQLiteParameter("@CardDisCount", "0");
                p[6] = new SQLiteParameter("@DisCountType", "");
                p[7] = new SQLiteParameter("@DisCountCard", "");
                p[8] = new SQLiteParameter("@PointCard", "");
                p[9] = new SQLiteParameter("@PointNum", "0");
                p[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                p[11] = new SQLiteParameter("@DJDisCount", "0");
                p[12] = new SQLiteParameter("@ReceivedCard", "0");
                p[13] = new SQLiteParameter("@MenberID", "");
                p[14] = new SQLiteParameter("@CardID", "");
                p[15] = new SQLiteParameter("@ReceivedTicket", "0");
                p[16] = new SQLiteParameter("@ReceivedIC", "0");
                p[17] = new SQLiteParameter("@ICCardNO", "");
                p[18] = new SQLiteParameter("@ReceivedCredit", "0");
                p[19] = new SQLiteParameter("@CompanyID", "");
                p[20] = new SQLiteParameter("@IsSettle", "2");
                p[21] = new SQLiteParameter("@SettleType", "2");
                p[22] = new SQLiteParameter("@ReceivedCash", "0");
                //餐厅数据
                decimal dec = 0;
                decimal dec1 = 0;
                // Over every grid row, sums CPrice×Counts into dec (SumCost) and MPrice×Counts
                // into dec1 (MPrice), and sets SPrice to 0 in TBConsumList for that row's InputID
                // and OrderNo. Rows of 12 × 2 and 5 × 1 in CPrice give dec 29.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    dec = dec + Convert.ToDecimal(gvConsum.Rows[i].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    dec1 = dec1 + Convert.ToDecimal(gvConsum.Rows[i].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);

                    strSQL = "UPDATE TBConsumList SET SPrice=0 WHERE InputID=@InputID AND  OrderNo=@OrderNo";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, new SQLiteParameter[] {
                        new SQLiteParameter("@InputID", Convert.ToString(gvConsum.Rows[i].Cells["InputID"].Value)),
                        new SQLiteParameter("@OrderNo", Convert.ToString(gvConsum.Rows[i].Cells["OrderNo"].Value)) });
                }

                p[23] = new SQLiteParameter("@SumCost", dec);
                p[24] = new SQLiteParameter("@MPrice", dec1);
                p[25] = new SQLiteParameter("@Memos", txtMemo.Text);
                // EndTime uses the server time read above, in 24-hour format.
                p[26] = new SQLiteParameter("@EndTime", dtTime.ToString("yyyy-MM-dd HH:mm:ss"));
                // The earliest shift start, stored as four-digit HHmm text, marks where a business
                // day begins.
                strSQL = "SELECT MIN(StartTime) FROM TBOrderList";
                // An empty result is taken to mean that no shift rows exist.
                strTime = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();
                // With no shifts defined, the calendar date of the server time is the business
                // day.
                if (strTime.Trim() == "")
                {
                    p[27] = new SQLiteParameter("@EndWorkTime", dtTime.ToString("yyyyMMdd"));
                }
                else
                {
                    // A checkout before the earliest start belongs to the previous business day:
                    // at 02:30 with earliest start "0800", 230 < 800 gives the previous date as
                    // yyyyMMdd.
                    if (Convert.ToInt32(dtTime.ToString("HHmm")) < Convert.ToInt32(strTime))
                    {
                        p[27] = new SQLiteParameter("@EndWorkTime", dtTime.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        p[27] = new SQLiteParameter("@EndWorkTime", dtTime.ToString("yyyyMMdd"));
                    }
                }
                p[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                p[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                p[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                // Shifts are read in start order, so each row's window ends at the next row's
                // start.
                strSQL = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                //次序号
                if (dt.Rows.Count == 0)
                {
                    // With no shift rows the shift id defaults to "1"; with a single row, that row
                    // takes every checkout.
                    p[31] = new SQLiteParameter("@EndOrderID", "1");
                }
                else if (dt.Rows.Count == 1)
                {
                    p[31] = new SQLiteParameter("@EndOrderID", dt.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    // Each HHmm start is turned into a DateTime on the checkout's date by
                    // splitting at position 2, so "1600" becomes 16:00:00 on that day, and the
                    // checkout time is tested against each row's window.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i == dt.Rows.Count - 1)
                        {
                            // The last shift wraps past midnight. Its window runs from its own
                            // start to the first shift's start on the next day, so times after
                            // midnight but before the first start also take it. With shifts
                            // starting at "0800", "1600" and "2200", a checkout at 23:30 falls
                            // from 22:00 today to 08:00 tomorrow, so it takes the last OrderID.
                            if ((Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") + dt.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":"
                                + dt.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtTime
                                && dtTime < Convert.ToDateTime(dtTime.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2)
                                + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                || dtTime < Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2)
                                + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                p[31] = new SQLiteParameter("@EndOrderID", dt.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            // A middle shift covers its own start up to, but not including, the
                            // next row's start on the same day. With starts "0800", "1600" and
                            // "2200", 15:59 takes the first OrderID and 16:00 takes the second.
                            if (Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") + dt.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":"
                                + dt.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtTime
                                && dtTime < Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") + dt.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":"
                                + dt.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                p[31] = new SQLiteParameter("@EndOrderID", dt.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                }
                //发票号
                if (txtInvoice.Text.Trim() == "")
                {
                    // A blank invoice field is stored as "0".
                    p[32] = new SQLiteParameter("Invoice", "0");
                }
                else
                {
                    p[32] = new SQLiteParameter("Invoice", txtInvoice.Text);
                }
                // The check-in update runs last, so the commit below includes it together with the
                // bonus and price changes.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), p);
                SqlHelper.EndTransaction(true);
                //打印请客卡
                ReportParameter[] rptList5 = new ReportParameter[7];
                rptList5[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                // PRINTNUMTYPE "0" prints the table number. Any other value prints characters 8 to
                // 11 of the bill id, so a twelve-character id ending in "0023" prints "0023". An
                // id shorter than twelve characters makes Substring throw.
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    rptList5[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    rptList5[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }
                rptList5[2] = new ReportParameter("PriceA", "");
                string strPirce5 = "";
                strPirce5 = strPirce5 + "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum-charge line appears only when consumption is below the minimum.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    strPirce5 = strPirce5 + "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    strPirce5 = strPirce5 + "服  务  费：" + txtService.Text + "\r\n";
                }
                // Due and free amounts are the same figure: the larger of consumption and minimum,
                // plus service, to one decimal. When the two are equal the else branch uses
                // consumption, which equals the minimum.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    strPirce5 = strPirce5 + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    strPirce5 = strPirce5 + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                else
                {
                    strPirce5 = strPirce5 + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    strPirce5 = strPirce5 + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                strPirce5 = strPirce5 + "免单 备 注：" + txtMemo.Text;
                rptList5[3] = new ReportParameter("InType", strPirce5);
                rptList5[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                rptList5[5] = new ReportParameter("InTime", "收银时间：" + dtTime.ToString());
                rptList5[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                // Receipt rows come from the grid by BuyFlag. "1" and "5" print SPrice×Counts and
                // their product. "2" and "4" print with a suffix and 0.0, only when PRINTBACK is
                // "0". "3" always prints with a suffix and 0.0. Rows with any other flag are left
                // out, and PrintTag applies the same rules.
                DsReport.CheckOutDataTable dtCheckOut1 = new DsReport.CheckOutDataTable();
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow dr = dtCheckOut1.NewRow();
                        dr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        dr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        dr["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        dtCheckOut1.Rows.Add(dr);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow dr = dtCheckOut1.NewRow();
                            dr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            dr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            dr["PC"] = "0.0";
                            dtCheckOut1.Rows.Add(dr);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow dr = dtCheckOut1.NewRow();
                            dr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            dr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            dr["PC"] = "0.0";
                            dtCheckOut1.Rows.Add(dr);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow dr = dtCheckOut1.NewRow();
                        dr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        dr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        dr["PC"] = "0.0";
                        dtCheckOut1.Rows.Add(dr);
                    }
                }
                // PRINTPAGE0 is read as a copy count: "0" prints nothing, and text that is not a
                // number throws.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                {
                    PrintCheckOutTag(dtCheckOut1, rptList5);
                }

                // The form closes with OK only when every print call returns; an exception leaves
                // it open and goes to the catch.
                PrintCookTag();
                DialogResult = DialogResult.OK;
                this.Close();

            }
            catch (Exception ex)
            {
                // Errors are shown to the cashier. One before the commit first undoes every write.
                SqlHelper.EndTransaction(false);
                ShowMessge(1, ex.Message);
            }

        }
        #endregion 免单结账
        #region 打印
        /*
         * 打印结账单
         * */
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Errors rethrown by PrintTag end up here and are shown to the user; nothing is
            // written to the database on this path.
            try
            {
                PrintTag();
            }
            catch (Exception ex)
            {
                ShowMessge(1, ex.Message);
            }
        }
        /// <summary>
        /// Builds and prints the bill while it is still unsettled, without touching the database.
        /// The amount due starts from txtPriceY and subtracts each of txtCard, txtCoupon, txtBank,
        /// txtGua and txtSy that is above zero, listing each one. The txtSale discount is listed
        /// but not subtracted. With 100 total, 20 on card and 10 as arbitrary discount, the bill
        /// shows 70.0 due.
        /// </summary>
        private void PrintTag()
        {
            try
            {
                ReportParameter[] rptList4 = new ReportParameter[7];
                rptList4[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    rptList4[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    rptList4[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }
                rptList4[2] = new ReportParameter("PriceA", "");
                string strPirce = "";
                decimal decPirce = Convert.ToDecimal(txtPriceY.Text);
                strPirce = strPirce + "消费 总 额：" + txtPrice.Text + "\r\n";
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    strPirce = strPirce + "最低 消 费：" + txtMin.Text + "\r\n";
                }
                // The deposit is listed when positive but never subtracted from the amount due.
                if (Convert.ToDecimal(txtDeposit.Text) > 0)
                {
                    strPirce = strPirce + "押金 金 额：" + txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    strPirce = strPirce + "服  务  费：" + txtService.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    // The discount label is chosen from two tags. lbUser.Tag "0" gives the
                    // member-card label. Otherwise an empty txtName.Tag gives the scheme label,
                    // and a filled one the combined label. A null Tag makes ToString throw.
                    if (lbUser.Tag.ToString() == "0")
                    {
                        strPirce = strPirce + "会员卡打折：" + txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (txtName.Tag.ToString().Trim() == "")
                            strPirce = strPirce + "方案 打 折：" + txtSale.Text + "\r\n";
                        else
                            strPirce = strPirce + "打折方案/会员卡打折：" + txtSale.Text + "\r\n";
                    }
                }
                if (Convert.ToDecimal(txtCard.Text) > 0)
                {
                    strPirce = strPirce + "存储卡支付：" + txtCard.Text + "\r\n";
                    decPirce = decPirce - Convert.ToDecimal(txtCard.Text);
                }
                if (Convert.ToDecimal(txtCoupon.Text) > 0)
                {
                    strPirce = strPirce + "代金卷卡支付：" + txtCoupon.Text + "\r\n";
                    decPirce = decPirce - Convert.ToDecimal(txtCoupon.Text);
                }
                if (Convert.ToDecimal(txtBank.Text) > 0)
                {
                    strPirce = strPirce + "银行卡支付：" + txtBank.Text + "\r\n";
                    decPirce = decPirce - Convert.ToDecimal(txtBank.Text);
                }
                if (Convert.ToDecimal(txtGua.Text) > 0)
                {
                    strPirce = strPirce + "单位 挂 账：" + txtGua.Text + "\r\n";
                    decPirce = decPirce - Convert.ToDecimal(txtGua.Text);
                }
                if (Convert.ToDecimal(txtSy.Text) > 0)
                {
                    strPirce = strPirce + "任意 打 折：" + txtSy.Text + "\r\n";
                    decPirce = decPirce - Convert.ToDecimal(txtSy.Text);
                }
                // The running amount is formatted to one decimal, so 70 prints as "70.0".
                strPirce = strPirce + "应付 金 额：" + decPirce.ToString("0.0") + "\r\n";
                rptList4[3] = new ReportParameter("InType", strPirce);
                rptList4[4] = new ReportParameter("InUser", "操作员：" + ParamInfo.USER_NAME);
                // Unlike the free-checkout receipt, this time comes from the local clock, not the
                // server.
                rptList4[5] = new ReportParameter("InTime", "打印时间：" + DateTime.Now.ToString());
                rptList4[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                DsReport.CheckOutDataTable dtCheckOut = new DsReport.CheckOutDataTable();
                // Same row rules as the free-checkout receipt, keyed on BuyFlag and PRINTBACK.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow dr = dtCheckOut.NewRow();
                        dr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        dr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        dr["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        dtCheckOut.Rows.Add(dr);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow dr = dtCheckOut.NewRow();
                            dr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            dr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            dr["PC"] = "0.0";
                            dtCheckOut.Rows.Add(dr);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow dr = dtCheckOut.NewRow();
                            dr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            dr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            dr["PC"] = "0.0";
                            dtCheckOut.Rows.Add(dr);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow dr = dtCheckOut.NewRow();
                        dr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        dr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        dr["PC"] = "0.0";
                        dtCheckOut.Rows.Add(dr);
                    }
                }

                // Printed once through PrintConsumListTag, while the free-checkout receipt goes
                // through PrintCheckOutTag.
                PrintConsumListTag(dtCheckOut, rptList4);

            }
            catch (Exception ex)
            {
                // Passes the error up to btnPrint_Click, which shows it.
                throw ex;
            }
        }
        #endregion
    }
}
