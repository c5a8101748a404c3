/*
 * Creates a new member record or edits an existing one in the local SQLite table TBMenberInfo, and
 * can first register the member with a remote web service. The constructor stores the member ID.
 * On load, an empty ID makes CreateControls generate the next member number and clear the fields,
 * while any other ID makes GetMenberType fill the combo boxes and load that row. Pressing Enter
 * walks focus through the inputs and, at the end of the chain, calls SaveMenberInfo; the save
 * button reaches the same method after an optional phone lookup on the server. SaveMenberInfo
 * validates the input, posts the data when fully online, and hands the server reply to
 * saveLocalData, which inserts or updates the row; the fields fiast, webCheck and PassWord carry
 * state between these handlers.
 */
using System;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;
using System.Configuration;
using System.Collections.Specialized;
using System.Net;
using GPCY_Library.Protocol;

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    public class MenberInfoS : BaseForm
    {
        /// <summary>
        /// Supplies the server time that saveLocalData writes as InDate.
        /// </summary>
        GlovalFunction PosInfo = new GlovalFunction();
        /// <summary>
        /// Scratch buffer for SQL text, shared by every method; each one assigns it before
        /// executing, so no query text carries over between calls.
        /// </summary>
        string strSql_ = "";
        private System.Windows.Forms.CheckBox chkEndDate;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.ComboBox cmbIsUse;
        private System.Windows.Forms.TextBox txtphone;
        private System.Windows.Forms.DateTimePicker dtpBirthday;
        private System.Windows.Forms.ComboBox cmbSex;
        private System.Windows.Forms.ComboBox cmbMenberType;
        private System.Windows.Forms.TextBox txtCardID;
        /// <summary>
        /// A Label rather than a TextBox, so the member number is shown but cannot be typed; it is
        /// filled by CreateControls or from the stored row.
        /// </summary>
        private System.Windows.Forms.Label txtMenberID;
        private System.Windows.Forms.Label lbIsUse;
        private System.Windows.Forms.Label lbphone;
        private System.Windows.Forms.Label lbBirthday;
        private System.Windows.Forms.Label lbSex;
        private System.Windows.Forms.Label lbMenberTypeID;
        private System.Windows.Forms.Label lbMenberID;
        private System.Windows.Forms.Label lbCardID;
        private System.Windows.Forms.TextBox txtName0;
        private System.Windows.Forms.Label lbName0;
        private ImageButton btnSave;
        private Button btnCheck;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// An empty menberID selects create mode; any other value selects edit mode for that ID,
        /// and the choice is made later, in the Load handler.
        /// </summary>
        public MenberInfoS(string menberID)
        {
            InitializeComponent();
            // Stored after InitializeComponent; nothing reads it until Load fires when the form is
            // shown.
            menberID_ = menberID;
        }

        #region Dispose
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 代码编辑器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent() 
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenberInfoS));
            this.chkEndDate = new System.Windows.Forms.CheckBox();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.cmbIsUse = new System.Windows.Forms.ComboBox();
            this.txtphone = new System.Windows.Forms.TextBox();
            this.dtpBirthday = new System.Windows.Forms.DateTimePicker();
            this.cmbSex = new System.Windows.Forms.ComboBox();
            this.cmbMenberType = new System.Windows.Forms.ComboBox();
            this.txtCardID = new System.Windows.Forms.TextBox();
            this.txtMenberID = new System.Windows.Forms.Label();
            this.lbIsUse = new System.Windows.Forms.Label();
            this.lbphone = new System.Windows.Forms.Label();
            this.lbBirthday = new System.Windows.Forms.Label();
            this.lbSex = new System.Windows.Forms.Label();
            this.lbMenberTypeID = new System.Windows.Forms.Label();
            this.lbMenberID = new System.Windows.Forms.Label();
            this.lbCardID = new System.Windows.Forms.Label();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.lbName0 = new System.Windows.Forms.Label();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnCheck = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkEndDate
            // 
            this.chkEndDate.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkEndDate.Location = new System.Drawing.Point(1, 258);
            this.chkEndDate.Name = "chkEndDate";
            this.chkEndDate.Size = new System.Drawing.Size(145, 15);
            this.chkEndDate.TabIndex = 9;
            this.chkEndDate.Text = "有效期至";
            this.chkEndDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkEndDate.UseVisualStyleBackColor = true;
            this.chkEndDate.KeyPress += new KeyPressEventHandler(this.chkEndDate_KeyPress);
            this.chkEndDate.CheckedChanged += new System.EventHandler(this.chkEndDate_CheckedChanged);
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Location = new System.Drawing.Point(152, 252);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(172, 21);
            this.dtpEndDate.TabIndex = 10;
            this.dtpEndDate.KeyPress += new KeyPressEventHandler(this.dtpEndDate_KeyPress);
            // 
            // cmbIsUse
            // 
            this.cmbIsUse.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIsUse.FormattingEnabled = true;
            this.cmbIsUse.Location = new System.Drawing.Point(152, 223);
            this.cmbIsUse.MaxDropDownItems = 7;
            this.cmbIsUse.Name = "cmbIsUse";
            this.cmbIsUse.Size = new System.Drawing.Size(172, 20);
            this.cmbIsUse.TabIndex = 8;
            this.cmbIsUse.KeyPress += new KeyPressEventHandler(this.cmbIsUse_KeyPress);
            // 
            // txtphone
            // 
            this.txtphone.Location = new System.Drawing.Point(152, 38);
            this.txtphone.Name = "txtphone";
            this.txtphone.Size = new System.Drawing.Size(172, 21);
            this.txtphone.TabIndex = 1;
            this.txtphone.TextChanged += new System.EventHandler(this.txtphone_TextChanged);
            this.txtphone.KeyPress += new KeyPressEventHandler(this.txtphone_KeyPress);
            // 
            // dtpBirthday
            // 
            this.dtpBirthday.Location = new System.Drawing.Point(152, 189);
            this.dtpBirthday.Name = "dtpBirthday";
            this.dtpBirthday.Size = new System.Drawing.Size(172, 21);
            this.dtpBirthday.TabIndex = 6;
            this.dtpBirthday.KeyPress += new KeyPressEventHandler(this.dtpBirthday_KeyPress);
            // 
            // cmbSex
            // 
            this.cmbSex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSex.FormattingEnabled = true;
            this.cmbSex.Location = new System.Drawing.Point(152, 160);
            this.cmbSex.Name = "cmbSex";
            this.cmbSex.Size = new System.Drawing.Size(172, 20);
            this.cmbSex.TabIndex = 5;
            this.cmbSex.KeyPress += new KeyPressEventHandler(this.cmbSex_KeyPress);
            // 
            // cmbMenberType
            // 
            this.cmbMenberType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMenberType.FormattingEnabled = true;
            this.cmbMenberType.Location = new System.Drawing.Point(152, 130);
            this.cmbMenberType.Name = "cmbMenberType";
            this.cmbMenberType.Size = new System.Drawing.Size(172, 20);
            this.cmbMenberType.TabIndex = 4;
            this.cmbMenberType.KeyPress += new KeyPressEventHandler(this.cmbMenberType_KeyPress);
            // 
            // txtCardID
            // 
            this.txtCardID.Location = new System.Drawing.Point(152, 69);
            this.txtCardID.Name = "txtCardID";
            this.txtCardID.Size = new System.Drawing.Size(172, 21);
            this.txtCardID.TabIndex = 2;
            this.txtCardID.KeyPress += new KeyPressEventHandler(this.txtCardID_KeyPress);
            // 
            // txtMenberID
            // 
            this.txtMenberID.BackColor = System.Drawing.Color.White;
            this.txtMenberID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtMenberID.Location = new System.Drawing.Point(152, 9);
            this.txtMenberID.Name = "txtMenberID";
            this.txtMenberID.Size = new System.Drawing.Size(172, 21);
            this.txtMenberID.TabIndex = 81;
            this.txtMenberID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbIsUse
            // 
            this.lbIsUse.Location = new System.Drawing.Point(1, 228);
            this.lbIsUse.Name = "lbIsUse";
            this.lbIsUse.Size = new System.Drawing.Size(145, 15);
            this.lbIsUse.TabIndex = 80;
            this.lbIsUse.Text = "当前状态";
            this.lbIsUse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbphone
            // 
            this.lbphone.Location = new System.Drawing.Point(-1, 42);
            this.lbphone.Name = "lbphone";
            this.lbphone.Size = new System.Drawing.Size(145, 15);
            this.lbphone.TabIndex = 79;
            this.lbphone.Text = "电话";
            this.lbphone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbBirthday
            // 
            this.lbBirthday.Location = new System.Drawing.Point(1, 195);
            this.lbBirthday.Name = "lbBirthday";
            this.lbBirthday.Size = new System.Drawing.Size(145, 15);
            this.lbBirthday.TabIndex = 78;
            this.lbBirthday.Text = "生日";
            this.lbBirthday.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbSex
            // 
            this.lbSex.Location = new System.Drawing.Point(1, 165);
            this.lbSex.Name = "lbSex";
            this.lbSex.Size = new System.Drawing.Size(145, 15);
            this.lbSex.TabIndex = 77;
            this.lbSex.Text = "性别";
            this.lbSex.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbMenberTypeID
            // 
            this.lbMenberTypeID.Location = new System.Drawing.Point(1, 135);
            this.lbMenberTypeID.Name = "lbMenberTypeID";
            this.lbMenberTypeID.Size = new System.Drawing.Size(145, 15);
            this.lbMenberTypeID.TabIndex = 76;
            this.lbMenberTypeID.Text = "会员类型";
            this.lbMenberTypeID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbMenberID
            // 
            this.lbMenberID.Location = new System.Drawing.Point(1, 15);
            this.lbMenberID.Name = "lbMenberID";
            this.lbMenberID.Size = new System.Drawing.Size(145, 15);
            this.lbMenberID.TabIndex = 75;
            this.lbMenberID.Text = "会员编号";
            this.lbMenberID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbCardID
            // 
            this.lbCardID.Location = new System.Drawing.Point(1, 74);
            this.lbCardID.Name = "lbCardID";
            this.lbCardID.Size = new System.Drawing.Size(145, 15);
            this.lbCardID.TabIndex = 73;
            this.lbCardID.Text = "会员卡号";
            this.lbCardID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName0
            // 
            this.txtName0.Location = new System.Drawing.Point(152, 98);
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new System.Drawing.Size(172, 21);
            this.txtName0.TabIndex = 3;
            this.txtName0.KeyPress += new KeyPressEventHandler(this.txtName0_KeyPress);
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(1, 103);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(145, 15);
            this.lbName0.TabIndex = 69;
            this.lbName0.Text = "会员名称";
            this.lbName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            this.btnSave.Location = new System.Drawing.Point(237, 292);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 11;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCheck
            // 
            this.btnCheck.Location = new System.Drawing.Point(328, 33);
            this.btnCheck.Name = "btnCheck";
            this.btnCheck.Size = new System.Drawing.Size(69, 32);
            this.btnCheck.TabIndex = 82;
            this.btnCheck.Text = "网络验证";
            this.btnCheck.UseVisualStyleBackColor = true;
            this.btnCheck.Visible = false;
            this.btnCheck.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // MenberInfoS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(401, 347);
            this.Controls.Add(this.btnCheck);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.chkEndDate);
            this.Controls.Add(this.dtpEndDate);
            this.Controls.Add(this.cmbIsUse);
            this.Controls.Add(this.txtphone);
            this.Controls.Add(this.dtpBirthday);
            this.Controls.Add(this.cmbSex);
            this.Controls.Add(this.cmbMenberType);
            this.Controls.Add(this.txtCardID);
            this.Controls.Add(this.txtMenberID);
            this.Controls.Add(this.lbIsUse);
            this.Controls.Add(this.lbphone);
            this.Controls.Add(this.lbBirthday);
            this.Controls.Add(this.lbSex);
            this.Controls.Add(this.lbMenberTypeID);
            this.Controls.Add(this.lbMenberID);
            this.Controls.Add(this.lbCardID);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.lbName0);
            this.Name = "MenberInfoS";
            this.Text = "会员信息管理";
            this.Load += new System.EventHandler(this.MenberInfoS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Set to 1 only while Load fills the controls, so txtphone_TextChanged does not copy a
        /// loaded phone number over the card ID.
        /// </summary>
        private int fiast = 0;
        /// <summary>
        /// 0 means the server phone lookup in btnSave_Click has not yet been tried for the current
        /// member; handlers set it to 1 after a try, and CreateControls resets it to 0 for the next
        /// member.
        /// </summary>
        private int webCheck = 0;
        /// <summary>
        /// Sent to the server and stored on insert; it is replaced by the second field of a
        /// successful lookup reply and reset by CreateControls.
        /// </summary>
        private string PassWord = "000000";
        /// <summary>
        /// Empty selects the INSERT path in saveLocalData and the new-member branch elsewhere;
        /// non-empty selects UPDATE for that member.
        /// </summary>
        private string menberID_ = "";

        /// <summary>
        /// Handler signature that receives a protocol Message.
        /// </summary>
        public delegate void SendMsgEventHandler(GPCY_Library.Protocol.Message e);//定义代理
        public event SendMsgEventHandler CheckMemberInfo;//定义事件

        /// <summary>
        /// Populates the form for create or edit mode; any exception is shown in an error box and
        /// the form stays open.
        /// </summary>
        private void MenberInfoS_Load(object sender, EventArgs e)
        {
            try
            {
                fiast = 1;
                if (menberID_ == "")
                {
                    CreateControls();
                }
                else
                {
                    GetMenberType();
                }
                // Runs after both branches, so it overrides the focus that CreateControls or
                // GetMenberType gave to txtName0; the phone box ends up focused.
                txtphone.Select();
                fiast = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the form for a new member: generates the next member number, clears the text
        /// fields, binds the combo boxes once, turns off the end date, and clears the lookup state.
        /// </summary>
        private void CreateControls()
        { 
            //会员编号
            string shopID = ConfigurationSettings.AppSettings.Get("SHOP_ID").ToString();
            // With no SHOP_ID configured, the next number comes from the 7-character IDs;
            // otherwise it comes from IDs that start with the shop prefix.
            if (shopID.Trim() == "")
            {
                strSql_ = "SELECT MAX(MenberID) FROM TBMenberInfo WHERE Length(MenberID) = 7";
            }
            else
            {
                strSql_ = "SELECT MAX(MenberID) FROM TBMenberInfo WHERE MenberID like '" + shopID + "%'";
            }
            // MAX compares the IDs as text, which gives the numeric maximum only because every
            // generated suffix is zero-padded to the same width.
            string tempString = SqlHelper.ExecuteScalar(CommandType.Text, strSql_).ToString();
            // Empty text means no matching ID exists, so numbering starts at 0000001 after the
            // prefix; otherwise the suffix after the prefix is parsed and incremented. With prefix
            // "12" and maximum "120000045", the suffix 45 becomes 46, giving "120000046".
            if (tempString.Trim() == "")
            {
                tempString = shopID + "0000001";
            }
            else
            {
                tempString = shopID + Convert.ToInt32(Convert.ToInt32(tempString.Substring(shopID.Length)) + 1).ToString("0000000");
            }
            txtMenberID.Text = tempString;

            //会员名称
            txtName0.Text = "";

            //会员卡号
            txtCardID.Text = "";
            // The card ID can be edited only for new members; txtName0_KeyPress and
            // txtphone_TextChanged branch on this Enabled flag.
            txtCardID.Enabled = true;

            //会员类型
            if (cmbMenberType.Items.Count == 0)
            {
                // Bound only while the combo is empty, so later calls after each save do not query
                // again; LANGUAGE_FLAG is appended to the column name and aliased back to
                // MenberTypeName, so DisplayMember stays the same whatever suffix is used.
                strSql_ = "SELECT MenberTypeID,MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " MenberTypeName FROM TBMenberType";
                cmbMenberType.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql_);
                cmbMenberType.DisplayMember = "MenberTypeName";
                cmbMenberType.ValueMember = "MenberTypeID";
            }

            //会员性别
            if (cmbSex.Items.Count == 0)
            {
                // Rows of TBComboList with ListName 'Sex', in ItemSort order; ItemValue is what
                // gets saved and later matched through SelectedValue.
                strSql_ = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='Sex' ORDER BY ItemSort";
                cmbSex.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql_);
                cmbSex.DisplayMember = "ItemText";
                cmbSex.ValueMember = "ItemValue";
            }

            //电话
            txtphone.Text = "";

            //状态
            if (cmbIsUse.Items.Count == 0)
            {
                // Same lookup pattern for the status list ('UseYn'); its ItemValue is stored in
                // the IsUse column.
                strSql_ = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='UseYn' ORDER BY ItemSort";
                cmbIsUse.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql_);
                cmbIsUse.DisplayMember = "ItemText";
                cmbIsUse.ValueMember = "ItemValue";
            }

            //"有效期至"
            chkEndDate.Checked = false;
            // Disabled directly because CheckedChanged fires only when the state changes, and the
            // box may already be unchecked.
            dtpEndDate.Enabled = false;
            //下一个会员重新进行网络验证
            webCheck = 0;
            // Reset so that a password returned by a previous member's lookup is not stored with
            // the next member.
            PassWord = "000000";
            txtName0.Select();
        }

        /// <summary>
        /// Binds the three combo boxes if they are empty, then loads the member row for menberID_
        /// into the controls; an empty ID falls back to CreateControls.
        /// </summary>
        private void GetMenberType()
        {
            try
            {
                // Load only calls this with a non-empty ID, so this branch matters only for other
                // callers.
                if (menberID_ == "")
                {
                    CreateControls();
                }
                else
                {
                    //会员类型
                    if (cmbMenberType.Items.Count == 0)
                    {
                        strSql_ = "SELECT MenberTypeID,MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " MenberTypeName FROM TBMenberType";
                        cmbMenberType.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql_);
                        cmbMenberType.DisplayMember = "MenberTypeName";
                        cmbMenberType.ValueMember = "MenberTypeID";
                    }

                    //会员性别
                    if (cmbSex.Items.Count == 0)
                    {
                        strSql_ = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='Sex' ORDER BY ItemSort";
                        cmbSex.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql_);
                        cmbSex.DisplayMember = "ItemText";
                        cmbSex.ValueMember = "ItemValue";
                    }

                    //状态
                    if (cmbIsUse.Items.Count == 0)
                    {
                        strSql_ = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='UseYn' ORDER BY ItemSort";
                        cmbIsUse.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql_);
                        cmbIsUse.DisplayMember = "ItemText";
                        cmbIsUse.ValueMember = "ItemValue";
                    }

                    // Single quotes inside the ID are doubled so that the value stays inside the
                    // SQL string literal.
                    strSql_ = "SELECT * FROM TBMenberInfo WHERE MenberID='" + menberID_.ToString().Replace("'", "''") + "'";
                    using (DataTable dTable = SqlHelper.ExecuteTables(CommandType.Text, strSql_))
                    {
                        // If no row matches, the form is reset as if for a new member and saving
                        // is disabled.
                        if (dTable.Rows.Count > 0)
                        {
                            //会员编号
                            txtMenberID.Text = dTable.Rows[0]["MenberID"].ToString();

                            //会员名称
                            txtName0.Text = dTable.Rows[0]["MenberName0"].ToString();

                            //会员卡号
                            txtCardID.Text = dTable.Rows[0]["CardID"].ToString();
                            // The card ID is locked for existing members; the UPDATE in
                            // saveLocalData does not write CardID.
                            txtCardID.Enabled = false;

                            //会员类型
                            cmbMenberType.SelectedValue = dTable.Rows[0]["MenberTypeID"];

                            //会员性别
                            cmbSex.SelectedValue = dTable.Rows[0]["Sex"].ToString();

                            //生日
                            dtpBirthday.Value = Convert.ToDateTime(dTable.Rows[0]["Birthday"].ToString());

                            //电话
                            txtphone.Text = dTable.Rows[0]["phone"].ToString();

                            //状态
                            cmbIsUse.SelectedValue = dTable.Rows[0]["IsUse"].ToString();

                            //有效期至
                            if (dTable.Rows[0]["EndDate"].ToString() == "00000000")
                            {
                                // "00000000" is the value that saveLocalData writes when no end
                                // date is checked, so it restores the unchecked state.
                                chkEndDate.Checked = false;
                                dtpEndDate.Enabled = false;
                            }
                            else
                            {
                                chkEndDate.Checked = true;
                                dtpEndDate.Enabled = true;
                                // The stored yyyyMMdd text is cut at positions 4 and 6 into year,
                                // month and day, then joined with dashes so Convert.ToDateTime can
                                // parse it.
                                dtpEndDate.Value = Convert.ToDateTime(dTable.Rows[0]["EndDate"].ToString().Substring(0, 4) + "-" + dTable.Rows[0]["EndDate"].ToString().Substring(4, 2) + "-" + dTable.Rows[0]["EndDate"].ToString().Substring(6, 2));
                            }
                        }
                        else
                        {
                            CreateControls();
                            // Keeps the user from saving when the requested member was not found.
                            btnSave.Enabled = false;
                        }
                    }
                }
                txtName0.Focus();
            }
            catch
            {
                // Rethrows with the stack intact; the Load handler shows the message.
                throw;
            }
        }
        #region 按键转换
        /// <summary>
        /// Enter (character 13) moves along the input chain; when the card ID is locked in edit
        /// mode, it skips straight to the member type.
        /// </summary>
        private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                if (txtCardID.Enabled)
                {
                    txtCardID.Select();
                }
                else
                {
                    cmbMenberType.Select();
                }
            }
        }

        /// <summary>
        /// Each handler in this region moves focus one step forward on Enter: card, type, sex,
        /// birthday, phone, status, end-date checkbox.
        /// </summary>
        private void txtCardID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                cmbMenberType.Select();
            }
        }

        private void cmbMenberType_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                cmbSex.Select();
            }
        }

        private void cmbSex_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                dtpBirthday.Select();
            }
        }

        private void dtpBirthday_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                txtphone.Select();
            }
        }

        private void txtphone_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                cmbIsUse.Select();
            }
        }

        private void cmbIsUse_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                chkEndDate.Select();
            }
        }

        /// <summary>
        /// End of the chain: with an end date checked, focus goes to the date picker; otherwise the
        /// record is saved at once. These key paths call SaveMenberInfo directly and so skip the
        /// phone lookup that btnSave_Click runs.
        /// </summary>
        private void chkEndDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                if (chkEndDate.Checked)
                {
                    dtpEndDate.Select();
                }
                else
                {
                    SaveMenberInfo();
                }
            }
        }

        /// <summary>
        /// Enter in the date picker saves the record, the last step of the keyboard path.
        /// </summary>
        private void dtpEndDate_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((char)13))
            {
                SaveMenberInfo();
            }
        }
        #endregion

        //设定"有效期至"
        private void chkEndDate_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the picker usable only while the box is checked; saving reads Checked, not the
            // picker's Enabled state.
            if (chkEndDate.Checked)
            {
                dtpEndDate.Enabled = true;
            }
            else
            {
                dtpEndDate.Enabled = false;
            }
        }

        //保存信息
        private void SaveMenberInfo()
        {
            // Checks in order: name, card ID, phone, then that member types exist; the first
            // failure focuses its field and returns without saving.
            try
            {
                // Stays "0" unless the online branch gets a server reply; the value is stored as
                // sid on insert.
                string result="0";
                if (txtName0.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入中文会员名称！");
                    txtName0.Focus();
                    return;
                }

                if (txtCardID.Text.Trim() == "")
                {
                    ShowMessge(8, "请输入会员卡号！");
                    txtCardID.Focus();
                    return;
                }
                if (txtphone.Text.Trim() == "")
                {
                    ShowMessge(8, "请输入会员电话！");
                    txtphone.Focus();
                    return;
                }

                if (cmbMenberType.Items.Count == 0)
                {
                    ShowMessge(48, "请设定会员类型信息！");
                    cmbMenberType.Select();
                    return;
                }

                // Only when fully online is the member posted to the server before the local save.
                if (ParamInfo.PING_YN == "1") //完全联网时
                { 
                    //保存时将信息传到服务器，服务器会返回当前的用户的积分设置
                    strSql_ = "SELECT DefaultPoint FROM TBMenberType WHERE MenberTypeID=" + cmbMenberType.SelectedValue.ToString();
                    // MenberTypeID is placed without quotes, so the selected value is used as a
                    // numeric literal.
                    string Point = SqlHelper.ExecuteScalar(CommandType.Text, strSql_).ToString();
                    //提交保存的信息
                    WebClient client = new WebClient();
                    client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    NameValueCollection value = new NameValueCollection();
                    // Payload is pipe-joined in this fixed order:
                    // name|phone|PassWord|SHOP_ID|DefaultPoint, sent as the form field "data".
                    string i = "";
                    i = txtName0.Text;
                    i = i + "|" + txtphone.Text;
                    i = i + "|" + PassWord;
                    i = i + "|" + ConfigurationSettings.AppSettings.Get("SHOP_ID").ToString();
                    i = i + "|" + Point;
                    value.Add("data", i);
                    try
                    {
                        // The host comes from the MSW_IP setting, and the reply bytes are decoded
                        // as UTF-8.
                        byte[] _post = client.UploadValues("http://" + ConfigurationSettings.AppSettings.Get("MSW_IP").ToString() + "/Clients/UpdateUserInfo", "POST", value);
                        result = System.Text.Encoding.UTF8.GetString(_post);
                        // A reply containing the error prefix stops the save before anything is
                        // written locally; any other reply text is passed on as sid.
                        if (result.IndexOf("系统错误：") > -1)
                        {
                            MessageBox.Show(result);
                            return;
                        }
                    }
                    catch (Exception er)
                    {
                        // A network failure is shown and also stops the save.
                        MessageBox.Show(er.Message);
                        return;
                    }
                }
                // Reached with "0" when offline, or with the server reply text when online.
                saveLocalData(result);//发送保存请求
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Writes the form to TBMenberInfo: INSERT in create mode, UPDATE in edit mode; sid is
        /// stored only on insert.
        /// </summary>
        private void saveLocalData(string sid)
        { 
            //保存信息
            try
            {
                strSql_ = "SELECT DefaultPoint FROM TBMenberType WHERE MenberTypeID=" + cmbMenberType.SelectedValue.ToString();

                SQLiteParameter[] parameter;
                // DefaultPoint of the selected type is the starting Point for a new member; empty
                // text becomes "0".
                string tempPoint = SqlHelper.ExecuteScalar(CommandType.Text, strSql_).ToString();
                if (menberID_ == "")
                {
                    // Seventeen parameters, one for each column in the INSERT; MenberName1
                    // receives the same text as MenberName0.
                    parameter = new SQLiteParameter[17];
                    parameter[0] = new SQLiteParameter("@MenberID", txtMenberID.Text);
                    parameter[1] = new SQLiteParameter("@MenberName0", txtName0.Text);
                    parameter[2] = new SQLiteParameter("@MenberName1", txtName0.Text);
                    parameter[3] = new SQLiteParameter("@CardID", txtCardID.Text);
                    parameter[4] = new SQLiteParameter("@MenberTypeID", cmbMenberType.SelectedValue.ToString());
                    parameter[5] = new SQLiteParameter("@PassWord", PassWord);
                    parameter[6] = new SQLiteParameter("@Sex", cmbSex.SelectedValue.ToString());
                    parameter[7] = new SQLiteParameter("@Birthday", dtpBirthday.Value.ToString("yyyy-MM-dd"));
                    parameter[8] = new SQLiteParameter("@phone", txtphone.Text);
                    if (tempPoint.Trim() == "")
                    {
                        parameter[9] = new SQLiteParameter("@Point", "0");
                    }
                    else
                    {
                        parameter[9] = new SQLiteParameter("@Point", tempPoint);
                    }
                    parameter[10] = new SQLiteParameter("@Amount", "0");
                    parameter[11] = new SQLiteParameter("@IsUse", cmbIsUse.SelectedValue.ToString());
                    if (chkEndDate.Checked)
                    {
                        parameter[12] = new SQLiteParameter("@EndDate", dtpEndDate.Value.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        parameter[12] = new SQLiteParameter("@EndDate", "00000000");
                    }
                    // New rows are marked States "N" with Amount "0"; the update path writes "U"
                    // instead.
                    parameter[13] = new SQLiteParameter("@States", "N");
                    parameter[14] = new SQLiteParameter("@InDate", PosInfo.GetServerTime().ToString("yyyy-MM-dd HH:mm:ss"));
                    parameter[15] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    parameter[16] = new SQLiteParameter("@sid", sid);
                    strSql_ = "INSERT INTO TBMenberInfo (MenberID,MenberName0,MenberName1,CardID,MenberTypeID,PassWord,Sex,Birthday,phone,Point,Amount,IsUse,EndDate,States,InDate,InUser,sid)";
                    strSql_ += "VALUES(@MenberID,@MenberName0,@MenberName1,@CardID,@MenberTypeID,@PassWord,@Sex,@Birthday,@phone,@Point,@Amount,@IsUse,@EndDate,@States,@InDate,@InUser,@sid)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql_, parameter);
                    ShowMessge(6, "会员信息保存成功！");
                    // After an insert the dialog stays open and is reset, with a fresh number and
                    // the lookup flag cleared, ready for the next member.
                    CreateControls();
                }
                else
                {
                    parameter = new SQLiteParameter[12];
                    parameter[0] = new SQLiteParameter("@MenberID", txtMenberID.Text);
                    parameter[1] = new SQLiteParameter("@MenberName0", txtName0.Text);
                    parameter[2] = new SQLiteParameter("@MenberName1", txtName0.Text);
                    parameter[3] = new SQLiteParameter("@MenberTypeID", cmbMenberType.SelectedValue.ToString());
                    parameter[4] = new SQLiteParameter("@Sex", cmbSex.SelectedValue.ToString());
                    parameter[5] = new SQLiteParameter("@Birthday", dtpBirthday.Value.ToString("yyyy-MM-dd"));
                    parameter[6] = new SQLiteParameter("@phone", txtphone.Text);
                    parameter[7] = new SQLiteParameter("@IsUse", cmbIsUse.SelectedValue.ToString());
                    if (chkEndDate.Checked)
                    {
                        parameter[8] = new SQLiteParameter("@EndDate", dtpEndDate.Value.ToString("yyyyMMdd"));
                    }
                    else
                    {
                        parameter[8] = new SQLiteParameter("@EndDate", "00000000");
                    }
                    parameter[9] = new SQLiteParameter("@States", "U");
                    parameter[10] = new SQLiteParameter("@InDate", PosInfo.GetServerTime().ToString("yyyy-MM-dd HH:mm:ss"));
                    parameter[11] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    // Only the listed columns change; CardID, PassWord, Point, Amount and sid keep
                    // their stored values.
                    strSql_ = "UPDATE TBMenberInfo SET MenberName0=@MenberName0,MenberName1=@MenberName1,MenberTypeID=@MenberTypeID,Sex=@Sex,Birthday=@Birthday,phone=@phone,IsUse=@IsUse,EndDate=@EndDate,States=@States WHERE MenberID=@MenberID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql_, parameter);
                    ShowMessge(6, "会员信息保存成功！");
                    // Edit mode ends by closing the dialog after a successful update.
                    this.Close();
                }
            }
            catch
            {
                throw;
            }
        }
        //保存会员信息
        private void btnSave_Click(object sender, EventArgs e)
        {
            // The server phone lookup runs at most once per member, before the first save attempt.
            if (webCheck == 0)
            {
                if (ParamInfo.PING_YN == "1") //完全联网时
                {
                    webCheck = 1;
                    if (txtphone.Text.Trim() == "")
                    {
                        MessageBox.Show("请输入要验证的会员电话号码！");
                        return;
                    }
                    //先进行网络验证
                    WebClient client = new WebClient();
                    client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    NameValueCollection value = new NameValueCollection();
                    value.Add("hp", txtphone.Text.Trim());
                    try
                    {
                        byte[] _post = client.UploadValues("http://" + ConfigurationSettings.AppSettings.Get("MSW_IP").ToString() + "/Clients/GetUserInfo", "POST", value);
                        string utfString = System.Text.Encoding.UTF8.GetString(_post);
                        // A reply of "0" means no such member; otherwise the reply is
                        // name|password, which fills the name box and the PassWord that will be
                        // saved.
                        if (utfString != "0")//有此会员
                        {
                            txtName0.Text = utfString.Split('|')[0];
                            PassWord = utfString.Split('|')[1];
                        }
                        // A lookup exception is shown, but execution still falls through to the
                        // save below.
                        webCheck = 1;
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show(er.Message);
                    }
                }
                else
                {
                    MessageBox.Show("因当前计算机的网络不通，不能进行网络验证！");
                    // When offline the notice is shown once, and later clicks go straight to
                    // saving.
                    webCheck = 1;
                }
            }
            try
            {
                // Errors rethrown from SaveMenberInfo and saveLocalData are shown here in an error
                // box.
                SaveMenberInfo();
            }
            catch (Exception Er)
            {
                MessageBox.Show(Er.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtphone_TextChanged(object sender, EventArgs e)
        {
            // While a new member is being entered, the phone number is mirrored into the card ID;
            // this is skipped during Load and in edit mode, where the card box is disabled.
            if (fiast == 0 && txtCardID.Enabled)
            {
                txtCardID.Text = txtphone.Text;
            }
        }

        /// <summary>
        /// Runs the same phone lookup as btnSave_Click without saving; PING_YN "0" only shows the
        /// offline notice and marks the lookup as done.
        /// </summary>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            if (ParamInfo.PING_YN == "0")
            {
                MessageBox.Show("因当前计算机的网络不通，不能进行网络验证！");
                webCheck = 1;
            }
            else
            {
                if (txtphone.Text.Trim() == "")
                {
                    MessageBox.Show("请输入要验证的会员电话号码！");
                    return;
                }
                //先进行网络验证
                WebClient client = new WebClient();
                client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                NameValueCollection value = new NameValueCollection();
                value.Add("hp", txtphone.Text.Trim());
                try
                {
                    byte[] _post = client.UploadValues("http://" + ConfigurationSettings.AppSettings.Get("MSW_IP").ToString() + "/Clients/GetUserInfo", "POST", value);
                    string utfString = System.Text.Encoding.UTF8.GetString(_post);
                    if (utfString != "0")//有此会员
                    {
                        txtName0.Text = utfString.Split('|')[0];
                        PassWord = utfString.Split('|')[1];
                    }
                    webCheck = 1;
                }
                catch(Exception er)
                {
                    MessageBox.Show(er.Message);
                }
            }
        }
    }
}
