/*
 * Moves stored-value balance from one member's card to another member's card. The constructor
 * receives the sending member's ID, and loading fills read-only labels with that member's name and
 * card number from TBMenberInfo. The operator must pass a password check, by button or by pressing
 * Enter in the password box, before saving is enabled; that check also loads the sender's balance
 * into txtAmount. Saving validates the receiving card and amount, then writes one TBCardBusiness
 * row and one balance update for each side, and reloads the form so a further transfer needs a new
 * password check. Enter in each input moves focus along password, receiving card, amount and the
 * save button.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GPCY_Library;
using GPCY_Library.Protocol;
using System.Data.SQLite; 
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function; 

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    /// <summary>
    /// 会员转账
    /// </summary>
    public partial class ChangeMoneyS : BaseForm
    { 
        /// <summary>
        /// Shared buffer for SQL text; each method overwrites it before every query, so no method
        /// relies on a value left by another.
        /// </summary>
        string strSql = "";
        public delegate void SendMsgEventHandler(GPCY_Library.Protocol.Message e);
        public event SendMsgEventHandler CheckMemberInfo; 

        /// <summary>
        /// ID of the sending member, set by the constructor and used as the key for the load, the
        /// password check, the sender's order number and the sender's balance update.
        /// </summary>
        private string menberID_ = "";

        public ChangeMoneyS(string menberID)
        {
            InitializeComponent();
            // GetLanguage(this) is called only when the language flag is "1"; the same flag string
            // also selects the name column in CreateControls.
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
            menberID_ = menberID;
        }

        private void ChangeMoneyS_Load(object sender, EventArgs e)
        {
            try
            {
                // Any exception while loading, such as a database error, is shown in a message box
                // rather than propagating out of the Load event.
                this.CreateControls();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "系统错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //建立基本信息
        private void CreateControls()
        {
            // Saving starts disabled and only a successful password check turns it on; because
            // SaveInfo calls this method after a transfer, each new transfer needs the password
            // again.
            btnSave.Enabled = false;

            // The language flag is appended to the column name, so flag "1" reads MenberName1 and
            // flag "0" reads MenberName0, both aliased to MenberName for the lookup below.
            strSql = "SELECT MenberName" + ParamInfo.LANGUAGE_FLAG + " MenberName,CardID FROM TBMenberInfo WHERE MenberID=@MenberID";
            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenberID", menberID_) });
            // If the member ID matches no row, the method returns before filling any field,
            // leaving the labels as they were and saving disabled.
            if (dt.Rows.Count == 0)
            {
                return;
            }
            txtMenberID.Text = menberID_;
            txtName.Text = dt.Rows[0]["MenberName"].ToString();
            txtCardID.Text = dt.Rows[0]["CardID"].ToString();
            txtPassWord.Text = "";

            txtInCardID.Text = "";
            // The amount box is reset to "0" and the balance label cleared, so any balance shown
            // afterwards comes from a successful password check made after this reset.
            txtInAmount.Text = "0";
            txtAmount.Text = "";

            txtPassWord.Select();
        }

        //验证密码
        private void btnPassWord_Click(object sender, EventArgs e)
        {
            try
            {
                // A row comes back only when both the member ID and the typed password equal the
                // stored values; the password is passed as a parameter exactly as typed, without
                // trimming.
                strSql = "SELECT Amount FROM TBMenberInfo WHERE MenberID=@MenberID AND PassWord=@PassWord";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenberID", menberID_), new SQLiteParameter("@PassWord", txtPassWord.Text) });
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(11, "转出会员卡密码不正确！");
                    txtAmount.Focus();
                    return;
                }
                // On a match the save button is enabled and the sender's stored Amount is copied
                // into txtAmount, which SaveInfo later uses as the upper limit for the transfer.
                btnSave.Enabled = true;
                txtAmount.Text = dt.Rows[0]["Amount"].ToString();

                txtInCardID.Select();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "系统错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //保存
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveInfo();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "系统错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        //保存操作
        private void SaveInfo()
        {
            // Reused for both order numbers: first the sender's, then the receiver's after the
            // first insert and balance update.
            string orderID = "";

            try
            {
                // Cards are compared after trimming, so " 123" typed against card "123" counts as
                // the same card; this check runs before the empty-card check.
                if (txtCardID.Text.Trim() == txtInCardID.Text.Trim())
                {
                    ShowMessge(35, "同一个会员卡不能进行转帐！");
                    txtInCardID.Focus();
                    return;
                }

                // Only the first row of TBSystemConfig is used: its ShopID prefixes both order
                // numbers and ShopName is stored on both business rows. With no row, Rows[0]
                // throws and the catch shows the message.
                strSql = "SELECT ShopID,ShopName FROM TBSystemConfig";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                string shopID = dt.Rows[0]["ShopID"].ToString();
                string shopName = dt.Rows[0]["ShopName"].ToString();

                if (txtInCardID.Text.Trim() == "")
                {
                    ShowMessge(36, "请输入转入会员卡号！");
                    txtInCardID.Focus();
                    return;
                }

                // The receiving card qualifies only if its member's type has IsDeposit '1'; an
                // unknown card and a card of any other type both give message 37.
                strSql = "SELECT Amount,MenberID FROM TBMenberInfo WHERE CardID=@CardID AND MenberTypeID IN (SELECT MenberTypeID FROM TBMenberType WHERE IsDeposit='1')";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@CardID", txtInCardID.Text.Trim()) });
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(37, "转入会员卡号不正确，只有存储卡才能进行转账！");
                    txtInCardID.Focus();
                    return;
                }
                // The receiver's member ID keys its order-number search, its business row and its
                // balance update.
                string toMenberID = dt.Rows[0]["MenberID"].ToString();
                Decimal toAmount = Convert.ToDecimal(dt.Rows[0]["Amount"].ToString());
                if (txtInAmount.Text.Trim() == "")
                {
                    ShowMessge(30, "请输入转入金额！");
                    txtInAmount.Focus();
                    return;
                }
                // Convert.ToDecimal throws FormatException for text that is not a number, which
                // the catch below turns into an error message; zero and negative amounts are
                // rejected here.
                if (Convert.ToDecimal(txtInAmount.Text) <= 0)
                {
                    ShowMessge(31, "转入金额不能小于零！");
                    txtInAmount.Focus();
                    return;
                }
                // The limit is the balance shown by the password check, not a fresh read; e.g. a
                // shown balance of 100 allows 100 but rejects 100.01.
                if (Convert.ToDecimal(txtInAmount.Text) > Convert.ToDecimal(txtAmount.Text))
                {
                    ShowMessge(33, "转入金额不能大于转出会员卡余额！");
                    txtInAmount.Focus();
                    return;
                }

                // Order numbers are ShopID, then the current yyyyMM, then a four-digit sequence.
                // With ShopID "A1" the filter keeps this member's orders whose characters 1–2 are
                // "A1" and characters 3–8 are the current month, and takes the largest.
                strSql = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID=@MenberID AND SUBSTR(OrderID,1," + shopID.Length + ")=@ShopID AND SUBSTR(OrderID," + (shopID.Length + 1) + ",6)=@YearMonth";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenberID", menberID_), new SQLiteParameter("@ShopID", shopID), new SQLiteParameter("@YearMonth", System.DateTime.Now.ToString("yyyyMM")) });
                // MAX over no matching rows yields one row holding NULL, which becomes an empty
                // string here, so both the no-row and the NULL case start the sequence at 0001.
                orderID = dt.Rows.Count == 0 ? "" : dt.Rows[0]["OrderID"].ToString();
                if (orderID.Trim() == "")
                {
                    orderID = shopID + System.DateTime.Now.ToString("yyyyMM") + "0001";
                }
                else
                {
                    // The last four characters are parsed and incremented: a previous "A1" + month
                    // + "0041" gives "A1" + month + "0042". After 9999 the "0000" format yields
                    // five digits, 10000.
                    orderID = shopID + System.DateTime.Now.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(orderID.Substring(orderID.Length - 4)) + 1)).ToString("0000");
                } 
                
                // The inserts and updates that follow run between BeginTransaction and
                // EndTransaction(true); the validation reads above all run before it.
                SqlHelper.BeginTransaction();
                //会员卡转出
                SQLiteParameter[] parm;
                // The 25 parameters match the 25 named values in the INSERT one to one; the
                // outgoing row is marked Flag "6" and its unrelated money and goods fields are
                // zero or empty.
                parm = new SQLiteParameter[25];
                parm[0] = new SQLiteParameter("@MenberID", txtMenberID.Text);
                parm[1] = new SQLiteParameter("@OrderID", orderID);
                parm[2] = new SQLiteParameter("@CardID", txtCardID.Text);
                parm[3] = new SQLiteParameter("@ShopName", shopName);
                parm[4] = new SQLiteParameter("@Flag", "6");
                parm[5] = new SQLiteParameter("@AmountInOut", "0");
                parm[6] = new SQLiteParameter("@AmountService", "0");
                parm[7] = new SQLiteParameter("@InputID", "");
                parm[8] = new SQLiteParameter("@AmountConsum", "0");
                parm[9] = new SQLiteParameter("@AmountMoney", "0");
                parm[10] = new SQLiteParameter("@AmountPoint", "0");
                parm[11] = new SQLiteParameter("@GoodsID", "");
                parm[12] = new SQLiteParameter("@GoodsNum", "0");
                parm[13] = new SQLiteParameter("@MinusPoint", "0");
                // The Mobile fields record the counterpart of the transfer: here the receiving
                // member, the receiving card and the amount moved.
                parm[14] = new SQLiteParameter("@MenberIDMobile", toMenberID);
                parm[15] = new SQLiteParameter("@CardIDMobile", txtInCardID.Text);
                parm[16] = new SQLiteParameter("@AmountMobile", txtInAmount.Text);
                // The sender's balance is re-read from the table rather than taken from txtAmount;
                // e.g. stored Amount 100.00 and a transfer of 30 give AmountBalance 70.00, while
                // Point is copied unchanged. Without a row both balances are recorded as 0.
                strSql = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID=@MenberID";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenberID", menberID_) });
                if (dt.Rows.Count == 0)
                {
                    parm[17] = new SQLiteParameter("@AmountBalance", "0");
                    parm[18] = new SQLiteParameter("@PointBalance", "0");
                }
                else
                {
                    parm[17] = new SQLiteParameter("@AmountBalance", Convert.ToDecimal(Convert.ToDecimal(dt.Rows[0]["Amount"].ToString()) - Convert.ToDecimal(txtInAmount.Text)));
                    parm[18] = new SQLiteParameter("@PointBalance", dt.Rows[0]["Point"].ToString());
                }
                parm[19] = new SQLiteParameter("@NewCardID", "");
                // InDate uses a readable timestamp and DownDate the compact yyyyMMddHHmmss form;
                // each comes from its own DateTime.Now call.
                parm[20] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                parm[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                strSql = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID=@UserID";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@UserID", ParamInfo.USER_ID) });
                // If the current user has no TBUserInfo row, the user ID itself fills both name
                // columns.
                if (dt.Rows.Count == 0)
                {
                    parm[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_ID);
                    parm[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_ID);
                }
                else
                {
                    parm[22] = new SQLiteParameter("@UserName0", dt.Rows[0]["UserName0"].ToString());
                    parm[23] = new SQLiteParameter("@UserName1", dt.Rows[0]["UserName1"].ToString());
                }
                parm[24] = new SQLiteParameter("@DownDate", System.DateTime.Now.ToString("yyyyMMddHHmmss"));

                strSql = "INSERT INTO TBCardBusiness ";
                strSql += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                strSql += "VALUES";
                strSql += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parm);

                //修改会员余额
                strSql = "UPDATE TBMenberInfo SET Amount=@Amount,States='U' WHERE MenberID=@MenberID";
                // The sender's Amount is set to the same value recorded as AmountBalance in its
                // business row, and States is set to 'U'.
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@Amount", parm[17].Value), new SQLiteParameter("@MenberID", menberID_) });

                // The receiver's order number is built the same way but over the receiver's own
                // orders, so the two rows of one transfer can carry different sequence numbers.
                strSql = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID=@MenberID AND SUBSTR(OrderID,1," + shopID.Length + ")=@ShopID AND SUBSTR(OrderID," + (shopID.Length + 1) + ",6)=@YearMonth";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenberID", toMenberID), new SQLiteParameter("@ShopID", shopID), new SQLiteParameter("@YearMonth", System.DateTime.Now.ToString("yyyyMM")) });
                orderID = dt.Rows.Count == 0 ? "" : dt.Rows[0]["OrderID"].ToString();
                if (orderID.Trim() == "")
                {
                    orderID = shopID + System.DateTime.Now.ToString("yyyyMM") + "0001";
                }
                else
                {
                    orderID = shopID + System.DateTime.Now.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(orderID.Substring(orderID.Length - 4)) + 1)).ToString("0000");
                } 
                    
                //会员卡转入
                parm = new SQLiteParameter[25];
                parm[0] = new SQLiteParameter("@MenberID", toMenberID);
                parm[1] = new SQLiteParameter("@OrderID", orderID);
                parm[2] = new SQLiteParameter("@CardID", txtInCardID.Text);
                parm[3] = new SQLiteParameter("@ShopName", shopName);
                // The incoming row is marked Flag "7" and its Mobile fields point back to the
                // sending member and card.
                parm[4] = new SQLiteParameter("@Flag", "7");
                parm[5] = new SQLiteParameter("@AmountInOut", "0");
                parm[6] = new SQLiteParameter("@AmountService", "0");
                parm[7] = new SQLiteParameter("@InputID", "");
                parm[8] = new SQLiteParameter("@AmountConsum", "0");
                parm[9] = new SQLiteParameter("@AmountMoney", "0");
                parm[10] = new SQLiteParameter("@AmountPoint", "0");
                parm[11] = new SQLiteParameter("@GoodsID", "");
                parm[12] = new SQLiteParameter("@GoodsNum", "0");
                parm[13] = new SQLiteParameter("@MinusPoint", "0");
                parm[14] = new SQLiteParameter("@MenberIDMobile", txtMenberID.Text);
                parm[15] = new SQLiteParameter("@CardIDMobile", txtCardID.Text);
                parm[16] = new SQLiteParameter("@AmountMobile", txtInAmount.Text);
                // The receiver is found by trimmed card number; e.g. Amount 50.00 plus a transfer
                // of 30 records AmountBalance 80.00. With no match the transferred amount alone
                // becomes the balance.
                strSql = "SELECT Point,Amount FROM TBMenberInfo WHERE CardID=@CardID";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@CardID", txtInCardID.Text.Trim()) });
                if (dt.Rows.Count == 0)
                {
                    parm[17] = new SQLiteParameter("@AmountBalance", txtInAmount.Text);
                    parm[18] = new SQLiteParameter("@PointBalance", "0");
                }
                else
                {
                    parm[17] = new SQLiteParameter("@AmountBalance", Convert.ToDecimal(Convert.ToDecimal(dt.Rows[0]["Amount"].ToString()) + Convert.ToDecimal(txtInAmount.Text)));
                    parm[18] = new SQLiteParameter("@PointBalance", dt.Rows[0]["Point"].ToString());
                }
                parm[19] = new SQLiteParameter("@NewCardID", "");
                parm[20] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                parm[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                strSql = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID=@UserID";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@UserID", ParamInfo.USER_ID) });
                if (dt.Rows.Count == 0)
                {
                    parm[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_ID);
                    parm[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_ID);
                }
                else
                {
                    parm[22] = new SQLiteParameter("@UserName0", dt.Rows[0]["UserName0"].ToString());
                    parm[23] = new SQLiteParameter("@UserName1", dt.Rows[0]["UserName1"].ToString());
                }
                parm[24] = new SQLiteParameter("@DownDate", System.DateTime.Now.ToString("yyyyMMddHHmmss"));

                strSql = "INSERT INTO TBCardBusiness ";
                strSql += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                strSql += "VALUES";
                strSql += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parm);

                //修改会员余额
                strSql = "UPDATE TBMenberInfo SET Amount=@Amount,States='U' WHERE MenberID=@MenberID";
                // The receiver's balance is set from parm[17].Value, so the stored balance matches
                // the incoming row. The four writes run in one transaction, so an exception
                // partway through undoes the earlier writes.
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@Amount", parm[17].Value), new SQLiteParameter("@MenberID", toMenberID) });
                // Reached only after all four writes succeed; then the success message is shown
                // and CreateControls reloads the sender's data and disables saving again.
                SqlHelper.EndTransaction(true);

                ShowMessge(38, "会员卡金额转帐成功！");
                CreateControls();
            }
            catch (Exception ex)
            {
                // Any failure, from a parse error to a database error, ends here with the
                // exception text shown, and no success message appears.
                System.Windows.Forms.MessageBox.Show(ex.Message, "系统错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit, including the validation returns that happen before
                // BeginTransaction and the success path after EndTransaction(true).
                SqlHelper.EndTransaction(false);
            }
        }

        private void txtInCardID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyChar 13 is the Enter key; it moves focus from the receiving card box to the
            // amount box.
            if (e.KeyChar == 13)
            {
                txtInAmount.Select();
            }
        }

        private void txtPassWord_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter in the password box runs the same check as the verify button: on a match
                // saving is enabled, the balance shown, and focus moves to the receiving card box.
                if (e.KeyChar == 13)
                {
                    strSql = "SELECT Amount FROM TBMenberInfo WHERE MenberID=@MenberID AND PassWord=@PassWord";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@MenberID", menberID_), new SQLiteParameter("@PassWord", txtPassWord.Text) });
                    if (dt.Rows.Count == 0)
                    {
                        ShowMessge(11, "转出会员卡密码不正确！");
                        txtAmount.Focus();
                        return;
                    }
                    btnSave.Enabled = true;
                    txtAmount.Text = dt.Rows[0]["Amount"].ToString();

                    txtInCardID.Select();
                }

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "系统错误", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void txtInAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the amount box selects the save button, ending the focus chain that starts
            // at the password box.
            if (e.KeyChar == 13)
            {
                btnSave.Select();
            }
        }
         
    }
}
