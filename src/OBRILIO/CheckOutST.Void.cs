/*
 * Settles a bill free of charge from the checkout form. The back button's handler writes each
 * consumption row through the insert text from GetInsertTBEndConsumList, returns its stock,
 * deletes the originals, marks each check-in settled with nothing received and resets each table,
 * all inside one SqlHelper transaction, and then prints a receipt. A blank btnOK.Tag settles one
 * bill; any other tag is read as a group ID, and every TBCheckIn row carrying it is settled
 * together. Per-table data passes from the first phase to the closing and receipt phases through
 * the idta list as comma-joined "InputID,TableID,UserID,Service" strings. Totals come from the
 * form's text boxes and the gvConsum grid, while user, place, counter, shop and print settings
 * come from ParamInfo.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutST : BaseForm
    {
        #region 订单结账

        /// <summary>
        /// Steps run in a fixed order: read the rows to settle, copy each one and return its stock,
        /// delete the originals, then update each check-in and reset its table, then commit and
        /// print. The DELETE text is built early but runs only after the copy loop, so no row is
        /// removed before it has been written out.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            string query = "";
            SQLiteParameter[] sqlparams;
            DataTable Dt;
            // idta holds one entry per table being settled, in the form
            // "InputID,TableID,UserID,Service", with UserID "0" when the table has no assigned
            // user. Later loops split on commas and read by position, so none of the four parts
            // may itself contain a comma.
            ArrayList idta = new ArrayList();
            // LogInputID and LogTableID hold the fields of the idta entry being closed. LogTableID
            // is later reused to build the receipt's table list.
            string LogInputID = "";
            string LogTableID = "";

            try
            {
                // A memo is required for a free checkout. The check runs before BeginTransaction,
                // so returning here leaves no transaction open.
                if (txtMemo.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入免单结账的备注信息！");
                    txtMemo.Focus();
                    txtMemo.Select(0, txtMemo.Text.Length);
                    // txt is the form's currently highlighted text box. The old one is set back to
                    // white before txtMemo takes its place, so only one box is yellow at a time.
                    txt.BackColor = Color.White;
                    txt = txtMemo;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                SqlHelper.BeginTransaction();
                // t is taken once and reused for every timestamp written below and for the
                // receipt, so all records of this checkout carry the same time.
                DateTime t = d.GetServerTime();

                SQLiteParameter[] sqlparm;

                DataTable dtT;
                string SqlQuery = "";
                string InputID = "";
                #region

                // A blank tag means a single bill. Any other value is treated as a group ID and
                // drives a joint checkout of every check-in with that GroupID.
                if (btnOK.Tag.ToString().Trim() == "")
                {
                    #region 单桌结账
                    // Looks up the table's assigned user. Quotes in the table ID are doubled so
                    // the value stays inside the SQL string literal.
                    query = "SELECT UserID FROM TBTableList WHERE TableID='" + txtTable.Text.Replace("'", "''") + "'";
                    object o = SqlHelper.ExecuteScalar(CommandType.Text, query);
                    // A NULL UserID is stored as "0", the marker that later skips the waiter bonus
                    // insert. In single mode the service figure is taken directly from txtService.
                    if (o is System.DBNull)
                    {
                        idta.Add(txtInputID.Text.Trim() + "," + txtTable.Text + ",0," + txtService.Text);
                    }
                    else
                    {
                        idta.Add(txtInputID.Text.Trim() + "," + txtTable.Text + "," + o.ToString() + "," + txtService.Text);
                    }
                    // IsStock is pulled from TBMenuList for each item, so the stock step can
                    // return plain items without another query.
                    query = "SELECT InputID,OrderNo,MenuID,SPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,TargetID,BuyType,Counts,CountFlag,States,InUser,TerminalID,Memos,PlaceID,MenuType,UnitID,ClassID,(SELECT IsStock FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsStock  FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "'";
                    // The DELETE is built now but runs only after every row has been copied and
                    // its stock returned.
                    SqlQuery = "DELETE FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "'";
                    // InputID marks which idta entry is the main bill when check-ins are updated.
                    // In single mode it always matches the only entry.
                    InputID = txtInputID.Text.Trim();
                    #endregion
                }
                else
                {
                    #region 联合结账
                    // For each check-in in the group, correlated subqueries fetch the table type's
                    // minimum (BaseConsume) and service rate, plus the table's assigned user and
                    // current Amount.
                    query = "SELECT InputID,TableID,(SELECT BaseConsume FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) BaseConsume,(SELECT Service FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) Service,(SELECT UserID FROM TBTableList WHERE TableID=TBCheckIn.TableID) UserID,(SELECT Amount FROM TBTableList WHERE TableID=TBCheckIn.TableID) Amount FROM TBCheckIn WHERE GroupID='" + btnOK.Tag.ToString().Trim().Replace("'", "''") + "'";

                    // Dt first holds the group's check-ins for the service calculation. It is
                    // replaced by consumption rows at the next read.
                    Dt = SqlHelper.ExecuteTables(CommandType.Text, query);

                    query = "SELECT InputID,OrderNo,MenuID,SPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,TargetID,BuyType,Counts,CountFlag,States,InUser,TerminalID,Memos,PlaceID,MenuType,UnitID,ClassID,(SELECT IsStock FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsStock FROM TBConsumList WHERE ";
                    SqlQuery = "DELETE FROM TBConsumList WHERE ";
                    string Price = "0";

                    for (int j = 0; j < Dt.Rows.Count; j++)
                    {
                        // Service is charged on the larger of the table's Amount and its minimum.
                        // Amount 120, BaseConsume 100 and Service 0.1 give 120 × 0.1 = 12.0.
                        // Amount 80 with the same type gives 100 × 0.1 = 10.0. The result is kept
                        // as text with one decimal place.
                        if (Convert.ToDecimal(Dt.Rows[j]["Amount"].ToString()) > Convert.ToDecimal(Dt.Rows[j]["BaseConsume"].ToString()))
                        {
                            Price = Convert.ToDecimal(Convert.ToDecimal(Dt.Rows[j]["Amount"].ToString()) * Convert.ToDecimal(Dt.Rows[j]["Service"].ToString())).ToString("0.0");
                        }
                        else
                        {
                            Price = Convert.ToDecimal(Convert.ToDecimal(Dt.Rows[j]["BaseConsume"].ToString()) * Convert.ToDecimal(Dt.Rows[j]["Service"].ToString())).ToString("0.0");
                        }

                        // An empty UserID becomes "0", the same as in single mode.
                        if (Dt.Rows[j]["UserID"].ToString().Trim() == "")
                        {
                            idta.Add(Dt.Rows[j]["InputID"].ToString() + "," + Dt.Rows[j]["TableID"].ToString() + ",0," + Price);
                        }
                        else
                        {
                            idta.Add(Dt.Rows[j]["InputID"].ToString() + "," + Dt.Rows[j]["TableID"].ToString() + "," + Dt.Rows[j]["UserID"].ToString() + "," + Price);
                        }

                        // Each check-in adds the same OR clause to both the SELECT and the DELETE,
                        // so the two statements cover the same InputIDs.
                        query = query + " InputID='" + Dt.Rows[j]["InputID"].ToString().Replace("'", "''") + "' OR ";
                        SqlQuery = SqlQuery + " InputID='" + Dt.Rows[j]["InputID"].ToString().Replace("'", "''") + "' OR ";
                    }
                    // Cutting the last three characters removes the trailing "OR ", leaving only a
                    // space after the final quote.
                    query = query.Substring(0, query.Length - 3);
                    SqlQuery = SqlQuery.Substring(0, SqlQuery.Length - 3);

                    // In joint mode InputID holds the group tag. During closing, only an idta
                    // entry whose InputID equals this tag gets the form's figures; the others are
                    // updated as joined tables with zero amounts.
                    InputID = btnOK.Tag.ToString().Trim();
                    #endregion
                }
                #endregion

                // Dt now holds every consumption row of the bill or group, with the IsStock flag
                // of each item's menu entry.
                Dt = SqlHelper.ExecuteTables(CommandType.Text, query);

                #region 插入消费记录
                for (int i = 0; i < Dt.Rows.Count; i++)
                {
                    // Builds the 22 parameters for the insert text from GetInsertTBEndConsumList.
                    // ZPrice receives the same value as SPrice, and SettleType is fixed at "3" for
                    // every row of this checkout.
                    sqlparams = new SQLiteParameter[22];

                    // Every column is passed as text through ToString, so a NULL column arrives as
                    // an empty string.
                    sqlparams[0] = new SQLiteParameter("@InputID", Dt.Rows[i]["InputID"].ToString());
                    sqlparams[1] = new SQLiteParameter("@OrderNo", Dt.Rows[i]["OrderNo"].ToString());
                    sqlparams[2] = new SQLiteParameter("@MenuID", Dt.Rows[i]["MenuID"].ToString());
                    sqlparams[3] = new SQLiteParameter("@SPrice", Dt.Rows[i]["SPrice"].ToString());
                    sqlparams[4] = new SQLiteParameter("@ZPrice", Dt.Rows[i]["SPrice"].ToString());
                    sqlparams[5] = new SQLiteParameter("@CPrice", Dt.Rows[i]["CPrice"].ToString());
                    sqlparams[6] = new SQLiteParameter("@MPrice", Dt.Rows[i]["MPrice"].ToString());
                    sqlparams[7] = new SQLiteParameter("@Rate", Dt.Rows[i]["Rate"].ToString());
                    // BuyTime is parsed and rewritten as "yyyy-MM-dd HH:mm:ss", so the copied row
                    // stores the time in that fixed text form. A value that does not parse throws
                    // and rolls the checkout back.
                    sqlparams[8] = new SQLiteParameter("@BuyTime", Convert.ToDateTime(Dt.Rows[i]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                    sqlparams[9] = new SQLiteParameter("@BuyFlag", Dt.Rows[i]["BuyFlag"].ToString());
                    sqlparams[10] = new SQLiteParameter("@TargetID", Dt.Rows[i]["TargetID"].ToString());
                    sqlparams[11] = new SQLiteParameter("@BuyType", Dt.Rows[i]["BuyType"].ToString());
                    sqlparams[12] = new SQLiteParameter("@Counts", Dt.Rows[i]["Counts"].ToString());
                    sqlparams[13] = new SQLiteParameter("@CountFlag", Dt.Rows[i]["CountFlag"].ToString());
                    sqlparams[14] = new SQLiteParameter("@InUser", Dt.Rows[i]["InUser"].ToString());
                    sqlparams[15] = new SQLiteParameter("@TerminalID", Dt.Rows[i]["TerminalID"].ToString());
                    sqlparams[16] = new SQLiteParameter("@Memos", Dt.Rows[i]["Memos"].ToString());
                    sqlparams[17] = new SQLiteParameter("@PlaceID", Dt.Rows[i]["PlaceID"].ToString());
                    sqlparams[18] = new SQLiteParameter("@MenuType", Dt.Rows[i]["MenuType"].ToString());
                    sqlparams[19] = new SQLiteParameter("@UnitID", Dt.Rows[i]["UnitID"].ToString());
                    sqlparams[20] = new SQLiteParameter("@ClassID", Dt.Rows[i]["ClassID"].ToString());
                    sqlparams[21] = new SQLiteParameter("@SettleType", "3");

                    // Each row is written out before its stock is returned. The source rows are
                    // deleted only after this loop ends.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBEndConsumList(), sqlparams);

                    #region 退库存

                    // MenuType "1" marks a composite item: stock is returned for each of its
                    // TBMenuCompose parts rather than for the item itself.
                    if (Dt.Rows[i]["MenuType"].ToString() == "1")
                    {
                        query = "SELECT SubMenuID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=SubMenuID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=SubMenuID) PlaceID FROM TBMenuCompose WHERE MenuID='" + Dt.Rows[i]["MenuID"].ToString().Replace("'", "''") + "'";
                        // dtT holds the composite's parts, each with its own IsStock and PlaceID
                        // read from TBMenuList.
                        dtT = SqlHelper.ExecuteTables(CommandType.Text, query);
                        for (int t1 = 0; t1 < dtT.Rows.Count; t1++)
                        {
                            string placeid = "";
                            // A PlaceID holding several comma-separated places falls back to the
                            // current place in ParamInfo. A single value, or an empty one, is used
                            // as it stands, because splitting an empty string yields one empty
                            // element.
                            if (dtT.Rows[t1]["PlaceID"].ToString().Split(',').Length > 1)
                            {
                                placeid = ParamInfo.PLACE_ID;
                            }
                            else
                            {
                                placeid = dtT.Rows[t1]["PlaceID"].ToString().Split(',')[0];
                            }
                            // IsStock "1" passes 1 as the last-but-one argument (region labelled
                            // 进销存); any other value passes 0 (labelled 扣销售量). Both pass -1 before
                            // it.
                            if (dtT.Rows[t1]["IsStock"].ToString() == "1")
                            {
                                #region 进销存
                                // The quantity returned is part count × ordered count × CountFlag.
                                // Nums 2, Counts 3 and CountFlag 1 give 6.
                                SetStockInfo(dtT.Rows[t1]["SubMenuID"].ToString(), Convert.ToDecimal(dtT.Rows[t1]["Nums"].ToString()) * Convert.ToDecimal(Dt.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(Dt.Rows[i]["CountFlag"].ToString()), -1, 1, placeid);
                                #endregion
                            }
                            else
                            {
                                #region 扣销售量
                                SetStockInfo(dtT.Rows[t1]["SubMenuID"].ToString(), Convert.ToDecimal(dtT.Rows[t1]["Nums"].ToString()) * Convert.ToDecimal(Dt.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(Dt.Rows[i]["CountFlag"].ToString()), -1, 0, placeid);
                                #endregion
                            }
                        }
                    }
                    else
                    {
                        string placeid = "";
                        // DataRow column lookup by name ignores case, so "placeID" reads the
                        // PlaceID column selected above.
                        if (Dt.Rows[i]["placeID"].ToString().Split(',').Length > 1)
                        { 
                            placeid = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeid = Dt.Rows[i]["placeID"].ToString().Split(',')[0];
                        }
                        if (Dt.Rows[i]["IsStock"].ToString() == "1")
                        {
                            #region 进销存
                            // Plain items return Counts × CountFlag of themselves. Counts 2 and
                            // CountFlag 1 give 2.
                            SetStockInfo(Dt.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(Dt.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(Dt.Rows[i]["CountFlag"].ToString()), -1, 1, placeid);
                            #endregion
                        }
                        else
                        {
                            #region 扣销售量
                            SetStockInfo(Dt.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(Dt.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(Dt.Rows[i]["CountFlag"].ToString()), -1, 0, placeid);
                            #endregion
                        }
                    }

                    #endregion
                }

                #endregion
                #region

                // Runs the DELETE built earlier. By now every selected row has been copied and its
                // stock returned within the same transaction.
                SqlHelper.ExecuteNonQuery(CommandType.Text, SqlQuery);
                #endregion
                #region

                // Updates each settled check-in and resets its table, one idta entry at a time, in
                // the order the entries were added.
                for (int k = 0; k < idta.Count; k++)
                {
                    LogInputID = idta[k].ToString().Split(',')[0];
                    LogTableID = idta[k].ToString().Split(',')[1];

                    sqlparams = new SQLiteParameter[33];
                    sqlparams[0] = new SQLiteParameter("InputID", LogInputID);

                    // The main bill gets the form's totals. Joined tables in the else branch are
                    // written with zeros, so only this entry carries the bill's amounts.
                    if (LogInputID == InputID)
                    {
                        sqlparams[1] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                        sqlparams[2] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                        sqlparams[3] = new SQLiteParameter("@Service", idta[k].ToString().Split(',')[3]);

                        // A waiter bonus row is written only when the service figure is above zero
                        // and the table has an assigned user (not "0").
                        if (Convert.ToDecimal(idta[k].ToString().Split(',')[3]) > 0)
                        {
                            if (idta[k].ToString().Split(',')[2].Trim() != "0")
                            {
                                #region
                                // The bonus row uses the table's own InputID and service figure,
                                // so in a group each table with a user gets its own row.
                                sqlparm = new SQLiteParameter[3];
                                sqlparm[0] = new SQLiteParameter("@UserID", idta[k].ToString().Split(',')[2].Trim());
                                sqlparm[1] = new SQLiteParameter("@InputID", idta[k].ToString().Split(',')[0]);
                                sqlparm[2] = new SQLiteParameter("@Service", idta[k].ToString().Split(',')[3]);
                                query = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, query, sqlparm);
                                #endregion
                            }
                        }

                        // SumShould is the larger of consumption and minimum, plus service. Price
                        // 80, minimum 100 and service 10 give 110. When price equals the minimum,
                        // the else branch gives the same sum.
                        if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                        {
                            sqlparams[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                        }
                        else
                        {
                            sqlparams[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                        }

                        // No discount, card, points, ticket, IC card, credit or cash amount is
                        // recorded. IsSettle "1" and SettleType "3" are set on the check-in.
                        sqlparams[5] = new SQLiteParameter("@CardDisCount", "0");
                        sqlparams[6] = new SQLiteParameter("@DisCountType", "");
                        sqlparams[7] = new SQLiteParameter("@DisCountCard", "");
                        sqlparams[8] = new SQLiteParameter("@PointCard", "");
                        sqlparams[9] = new SQLiteParameter("@PointNum", "0");
                        sqlparams[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                        sqlparams[11] = new SQLiteParameter("@DJDisCount", "0");
                        sqlparams[12] = new SQLiteParameter("@ReceivedCard", "0");
                        sqlparams[13] = new SQLiteParameter("@MenberID", "");
                        sqlparams[14] = new SQLiteParameter("@CardID", "");
                        sqlparams[15] = new SQLiteParameter("@ReceivedTicket", "0");
                        sqlparams[16] = new SQLiteParameter("@ReceivedIC", "0");
                        sqlparams[17] = new SQLiteParameter("@ICCardNO", "");
                        sqlparams[18] = new SQLiteParameter("@ReceivedCredit", "0");
                        sqlparams[19] = new SQLiteParameter("@CompanyID", "");
                        sqlparams[20] = new SQLiteParameter("@IsSettle", "1");
                        sqlparams[21] = new SQLiteParameter("@SettleType", "3");
                        sqlparams[22] = new SQLiteParameter("@ReceivedCash", "0");
                        decimal SumCost = 0;
                        decimal sumMPrice = 0;
                        // SumCost and sumMPrice total CPrice × Counts and MPrice × Counts over
                        // every grid row, whatever its BuyFlag. These totals come from gvConsum,
                        // not from the copied rows.
                        for (int l = 0; l < gvConsum.Rows.Count; l++)
                        {
                            SumCost = SumCost + Convert.ToDecimal(gvConsum.Rows[l].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[l].Cells["Counts"].Value);
                            sumMPrice = sumMPrice + Convert.ToDecimal(gvConsum.Rows[l].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[l].Cells["Counts"].Value);
                        }
                        sqlparams[23] = new SQLiteParameter("@SumCost", SumCost);
                        sqlparams[24] = new SQLiteParameter("@MPrice", sumMPrice);
                        sqlparams[25] = new SQLiteParameter("@Memos", txtMemo.Text);
                        sqlparams[26] = new SQLiteParameter("@EndTime", t.ToString("yyyy-MM-dd HH:mm:ss"));

                        // EndWorkTime is the business day. StartTime values are treated as
                        // four-digit HHmm strings, and a checkout earlier than the smallest one
                        // counts toward the previous day. With the earliest start "0600", a
                        // checkout at 02:30 compares 230 < 600 and gets yesterday's date; at 07:00
                        // it gets today's date.
                        query = "SELECT MIN(StartTime) FROM TBOrderList";
                        string mintime = SqlHelper.ExecuteScalar(CommandType.Text, query).ToString();
                        // An empty result falls back to today's date.
                        if (mintime.Trim() == "")
                        {
                            sqlparams[27] = new SQLiteParameter("@EndWorkTime", t.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(t.ToString("HHmm")) < Convert.ToInt32(mintime))
                            {
                                sqlparams[27] = new SQLiteParameter("@EndWorkTime", t.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                sqlparams[27] = new SQLiteParameter("@EndWorkTime", t.ToString("yyyyMMdd"));
                            }
                        }
                        // The closing user, place and counter come from ParamInfo rather than from
                        // the bill.
                        sqlparams[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        sqlparams[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        sqlparams[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                        #region 

                        // EndOrderID picks the shift whose window contains t, from shifts sorted
                        // by start time. No shifts gives "1", and a single shift is always chosen.
                        query = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        // Dt is overwritten here with the shift list, so from this point on it no
                        // longer holds consumption rows.
                        Dt = SqlHelper.ExecuteTables(CommandType.Text, query);

                        if (Dt.Rows.Count == 0)
                        {
                            sqlparams[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (Dt.Rows.Count == 1)
                        {
                            sqlparams[31] = new SQLiteParameter("@EndOrderID", Dt.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            // Each shift except the last covers from its own start up to the next
                            // start, today. The last shift covers from its start up to the first
                            // start tomorrow, plus any time before the first start today, so it
                            // wraps past midnight. With starts 0800, 1400 and 2000, a checkout at
                            // 15:00 picks the second shift, and one at 23:00 or 03:00 picks the
                            // third.
                            for (int k1 = 0; k1 < Dt.Rows.Count; k1++)
                            {
                                if (k1 == Dt.Rows.Count - 1)
                                {
                                    if ((Convert.ToDateTime(t.ToString("yyyy-MM-dd ") + Dt.Rows[k1]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[k1]["StartTime"].ToString().Substring(2, 2) + ":00") <= t && t < Convert.ToDateTime(t.AddDays(1).ToString("yyyy-MM-dd ") + Dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")) || t < Convert.ToDateTime(t.ToString("yyyy-MM-dd ") + Dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        sqlparams[31] = new SQLiteParameter("@EndOrderID", Dt.Rows[k1]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(t.ToString("yyyy-MM-dd ") + Dt.Rows[k1]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[k1]["StartTime"].ToString().Substring(2, 2) + ":00") <= t && t < Convert.ToDateTime(t.ToString("yyyy-MM-dd ") + Dt.Rows[k1 + 1]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[k1 + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        sqlparams[31] = new SQLiteParameter("@EndOrderID", Dt.Rows[k1]["OrderID"].ToString());
                                    }
                                }
                            }
                        }
                        #endregion

                        sqlparams[32] = new SQLiteParameter("Invoice", "0");
                    }
                    else  //联台
                    {
                        // A joined table in the group: price, minimum, SumShould, cost and MPrice
                        // are all zero. Only its own service figure and waiter bonus are kept. Its
                        // memo records the main bill's number instead of the typed memo.
                        sqlparams[1] = new SQLiteParameter("@ConsumPrice", "0");
                        sqlparams[2] = new SQLiteParameter("@BaseConsume", "0");
                        sqlparams[3] = new SQLiteParameter("@Service", idta[k].ToString().Split(',')[3]);

                        if (Convert.ToDecimal(idta[k].ToString().Split(',')[3]) > 0)
                        {
                            if (idta[k].ToString().Split(',')[2].Trim() != "0")
                            {
                                #region
                                sqlparm = new SQLiteParameter[3];
                                sqlparm[0] = new SQLiteParameter("@UserID", idta[k].ToString().Split(',')[2].Trim());
                                sqlparm[1] = new SQLiteParameter("@InputID", idta[k].ToString().Split(',')[0]);
                                sqlparm[2] = new SQLiteParameter("@Service", idta[k].ToString().Split(',')[3]);
                                query = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, query, sqlparm);
                                #endregion
                            }
                        }
                        sqlparams[4] = new SQLiteParameter("@SumShould", "0");
                        sqlparams[5] = new SQLiteParameter("@CardDisCount", "0");
                        sqlparams[6] = new SQLiteParameter("@DisCountType", "0");
                        sqlparams[7] = new SQLiteParameter("@DisCountCard", "");
                        sqlparams[8] = new SQLiteParameter("@PointCard", "");
                        sqlparams[9] = new SQLiteParameter("@PointNum", "0");
                        sqlparams[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                        sqlparams[11] = new SQLiteParameter("@DJDisCount", "0");
                        sqlparams[12] = new SQLiteParameter("@ReceivedCard", "0");
                        sqlparams[13] = new SQLiteParameter("@MenberID", "");
                        sqlparams[14] = new SQLiteParameter("@CardID", "");
                        sqlparams[15] = new SQLiteParameter("@ReceivedTicket", "0");
                        sqlparams[16] = new SQLiteParameter("@ReceivedIC", "0");
                        sqlparams[17] = new SQLiteParameter("@ICCardNO", "");
                        sqlparams[18] = new SQLiteParameter("@ReceivedCredit", "0");
                        sqlparams[19] = new SQLiteParameter("@CompanyID", "");
                        sqlparams[20] = new SQLiteParameter("@IsSettle", "1");
                        sqlparams[21] = new SQLiteParameter("@SettleType", "3");
                        sqlparams[22] = new SQLiteParameter("@ReceivedCash", "0");
                        sqlparams[23] = new SQLiteParameter("@SumCost", "0");
                        sqlparams[24] = new SQLiteParameter("@MPrice", "0");
                        sqlparams[25] = new SQLiteParameter("@Memos", "联合结账，结账账单号：" + txtInputID.Text);
                        sqlparams[26] = new SQLiteParameter("@EndTime", t.ToString("yyyy-MM-dd HH:mm:ss"));
                        // The business day and shift are worked out the same way as for the main
                        // bill, from the same t.
                        query = "SELECT MIN(StartTime) FROM TBOrderList";
                        string mintime = SqlHelper.ExecuteScalar(CommandType.Text, query).ToString();
                        if (mintime.Trim() == "")
                        {
                            sqlparams[27] = new SQLiteParameter("@EndWorkTime", t.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(t.ToString("HHmm")) < Convert.ToInt32(mintime))
                            {
                                sqlparams[27] = new SQLiteParameter("@EndWorkTime", t.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                sqlparams[27] = new SQLiteParameter("@EndWorkTime", t.ToString("yyyyMMdd"));
                            }
                        }
                        sqlparams[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        sqlparams[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        sqlparams[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                        #region 

                        query = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        Dt = SqlHelper.ExecuteTables(CommandType.Text, query);

                        if (Dt.Rows.Count == 0)
                        {
                            sqlparams[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (Dt.Rows.Count == 1)
                        {
                            sqlparams[31] = new SQLiteParameter("@EndOrderID", Dt.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            for (int k1 = 0; k1 < Dt.Rows.Count; k1++)
                            {
                                if (k1 == Dt.Rows.Count - 1)
                                {
                                    if ((Convert.ToDateTime(t.ToString("yyyy-MM-dd ") + Dt.Rows[k1]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[k1]["StartTime"].ToString().Substring(2, 2) + ":00") <= t && t < Convert.ToDateTime(t.AddDays(1).ToString("yyyy-MM-dd ") + Dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")) || t < Convert.ToDateTime(t.ToString("yyyy-MM-dd ") + Dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        sqlparams[31] = new SQLiteParameter("@EndOrderID", Dt.Rows[k1]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(t.ToString("yyyy-MM-dd ") + Dt.Rows[k1]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[k1]["StartTime"].ToString().Substring(2, 2) + ":00") <= t && t < Convert.ToDateTime(t.ToString("yyyy-MM-dd ") + Dt.Rows[k1 + 1]["StartTime"].ToString().Substring(0, 2) + ":" + Dt.Rows[k1 + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        sqlparams[31] = new SQLiteParameter("@EndOrderID", Dt.Rows[k1]["OrderID"].ToString());
                                    }
                                }
                            }
                        }
                        #endregion
                        sqlparams[32] = new SQLiteParameter("Invoice", "0");
                    }

                    // Writes the check-in's closing figures using the 33 parameters above and the
                    // update text from GetUpdateTBCheckInQuery.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), sqlparams);

                    //更改台位状态
                    string tid = "";
                    tid = LogTableID;
                    // Resets the table row: TableState 1, no InputID, zero Amount and Deposit, and
                    // CheckInTime set to t. This runs for every table in idta.
                    sqlparams = new SQLiteParameter[6];
                    sqlparams[0] = new SQLiteParameter("@TableID", tid);
                    sqlparams[1] = new SQLiteParameter("@TableState", 1);
                    sqlparams[2] = new SQLiteParameter("@InputID", "");
                    sqlparams[3] = new SQLiteParameter("@Amount", "0");
                    sqlparams[4] = new SQLiteParameter("@CheckInTime", t.ToString("yyyy-MM-dd HH:mm:ss"));
                    sqlparams[5] = new SQLiteParameter("@Deposit", "0");
                    query = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,Deposit=@Deposit WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, query, sqlparams);
                }
                // Commits only after every row has been copied and deleted, every check-in updated
                // and every table reset. The receipt below does no database writes.
                SqlHelper.EndTransaction(true);
                #endregion

                #region

                ReportParameter[] rp = new ReportParameter[7];
                // The receipt's bill label shows txtInputID even in joint mode, where the settled
                // key was the group tag.
                rp[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());

                // The list starts with the form's table and appends every other table from idta,
                // so the main table comes first and appears once. Main "A1" with joined "A2" and
                // "A3" prints "A1,A2,A3".
                LogTableID = txtTable.Text;

                for (int k = 0; k < idta.Count; k++)
                {
                    if (txtTable.Text.Trim() != idta[k].ToString().Split(',')[1].Trim())
                    {
                        LogTableID = LogTableID + "," + idta[k].ToString().Split(',')[1];
                    }
                }

                rp[1] = new ReportParameter("TableID", "餐台号：" + LogTableID + "   [" + txtGuestCount.Text + "位]");
                rp[2] = new ReportParameter("PriceA", "");
                string Content = "";
                // Content is one multi-line block: the total; the minimum only when the total is
                // below it; the service charge only when it is above zero; then the payable and
                // refund amounts and the memo.
                Content = Content + "消费 总 额：" + txtPrice.Text + "\r\n";
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    Content = Content + "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    Content = Content + "服  务  费：" + txtService.Text + "\r\n";
                }

                // The payable and refund figures are the same: the larger of total and minimum,
                // plus service. Total 80, minimum 100 and service 10 print 110.0 for both.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    Content = Content + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    Content = Content + "退单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                else
                {
                    Content = Content + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    Content = Content + "退单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }

                Content = Content + "退单 备 注：" + txtMemo.Text;

                rp[3] = new ReportParameter("InType", Content);
                rp[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                rp[5] = new ReportParameter("InTime", "收银时间：" + t.ToString());
                rp[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");

                // Grid rows become report lines by BuyFlag. "1" and "5" print price × count and
                // their amount. "2" (tagged 退) and "4" (tagged 转) print with a zero amount only
                // when PRINTBACK is "0". "3" (tagged 增) always prints with a zero amount. Any
                // other flag is left out.
                DsReport.CheckOutDataTable tbl = new DsReport.CheckOutDataTable();
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow Row = tbl.NewRow();
                        Row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        Row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        // The amount is SPrice × Counts with one decimal place: 12.5 × 3 prints
                        // 37.5.
                        Row["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        tbl.Rows.Add(Row);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow Row = tbl.NewRow();
                            Row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            Row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            Row["PC"] = "0.0";
                            tbl.Rows.Add(Row);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow Row = tbl.NewRow();
                            Row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            Row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            Row["PC"] = "0.0";
                            tbl.Rows.Add(Row);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow Row = tbl.NewRow();
                        Row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        Row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        Row["PC"] = "0.0";
                        tbl.Rows.Add(Row);
                    }
                }
                // PrintCheckOutTag runs once for each copy set in PRINTPAGE0. A value of 0 prints
                // nothing, and a non-numeric value throws after the commit.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                {
                    PrintCheckOutTag(tbl, rp);
                }
                #endregion

                // The form closes only after everything has succeeded. An exception shows its
                // message and leaves the form open; one before the commit undoes every write.
                this.Close();
            }
            catch (Exception ex)
            {
                SqlHelper.EndTransaction(false);
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
