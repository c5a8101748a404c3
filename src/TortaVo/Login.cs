/*
 * Implements a login dialog that first checks the licence state in ParamInfo.LOGIN_MSG, fixes the
 * place and counter IDs, loads the user list from TBUserInfo and shows a hint while user '0000'
 * still has password '0000'. The user picks a name and types a password. The OK button or Enter in
 * the password box looks up a matching active row and, on a match, writes the user's ID and name
 * into the shared static ParamInfo and returns DialogResult.OK. closeFlag ties that success path
 * to FormClosing, so closing the dialog any other way ends the process. The language combo picks
 * which UserName column (UserName0, UserName1) is shown and read.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Configuration;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System.Collections.Specialized;
using System.Net;
using System.Text;


namespace TortaVo
{
    public class Login : BaseForm
    {
        /// <summary>
        /// Severity codes passed as the first argument of ShowMessge: Warning for missing input,
        /// Failer for a rejected password.
        /// </summary>
        class Status { public const int Warning = 1, Failer = 2; }
        /// <summary>
        /// Used only when switching to a non-default language, to apply that language's texts to
        /// this form.
        /// </summary>
        GlovalFunction CCDll = new GlovalFunction();
        private ComboBox cmbLG;
        private Label lbLG;
        private TextBox txtPW;
        private Label lbPW;
        private ComboBox cmbName;
        private Label lbName;
        private PictureBox pictureBox1;
        private ImageButton btnOK;
        private Label lbDP;
        private Label lbMsg;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region 初始化窗体
        /// <summary>
        /// 初始化窗体
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
            this.cmbLG = new System.Windows.Forms.ComboBox();
            this.lbLG = new System.Windows.Forms.Label();
            this.txtPW = new System.Windows.Forms.TextBox();
            this.lbPW = new System.Windows.Forms.Label();
            this.cmbName = new System.Windows.Forms.ComboBox();
            this.lbName = new System.Windows.Forms.Label();
            this.lbDP = new System.Windows.Forms.Label();
            this.lbMsg = new System.Windows.Forms.Label();
            this.btnOK = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbLG
            // 
            this.cmbLG.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLG.FormattingEnabled = true;
            this.cmbLG.Items.AddRange(new object[] {
            "中文",
            "ForeignLanguage"});
            this.cmbLG.Location = new System.Drawing.Point(303, 194);
            this.cmbLG.Name = "cmbLG";
            this.cmbLG.Size = new System.Drawing.Size(106, 20);
            this.cmbLG.TabIndex = 16;
            this.cmbLG.Visible = false;
            this.cmbLG.SelectedIndexChanged += new System.EventHandler(this.cmbLG_SelectedIndexChanged);
            // 
            // lbLG
            // 
            this.lbLG.Location = new System.Drawing.Point(220, 198);
            this.lbLG.Name = "lbLG";
            this.lbLG.Size = new System.Drawing.Size(77, 14);
            this.lbLG.TabIndex = 15;
            this.lbLG.Text = "语言种类";
            this.lbLG.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbLG.Visible = false;
            // 
            // txtPW
            // 
            this.txtPW.Location = new System.Drawing.Point( 94, 143);
            this.txtPW.Name = "txtPW";
            this.txtPW.PasswordChar = '*';
            this.txtPW.Size = new System.Drawing.Size(107, 21);
            this.txtPW.TabIndex = 14;
            this.txtPW.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPW_KeyPress);
            // 
            // lbPW
            // 
            this.lbPW.Location = new System.Drawing.Point(11, 151);
            this.lbPW.Name = "lbPW";
            this.lbPW.Size = new System.Drawing.Size(77, 14);
            this.lbPW.TabIndex = 13;
            this.lbPW.Text = "用户密码";
            this.lbPW.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbName
            // 
            this.cmbName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbName.FormattingEnabled = true;
            this.cmbName.Location = new System.Drawing.Point( 94, 112);
            this.cmbName.Name = "cmbName";
            this.cmbName.Size = new System.Drawing.Size(107, 20);
            this.cmbName.TabIndex = 12;
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(11, 116);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(77, 14);
            this.lbName.TabIndex = 11;
            this.lbName.Text = "用户名称";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbDP
            // 
            this.lbDP.AutoSize = true;
            this.lbDP.Location = new System.Drawing.Point(92, 169);
            this.lbDP.Name = "lbDP";
            this.lbDP.Size = new System.Drawing.Size(41, 12);
            this.lbDP.TabIndex = 25;
            this.lbDP.Text = "label2";
            this.lbDP.Visible = false;
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.ForeColor = System.Drawing.Color.Red;
            this.lbMsg.Location = new System.Drawing.Point(27, 194);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(0, 12);
            this.lbMsg.TabIndex = 26;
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
            this.btnOK.Location = new System.Drawing.Point(290, 138);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(106, 29);
            this.btnOK.TabIndex = 17;
            this.btnOK.Text = "登  陆";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::TortaVo.RENRONIX.Properties.Resources.login1;
            // 标题
            this.pictureBox1.Location = new System.Drawing.Point(25, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(370, 100);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(421, 215);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.lbDP);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbLG);
            this.Controls.Add(this.lbLG);
            this.Controls.Add(this.txtPW);
            this.Controls.Add(this.lbPW);
            this.Controls.Add(this.cmbName);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.pictureBox1);
            this.Name = "Login";
            this.ShowInTaskbar = true;
            this.Text = "系统登陆(标准版)";
            this.Load += new System.EventHandler(this.Login_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Login_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stays 0 until a login succeeds; it is set to 1 just before DialogResult is set, so
        /// Login_FormClosing lets the dialog close instead of exiting the process.
        /// </summary>
        private int closeFlag = 0;

        public Login()
        {
            InitializeComponent();
        }
/// <summary>
/// 初始化窗体
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
        private void Login_Load(object sender, EventArgs e)
        {
            try
            {
                // When CheckPlace returns false the user list is never loaded and the language
                // index is never set.
                if (!CheckPlace()) return;
                SetListControl();
                GetUserInfo();
                // Shows the default-password hint under the password box only while the built-in
                // user '0000' still has password "0000".
                if (SqlHelper.ExecuteScalar(CommandType.Text,
                    "select PassWord from TBUserInfo where UserID='0000'").ToString() == "0000")
                {
                    lbDP.Text = "默认密码：0000";  //==0000提示默认密码
                    lbDP.Visible = true;
                }
            }
            catch (System.Exception er)
            {
                MessageBox.Show(er.Message, "系统错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
/// <summary>
/// 系统注册验证
/// </summary>
/// <returns></returns>
        private bool CheckPlace()
        {
            try
            {
                // "0" (invalid shop info) and "1" (expired) both show a red message, disable login
                // and stop loading; any other value continues.
                if (ParamInfo.LOGIN_MSG == "0")
                {
                    lbMsg.Text = "您店的信息不正确，请与开发商联系";
                    btnOK.Enabled = false;
                    return false;
                }
                if (ParamInfo.LOGIN_MSG == "1")    //系统已注册  到期
                {
                    lbMsg.Text = "您店的使用期限已到期，请与开发商联系";
                    btnOK.Enabled = false;
                    return false;
                }
                // PLACE_ID, stored below, filters the user query in GetUserInfo; COUNTER_ID is
                // only stored here.
                string strPlaceID = "00";
                if (strPlaceID.Trim() == "")
                {
                    ShowMessge(Status.Warning, "请设定配置文件中的当前吧台的部门编号信息！");
                    return false;
                }
                string strCounter = "1";
                if (strCounter.Trim() == "")
                {
                    ShowMessge(Status.Warning, "请设定配置文件中的当前吧台的编号信息！");
                    return false;
                }
                ParamInfo.PLACE_ID = strPlaceID;
                ParamInfo.COUNTER_ID = strCounter;
                return true;
            }
            catch
            {
                // The original message is not carried over, so Login_Load shows the text of a
                // plain Exception.
                throw new Exception();
            }
        }

        private void SetListControl()
        {

            cmbLG.SelectedIndex = 0;

        }
/// <summary>
/// 确认ok
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A password of only spaces counts as empty and is rejected before any query.
                if (txtPW.Text.Trim() == "")
                {
                    ShowMessge(Status.Warning, "请输入密码！");
                    txtPW.Select();
                    return;
                }
                // Single quotes are doubled so each value stays inside its SQL string literal;
                // only rows with UseYN=0 can match.
                string strSql = @"SELECT * FROM TBUserInfo WHERE UserID='" + cmbName.SelectedValue.ToString().Replace("'", "''")
                                                    + "' AND PassWord='" + txtPW.Text.Trim().Replace("'", "''") + "' AND UseYN=0";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(Status.Failer, "密码错误！");
                    return;
                }
                ParamInfo.USER_ID = dt.Rows[0]["UserID"].ToString();
                // The name column follows the language index, e.g. index 1 reads UserName1.
                ParamInfo.USER_NAME = dt.Rows[0]["UserName" + cmbLG.SelectedIndex].ToString();
                ParamInfo.LANGUAGE_FLAG = cmbLG.SelectedIndex.ToString();
                closeFlag = 1;
                // Read after closeFlag is set; if this throws, the catch below shows the error and
                // DialogResult is not set, so the dialog stays open.
                ParamInfo.VPN_ID =ConfigurationManager.AppSettings.Get("SHOP_ID").ToString();
                // Setting DialogResult closes the modal form, and FormClosing then sees closeFlag
                // 1.
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (System.Exception er)
            {
                MessageBox.Show(er.Message, "系统错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
/// <summary>
/// 语言切换
/// </summary>
/// <param name="sender"></param>
/// <param name="e"></param>
        private void cmbLG_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Index 0 restores the built-in Chinese texts; any other index delegates to
                // CCDll.GetLanguage with this form.
                ParamInfo.LANGUAGE_FLAG = cmbLG.SelectedIndex.ToString();
                if (cmbLG.SelectedIndex == 0)
                {
                    lbName.Text = "用户名称";
                    lbPW.Text = "用户密码";
                    lbLG.Text = "语言种类";
                    btnOK.Text = "登  陆";
                }
                else
                    CCDll.GetLanguage(this);
                // Reloads the list so DisplayMember points at the column for the newly chosen
                // language.
                GetUserInfo();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        private void GetUserInfo()
        {
            try
            {
                // Also kept in ParamInfo.STR_COM; returns active users of the current place with
                // BusinessRange 1, 3, 4 or 6, plus user '0000' whatever its place, range or UseYN.
                ParamInfo.STR_COM = "SELECT * FROM TBUserInfo WHERE ((BusinessRange=3 OR BusinessRange=1 OR BusinessRange=4 OR BusinessRange=6) AND UseYN=0 AND PlaceID='" + ParamInfo.PLACE_ID + "') or userid='0000'";
                cmbName.DataSource = SqlHelper.ExecuteTables(CommandType.Text, ParamInfo.STR_COM);
                cmbName.DisplayMember = "UserName" + cmbLG.SelectedIndex;
                cmbName.ValueMember = "UserID";
                // An empty list disables login; nothing in this class enables the button again.
                if (cmbName.Items.Count == 0)
                {
                    btnOK.Enabled = false;
                }
                txtPW.Select();
            }
            catch (System.Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }

        /// <summary>
        /// Enter repeats the OK-button check but, unlike btnOK_Click, does not set LANGUAGE_FLAG or
        /// VPN_ID.
        /// </summary>
        private void txtPW_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (txtPW.Text.Trim() == "")
                {
                    ShowMessge(Status.Warning, "请输入密码！");
                    txtPW.Select();
                    return;
                }
                string strSql = @"SELECT * FROM TBUserInfo WHERE UserID='" + cmbName.SelectedValue.ToString().Replace("'", "''")
                                                    + "' AND PassWord='" + txtPW.Text.Trim().Replace("'", "''") + "' AND UseYN=0";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(Status.Failer, "密码错误！");
                    return;
                }
                ParamInfo.USER_ID = dt.Rows[0]["UserID"].ToString();
                ParamInfo.USER_NAME = dt.Rows[0]["UserName" + cmbLG.SelectedIndex].ToString();
                closeFlag = 1;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
        }

        private void lnkMsg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ParamInfo.SHOP_ID != "")
            {
                WebClient client = new WebClient();
                client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                NameValueCollection parameters = new NameValueCollection();
                parameters.Add("c_uid", ParamInfo.SHOP_ID);
                try
                {
                    byte[] responseArray = client.UploadValues("http://www.shop-portal.example/Shops/Package/systemLogin" + "0/0", "POST", parameters);
                    string strText = Encoding.UTF8.GetString(responseArray);
                    System.Diagnostics.Process.Start("http://www.shop-portal.example/Shops/Package/systemLogin/0");
                }
                catch (System.Exception)
                {
                    MessageBox.Show("美食网连接失败！", "系统过期", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error); 
                }
            }
            else
            {
                System.Diagnostics.Process.Start(@"http://www.shop-portal.example/Register");
            }

        }

        private void Login_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close without a successful login, such as the title-bar button, ends the whole
            // process with exit code 0 instead of returning to the caller.
            if (closeFlag == 0)
            {
                System.Environment.Exit(0);
            }
        }



    }

}
