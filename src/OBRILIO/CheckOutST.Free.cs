/*
 * Settles one bill, or every bill in a check-in group, as a free checkout with no money received,
 * then prints a receipt for it. Inside one database transaction, the click handler first copies
 * each bill's consumption rows from TBConsumList into the settled list and then deletes them. It
 * then records waiter service bonuses, writes each bill's settlement with its business day and
 * shift into TBCheckIn, and resets the bill's table. A list of comma-joined
 * "InputID,TableID,UserID,Service" strings carries per-bill data from the gathering step to the
 * settle loop and then to the receipt's table line. CreateInputIdParameters builds the numbered
 * @InputID parameters that the dynamically built SELECT and DELETE statements expect. The commit
 * comes before the receipt is built. Any exception is caught, EndTransaction(false) is called and
 * its message is shown.
 */
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using Microsoft.Reporting.WinForms;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.OBRILIO
{
public partial class CheckOutST : BaseForm
{
    /// <summary>
    /// Warning is cast to int and passed to ShowMessge as the kind of message.
    /// </summary>
    enum Alert { Warning }
    /// <summary>
    /// Each member's ordinal is the slot of its ReportParameter in the seven-element array built
    /// after the commit. The order and count here must match that array.
    /// </summary>
    enum Key { InputID, TableID, PriceA, InType, InUser, InTime, Msg }
    /// <summary>
    /// d supplies the server clock behind every timestamp, business day and shift choice in the
    /// checkout.
    /// </summary>
    GlovalFunction d = new GlovalFunction();
    /// <summary>
    /// The click handler overwrites this shared field for each query in turn, so its value only
    /// holds right after it is set.
    /// </summary>
    string sql = "";
    GlovalFunction sqlCommon = new GlovalFunction();
    string strSQL = "";
    string strSql = "";
    private void btnMian_Click(object sender, EventArgs e)
        {
string strSql = "";
SQLiteParameter[] parameter;
SQLiteParameter[] bonusParameter;
DataTable table;
// Each entry is "InputID,TableID,UserID,Service", with UserID "0" when the table has no user.
// Entries are later split on commas by position, so none of these values can hold a comma.
ArrayList list = new ArrayList();
// Holds InputIDs in the order their @InputIDn placeholders were written, so an ID's index in this
// list is its n.
List<string> consumIds = new List<string>();
string strId = "";
            string strTableId = "";
            string strGroupID = "";
            try
            {
                // A memo is required. Without one, the handler moves the yellow highlight from the
                // previous box in txt to txtMemo and returns before any transaction starts.
                if (txtMemo.Text.Trim() == "")
                {
                    ShowMessge((int)Alert.Warning, "请输入免单结账的备注信息！");
                    txtMemo.Focus();
                    txtMemo.Select(0, txtMemo.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtMemo;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // Everything up to EndTransaction(true) runs in one transaction. The copies,
                // deletes, bonus rows and table resets are committed together, or the catch block
                // ends the transaction with false.
                SqlHelper.BeginTransaction();
                DateTime serverDate = d.GetServerTime();              
                string strDelete = "";
                // An empty btnOK.Tag means a single bill is settled on its own. Otherwise Tag
                // holds a GroupID, and every TBCheckIn row with that GroupID is settled.
                if(btnOK.Tag.ToString().Trim() == "")
                    {
sql = "SELECT UserID FROM TBTableList WHERE TableID=@TableID";
object objUser = SqlHelper.ExecuteScalar(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@TableID", txtTable.Text) });
// DBNull means the table has no UserID, which is recorded as "0". For a single bill, the service
// fee comes straight from txtService.
if (objUser is DBNull)
{
    list.Add(txtInputID.Text.Trim() + "," + txtTable.Text + ",0," + txtService.Text);
}else
    list.Add(txtInputID.Text.Trim() + "," + txtTable.Text + "," + objUser.ToString() + "," + txtService.Text);
                        consumIds.Add(txtInputID.Text.Trim());
                        sql = "SELECT * FROM TBConsumList WHERE InputID=@InputID0";
                        strDelete = "DELETE FROM TBConsumList WHERE InputID=@InputID0";
                        strGroupID = txtInputID.Text.Trim();
                    }else {
                        // Correlated subqueries on TableID pull each group row's table-type
                        // BaseConsume and Service rate, along with the table's UserID and current
                        // Amount.
                        sql = "SELECT InputID,TableID,(SELECT BaseConsume FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) BaseConsume,(SELECT Service FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) Service,(SELECT UserID FROM TBTableList WHERE TableID=TBCheckIn.TableID) UserID,(SELECT Amount FROM TBTableList WHERE TableID=TBCheckIn.TableID) Amount FROM TBCheckIn WHERE GroupID=@GroupID";
                        table = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@GroupID", btnOK.Tag.ToString().Trim()) });
                        sql = "SELECT * FROM TBConsumList WHERE ";
                        strDelete = "DELETE FROM TBConsumList WHERE ";
                        string str2 = "0";
                        for (int i = 0; i < table.Rows.Count; i++)
                        {
                            // The service fee is the rate applied to the larger of Amount and
                            // BaseConsume, formatted to one decimal. With Amount 120, BaseConsume
                            // 100 and rate 0.1 it is "12.0". With Amount 80 it is 100 × 0.1 =
                            // "10.0".
                            if (Convert.ToDecimal(table.Rows[i]["Amount"].ToString()) > Convert.ToDecimal(table.Rows[i]["BaseConsume"].ToString()))
                            {
                                str2 = Convert.ToDecimal(Convert.ToDecimal(table.Rows[i]["Amount"].ToString()) * Convert.ToDecimal(table.Rows[i]["Service"].ToString())).ToString("0.0");
                            }
                            else
                            {
                                str2 = Convert.ToDecimal(Convert.ToDecimal(table.Rows[i]["BaseConsume"].ToString()) * Convert.ToDecimal(table.Rows[i]["Service"].ToString())).ToString("0.0");
                            }
                            if (table.Rows[i]["UserID"].ToString().Trim() == "")
                            {
                                list.Add(table.Rows[i]["InputID"].ToString() + "," + table.Rows[i]["TableID"].ToString() + ",0," + str2);
                            }
                            else
                            {
                                list.Add(table.Rows[i]["InputID"].ToString() + "," + table.Rows[i]["TableID"].ToString() + "," + table.Rows[i]["UserID"].ToString() + "," + str2);
                            }
                            // The placeholder number is consumIds.Count taken before the Add
                            // below. So the nth clause uses @InputIDn and lines up with parameter
                            // n from CreateInputIdParameters.
                            sql += " InputID=@InputID" + consumIds.Count + " OR ";
                            strDelete += " InputID=@InputID" + consumIds.Count + " OR ";
                            consumIds.Add(table.Rows[i]["InputID"].ToString());
                        }
                        // Every clause ends in "OR ". Cutting three characters turns "WHERE
                        // InputID=@InputID0 OR  InputID=@InputID1 OR " into a valid condition
                        // without the trailing OR.
                        sql = sql.Substring(0, sql.Length - 3);
                        strDelete = strDelete.Substring(0, strDelete.Length - 3);
                        strGroupID = btnOK.Tag.ToString().Trim();
                    }
                    // The consumption rows are read here, before the DELETE below removes them, so
                    // each row is copied into the settled list first.
                    table = SqlHelper.ExecuteTables(CommandType.Text, sql, CreateInputIdParameters(consumIds));
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
// Each consumption row is copied column by column. ZPrice is given the SPrice value, BuyTime is
// reformatted to "yyyy-MM-dd HH:mm:ss", and SettleType is fixed at "2", the same value written to
// TBCheckIn.
parameter = new SQLiteParameter[]
{ 
new SQLiteParameter("@InputID",table.Rows[i]["InputID"].ToString()), 
new SQLiteParameter("@OrderNo",table.Rows[i]["OrderNo"].ToString()),
new SQLiteParameter("@MenuID",table.Rows[i]["MenuID"].ToString()),
new SQLiteParameter("@SPrice",table.Rows[i]["SPrice"].ToString()),
new SQLiteParameter("@ZPrice",table.Rows[i]["SPrice"].ToString()),  
new SQLiteParameter("@CPrice",table.Rows[i]["CPrice"].ToString()),  
new SQLiteParameter("@MPrice",table.Rows[i]["MPrice"].ToString()),  
new SQLiteParameter("@Rate",table.Rows[i]["Rate"].ToString()),
new SQLiteParameter("@BuyTime",Convert.ToDateTime(table.Rows[i]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")),
new SQLiteParameter("@BuyFlag",table.Rows[i]["BuyFlag"].ToString()),
new SQLiteParameter("@TargetID",table.Rows[i]["TargetID"].ToString()),
new SQLiteParameter("@BuyType",table.Rows[i]["BuyType"].ToString()),
new SQLiteParameter("@Counts",table.Rows[i]["Counts"].ToString()),
new SQLiteParameter("@CountFlag",table.Rows[i]["CountFlag"].ToString()), 
new SQLiteParameter("@InUser",table.Rows[i]["InUser"].ToString()),
new SQLiteParameter("@TerminalID",table.Rows[i]["TerminalID"].ToString()), 
new SQLiteParameter("@Memos",table.Rows[i]["Memos"].ToString()), 
new SQLiteParameter("@PlaceID",table.Rows[i]["PlaceID"].ToString()),                 
new SQLiteParameter("@MenuType",table.Rows[i]["MenuType"].ToString()),
new SQLiteParameter("@UnitID",table.Rows[i]["UnitID"].ToString()), 
new SQLiteParameter("@ClassID",table.Rows[i]["ClassID"].ToString()),  
new SQLiteParameter("@SettleType","2"), 
};
                        // The insert text comes from GetInsertTBEndConsumList, and its
                        // placeholders must match the names in the array above.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBEndConsumList(), parameter);
                    }
                    // The delete uses the same OR condition and a fresh parameter set built from
                    // consumIds, so it removes exactly the rows that were just copied.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strDelete, CreateInputIdParameters(consumIds));
                    // This second pass settles each collected bill. The main bill gets the form's
                    // totals, and the other bills get zero amounts and a memo pointing to the main
                    // bill.
                    for (int i = 0; i < list.Count; i++)
                {
                    // Fields by position: 0 is InputID, 1 is TableID, 2 is UserID ("0" when there
                    // is none), and 3 is the service fee.
                    strId = list[i].ToString().Split(',')[0];
                    strTableId = list[i].ToString().Split(',')[1];
// The 33 slots are filled by index in both branches below, and all of them must be set before the
// TBCheckIn update runs. A column added to that query needs a slot here and an assignment in both
// branches.
parameter = new SQLiteParameter[33];
parameter[0] = new SQLiteParameter("InputID",strId);
                    // Only the entry whose InputID equals strGroupID takes the form's price,
                    // minimum and totals. For a single bill, that is always its one entry. In
                    // group mode, it matches only when the GroupID equals one of the collected
                    // InputIDs.
                    if (strId == strGroupID) {
                        parameter[1] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                        parameter[2] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                        parameter[3] = new SQLiteParameter("@Service", list[i].ToString().Split(',')[3]);
// A bonus row is written only when the fee is above zero and a user is assigned, since "0" marks
// no user.
if (Convert.ToDecimal(list[i].ToString().Split(',')[3]) > 0)
{
    if (list[i].ToString().Split(',')[2].Trim() != "0")
    {
        bonusParameter = new SQLiteParameter[]
	{
		new SQLiteParameter("@UserID",list[i].ToString().Split(',')[2].Trim()),new SQLiteParameter("@InputID",list[i].ToString().Split(',')[0]),new SQLiteParameter("@Service",list[i].ToString().Split(',')[3])
	};
        strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, bonusParameter);
    }
}
                        // SumShould is the larger of price and minimum, plus service. Price 80,
                        // minimum 100 and service 10 give 110, while price 150 gives 160.
                        if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                        {
                            parameter[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                        }
                        else {
                            parameter[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                        }
                        parameter[5] = new SQLiteParameter("@CardDisCount", "0");
                        parameter[6] = new SQLiteParameter("@DisCountType", "");
                        parameter[7] = new SQLiteParameter("@DisCountCard", "");
                        parameter[8] = new SQLiteParameter("@PointCard", "");
                        parameter[9] = new SQLiteParameter("@PointNum", "0");
                        parameter[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                        parameter[11] = new SQLiteParameter("@DJDisCount", "0");
                        parameter[12] = new SQLiteParameter("@ReceivedCard", "0");
                        parameter[13] = new SQLiteParameter("@MenberID", "");
                        parameter[14] = new SQLiteParameter("@CardID", "");
                        parameter[15] = new SQLiteParameter("@ReceivedTicket", "0");
                        parameter[16] = new SQLiteParameter("@ReceivedIC", "0");
                        parameter[17] = new SQLiteParameter("@ICCardNO", "");
                        parameter[18] = new SQLiteParameter("@ReceivedCredit", "0");
                        parameter[19] = new SQLiteParameter("@CompanyID", "");
                        parameter[20] = new SQLiteParameter("@IsSettle", "1");
                        parameter[21] = new SQLiteParameter("@SettleType", "2");
                        parameter[22] = new SQLiteParameter("@ReceivedCash", "0");
                        // The cost and MPrice totals cover every grid row, whatever its BuyFlag.
                        // For example, rows of 2 × CPrice 5 and 1 × CPrice 8 give SumCost 18.
                        decimal sumCost = 0, sumMPrice = 0;
                        for (int j = 0; j < gvConsum.Rows.Count; j++)
                        {
                            sumCost += Convert.ToDecimal(gvConsum.Rows[j].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value);
                            sumMPrice += Convert.ToDecimal(gvConsum.Rows[j].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value);
                        }
                        parameter[23] = new SQLiteParameter("@SumCost", sumCost);
                        parameter[24] = new SQLiteParameter("@MPrice", sumMPrice);
                        parameter[25] = new SQLiteParameter("@Memos", txtMemo.Text);
                        parameter[26] = new SQLiteParameter("@EndTime", serverDate.ToString("yyyy-MM-dd HH:mm:ss"));
                        strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                        // MIN(StartTime) is the earliest shift start as an "HHmm" string. An empty
                        // result, when no shifts exist, makes the business day today.
                        string strWorkTime = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                        if (strWorkTime.Trim() == "")
                        {
                            parameter[27] = new SQLiteParameter("@EndWorkTime", serverDate.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            // A checkout before the earliest shift start belongs to the previous
                            // business day. With an earliest start of 0600, a checkout at 02:30
                            // compares 230 < 600 and records yesterday's yyyyMMdd.
                            if (Convert.ToInt32(serverDate.ToString("HHmm")) < Convert.ToInt32(strWorkTime))
                            {
                                parameter[27] = new SQLiteParameter("@EndWorkTime", serverDate.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                parameter[27] = new SQLiteParameter("@EndWorkTime", serverDate.ToString("yyyyMMdd"));
                            }
                        }
                        parameter[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        parameter[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        parameter[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                        // Shifts are sorted by StartTime so that each row's window ends at the
                        // next row's start.
                        strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        table = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                        // With no shifts, EndOrderID defaults to "1". With exactly one shift, it
                        // is that shift whatever the time.
                        if (table.Rows.Count == 0)
                        {
                            parameter[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (table.Rows.Count == 1)
                        {
                            parameter[31] = new SQLiteParameter("@EndOrderID", table.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            // StartTime is read as "HHmm" on today's date. Each shift runs until
                            // the next shift's start, and the last one runs until the first
                            // shift's start on the next day. For example, with shifts 0600, 1400
                            // and 2200, 23:00 falls in the 2200 shift. A time before today's first
                            // start falls in the last shift, which began on the previous day.
                            parameter[31] = new SQLiteParameter("@EndOrderID", table.Rows[table.Rows.Count - 1]["OrderID"].ToString());
                            for (int j = 0; j < table.Rows.Count; j++)
                            {
                                if (j == table.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(serverDate.ToString("yyyy-MM-dd ") + table.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + table.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= serverDate && serverDate < Convert.ToDateTime(serverDate.AddDays(1).ToString("yyyy-MM-dd ") + table.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + table.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        parameter[31] = new SQLiteParameter("@EndOrderID", table.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(serverDate.ToString("yyyy-MM-dd ") + table.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + table.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= serverDate && serverDate < Convert.ToDateTime(serverDate.ToString("yyyy-MM-dd ") + table.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + table.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        parameter[31] = new SQLiteParameter("@EndOrderID", table.Rows[j]["OrderID"].ToString());
                                    }
                                }
                            }
                        }
                        // An empty invoice box is stored as "0".
                        if (txtInvoice.Text.Trim() == "")
                        {
                            parameter[32] = new SQLiteParameter("Invoice", "0");
                        }
                        else
                        {
                            parameter[32] = new SQLiteParameter("Invoice", txtInvoice.Text);
                        }

                    }
                    else {                        
                        // The other bills in the group are settled with zero price, minimum,
                        // SumShould, cost and cash. They still carry their own service fee and
                        // bonus row.
                        parameter[1] = new SQLiteParameter("@ConsumPrice", "0");
                        parameter[2] = new SQLiteParameter("@BaseConsume", "0");
                        parameter[3] = new SQLiteParameter("@Service", list[i].ToString().Split(',')[3]);
if (Convert.ToDecimal(list[i].ToString().Split(',')[3]) > 0)
{
    if (list[i].ToString().Split(',')[2].Trim() != "0")
    {
        bonusParameter = new SQLiteParameter[]
	{
		new SQLiteParameter("@UserID",list[i].ToString().Split(',')[2].Trim()),new SQLiteParameter("@InputID",list[i].ToString().Split(',')[0]),new SQLiteParameter("@Service",list[i].ToString().Split(',')[3])
	};
        strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, bonusParameter);
    }
}
parameter[4] = new SQLiteParameter("@SumShould", "0");
parameter[5] = new SQLiteParameter("@CardDisCount", "0");
parameter[6] = new SQLiteParameter("@DisCountType", "0");
parameter[7] = new SQLiteParameter("@DisCountCard", "");
parameter[8] = new SQLiteParameter("@PointCard", "");
parameter[9] = new SQLiteParameter("@PointNum", "0");
parameter[10] = new SQLiteParameter("@SuiyiDisCount", "0");
parameter[11] = new SQLiteParameter("@DJDisCount", "0");
parameter[12] = new SQLiteParameter("@ReceivedCard", "0");
parameter[13] = new SQLiteParameter("@MenberID", "");
parameter[14] = new SQLiteParameter("@CardID", "");
parameter[15] = new SQLiteParameter("@ReceivedTicket", "0");
parameter[16] = new SQLiteParameter("@ReceivedIC", "0");
parameter[17] = new SQLiteParameter("@ICCardNO", "");
parameter[18] = new SQLiteParameter("@ReceivedCredit", "0");
parameter[19] = new SQLiteParameter("@CompanyID", "");
parameter[20] = new SQLiteParameter("@IsSettle", "1");
parameter[21] = new SQLiteParameter("@SettleType", "2");
parameter[22] = new SQLiteParameter("@ReceivedCash", "0");
parameter[23] = new SQLiteParameter("@SumCost", "0");
parameter[24] = new SQLiteParameter("@MPrice", "0");
// The memo ties this bill to the main bill number shown in txtInputID.
parameter[25] = new SQLiteParameter("@Memos", "联合结账，结账账单号：" + txtInputID.Text);
parameter[26] = new SQLiteParameter("@EndTime", serverDate.ToString("yyyy-MM-dd HH:mm:ss"));
                        // The business-day and shift steps below repeat those in the main-bill
                        // branch. A change to either copy must be made in both.
                        strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                        string strWorkTime = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                        if (strWorkTime.Trim() == "")
                        {
                            parameter[27] = new SQLiteParameter("@EndWorkTime", serverDate.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(serverDate.ToString("HHmm")) < Convert.ToInt32(strWorkTime))
                            {
                                parameter[27] = new SQLiteParameter("@EndWorkTime", serverDate.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                parameter[27] = new SQLiteParameter("@EndWorkTime", serverDate.ToString("yyyyMMdd"));
                            }
                        }
                        parameter[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        parameter[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        parameter[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                        strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        table = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                        if (table.Rows.Count == 0)
                        {
                            parameter[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (table.Rows.Count == 1)
                        {
                            parameter[31] = new SQLiteParameter("@EndOrderID", table.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            parameter[31] = new SQLiteParameter("@EndOrderID", table.Rows[table.Rows.Count - 1]["OrderID"].ToString());
                            for (int j = 0; j < table.Rows.Count; j++)
                            {
                                if (j == table.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(serverDate.ToString("yyyy-MM-dd ") + table.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + table.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= serverDate && serverDate < Convert.ToDateTime(serverDate.AddDays(1).ToString("yyyy-MM-dd ") + table.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + table.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        parameter[31] = new SQLiteParameter("@EndOrderID", table.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(serverDate.ToString("yyyy-MM-dd ") + table.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + table.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= serverDate && serverDate < Convert.ToDateTime(serverDate.ToString("yyyy-MM-dd ") + table.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + table.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        parameter[31] = new SQLiteParameter("@EndOrderID", table.Rows[j]["OrderID"].ToString());
                                    }
                                }
                            }
                        }
                        if (txtInvoice.Text.Trim() == "")
                        {
                            parameter[32] = new SQLiteParameter("Invoice", "0");
                        }
                        else
                        {
                            parameter[32] = new SQLiteParameter("Invoice", txtInvoice.Text);
                        }
                    }
                    // Writes this bill's settlement into TBCheckIn, using the query text from
                    // GetUpdateTBCheckInQuery and all 33 slots.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), parameter); 
// The bill's table is freed: TableState is set to 1, InputID is cleared, Amount and Deposit become
// 0, and CheckInTime becomes the server time.
parameter = new SQLiteParameter[6];
parameter[0] = new SQLiteParameter("@TableID",strTableId);
                    parameter[1] = new SQLiteParameter("@TableState",1);
                    parameter[2] = new SQLiteParameter("@InputID","");
                    parameter[3] = new SQLiteParameter("@Amount","0");
                    parameter[4] = new SQLiteParameter("@CheckInTime",serverDate.ToString("yyyy-MM-dd HH:mm:ss"));
                    parameter[5] = new SQLiteParameter("@Deposit","0");
                    sql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,Deposit=@Deposit WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, parameter);
                }
                // The commit comes before the receipt is built, so everything from here on only
                // reads form values and committed results.
                SqlHelper.EndTransaction(true);
// There are seven slots, each filled through its Key ordinal.
Microsoft.Reporting.WinForms.ReportParameter[] param = new Microsoft.Reporting.WinForms.ReportParameter[7];
param[(int)Key.InputID] = new Microsoft.Reporting.WinForms.ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
// The table line starts with txtTable and appends each table from list that differs from it. With
// bills on A1, A2 and A3 and txtTable A1, the line reads "A1,A2,A3".
strTableId = txtTable.Text;
                for (int i = 0; i < list.Count; i++)
                {
                    if (txtTable.Text.Trim() != list[i].ToString().Split(',')[1].Trim())
                    {
                        strTableId = strTableId + "," + list[i].ToString().Split(',')[1];
                    }
                }
param[(int)Key.TableID] = new Microsoft.Reporting.WinForms.ReportParameter("TableID", "餐台号：" + strTableId + "   [" + txtGuestCount.Text + "位]");
param[(int)Key.PriceA] = new Microsoft.Reporting.WinForms.ReportParameter("PriceA", "");
string str = "";
                str = str + "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum line is printed only when the price is below the minimum.
                if(Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    str = str + "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if(Convert.ToDecimal(txtService.Text) > 0)
                {
                    str = str + "服  务  费：" + txtService.Text + "\r\n";
                }
                // The due and waived amounts are both max(price, minimum) + service. With price
                // 80, minimum 100 and service 10, both lines print 110.0.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    str = str + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    str = str + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                else
                {
                    str = str + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    str = str + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                str = str + "免单 备 注：" + txtMemo.Text;
param[(int)Key.InType] =new Microsoft.Reporting.WinForms.ReportParameter("InType", str);
param[(int)Key.InUser] =new Microsoft.Reporting.WinForms.ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
param[(int)Key.InTime] =new Microsoft.Reporting.WinForms.ReportParameter("InTime", "收银时间：" + serverDate.ToString());
param[(int)Key.Msg] =new Microsoft.Reporting.WinForms.ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
DsReport.CheckOutDataTable dt = new DsReport.CheckOutDataTable();
// Receipt lines depend on BuyFlag. Flags 1 and 5 are priced at SPrice × Counts. Flags 2 and 4
// appear only when PRINTBACK is "0", with a name suffix and 0.0. Flag 3 always appears, with a
// suffix and 0.0. Any other flag is left off.
for (int i = 0; i < gvConsum.Rows.Count; i++)
{
if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
{
    DataRow dataRow = dt.NewRow();
    dataRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
    dataRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
    dataRow["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
    dt.Rows.Add(dataRow);
} else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
{
    if (ParamInfo.PRINTBACK == "0")
    {
        DataRow dataRow = dt.NewRow();
        dataRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
        dataRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
        dataRow["PC"] = "0.0";
        dt.Rows.Add(dataRow);
    }
} else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
{
    if (ParamInfo.PRINTBACK == "0")
    {
        DataRow dataRow = dt.NewRow();
        dataRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
        dataRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
        dataRow["PC"] = "0.0";
        dt.Rows.Add(dataRow);
    }
} else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
{
    DataRow dataRow = dt.NewRow();
    dataRow["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
    dataRow["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
    dataRow["PC"] = "0.0";
    dt.Rows.Add(dataRow);
}
}
                // PRINTPAGE0 sets the number of copies, so "0" prints nothing.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++ )
                {
                    PrintCheckOutTag(dt, param);
                }
                // The form closes only after the settlement and printing finish without an
                // exception.
                this.Close();
            }catch(Exception ex){
            // Exceptions from every step reach this point, including the receipt steps that run
            // after the commit. The form stays open afterwards.
            SqlHelper.EndTransaction(false);
            MessageBox.Show(ex.Message);
}
        }

    private static SQLiteParameter[] CreateInputIdParameters(List<string> inputIds)
    {
        SQLiteParameter[] parameters = new SQLiteParameter[inputIds.Count];
        for (int i = 0; i < inputIds.Count; i++)
        {
            parameters[i] = new SQLiteParameter("@InputID" + i, inputIds[i]);
        }
        return parameters;
    }
}
}
