/*
 * Lets the user pick occupied tables to merge into one bill and writes the merge to the database.
 * GetTableInfo runs on Load and fills tvTable1 with each area node and its unmerged occupied
 * tables. It fills tvTable2 with the starting table, or with every table of the group that table
 * already belongs to. The buttons and double-clicks move table nodes between the two trees, and
 * each table node's Tag holds its AreaID so it can go back under its area. btnOK_Click either
 * cancels the merge for id_ or replaces the old group, using id_ and groupID as GetTableInfo left
 * them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class MergerTable : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Scratch SQL text shared by every method here; each statement overwrites it before use.
        /// </summary>
        string sql = "";
        #region fields

        /// <summary>
        /// Table ID passed in; empty means the form opened without a starting table. GetTableInfo
        /// may replace it with the group's head table, and btnOK_Click tests it to choose between
        /// the "nothing to merge" and "cancel merge" paths.
        /// </summary>
        string id_ = "";
        /// <summary>
        /// Set only when the starting table is already in a group; btnOK_Click then clears that
        /// group before writing the new one.
        /// </summary>
        string groupID = "";

        #endregion

        #region constructors

        /// <summary>
        /// InitializeComponent runs first so the trees exist before Load fills them.
        /// </summary>
        public MergerTable(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        #endregion

        /// <summary>
        /// Any failure while querying or building nodes is shown as a message, and the form stays
        /// open with whatever nodes were already added.
        /// </summary>
        private void MergerTable_Load(object sender, EventArgs e)
        {
            try
            {
                GetTableInfo();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Wraps a value in single quotes and doubles any embedded quote, e.g. O'Brien becomes
        /// 'O''Brien'; used for both SQL text and DataTable.Select filters. A null value throws at
        /// Replace.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return "'" + value.Replace("'", "''") + "'";
        }

        /// <summary>
        /// Loads areas in OrderID order and occupied tables with their GroupID, then builds the
        /// trees for three cases: no starting table, a starting table that is not merged, or one
        /// that is already in a group.
        /// </summary>
        private void GetTableInfo()
        {
            //初始化区域
            try
            {
                // ParamInfo.LANGUAGE_FLAG is appended to the column name and aliased back to
                // AreaName, so the rest of the code reads a single column name.
                sql = "SELECT AreaName" + ParamInfo.LANGUAGE_FLAG + " AreaName,AreaID FROM TBTableArea ORDER BY OrderID";
                DataTable dtArea = SqlHelper.ExecuteTables(CommandType.Text, sql);

                // Only tables with TableState=2 whose type has OpenType=0 are loaded; GroupID is
                // trimmed so an unmerged table compares equal to ''.
                sql = "SELECT TableID,AreaID,InputID,(SELECT RTRIM(LTRIM(GroupID)) FROM TBCheckIn WHERE InputID=TBTableList.InputID) GroupID FROM TBTableList WHERE TableState=2 AND TableType IN (SELECT TypeID FROM TBTableType WHERE OpenType=0)";
                DataTable dtTable = SqlHelper.ExecuteTables(CommandType.Text, sql);

                TreeNode tnArea;
                TreeNode tnTable;

                // With no starting table the right tree stays empty and the left tree lists every
                // area.
                if (id_.Trim() == "")
                {
                    for (int i = 0; i < dtArea.Rows.Count; i++)
                    {
                        tnArea = new TreeNode(dtArea.Rows[i]["AreaName"].ToString(), (int)0, (int)0);
                        tnArea.Tag = dtArea.Rows[i]["AreaID"].ToString();

                        // GroupID='' keeps tables already in some group out of the list; AreaID is
                        // put into the filter unquoted.
                        DataRow[] rows = dtTable.Select("AreaID=" + dtArea.Rows[i]["AreaID"].ToString() + " AND GroupID=''");

                        for (int j = 0; j < rows.Length; j++)
                        {
                            // Image 1 marks a table and image 0 an area; the Tag holds the AreaID
                            // so a table moved back from tvTable2 can find its area node.
                            tnTable = new TreeNode(rows[j]["TableID"].ToString(), (int)1, (int)1);
                            tnTable.Tag = rows[j]["AreaID"].ToString();
                            tnArea.Nodes.Add(tnTable);
                        }

                        // Areas are added even when they have no free tables.
                        tvTable1.Nodes.Add(tnArea);
                    }
                }
                else
                {
                    // Looks the starting table up among the occupied tables just loaded.
                    DataRow[] rows = dtTable.Select("TableID=" + QuoteLiteral(id_));
                    // If the starting table is not among them, the same left tree as the empty
                    // case is built and the right tree stays empty. id_ is left set, so OK with no
                    // tables offers to cancel.
                    if (rows.Length == 0)
                    {
                        for (int i = 0; i < dtArea.Rows.Count; i++)
                        {
                            tnArea = new TreeNode(dtArea.Rows[i]["AreaName"].ToString(), (int)0, (int)0);
                            tnArea.Tag = dtArea.Rows[i]["AreaID"].ToString();

                            rows = dtTable.Select("AreaID=" + dtArea.Rows[i]["AreaID"].ToString() + " AND GroupID=''");

                            for (int j = 0; j < rows.Length; j++)
                            {
                                tnTable = new TreeNode(rows[j]["TableID"].ToString(), (int)1, (int)1);
                                tnTable.Tag = rows[j]["AreaID"].ToString();
                                tnArea.Nodes.Add(tnTable);
                            }

                            tvTable1.Nodes.Add(tnArea);
                        }

                        return;
                    }

                    // The starting table is not merged: it seeds the right tree and its row is
                    // removed so the left tree does not list it too.
                    if (rows[0]["GroupID"].ToString().Trim() == "")
                    {
                        tnTable = new TreeNode(rows[0]["TableID"].ToString(), (int)1, (int)1);
                        tnTable.Tag = rows[0]["AreaID"].ToString();
                        tvTable2.Nodes.Add(tnTable);
                        dtTable.Rows.Remove(rows[0]);

                        for (int i = 0; i < dtArea.Rows.Count; i++)
                        {
                            tnArea = new TreeNode(dtArea.Rows[i]["AreaName"].ToString(), (int)0, (int)0);
                            tnArea.Tag = dtArea.Rows[i]["AreaID"].ToString();

                            rows = dtTable.Select("AreaID=" + dtArea.Rows[i]["AreaID"].ToString() + " AND GroupID=''");

                            for (int j = 0; j < rows.Length; j++)
                            {
                                tnTable = new TreeNode(rows[j]["TableID"].ToString(), (int)1, (int)1);
                                tnTable.Tag = rows[j]["AreaID"].ToString();
                                tnArea.Nodes.Add(tnTable);
                            }

                            tvTable1.Nodes.Add(tnArea);
                        }
                    }
                    else
                    {
                        // The starting table is already in a group. All check-ins carrying that
                        // GroupID are loaded, and each one's AreaID is looked up in TBTableList
                        // for its node's Tag.
                        groupID = rows[0]["GroupID"].ToString().Trim();
                        sql = "SELECT InputID,TableID,(SELECT AreaID FROM TBTableList WHERE TableID=TBCheckIn.TableID) AreaID FROM TBCheckIn WHERE GroupID=" + QuoteLiteral(groupID);
                        DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);

                        //remove merger table
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            rows = dtTable.Select("TableID=" + QuoteLiteral(dt.Rows[i]["TableID"].ToString()));
                           
                            // A group member may not be among the occupied tables in dtTable, so
                            // removal is skipped when no row matches.
                            if(rows.Length>0)
                                dtTable.Rows.Remove(rows[0]);
                        }

                        for (int i = 0; i < dtArea.Rows.Count; i++)
                        {
                            tnArea = new TreeNode(dtArea.Rows[i]["AreaName"].ToString(), (int)0, (int)0);
                            tnArea.Tag = dtArea.Rows[i]["AreaID"].ToString();

                           rows = dtTable.Select("AreaID=" + dtArea.Rows[i]["AreaID"].ToString() + " AND GroupID=''");

                            for (int j = 0; j < rows.Length; j++)
                            {
                                tnTable = new TreeNode(rows[j]["TableID"].ToString(), (int)1, (int)1);
                                tnTable.Tag = rows[j]["AreaID"].ToString();
                                tnArea.Nodes.Add(tnTable);
                            }
                            tvTable1.Nodes.Add(tnArea);
                            
                        }

                        // The head is the member whose own InputID equals the GroupID, since
                        // btnOK_Click keys a group on its first table's InputID. For members
                        // (InputID A1, T1) and (B2, T5) in group A1, T1 becomes the first node and
                        // id_ becomes T1, then T5 follows.
                        rows = dt.Select("InputID=" + QuoteLiteral(groupID));

                        if (rows.Length > 0)
                        {
                            id_ = rows[0]["TableID"].ToString();

                            tnTable = new TreeNode(rows[0]["TableID"].ToString(), (int)1, (int)1);
                            tnTable.Tag = rows[0]["AreaID"].ToString();

                            tvTable2.Nodes.Add(tnTable);

                            dt.Rows.Remove(rows[0]);
                        }

                        // The remaining members follow in the order the query returned them.
                        for (int j = 0; j < dt.Rows.Count; j++)
                        {
                            tnTable = new TreeNode(dt.Rows[j]["TableID"].ToString(), (int)1, (int)1);
                            tnTable.Tag = dt.Rows[j]["AreaID"].ToString();
                            tvTable2.Nodes.Add(tnTable);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // Rethrown to MergerTable_Load, which shows the message.
                throw err;
            }
        }

        /// <summary>
        /// Selecting an area node moves the selection to its first table, so the buttons act on a
        /// table. The second AfterSelect this fires stops because a table node has no children.
        /// </summary>
        private void tvTable1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (tvTable1.SelectedNode.Nodes.Count > 0)
                {
                    tvTable1.SelectedNode = tvTable1.SelectedNode.Nodes[0];
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void tvTable1_AfterExpand(object sender, TreeViewEventArgs e)
        {
            try
            {
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Moves a table to tvTable2 and ignores area nodes at level 0. A new node copies Text and
        /// Tag because a node cannot sit in two trees, then the original is removed.
        /// </summary>
        private void tvTable1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvTable1.SelectedNode == null || tvTable1.SelectedNode.Level == 0)
            { return; }
            TreeNode tnTable = new TreeNode(tvTable1.SelectedNode.Text, (int)1, (int)1);
            tnTable.Tag = tvTable1.SelectedNode.Tag;
            tvTable2.Nodes.Add(tnTable);
            tvTable1.SelectedNode.Remove();
        }

        /// <summary>
        /// Puts the table back under the area node whose Tag matches its AreaID. If no area
        /// matches, the node still leaves tvTable2 without appearing in tvTable1.
        /// </summary>
        private void tvTable2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (tvTable2.SelectedNode == null)
            { return; }
            TreeNode tnTable = new TreeNode(tvTable2.SelectedNode.Text, (int)1, (int)1);
            tnTable.Tag = tvTable2.SelectedNode.Tag;

            for (int i = 0; i < tvTable1.Nodes.Count; i++)
            {
                if (tvTable1.Nodes[i].Tag.ToString().Trim() == tnTable.Tag.ToString().Trim())
                {
                    tvTable1.Nodes[i].Nodes.Add(tnTable);
                    break;
                }
            }

            tvTable2.Nodes.Remove(tvTable2.SelectedNode);
           
        }

        /// <summary>
        /// Hover effect: the 1 image shows while the pointer moves over the button and the 0 image
        /// returns on leave; btnTable2 below does the same with its own images.
        /// </summary>
        private void btnTable1_MouseLeave(object sender, EventArgs e)
        {
            btnTable1.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnAdd0;
        }

        private void btnTable1_MouseMove(object sender, MouseEventArgs e)
        {
            btnTable1.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnAdd1;
        }

        private void btnTable2_MouseLeave(object sender, EventArgs e)
        {
            btnTable2.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnDel0;
        }

        private void btnTable2_MouseMove(object sender, MouseEventArgs e)
        {
            btnTable2.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnDel1;
        }

        /// <summary>
        /// Same move as tvTable1_MouseDoubleClick, with errors shown as a message.
        /// </summary>
        private void btnTable1_Click(object sender, EventArgs e)
        {
            try
            {

                if (tvTable1.SelectedNode == null)
                { return; }
                if (tvTable1.SelectedNode.Level == 0)
                { return; }
                TreeNode tnTable = new TreeNode(tvTable1.SelectedNode.Text, (int)1, (int)1);
                tnTable.Tag = tvTable1.SelectedNode.Tag;
                tvTable2.Nodes.Add(tnTable);
                tvTable1.SelectedNode.Remove();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Same move as tvTable2_MouseDoubleClick, with errors shown as a message.
        /// </summary>
        private void btnTable2_Click(object sender, EventArgs e)
        {
            try
            {

                if (tvTable2.SelectedNode == null)
                { return; }
                TreeNode tnTable = new TreeNode(tvTable2.SelectedNode.Text, (int)1, (int)1);
                tnTable.Tag = tvTable2.SelectedNode.Tag;

                for (int i = 0; i < tvTable1.Nodes.Count; i++)
                {
                    if (tvTable1.Nodes[i].Tag.ToString().Trim() == tnTable.Tag.ToString().Trim())
                    {
                        tvTable1.Nodes[i].Nodes.Add(tnTable);
                        break;
                    }
                }

                tvTable2.Nodes.Remove(tvTable2.SelectedNode);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// Writes the merge. Fewer than two tables means cancel or nothing to do. Otherwise it
        /// clears any previous group, records a table change for each non-head table and sets one
        /// GroupID on all members.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A merge needs at least two tables; with none or one, the form only reports or
                // offers to undo the merge of id_.
                if (tvTable2.Nodes.Count == 0 || tvTable2.Nodes.Count == 1)
                {
                    if (id_ == "")
                    {
                        ShowMessge(1, "没有可合并的餐台！");
                    }
                    else
                    {
                        if (ShowMessge(1, "您确实要取消当前餐台合并信息吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            //get inputid
                            sql = "SELECT  InputID FROM TBTableList WHERE TableID=" + QuoteLiteral(id_);
                            // The group key is the head table's InputID, so it is read from
                            // TBTableList for id_; a null or blank value stops with an error
                            // message.
                            object objInputid = SqlHelper.ExecuteScalar(CommandType.Text, sql);
                            if (objInputid == null || objInputid.ToString().Trim() == "")
                            {
                                ShowMessge(1, "合并餐台的开单信息发生错误！");
                                return;
                            }
                            //get merger list
                            sql = "SELECT InputID,TableID FROM TBCheckIn WHERE  GroupID=" + QuoteLiteral(objInputid.ToString().Trim());
                            DataTable dtChange = SqlHelper.ExecuteTables(CommandType.Text, sql);


                            // Builds "(FromTable=@FromTable0 AND InputID=@InputID0) OR ..." with
                            // two parameters per member, so two members give four parameters.
                            if (dtChange.Rows.Count > 0)
                            {
                                sql = "DELETE FROM TBTableChange WHERE ";
                                SQLiteParameter[] delParams = new SQLiteParameter[dtChange.Rows.Count * 2];

                                for (int i = 0; i < dtChange.Rows.Count; i++)
                                {
                                    sql += "(FromTable=@FromTable" + i + " AND InputID=@InputID" + i + ") OR ";
                                    delParams[i * 2] = new SQLiteParameter("@FromTable" + i, dtChange.Rows[i]["TableID"].ToString());
                                    delParams[i * 2 + 1] = new SQLiteParameter("@InputID" + i, dtChange.Rows[i]["InputID"].ToString());
                                }

                                // Drops the trailing "OR " (three characters), leaving ") " at the
                                // end.
                                sql = sql.Substring(0, sql.Length - 3);

                                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, delParams);
                            }

                            // Clears GroupID for every member, the head included, which ends the
                            // group.
                            sql = "UPDATE TBCheckIn SET GroupID='' WHERE  GroupID=@GroupID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@GroupID", objInputid.ToString().Trim()) });

                            ShowMessge(1, "取消餐台合并信息成功！");
                            Close();
                        }
                    }
                    // Both branches stop here, so the merge code below never runs with fewer than
                    // two tables.
                    return;
                }

                // Builds "TableID='T1' OR TableID='T5'" from the right tree; the Substring below
                // removes the final "OR ".
                string strTable = "";

                for (int i = 0; i < tvTable2.Nodes.Count; i++)
                {
                    strTable += "TableID=" + QuoteLiteral(tvTable2.Nodes[i].Text) + " OR ";
                }

                strTable = strTable.Substring(0, strTable.Length - 3);

                // There is no ORDER BY, so the head is the first row returned, not necessarily the
                // first node in tvTable2.
                sql = "SELECT  InputID,TableID FROM TBTableList WHERE " + strTable;
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);

                // None of the chosen tables was found, so nothing is written.
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(1, "合并餐台的开单信息发生错误！");
                    return;
                }

                //del last merger change
                if (groupID.Trim() != "")
                {
                    sql = "SELECT InputID,TableID FROM TBCheckIn WHERE  GroupID=" + QuoteLiteral(groupID.Trim());
                    DataTable dtChange = SqlHelper.ExecuteTables(CommandType.Text, sql);

                    if (dtChange.Rows.Count > 0)
                    {
                        sql = "DELETE FROM TBTableChange WHERE ";
                        SQLiteParameter[] delParams = new SQLiteParameter[dtChange.Rows.Count * 2];

                        for (int i = 0; i < dtChange.Rows.Count; i++)
                        {
                            sql += "(FromTable=@FromTable" + i + " AND InputID=@InputID" + i + ") OR ";
                            delParams[i * 2] = new SQLiteParameter("@FromTable" + i, dtChange.Rows[i]["TableID"].ToString());
                            delParams[i * 2 + 1] = new SQLiteParameter("@InputID" + i, dtChange.Rows[i]["InputID"].ToString());
                        }

                        sql = sql.Substring(0, sql.Length - 3);

                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, delParams);
                    }

                    sql = "UPDATE TBCheckIn SET GroupID='' WHERE  GroupID=@GroupID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@GroupID", groupID.Trim()) });
                }

                //add new merger change

                if (dt.Rows.Count > 1)
                {
                    for (int i = 1; i < dt.Rows.Count; i++)
                    {
                        SQLiteParameter[] param_ = new SQLiteParameter[]
                    {
                       new SQLiteParameter("@FromTable",dt.Rows[i]["TableID"].ToString()),
                       new SQLiteParameter("@ToTable",dt.Rows[0]["TableID"].ToString()),
                       new SQLiteParameter("@InputID",dt.Rows[i]["InputID"].ToString()),
                       new SQLiteParameter("@UserID",ParamInfo.USER_ID),
                       new SQLiteParameter("@InDate",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))
                    };

                        sql = @"INSERT INTO TBTableChange (FromTable,ToTable,InputID,UserID,InDate)
                                                                                VALUES(@FromTable,@ToTable,@InputID,@UserID,@InDate)";

                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param_);
                    }
                }

                strTable = "";
                // Slot 0 holds @GroupID, the head's InputID, and slots 1 onward hold one InputID
                // per row; three rows give four parameters and "InputID=@InputID0 OR ... OR
                // InputID=@InputID2".
                SQLiteParameter[] updParams = new SQLiteParameter[dt.Rows.Count + 1];
                updParams[0] = new SQLiteParameter("@GroupID", dt.Rows[0]["InputID"].ToString());

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    strTable += "InputID=@InputID" + i + " OR ";
                    updParams[i + 1] = new SQLiteParameter("@InputID" + i, dt.Rows[i]["InputID"].ToString());
                }

                strTable = strTable.Substring(0, strTable.Length - 3);

                sql = "UPDATE TBCheckIn SET GroupID=@GroupID WHERE " + strTable;

                // The head's own check-in also gets GroupID equal to its InputID, which is how
                // GetTableInfo finds the head when the form is reopened.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, updParams);

                ShowMessge(1, "餐台合并成功！");
                Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
    }
}
