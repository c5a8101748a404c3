/*
 * Lets the user edit the foreign-language text for menus, combo-list items, dialog messages and
 * per-form control captions. On load, GetClassInfo builds the tree and fills the grid with menu
 * rows. Each tree node's Tag selects a data source. GetMessageInfo uses the Tag to choose which
 * table to query into the grid, and btnSave_Click uses the same Tag to choose which table to
 * update from the grid's id and MsgW cells. The strSQL field is reused by every query, and isFist
 * stops selection events from querying while the tree is being built.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.IXVELIN.Systems
{
    public partial class frmLanguage : BaseForm
    {
        string strSQL = "";
        /// <summary>
        /// Holds 1 only while the tree is being built; tvClass_AfterSelect returns at once while it
        /// is 1.
        /// </summary>
        private int isFist = 0;
        public frmLanguage()
        {
            InitializeComponent();
        }

        private void frmLanguage_Load(object sender, EventArgs e)
        {
            try
            {
                // Set before GetClassInfo because assigning tvClass.SelectedNode there raises
                // AfterSelect, which would otherwise run a second grid query.
                isFist = 1;
                GetClassInfo();
                isFist = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 获取树型窗体信息
        /// </summary>
        private void GetClassInfo()
        {
            TreeNode mNode = new TreeNode();
            TreeNode mSubNode = new TreeNode();
            TreeNode mEndNode = new TreeNode();
            try
            {
                tvClass.Nodes.Clear();

                // The three fixed roots carry tags "1", "2" and "3", which GetMessageInfo and
                // btnSave_Click map to TBProgram, TBComboList and TBMessageBox respectively.
                mNode = new TreeNode("系统菜单", 0, 0);
                mNode.Tag = "1";
                tvClass.Nodes.Add(mNode);

                mNode = new TreeNode("列表信息", 0, 0);
                mNode.Tag = "2";
                tvClass.Nodes.Add(mNode);

                mNode = new TreeNode("对话框信息", 0, 0);
                mNode.Tag = "3";
                tvClass.Nodes.Add(mNode);

                strSQL = "SELECT MenuTire,MenuTitle0,MenuTitle1,MenuPath " +
                         "FROM TBProgram " +
                         "WHERE SystemFlag=0 " +
                         "AND UseYn=0";
                DataTable ttb = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // DataTable expressions use 1-based SUBSTRING(start, length), so a MenuTire of
                // "010000" has "0000" in characters 3 to 6 and is treated as a top-level menu.
                DataRow[] mRID = ttb.Select("SUBSTRING(MenuTire,3,4)='0000'");
                DataRow[] mRID1;

                for (int i = 0; i < mRID.Length; i++)
                {
                    // The title column is picked by appending ParamInfo.LANGUAGE_FLAG to
                    // "MenuTitle", so a flag of 1 reads MenuTitle1.
                    mSubNode = new TreeNode(mRID[i]["MenuTitle" + ParamInfo.LANGUAGE_FLAG].ToString(), 1, 1);
                    // Tag "0" marks a folder node; selecting it empties the grid and saving does
                    // nothing.
                    mSubNode.Tag = "0";

                    // Children share the parent's first two characters but are not themselves
                    // top-level, so "010200" goes under "010000". The prefix comes from the
                    // database and is inserted into the filter unescaped.
                    mRID1 = ttb.Select("SUBSTRING(MenuTire,1,2)='" + mRID[i]["MenuTire"].ToString().Substring(0, 2) + "' AND SUBSTRING(MenuTire,3,4)<>'0000'");
                    for (int j = 0; j < mRID1.Length; j++)
                    {
                        mEndNode = new TreeNode(mRID1[j]["MenuTitle" + ParamInfo.LANGUAGE_FLAG].ToString(), 2, 2);
                        // Keeps only the text after the last '.', so "A.B.frmUser" gives
                        // "frmUser"; with no '.', LastIndexOf returns -1 and the whole path is
                        // kept.
                        mEndNode.Tag = mRID1[j]["MenuPath"].ToString().Substring(mRID1[j]["MenuPath"].ToString().LastIndexOf(".") + 1);
                        mSubNode.Nodes.Add(mEndNode);
                    }

                    tvClass.Nodes.Add(mSubNode);
                }

                // Selects the first root (tag "1"); since isFist suppresses the handler, the grid
                // is loaded directly below with the same query GetMessageInfo uses for tag "1".
                tvClass.SelectedNode = tvClass.Nodes[0];

                strSQL = "SELECT MenuTire id,MenuTitle0 MsgC,MenuTitle1 MsgW " +
                         "FROM TBProgram " +
                         "WHERE SystemFlag=0 " +
                         "AND UseYn=0";
                gvMenu.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSQL);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void tvClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (isFist == 1)
                {
                    return;
                }
                GetMessageInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 获取窗体列表信息
        /// </summary>
        private void GetMessageInfo()
        {
            try
            {
                DataTable dt;
                // With no selection, the rows of the currently bound table are cleared and the
                // table is rebound, so the grid keeps its columns but shows nothing.
                if (tvClass.SelectedNode == null)
                {
                    dt = (DataTable)gvMenu.DataSource;
                    dt.Rows.Clear();
                    gvMenu.DataSource = dt;
                    return;
                }
                if (tvClass.SelectedNode.Tag.ToString() == "0")
                {
                    dt = (DataTable)gvMenu.DataSource;
                    dt.Rows.Clear();
                    gvMenu.DataSource = dt;
                    return;
                }
                if (tvClass.SelectedNode.Tag.ToString() == "1")
                {
                    strSQL = "SELECT MenuTire id,MenuTitle0 MsgC,MenuTitle1 MsgW " +
                             "FROM TBProgram " +
                             "WHERE SystemFlag=0 " +
                             "AND UseYn=0";
                    gvMenu.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    return;
                }

                if (tvClass.SelectedNode.Tag.ToString() == "2")
                {
                    // ListName and ItemValue are joined with '_' into one id; btnSave_Click splits
                    // on '_' and takes parts 0 and 1 to rebuild the key.
                    strSQL = "SELECT ListName||'_'||ItemValue id,ItemText0 MsgC,ItemText1 MsgW " +
                             "FROM TBComboList";
                    gvMenu.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    return;
                }

                if (tvClass.SelectedNode.Tag.ToString() == "3")
                {
                    strSQL = "SELECT ID id,Message1 MsgC,Message MsgW " +
                             "FROM TBMessageBox";
                    gvMenu.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    return;
                }

                // Page nodes match TBLanguage rows whose FormID, minus its last character, equals
                // the tag minus its last character. For example, tag "frmUserA" matches FormIDs
                // "frmUserA" and "frmUserB". Single quotes are doubled before being embedded, and
                // ToolStripButton rows are excluded.
                strSQL = "SELECT FormID||'_'||ControlType||'_'||ControlName||'_'||ColName id,ControlText1 MsgC,ControlText MsgW " +
                         "FROM TBLanguage " +
                         "WHERE SUBSTRING(FormID,1,LEN(FormID)-1)='" + tvClass.SelectedNode.Tag.ToString().Substring(0, tvClass.SelectedNode.Tag.ToString().Length - 1).Replace("'", "''") + "' " +
                         "AND ControlType<>'ToolStripButton'";
                gvMenu.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSQL);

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
                // The same tag dispatch as GetMessageInfo, so what is saved always matches what
                // the grid was loaded from.
                if (tvClass.SelectedNode.Tag.ToString() == "0")
                {
                    return;
                }
                if (tvClass.SelectedNode.Tag.ToString() == "1")
                {
                    // One UPDATE is issued per grid row, each a separate call. Only the MsgW cell
                    // is written, and it is keyed by the hidden id column that holds MenuTire.
                    for (int i = 0; i < gvMenu.Rows.Count; i++)
                    {
                        SQLiteParameter[] param = new SQLiteParameter[2];
                        param[0] = new SQLiteParameter("@MenuTitle1", gvMenu.Rows[i].Cells["MsgW"].Value.ToString());
                        param[1] = new SQLiteParameter("@MenuTire", gvMenu.Rows[i].Cells["id"].Value.ToString());

                        strSQL = "UPDATE TBProgram SET MenuTitle1=@MenuTitle1 WHERE MenuTire=@MenuTire";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, param);
                    }

                    ShowMessge(6, "系统菜单信息修改成功！");
                    return;
                }

                if (tvClass.SelectedNode.Tag.ToString() == "2")
                {
                    for (int i = 0; i < gvMenu.Rows.Count; i++)
                    {
                        SQLiteParameter[] param = new SQLiteParameter[3];
                        // Rebuilds the composite key produced by the SELECT in GetMessageInfo for
                        // tag "2".
                        param[0] = new SQLiteParameter("@ListName", gvMenu.Rows[i].Cells["id"].Value.ToString().Split('_')[0]);
                        param[1] = new SQLiteParameter("@ItemValue", gvMenu.Rows[i].Cells["id"].Value.ToString().Split('_')[1]);
                        param[2] = new SQLiteParameter("@ItemText1", gvMenu.Rows[i].Cells["MsgW"].Value.ToString());

                        strSQL = "UPDATE TBComboList SET ItemText1=@ItemText1 WHERE ListName=@ListName AND ItemValue=@ItemValue";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, param);
                    }

                    ShowMessge(6, "列表信息修改成功！");
                    return;
                }

                if (tvClass.SelectedNode.Tag.ToString() == "3")
                {
                    for (int i = 0; i < gvMenu.Rows.Count; i++)
                    {
                        SQLiteParameter[] param = new SQLiteParameter[2];
                        // For dialog messages, the MsgW cell maps back to the Message column,
                        // matching the alias used when loading.
                        param[0] = new SQLiteParameter("@ID", gvMenu.Rows[i].Cells["id"].Value.ToString());
                        param[1] = new SQLiteParameter("@Message", gvMenu.Rows[i].Cells["MsgW"].Value.ToString());

                        strSQL = "UPDATE TBMessageBox SET Message=@Message WHERE ID=@ID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, param);
                    }

                    ShowMessge(6, "对话框信息修改成功！");
                    return;
                }

                // Fallback for page nodes. The id is split into FormID, ControlType, ControlName
                // and ColName, in the order the SELECT concatenated them.
                for (int i = 0; i < gvMenu.Rows.Count; i++)
                {
                    SQLiteParameter[] param = new SQLiteParameter[5];
                    param[0] = new SQLiteParameter("@FormID", gvMenu.Rows[i].Cells["id"].Value.ToString().Split('_')[0].ToString());
                    param[1] = new SQLiteParameter("@ControlType", gvMenu.Rows[i].Cells["id"].Value.ToString().Split('_')[1].ToString());
                    param[2] = new SQLiteParameter("@ControlName", gvMenu.Rows[i].Cells["id"].Value.ToString().Split('_')[2].ToString());
                    param[3] = new SQLiteParameter("@ColName", gvMenu.Rows[i].Cells["id"].Value.ToString().Split('_')[3].ToString());
                    param[4] = new SQLiteParameter("@ControlText", gvMenu.Rows[i].Cells["MsgW"].Value.ToString());

                    strSQL = "UPDATE TBLanguage SET ControlText=@ControlText WHERE FormID=@FormID AND ControlType=@ControlType AND ControlName=@ControlName AND ColName=@ColName";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, param);
                }

                ShowMessge(6, "系统语言修改成功！");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
