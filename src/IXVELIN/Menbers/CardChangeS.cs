/*
 * Lets an operator move a member to a new card number and records that change. The constructor
 * keeps the member ID and an optional order ID; on load, an empty order ID fills the read-only
 * fields from TBMenberInfo, while a given one also reloads both card numbers of that order from
 * TBCardBusiness. Saving checks the new number, then AccessMessage either inserts a TBCardBusiness
 * row under a generated order ID or updates the existing row, and in both cases writes the new
 * card into TBMenberInfo before closing. The orderID_ field decides which path load and save take.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Controls;
using GPCY_Library.Protocol;

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    /// <summary>
    /// 会员换卡窗体
    /// </summary>
    public partial class CardChangeS : BaseForm
    {
        #region 声明公共变量

        /// <summary>
        /// Handler shape for the CheckMemberInfo event; subscribers receive a protocol Message
        /// object.
        /// </summary>
        public delegate void SendMsgEventHandler(GPCY_Library.Protocol.Message e);
        public event SendMsgEventHandler CheckMemberInfo;
        /// <summary>
        /// Member whose card is changed; set once in the constructor and used as the key in the
        /// member and card-business lookups below.
        /// </summary>
        private string menberID_ = "";
        /// <summary>
        /// Empty means a new card change, non-empty names an existing TBCardBusiness order to edit;
        /// AccessMessage overwrites it with the generated ID after a successful insert.
        /// </summary>
        private string orderID_ = "";
        #endregion

        #region 声明构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="menberID">会员ID</param>
        /// <param name="orderID">订单ID</param>
        public CardChangeS(string menberID, string orderID)
        {
            InitializeComponent();

            // Only a language flag of "1" triggers GetLanguage, which runs after
            // InitializeComponent so the controls on this form already exist; the same flag is
            // appended to the name column in the queries below.
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }

            // The values are only stored here; nothing is queried until Load, so the controls are
            // filled when the form is shown.
            menberID_ = menberID;
            orderID_ = orderID;
        }
        #endregion

        #region 窗体加载事件
        private void CardChangeS_Load(object sender, System.EventArgs e)
        {
            try
            {
                // An empty order ID shows the member's current card for a new change; otherwise
                // the stored order is reloaded for editing.
                if (orderID_ == "")
                {
                    CreateControls();
                }
                else
                {
                    GetChangeInfo();
                }

                // Focus goes to the new-card box, the only editable field; an exception from
                // either loader skips this and is reported below.
                txtCardID1.Select();
            }
            catch (Exception ex)
            {
                // The form stays open with whatever fields were filled before the failure.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CreateControls()
        {
            // The column read is "MenberName" followed by the language flag, aliased back to
            // MenberName so the row lookup below works for any flag value.
            string sql = "SELECT MenberName" + ParamInfo.LANGUAGE_FLAG +
                         " MenberName,CardID FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
            // No matching member disables saving and leaves the fields blank.
            if (dt.Rows.Count == 0)
            {
                btnSave.Enabled = false;
            }
            else
            {
                txtMenberID.Text = menberID_;
                txtName.Text = dt.Rows[0]["MenberName"].ToString();
                txtCardID0.Text = dt.Rows[0]["CardID"].ToString();
                // Cleared so the operator must type the new number.
                txtCardID1.Text = "";
                txtCardID1.Select();
            }
        }

        private void GetChangeInfo()
        {
            // Edit mode takes the name from TBMenberInfo as above, but both card numbers from the
            // stored order, so the form shows what was saved earlier rather than the member's
            // current card.
            string sql = "SELECT MenberName" + ParamInfo.LANGUAGE_FLAG +
                         " MenberName,CardID FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
            if (dt.Rows.Count == 0)
            {
                btnSave.Enabled = false;
            }
            else
            {
                txtMenberID.Text = menberID_;
                txtName.Text = dt.Rows[0]["MenberName"].ToString();
                // Matched on member and order together; if no such order row exists, Rows[0]
                // throws and CardChangeS_Load reports the error.
                sql = "SELECT CardID,NewCardID FROM TBCardBusiness WHERE MenberID='" + EscapeSql(menberID_) + "' AND OrderID='" + EscapeSql(orderID_) + "'";
                dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                txtCardID0.Text = dt.Rows[0]["CardID"].ToString();
                txtCardID1.Text = dt.Rows[0]["NewCardID"].ToString();
                txtCardID1.Select();
            }
        }
        #endregion

        #region 保存会员换卡记录事件
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty, because the text is trimmed before comparing.
            if (txtCardID1.Text.Trim() == "")
            {
                ShowMessge(8, "请输入新会员卡号码！");
                txtCardID1.Focus();
                return;
            }
            else
            {
                //判断是否存在当前卡上
                if (orderID_.Trim() == "")
                {
                    // Only a new change checks for duplicates: any member already holding the
                    // trimmed number, this member included, blocks the save; edit mode skips the
                    // check.
                    string sql = "SELECT COUNT(*) FROM TBMenberInfo WHERE CardID='" + EscapeSql(txtCardID1.Text.Trim()) + "'";
                    if (Convert.ToInt32(SqlHelper.ExecuteScalar(CommandType.Text, sql)) > 0)
                    {
                        ShowMessge(9, "系统中已经存在当前的会员卡号，请输入其它卡号！");
                        txtCardID1.Focus();
                        return;
                    }
                }
               
                // Validation passed; the write, the member card update and closing the form all
                // happen there.
                AccessMessage();
            }
        }

        // 更新会员卡信息表
        private void UpdateCarInfo(string menberID, string CardID)
        {
            // Replaces the member's card number and sets States to 'U'; both values are bound as
            // parameters, so no quote escaping is needed here.
            string sql = "UPDATE TBMenberInfo SET CardID=@CardID,States='U' WHERE MenberID=@MenberID";
            SQLiteParameter[] parameters = new SQLiteParameter[2];
            parameters[0] = new SQLiteParameter("@CardID", CardID);
            parameters[1] = new SQLiteParameter("@MenberID", menberID);
            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
        }

        // 转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so a value stays inside its quoted SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// 保存会员换卡记录
        /// </summary>
        public void AccessMessage()
        {
            // Any failure, including an empty TBSystemConfig table making Rows[0] throw, lands in
            // the catch and leaves the form open.
            try
            {
                //获取门店信息表
                string sql = "SELECT ShopID,ShopName FROM TBSystemConfig";
                DataTable dtShopInfo = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // Only the first configuration row is read; its shop ID prefixes each generated
                // order ID and its shop name is stored on the record.
                string shopID = dtShopInfo.Rows[0]["ShopID"].ToString();
                string shopName = dtShopInfo.Rows[0]["ShopName"].ToString();

                // An empty order id means a new card change: a Flag "8" row is inserted and a new
                // order id is generated. A non-empty order id means an existing record is edited:
                // its row is updated in place with Flag "8".
                if (orderID_.Trim() == "")
                {
                    //判断是否存在当前卡上
                    sql = "SELECT COUNT(*) FROM TBMenberInfo WHERE CardID='" + EscapeSql(txtCardID1.Text.Trim()) + "'";
                    // The duplicate check repeats here, so a caller of this public method is
                    // checked even without the save button; a hit returns before anything is
                    // written.
                    if (Convert.ToInt32(SqlHelper.ExecuteScalar(CommandType.Text, sql)) > 0)
                    {
                        ShowMessge(9, "系统中已经存在当前的会员卡号，请输入其它卡号！");
                        txtCardID1.Focus();
                        return;
                    }

                    //生成订单ID
                    sql = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + EscapeSql(menberID_) + "' AND " +
                          "SUBSTR(OrderID,1," + shopID.Length + ")='" + EscapeSql(shopID) + "' AND SUBSTR(OrderID," + (shopID.Length + 1) + ",6)='" +
                          DateTime.Now.ToString("yyyyMM") + "'";
                    // MAX covers only this member's orders whose ID starts with the shop ID
                    // followed by the current yyyyMM, so numbering restarts each month and runs
                    // per member; an empty result string means no prior order.
                    string newOrderID = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                    if (newOrderID.Trim() == "")
                    {
                        // The first order for this member, shop and month gets suffix 0001.
                        newOrderID = shopID + DateTime.Now.ToString("yyyyMM") + "0001";
                    }
                    else
                    {
                        // The last four characters of the highest ID are incremented and
                        // zero-padded: with shop ID S1 and a maximum ending in 0007, the new ID is
                        // S1 plus the current yyyyMM plus 0008.
                        newOrderID = shopID + DateTime.Now.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(newOrderID.Substring(newOrderID.Length - 4)) + 1)).ToString("0000");
                    }


                    // One parameter per column of the INSERT below; amount and count fields are
                    // fixed at "0" and reference fields at "", so the record carries only the card
                    // numbers, the member's balances and the operator.
                    SQLiteParameter[] parameters = new SQLiteParameter[25];
                    //会员ID
                    parameters[0] = new SQLiteParameter("@MenberID", txtMenberID.Text);
                    //订单ID
                    parameters[1] = new SQLiteParameter("@OrderID", newOrderID);
                    //会员卡号
                    parameters[2] = new SQLiteParameter("@CardID", txtCardID0.Text);
                    //门店名称
                    parameters[3] = new SQLiteParameter("@ShopName", shopName);
                    //业务标识
                    parameters[4] = new SQLiteParameter("@Flag", "8");
                    //收付金额
                    parameters[5] = new SQLiteParameter("@AmountInOut", "0");
                    //服务费
                    parameters[6] = new SQLiteParameter("@AmountService", "0");
                    //原始单据号
                    parameters[7] = new SQLiteParameter("@InputID", "");
                    //业务金额
                    parameters[8] = new SQLiteParameter("@AmountConsum", "0");
                    //发生储值
                    parameters[9] = new SQLiteParameter("@AmountMoney", "0");
                    //发生积分
                    parameters[10] = new SQLiteParameter("@AmountPoint", "0");
                    //商品ID
                    parameters[11] = new SQLiteParameter("@GoodsID", "");
                    //商品个数
                    parameters[12] = new SQLiteParameter("@GoodsNum", "0");
                    //扣除积分
                    parameters[13] = new SQLiteParameter("@MinusPoint", "0");
                    //异动会员ID
                    parameters[14] = new SQLiteParameter("@MenberIDMobile", "");
                    //异动会员卡号ID
                    parameters[15] = new SQLiteParameter("@CardIDMobile", "");
                    //异动会员卡号储值
                    parameters[16] = new SQLiteParameter("@AmountMobile", "0");
                    //会员的储值
                    
                    sql = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    // If the member row is gone, the record is still written with zero balances.
                    if (dt.Rows.Count == 0)
                    {
                        //储值余额
                        parameters[17] = new SQLiteParameter("@AmountBalance", "0");
                        //积分余额
                        parameters[18] = new SQLiteParameter("@PointBalance", "0");
                    }
                    else
                    {
                        // The member's current stored value and points are copied as text at the
                        // time of the change.
                        parameters[17] = new SQLiteParameter("@AmountBalance", dt.Rows[0]["Amount"].ToString());
                        parameters[18] = new SQLiteParameter("@PointBalance", dt.Rows[0]["Point"].ToString());
                    }
                    
                    //新出入卡号
                    parameters[19] = new SQLiteParameter("@NewCardID", txtCardID1.Text);
                    //入库时间
                    parameters[20] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    //入库人员编码
                    parameters[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    // UserName0 and UserName1 both fall back to the raw user ID when the user is
                    // missing from TBUserInfo.
                    sql = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + EscapeSql(ParamInfo.USER_ID) + "'";
                    dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dt.Rows.Count == 0)
                    {
                        parameters[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_ID);
                        parameters[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_ID);
                    }
                    else
                    {
                        parameters[22] = new SQLiteParameter("@UserName0", dt.Rows[0]["UserName0"].ToString());
                        parameters[23] = new SQLiteParameter("@UserName1", dt.Rows[0]["UserName1"].ToString());
                    }
                    //上传日期时间 
                    parameters[24] = new SQLiteParameter("@DownDate", DateTime.Now.ToString("yyyyMMddHHmmss"));

                    // The column list and the VALUES list must keep the same order and use exactly
                    // the 25 parameter names set above.
                    sql = "INSERT INTO TBCardBusiness ";
                    sql += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                    sql += "VALUES";
                    sql += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
                    // Storing the new ID puts the form into edit mode, although it closes right
                    // after.
                    orderID_ = newOrderID;

                    // The member's card is switched only after the business row is written; if
                    // this update throws, the inserted row remains and the catch reports the
                    // error.
                    UpdateCarInfo(menberID_, txtCardID1.Text);
                    // Success is reported before the form closes at the end of the try.
                    ShowMessge(6, "会员换卡成功！");
                }
                else
                {

                    // Edit mode uses 22 parameters: GoodsID, GoodsNum and MinusPoint are left out,
                    // so the UPDATE keeps those columns as stored.
                    SQLiteParameter[] parameters = new SQLiteParameter[22];
                    //会员ID
                    parameters[0] = new SQLiteParameter("@MenberID", txtMenberID.Text);
                    //订单ID
                    parameters[1] = new SQLiteParameter("@OrderID", orderID_);
                    //会员卡号
                    parameters[2] = new SQLiteParameter("@CardID", txtCardID0.Text);
                    //门店名称
                    parameters[3] = new SQLiteParameter("@ShopName", shopName);
                    //业务标识
                    parameters[4] = new SQLiteParameter("@Flag", "8");
                    //收付金额
                    parameters[5] = new SQLiteParameter("@AmountInOut", "0");
                    //服务费
                    parameters[6] = new SQLiteParameter("@AmountService", "0");
                    //原始单据号
                    parameters[7] = new SQLiteParameter("@InputID", "");
                    //业务金额
                    parameters[8] = new SQLiteParameter("@AmountConsum", "0");
                    //发生储值
                    parameters[9] = new SQLiteParameter("@AmountMoney", "0");
                    //发生积分
                    parameters[10] = new SQLiteParameter("@AmountPoint", "0");
                    //异动会员ID
                    parameters[11] = new SQLiteParameter("@MenberIDMobile", "");
                    //异动会员卡号ID
                    parameters[12] = new SQLiteParameter("@CardIDMobile", "");
                    //异动会员卡号储值
                    parameters[13] = new SQLiteParameter("@AmountMobile", "0");
                    //会员的储值
                    
                    sql = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
                    // Balances are re-read, so saving an edit refreshes the snapshot to the
                    // member's current values.
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dt.Rows.Count == 0)
                    {
                        //储值余额
                        parameters[14] = new SQLiteParameter("@AmountBalance", "0");
                        //积分余额
                        parameters[15] = new SQLiteParameter("@PointBalance", "0");
                    }
                    else
                    {
                        parameters[14] = new SQLiteParameter("@AmountBalance", dt.Rows[0]["Amount"].ToString());
                        parameters[15] = new SQLiteParameter("@PointBalance", dt.Rows[0]["Point"].ToString());
                    }

                    //新出入卡号
                    parameters[16] = new SQLiteParameter("@NewCardID", txtCardID1.Text);
                    //入库时间
                    parameters[17] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    //入库人员编码
                    parameters[18] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    // Same operator lookup and fallback as the insert path; InUser and the names
                    // become whoever saves the edit.
                    sql = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + EscapeSql(ParamInfo.USER_ID) + "'";
                    dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dt.Rows.Count == 0)
                    {
                        parameters[19] = new SQLiteParameter("@UserName0", ParamInfo.USER_ID);
                        parameters[20] = new SQLiteParameter("@UserName1", ParamInfo.USER_ID);
                    }
                    else
                    {
                        parameters[19] = new SQLiteParameter("@UserName0", dt.Rows[0]["UserName0"].ToString());
                        parameters[20] = new SQLiteParameter("@UserName1", dt.Rows[0]["UserName1"].ToString());
                    }
                    //上传日期时间 
                    parameters[21] = new SQLiteParameter("@DownDate", DateTime.Now.ToString("yyyyMMddHHmmss"));


                    // Every field except the two keys is rewritten; the row is found by MenberID
                    // and OrderID, which themselves stay unchanged.
                    sql = "UPDATE TBCardBusiness SET ";
                    sql += "CardID=@CardID,ShopName=@ShopName,Flag=@Flag,AmountInOut=@AmountInOut,AmountService=@AmountService,InputID=@InputID,AmountConsum=@AmountConsum,AmountMoney=@AmountMoney,AmountPoint=@AmountPoint,MenberIDMobile=@MenberIDMobile,CardIDMobile=@CardIDMobile,AmountMobile=@AmountMobile,AmountBalance=@AmountBalance,PointBalance=@PointBalance,NewCardID=@NewCardID,InDate=@InDate,InUser=@InUser,UserName0=@UserName0,UserName1=@UserName1,DownDate=@DownDate ";
                    sql += "WHERE MenberID=@MenberID AND OrderID=@OrderID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, parameters);
                    // Edit mode also pushes the new number to the member record, without the
                    // duplicate check the new path makes.
                    UpdateCarInfo(menberID_, txtCardID1.Text);
                    ShowMessge(6, "会员换卡成功！");
                }
                // Reached only after a successful insert or update; early returns and exceptions
                // leave the form open.
                Close();
            }
            catch (Exception ex)
            {
                // Errors from queries or parameter setup are shown, and nothing after the failing
                // step runs.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
    }
}
