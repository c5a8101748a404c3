/*
 * A Windows Forms dialog that deposits money to, or withdraws it from, one member's stored-value
 * card. On load, CreateControls fills the in/out flag list from TBComboList and reads the member's
 * name, card number and phone from TBMenberInfo. Pressing Enter moves focus through amount, bonus,
 * password and save, skipping disabled boxes. The save button runs SaveInfo, which validates
 * input, checks the password and balance for withdrawals and, when ParamInfo.PING_YN is "1",
 * reports the change through GlovalFunction.AddServerConsum. AccessMessage then inserts a
 * TBCardBusiness row and writes the new balance back to TBMenberInfo.
 */
#region
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using System.Configuration;
using GPCY_Library;
using GPCY_Library.Protocol;


#endregion

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    /// <summary>
    /// 会员卡业务（存取款）
    /// </summary>
    public class CardMoneyS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Scratch buffer for SQL text, overwritten by each query in CreateControls, SaveInfo and
        /// AccessMessage, so it only ever holds the last statement built.
        /// </summary>
        string sqlStr = "";
        #region  --数据定义--
        /// <summary>
        /// 必须的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TextBox txtPassWord;
        private Label lbPassWord;
        private Label lbService;
        private Label lbAmount;
        private ComboBox ddlFlag;
        private Label lbFlag;
        private Label txtCardID;
        private Label txtName;
        private Label txtMenberID;
        private Label lbMenberID;
        private Label lbCardID;
        private Label lbName;
        /// <summary>
        /// Member phone read in CreateControls and passed as the first argument to AddServerConsum;
        /// stays empty if no member row was found.
        /// </summary>
        private string hp = "";

        /// <summary>
        /// Read from the SHOP_ID app setting during construction, so a missing key makes Get return
        /// null and ToString throw before the form exists; AccessMessage uses its own local shopID
        /// from TBSystemConfig instead.
        /// </summary>
        private string shopID = ConfigurationSettings.AppSettings.Get("SHOP_ID").ToString();
        /// <summary>
        /// Member number given to the constructor; every member query puts it in its WHERE clause
        /// through EscapeSql.
        /// </summary>
        private string menberID_ = "";
        /// <summary>
        /// 消息处理委托列表,负责消息的后续处理
        /// </summary>
        private SendMsgEventHandler ah;
        #endregion
        private ImageButton btnSave;
        private NumTextBox txtService;
        private NumTextBox txtAmount;

        #region 委托处理定义

        /// <summary>
        /// 收到消息后,响应执行。
        /// </summary>
        public event SendMsgEventHandler CheckMemberInfo
        {
            add
            {
                // Subscribers are combined and removed under a lock on the form instance, so two
                // threads adding handlers at once cannot lose one of the delegate updates.
                lock (this) //lock是使线程同步原语
                {
                    ah += value;
                }
            }
            remove
            {
                lock (this)
                {
                    ah -= value;
                }
            }
        }

        /// <summary>
        /// 定义委托：用户消息响应处理
        /// </summary>
        public delegate void SendMsgEventHandler(GPCY_Library.Protocol.Message e);

        #endregion

        #region 窗体管理
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="menberID"></param>
        public CardMoneyS(string menberID)
        {
            // Controls are created first so the form handed to GetLanguage already contains them.
            InitializeComponent();

            //----多语言处理----
            if (ParamInfo.LANGUAGE_FLAG == "1") GetLanguage(this);

            // Only read once Load fires, which happens after the constructor returns, so setting
            // it last is enough.
            menberID_ = menberID;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region 组件设计器生成的代码
        /// <summary>
        /// Designer layout; besides placement it wires the Enter-key KeyPress handlers, the flag
        /// list's SelectedIndexChanged, the save button's Click and the form's Load.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CardMoneyS));
            this.txtPassWord = new System.Windows.Forms.TextBox();
            this.lbPassWord = new System.Windows.Forms.Label();
            this.lbService = new System.Windows.Forms.Label();
            this.lbAmount = new System.Windows.Forms.Label();
            this.ddlFlag = new System.Windows.Forms.ComboBox();
            this.lbFlag = new System.Windows.Forms.Label();
            this.txtCardID = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.Label();
            this.txtMenberID = new System.Windows.Forms.Label();
            this.lbMenberID = new System.Windows.Forms.Label();
            this.lbCardID = new System.Windows.Forms.Label();
            this.lbName = new System.Windows.Forms.Label();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.txtService = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.txtAmount = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.SuspendLayout();
            // 
            // txtPassWord
            // 
            this.txtPassWord.Location = new System.Drawing.Point(152, 189);
            this.txtPassWord.Name = "txtPassWord";
            this.txtPassWord.Size = new System.Drawing.Size(171, 21);
            this.txtPassWord.TabIndex = 144;
            this.txtPassWord.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPassWord_KeyPress);
            // 
            // lbPassWord
            // 
            this.lbPassWord.Location = new System.Drawing.Point(1, 195);
            this.lbPassWord.Name = "lbPassWord";
            this.lbPassWord.Size = new System.Drawing.Size(145, 15);
            this.lbPassWord.TabIndex = 143;
            this.lbPassWord.Text = "会员卡密码";
            this.lbPassWord.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbService
            // 
            this.lbService.Location = new System.Drawing.Point(1, 165);
            this.lbService.Name = "lbService";
            this.lbService.Size = new System.Drawing.Size(145, 15);
            this.lbService.TabIndex = 142;
            this.lbService.Text = "赠送金额";
            this.lbService.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbAmount
            // 
            this.lbAmount.Location = new System.Drawing.Point(1, 135);
            this.lbAmount.Name = "lbAmount";
            this.lbAmount.Size = new System.Drawing.Size(145, 15);
            this.lbAmount.TabIndex = 141;
            this.lbAmount.Text = "发生金额";
            this.lbAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ddlFlag
            // 
            this.ddlFlag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlFlag.FormattingEnabled = true;
            this.ddlFlag.Location = new System.Drawing.Point(152, 100);
            this.ddlFlag.Name = "ddlFlag";
            this.ddlFlag.Size = new System.Drawing.Size(172, 20);
            this.ddlFlag.TabIndex = 140;
            this.ddlFlag.SelectedIndexChanged += new System.EventHandler(this.ddlFlag_SelectedIndexChanged);
            this.ddlFlag.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ddlFlag_KeyPress);
            // 
            // lbFlag
            // 
            this.lbFlag.Location = new System.Drawing.Point(1, 105);
            this.lbFlag.Name = "lbFlag";
            this.lbFlag.Size = new System.Drawing.Size(145, 15);
            this.lbFlag.TabIndex = 139;
            this.lbFlag.Text = "存取款区分";
            this.lbFlag.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCardID
            // 
            this.txtCardID.BackColor = System.Drawing.Color.White;
            this.txtCardID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCardID.Location = new System.Drawing.Point(152, 69);
            this.txtCardID.Name = "txtCardID";
            this.txtCardID.Size = new System.Drawing.Size(172, 21);
            this.txtCardID.TabIndex = 138;
            this.txtCardID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.BackColor = System.Drawing.Color.White;
            this.txtName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtName.Location = new System.Drawing.Point(152, 39);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(172, 21);
            this.txtName.TabIndex = 137;
            this.txtName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtMenberID
            // 
            this.txtMenberID.BackColor = System.Drawing.Color.White;
            this.txtMenberID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMenberID.Location = new System.Drawing.Point(152, 9);
            this.txtMenberID.Name = "txtMenberID";
            this.txtMenberID.Size = new System.Drawing.Size(172, 21);
            this.txtMenberID.TabIndex = 136;
            this.txtMenberID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbMenberID
            // 
            this.lbMenberID.Location = new System.Drawing.Point(1, 15);
            this.lbMenberID.Name = "lbMenberID";
            this.lbMenberID.Size = new System.Drawing.Size(145, 15);
            this.lbMenberID.TabIndex = 135;
            this.lbMenberID.Text = "会员编号";
            this.lbMenberID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbCardID
            // 
            this.lbCardID.Location = new System.Drawing.Point(1, 75);
            this.lbCardID.Name = "lbCardID";
            this.lbCardID.Size = new System.Drawing.Size(145, 15);
            this.lbCardID.TabIndex = 134;
            this.lbCardID.Text = "会员卡号";
            this.lbCardID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(1, 45);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(145, 15);
            this.lbName.TabIndex = 133;
            this.lbName.Text = "会员名称";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(236, 225);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 147;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // txtService
            // 
            this.txtService.Location = new System.Drawing.Point(152, 159);
            this.txtService.Name = "txtService";
            this.txtService.Size = new System.Drawing.Size(171, 21);
            this.txtService.TabIndex = 146;
            this.txtService.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtService_KeyPress);
            // 
            // txtAmount
            // 
            this.txtAmount.Location = new System.Drawing.Point(152, 129);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(171, 21);
            this.txtAmount.TabIndex = 145;
            this.txtAmount.Text = "0";
            this.txtAmount.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtAmount_KeyPress);
            // 
            // CardMoneyS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 274);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtService);
            this.Controls.Add(this.txtAmount);
            this.Controls.Add(this.txtPassWord);
            this.Controls.Add(this.lbPassWord);
            this.Controls.Add(this.lbService);
            this.Controls.Add(this.lbAmount);
            this.Controls.Add(this.ddlFlag);
            this.Controls.Add(this.lbFlag);
            this.Controls.Add(this.txtCardID);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.txtMenberID);
            this.Controls.Add(this.lbMenberID);
            this.Controls.Add(this.lbCardID);
            this.Controls.Add(this.lbName);
            this.Name = "CardMoneyS";
            this.Text = "CardMoneyS";
            this.Load += new System.EventHandler(this.CardMoneyS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #region 自定义函数
        /// <summary>
        /// 主窗体load事件
        /// </summary>
        private void CardMoneyS_Load(object sender, EventArgs e)
        {
            try
            {
                // A failure here is only reported; the form stays open with whatever was filled
                // before the exception.
                CreateControls();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// SQL文字列用に単引号をエスケープする
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
        /// <summary>
        /// 加载下拉框控件
        /// </summary>
        private void CreateControls()
        {
            // The language flag is appended to the column name, e.g. flag "1" reads ItemText1, and
            // the alias keeps the display column named ItemText whatever the language.
            sqlStr = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='InOutFlag'";
            ddlFlag.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);
            ddlFlag.DisplayMember = "ItemText";
            ddlFlag.ValueMember = "ItemValue";
            // The first row becomes the default flag; if the list table is empty this assignment
            // throws and Load reports it.
            ddlFlag.SelectedIndex = 0;

            sqlStr = "SELECT MenberName" + ParamInfo.LANGUAGE_FLAG + " MenberName,CardID,phone FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);
            // With no matching member the save button is disabled and the member fields stay
            // blank.
            if (dt.Rows.Count == 0)
            {
                btnSave.Enabled = false;
            }
            else
            {
                txtMenberID.Text = menberID_;
                txtName.Text = dt.Rows[0]["MenberName"].ToString();
                txtCardID.Text = dt.Rows[0]["CardID"].ToString();
                // Clears the "0" set by the designer so SaveInfo's empty-amount check prompts the
                // user if nothing is typed.
                txtAmount.Text = "";
                txtService.Enabled = true;
                txtService.Text = "0";
                txtPassWord.Text = "";
                hp = dt.Rows[0]["phone"].ToString(); 

                // Sets only the password box for the initial flag: it is disabled when the value
                // is "1"; txtService was already enabled above in both cases.
                if (ddlFlag.SelectedValue.ToString() == "1")
                {
                    txtPassWord.Enabled = false;
                }
                else
                {
                    txtPassWord.Enabled = true;
                }

                txtAmount.Focus();
            }
        }
        /// <summary>
        /// 操作按钮列表中点击x按钮结束操作
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Sets OK as the dialog result for a caller using ShowDialog, then closes.
            DialogResult = DialogResult.OK;
            Close();
        }
        /// <summary>
        /// 查询区分
        /// </summary>
        private void ddlFlag_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the flag list jumps straight to the amount box.
            if (e.KeyChar == '\r')
            {
                txtAmount.Select();
            }
        }
        /// <summary>
        /// 发生金额
        /// </summary>
        private void txtAmount_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter goes to the next enabled box: the bonus box when it is enabled, otherwise the
            // password box, otherwise the save button.
            if (e.KeyChar == '\r')
            {
                if (txtService.Enabled)
                {
                    txtService.Select();
                }
                else
                {
                    if (txtPassWord.Enabled)
                    {
                        txtPassWord.Select();
                    }
                    else
                    {
                        btnSave.Select();
                    }
                }
            }
        }
        /// <summary>
        /// 赠送金额
        /// </summary>
        private void txtService_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter skips to save when the password box is disabled.
            if (e.KeyChar == '\r')
            {
                if (txtPassWord.Enabled)
                {
                    txtPassWord.Select();
                }
                else
                {
                    btnSave.Select();
                }
            }
        }
        /// <summary>
        /// 会员卡密码
        /// </summary>
        private void txtPassWord_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnSave.Select();
            }
        }
        /// <summary>
        /// 存取款业务保存
        /// </summary>
        private void SaveInfo()
        {
            string orderID = "";

            try
            {
                // Checks run in order (amount present, amount positive, bonus not negative, then
                // withdrawal checks) and each failure shows a numbered message and returns before
                // anything is written.
                if (txtAmount.Text.Trim() == "")
                {
                    ShowMessge(30, "请输入存取款金额！");

                    txtAmount.Focus();

                    return;
                }

                // Convert.ToDecimal throws FormatException on non-numeric text; the catch below
                // shows it as a system error.
                if (Convert.ToDecimal(txtAmount.Text) <= 0)
                {
                    ShowMessge(31, "存取款金额不能小于零！");

                    txtAmount.Focus();

                    return;
                }

                // The bonus is only checked while its box is enabled; an empty box becomes "0" so
                // later conversions succeed, and because it is parsed as Int32 a value such as
                // "1.5" throws and is reported as a system error.
                if (txtService.Enabled)
                {
                    if (txtService.Text.Trim() == "")
                    {
                        txtService.Text = "0";
                    }

                    if (Convert.ToInt32(txtService.Text) < 0)
                    {
                        ShowMessge(32, "赠送金额不能小于零！");

                        txtAmount.Focus();

                        return;
                    }
                }

                // For flag "2" the trimmed input is compared as plain text with the stored
                // PassWord before the balance is checked.
                if (ddlFlag.SelectedValue.ToString() == "2")
                {
                    if (txtPassWord.Text.Trim() == "")
                    {
                        ShowMessge(10, "请输入会员卡密码！");

                        txtPassWord.Focus();

                        return;
                    }

                    sqlStr = "SELECT PassWord FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
                    if (txtPassWord.Text.Trim() != SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString())
                    {
                        ShowMessge(11, "会员卡密码不正确，请重新输入！");

                        txtPassWord.Focus();

                        return;
                    }

                    sqlStr = "SELECT Amount FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
                    // Equal amounts pass: with a balance of 100, withdrawing 100 is allowed and
                    // 100.01 is refused.
                    if (Convert.ToDecimal(SqlHelper.ExecuteScalar(CommandType.Text, sqlStr)) < Convert.ToDecimal(txtAmount.Text))
                    {
                        ShowMessge(33, "因取款金额大于会员卡余额，不能进行取款！");

                        txtAmount.Select(0, txtAmount.Text.Length);

                        return;
                    }
                }


                // Only when PING_YN is "1" is the change reported remotely; otherwise a notice is
                // shown and the local save still runs.
                if (ParamInfo.PING_YN == "1")
                {
                    DataTable dtMenberInfo;
                    decimal money = 0;
                    // 卡余额,积分余额
                    sqlStr = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
                    dtMenberInfo = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);

                    string sret = "";
                    TortaVo.RENRONIX.Common.Function.GlovalFunction gpfun = new GlovalFunction();
                    // If the member row is missing, sret stays empty and the save goes on without
                    // a remote report.
                    if (dtMenberInfo.Rows.Count > 0)
                    {
                        if (ddlFlag.SelectedValue.ToString() == "1")
                        {
                            // Deposit adds amount and bonus: balance 200, amount 100, bonus 20
                            // gives money 320, and 120 is reported as the change.
                            money = Convert.ToDecimal(dtMenberInfo.Rows[0]["Amount"].ToString()) + Convert.ToDecimal(txtAmount.Text) + Convert.ToDecimal(txtService.Text);

                            sret = gpfun.AddServerConsum(hp, "0", Convert.ToDecimal(Convert.ToDecimal(txtAmount.Text) + Convert.ToDecimal(txtService.Text)).ToString(), money.ToString(), "会员存款");
                        }
                        else
                        {
                            // Withdrawal subtracts only the amount: balance 200, amount 50 gives
                            // 150.
                            money = Convert.ToDecimal(dtMenberInfo.Rows[0]["Amount"].ToString()) - Convert.ToDecimal(txtAmount.Text);

                            sret = gpfun.AddServerConsum(hp, "0", Convert.ToDecimal(Convert.ToDecimal(txtAmount.Text)).ToString(), money.ToString(), "会员求款");
                        }
                    }

                    // A non-empty reply is treated as error text: it is shown and nothing is
                    // written locally.
                    if (sret != "")
                    {
                        MessageBox.Show(sret);
                        return;
                    }

                }
                else
                {
                    MessageBox.Show("因当前计算机的网络不通，只能进行本地消费！");
                }

                    // Reached when the remote report returned empty text or PING_YN is not "1".
                    AccessMessage();

              
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds and stores the business record, then updates the card balance; the balance is
        /// recomputed from a fresh read instead of reusing SaveInfo's money value.
        /// </summary>
        public void AccessMessage()
        {

            string orderID = "";

            try
            {
                sqlStr = "SELECT ShopID,ShopName FROM TBSystemConfig";
                SQLiteParameter[] sqlParams;
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);

                // Reads the first TBSystemConfig row; an empty table throws here and the catch
                // reports it.
                string shopID = dt.Rows[0]["ShopID"].ToString();
                string shopName = dt.Rows[0]["ShopName"].ToString();

                //================保存到消费主表===============
                //取得订单号//门店号+年月+6位
                sqlStr = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + EscapeSql(menberID_) + "' AND SUBSTR(OrderID,1," + shopID.Length + ")='" + EscapeSql(shopID) + "' AND SUBSTR(OrderID," + (shopID.Length + 1) + ",6)='" + DateTime.Now.ToString("yyyyMM") + "'";

                // The order number is shop ID, then yyyyMM, then a four-digit sequence; the MAX
                // query is limited to this member, this shop prefix and this month, e.g. a maximum
                // ending in 0007 gives 0008, no rows gives 0001, and 9999 becomes 10000, five
                // digits.
                orderID = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString();
                if (orderID.Trim() == "")
                {
                    orderID = shopID + DateTime.Now.ToString("yyyyMM") + "0001";
                }
                else
                {
                    orderID = shopID + DateTime.Now.ToString("yyyyMM") + Convert.ToInt32(Convert.ToInt32(orderID.Substring(orderID.Length - 4)) + 1).ToString("0000");
                }

                // Parameters are filled by index and must match the 25 columns named in the INSERT
                // below; indices 17 and 18 depend on whether the member row is found.
                sqlParams = new SQLiteParameter[25];
                sqlParams[0] = new SQLiteParameter("@MenberID", txtMenberID.Text);//会员编号
                sqlParams[1] = new SQLiteParameter("@OrderID", orderID);//消费单号
                sqlParams[2] = new SQLiteParameter("@CardID", txtCardID.Text);//会员卡号
                sqlParams[3] = new SQLiteParameter("@ShopName", shopName);//消费门店名称
                sqlParams[4] = new SQLiteParameter("@Flag", ddlFlag.SelectedValue.ToString());//存取款区分
                sqlParams[5] = new SQLiteParameter("@AmountInOut", txtAmount.Text);//存款额
                sqlParams[6] = new SQLiteParameter("@AmountService", txtService.Text);//赠送额
                sqlParams[7] = new SQLiteParameter("@InputID", "");//输入项目
                sqlParams[8] = new SQLiteParameter("@AmountConsum", "0");//消费总额
                sqlParams[9] = new SQLiteParameter("@AmountMoney", "0");//消费卡金额
                sqlParams[10] = new SQLiteParameter("@AmountPoint", "0");//折换金额
                sqlParams[11] = new SQLiteParameter("@GoodsID", "");//商品编号
                sqlParams[12] = new SQLiteParameter("@GoodsNum", "0");//消费数量
                sqlParams[13] = new SQLiteParameter("@MinusPoint", "0");//消费积分
                sqlParams[14] = new SQLiteParameter("@MenberIDMobile", "");//对方方会员编号
                sqlParams[15] = new SQLiteParameter("@CardIDMobile", "");//对方方会员卡号
                sqlParams[16] = new SQLiteParameter("@AmountMobile", "0");//转款金额

                sqlStr = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + EscapeSql(menberID_) + "'";
                dt = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);
                // A missing member row records both balances as "0".
                if (dt.Rows.Count == 0)
                {
                    sqlParams[17] = new SQLiteParameter("@AmountBalance", "0");//卡余额
                    sqlParams[18] = new SQLiteParameter("@PointBalance", "0");//积分余额
                }
                else
                {
                    if (ddlFlag.SelectedValue.ToString() == "1")
                    {
                        // Uses the same rule as SaveInfo: deposit adds amount plus bonus,
                        // withdrawal subtracts only the amount.
                        sqlParams[17] = new SQLiteParameter("@AmountBalance", Convert.ToDecimal(Convert.ToDecimal(dt.Rows[0]["Amount"].ToString()) + Convert.ToDecimal(txtAmount.Text) + Convert.ToDecimal(txtService.Text)).ToString());//卡余额
                    }
                    else
                    {
                        sqlParams[17] = new SQLiteParameter("@AmountBalance", Convert.ToDecimal(Convert.ToDecimal(dt.Rows[0]["Amount"].ToString()) - Convert.ToDecimal(txtAmount.Text)).ToString());//卡余额
                    }
                    sqlParams[18] = new SQLiteParameter("@PointBalance", dt.Rows[0]["Point"].ToString());//积分余额
                }
                sqlParams[19] = new SQLiteParameter("@NewCardID", "");//新卡卡号
                // InDate is a readable timestamp, while DownDate at index 24 uses the compact
                // yyyyMMddHHmmss form.
                sqlParams[20] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));//录入日期
                sqlParams[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);//录入柜员
                sqlStr = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + EscapeSql(ParamInfo.USER_ID) + "'";
                dt = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);
                // When the user ID has no TBUserInfo row, the ID itself is stored as both names.
                if (dt.Rows.Count == 0)
                {
                    sqlParams[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_ID);//柜员中文名
                    sqlParams[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_ID);//柜员英文名
                }
                else
                {
                    sqlParams[22] = new SQLiteParameter("@UserName0", dt.Rows[0]["UserName0"].ToString());//柜员中文名
                    sqlParams[23] = new SQLiteParameter("@UserName1", dt.Rows[0]["UserName1"].ToString());//柜员英文名
                }
                sqlParams[24] = new SQLiteParameter("@DownDate", DateTime.Now.ToString("yyyyMMddHHmmss"));//记帐日

                sqlStr = "INSERT INTO TBCardBusiness ";
                sqlStr += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                sqlStr += "VALUES";
                sqlStr += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                // The record is inserted before the balance update, so the update only runs once
                // the insert succeeds.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sqlStr, sqlParams);

                // The new balance from parameter 17 goes into the SQL unquoted as a numeric
                // literal, and States is set to 'U'.
                sqlStr = "UPDATE TBMenberInfo SET Amount=" + sqlParams[17].Value.ToString() + ",States='U' WHERE MenberID='" + EscapeSql(menberID_) + "'";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sqlStr);

                ShowMessge(34, "存取款业务操作成功！");
                // The form only closes after both writes succeed; on an error it stays open after
                // the message.
                Close();

            }    
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        private void ddlFlag_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the flag resets the bonus to "0" and clears the password; value "1" enables
            // the bonus and disables the password, and any other value does the reverse.
            txtService.Text = "0";
            txtPassWord.Text = "";

            if (ddlFlag.SelectedValue.ToString() == "1")
            {
                txtPassWord.Enabled = false;
                txtService.Enabled = true;
            }
            else
            {
                txtPassWord.Enabled = true;
                txtService.Enabled = false;
            }
        }

        private void txtAmount_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// SaveInfo catches its own errors, so this catch only sees exceptions raised outside its
        /// try block.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveInfo();

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
