/*
 * Edits one row of TBTableList. Area and table-type choices are loaded into two drop-down lists,
 * then either the row whose TableID was passed to the constructor is shown, or the fields are
 * cleared for a new table when that id is empty. Save validates the fields. In new mode it rejects
 * a duplicate ID, inserts a row with fixed starting values and clears the form for the next entry.
 * In edit mode it updates the editable columns and closes. Either write sets
 * ParamInfo.ADMIN_CHANGE to "1". The sqlS field is shared scratch text that each query overwrites
 * before running.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Drawing.Drawing2D;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using Microsoft.Reporting.WinForms;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    /// <summary>
    /// 餐台信息编辑类
    /// </summary>
    public partial class TableS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Used only for the numeric check on the order number before saving.
        /// </summary>
        GlovalFunction commonFunction = new GlovalFunction();
        string sqlS = "";
        /// <summary>
        /// An empty string means new-table mode; any other value is the TableID being edited. It is
        /// set once in the constructor and never changed, so after an insert the form stays in new
        /// mode.
        /// </summary>
        private string id_ = "";
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">餐台编号</param>
        public TableS(string id)
        {
            InitializeComponent();
            // 语言界面设置
            if (ParamInfo.LANGUAGE_FLAG == "1") GetLanguage(this);

            id_ = id;
        }
        #endregion

        #region 窗体读取
        /// <summary>
        /// 窗体读取
        /// </summary>
        private void TableS_Load(object sender, EventArgs e)
        {
            try
            {
                // The two lists must get their data sources before GetTableInfo sets SelectedValue
                // from the row, otherwise the selections would have nothing to match.
                GetAreaInfo();
                GetTypeInfo();
                GetTableInfo();
            }
            catch (Exception ae)
            {
                // The loaders catch and rethrow, so a failure in any of them ends up here as a
                // single error box and stops the remaining loads.
                MessageBox.Show(ae.Message, "系统错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }
        #endregion

        #region 取得指定餐台的信息

        /// <summary>
        /// 取得指定餐台的信息
        /// </summary>
        private void GetTableInfo()
        {
            try
            {
                // Re-enabled on every call, then disabled in new mode if either list is empty,
                // because saving reads SelectedValue from both lists.
                btnSave.Enabled = true;
                if (id_ == "")
                {
                    if (cmbArea.Items.Count == 0) btnSave.Enabled = false;
                    if (cmbType.Items.Count == 0) btnSave.Enabled = false;

                    // Clearing txtID fires txtID_TextChanged, which copies the empty text into
                    // both names; the name fields are then cleared again explicitly.
                    txtID.Text = "";
                    txtName0.Text = "";
                    txtName1.Text = "";
                    // Resets to "1", the same default the designer sets.
                    txtOrderID.Text = "1";
                    txtID.Enabled = true;
                    txtID.Select();
                }
                else
                {
                    // Single quotes are doubled for the SQL literal, so an id of A'1 becomes
                    // 'A''1'.
                    sqlS = "SELECT * FROM TBTableList WHERE TableID='" + id_.ToString().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlS);
                    // When no row matches, the controls are left unchanged.
                    if (dt.Rows.Count > 0)
                    {
                        cmbArea.SelectedValue = dt.Rows[0]["AreaID"];
                        cmbType.SelectedValue = dt.Rows[0]["TableType"];
                        // The ID must be set before the names, because txtID_TextChanged
                        // overwrites both name fields with the ID; setting the names afterwards
                        // restores their stored values.
                        txtID.Text = dt.Rows[0]["TableID"].ToString();
                        txtName0.Text = dt.Rows[0]["TableName0"].ToString();
                        txtName1.Text = dt.Rows[0]["TableName1"].ToString();
                        txtOrderID.Text = dt.Rows[0]["OrderID"].ToString();
                        // The ID is the key in the UPDATE's WHERE clause, so it is locked in edit
                        // mode.
                        txtID.Enabled = false;
                        txtName0.Select();
                    }
                }
            }
            catch { throw; }
        }
        #endregion

        #region 检索餐台区域信息
        /// <summary>
        /// 检索餐台区域信息
        /// </summary>
        private void GetAreaInfo()
        {
            try
            {
                // The column name is built by appending the language flag, so a flag of "1" reads
                // AreaName1. The alias AreaName keeps DisplayMember fixed whatever the language.
                sqlS = "SELECT AreaID,AreaName" + ParamInfo.LANGUAGE_FLAG + " AreaName FROM TBTableArea ORDER BY OrderID";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlS);
                cmbArea.DataSource = dt;
                cmbArea.DisplayMember = "AreaName";
                cmbArea.ValueMember = "AreaID";
            }
            catch { throw; }
        }
        #endregion
 
        #region 检索餐台类型
        /// <summary>
        /// 检索餐台类型
        /// </summary>
        private void GetTypeInfo()
        {
            try
            {
                // Same language-suffixed column as the area query, but with no ORDER BY, so the
                // row order is left to the database.
                sqlS = "SELECT TypeID,TypeName" + ParamInfo.LANGUAGE_FLAG + " TypeName FROM TBTableType " ;
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlS);
                cmbType.DataSource = dt;
                cmbType.DisplayMember = "TypeName";
                cmbType.ValueMember = "TypeID";
            }
            catch { throw; }
        }
        #endregion

        #region 区域编辑
        /// <summary>
        /// 区域编辑
        /// </summary>
        private void btnArea_Click(object sender, EventArgs e)
        {
            // The area list is reloaded for any dialog result except No. Rebinding replaces the
            // data source, so the current area selection can change.
            AreaM areaM = new AreaM();
            // 确定后返回重新检索餐台区域
            if (areaM.ShowDialog() != DialogResult.No)
            {
                GetAreaInfo();
            }
        }
        #endregion

        #region 区域编辑的鼠标操作
        /// <summary>
        /// 鼠标离开区域编辑按钮
        /// </summary>
        private void btnArea_MouseLeave(object sender, EventArgs e)
        {
            // Restores the normal image when the pointer leaves; the MouseMove handler swaps in
            // the hover image.
            btnArea.BackgroundImage = Properties.Resources.subAdd0;//"添加"
        }

        /// <summary>
        /// 鼠标移动区域编辑按钮
        /// </summary>
        private void btnArea_MouseMove(object sender, MouseEventArgs e)
        {
            btnArea.BackgroundImage = Properties.Resources.subAdd1;//"添加"
        }
        #endregion             
        
        #region 餐台更新
        /// <summary>
        /// 餐台更新
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Checks run in order (ID, then first name, then order number), and the first
                // failure focuses its field and stops the save.
                if (txtID.Text.Trim() == "")
                {
                    ShowMessge(8, "请输入餐台编号！");
                    txtID.Focus();
                    return;
                }
                if (txtName0.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入中文餐台名称！");
                    txtName0.Focus();
                    return;
                }

                if (txtName1.Text.Trim() == "")
                {
                    // An empty second name falls back to the first name before it is saved.
                    txtName1.Text = txtName0.Text;
                }

                // A non-numeric order number is reset to "1" and the save is abandoned; the user
                // has to press Save again.
                if (!commonFunction.IsNnumeric(txtOrderID.Text))
                {
                    txtOrderID.Text = "1";
                    return;
                }

                else
                {
                    if (id_== "")
                    {
                        // 餐台编号重复检查
                        sqlS = "SELECT * FROM TBTableList WHERE TableID='" + txtID.Text.Replace("'", "''") + "'";
                         // The duplicate check uses the same quote-doubling as GetTableInfo; the
                         // insert below uses parameters instead.
                         if (SqlHelper.ExecuteTables(CommandType.Text, sqlS).Rows.Count > 0)
                         {
                             ShowMessge(9, "当前餐台编号已经使用，请设定其他餐台编号！");
                             txtID.Select();
                             return;
                         }
                         // 追加餐台信息
                         SQLiteParameter[] paramss = new SQLiteParameter[13];
                         paramss[0] = new SQLiteParameter("@TableID", txtID.Text);
                         paramss[1] = new SQLiteParameter("@TableName0", txtName0.Text);
                         paramss[2] = new SQLiteParameter("@TableName1", txtName1.Text);
                         // Relies on both lists having a selection, which GetTableInfo enforces by
                         // disabling Save when either list is empty.
                         paramss[3] = new SQLiteParameter("@AreaID", cmbArea.SelectedValue.ToString());
                         paramss[4] = new SQLiteParameter("@TableType", cmbType.SelectedValue.ToString());
                         // A new table starts with state "1", empty input and booking IDs, zero
                         // amount and deposit, and user "0".
                         paramss[5] = new SQLiteParameter("@TableState", "1");
                         paramss[6] = new SQLiteParameter("@InputID", "");
                         paramss[7] = new SQLiteParameter("@BookingID", "");
                         paramss[8] = new SQLiteParameter("@Amount", "0");
                         paramss[9] = new SQLiteParameter("@Deposit", "0");
                         paramss[10] = new SQLiteParameter("@OrderID", txtOrderID.Text);
                         // A fixed early check-in time is stored as text in yyyy-MM-dd HH:mm:ss
                         // format.
                         paramss[11] = new SQLiteParameter("@CheckInTime", Convert.ToDateTime("1900-01-01").ToString("yyyy-MM-dd HH:mm:ss"));
                         paramss[12] = new SQLiteParameter("@UserID", "0");
                         sqlS = "INSERT INTO TBTableList (TableID,TableName0,TableName1,AreaID,TableType,TableState,InputID,BookingID,Amount,Deposit,OrderID,CheckInTime,UserID)"
                         + "VALUES(@TableID,@TableName0,@TableName1,@AreaID,@TableType,@TableState,@InputID,@BookingID,@Amount,@Deposit,@OrderID,@CheckInTime,@UserID)";
                         SqlHelper.ExecuteNonQuery(CommandType.Text, sqlS, paramss);

                         ParamInfo.ADMIN_CHANGE = "1";

                         ShowMessge(6, "餐台信息新建成功！");
                         // With id_ still empty, this clears the fields and refocuses the ID box,
                         // ready for the next new table.
                         GetTableInfo();
                    }
                
                    // 更新模式
                    else
                    {
                        // 更新餐台信息
                        SQLiteParameter[] paramss = new SQLiteParameter[6];
                        paramss[0] = new SQLiteParameter("@TableID", txtID.Text);
                        paramss[1] = new SQLiteParameter("@TableName0", txtName0.Text);
                        paramss[2] = new SQLiteParameter("@TableName1", txtName1.Text);
                        paramss[3] = new SQLiteParameter("@AreaID", cmbArea.SelectedValue.ToString());
                        paramss[4] = new SQLiteParameter("@TableType", cmbType.SelectedValue.ToString());
                        paramss[5] = new SQLiteParameter("@OrderID", txtOrderID.Text);
                        // TableID appears only in the WHERE clause, so the key column is never
                        // rewritten.
                        sqlS = "UPDATE TBTableList SET TableName0=@TableName0,TableName1=@TableName1,AreaID=@AreaID," +
                            "TableType=@TableType,OrderID=@OrderID" +
                            " WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sqlS, paramss);
                        
                        ParamInfo.ADMIN_CHANGE = "1";

                        ShowMessge(6, "餐台信息修改成功！");
                        // Unlike an insert, a successful update closes the form.
                        Close();
                    }        
                }
            }
            catch (Exception ae)
            {
                MessageBox.Show(ae.Message, "系统错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion

        #region 按键盘的回车键跳转到对应控件
        /// <summary>
        /// 按键盘的回车键跳转到对应控件
        /// </summary>
        private void cmbArea_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 回车键跳转
            if (e.KeyChar == '\r')
                cmbType.Select();
        }
        /// <summary>
        /// Together with cmbArea_KeyPress, Enter moves focus along area, type, ID, first name,
        /// second name, order number and then Save.
        /// </summary>
        private void cmbType_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 回车键跳转
            if (e.KeyChar == '\r')
                txtID.Select();
        }
        private void txtID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 回车键跳转
            if (e.KeyChar == '\r')
                txtName0.Select();
        }
        private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 回车键跳转
            if (e.KeyChar == '\r')
                txtName1.Select();
        }
        private void txtName1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 回车键跳转
            if (e.KeyChar == '\r')
                txtOrderID.Select();
        }
        private void txtOrderID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 回车键跳转
            if (e.KeyChar == '\r')
                btnSave.Select();
        }

        /// <summary>
        /// Every change to the ID is copied into both names, so the names default to the ID.
        /// Editing the ID after typing the names overwrites them.
        /// </summary>
        private void txtID_TextChanged(object sender, EventArgs e)
        {
            txtName0.Text = txtID.Text;
            txtName1.Text = txtID.Text;
        }

        /// <summary>
        /// Typing the first name mirrors it into the second name. Edits to the second name survive
        /// only until the first name or the ID changes again.
        /// </summary>
        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            txtName1.Text = txtName0.Text;
        }
        #endregion
    }
}
