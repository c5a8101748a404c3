/*
 * A touch-screen login dialog that validates the configured place and counter, loads the
 * selectable users and checks a password entered on on-screen digit buttons. On load, CheckPlace
 * must pass before SetListControl and GetUserInfo run. Selecting a language index fires
 * cmbLG_SelectedIndexChanged, which relabels the controls and rebuilds the user picker. Clicking
 * OK looks up an active user matching the chosen ID and password. On a match it copies the user's
 * ID, name and place, plus the language index, into the shared ParamInfo statics and returns
 * DialogResult.OK. closeFlag separates that success path from every other close, and any other
 * close ends the process.
 */
namespace TortaVo
{
    using TortaVo.RENRONIX;
    using TortaVo.RENRONIX.Common.Controls;
    using TortaVo.RENRONIX.Common.Function;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;

    public class LoginT : BaseForm
    {
        GlovalFunction func = new GlovalFunction();
        /// <summary>
        /// Scratch SQL text built in btnOK_Click and CheckPlace just before it is passed to
        /// SqlHelper.
        /// </summary>
        string str_func = "";
        /// <summary>
        /// Popup user picker recreated by each GetUserInfo call; it stays null until then, so both
        /// label click handlers check it before showing it.
        /// </summary>
        private ComboItems cmbUser = null;
        private ComboBox cmbLG;
        private Label lbDP;
        private Button btn0;
        private Button btn1;
        private Button btn2;
        private Button btn3;
        private Button btn4;
        private Button btn5;
        private Button btn6;
        private Button btn7;
        private Button btn8;
        private Button btn9;
        private Button btnBak;
        private Button btnCancel;
        private Button btnClear;
        private Button btnOK;
        /// <summary>
        /// Becomes 1 only after a successful login, which lets LoginT_FormClosing allow the close
        /// instead of exiting the process.
        /// </summary>
        private int closeFlag = 0;
        private IContainer components = null;
        private Label label1;
        private Label lbMsg1;
        private Label lbMsg2;
        private Label lbName;
        private Label lbPW;
        private Label lbUser;
        private Label lbUserJian;
        private LinkLabel lnkMsg;
        private Panel panel1;
        private Panel pnlMsg;
        private PictureBox pictureBox1;
        /// <summary>
        /// A Label rather than a TextBox, so the password can only change through the digit,
        /// backspace and clear buttons.
        /// </summary>
        private Label txtPW;

        public LoginT()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shared by all ten digit buttons. The clicked button's caption is appended, so pressing 1
        /// then 2 turns "" into "12".
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            this.txtPW.Text = this.txtPW.Text + ((Button) sender).Text;
        }

        private void btnBak_Click(object sender, EventArgs e)
        {
            // The guard stops Substring from getting a length of -1 when the field is empty.
            if (this.txtPW.Text.Length > 0)
            {
                this.txtPW.Text = this.txtPW.Text.Substring(0, this.txtPW.Text.Length - 1);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Ends the whole process instead of only closing the dialog.
            Environment.Exit(0);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            this.txtPW.Text = "";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Empty or whitespace-only input is rejected before any database query.
                if (this.txtPW.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入密码！");
                    this.txtPW.Select();
                }
                else
                {
                    // The user ID comes from lbUser.Tag, which GetUserInfo or the picker sets.
                    // Single quotes are doubled inside each SQL literal, and only rows with
                    // UseYN=0 can match.
                    this.str_func = "SELECT * FROM TBUserInfo WHERE UserID='" + this.lbUser.Tag.ToString().Replace("'", "''") + "' AND PassWord='" + this.txtPW.Text.Trim().Replace("'", "''") + "' AND UseYN=0";
                    DataTable table = SqlHelper.ExecuteTables(CommandType.Text, this.str_func);
                    if (table.Rows.Count == 0)
                    {
                        ShowMessge(2, "密码错误！");
                    }
                    else
                    {
                        ParamInfo.USER_ID = table.Rows[0]["UserID"].ToString();
                        // The name column is picked by the language index, so index 1 reads
                        // UserName1.
                        ParamInfo.USER_NAME = table.Rows[0]["UserName" + this.cmbLG.SelectedIndex.ToString()].ToString();
                        ParamInfo.PLACE_ID = table.Rows[0]["PlaceID"].ToString();
                        ParamInfo.LANGUAGE_FLAG = this.cmbLG.SelectedIndex.ToString();
                        // Setting the flag here means the close caused by assigning DialogResult
                        // passes through LoginT_FormClosing without exiting.
                        this.closeFlag = 1;
                        base.DialogResult = DialogResult.OK;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns true only when ParamInfo.LOGIN_GUBUM is nonzero, both the PlaceID and CounterID
        /// app settings are non-blank, and TBPlace has a row for that place with IsFront=1. Only
        /// then does it store both IDs in ParamInfo.
        /// </summary>
        private bool CheckPlace()
        {
            try
            {
                this.lnkMsg.Text = ParamInfo.LOGIN_MSG;
                // A zero value shows the message panel and link and disables OK, which blocks
                // login for the rest of this form's life.
                if (ParamInfo.LOGIN_GUBUM == 0)
                {
                    this.pnlMsg.Visible = true;
                    this.lnkMsg.Visible = true;
                    this.btnOK.Enabled = false;
                    return false;
                }
                string data = ConfigurationSettings.AppSettings.Get("PlaceID").ToString();
                if (data.Trim() == "")
                {
                    base.ShowMessge(1, "请设定配置文件中的当前吧台的部门编号信息！");
                    return false;
                }
                string str2 = ConfigurationSettings.AppSettings.Get("CounterID").ToString();
                if (str2.Trim() == "")
                {
                    base.ShowMessge(1, "请设定配置文件中的当前吧台的编号信息！");
                    return false;
                }
                this.str_func = "SELECT * FROM TBPlace WHERE PlaceID='" + data.Replace("'", "''") + "' AND IsFront=1";
                if (SqlHelper.ExecuteTables(CommandType.Text, this.str_func).Rows.Count == 0)
                {
                    base.ShowMessge(1, "配置文件中设定的部门编号信息不正确！");
                    return false;
                }
                // The place ID is published only after the database check, so GetUserInfo filters
                // users by a verified place.
                ParamInfo.PLACE_ID = data;
                ParamInfo.COUNTER_ID = str2;
                return true;
            }
            catch
            {
                // Any failure inside the check is rethrown as an Exception without a message,
                // which LoginT_Load catches and displays.
                throw new Exception();
            }
        }

        /// <summary>
        /// Runs when SetListControl selects index 0 and on any later change. It updates the shared
        /// language flag, relabels the controls for that language, then rebuilds the user list.
        /// </summary>
        private void cmbLG_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ParamInfo.LANGUAGE_FLAG = this.cmbLG.SelectedIndex.ToString();
                if (this.cmbLG.SelectedIndex == 0)
                {
                    this.lbName.Text = "用户名称";
                    this.lbPW.Text = "用户密码";
                    this.btnOK.Text = "登  陆";
                }
                else
                {
                    // Relabelling for every nonzero index is delegated to
                    // GlovalFunction.GetLanguage on this form.
                    this.func.GetLanguage(this);
                }
                this.GetUserInfo();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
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

        /// <summary>
        /// Loads users of the current place whose BusinessRange is 1, 3, 4 or 6 and whose UseYN is
        /// 0, plus user '0000' regardless of those filters. The rows go into a fresh picker, and
        /// the first row becomes the default selection.
        /// </summary>
        private void GetUserInfo()
        {
            try
            {
                // A null PLACE_ID is coalesced to empty so Replace does not throw. The query text
                // is also left in ParamInfo.STR_COM.
                ParamInfo.STR_COM = "SELECT * FROM TBUserInfo WHERE ((BusinessRange=3 OR BusinessRange=1 OR BusinessRange=4 OR BusinessRange=6) AND UseYN=0 AND PlaceID='" + (ParamInfo.PLACE_ID ?? "").Replace("'", "''") + "') or userid='0000'";
                DataTable dataSource = SqlHelper.ExecuteTables(CommandType.Text, ParamInfo.STR_COM);
                this.cmbUser = new ComboItems();
                this.cmbUser.StartPosition = FormStartPosition.Manual;
                this.cmbUser.DataSource = dataSource;
                // The display column follows the language index, matching the name column read at
                // login.
                this.cmbUser.DisplayMember = "UserName" + this.cmbLG.SelectedIndex.ToString();
                this.cmbUser.ValueMember = "UserID";
                // With no rows, the label text and Tag become empty strings, so btnOK_Click never
                // reads a null Tag, and OK is disabled.
                if (dataSource.Rows.Count > 0)
                {
                    this.lbUser.Text = dataSource.Rows[0]["UserName" + this.cmbLG.SelectedIndex.ToString()].ToString();
                    this.lbUser.Tag = dataSource.Rows[0]["UserID"].ToString();
                }
                else
                {
                    this.lbUser.Text = "";
                    this.lbUser.Tag = "";
                }
                if (dataSource.Rows.Count == 0)
                {
                    this.btnOK.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
            }
        }

        private void InitializeComponent()
        {
            this.cmbLG = new ComboBox();
            this.lbPW = new Label();
            this.lbName = new Label();
            this.lbMsg1 = new Label();
            this.lbMsg2 = new Label();
            this.label1 = new Label();
            this.pnlMsg = new Panel();
            this.lnkMsg = new LinkLabel();
            this.panel1 = new Panel();
            this.lbUser = new Label();
            this.lbUserJian = new Label();
            this.txtPW = new Label();
            this.btn1 = new Button();
            this.btn4 = new Button();
            this.btn7 = new Button();
            this.btn8 = new Button();
            this.btn5 = new Button();
            this.btn2 = new Button();
            this.btn9 = new Button();
            this.btn6 = new Button();
            this.btn3 = new Button();
            this.btn0 = new Button();
            this.btnClear = new Button();
            this.btnBak = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.lbDP = new Label();
            this.pictureBox1 = new PictureBox();
            this.pnlMsg.SuspendLayout();
            this.panel1.SuspendLayout();
            ((ISupportInitialize) this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.cmbLG.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLG.FormattingEnabled = true;
            this.cmbLG.Items.AddRange(new object[] { "中文", "ForeignLanguage" });
            this.cmbLG.Location = new Point(12, 0x190);
            this.cmbLG.Name = "cmbLG";
            this.cmbLG.Size = new Size(0x25, 20);
            this.cmbLG.TabIndex = 0x10;
            this.cmbLG.Visible = false;
            this.cmbLG.SelectedIndexChanged += new EventHandler(this.cmbLG_SelectedIndexChanged);
            this.lbPW.Location = new Point(0xfd, 0x87);
            this.lbPW.Name = "lbPW";
            this.lbPW.Size = new Size(0x4d, 14);
            this.lbPW.TabIndex = 13;
            this.lbPW.Text = "用户密码";
            this.lbPW.TextAlign = ContentAlignment.MiddleRight;
            this.lbName.Location = new Point(-1, 0x86);
            this.lbName.Name = "lbName";
            this.lbName.Size = new Size(0x4d, 14);
            this.lbName.TabIndex = 11;
            this.lbName.Text = "用户名称";
            this.lbName.TextAlign = ContentAlignment.MiddleRight;
            this.lbMsg1.AutoSize = true;
            this.lbMsg1.Font = new Font("SimSun", 10.5f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.lbMsg1.ForeColor = Color.Red;
            this.lbMsg1.Location = new Point(0x19, 0x10);
            this.lbMsg1.Name = "lbMsg1";
            this.lbMsg1.Size = new Size(0x159, 14);
            this.lbMsg1.TabIndex = 0x13;
            this.lbMsg1.Text = "系统试用期以过，请与开发商联系，申请正式版本!";
            this.lbMsg2.AutoSize = true;
            this.lbMsg2.Font = new Font("SimSun", 10.5f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.lbMsg2.ForeColor = Color.Red;
            this.lbMsg2.Location = new Point(0x19, 0x2f);
            this.lbMsg2.Name = "lbMsg2";
            this.lbMsg2.Size = new Size(0, 14);
            this.lbMsg2.TabIndex = 20;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("SimSun", 10.5f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.label1.ForeColor = Color.Red;
            this.label1.Location = new Point(0x18, 0x2f);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x16a, 14);
            this.label1.TabIndex = 0x15;
            this.label1.Text = "电话=0000-0000000, 微信=SAMPLEWX ，QQ=10000000 ";
            this.pnlMsg.Controls.Add(this.lbMsg1);
            this.pnlMsg.Controls.Add(this.lbMsg2);
            this.pnlMsg.Controls.Add(this.label1);
            this.pnlMsg.Location = new Point(4, 7);
            this.pnlMsg.Name = "pnlMsg";
            this.pnlMsg.Size = new Size(0x1fb, 0x65);
            this.pnlMsg.TabIndex = 0x18;
            this.pnlMsg.Visible = false;
            this.lnkMsg.Font = new Font("SimSun", 10.5f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
            this.lnkMsg.LinkColor = Color.Red;
            this.lnkMsg.Location = new Point(12, 0x1b4);
            this.lnkMsg.Name = "lnkMsg";
            this.lnkMsg.Size = new Size(0x1f3, 0x13);
            this.lnkMsg.TabIndex = 0x18;
            this.lnkMsg.TabStop = true;
            this.lnkMsg.Text = "到示例平台免费注册餐厅并申请正式版！ 注册餐厅";
            this.lnkMsg.TextAlign = ContentAlignment.MiddleRight;
            this.lnkMsg.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkMsg_LinkClicked);
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lbUser);
            this.panel1.Controls.Add(this.lbUserJian);
            this.panel1.Location = new Point(0x52, 0x77);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0xa5, 0x2f);
            this.panel1.TabIndex = 0x19;
            this.lbUser.BackColor = Color.White;
            this.lbUser.Dock = DockStyle.Fill;
            this.lbUser.Location = new Point(0, 0);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new Size(0x89, 0x2d);
            this.lbUser.TabIndex = 2;
            this.lbUser.Text = "label2";
            this.lbUser.TextAlign = ContentAlignment.MiddleLeft;
            this.lbUser.Click += new EventHandler(this.lbUser_Click);
            this.lbUserJian.BackColor = Color.White;
            this.lbUserJian.Dock = DockStyle.Right;
            this.lbUserJian.Font = new Font("SimSun", 16f);
            this.lbUserJian.ForeColor = SystemColors.ControlDarkDark;
            this.lbUserJian.Location = new Point(0x89, 0);
            this.lbUserJian.Name = "lbUserJian";
            this.lbUserJian.Size = new Size(0x1a, 0x2d);
            this.lbUserJian.TabIndex = 1;
            this.lbUserJian.Text = "▼";
            this.lbUserJian.TextAlign = ContentAlignment.MiddleCenter;
            this.lbUserJian.Click += new EventHandler(this.lbUserJian_Click);
            this.txtPW.BackColor = Color.White;
            this.txtPW.BorderStyle = BorderStyle.FixedSingle;
            this.txtPW.Location = new Point(0x149, 0x77);
            this.txtPW.Name = "txtPW";
            this.txtPW.Size = new Size(0x9f, 0x2d);
            this.txtPW.TabIndex = 0x1a;
            this.txtPW.TextAlign = ContentAlignment.MiddleLeft;
            this.btn1.Location = new Point(0x37, 0xba);
            this.btn1.Name = "btn1";
            this.btn1.Size = new Size(80, 0x4b);
            this.btn1.TabIndex = 0x1b;
            this.btn1.Text = "1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new EventHandler(this.btn_Click);
            this.btn4.Location = new Point(0x37, 0x10b);
            this.btn4.Name = "btn4";
            this.btn4.Size = new Size(80, 0x4b);
            this.btn4.TabIndex = 0x1c;
            this.btn4.Text = "4";
            this.btn4.UseVisualStyleBackColor = true;
            this.btn4.Click += new EventHandler(this.btn_Click);
            this.btn7.Location = new Point(0x37, 0x15c);
            this.btn7.Name = "btn7";
            this.btn7.Size = new Size(80, 0x4b);
            this.btn7.TabIndex = 0x1d;
            this.btn7.Text = "7";
            this.btn7.UseVisualStyleBackColor = true;
            this.btn7.Click += new EventHandler(this.btn_Click);
            this.btn8.Location = new Point(0x8d, 0x15c);
            this.btn8.Name = "btn8";
            this.btn8.Size = new Size(80, 0x4b);
            this.btn8.TabIndex = 0x20;
            this.btn8.Text = "8";
            this.btn8.UseVisualStyleBackColor = true;
            this.btn8.Click += new EventHandler(this.btn_Click);
            this.btn5.Location = new Point(0x8d, 0x10b);
            this.btn5.Name = "btn5";
            this.btn5.Size = new Size(80, 0x4b);
            this.btn5.TabIndex = 0x1f;
            this.btn5.Text = "5";
            this.btn5.UseVisualStyleBackColor = true;
            this.btn5.Click += new EventHandler(this.btn_Click);
            this.btn2.Location = new Point(0x8d, 0xba);
            this.btn2.Name = "btn2";
            this.btn2.Size = new Size(80, 0x4b);
            this.btn2.TabIndex = 30;
            this.btn2.Text = "2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.Click += new EventHandler(this.btn_Click);
            this.btn9.Location = new Point(0xe3, 0x15c);
            this.btn9.Name = "btn9";
            this.btn9.Size = new Size(80, 0x4b);
            this.btn9.TabIndex = 0x23;
            this.btn9.Text = "9";
            this.btn9.UseVisualStyleBackColor = true;
            this.btn9.Click += new EventHandler(this.btn_Click);
            this.btn6.Location = new Point(0xe3, 0x10b);
            this.btn6.Name = "btn6";
            this.btn6.Size = new Size(80, 0x4b);
            this.btn6.TabIndex = 0x22;
            this.btn6.Text = "6";
            this.btn6.UseVisualStyleBackColor = true;
            this.btn6.Click += new EventHandler(this.btn_Click);
            this.btn3.Location = new Point(0xe3, 0xba);
            this.btn3.Name = "btn3";
            this.btn3.Size = new Size(80, 0x4b);
            this.btn3.TabIndex = 0x21;
            this.btn3.Text = "3";
            this.btn3.UseVisualStyleBackColor = true;
            this.btn3.Click += new EventHandler(this.btn_Click);
            this.btn0.Location = new Point(0x139, 0x15c);
            this.btn0.Name = "btn0";
            this.btn0.Size = new Size(80, 0x4b);
            this.btn0.TabIndex = 0x26;
            this.btn0.Text = "0";
            this.btn0.UseVisualStyleBackColor = true;
            this.btn0.Click += new EventHandler(this.btn_Click);
            this.btnClear.Location = new Point(0x139, 0x10b);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(80, 0x4b);
            this.btnClear.TabIndex = 0x25;
            this.btnClear.Text = "清 除";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            this.btnBak.Location = new Point(0x139, 0xba);
            this.btnBak.Name = "btnBak";
            this.btnBak.Size = new Size(80, 0x4b);
            this.btnBak.TabIndex = 0x24;
            this.btnBak.Text = "<-";
            this.btnBak.UseVisualStyleBackColor = true;
            this.btnBak.Click += new EventHandler(this.btnBak_Click);
            this.btnOK.Location = new Point(0x18f, 0x10b);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(0x59, 0x9c);
            this.btnOK.TabIndex = 0x29;
            this.btnOK.Text = "登 陆";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new Point(0x18f, 0xba);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x59, 0x4b);
            this.btnCancel.TabIndex = 40;
            this.btnCancel.Text = "取 消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.lbDP.AutoSize = true;
            this.lbDP.Location = new Point(0x147, 0xa8);
            this.lbDP.Name = "lbDP";
            this.lbDP.Size = new Size(0x29, 12);
            this.lbDP.TabIndex = 0x2a;
            this.lbDP.Text = "label2";
            this.lbDP.Visible = false;
            this.pictureBox1.Image = RENRONIX.Properties.Resources.login;
            this.pictureBox1.Location = new Point(0x4d, 12);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0x190, 100);
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.ClientSize = new Size(0x20b, 0x1d9);
            base.Controls.Add(this.lbDP);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btn0);
            base.Controls.Add(this.btnClear);
            base.Controls.Add(this.btnBak);
            base.Controls.Add(this.btn9);
            base.Controls.Add(this.btn6);
            base.Controls.Add(this.btn3);
            base.Controls.Add(this.btn8);
            base.Controls.Add(this.btn5);
            base.Controls.Add(this.btn2);
            base.Controls.Add(this.btn7);
            base.Controls.Add(this.btn4);
            base.Controls.Add(this.btn1);
            base.Controls.Add(this.txtPW);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.lnkMsg);
            base.Controls.Add(this.pnlMsg);
            base.Controls.Add(this.cmbLG);
            base.Controls.Add(this.lbPW);
            base.Controls.Add(this.lbName);
            base.Controls.Add(this.pictureBox1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "LoginT";
            base.ShowInTaskbar = true;
            this.Text = "系统登陆(触摸屏版)";
            base.Load += new EventHandler(this.LoginT_Load);
            base.FormClosing += new FormClosingEventHandler(this.LoginT_FormClosing);
            this.pnlMsg.ResumeLayout(false);
            this.pnlMsg.PerformLayout();
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize) this.pictureBox1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void lbUser_Click(object sender, EventArgs e)
        {
            if (this.cmbUser != null)
            {
                // Places the picker relative to the form's screen position, offset to the user
                // panel's X. The arrow handler below shows it without this placement.
                this.cmbUser.Location = new Point(base.Location.X + this.panel1.Location.X + 3, base.Location.Y + 20);
                // Only an OK result replaces the selection; cancelling keeps the previous user and
                // ID.
                if (this.cmbUser.ShowDialog() == DialogResult.OK)
                {
                    this.lbUser.Text = this.cmbUser.SelectText;
                    this.lbUser.Tag = this.cmbUser.SelectValue;
                }
            }
        }

        private void lbUserJian_Click(object sender, EventArgs e)
        {
            if (this.cmbUser != null)
            {
                if (this.cmbUser.ShowDialog() == DialogResult.OK)
                {
                    this.lbUser.Text = this.cmbUser.SelectText;
                    this.lbUser.Tag = this.cmbUser.SelectValue;
                }
            }
        }

        private void LoginT_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close before a successful login, including the title-bar close, terminates the
            // process.
            if (this.closeFlag == 0)
            {
                Environment.Exit(0);
            }
        }

        private void LoginT_Load(object sender, EventArgs e)
        {
            try
            {
                // SetListControl fires the language handler, which already calls GetUserInfo, so
                // the users are loaded a second time on the next line.
                if (this.CheckPlace())
                {
                    this.SetListControl();
                    this.GetUserInfo();
                    // When user 0000 still has the password 0000, a hint label showing that
                    // default is revealed.
                    if (SqlHelper.ExecuteScalar(CommandType.Text, "select PassWord from TBUserInfo where UserID='0000'").ToString() == "0000")
                    {
                        this.lbDP.Text = "默认密码：0000";
                        this.lbDP.Visible = true;
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// With a shop ID set, it posts the ID as c_uid to the portal, ignores the decoded
        /// response, and then opens the portal page in the default browser. Without a shop ID, it
        /// opens the registration page instead.
        /// </summary>
        private void lnkMsg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (ParamInfo.SHOP_ID != "")
            {
                WebClient client = new WebClient();
                client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                NameValueCollection data = new NameValueCollection();
                data.Add("c_uid", ParamInfo.SHOP_ID);
                try
                {
                    Encoding.UTF8.GetString(client.UploadValues("http://www.shop-portal.example/Shops/Package/systemLogin0/0", "POST", data));
                    Process.Start("http://www.shop-portal.example/Shops/Package/systemLogin/0");
                }
                catch (Exception)
                {
                    // Reached if the post or the browser launch throws; after a failed post the
                    // page is not opened.
                    MessageBox.Show("示例平台连接失败！", "系统过期", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                Process.Start("http://www.shop-portal.example/Register");
            }
        }

        /// <summary>
        /// Changing the index from its unselected state fires cmbLG_SelectedIndexChanged, so this
        /// also sets the language flag and loads the users.
        /// </summary>
        private void SetListControl()
        {
            this.cmbLG.SelectedIndex = 0;
        }
    }
}
