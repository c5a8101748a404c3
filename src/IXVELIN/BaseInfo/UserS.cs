/*
 * Shows a form for creating or editing one employee record in the TBUserInfo table, together with
 * that employee's menu permissions in TBUserPower. An empty user ID passed to the constructor
 * means a new record; any other value is the key of an existing row to load and update. On load
 * the drop-down lists are bound first, then the record is copied into the controls, then the
 * permission tree is built from TBProgram and finally ticked from the stored permissions. That
 * order matters because each step reads what the previous one set. Saving turns one combo box and
 * two check boxes into a single BusinessRange code and writes the record and the ticked menus
 * back, with every statement passing through the shared sql field.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using System.Resources;
using System.Data.SQLite;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public partial class UserS : Common.Controls.BaseForm
    {
        /// <summary>
        /// Shared by every method: each one overwrites it with its next statement before running
        /// it, so it only ever holds the last SQL sent.
        /// </summary>
        string sql = "";
        #region 自定义变量
        
        /// <summary>
        /// Empty or blank selects new-user mode throughout (GetUserInfo, GetUserPower, SaveInfo);
        /// otherwise it is the UserID of the row being edited.
        /// </summary>
        string userID_ = "";

        #endregion

        #region 自定义方法

        /// <summary>
        /// GetLanguage is only applied when LANGUAGE_FLAG is "1"; the same flag is also appended to
        /// column names in the queries below to choose localized text columns.
        /// </summary>
        public UserS(string userID)
        {
            InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
            userID_ = userID;
        }

        /// <summary>
        /// Load handler; any exception from the helper methods ends up in the message box below.
        /// </summary>
        private void UserS_Load(object sender, EventArgs e)
        {
            try
            {
                // GetListInfo must run before GetUserInfo, because assigning SelectedValue to
                // cmbSex, cmbPlaceID and cmbUseYN only finds an item once their DataSource is
                // bound. GetUserInfo sets chkRange2, which decides whether GetMenuInfo builds the
                // tree, and GetUserPower can only tick nodes that GetMenuInfo has already created.
                GetListInfo();
                GetUserInfo();
                GetMenuInfo();
                GetUserPower();
                // txtUserID is disabled only after an existing record was found, so in edit mode
                // focus starts on the first name instead.
                if (txtUserID.Enabled)
                {
                    txtUserID.Select();
                }
                else
                {
                    txtName0.Select();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误",
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// In new mode, clears the text boxes. In edit mode, reads the one row with this UserID and
        /// copies each column into its control.
        /// </summary>
        private void GetUserInfo()
        {
            try
            {
                if (userID_.Trim() == "")
                {
                    txtUserID.Text = "";
                    txtName0.Text = "";
                    txtName1.Text = "";
                    txtBirthDay.Text = "";
                    txtIdentityCard.Text = "";
                    txtTelephone.Text = "";
                    txtAddress.Text = "";
                }
                else
                {
                    // Single quotes are doubled so that an ID such as O'B stays inside the SQL
                    // string literal.
                    sql = "SELECT * FROM TBUserInfo WHERE UserID='" + userID_.Replace("'", "''") + "'";
                    DataTable dtInfo = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    // If no row matches, every control keeps its earlier value and txtUserID stays
                    // enabled.
                    if (dtInfo.Rows.Count > 0)
                    {
                        txtUserID.Text = dtInfo.Rows[0]["UserID"].ToString();
                        txtUserID.Enabled = false;
                        // Setting txtName0 raises txtName0_TextChanged, which copies the text into
                        // txtName1, so txtName1 has to be assigned after this line or the stored
                        // second name would be overwritten.
                        txtName0.Text = dtInfo.Rows[0]["UserName0"].ToString();
                        txtName1.Text = dtInfo.Rows[0]["UserName1"].ToString();
                        cmbSex.SelectedValue = dtInfo.Rows[0]["Sex"].ToString();
                        txtBirthDay.Text = dtInfo.Rows[0]["BirthDay"].ToString();
                        txtIdentityCard.Text = dtInfo.Rows[0]["IdentityCard"].ToString();
                        txtTelephone.Text = dtInfo.Rows[0]["Telephone"].ToString();
                        txtAddress.Text = dtInfo.Rows[0]["Address"].ToString();
                        cmbPlaceID.SelectedValue = dtInfo.Rows[0]["PlaceID"].ToString();
                        txtWeges.Text = dtInfo.Rows[0]["Weges"].ToString();
                        // BusinessRange decodes to cmbFuwu plus the two check boxes: 0 gives index
                        // 0 and neither box, 1/2/3 give index 1 with chkRange1 only, chkRange2
                        // only, or both, and 4/5/6 give index 0 with the same three combinations.
                        // Any other value leaves all three controls unchanged. Changing chkRange2
                        // here can raise chkRange2_CheckedChanged and rebuild the tree.
                        if (dtInfo.Rows[0]["BusinessRange"].ToString() == "0")
                        {
                            cmbFuwu.SelectedIndex = 0;
                            chkRange1.Checked = false;
                            chkRange2.Checked = false;
                        }
                        else if (dtInfo.Rows[0]["BusinessRange"].ToString() == "1")
                        {
                            cmbFuwu.SelectedIndex = 1;
                            chkRange1.Checked = true;
                            chkRange2.Checked = false;
                        }
                        else if (dtInfo.Rows[0]["BusinessRange"].ToString() == "2")
                        {
                            cmbFuwu.SelectedIndex = 1;
                            chkRange1.Checked = false;
                            chkRange2.Checked = true;
                        }
                        else if (dtInfo.Rows[0]["BusinessRange"].ToString() == "3")
                        {
                            cmbFuwu.SelectedIndex = 1;
                            chkRange1.Checked = true;
                            chkRange2.Checked = true;
                        }
                        else if (dtInfo.Rows[0]["BusinessRange"].ToString() == "4")
                        {
                            cmbFuwu.SelectedIndex = 0;
                            chkRange1.Checked = true;
                            chkRange2.Checked = false;
                        }
                        else if (dtInfo.Rows[0]["BusinessRange"].ToString() == "5")
                        {
                            cmbFuwu.SelectedIndex = 0;
                            chkRange1.Checked = false;
                            chkRange2.Checked = true;
                        }
                        else if (dtInfo.Rows[0]["BusinessRange"].ToString() == "6")
                        {
                            cmbFuwu.SelectedIndex = 0;
                            chkRange1.Checked = true;
                            chkRange2.Checked = true; 
                        }
                        // Uses the ExitYn list bound to cmbUseYN in GetListInfo.
                        cmbUseYN.SelectedValue = dtInfo.Rows[0]["UseYN"].ToString();
                    }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Restores the stored permissions by ticking child nodes only. Parent nodes are not ticked
        /// here, even when every child is stored.
        /// </summary>
        private void GetUserPower()
        {
            try
            {
                if (userID_.Trim() == "") return;
                // When chkRange2 is unchecked, GetMenuInfo has emptied the tree, so there is
                // nothing to tick.
                if (chkRange2.Checked == false) return;
                // Clears the existing child ticks first, so the tree shows only what is stored.
                for (int i = 0; i < tvPower.Nodes.Count; i++)
                {
                    for (int j = 0; j < tvPower.Nodes[i].Nodes.Count; j++)
                    { tvPower.Nodes[i].Nodes[j].Checked = false; }
                }
                sql = "SELECT MenuTire FROM TBUserPower WHERE UserID='" + userID_.Replace("'", "''") + "'";
                DataTable dtInfo = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // Compares each stored MenuTire against every child's Name. A stored code with no
                // matching node is ignored, and a code matching several nodes ticks them all.
                for (int iRow = 0; iRow < dtInfo.Rows.Count; iRow++)
                {
                    for (int i = 0; i < tvPower.Nodes.Count; i++)
                    {
                        for (int j = 0; j < tvPower.Nodes[i].Nodes.Count; j++)
                        {
                            if (dtInfo.Rows[iRow]["MenuTire"].ToString().Trim() == tvPower.Nodes[i].Nodes[j].Name.Trim())
                            {
                                tvPower.Nodes[i].Nodes[j].Checked = true;
                            }
                        }
                    } 
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Binds the three drop-downs. Appending LANGUAGE_FLAG picks a column per language: with
        /// flag "1" the query reads ItemText1 and renames it ItemText, so DisplayMember works
        /// unchanged for every language.
        /// </summary>
        private void GetListInfo()
        {
            try
            {
                sql = "SELECT ItemValue,ItemText" + ParamInfo.LANGUAGE_FLAG +
                    " ItemText FROM TBComboList WHERE ListName='Sex' ORDER BY ItemSort";
                cmbSex.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql);
                cmbSex.DisplayMember = "ItemText";
                cmbSex.ValueMember = "ItemValue";

                sql = "SELECT PlaceID,PlaceName" + ParamInfo.LANGUAGE_FLAG +
                   " PlaceName FROM TBPlace ORDER BY OrderID";
                DataTable tabInfo = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // A row with PlaceID "00" is built in code and inserted at position 0, so it comes
                // before every row from TBPlace and the list is never empty even when the table
                // is.
                DataRow rowInfo = tabInfo.NewRow();
                rowInfo["PlaceName"] = "营业部";
                rowInfo["PlaceID"] = "00";
                tabInfo.Rows.InsertAt(rowInfo, 0);
                cmbPlaceID.DataSource = tabInfo;
                cmbPlaceID.DisplayMember = "PlaceName";
                cmbPlaceID.ValueMember = "PlaceID";

                sql = "SELECT ItemValue,ItemText" + ParamInfo.LANGUAGE_FLAG +
                    " ItemText FROM TBComboList WHERE ListName='ExitYn' ORDER BY ItemSort";
                cmbUseYN.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql);
                cmbUseYN.DisplayMember = "ItemText";
                cmbUseYN.ValueMember = "ItemValue";
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Rebuilds the two-level permission tree from scratch when chkRange2 is checked and
        /// empties it otherwise, so any ticks already in the tree are lost in both cases.
        /// </summary>
        private void GetMenuInfo()
        {
            try
            {
                if (chkRange2.Checked)
                {
                    tvPower.Nodes.Clear();
                    // Only rows with SystemFlag=0 and UseYn=0 are listed, and one title is
                    // excluded by name. Sorting by MenuTire places each parent's children right
                    // after it, which the loop below relies on.
                    sql = "SELECT MenuTire,MenuTitle" + ParamInfo.LANGUAGE_FLAG + 
                        " MenuTitle FROM TBProgram WHERE SystemFlag=0 AND UseYn=0 AND MenuTitle0<>'关于' ORDER BY MenuTire";
                    DataTable dtInfo = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    // tNode starts as an untitled placeholder. A blank Text is what tells the loop
                    // that no top-level node has been opened yet.
                    TreeNode tNode = new TreeNode();
                    TreeNode tSubNode = new TreeNode();
                    for (int i = 0; i < dtInfo.Rows.Count; i++)
                    {
                        // A code whose characters at index 2 to 5 are "0000" is a top-level entry,
                        // e.g. "AB0000", while "AB0100" is a child. A code shorter than six
                        // characters makes Substring throw, which aborts the whole build.
                        if (dtInfo.Rows[i]["MenuTire"].ToString().Substring(2, 4) == "0000")
                        {
                            if (tNode.Text.Trim() == "")
                            {
                                tNode = new TreeNode(dtInfo.Rows[i]["MenuTitle"].ToString());
                                tNode.Name = dtInfo.Rows[i]["MenuTire"].ToString();
                            }
                            else
                            {
                                // A new top-level row first adds the finished previous parent,
                                // with all its gathered children, to the tree, then starts a fresh
                                // parent.
                                tvPower.Nodes.Add(tNode);
                                tNode = new TreeNode(dtInfo.Rows[i]["MenuTitle"].ToString());
                                tNode.Name = dtInfo.Rows[i]["MenuTire"].ToString();
                            }
                        }
                        else
                        {
                            // Each child is attached to whichever parent is currently open.
                            // Children that come before any top-level row land on the placeholder,
                            // which is never added to the tree.
                            tSubNode = new TreeNode(dtInfo.Rows[i]["MenuTitle"].ToString());
                            tSubNode.Name = dtInfo.Rows[i]["MenuTire"].ToString();
                            tNode.Nodes.Add(tSubNode);
                        }
                    }
                    // The last parent is only added after the loop ends, because no later
                    // top-level row triggers the add for it.
                    if (tNode.Text.Trim() != "")
                    {
                        tvPower.Nodes.Add(tNode);
                    }
                    tvPower.ExpandAll();
                }
                else
                {
                    tvPower.Nodes.Clear();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Validates the form, inserts or updates TBUserInfo, then writes the permission rows, and
        /// reports success once at the end. Any validation failure shows a message, moves focus and
        /// returns before anything is written.
        /// </summary>
        private void SaveInfo()
        {
            try
            {
                // The tests run in order, so the first match wins. With cmbFuwu at index 0, both
                // boxes give 6, chkRange1 alone 4, chkRange2 alone 5, neither 0. With any other
                // index (including no selection), both give 3, chkRange1 alone 1, chkRange2 alone
                // 2, and neither keeps the initial "0".
                string businessRange = "0";
                if (cmbFuwu.SelectedIndex == 0 && chkRange1.Checked && chkRange2.Checked)
                {
                    businessRange = "6";
                }
                else if (cmbFuwu.SelectedIndex == 0 && chkRange1.Checked)
                {
                    businessRange = "4";
                }
                else if (cmbFuwu.SelectedIndex == 0 && chkRange2.Checked)
                {
                    businessRange = "5";
                }
                else if (chkRange1.Checked && chkRange2.Checked)
                {
                    businessRange = "3";
                }
                else if (cmbFuwu.SelectedIndex == 0)
                {
                    businessRange = "0";
                }
                else if (chkRange1.Checked)
                {
                    businessRange = "1";
                }
                else if (chkRange2.Checked)
                {
                    businessRange = "2";
                }

                SQLiteParameter[] paramInfo;
                // The mode is set by userID_ from the constructor, not by what is typed in
                // txtUserID.
                if (userID_.Trim() == "")
                {
                    // Only the length is checked here; any restriction on which characters can be
                    // typed comes from the NumTextBox control.
                    if (txtUserID.Text.Trim().Length != 4)
                    {
                        ShowMessge(8, "请输入长度为4位的员工编号(只能输入4位的数字)！");
                        txtUserID.Focus();
                        return;
                    }
                    if (txtName0.Text.Trim() == "")
                    {
                        ShowMessge(5, "请输入员工中文名称！");
                        txtName0.Focus();
                        return;
                    }
                    // A blank second name is filled from the first name before it is saved.
                    if (txtName1.Text.Trim() == "")
                    {
                        txtName1.Text = txtName0.Text;
                    }
                    // Refuses an ID that already has a row, so the INSERT below never repeats an
                    // existing UserID.
                    sql = "SELECT * FROM TBUserInfo WHERE UserID='" + txtUserID.Text.Trim().Replace("'", "''") + "'";
                    if (SqlHelper.ExecuteTables(CommandType.Text, sql).Rows.Count > 0)
                    {
                        ShowMessge(9, "当前员工编号已经存在，请输入其它员工编号！");
                        txtUserID.Focus();
                        return;
                    }

                    // All values are bound as parameters; the order of the array does not have to
                    // match the column list, because each one is matched by name.
                    paramInfo = new SQLiteParameter[16];
                    paramInfo[0] = new SQLiteParameter("@UserID", txtUserID.Text);
                    paramInfo[1] = new SQLiteParameter("@UserName0", txtName0.Text);
                    paramInfo[2] = new SQLiteParameter("@UserName1", txtName1.Text);
                    // New users get a fixed default password, and QueryID is stored empty.
                    paramInfo[3] = new SQLiteParameter("@PassWord", "0000");
                    paramInfo[4] = new SQLiteParameter("@Sex", cmbSex.SelectedValue.ToString());
                    paramInfo[5] = new SQLiteParameter("@BirthDay", txtBirthDay.Text);
                    paramInfo[6] = new SQLiteParameter("@IdentityCard", txtIdentityCard.Text);
                    paramInfo[7] = new SQLiteParameter("@Telephone", txtTelephone.Text);
                    paramInfo[8] = new SQLiteParameter("@QueryID", "");
                    paramInfo[9] = new SQLiteParameter("@Address", txtAddress.Text);
                    paramInfo[10] = new SQLiteParameter("@PlaceID", cmbPlaceID.SelectedValue.ToString());
                    // A blank salary is stored as "0" instead of an empty string.
                    if (txtWeges.Text.Trim() == "")
                        paramInfo[11] = new SQLiteParameter("@Weges", "0");
                    else
                        paramInfo[11] = new SQLiteParameter("@Weges", txtWeges.Text);
                    paramInfo[12] = new SQLiteParameter("@BusinessRange", businessRange);
                    paramInfo[13] = new SQLiteParameter("@UseYN", cmbUseYN.SelectedValue.ToString());
                    // Indate is a fixed constant formatted as yyyy-MM-dd HH:mm:ss, not the current
                    // time, and InUserID is a fixed value too.
                    paramInfo[14] = new SQLiteParameter("@Indate", Convert.ToDateTime("2010-01-01").ToString("yyyy-MM-dd HH:mm:ss"));
                    paramInfo[15] = new SQLiteParameter("@InUserID", "0000");
                    sql = "INSERT INTO TBUserInfo (UserID,UserName0,UserName1,PassWord,Sex,BirthDay,IdentityCard,Telephone,QueryID,Address,PlaceID,Weges,BusinessRange,UseYN,Indate,InUserID)" +
                        "VALUES(@UserID,@UserName0,@UserName1,@PassWord,@Sex,@BirthDay,@IdentityCard,@Telephone,@QueryID,@Address,@PlaceID,@Weges,@BusinessRange,@UseYN,@Indate,@InUserID)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paramInfo);
                    // Permissions are only written when chkRange2 is checked. Only child MenuTire
                    // codes are stored, never a parent's own code.
                    if (chkRange2.Checked)
                    {
                        for (int i = 0; i < tvPower.Nodes.Count; i++)
                        {
                            // A ticked parent stores every one of its children, whatever each
                            // child's own tick says. An unticked parent stores only its ticked
                            // children.
                            if (tvPower.Nodes[i].Checked)
                            {
                                for (int j = 0; j < tvPower.Nodes[i].Nodes.Count; j++)
                                {
                                    paramInfo = new SQLiteParameter[2];
                                    paramInfo[0] = new SQLiteParameter("@UserID", txtUserID.Text);
                                    paramInfo[1] = new SQLiteParameter("@MenuTire", tvPower.Nodes[i].Nodes[j].Name);
                                    sql = "INSERT INTO TBUserPower (UserID,MenuTire)VALUES(@UserID,@MenuTire)";
                                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paramInfo);
                                }
                            }
                            else
                            {
                                for (int j = 0; j < tvPower.Nodes[i].Nodes.Count; j++)
                                {
                                    if (tvPower.Nodes[i].Nodes[j].Checked)
                                    {
                                        paramInfo = new SQLiteParameter[2];
                                        paramInfo[0] = new SQLiteParameter("@UserID", txtUserID.Text);
                                        paramInfo[1] = new SQLiteParameter("@MenuTire", tvPower.Nodes[i].Nodes[j].Name);
                                        sql = "INSERT INTO TBUserPower (UserID,MenuTire)VALUES(@UserID,@MenuTire)";
                                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paramInfo);

                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Edit path: the user ID cannot change here, because txtUserID was disabled on
                    // load, so it is not checked again.
                    if (txtName0.Text.Trim() == "")
                    {
                        ShowMessge(5, "请输入员工中文名称！");
                        txtName0.Focus();
                        return;
                    }
                    if (txtName1.Text.Trim() == "")
                    {
                        txtName1.Text = txtName0.Text;
                    }

                    // The UPDATE leaves PassWord, Indate and InUserID untouched, so these 13
                    // parameters omit them.
                    paramInfo = new SQLiteParameter[13];
                    paramInfo[0] = new SQLiteParameter("@UserID", txtUserID.Text);
                    paramInfo[1] = new SQLiteParameter("@UserName0", txtName0.Text);
                    paramInfo[2] = new SQLiteParameter("@UserName1", txtName1.Text);
                    paramInfo[3] = new SQLiteParameter("@Sex", cmbSex.SelectedValue.ToString());
                    paramInfo[4] = new SQLiteParameter("@BirthDay", txtBirthDay.Text);
                    paramInfo[5] = new SQLiteParameter("@IdentityCard", txtIdentityCard.Text);
                    paramInfo[6] = new SQLiteParameter("@Telephone", txtTelephone.Text);
                    paramInfo[7] = new SQLiteParameter("@QueryID", "");
                    paramInfo[8] = new SQLiteParameter("@Address", txtAddress.Text);
                    paramInfo[9] = new SQLiteParameter("@PlaceID", cmbPlaceID.SelectedValue.ToString());
                    if (txtWeges.Text.Trim() == "")
                        paramInfo[10] = new SQLiteParameter("@Weges", "0");
                    else
                        paramInfo[10] = new SQLiteParameter("@Weges", txtWeges.Text);
                    paramInfo[11] = new SQLiteParameter("@BusinessRange", businessRange);
                    paramInfo[12] = new SQLiteParameter("@UseYN", cmbUseYN.SelectedValue.ToString());
                    sql = "UPDATE TBUserInfo SET UserName0=@UserName0,UserName1=@UserName1,Sex=@Sex,BirthDay=@BirthDay," +
                        "IdentityCard=@IdentityCard,Telephone=@Telephone,QueryID=@QueryID,Address=@Address,PlaceID=@PlaceID,Weges=@Weges,BusinessRange=@BusinessRange,UseYN=@UseYN " +
                        " WHERE UserID=@UserID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paramInfo);
                    // All stored permissions are deleted and then rewritten from the tree. With
                    // chkRange2 unchecked, the user ends up with no permission rows at all.
                    paramInfo = new SQLiteParameter[1];
                    paramInfo[0] = new SQLiteParameter("@UserID", txtUserID.Text.Trim());
                    sql = "DELETE FROM TBUserPower WHERE UserID=@UserID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paramInfo);
                    if (chkRange2.Checked)
                    {
                        for (int i = 0; i < tvPower.Nodes.Count; i++)
                        {
                            if (tvPower.Nodes[i].Checked)
                            {
                                for (int j = 0; j < tvPower.Nodes[i].Nodes.Count; j++)
                                {
                                    paramInfo = new SQLiteParameter[2];
                                    paramInfo[0] = new SQLiteParameter("@UserID", txtUserID.Text);
                                    paramInfo[1] = new SQLiteParameter("@MenuTire", tvPower.Nodes[i].Nodes[j].Name);
                                    sql = "INSERT INTO TBUserPower (UserID,MenuTire)VALUES(@UserID,@MenuTire)";
                                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paramInfo);
                                }
                            }
                            else
                            {
                                for (int j = 0; j < tvPower.Nodes[i].Nodes.Count; j++)
                                {
                                    if (tvPower.Nodes[i].Nodes[j].Checked)
                                    {
                                        paramInfo = new SQLiteParameter[2];
                                        paramInfo[0] = new SQLiteParameter("@UserID", txtUserID.Text);
                                        paramInfo[1] = new SQLiteParameter("@MenuTire", tvPower.Nodes[i].Nodes[j].Name);
                                        sql = "INSERT INTO TBUserPower (UserID,MenuTire)VALUES(@UserID,@MenuTire)";
                                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paramInfo);
                                    }
                                }
                            }
                        } 
                    }
                }
                // Reached only when every statement above ran without throwing.
                ShowMessge(6, "用户信息保存成功！");
            }
            catch (Exception e)
            {
                // Rethrown so that btnSave_Click shows the error in its message box.
                throw e;
            }
 
        }

        #endregion

        #region 界面事件

        /// <summary>
        /// Shows the menu tree only while chkRange2 is checked. The tree is rebuilt with no ticks,
        /// and stored permissions are only reapplied by GetUserPower during load.
        /// </summary>
        private void chkRange2_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                GetMenuInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误",
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clicking a parent's checkbox copies its current check state to all of its children. A leaf click
        /// does nothing here. Ticking a child never changes its parent.
        /// </summary>
        private void tvPower_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                if (e.Node.Nodes.Count == 0) return;
                // Ignores clicks on a node's label or expand sign, so only a click on the check
                // box itself spreads the state to the children.
                if (tvPower.HitTest(e.Location).Location != TreeViewHitTestLocations.StateImage) return;
                if (e.Node.Checked)
                {
                    for (int i = 0; i < e.Node.Nodes.Count; i++)
                    {
                        e.Node.Nodes[i].Checked = true;
                    }
                }
                else
                {
                    for (int i = 0; i < e.Node.Nodes.Count; i++)
                    {
                        e.Node.Nodes[i].Checked = false;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误",
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Errors from SaveInfo, including database failures, end up in the message box below, and
        /// the form stays open.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                SaveInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Every change to the first name, typed or set in code, overwrites the second name with
        /// the same text.
        /// </summary>
        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            txtName1.Text = txtName0.Text;
        }

        /// <summary>
        /// Pressing Enter in each field moves the focus to the next one: ID, names, sex, birthday,
        /// ID card, phone, address, department, salary, status, then the save button.
        /// </summary>
        private void txtUserID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtName0.Select();
            }
        }

        private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtName1.Select();
            }
        }

        private void txtName1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbSex.Select();
            }
        }

        private void cmbSex_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtBirthDay.Select();
            }
        }

        private void txtBirthDay_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtIdentityCard.Select();
            }
        }

        private void txtIdentityCard_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtTelephone.Select();
            }
        }

        private void txtTelephone_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtAddress.Select();
            }
        }

        /// <summary>
        /// The next target, cmbPlaceID, is set to Visible=false in the designer layout.
        /// </summary>
        private void txtAddress_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbPlaceID.Select();
            }
        }

        private void cmbPlaceID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtWeges.Select();
            }
        }

        /// <summary>
        /// The next target, cmbUseYN, is also set to Visible=false in the designer layout.
        /// </summary>
        private void txtWeges_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbUseYN.Select();
            }
        }

        /// <summary>
        /// Enter here only moves the focus to the save button; it does not save.
        /// </summary>
        private void cmbUseYN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnSave.Select();
            }
        }

        #endregion
    }
}
