/*
 * Turns pending requests stored in TBTouch and order messages into SQLite changes to bills, order
 * lines, stock and table state, and sends notices and kitchen, delivery and checkout tickets
 * through print helpers inherited from BaseForm. CheckState polls TBTouch and, for each request,
 * opens a table through CheckIn, moves a bill through ChangeTable, discards add-order rows or
 * prints a service-bell notice. AddConsum(string) parses an order, opens the table if needed and
 * resolves the menu lines. It then passes them to the private AddConsum, which writes the bill and
 * the lines through InsertNewMenu or InsertNewMenu1, InsertConsum and SetStockInfo. InsertDelMenu
 * reverses one line with a negative copy, and GetConsumInfo turns a table's live lines into an
 * arrow-delimited reply. All methods share the strSql field as scratch text and run their
 * statements one after another as separate calls.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data;
using System.Data.SQLite;
using System.Data.Common;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.OBRILIO;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// Derives from BaseForm. PrintMessageTag, PrintAddConsmumTag, PrintCheckOutTag and the
    /// parameterless GetInserTBCheckInQuery are called unqualified and are not declared in this
    /// class, so they come from that base.
    /// </summary>
    public class TouchInfo : BaseForm
    {
        /// <summary>
        /// Supplies server time through GetServerTime, so bill ids, start times and check-in times
        /// come from the server clock rather than this machine's. It also supplies the TBCheckIn
        /// insert text used by CheckIn. Some stamps below use the local DateTime.Now instead: the
        /// discount weekday and month, the TBTableChange InDate, the CheckInTime written by
        /// AddConsum and the reversal BuyTime.
        /// </summary>
        GlovalFunction objCheckInData = new GlovalFunction();
        /// <summary>
        /// Scratch SQL text. Every method assigns it just before executing, and nested calls such
        /// as CheckState into CheckIn or InsertNewMenu into InsertConsum overwrite it. A statement
        /// must therefore run before any other method of this class is called, because afterwards
        /// the field holds the callee's last query.
        /// </summary>
        string strSql = "";
        public DataTable tbUser = new DataTable();
        #region 接受用户消息
        /// <summary>
        /// 接受用户消息
        /// </summary>
        public void CheckState()
        {
            try
            {
                // Pulls every pending request for tables whose area PlaceID contains the current
                // ParamInfo.PLACE_ID anywhere in its text, so an area can list several places,
                // such as '1,2'.
                strSql = "SELECT * FROM TBTouch WHERE TableID IN (SELECT TableID FROM TBTableList WHERE AreaID IN (SELECT AreaID FROM TBTableArea WHERE PlaceID LIKE '%' || @PlaceID || '%'))";
                // The requests are loaded into a DataTable before the loop, so rows inserted while
                // this pass runs are left for the next call.
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID) });
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A request is deleted as it is taken up: one whose handling throws is
                    // reported on the error slip below, and the ones after it stay for the next
                    // poll.
                    strSql = "DELETE FROM TBTouch WHERE MainID=@MainID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MainID", dt.Rows[i]["MainID"].ToString()) });
                    // Flag picks the action. 0 opens TableID for Counts guests, 1 moves the bill
                    // from TableIDOld to TableID, 2 discards this request's TBTouchAddConsum rows,
                    // and 3 prints a service-bell notice. The tests are separate ifs, but the
                    // values exclude each other. A request with any other Flag has already been
                    // deleted above and gets no further action.
                    if (dt.Rows[i]["Flag"].ToString() == "0")
                    {
                        // Counts is passed on as text and stored unchanged as GuestCount; CheckIn
                        // throws on failure, and the catch below reports it.
                        CheckIn(dt.Rows[i]["TableID"].ToString(), dt.Rows[i]["Counts"].ToString());
                    }
                    if (dt.Rows[i]["Flag"].ToString() == "1")
                    {
                        // ChangeTable reports its own rule failures (wrong states or different
                        // OpenType) and returns normally, so only database or conversion errors
                        // reach the catch here.
                        ChangeTable(dt.Rows[i]["TableIDOld"].ToString(),dt.Rows[i]["TableID"].ToString());
                    }
                    if (dt.Rows[i]["Flag"].ToString() == "2")
                    {
                        // Flag 2 writes no order lines in this method; it only deletes the
                        // TBTouchAddConsum rows keyed by the same MainID.
                        strSql = "DELETE FROM TBTouchAddConsum WHERE MainID=@MainID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MainID", dt.Rows[i]["MainID"].ToString()) });
                    }
                    if (dt.Rows[i]["Flag"].ToString() == "3")
                    {
                        strSql = "SELECT RingName0 FROM TBServiceRing WHERE RingID=@RingID";
                        // Message carries the RingID, and the ring's name becomes the notice
                        // content. When the lookup returns null the content is left empty, so the
                        // notice is still printed with the TableID in its title.
                        object obj = SqlHelper.ExecuteScalar(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@RingID", dt.Rows[i]["Message"].ToString()) });
                        if (obj == null)
                        {
                            obj = "";
                        }
                        PrintMessageTag("服务铃打印(" + dt.Rows[i]["TableID"].ToString() + ")", "内容：" + obj.ToString(),"");
                    }
                }
            }
            catch (Exception ex)
            {
                // Requests after the one that failed are not handled in this pass; they are still
                // in TBTouch and are handled on the next poll.
                PrintMessageTag("发生错误", "内容：" + ex.Message,"");
            }
        }
        #endregion
        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Designer layout: scaling, a 319×266 client area and the icon from the form's resources.
        /// No controls are added; all behaviour of the class lives in the methods below.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TouchInfo));
            this.SuspendLayout();
            // 
            // TouchInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(319, 266);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TouchInfo";
            this.ResumeLayout(false);
        }
        #endregion

        #region CheckIn
        /// <summary>
        /// 补开台
        /// </summary>
        private void CheckIn(string id, string cnt)
        {
            // Opens table id for cnt guests, and the OpenType of the table's type decides how. 0
            // creates a TBCheckIn bill at once and links it to the table. Any other value only
            // marks the table in use and leaves bill creation to AddConsum, which creates one bill
            // per order. Both paths set TableState 2, reset Amount and UserID to 0 and stamp
            // CheckInTime.
            try
            {
                // One server-time reading stamps the bill id date, StrTime, EndTime, the work
                // date, the shift choice and the table's CheckInTime, so all of them refer to the
                // same instant.
                DateTime dateTime = objCheckInData.GetServerTime();
                strSql = "SELECT OpenType FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=@TableID)";
                // OpenType is compared as text: a type stored as '0' takes the bill-creating
                // branch, and any other text, empty included, takes the table-only branch.
                string strOpenType = SqlHelper.ExecuteScalar(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", id) }).ToString();
                if (strOpenType == "0")
                {
                    //生成开单号
                    strSql = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + dateTime.ToString("yyyyMMdd") + "'";
                    // MAX over no rows returns NULL. The empty-string test below relies on it
                    // arriving as DBNull, whose ToString is empty, so the first bill of a day ends
                    // in 0001.
                    string strInputID = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                    // Forty-five slots, one per placeholder of the insert text. Indices 0 to 44
                    // are all assigned below before the insert runs; index 10 may be filled by the
                    // fallback after the shift loop.
                    SQLiteParameter[] paramsCheckIn = new SQLiteParameter[45];

                    if (strInputID == "")
                    {
                        paramsCheckIn[0] = new SQLiteParameter("@InputID", dateTime.ToString("yyyyMMdd") +"0001");
                    }
                    else
                    {
                        // Characters 8 to 11 hold the previous sequence. Adding one and formatting
                        // with 0000 keeps four digits, so a day whose largest id ends in 0041 gets
                        // the same date followed by 0042.
                        paramsCheckIn[0] = new SQLiteParameter("@InputID", dateTime.ToString("yyyyMMdd") + System.Convert.ToInt32(System.Convert.ToInt32(strInputID.Substring(8, 4)) + 1).ToString("0000"));
                    }
                    // Keeps the new id for the TBTableList update that follows the insert.
                    strInputID = paramsCheckIn[0].Value.ToString();
                    paramsCheckIn[1] = new SQLiteParameter("@CheckInFlag", "0");
                    paramsCheckIn[2] = new SQLiteParameter("@TableID", id);
                    paramsCheckIn[3] = new SQLiteParameter("@GuestCount", cnt);
                    paramsCheckIn[4] = new SQLiteParameter("@GuestName", "");
                    paramsCheckIn[5] = new SQLiteParameter("@StrTime", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                    // Work date: the earliest shift StartTime, an HHmm string, marks when a
                    // business day begins, and a check-in before it belongs to the previous
                    // calendar day.
                    string strTime = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                    // With no shifts at all, the work date is simply the server calendar date.
                    if (strTime.Trim() == "")
                    {

                        paramsCheckIn[6] = new SQLiteParameter("@StrWorkTime", dateTime.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        // HHmm values are compared as integers. With an earliest StartTime of 0600
                        // and a server time of 02:30, 230 < 600, so StrWorkTime is the previous
                        // day. At 06:00, 600 is not less than 600, so the current day is used.
                        if (Convert.ToInt32(dateTime.ToString("HHmm")) < Convert.ToInt32(strTime))
                        {
                            paramsCheckIn[6] = new SQLiteParameter("@StrWorkTime", dateTime.AddDays(-1).ToString("yyyyMMdd"));
                        }
                        else
                        {
                            paramsCheckIn[6] = new SQLiteParameter("@StrWorkTime", dateTime.ToString("yyyyMMdd"));
                        }
                    }

                    paramsCheckIn[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                    paramsCheckIn[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                    paramsCheckIn[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);

                    strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                    DataTable dtOrder = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    // Shift choice: with no shifts the order id is 1, and with one shift that
                    // shift is used at any time. With several, the windows below decide. StartTime
                    // must hold at least four characters, hours then minutes, for the Substring
                    // calls.
                    if (dtOrder.Rows.Count == 0)
                        paramsCheckIn[10] = new SQLiteParameter("@StrOrderID", "1");
                    else if (dtOrder.Rows.Count == 1)
                        paramsCheckIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[0]["OrderID"].ToString());
                    else
                    {
                        // Row i is tested against a window from its own StartTime on the current
                        // date to the next row's StartTime on the following date. The last row
                        // wraps round to the first row's start. If no window matches, the time is
                        // before the first start and the last row's shift is used.
                        for (int i = 0; i < dtOrder.Rows.Count; i++)
                        {
                            // Windows overlap because each one runs into the next day, and a later
                            // match overwrites an earlier one. Take shifts A 0600, B 1400 and C
                            // 2200, ordered by StartTime. At 10:00 only A matches. At 15:00 A and
                            // B match, and B is kept. At 23:10 all three match, and C is kept.
                            if (i == dtOrder.Rows.Count - 1)
                            {
                                if (Convert.ToDateTime(dateTime.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dateTime
                                    && dateTime < Convert.ToDateTime(dateTime.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    paramsCheckIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                                }
                            }
                            else
                            {
                                if (Convert.ToDateTime(dateTime.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dateTime
                                     && dateTime < Convert.ToDateTime(dateTime.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    paramsCheckIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                                }

                            }
                        }
                        // E.g. with shifts starting at 0600, 1400 and 2200, a time of 03:00
                        // matches no window, leaves the parameter unset, and the 2200 shift's
                        // OrderID is taken.
                        if (paramsCheckIn[10] == null)
                            paramsCheckIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[dtOrder.Rows.Count - 1]["OrderID"].ToString());
                    }
                    // From here on the bill starts empty: price, discount, card, point and payment
                    // fields are zero or blank, IsSettle is 0 and SettleType is 0. The ISDIRECTLY
                    // '0' path of AddConsum writes the same table with IsSettle 2, SettleType 4
                    // and filled amounts.
                    paramsCheckIn[11] = new SQLiteParameter("@GroupID", "");
                    paramsCheckIn[12] = new SQLiteParameter("@ConsumPrice", "0");
                    paramsCheckIn[13] = new SQLiteParameter("@BaseConsume", "0");
                    paramsCheckIn[14] = new SQLiteParameter("@Service", "0");
                    paramsCheckIn[15] = new SQLiteParameter("@Rate", "0");
                    paramsCheckIn[16] = new SQLiteParameter("@SumShould", "0");
                    paramsCheckIn[17] = new SQLiteParameter("@CardDisCount", "0");
                    paramsCheckIn[18] = new SQLiteParameter("@DisCountType", "");
                    paramsCheckIn[19] = new SQLiteParameter("@DisCountCard", "");
                    paramsCheckIn[20] = new SQLiteParameter("@PointCard", "");
                    paramsCheckIn[21] = new SQLiteParameter("@PointNum", "0");
                    paramsCheckIn[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                    paramsCheckIn[23] = new SQLiteParameter("@DJDisCount", "0");
                    paramsCheckIn[24] = new SQLiteParameter("@ReceivedCard", "0");
                    paramsCheckIn[25] = new SQLiteParameter("@MenberID", "");
                    paramsCheckIn[26] = new SQLiteParameter("@CardID", "");

                    paramsCheckIn[27] = new SQLiteParameter("@ReceivedTicket", "0");
                    paramsCheckIn[28] = new SQLiteParameter("@ReceivedIC", "0");
                    paramsCheckIn[29] = new SQLiteParameter("@ICCardNO", "");
                    paramsCheckIn[30] = new SQLiteParameter("@ReceivedCredit", "0");
                    paramsCheckIn[31] = new SQLiteParameter("@CompanyID", "");
                    paramsCheckIn[32] = new SQLiteParameter("@IsSettle", "0");
                    paramsCheckIn[33] = new SQLiteParameter("@SettleType", "0");
                    paramsCheckIn[34] = new SQLiteParameter("@ReceivedCash", "0");
                    paramsCheckIn[35] = new SQLiteParameter("@SumCost", "0");
                    paramsCheckIn[36] = new SQLiteParameter("@MPrice", "0");
                    paramsCheckIn[37] = new SQLiteParameter("@Memos", "");
                    // EndTime gets the same instant as StrTime. EndWorkTime, EndUserID and
                    // EndPlaceID stay empty, and EndCounterID and EndOrderID are 0.
                    paramsCheckIn[38] = new SQLiteParameter("@EndTime", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    paramsCheckIn[39] = new SQLiteParameter("@EndWorkTime", "");
                    paramsCheckIn[40] = new SQLiteParameter("@EndUserID", "");
                    paramsCheckIn[41] = new SQLiteParameter("@EndPlaceID", "");
                    paramsCheckIn[42] = new SQLiteParameter("@EndCounterID", "0");
                    paramsCheckIn[43] = new SQLiteParameter("@EndOrderID", "0");
                    paramsCheckIn[44] = new SQLiteParameter("Invoice", "0");
                    // The insert text comes from objCheckInData and this method only supplies the
                    // parameters, so their names must match the placeholders in that text.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, objCheckInData.GetInserTBCheckInQuery(), paramsCheckIn);

                    SQLiteParameter[] paramsTable = new SQLiteParameter[6];
                    paramsTable[0] = new SQLiteParameter("@TableID", id);
                    // TableState 2 is the in-use state that ChangeTable requires of a source
                    // table, and 1 is the free state it requires of a target. Amount and UserID
                    // start at 0 for the new bill.
                    paramsTable[1] = new SQLiteParameter("@TableState", 2);
                    paramsTable[2] = new SQLiteParameter("@InputID", strInputID);
                    paramsTable[3] = new SQLiteParameter("@Amount", "0");
                    paramsTable[4] = new SQLiteParameter("@CheckInTime", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    paramsTable[5] = new SQLiteParameter("@UserID", "0");
                    strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,UserID=@UserID WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsTable);
                }
                else
                {
                    // Other OpenType tables get no bill here. InputID is cleared, so GetConsumInfo
                    // answers with an empty list for them. AddConsum later writes one TBCheckIn
                    // row per order without writing its id back to the table.
                    SQLiteParameter[] paramsTable = new SQLiteParameter[6];
                    paramsTable[0] = new SQLiteParameter("@TableID", id);
                    paramsTable[1] = new SQLiteParameter("@TableState", 2);
                    paramsTable[2] = new SQLiteParameter("@InputID", "");
                    paramsTable[3] = new SQLiteParameter("@Amount", "0");
                    paramsTable[4] = new SQLiteParameter("@CheckInTime", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    paramsTable[5] = new SQLiteParameter("@UserID", "0");
                    strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,UserID=@UserID WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsTable);
                }

            }
            catch (Exception e)
            {
                // Exceptions go back to the caller; CheckState and AddConsum(string) both report
                // them through PrintMessageTag.
                throw e;
            }
        }
        #endregion
        #region 转台请求
        /// <summary>
        /// Moves the open bill from idOld to idNew. Three checks come first, and each prints a
        /// notice and returns with nothing changed: the source must be in use (state 2), the target
        /// must be free (state 1), and both table types must share one OpenType. The bill rows are
        /// then retargeted and the move is logged. Finally the target takes over the source's table
        /// fields and the source is freed, in that order.
        /// </summary>
        private void ChangeTable(string idOld,string idNew)
        {
            try
            {
                //原餐台信息
                strSql = "SELECT InputID,UserID,BookingID,Amount,CheckInTime,Deposit,(SELECT OpenType FROM TBTableType WHERE TypeID=TableType) OpenType FROM TBTableList WHERE TableID=@TableID AND TableState=2";
                // Reads what the target will inherit: bill id, user, booking, running amount,
                // check-in time and deposit, plus the type's OpenType through a subquery. Zero
                // rows means the table is missing or not in state 2.
                DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", idOld) });
                if (dt1.Rows.Count == 0)
                {
                    PrintMessageTag("转台失败(" + idOld + "转到" + idNew + ")", "失败原因：原餐台状态必须为使用中！", "");
                    return;
                }
                //新餐台信息
                strSql = "SELECT (SELECT OpenType FROM TBTableType WHERE TypeID=TableType) OpenType FROM TBTableList WHERE TableID=@TableID AND TableState=1";
                // Only the target's OpenType is needed. Zero rows means the table is missing or
                // not in state 1, so a table in any other state is refused as well.
                DataTable dt2 = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", idNew) });
                if (dt2.Rows.Count == 0)
                {
                    PrintMessageTag("转台失败(" + idOld + "转到" + idNew + ")", "失败原因：新餐台状态必须为可用中！", "");
                    return;
                }
                // Both OpenType values are trimmed before comparison, so padding in the stored
                // values does not block a move.
                if (dt2.Rows[0]["OpenType"].ToString().Trim() != dt1.Rows[0]["OpenType"].ToString().Trim() )
                {
                    PrintMessageTag("转台失败(" + idOld + "转到" + idNew + ")", "失败原因：因2个餐台的付款方式不一致，不能进学转台！", "");
                    return;
                }

                //转台操作
                if (dt2.Rows[0]["OpenType"].ToString().Trim()=="0")
                {
                    // For OpenType 0 the table holds one bill id in InputID, and only that
                    // TBCheckIn row is moved.
                    strSql = "UPDATE TBCheckIn SET TableID=@TableID WHERE InputID=@InputID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", idNew), new SQLiteParameter("@InputID", dt1.Rows[0]["InputID"].ToString()) });
                }
                else
                {
                    // Other OpenType tables keep no bill id on the table, and AddConsum writes one
                    // TBCheckIn row per order. Every row of the old table that is not settled
                    // (IsSettle other than 1) is therefore moved to the new table one by one.
                    strSql = "SELECT InputID FROM TBCheckIn WHERE TableID=@TableID AND IsSettle<>1";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", idOld) });
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        strSql = "UPDATE TBCheckIn SET TableID=@TableID WHERE InputID=@InputID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", idNew), new SQLiteParameter("@InputID", dt.Rows[i]["InputID"].ToString()) });
                    }
                }

                //操作日志
                SQLiteParameter[] paramsPrint = new SQLiteParameter[5];
                // TBTableChange logs the from and to tables with the source's bill id and user;
                // InDate comes from the local clock.
                paramsPrint[0] = new SQLiteParameter("@FromTable", idOld);
                paramsPrint[1] = new SQLiteParameter("@ToTable", idNew);
                paramsPrint[2] = new SQLiteParameter("@InputID", dt1.Rows[0]["InputID"].ToString());
                paramsPrint[3] = new SQLiteParameter("@UserID", dt1.Rows[0]["UserID"].ToString());
                paramsPrint[4] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                strSql = "INSERT INTO TBTableChange (FromTable,ToTable,InputID,UserID,InDate)VALUES(@FromTable,@ToTable,@InputID,@UserID,@InDate)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsPrint);

                //插入新餐台
                SQLiteParameter[] paramsTable = new SQLiteParameter[8];
                // The target row takes the source's bill id, booking, amount, user and deposit.
                // CheckInTime is parsed and re-formatted so it is stored as yyyy-MM-dd HH:mm:ss
                // whatever form it was read in. An unparsable value throws after the bills and log
                // are written but before either table row changes.
                paramsTable[0] = new SQLiteParameter("@InputID", dt1.Rows[0]["InputID"].ToString());
                paramsTable[1] = new SQLiteParameter("@BookingID", dt1.Rows[0]["BookingID"].ToString());
                paramsTable[2] = new SQLiteParameter("@Amount", dt1.Rows[0]["Amount"].ToString());
                paramsTable[3] = new SQLiteParameter("@CheckInTime", Convert.ToDateTime((dt1.Rows[0]["CheckInTime"].ToString())).ToString("yyyy-MM-dd HH:mm:ss"));
                paramsTable[4] = new SQLiteParameter("@UserID", dt1.Rows[0]["UserID"].ToString());
                paramsTable[5] = new SQLiteParameter("@TableState", "2");
                paramsTable[6] = new SQLiteParameter("@TableID", idNew);
                paramsTable[7] = new SQLiteParameter("@Deposit", dt1.Rows[0]["Deposit"].ToString());
                strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,BookingID=@BookingID,Amount=@Amount,CheckInTime=@CheckInTime,UserID=@UserID,Deposit=@Deposit WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsTable);

                //清除旧台
                paramsTable = new SQLiteParameter[6];
                // The source becomes free (state 1) with bill id, booking and amount cleared and
                // deposit 0; CheckInTime and UserID keep their old values.
                paramsTable[0] = new SQLiteParameter("@InputID", "");
                paramsTable[1] = new SQLiteParameter("@BookingID", "");
                paramsTable[2] = new SQLiteParameter("@Amount", "0");
                paramsTable[3] = new SQLiteParameter("@TableState", "1");
                paramsTable[4] = new SQLiteParameter("@TableID", idOld);
                paramsTable[5] = new SQLiteParameter("@Deposit", "0");
                strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,BookingID=@BookingID,Amount=@Amount,Deposit=@Deposit WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsTable);
            }
            catch (Exception e)
            {
                // Errors propagate to CheckState, which reports them; statements that already ran
                // stay written.
                throw e;
            }
        }
        #endregion
        #region AddConsum
        /// <summary>
        /// Handles an order message and returns 1 when no failure was reported, 0 otherwise. Every
        /// exception is caught and reported here, so callers only see the return value. A
        /// TableState outside 1 to 4 reaches the end without writing anything and still returns 1.
        /// </summary>
        public int AddConsum(string msg)
        {
            string tableNo = "";
            try
            {
                // Records are separated by '↕'. The first is the TableID; each later one is a menu
                // line whose '↓'-separated fields are MenuID, Counts, BuyType and Memos. E.g.
                // 'T05↕101↓2↓1↓0↕205↓1↓3↓7' asks for two of 101 with no memo, and one of 205 with
                // RemarkID 7.
                string[] msg1 = msg.Split('↕');
                if (msg1.Length == 0)
                {
                    PrintMessageTag("点菜机点菜失败"," 原因：下单信息有误！","");
                    return 0;
                }
                //餐桌ID
                tableNo = msg1[0];
                //当前服务器时间
                DateTime dtNow = objCheckInData.GetServerTime();
                //获取餐桌信息
                strSql = "SELECT InputID,TableState,(SELECT OpenType FROM TBTableType WHERE TypeID=TableType) OpenType FROM TBTableList WHERE TableID=@TableID";
                // Reads the table's bill id, state and type OpenType; a TableID that is not found
                // is reported and gives 0.
                DataTable dtTable = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", tableNo) });
                if (dtTable.Rows.Count == 0)
                {
                    PrintMessageTag("点菜机点菜失败(" + tableNo + ")", "原因：餐桌信息有误！","");
                    return 0;
                }
                // A free OpenType 0 table is first opened through CheckIn with one guest, which
                // creates its bill and sets state 2. The row is then read again, so the checks
                // below see state 2 and the new InputID, and the order goes down the add-to-bill
                // path.
                if (dtTable.Rows[0]["TableState"].ToString() == "1" && dtTable.Rows[0]["OpenType"].ToString() == "0")
                {//餐桌可使用且为先付款，则补开台
                    this.CheckIn(tableNo, "1");
                    strSql = "SELECT InputID,TableState,(SELECT OpenType FROM TBTableType WHERE TypeID=TableType) OpenType FROM TBTableList WHERE TableID=@TableID";
                    dtTable = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", tableNo) });
                }
                //生成菜单表
                strSql = "";
                // Builds one SELECT per menu line, joined with UNION ALL. Parameter names carry
                // the line index (@MenuID1, @Counts1, @MenuID2 and so on), so each line binds its
                // own values within a single query. A MenuID missing from TBMenuList yields no
                // row, so that line drops out of dtMenu. A missing unit only leaves UnitName
                // empty, through the LEFT JOIN.
                List<SQLiteParameter> paramsMenu = new List<SQLiteParameter>();
                for (int i = 1; i < msg1.Length; i++)
                {
                    // Each line needs four '↓' fields; fewer make the indexing below throw, and
                    // the catch reports the order as failed.
                    string[] msgMenuInfo = msg1[i].Split('↓');
                    if (i > 1)
                    {
                        strSql += " union all ";
                    }
                    // CAST turns the bound message text for MenuID, Counts and BuyType into
                    // numbers in the result. The menu's IsCompo flag comes back as MenuType, which
                    // the writers later test for '0' to decide which rows get a line.
                    strSql += "SELECT CAST(@MenuID" + i + " AS NUMERIC) MenuID,";
                    strSql += "CAST(@Counts" + i + " AS NUMERIC) Counts,";
                    strSql += "CAST(@BuyType" + i + " AS NUMERIC) BuyType,";
                    strSql += "@Memos" + i + " Memos,";
                    strSql += "B.MenuName0 MenuName,B.ClassID ClassID,B.PlaceID PlaceID,B.UnitID UnitID,B.IsCompo MenuType,B.SPrice SPrice,B.CPrice CPrice,B.Rate Rate,B.MPrice MPrice,B.IsStock IsStock,C.UnitName0 UnitName ";
                    strSql += " from TBMenuList B LEFT JOIN TBUnit C ON B.UnitID=C.UnitID WHERE B.MenuID=@MenuID" + i;
                    paramsMenu.Add(new SQLiteParameter("@MenuID" + i, msgMenuInfo[0]));
                    paramsMenu.Add(new SQLiteParameter("@Counts" + i, msgMenuInfo[1]));
                    paramsMenu.Add(new SQLiteParameter("@BuyType" + i, msgMenuInfo[2]));
                    paramsMenu.Add(new SQLiteParameter("@Memos" + i, msgMenuInfo[3]));
                }
                // dtMenu rows follow message order, each carrying name, class, place, unit,
                // prices, rate and stock flag from TBMenuList.
                DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, strSql, paramsMenu.ToArray());
                //设置开单号
                string inputID = "";
                // OpenType 0 orders go onto the bill already stored on the table. Other tables get
                // a new bill id for each order, built as in CheckIn from today's server date and
                // the next four-digit sequence.
                if (dtTable.Rows[0]["OpenType"].ToString() == "0")
                {
                    inputID = dtTable.Rows[0]["InputID"].ToString();
                }
                else
                {
                    //获取账单号
                    strSql = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + dtNow.ToString("yyyyMMdd") + "'";
                    inputID = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                    if (inputID == "")
                    {
                        inputID = dtNow.ToString("yyyyMMdd") + "0001";
                    }
                    else
                    {
                        inputID = dtNow.ToString("yyyyMMdd") + System.Convert.ToInt32(System.Convert.ToInt32(inputID.Substring(8, 4)) + 1).ToString("0000");
                    }

                }

                // Here state 1 is left only for non-0 OpenType tables, and they get a new bill
                // (flag 1). State 2 adds lines to the table's bill (flag 0) for OpenType 0 and
                // writes another new bill for other types. States 3 and 4 are refused. Every call
                // passes guest count '1' and BuyType '0'; InsertConsum takes BuyType from that
                // argument, not from the message's column.
                if (dtTable.Rows[0]["TableState"].ToString() == "1")
                {//餐桌可使用，则先进行开台
                    AddConsum(1, inputID, tableNo, "1", dtMenu, dtNow, "0");
                }
                else if (dtTable.Rows[0]["TableState"].ToString() == "2")
                {
                    if (dtTable.Rows[0]["OpenType"].ToString() == "0")
                    {
                        AddConsum(0, inputID, tableNo, "1", dtMenu, dtNow, "0");
                    }//先付款开台加菜
                    else
                    {
                        AddConsum(1, inputID, tableNo, "1", dtMenu, dtNow, "0");
                    }//后付款开台加菜
                }
                else if (dtTable.Rows[0]["TableState"].ToString() == "3" || dtTable.Rows[0]["TableState"].ToString() == "4")
                {
                    PrintMessageTag("点菜机点菜失败(" + tableNo + ")", "原因：故障或预定餐台，不能进行点菜！","");
                    return 0;
                }
                return 1;

            }
            catch (Exception e)
            {
                // Any exception is reported here with the table id and turned into a 0 return,
                // including one that the private AddConsum has already reported and rethrown.
                PrintMessageTag("点菜机点菜失败(" + tableNo + ")", "原因：" + e.Message,"");
                return 0;
            }
        }
        /// <summary>
        /// 新开台－开单界面
        /// </summary>
        private void AddConsum(int flag, string inputID, string tableNo, string guestCount, DataTable tbMenu, DateTime inTime, string buyType)
        {
            // Writes an order for tableNo under inputID. Flag 0 appends the lines to an existing
            // bill through InsertNewMenu and adds their list-price total to the table's Amount.
            // Any other flag first inserts a new TBCheckIn row, whose form depends on
            // ParamInfo.ISDIRECTLY, and then writes the lines. An empty tbMenu returns at once
            // with nothing written.
            try
            {
                if (tbMenu.Rows.Count == 0)
                {
                    return;
                }
                
                SQLiteParameter[] paramsChickIn;
                DataRow[] drMenuList;
                decimal cost = 0;
                decimal mPrice = 0;
                decimal price = 0;
                // Totals every line before package expansion: cost from CPrice, mPrice from MPrice
                // and price from SPrice, each multiplied by Counts. E.g. lines of 12.5 × 2 and 8 ×
                // 1 give a price of 33.
                for (int i = 0; i < tbMenu.Rows.Count; i++)
                {
                    cost += System.Convert.ToDecimal(tbMenu.Rows[i]["CPrice"]) * System.Convert.ToDecimal(tbMenu.Rows[i]["Counts"]);
                    mPrice += System.Convert.ToDecimal(tbMenu.Rows[i]["MPrice"]) * System.Convert.ToDecimal(tbMenu.Rows[i]["Counts"]);
                    price += System.Convert.ToDecimal(tbMenu.Rows[i]["SPrice"]) * System.Convert.ToDecimal(tbMenu.Rows[i]["Counts"]);
                }
                if (flag == 0)
                {
                    strSql = "SELECT MAX(OrderNo) FROM TBConsumList WHERE InputID=@InputID";
                    // Continues the bill's line numbers. MAX(OrderNo) is DBNull for a bill without
                    // lines, which gives 0. InsertNewMenu increments before each insert, so the
                    // first new line gets OrderNo 1, or 8 after seven existing lines.
                    object objOrderNo = SqlHelper.ExecuteScalar(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@InputID", inputID) });
                    int orderNum = 0;
                    if (objOrderNo is DBNull)
                    {
                        orderNum = 0;
                    }
                    else
                    {
                        orderNum = System.Convert.ToInt32(objOrderNo);
                    }

                    // isDisCount '1' makes InsertConsum store every line at list price, with no
                    // default plan applied.
                    InsertNewMenu(tbMenu, tableNo, inputID, orderNum, inTime, buyType,"1");

                    // Amount grows by the list-price total; with the totals above it rises by 33.
                    strSql = "UPDATE TBTableList SET Amount=Amount+" + price + " WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", tableNo) });
                }
                else
                {
                    paramsChickIn = new SQLiteParameter[45];
                    // ISDIRECTLY '0' writes a bill that is already closed (IsSettle 2, SettleType
                    // 4) with the default discount, the cash due and the end fields. It deducts
                    // the cash from the table's Deposit, may print checkout slips and adds price
                    // to Amount. Any other value writes an open bill (IsSettle 0, SettleType 5)
                    // and prints only the pick-up list from InsertNewMenu1.
                    if (ParamInfo.ISDIRECTLY == "0")
                    {
                        decimal receivedCash=0;
                        paramsChickIn[0] = new SQLiteParameter("@InputID", inputID);
                        paramsChickIn[1] = new SQLiteParameter("@CheckInFlag", "0");
                        paramsChickIn[2] = new SQLiteParameter("@TableID", tableNo);
                        paramsChickIn[3] = new SQLiteParameter("@GuestCount", guestCount);
                        paramsChickIn[4] = new SQLiteParameter("@GuestName", "");
                        paramsChickIn[5] = new SQLiteParameter("@StrTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                        // Same work-date rule as in CheckIn: before the earliest shift StartTime,
                        // the previous calendar day is used.
                        string strTime = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                        if (strTime.Trim() == "")
                        {
                            paramsChickIn[6] = new SQLiteParameter("@StrWorkTime", inTime.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(inTime.ToString("HHmm")) < Convert.ToInt32(strTime))
                            {
                                paramsChickIn[6] = new SQLiteParameter("@StrWorkTime", inTime.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                paramsChickIn[6] = new SQLiteParameter("@StrWorkTime", inTime.ToString("yyyyMMdd"));
                            }
                        }
                        paramsChickIn[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                        paramsChickIn[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                        paramsChickIn[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);
                        strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        DataTable dtOrder = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                        // Same shift choice as in CheckIn. Here the fallback for a time before
                        // every start comes a few statements further down, after the price fields,
                        // and still before parameter 10 is read.
                        if (dtOrder.Rows.Count == 0)
                            paramsChickIn[10] = new SQLiteParameter("@StrOrderID", "1");
                        else if (dtOrder.Rows.Count == 1)
                            paramsChickIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[0]["OrderID"].ToString());
                        else
                        {
                            for (int i = 0; i < dtOrder.Rows.Count; i++)
                            {
                                if (i == dtOrder.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(inTime.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= inTime
                                        && inTime < Convert.ToDateTime(inTime.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        paramsChickIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(inTime.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= inTime
                                         && inTime < Convert.ToDateTime(inTime.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        paramsChickIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                                    }

                                }
                            }
                        }
                        paramsChickIn[11] = new SQLiteParameter("@GroupID", "");
                        // ConsumPrice and SumShould both carry the list-price total before
                        // discount; the discount goes into CardDisCount.
                        paramsChickIn[12] = new SQLiteParameter("@ConsumPrice", price);
                        paramsChickIn[13] = new SQLiteParameter("@BaseConsume", "0");
                        paramsChickIn[14] = new SQLiteParameter("@Service", "0");
                        paramsChickIn[15] = new SQLiteParameter("@Rate", "0");
                        paramsChickIn[16] = new SQLiteParameter("@SumShould", price);
                        // Before the first shift start the time belongs to the last shift.
                        if (paramsChickIn[10] == null)
                            paramsChickIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[dtOrder.Rows.Count - 1]["OrderID"].ToString());
                        // Default plan: the first active (UseYn 0) row flagged IsDefault '1'.
                        // DiscountFlag 0 applies it always. Flag 1 applies it only when the column
                        // named by today's DayOfWeek, such as Monday, holds '1'. Any other flag
                        // applies it only while the current yyMM number lies between StrDate and
                        // EndDate inclusive. Weekday and month come from the local clock.
                        strSql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";
                        DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                        decimal disCount = 0;
                        if (dt.Rows.Count > 0)
                        {
                            if (dt.Rows[0]["DiscountFlag"].ToString() == "0")
                            {
                                strSql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=@DiscountID";
                                DataTable dtNomal = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@DiscountID", dt.Rows[0]["DiscountID"].ToString()) });
                                for (int i = 0; i < dtNomal.Rows.Count; i++)
                                {
                                    // For each class in the plan, every menu line of that class
                                    // adds SPrice × Counts × (1 − DiscountValue). E.g.
                                    // DiscountValue 0.8 on a 50.00 dish ordered twice adds 50 × 2
                                    // × 0.2 = 20. Classes missing from TBDiscountRange add
                                    // nothing.
                                    drMenuList = tbMenu.Select("ClassID=" + dtNomal.Rows[i]["ClassID"].ToString());
                                    for (int j = 0; j < drMenuList.Length; j++)
                                    {
                                        disCount += System.Convert.ToDecimal(drMenuList[j]["SPrice"]) * System.Convert.ToDecimal(drMenuList[j]["Counts"]) * (1 - System.Convert.ToDecimal(dtNomal.Rows[i]["DiscountValue"]));
                                    }
                                }
                            }
                            else if (dt.Rows[0]["DiscountFlag"].ToString() == "1")
                            {
                                // Same class-by-class calculation as for flag 0, run only on
                                // weekdays the plan enables.
                                if (dt.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "1")
                                {
                                    strSql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=@DiscountID";
                                    DataTable dtNomal = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@DiscountID", dt.Rows[0]["DiscountID"].ToString()) });
                                    for (int i = 0; i < dtNomal.Rows.Count; i++)
                                    {
                                        drMenuList = tbMenu.Select("ClassID=" + dtNomal.Rows[i]["ClassID"].ToString());
                                        for (int j = 0; j < drMenuList.Length; j++)
                                        {
                                            disCount += System.Convert.ToDecimal(drMenuList[j]["SPrice"]) * System.Convert.ToDecimal(drMenuList[j]["Counts"]) * (1 - System.Convert.ToDecimal(dtNomal.Rows[i]["DiscountValue"]));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Same class-by-class calculation, run only inside the plan's yyMM
                                // period.
                                if (System.Convert.ToInt32(dt.Rows[0]["StrDate"]) <= System.Convert.ToInt32(System.DateTime.Now.ToString("yyMM")) && System.Convert.ToInt32(dt.Rows[0]["EndDate"]) >= System.Convert.ToInt32(System.DateTime.Now.ToString("yyMM")))
                                {
                                    strSql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=@DiscountID";
                                    DataTable dtNomal = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@DiscountID", dt.Rows[0]["DiscountID"].ToString()) });
                                    for (int i = 0; i < dtNomal.Rows.Count; i++)
                                    {
                                        drMenuList = tbMenu.Select("ClassID=" + dtNomal.Rows[i]["ClassID"].ToString());
                                        for (int j = 0; j < drMenuList.Length; j++)
                                        {
                                            disCount += System.Convert.ToDecimal(drMenuList[j]["SPrice"]) * System.Convert.ToDecimal(drMenuList[j]["Counts"]) * (1 - System.Convert.ToDecimal(dtNomal.Rows[i]["DiscountValue"]));
                                        }
                                    }
                                }
                            }
                            // CardDisCount holds the discount amount as a decimal. DisCountType
                            // names the plan only when that amount is above zero, so a valid plan
                            // that matched no class leaves it empty.
                            paramsChickIn[17] = new SQLiteParameter("@CardDisCount", disCount);
                            if (disCount > 0)
                            {
                                paramsChickIn[18] = new SQLiteParameter("@DisCountType", dt.Rows[0]["DiscountID"].ToString());
                            }
                            else
                            {
                                paramsChickIn[18] = new SQLiteParameter("@DisCountType", "");
                            }


                        }
                        else
                        {
                            // With no default plan, the discount is 0 and there is no plan id.
                            // CardDisCount holds the string '0' here, which the cash step below
                            // converts back to 0.
                            paramsChickIn[17] = new SQLiteParameter("@CardDisCount", "0");
                            paramsChickIn[18] = new SQLiteParameter("@DisCountType", "");
                        }

                        paramsChickIn[19] = new SQLiteParameter("@DisCountCard", "");
                        paramsChickIn[20] = new SQLiteParameter("@PointCard", "");
                        paramsChickIn[21] = new SQLiteParameter("@PointNum", "0");
                        paramsChickIn[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                        paramsChickIn[23] = new SQLiteParameter("@DJDisCount", "0");
                        paramsChickIn[24] = new SQLiteParameter("@ReceivedCard", "0");
                        paramsChickIn[25] = new SQLiteParameter("@MenberID", "");
                        paramsChickIn[26] = new SQLiteParameter("@CardID", "");
                        paramsChickIn[27] = new SQLiteParameter("@ReceivedTicket", "0");
                        paramsChickIn[28] = new SQLiteParameter("@ReceivedIC", "0");
                        paramsChickIn[29] = new SQLiteParameter("@ICCardNO", "");
                        if (ParamInfo.ISROUNDING == "1")
                        {
                            // ISROUNDING chooses how price minus discount becomes cash: 1 rounds
                            // up, 2 rounds down, 3 rounds to the nearest whole number, and
                            // anything else keeps it exact. Halves round away from zero, so 86.5
                            // becomes 87 and 87.5 becomes 88.
                            receivedCash = decimal.Ceiling(System.Convert.ToDecimal(price) - System.Convert.ToDecimal(paramsChickIn[17].Value.ToString()));
                        }
                        else if (ParamInfo.ISROUNDING == "2")
                        {
                            // With a price of 33 and a discount of 4.5, the difference 28.5
                            // becomes 29 under mode 1 and 28 under mode 2.
                            receivedCash = decimal.Floor(System.Convert.ToDecimal(price) - System.Convert.ToDecimal(paramsChickIn[17].Value.ToString()));
                        }
                        else if (ParamInfo.ISROUNDING == "3")
                        {
                            receivedCash = decimal.Round(System.Convert.ToDecimal(price) - System.Convert.ToDecimal(paramsChickIn[17].Value.ToString()), 0, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            receivedCash = System.Convert.ToDecimal(price) - System.Convert.ToDecimal(paramsChickIn[17].Value.ToString());
                        }
                        paramsChickIn[30] = new SQLiteParameter("@ReceivedCredit", "0");
                        paramsChickIn[31] = new SQLiteParameter("@CompanyID", "");
                        paramsChickIn[32] = new SQLiteParameter("@IsSettle", "2");
                        paramsChickIn[33] = new SQLiteParameter("@SettleType", "4");
                        // A discount larger than the price would leave negative cash, which is
                        // raised to 0.
                        if (receivedCash < 0)
                        {
                            receivedCash = 0;
                        }
                        paramsChickIn[34] = new SQLiteParameter("@ReceivedCash", receivedCash);
                        paramsChickIn[35] = new SQLiteParameter("@SumCost", cost);
                        paramsChickIn[36] = new SQLiteParameter("@MPrice", mPrice);
                        paramsChickIn[37] = new SQLiteParameter("@Memos", "先付款手动结账");
                        paramsChickIn[38] = new SQLiteParameter("@EndTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        // EndWorkTime and EndOrderID copy the work date and shift chosen above, so
                        // both parameters must already be set here. Index 10 always is, whether by
                        // the loop, by the fallback or by the no-shift value 1.
                        paramsChickIn[39] = new SQLiteParameter("@EndWorkTime", paramsChickIn[6].Value.ToString());
                        paramsChickIn[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        paramsChickIn[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        paramsChickIn[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                        paramsChickIn[43] = new SQLiteParameter("@EndOrderID", paramsChickIn[10].Value.ToString());
                        //发票
                        paramsChickIn[44] = new SQLiteParameter("Invoice", "0");
                        // The insert text comes from this instance's GetInserTBCheckInQuery rather
                        // than from objCheckInData's, with the same 45 parameter names as in
                        // CheckIn.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), paramsChickIn);
                        // The table's Deposit is reduced by the cash due, parameter 34, placed
                        // into the text. Lines follow through InsertNewMenu with OrderNo from 1
                        // and isDisCount set to ISDIRECTLY, which is '0' in this branch.
                        // InsertConsum therefore stores each SPrice multiplied by the plan's
                        // DiscountValue for its class, matching the bill-level discount above.
                        strSql = "UPDATE TBTableList SET Deposit=Deposit-" + paramsChickIn[34].Value.ToString() + " WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", tableNo) });
                        //开台消费
                        InsertNewMenu(tbMenu, tableNo, inputID, 0, inTime, buyType, ParamInfo.ISDIRECTLY);
                        // PRINTPAGE0 is the copy count for the checkout slip; '0' prints none.
                        if (ParamInfo.PRINTPAGE0 != "0")
                        {
                            decimal price1 = 0;
                            string msg = ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")";
                            DsReport.CheckOutDataTable tb = new DsReport.CheckOutDataTable();
                            for (int i = 0; i < tbMenu.Rows.Count; i++)
                            {
                                // Each slip row shows SPrice×Counts and the amount at one decimal,
                                // and price1 sums those rounded amounts. E.g. 3.33 × 3 prints as
                                // 10.0, and price1 grows by 10.0 rather than 9.99.
                                DataRow drs = tb.NewRow();
                                drs["NM"] = tbMenu.Rows[i]["MenuName"].ToString();
                                drs["NUM"] = tbMenu.Rows[i]["SPrice"].ToString() + "×" + tbMenu.Rows[i]["Counts"].ToString();
                                drs["PC"] = Convert.ToDecimal(Convert.ToDecimal(tbMenu.Rows[i]["SPrice"]) * Convert.ToDecimal(tbMenu.Rows[i]["Counts"])).ToString("0.0");
                                tb.Rows.Add(drs);
                                price1 += Convert.ToDecimal(drs["PC"]);
                            }
                            ReportParameter[] paraArray = new ReportParameter[7];
                            paraArray[0] = new ReportParameter("InputID", "账单号：" + inputID);
                            // PRINTNUMTYPE '0' heads the slip with the table id. Any other value
                            // uses the bill's daily sequence, characters 8 to 11 of inputID, such
                            // as 0042.
                            if (ParamInfo.PRINTNUMTYPE == "0")
                            {
                                paraArray[1] = new ReportParameter("TableID", "餐台号：" + tableNo);
                            }
                            else
                            {
                                paraArray[1] = new ReportParameter("TableID", "顺序号：" + inputID.Trim().Substring(8, 4));
                            }
                            paraArray[2] = new ReportParameter("PriceA", "消费总额：" + price1.ToString("0.0"));
                            // When the cash due differs from the slip total, both the difference
                            // and the amount due are printed: a price1 of 33.0 with cash 29 shows
                            // 4.0, then 29.0. Equal values print only the total, as the amount
                            // due.
                            if (price1 != receivedCash)
                            {
                                string txt = "方案打折：" + Convert.ToDecimal(price1 - receivedCash).ToString("0.0") + "\r\n";
                                txt += "应付金额：" + receivedCash.ToString("0.0");
                                paraArray[3] = new ReportParameter("InType", txt);
                            }
                            else
                            {
                                paraArray[3] = new ReportParameter("InType", "应付金额：" + price1.ToString("0.0"));
                            }
                            paraArray[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                            paraArray[5] = new ReportParameter("InTime", "收银时间：" + inTime.ToString());
                            paraArray[6] = new ReportParameter("Msg", msg);
                            // The same slip is printed PRINTPAGE0 times. A non-numeric setting
                            // throws after the bill and lines are already written, and the order
                            // is then reported as failed.
                            for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                            {
                                PrintCheckOutTag(tb, paraArray);
                            }
                        }
                        // Marks the table in use and adds the list-price total to Amount, with
                        // CheckInTime from the local clock. The statement only references
                        // @TableID, which the 45-entry check-in array supplies.
                        strSql = "UPDATE TBTableList SET TableState=2,Amount=Amount+" + price + ",CheckInTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsChickIn);
                    }
                    else
                    {
                        // Open bill: only ConsumPrice carries the list-price total. Settlement,
                        // discount and payment fields stay zero or empty, EndTime equals StrTime,
                        // and the other End fields are blank.
                        paramsChickIn[0] = new SQLiteParameter("@InputID", inputID);
                        paramsChickIn[1] = new SQLiteParameter("@CheckInFlag", "0");
                        paramsChickIn[2] = new SQLiteParameter("@TableID", tableNo);
                        paramsChickIn[3] = new SQLiteParameter("@GuestCount", guestCount);
                        paramsChickIn[4] = new SQLiteParameter("@GuestName", "");
                        paramsChickIn[5] = new SQLiteParameter("@StrTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                        string strTime = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                        if (strTime.Trim() == "")
                        {
                            paramsChickIn[6] = new SQLiteParameter("@StrWorkTime", inTime.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(inTime.ToString("HHmm")) < Convert.ToInt32(strTime))
                            {
                                paramsChickIn[6] = new SQLiteParameter("@StrWorkTime", inTime.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                paramsChickIn[6] = new SQLiteParameter("@StrWorkTime", inTime.ToString("yyyyMMdd"));
                            }
                        }
                        paramsChickIn[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                        paramsChickIn[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                        paramsChickIn[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);
                        strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        DataTable dtOrder = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                        // Same shift choice as in CheckIn, including the fallback to the last
                        // shift.
                        if (dtOrder.Rows.Count == 0)
                            paramsChickIn[10] = new SQLiteParameter("@StrOrderID", "1");
                        else if (dtOrder.Rows.Count == 1)
                            paramsChickIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[0]["OrderID"].ToString());
                        else
                        {
                            for (int i = 0; i < dtOrder.Rows.Count; i++)
                            {
                                if (i == dtOrder.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(inTime.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= inTime
                                        && inTime < Convert.ToDateTime(inTime.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        paramsChickIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(inTime.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= inTime
                                         && inTime < Convert.ToDateTime(inTime.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        paramsChickIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                                    }

                                }
                            }
                            if (paramsChickIn[10] == null)
                                paramsChickIn[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[dtOrder.Rows.Count - 1]["OrderID"].ToString());
                        }
                        paramsChickIn[11] = new SQLiteParameter("@GroupID", "");
                        paramsChickIn[12] = new SQLiteParameter("@ConsumPrice", price);
                        paramsChickIn[13] = new SQLiteParameter("@BaseConsume", "0");
                        paramsChickIn[14] = new SQLiteParameter("@Service", "0");
                        paramsChickIn[15] = new SQLiteParameter("@Rate", "0");
                        paramsChickIn[16] = new SQLiteParameter("@SumShould", "0");
                        paramsChickIn[17] = new SQLiteParameter("@CardDisCount", "0");
                        paramsChickIn[18] = new SQLiteParameter("@DisCountType", "");
                        paramsChickIn[19] = new SQLiteParameter("@DisCountCard", "");
                        paramsChickIn[20] = new SQLiteParameter("@PointCard", "");
                        paramsChickIn[21] = new SQLiteParameter("@PointNum", "0");
                        paramsChickIn[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                        paramsChickIn[23] = new SQLiteParameter("@DJDisCount", "0");
                        paramsChickIn[24] = new SQLiteParameter("@ReceivedCard", "0");
                        paramsChickIn[25] = new SQLiteParameter("@MenberID", "");
                        paramsChickIn[26] = new SQLiteParameter("@CardID", "");
                        paramsChickIn[27] = new SQLiteParameter("@ReceivedTicket", "0");
                        paramsChickIn[28] = new SQLiteParameter("@ReceivedIC", "0");
                        paramsChickIn[29] = new SQLiteParameter("@ICCardNO", "");
                        paramsChickIn[30] = new SQLiteParameter("@ReceivedCredit", "0");
                        paramsChickIn[31] = new SQLiteParameter("@CompanyID", "");
                        paramsChickIn[32] = new SQLiteParameter("@IsSettle", "0");
                        paramsChickIn[33] = new SQLiteParameter("@SettleType", "5");
                        paramsChickIn[34] = new SQLiteParameter("@ReceivedCash", "0");
                        paramsChickIn[35] = new SQLiteParameter("@SumCost", "0");
                        paramsChickIn[36] = new SQLiteParameter("@MPrice", "0");
                        paramsChickIn[37] = new SQLiteParameter("@Memos", "先付款手动结账");
                        paramsChickIn[38] = new SQLiteParameter("@EndTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        paramsChickIn[39] = new SQLiteParameter("@EndWorkTime", "");
                        paramsChickIn[40] = new SQLiteParameter("@EndUserID", "");
                        paramsChickIn[41] = new SQLiteParameter("@EndPlaceID", "");
                        paramsChickIn[42] = new SQLiteParameter("@EndCounterID", "0");
                        paramsChickIn[43] = new SQLiteParameter("@EndOrderID", "0");
                        //发票
                        paramsChickIn[44] = new SQLiteParameter("Invoice", "0");
                        // The bill row is written first, then its lines.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), paramsChickIn);
                        //开台消费
                        InsertNewMenu1(inputID, tbMenu, tableNo, 0, inTime, price, buyType);
                        // Lines are written by InsertNewMenu1 at list price with OrderNo from 1,
                        // and its pick-up list shows the list-price total. The table is then
                        // marked in use with a local-clock CheckInTime, and @TableID again comes
                        // from the check-in array. Amount is not changed on this path.
                        strSql = "UPDATE TBTableList SET TableState=2,CheckInTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "' WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsChickIn);
                    }
                }

            }
            catch (Exception e)
            {
                // Reports with the table id and rethrows, so AddConsum(string) returns 0; rows
                // written before the failure stay.
                PrintMessageTag("点菜机点菜失败(" + tableNo + ")", "原因：" + e.Message,"");
                throw e;
            }
        }
        /// <summary>
        /// 后付款新开台
        /// </summary>
        private int InsertNewMenu1(string inputID, DataTable tbMenu, string tableNum, int orderNum, DateTime inTime, decimal price, string buyType)
        {
            //领菜单
            DsReport.AddConsumDataTable tb = new DsReport.AddConsumDataTable();
            // Writes the lines of a new bill at list price and prints one pick-up list. Unlike
            // InsertNewMenu, it works on the caller's tbMenu itself, so after the call the
            // packages in that table have been replaced by their components. Returns the last
            // OrderNo used.
            try
            {
                DataRow dr;
                //处理套餐
                DataRow[] drPack = tbMenu.Select("ClassID=2");
                DataTable dtPack = new DataTable();
                if (drPack.Length > 0)
                {
                    for (int i = 0; i < drPack.Length; i++)
                    {
                        orderNum++;
                        InsertConsum(drPack[i], inputID, orderNum, inTime, buyType,"1");
                        //处理子菜
                        strSql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID=@MenuID";
                        dtPack = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenuID", drPack[i]["MenuID"].ToString()) });
                        for (int j = 0; j < dtPack.Rows.Count; j++)
                        {
                            dr = tbMenu.NewRow();
                            dr["MenuID"] = dtPack.Rows[j]["SubMenuID"].ToString();
                            dr["MenuName"] = dtPack.Rows[j]["MenuName"].ToString();
                            dr["PlaceID"] = dtPack.Rows[j]["PlaceID"].ToString();
                            dr["IsStock"] = dtPack.Rows[j]["IsStock"].ToString();
                            dr["Memos"] = drPack[i]["Memos"].ToString();
                            dr["UnitName"] = dtPack.Rows[j]["UnitName"].ToString();
                            // Components get MenuType '1' and inherit the package's memo. The loop
                            // below gives them stock changes and ticket rows, but no TBConsumList
                            // line of their own.
                            dr["MenuType"] = "1";
                            dr["Counts"] = System.Convert.ToDecimal(dtPack.Rows[j]["Nums"].ToString()) * System.Convert.ToDecimal(drPack[i]["Counts"].ToString());
                            tbMenu.Rows.Add(dr);
                        }
                        // The package row leaves tbMenu only after its components have been added.
                        // drPack was filled by Select before the loop, so removing rows does not
                        // disturb the iteration over it.
                        tbMenu.Rows.Remove(drPack[i]);
                    }
                }
                for (int i = 0; i < tbMenu.Rows.Count; i++)
                {
                    // Only MenuType '0' rows get a TBConsumList line, numbered after the packages;
                    // isDisCount '1' keeps list price.
                    if (tbMenu.Rows[i]["MenuType"].ToString().Trim() == "0")
                    {
                        orderNum++;
                        InsertConsum(tbMenu.Rows[i], inputID, orderNum, inTime, buyType,"1");
                    }
                    // Every remaining row, components included, deducts stock with flag 1, using
                    // the row's PlaceID as it stands. IsStock '1' deducts the item itself as well
                    // as its ingredients.
                    if (tbMenu.Rows[i]["IsStock"].ToString() == "1")//当为称重商品时
                    {
                        SetStockInfo(tbMenu.Rows[i]["MenuID"].ToString(), System.Convert.ToDecimal(tbMenu.Rows[i]["Counts"].ToString()), 1, 1, tbMenu.Rows[i]["PlaceID"].ToString());
                    }
                    else
                    {
                        SetStockInfo(tbMenu.Rows[i]["MenuID"].ToString(), System.Convert.ToDecimal(tbMenu.Rows[i]["Counts"].ToString()), 1, 0, tbMenu.Rows[i]["PlaceID"].ToString());
                    }
                    //写打印报表
                    dr = tb.NewRow();
                    dr["NM"] = tbMenu.Rows[i]["MenuName"].ToString();
                    // The count is shown without decimals and with its unit, so 1.5 of an item
                    // prints as 2 followed by the unit name.
                    dr["NUM"] = System.Convert.ToDecimal(tbMenu.Rows[i]["Counts"].ToString()).ToString("0") + "/" + tbMenu.Rows[i]["UnitName"].ToString();
                    dr["MSG"] = tbMenu.Rows[i]["Memos"].ToString();
                    tb.Rows.Add(dr);
                }
                // The title carries the table id or, for other PRINTNUMTYPE values, the bill
                // sequence after the date (Substring(8)), followed by the list-price total.
                if (ParamInfo.PRINTNUMTYPE == "0")
                {

                    PrintAddConsmumTag("领菜单 (" + tableNum + ")\r\n消费总额：" + price.ToString("0.0"), "", "", "", tb);
                }
                else
                {
                    PrintAddConsmumTag("领菜单 (" + inputID.Substring(8) + ")\r\n消费总额：" + price.ToString("0.0"), "", "", "", tb);
                }
                return orderNum;
            }
            catch (Exception e)
            {
                PrintMessageTag("点菜机点菜失败(" + tableNum + ")", "原因：" + e.Message,"");
                // Reports with the table id and rethrows to the private AddConsum, which reports
                // again and rethrows to AddConsum(string).
                throw e;
            }
        }

        /// <summary>
        /// 写入点菜并打印点菜单、传菜单
        /// </summary>
        private void InsertNewMenu(DataTable tbMenu1, string tableNum, string inputID, int orderNum, DateTime inTime, string buyType, string isDisCount)
        {
            DsReport.AddConsumDataTable tb = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable tb1 = new DsReport.AddConsumDataTable();
            DataRow[] drMenuList;
            DataRow dr;
            // Works on a copy, so package expansion and row removal leave the caller's tbMenu1
            // unchanged. The private AddConsum uses its tbMenu again after this call to build the
            // checkout slip from the unexpanded lines.
            DataTable tbMenu = tbMenu1.Copy();
            string tempStr = "";
            try
            {
                //处理套餐
                DataRow[] drPack = tbMenu.Select("ClassID=2");
                DataTable dtPack;
                for (int i = 0; i < drPack.Length; i++)
                {
                    orderNum++;
                    InsertConsum(drPack[i], inputID, orderNum, inTime, buyType, isDisCount);
                    //处理子菜
                    strSql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID=@MenuID";
                    dtPack = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenuID", drPack[i]["MenuID"].ToString()) });
                    for (int j = 0; j < dtPack.Rows.Count; j++)
                    {
                        dr = tbMenu.NewRow();
                        dr["MenuID"] = dtPack.Rows[j]["SubMenuID"].ToString();
                        dr["MenuName"] = dtPack.Rows[j]["MenuName"].ToString();
                        dr["PlaceID"] = dtPack.Rows[j]["PlaceID"].ToString();
                        dr["IsStock"] = dtPack.Rows[j]["IsStock"].ToString().Trim() != "0";
                        dr["Memos"] = drPack[i]["Memos"].ToString();
                        dr["UnitName"] = dtPack.Rows[j]["UnitName"].ToString();
                        dr["MenuType"] = true;
                        dr["Counts"] = Convert.ToDecimal(dtPack.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(drPack[i]["Counts"].ToString());
                        tbMenu.Rows.Add(dr);
                    }
                    tbMenu.Rows.Remove(drPack[i]);
                }

                //出品部
                strSql = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable dtPrint = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                object objRemark;
                for (int j = 0; j < dtPrint.Rows.Count; j++)
                {
                    tb = new DsReport.AddConsumDataTable();
                    drMenuList = tbMenu.Select("PlaceID='" + dtPrint.Rows[j]["PlaceID"].ToString() + "'");
                    for (int i = 0; i < drMenuList.Length; i++)
                    {
                        // Only MenuType '0' lines get a TBConsumList row; OrderNo keeps counting
                        // on from the packages, across places.
                        if (drMenuList[i]["MenuType"].ToString().Trim() == "0")
                        {
                            orderNum++;
                            InsertConsum(drMenuList[i], inputID, orderNum, inTime, buyType, isDisCount);
                        }
                        string place = "";
                        // A line whose PlaceID lists several places deducts stock from the current
                        // ParamInfo.PLACE_ID.
                        if (drMenuList[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            place = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            place = drMenuList[i]["PlaceID"].ToString();
                        }
                        if (drMenuList[i]["IsStock"].ToString() == "1")//当为称重商品时
                        {
                            SetStockInfo(drMenuList[i]["MenuID"].ToString(), Convert.ToDecimal(drMenuList[i]["Counts"].ToString()), 1, 1, place);
                        }
                        else
                        {
                            SetStockInfo(drMenuList[i]["MenuID"].ToString(), Convert.ToDecimal(drMenuList[i]["Counts"].ToString()), 1, 0, place);
                        }
                        //写打印报表
                        dr = tb.NewRow();
                        dr["NM"] = drMenuList[i]["MenuName"].ToString();
                        dr["NUM"] = Convert.ToDecimal(drMenuList[i]["Counts"].ToString()).ToString("0") + "/" + drMenuList[i]["UnitName"].ToString();
                        // Memos holds a RemarkID. '0' or empty prints nothing; otherwise TBRemark
                        // supplies the text, and an unknown id also prints nothing.
                        if (drMenuList[i]["Memos"].ToString().Trim() == "0" || drMenuList[i]["Memos"].ToString().Trim() == "")
                        {
                            dr["MSG"] = "";
                        }
                        else
                        {
                            strSql = "SELECT RemarkName0 FROM TBRemark WHERE RemarkID=@RemarkID";
                            objRemark = SqlHelper.ExecuteScalar(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@RemarkID", drMenuList[i]["Memos"].ToString()) });
                            dr["MSG"] = objRemark != null ? objRemark.ToString() : "";
                        }
                        tb.Rows.Add(dr);
                    }
                    if (drMenuList.Length > 0)
                    {
                        // Printer choice for this place: a comma-separated PlaceID or '本地打印' gives
                        // an empty printer argument. An empty Print0 or '不打印' suppresses the
                        // ticket, and any other text is passed as the printer name.
                        if (dtPrint.Rows[j]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            tempStr = "";
                        }
                        else
                        {
                            if (dtPrint.Rows[j]["Print0"].ToString().Trim() == "")
                            {
                                tempStr = "不打印";
                            }
                            else if (dtPrint.Rows[j]["Print0"].ToString().Trim() == "不打印")
                            {
                                tempStr = "不打印";
                            }
                            else if (dtPrint.Rows[j]["Print0"].ToString().Trim() == "本地打印")
                            {
                                tempStr = "";
                            }
                            else
                            {
                                tempStr = dtPrint.Rows[j]["Print0"].ToString().Trim();
                            }
                        }
                        //起菜方式
                        string callType = "";
                        // BuyType 1, 2 and 3 select the call-type label on the ticket. Any other
                        // value, including the '0' passed by AddConsum(string), leaves it empty.
                        if (buyType == "1")
                        {
                            callType = "叫起";
                        }
                        else if (buyType == "2")
                        {
                            callType = "急起";
                        }
                        else if (buyType == "3")
                        {
                            callType = "起菜";
                        }
                        if (tempStr != "不打印")
                        {
                            // PRINTTYPE1 '0' prints the place's lines on one ticket, PRINTPAGE1
                            // times. Any other value prints each line on its own ticket with
                            // PRINTPAGE1 copies each, so 3 lines with PRINTPAGE1 2 give 6 tickets.
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE1); i++)
                                {
                                    PrintAddConsmumTag("点菜单 (" + tableNum + ")", callType, "", tempStr, tb);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < tb.Rows.Count; i++)
                                {
                                    // Each line gets a fresh single-row table, and its values are
                                    // copied column by column, because a DataRow belongs to one
                                    // table and cannot be added to another.
                                    tb1 = new DsReport.AddConsumDataTable();
                                    DataRow drTemp = tb1.NewRow();
                                    for (int j1 = 0; j1 < tb.Columns.Count; j1++)
                                    {
                                        drTemp[j1] = tb.Rows[i][j1];
                                    }
                                    tb1.Rows.Add(drTemp);
                                    for (int i1 = 0; i1 < Convert.ToInt32(ParamInfo.PRINTPAGE1); i1++)
                                    {
                                        PrintAddConsmumTag("点菜单 (" + tableNum + ")", callType, "", tempStr, tb1);
                                    }
                                }
                            }
                        }
                    }
                }

                //传菜单
                strSql = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                dtPrint = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                tempStr = "";
                tb = new DsReport.AddConsumDataTable();
                for (int i = 0; i < dtPrint.Rows.Count; i++)
                {
                    // A ticket is printed only when a printer was already in use and the name
                    // changes; the first row just sets tempStr.
                    if (tempStr != dtPrint.Rows[i]["Print0"].ToString().Trim() && tempStr != "")
                    {
                        //换打印机时先打印已有内容
                        if (tb.Rows.Count > 0)
                        {
                            if (ParamInfo.PRINTNUMTYPE == "0")
                            {
                                PrintAddConsmumTag("传菜单 (" + tableNum + ")", "即起", "", tempStr, tb);
                            }
                            else
                            {
                                PrintAddConsmumTag("传菜单 (" + inputID.Substring(8) + ")", "即起", "", tempStr, tb);
                            }
                        }
                        tb = new DsReport.AddConsumDataTable();
                    }
                    tempStr = dtPrint.Rows[i]["Print0"].ToString().Trim();
                    drMenuList = tbMenu.Select("PlaceID='" + dtPrint.Rows[i]["PlaceID"].ToString() + "'");
                    for (int j = 0; j < drMenuList.Length; j++)
                    {
                        dr = tb.NewRow();
                        dr["NM"] = drMenuList[j]["MenuName"].ToString();
                        dr["NUM"] = Convert.ToDecimal(drMenuList[j]["Counts"].ToString()).ToString("0") + "/" + drMenuList[j]["UnitName"].ToString();
                        // Remarks are resolved the same way as on the kitchen tickets, and an
                        // unknown RemarkID prints nothing.
                        if (drMenuList[j]["Memos"].ToString().Trim() == "0" || drMenuList[j]["Memos"].ToString().Trim() == "")
                        {
                            dr["MSG"] = "";
                        }
                        else
                        {
                            strSql = "SELECT RemarkName0 FROM TBRemark WHERE RemarkID=@RemarkID";
                            objRemark = SqlHelper.ExecuteScalar(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@RemarkID", drMenuList[j]["Memos"].ToString()) });
                            dr["MSG"] = objRemark != null ? objRemark.ToString() : "";
                        }
                        tb.Rows.Add(dr);
                    }
                }

                // Prints what the last printer collected; tempStr still names that printer.
                if (tb.Rows.Count > 0)
                {
                    if (ParamInfo.PRINTNUMTYPE == "0")
                    {
                        PrintAddConsmumTag("传菜单 (" + tableNum + ")", "即起", "", tempStr, tb);
                    }
                    else
                    {
                        PrintAddConsmumTag("传菜单 (" + inputID.Substring(8) + ")", "即起", "", tempStr, tb);
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Writes one TBConsumList line from a menu row, with BuyFlag, CountFlag and States all 1
        /// and TerminalID 1. When isDicount is '0' it looks up the default plan with the same
        /// validity rules as AddConsum. If the plan is valid today and the row's class is in it, it
        /// stores SPrice × DiscountValue, e.g. 50 × 0.8 = 40; otherwise SPrice is stored at list
        /// price. Cost, suggested price and rate are copied unchanged.
        /// </summary>
        private void InsertConsum(DataRow dr, string inputID, int orderNum, DateTime inTime, string buyType, string isDicount)
        {
            try
            {
                SQLiteParameter[] paramsMenu = new SQLiteParameter[21];
                //账单号
                paramsMenu[0] = new SQLiteParameter("@InputID", inputID);
                //流水号
                paramsMenu[1] = new SQLiteParameter("@OrderNo", orderNum);
                //菜谱编号
                paramsMenu[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());
                //默认折扣方案
                decimal disCount = 1;
                if (isDicount == "0")
                {
                    strSql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";
                    DataTable dtType = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    if (dtType.Rows.Count > 0)
                    {
                        bool isValid;
                        if (dtType.Rows[0]["DiscountFlag"].ToString() == "0")
                        {
                            isValid = true;
                        }
                        else if (dtType.Rows[0]["DiscountFlag"].ToString() == "1")
                        {
                            isValid = dtType.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "1";
                        }
                        else
                        {
                            isValid = Convert.ToInt32(dtType.Rows[0]["StrDate"]) <= Convert.ToInt32(DateTime.Now.ToString("yyMM")) && Convert.ToInt32(dtType.Rows[0]["EndDate"]) >= Convert.ToInt32(DateTime.Now.ToString("yyMM"));
                        }
                        if (isValid)
                        {
                            strSql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=@DiscountID AND ClassID=@ClassID";
                            DataTable dtRange = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@DiscountID", dtType.Rows[0]["DiscountID"].ToString()), new SQLiteParameter("@ClassID", dr["ClassID"].ToString()) });
                            // A class missing from the plan's TBDiscountRange keeps the factor 1.
                            if (dtRange.Rows.Count > 0)
                            {
                                disCount = Convert.ToDecimal(dtRange.Rows[0]["DiscountValue"]);
                            }
                        }
                    }
                }
                //销售价格
                paramsMenu[3] = new SQLiteParameter("@SPrice", Convert.ToDecimal(dr["SPrice"].ToString()) * disCount);
                //成本
                paramsMenu[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                //建议售价
                paramsMenu[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                //扣率
                paramsMenu[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());
                //点菜时间
                paramsMenu[7] = new SQLiteParameter("@BuyTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                //点菜标志
                paramsMenu[8] = new SQLiteParameter("@BuyFlag", "1");
                //转移目标
                paramsMenu[9] = new SQLiteParameter("@TargetID", "");
                //点菜类型
                paramsMenu[10] = new SQLiteParameter("@BuyType", buyType);
                //数量
                paramsMenu[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());
                //数量标志
                paramsMenu[12] = new SQLiteParameter("@CountFlag", "1");
                //进程状态
                paramsMenu[13] = new SQLiteParameter("@States", "1");
                //点菜员
                paramsMenu[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                //终端ID
                paramsMenu[15] = new SQLiteParameter("@TerminalID", "1");
                //备注
                paramsMenu[16] = new SQLiteParameter("@Memos", dr["Memos"].ToString());
                //营业点
                string[] temps = dr["PlaceID"].ToString().Split(',');
                // A comma-separated PlaceID is stored as the current ParamInfo.PLACE_ID, and a
                // single one as it is.
                if (temps.Length > 1)
                {
                    paramsMenu[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    paramsMenu[17] = new SQLiteParameter("@PlaceID", temps[0]);
                }
                //菜谱类型
                paramsMenu[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                //单位
                paramsMenu[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                //类别
                paramsMenu[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());

                // The column list and the value list must stay in the same order; the 21
                // parameters above fill the 21 placeholders.
                string strQuery = "INSERT INTO TBConsumList ";
                strQuery += "(InputID,";
                strQuery += "OrderNo,";
                strQuery += "MenuID,";
                strQuery += "SPrice,";
                strQuery += "CPrice,";
                strQuery += "MPrice,";
                strQuery += "Rate,";
                strQuery += "BuyTime,";
                strQuery += "BuyFlag,";
                strQuery += "TargetID,";
                strQuery += "BuyType,";
                strQuery += "Counts,";
                strQuery += "CountFlag,";
                strQuery += "States,";
                strQuery += "InUser,";
                strQuery += "TerminalID,";
                strQuery += "Memos,";
                strQuery += "PlaceID,";
                strQuery += "MenuType,";
                strQuery += "UnitID,";
                strQuery += "ClassID)";
                strQuery += "VALUES";
                strQuery += "(@InputID,";
                strQuery += "@OrderNo,";
                strQuery += "@MenuID,";
                strQuery += "@SPrice,";
                strQuery += "@CPrice,";
                strQuery += "@MPrice,";
                strQuery += "@Rate,";
                strQuery += "@BuyTime,";
                strQuery += "@BuyFlag,";
                strQuery += "@TargetID,";
                strQuery += "@BuyType,";
                strQuery += "@Counts,";
                strQuery += "@CountFlag,";
                strQuery += "@States,";
                strQuery += "@InUser,";
                strQuery += "@TerminalID,";
                strQuery += "@Memos,";
                strQuery += "@PlaceID,";
                strQuery += "@MenuType,";
                strQuery += "@UnitID,";
                strQuery += "@ClassID)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strQuery, paramsMenu);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region InsertDelMenu
        /// <summary>
        /// Reverses one bill line, identified by inputID and orderOld, and returns the bill's
        /// TableID. The original row's BuyFlag is changed and a copy with CountFlag −1 is appended.
        /// Stock is given back, return tickets are printed, and the table Amount is recomputed from
        /// all the bill's lines.
        /// </summary>
        public string InsertDelMenu(string inputID,int orderOld)
        {
            DsReport.AddConsumDataTable tb = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable tb1 = new DsReport.AddConsumDataTable();
            DataRow[] drMenuList;
            DataRow dr;
            string tempStr = "";
            try
            {
                // The first column maps the stored flag to the value the original row receives: 1
                // becomes 12, and any other value becomes 52.
                strSql = "select case A.BuyFlag when 1 then 12 else 52 end BuyFlag,A.States States,";
                strSql += "A.OrderNo OrderNo,A.MenuID MenuID, B.MenuName0 MenuName,A.SPrice SPrice,A.Counts Counts,A.BuyFlag BuyFlag,A.UnitID UnitID,A.ClassID ClassID,A.CPrice CPrice,A.MPrice MPrice,A.Rate Rate,A.PlaceID PlaceID,B.IsStock IsStock,A.MenuType MenuType,";
                strSql += "A.TargetID TargetID,A.Memos Memos,(select UnitName0  FROM TBUnit where UnitID=A.UnitID) UnitName ";
                strSql += " from TBConsumList A LEFT JOIN TBMenuList B ON A.MenuID=B.MenuID WHERE A.InputID=@InputID AND OrderNo=@OrderNo";
                DataTable tbList = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@InputID", inputID), new SQLiteParameter("@OrderNo", orderOld) });
                // The bill's table comes from TBCheckIn; it is used in the ticket titles, the
                // Amount update and the return value.
                string tableID = SqlHelper.ExecuteScalar(CommandType.Text, "select TableID from TBCheckIn where InputID=@InputID", new SQLiteParameter[] { new SQLiteParameter("@InputID", inputID) }).ToString();

                // Works on a copy, so package expansion does not change tbList.
                DataTable dtMenu = tbList.Copy();
                DataRow[] drPack = dtMenu.Select("ClassID=2");
                DataTable dtPack = new DataTable();
                decimal price = 0;
                decimal counts = 0;
                // Reversal lines are stamped with the local clock.
                DateTime Dt = DateTime.Now;
                int orderNum = 0;
                // New rows continue after the bill's largest OrderNo.
                object objOrderNo = SqlHelper.ExecuteScalar(CommandType.Text, "select max(OrderNo) from TBConsumList where InputID=@InputID", new SQLiteParameter[] { new SQLiteParameter("@InputID", inputID) });
                if (objOrderNo != null)
                {
                    orderNum = Convert.ToInt32(objOrderNo);
                }
                if (drPack.Length > 0)
                {
                    for (int i = 0; i < drPack.Length; i++)
                    {
                        counts = Convert.ToDecimal(drPack[0]["Counts"].ToString());
                        price = Convert.ToDecimal(drPack[0]["Counts"].ToString());
                        // E.g. an original line of 2 × 25 with BuyFlag 1 is set to 12, then a copy
                        // with BuyFlag 2 and CountFlag −1 is appended. The Amount sum at the end
                        // counts +50 and −50 for them. GetConsumInfo lists neither, because it
                        // shows only BuyFlag 1 or 5.
                        strSql = "UPDATE TBConsumList SET BuyFlag=@BuyFlag WHERE InputID=@InputID AND OrderNo=@OrderNo";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@BuyFlag", drPack[i]["BuyFlag"].ToString()), new SQLiteParameter("@InputID", inputID), new SQLiteParameter("@OrderNo", drPack[i]["OrderNo"].ToString()) });
                        orderNum += 1;
                        drPack[i]["BuyFlag"] = "2";
                        // The CountFlag overload copies price, target, memo and place from the row
                        // and stores CountFlag −1.
                        InsertConsum(drPack[i], inputID, orderNum,Dt, -1);
                        if (counts != price)
                        {
                            drPack[i]["Counts"] = Convert.ToDecimal(counts - price).ToString();
                            drPack[i]["BuyFlag"] = "1";
                            orderNum += 1;
                            InsertConsum(drPack[i], inputID, orderNum, Dt, 1);
                        }
                        //处理子菜
                        strSql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID=@MenuID";
                        dtPack = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenuID", drPack[i]["MenuID"].ToString()) });
                        // Components are expanded with the package's Counts so that stock and
                        // tickets cover them; they are not written as lines.
                        for (int j = 0; j < dtPack.Rows.Count; j++)
                        {
                            dr = dtMenu.NewRow();
                            dr["MenuID"] = dtPack.Rows[j]["SubMenuID"].ToString();
                            dr["MenuName"] = dtPack.Rows[j]["MenuName"].ToString();
                            dr["PlaceID"] = dtPack.Rows[j]["PlaceID"].ToString();
                            dr["IsStock"] = dtPack.Rows[j]["IsStock"].ToString();
                            dr["Memos"] = drPack[i]["Memos"].ToString();
                            dr["UnitName"] = dtPack.Rows[j]["UnitName"].ToString();
                            dr["MenuType"] = "1";
                            dr["Counts"] = System.Convert.ToDecimal(dtPack.Rows[j]["Nums"].ToString()) * counts;
                            dtMenu.Rows.Add(dr);
                        }
                        dtMenu.Rows.Remove(drPack[i]);
                    }
                }

                //出品部
                strSql = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable dtPrint = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int j = 0; j < dtPrint.Rows.Count; j++)
                {
                    tb = new DsReport.AddConsumDataTable();
                    drMenuList = dtMenu.Select("PlaceID='" + dtPrint.Rows[j]["PlaceID"].ToString() + "'");
                    for (int i = 0; i < drMenuList.Length; i++)
                    {
                        // Ordinary lines (MenuType '0') get the same flag update and negative
                        // copy; component rows only drive stock and tickets.
                        if (drMenuList[i]["MenuType"].ToString().Trim() == "0")//退菜
                        {
                            counts = Convert.ToDecimal(drMenuList[i]["Counts"].ToString());
                            price = Convert.ToDecimal(drMenuList[i]["Counts"].ToString());
                            strSql = "UPDATE TBConsumList SET BuyFlag=@BuyFlag WHERE InputID=@InputID AND OrderNo=@OrderNo";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@BuyFlag", drMenuList[i]["BuyFlag"].ToString()), new SQLiteParameter("@InputID", inputID), new SQLiteParameter("@OrderNo", drMenuList[i]["OrderNo"].ToString()) });
                            orderNum += 1;
                            drMenuList[i]["BuyFlag"] = "2";
                            InsertConsum(drMenuList[i], inputID, orderNum, Dt, -1);
                            if (counts != price)
                            {
                                drMenuList[i]["Counts"] = Convert.ToDecimal(counts - price).ToString();
                                drMenuList[i]["BuyFlag"] = "1";
                                orderNum += 1;
                                InsertConsum(drMenuList[i], inputID, orderNum, Dt, 1);
                                drMenuList[i]["Counts"] = price;
                            }
                        }
                        //判断该菜是否称重菜
                        string place = "";
                        if (drMenuList[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            place = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            place = drMenuList[i]["PlaceID"].ToString();
                        }
                        // Flag −1 makes SetStockInfo's Stock−@Stock add the quantity back.
                        if (drMenuList[i]["IsStock"].ToString() == "1")//当为称重商品时
                        {
                            SetStockInfo(drMenuList[i]["MenuID"].ToString(), Convert.ToDecimal(drMenuList[i]["Counts"].ToString()), -1, 1, place);
                        }
                        else
                        {
                            SetStockInfo(drMenuList[i]["MenuID"].ToString(), Convert.ToDecimal(drMenuList[i]["Counts"].ToString()), -1, 0,place);
                        }
                        //写打印报表
                        dr = tb.NewRow();
                        // Both ticket kinds append the return tag to each dish name.
                        dr["NM"] = drMenuList[i]["MenuName"].ToString() + "<退单>";
                        dr["NUM"] = Convert.ToDecimal(drMenuList[i]["Counts"].ToString()).ToString("0") + "/" + drMenuList[i]["UnitName"].ToString();
                        dr["MSG"] = drMenuList[i]["Memos"].ToString();
                        tb.Rows.Add(dr);
                    }
                    if (drMenuList.Length > 0)
                    {
                        // Printer choice and copy rules are the same as for the order tickets in
                        // InsertNewMenu.
                        if (dtPrint.Rows[j]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            tempStr = "";
                        }
                        else
                        {
                            if (dtPrint.Rows[j]["Print0"].ToString().Trim() == "")
                            {
                                tempStr = "不打印";
                            }
                            else if (dtPrint.Rows[j]["Print0"].ToString().Trim() == "不打印")
                            {
                                tempStr = "不打印";
                            }
                            else if (dtPrint.Rows[j]["Print0"].ToString().Trim() == "本地打印")
                            {
                                tempStr = "";
                            }
                            else
                            {
                                tempStr = dtPrint.Rows[j]["Print0"].ToString().Trim();
                            }
                        }
                        if (tempStr != "不打印")
                        {
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE1); i++)
                                {
                                    PrintAddConsmumTag("退菜单 (" + tableID + ")", "", "", tempStr, tb);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < tb.Rows.Count; i++)
                                {
                                    tb1 = new DsReport.AddConsumDataTable();
                                    DataRow drTemp = tb1.NewRow();
                                    for (int j1 = 0; j1 < tb.Columns.Count; j1++)
                                    {
                                        drTemp[j1] = tb.Rows[i][j1];
                                    }
                                    tb1.Rows.Add(drTemp);
                                    for (int i1 = 0; i1 < Convert.ToInt32(ParamInfo.PRINTPAGE1); i1++)
                                    {
                                        PrintAddConsmumTag("退菜单 (" + tableID + ")", "", "", tempStr, tb1);
                                    }
                                }
                            }
                        }
                    }

                }
                //传菜单
                strSql = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                dtPrint = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                tempStr = "";
                tb = new DsReport.AddConsumDataTable();
                for (int i = 0; i < dtPrint.Rows.Count; i++)
                {
                    // Same grouping by printer as in InsertNewMenu, written differently. Rows join
                    // the current ticket while the printer name stays the same or none has been
                    // set yet. A change prints the ticket and starts a new one for the new
                    // printer. Memos are left blank on these tickets.
                    if (tempStr == dtPrint.Rows[i]["Print0"].ToString().Trim() || tempStr == "")
                    {
                        tempStr = dtPrint.Rows[i]["Print0"].ToString().Trim();
                        drMenuList = dtMenu.Select("PlaceID='" + dtPrint.Rows[i]["PlaceID"].ToString() + "'");
                        for (int j = 0; j < drMenuList.Length; j++)
                        {
                            dr = tb.NewRow();
                            dr["NM"] = drMenuList[j]["MenuName"].ToString() + "<退单>";
                            dr["NUM"] = Convert.ToDecimal(drMenuList[j]["Counts"].ToString()).ToString("0") + "/" + drMenuList[j]["UnitName"].ToString();
                            dr["MSG"] = "";
                            tb.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        if (tb.Rows.Count > 0)
                        {
                            PrintAddConsmumTag("传菜单 (" + tableID + ")", "", "", tempStr, tb);
                        }

                        tb = new DsReport.AddConsumDataTable();
                        tempStr = dtPrint.Rows[i]["Print0"].ToString().Trim();
                        drMenuList = dtMenu.Select("PlaceID='" + dtPrint.Rows[i]["PlaceID"].ToString() + "'");
                        for (int j = 0; j < drMenuList.Length; j++)
                        {
                            dr = tb.NewRow();
                            dr["NM"] =  drMenuList[j]["MenuName"].ToString() + "<退单>";
                            dr["NUM"] = Convert.ToDecimal(drMenuList[j]["Counts"].ToString()).ToString("0") + "/" + drMenuList[j]["UnitName"].ToString();
                            dr["MSG"] = "";
                            tb.Rows.Add(dr);
                        }
                    }
                }

                if (tb.Rows.Count > 0)
                {
                    PrintAddConsmumTag("传菜单 (" + tableID + ")", "", "", tempStr, tb);
                }
                // Amount is recomputed from every line of the bill as the sum of SPrice × Counts ×
                // CountFlag, so the original and its negative copy cancel.
                strSql = "UPDATE TBTableList SET Amount=(select sum(SPrice*Counts*CountFlag) from TBConsumList where InputID=@InputID) WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@InputID", inputID), new SQLiteParameter("@TableID", tableID) });

                return tableID;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Copies a line as it stands, taking price, BuyFlag, TargetID, memo, unit and class from
        /// the row and using the given countFlag. BuyType and TerminalID are 0, and no discount is
        /// looked up.
        /// </summary>
        private void InsertConsum(DataRow dr, string inputID, int orderNum,DateTime inTime,int countFlag)
        {
            try
            {

                SQLiteParameter[] paramsMenu = new SQLiteParameter[21];
                //账单号
                paramsMenu[0] = new SQLiteParameter("@InputID", inputID);
                //流水号
                paramsMenu[1] = new SQLiteParameter("@OrderNo", orderNum);
                //菜谱编号
                paramsMenu[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());
                //销售价格
                paramsMenu[3] = new SQLiteParameter("@SPrice", dr["SPrice"].ToString());
                //成本
                paramsMenu[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                //建议售价
                paramsMenu[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                //扣率
                paramsMenu[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());
                //点菜时间
                paramsMenu[7] = new SQLiteParameter("@BuyTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                //点菜标志
                paramsMenu[8] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());
                //转移目标
                paramsMenu[9] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());
                //点菜类型
                paramsMenu[10] = new SQLiteParameter("@BuyType", "0");
                //数量
                paramsMenu[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());
                //数量标志
                paramsMenu[12] = new SQLiteParameter("@CountFlag", countFlag);
                //进程状态
                if (dr["States"].ToString() == "已点")
                {
                    // States is matched against four status labels, which map to 1 to 4; any other
                    // value falls to 1 in the last branch.
                    paramsMenu[13] = new SQLiteParameter("@States", "1");
                }
                else if (dr["States"].ToString() == "入厨")
                {
                    paramsMenu[13] = new SQLiteParameter("@States", "2");
                }
                else if (dr["States"].ToString() == "出品")
                {
                    paramsMenu[13] = new SQLiteParameter("@States", "3");
                }
                else if (dr["States"].ToString() == "上菜")
                {
                    paramsMenu[13] = new SQLiteParameter("@States", "4");
                }
                else
                {
                    paramsMenu[13] = new SQLiteParameter("@States", "1");
                }
                //点菜员
                paramsMenu[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                //终端ID
                paramsMenu[15] = new SQLiteParameter("@TerminalID", "0");
                //备注
                paramsMenu[16] = new SQLiteParameter("@Memos", dr["Memos"].ToString());
                //营业点
                string a = dr["PlaceID"].ToString();
                string[] temps = a.Split(',');
                // Place handling is the same as in the other overload: several places give
                // ParamInfo.PLACE_ID.
                if (temps.Length > 1)
                {
                    paramsMenu[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    paramsMenu[17] = new SQLiteParameter("@PlaceID", temps[0]);
                }
                //菜谱类型
                paramsMenu[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                //单位
                paramsMenu[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                //类别
                paramsMenu[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());

                string strQuery = "INSERT INTO TBConsumList ";
                strQuery += "(InputID,";
                strQuery += "OrderNo,";
                strQuery += "MenuID,";
                strQuery += "SPrice,";
                strQuery += "CPrice,";
                strQuery += "MPrice,";
                strQuery += "Rate,";
                strQuery += "BuyTime,";
                strQuery += "BuyFlag,";
                strQuery += "TargetID,";
                strQuery += "BuyType,";
                strQuery += "Counts,";
                strQuery += "CountFlag,";
                strQuery += "States,";
                strQuery += "InUser,";
                strQuery += "TerminalID,";
                strQuery += "Memos,";
                strQuery += "PlaceID,";
                strQuery += "MenuType,";
                strQuery += "UnitID,";
                strQuery += "ClassID)";
                strQuery += "VALUES";
                strQuery += "(@InputID,";
                strQuery += "@OrderNo,";
                strQuery += "@MenuID,";
                strQuery += "@SPrice,";
                strQuery += "@CPrice,";
                strQuery += "@MPrice,";
                strQuery += "@Rate,";
                strQuery += "@BuyTime,";
                strQuery += "@BuyFlag,";
                strQuery += "@TargetID,";
                strQuery += "@BuyType,";
                strQuery += "@Counts,";
                strQuery += "@CountFlag,";
                strQuery += "@States,";
                strQuery += "@InUser,";
                strQuery += "@TerminalID,";
                strQuery += "@Memos,";
                strQuery += "@PlaceID,";
                strQuery += "@MenuType,";
                strQuery += "@UnitID,";
                strQuery += "@ClassID)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strQuery, paramsMenu);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion
        #region GetConsumInfo
        /// <summary>
        /// 获取点菜信息
        /// </summary>
        public string GetConsumInfo(string tbID)
        {
            // Builds the reply for a table's current order: '3', the table's InputID and '↗'. For
            // each listed line, OrderNo, MenuName, SPrice, Counts and UnitName follow, joined by
            // '↑' and ended by '↗', and the total comes last. A table without a bill id answers
            // '3↗↗0'.
            try
            {
                strSql = "SELECT InputID FROM TBTableList WHERE TableID=@TableID";
                // Reads the table's InputID; CheckIn stores a bill id there only for OpenType 0
                // tables and clears it for the others.
                string inputID = SqlHelper.ExecuteScalar(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@TableID", tbID) }).ToString();
                string consumInfo = "3" + inputID + "↗";
                if (inputID.Trim() == "")
                {
                    consumInfo += "↗0";
                }
                else
                {
                    // Name columns are chosen by appending ParamInfo.LANGUAGE_FLAG to MenuName and
                    // UnitName. Only BuyFlag 1 or 5 lines are listed, so lines changed by
                    // InsertDelMenu (12 or 52) and their reversal copies (2) are left out.
                    strSql = "SELECT MenuID,(SELECT MenuName"+ParamInfo.LANGUAGE_FLAG+" FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice, Counts,SPrice*Counts*CountFlag Price,(SELECT UnitName"+ParamInfo.LANGUAGE_FLAG+" FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,OrderNo,InputID FROM TBConsumList WHERE InputID=@InputID and (BuyFlag=1 or BuyFlag=5) ORDER BY OrderNo";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@InputID", inputID) });
                    decimal price = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The total adds SPrice × Counts × CountFlag of the listed lines; e.g.
                        // lines of 12.5 × 2 and 8 × 1 give a total of 33.
                        price += System.Convert.ToDecimal(dt.Rows[i]["Price"].ToString());
                        consumInfo = consumInfo + dt.Rows[i]["OrderNo"].ToString() + "↑";
                        consumInfo = consumInfo + dt.Rows[i]["MenuName"].ToString() + "↑";
                        consumInfo = consumInfo + dt.Rows[i]["SPrice"].ToString() + "↑";
                        consumInfo = consumInfo + dt.Rows[i]["Counts"].ToString() + "↑";
                        consumInfo = consumInfo + dt.Rows[i]["UnitName"].ToString() + "↗";

                    }
                    consumInfo += price.ToString();
                }
                return consumInfo;


            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion

        #region SetStockInfo
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            try
            {
                SQLiteParameter[] paramsList;
                if (isStock == 1)
                {
                    paramsList = new SQLiteParameter[3];
                    paramsList[0] = new SQLiteParameter("@PlaceID", placeId);
                    paramsList[1] = new SQLiteParameter("@MenuID", menuID);
                    // The amount is formatted to two decimals, so 0.125 units become 0.13.
                    paramsList[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));
                    strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsList);
                }

                // Ingredient rows: each GoodsID with its quantity per dish, plus that goods item's
                // own stock flag and place from TBMenuList.
                strSql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID=@MenuID";
                DataTable dtMenuGoods = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenuID", menuID) });
                string[] tmp;
                for (int i = 0; i < dtMenuGoods.Rows.Count; i++)
                {
                    if (dtMenuGoods.Rows[i]["IsStock"].ToString() == "1")
                    {
                        tmp = dtMenuGoods.Rows[i]["PlaceID"].ToString().Split(',');
                        if (tmp.Length > 1)
                        {
                            // The placeId argument is reused for each ingredient; the item's own
                            // change above has already used the original value.
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = tmp[0];
                        }
                        paramsList = new SQLiteParameter[3];
                        paramsList[0] = new SQLiteParameter("@PlaceID", placeId);
                        paramsList[1] = new SQLiteParameter("@MenuID", dtMenuGoods.Rows[i]["GoodsID"].ToString() );
                        paramsList[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dtMenuGoods.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));
                        strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paramsList);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors go back to the method that wrote the lines, which rethrows them to its
                // own caller.
                throw e;
            }
        }
        #endregion
    }
}
