/*
 * Opens the tables of a booking. On load it finds the booking linked to the given table, shows the
 * guest's name, phone and head count, and lists every table of that booking whose TableState is 3,
 * each with a check box and a waiter choice. On confirmation one transaction runs: for each
 * checked table it inserts a TBCheckIn row under a new daily InputID, copies each booked item into
 * TBConsumList, deducts stock through SetStockInfo, and updates the booking and the table row.
 * After the transaction, PrintTag turns the item rows gathered for the first checked table into
 * tickets for each place. The booking ID found at load reaches the click through btnOK.Tag, and
 * every step rewrites the shared sql_ field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// Dialog form built around one table ID. After it closes, DialogResult is OK when at least one
    /// grid row was checked in and No when none was checked. The Cancel button's designer setting
    /// returns Cancel.
    /// </summary>
    public class CheckInBT : BaseForm
    {
        /// <summary>
        /// Scratch SQL text shared by all methods. SetStockInfo overwrites it partway through
        /// btnOK_Click's loops, so every step must assign it just before executing it.
        /// </summary>
        string sql_ = "";
        /// <summary>
        /// Supplies the server time. That one value sets every timestamp, the InputID date prefix
        /// and the work day of a check-in.
        /// </summary>
        GlovalFunction StringTool = new GlovalFunction();
        /// <summary>
        /// Table ID given to the constructor. Load uses it only to find the booking; the tables
        /// actually opened come from the grid rows.
        /// </summary>
        private string id_ = "";
        public CheckInBT(string id)
        {
            InitializeComponent();

            id_ = id;
        }

        private void CheckInBT_Activated(object sender, EventArgs e)
        {
            // Asks HotKey to register F5, with no modifier, under id 100 for this window's handle.
            // This runs again on every activation with the same id.
            HotKey.RegisterHotKey(Handle, 100, HotKey.KeyModifiers.None, Keys.F5);
        }

        private void CheckInBT_Load(object sender, EventArgs e)
        {
            try
            {

                // Lists users with UseYN=0 and BusinessRange 0, 4 or 6 as choices for the Waiter
                // column. LANGUAGE_FLAG is appended to the UserName column name, and the alias
                // keeps the result column called UserName in every language.
                sql_ = "SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " UserName,UserID FROM TBUserInfo WHERE UseYN=0 " +
                    "AND (BusinessRange=0 OR BusinessRange=4" +
                    " OR BusinessRange=6" +
                    ")";

                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql_);

                // Inserts a placeholder row at index 0 with UserID "0". A table whose UserID is 0
                // then has a matching entry, and the placeholder shows first in the list.
                DataRow dr = dt.NewRow();
                dr["UserName"] = "不分配";
                dr["UserID"] = "0";
                dt.Rows.InsertAt(dr, 0);

                // The Waiter column binds by UserID. Each grid cell's Waiter value, read from
                // TBTableList.UserID, is matched against these IDs to show a name.
                Waiter.DataSource = dt;
                Waiter.DisplayMember = "UserName";
                Waiter.ValueMember = "UserID";

                // The given table's BookingID links it to the booking. A DBNull result means the
                // table has no booking, so the form shows an error and disables OK.
                sql_ = "SELECT BookingID FROM TBTableList WHERE TableID=@TableID";
                object obj = SqlHelper.ExecuteScalar(CommandType.Text, sql_,
                    new SQLiteParameter[] { new SQLiteParameter("@TableID", id_) });
                if (obj is DBNull)
                {
                    ShowMessge(1, "餐台信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    return;
                }
                // The booking ID is kept in btnOK.Tag. btnOK_Click reads it for the booked items
                // and for the TBBookingMain update.
                btnOK.Tag = obj.ToString();
                sql_ = "SELECT * FROM TBBookingMain WHERE BookingID=@BookingID";

                DataTable dtBooking = SqlHelper.ExecuteTables(CommandType.Text, sql_,
                    new SQLiteParameter[] { new SQLiteParameter("@BookingID", obj.ToString()) });

                if (dtBooking.Rows.Count == 0)
                {
                    ShowMessge(1, "预订信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    return;
                }

                // Only the first booking row is used; the labels show its guest name, phone and
                // guest count. btnOK_Click later reads txtName and txtMan back as the guest name
                // and guest count of each TBCheckIn row.
                txtName.Text = dtBooking.Rows[0]["GuestName"].ToString();
                txtTel.Text = dtBooking.Rows[0]["Tel"].ToString();
                txtMan.Text = dtBooking.Rows[0]["GuestCount"].ToString();


                // Lists every table of the booking in TableState 3, each with CHK preset to 1, so
                // all rows start checked. The booking's single Deposit value is passed as a
                // parameter and repeated on every row. Area name, base consume and service come
                // from subqueries on TBTableArea and TBTableType.
                sql_ = "SELECT 1 CHK,TableID,(SELECT AreaName" + ParamInfo.LANGUAGE_FLAG +
                    " FROM TBTableArea WHERE AreaID=TBTableList.AreaID) AreaName," +
                    "(SELECT BaseConsume FROM TBTableType WHERE TypeID=TBTableList.TableType) BaseConsume," +
                    "(SELECT Service FROM TBTableType WHERE TypeID=TBTableList.TableType) Service,UserID Waiter, @Deposit"
                    + " Deposit FROM TBTableList WHERE BookingID=@BookingID AND TableState=3";


                dt = SqlHelper.ExecuteTables(CommandType.Text, sql_,
                    new SQLiteParameter[] {
                        new SQLiteParameter("@Deposit", dtBooking.Rows[0]["Deposit"]),
                        new SQLiteParameter("@BookingID", obj.ToString())
                    });

                // A booking with no table in TableState 3 leaves nothing to open, so OK is
                // disabled.
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(1, "餐台信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    return;
                }

                gvCheckIn.DataSource = dt;

            }
            catch (Exception ex)
            {
                // Any exception only shows its message. OK stays enabled unless one of the earlier
                // checks already disabled it.
                MessageBox.Show(ex.Message );
            }
        }


        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {

                // Reads the booked items once: MenuID, Counts and the remark text looked up in
                // TBRemark. Every checked table gets this same list copied into TBConsumList.
                sql_ = "SELECT BookingID,MenuID,Counts,(SELECT RemarkName" + ParamInfo.LANGUAGE_FLAG +
                    " RemarkName FROM TBRemark WHERE RemarkID=Remark) Remark FROM TBBookingList WHERE BookingID=@BookingID";

                DataTable dtMenuID = SqlHelper.ExecuteTables(CommandType.Text, sql_,
                    new SQLiteParameter[] { new SQLiteParameter("@BookingID", btnOK.Tag.ToString()) });

                // Collects one row per printed line, keyed by the place that prepares it. PrintTag
                // later filters these rows by PlaceID.
                DataTable dtPrintMsg = new DataTable();
                string tableIDs = "";

                DataColumn colPrintMsg = new DataColumn("PlaceID");
                dtPrintMsg.Columns.Add(colPrintMsg);
                colPrintMsg = new DataColumn("MenuName");
                dtPrintMsg.Columns.Add(colPrintMsg);
                colPrintMsg = new DataColumn("UnitName");
                dtPrintMsg.Columns.Add(colPrintMsg);
                colPrintMsg = new DataColumn("Counts");
                dtPrintMsg.Columns.Add(colPrintMsg);
                colPrintMsg = new DataColumn("Remark");
                dtPrintMsg.Columns.Add(colPrintMsg);

                // Lists consuming places (IsConsume=1). Print0 is read as stored. Print1 is the
                // linked delivery's Prints value, or the no-print text when DeliveryID is 0;
                // PrintTag decodes both into printer targets.
                sql_ = "SELECT PlaceID,Print0,CASE DeliveryID WHEN 0 THEN '不打印' " +
                    "ELSE (SELECT Prints FROM TBDelivery WHERE DeliveryID=TBPlace.DeliveryID) END Print1 " +
                    "FROM TBPlace WHERE IsConsume=1";

                DataTable dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sql_);

                DateTime now = StringTool.GetServerTime();
                decimal sumShould = 0;
                string groupID = "";
                // Stays 0 unless some grid row is checked. It decides the DialogResult at the end.
                int checkInFlag = 0;

                //Get the max InputID value
                sql_ = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)=@WorkDate";
                // An InputID is the 8-digit work date (yyyyMMdd) followed by a 4-digit sequence.
                // This reads the largest ID already issued for today's date so new IDs continue
                // after it.
                string inputID = SqlHelper.ExecuteScalar(CommandType.Text, sql_,
                    new SQLiteParameter[] { new SQLiteParameter("@WorkDate", now.ToString("yyyyMMdd")) }).ToString();
                // When no ID exists for today the scalar's text is empty. Seeding with sequence
                // 0000 makes the first check-in 0001.
                if (inputID == "")
                {
                    inputID = now.ToString("yyyyMMdd") + "0000";
                }

                // Everything up to EndTransaction(true) runs inside one transaction, including the
                // stock updates in SetStockInfo.
                SqlHelper.BeginTransaction();
                for (int i = 0; i < gvCheckIn.Rows.Count; i++)
                {
                    // The amount is summed separately for each table, so it restarts at zero
                    // before each grid row.
                    sumShould = 0;

                    // Every grid row's TableID is appended, checked or not, so the ticket title
                    // lists all tables of the booking. For example, rows A01 and A02 give
                    // "A01,A02,".
                    tableIDs += gvCheckIn.Rows[i].Cells["TableID"].Value.ToString() + ",";

                    // Only rows whose CHK value has the text "1" are opened. The other rows only
                    // add their TableID to the ticket title.
                    if (gvCheckIn.Rows[i].Cells["CHK"].Value.ToString() == "1")
                    {
                        checkInFlag = 1;

                        #region 

                        // Later steps change entries by position: [0] InputID, [6] StrWorkTime,
                        // [10] StrOrderID (left null here), [11] GroupID. Inserting or removing
                        // entries shifts these indexes. InputID takes the sequence from the last
                        // issued ID plus one, after today's date. For example, if the last ID ends
                        // in 0007, this one ends in 0008.
                        SQLiteParameter[] parm = {  
                                                    new SQLiteParameter("@InputID",now.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(inputID.Substring(8,4)) + 1).ToString("0000")),//InputID
                                                    new SQLiteParameter("@CheckInFlag", "1"),//CheckInFlag
                                                    new SQLiteParameter("@TableID", gvCheckIn.Rows[i].Cells["TableID"].Value.ToString()),//TableID
                                                    new SQLiteParameter("@GuestCount",txtMan.Text.Trim() == "" ? "0" : txtMan.Text),//GuestCount
                                                    new SQLiteParameter("@GuestName",txtName.Text),//GuestName
                                                    new SQLiteParameter("@StrTime",now.ToString ("yyyy-MM-dd HH:mm:ss")),//StrTime
                                                    new SQLiteParameter("@StrWorkTime",now.ToString("yyyyMMdd")),//StrWorkTime
                                                    new SQLiteParameter("@StrUserID",ParamInfo.USER_ID),//StrUserID
                                                    new SQLiteParameter("@StrPlaceID",ParamInfo.PLACE_ID),//StrPlaceID
                                                    new SQLiteParameter("@StrCounterID",ParamInfo.COUNTER_ID),//StrCounterID
                                                    null,//StrOrderID
                                                    new SQLiteParameter("@GroupID",""),//GroupID
                                                    new SQLiteParameter("@ConsumPrice","0"),//ConsumPrice
                                                    new SQLiteParameter("@BaseConsume","0"),//BaseConsume
                                                    new SQLiteParameter("@Service","0"),//Service
                                                    new SQLiteParameter("@Rate","0"),//Rate
                                                    new SQLiteParameter("@SumShould","0"),//SumShould
                                                    new SQLiteParameter("@CardDisCount","0"),//CardDisCount
                                                    new SQLiteParameter("@DisCountType",""),//DisCountType
                                                    new SQLiteParameter("@DisCountCard",""),//DisCountCard
                                                    new SQLiteParameter("@PointCard",""),//PointCard
                                                    new SQLiteParameter("@PointNum","0"),//PointNum
                                                    new SQLiteParameter("@SuiyiDisCount","0"),//SuiyiDisCount
                                                    new SQLiteParameter("@DJDisCount","0"),//DJDisCount
                                                    new SQLiteParameter("@ReceivedCard","0"),//ReceivedCard "
                                                    new SQLiteParameter("@MenberID",""),//MenberID
                                                    new SQLiteParameter("@CardID",""),//CardID
                                                    new SQLiteParameter("@ReceivedTicket","0"),//ReceivedTicket
                                                    new SQLiteParameter("@ReceivedIC","0"),//ReceivedIC
                                                    new SQLiteParameter("@ICCardNO",""),//ICCardNO
                                                    new SQLiteParameter("@ReceivedCredit","0"),//ReceivedCredit
                                                    new SQLiteParameter("@CompanyID",""),//CompanyID
                                                    new SQLiteParameter("@IsSettle","0"),//IsSettle
                                                    new SQLiteParameter("@SettleType","0"),//SettleType
                                                    new SQLiteParameter("@ReceivedCash","0"),//ReceivedCash
                                                    new SQLiteParameter("@SumCost","0"),//SumCost
                                                    new SQLiteParameter("@MPrice","0"),//MPrice
                                                    new SQLiteParameter("@Memos",""),//Memos
                                                    new SQLiteParameter("@EndTime",now.ToString("yyyy-MM-dd HH:mm:ss")),//EndTime
                                                    new SQLiteParameter("@EndWorkTime",""),//EndWorkTime
                                                    new SQLiteParameter("@EndUserID",""),//EndUserID
                                                    new SQLiteParameter("@EndPlaceID",""),//EndPlaceID
                                                    new SQLiteParameter("@EndCounterID","0"),//EndCounterID
                                                    new SQLiteParameter("@EndOrderID","0"),//EndOrderID
                                                    new SQLiteParameter("Invoice","0")//Invoice

                                                 };

                        // Keeps the new ID so that the next checked table counts on from it.
                        inputID = parm[0].Value.ToString();

                        // The first checked table's InputID becomes the group ID for every table
                        // opened in this click. For example, tables given 0008 and 0009 both carry
                        // group 0008.
                        if (groupID.Trim() == "")
                        {
                            groupID = inputID;
                        }
                        parm[11].Value = groupID;

                        //StrWorkTime: read the min start time from TBOrderList.
                        //If the now time is less than the min start time, the work day is yesterday, else today.
                        sql_ = "SELECT MIN(StartTime) FROM TBOrderList";

                        // MIN(StartTime) is the earliest shift start as HHmm text. For example,
                        // "0600" with the time now 05:30 compares 530 < 600, so the work day is
                        // set to yesterday's date. At 06:00 or later it is today's date.
                        string minStartTime = SqlHelper.ExecuteScalar(CommandType.Text, sql_).ToString();

                        if (minStartTime.Trim() == "")
                        {
                            parm[6].Value = now.ToString("yyyyMMdd");//WorkTime
                        }
                        else
                        {
                            if (Convert.ToInt32(now.ToString("HHmm")) < Convert.ToInt32(minStartTime))
                            {
                                parm[6].Value = now.AddDays(-1).ToString("yyyyMMdd");
                            }
                            else
                            {
                                parm[6].Value = now.ToString("yyyyMMdd");
                            }
                        }


                        sql_ = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        DataTable dtOrder = SqlHelper.ExecuteTables(CommandType.Text, sql_);

                        // With no shift rows the order ID defaults to "1". With exactly one row,
                        // that shift is used at any hour.
                        if (dtOrder.Rows.Count == 0)
                        {
                            parm[10] = new SQLiteParameter("@StrOrderID", "1");
                        }
                        else if (dtOrder.Rows.Count == 1)
                        {
                            parm[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            // Shifts are sorted by start time. A shift matches when today's start
                            // time is at or before now and now is before the next shift's start
                            // time on the following day. The last shift wraps to the first shift's
                            // start time tomorrow and also takes times before the first shift's
                            // start today.
                            for (int j = 0; j < dtOrder.Rows.Count; j++)
                            {
                                // Every matching shift overwrites parm[10], so the last match
                                // wins. Take shifts starting 0600 and 1400. At 15:00 both tests
                                // pass and the 1400 shift is kept. At 10:00 only the first passes.
                                // At 05:00 only the last shift's early-morning test passes.
                                if (j == dtOrder.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(now.ToString("yyyy-MM-dd ") + dtOrder.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":"
                                        + dtOrder.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= now &&
                                        now < Convert.ToDateTime(now.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":"
                                        + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00") ||
                                        now < Convert.ToDateTime(now.ToString("yyyy-MM-dd ") + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":"
                                        + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        parm[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(now.ToString("yyyy-MM-dd ") + dtOrder.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":"
                                        + dtOrder.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= now &&
                                        now < Convert.ToDateTime(now.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":"
                                        + dtOrder.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        parm[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[j]["OrderID"].ToString());
                                    }
                                }


                            }
                        }

                        // Inserts the TBCheckIn row. Its GroupID, work day and order ID have all
                        // been adjusted above.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), parm);

                        #region BookingMenu
                        for (int j = 0; j < dtMenuID.Rows.Count; j++)
                        {
                            // Reads price, rate, place, combo and stock flags, unit and class for
                            // one booked item. LANGUAGE_FLAG picks the language of the menu and
                            // unit names.
                            sql_ = "SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName" +
                                ",SPrice,CPrice,MPrice,Rate,PlaceID,IsCompo,IsStock,UnitID,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " UnitName FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitName, ClassID" +
                                " FROM TBMenuList WHERE MenuID=@MenuID";

                            // Rows[0] assumes every booked MenuID still exists in TBMenuList; if
                            // it does not, the indexer throws, the click's writes are rolled back
                            // and the catch shows the message.
                            DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql_,
                                new SQLiteParameter[] { new SQLiteParameter("@MenuID", dtMenuID.Rows[j]["MenuID"].ToString()) });

                            string placeID = "";
                            // PlaceID may hold a comma-separated list. With more than one entry,
                            // the current ParamInfo.PLACE_ID is used; otherwise the single entry
                            // is used. For example, "3,5" gives PLACE_ID and "3" gives "3".
                            string[] placeIDs = dt1.Rows[0]["PlaceID"].ToString().Split(',');
                            if (placeIDs.Length > 1)
                            {
                                placeID = ParamInfo.PLACE_ID;
                            }
                            else
                            {
                                placeID = placeIDs[0];
                            }

                            // Each booked item becomes one TBConsumList row under this table's
                            // InputID. OrderNo numbers the items 1, 2, 3 in booking order, and the
                            // price fields are copied from TBMenuList at this moment.
                            SQLiteParameter[] parm1 = {new SQLiteParameter("@InputID",inputID),
                                                new SQLiteParameter("@OrderNo", j + 1),//OrderNo
                                                new SQLiteParameter("@MenuID", dtMenuID.Rows[j]["MenuID"].ToString()),//MenuID
                                                new SQLiteParameter("@SPrice", dt1.Rows[0]["SPrice"].ToString()),//SPrice
                                                new SQLiteParameter("@CPrice", dt1.Rows[0]["CPrice"].ToString()),//CPrice
                                                new SQLiteParameter("@MPrice", dt1.Rows[0]["MPrice"].ToString()),//MPrice
                                                new SQLiteParameter("@Rate",dt1.Rows[0]["Rate"].ToString()),//Rate
                                                new SQLiteParameter("@BuyTime",now.ToString("yyyy-MM-dd HH:mm:ss")),//BuyTime
                                                new SQLiteParameter("@BuyFlag","1"),//BuyFlag
                                                new SQLiteParameter("@TargetID",""),//TargetID
                                                new SQLiteParameter("@BuyType","0"),//BuyType
                                                new SQLiteParameter("@Counts",dtMenuID.Rows[j]["Counts"].ToString()),//Counts
                                                new SQLiteParameter("@CountFlag","1"),//CountFlag
                                                new SQLiteParameter("@States","1"),//States
                                                new SQLiteParameter("@InUser",ParamInfo.USER_ID),//InUser
                                                new SQLiteParameter("@TerminalID","0"),//TerminalID
                                                new SQLiteParameter("@Memos",""),//Memos
                                                new SQLiteParameter("@PlaceID",placeID), //PlaceID
                                                new SQLiteParameter("@MenuType",dt1.Rows[0]["IsCompo"].ToString() == "1" ? "1" : "0"), //MenuType
                                                new SQLiteParameter("@UnitID",dt1.Rows[0]["UnitID"].ToString()), //UnitID
                                                new SQLiteParameter("@ClassID",dt1.Rows[0]["ClassID"].ToString()) //ClassID
                                             };

                            // The column list and the VALUES list must stay in the same order, and
                            // each @name must match an entry in parm1.
                            sql_ = "INSERT INTO TBConsumList ";
                            sql_ += "(InputID,";
                            sql_ += "OrderNo,";
                            sql_ += "MenuID,";
                            sql_ += "SPrice,";
                            sql_ += "CPrice,";
                            sql_ += "MPrice,";
                            sql_ += "Rate,";
                            sql_ += "BuyTime,";
                            sql_ += "BuyFlag,";
                            sql_ += "TargetID,";
                            sql_ += "BuyType,";
                            sql_ += "Counts,";
                            sql_ += "CountFlag,";
                            sql_ += "States,";
                            sql_ += "InUser,";
                            sql_ += "TerminalID,";
                            sql_ += "Memos,";
                            sql_ += "PlaceID,";
                            sql_ += "MenuType,";
                            sql_ += "UnitID,";
                            sql_ += "ClassID)";
                            sql_ += "VALUES";
                            sql_ += "(@InputID,";
                            sql_ += "@OrderNo,";
                            sql_ += "@MenuID,";
                            sql_ += "@SPrice,";
                            sql_ += "@CPrice,";
                            sql_ += "@MPrice,";
                            sql_ += "@Rate,";
                            sql_ += "@BuyTime,";
                            sql_ += "@BuyFlag,";
                            sql_ += "@TargetID,";
                            sql_ += "@BuyType,";
                            sql_ += "@Counts,";
                            sql_ += "@CountFlag,";
                            sql_ += "@States,";
                            sql_ += "@InUser,";
                            sql_ += "@TerminalID,";
                            sql_ += "@Memos,";
                            sql_ += "@PlaceID,";
                            sql_ += "@MenuType,";
                            sql_ += "@UnitID,";
                            sql_ += "@ClassID)";


                            SqlHelper.ExecuteNonQuery(CommandType.Text,sql_, parm1);

                            //Get print msg
                            if (inputID == groupID)
                            {
                                // Print rows are added only while handling the first checked
                                // table, whose InputID equals the group ID. The booked items are
                                // therefore printed once, even when several tables are opened.
                                DataRow drPrintMsg = dtPrintMsg.NewRow();
                                drPrintMsg["PlaceID"] = placeID;
                                drPrintMsg["MenuName"] = dt1.Rows[0]["MenuName"].ToString();
                                drPrintMsg["UnitName"] = dt1.Rows[0]["UnitName"].ToString();
                                drPrintMsg["Counts"] = dtMenuID.Rows[j]["Counts"].ToString();
                                drPrintMsg["Remark"] = dtMenuID.Rows[j]["Remark"].ToString();
                                dtPrintMsg.Rows.Add(drPrintMsg);
                            }

                            //Query the compose.
                            if (dt1.Rows[0]["IsCompo"].ToString() == "1")
                            {
                                // This holds the place of the component handled most recently. It
                                // is set for each component before its print row and stock are
                                // handled.
                                string ReplacePlaceID = "";

                                // Lists the component items of a combo item, with their quantity
                                // per combo, place, stock flag and names. Unlike the item query
                                // above, this one always reads MenuName0 and UnitName0.
                                sql_ = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName " +
                                    "FROM TBMenuCompose A " +
                                    "INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID " +
                                    "INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  " +
                                    "WHERE A.MenuID=@MenuID";

                                DataTable dtCompose = SqlHelper.ExecuteTables(CommandType.Text, sql_,
                                    new SQLiteParameter[] { new SQLiteParameter("@MenuID", dtMenuID.Rows[j]["MenuID"].ToString()) });

                                for (int composeIndex = 0; composeIndex < dtCompose.Rows.Count; composeIndex++)
                                {
                                    // The component's own place list decides where its stock is
                                    // deducted, by the same one-or-many rule used for the item's
                                    // PlaceID. The branch below assigns the same value again.
                                    ReplacePlaceID = dtCompose.Rows[composeIndex]["PlaceID"].ToString().Split(',').Length > 1
                                        ? ParamInfo.PLACE_ID : dtCompose.Rows[composeIndex]["PlaceID"].ToString().Split(',')[0];
                                    if (inputID == groupID)
                                    {
                                        DataRow drPrintMsg = dtPrintMsg.NewRow();
                                        if (dtCompose.Rows[composeIndex]["PlaceID"].ToString().Split(',').Length > 1)
                                        {
                                            drPrintMsg["PlaceID"] = ParamInfo.PLACE_ID;
                                            ReplacePlaceID = ParamInfo.PLACE_ID;
                                        }
                                        else
                                        {
                                            drPrintMsg["PlaceID"] = dtCompose.Rows[composeIndex]["PlaceID"].ToString().Split(',')[0];
                                            ReplacePlaceID = dtCompose.Rows[composeIndex]["PlaceID"].ToString().Split(',')[0];
                                        }

                                        drPrintMsg["MenuName"] = dtCompose.Rows[composeIndex]["MenuName"].ToString();
                                        drPrintMsg["UnitName"] = dtCompose.Rows[composeIndex]["UnitName"].ToString();
                                        // A component's count is its quantity per combo times the
                                        // booked count. For example, 2 per combo × 3 booked prints
                                        // 6 and deducts 6.
                                        drPrintMsg["Counts"] =
                                            Convert.ToDecimal(dtCompose.Rows[composeIndex]["Nums"].ToString()) * Convert.ToDecimal(dtMenuID.Rows[j]["Counts"].ToString());
                                        drPrintMsg["Remark"] = dtMenuID.Rows[j]["Remark"].ToString();
                                        dtPrintMsg.Rows.Add(drPrintMsg);
                                    }


                                    // Only the components go to SetStockInfo, not the combo item
                                    // itself. The last argument tells it whether to deduct the
                                    // component's own stock before handling the component's linked
                                    // goods.
                                    if (dtCompose.Rows[composeIndex]["IsStock"].ToString() == "1")
                                    {
                                        SetStockInfo(dtCompose.Rows[composeIndex]["SubMenuID"].ToString(),
                                            Convert.ToDecimal(dtCompose.Rows[composeIndex]["Nums"].ToString()) * Convert.ToDecimal(dtMenuID.Rows[j]["Counts"].ToString()), 1, 1,
                                            ReplacePlaceID);
                                    }
                                    else
                                    {
                                        SetStockInfo(dtCompose.Rows[composeIndex]["SubMenuID"].ToString(),
                                            Convert.ToDecimal(dtCompose.Rows[composeIndex]["Nums"].ToString()) * Convert.ToDecimal(dtMenuID.Rows[j]["Counts"].ToString()),
                                            1, 0, ReplacePlaceID);
                                    }
                                }
                            }
                            else
                            {
                                // A plain item is deducted as itself at its resolved place.
                                // SetStockInfo also handles its linked goods whatever IsStock is.
                                if (dt1.Rows[0]["IsStock"].ToString() == "1")
                                {
                                    SetStockInfo(dtMenuID.Rows[j]["MenuID"].ToString(), Convert.ToDecimal(dtMenuID.Rows[j]["Counts"].ToString()), 1, 1, placeID);
                                }
                                else
                                {
                                    SetStockInfo(dtMenuID.Rows[j]["MenuID"].ToString(), Convert.ToDecimal(dtMenuID.Rows[j]["Counts"].ToString()), 1, 0, placeID);
                                }
                            }

                            // The table's amount is SPrice × Counts summed over the booked items;
                            // combo components add nothing. For example, 12.5 × 2 + 8 × 1 gives
                            // 33, stored as "33.00".
                            sumShould += Convert.ToDecimal(dt1.Rows[0]["SPrice"].ToString()) * Convert.ToDecimal(dtMenuID.Rows[j]["Counts"].ToString());
                        }
                        #endregion

                        //Update TBBookingMain
                        SQLiteParameter[] parm2 = {
                                                      new SQLiteParameter("@bookingID",btnOK.Tag.ToString()),
                                                      new SQLiteParameter("@EndTime", now.ToString("yyyy-MM-dd HH:mm:ss")),
                                                      new SQLiteParameter("@BookingFlag", "2")
                                                  };

                        // Runs once per checked table with the same values, so the booking ends up
                        // with this EndTime and BookingFlag 2 whether one table or several were
                        // opened.
                        sql_ = " UPDATE TBBookingMain SET EndTime=@EndTime,BookingFlag=@BookingFlag WHERE BookingID=@bookingID";

                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, parm2);

                        //Update TBTableList
                        SQLiteParameter[] parm3 = {
                                                    new SQLiteParameter("@TableID",gvCheckIn.Rows[i].Cells["TableID"].Value.ToString()),
                                                    new SQLiteParameter("@TableState", 2),
                                                    new SQLiteParameter("@InputID", inputID),
                                                    new SQLiteParameter("@Amount", sumShould.ToString("0.00")),
                                                    new SQLiteParameter("Deposit",gvCheckIn.Rows[i].Cells["Deposit"].Value.ToString()),
                                                    new SQLiteParameter("@CheckInTime",now.ToString("yyyy-MM-dd HH:mm:ss")),
                                                    new SQLiteParameter("@UserID",gvCheckIn.Rows[i].Cells["Waiter"].Value.ToString()),
                                                    new SQLiteParameter("@BookingID","")
                                                  };

                        // Sets the table to state 2 under its new InputID, amount, the grid's
                        // deposit and waiter, and check-in time. BookingID is cleared to empty.
                        sql_ = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,Deposit=@Deposit,CheckInTime=@CheckInTime,UserID=@UserID,BookingID=@BookingID WHERE TableID=@TableID";

                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, parm3);

                        #endregion
                    }
                }
                // The transaction ends with true before printing. The later PrintTag call runs
                // outside it, so a printing error does not undo the check-in writes. Such an error
                // jumps to the catch below, which skips setting DialogResult and closing, and the
                // form stays open.
                SqlHelper.EndTransaction(true);

                //Print
                PrintTag(dtPrintMsg, tableIDs, dtPlace);

                // No means nothing was checked, so no check-in row was written in this click.
                if (checkInFlag == 0)
                {
                    DialogResult = DialogResult.No;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
                this.Close();

            }
            catch (Exception ex)
            {
                // Any exception from the queries, the conversions or printing is shown as a
                // message, and the form stays open.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // EndTransaction(false) runs on every path, including after the
                // EndTransaction(true) call above.
                SqlHelper.EndTransaction(false);
            }
        }

        /// <summary>
        /// Builds and sends order tickets place by place. Each place in dtPlace gets the dtConsum
        /// rows whose PlaceID equals its own. Print0 decides that place's local printer and Print1
        /// its send printer, and the ParamInfo print type and copy settings decide how the tickets
        /// are split and repeated.
        /// </summary>
        private void PrintTag(DataTable dtConsum,string tableIDs,DataTable dtPlace)
        {
            DsReport.AddConsumDataTable tableAddConsum = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable tableAddConsum_Stock = new DsReport.AddConsumDataTable();
            DataRow[] drs;
            DataRow dr;

            string printLocal = "";
            string printServer = "";

            try
            {
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    // Created fresh for each place, so lines for one place never reach another
                    // place's ticket.
                    tableAddConsum = new DsReport.AddConsumDataTable();

                    // Matches on the exact PlaceID text. Print rows built with a resolved single
                    // place or PLACE_ID only match a place whose stored PlaceID is the same text.
                    drs = dtConsum.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");
                    for (int j = 0; j < drs.Length; j++)
                    {
                        dr = tableAddConsum.NewRow();
                        dr["NM"] = drs[j]["MenuName"].ToString();
                        // The count is printed with no decimals, followed by "/" and the unit
                        // name. For example, "2.00" and unit "份" print as "2/份".
                        dr["NUM"] = Convert.ToDecimal(drs[j]["Counts"].ToString()).ToString("0") + "/" + drs[j]["UnitName"].ToString();
                        dr["MSG"] = drs[j]["Remark"].ToString();
                        tableAddConsum.Rows.Add(dr);
                    }

                    if (drs.Length > 0)
                    {
                        // A place whose own PlaceID contains a comma gets "" for both targets, so
                        // both prints below run with an empty target.
                        if (dtPlace.Rows[i]["PlaceID"].ToString().IndexOf(',')>-1)
                        {
                            printLocal = "";
                            printServer = "";
                        }
                        else
                        {
                            // Print0 decoding: empty text or the no-print text suppresses the
                            // print; the local-print text becomes "", and any other value is
                            // passed through as the target printer.
                            if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "")
                            {
                                printLocal = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "不打印")
                            {
                                printLocal = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "本地打印")
                            {
                                printLocal = "";
                            }
                            else
                            {
                                printLocal = dtPlace.Rows[i]["Print0"].ToString().Trim();
                            }

                            // Print1 is decoded by the same rules as Print0, giving the send
                            // target.
                            if (dtPlace.Rows[i]["Print1"].ToString().Trim() == "")
                            {
                                printServer = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print1"].ToString().Trim() == "不打印")
                            {
                                printServer = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print1"].ToString().Trim() == "本地打印")
                            {
                                printServer = "";
                            }
                            else
                            {
                                printServer = dtPlace.Rows[i]["Print1"].ToString().Trim();
                            }
                        }

                        
                        //Local print
                        if (printLocal != "不打印")
                        {

                            // PRINTTYPE1 "0" prints the place's whole ticket PRINTPAGE1 times. Any
                            // other value prints one single-line ticket per item, each PRINTPAGE1
                            // times. For example, 3 lines and 2 copies give 2 tickets of 3 lines,
                            // or 6 tickets of 1 line.
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int j = 0; j < Convert.ToInt32(ParamInfo.PRINTPAGE1); j++)
                                {
                                    PrintAddConsmumTag("点菜单 (" + tableIDs + ")", "预订餐台起菜", "",
                                    printLocal, tableAddConsum);
                                }
                            }
                            else
                            {
                                for (int j = 0; j < tableAddConsum.Rows.Count; j++)
                                {
                                    // Each single-line ticket copies one row column by column into
                                    // a new table of the same type.
                                    tableAddConsum_Stock = new DsReport.AddConsumDataTable();
                                    dr = tableAddConsum_Stock.NewRow();
                                    for (int n = 0; n < tableAddConsum.Columns.Count; n++)
                                    {
                                        dr[n] = tableAddConsum.Rows[j][n];
                                    }
                                    tableAddConsum_Stock.Rows.Add(dr);

                                    for (int m = 0; m < Convert.ToInt32(ParamInfo.PRINTPAGE1); m++)
                                    {
                                        PrintAddConsmumTag("点菜单 (" + tableIDs + ")", "预订餐台起菜", "",
                                        printLocal, tableAddConsum_Stock);
                                    }
                                }
                            }
                        }

                        //Server print
                        if (printServer != "不打印")
                        {
                            // The send printer follows the same pattern: PRINTTYPE2 picks whole or
                            // per-line tickets, and ISPRINTSEND gives the copy count.
                            if (ParamInfo.PRINTTYPE2 == "0")
                            {
                                for (int j = 0; j < Convert.ToInt32(ParamInfo.ISPRINTSEND); j++)
                                {
                                    PrintAddConsmumTag("点菜单 (" + tableIDs + ")", "预订餐台起菜", "",
                                    printServer, tableAddConsum);
                                }
                            }
                            else
                            {
                                for (int j = 0; j < tableAddConsum.Rows.Count; j++)
                                {
                                    tableAddConsum_Stock = new DsReport.AddConsumDataTable();
                                    dr = tableAddConsum_Stock.NewRow();
                                    for (int n = 0; n < tableAddConsum.Columns.Count; n++)
                                    {
                                        dr[n] = tableAddConsum.Rows[j][n];
                                    }
                                    tableAddConsum_Stock.Rows.Add(dr);

                                    for (int m = 0; m < Convert.ToInt32(ParamInfo.ISPRINTSEND); m++)
                                    {
                                        PrintAddConsmumTag("点菜单 (" + tableIDs + ")", "预订餐台起菜", "",
                                            printServer, tableAddConsum_Stock);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Print errors are passed on to btnOK_Click's catch, after the transaction has
                // already ended.
                throw ex;
            }
        }

        /// <summary>
        /// Deducts count × flag of a menu item from TBPlaceGoods at placeId when isStock is 1. It
        /// then always deducts each linked goods row from TBMenuGoods that has IsStock 1, at that
        /// goods row's own place. Every caller in this form passes flag 1. Exceptions are shown
        /// here and never reach btnOK_Click's catch, so the click goes on with its next steps.
        /// </summary>
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            try
            {
                SQLiteParameter[] parm;

                if (isStock == 1)
                {
                    parm = new SQLiteParameter[] 
                { 
                    new SQLiteParameter("@PlaceID", placeId),
                    new SQLiteParameter("@MenuID", menuID),
                    new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"))
                };

                    // The amount is subtracted from the current stock in SQL, as a two-decimal
                    // text value. A missing PlaceID and MenuID pair updates no row.
                    sql_ = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, parm);
                }

                // Each linked goods row brings its quantity per item and, via subqueries on
                // TBMenuList, its own stock flag and place list.
                sql_ = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID=@MenuID";


                DataTable dtGoods = SqlHelper.ExecuteTables(CommandType.Text, sql_,
                    new SQLiteParameter[] { new SQLiteParameter("@MenuID", menuID) });


                for (int i = 0; i < dtGoods.Rows.Count; i++)
                {
                    if (dtGoods.Rows[i]["IsStock"].ToString() == "1")
                    {
                        // Overwrites the placeId parameter, so goods use their own place, resolved
                        // by the same one-or-many rule, not the caller's place.
                        if (dtGoods.Rows[i]["PlaceID"].ToString().Split(',').Length > 1)
                        {
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = dtGoods.Rows[i]["PlaceID"].ToString().Split(',')[0];
                        }

                        // A goods row deducts Nums × count × flag. For example, 0.5 per item with
                        // a count of 2 subtracts "1.00".
                        parm = new SQLiteParameter[] 
                    { 
                        new SQLiteParameter("@PlaceID", placeId),
                        new SQLiteParameter("@MenuID", dtGoods.Rows[i]["GoodsID"].ToString()),
                        new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dtGoods.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"))
                    };

                        sql_ = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";

                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, parm);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure only shows a message, and stock rows already updated by this call stay
                // changed within the open transaction.
                MessageBox.Show(ex.Message);
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds designer components; Dispose releases them along with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ImageButton btnCancel;
        private ImageButton btnOK;
        private System.Windows.Forms.DataGridView gvCheckIn;
        private System.Windows.Forms.Label txtTel;
        private System.Windows.Forms.Label lbTel;
        private System.Windows.Forms.Label txtName;
        private System.Windows.Forms.Label lbName;
        /// <summary>
        /// Grid columns bind by DataPropertyName to the columns of the Load query: CHK, TableID,
        /// AreaName, BaseConsume, Service, Waiter and Deposit. AutoCol has no binding and fills the
        /// leftover width.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn CHK;
        private System.Windows.Forms.DataGridViewTextBoxColumn TableID;
        private System.Windows.Forms.DataGridViewTextBoxColumn AreaName;
        private System.Windows.Forms.DataGridViewTextBoxColumn BaseConsume;
        private System.Windows.Forms.DataGridViewTextBoxColumn Service;
        private System.Windows.Forms.DataGridViewComboBoxColumn Waiter;
        private System.Windows.Forms.DataGridViewTextBoxColumn Deposit;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCol;
        private System.Windows.Forms.Label txtMan;
        private System.Windows.Forms.Label lbMan;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Disposes the designer components when disposing is true, then lets the base form release
        /// the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The grid disallows adding and deleting rows and edits cells on
        /// entry, so the user can only toggle CHK and choose a waiter; the other bound columns are
        /// read-only. btnOK is wired to btnOK_Click, and the form's Load and Activated events are
        /// wired last.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CheckInBT));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.btnCancel = new ImageButton();
            this.btnOK = new ImageButton();
            this.gvCheckIn = new System.Windows.Forms.DataGridView();
            this.CHK = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.TableID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AreaName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BaseConsume = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Service = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Waiter = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Deposit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtTel = new System.Windows.Forms.Label();
            this.lbTel = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.txtMan = new System.Windows.Forms.Label();
            this.lbMan = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gvCheckIn)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Transparent;
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatAppearance.BorderSize = 0;
            this.btnCancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.ForeColor = System.Drawing.Color.White;
            this.btnCancel.Location = new System.Drawing.Point(454, 296);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 29);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "取消(Esc)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.Color.White;
            this.btnOK.Location = new System.Drawing.Point(337, 296);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(95, 29);
            this.btnOK.TabIndex = 20;
            this.btnOK.Text = "确定(F5)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gvCheckIn
            // 
            this.gvCheckIn.AllowUserToAddRows = false;
            this.gvCheckIn.AllowUserToDeleteRows = false;
            this.gvCheckIn.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvCheckIn.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvCheckIn.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvCheckIn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvCheckIn.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CHK,
            this.TableID,
            this.AreaName,
            this.BaseConsume,
            this.Service,
            this.Waiter,
            this.Deposit,
            this.AutoCol});
            this.gvCheckIn.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.gvCheckIn.EnableHeadersVisualStyles = false;
            this.gvCheckIn.Location = new System.Drawing.Point(2, 48);
            this.gvCheckIn.MultiSelect = false;
            this.gvCheckIn.Name = "gvCheckIn";
            this.gvCheckIn.RowHeadersVisible = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gvCheckIn.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gvCheckIn.RowTemplate.Height = 23;
            this.gvCheckIn.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvCheckIn.Size = new System.Drawing.Size(588, 235);
            this.gvCheckIn.TabIndex = 22;
            // 
            // CHK
            // 
            this.CHK.DataPropertyName = "CHK";
            this.CHK.HeaderText = "选择";
            this.CHK.Name = "CHK";
            this.CHK.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.CHK.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.CHK.Width = 40;
            // 
            // TableID
            // 
            this.TableID.DataPropertyName = "TableID";
            this.TableID.HeaderText = "餐台号";
            this.TableID.Name = "TableID";
            this.TableID.ReadOnly = true;
            this.TableID.Width = 80;
            // 
            // AreaName
            // 
            this.AreaName.DataPropertyName = "AreaName";
            this.AreaName.HeaderText = "区域";
            this.AreaName.Name = "AreaName";
            this.AreaName.ReadOnly = true;
            // 
            // BaseConsume
            // 
            this.BaseConsume.DataPropertyName = "BaseConsume";
            this.BaseConsume.HeaderText = "最低消费";
            this.BaseConsume.Name = "BaseConsume";
            this.BaseConsume.ReadOnly = true;
            this.BaseConsume.Width = 80;
            // 
            // Service
            // 
            this.Service.DataPropertyName = "Service";
            this.Service.HeaderText = "服务费";
            this.Service.Name = "Service";
            this.Service.ReadOnly = true;
            this.Service.Width = 80;
            // 
            // Waiter
            // 
            this.Waiter.DataPropertyName = "Waiter";
            this.Waiter.HeaderText = "服务生";
            this.Waiter.Name = "Waiter";
            this.Waiter.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Waiter.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Deposit
            // 
            this.Deposit.DataPropertyName = "Deposit";
            this.Deposit.HeaderText = "预订押金";
            this.Deposit.Name = "Deposit";
            this.Deposit.ReadOnly = true;
            this.Deposit.Width = 80;
            // 
            // AutoCol
            // 
            this.AutoCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AutoCol.HeaderText = "";
            this.AutoCol.Name = "AutoCol";
            // 
            // txtTel
            // 
            this.txtTel.AutoSize = true;
            this.txtTel.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtTel.ForeColor = System.Drawing.Color.Teal;
            this.txtTel.Location = new System.Drawing.Point(301, 18);
            this.txtTel.Name = "txtTel";
            this.txtTel.Size = new System.Drawing.Size(67, 14);
            this.txtTel.TabIndex = 26;
            this.txtTel.Text = "一楼大厅";
            // 
            // lbTel
            // 
            this.lbTel.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbTel.Location = new System.Drawing.Point(193, 14);
            this.lbTel.Name = "lbTel";
            this.lbTel.Size = new System.Drawing.Size(102, 23);
            this.lbTel.TabIndex = 25;
            this.lbTel.Text = "联系电话:";
            this.lbTel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName
            // 
            this.txtName.AutoSize = true;
            this.txtName.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtName.ForeColor = System.Drawing.Color.Teal;
            this.txtName.Location = new System.Drawing.Point(123, 18);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(39, 14);
            this.txtName.TabIndex = 24;
            this.txtName.Text = "1001";
            // 
            // lbName
            // 
            this.lbName.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbName.Location = new System.Drawing.Point(4, 14);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(113, 23);
            this.lbName.TabIndex = 23;
            this.lbName.Text = "宾客名称:";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMan
            // 
            this.txtMan.AutoSize = true;
            this.txtMan.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtMan.ForeColor = System.Drawing.Color.Teal;
            this.txtMan.Location = new System.Drawing.Point(494, 18);
            this.txtMan.Name = "txtMan";
            this.txtMan.Size = new System.Drawing.Size(67, 14);
            this.txtMan.TabIndex = 28;
            this.txtMan.Text = "一楼大厅";
            // 
            // lbMan
            // 
            this.lbMan.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMan.Location = new System.Drawing.Point(409, 14);
            this.lbMan.Name = "lbMan";
            this.lbMan.Size = new System.Drawing.Size(79, 23);
            this.lbMan.TabIndex = 27;
            this.lbMan.Text = "人数:";
            this.lbMan.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("SimSun", 12F);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(12, 304);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(312, 16);
            this.label1.TabIndex = 29;
            this.label1.Text = "如不是预定开台，请取消选择项后进行操作";
            // 
            // CheckInBT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 337);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMan);
            this.Controls.Add(this.lbMan);
            this.Controls.Add(this.txtTel);
            this.Controls.Add(this.lbTel);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.gvCheckIn);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Name = "CheckInBT";
            this.Text = "预约开单";
            this.Load += new System.EventHandler(this.CheckInBT_Load);
            this.Activated += new System.EventHandler(this.CheckInBT_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.gvCheckIn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
