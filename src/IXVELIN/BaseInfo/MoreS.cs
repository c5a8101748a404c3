/*
 * Two Windows Forms dialogs that create or edit rows in an SQLite database through SqlHelper.
 * MoreS edits one TBRemark row. On load it fills the type list from TBComboList, then either
 * blanks its fields (id 0) or loads the row. On save it inserts or updates the row, storing a
 * query code of at most four characters built from the first name by GetPYString and GetPYChar.
 * ClientS binds an IP to a table in TBClientList: its list offers only unbound tables, plus the
 * one being edited, and save inserts or updates with State "1". Helper methods rethrow, so the
 * event handlers show every error in a message box.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    //编辑
    public class MoreS : BaseForm
    {
        /// <summary>
        /// Scratch field reused by every query in this form, so it only ever holds the most
        /// recently built statement.
        /// </summary>
        string sqlstr = "";
        private ComboBox cmbRemarkType;
        private Label lbType;
        private TextBox txtName1;
        private TextBox txtName0;
        private Label lbName1;
        private Label lbName0;
        private ImageButton btnSave;
        /// <summary>
        /// Zero means the dialog creates a new remark; any other value is the RemarkID loaded on
        /// open and targeted by the update.
        /// </summary>
        private int remarkID_ = 0;

        private System.ComponentModel.IContainer components = null;
        public MoreS(int remarkID)
        {
            InitializeComponent();
            // The layout is translated by GetLanguage only when the flag is "1"; the same flag
            // also picks the display column in GetRemarkType.
            if (ParamInfo.LANGUAGE_FLAG=="1")
            {
                GetLanguage(this);
            }
            remarkID_ = remarkID;
        }
        private void MoreS_Load(object sender, EventArgs e)
        {
            try
            {
                GetRemarkType();
                // The type list must already be bound before this branch, because both paths set
                // SelectedIndex or SelectedValue on it.
                if (remarkID_ == 0)
                {
                    txtName0.Text = "";
                    txtName1.Text = "";
                    cmbRemarkType.SelectedIndex = 0;
                }
                else
                {
                    GetRemarkInfo();
                }
                txtName0.Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

          //获取备注区分
        private void GetRemarkType()
        {
            try
            {
                sqlstr = "SELECT * FROM TBComboList WHERE ListName='RemarkType' ORDER BY ItemSort";
                cmbRemarkType.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sqlstr);
                // The flag is appended to the column name, so flag "1" shows ItemText1 and any
                // other value shows ItemText plus that value.
                cmbRemarkType.DisplayMember = "ItemText" + ParamInfo.LANGUAGE_FLAG;
                cmbRemarkType.ValueMember = "ItemValue";

            }
            catch
            {
                throw;
            }
        }

        private void GetRemarkInfo()
        {
            try
            {
                if (remarkID_ == 0)
                {
                    txtName0.Text = "";
                    txtName1.Text = "";
                }
                else
                {
                    // The id is an int, so the concatenated text can only be digits and a sign.
                    sqlstr = "SELECT * FROM TBRemark WHERE RemarkID='" + remarkID_ + "'";
                    using (DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlstr))
                    {
                        if (dt.Rows.Count > 0)
                        {
                            // txtName0 must be filled before txtName1: its TextChanged handler
                            // copies its text into txtName1, and the later assignment then
                            // restores the stored second name.
                            txtName0.Text = dt.Rows[0]["RemarkName0"].ToString();
                            txtName1.Text =  dt.Rows[0]["RemarkName1"].ToString();
                            // SelectedValue is matched against the ItemValue column bound in
                            // GetRemarkType; a value with no match leaves the selection unchanged.
                            cmbRemarkType.SelectedValue = dt.Rows[0]["RemarkType"].ToString();
                        }
                        else
                        {
                                txtName0.Text = "";
                                txtName1.Text = "";
                                cmbRemarkType.SelectedIndex = 0;
                                // A missing row leaves the form blank and blocks saving, so no
                                // UPDATE can run against a nonexistent id.
                                btnSave.Enabled = false;
                        }
                    }
                }
                txtName0.Focus();
            }
            catch
            {
                throw;
            }
        }
        private void SeveRemark()
        {
            try
            {
                // Only the first name is required; a blank or whitespace-only entry stops the save
                // before any database work.
                if (txtName0.Text.Trim() == "")
                {

                    ShowMessge(5, "请输入中文备注名称！");
                    txtName0.Focus();
                    return;

                }
                // An empty second name falls back to the first, so both name columns are always
                // written non-empty.
                if (txtName1.Text.Trim() == "")
                {
                    txtName1.Text = txtName0.Text;

                }
                if (remarkID_ == 0)
                {
                    SQLiteParameter[] parms = new SQLiteParameter[4];
                    parms[0] = new SQLiteParameter("@RemarkType", cmbRemarkType.SelectedValue.ToString());
                    parms[1] = new SQLiteParameter("@RemarkName0", txtName0.Text);
                    parms[2] = new SQLiteParameter("@RemarkName1", txtName1.Text);
                    // Example: "AB（C）D" becomes "AB(C)D" in GetPYString, and the cut below keeps
                    // "AB(C".
                    string pyCode = GetPYString(txtName0.Text);
                    if (pyCode.Length > 4)
                    {
                        pyCode = pyCode.Substring(0, 4);
                    }
                    parms[3] = new SQLiteParameter("@QueryID", pyCode);

                    sqlstr = "INSERT INTO TBRemark (RemarkType,RemarkName0,RemarkName1,QueryID)VALUES(@RemarkType,@RemarkName0,@RemarkName1,@QueryID)";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr, parms);
                    // The insert path keeps the dialog open and clears both names so the user can
                    // add another remark of the same type.
                    ShowMessge(6, "备注信息新建成功！");
                    txtName0.Text = "";
                    txtName1.Text = "";
                    txtName0.Focus();

                }
                else
                {
                    SQLiteParameter[] parms = new SQLiteParameter[5];
                    parms[0] = new SQLiteParameter("@RemarkName0", txtName0.Text);
                    parms[1] = new SQLiteParameter("@RemarkName1", txtName1.Text);
                    parms[2] = new SQLiteParameter("@RemarkID", remarkID_);
                    parms[3] = new SQLiteParameter("@RemarkType", cmbRemarkType.SelectedValue.ToString());
                    string pyCode = GetPYString(txtName0.Text);
                    if (pyCode.Length > 4)
                    {
                        pyCode = pyCode.Substring(0, 4);
                    }
                    parms[4] = new SQLiteParameter("@QueryID", pyCode);

                    sqlstr = "UPDATE TBRemark SET RemarkName0=@RemarkName0,RemarkName1=@RemarkName1,RemarkType=@RemarkType,QueryID=@QueryID WHERE RemarkID=@RemarkID";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr, parms);
                    // The update path closes the dialog right after the statement runs, unlike the
                    // insert path.
                    this.Close();
                    ShowMessge(6, "备注信息修改成功！");
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Enter moves focus from the first name to the second, then the handler below moves it on
        /// to the save button.
        /// </summary>
        private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtName1.Focus();
            }
        }

        private void txtName1_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    btnSave.Select();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SeveRemark();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Every edit of the first name overwrites the second name, so the second name has to be
        /// typed after the first.
        /// </summary>
        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            txtName1.Text = txtName0.Text;
        }

        /// <summary>
        /// 获取拼音代码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string GetPYString(string str)
        {
            string tempStr = "";
            foreach (char c in str)
            {
                // Printable ASCII from '!' to '~', the space, and the two full-width parentheses
                // are handled here; every other character goes to GetPYChar as one letter or "*".
                if ((c >= '!' && c <= '~') || c == ' ' || c == '）' || c == '（')
                {
                    // Full-width parentheses are turned into their ASCII forms, so the query code
                    // only holds ASCII.
                    if (c == '）' || c == '（')
                    {
                        if (c == '（')
                            tempStr += "(";
                        if (c == '）')
                            tempStr += ")";
                    }
                    else
                        tempStr += c.ToString();
                }
                else
                {
                    tempStr += GetPYChar(c.ToString());
                }
            }
            return tempStr;
        }

        /// <summary>
        /// Turns one character into a single letter or "*" by comparing its two encoded bytes, read
        /// as one number, against fixed codes.
        /// </summary>
        private string GetPYChar(string c)
        {
            byte[] array = new byte[2];
            // The bytes come from Encoding.Default, so the result depends on the system's default
            // code page.
            array = System.Text.Encoding.Default.GetBytes(c);
            // A character that encodes to fewer than two bytes cannot be ranked, so it yields "*".
            if (array.Length < 2) return "*";
            // The first byte is the high part: bytes 0xB0 and 0xC4 give 0xB0*256+0xC4 = 0xB0C4.
            int i = array[0] * 256 + array[1];

            // These four exact codes are checked before the range table, so they override
            // whichever range would otherwise contain them.
            if (i == 0xE4BD) return "H";
            if (i == 0xF6CE) return "X";
            if (i == 0xEAC9) return "S";
            if (i == 0xE8EB) return "H";
            // Anything below the first threshold yields "*" before the range checks begin.
            if (i < 0xB0A1) return "*";

            // Thresholds rise in order and the first one the value is below wins: 0xB0C4 is at
            // least 0xB0A1 but below 0xB0C5, so it returns "A".
            if (i < 0xB0C5) return "A";
            if (i < 0xB2C1) return "B";
            if (i < 0xB4EE) return "C";
            if (i < 0xB6EA) return "D";
            if (i < 0xB7A2) return "E";
            if (i < 0xB8C1) return "F";
            if (i < 0xB9FE) return "G";
            if (i < 0xBBF7) return "H";
            if (i < 0xBFA6) return "J";
            if (i < 0xC0AC) return "K";
            if (i < 0xC2E8) return "L";
            if (i < 0xC4C3) return "M";
            if (i < 0xC5B6) return "N";
            if (i < 0xC5BE) return "O";
            if (i < 0xC6DA) return "P";
            if (i < 0xC8BB) return "Q";
            if (i < 0xC8F6) return "R";
            if (i < 0xCBFA) return "S";
            if (i < 0xCDDA) return "T";
            if (i < 0xCEF4) return "W";
            if (i < 0xD1B9) return "X";
            if (i < 0xD4D1) return "Y";
            if (i < 0xD7FA) return "Z";
            // Values at or above the last threshold fall through to "*".
            return "*";
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MoreS));
            this.cmbRemarkType = new System.Windows.Forms.ComboBox();
            this.lbType = new System.Windows.Forms.Label();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.lbName1 = new System.Windows.Forms.Label();
            this.lbName0 = new System.Windows.Forms.Label();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.SuspendLayout();
            // 
            // cmbRemarkType
            // 
            this.cmbRemarkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRemarkType.FormattingEnabled = true;
            this.cmbRemarkType.Location = new System.Drawing.Point(154, 11);
            this.cmbRemarkType.Name = "cmbRemarkType";
            this.cmbRemarkType.Size = new System.Drawing.Size(174, 20);
            this.cmbRemarkType.TabIndex = 28;
            // 
            // lbType
            // 
            this.lbType.Location = new System.Drawing.Point(3, 15);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(145, 15);
            this.lbType.TabIndex = 27;
            this.lbType.Text = "备注区分";
            this.lbType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName1
            // 
            this.txtName1.Location = new System.Drawing.Point(155, 93);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(329, 21);
            this.txtName1.TabIndex = 26;
            this.txtName1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName1_KeyPress);
            // 
            // txtName0
            // 
            this.txtName0.Location = new System.Drawing.Point(155, 53);
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new System.Drawing.Size(329, 21);
            this.txtName0.TabIndex = 25;
            this.txtName0.TextChanged += new System.EventHandler(this.txtName0_TextChanged);
            this.txtName0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName0_KeyPress);
            // 
            // lbName1
            // 
            this.lbName1.Location = new System.Drawing.Point(3, 99);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new System.Drawing.Size(145, 15);
            this.lbName1.TabIndex = 24;
            this.lbName1.Text = "备注名称(韩)";
            this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(3, 60);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(145, 15);
            this.lbName0.TabIndex = 23;
            this.lbName0.Text = "备注名称(中)";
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
            this.btnSave.Location = new System.Drawing.Point(397, 138);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 31;
            this.btnSave.Text = "确  定";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // MoreS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(507, 179);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.cmbRemarkType);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.txtName1);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.lbName0);
            this.Name = "MoreS";
            this.Text = "点/退单备注集";
            this.Load += new System.EventHandler(this.MoreS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
    /// <summary>
    /// Dialog that assigns an IP address to one table in TBClientList, either as a new binding or
    /// by changing the IP of an existing one.
    /// </summary>
    public class ClientS : BaseForm
    {
        string sqlstr = "";
        private ImageButton btnSave;
        private ComboBox cmbTable;
        private TextBox txtIp;
        private Label lbIP;
        private Label lbTable;
        /// <summary>
        /// Empty means a new binding; otherwise it is the TableID of the binding being edited.
        /// </summary>
        private string id_ = "";

        private System.ComponentModel.IContainer components = null;
        //初始化
        public ClientS(string id)
        {
            InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
            id_ = id;
        }
        private void ClientS_Load(object sender, EventArgs e)
        {
            try
            {
                //绑定给餐台
                GetTableInfo();
                // With no unbound table to choose, save is disabled and loading stops before any
                // selection is attempted.
                if (cmbTable.Items.Count==0)
                {
                    btnSave.Enabled = false;
                    return;
                }
                if (id_ == "")
                {
                    cmbTable.SelectedIndex = 0;
                    cmbTable.Enabled = true;
                    txtIp.Text = "";
                }
                else
                {
                    GetClientInfo();
                }
                txtIp.Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

          //获取终端信息
        private void GetClientInfo()
        {
            try
            {
                // Single quotes in the id are doubled before it is placed inside the quoted
                // literal.
                sqlstr = "SELECT TableID,IP FROM TBClientList WHERE  TableID='" + id_.Replace("'", "''") + "'";
                
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlstr);
                // If the binding no longer exists, save is disabled and the table and IP stay
                // unset.
                if (dt.Rows.Count == 0) { btnSave.Enabled = false; return; }
                cmbTable.SelectedValue = dt.Rows[0]["TableID"].ToString();
                // The table is locked while editing, because the update below finds the row by id_
                // and never changes TableID.
                cmbTable.Enabled = false;
                txtIp.Text = dt.Rows[0]["IP"].ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private void GetTableInfo()
        {
            try
            {
                // New bindings list only tables with no TBClientList row; the edit query excludes
                // every bound table except id_, so the edited table stays selectable.
                if (id_.Trim() == "")
                {
                    // The name column is chosen by appending the language flag and aliased to
                    // TableName, so DisplayMember stays fixed.
                    sqlstr = "SELECT TableID,TableName" + ParamInfo.LANGUAGE_FLAG + " TableName FROM TBTableList WHERE TableID NOT IN(SELECT TableID FROM TBClientList)";
                }
                else
                {
                    sqlstr = "SELECT TableID,TableName" + ParamInfo.LANGUAGE_FLAG + " TableName FROM TBTableList WHERE TableID NOT IN(SELECT TableID FROM TBClientList WHERE TableID<>'" + id_.Replace("'", "''") + "')";
                }
                cmbTable.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sqlstr);
                cmbTable.DisplayMember = "TableName";
                cmbTable.ValueMember = "TableID";
                // This check also runs after each insert, so binding the last free table disables
                // save.
                if (cmbTable.Items.Count == 0)
                {
                    btnSave.Enabled = false;
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtIp.Text.Trim() == "")
                {
                    ShowMessge(8, "请输入终端IP地址！");
                    txtIp.Focus();
                    return;
                }
                // Same empty-id test as the load path: blank means insert, otherwise update the
                // row keyed by id_.
                if (id_.Trim() == "")
                {
                    SQLiteParameter[] parms = new SQLiteParameter[3];
                    parms[0] = new SQLiteParameter("@TableID", cmbTable.SelectedValue.ToString());
                    parms[1] = new SQLiteParameter("@IP", txtIp.Text);
                    // Both save paths write State "1", so saving through this dialog always sets
                    // that state.
                    parms[2] = new SQLiteParameter("@State", "1");
                    sqlstr = "INSERT INTO TBClientList (TableID,IP,State)VALUES(@TableID,@IP,@State)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr, parms);
                    // The list is re-queried after the insert so the table just bound disappears
                    // and cannot be bound twice.
                    GetTableInfo();
                    ShowMessge(6, "终端信息保存成功！");
                }
                else
                {
                    SQLiteParameter[] parms = new SQLiteParameter[3];
                    parms[0] = new SQLiteParameter("@TableID", id_);
                    parms[1] = new SQLiteParameter("@IP", txtIp.Text);
                    parms[2] = new SQLiteParameter("@State", "1");
                    sqlstr = "UPDATE TBClientList SET IP=@IP,State=@State WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlstr, parms);
                    // DialogResult OK is set only on the update path, so a caller can see that an
                    // edit was saved.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                    ShowMessge(6, "终端信息保存成功！");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClientS));
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.cmbTable = new System.Windows.Forms.ComboBox();
            this.txtIp = new System.Windows.Forms.TextBox();
            this.lbIP = new System.Windows.Forms.Label();
            this.lbTable = new System.Windows.Forms.Label();
            this.SuspendLayout();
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
            this.btnSave.Location = new System.Drawing.Point(238, 76);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 49;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // cmbTable
            // 
            this.cmbTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTable.FormattingEnabled = true;
            this.cmbTable.Location = new System.Drawing.Point(152, 10);
            this.cmbTable.Name = "cmbTable";
            this.cmbTable.Size = new System.Drawing.Size(173, 20);
            this.cmbTable.TabIndex = 54;
            // 
            // txtIp
            // 
            this.txtIp.AcceptsTab = true;
            this.txtIp.Location = new System.Drawing.Point(152, 39);
            this.txtIp.Name = "txtIp";
            this.txtIp.Size = new System.Drawing.Size(173, 21);
            this.txtIp.TabIndex = 53;
            // 
            // lbIP
            // 
            this.lbIP.Location = new System.Drawing.Point(1, 45);
            this.lbIP.Name = "lbIP";
            this.lbIP.Size = new System.Drawing.Size(145, 15);
            this.lbIP.TabIndex = 52;
            this.lbIP.Text = "IP地址";
            this.lbIP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbTable
            // 
            this.lbTable.Location = new System.Drawing.Point(1, 15);
            this.lbTable.Name = "lbTable";
            this.lbTable.Size = new System.Drawing.Size(145, 15);
            this.lbTable.TabIndex = 51;
            this.lbTable.Text = "餐台信息";
            this.lbTable.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ClientS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(350, 123);
            this.Controls.Add(this.cmbTable);
            this.Controls.Add(this.txtIp);
            this.Controls.Add(this.lbIP);
            this.Controls.Add(this.lbTable);
            this.Controls.Add(this.btnSave);
            this.Name = "ClientS";
            this.Text = "终端信息管理";
            this.Load += new System.EventHandler(this.ClientS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

}
