/*
 * Settles one bill, or every bill of a check-in group, with all received amounts at zero and
 * settle type "3", then prints a receipt. The work happens inside one database transaction. It
 * first builds one entry per bill in alTable, copies each consumption row to the end list through
 * GetInsertTBEndConsumList, and calls SetStockInfo for each item or set component. It then deletes
 * those rows, updates each check-in through GetUpdateTBCheckInQuery, adds waiter bonus rows and
 * resets each table. After the commit, the receipt is built from the text boxes and the gvConsum
 * grid, printed ParamInfo.PRINTPAGE0 times, and the form closes. The btnOK tag chooses between
 * single-bill and group mode.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutS : BaseForm
    {
        /// <summary>
        /// Builds a quoted SQL string literal by doubling each single quote and wrapping the result
        /// in single quotes, so a null value gives ''. For example, O'Neil becomes 'O''Neil'. It is
        /// used wherever a value is spliced into query text instead of being bound as a parameter.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
        /// <summary>
        /// 免单结账
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBack_Click(object sender, EventArgs e)
        {
            // strSql is reused for every query text in turn, and each assignment replaces the
            // previous statement, so its value matters only until the next SqlHelper call.
            string strSql = "";
            SQLiteParameter[] sqlParam;
            SQLiteParameter[] bonusParam;
            DataTable dt;
            // Holds one comma-joined string per bill to settle, in the form
            // InputID,TableID,UserID,Service. UserID is "0" when the table has no user. Later
            // loops split each entry on commas and read fields 0 to 3 by index, so a comma inside
            // any field would shift every field after it.
            ArrayList alTable = new ArrayList();
            string lsInputID = "";
            string lsTable = "";
            // The delete text and deleteParam are built in step: each @InputIDn placeholder in
            // lsDeleteSql has a matching parameter added to deleteParam.
            string lsDeleteSql = "";
            // Identifies the primary bill, which alone receives the real price, minimum and cost
            // totals in the check-in update. In single mode it is the bill number; in group mode
            // it is the group tag.
            string lsCheckID = "";
            List<SQLiteParameter> deleteParam = new List<SQLiteParameter>();
            try
            {
                //索取退单备注信息
                if (txtMemo.Text.Trim() == "")
                {
                    // A blank memo stops here, before the transaction begins, so nothing needs
                    // undoing.
                    ShowMessge(1, "请输入免单结账的备注信息！");
                    txtMemo.Focus();
                    return;
                }
                // Every write below runs inside this transaction. EndTransaction(true) commits
                // after the last table is reset, and the catch block passes false instead.
                SqlHelper.BeginTransaction();
                // The server time is read once, so EndTime, EndWorkTime, the shift lookup, the
                // reset CheckInTime and the printed time all share one instant.
                DateTime ldtTime = d.GetServerTime();
                // An empty btnOK tag selects single-bill mode. Otherwise the tag value is used as
                // the GroupID whose TBCheckIn rows are settled together.
                if (btnOK.Tag.ToString().Trim() == "")
                {
                    //单台
                    strSql = "SELECT UserID FROM TBTableList WHERE TableID=" + ToSqlLiteral(txtTable.Text);
                    object objUser = SqlHelper.ExecuteScalar(CommandType.Text, strSql);
                    // A null UserID on the table is stored as "0", which later suppresses the
                    // waiter bonus insert for this bill.
                    if (objUser is System.DBNull)
                    {
                        // In single mode the service amount comes straight from txtService, not
                        // from the table type.
                        alTable.Add(txtInputID.Text.Trim() + "," + txtTable.Text + ",0," + txtService.Text);
                    }
                    else
                    {
                        alTable.Add(txtInputID.Text.Trim() + "," + txtTable.Text + "," + objUser.ToString() + "," + txtService.Text);
                    }
                    // IsStock is pulled in by a subquery on TBMenuList, so the stock step below
                    // has each item's flag in the same row.
                    strSql = "SELECT InputID,OrderNo,MenuID,SPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,TargetID,BuyType,Counts,CountFlag,States,InUser,TerminalID,Memos,PlaceID,MenuType,UnitID,ClassID,(SELECT IsStock FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsStock " +
                              " FROM TBConsumList WHERE InputID=" + ToSqlLiteral(txtInputID.Text.Trim());
                    // Only one bill is involved in single mode, so one placeholder and one
                    // parameter are enough.
                    lsDeleteSql = "DELETE FROM TBConsumList WHERE InputID=@InputID0";
                    deleteParam.Add(new SQLiteParameter("@InputID0", txtInputID.Text.Trim()));
                    lsCheckID = txtInputID.Text.Trim();
                }
                else
                {
                    // For each check-in in the group, BaseConsume and the Service rate come from
                    // the table's type, while UserID and the running Amount come from the table
                    // row itself.
                    strSql = "SELECT InputID,TableID,(SELECT BaseConsume FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) BaseConsume," +
                        " (SELECT Service FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) Service,(SELECT UserID FROM TBTableList WHERE TableID=TBCheckIn.TableID) UserID," +
                        " (SELECT Amount FROM TBTableList WHERE TableID=TBCheckIn.TableID) Amount FROM TBCheckIn WHERE GroupID=" + ToSqlLiteral(btnOK.Tag.ToString().Trim());
                    // These group rows drive the loop below. The next query reuses dt, so these
                    // rows are gone once the consumption rows are read.
                    dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    strSql = "SELECT InputID,OrderNo,MenuID,SPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,TargetID,BuyType,Counts,CountFlag,States,InUser,TerminalID,Memos,PlaceID,MenuType,UnitID,ClassID,(SELECT IsStock FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsStock " +
                              " FROM TBConsumList WHERE";
                    lsDeleteSql = "DELETE FROM TBConsumList WHERE ";
                    // lsMin holds the service amount for the current group row, formatted to one
                    // decimal.
                    string lsMin = "0";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The service is the rate applied to the larger of Amount and BaseConsume.
                        // For example, Amount 120, BaseConsume 100 and Service 0.1 give 120 × 0.1
                        // = 12.0; Amount 80 with the same minimum gives 100 × 0.1 = 10.0.
                        if (Convert.ToDecimal(dt.Rows[i]["Amount"].ToString()) > Convert.ToDecimal(dt.Rows[i]["BaseConsume"].ToString()))
                        {
                            lsMin = Convert.ToDecimal(Convert.ToDecimal(dt.Rows[i]["Amount"].ToString()) * Convert.ToDecimal(dt.Rows[i]["Service"].ToString())).ToString("0.0");
                        }
                        else
                        {
                            lsMin = Convert.ToDecimal(Convert.ToDecimal(dt.Rows[i]["BaseConsume"].ToString()) * Convert.ToDecimal(dt.Rows[i]["Service"].ToString())).ToString("0.0");
                        }
                        // An empty UserID is stored as "0", the same marker the single-bill branch
                        // uses for a null user.
                        if (dt.Rows[i]["UserID"].ToString().Trim() == "")
                        {
                            alTable.Add(dt.Rows[i]["InputID"].ToString() + "," + dt.Rows[i]["TableID"].ToString() + ",0," + lsMin);
                        }
                        else
                        {
                            alTable.Add(dt.Rows[i]["InputID"].ToString() + "," + dt.Rows[i]["TableID"].ToString() + ","
                                + dt.Rows[i]["UserID"].ToString() + "," + lsMin);
                        }

                        // Each group row adds one InputID test to both WHERE clauses, joined with
                        // OR. The delete placeholders are numbered by the row index, so the names
                        // stay unique.
                        strSql += " InputID=" + ToSqlLiteral(dt.Rows[i]["InputID"].ToString()) + " OR ";
                        lsDeleteSql += " InputID=@InputID" + i + " OR ";
                        deleteParam.Add(new SQLiteParameter("@InputID" + i, dt.Rows[i]["InputID"].ToString()));
                    }
                    // Cutting the last three characters removes the final "OR " left by the loop,
                    // so each clause ends with the last InputID test followed by a space.
                    strSql = strSql.Substring(0, strSql.Length - 3);
                    lsDeleteSql = lsDeleteSql.Substring(0, lsDeleteSql.Length - 3);
                    // In group mode the primary bill id is the group tag, which is compared with
                    // each entry's InputID in the update loop.
                    lsCheckID = btnOK.Tag.ToString().Trim();
                }
                // Reads every consumption row of the selected bill or bills. Each row is copied
                // and its stock is posted before any row is deleted.
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The insert gets 22 parameters. ZPrice is filled from SPrice, and SettleType
                    // is fixed to "3" for every copied row.
                    sqlParam = new SQLiteParameter[22];
                    sqlParam[0] = new SQLiteParameter("@InputID", dt.Rows[i]["InputID"].ToString());
                    sqlParam[1] = new SQLiteParameter("@OrderNo", dt.Rows[i]["OrderNo"].ToString());
                    sqlParam[2] = new SQLiteParameter("@MenuID", dt.Rows[i]["MenuID"].ToString());
                    sqlParam[3] = new SQLiteParameter("@SPrice", dt.Rows[i]["SPrice"].ToString());
                    sqlParam[4] = new SQLiteParameter("@ZPrice", dt.Rows[i]["SPrice"].ToString());
                    sqlParam[5] = new SQLiteParameter("@CPrice", dt.Rows[i]["CPrice"].ToString());
                    sqlParam[6] = new SQLiteParameter("@MPrice", dt.Rows[i]["MPrice"].ToString());
                    sqlParam[7] = new SQLiteParameter("@Rate", dt.Rows[i]["Rate"].ToString());
                    // BuyTime is parsed and rewritten as yyyy-MM-dd HH:mm:ss. A value that cannot
                    // be parsed throws, which rolls back the whole settlement in the catch block.
                    sqlParam[8] = new SQLiteParameter("@BuyTime", Convert.ToDateTime(dt.Rows[i]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                    sqlParam[9] = new SQLiteParameter("@BuyFlag", dt.Rows[i]["BuyFlag"].ToString());
                    sqlParam[10] = new SQLiteParameter("@TargetID", dt.Rows[i]["TargetID"].ToString());
                    sqlParam[11] = new SQLiteParameter("@BuyType", dt.Rows[i]["BuyType"].ToString());
                    sqlParam[12] = new SQLiteParameter("@Counts", dt.Rows[i]["Counts"].ToString());
                    sqlParam[13] = new SQLiteParameter("@CountFlag", dt.Rows[i]["CountFlag"].ToString());
                    sqlParam[14] = new SQLiteParameter("@InUser", dt.Rows[i]["InUser"].ToString());
                    sqlParam[15] = new SQLiteParameter("@TerminalID", dt.Rows[i]["TerminalID"].ToString());
                    sqlParam[16] = new SQLiteParameter("@Memos", dt.Rows[i]["Memos"].ToString());
                    sqlParam[17] = new SQLiteParameter("@PlaceID", dt.Rows[i]["PlaceID"].ToString());
                    sqlParam[18] = new SQLiteParameter("@MenuType", dt.Rows[i]["MenuType"].ToString());
                    sqlParam[19] = new SQLiteParameter("@UnitID", dt.Rows[i]["UnitID"].ToString());
                    sqlParam[20] = new SQLiteParameter("@ClassID", dt.Rows[i]["ClassID"].ToString());
                    sqlParam[21] = new SQLiteParameter("@SettleType", "3");
                    // This copy must run before the delete further down, because the delete
                    // removes the same TBConsumList rows that are read here.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBEndConsumList(), sqlParam);
                    // A MenuType of "1" expands the item through TBMenuCompose, and SetStockInfo
                    // is called once per component. The quantity is Nums × Counts × CountFlag; for
                    // example, Nums 2 on a row with Counts 3 and CountFlag 1 gives 6.
                    if (dt.Rows[i]["MenuType"].ToString() == "1")
                    {
                        strSql = "SELECT SubMenuID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=SubMenuID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=SubMenuID) PlaceID FROM TBMenuCompose WHERE MenuID=" + ToSqlLiteral(dt.Rows[i]["MenuID"].ToString());
                        DataTable dtComp = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                        for (int j = 0; j < dtComp.Rows.Count; j++)
                        {
                            string lsPlaceID = "";
                            // A PlaceID holding more than one comma-separated value is replaced by
                            // the current ParamInfo.PLACE_ID. A single value, including an empty
                            // one, is used as it is.
                            if (dtComp.Rows[j]["PlaceID"].ToString().Split(',').Length > 1)
                            {
                                lsPlaceID = ParamInfo.PLACE_ID;
                            }
                            else
                            {
                                lsPlaceID = dtComp.Rows[j]["PlaceID"].ToString().Split(',')[0];
                            }
                            // The component's IsStock value chooses the fourth argument, 1 when
                            // IsStock is "1" and 0 for anything else, including null. The third
                            // argument is -1 in both cases.
                            if (dtComp.Rows[j]["IsStock"].ToString() == "1")
                            {
                                SetStockInfo(dtComp.Rows[j]["SubMenuID"].ToString(), Convert.ToDecimal(dtComp.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(dt.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(dt.Rows[i]["CountFlag"].ToString()), -1, 1, lsPlaceID);
                            }
                            else
                            {
                                SetStockInfo(dtComp.Rows[j]["SubMenuID"].ToString(), Convert.ToDecimal(dtComp.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(dt.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(dt.Rows[i]["CountFlag"].ToString()), -1, 0, lsPlaceID);
                            }
                        }
                    }
                    else
                    {
                        // Plain items follow the same place rule as components. The "placeID"
                        // lookup still finds the PlaceID column, because a DataRow name lookup
                        // falls back to a case-insensitive match.
                        string lsPlaceID = "";
                        if (dt.Rows[i]["placeID"].ToString().Split(',').Length > 1)
                        {
                            lsPlaceID = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            lsPlaceID = dt.Rows[i]["placeID"].ToString().Split(',')[0];
                        }
                        if (dt.Rows[i]["IsStock"].ToString() == "1")
                        {
                            // For a plain item the quantity is Counts × CountFlag; for example,
                            // Counts 2 and CountFlag 1 give 2.
                            SetStockInfo(dt.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dt.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(dt.Rows[i]["CountFlag"].ToString()), -1, 1, lsPlaceID);
                        }
                        else
                        {
                            SetStockInfo(dt.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dt.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(dt.Rows[i]["CountFlag"].ToString()), -1, 0, lsPlaceID);
                        }
                    }
                }
                //修改账单信息和删除消费列表记录
                SqlHelper.ExecuteNonQuery(CommandType.Text, lsDeleteSql, deleteParam.ToArray());

                // Each alTable entry updates one TBCheckIn row, may add one TBWaiterBonus row, and
                // resets one table.
                for (int i = 0; i < alTable.Count; i++)
                {
                    lsInputID = alTable[i].ToString().Split(',')[0];
                    lsTable = alTable[i].ToString().Split(',')[1];
                    // GetUpdateTBCheckInQuery is given all 33 parameters, and each branch below
                    // fills every slot from 0 to 30 and slot 32.
                    sqlParam = new SQLiteParameter[33];
                    sqlParam[0] = new SQLiteParameter("InputID", lsInputID);
                    // Only the entry whose InputID matches lsCheckID gets the bill totals from the
                    // form. Other bills in a group are closed with zero amounts.
                    if (lsInputID == lsCheckID)
                    {
                        sqlParam[1] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                        sqlParam[2] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                        sqlParam[3] = new SQLiteParameter("@Service", alTable[i].ToString().Split(',')[3]);
                        // A bonus row is written only when the entry's service is above zero and
                        // its UserID is not "0". For example, the entry "A1,T3,7,12.0" inserts
                        // user 7 with 12.0, while "A1,T3,0,12.0" inserts nothing.
                        if (Convert.ToDecimal(alTable[i].ToString().Split(',')[3]) > (decimal)0)
                        {
                            if (alTable[i].ToString().Split(',')[2].Trim() != "0")
                            {
                                bonusParam = new SQLiteParameter[3];
                                bonusParam[0] = new SQLiteParameter("@UserID", alTable[i].ToString().Split(',')[2].Trim());
                                bonusParam[1] = new SQLiteParameter("@InputID", alTable[i].ToString().Split(',')[0]);
                                bonusParam[2] = new SQLiteParameter("@Service", alTable[i].ToString().Split(',')[3]);
                                strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, bonusParam);
                            }
                        }
                        // SumShould is the larger of price and minimum plus the service. For
                        // example, price 80, minimum 100 and service 10 give 110; price 150 with
                        // the same minimum and service gives 160.
                        if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                        {
                            sqlParam[4] = new SQLiteParameter("@SumShould", (Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)));
                        }
                        else
                        {
                            sqlParam[4] = new SQLiteParameter("@SumShould", (Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)));
                        }
                        // All discount, card, point, credit and cash fields are zero or empty, so
                        // no payment is recorded for this bill.
                        sqlParam[5] = new SQLiteParameter("@CardDisCount", "0");
                        sqlParam[6] = new SQLiteParameter("@DisCountType", "");
                        sqlParam[7] = new SQLiteParameter("@DisCountCard", "");
                        sqlParam[8] = new SQLiteParameter("@PointCard", "");
                        sqlParam[9] = new SQLiteParameter("@PointNum", "0");
                        sqlParam[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                        sqlParam[11] = new SQLiteParameter("@DJDisCount", "0");
                        sqlParam[12] = new SQLiteParameter("@ReceivedCard", "0");
                        sqlParam[13] = new SQLiteParameter("@MenberID", "");
                        sqlParam[14] = new SQLiteParameter("@CardID", "");
                        sqlParam[15] = new SQLiteParameter("@ReceivedTicket", "0");
                        sqlParam[16] = new SQLiteParameter("@ReceivedIC", "0");
                        sqlParam[17] = new SQLiteParameter("@ICCardNO", "");
                        sqlParam[18] = new SQLiteParameter("@ReceivedCredit", "0");
                        sqlParam[19] = new SQLiteParameter("@CompanyID", "");
                        sqlParam[20] = new SQLiteParameter("@IsSettle", "1");
                        sqlParam[21] = new SQLiteParameter("@SettleType", "3");
                        sqlParam[22] = new SQLiteParameter("@ReceivedCash", "0");
                        decimal SumCost = 0;
                        decimal SumCostW = 0;
                        // The cost totals are summed over every grid row, regardless of BuyFlag.
                        // For example, rows with CPrice 5 × 2 and 3 × 1 give SumCost 13; SumCostW
                        // uses MPrice in the same way.
                        for (int j = 0; j < gvConsum.Rows.Count; j++)
                        {
                            SumCost += Convert.ToDecimal(gvConsum.Rows[j].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value);
                            SumCostW += Convert.ToDecimal(gvConsum.Rows[j].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value);
                        }
                        sqlParam[23] = new SQLiteParameter("@SumCost", SumCost);
                        sqlParam[24] = new SQLiteParameter("@MPrice", SumCostW);
                        sqlParam[25] = new SQLiteParameter("@Memos", txtMemo.Text);
                        sqlParam[26] = new SQLiteParameter("@EndTime", ldtTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        // MIN(StartTime) is read as an HHmm string. On an empty TBOrderList it
                        // comes back as a database null, whose text is empty, so the business day
                        // falls back to today's date.
                        strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                        string lsStart = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                        if (lsStart.Trim() == "")
                        {
                            sqlParam[27] = new SQLiteParameter("@EndWorkTime", ldtTime.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            // A time before the earliest shift start belongs to the previous
                            // business day. For example, with an earliest start of "0800", 02:30
                            // compares 230 < 800, so EndWorkTime is yesterday's date; 09:15
                            // compares 915 ≥ 800 and uses today's date.
                            if (Convert.ToInt32(ldtTime.ToString("HHmm")) < Convert.ToInt32(lsStart))
                            {
                                sqlParam[27] = new SQLiteParameter("@EndWorkTime", ldtTime.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                sqlParam[27] = new SQLiteParameter("@EndWorkTime", ldtTime.ToString("yyyyMMdd"));
                            }
                        }

                        sqlParam[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        sqlParam[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        sqlParam[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                        // The shifts are ordered by their HHmm StartTime so that each row's
                        // successor marks where its window ends.
                        strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                        // With no shifts the order id defaults to "1". With one shift, that
                        // shift's id is used whatever the time.
                        if (dt.Rows.Count == 0)
                        {
                            sqlParam[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (dt.Rows.Count == 1)
                        {
                            sqlParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            // For each shift except the last, the id is chosen when today's start
                            // is at or before the current time and today's start of the next shift
                            // is after it. For example, with shifts at 08:00, 16:00 and 22:00,
                            // 10:00 picks the first.
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                // The last shift wraps past midnight. It matches when its start
                                // today is at or before the current time and the current time is
                                // before tomorrow's first start, or when the current time is
                                // before today's first start. With the same three shifts, both
                                // 23:00 and 01:00 pick the 22:00 shift.
                                if (j == dt.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(ldtTime.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= ldtTime)
                                    {
                                        if (ldtTime < Convert.ToDateTime(ldtTime.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                        {
                                            sqlParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                        }
                                    }
                                    else if (ldtTime < Convert.ToDateTime(ldtTime.ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        sqlParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    // Each StartTime is turned into a full time by taking its
                                    // first two characters as hours and the next two as minutes on
                                    // the date of ldtTime.
                                    if (Convert.ToDateTime(ldtTime.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= ldtTime)
                                    {
                                        if (ldtTime < Convert.ToDateTime(ldtTime.ToString("yyyy-MM-dd ") + dt.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                        {
                                            sqlParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                        }
                                    }
                                }
                            }
                        }
                        sqlParam[32] = new SQLiteParameter("Invoice", "0");
                    }
                    else
                    {
                        // Secondary bills in a group keep their own service and bonus handling,
                        // but every price, minimum, total and cost field is zero.
                        sqlParam[1] = new SQLiteParameter("@ConsumPrice", "0");
                        sqlParam[2] = new SQLiteParameter("@BaseConsume", "0");
                        sqlParam[3] = new SQLiteParameter("@Service", alTable[i].ToString().Split(',')[3]);
                        if (Convert.ToDecimal(alTable[i].ToString().Split(',')[3]) > (decimal)0)
                        {
                            if (alTable[i].ToString().Split(',')[2].Trim() != "0")
                            {
                                bonusParam = new SQLiteParameter[3];
                                bonusParam[0] = new SQLiteParameter("@UserID", alTable[i].ToString().Split(',')[2].Trim());
                                bonusParam[1] = new SQLiteParameter("@InputID", alTable[i].ToString().Split(',')[0]);
                                bonusParam[2] = new SQLiteParameter("@Service", alTable[i].ToString().Split(',')[3]);
                                strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, bonusParam);
                            }
                        }
                        sqlParam[4] = new SQLiteParameter("@SumShould", "0");
                        sqlParam[5] = new SQLiteParameter("@CardDisCount", "0");
                        sqlParam[6] = new SQLiteParameter("@DisCountType", "0");
                        sqlParam[7] = new SQLiteParameter("@DisCountCard", "");
                        sqlParam[8] = new SQLiteParameter("@PointCard", "");
                        sqlParam[9] = new SQLiteParameter("@PointNum", "0");
                        sqlParam[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                        sqlParam[11] = new SQLiteParameter("@DJDisCount", "0");
                        sqlParam[12] = new SQLiteParameter("@ReceivedCard", "0");
                        sqlParam[13] = new SQLiteParameter("@MenberID", "");
                        sqlParam[14] = new SQLiteParameter("@CardID", "");
                        sqlParam[15] = new SQLiteParameter("@ReceivedTicket", "0");
                        sqlParam[16] = new SQLiteParameter("@ReceivedIC", "0");
                        sqlParam[17] = new SQLiteParameter("@ICCardNO", "");
                        sqlParam[18] = new SQLiteParameter("@ReceivedCredit", "0");
                        sqlParam[19] = new SQLiteParameter("@CompanyID", "");
                        sqlParam[20] = new SQLiteParameter("@IsSettle", "1");
                        sqlParam[21] = new SQLiteParameter("@SettleType", "3");
                        sqlParam[22] = new SQLiteParameter("@ReceivedCash", "0");
                        sqlParam[23] = new SQLiteParameter("@SumCost", "0");
                        sqlParam[24] = new SQLiteParameter("@MPrice", "0");
                        // The memo on each secondary bill records the primary bill number from
                        // txtInputID instead of the user's memo text.
                        sqlParam[25] = new SQLiteParameter("@Memos", "联合结账，结账账单号：" + txtInputID.Text);
                        sqlParam[26] = new SQLiteParameter("@EndTime", ldtTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        // The business-day and shift rules here are the same as in the primary
                        // branch, worked out again for each secondary bill.
                        strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                        string lsStart = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                        if (lsStart.Trim() == "")
                        {
                            sqlParam[27] = new SQLiteParameter("@EndWorkTime", ldtTime.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(ldtTime.ToString("HHmm")) < Convert.ToInt32(lsStart))
                            {
                                sqlParam[27] = new SQLiteParameter("@EndWorkTime", ldtTime.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                sqlParam[27] = new SQLiteParameter("@EndWorkTime", ldtTime.ToString("yyyyMMdd"));
                            }
                        }

                        sqlParam[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        sqlParam[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        sqlParam[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                        strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                        if (dt.Rows.Count == 0)
                        {
                            sqlParam[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (dt.Rows.Count == 1)
                        {
                            sqlParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                if (j == dt.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(ldtTime.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= ldtTime)
                                    {
                                        if (ldtTime < Convert.ToDateTime(ldtTime.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                        {
                                            sqlParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                        }
                                    }
                                    else if (ldtTime < Convert.ToDateTime(ldtTime.ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        sqlParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(ldtTime.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= ldtTime)
                                    {
                                        if (ldtTime < Convert.ToDateTime(ldtTime.ToString("yyyy-MM-dd ") + dt.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                        {
                                            sqlParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                        }
                                    }
                                }
                            }
                        }
                        sqlParam[32] = new SQLiteParameter("Invoice", "0");
                    }
                    // This writes the settled state of this bill; the table reset for the same
                    // entry follows.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), sqlParam);

                    // The bill's table is reset to TableState 1 with no bill, zero amount and zero
                    // deposit, and its CheckInTime is set to the settlement instant.
                    sqlParam = new SQLiteParameter[6];
                    sqlParam[0] = new SQLiteParameter("@TableID", lsTable);
                    sqlParam[1] = new SQLiteParameter("@TableState", 1);
                    sqlParam[2] = new SQLiteParameter("@InputID", "");
                    sqlParam[3] = new SQLiteParameter("@Amount", "0");
                    sqlParam[4] = new SQLiteParameter("@CheckInTime", ldtTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    sqlParam[5] = new SQLiteParameter("@Deposit", "0");
                    strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,Deposit=@Deposit WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, sqlParam);
                }
                // Commits all copies, stock calls, deletes, updates and bonus rows together.
                // Everything after this point only builds and prints the receipt.
                SqlHelper.EndTransaction(true);

                //****************************************打印部分
                ReportParameter[] reportParam = new ReportParameter[7];
                // The receipt header uses the bill number and tables typed on the form, not the
                // entries collected in alTable.
                reportParam[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                lsTable = txtTable.Text;
                // The receipt table list starts with txtTable and appends each other table from
                // alTable. For example, T3 grouped with T4 and T5 prints "T3,T4,T5".
                for (int i = 0; i < alTable.Count; i++)
                {
                    if (txtTable.Text.Trim() != alTable[i].ToString().Split(',')[1].Trim())
                    {
                        lsTable += "," + alTable[i].ToString().Split(',')[1];
                    }
                }
                reportParam[1] = new ReportParameter("TableID", "餐台号：" + lsTable + "   [" + txtGuestCount.Text + "位]");
                reportParam[2] = new ReportParameter("PriceA", "");
                string lsContent = "";
                lsContent += "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum line appears only when the price is below the minimum, the same test
                // that decides the amount due below.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    lsContent += "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    lsContent += "服  务  费：" + txtService.Text + "\r\n";
                }
                // The amount due and the refund line both print the larger of price and minimum
                // plus service. For example, price 80, minimum 100 and service 10 give 110.0 on
                // both lines.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    lsContent += "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    lsContent += "退单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                else
                {
                    lsContent += "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    lsContent += "退单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";

                }
                lsContent += "退单 备 注：" + txtMemo.Text;
                // All the summary lines go into the report's single InType parameter, separated by
                // CRLF breaks.
                reportParam[3] = new ReportParameter("InType", lsContent);
                reportParam[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                reportParam[5] = new ReportParameter("InTime", "收银时间：" + ldtTime.ToString());
                reportParam[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                // Builds the receipt's item rows from the grid's current rows rather than from the
                // database rows deleted above.
                DsReport.CheckOutDataTable ReportTable = new DsReport.CheckOutDataTable();
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {

                    // BuyFlag values "1" and "5" print at their real amount, SPrice × Counts. For
                    // example, 12.5 × 2 prints 25.0.
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1"
                        || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow ReportRow = ReportTable.NewRow();
                        ReportRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        ReportRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        ReportRow["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        ReportTable.Rows.Add(ReportRow);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        // Rows with BuyFlag "2" and "4" are printed with a suffix and a zero
                        // amount, and only when PRINTBACK is "0".
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow ReportRow = ReportTable.NewRow();
                            ReportRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            ReportRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            ReportRow["PC"] = "0.0";
                            ReportTable.Rows.Add(ReportRow);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow ReportRow = ReportTable.NewRow();
                            ReportRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            ReportRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            ReportRow["PC"] = "0.0";
                            ReportTable.Rows.Add(ReportRow);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        // Rows with BuyFlag "3" always print with a suffix and a zero amount,
                        // whatever PRINTBACK is set to. Rows with any other flag are left off the
                        // receipt.
                        DataRow ReportRow = ReportTable.NewRow();
                        ReportRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        ReportRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        ReportRow["PC"] = "0.0";
                        ReportTable.Rows.Add(ReportRow);
                    }
                }
                // The same table and parameters are printed once per copy set in PRINTPAGE0, and a
                // value of 0 prints nothing.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                {
                    PrintCheckOutTag(ReportTable, reportParam);
                }
                // The form closes only after printing succeeds.
                Close();
            }
            catch (Exception ex)
            {
                // A failure before the commit undoes every statement that already ran. Any
                // failure shows its message, and the form stays open.
                SqlHelper.EndTransaction(false);
                MessageBox.Show(ex.Message);
                return;
            }
        }
    }
}
