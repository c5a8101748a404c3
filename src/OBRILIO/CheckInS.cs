#region << 程 序 注 释 >>
/******************************************************************************
系统名 ： 酒店点菜系统
機　能　： 顾客开单画面

修　改　： 2010-07-28
******************************************************************************/
#endregion

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data; 
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    #region << 类 说 明 >>
    /******************************************************************************
    機　能　： 顾客开单类

    修　改　： 2010-07-28
    ******************************************************************************/
    #endregion

    /// <summary>
    /// 顾客开单类
    /// </summary>
    public partial class CheckInS : BaseForm
    {
        /// <summary>
        /// Supplies the server clock through GetServerTime. SetCheckIn reads it once for the whole
        /// header, and InsertNewMenu gets a second reading for the copied detail rows.
        /// </summary>
        GlovalFunction DateTimer = new GlovalFunction();
        /// <summary>
        /// Shared by every method in the class. Each method assigns it just before running a
        /// statement, because InsertConsum and SetStockInfo overwrite it while InsertNewMenu is
        /// still looping.
        /// </summary>
        string sqlStr = "";
        /// <summary>
        /// 热键消息
        /// </summary>
        private const int WM_HOTKEY = 0x0312;

        /// <summary>
        /// 餐台ID
        /// </summary>
        private string id_ = "";

        /// <summary>
        /// 餐台状态
        /// </summary>
        private string state_ = "";

        /// <summary>
        /// The id is the TableID that Load queries and SetCheckIn inserts and updates. The state
        /// argument is only stored.
        /// </summary>
        public CheckInS(string id, string state)
        {
            InitializeComponent();
            id_ = id;
            state_ = state;
        }

        #region <<事件定义>>
        /// <summary>
        /// 窗体启动事件
        /// </summary>
        private void CheckInS_Activated(object sender, EventArgs e)
        {
            // Registers F5 with no modifiers as hotkey id 100 on this form's handle, and does so
            // on every activation. WndProc turns id 100 into moving focus to the OK button.
            Common.Function.HotKey.RegisterHotKey(Handle, 100, Common.Function.HotKey.KeyModifiers.None, Keys.F5);
        }

        /// <summary>
        /// 窗体打开时发生的事件
        /// </summary>
        private void CheckInS_Load(object sender, EventArgs e)
        {
            // Any failure during loading is shown in a message box and the dialog stays open with
            // whatever fields were already filled.
            try
            {
                #region << 变量声明 >>

                // Builds a one-row query. The area name column is "AreaName" followed by
                // ParamInfo.LANGUAGE_FLAG, so a flag of 0 would read AreaName0. Minimum charge and
                // service fee come from TBTableType through the table's TableType.
                sqlStr = " SELECT (SELECT AreaName" + ParamInfo.LANGUAGE_FLAG + " FROM TBTableArea WHERE AreaID=TBTableList.AreaID) AreaName";
                sqlStr += ",(SELECT BaseConsume FROM TBTableType WHERE TypeID=TBTableList.TableType) BaseConsume";
                sqlStr += ",(SELECT Service FROM TBTableType WHERE TypeID=TBTableList.TableType) Service";
                sqlStr += ",UserID";
                // Single quotes are doubled before the ID is spliced into the literal, so an ID
                // written O'1 becomes 'O''1'.
                sqlStr += " FROM TBTableList WHERE TableID='" + id_.Replace("'", "''") + "'";
                DataTable tableData = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);

                // If no TBTableList row has this ID, OK is disabled so SetCheckIn cannot run, and
                // the labels keep their designer placeholder text.
                if (tableData.Rows.Count == 0)
                {
                    ShowMessge(1, "餐台信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    return;
                }
                //区域名称
                txtArea.Text = tableData.Rows[0]["AreaName"].ToString();
                //餐台号
                txtTableID.Text = id_;
                //最低低消
                txtBase.Text = tableData.Rows[0]["BaseConsume"].ToString();
                //餐厅服务费
                txtService.Text = tableData.Rows[0]["Service"].ToString();

                // The table's current waiter is read before tableData is reused for the staff
                // list.
                string strUserID = tableData.Rows[0]["UserID"].ToString();
                // Lists users with UseYN=0 and BusinessRange 0, 4 or 6. The language-suffixed name
                // column is aliased to UserName, so DisplayMember stays fixed whatever the suffix
                // is.
                sqlStr = "SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " UserName,UserID FROM TBUserInfo WHERE UseYN=0 AND (BusinessRange=0 OR BusinessRange=4 OR BusinessRange=6)";
                tableData = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);
                // DataSource is bound first, then the display and value members, and SelectedValue
                // last, so the combo can look up the table's stored waiter among the bound rows.
                cmbUser.DataSource = tableData;
                cmbUser.DisplayMember = "UserName";
                cmbUser.ValueMember = "UserID";
                cmbUser.SelectedValue = strUserID;
                // Starts input at the guest count, the first field in the Enter-key chain.
                txtMan.Select();
                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// 宴席开台改变事件
        /// </summary>
        private void chkGroup_CheckedChanged(object sender, EventArgs e)
        {
            // Checking clears and shows the banquet table box and its note. Unchecking only hides
            // them, so old text stays in the box, but SetCheckIn reads it only while the box is
            // checked.
            if (chkGroup.Checked)
            {
                txtGroup.Text = "";
                txtGroup.Visible = true;
                lbMsg.Visible = true;
                txtGroup.Focus();
            }
            else
            {
                txtGroup.Visible = false;
                lbMsg.Visible = false;
                txtMan.Focus();
            }
        }

        /// <summary>
        /// 顾客开单“确定”按键事件
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {

            // Exceptions rethrown by SetCheckIn end up here as a message box, and the dialog stays
            // open.
            try
            {
                SetCheckIn();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region <<设定顾客开单信息>>
        /// <summary>
        /// 设定顾客开单信息
        /// </summary>
        private void SetCheckIn()
        {

            #region <<变量声明>>
            DataTable dtOrderList;
            // One server time is used for the InputID date prefix, the start and end times, the
            // work date, the meal period and the table's CheckInTime.
            DateTime serverDateTime = DateTimer.GetServerTime();
            SQLiteParameter[] arr;
            #endregion

            try
            {

                #region << 检查输入 >>

                // Empty deposit and guest count become "0" before they are bound as parameters.
                // Text that is not empty is passed on unchanged.
                if (txtDeposit.Text == "")
                {
                    txtDeposit.Text = "0";
                }
                if (txtMan.Text == "")
                {
                    txtMan.Text = "0";

                }
                // In banquet mode a source table number is required, and it must match a
                // TBTableList row whose TableState is 2. Failing either check shows a message and
                // returns before any write.
                if (chkGroup.Checked)
                {
                    if (txtGroup.Text.Trim() == "")
                    {
                        ShowMessge(1, "您已经选择宴席开台，请输入餐台号！");
                        txtGroup.Select();
                        return;
                    }
                    sqlStr = "SELECT COUNT(*) FROM TBTableList WHERE TableID='" + txtGroup.Text.Replace("'", "''") + "' AND TableState=2";
                    // The COUNT(*) result is compared as text, so only an exact "0" rejects the
                    // number.
                    if (SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString().Trim() == "0")
                    {
                        ShowMessge(1, "您输入的宴席餐台号不正确！");
                        txtGroup.Select();
                        return;
                    }
                }

                #endregion

                #region<<添加客单头表(TBCheckIn)>>
                // InputID is yyyyMMdd plus a four-digit serial. It takes the largest ID with
                // today's prefix and adds one, so yyyyMMdd0012 leads to 13 and then to
                // yyyyMMdd0013. If the MAX comes back as an empty string, the serial starts at
                // 0001.
                sqlStr = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + serverDateTime.ToString("yyyyMMdd") + "'";
                string strInputId = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString();
                // The 45 parameters are filled by index and handed as one array to the insert text
                // from GetInserTBCheckInQuery.
                arr = new SQLiteParameter[45];

                if (strInputId == "")
                {
                    arr[0] = new SQLiteParameter("@InputID", serverDateTime.ToString("yyyyMMdd") + "0001");
                }
                else
                {
                    arr[0] = new SQLiteParameter("@InputID", serverDateTime.ToString("yyyyMMdd") + (Convert.ToInt32(strInputId.Substring(8, 4)) + 1).ToString("0000"));
                }
                // From here on, strInputId holds the new ID, which is used for the header, the
                // copied detail rows and the table update.
                strInputId = arr[0].Value.ToString();

                arr[1] = new SQLiteParameter("@CheckInFlag", "0");
                arr[2] = new SQLiteParameter("@TableID", id_);
                arr[3] = new SQLiteParameter("@GuestCount", txtMan.Text);
                arr[4] = new SQLiteParameter("@GuestName", "");
                arr[5] = new SQLiteParameter("@StrTime", serverDateTime.ToString("yyyy-MM-dd HH:mm:ss"));


                // Work date: StartTime values are HHmm digit strings. If the current HHmm is below
                // the earliest start, the order counts toward the previous day. With an earliest
                // start of 0600 and a time of 02:30, 230 < 600, so the work date is yesterday.
                sqlStr = "SELECT MIN(StartTime) FROM TBOrderList";
                string strMinTime = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString();

                if (strMinTime.Trim() == "")
                {
                    arr[6] = new SQLiteParameter("@StrWorkTime", serverDateTime.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(serverDateTime.ToString("HHmm")) < Convert.ToInt32(strMinTime))
                    {
                        arr[6] = new SQLiteParameter("@StrWorkTime", serverDateTime.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        arr[6] = new SQLiteParameter("@StrWorkTime", serverDateTime.ToString("yyyyMMdd"));
                    }
                }

                arr[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                arr[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                arr[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);

                // Meal period: with no period rows the ID is "1", with one row it is that row's
                // OrderID, and with more the rows, sorted by StartTime, go through the window test
                // below.
                sqlStr = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                dtOrderList = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);

                if (dtOrderList.Rows.Count == 0)
                {
                    arr[10] = new SQLiteParameter("@StrOrderID", "1");
                }
                else if (dtOrderList.Rows.Count == 1)
                {
                    arr[10] = new SQLiteParameter("@StrOrderID", dtOrderList.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    // Each period runs from its own start today until the next period's start on
                    // the following day. When several windows match, the later row overwrites the
                    // earlier one. Before the first period's start, the last period is kept.
                    arr[10] = new SQLiteParameter("@StrOrderID", dtOrderList.Rows[dtOrderList.Rows.Count - 1]["OrderID"].ToString());
                    // With starts 0600 A, 1100 B and 1700 C: at 12:00, A matches (06:00 to 11:00
                    // the next day) and so does B, and B wins as the later row. At 20:00, C wins.
                    // At 05:00 none match, so the default C stays.
                    for (int i = 0; i < dtOrderList.Rows.Count; i++)
                    {
                        //最后一个餐别
                        if (i == dtOrderList.Rows.Count - 1)
                        {
                            // Each window edge is built as "yyyy-MM-dd HH:mm:00" from the first
                            // four characters of StartTime and parsed back with
                            // Convert.ToDateTime.
                            if (Convert.ToDateTime(serverDateTime.ToString("yyyy-MM-dd ") + dtOrderList.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrderList.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= serverDateTime
                                && serverDateTime < Convert.ToDateTime(serverDateTime.AddDays(1).ToString("yyyy-MM-dd ") + dtOrderList.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrderList.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                arr[10] = new SQLiteParameter("@StrOrderID", dtOrderList.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(serverDateTime.ToString("yyyy-MM-dd ") + dtOrderList.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrderList.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= serverDateTime
                               && serverDateTime < Convert.ToDateTime(serverDateTime.AddDays(1).ToString("yyyy-MM-dd ") + dtOrderList.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrderList.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                arr[10] = new SQLiteParameter("@StrOrderID", dtOrderList.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                }

                // Totals, discounts, payments and settlement fields start at zero or empty on a
                // new order. EndTime is set to the opening time.
                arr[11] = new SQLiteParameter("@GroupID", "");
                arr[12] = new SQLiteParameter("@ConsumPrice", "0");
                arr[13] = new SQLiteParameter("@BaseConsume", "0");
                arr[14] = new SQLiteParameter("@Service", "0");
                arr[15] = new SQLiteParameter("@Rate", "0");
                arr[16] = new SQLiteParameter("@SumShould", "0");
                arr[17] = new SQLiteParameter("@CardDisCount", "0");
                arr[18] = new SQLiteParameter("@DisCountType", "");
                arr[19] = new SQLiteParameter("@DisCountCard", "");
                arr[20] = new SQLiteParameter("@PointCard", "");
                arr[21] = new SQLiteParameter("@PointNum", "0");
                arr[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                arr[23] = new SQLiteParameter("@DJDisCount", "0");
                arr[24] = new SQLiteParameter("@ReceivedCard", "0");
                arr[25] = new SQLiteParameter("@MenberID", "");
                arr[26] = new SQLiteParameter("@CardID", "");
                arr[27] = new SQLiteParameter("@ReceivedTicket", "0");
                arr[28] = new SQLiteParameter("@ReceivedIC", "0");
                arr[29] = new SQLiteParameter("@ICCardNO", "");
                arr[30] = new SQLiteParameter("@ReceivedCredit", "0");
                arr[31] = new SQLiteParameter("@CompanyID", "");
                arr[32] = new SQLiteParameter("@IsSettle", "0");
                arr[33] = new SQLiteParameter("@SettleType", "0");
                arr[34] = new SQLiteParameter("@ReceivedCash", "0");
                arr[35] = new SQLiteParameter("@SumCost", "0");
                arr[36] = new SQLiteParameter("@MPrice", "0");
                arr[37] = new SQLiteParameter("@Memos", "");
                arr[38] = new SQLiteParameter("@EndTime", serverDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                arr[39] = new SQLiteParameter("@EndWorkTime", "");
                arr[40] = new SQLiteParameter("@EndUserID", "");
                arr[41] = new SQLiteParameter("@EndPlaceID", "");
                arr[42] = new SQLiteParameter("@EndCounterID", "0");
                arr[43] = new SQLiteParameter("@EndOrderID", "0");
                arr[44] = new SQLiteParameter("Invoice", "0");

                //客单类
                SqlHelper.BeginTransaction();
                // The header insert is the first statement inside the transaction begun just
                // above. The detail rows, stock changes and table update that follow run inside
                // the same transaction.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), arr);
                #endregion

                #region <<新开台,保存菜单信息And更新餐台状态>>
                // Stays 0 for an ordinary opening. In banquet mode it becomes the value of the
                // copied items.
                decimal amount = new decimal(0);

                if (chkGroup.Checked)
                {
                    // Banquet mode: the source table's current InputID is looked up, its detail
                    // rows with BuyFlag 1 or 3 are loaded, and InsertNewMenu re-inserts them under
                    // the new InputID and prints them.
                    sqlStr = "SELECT InputID FROM TBTableList WHERE TableID='" + txtGroup.Text.Replace("'", "''") + "'";
                    string inputID = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString();
                    sqlStr = "SELECT * FROM TBConsumList WHERE InputID='" + inputID.Replace("'", "''") + "' AND (BuyFlag=1 OR BuyFlag=3)";
                    DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);

                    //添加新记录
                    InsertNewMenu(dtMenu, strInputId, DateTimer.GetServerTime());

                    //计算金额
                    for (int i = 0; i < dtMenu.Rows.Count; i++)
                    {
                        // Sums SPrice × Counts × CountFlag over the source rows, not over the
                        // expanded copy. A row priced 20 with Counts 2 and CountFlag 1 adds 40,
                        // and a row with CountFlag 0 adds nothing.
                        amount = amount + Convert.ToDecimal(dtMenu.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dtMenu.Rows[i]["Counts"].ToString()) * Convert.ToDecimal(dtMenu.Rows[i]["CountFlag"].ToString());
                    }
                    // The dialog result tells the caller which kind of opening took place: No for
                    // a banquet copy, OK for a plain opening.
                    DialogResult = DialogResult.No;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }

                // Marks the table with TableState 2 and stores the new InputID, amount, deposit,
                // time and waiter, all as named parameters.
                arr = new SQLiteParameter[7];
                arr[0] = new SQLiteParameter("@TableID", id_);
                arr[1] = new SQLiteParameter("@TableState", 2);
                arr[2] = new SQLiteParameter("@InputID", strInputId);
                arr[3] = new SQLiteParameter("@Amount", amount.ToString());
                arr[4] = new SQLiteParameter("@Deposit", txtDeposit.Text);
                arr[5] = new SQLiteParameter("@CheckInTime", serverDateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                // When no waiter is selected, "0" is stored as the UserID.
                if (cmbUser.SelectedValue == null)
                {
                    arr[6] = new SQLiteParameter("@UserID", "0");
                }
                else
                {
                    arr[6] = new SQLiteParameter("@UserID", cmbUser.SelectedValue.ToString());
                }
                sqlStr = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,Deposit=@Deposit,CheckInTime=@CheckInTime,UserID=@UserID WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sqlStr, arr);
                // Commits the header, details and table update together, then closes the dialog.
                SqlHelper.EndTransaction(true);
                Close();

                #endregion
            }
            catch (Exception ex)
            {
                // Passes the failure up to btnOK_Click, which shows it.
                throw ex;
            }
            finally
            {
                // Runs on every exit from the try block, including the validation returns and the
                // path after the commit.
                SqlHelper.EndTransaction(false);
            }
        }

        /// <summary>
        /// 更改宴席信息
        /// </summary>
        /// <param name="dtConsum1">期初开单的信息</param>
        /// <param name="inputID">InputID</param>
        /// <param name="inTime">进入时间</param>
        /// <returns>最后插入明细的序号</returns>
        private int InsertNewMenu(DataTable dtConsum1, string inputID, DateTime inTime)
        {
            // dtPrinted collects the lines for one kitchen place, or for one delivery printer
            // group. dtPrint holds a single line when slips are printed one item at a time.
            DsReport.AddConsumDataTable dtPrinted = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable dtPrint = new DsReport.AddConsumDataTable();
            DataRow[] drWithPlaceID;
            DataRow drPrinted;
            string strPrint = "";
            // A running OrderNo shared by set-meal headers and ordinary items, so the first
            // inserted detail gets 1. Its last value is returned.
            int i = 0;

            try
            {
                // The rows are expanded and removed on a copy. dtConsum1 stays untouched for the
                // delivery slips, which read its MenuName and UnitName columns.
                DataTable dtConsum = dtConsum1.Copy();
                // Rows with ClassID 2 are inserted as they are, then broken into parts from
                // TBMenuCompose, and the header row is dropped from the copy so only its parts are
                // printed and deducted.
                DataRow[] drComposeMenu = dtConsum.Select("ClassID=2");
                DataTable dtCommon = new DataTable();
                //添加套餐中的菜品信息
                if (drComposeMenu.Length > 0)
                {
                    for (int j = 0; j < drComposeMenu.Length; j++)
                    {
                        i = i + 1;
                        // These fields are set on the copy's row because InsertConsum reads
                        // InputID, OrderNo and BuyTime from the row itself.
                        drComposeMenu[j]["InputID"] = inputID;
                        drComposeMenu[j]["OrderNo"] = i.ToString();
                        drComposeMenu[j]["BuyTime"] = inTime;
                        InsertConsum(drComposeMenu[j]);

                        //获取套餐中的菜品信息
                        sqlStr = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,B.UnitID UnitID ";
                        sqlStr += "FROM TBMenuCompose A INNER JOIN TBMenuList AS B ";
                        sqlStr += "ON A.SubMenuID = B.MenuID ";
                        sqlStr += "WHERE A.MenuID='" + drComposeMenu[j]["MenuID"].ToString().Replace("'", "''") + "'";

                        dtCommon = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);
                        //加入菜品列表
                        for (int k = 0; k < dtCommon.Rows.Count; k++)
                        {
                            // Part rows are marked MenuType "1" and inherit the parent's BuyFlag
                            // and Memos. Their count is Nums × parent Counts, so 3 per set with 2
                            // sets gives 6.
                            drPrinted = dtConsum.NewRow();
                            drPrinted["MenuID"] = dtCommon.Rows[k]["SubMenuID"].ToString();
                            drPrinted["PlaceID"] = dtCommon.Rows[k]["PlaceID"].ToString();
                            drPrinted["BuyFlag"] = drComposeMenu[j]["BuyFlag"].ToString();
                            drPrinted["Memos"] = drComposeMenu[j]["Memos"].ToString();
                            drPrinted["UnitID"] = dtCommon.Rows[k]["UnitID"].ToString();
                            drPrinted["MenuType"] = "1";
                            drPrinted["Counts"] = Convert.ToDecimal(dtCommon.Rows[k]["Nums"].ToString()) * Convert.ToDecimal(drComposeMenu[j]["Counts"].ToString());
                            dtConsum.Rows.Add(drPrinted);

                        }
                        // Removal is safe inside the loop because drComposeMenu is a fixed array
                        // that Select returned earlier.
                        dtConsum.Rows.Remove(drComposeMenu[j]);
                    }
                }

                //打印
                sqlStr = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                // Kitchen pass: for each place with IsConsume=1, the copy's rows whose PlaceID
                // text equals that place's ID exactly are gathered, inserted when needed, deducted
                // from stock and printed.
                DataTable printPlace = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);

                for (int i1 = 0; i1 < printPlace.Rows.Count; i1++)
                {
                    dtPrinted = new DsReport.AddConsumDataTable();
                    drWithPlaceID = dtConsum.Select("PlaceID='" + printPlace.Rows[i1]["PlaceID"].ToString() + "'");
                    for (int j = 0; j < drWithPlaceID.Length; j++)
                    {
                        //如果是部门自身的菜品，则插入明细
                        if (drWithPlaceID[j]["MenuType"].ToString().Trim() == "0")
                        {
                            i = i + 1;
                            drWithPlaceID[j]["InputID"] = inputID;
                            drWithPlaceID[j]["OrderNo"] = i.ToString();
                            drWithPlaceID[j]["BuyTime"] = inTime;
                            InsertConsum(drWithPlaceID[j]);
                        }
                        string placeID = "";
                        // A comma-separated PlaceID charges stock to ParamInfo.PLACE_ID. A single
                        // ID charges that place.
                        if (drWithPlaceID[j]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            //合作部门的菜品
                            placeID = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            //自身部门的菜品
                            placeID = drWithPlaceID[j]["PlaceID"].ToString();
                        }
                        // An IsStock of "1" deducts the item itself. In either case SetStockInfo
                        // also deducts the goods listed for it in TBMenuGoods. A flag of 1 means
                        // the count is subtracted.
                        if (SqlHelper.ExecuteScalar(CommandType.Text, "SELECT IsStock FROM TBMenuList WHERE MenuID='" + drWithPlaceID[j]["MenuID"].ToString().Replace("'", "''") + "'").ToString() == "1")
                        {
                            SetStockInfo(drWithPlaceID[j]["MenuID"].ToString(), Convert.ToDecimal(drWithPlaceID[j]["Counts"].ToString()), 1, 1, placeID);
                        }
                        else
                        {
                            SetStockInfo(drWithPlaceID[j]["MenuID"].ToString(), Convert.ToDecimal(drWithPlaceID[j]["Counts"].ToString()), 1, 0, placeID);
                        }

                        drPrinted = dtPrinted.NewRow();
                        sqlStr = "SELECT MenuName0 FROM TBMenuList WHERE MenuID='" + drWithPlaceID[j]["MenuID"].ToString().Replace("'", "''") + "'";
                        string menuName = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString();
                        // Only BuyFlag "1" prints the plain name. Any other flag, such as 3 from
                        // the source rows, gets the suffix.
                        if (drWithPlaceID[j]["BuyFlag"].ToString().Trim() == "1")
                        {
                            drPrinted["NM"] = menuName;
                        }
                        else
                        {
                            drPrinted["NM"] = menuName + "<赠送>";
                        }
                        // UnitID is spliced unquoted into the query, so it is expected to be
                        // numeric text.
                        sqlStr = "SELECT UnitName0 FROM TBUnit WHERE UnitID=" + drWithPlaceID[j]["UnitID"].ToString();
                        string unitName = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString();
                        // The count is printed with no decimals, followed by "/" and the unit
                        // name.
                        drPrinted["NUM"] = (Convert.ToDecimal(drWithPlaceID[j]["Counts"].ToString()).ToString("0") + "/" + unitName);
                        drPrinted["MSG"] = drWithPlaceID[j]["Memos"].ToString();

                        dtPrinted.Rows.Add(drPrinted);

                    }
                    // Choosing the printer: a comma-separated place, or the local-print setting,
                    // gives an empty printer name. An empty setting or the no-print setting skips
                    // printing. Any other text is used as the printer name.
                    if (drWithPlaceID.Length > 0)
                    {
                        if (printPlace.Rows[i1]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            strPrint = "";
                        }
                        else
                        {
                            if (printPlace.Rows[i1]["Print0"].ToString().Trim() == "")
                            {
                                strPrint = "不打印";
                            }
                            else if (printPlace.Rows[i1]["Print0"].ToString().Trim() == "不打印")
                            {
                                strPrint = "不打印";
                            }
                            else if (printPlace.Rows[i1]["Print0"].ToString().Trim() == "本地打印")
                            {
                                strPrint = "";
                            }
                            else
                            {
                                strPrint = printPlace.Rows[i1]["Print0"].ToString().Trim();
                            }
                        }

                        if (strPrint != "不打印")
                        {
                            // With PRINTTYPE1 "0", the whole list is printed PRINTPAGE1 times.
                            // Otherwise each line gets its own slip, printed PRINTPAGE1 times, so
                            // 3 lines and 2 copies make 6 slips.
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int i2 = 0; i2 < Convert.ToInt32(ParamInfo.PRINTPAGE1); i2++)
                                {
                                    PrintAddConsmumTag("点菜单 (" + txtTableID.Text + ")", "即起", "", strPrint, dtPrinted);
                                }
                            }
                            else
                            {
                                for (int i3 = 0; i3 < dtPrinted.Rows.Count; i3++)
                                {
                                    dtPrint = new DsReport.AddConsumDataTable();
                                    DataRow drPrint = dtPrint.NewRow();
                                    // Copies by column index, which works because both tables are
                                    // AddConsumDataTable instances with the same columns.
                                    for (int j1 = 0; j1 < dtPrinted.Columns.Count; j1++)
                                    {
                                        drPrint[j1] = dtPrinted.Rows[i3][j1];
                                    }
                                    dtPrint.Rows.Add(drPrint);
                                    for (int i2 = 0; i2 < Convert.ToInt32(ParamInfo.PRINTPAGE1); i2++)
                                    {
                                        PrintAddConsmumTag("点菜单 (" + txtTableID.Text.Trim() + ")", "即起", "", strPrint, dtPrint);
                                    }
                                }
                            }
                        }
                    }

                }

                // Delivery pass: places with a delivery setting are sorted by printer, so places
                // that share a printer are next to each other. Their lines are pooled and printed
                // as one slip when the printer changes, and once more after the loop.
                sqlStr = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                printPlace = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);

                strPrint = "";
                dtPrinted = new DsReport.AddConsumDataTable();
                for (int i4 = 0; i4 < printPlace.Rows.Count; i4++)
                {
                    // An empty strPrint starts the first group. With P1 and P2 on printer X and P3
                    // on Y, the change at P3 prints P1 and P2 on X, and the flush after the loop
                    // prints P3 on Y.
                    if (strPrint == printPlace.Rows[i4]["Print0"].ToString().Trim() || strPrint == "")
                    {
                        strPrint = printPlace.Rows[i4]["Print0"].ToString().Trim();
                        drWithPlaceID = dtConsum1.Select("PlaceID='" + printPlace.Rows[i4]["PlaceID"].ToString() + "'");

                        for (int j = 0; j < drWithPlaceID.Length; j++)
                        {
                            drPrinted = dtPrinted.NewRow();
                            //添加基本信息
                            drPrinted["NM"] = drWithPlaceID[j]["MenuName"].ToString();
                            drPrinted["NUM"] = (Convert.ToDecimal(drWithPlaceID[j]["Counts"].ToString()).ToString("0") + "/" + drWithPlaceID[j]["UnitName"].ToString());

                            // A Memos value of "0" or empty prints no note. Any other value is
                            // used as a RemarkID, and a missing remark also prints blank.
                            if (drWithPlaceID[j]["Memos"].ToString().Trim() == "0" || drWithPlaceID[j]["Memos"].ToString().Trim() == "")
                            {
                                drPrinted["MSG"] = "";
                            }
                            else
                            {
                                sqlStr = "SELECT RemarkName0 FROM TBRemark WHERE RemarkID=" + drWithPlaceID[j]["Memos"].ToString();
                                object dbRemark = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr);
                                if (dbRemark != null)
                                {
                                    drPrinted["MSG"] = dbRemark.ToString();
                                }
                                else
                                {
                                    drPrinted["MSG"] = "";
                                }
                            }
                            dtPrinted.Rows.Add(drPrinted);

                        }

                    }
                    else
                    {
                        //有不同打印方式
                        if (dtPrinted.Rows.Count > 0)
                        {
                            PrintAddConsmumTag("传菜单 (" + txtTableID.Text.Trim() + ")", "即起", "", strPrint, dtPrinted);
                        }

                        // Starts a fresh list for the new printer after the previous group was
                        // printed.
                        dtPrinted = new DsReport.AddConsumDataTable();
                        strPrint = printPlace.Rows[i4]["Print0"].ToString().Trim();
                        drWithPlaceID = dtConsum1.Select("PlaceID='" + printPlace.Rows[i4]["PlaceID"].ToString() + "'");

                        for (int j = 0; j < drWithPlaceID.Length; j++)
                        {
                            drPrinted = dtPrinted.NewRow();
                            //添加基本信息
                            drPrinted["NM"] = drWithPlaceID[j]["MenuName"].ToString();
                            drPrinted["NUM"] = (Convert.ToDecimal(drWithPlaceID[j]["Counts"].ToString()).ToString("0") + "/" + drWithPlaceID[j]["UnitName"].ToString());

                            if (drWithPlaceID[j]["Memos"].ToString().Trim() == "0" || drWithPlaceID[j]["Memos"].ToString().Trim() == "")
                            {
                                drPrinted["MSG"] = "";
                            }
                            else
                            {
                                sqlStr = "SELECT RemarkName0 FROM TBRemark WHERE RemarkID=" + drWithPlaceID[j]["Memos"].ToString();
                                object dbRemark = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr);
                                if (dbRemark != null)
                                {
                                    drPrinted["MSG"] = dbRemark.ToString();
                                }
                                else
                                {
                                    drPrinted["MSG"] = "";
                                }
                            }
                            dtPrinted.Rows.Add(drPrinted);
                        }
                    }

                }
                // Prints the last group, which no printer change inside the loop flushed.
                if (dtPrinted.Rows.Count > 0)
                {
                    PrintAddConsmumTag("传菜单 (" + txtTableID.Text.Trim() + ")", "即起", "", strPrint, dtPrinted);
                }

                // The highest OrderNo assigned, or 0 if nothing was inserted.
                return i;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 将加菜信息插入明细表
        /// </summary>
        /// <param name="dr">DataRow</param>
        private void InsertConsum(DataRow dr)
        {
            try
            {

                #region <<变量声明>>
                // Everything is taken from the row's own fields except States "1", InUser as the
                // current user, TerminalID "0" and an empty Memos, which are fixed whatever the
                // row holds.
                SQLiteParameter[] arr = new SQLiteParameter[21];

                #endregion

                #region << 向明细表插入新记录 >>
                arr[0] = new SQLiteParameter("@InputID", dr["InputID"].ToString());
                arr[1] = new SQLiteParameter("@OrderNo", dr["OrderNo"].ToString());
                arr[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());
                arr[3] = new SQLiteParameter("@SPrice", dr["SPrice"].ToString());
                arr[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                arr[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                arr[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());
                // BuyTime goes through a string and is parsed back so it is stored as "yyyy-MM-dd
                // HH:mm:ss".
                arr[7] = new SQLiteParameter("@BuyTime", Convert.ToDateTime(dr["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                arr[8] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());
                arr[9] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());
                arr[10] = new SQLiteParameter("@BuyType", dr["BuyType"].ToString());
                arr[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());
                arr[12] = new SQLiteParameter("@CountFlag", dr["CountFlag"].ToString());
                arr[13] = new SQLiteParameter("@States", "1");
                arr[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                arr[15] = new SQLiteParameter("@TerminalID", "0");
                arr[16] = new SQLiteParameter("@Memos", "");
                string strTmp = dr["PlaceID"].ToString();
                // A PlaceID with more than one comma-separated part is stored as
                // ParamInfo.PLACE_ID, so "3,5" becomes the current place, while "3" stays "3".
                string[] arrTmp = strTmp.Split(new char[]{','});
                if (arrTmp.Length > 1)
                {
                    arr[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    arr[17] = new SQLiteParameter("@PlaceID", arrTmp[0]); 
                }
                arr[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                arr[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                arr[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());

                // The column list and the VALUES list follow the same order as the parameter
                // array.
                sqlStr = "INSERT INTO TBConsumList ";
                sqlStr += "(InputID,";
                sqlStr += "OrderNo,";
                sqlStr += "MenuID,";
                sqlStr += "SPrice,";
                sqlStr += "CPrice,";
                sqlStr += "MPrice,";
                sqlStr += "Rate,";
                sqlStr += "BuyTime,";
                sqlStr += "BuyFlag,";
                sqlStr += "TargetID,";
                sqlStr += "BuyType,";
                sqlStr += "Counts,";
                sqlStr += "CountFlag,";
                sqlStr += "States,";
                sqlStr += "InUser,";
                sqlStr += "TerminalID,";
                sqlStr += "Memos,";
                sqlStr += "PlaceID,";
                sqlStr += "MenuType,";
                sqlStr += "UnitID,";
                sqlStr += "ClassID)";
                sqlStr += "VALUES";
                sqlStr += "(@InputID,";
                sqlStr += "@OrderNo,";
                sqlStr += "@MenuID,";
                sqlStr += "@SPrice,";
                sqlStr += "@CPrice,";
                sqlStr += "@MPrice,";
                sqlStr += "@Rate,";
                sqlStr += "@BuyTime,";
                sqlStr += "@BuyFlag,";
                sqlStr += "@TargetID,";
                sqlStr += "@BuyType,";
                sqlStr += "@Counts,";
                sqlStr += "@CountFlag,";
                sqlStr += "@States,";
                sqlStr += "@InUser,";
                sqlStr += "@TerminalID,";
                sqlStr += "@Memos,";
                sqlStr += "@PlaceID,";
                sqlStr += "@MenuType,";
                sqlStr += "@UnitID,";
                sqlStr += "@ClassID)";

                SqlHelper.ExecuteNonQuery(CommandType.Text, sqlStr, arr);

                #endregion
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 更新部门库存信息And套菜库存信息
        /// </summary>
        /// <param name="menuID">菜品编码</param>
        /// <param name="count">数量</param>
        /// <param name="flag">标识</param>
        /// <param name="isStock">是否计库存</param>
        /// <param name="placeId">部门ID</param>
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            // Errors here are shown and not rethrown, so InsertNewMenu goes on with the next item
            // inside the same transaction.
            try
            {
                SQLiteParameter[] arr;

                //计库存
                if (isStock == 1)
                {
                    #region << 部门库存信息 >>
                    arr = new SQLiteParameter[3];
                    arr[0] = new SQLiteParameter("@PlaceID", placeId);
                    arr[1] = new SQLiteParameter("@MenuID", menuID);
                    // The amount deducted is count × flag with two decimals, so 2 portions with
                    // flag 1 subtract "2.00" from the row matching this place and menu.
                    arr[2] = new SQLiteParameter("@Stock", (Convert.ToDecimal(count * flag)).ToString("0.00"));

                    sqlStr = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlStr, arr);
                    #endregion
                }

                #region <<套菜库存>>

                // Every goods row listed in TBMenuGoods for this menu is checked, whatever isStock
                // was. Each goods row with IsStock 1 loses Nums × count × flag, so Nums 0.5 and a
                // count of 4 subtract "2.00".
                sqlStr = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,";
                sqlStr += "(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID";
                sqlStr += " FROM TBMenuGoods WHERE MenuID='" + menuID.Replace("'", "''") + "'";
                DataTable dtGoods = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);

                for (int j = 0; j < dtGoods.Rows.Count; j++)
                {
                    if (dtGoods.Rows[j]["IsStock"].ToString() == "1")
                    {
                        string[] arrTmp = dtGoods.Rows[j]["PlaceID"].ToString().Split(new char[] { ',' });
                        if (arrTmp.Length > 1)
                        {
                            // placeId is recomputed for each goods row from that goods row's own
                            // PlaceID, using the same comma rule as for the item.
                            placeId = ParamInfo.PLACE_ID;                            
                        }
                        else
                        {
                            placeId = arrTmp[0];
                        }

                        arr = new SQLiteParameter[3];
                        arr[0] = new SQLiteParameter("@PlaceID", placeId);
                        arr[1] = new SQLiteParameter("@MenuID", dtGoods.Rows[j]["GoodsID"].ToString());
                        arr[2] = new SQLiteParameter("@Stock", (Convert.ToDecimal(Convert.ToDecimal(dtGoods.Rows[j]["Nums"].ToString()) * count * flag)).ToString("0.00"));

                        sqlStr = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";

                        SqlHelper.ExecuteNonQuery(CommandType.Text, sqlStr, arr);
                    }
                }
                #endregion

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region << 键盘操作 >>

        /// <summary>
        /// 人数Enter转换焦点事件
        /// </summary>
        private void txtMan_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus along the form: guest count, then waiter, then remark, then the
            // banquet table or OK.
            if (e.KeyChar == '\r')
            {
                cmbUser.Select();
            }
        }

        /// <summary>
        /// 服务生Enter转换焦点事件
        /// </summary>
        private void cmbUser_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtRemark.Select();
            }
        }

        /// <summary>
        /// 顾客开单备注Enter转换焦点事件
        /// </summary>
        private void txtRemark_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // The banquet table box is visible only while its checkbox is checked, so it is
                // skipped when hidden.
                if (txtGroup.Visible)
                {
                    txtGroup.Select();
                }
                else
                {
                    btnOK.Select();
                }
            }
        }

        /// <summary>
        /// 宴席餐台号Enter转换焦点事件
        /// </summary>
        private void txtGroup_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // After a banquet table number is entered, Enter moves focus to OK.
                btnOK.Select();
            }
        }

        #endregion

        #region << 热键定义 >>
        protected override void WndProc(ref Message m)
        {
            // WM_HOTKEY is the Windows message sent for a registered hotkey, and WParam carries
            // the id given at registration.
            switch (m.Msg)
            {
                case WM_HOTKEY:
                    switch (m.WParam.ToInt32())
                    {

                        case 100:
                            // Id 100 is the F5 registration made in the Activated handler. It only
                            // moves focus to OK and does not press it.
                            btnOK.Focus();
                            break;
                    }
                    break;
            }
            // Every message, the hotkey included, is still passed on to the base form.
            base.WndProc(ref m);
        }
        #endregion

        private void txtDeposit_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the deposit box moves focus to OK.
            if (e.KeyChar == '\r')
            {
                btnOK.Select();
            }
        }
    }
}
