/*
 * A Windows Forms login dialog that checks the counter's settings and loads shop-wide settings
 * when it opens, then collects a shop user name and password. On load, CheckPlace validates
 * PlaceID and CounterID from the app config against the database. SetSystemImg copies the
 * TBSystemConfig row into static ParamInfo fields. Confirming with the button, or pressing Enter
 * in the password box, fills the public auth object, saves the user name as SHOP_ID in ParamInfo
 * and the config, and closes the dialog with DialogResult.OK. The link opens either registration
 * or, when ParamInfo.SYS_DATE is set, the renewal flow.
 */
namespace TortaVo
{
    using TortaVo.RENRONIX.Common.Controls;
    using TortaVo.RENRONIX.Common.Function;
    using TortaVo.RENRONIX.Properties;
    using GPCY_Library.Enmu;
    using GPCY_Library.Protocol;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Net;
    using System.Windows.Forms;

    public class WebLogin : Form
    {
        private ImageButton btnOK;
        /// <summary>
        /// The caller reads UserID, Password and ShowType from here after the dialog returns OK;
        /// this form only fills the fields and does not verify them.
        /// </summary>
        public Auth auth = new Auth();
        protected GlovalFunction gf = new GlovalFunction();
        private IContainer components = null;
        private PictureBox pictureBox1;
        private Label label1;
        private LinkLabel linkLabel1;
        private Label lbName;
        private Label lbPW;
        private TextBox txtPassword;
        private TextBox txtUserID;

        public WebLogin()
        {
            this.InitializeComponent();
        }

        // A closed dialog lets go of its owner here, not in the collector's finalizer (see BaseForm).
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (!RecreatingHandle)
            {
                Owner = null;
            }
        }

        /// <summary>
        /// The user ID is trimmed and upper-cased, but the password is only lower-cased, so " shop1
        /// " and "Abc " become "SHOP1" and "abc ". A whitespace-only user ID therefore counts as
        /// empty, while a whitespace-only password does not. txtPassword_KeyPress repeats this
        /// logic, so change both together.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.auth.UserID = this.txtUserID.Text.Trim().ToUpper();
            this.auth.Password = this.txtPassword.Text.ToLower();
            this.auth.ShowType = ShowType.Login;
            if ((this.auth.UserID == "") || (this.auth.Password == ""))
            {
                MessageBox.Show("请输入用户名或密码！");
            }
            else
            {
                // This overwrites the SHOP_ID that SetSystemImg read from TBSystemConfig during
                // load, and the saved config value pre-fills the user box on the next load.
                ParamInfo.SHOP_ID = this.txtUserID.Text.Trim().ToUpper();
                ConfigurationDispose.UpdateAppConfig("SHOP_ID", this.txtUserID.Text.Trim().ToUpper());
                // The ShowDialog caller sees OK only on this path; on empty input the dialog stays
                // open and DialogResult is unchanged.
                this.DialogResult=(System.Windows.Forms.DialogResult.OK);
                base.Close();
            }
        }

        /// <summary>
        /// The checks run in a fixed order: PlaceID non-empty, CounterID non-empty, system config
        /// loaded, then a TBPlace row matching PlaceID with IsFront=1. Each failure shows a
        /// message, disables btnOK and returns false. PLACE_ID and COUNTER_ID are assigned only
        /// when every check passes. Any exception, such as a missing key (Get returns null, so
        /// ToString throws) or a database error, leaves as a new plain Exception.
        /// </summary>
        private bool CheckPlace()
        {
            try
            {
                string s = ConfigurationSettings.AppSettings.Get("PlaceID").ToString();
                if (s.Trim() == "")
                {
                    this.ShowMessge(1, "请设定配置文件中的当前吧台的部门编号信息！");
                    this.btnOK.Enabled = false;
                    return false;
                }
                string str2 = ConfigurationSettings.AppSettings.Get("CounterID").ToString();
                if (str2.Trim() == "")
                {
                    this.ShowMessge(1, "请设定配置文件中的当前吧台的编号信息！");
                    this.btnOK.Enabled = false;
                    return false;
                }
                if (!this.SetSystemImg())
                {
                    this.btnOK.Enabled = false;
                    return false;
                }
                // Single quotes are doubled so that a PlaceID of O'B becomes the SQL literal
                // 'O''B'.
                string cmdText = "SELECT * FROM TBPlace WHERE PlaceID='" + s.Replace("'", "''") + "' AND IsFront=1";
                DataTable table = SqlHelper.ExecuteTables(CommandType.Text, cmdText);
                // No rows means the PlaceID is absent from TBPlace or its row does not have
                // IsFront=1.
                if (table.Rows.Count == 0)
                {
                    this.ShowMessge(1, "配置文件中设定的部门编号信息不正确！");
                    this.btnOK.Enabled = false;
                    return false;
                }
                ParamInfo.PLACE_ID = s;
                ParamInfo.COUNTER_ID = str2;
                return true;
            }
            catch
            {
                throw new Exception();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(WebLogin));
            this.lbPW = new Label();
            this.lbName = new Label();
            this.txtUserID = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.btnOK = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            base.SuspendLayout();
            this.lbPW.Location = new Point(4, 157);
            this.lbPW.Name = "lbPW";
            this.lbPW.Size = new Size(0x4d, 14);
            this.lbPW.TabIndex = 15;
            this.lbPW.Text = "用户密码";
            this.lbPW.TextAlign = ContentAlignment.MiddleRight;
            this.lbName.Location = new Point(4, 0x79);
            this.lbName.Name = "lbName";
            this.lbName.Size = new Size(0x4d, 14);
            this.lbName.TabIndex = 14;
            this.lbName.Text = "用户名称";
            this.lbName.TextAlign = ContentAlignment.MiddleRight;
            this.txtUserID.Location = new Point(0x57, 0x77);
            this.txtUserID.Name = "txtUserID";
            this.txtUserID.Size = new Size(0xab, 0x15);
            this.txtUserID.TabIndex = 0;
            this.txtUserID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtUserID_KeyPress);
            this.txtPassword.Location = new Point(0x57, 0x9b);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(0xab, 0x15);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPassword_KeyPress);
            this.pictureBox1.Image = RENRONIX.Properties.Resources.login;
            this.pictureBox1.Location = new Point(-2, -1);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(400, 100);
            this.pictureBox1.TabIndex = 0x15;
            this.pictureBox1.TabStop = false;
            this.label1.AutoSize = true;
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(4, 0xc1);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x119, 12);
            this.label1.TabIndex = 0x16;
            this.label1.Text = "注：请输入在示例平台注册的店铺用户名和密码！";
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new Point(0x13d, 0xc1);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(0x35, 12);
            this.linkLabel1.TabIndex = 0x17;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "店铺注册";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.btnOK.BackColor = Color.Transparent;
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(manager.GetObject("btnOK.BackgroundImage")));
            this.btnOK.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnOK.FlatAppearance.BorderSize = 0;
            this.btnOK.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnOK.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnOK.FlatStyle = FlatStyle.Flat;
            this.btnOK.ForeColor = Color.White;
            this.btnOK.Location = new Point(0x117, 0x93);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(106, 0x1d);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "登  陆";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(0xe2, 0xf5, 0xff);
            base.ClientSize = new Size(0x18d, 220);
            base.Controls.Add(this.linkLabel1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.txtUserID);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.lbPW);
            base.Controls.Add(this.lbName);
            base.Icon = ((System.Drawing.Icon)(manager.GetObject("$this.Icon")));
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "WebLogin";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "系统登陆(示例平台版)";
            base.Load += new EventHandler(this.WebLogin_Load);
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// A non-empty SYS_DATE selects renewal mode, matching the texts set in WebLogin_Load. In
        /// that mode, SHOP_ID is normally the TBSystemConfig value loaded at startup, because a
        /// successful login closes the form.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if(ParamInfo.SYS_DATE.Trim() != "")
            {
                WebClient webClient = new WebClient();
                webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                NameValueCollection nameValueCollection = new NameValueCollection();
                nameValueCollection.Add("c_uid", ParamInfo.SHOP_ID);
                try
                {
                    // The shop ID is posted as a form-encoded c_uid field before the browser
                    // opens. A failure of either the post or the browser launch shows the
                    // connection-failed message.
                    byte[] buffer = webClient.UploadValues("http://www.foodportal.example/Shops/Package/systemLogin0/0", "POST", nameValueCollection);
                    Process.Start("http://www.foodportal.example/Shops/Package/systemLogin/0");
                }
                catch(Exception)
                {
                    MessageBox.Show("示例平台连接失败！", "系统过期", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                Process.Start("http://www.foodportal.example/Register");
            }
        }

        /// <summary>
        /// This re-enables the button and gives it focus, reversing the disabled state that
        /// CheckPlace sets on failure.
        /// </summary>
        private void ShowBtnOk()
        {
            this.btnOK.Enabled = true;
            this.btnOK.Select();
        }

        /// <summary>
        /// When LANGUAGE_FLAG is "1", the text comes from gf.GetMessageInfo(flag) and msg is
        /// ignored; otherwise msg is shown as given. Both callers here pass flag 1.
        /// </summary>
        private DialogResult ShowMessge(int flag, string msg)
        {
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                return MessageBox.Show(this.gf.GetMessageInfo(flag), "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return MessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Only the first row of TBSystemConfig is read, and each column is stored as a string. A
        /// database NULL becomes an empty string, via DBNull.ToString. An empty table or a missing
        /// column throws, which surfaces as a plain Exception through this method and CheckPlace.
        /// </summary>
        private bool SetSystemImg()
        {
            try
            {
                string cmdText = "SELECT * FROM TBSystemConfig";
                DataTable table = SqlHelper.ExecuteTables(CommandType.Text, cmdText);
                ParamInfo.SHOP_ID = table.Rows[0]["ShopID"].ToString();
                ParamInfo.SHOP_NM = table.Rows[0]["ShopName"].ToString();
                ParamInfo.PHONE = table.Rows[0]["Phone"].ToString();
                ParamInfo.ADDRESS = table.Rows[0]["Address"].ToString();
                ParamInfo.ISPOINT = table.Rows[0]["IsPoint"].ToString();
                ParamInfo.ISCOUPON = table.Rows[0]["IsCoupon"].ToString();
                ParamInfo.ISPOINTSETTLE = table.Rows[0]["IsPointSettle"].ToString();
                ParamInfo.WRITECARDID = table.Rows[0]["WRITECARDID"].ToString();
                ParamInfo.ISROUNDING = table.Rows[0]["ISROUNDING"].ToString();
                ParamInfo.COUNTERPRINTWIDTH = table.Rows[0]["COUNTERPRINTWIDTH"].ToString();
                ParamInfo.COOKPRINTWIDTH = table.Rows[0]["COOKPRINTWIDTH"].ToString();
                ParamInfo.PRINTPAGE0 = table.Rows[0]["PRINTPAGE0"].ToString();
                ParamInfo.PRINTBACK = table.Rows[0]["PRINTBACK"].ToString();
                ParamInfo.PRINTPAGE1 = table.Rows[0]["PRINTPAGE1"].ToString();
                ParamInfo.ISPRINTSEND = table.Rows[0]["ISPRINTSEND"].ToString();
                ParamInfo.ISUSEPOS = table.Rows[0]["ISUSEPOS"].ToString();
                ParamInfo.ISUSETOUCH = table.Rows[0]["ISUSETOUCH"].ToString();
                ParamInfo.ISDIRECTLY = table.Rows[0]["ISDIRECTLY"].ToString();
                ParamInfo.PRINTNUMTYPE = table.Rows[0]["PRINTNUMTYPE"].ToString();
                ParamInfo.STOCKSALE = table.Rows[0]["STOCKSALE"].ToString();
                ParamInfo.PRINTTYPE1 = table.Rows[0]["PRINTTYPE1"].ToString();
                ParamInfo.PRINTTYPE2 = table.Rows[0]["PRINTTYPE2"].ToString();
                ParamInfo.PRINTCOOK = table.Rows[0]["PRINTCOOK"].ToString();
                ParamInfo.PRINTTAG = table.Rows[0]["PRINTTAG"].ToString();
                return true;
            }
            catch
            {
                throw new Exception();
            }
        }

        private void txtPassword_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter here submits the form with the same normalisation, empty check and close as
            // btnOK_Click.
            if(e.KeyChar == '\r')
            {
                this.auth.UserID = this.txtUserID.Text.Trim().ToUpper();
                this.auth.Password = this.txtPassword.Text.ToLower();
                this.auth.ShowType = ShowType.Login;
                if((this.auth.UserID == "") || (this.auth.Password == ""))
                {
                    MessageBox.Show("请输入用户名或密码！");
                }
                else
                {
                    ParamInfo.SHOP_ID = this.txtUserID.Text.Trim().ToUpper();
                    ConfigurationDispose.UpdateAppConfig("SHOP_ID", this.txtUserID.Text.Trim().ToUpper());
                    this.DialogResult = DialogResult.OK;
                    base.Close();
                }
            }
        }

        private void txtUserID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the user box moves focus to the password box, so two Enter presses complete
            // a login.
            if (e.KeyChar == '\r')
            {
                this.txtPassword.Select();
            }
        }

        private void WebLogin_Load(object sender, EventArgs e)
        {
            // The result is ignored: on failure the form still opens with btnOK disabled, while an
            // exception from CheckPlace escapes Load.
            this.CheckPlace();
            if(ParamInfo.SYS_DATE.Trim() != "")
            {
                this.label1.Text = "您的餐饮系统" + ParamInfo.SYS_DATE.Trim() + "到期，请到示例平台及时续费！";
                this.linkLabel1.Text = "餐饮系统续费";
            }
            // A missing SHOP_ID key makes Get return null, so ToString throws. A saved ID is
            // pre-filled and focus goes straight to the password box.
            string str = ConfigurationSettings.AppSettings.Get("SHOP_ID").ToString();
            if(str.Trim() == "")
            {
                this.txtUserID.Select();
            }
            else
            {
                this.txtUserID.Text = str;
                this.txtPassword.Select();
            }
        }

    }
}
