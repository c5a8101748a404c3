/*
 * Settles the open table's bill as a free-of-charge checkout: it saves the bill, its item lines
 * and stock movements in one database transaction, then prints a receipt. btnMian_Click first
 * requires a memo. It then opens the transaction and takes the next day-based bill number. It
 * splits set meals into their parts, calls InsertConsum and SetStockInfo for each row, sets line
 * prices to zero, inserts the TBCheckIn row from 45 parameters, marks the table and commits.
 * Printing then reads the text boxes, the gvConsum grid and ParamInfo settings. btnPrint_Click
 * only calls PrintTag. Both handlers show errors with ShowMessge.
 */
#region Using 引入命名空间

using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing.Printing;

using Microsoft.Reporting.WinForms;
using System.Collections.Generic;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using System.Data.SQLite;

#endregion Using 引入命名空间

namespace TortaVo.RENRONIX.OBRILIO
{
	/// <summary>
	/// 免单
	/// </summary>
    public partial class CheckOutB : BaseForm
    {
        /// <summary>
        /// Runs the whole free checkout from one click; on success the form closes with
        /// DialogResult.OK, on any exception the transaction is ended without commit and the
        /// message is shown.
        /// </summary>
        private void btnMian_Click(object sender, EventArgs e)
        {
            // This local shadows the form's sql field: unqualified "sql" below is this local,
            // while "this.sql" is the field; both carry SQL text.
            string sql = "";
            SQLiteParameter[] sqlParam;
            DataTable tableTmp;

            try
            {
                #region 检查信息

                // A memo is required; the check runs before BeginTransaction, so returning here
                // leaves nothing open to roll back.
                if (txtMemo.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入免单结账的备注信息！");
                    txtMemo.Focus();
                    return;
                }
                // Every write from here up to EndTransaction(true) below belongs to one
                // transaction, so a failure part-way leaves no half-written bill, lines or stock
                // changes.
                SqlHelper.BeginTransaction();

                // The server clock drives the bill number, the start and end times, the business
                // day and the shift lookup, so all of them agree.
                DateTime WorkTime = dbFunc.GetServerTime();
                // Bill numbers are "yyyyMMdd" plus a 4-digit sequence; all of today's IDs have the
                // same length, so the string MAX is the highest sequence of the day.
                this.sql = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + WorkTime.ToString("yyyyMMdd") + "'";
                string SBillID = SqlHelper.ExecuteScalar(CommandType.Text, this.sql).ToString();

                // An empty result means no bill exists yet for this date, so the sequence starts
                // at 0001.
                if (SBillID == "")
                {
                    txtInputID.Text = WorkTime.ToString("yyyyMMdd") + "0001";
                }
                else
                {
                    // Takes the 4 digits after the date and adds one, padded to 4 places: an
                    // existing "yyyyMMdd0007" becomes "yyyyMMdd0008".
                    txtInputID.Text = WorkTime.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(SBillID.Substring(8, 4)) + 1).ToString("0000");
                }

	            // From here on SBillID holds the new bill number, not the previous maximum.
	            SBillID = txtInputID.Text;

                //分解消费商品中的套餐
                DataTable dtTmp = ds.Tables["TBConsumList"].Copy();

                // Rows with ClassID 2 and InFlag 1 are the set meals to split; Select returns a
                // fixed array, so adding and removing rows in dtTmp inside the loop does not
                // disturb it.
                DataRow[] dtrCom = dtTmp.Select("ClassID=2 AND InFlag=1");
                DataTable dtMenu = new DataTable();

                // iNum numbers the lines passed to InsertConsum across both loops: set meals take
                // the first numbers, and the other rows continue from there.
                int iNum = 0;

                if (dtrCom.Length > 0)
                {
                    for (int i = 0; i < dtrCom.Length; i++)
                    {
                        iNum++;
                        // BuyFlag "3" sends 0 as InsertConsum's fifth argument; every other flag
                        // sends 1. The same rule is used in the second loop.
                        if (dtrCom[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            // The set-meal row itself is saved as a line here, with
                            // ParamInfo.ISDIRECTLY as the last argument, while ordinary rows later
                            // pass "1".
                            InsertConsum(dtrCom[i], SBillID, iNum, WorkTime, 0, ParamInfo.ISDIRECTLY);
                        }
                        else
                        {
                            InsertConsum(dtrCom[i], SBillID, iNum, WorkTime, 1, ParamInfo.ISDIRECTLY);
                        }

                        // Loads the set meal's components with each component's quantity per set,
                        // name, place, stock flag and unit name.
                        this.sql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName " +
                            "FROM TBMenuCompose A " +
                            "INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID " +
                            "INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  " +
                            "WHERE A.MenuID='" + dtrCom[i]["MenuID"].ToString() + "'";

                        dtMenu = SqlHelper.ExecuteTables(CommandType.Text, this.sql);

                        // Each component becomes a new row with MenuType "1". Its Counts is the
                        // per-set quantity times the sets ordered: 2 per set with 3 sets gives 6.
                        // BuyFlag, BuyFlagName, Memos and InFlag come from the set-meal row.
                        for (int j = 0; j < dtMenu.Rows.Count; j++)
                        {
                            DataRow drNew = dtTmp.NewRow();

                            drNew["MenuID"] = dtMenu.Rows[j]["SubMenuID"].ToString();
                            drNew["MenuName"] = dtMenu.Rows[j]["MenuName"].ToString();
                            drNew["PlaceID"] = dtMenu.Rows[j]["PlaceID"].ToString();
                            drNew["IsStock"] = dtMenu.Rows[j]["IsStock"].ToString();
                            drNew["BuyFlagName"] = dtrCom[i]["BuyFlagName"].ToString();
                            drNew["BuyFlag"] = dtrCom[i]["BuyFlag"].ToString();
                            drNew["Memos"] = dtrCom[i]["Memos"].ToString();
                            drNew["UnitName"] = dtMenu.Rows[j]["UnitName"].ToString();
                            drNew["MenuType"] = "1";
                            drNew["InFlag"] = dtrCom[i]["InFlag"].ToString();
                            drNew["Counts"] = Convert.ToDecimal(dtMenu.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(dtrCom[i]["Counts"].ToString());

                            dtTmp.Rows.Add(drNew);
                        }
                        // The set-meal row is removed once it has been split. The second loop
                        // therefore neither saves it again nor posts stock for it; only its
                        // component rows move stock.
                        dtTmp.Rows.Remove(dtrCom[i]);
                    }
                }

                // Only rows with MenuType "0" are saved as lines here; component rows (MenuType
                // "1") are skipped by this test but still reach SetStockInfo below.
                for (int i = 0; i < dtTmp.Rows.Count; i++)
                {
                    if (dtTmp.Rows[i]["MenuType"].ToString().Trim() == "0")
                    {
                        iNum++;
                        if (dtTmp.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(dtTmp.Rows[i], SBillID, iNum, WorkTime, 0, "1");
                        }
                        else
                        {
                            InsertConsum(dtTmp.Rows[i], SBillID, iNum, WorkTime, 1, "1");
                        }
                    }

                    // The row's IsStock value picks the fourth SetStockInfo argument (1 when "1",
                    // otherwise 0); quantity and place come from the row, and the third argument
                    // is 1 in both calls.
                    if (dtTmp.Rows[i]["IsStock"].ToString() == "1")
                    {
                        //售卖记录库存
                        SetStockInfo(dtTmp.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtTmp.Rows[i]["Counts"].ToString()),
                            1, 1, dtTmp.Rows[i]["PlaceID"].ToString());
                    }
                    else
                    {
                        //售卖不记录库存
                        SetStockInfo(dtTmp.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtTmp.Rows[i]["Counts"].ToString()),
                            1, 0, dtTmp.Rows[i]["PlaceID"].ToString());
                    }
                }

                // The slots are filled in order for GetInserTBCheckInQuery; the total of 45 must
                // match what that query uses.
                sqlParam = new SQLiteParameter[45];
                sqlParam[0] = new SQLiteParameter("@InputID", txtInputID.Text);
                sqlParam[1] = new SQLiteParameter("@CheckInFlag", "0");
                sqlParam[2] = new SQLiteParameter("@TableID", txtTable.Text);
                // Reads the guest count from the first row of the tbCheckIn table, so that table
                // needs at least one row.
                sqlParam[3] = new SQLiteParameter("@GuestCount", ds.Tables["tbCheckIn"].Rows[0]["GuestCount"].ToString());
                sqlParam[4] = new SQLiteParameter("@GuestName", "");
                sqlParam[5] = new SQLiteParameter("@StrTime", WorkTime.ToString("yyyy-MM-dd HH:mm:ss"));

                // The earliest shift start decides the business day. StartTime is compared as an
                // HHmm number.
                this.sql = "SELECT MIN(StartTime) FROM TBOrderList";
                string MinOrder = SqlHelper.ExecuteScalar(CommandType.Text, this.sql).ToString();
                if (MinOrder.Trim() == "")
                {
                    sqlParam[6] = new SQLiteParameter("@StrWorkTime", WorkTime.ToString("yyyyMMdd"));
                }
                else
                {
                    // A checkout before the earliest shift start counts toward the previous date:
                    // with the earliest start "0600", a checkout at 02:30 gives 230 < 600, so the
                    // date is WorkTime minus one day.
                    if (Convert.ToInt32(WorkTime.ToString("HHmm")) < Convert.ToInt32(MinOrder))
                    {
                        sqlParam[6] = new SQLiteParameter("@StrWorkTime", WorkTime.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        sqlParam[6] = new SQLiteParameter("@StrWorkTime", WorkTime.ToString("yyyyMMdd"));
                    }
                }

                sqlParam[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                sqlParam[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                sqlParam[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);

                // Picks the shift: "1" with no shifts, the only OrderID with one. With several,
                // row i matches from its start today until the next row's start on the following
                // date. The last row also wraps to the first row's start and matches anything
                // before that start today. The loop does not stop, so the last match wins. With
                // starts 0600 and 1400 at 15:00, both rows match and the 1400 row wins. At 03:00
                // only the last row matches.
                this.sql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                tableTmp = SqlHelper.ExecuteTables(CommandType.Text, this.sql);
                if (tableTmp.Rows.Count == 0)
                {
                    sqlParam[10] = new SQLiteParameter("@StrOrderID", "1");
                }
                else if (tableTmp.Rows.Count == 1)
                {
                    sqlParam[10] = new SQLiteParameter("@StrOrderID", tableTmp.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int i = 0; i < tableTmp.Rows.Count; i++)
                    {
                        if (i == tableTmp.Rows.Count - 1)
                        {
                            // StartTime must be at least four characters, HHmm; its first two
                            // characters give the hour and the next two the minute.
                            if ((Convert.ToDateTime(WorkTime.ToString("yyyy-MM-dd ") + tableTmp.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" +
                                tableTmp.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= WorkTime &&
                                    WorkTime < Convert.ToDateTime(WorkTime.AddDays(1).ToString("yyyy-MM-dd ") + tableTmp.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    tableTmp.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")) ||
                                    WorkTime < Convert.ToDateTime(WorkTime.ToString("yyyy-MM-dd ") + tableTmp.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    tableTmp.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                sqlParam[10] = new SQLiteParameter("@StrOrderID", tableTmp.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(WorkTime.ToString("yyyy-MM-dd ") + tableTmp.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" +
                                tableTmp.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= WorkTime &&
                                    WorkTime < Convert.ToDateTime(WorkTime.AddDays(1).ToString("yyyy-MM-dd ") + tableTmp.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    tableTmp.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                sqlParam[10] = new SQLiteParameter("@StrOrderID", tableTmp.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                }

                sqlParam[11] = new SQLiteParameter("@GroupID", "");
                sqlParam[12] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                sqlParam[13] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                sqlParam[14] = new SQLiteParameter("@Service", txtService.Text);

                // A positive service charge also records a TBWaiterBonus row for the current user
                // under this bill, inside the same transaction.
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    SQLiteParameter[] bonusParam = new SQLiteParameter[3];
                    bonusParam[0] = new SQLiteParameter("@UserID", ParamInfo.USER_ID);
                    bonusParam[1] = new SQLiteParameter("@InputID", txtInputID.Text);
                    bonusParam[2] = new SQLiteParameter("@Service", txtService.Text);
                    sql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, bonusParam);
                }

                sqlParam[15] = new SQLiteParameter("@Rate", "0");

                // The amount due is the greater of the item total and the minimum spend, plus
                // service: price 80, minimum 100, service 10 gives 110. When price equals the
                // minimum, either branch gives the same value.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    sqlParam[16] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                }
                else
                {
                    sqlParam[16] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                }

                // Discounts, points, card, ticket, IC, credit and cash amounts are all "0" or
                // empty, because no payment is taken on this bill.
                sqlParam[17] = new SQLiteParameter("@CardDisCount", "0");
                sqlParam[18] = new SQLiteParameter("@DisCountType", "");
                sqlParam[19] = new SQLiteParameter("@DisCountCard", "");
                sqlParam[20] = new SQLiteParameter("@PointCard", "");
                sqlParam[21] = new SQLiteParameter("@PointNum", "0");
                sqlParam[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                sqlParam[23] = new SQLiteParameter("@DJDisCount", "0");
                sqlParam[24] = new SQLiteParameter("@ReceivedCard", "0");
                sqlParam[25] = new SQLiteParameter("@MenberID", "");
                sqlParam[26] = new SQLiteParameter("@CardID", "");
                sqlParam[27] = new SQLiteParameter("@ReceivedTicket", "0");
                sqlParam[28] = new SQLiteParameter("@ReceivedIC", "0");
                sqlParam[29] = new SQLiteParameter("@ICCardNO", "");
                sqlParam[30] = new SQLiteParameter("@ReceivedCredit", "0");
                sqlParam[31] = new SQLiteParameter("@CompanyID", "");
                sqlParam[32] = new SQLiteParameter("@IsSettle", "2");
                sqlParam[33] = new SQLiteParameter("@SettleType", "2");
                sqlParam[34] = new SQLiteParameter("@ReceivedCash", "0");
                if (Convert.ToInt32(sqlParam[34].Value) < 0)
                {
                    sqlParam[34].Value = "0";
                }
                decimal sumPrice = 0;
                decimal sumCost = 0;
                // Totals the grid lines, CPrice × Counts and MPrice × Counts, and sets SPrice to 0
                // on this bill's saved lines, matched by bill number and the grid's OrderNo.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    sumPrice = sumPrice + Convert.ToDecimal(gvConsum.Rows[i].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    sumCost = sumCost + Convert.ToDecimal(gvConsum.Rows[i].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);

                    sql = "UPDATE TBConsumList SET SPrice=0 WHERE InputID=@InputID AND  OrderNo=@OrderNo";
                    SQLiteParameter[] consumParam = new SQLiteParameter[2];
                    consumParam[0] = new SQLiteParameter("@InputID", SBillID);
                    consumParam[1] = new SQLiteParameter("@OrderNo", Convert.ToString(gvConsum.Rows[i].Cells["OrderNo"].Value));
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, consumParam);
                }
                // @SumCost receives the CPrice total and @MPrice receives the MPrice total.
                sqlParam[35] = new SQLiteParameter("@SumCost", sumPrice);
                sqlParam[36] = new SQLiteParameter("@MPrice", sumCost);
                sqlParam[37] = new SQLiteParameter("@Memos", txtMemo.Text);

                // Start and end use the same WorkTime, so the bill opens and closes at the same
                // moment.
                sqlParam[38] = new SQLiteParameter("@EndTime", WorkTime.ToString("yyyy-MM-dd HH:mm:ss"));

                // The end business day uses the same earliest-shift rule as @StrWorkTime above.
                sql = "SELECT MIN(StartTime) FROM TBOrderList";
                MinOrder = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                if (MinOrder.Trim() == "")
                {
                    sqlParam[39] = new SQLiteParameter("@EndWorkTime", WorkTime.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(WorkTime.ToString("HHmm")) < Convert.ToInt32(MinOrder))
                    {
                        sqlParam[39] = new SQLiteParameter("@EndWorkTime", WorkTime.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        sqlParam[39] = new SQLiteParameter("@EndWorkTime", WorkTime.ToString("yyyyMMdd"));
                    }
                }

                sqlParam[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                sqlParam[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                sqlParam[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                // Same shift lookup for @EndOrderID. Here a window that is not the last runs from
                // its start to the next row's start on the same date.
                sql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                tableTmp = SqlHelper.ExecuteTables(CommandType.Text, sql);
                if (tableTmp.Rows.Count == 0)
                {
                    sqlParam[43] = new SQLiteParameter("@EndOrderID", "1");
                }
                else if (tableTmp.Rows.Count == 1)
                {
                    sqlParam[43] = new SQLiteParameter("@EndOrderID", tableTmp.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int i = 0; i < tableTmp.Rows.Count; i++)
                    {
                        if (i == tableTmp.Rows.Count - 1)
                        {
                            if ((Convert.ToDateTime(WorkTime.ToString("yyyy-MM-dd ") + tableTmp.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" +
                                tableTmp.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= WorkTime &&
                                    WorkTime < Convert.ToDateTime(WorkTime.AddDays(1).ToString("yyyy-MM-dd ") + tableTmp.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    tableTmp.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")) ||
                                    WorkTime < Convert.ToDateTime(WorkTime.ToString("yyyy-MM-dd ") + tableTmp.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    tableTmp.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                sqlParam[43] = new SQLiteParameter("@EndOrderID", tableTmp.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(WorkTime.ToString("yyyy-MM-dd ") + tableTmp.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" +
                                tableTmp.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= WorkTime &&
                                    WorkTime < Convert.ToDateTime(WorkTime.ToString("yyyy-MM-dd ") + tableTmp.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    tableTmp.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                sqlParam[43] = new SQLiteParameter("@EndOrderID", tableTmp.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                }
                sqlParam[44] = new SQLiteParameter("Invoice", "0");

                // Writes the bill header using the query text from GetInserTBCheckInQuery and the
                // 45 parameters built above.
                SqlHelper.ExecuteNonQuery(CommandType.Text, this.GetInserTBCheckInQuery(), sqlParam);

                // Sets the table's state to 2. CheckInTime here comes from the local machine
                // clock, not from WorkTime.
                this.sql = "UPDATE TBTableList SET TableState=2,CheckInTime='" + System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE TableID=@TableID";
                SQLiteParameter[] tableParam = new SQLiteParameter[1];
                tableParam[0] = new SQLiteParameter("@TableID", txtTable.Text);
                SqlHelper.ExecuteNonQuery(CommandType.Text, this.sql, tableParam);
                // Commits the bill, lines, stock, bonus and table update together; the rest of the
                // method only builds and prints the receipt.
                SqlHelper.EndTransaction(true);

                #endregion 检查信息

                #region 打印报表

                // Seven report parameters: bill number, table or sequence line, an empty PriceA,
                // the amount summary, cashier, time and shop footer.
                ReportParameter[] RePara = new ReportParameter[7];
                RePara[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                // PRINTNUMTYPE "0" prints the table number with the guest count; any other value
                // prints the 4-digit sequence from the bill number, for example "0008".
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    RePara[1] = new ReportParameter("TableID",
                        "餐台号：" +
                        this.txtTable.Text + "   [" +
                        this.txtGuestCount.Text + "位]");
                }
                else
                {
                    RePara[1] = new ReportParameter("TableID",
                        "顺序号：" +
                        this.txtInputID.Text.Trim().Substring(8, 4) + "   [" +
                        this.txtGuestCount.Text + "位]");
                }
                RePara[2] = new ReportParameter("PriceA", "");
                // The summary text is built line by line with CRLF. The minimum-spend line appears
                // only when the price is below the minimum, and the service line only when service
                // is above zero. The amount due and the free amount are the same figure, the
                // greater of price and minimum plus service, shown with one decimal: 80, 100 and
                // 10 print "110.0" twice.
                string StrCheckIn = "";
                StrCheckIn = StrCheckIn + "消费 总 额：" + txtPrice.Text + "\r\n";
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    StrCheckIn = StrCheckIn + "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    StrCheckIn = StrCheckIn + "服  务  费：" + txtService.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    StrCheckIn = StrCheckIn + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    StrCheckIn = StrCheckIn + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                else
                {
                    StrCheckIn = StrCheckIn + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    StrCheckIn = StrCheckIn + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                StrCheckIn = StrCheckIn + "免单 备 注：" + txtMemo.Text;
                RePara[3] = new ReportParameter("InType", StrCheckIn);
                RePara[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                RePara[5] = new ReportParameter("InTime", "收银时间：" + WorkTime.ToString());
                RePara[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");

                // Receipt lines come from the gvConsum grid by BuyFlag. "1" and "5" print SPrice ×
                // Counts as the price. "2" and "4" print with a suffix and 0.0, but only when
                // PRINTBACK is "0". "3" always prints with a suffix and 0.0. Any other flag prints
                // nothing.
                DsReport.CheckOutDataTable dtTmp1 = new DsReport.CheckOutDataTable();
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow drNew = dtTmp1.NewRow();
                        drNew["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        drNew["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        // For example, SPrice 12.5 and Counts 2 give NUM "12.5×2" and PC "25.0".
                        drNew["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        dtTmp1.Rows.Add(drNew);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow drNew = dtTmp1.NewRow();
                            drNew["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            drNew["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            drNew["PC"] = "0.0";
                            dtTmp1.Rows.Add(drNew);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow drNew = dtTmp1.NewRow();
                            drNew["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            drNew["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            drNew["PC"] = "0.0";
                            dtTmp1.Rows.Add(drNew);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow drNew = dtTmp1.NewRow();
                        drNew["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        drNew["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        drNew["PC"] = "0.0";
                        dtTmp1.Rows.Add(drNew);
                    }
                }

                // Prints as many receipt copies as PRINTPAGE0 says; a value of 0 prints none but
                // still goes on to PrintCookTag and closes.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                {
                    this.PrintCheckOutTag(dtTmp1, RePara);
                }

                // The PrintCookTag call and closing the form happen only after every receipt copy
                // has been sent.
                PrintCookTag();
                DialogResult = DialogResult.OK;
                this.Close();

                #endregion 打印报表
            }
            catch (Exception ex)
            {
                // Errors are shown to the user, as in btnPrint_Click below. One before the commit
                // first undoes every write.
                SqlHelper.EndTransaction(false);
                // Shows the exception message through ShowMessge, the same way btnPrint_Click
                // does.
                ShowMessge(1, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Prints through PrintTag without touching the database or any transaction; any exception
        /// only becomes a message.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                PrintTag();
            }
            catch (Exception ex)
            {
                ShowMessge(1, ex.Message.ToString());
            }
        }
    }
}
