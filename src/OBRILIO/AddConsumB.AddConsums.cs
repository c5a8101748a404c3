/*
 * Saves a takeout order as a check-in record that is settled on the spot, then clears the form for
 * the next order. AddConsums totals the order lines, builds a bill ID that counts up each day, and
 * picks the business day and shift from the TBOrderList start times. It applies the default
 * discount scheme and rounds the amount due. The ordered writes are: the TBCheckIn insert, the
 * deposit change on TBTableList, the dish lines through InsertNewMenu, optional receipt printing,
 * and the table-state update. Afterwards the form data is reloaded and the grid is bound to
 * dtConsum again.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using Microsoft.Reporting.WinForms;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddConsumB : Common.Controls.BaseForm
    {

        /// <summary>
        /// 增加加工菜消费信息(单独外卖)
        /// </summary>
        private void AddConsums()
        {
            // The 45 slots, indexes 0 to 44, supply the named values for the check-in insert. The
            // same array is passed again to the table update near the end, which reads @TableID
            // from slot 2.
            SQLiteParameter[] parameters = new SQLiteParameter[45];
            string sql;
            DateTime time;
            // nInputID first holds the largest bill ID for today and later the new one.
            string nInputID = "";
            // nGuestCount stays 0 and is passed as is to InsertNewMenu.
            int nGuestCount = 0;
            decimal m_ConsumPrice = 0;
            try
            {
                // The customer display is updated before any checks, so it changes even when the
                // method returns at the next checks.
                if (ParamInfo.KEXIAN != "0")
                {
                    disliay.DispiayType = CustomerDispiayType.Change;
                    disliay.DisplayData(txtPriceL.Text);
                }
                // Server time drives the bill ID, the business day, the shift and the start and
                // end times. The discount date checks and the table's CheckInTime use the local
                // clock instead.
                time = d.GetServerTime();

                // A SHOW_FLAG of 1 and an empty grid both stop here before anything is written.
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


                // CPrice and MPrice add up unit value times count for each dtConsum row, so a row
                // with CPrice 5 and Counts 3 adds 15. m_ConsumPrice adds up the grid's Price cell
                // at the same index i, so the grid is expected to show dtConsum row for row.
                decimal CPrice = 0;
                decimal MPrice = 0;
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    CPrice += Convert.ToDecimal(dtConsum.Rows[i]["CPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"]);
                    MPrice += Convert.ToDecimal(dtConsum.Rows[i]["MPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"]);
                    m_ConsumPrice += Convert.ToDecimal(gvConsum.Rows[i].Cells["Price"].Value);
                }

                //插入主消费信息
                sql ="SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + time.ToString("yyyyMMdd") + "'";
                nInputID = SqlHelper.ExecuteScalar(CommandType.Text, sql)
                    .ToString();
                decimal RoundingAmount = 0;
                // With no bill today, MAX yields a database null whose text is empty, and the
                // counter starts at 0001.
                if (nInputID == "")
                {
                    parameters[0] = new SQLiteParameter("@InputID", time.ToString("yyyyMMdd") + "0001");
                }
                else
                {
                    // Characters 8 to 11 hold the counter, so a largest ID ending in 0007 gives a
                    // new ID ending in 0008.
                    parameters[0] = new SQLiteParameter("@InputID", time.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(nInputID.Substring(8, 4)) + 1).ToString("0000"));
                }
                // From here on nInputID is the new bill ID, used for the dish lines and the
                // receipt.
                nInputID = parameters[0].Value.ToString();
                parameters[1] = new SQLiteParameter("@CheckInFlag", "0");
                parameters[2] = new SQLiteParameter("@TableID", id_);
                // A blank guest field counts as one guest. Any other text is passed through
                // unchanged.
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
                // MinTime is the earliest shift start, stored as HHmm text such as 0600.
                string MinTime = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                // With no shifts defined, the business day is simply the calendar date.
                if (MinTime.Trim() == "")
                {
                    parameters[6] = new SQLiteParameter("@StrWorkTime", time.ToString("yyyyMMdd"));
                }
                else
                {
                    // Sales before the earliest shift start belong to the previous business day.
                    // With an earliest start of 0600, a sale at 02:30 gives 230 < 600 and takes
                    // yesterday's date.
                    if (Convert.ToInt32(time.ToString("HHmm")) < Convert.ToInt32(MinTime))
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
                DataTable orderTable = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // With no shifts the shift ID is 1. With exactly one shift, that shift is used
                // whatever the time.
                if (orderTable.Rows.Count == 0)
                {
                    parameters[10] = new SQLiteParameter("@StrOrderID", "1");
                }
                else if (orderTable.Rows.Count == 1)
                {
                    parameters[10] = new SQLiteParameter("@StrOrderID", orderTable.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    // Shifts are checked in StartTime order. A shift matches when the time is at
                    // or after its start today and before the next shift's start tomorrow. The
                    // loop never breaks, so the last matching shift wins. The last shift wraps
                    // around to the first shift's start, and also takes times before the first
                    // shift's start today.
                    for (int i = 0; i < orderTable.Rows.Count; i++)
                    {
                        if (i == orderTable.Rows.Count - 1)
                        {
                            // StartTime is HHmm text, cut into a "yyyy-MM-dd HH:mm:00" string.
                            // With shifts 0800 and 1700, a sale at 03:00 is before today's 08:00,
                            // so this last shift takes it.
                            if (Convert.ToDateTime(time.ToString("yyyy-MM-dd ") + orderTable.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + orderTable.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00")
                                <= time && time < Convert.ToDateTime(time.AddDays(1).ToString("yyyy-MM-dd ") + orderTable.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + orderTable.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")
                                || time < Convert.ToDateTime(time.ToString("yyyy-MM-dd ") + orderTable.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + orderTable.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                parameters[10] = new SQLiteParameter("@StrOrderID", orderTable.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            // With shifts 0800 and 1700 at 10:00, shift 0800 matches because 08:00
                            // <= 10:00 < 17:00 tomorrow, and the 1700 shift does not. At 20:00
                            // both match, and the 1700 shift wins.
                            if (Convert.ToDateTime(time.ToString("yyyy-MM-dd ") + orderTable.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + orderTable.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00")
                                <= time && time < Convert.ToDateTime(time.AddDays(1).ToString("yyyy-MM-dd ") + orderTable.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + orderTable.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {

                                parameters[10] = new SQLiteParameter("@StrOrderID", orderTable.Rows[i]["OrderID"].ToString());
                            }

                        }
                    }
                }
                parameters[11] = new SQLiteParameter("@GroupID", "");
                // ConsumPrice and SumShould both store the grid total before any discount.
                parameters[12] = new SQLiteParameter("@ConsumPrice", m_ConsumPrice);
                parameters[13] = new SQLiteParameter("@BaseConsume", "0");
                parameters[14] = new SQLiteParameter("@Service", "0");
                parameters[15] = new SQLiteParameter("@Rate", "0");
                parameters[16] = new SQLiteParameter("@SumShould", m_ConsumPrice);
                // Only the first active default discount scheme is used. Without one, the discount
                // is 0.
                sql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";
                DataTable table = SqlHelper.ExecuteTables(CommandType.Text, sql);
                decimal cardDisCount = 0;
                if (table.Rows.Count > 0)
                {
                    // DiscountFlag 0 applies the scheme always. Flag 1 applies it only when
                    // today's weekday column holds "1". Any other flag applies it only when this
                    // month falls inside the StrDate to EndDate range.
                    if (table.Rows[0]["DiscountFlag"].ToString() == "0")
                    {
                        sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + table.Rows[0]["DiscountID"].ToString();
                        DataTable DisCount = SqlHelper.ExecuteTables(CommandType.Text, sql);
                        for (int i = 0; i < DisCount.Rows.Count; i++)
                        {
                            // Rows with BuyFlag 3 never get a discount. Each matching row adds
                            // SPrice times Counts times (1 minus DiscountValue), so SPrice 20,
                            // Counts 2 and a value of 0.8 add 8.
                            DataRow[] rows = dtConsum.Select("BuyFlag<>3 AND ClassID=" + DisCount.Rows[i]["ClassID"].ToString());
                            for (int j = 0; j < rows.Length; j++)
                            {
                                cardDisCount += Convert.ToDecimal(rows[j]["SPrice"]) * Convert.ToDecimal(rows[j]["Counts"]) * (1 - Convert.ToDecimal(DisCount.Rows[i]["DiscountValue"]));
                            }
                        }
                    }
                    else if (table.Rows[0]["DiscountFlag"].ToString() == "1")
                    {
                        // The column is picked by the English weekday name of the local date, such
                        // as "Monday".
                        if (table.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "1")
                        {
                            sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + table.Rows[0]["DiscountID"].ToString();
                            DataTable DisCount = SqlHelper.ExecuteTables(CommandType.Text, sql);
                            for (int i = 0; i < DisCount.Rows.Count; i++)
                            {
                                DataRow[] rows = dtConsum.Select("BuyFlag<>3 AND ClassID=" + DisCount.Rows[i]["ClassID"].ToString());
                                for (int j = 0; j < rows.Length; j++)
                                {
                                    cardDisCount += Convert.ToDecimal(rows[j]["SPrice"]) * Convert.ToDecimal(rows[j]["Counts"]) * (1 - Convert.ToDecimal(DisCount.Rows[i]["DiscountValue"]));
                                }
                            }
                        }
                    }
                    else
                    {
                        // Both bounds are yyMM numbers compared as integers against the local
                        // month, and both ends count as inside the range.
                        if (Convert.ToInt32(table.Rows[0]["StrDate"]) <= Convert.ToInt32(DateTime.Now.ToString("yyMM")) && Convert.ToInt32(table.Rows[0]["EndDate"]) >= Convert.ToInt32(DateTime.Now.ToString("yyMM")))
                        {
                            sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + table.Rows[0]["DiscountID"].ToString();
                            DataTable DisCount = SqlHelper.ExecuteTables(CommandType.Text, sql);
                            for (int i = 0; i < DisCount.Rows.Count; i++)
                            {
                                DataRow[] rows = dtConsum.Select("BuyFlag<>3 AND ClassID=" + DisCount.Rows[i]["ClassID"].ToString());
                                for (int j = 0; j < rows.Length; j++)
                                {
                                    cardDisCount += Convert.ToDecimal(rows[j]["SPrice"]) * Convert.ToDecimal(rows[j]["Counts"]) * (1 - Convert.ToDecimal(DisCount.Rows[i]["DiscountValue"]));
                                }
                            }
                        }

                    }
                    // The scheme's ID is recorded only when it actually reduced the price.
                    parameters[17] = new SQLiteParameter("@CardDisCount", cardDisCount);
                    if (cardDisCount > 0)
                    {
                        parameters[18] = new SQLiteParameter("@DisCountType", table.Rows[0]["DiscountID"].ToString());
                    }
                    else
                    {
                        parameters[18] = new SQLiteParameter("@DisCountType", "");
                    }
                }
                else
                {
                    parameters[17] = new SQLiteParameter("@CardDisCount", "0");
                    parameters[18] = new SQLiteParameter("@DisCountType", "");
                }
                // The whole amount due is recorded as cash in slot 34, so the card, point, ticket
                // and IC fields stay empty or zero.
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
                // ISROUNDING sets how the amount due (total minus discount) is rounded to whole
                // units: 1 rounds up, 2 rounds down, and 3 rounds to the nearest. Any other value
                // keeps the decimals. For example, 37.4 becomes 38, 37 or 37. Halves round away
                // from zero, so 12.5 becomes 13.
                if (ParamInfo.ISROUNDING == "1")
                {
                    // The discount is read back as text so that both the decimal value and the
                    // string "0" can be parsed.
                    RoundingAmount = decimal.Ceiling(Convert.ToDecimal(m_ConsumPrice) - Convert.ToDecimal(parameters[17].Value.ToString()));
                }
                else if (ParamInfo.ISROUNDING == "2")
                {
                    RoundingAmount = decimal.Floor(Convert.ToDecimal(m_ConsumPrice) - Convert.ToDecimal(parameters[17].Value.ToString()));

                }
                else if (ParamInfo.ISROUNDING == "3")
                {
                    RoundingAmount = decimal.Round(Convert.ToDecimal(m_ConsumPrice) - Convert.ToDecimal(parameters[17].Value.ToString()), 0, MidpointRounding.AwayFromZero);

                }
                else
                {
                    RoundingAmount = Convert.ToDecimal(m_ConsumPrice) - Convert.ToDecimal(parameters[17].Value.ToString());
                }
                parameters[30] = new SQLiteParameter("@ReceivedCredit", "0");
                parameters[31] = new SQLiteParameter("@CompanyID", "");
                parameters[32] = new SQLiteParameter("@IsSettle", "2");
                parameters[33] = new SQLiteParameter("@SettleType", "4");
             
                // A discount larger than the total would give a negative amount due, so it is
                // clamped to 0.
                if (RoundingAmount < 0)
                {
                    RoundingAmount = 0;
                }
                // The rounded amount due is recorded as the cash received.
                parameters[34] = new SQLiteParameter("@ReceivedCash", RoundingAmount);
                parameters[35] = new SQLiteParameter("@SumCost", CPrice);

                parameters[36] = new SQLiteParameter("@MPrice", MPrice);
                parameters[37] = new SQLiteParameter("@Memos", "先付款手动结账");
                parameters[38] = new SQLiteParameter("@EndTime", time.ToString("yyyy-MM-dd HH:mm:ss"));

                // The end business day and the start business day are the same.
                parameters[39] = new SQLiteParameter("@EndWorkTime", parameters[6].Value.ToString());
                parameters[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                parameters[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                parameters[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                // This reads the shift chosen above.
                parameters[43] = new SQLiteParameter("@EndOrderID", parameters[10].Value.ToString());

                parameters[44] = new SQLiteParameter("Invoice", "0");
                // The insert statement comes from GetInserTBCheckInQuery and binds these values by
                // name.
                SqlHelper.ExecuteNonQuery(CommandType.Text, this.GetInserTBCheckInQuery(), parameters);

                // The remaining deposit shown on the form drops by the cash amount. A deposit of
                // 100 and cash of 38 leave 62, and the column is lowered by 38. A deposit of 30
                // leaves -8, and the column is set to 0. Non-numeric deposit text throws here,
                // after the check-in row has already been inserted.
                txtYajin.Text = Convert.ToDecimal(Convert.ToDecimal(txtYajin.Text) - Convert.ToDecimal(parameters[34].Value.ToString())).ToString();
                if (Convert.ToDecimal(txtYajin.Text) > 0)
                {
                    sql = "UPDATE TBTableList SET Deposit=Deposit-" + parameters[34].Value.ToString() + " WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@TableID", txtTable.Text) });
                }
                else
                {
                    sql = "UPDATE TBTableList SET Deposit=0 WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@TableID", txtTable.Text) });
                }
                // The dish lines are written after the header row, under the new bill ID.
                this.InsertNewMenu(nInputID, nGuestCount, time);
                // PRINTPAGE0 is the number of receipt copies, and "0" turns printing off.
                if (ParamInfo.PRINTPAGE0 != "0")
                {
                    decimal PriceA = 0;
                    string TieleWhere = ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")";
                    DsReport.CheckOutDataTable CheckOutData = new DsReport.CheckOutDataTable();
                    // The BuyFlag values decide each receipt line. Flags 1, 5 and 6 show the line
                    // price and add it to PriceA. Flags 2 and 4 print at 0.0, and only when
                    // PRINTBACK is "0". Flag 3 prints 0.0 but still adds SPrice times Counts to
                    // PriceA. Any other flag is left off.
                    for (int i = 0; i < dtConsum.Rows.Count; i++)
                    {
                        if (dtConsum.Rows[i]["BuyFlag"].ToString() == "1" || dtConsum.Rows[i]["BuyFlag"].ToString() == "5")
                        {
                            DataRow row = CheckOutData.NewRow();
                            row["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                            row["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                            row["PC"] = Convert.ToDecimal(dtConsum.Rows[i]["Price"]).ToString("0.0");
                            CheckOutData.Rows.Add(row);
                            PriceA += Convert.ToDecimal(dtConsum.Rows[i]["Price"]);
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "2")
                        {
                            if (ParamInfo.PRINTBACK == "0")
                            {
                                DataRow row = CheckOutData.NewRow();
                                row["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(退)";
                                row["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                                row["PC"] = "0.0";
                                CheckOutData.Rows.Add(row);
                            }
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "4")
                        {
                            if (ParamInfo.PRINTBACK == "0")
                            {
                                DataRow row = CheckOutData.NewRow();
                                row["NM"] = dtConsum.Rows[i]["MenuName"].ToString()  + "(转)";
                                row["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                                row["PC"] = "0.0";
                                CheckOutData.Rows.Add(row);
                            }
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "3")
                        {
                            DataRow row = CheckOutData.NewRow();
                            row["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(增)";
                            row["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                            row["PC"] = "0.0";
                            CheckOutData.Rows.Add(row);
                            // This flag-3 amount is not in m_ConsumPrice, so PriceA can exceed the
                            // total that was stored.
                            PriceA += Convert.ToDecimal(dtConsum.Rows[i]["SPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"]);
                        }
                        if (dtConsum.Rows[i]["BuyFlag"].ToString() == "6")
                        {
                            DataRow row = CheckOutData.NewRow();
                            row["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(外)";
                            row["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                            row["PC"] = Convert.ToDecimal(dtConsum.Rows[i]["Price"]).ToString("0.0");
                            CheckOutData.Rows.Add(row);
                            PriceA += Convert.ToDecimal(dtConsum.Rows[i]["Price"]);
                        }
                    }

                    ReportParameter[] parameter = new ReportParameter[7];
                    parameter[0] = new ReportParameter("InputID", "账单号：" + nInputID);
                    if (ParamInfo.PRINTNUMTYPE == "0")
                    {
                        parameter[1] = new ReportParameter("TableID", "餐台号：" + id_);
                    }
                    else
                    {
                        // Printing the sequence number uses the four-digit daily counter, so an ID
                        // ending in 0008 prints 0008.
                        parameter[1] = new ReportParameter("TableID", "顺序号：" + nInputID.Trim().Substring(8, 4));
                    }
                    parameter[2] = new ReportParameter("PriceA", "消费总额：" + PriceA.ToString("0.0"));
                    // Any gap between PriceA and the amount due, whether from discount or
                    // rounding, is printed as its own line. PriceA 40 and a due amount of 38 print
                    // 2.0 and then 38.0.
                    if (PriceA != RoundingAmount)
                    {
                        string tempStr = "方案打折：" + Convert.ToDecimal(PriceA - RoundingAmount).ToString("0.0") + "\r\n";
                        tempStr += "应付金额：" + RoundingAmount.ToString("0.0");
                        parameter[3] = new ReportParameter("InType", tempStr);
                    }
                    else
                    {
                        parameter[3] = new ReportParameter("InType", "应付金额：" + PriceA.ToString("0.0"));
                    }
                    parameter[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                    parameter[5] = new ReportParameter("InTime", "收银时间：" + time.ToString());
                    parameter[6] = new ReportParameter("Msg", TieleWhere);
                    // The same data and parameters are printed once for each copy.
                    for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                    {
                        PrintCheckOutTag(CheckOutData, parameter);
                    }
                }
                // The table state is set to 2, and the table's Amount grows by the total before
                // discount. The CheckInTime uses the local clock.
                sql = "UPDATE TBTableList SET TableState=2,Amount=Amount+" + m_ConsumPrice + ",CheckInTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE TableID=@TableID";
                // Only @TableID from the array is used here, and it is bound to id_.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
                // After saving, the main consumption data, the types and the menu list are
                // reloaded, and dtConsum is rebuilt and bound to the grid again.
                GetConsumMain();
                GetAddConsumType();
                GetMenuList(txtID.Text);
                CreateConsumTable();
                gvConsum.DataSource = dtConsum;
            }
            catch (Exception ex)
            {
                // Any failure only shows its message, and writes made before it stay in the
                // database.
                MessageBox.Show(ex.Message);
            }
        }
  }
}
