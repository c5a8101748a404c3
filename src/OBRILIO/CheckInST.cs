/*
 * Opens a dining table for guests. On load the form shows the table's area, minimum spend and
 * service fee. Staff key a guest count, a cash deposit and an optional banquet source table on an
 * on-screen keypad, and pick a waiter from a popup list. On confirm, SetCheckIn numbers a new
 * check-in per server day and works out the business date and shift. Then, in one transaction, it
 * inserts the check-in row and marks the table as state 2 holding that check-in. For a banquet,
 * InsertNewMenu copies the source table's dishes onto the new check-in through InsertConsum,
 * deducts stock through SetStockInfo and prints tickets, while txt tracks the keypad's target box
 * and sql_ is a buffer each method overwrites before each query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using System.Net.NetworkInformation;
using System.Drawing.Imaging;
namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckInST : Common.Controls.BaseForm
    {
        /// <summary>
        /// Supplies the server clock. SetCheckIn reads it once for the check-in times, and reads it
        /// again for the BuyTime it hands to InsertNewMenu.
        /// </summary>
        GlovalFunction gpDate = new GlovalFunction();
        /// <summary>
        /// Shared command-text buffer. Each method assigns it just before executing, so a value
        /// only holds until the next call, and nested calls such as InsertConsum inside
        /// InsertNewMenu overwrite it.
        /// </summary>
        string sql_ = "";
        /// <summary>
        /// Waiter picker built in CheckInST_Load from active users. It stays null if loading throws
        /// before it is created, which label1_Click checks for.
        /// </summary>
        private ComboItems cmbUser;
        /// <summary>
        /// The box that the digit, backspace and clear buttons write into, shown in LightYellow.
        /// Every switch first resets the previous box to White. It is null until CheckInST_Load
        /// reaches its end.
        /// </summary>
        private TextBox txt;
        /// <summary>
        /// Table being opened. It is the lookup key on load and the TableID of both the new
        /// check-in and the table update.
        /// </summary>
        private string id_="";
        private string state_ = "";

        /// <summary>
        /// Stores the table ID and a state value; nothing is read from the database until the form
        /// loads.
        /// </summary>
        public CheckInST(string id,string state)
        {
            InitializeComponent();
            id_ = id;
            state_ = state;
        }

        private void CheckInST_Activated(object sender, EventArgs e)
        {
            // Registers F5 under id 100 on this window's handle each time the form is activated.
            HotKey.RegisterHotKey(Handle, 100, HotKey.KeyModifiers.None, Keys.F5); 
        }

        private void CheckInST_Load(object sender, EventArgs e)
        {
            try
            {
                // Returns one row per table. The area name comes from a column named AreaName
                // followed by ParamInfo.LANGUAGE_FLAG, and BaseConsume and Service come from the
                // table's type through correlated subqueries.
                sql_ = "SELECT (SELECT AreaName" + ParamInfo.LANGUAGE_FLAG + " FROM TBTableArea WHERE AreaID=TBTableList.AreaID) AreaName,(SELECT BaseConsume FROM TBTableType WHERE TypeID=TBTableList.TableType) BaseConsume,(SELECT Service FROM TBTableType WHERE TypeID=TBTableList.TableType) Service,UserID FROM TBTableList WHERE TableID=@TableID";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@TableID", id_) });
                // No matching table: the message is shown and OK is disabled. The early return
                // leaves txt null, so the keypad buttons report that no box is selected.
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(1, "餐台信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    return;
                }
                txtArea.Text = dt.Rows[0]["AreaName"].ToString();
                txtTableID.Text = id_;
                txtBase.Text = dt.Rows[0]["BaseConsume"].ToString();
                txtService.Text = dt.Rows[0]["Service"].ToString();
                string UserID = dt.Rows[0]["UserID"].ToString();
               
                // Waiters are active users (UseYN=0) with BusinessRange 0, 4 or 6. The name column
                // again carries the language suffix and is aliased back to UserName for display.
                sql_ = "SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " UserName,UserID FROM TBUserInfo WHERE UseYN=0 AND (BusinessRange=0 OR BusinessRange=4 OR BusinessRange=6)";
                dt = SqlHelper.ExecuteTables(CommandType.Text, sql_);
                cmbUser = new ComboItems();
                cmbUser.StartPosition = FormStartPosition.Manual;
                cmbUser.DataSource = dt;
                cmbUser.DisplayMember = "UserName";
                cmbUser.ValueMember = "UserID";
                // The first listed user is preselected. With no users the Tag is an empty string,
                // which SetCheckIn then writes as the table's UserID.
                if (dt.Rows.Count > 0)
                {
                    lbUser.Text = dt.Rows[0]["UserName"].ToString();
                    lbUser.Tag = dt.Rows[0]["UserID"].ToString(); 
                }
                else
                {
                    lbUser.Text = "";
                    lbUser.Tag = "";
                }
                // Guest count is the default keypad target.
                txtMan.Select();
                txt = txtMan;
                txt.BackColor = Color.LightYellow;
               
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void chkGroup_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking banquet mode shows the source-table box empty and moves keypad input to it.
            // Unticking hides it and returns input to the guest count; txtGroup keeps its text,
            // but SetCheckIn only reads it while the box is ticked.
            if (chkGroup.Checked)
            {
                txtGroup.Text = "";
                txtGroup.Visible = true;
                lbMsg.Visible = true;
                txtGroup.Focus();
                txt.BackColor = Color.White;
                txt = txtGroup;
                txt.BackColor = Color.LightYellow;
            }
            else
            {
                txtGroup.Visible = false;
                lbMsg.Visible = false;
                txtMan.Select();
                txt.BackColor = Color.White;
                txt = txtMan;
                txt.BackColor = Color.LightYellow;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                SetCheckIn();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void SetCheckIn()
        {
            // One server timestamp feeds InputID, StrTime, EndTime, CheckInTime and the business
            // date, so all of them agree.
            DateTime dt = gpDate.GetServerTime();
            try
            {
                // A blank deposit or guest count becomes 0 and is written back into its box before
                // being used.
                if (txtDeposit.Text == "")
                {
                    txtDeposit.Text = "0";
                }
                if (txtMan.Text == "")
                {
                    txtMan.Text = "0";
                }
                // A banquet source must be a table currently in TableState 2, the state this
                // method gives its own table below. The count arrives as text, and "0" means no
                // such table.
                if (chkGroup.Checked)
                {
                    if (txtGroup.Text.Trim() == "")
                    {
                        ShowMessge(1, "您已经选择宴席开台，请输入餐台号！");
                        txtGroup.Select();
                        txt.BackColor = Color.White;
                        txt = txtGroup;
                        txt.BackColor = Color.LightYellow;
                        return;
                    }
                    sql_ = "SELECT COUNT(*) FROM TBTableList WHERE TableID=@TableID AND TableState=2";
                    if (SqlHelper.ExecuteScalar(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@TableID", txtGroup.Text) }).ToString().Trim() == "0")
                    {
                        ShowMessge(1, "您输入的宴席餐台号不正确！");
                        txtGroup.Select();
                        txt.BackColor = Color.White;
                        txt = txtGroup;
                        txt.BackColor = Color.LightYellow;
                        return;
                    }
                }
                // InputID is yyyyMMdd plus a four-digit daily sequence. MAX over no rows yields
                // DBNull, whose ToString is empty, so the day starts at 0001. Otherwise characters
                // 8 to 11 of the current maximum are incremented, e.g. a maximum ending in 0007
                // gives 0008.
                sql_ = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)=@Day";
                string inputID = SqlHelper.ExecuteScalar(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@Day", dt.ToString("yyyyMMdd")) }).ToString();

                // All 45 slots must be filled before the insert. Only slots 0 to 10 depend on the
                // clock, the session or input; the rest are fixed blanks and zeros.
                SQLiteParameter[] ParmCheckin = new SQLiteParameter[45];
                if (inputID == "")
                {
                    ParmCheckin[0] = new SQLiteParameter("@InputID", dt.ToString("yyyyMMdd") + "0001");
                }
                else
                {
                    ParmCheckin[0] = new SQLiteParameter("@InputID", dt.ToString("yyyyMMdd") + Convert.ToInt32((Convert.ToInt32(inputID.Substring(8, 4)) + 1)).ToString("0000"));
                }
                // inputID now holds the new check-in's ID, which is reused for the copied dishes
                // and the table update.
                inputID = ParmCheckin[0].Value.ToString();
                ParmCheckin[1] = new SQLiteParameter("@CheckInFlag", "0");
                ParmCheckin[2] = new SQLiteParameter("@TableID", id_);
                ParmCheckin[3] = new SQLiteParameter("@GuestCount", txtMan.Text);
                ParmCheckin[4] = new SQLiteParameter("@GuestName", "");
                ParmCheckin[5] = new SQLiteParameter("@StrTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                // Business date: MIN(StartTime) is compared as an HHmm integer with the current
                // time. With an earliest start of 0600, a check-in at 02:30 gives 230 < 600, so
                // the previous day's date is recorded; at 09:15, 915 >= 600 keeps today's date.
                sql_ = "SELECT MIN(StartTime) FROM TBOrderList";
                string strStartTime = SqlHelper.ExecuteScalar(CommandType.Text, sql_).ToString();
                if (strStartTime.Trim() == "")
                {
                    ParmCheckin[6] = new SQLiteParameter("@StrWorkTime", dt.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(dt.ToString("HHmm")) < Convert.ToInt32(strStartTime))
                    {
                        ParmCheckin[6] = new SQLiteParameter("@StrWorkTime", dt.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        ParmCheckin[6] = new SQLiteParameter("@StrWorkTime", dt.ToString("yyyyMMdd"));
                    }
                }
                // The user, place and counter that open the check-in come from the session-wide
                // ParamInfo.
                ParmCheckin[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                ParmCheckin[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                ParmCheckin[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);
                // Shifts are ordered by StartTime, which needs at least four HHmm characters
                // because the loop below slices hours and minutes out of it.
                sql_ = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                DataTable dtTmp = SqlHelper.ExecuteTables(CommandType.Text, sql_);

                // With no shifts, "1" is set here. The else branch below keeps it, because its
                // loop runs zero times and the slot is no longer null. With exactly one shift,
                // that shift is used.
                if (dtTmp.Rows.Count == 0) {
                    ParmCheckin[10] = new SQLiteParameter("@StrOrderID", "1");
                }
                if (dtTmp.Rows.Count == 1)
                {
                    ParmCheckin[10] = new SQLiteParameter("@StrOrderID", dtTmp.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    // A shift matches when its start today is at or before now and the next
                    // shift's start tomorrow is after now; later matching rows overwrite earlier
                    // ones, so the last match wins. If none matches, the last shift is used.
                    for (int i = 0; i < dtTmp.Rows.Count; i++)
                    {
                        // The last shift ends at the first shift's start on the next day. With
                        // shifts at 0600 and 1400, at 15:00 both rows match and the 1400 row is
                        // kept; at 05:00 neither has started, so the fallback below picks 1400.
                        if (i == dtTmp.Rows.Count - 1)
                        {
                            if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtTmp.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtTmp.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt)
                            {
                                if (dt < Convert.ToDateTime(dt.AddDays(1).ToString("yyyy-MM-dd ") + dtTmp.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtTmp.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    ParmCheckin[10] = new SQLiteParameter("@StrOrderID", dtTmp.Rows[i]["OrderID"].ToString());
                                }
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtTmp.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtTmp.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt)
                            {
                                if (dt < Convert.ToDateTime(dt.AddDays(1).ToString("yyyy-MM-dd ") + dtTmp.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtTmp.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    ParmCheckin[10] = new SQLiteParameter("@StrOrderID", dtTmp.Rows[i]["OrderID"].ToString());
                                }
                            }
                        }
                    }
                    if (ParmCheckin[10] == null)
                    {
                        ParmCheckin[10] = new SQLiteParameter("@StrOrderID", dtTmp.Rows[dtTmp.Rows.Count - 1]["OrderID"].ToString());
                    }
                }
                ParmCheckin[11] = new SQLiteParameter("@GroupID", "");
                ParmCheckin[12] = new SQLiteParameter("@ConsumPrice", "0");
                ParmCheckin[13] = new SQLiteParameter("@BaseConsume", "0");
                ParmCheckin[14] = new SQLiteParameter("@Service", "0");
                ParmCheckin[15] = new SQLiteParameter("@Rate", "0");
                ParmCheckin[16] = new SQLiteParameter("@SumShould", "0");
                ParmCheckin[17] = new SQLiteParameter("@CardDisCount", "0");
                ParmCheckin[18] = new SQLiteParameter("@DisCountType", "");
                ParmCheckin[19] = new SQLiteParameter("@DisCountCard", "");
                ParmCheckin[20] = new SQLiteParameter("@PointCard", "");
                ParmCheckin[21] = new SQLiteParameter("@PointNum", "0");
                ParmCheckin[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                ParmCheckin[23] = new SQLiteParameter("@DJDisCount", "0");
                ParmCheckin[24] = new SQLiteParameter("@ReceivedCard", "0");
                ParmCheckin[25] = new SQLiteParameter("@MenberID", "");
                ParmCheckin[26] = new SQLiteParameter("@CardID", "");
                ParmCheckin[27] = new SQLiteParameter("@ReceivedTicket", "0");
                ParmCheckin[28] = new SQLiteParameter("@ReceivedIC", "0");
                ParmCheckin[29] = new SQLiteParameter("@ICCardNO", "");
                ParmCheckin[30] = new SQLiteParameter("@ReceivedCredit", "0");
                ParmCheckin[31] = new SQLiteParameter("@CompanyID", "");
                ParmCheckin[32] = new SQLiteParameter("@IsSettle", "0");
                ParmCheckin[33] = new SQLiteParameter("@SettleType", "0");
                ParmCheckin[34] = new SQLiteParameter("@ReceivedCash", "0");
                ParmCheckin[35] = new SQLiteParameter("@SumCost", "0");
                ParmCheckin[36] = new SQLiteParameter("@MPrice", "0");
                ParmCheckin[37] = new SQLiteParameter("@Memos", "");
                ParmCheckin[38] = new SQLiteParameter("@EndTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                ParmCheckin[39] = new SQLiteParameter("@EndWorkTime", "");
                ParmCheckin[40] = new SQLiteParameter("@EndUserID", "");
                ParmCheckin[41] = new SQLiteParameter("@EndPlaceID", "");
                ParmCheckin[42] = new SQLiteParameter("@EndCounterID", "0");
                ParmCheckin[43] = new SQLiteParameter("@EndOrderID", "0");
                ParmCheckin[44] = new SQLiteParameter("Invoice", "0");
                // The check-in row is written before the banquet dishes are copied, in one
                // transaction with them and the table update, so a failure while copying writes
                // nothing.
                SqlHelper.BeginTransaction();
                // Runs the check-in insert from GetInserTBCheckInQuery with the 45 parameters
                // built above.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), ParmCheckin);
                // Stays 0 for a plain check-in; for a banquet it becomes the table's opening
                // Amount.
                decimal sumSales = 0;
                if (chkGroup.Checked)
                {
                    // The source table's current check-in is found through its TBTableList row,
                    // and only that check-in's lines with BuyFlag 1 or 3 are copied.
                    sql_ = "SELECT InputID FROM TBTableList WHERE TableID=@TableID";
                    string group_InputID = SqlHelper.ExecuteScalar(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@TableID", txtGroup.Text) }).ToString();
                    sql_ = "SELECT * FROM TBConsumList WHERE InputID=@InputID AND (BuyFlag=1 OR BuyFlag=3)";
                    DataTable dtConsum1 = SqlHelper.ExecuteTables(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@InputID", group_InputID) });
                    InsertNewMenu(dtConsum1, inputID, gpDate.GetServerTime());
                    // Sums SPrice times Counts times CountFlag over the source rows as read.
                    // InsertNewMenu expands set menus only in its own copy, so set menus count at
                    // their own price here. For example, a line at 12.5 with Counts 2 and
                    // CountFlag 1 adds 25.
                    for (int i = 0; i < dtConsum1.Rows.Count; i++)
                    {
                        sumSales += Convert.ToDecimal(dtConsum1.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dtConsum1.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(dtConsum1.Rows[i]["CountFlag"].ToString());
                    }
                    // DialogResult No marks a banquet check-in for the caller and OK marks a plain
                    // one; setting it on a modal form also ends the dialog.
                    DialogResult = DialogResult.No;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }
                // The opened table takes TableState 2, the new InputID, the banquet Amount, the
                // deposit text, the check-in time and the waiter ID held in lbUser.Tag.
                SQLiteParameter[] ParmTable = new SQLiteParameter[7];
                ParmTable[0] = new SQLiteParameter("@TableID", id_);
                ParmTable[1] = new SQLiteParameter("@TableState", 2);
                ParmTable[2] = new SQLiteParameter("@InputID", inputID);
                ParmTable[3] = new SQLiteParameter("@Amount", sumSales.ToString());
                ParmTable[4] = new SQLiteParameter("@Deposit", txtDeposit.Text);
                ParmTable[5] = new SQLiteParameter("@CheckInTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                if (lbUser.Tag.ToString() == null)
                {
                    ParmTable[6] = new SQLiteParameter("@UserID", "0");
                }
                else
                {
                    ParmTable[6] = new SQLiteParameter("@UserID", lbUser.Tag.ToString());
                }
                sql_ = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,Deposit=@Deposit,CheckInTime=@CheckInTime,UserID=@UserID WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, ParmTable);
                SqlHelper.EndTransaction(true);
                Close();
            }
            catch (Exception myex)
            {
                throw myex;
            }
            finally
            {
                SqlHelper.EndTransaction(false);
            }
        }

        /// <summary>
        /// Copies consumption rows onto check-in inputID and returns how many TBConsumList rows it
        /// inserted. It works on a copy, so the caller's table keeps its original rows for the
        /// total and for the pass tickets at the end. OrderNo numbers run 1, 2, 3 and onward:
        /// set-menu parents first, then rows matched per place, then leftovers.
        /// </summary>
        private int InsertNewMenu(DataTable dtConsum1,string inputID, DateTime inTime)
        {
            DsReport.AddConsumDataTable dtMsg = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable dtMsg1 = new DsReport.AddConsumDataTable();
            DataRow[] drTmp;
            DataRow dr;
            string PrintName = "";
            int ordernums = 0;
            try
            {
                DataTable dtConsum = dtConsum1.Copy();
                // ClassID 2 rows are set menus. Each one is inserted itself, then its components
                // from TBMenuCompose are added to the copy as MenuType 1 rows and the parent is
                // removed, so the later passes deduct stock and print for the components only.
                DataRow[] drTmpC = dtConsum.Select("ClassID=2");
                DataTable dtCompse = new DataTable();
                if (drTmpC.Length > 0)
                {
                    for (int i = 0; i < drTmpC.Length; i++)
                    {
                        ordernums++;
                        drTmpC[i]["InputID"] = inputID;
                        drTmpC[i]["OrderNo"] = ordernums.ToString();
                        drTmpC[i]["BuyTime"] = inTime;
                        InsertConsum(drTmpC[i]);
                        sql_ = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,B.UnitID UnitID FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID WHERE A.MenuID=@MenuID";
                        dtCompse = SqlHelper.ExecuteTables(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@MenuID", drTmpC[i]["MenuID"].ToString()) });

                        for (int k = 0; k < dtCompse.Rows.Count; k++)
                        {
                            dr = dtConsum.NewRow();
                            dr["MenuID"] = dtCompse.Rows[k]["SubMenuID"].ToString();
                            dr["PlaceID"] = dtCompse.Rows[k]["PlaceID"].ToString();
                            dr["BuyFlag"] = drTmpC[i]["BuyFlag"].ToString();
                            dr["Memos"] = drTmpC[i]["Memos"].ToString();
                            dr["UnitID"] = dtCompse.Rows[k]["UnitID"].ToString();
                            dr["MenuType"] = "1";
                            // Component quantity is the compose Nums times the parent's Counts,
                            // e.g. 2 per set times 3 sets gives 6. These rows are given no
                            // InputID, OrderNo or price, and they are never inserted, because only
                            // MenuType 0 rows are written below.
                            dr["Counts"] = Convert.ToDecimal(dtCompse.Rows[k]["Nums"].ToString()) * Convert.ToDecimal(drTmpC[i]["Counts"].ToString());
                            dtConsum.Rows.Add(dr);
                        }
                        dtConsum.Rows.Remove(drTmpC[i]);
                    }
                }

                // Each consume place gets its own order ticket. Rows are matched on the exact
                // PlaceID text, so a row whose PlaceID lists several places only matches a place
                // row with that same list.
                sql_ = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sql_);
                for (int n = 0; n < dtPlace.Rows.Count; n++)
                {
                    // A fresh ticket table for each place, so lines never carry over from one
                    // place to the next.
                    dtMsg = new DsReport.AddConsumDataTable();
                    drTmp = dtConsum.Select("PlaceID='" + dtPlace.Rows[n]["PlaceID"].ToString() + "'");
                    for (int i = 0; i < drTmp.Length; i++)
                    {
                        // Only MenuType 0 rows, the dishes copied as they stand, are inserted.
                        // Set-menu components pass through this loop only for stock and printing.
                        if (drTmp[i]["MenuType"].ToString().Trim() == "0")
                        {
                            ordernums++;
                            drTmp[i]["InputID"] = inputID;
                            drTmp[i]["OrderNo"] = ordernums.ToString();
                            drTmp[i]["BuyTime"] = inTime;
                            InsertConsum(drTmp[i]);
                        }
                        string myPlaceID = "";
                        // A comma-separated PlaceID is charged to this counter's
                        // ParamInfo.PLACE_ID, the same rule InsertConsum applies.
                        if (drTmp[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            myPlaceID = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            myPlaceID = drTmp[i]["PlaceID"].ToString();
                        }
                        // The menu's IsStock decides whether its own stock is reduced.
                        // SetStockInfo still walks the menu's TBMenuGoods ingredients either way.
                        if (SqlHelper.ExecuteScalar(CommandType.Text, "SELECT IsStock FROM TBMenuList WHERE MenuID=@MenuID", new SQLiteParameter[] { new SQLiteParameter("@MenuID", drTmp[i]["MenuID"].ToString()) }).ToString() == "1")
                        {
                            SetStockInfo( drTmp[i]["MenuID"].ToString(), Convert.ToDecimal(drTmp[i]["Counts"].ToString()), 1, 1, myPlaceID);
                        }
                        else
                        {
                            SetStockInfo( drTmp[i]["MenuID"].ToString(), Convert.ToDecimal(drTmp[i]["Counts"].ToString()), 1, 0, myPlaceID);
                        }

                        dr = dtMsg.NewRow();
                        sql_ = "SELECT MenuName0 FROM TBMenuList WHERE MenuID=@MenuID";
                        string MenuName = SqlHelper.ExecuteScalar(CommandType.Text,sql_, new SQLiteParameter[] { new SQLiteParameter("@MenuID", drTmp[i]["MenuID"].ToString()) }).ToString();
                        // Lines whose BuyFlag is anything other than 1, such as 3, get the <赠送>
                        // suffix on the ticket.
                        if (drTmp[i]["BuyFlag"].ToString().Trim() == "1")
                        {
                            dr["NM"] = MenuName;
                        }
                        else
                        {
                            dr["NM"] = MenuName + "<赠送>";
                        }
                        sql_ = "SELECT UnitName0 FROM TBUnit WHERE UnitID=@UnitID";
                        string UnitName = SqlHelper.ExecuteScalar(CommandType.Text,sql_, new SQLiteParameter[] { new SQLiteParameter("@UnitID", drTmp[i]["UnitID"].ToString()) }).ToString();
                        // Quantity prints with no decimals, then a slash and the unit name from
                        // TBUnit, so 2.00 prints as 2.
                        dr["NUM"] = Convert.ToDecimal(drTmp[i]["Counts"].ToString()).ToString("0") + "/" + UnitName;
                        dr["MSG"] = drTmp[i]["Memos"].ToString();
                        dtMsg.Rows.Add(dr);
                    }
                    if (drTmp.Length > 0)
                    {
                        // Printer choice: a place ID with commas, or a Print0 of 本地打印, gives an
                        // empty printer name. A blank Print0 or 不打印 suppresses printing, and any
                        // other Print0 is used as the printer name.
                        if (dtPlace.Rows[n]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            PrintName = "";
                        }
                        else
                        {
                            if (dtPlace.Rows[n]["Print0"].ToString().Trim() == "")
                            {
                                PrintName = "不打印";
                            }
                            else if (dtPlace.Rows[n]["Print0"].ToString().Trim() == "不打印")
                            {
                                PrintName = "不打印";
                            }
                            else if (dtPlace.Rows[n]["Print0"].ToString().Trim() == "本地打印")
                            {
                                PrintName = "";
                            }
                            else
                            {
                                PrintName = dtPlace.Rows[n]["Print0"].ToString().Trim();
                            }
                        }
                        if (PrintName != "不打印")
                        {
                            // PRINTTYPE1 "0" prints one ticket holding all of this place's lines,
                            // PRINTPAGE1 times. Any other value puts each line on its own ticket,
                            // so 3 lines with PRINTPAGE1 "2" give 6 tickets.
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int k = 0; k < Convert.ToInt32(ParamInfo.PRINTPAGE1); k++)
                                {
                                    PrintAddConsmumTag("点菜单 (" + txtTableID.Text + ")", "即起", "",
                                        PrintName, dtMsg);
                                }
                            }
                            else
                            {
                                for (int i = 0; i < dtMsg.Rows.Count; i++)
                                {
                                    dtMsg1 = new DsReport.AddConsumDataTable();
                                    dr = dtMsg1.NewRow();
                                    for (int j = 0; j < dtMsg.Columns.Count; j++)
                                    {
                                        dr[j] = dtMsg.Rows[i][j];
                                    }
                                    dtMsg1.Rows.Add(dr);
                                    for (int k = 0; k < Convert.ToInt32(ParamInfo.PRINTPAGE1); k++)
                                    {
                                        PrintAddConsmumTag("点菜单 (" + txtTableID.Text.Trim() + ")", "即起", "",
                                            PrintName, dtMsg1);
                                    }
                                }
                            }
                        }
                    }
                }
                // Dishes not matched to a single consume place above are still written.
                foreach (DataRow drLeft in dtConsum.Rows)
                {
                    if (drLeft["MenuType"].ToString().Trim() == "0" && drLeft["InputID"].ToString() != inputID)
                    {
                        ordernums++;
                        drLeft["InputID"] = inputID;
                        drLeft["OrderNo"] = ordernums.ToString();
                        drLeft["BuyTime"] = inTime;
                        InsertConsum(drLeft);
                    }
                }
                sql_ = "";
                // Pass tickets cover places that have a delivery point, sorted by printer so that
                // places sharing a printer sit next to each other and fill one ticket. With places
                // A and B on printer P1 and C on P2, the A and B lines form one P1 ticket, printed
                // when C is reached, and C's ticket prints after the loop.
                sql_ = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sql_);
                PrintName = "";
                dtMsg = new DsReport.AddConsumDataTable();
                for (int n = 0; n < dtPlace.Rows.Count; n++)
                {
                    if (PrintName == dtPlace.Rows[n]["Print0"].ToString().Trim() || PrintName == "")
                    {
                        PrintName = dtPlace.Rows[n]["Print0"].ToString().Trim();
                        // This pass reads the caller's original rows. Set menus therefore appear
                        // as themselves, and MenuName and UnitName come straight from those rows.
                        drTmp = dtConsum1.Select("PlaceID='" + dtPlace.Rows[n]["PlaceID"].ToString() + "'");
                        for (int i = 0; i < drTmp.Length; i++)
                        {
                            dr = dtMsg.NewRow();
                            dr["NM"] = drTmp[i]["MenuName"].ToString();
                            dr["NUM"] = Convert.ToDecimal(drTmp[i]["Counts"].ToString()).ToString("0") + "/" + drTmp[i]["UnitName"].ToString();
                            // Here Memos holds a remark ID. A 0 or blank prints no note, and so
                            // does an ID with no TBRemark row.
                            if (drTmp[i]["Memos"].ToString().Trim() == "0" || drTmp[i]["Memos"].ToString().Trim() == "")
                            {
                                dr["MSG"] = "";
                            }
                            else
                            {
                                sql_ = "SELECT RemarkName0 FROM TBRemark WHERE RemarkID=@RemarkID";
                                object myobj = SqlHelper.ExecuteScalar(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@RemarkID", drTmp[i]["Memos"].ToString()) });
                                if (myobj != null)
                                {
                                    dr["MSG"] = myobj.ToString();
                                }
                                else
                                {
                                    dr["MSG"] = "";
                                }
                            }
                            dtMsg.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        // The printer changed: print the ticket collected so far, if it has lines,
                        // and start a fresh one for the new printer.
                        if (dtMsg.Rows.Count > 0)
                        {
                            PrintAddConsmumTag("传菜单 (" + txtTableID.Text.Trim() + ")", "即起", "", PrintName, dtMsg);
                        }
                        dtMsg = new DsReport.AddConsumDataTable();
                        PrintName = dtPlace.Rows[n]["Print0"].ToString().Trim();
                        drTmp = dtConsum1.Select("PlaceID='" + dtPlace.Rows[n]["PlaceID"].ToString() + "'");
                        for (int i = 0; i < drTmp.Length; i++)
                        {
                            dr = dtMsg.NewRow();
                            dr["NM"] = drTmp[i]["MenuName"].ToString();
                            dr["NUM"] = Convert.ToDecimal(drTmp[i]["Counts"].ToString()).ToString("0") + "/" + drTmp[i]["UnitName"].ToString();
                            if (drTmp[i]["Memos"].ToString().Trim() == "0" || drTmp[i]["Memos"].ToString().Trim() == "")
                            {
                                dr["MSG"] = "";
                            }
                            else
                            {
                                sql_ = "SELECT RemarkName0 FROM TBRemark WHERE RemarkID=@RemarkID";
                                object myobj = SqlHelper.ExecuteScalar(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@RemarkID", drTmp[i]["Memos"].ToString()) });
                                if (myobj != null)
                                {
                                    dr["MSG"] = myobj.ToString();
                                }
                                else
                                {
                                    dr["MSG"] = "";
                                }
                            }
                            dtMsg.Rows.Add(dr);
                        }
                    }
                }
                // The last printer's ticket is only printed here.
                if (dtMsg.Rows.Count > 0)
                {
                    PrintAddConsmumTag("传菜单 (" + txtTableID.Text.Trim() + ")", "即起", "", PrintName, dtMsg);
                }
                return ordernums;
            }
            catch (Exception myex)
            {
                throw myex;
            }
        }

        /// <summary>
        /// Writes one TBConsumList row from a copied consumption row. InputID, OrderNo and BuyTime
        /// are taken as InsertNewMenu set them; prices, flags, counts, unit and class come as they
        /// were on the source line. States is fixed at 1, TerminalID at 0, Memos is written empty
        /// whatever the row holds, and InUser is the logged-in user.
        /// </summary>
        private void InsertConsum(DataRow dr)
        {
            try
            {
                SQLiteParameter[] ParmConsum = new SQLiteParameter[21];
                ParmConsum[0] = new SQLiteParameter("@InputID", dr["InputID"].ToString());
                ParmConsum[1] = new SQLiteParameter("@OrderNo", dr["OrderNo"].ToString());
                ParmConsum[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());
                ParmConsum[3] = new SQLiteParameter("@SPrice", dr["SPrice"].ToString());
                ParmConsum[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                ParmConsum[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                ParmConsum[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());
                // BuyTime is a DateTime set by InsertNewMenu, round-tripped through text into the
                // yyyy-MM-dd HH:mm:ss form used for the other times.
                ParmConsum[7] = new SQLiteParameter("@BuyTime", Convert.ToDateTime(dr["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                ParmConsum[8] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());
                ParmConsum[9] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());
                ParmConsum[10] = new SQLiteParameter("@BuyType", dr["BuyType"].ToString());
                ParmConsum[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());
                ParmConsum[12] = new SQLiteParameter("@CountFlag", dr["CountFlag"].ToString());
                ParmConsum[13] = new SQLiteParameter("@States", "1");
                ParmConsum[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                ParmConsum[15] = new SQLiteParameter("@TerminalID", "0");
                ParmConsum[16] = new SQLiteParameter("@Memos", "");
                // Same place rule as InsertNewMenu: a PlaceID with more than one comma-separated
                // part is stored as this counter's PLACE_ID, otherwise the single ID is stored as
                // given.
                string[] temp = dr["PlaceID"].ToString().Split(',');
                if (temp.Length > 1)
                {
                    ParmConsum[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    ParmConsum[17] = new SQLiteParameter("@PlaceID", temp[0]);
                }
                ParmConsum[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                ParmConsum[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                ParmConsum[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());

                sql_ = "INSERT INTO TBConsumList ";
                sql_ = sql_ + "(InputID,";
                sql_ = sql_ + "OrderNo,";
                sql_ = sql_ + "MenuID,";
                sql_ = sql_ + "SPrice,";
                sql_ = sql_ + "CPrice,";
                sql_ = sql_ + "MPrice,";
                sql_ = sql_ + "Rate,";
                sql_ = sql_ + "BuyTime,";
                sql_ = sql_ + "BuyFlag,";
                sql_ = sql_ + "TargetID,";
                sql_ = sql_ + "BuyType,";
                sql_ = sql_ + "Counts,";
                sql_ = sql_ + "CountFlag,";
                sql_ = sql_ + "States,";
                sql_ = sql_ + "InUser,";
                sql_ = sql_ + "TerminalID,";
                sql_ = sql_ + "Memos,";
                sql_ = sql_ + "PlaceID,";
                sql_ = sql_ + "MenuType,";
                sql_ = sql_ + "UnitID,";
                sql_ = sql_ + "ClassID)";
                sql_ = sql_ + "VALUES";
                sql_ = sql_ + "(@InputID,";
                sql_ = sql_ + "@OrderNo,";
                sql_ = sql_ + "@MenuID,";
                sql_ = sql_ + "@SPrice,";
                sql_ = sql_ + "@CPrice,";
                sql_ = sql_ + "@MPrice,";
                sql_ = sql_ + "@Rate,";
                sql_ = sql_ + "@BuyTime,";
                sql_ = sql_ + "@BuyFlag,";
                sql_ = sql_ + "@TargetID,";
                sql_ = sql_ + "@BuyType,";
                sql_ = sql_ + "@Counts,";
                sql_ = sql_ + "@CountFlag,";
                sql_ = sql_ + "@States,";
                sql_ = sql_ + "@InUser,";
                sql_ = sql_ + "@TerminalID,";
                sql_ = sql_ + "@Memos,";
                sql_ = sql_ + "@PlaceID,";
                sql_ = sql_ + "@MenuType,";
                sql_ = sql_ + "@UnitID,";
                sql_ = sql_ + "@ClassID)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, ParmConsum);
            }
            catch (Exception myex)
            {
                throw myex;
            }
        }

        /// <summary>
        /// Reduces stock for count units of menuID. Its own TBPlaceGoods row at placeId is reduced
        /// when isStock is 1, and then each TBMenuGoods ingredient that is itself stock-tracked is
        /// reduced at that ingredient's own place. flag multiplies every quantity and is 1 from
        /// InsertNewMenu. Errors are reported in a message box instead of reaching the caller.
        /// </summary>
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock,string placeId)
        {
            try
            {
                SQLiteParameter[] ParmPlace;
                if (isStock == 1)
                {
                    ParmPlace = new SQLiteParameter[3];
                    ParmPlace[0] = new SQLiteParameter("@PlaceID", placeId);
                    ParmPlace[1] = new SQLiteParameter("@MenuID", menuID);
                    // The amount is formatted to two decimals, so count 2 with flag 1 subtracts
                    // 2.00.
                    ParmPlace[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));
                    sql_ = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, ParmPlace);
                }

                // Each ingredient comes with its per-unit Nums and its own IsStock and PlaceID,
                // looked up from TBMenuList.
                sql_ = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID=@MenuID";
                DataTable dtTmp = SqlHelper.ExecuteTables(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@MenuID", menuID) });
                for (int j = 0; j < dtTmp.Rows.Count; j++)
                {
                    if (dtTmp.Rows[j]["IsStock"].ToString() == "1")
                    {
                        // placeId is reassigned for each ingredient from that ingredient's
                        // PlaceID, and a comma list falls back to PLACE_ID.
                        string[] grp = dtTmp.Rows[j]["PlaceID"].ToString().Split(',');
                        if (grp.Length > 1)
                        {
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = grp[0];
                        }
                        ParmPlace = new SQLiteParameter[3];
                        ParmPlace[0] = new SQLiteParameter("@PlaceID", placeId);
                        ParmPlace[1] = new SQLiteParameter("@MenuID", dtTmp.Rows[j]["GoodsID"].ToString());
                        // Ingredient amount is Nums times count times flag, so 0.5 per dish for 2
                        // dishes subtracts 1.00.
                        ParmPlace[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dtTmp.Rows[j]["Nums"].ToString()) * count * flag).ToString("0.00"));
                        sql_ = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, ParmPlace);

                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Shared by the waiter label and its arrow. It opens the picker near the form's top edge,
        /// lined up with panel1, and only an OK result replaces the shown name and the Tag that
        /// SetCheckIn saves as UserID.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            if (cmbUser != null)
            {
                cmbUser.Location = new Point(this.Location.X + panel1.Location.X + 3, this.Location.Y + 20);
                if (cmbUser.ShowDialog() == DialogResult.OK)
                {
                    lbUser.Text = cmbUser.SelectText;
                    lbUser.Tag = cmbUser.SelectValue;
                }
            }
        }

        /// <summary>
        /// Digit buttons append their own caption to the current box, e.g. "12" plus 3 gives "123".
        /// Input stops at four characters in every box, matching txtGroup's MaxLength of 4.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            if (txt == null)
            {
                MessageBox.Show("请选择要输入信息的文本框！");
                return;
            }
            if (txt.Text.Length >= 4)
            {
                return;
            }
            txt.Text = txt.Text + ((Button)sender).Text;
        }

        /// <summary>
        /// Clicking a box makes it the keypad target and resets the previous target's highlight;
        /// the deposit and banquet handlers below do the same.
        /// </summary>
        private void txtMan_MouseDown(object sender, MouseEventArgs e)
        {
            txt.BackColor = Color.White;
            txt = txtMan;
            txt.BackColor = Color.LightYellow;
        }

        private void txtDeposit_MouseDown(object sender, MouseEventArgs e)
        {
            txt.BackColor = Color.White;
            txt = txtDeposit;
            txt.BackColor = Color.LightYellow;
        }

        private void txtGroup_MouseDown(object sender, MouseEventArgs e)
        {
            txt.BackColor = Color.White;
            txt = txtGroup;
            txt.BackColor = Color.LightYellow;
        }

        /// <summary>
        /// Closes without writing anything to the database.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Backspace drops the last character; an empty box is left unchanged.
        /// </summary>
        private void btnBak_Click(object sender, EventArgs e)
        {
            if (txt == null)
            {
                MessageBox.Show("请选择要输入信息的文本框！");
                return;
            }
            if (txt.Text.Length > 0)
            {
                txt.Text = txt.Text.Substring(0, txt.Text.Length - 1);
            }
        }

        /// <summary>
        /// Clear empties the current box; SetCheckIn later reads an empty deposit or guest count as
        /// 0.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            if (txt == null)
            {
                MessageBox.Show("请选择要输入信息的文本框！");
                return;
            }
            txt.Text = "";
        }
    }
}
