/*
 * Saves the dishes newly added to a table as one new TBCheckIn record, then reloads the form.
 * AddConsums totals the pending rows of dtConsum and the grid. It then derives a daily InputID, a
 * business day and a shift, and fills a 45-slot SQLite parameter array for the insert from
 * GetInserTBCheckInQuery. When ParamInfo.ISDIRECTLY is "0", the record takes a default discount
 * scheme and rounding, and its payable amount becomes ReceivedCash and is deducted from the table
 * deposit, with an optional printed receipt. Otherwise a record with zero amounts is written. Both
 * paths pass the new InputID to a menu insert and set the table's state to 2 before the form's
 * lists are rebuilt.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Data.Sql;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;
namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 增加菜品页
    /// </summary>
    public partial class AddConsumA : BaseForm
    {

        /// <summary>
        /// Takes no arguments and reads all its input from form state: SHOW_FLAG, the grid
        /// gvConsum, its backing table dtConsum, id_, txtMan, txtYajin, txtTable, txtID and several
        /// ParamInfo settings. The database writes run one after another, and errors reach the user
        /// only as a message box.
        /// </summary>
        private void AddConsums()
        {
            try
            {
                // Slots are positional and all 45 are filled before each insert. Later steps read
                // back slots 0, 6, 10, 17 and 34, so those must be assigned before they are
                // reused.
                SQLiteParameter[] parameters = new SQLiteParameter[45];
                // One server timestamp drives the InputID date prefix, the start and end times,
                // the business day and the shift, so all of them agree with each other.
                DateTime time = d.GetServerTime();
                string str = "";
                int i = 0;
                decimal sum = 0;
                // A SHOW_FLAG of 1 and an empty grid both stop with the same warning before
                // anything is read or written.
                if (SHOW_FLAG == 1)
                {
                    MessageBox.Show("未发现新增的菜品信息！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (gvConsum.Rows.Count == 0)
                {
                    MessageBox.Show("未发现新增的菜品信息！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                decimal SumCost = 0;
                decimal MPrice = 0;
                // Walks dtConsum by index but reads Price from the grid row with the same index,
                // so the grid must show exactly dtConsum's rows in the same order. SumCost and
                // MPrice weight CPrice and MPrice by Counts, while sum adds the grid's Price as
                // given. Example: CPrice 5 with Counts 3 adds 15 to SumCost.
                for (int j = 0; j < dtConsum.Rows.Count; j++)
                {
                    SumCost += Convert.ToDecimal(dtConsum.Rows[j]["CPrice"]) * Convert.ToDecimal(dtConsum.Rows[j]["Counts"]);
                    MPrice += Convert.ToDecimal(dtConsum.Rows[j]["MPrice"]) * Convert.ToDecimal(dtConsum.Rows[j]["Counts"]);
                    sum += Convert.ToDecimal(gvConsum.Rows[j].Cells["Price"].Value);

                }
                // Direct branch: the record is written with settlement amounts, and the deposit,
                // receipt and table amount are updated.
                if (ParamInfo.ISDIRECTLY == "0")
                {
                    // Finds today's highest InputID. IDs are the 8-digit server date followed by a
                    // 4-digit sequence.
                    sql = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + time.ToString("yyyyMMdd") + "'";
                    str = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                    decimal sTotal = 0;
                    // An empty result starts today's sequence at 0001. Otherwise characters 8 to
                    // 11 of the maximum are parsed and incremented, so a maximum ending in 0007
                    // yields a new ID ending in 0008.
                    if (str == "")
                    {
                        parameters[0] = new SQLiteParameter("@InputID", time.ToString("yyyyMMdd") + "0001");
                    }
                    else
                    {
                        parameters[0] = new SQLiteParameter("@InputID", time.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(str.Substring(8, 4)) + 1).ToString("0000"));
                    }
                    // str keeps the new InputID for the menu insert and the receipt, while sql is
                    // reused for later queries.
                    str = parameters[0].Value.ToString();
                    parameters[1] = new SQLiteParameter("@CheckInFlag", "0");
                    parameters[2] = new SQLiteParameter("@TableID", id_);
                    // A blank guest count is stored as 1. Any other text is passed through as
                    // typed.
                    if (txtMan.Text.Trim() == "")
                    {
                        parameters[3] = new SQLiteParameter("@GuestCount", "1");
                    }
                    else
                    {
                        parameters[3] = new SQLiteParameter("@GuestCount", txtMan.Text);
                    }
                    parameters[4] = new SQLiteParameter("@GuestName", "");
                    parameters[5] = new SQLiteParameter("@StrTime", time.ToString("yyyy-MM-dd HH:mm:ss"));
                    // The earliest shift start, held as HHmm text, marks when a business day
                    // begins.
                    sql = "SELECT MIN(StartTime) FROM TBOrderList";
                    string strMinTime = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                    if (strMinTime.Trim() == "")
                    {
                        parameters[6] = new SQLiteParameter("@StrWorkTime", time.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        // Times before that start belong to the previous business day. With an
                        // earliest start of 0600, a server time of 02:30 gives 230 < 600, so the
                        // prior date is used.
                        if (Convert.ToInt32(time.ToString("HHmm")) < Convert.ToInt32(strMinTime))
                        {
                            parameters[6] = new SQLiteParameter("@StrWorkTime", time.AddDays(-1).ToString("yyyyMMdd"));
                        }
                        else
                        {
                            parameters[6] = new SQLiteParameter("@StrWorkTime", time.ToString("yyyyMMdd"));
                        }
                    }
                    parameters[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                    parameters[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                    parameters[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);
                    sql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    // With no shifts configured the shift is "1". A single shift is used whatever
                    // the time.
                    if (dt.Rows.Count == 0)
                    {
                        parameters[10] = new SQLiteParameter("@StrOrderID", "1");
                    }
                    else if (dt.Rows.Count == 1)
                    {
                        parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[0]["OrderID"].ToString());
                    }
                    else
                    {
                        // Each shift's window runs from its own start today to the next shift's
                        // start on the following day. The last shift wraps round to the first one.
                        // Windows can overlap, and the loop does not stop, so the last matching
                        // shift in StartTime order wins. A time before every start today falls
                        // to the last shift.
                        parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[dt.Rows.Count - 1]["OrderID"].ToString());
                        // Example with starts 0600 and 1400: at 10:00 only the first window (06:00
                        // today to 14:00 tomorrow) matches, so the first shift is chosen. At 15:00
                        // both windows match and the second wins.
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            if (j == dt.Rows.Count - 1)
                            {
                                if (Convert.ToDateTime(time.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= time && time < Convert.ToDateTime(time.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[j]["OrderID"].ToString());
                                }
                            }
                            else
                            {
                                // StartTime's first two characters are read as the hour and the
                                // next two as the minutes, so each value needs at least four
                                // characters.
                                if (Convert.ToDateTime(time.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= time && time < Convert.ToDateTime(time.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[j]["OrderID"].ToString());
                                }
                            }
                        }
                    }

                    parameters[11] = new SQLiteParameter("@GroupID", "");
                    // ConsumPrice and SumShould both carry the grid total before any discount.
                    parameters[12] = new SQLiteParameter("@ConsumPrice", sum);
                    parameters[13] = new SQLiteParameter("@BaseConsume", "0");
                    parameters[14] = new SQLiteParameter("@Service", "0");
                    parameters[15] = new SQLiteParameter("@Rate", "0");
                    parameters[16] = new SQLiteParameter("@SumShould", sum);
                    // Only the first row of the default schemes with UseYn 0 is used, and its
                    // DiscountFlag decides when it applies.
                    sql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";
                    DataTable tBDiscountType = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    decimal cardD = 0;
                    if (tBDiscountType.Rows.Count > 0)
                    {
                        // Flag 0 applies the scheme whatever the day or month.
                        if (tBDiscountType.Rows[0]["DiscountFlag"].ToString() == "0")
                        {
                            sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + tBDiscountType.Rows[0]["DiscountID"].ToString();
                            DataTable tBDiscountRange = SqlHelper.ExecuteTables(CommandType.Text, sql);
                            for (int j = 0; j < tBDiscountRange.Rows.Count; j++)
                            {
                                // Rows with BuyFlag 3 are left out. Each matching row of a listed
                                // class adds SPrice × Counts × (1 − DiscountValue): SPrice 20,
                                // Counts 2 and DiscountValue 0.8 add 8 to the discount.
                                DataRow[] r = dtConsum.Select("BuyFlag<>3 AND ClassID=" + tBDiscountRange.Rows[j]["ClassID"].ToString());
                                for (int k = 0; k < r.Length; k++)
                                {
                                    cardD += Convert.ToDecimal(r[k]["SPrice"]) * Convert.ToDecimal(r[k]["Counts"]) * (1 - Convert.ToDecimal(tBDiscountRange.Rows[j]["DiscountValue"]));
                                }
                            }
                        }
                        else if (tBDiscountType.Rows[0]["DiscountFlag"].ToString() == "1")
                        {
                            // Flag 1 applies only when the column named by today's DayOfWeek, such
                            // as Monday, holds "1". The day comes from DateTime.Now, not from the
                            // server timestamp.
                            if (tBDiscountType.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "1")
                            {
                                sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + tBDiscountType.Rows[0]["DiscountID"].ToString();
                                DataTable tBDiscountRange = SqlHelper.ExecuteTables(CommandType.Text, sql);
                                for (int j = 0; j < tBDiscountRange.Rows.Count; j++)
                                {
                                    DataRow[] r = dtConsum.Select("BuyFlag<>3 AND ClassID=" + tBDiscountRange.Rows[j]["ClassID"].ToString());
                                    for (int k = 0; k < r.Length; k++)
                                    {
                                        cardD += Convert.ToDecimal(r[k]["SPrice"]) * Convert.ToDecimal(r[k]["Counts"]) * (1 - Convert.ToDecimal(tBDiscountRange.Rows[j]["DiscountValue"]));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any other flag applies when the current yyMM, read as an integer,
                            // lies between StrDate and EndDate, with both ends included.
                            if (Convert.ToInt32(tBDiscountType.Rows[0]["StrDate"]) <= Convert.ToInt32(DateTime.Now.ToString("yyMM")) && Convert.ToInt32(tBDiscountType.Rows[0]["EndDate"]) >= Convert.ToInt32(DateTime.Now.ToString("yyMM")))
                            {
                                sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + tBDiscountType.Rows[0]["DiscountID"].ToString();
                                DataTable tBDiscountRange = SqlHelper.ExecuteTables(CommandType.Text, sql);
                                for (int j = 0; j < tBDiscountRange.Rows.Count; j++)
                                {
                                    DataRow[] r = dtConsum.Select("BuyFlag<>3 AND ClassID=" + tBDiscountRange.Rows[j]["ClassID"].ToString());
                                    for (int k = 0; k < r.Length; k++)
                                    {
                                        cardD += Convert.ToDecimal(r[k]["SPrice"]) * Convert.ToDecimal(r[k]["Counts"]) * (1 - Convert.ToDecimal(tBDiscountRange.Rows[j]["DiscountValue"]));
                                    }
                                }
                            }
                        }
                        // The scheme ID is recorded only when it actually took something off. A
                        // scheme whose classes matched no rows leaves DisCountType empty.
                        parameters[17] = new SQLiteParameter("@CardDisCount", cardD);
                        if (cardD > 0)
                        {
                            parameters[18] = new SQLiteParameter("@DisCountType", tBDiscountType.Rows[0]["DiscountID"].ToString());
                        }
                        else
                        {
                            parameters[18] = new SQLiteParameter("@DisCountType", "");
                        }
                    }
                    else
                    {
                        // Without a default scheme the discount is the string "0", which the
                        // rounding step below still converts.
                        parameters[17] = new SQLiteParameter("@CardDisCount", "0");
                        parameters[18] = new SQLiteParameter("@DisCountType", "");
                    }
                    parameters[19] = new SQLiteParameter("@DisCountCard", "");
                    parameters[20] = new SQLiteParameter("@PointCard", "");
                    parameters[21] = new SQLiteParameter("@PointNum", "0");
                    parameters[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                    parameters[23] = new SQLiteParameter("@DJDisCount", "0");
                    parameters[24] = new SQLiteParameter("@ReceivedCard", "0");
                    parameters[25] = new SQLiteParameter("@MenberID", "");
                    parameters[26] = new SQLiteParameter("@CardID", "");
                    parameters[27] = new SQLiteParameter("@ReceivedTicket", "0");
                    parameters[28] = new SQLiteParameter("@ReceivedIC", "0");
                    parameters[29] = new SQLiteParameter("@ICCardNO", "");
                    // The payable amount is sum minus slot 17, read back as text so that both the
                    // decimal form and the "0" string form convert.
                    if (ParamInfo.ISROUNDING == "1")
                    {
                        // ISROUNDING 1 rounds up, 2 rounds down and 3 rounds to the nearest whole
                        // unit. Any other value keeps the exact amount. Take sum 100 and discount
                        // 16.4, giving 83.6: mode 1 yields 84, mode 2 yields 83, and mode 3 yields
                        // 84. Mode 3 rounds halves away from zero, so 56.5 becomes 57.
                        sTotal = Decimal.Ceiling(Convert.ToDecimal(sum) - Convert.ToDecimal(parameters[17].Value.ToString()));
                    }
                    else if (ParamInfo.ISROUNDING == "2")
                    {
                        sTotal = Decimal.Floor(Convert.ToDecimal(sum) - Convert.ToDecimal(parameters[17].Value.ToString()));
                    }
                    else if (ParamInfo.ISROUNDING == "3")
                    {
                        sTotal = Decimal.Round(Convert.ToDecimal(sum) - Convert.ToDecimal(parameters[17].Value.ToString()), 0, MidpointRounding.AwayFromZero);
                    }
                    else
                    {
                        sTotal = Convert.ToDecimal(sum) - Convert.ToDecimal(parameters[17].Value.ToString());
                    }
                    parameters[30] = new SQLiteParameter("@ReceivedCredit", "0");
                    parameters[31] = new SQLiteParameter("@CompanyID", "");
                    // This path writes IsSettle 2 and SettleType 4; the other branch writes 0 and
                    // 5.
                    parameters[32] = new SQLiteParameter("@IsSettle", "2");
                    parameters[33] = new SQLiteParameter("@SettleType", "4");
                    // A discount larger than the total sets the payable to zero, so it never goes
                    // negative.
                    if (sTotal < 0)
                        sTotal = 0;
                    // ReceivedCash holds the rounded payable, which the deposit deduction below
                    // reads back.
                    parameters[34] = new SQLiteParameter("@ReceivedCash", sTotal);
                    parameters[35] = new SQLiteParameter("@SumCost", SumCost);
                    parameters[36] = new SQLiteParameter("@MPrice", MPrice);
                    parameters[37] = new SQLiteParameter("@Memos", "先付款手动结账");
                    parameters[38] = new SQLiteParameter("@EndTime", time.ToString("yyyy-MM-dd HH:mm:ss"));
                    // The end fields repeat the start values for the business day, operator,
                    // place, counter and shift, so the record opens and closes within the same
                    // business day and shift.
                    parameters[39] = new SQLiteParameter("@EndWorkTime", parameters[6].Value.ToString());
                    parameters[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                    parameters[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                    parameters[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                    parameters[43] = new SQLiteParameter("@EndOrderID", parameters[10].Value.ToString());
                    parameters[44] = new SQLiteParameter("Invoice", "0");
                    // The insert runs before the deposit change and the menu insert. If a later
                    // step throws, the handler below catches it and this row stays written.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), parameters);
                    // The deposit textbox must hold a number. It is reduced by the cash amount, so
                    // 200 less 84 leaves 116.
                    txtYajin.Text = Convert.ToDecimal(Convert.ToDecimal(txtYajin.Text) - Convert.ToDecimal(parameters[34].Value.ToString())).ToString();
                    // The amount is written into the SQL text, and the table is matched by
                    // txtTable.Text rather than id_.
                    sql = "UPDATE TBTableList SET Deposit=Deposit-" + parameters[34].Value.ToString() + " WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@TableID", txtTable.Text) });
                    // Passes the new InputID, 0 and the shared timestamp to InsertNewMenu.
                    InsertNewMenu(str, 0, time);
                    // PRINTPAGE0 is both the print switch and the copy count, so it must parse as
                    // an integer when printing is on.
                    if (ParamInfo.PRINTPAGE0 != "0")
                    {
                        decimal sMoney = 0;
                        string Tel = ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")";
                        DsReport.CheckOutDataTable report = new DsReport.CheckOutDataTable();
                        // sMoney rebuilds a total from dtConsum by BuyFlag for the receipt,
                        // separately from sum.
                        for (int i1 = 0; i1 < dtConsum.Rows.Count; i1++)
                        {
                            // Flags 1 and 5 print at their Price and add it to the receipt total.
                            if (dtConsum.Rows[i1]["BuyFlag"].ToString() == "1" || dtConsum.Rows[i1]["BuyFlag"].ToString() == "5")
                            {
                                DataRow row = report.NewRow();
                                row["NM"] = dtConsum.Rows[i1]["MenuName"].ToString();
                                row["NUM"] = dtConsum.Rows[i1]["SPrice"].ToString() + "×" + dtConsum.Rows[i1]["Counts"].ToString();
                                row["PC"] = Convert.ToDecimal(dtConsum.Rows[i1]["Price"]).ToString("0.0");
                                report.Rows.Add(row);
                                sMoney += Convert.ToDecimal(dtConsum.Rows[i1]["Price"]);
                            }
                            else if (dtConsum.Rows[i1]["BuyFlag"].ToString() == "2")
                            {
                                // Flag 2 lines print with the (退) marker at 0.0 only when
                                // PRINTBACK is "0", and they never add to sMoney.
                                if (ParamInfo.PRINTBACK == "0")
                                {
                                    DataRow row = report.NewRow();
                                    row["NM"] = dtConsum.Rows[i1]["MenuName"].ToString() + "(退)";
                                    row["NUM"] = dtConsum.Rows[i1]["SPrice"].ToString() + "×" + dtConsum.Rows[i1]["Counts"].ToString();
                                    row["PC"] = "0.0";
                                    report.Rows.Add(row);
                                }
                            }
                            else if (dtConsum.Rows[i1]["BuyFlag"].ToString() == "4")
                            {
                                // Flag 4 lines follow the same rule with the (转) marker.
                                if (ParamInfo.PRINTBACK == "0")
                                {
                                    DataRow row = report.NewRow();
                                    row["NM"] = dtConsum.Rows[i1]["MenuName"].ToString() + "(转)";
                                    row["NUM"] = dtConsum.Rows[i1]["SPrice"].ToString() + "×" + dtConsum.Rows[i1]["Counts"].ToString();
                                    row["PC"] = "0.0";
                                    report.Rows.Add(row);
                                }
                            }
                            else if (dtConsum.Rows[i1]["BuyFlag"].ToString() == "3")
                            {
                                // Flag 3 lines print at 0.0 with the (增) marker yet add SPrice ×
                                // Counts to sMoney. These lines were also left out of the discount
                                // above.
                                DataRow row = report.NewRow();
                                row["NM"] = dtConsum.Rows[i1]["MenuName"].ToString() + "(增)";
                                row["NUM"] = dtConsum.Rows[i1]["SPrice"].ToString() + "×" + dtConsum.Rows[i1]["Counts"].ToString();
                                row["PC"] = "0.0";
                                report.Rows.Add(row);
                                sMoney += Convert.ToDecimal(dtConsum.Rows[i1]["SPrice"]) * Convert.ToDecimal(dtConsum.Rows[i1]["Counts"]);
                            }
                            // Flag 6 is tested in a separate if. Because the flags are distinct
                            // values, it acts as one more case and prints at its Price with the
                            // (外) marker.
                            if (dtConsum.Rows[i1]["BuyFlag"].ToString() == "6")
                            {
                                DataRow row = report.NewRow();
                                row["NM"] = dtConsum.Rows[i1]["MenuName"].ToString() + "(外)";
                                row["NUM"] = dtConsum.Rows[i1]["SPrice"].ToString() + "×" + dtConsum.Rows[i1]["Counts"].ToString();
                                row["PC"] = Convert.ToDecimal(dtConsum.Rows[i1]["Price"]).ToString("0.0");
                                report.Rows.Add(row);
                                sMoney += Convert.ToDecimal(dtConsum.Rows[i1]["Price"]);
                            }
                        }
                        ReportParameter[] parameters1 = new ReportParameter[7];
                        parameters1[0] = new ReportParameter("InputID", "账单号：" + str);
                        // PRINTNUMTYPE "0" prints the table ID. Any other value prints the 4-digit
                        // sequence from the InputID, such as 0008.
                        if (ParamInfo.PRINTNUMTYPE == "0")
                        {
                            parameters1[1] = new ReportParameter("TableID", "餐台号：" + id_);
                        }
                        else
                        {
                            parameters1[1] = new ReportParameter("TableID", "顺序号：" + str.Trim().Substring(8, 4));
                        }
                        parameters1[2] = new ReportParameter("PriceA", "消费总额：" + sMoney.ToString("0.0"));
                        // When the receipt total differs from the payable, the difference is
                        // printed as the scheme discount. With sMoney 120 and sTotal 100 the
                        // receipt shows 20.0 off and 100.0 payable; equal values print only the
                        // payable line.
                        if (sMoney != sTotal)
                        {
                            string strA = "方案打折：" + Convert.ToDecimal(sMoney - sTotal).ToString("0.0") + "\r\n";
                            strA += "应付金额：" + sTotal.ToString("0.0");
                            parameters1[3] = new ReportParameter("InType", strA);
                        }
                        else
                        {
                            parameters1[3] = new ReportParameter("InType", "应付金额：" + sMoney.ToString("0.0"));
                        }
                        parameters1[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                        parameters1[5] = new ReportParameter("InTime", "收银时间：" + time.ToString());
                        parameters1[6] = new ReportParameter("Msg", Tel);
                        // Prints one copy of the same report for each count in PRINTPAGE0.
                        for (int i1 = 0; i1 < Convert.ToInt32(ParamInfo.PRINTPAGE0); i1++)
                        {
                            this.PrintCheckOutTag(report, parameters1);
                        }
                    }
                    // Sets table state 2, adds the pre-discount sum to Amount and stamps
                    // CheckInTime from the local clock. @TableID is bound from slot 2, which holds
                    // id_.
                    sql = "UPDATE TBTableList SET TableState=2,Amount=Amount+" + sum + ",CheckInTime='" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
                }
                else
                {
                    // This branch builds the InputID, business day and shift as above, but leaves
                    // the discount, payment and closing fields at zero or empty.
                    sql = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + time.ToString("yyyyMMdd") + "'";
                    str = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                    if (str == "")
                    {
                        parameters[0] = new SQLiteParameter("@InputID", time.ToString("yyyyMMdd") + "0001");
                    }
                    else
                    {
                        parameters[0] = new SQLiteParameter("@InputID", time.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(str.Substring(8, 4)) + 1).ToString("0000"));
                    }
                    str = parameters[0].Value.ToString();
                    parameters[1] = new SQLiteParameter("@CheckInFlag", "0");
                    parameters[2] = new SQLiteParameter("@TableID", id_);
                    if (txtMan.Text.Trim() == "")
                    {
                        parameters[3] = new SQLiteParameter("@GuestCount", "1");
                    }
                    else
                    {
                        parameters[3] = new SQLiteParameter("@GuestCount", txtMan.Text);
                    }
                    parameters[4] = new SQLiteParameter("@GuestName", "");
                    parameters[5] = new SQLiteParameter("@StrTime", time.ToString("yyyy-MM-dd HH:mm:ss"));
                    sql = "SELECT MIN(StartTime) FROM TBOrderList";
                    string strMinTime = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                    if (strMinTime.Trim() == "")
                    {
                        parameters[6] = new SQLiteParameter("@StrWorkTime", time.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        if (Convert.ToInt32(time.ToString("HHmm")) < Convert.ToInt32(strMinTime))
                        {
                            parameters[6] = new SQLiteParameter("@StrWorkTime", time.AddDays(-1).ToString("yyyyMMdd"));
                        }
                        else
                        {
                            parameters[6] = new SQLiteParameter("@StrWorkTime", time.ToString("yyyyMMdd"));
                        }
                    }
                    parameters[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                    parameters[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                    parameters[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);
                    sql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dt.Rows.Count == 0)
                    {
                        parameters[10] = new SQLiteParameter("@StrOrderID", "1");
                    }
                    else if (dt.Rows.Count == 1)
                    {
                        parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[0]["OrderID"].ToString());
                    }
                    else
                    {
                        // Shift choice matches the direct branch: the last matching window wins,
                        // and the last shift is the default.
                        parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[dt.Rows.Count - 1]["OrderID"].ToString());
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            if (j == dt.Rows.Count - 1)
                            {
                                if (Convert.ToDateTime(time.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= time && time < Convert.ToDateTime(time.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[j]["OrderID"].ToString());
                                }
                            }
                            else
                            {
                                if (Convert.ToDateTime(time.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= time && time < Convert.ToDateTime(time.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[j]["OrderID"].ToString());
                                }
                            }
                        }
                    }

                    parameters[11] = new SQLiteParameter("@GroupID", "");
                    // Only ConsumPrice carries the total here; SumShould, ReceivedCash, SumCost
                    // and MPrice stay 0.
                    parameters[12] = new SQLiteParameter("@ConsumPrice", sum);
                    parameters[13] = new SQLiteParameter("@BaseConsume", "0");
                    parameters[14] = new SQLiteParameter("@Service", "0");
                    parameters[15] = new SQLiteParameter("@Rate", "0");
                    parameters[16] = new SQLiteParameter("@SumShould", "0");
                    parameters[17] = new SQLiteParameter("@CardDisCount", "0");
                    parameters[18] = new SQLiteParameter("@DisCountType", "");
                    parameters[19] = new SQLiteParameter("@DisCountCard", "");
                    parameters[20] = new SQLiteParameter("@PointCard", "");
                    parameters[21] = new SQLiteParameter("@PointNum", "0");
                    parameters[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                    parameters[23] = new SQLiteParameter("@DJDisCount", "0");
                    parameters[24] = new SQLiteParameter("@ReceivedCard", "0");
                    parameters[25] = new SQLiteParameter("@MenberID", "");
                    parameters[26] = new SQLiteParameter("@CardID", "");
                    parameters[27] = new SQLiteParameter("@ReceivedTicket", "0");
                    parameters[28] = new SQLiteParameter("@ReceivedIC", "0");
                    parameters[29] = new SQLiteParameter("@ICCardNO", "");
                    parameters[30] = new SQLiteParameter("@ReceivedCredit", "0");
                    parameters[31] = new SQLiteParameter("@CompanyID", "");
                    // IsSettle 0 and SettleType 5 set this record apart from the one written in
                    // the direct branch.
                    parameters[32] = new SQLiteParameter("@IsSettle", "0");
                    parameters[33] = new SQLiteParameter("@SettleType", "5");
                    parameters[34] = new SQLiteParameter("@ReceivedCash", "0");
                    parameters[35] = new SQLiteParameter("@SumCost", "0");
                    parameters[36] = new SQLiteParameter("@MPrice", "0");
                    parameters[37] = new SQLiteParameter("@Memos", "先付款手动结账");
                    parameters[38] = new SQLiteParameter("@EndTime", time.ToString("yyyy-MM-dd HH:mm:ss"));
                    // End fields are left blank or 0 here instead of copying the start values.
                    parameters[39] = new SQLiteParameter("@EndWorkTime", "");
                    parameters[40] = new SQLiteParameter("@EndUserID", "");
                    parameters[41] = new SQLiteParameter("@EndPlaceID", "");
                    parameters[42] = new SQLiteParameter("@EndCounterID", "0");
                    parameters[43] = new SQLiteParameter("@EndOrderID", "0");
                    parameters[44] = new SQLiteParameter("Invoice", "0");
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), parameters);
                    // Unlike InsertNewMenu in the direct branch, InsertNewMenu1 also receives the
                    // grid total.
                    InsertNewMenu1(str, 0, time, sum);
                    // Sets table state 2 and CheckInTime but leaves Amount and Deposit unchanged,
                    // and this path prints no receipt.
                    sql = "UPDATE TBTableList SET TableState=2,CheckInTime='" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
                }
                // Both branches end by reloading the form's data, rebuilding dtConsum and binding
                // the grid to it again.
                GetConsumMain();
                GetAddConsumType();
                GetMenuList(txtID.Text);
                CreateConsumTable();
                this.gvConsum.DataSource = dtConsum;
            }
            catch (Exception ex)
            {
                // Any failure, such as non-numeric text in txtYajin, PRINTPAGE0 or a shift time,
                // ends here with only its message shown. Writes already made stay in place.
                MessageBox.Show(ex.Message);
            }
        }

    }
}
