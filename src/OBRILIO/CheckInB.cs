/*
 * Opens the tables of one booking as a single group check-in. On load it finds the booking linked
 * to the given table, shows the guest details, and lists every table of that booking in TableState
 * 3, each with a waiter picker. On OK, each checked row gets a new TBCheckIn record and its own
 * copy of every booked dish in TBConsumList, and stock is deducted through SetStockInfo. Each
 * InputID is a date prefix plus a running four-digit suffix, and the first one becomes the GroupID
 * shared by all tables. The table then moves to state 2 and the booking gets flag 2, all between
 * SqlHelper.BeginTransaction and EndTransaction, after which PrintTag sends tickets grouped by
 * consuming place. The booking ID travels from the load handler to the click handler in btnOK.Tag,
 * and sqlstr_ is a shared scratch string that each method reassigns before each query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckInB : BaseForm
    {
        /// <summary>
        /// Supplies GetServerTime to btnOK_Click, which reads it once before the loop, so every
        /// InputID prefix, timestamp and business date written in one click comes from the same
        /// reading.
        /// </summary>
        GlovalFunction DateTimeClass = new GlovalFunction();
        /// <summary>
        /// Scratch SQL text shared by every method; SetStockInfo reassigns it in the middle of
        /// btnOK_Click's loop, so each query assigns it afresh right before running and nothing
        /// relies on an earlier value.
        /// </summary>
        string sqlstr_ = "";
        /// <summary>
        /// The TableID passed in by the caller; only the load handler reads it, to find the booking
        /// attached to that table.
        /// </summary>
        private string id_ = "";

        public CheckInB(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        private void CheckInB_Activated(object sender, EventArgs e)
        {
            // Registers F5 as hotkey id 100 on this form's window handle each time the form is
            // activated, matching the F5 in the OK button's caption.
            HotKey.RegisterHotKey(Handle, 100, HotKey.KeyModifiers.None, Keys.F5);
        }

        private void CheckInB_Load(object sender, EventArgs e)
        {
            try
            {

                // Waiter choices are users with UseYN=0 whose BusinessRange is 0, 4 or 6; the name
                // column is chosen by appending ParamInfo.LANGUAGE_FLAG and aliased back to
                // UserName, so DisplayMember works in every language.
                sqlstr_ = @"SELECT UserName" + ParamInfo.LANGUAGE_FLAG + @" UserName,UserID FROM TBUserInfo WHERE UseYN=0 AND (BusinessRange=0 OR BusinessRange=4 OR BusinessRange=6)";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);
                // A placeholder row with UserID "0" is inserted at index 0 so a table can be left
                // without a waiter; that "0" is what btnOK_Click writes to TBTableList.UserID when
                // it is picked.
                DataRow dr = dt.NewRow();
                dr["UserName"] = "不分配";
                dr["UserID"] = "0";
                dt.Rows.InsertAt(dr, 0);
                // The Waiter values bound later from TBTableList.UserID are looked up in this
                // UserID list to show a name.
                Waiter.DataSource = dt;
                Waiter.DisplayMember = "UserName";
                Waiter.ValueMember = "UserID";

                // Reads the booking of the table passed in; a NULL BookingID comes back as DBNull
                // and is handled next.
                sqlstr_ = "SELECT BookingID FROM TBTableList WHERE TableID='" + QuoteText(id_) + "'";
                object bookingId = SqlHelper.ExecuteScalar(CommandType.Text, sqlstr_);

                // Disabling OK here means the click handler never runs without a booking ID in
                // btnOK.Tag; each error branch below does the same and leaves the grid unbound.
                if (bookingId is DBNull)
                {
                    ShowMessge(Common.Controls.Enum.MsgType.Error, "餐台信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    return;
                }

                // btnOK.Tag carries the booking ID to btnOK_Click, which uses it to read
                // TBBookingList and to update TBBookingMain.
                btnOK.Tag = bookingId.ToString();

                sqlstr_ = "SELECT * FROM TBBookingMain WHERE BookingID='" + QuoteText(bookingId.ToString()) + @"'";
                DataTable dtBook = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);

                if (dtBook.Rows.Count == 0)
                {
                    ShowMessge(Common.Controls.Enum.MsgType.Error, "预订信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    return;
                }

                // Only the first booking row is used; txtName and txtMan later become the check-in
                // record's GuestName and GuestCount, while txtTel is only shown.
                txtName.Text = dtBook.Rows[0]["GuestName"].ToString();
                txtTel.Text = dtBook.Rows[0]["Tel"].ToString();
                txtMan.Text = dtBook.Rows[0]["GuestCount"].ToString();

                // Lists every table of this booking in TableState 3, each preselected by the
                // constant CHK value 1; area name, minimum consumption and service charge come
                // from correlated subqueries on the area and table type, and the table's current
                // UserID becomes the Waiter cell value.
                sqlstr_ = "SELECT 1 CHK,TableID,(SELECT AreaName" + ParamInfo.LANGUAGE_FLAG + @" FROM TBTableArea WHERE AreaID=TBTableList.AreaID) AreaName,";
                sqlstr_ += @"(SELECT BaseConsume FROM TBTableType WHERE TypeID=TBTableList.TableType) BaseConsume,(SELECT Service FROM TBTableType WHERE TypeID=TBTableList.TableType) Service,UserID Waiter FROM TBTableList WHERE BookingID='" + QuoteText(bookingId.ToString()) + "' AND TableState=3";

                DataTable dtTable = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);

                if (dtTable.Rows.Count == 0)
                {
                    ShowMessge(Common.Controls.Enum.MsgType.Error, "餐台信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    return;
                }
                // The booking's single deposit is copied onto every table row using the booking
                // column's data type; with two tables both rows show the full amount, and
                // btnOK_Click writes each row's value to that table's Deposit.
                DataColumn dcDeposit = dtTable.Columns.Add("Deposit", dtBook.Columns["Deposit"].DataType);
                foreach (DataRow row in dtTable.Rows)
                {
                    row[dcDeposit] = dtBook.Rows[0]["Deposit"];
                }
                // Columns bind by their designer DataPropertyName; AutoCol has none and stays
                // empty as a filler.
                gvCheckIn.DataSource = dtTable;

            }
            catch (Exception ex)
            {
                // A failure while loading only shows the exception text; the grid and labels keep
                // whatever had been filled so far.
                MessageBox.Show(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The booked dishes, one row per menu line with MenuID, Counts and the remark text
                // resolved from TBRemark in the current language; this whole list is copied to
                // every checked table.
                sqlstr_ = @"SELECT BookingID,MenuID,Counts,(SELECT RemarkName" + ParamInfo.LANGUAGE_FLAG + @" RemarkName FROM TBRemark WHERE RemarkID=Remark) Remark FROM TBBookingList WHERE BookingID='" + QuoteText(btnOK.Tag.ToString()) + "'";
                DataTable dtList = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);

                // Ticket lines for PrintTag; DataColumn defaults to string, so the decimal combo
                // counts added later are stored as text.
                DataTable dtConsum = new DataTable();
                // Collects every grid row's TableID with a trailing comma, checked or not, for the
                // ticket titles.
                string tableIDs = "";
                DataColumn dc = new DataColumn("PlaceID");
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MenuName");
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("UnitName");
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Counts");
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Remark");
                dtConsum.Columns.Add(dc);

                // Places with IsConsume=1. Print0 is the place's own printer setting, and Print1
                // is the delivery printer's Prints value, or the no-print marker when DeliveryID
                // is 0.
                sqlstr_ = "SELECT PlaceID,Print0,CASE DeliveryID WHEN 0 THEN '不打印' ELSE (SELECT Prints FROM TBDelivery WHERE DeliveryID=TBPlace.DeliveryID) END Print1 FROM TBPlace WHERE IsConsume=1";
                DataTable dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);
                DateTime dt = DateTimeClass.GetServerTime();
                decimal sumCost = 0.00M;

                string GroupID = "";
                int checkIns = 0;
                // Highest InputID whose first eight characters equal today's yyyyMMdd; with no
                // match MAX yields NULL, whose string form is empty.
                sqlstr_ = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + dt.ToString("yyyyMMdd") + "'";
                string newID = SqlHelper.ExecuteScalar(CommandType.Text, sqlstr_).ToString();


                // With no check-in yet today the seed ends in 0000, so the first table gets suffix
                // 0001; if the stored maximum ends in 0007, the next table gets 0008.
                if (newID == "")
                {
                    newID = dt.ToString("yyyyMMdd") + "0000";
                }

                // Every write up to EndTransaction(true) happens inside this SqlHelper
                // transaction; the finally block calls EndTransaction(false) on every exit, and on
                // an exception it is the only end call made.
                SqlHelper.BeginTransaction();
                for (int j = 0; j < gvCheckIn.Rows.Count; j++)
                {
                    // The amount is reset for each table, so each table's Amount covers only its
                    // own copy of the booked dishes.
                    sumCost = 0.00M;
                    // TableID is collected before the CHK test, so unticked tables still appear in
                    // the ticket title.
                    tableIDs += gvCheckIn.Rows[j].Cells["TableID"].Value.ToString() + ",";
                    // Only a row whose CHK value converts to the string "1" is opened; checkIns
                    // records that at least one was.
                    if (gvCheckIn.Rows[j].Cells["CHK"].Value.ToString() == "1")
                    {
                        checkIns = 1;
                        SQLiteParameter[] parCheck = new SQLiteParameter[45];
                        // Reads the four digits after the date prefix of the last InputID, adds
                        // one and pads to four digits (…0008 becomes …0009). newID then serves the
                        // next checked row, the TBConsumList lines and the table update.
                        parCheck[0] = new SQLiteParameter("@InputID", dt.ToString("yyyyMMdd") + (Convert.ToInt32(Convert.ToInt32(newID.Substring(8, 4)) + 1)).ToString("0000"));
                        newID = parCheck[0].Value.ToString();

                        // The first checked table's InputID becomes GroupID and is kept for all
                        // later tables; the later test newID == GroupID therefore picks out the
                        // first table.
                        if (GroupID.Trim() == "") { GroupID = newID; }
                        parCheck[1] = new SQLiteParameter("@CheckInFlag", "1");
                        parCheck[2] = new SQLiteParameter("@TableID", gvCheckIn.Rows[j].Cells["TableID"].Value.ToString());
                        // An empty guest-count label is stored as "0".
                        if (txtMan.Text.Trim() == "")
                        {
                            parCheck[3] = new SQLiteParameter("@GuestCount", "0");
                        }
                        else
                        {
                            parCheck[3] = new SQLiteParameter("@GuestCount", txtMan.Text);
                        }
                        parCheck[4] = new SQLiteParameter("@GuestName", txtName.Text);
                        parCheck[5] = new SQLiteParameter("@StrTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                        // The earliest shift StartTime, in HHmm form, sets the business date. With
                        // an earliest start of "0600", a check-in at 02:30 gives 230 < 600, so
                        // StrWorkTime is the previous day, while at 07:00 it is today. With no
                        // shifts it is always today.
                        sqlstr_ = @"SELECT MIN(StartTime) FROM TBOrderList";
                        string minOrder1 = SqlHelper.ExecuteScalar(CommandType.Text, sqlstr_).ToString();
                        if (minOrder1.Trim() == "")
                        {
                            parCheck[6] = new SQLiteParameter("@StrWorkTime", dt.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(dt.ToString("HHmm")) < Convert.ToInt32(minOrder1))
                            {
                                parCheck[6] = new SQLiteParameter("@StrWorkTime", dt.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                parCheck[6] = new SQLiteParameter("@StrWorkTime", dt.ToString("yyyyMMdd"));
                            }
                        }
                        parCheck[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                        parCheck[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                        parCheck[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);

                        // Shifts decide StrOrderID: with no shifts it is "1", and with a single
                        // shift that shift is always used regardless of time.
                        sqlstr_ = @"SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        DataTable dtOrder = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);

                        if (dtOrder.Rows.Count == 0)
                        {
                            parCheck[10] = new SQLiteParameter("@StrOrderID", "1");
                        }
                        else if (dtOrder.Rows.Count == 1)
                        {
                            parCheck[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            // Shift windows are ordered by StartTime. Each window runs from its
                            // start on today's date up to the next row's start on tomorrow's date,
                            // and the last row wraps to the first row's start; it also takes
                            // times before the first row's start today. With several rows, a
                            // later matching window overwrites StrOrderID.
                            for (int i = 0; i < dtOrder.Rows.Count; i++)
                            {
                                // Example with shifts A at "0600" and B at "1700": at 10:00 only
                                // A's window matches; at 18:00 A matches first and B overwrites
                                // it; at 03:00 A fails and B matches through the
                                // before-first-start clause. StartTime must hold at least four
                                // HHmm characters for the substrings.
                                if (i == dtOrder.Rows.Count - 1)
                                {
                                    if ((Convert.ToDateTime(dt.ToString("yyyy-MM-dd ")
                                        + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":"
                                        + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt
                                        && dt < Convert.ToDateTime(dt.AddDays(1).ToString("yyyy-MM-dd ")
                                            + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":"
                                            + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                        || dt < Convert.ToDateTime(dt.ToString("yyyy-MM-dd ")
                                            + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":"
                                            + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        parCheck[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    // A non-last row's window runs from its own start today to the
                                    // next row's start on the following day.
                                    if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ")
                                        + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":"
                                        + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt
                                        && dt < Convert.ToDateTime(dt.AddDays(1).ToString("yyyy-MM-dd ")
                                            + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":"
                                            + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        parCheck[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                                    }
                                }
                            }
                        }
                        // The remaining parameters up to index 44 hold zero or empty settlement
                        // defaults; EndTime is preset to the check-in time.
                        parCheck[11] = new SQLiteParameter("@GroupID", GroupID);
                        parCheck[12] = new SQLiteParameter("@ConsumPrice", "0");
                        parCheck[13] = new SQLiteParameter("@BaseConsume", "0");
                        parCheck[14] = new SQLiteParameter("@Service", "0");
                        parCheck[15] = new SQLiteParameter("@Rate", "0");
                        parCheck[16] = new SQLiteParameter("@SumShould", "0");
                        parCheck[17] = new SQLiteParameter("@CardDisCount", "0");
                        parCheck[18] = new SQLiteParameter("@DisCountType", "");
                        parCheck[19] = new SQLiteParameter("@DisCountCard", "");
                        parCheck[20] = new SQLiteParameter("@PointCard", "");
                        parCheck[21] = new SQLiteParameter("@PointNum", "0");
                        parCheck[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                        parCheck[23] = new SQLiteParameter("@DJDisCount", "0");
                        parCheck[24] = new SQLiteParameter("@ReceivedCard", "0");
                        parCheck[25] = new SQLiteParameter("@MenberID", "");
                        parCheck[26] = new SQLiteParameter("@CardID", "");
                        parCheck[27] = new SQLiteParameter("@ReceivedTicket", "0");
                        parCheck[28] = new SQLiteParameter("@ReceivedIC", "0");
                        parCheck[29] = new SQLiteParameter("@ICCardNO", "");
                        parCheck[30] = new SQLiteParameter("@ReceivedCredit", "0");
                        parCheck[31] = new SQLiteParameter("@CompanyID", "");
                        parCheck[32] = new SQLiteParameter("@IsSettle", "0");
                        parCheck[33] = new SQLiteParameter("@SettleType", "0");
                        parCheck[34] = new SQLiteParameter("@ReceivedCash", "0");
                        parCheck[35] = new SQLiteParameter("@SumCost", "0");
                        parCheck[36] = new SQLiteParameter("@MPrice", "0");
                        parCheck[37] = new SQLiteParameter("@Memos", "");
                        parCheck[38] = new SQLiteParameter("@EndTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                        parCheck[39] = new SQLiteParameter("@EndWorkTime", "");
                        parCheck[40] = new SQLiteParameter("@EndUserID", "");
                        parCheck[41] = new SQLiteParameter("@EndPlaceID", "");
                        parCheck[42] = new SQLiteParameter("@EndCounterID", "0");
                        parCheck[43] = new SQLiteParameter("@EndOrderID", "0");
                        parCheck[44] = new SQLiteParameter("Invoice", "0");
                        // The INSERT text comes from GetInserTBCheckInQuery, whose placeholders
                        // these 45 named parameters must match.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), parCheck);

                        // Every booked dish is copied to each checked table, so both the
                        // TBConsumList rows and the stock deduction are repeated once per table.
                        for (int i = 0; i < dtList.Rows.Count; i++)
                        {
                            // Row 0 of dtMenu is read directly; a MenuID with no TBMenuList row
                            // raises an exception that ends the click in its catch block.
                            sqlstr_ = "SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + @" MenuName,SPrice,CPrice,MPrice,Rate,PlaceID,IsCompo,IsStock,UnitID,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + @" UnitName FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitName, ClassID FROM TBMenuList WHERE MenuID='" + QuoteText(dtList.Rows[i]["MenuID"].ToString()) + "'";
                            DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);

                            SQLiteParameter[] jopar = new SQLiteParameter[21];
                            jopar[0] = new SQLiteParameter("@InputID", newID);
                            jopar[1] = new SQLiteParameter("@OrderNo", i + 1);
                            jopar[2] = new SQLiteParameter("@MenuID", dtList.Rows[i]["MenuID"].ToString());
                            jopar[3] = new SQLiteParameter("@SPrice", dtMenu.Rows[0]["SPrice"].ToString());
                            jopar[4] = new SQLiteParameter("@CPrice", dtMenu.Rows[0]["CPrice"].ToString());
                            jopar[5] = new SQLiteParameter("@MPrice", dtMenu.Rows[0]["MPrice"].ToString());
                            jopar[6] = new SQLiteParameter("@Rate", dtMenu.Rows[0]["Rate"].ToString());
                            jopar[7] = new SQLiteParameter("@BuyTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                            jopar[8] = new SQLiteParameter("@BuyFlag", "1");
                            jopar[9] = new SQLiteParameter("@TargetID", "");
                            jopar[10] = new SQLiteParameter("@BuyType", "0");
                            jopar[11] = new SQLiteParameter("@Counts", dtList.Rows[i]["Counts"].ToString());
                            jopar[12] = new SQLiteParameter("@CountFlag", "1");
                            jopar[13] = new SQLiteParameter("@States", "1");
                            jopar[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                            jopar[15] = new SQLiteParameter("@TerminalID", "0");
                            jopar[16] = new SQLiteParameter("@Memos", "");
                            string placeid = dtMenu.Rows[0]["PlaceID"].ToString();
                            string[] allPlaceID = placeid.Split(',');
                            string outPlaceID = "";
                            // PlaceID rule, also used for combo parts and in SetStockInfo: a list
                            // such as "2,5" means several places, so the current
                            // ParamInfo.PLACE_ID is used, while a single value such as "3" is used
                            // as is. outPlaceID keeps the choice for the ticket line and the stock
                            // deduction.
                            if (allPlaceID.Length > 1)
                            {
                                jopar[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                            }
                            else
                            {
                                jopar[17] = new SQLiteParameter("@PlaceID", allPlaceID[0]);
                            }

                            outPlaceID = jopar[17].Value.ToString();

                            // Combos are stored with MenuType 1 and everything else with 0; combo
                            // parts get no TBConsumList rows of their own, only ticket lines and
                            // stock updates.
                            if (dtMenu.Rows[0]["IsCompo"].ToString() == "1")
                            {
                                jopar[18] = new SQLiteParameter("@MenuType", "1");
                            }
                            else
                            {
                                jopar[18] = new SQLiteParameter("@MenuType", "0");
                            }

                            jopar[19] = new SQLiteParameter("@UnitID", dtMenu.Rows[0]["UnitID"].ToString());
                            jopar[20] = new SQLiteParameter("@ClassID", dtMenu.Rows[0]["ClassID"].ToString());

                            sqlstr_ = "INSERT INTO TBConsumList ";
                            sqlstr_ += "(InputID,";
                            sqlstr_ += "OrderNo,";
                            sqlstr_ += "MenuID,";
                            sqlstr_ += "SPrice,";
                            sqlstr_ += "CPrice,";
                            sqlstr_ += "MPrice,";
                            sqlstr_ += "Rate,";
                            sqlstr_ += "BuyTime,";
                            sqlstr_ += "BuyFlag,";
                            sqlstr_ += "TargetID,";
                            sqlstr_ += "BuyType,";
                            sqlstr_ += "Counts,";
                            sqlstr_ += "CountFlag,";
                            sqlstr_ += "States,";
                            sqlstr_ += "InUser,";
                            sqlstr_ += "TerminalID,";
                            sqlstr_ += "Memos,";
                            sqlstr_ += "PlaceID,";
                            sqlstr_ += "MenuType,";
                            sqlstr_ += "UnitID,";
                            sqlstr_ += "ClassID)";
                            sqlstr_ += "VALUES";
                            sqlstr_ += "(@InputID,";
                            sqlstr_ += "@OrderNo,";
                            sqlstr_ += "@MenuID,";
                            sqlstr_ += "@SPrice,";
                            sqlstr_ += "@CPrice,";
                            sqlstr_ += "@MPrice,";
                            sqlstr_ += "@Rate,";
                            sqlstr_ += "@BuyTime,";
                            sqlstr_ += "@BuyFlag,";
                            sqlstr_ += "@TargetID,";
                            sqlstr_ += "@BuyType,";
                            sqlstr_ += "@Counts,";
                            sqlstr_ += "@CountFlag,";
                            sqlstr_ += "@States,";
                            sqlstr_ += "@InUser,";
                            sqlstr_ += "@TerminalID,";
                            sqlstr_ += "@Memos,";
                            sqlstr_ += "@PlaceID,";
                            sqlstr_ += "@MenuType,";
                            sqlstr_ += "@UnitID,";
                            sqlstr_ += "@ClassID)";

                            SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr_, jopar);

                            // Ticket lines are collected only for the first checked table, so the booked dishes
                            // appear once on the tickets however many tables are opened.
                            if (newID == GroupID)
                            {
                                DataRow newRow = dtConsum.NewRow();
                                newRow["PlaceID"] = outPlaceID;
                                newRow["MenuName"] = dtMenu.Rows[0]["MenuName"].ToString();
                                newRow["UnitName"] = dtMenu.Rows[0]["UnitName"].ToString();
                                newRow["Counts"] = dtList.Rows[i]["Counts"].ToString();
                                newRow["Remark"] = dtList.Rows[i]["Remark"].ToString();
                                dtConsum.Rows.Add(newRow);
                            }

                            // For a combo, each part from TBMenuCompose (names and units taken
                            // from the language-0 columns) gets a ticket line whose Counts is Nums
                            // × booked Counts, for example 2 per combo × 3 combos = 6. Stock is
                            // then taken from each part rather than from the combo.
                            if (dtMenu.Rows[0]["IsCompo"].ToString() == "1")
                            {
                                string compPlaceID = "";
                                sqlstr_ = @"SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + QuoteText(dtList.Rows[i]["MenuID"].ToString()) + "'";
                                DataTable dtCompo = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);

                                for (int k = 0; k < dtCompo.Rows.Count; k++)
                                {
                                    // compPlaceID is worked out here and again, with the same
                                    // rule, inside the ticket branch; this is the place
                                    // SetStockInfo receives.
                                    compPlaceID = dtCompo.Rows[k]["PlaceID"].ToString().Split(',').Length > 1 ? ParamInfo.PLACE_ID : dtCompo.Rows[k]["PlaceID"].ToString().Split(',')[0];
                                    if (newID == GroupID)
                                    {
                                        DataRow newRow = dtConsum.NewRow();

                                        if (dtCompo.Rows[k]["PlaceID"].ToString().Split(',').Length > 1)
                                        {
                                            newRow["PlaceID"] = ParamInfo.PLACE_ID;
                                            compPlaceID = ParamInfo.PLACE_ID;
                                        }
                                        else
                                        {
                                            newRow["PlaceID"] = dtCompo.Rows[k]["PlaceID"].ToString().Split(',')[0];
                                            compPlaceID = dtCompo.Rows[k]["PlaceID"].ToString().Split(',')[0];
                                        }
                                        newRow["MenuName"] = dtCompo.Rows[k]["MenuName"].ToString();
                                        newRow["UnitName"] = dtCompo.Rows[k]["UnitName"].ToString();
                                        newRow["Counts"] = Convert.ToDecimal(dtCompo.Rows[k]["Nums"].ToString()) * Convert.ToDecimal(dtList.Rows[i]["Counts"].ToString());
                                        newRow["Remark"] = dtList.Rows[i]["Remark"].ToString();
                                        dtConsum.Rows.Add(newRow);
                                    }
                                    // IsStock decides only whether the part's own TBPlaceGoods row
                                    // is reduced; SetStockInfo still deducts the part's linked
                                    // goods either way.
                                    if (dtCompo.Rows[k]["IsStock"].ToString() == "1")
                                    {
                                        SetStockInfo(dtCompo.Rows[k]["SubMenuID"].ToString(), Convert.ToDecimal(dtCompo.Rows[k]["Nums"].ToString()) * Convert.ToDecimal(dtList.Rows[i]["Counts"].ToString()), 1, 1, compPlaceID);
                                    }
                                    else
                                    {
                                        SetStockInfo(dtCompo.Rows[k]["SubMenuID"].ToString(), Convert.ToDecimal(dtCompo.Rows[k]["Nums"].ToString()) * Convert.ToDecimal(dtList.Rows[i]["Counts"].ToString()), 1, 0, compPlaceID);
                                    }
                                }
                            }
                            else
                            {
                                // A plain dish follows the same rule, using the booked count and
                                // outPlaceID.
                                if (dtMenu.Rows[0]["IsStock"].ToString() == "1")
                                {
                                    SetStockInfo(dtList.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtList.Rows[i]["Counts"].ToString()), 1, 1, outPlaceID);
                                }
                                else
                                {
                                    SetStockInfo(dtList.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtList.Rows[i]["Counts"].ToString()), 1, 0, outPlaceID);
                                }
                            }
                            // The table amount is sale price × count per line, for example 12.50 ×
                            // 2 + 8 × 1 = 33.00, written to TBTableList.Amount with two decimals;
                            // combo parts add nothing beyond the combo's own SPrice.
                            sumCost += Convert.ToDecimal(dtMenu.Rows[0]["SPrice"].ToString()) * Convert.ToDecimal(dtList.Rows[i]["Counts"].ToString());
                        }

                        // Runs once per checked table with the same values, setting EndTime and
                        // BookingFlag 2 on the booking.
                        SQLiteParameter[] par = new SQLiteParameter[3];
                        par[0] = new SQLiteParameter("@bookingID", btnOK.Tag.ToString());
                        par[1] = new SQLiteParameter("@EndTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                        par[2] = new SQLiteParameter("@BookingFlag", "2");
                        sqlstr_ = " UPDATE TBBookingMain SET EndTime=@EndTime,BookingFlag=@BookingFlag WHERE BookingID=@bookingID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr_, par);

                        // Moves the table from TableState 3, as listed on load, to 2. It links the
                        // table to the new InputID, stores the amount, the row's deposit and the
                        // waiter chosen in the grid, and clears BookingID to an empty string.
                        par = new SQLiteParameter[8];
                        par[0] = new SQLiteParameter("@TableID", gvCheckIn.Rows[j].Cells["TableID"].Value.ToString());
                        par[1] = new SQLiteParameter("@TableState", 2);
                        par[2] = new SQLiteParameter("@InputID", newID);
                        par[3] = new SQLiteParameter("@Amount", sumCost.ToString("0.00"));
                        par[4] = new SQLiteParameter("Deposit", gvCheckIn.Rows[j].Cells["Deposit"].Value.ToString());
                        par[5] = new SQLiteParameter("@CheckInTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                        par[6] = new SQLiteParameter("@UserID", gvCheckIn.Rows[j].Cells["Waiter"].Value.ToString());
                        par[7] = new SQLiteParameter("@BookingID", "");

                        sqlstr_ = @"UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,Deposit=@Deposit,CheckInTime=@CheckInTime,UserID=@UserID,BookingID=@BookingID WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr_, par);
                    }
                }
                // Printing runs after EndTransaction(true), so a printing error reaches the catch
                // after the writes were ended, and DialogResult is then left unset.
                SqlHelper.EndTransaction(true);
                PrintTag(dtConsum, tableIDs, dtPlace);
                // With no ticked row the result is DialogResult.No, and PrintTag had nothing to
                // print because dtConsum stayed empty; otherwise the result is OK.
                if (checkIns == 0)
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
                MessageBox.Show(ex.Message);
            }
            finally
            {
                SqlHelper.EndTransaction(false);
            }
        }
        /// <summary>
        /// For each consuming place, builds an AddConsum table of its ticket lines and sends it to
        /// up to two outputs, the place's Print0 and the delivery Print1, either as one ticket or
        /// as one ticket per line; places without lines print nothing.
        /// </summary>
        private void PrintTag(DataTable dtConsum, string tableIDs, DataTable dtPlace)
        {
            DsReport.AddConsumDataTable dt1 = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable dt2 = new DsReport.AddConsumDataTable();
            try
            {
                string strPrint0 = "";
                string strPrint1 = "";
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    dt1 = new DsReport.AddConsumDataTable();
                    // Lines are matched to places by exact PlaceID text, so a line whose place is
                    // not in dtPlace never prints.
                    DataRow[] drs = dtConsum.Select("PlaceID='" + QuoteText(dtPlace.Rows[i]["PlaceID"].ToString()) + "'");
                    for (int j = 0; j < drs.Length; j++)
                    {
                        DataRow dr = dt1.NewRow();
                        dr["NM"] = drs[j]["MenuName"].ToString();
                        // NUM is the count formatted with "0", so fractions are rounded to a whole
                        // number, followed by "/" and the unit; for example, 6.00 becomes "6/"
                        // plus the unit name.
                        dr["NUM"] = Convert.ToDecimal(drs[j]["Counts"].ToString()).ToString("0") + "/" + drs[j]["UnitName"].ToString();
                        dr["MSG"] = drs[j]["Remark"].ToString();
                        dt1.Rows.Add(dr);
                    }
                    if (drs.Length > 0)
                    {

                        // A place whose own ID contains a comma gets an empty printer name for
                        // both outputs, the same value the local-print setting maps to.
                        if (dtPlace.Rows[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            strPrint0 = "";
                            strPrint1 = "";
                        }
                        else
                        {
                            // For each output, an empty value or the no-print marker skips it, the
                            // local-print marker becomes an empty printer name, and any other text
                            // is used as the printer name. Both variables are reassigned for every
                            // place with lines, so no setting carries over between places.
                            if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "") { strPrint0 = "不打印"; }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "不打印") { strPrint0 = "不打印"; }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "本地打印") { strPrint0 = ""; }
                            else { strPrint0 = dtPlace.Rows[i]["Print0"].ToString().Trim(); }
                            if (dtPlace.Rows[i]["Print1"].ToString().Trim() == "") { strPrint1 = "不打印"; }
                            else if (dtPlace.Rows[i]["Print1"].ToString().Trim() == "不打印") { strPrint1 = "不打印"; }
                            else if (dtPlace.Rows[i]["Print1"].ToString().Trim() == "本地打印") { strPrint1 = ""; }
                            else { strPrint1 = dtPlace.Rows[i]["Print1"].ToString().Trim(); }
                        }

                        if (strPrint0 != "不打印")
                        {
                            // With PRINTTYPE1 "0", the whole place ticket prints PRINTPAGE1 times;
                            // otherwise each line gets its own ticket, each printed PRINTPAGE1
                            // times. For example, 3 lines with PRINTPAGE1 "2" give 2 tickets in
                            // the first mode and 6 in the second.
                            if (ParamInfo.PRINTTYPE1 == "0")//全一起打印
                            {
                                for (int j = 0; j < Convert.ToInt32(ParamInfo.PRINTPAGE1); j++)
                                {
                                    PrintAddConsmumTag("点菜单 (" + tableIDs + ")", "预订餐台起菜", "", strPrint0, dt1);
                                }
                            }
                            else
                            {
                                for (int j = 0; j < dt1.Rows.Count; j++)
                                {
                                    dt2 = new DsReport.AddConsumDataTable();
                                    DataRow dr = dt2.NewRow();
                                    // Copies the line column by column into a fresh single-row
                                    // table, so each ticket carries exactly one line.
                                    for (int k = 0; k < dt1.Columns.Count; k++)
                                    {
                                        dr[k] = dt1.Rows[j][k];
                                    }
                                    dt2.Rows.Add(dr);
                                    for (int l = 0; l < Convert.ToInt32(ParamInfo.PRINTPAGE1); l++)
                                    {
                                        PrintAddConsmumTag("点菜单 (" + tableIDs + ")", "预订餐台起菜", "", strPrint0, dt2);
                                    }
                                }
                            }
                        }
                        if (strPrint1 != "不打印")
                        {
                            // The second output mirrors the first but uses PRINTTYPE2 for the mode
                            // and ISPRINTSEND as the copy count.
                            if (ParamInfo.PRINTTYPE2 == "0")
                            {
                                for (int j = 0; j < Convert.ToInt32(ParamInfo.ISPRINTSEND); j++)
                                {
                                    PrintAddConsmumTag("点菜单 (" + tableIDs + ")", "预订餐台起菜", "", strPrint1, dt1);

                                }
                            }
                            else
                            {
                                for (int j = 0; j < dt1.Rows.Count; j++)
                                {
                                    dt2 = new DsReport.AddConsumDataTable();
                                    DataRow dr = dt2.NewRow();
                                    for (int k = 0; k < dt1.Columns.Count; k++)
                                    {
                                        dr[k] = dt1.Rows[j][k];
                                    }
                                    dt2.Rows.Add(dr);
                                    for (int l = 0; l < Convert.ToInt32(ParamInfo.ISPRINTSEND); l++)
                                    {
                                        PrintAddConsmumTag("点菜单 (" + tableIDs + ")", "预订餐台起菜", "", strPrint1, dt2);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go back to btnOK_Click, whose catch shows them.
                throw ex;
            }
        }

        /// <summary>
        /// Doubles single quotes for values placed inside SQL literals and the DataTable.Select
        /// filter, so O'Hara becomes O''Hara; null becomes an empty string.
        /// </summary>
        private static string QuoteText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Deducts stock for one sold item. When isStock is 1, the item's own TBPlaceGoods row at
        /// placeId is reduced by count × flag. Then every linked good in TBMenuGoods whose IsStock
        /// is 1 is reduced by Nums × count × flag at that good's place. btnOK_Click always passes
        /// flag 1.
        /// </summary>
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            try
            {
                if (isStock == 1)
                {
                    SQLiteParameter[] par = new SQLiteParameter[3];
                    par[0] = new SQLiteParameter("@PlaceID", placeId);
                    par[1] = new SQLiteParameter("@MenuID", menuID);
                    // The amount is sent as text with two decimals, so 3 × 1 becomes "3.00"; an
                    // UPDATE that matches no TBPlaceGoods row changes nothing.
                    par[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));
                    sqlstr_ = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr_, par);
                }
                sqlstr_ = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID='" + QuoteText(menuID) + "'";
                DataTable dtBack = SqlHelper.ExecuteTables(CommandType.Text, sqlstr_);
                for (int i = 0; i < dtBack.Rows.Count; i++)
                {
                    // Goods whose IsStock is not 1 are skipped. placeId is overwritten with the
                    // good's own place by the comma rule, and Nums 0.2 for a count of 6 deducts
                    // 1.20.
                    if (dtBack.Rows[i]["IsStock"].ToString() == "1")
                    {
                        string[] placeids = dtBack.Rows[i]["PlaceID"].ToString().Split(',');
                        if (placeids.Length > 1)
                        {
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = placeids[0];
                        }
                        SQLiteParameter[] par = new SQLiteParameter[3];
                        par[0] = new SQLiteParameter("@PlaceID", placeId);
                        par[1] = new SQLiteParameter("@MenuID", dtBack.Rows[i]["GoodsID"].ToString());
                        par[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dtBack.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));
                        sqlstr_ = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr_, par);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown and swallowed, so btnOK_Click's loop goes on to the next line
                // after a failed deduction.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
