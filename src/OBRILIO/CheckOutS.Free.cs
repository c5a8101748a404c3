/*
 * Performs a free checkout, where the payable amount is waived, for the current bill or for every
 * bill in a merged group, then prints the receipt. btnMian_Click checks that a memo was entered
 * and opens a transaction on SqlHelper. It then builds a work list of bills and SQL text with
 * @InputID0, @InputID1… placeholders; GetInputIDParms turns the same ordered list of bill IDs into
 * matching parameters. The ordered items are copied to history and deleted, each check-in record
 * is closed with settle type 2, and each table is reset to state 1. After the commit, the receipt
 * is built from the grid and printed, and the form closes.
 */
#region using
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.IO.Ports;
using System.Data.SQLite;

using Microsoft.Reporting.WinForms;

using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

#endregion

namespace TortaVo.RENRONIX.OBRILIO
{
public partial class CheckOutS : TortaVo.RENRONIX.Common.Controls.BaseForm
{
    #region Control Clicked

    /// <summary>
    /// Handles the free-checkout confirmation. The stored and printed amounts come from txtPrice
    /// (consumption), txtMin (minimum charge) and txtService (service charge). These must hold
    /// decimal text, or Convert.ToDecimal throws and control passes to the catch handler.
    /// </summary>
    private void btnMian_Click(object sender, EventArgs e)
    {
        string sSql = "";
        string sDelSql = "";
        SQLiteParameter[] arParms;
        SQLiteParameter[] arBonusParms;
        DataTable dtList;
        // Work list with one string per bill, laid out as "InputID,TableID,UserID,Service", where
        // UserID is "0" when the table has no assigned user. Later steps split each entry on
        // commas, so none of the four fields may contain one.
        ArrayList alWait = new ArrayList();
        // Bill IDs, kept in the same order as the @InputID placeholders appended to the SELECT and
        // DELETE text, so parameter n always matches placeholder n.
        ArrayList alInputIDs = new ArrayList();
        string sInputID = "";
        string sTableID = "";
        // Identifies the bill that receives the real totals. In single mode it is the bill itself;
        // in merged mode it is the group ID.
        string sGroupID = "";

        try
        {
            // This check runs before the transaction is opened, so the early return leaves nothing
            // to undo.
            if (txtMemo.Text.Trim() == "")
            {
                ShowMessge(1, "请输入免单结账的备注信息！");
                txtMemo.Focus();
                return;
            }
            SqlHelper.BeginTransaction();

            // One server timestamp is used for every EndTime, CheckInTime, business-date and shift
            // calculation, and for the printed time, so all records of a group agree.
            DateTime dtTime = d.GetServerTime();

            // An empty Tag means a single bill is being settled; otherwise the Tag holds the group
            // ID of a merged checkout.
            if (btnOK.Tag.ToString().Trim() == "")
            {
                //单桌结账方式
                sSql = "SELECT UserID FROM TBTableList WHERE TableID=@TableID";
                object objUser = SqlHelper.ExecuteScalar(CommandType.Text, sSql,
                    new SQLiteParameter[] { new SQLiteParameter("@TableID", txtTable.Text) });
                // A table with no assigned user yields DBNull and is recorded as user "0", which
                // later stops a waiter bonus from being written.
                if (objUser is DBNull)
                {
                    // In single mode the service amount is taken as typed in txtService rather
                    // than recomputed from the table type.
                    alWait.Add(txtInputID.Text.Trim() + "," + txtTable.Text + ",0," + txtService.Text);
                }
                else
                {
                    alWait.Add(txtInputID.Text.Trim() + "," + txtTable.Text + "," + objUser.ToString() + "," + txtService.Text);
                }

                alInputIDs.Add(txtInputID.Text.Trim());

                // A single bill needs only the first placeholder, matching the one entry added to
                // alInputIDs.
                sSql = "SELECT * FROM TBConsumList WHERE InputID=@InputID0";

                sDelSql = "DELETE FROM TBConsumList WHERE InputID=@InputID0";

                sGroupID = txtInputID.Text.Trim();
            }
            else
            {
                //合并结账方式
                sSql = "SELECT InputID,TableID,(SELECT BaseConsume FROM TBTableType WHERE TypeID IN " +
                        "(SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) BaseConsume," +
                        "(SELECT Service FROM TBTableType WHERE TypeID IN " +
                        "(SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) Service," +
                        "(SELECT UserID FROM TBTableList WHERE TableID=TBCheckIn.TableID) UserID," +
                        "(SELECT Amount FROM TBTableList WHERE TableID=TBCheckIn.TableID) Amount " +
                        "FROM TBCheckIn WHERE GroupID=@GroupID";

                // Each row of the group carries its table's minimum charge and service rate from
                // TBTableType, plus the table's user and current amount from TBTableList.
                DataTable dtCheckIn = SqlHelper.ExecuteTables(CommandType.Text, sSql,
                    new SQLiteParameter[] { new SQLiteParameter("@GroupID", btnOK.Tag.ToString().Trim()) });

                // The WHERE clauses are grown inside the loop, one " InputID=@InputIDi OR " per
                // check-in row.
                sSql = "SELECT * FROM TBConsumList WHERE ";

                sDelSql = "DELETE FROM TBConsumList WHERE ";

                string sDeposit = "0";

                for (int i = 0; i < dtCheckIn.Rows.Count; i++)
                {
                    // Service for each table is its rate times the larger of its amount and its
                    // minimum charge. For example, Amount 300, BaseConsume 200 and Service 0.1
                    // give "30.0", while Amount 150 gives 200 × 0.1 = "20.0". Equal values take
                    // the else branch with the same result.
                    if (Convert.ToDecimal(dtCheckIn.Rows[i]["Amount"].ToString()) >
                        Convert.ToDecimal(dtCheckIn.Rows[i]["BaseConsume"].ToString()))
                    {
                        sDeposit = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[i]["Amount"].ToString()) *
                            Convert.ToDecimal(dtCheckIn.Rows[i]["Service"].ToString())).ToString("0.0");
                    }
                    else
                    {
                        sDeposit = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[i]["BaseConsume"].ToString()) *
                            Convert.ToDecimal(dtCheckIn.Rows[i]["Service"].ToString())).ToString("0.0");
                    }

                    //加入等到队列
                    if (dtCheckIn.Rows[i]["UserID"].ToString().Trim() == "")
                    {
                        // Uses the same four-field layout as the single-bill entry; a blank UserID
                        // becomes "0".
                        alWait.Add(dtCheckIn.Rows[i]["InputID"].ToString() + "," + dtCheckIn.Rows[i]["TableID"].ToString() + ",0," + sDeposit);
                    }
                    else
                    {
                        alWait.Add(dtCheckIn.Rows[i]["InputID"].ToString() + "," + dtCheckIn.Rows[i]["TableID"].ToString() + "," +
                            dtCheckIn.Rows[i]["UserID"].ToString() + "," + sDeposit);
                    }

                    alInputIDs.Add(dtCheckIn.Rows[i]["InputID"].ToString());

                    // The placeholder index is the row index, which is also this bill's position
                    // in alInputIDs, so the text and GetInputIDParms line up.
                    sSql = sSql + " InputID=@InputID" + i.ToString() + " OR ";
                    sDelSql = sDelSql + " InputID=@InputID" + i.ToString() + " OR ";
                }

                // Cutting the last three characters drops the trailing "OR ". For example, two
                // rows leave "… InputID=@InputID0 OR  InputID=@InputID1 ".
                sSql = sSql.Substring(0, sSql.Length - 3);

                sDelSql = sDelSql.Substring(0, sDelSql.Length - 3);

                // In merged mode, only a bill whose InputID equals the group ID is treated as the
                // main bill in the update loop below.
                sGroupID = btnOK.Tag.ToString().Trim();
            }

            //获取用餐明细记录
            dtList = SqlHelper.ExecuteTables(CommandType.Text, sSql, GetInputIDParms(alInputIDs));

            //历史用餐明细记录
            for (int i = 0; i < dtList.Rows.Count; i++)
            {
                // Each consumption row is copied to the history table with 22 named values. The
                // copies must be inserted before the DELETE below removes the source rows, and
                // both steps run inside the same transaction.
                arParms = new SQLiteParameter[22];

                arParms[0] = new SQLiteParameter("@InputID", dtList.Rows[i]["InputID"].ToString());
                arParms[1] = new SQLiteParameter("@OrderNo", dtList.Rows[i]["OrderNo"].ToString());
                arParms[2] = new SQLiteParameter("@MenuID", dtList.Rows[i]["MenuID"].ToString());
                arParms[3] = new SQLiteParameter("@SPrice", dtList.Rows[i]["SPrice"].ToString());
                arParms[4] = new SQLiteParameter("@ZPrice", dtList.Rows[i]["SPrice"].ToString());
                arParms[5] = new SQLiteParameter("@CPrice", dtList.Rows[i]["CPrice"].ToString());
                arParms[6] = new SQLiteParameter("@MPrice", dtList.Rows[i]["MPrice"].ToString());
                arParms[7] = new SQLiteParameter("@Rate", dtList.Rows[i]["Rate"].ToString());
                // BuyTime is parsed and rewritten as "yyyy-MM-dd HH:mm:ss", so history rows share
                // one text format.
                arParms[8] = new SQLiteParameter("@BuyTime", (Convert.ToDateTime(dtList.Rows[i]["BuyTime"].ToString())).ToString("yyyy-MM-dd HH:mm:ss"));
                arParms[9] = new SQLiteParameter("@BuyFlag", dtList.Rows[i]["BuyFlag"].ToString());
                arParms[10] = new SQLiteParameter("@TargetID", dtList.Rows[i]["TargetID"].ToString());
                arParms[11] = new SQLiteParameter("@BuyType", dtList.Rows[i]["BuyType"].ToString());
                arParms[12] = new SQLiteParameter("@Counts", dtList.Rows[i]["Counts"].ToString());
                arParms[13] = new SQLiteParameter("@CountFlag", dtList.Rows[i]["CountFlag"].ToString());
                arParms[14] = new SQLiteParameter("@InUser", dtList.Rows[i]["InUser"].ToString());
                arParms[15] = new SQLiteParameter("@TerminalID", dtList.Rows[i]["TerminalID"].ToString());
                arParms[16] = new SQLiteParameter("@Memos", dtList.Rows[i]["Memos"].ToString());
                arParms[17] = new SQLiteParameter("@PlaceID", dtList.Rows[i]["PlaceID"].ToString());
                arParms[18] = new SQLiteParameter("@MenuType", dtList.Rows[i]["MenuType"].ToString());
                arParms[19] = new SQLiteParameter("@UnitID", dtList.Rows[i]["UnitID"].ToString());
                arParms[20] = new SQLiteParameter("@ClassID", dtList.Rows[i]["ClassID"].ToString());
                // This is the same settle type that the update loop writes to each check-in
                // record.
                arParms[21] = new SQLiteParameter("@SettleType", "2");

                // The insert text comes from GetInsertTBEndConsumList and is bound to the 22 named
                // values above.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBEndConsumList(), arParms);
            }

            // This uses the same placeholder text and parameter order as the SELECT, so the rows
            // removed are exactly the ones just copied.
            SqlHelper.ExecuteNonQuery(CommandType.Text, sDelSql, GetInputIDParms(alInputIDs));

            for (int i = 0; i < alWait.Count; i++) //更新检查记录表
            {
                // These are fields 0 and 1 of the entry; field 2 holds the user and field 3 the
                // service amount.
                sInputID = alWait[i].ToString().Split(',')[0];
                sTableID = alWait[i].ToString().Split(',')[1];

                // Both branches below fill the same 33 named values for the check-in update; they
                // differ in the amounts and the memo.
                arParms = new SQLiteParameter[33];

                arParms[0] = new SQLiteParameter("InputID", sInputID);

                // Only the main bill carries the consumption, minimum, payable total, costs,
                // operator memo and invoice. Other bills in the group get zeros.
                if (sInputID == sGroupID)
                {
                    // Consumption and minimum charge are stored exactly as typed on the form.
                    arParms[1] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                    arParms[2] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                    arParms[3] = new SQLiteParameter("@Service", alWait[i].ToString().Split(',')[3]);

                    // A waiter bonus row is written only when the service amount is positive and a
                    // user is assigned, meaning field 2 is not "0".
                    if (Convert.ToDecimal(alWait[i].ToString().Split(',')[3]) > 0)
                    {
                        if (alWait[i].ToString().Split(',')[2].Trim() != "0")
                        {
                            //原生餐台或服务员属性
                            arBonusParms = new SQLiteParameter[3];
                            // The bonus row records the user, the bill and the service amount from
                            // the work-list entry.
                            arBonusParms[0] = new SQLiteParameter("@UserID", alWait[i].ToString().Split(',')[2].Trim());
                            arBonusParms[1] = new SQLiteParameter("@InputID", alWait[i].ToString().Split(',')[0]);
                            arBonusParms[2] = new SQLiteParameter("@Service", alWait[i].ToString().Split(',')[3]);
                            sSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sSql, arBonusParms);
                        }
                    }

                    // The payable amount is the larger of consumption and minimum, plus service.
                    // For example, price 180, minimum 200 and service 20 give 220, while price 250
                    // gives 270.
                    if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                    {
                        arParms[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                    }
                    else
                    {
                        arParms[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                    }

                    // No card, points, ticket, IC card, credit or cash receipt is recorded, yet
                    // IsSettle is 1, so the bill closes with nothing received.
                    arParms[5] = new SQLiteParameter("@CardDisCount", "0");
                    arParms[6] = new SQLiteParameter("@DisCountType", "");
                    arParms[7] = new SQLiteParameter("@DisCountCard", "");
                    arParms[8] = new SQLiteParameter("@PointCard", "");
                    arParms[9] = new SQLiteParameter("@PointNum", "0");
                    arParms[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                    arParms[11] = new SQLiteParameter("@DJDisCount", "0");
                    arParms[12] = new SQLiteParameter("@ReceivedCard", "0");
                    arParms[13] = new SQLiteParameter("@MenberID", "");
                    arParms[14] = new SQLiteParameter("@CardID", "");
                    arParms[15] = new SQLiteParameter("@ReceivedTicket", "0");
                    arParms[16] = new SQLiteParameter("@ReceivedIC", "0");
                    arParms[17] = new SQLiteParameter("@ICCardNO", "");
                    arParms[18] = new SQLiteParameter("@ReceivedCredit", "0");
                    arParms[19] = new SQLiteParameter("@CompanyID", "");
                    arParms[20] = new SQLiteParameter("@IsSettle", "1");
                    arParms[21] = new SQLiteParameter("@SettleType", "2");
                    arParms[22] = new SQLiteParameter("@ReceivedCash", "0");
                    // Cost totals are summed from the grid rather than from the database rows,
                    // each as unit value times count. For example, CPrice 12 × 3 plus 8 × 2 gives
                    // SumCost 52.
                    decimal dCon = 0;
                    decimal dMPrice = 0;
                    for (int j = 0; j < gvConsum.Rows.Count; j++)
                    {
                        dCon = dCon + Convert.ToDecimal(gvConsum.Rows[j].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value);
                        dMPrice = dMPrice + Convert.ToDecimal(gvConsum.Rows[j].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value);
                    }
                    arParms[23] = new SQLiteParameter("@SumCost", dCon);
                    arParms[24] = new SQLiteParameter("@MPrice", dMPrice);
                    arParms[25] = new SQLiteParameter("@Memos", txtMemo.Text);
                    arParms[26] = new SQLiteParameter("@EndTime", dtTime.ToString("yyyy-MM-dd HH:mm:ss"));

                    // The earliest shift start, stored as an "HHmm" string, marks where a business
                    // day begins.
                    sSql = "SELECT MIN(StartTime) FROM TBOrderList";
                    string sStartTime = SqlHelper.ExecuteScalar(CommandType.Text, sSql).ToString();
                    // An empty result falls back to the calendar date of the checkout.
                    if (sStartTime.Trim() == "")
                    {
                        arParms[27] = new SQLiteParameter("@EndWorkTime", dtTime.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        // Times before the first shift count toward the previous business day. For
                        // example, with start "0600", a checkout at 02:30 compares 230 < 600 and
                        // takes yesterday's date.
                        if (Convert.ToInt32(dtTime.ToString("HHmm")) < Convert.ToInt32(sStartTime))
                        {
                            arParms[27] = new SQLiteParameter("@EndWorkTime", dtTime.AddDays(-1).ToString("yyyyMMdd"));
                        }
                        else
                        {
                            arParms[27] = new SQLiteParameter("@EndWorkTime", dtTime.ToString("yyyyMMdd"));
                        }
                    }

                    // The user, place and counter of the current session are recorded as the
                    // closer of the bill.
                    arParms[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                    arParms[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                    arParms[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);

                    // Shifts are sorted by start time; the one whose window contains dtTime
                    // supplies EndOrderID.
                    sSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";

                    DataTable dtCLass = SqlHelper.ExecuteTables(CommandType.Text, sSql);

                    // With no shifts the ID "1" is used, and with exactly one shift that shift
                    // applies at any time.
                    if (dtCLass.Rows.Count == 0)
                    {
                        arParms[31] = new SQLiteParameter("@EndOrderID", "1");
                    }
                    else if (dtCLass.Rows.Count == 1)
                    {
                        arParms[31] = new SQLiteParameter("@EndOrderID", dtCLass.Rows[0]["OrderID"].ToString());
                    }
                    else
                    {
                        // Later matches overwrite earlier ones, so the last shift whose window
                        // holds dtTime is the one kept.
                        for (int j = 0; j < dtCLass.Rows.Count; j++)
                        {
                            if (j == dtCLass.Rows.Count - 1)
                            {
                                // The last shift runs from its start today to the first shift's
                                // start tomorrow, and it also covers any time before the first
                                // shift's start today. For example, with shifts 0800 and 1600,
                                // 20:00 matches the first clause and 03:00 matches the second.
                                if ((Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") +
                                    dtCLass.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    dtCLass.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtTime
                                    && dtTime < Convert.ToDateTime(dtTime.AddDays(1).ToString("yyyy-MM-dd ") +
                                    dtCLass.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    dtCLass.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    || dtTime < Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") +
                                    dtCLass.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    dtCLass.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    arParms[31] = new SQLiteParameter("@EndOrderID", dtCLass.Rows[j]["OrderID"].ToString());
                                }
                            }
                            else
                            {
                                // Every other shift covers the span from its own start up to, but
                                // not including, the next shift's start on today's date. For
                                // example, 10:00 falls in 0800–1600.
                                if (Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") +
                                   dtCLass.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" +
                                   dtCLass.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtTime
                                   && dtTime < Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") +
                                   dtCLass.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" +
                                   dtCLass.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    arParms[31] = new SQLiteParameter("@EndOrderID", dtCLass.Rows[j]["OrderID"].ToString());
                                }
                            }
                        }
                    }

                    // A blank invoice field is stored as "0".
                    if (txtInvoice.Text.Trim() == "")
                    {
                        arParms[32] = new SQLiteParameter("Invoice", "0");
                    }
                    else
                    {
                        arParms[32] = new SQLiteParameter("Invoice", txtInvoice.Text);
                    }
                }
                else
                {
                    //添加其他记录
                    arParms[1] = new SQLiteParameter("@ConsumPrice", "0");
                    // Secondary bills in a merged group close with zero consumption and minimum,
                    // but keep their own service value and waiter bonus.
                    arParms[2] = new SQLiteParameter("@BaseConsume", "0");
                    arParms[3] = new SQLiteParameter("@Service", alWait[i].ToString().Split(',')[3]);

                    if (Convert.ToDecimal(alWait[i].ToString().Split(',')[3]) > 0)
                    {
                        if (alWait[i].ToString().Split(',')[2].Trim() != "0")
                        {
                            //原生餐台或服务员属性
                            arBonusParms = new SQLiteParameter[3];
                            arBonusParms[0] = new SQLiteParameter("@UserID", alWait[i].ToString().Split(',')[2].Trim());
                            arBonusParms[1] = new SQLiteParameter("@InputID", alWait[i].ToString().Split(',')[0]);
                            arBonusParms[2] = new SQLiteParameter("@Service", alWait[i].ToString().Split(',')[3]);
                            sSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sSql, arBonusParms);
                        }
                    }

                    // Secondary bills owe nothing; the group's payable total is stored only on the
                    // main bill.
                    arParms[4] = new SQLiteParameter("@SumShould", "0");
                    arParms[5] = new SQLiteParameter("@CardDisCount", "0");
                    arParms[6] = new SQLiteParameter("@DisCountType", "0");
                    arParms[7] = new SQLiteParameter("@DisCountCard", "");
                    arParms[8] = new SQLiteParameter("@PointCard", "");
                    arParms[9] = new SQLiteParameter("@PointNum", "0");
                    arParms[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                    arParms[11] = new SQLiteParameter("@DJDisCount", "0");
                    arParms[12] = new SQLiteParameter("@ReceivedCard", "0");
                    arParms[13] = new SQLiteParameter("@MenberID", "");
                    arParms[14] = new SQLiteParameter("@CardID", "");
                    arParms[15] = new SQLiteParameter("@ReceivedTicket", "0");
                    arParms[16] = new SQLiteParameter("@ReceivedIC", "0");
                    arParms[17] = new SQLiteParameter("@ICCardNO", "");
                    arParms[18] = new SQLiteParameter("@ReceivedCredit", "0");
                    arParms[19] = new SQLiteParameter("@CompanyID", "");
                    arParms[20] = new SQLiteParameter("@IsSettle", "1");
                    arParms[21] = new SQLiteParameter("@SettleType", "2");
                    arParms[22] = new SQLiteParameter("@ReceivedCash", "0");
                    arParms[23] = new SQLiteParameter("@SumCost", "0");
                    arParms[24] = new SQLiteParameter("@MPrice", "0");
                    // The memo points to the bill number shown on the form instead of carrying the
                    // operator's note.
                    arParms[25] = new SQLiteParameter("@Memos", "联合结账，结账账单号：" + txtInputID.Text);
                    arParms[26] = new SQLiteParameter("@EndTime", dtTime.ToString("yyyy-MM-dd HH:mm:ss"));

                    // The business date and shift are worked out the same way as for the main
                    // bill.
                    sSql = "SELECT MIN(StartTime) FROM TBOrderList";
                    string sStartTime = SqlHelper.ExecuteScalar(CommandType.Text, sSql).ToString();
                    if (sStartTime.Trim() == "")
                    {
                        arParms[27] = new SQLiteParameter("@EndWorkTime", dtTime.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        if (Convert.ToInt32(dtTime.ToString("HHmm")) < Convert.ToInt32(sStartTime))
                        {
                            arParms[27] = new SQLiteParameter("@EndWorkTime", dtTime.AddDays(-1).ToString("yyyyMMdd"));
                        }
                        else
                        {
                            arParms[27] = new SQLiteParameter("@EndWorkTime", dtTime.ToString("yyyyMMdd"));
                        }
                    }

                    arParms[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                    arParms[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                    arParms[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);

                    sSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";

                    DataTable dtCLass = SqlHelper.ExecuteTables(CommandType.Text, sSql);

                    if (dtCLass.Rows.Count == 0)
                    {
                        arParms[31] = new SQLiteParameter("@EndOrderID", "1");
                    }
                    else if (dtCLass.Rows.Count == 1)
                    {
                        arParms[31] = new SQLiteParameter("@EndOrderID", dtCLass.Rows[0]["OrderID"].ToString());
                    }
                    else
                    {
                        for (int j = 0; j < dtCLass.Rows.Count; j++)
                        {
                            if (j == dtCLass.Rows.Count - 1)
                            {
                                if ((Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") +
                                    dtCLass.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    dtCLass.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtTime
                                    && dtTime < Convert.ToDateTime(dtTime.AddDays(1).ToString("yyyy-MM-dd ") +
                                    dtCLass.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    dtCLass.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    || dtTime < Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") +
                                    dtCLass.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" +
                                    dtCLass.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    arParms[31] = new SQLiteParameter("@EndOrderID", dtCLass.Rows[j]["OrderID"].ToString());
                                }
                            }
                            else
                            {
                                if (Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") +
                                   dtCLass.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" +
                                   dtCLass.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtTime
                                   && dtTime < Convert.ToDateTime(dtTime.ToString("yyyy-MM-dd ") +
                                   dtCLass.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" +
                                   dtCLass.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    arParms[31] = new SQLiteParameter("@EndOrderID", dtCLass.Rows[j]["OrderID"].ToString());
                                }
                            }
                        }
                    }

                    if (txtInvoice.Text.Trim() == "")
                    {
                        arParms[32] = new SQLiteParameter("Invoice", "0");
                    }
                    else
                    {
                        arParms[32] = new SQLiteParameter("Invoice", txtInvoice.Text);
                    }
                }

                // Closes this bill's check-in record using the 33 values built above.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), arParms);

                //更新餐台状态
                arParms = new SQLiteParameter[6];

                // The table is released to state 1 with no bill, a zero amount and a zero deposit;
                // CheckInTime is set to the checkout time.
                arParms[0] = new SQLiteParameter("@TableID", sTableID);
                arParms[1] = new SQLiteParameter("@TableState", 1);
                arParms[2] = new SQLiteParameter("@InputID", "");
                arParms[3] = new SQLiteParameter("@Amount", "0");
                arParms[4] = new SQLiteParameter("@CheckInTime", dtTime.ToString("yyyy-MM-dd HH:mm:ss"));
                arParms[5] = new SQLiteParameter("@Deposit", "0");

                sSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount," +
                            "CheckInTime=@CheckInTime,Deposit=@Deposit WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sSql, arParms);

            }
            // All database work is committed here. Everything after this point only builds and
            // prints the receipt.
            SqlHelper.EndTransaction(true);

            //打印

            ReportParameter[] parms = new ReportParameter[7];
            parms[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
            // The printed table list starts with the form's table and appends each other table in
            // the work list, for example "A1,A2,A3".
            sTableID = txtTable.Text;
            for (int i = 0; i < alWait.Count; i++)
            {
                // Only entries whose table differs from the form's table are appended, so the
                // form's table is not listed twice.
                if (txtTable.Text.Trim() != alWait[i].ToString().Split(',')[1].Trim())
                {
                    sTableID = sTableID + "," + alWait[i].ToString().Split(',')[1];
                }
            }
            parms[1] = new ReportParameter("TableID", "餐台号：" + sTableID + "   [" + txtGuestCount.Text + "位]");
            parms[2] = new ReportParameter("PriceA", "");

            string sMsg = "";

            sMsg = sMsg + "消费 总 额：" + txtPrice.Text + "\r\n";
            // The minimum-charge line appears only when consumption is below the minimum.
            if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
            {
                sMsg = sMsg + "最低 消 费：" + txtMin.Text + "\r\n";
            }
            if (Convert.ToDecimal(txtService.Text) > 0)
            {
                sMsg = sMsg + "服  务  费：" + txtService.Text + "\r\n";
            }
            // The payable and waived amounts are the same figure: the larger of consumption and
            // minimum, plus service, formatted "0.0". For example, 180, 200 and 20 print "220.0"
            // on both lines. When consumption equals the minimum, the else branch gives the same
            // value.
            if (Convert.ToDecimal(txtPrice.Text) < 
                Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
            {
                sMsg = sMsg + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + 
                    Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                sMsg = sMsg + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) +
                    Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                sMsg = sMsg + "免单 备 注：" + txtMemo.Text;
            }
            else
            {
                sMsg = sMsg + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + 
                    Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                sMsg = sMsg + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) +
                    Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                sMsg = sMsg + "免单 备 注：" + txtMemo.Text;
            }

            parms[3] = new ReportParameter("InType", sMsg);
            // The cashier name, checkout time, and shop name with phone number complete the
            // remaining receipt parameters.
            parms[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
            parms[5] = new ReportParameter("InTime", "收银时间：" + dtTime.ToString());

            parms[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");

            // Receipt lines come from the grid, not from the rows copied to history.
            DsReport.CheckOutDataTable dt = new DsReport.CheckOutDataTable();
            for (int j = 0; j < gvConsum.Rows.Count; j++)
            {
                // Flags 1 and 5 print with their amount, SPrice × Counts. Flags 2 and 4 print with
                // the marks (退) and (转) at 0.0, but only when PRINTBACK is "0". Flag 3 always
                // prints with the mark (增) at 0.0. Any other flag is left off the receipt.
                if (gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "5")
                {
                    DataRow dr = dt.NewRow();
                    dr["NM"] = gvConsum.Rows[j].Cells["MenuName"].Value.ToString();
                    dr["NUM"] = gvConsum.Rows[j].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[j].Cells["Counts"].Value.ToString();
                    dr["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[j].Cells["SPrice"].Value) *
                        Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value)).ToString("0.0");

                    dt.Rows.Add(dr);
                }
                else if (gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "2")
                {
                    if (ParamInfo.PRINTBACK == "0")
                    {
                        DataRow dr = dt.NewRow();
                        dr["NM"] = gvConsum.Rows[j].Cells["MenuName"].Value.ToString() + "(退)";
                        dr["NUM"] = gvConsum.Rows[j].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[j].Cells["Counts"].Value.ToString();
                        dr["PC"] = "0.0";

                        dt.Rows.Add(dr);
                    }
                }
                else if (gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "4")
                {
                    if (ParamInfo.PRINTBACK == "0")
                    {
                        DataRow dr = dt.NewRow();
                        dr["NM"] = gvConsum.Rows[j].Cells["MenuName"].Value.ToString() + "(转)";
                        dr["NUM"] = gvConsum.Rows[j].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[j].Cells["Counts"].Value.ToString();
                        dr["PC"] = "0.0";

                        dt.Rows.Add(dr);
                    }
                }
                else if (gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "3")
                {
                    DataRow dr = dt.NewRow();
                    dr["NM"] = gvConsum.Rows[j].Cells["MenuName"].Value.ToString() + "(增)";
                    dr["NUM"] = gvConsum.Rows[j].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[j].Cells["Counts"].Value.ToString();
                    dr["PC"] = "0.0";

                    dt.Rows.Add(dr);
                }
            }

            // PRINTPAGE0 sets the number of copies; "0" prints none.
            for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
            {
                // Each copy is printed from the same line table and report parameters.
                PrintCheckOutTag(dt, parms);
            }

            // The form closes only after everything above has succeeded. On an exception, the
            // message is shown and the form stays open; one before the commit undoes every write.
            Close();

        }
        catch (Exception ex)
        {
            SqlHelper.EndTransaction(false);
            MessageBox.Show(ex.Message);
        }
    }

    #endregion

    private SQLiteParameter[] GetInputIDParms(ArrayList alInputIDs)
    {
        SQLiteParameter[] arParms = new SQLiteParameter[alInputIDs.Count];
        for (int i = 0; i < alInputIDs.Count; i++)
        {
            arParms[i] = new SQLiteParameter("@InputID" + i.ToString(), alInputIDs[i].ToString());
        }
        return arParms;
    }

}
}
