/*
 * Shows every user except the one with ID '0000' in a read-only grid, and shows the menu
 * permissions of the selected row as a tree. On load, GetUserInfo binds the grid and then
 * GetUserPower builds the tree. After that, each selection change rebuilds the tree. The add,
 * edit, double-click and delete actions all end by calling GetUserInfo and then GetUserPower. The
 * idx flag is what lets the load step skip the selection-driven rebuild.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public partial class UserM : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Shared by every query method in this class; it only ever holds the latest SQL statement.
        /// </summary>
        string strSql = "";
        /// <summary>
        /// Set to 1 while the form loads and 0 after, so gvUser_SelectionChanged only rebuilds the
        /// tree when idx is 0.
        /// </summary>
        private int idx = 0;
        public UserM()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binding the grid's DataSource raises SelectionChanged, so idx is raised first to keep
        /// the tree from being built during binding; GetUserPower then builds it once for the first
        /// current row.
        /// </summary>
        private void UserM_Load(object sender, EventArgs e)
        {
            try
            {
                idx = 1;
                this.GetUserInfo();
                this.GetUserPower();
                idx = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetUserInfo()
        {
            try
            {
                // Each subquery turns a stored code (Sex, PlaceID, BusinessRange, UseYN) into
                // display text, reading the column whose name ends in ParamInfo.LANGUAGE_FLAG; a
                // code with no matching row comes back as NULL.
                this.strSql = "SELECT UserID,UserName0,UserName1,(SELECT ItemText"+ParamInfo.LANGUAGE_FLAG+" FROM TBComboList WHERE ListName='Sex' AND ItemValue=TBUserInfo.Sex) Sex,"
                    + "BirthDay,Telephone,(SELECT PlaceName"+ParamInfo.LANGUAGE_FLAG+" FROM TBPlace WHERE PlaceID=TBUserInfo.PlaceID) PlaceID,(SELECT ItemText"+ParamInfo.LANGUAGE_FLAG+" FROM TBComboList WHERE ListName='BusinessRange' AND ItemValue=TBUserInfo.BusinessRange) BusinessRange,"
                    + "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " FROM TBComboList WHERE ListName='ExitYn' AND ItemValue=TBUserInfo.UseYN) UseYN FROM TBUserInfo WHERE UserID<>'0000'";
                this.gvUser.DataSource = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);
                // With no rows, edit and delete are disabled; this is re-evaluated on every
                // reload.
                if (this.gvUser.Rows.Count > 0)
                {
                    this.btnEdit.Enabled = true;
                    this.btnDel.Enabled = true;
                }
                else
                {
                    this.btnEdit.Enabled = false;
                    this.btnDel.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns without clearing the tree when no row is current. Otherwise it rebuilds the tree
        /// with one folder node (image 1) per top-level menu, each holding a page node (image 2)
        /// for every permission granted to the current user.
        /// </summary>
        private void GetUserPower()
        {
            if (this.gvUser.CurrentRow == null)
            {
                return;
            }
            this.tvUser.Nodes.Clear();
            // SUBSTR(MenuTire,3,4)='0000' keeps codes whose characters 3 to 6 are zeros, e.g.
            // "020000". One title is excluded by name.
            this.strSql = "SELECT MenuTire,MenuTitle" + ParamInfo.LANGUAGE_FLAG + " MenuTitle FROM TBProgram WHERE SystemFlag=0 AND UseYn=0 AND SUBSTR(MenuTire,3,4)='0000' AND MenuTitle0<>'关于'";
            DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);
            this.strSql = "SELECT MenuTire,MenuTitle" + ParamInfo.LANGUAGE_FLAG + " MenuTitle FROM TBProgram WHERE SystemFlag=0 AND UseYn=0";
            DataTable dtProgram = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);

            // Single quotes in the user ID are doubled so the value stays inside the SQL string
            // literal.
            this.strSql = "SELECT MenuTire FROM TBUserPower WHERE UserID='" + this.gvUser.CurrentRow.Cells["UserID"].Value.ToString().Replace("'", "''") + "' ORDER BY MenuTire";
            DataTable dtUserPower = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);
            TreeNode nd0 = new TreeNode();
            TreeNode nd = new TreeNode();
            for (int i = 0; i < dtMenu.Rows.Count; i++)
            {
                nd0=new TreeNode(dtMenu.Rows[i]["MenuTitle"].ToString(),1,1);
                for (int j = 0; j < dtUserPower.Rows.Count; j++)
                {
                    // A permission belongs to a menu when their first two characters match: "0201"
                    // falls under "020000". A code shorter than two characters throws, and the
                    // caller reports it.
                    if (dtUserPower.Rows[j]["MenuTire"].ToString().Substring(0, 2) == dtMenu.Rows[i]["MenuTire"].ToString().Substring(0, 2))
                    {  
                        DataRow[] myRow = dtProgram.Select("MenuTire='"+dtUserPower.Rows[j]["MenuTire"].ToString()+"'");
                        // When the granted code has no active program row, the raw code is shown
                        // as the node text.
                        if (myRow.Length > 0)
                        {
                            nd = new TreeNode(myRow[0]["MenuTitle"].ToString(),2,2);
                        }
                        else
                        {
                            nd = new TreeNode(dtUserPower.Rows[j]["MenuTire"].ToString(),2,2);
                        }
                        nd0.Nodes.Add(nd);
                    }
                }
                this.tvUser.Nodes.Add(nd0);
            }
            this.tvUser.ExpandAll();
        }

        private void gvUser_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.idx == 0)
                {
                    this.GetUserPower();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void gvUser_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Any dialog result other than No reloads both the grid and the tree.
                if (new UserS(this.gvUser.CurrentRow.Cells["UserID"].Value.ToString()).ShowDialog() != DialogResult.No)
                {
                    this.GetUserInfo();
                    this.GetUserPower();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvUser.CurrentRow == null)
                {
                    return;
                }
                if (new UserS(this.gvUser.CurrentRow.Cells["UserID"].Value.ToString()).ShowDialog() != DialogResult.No)
                {
                    this.GetUserInfo();
                    this.GetUserPower();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {

                // Opens UserS with an empty ID and reloads on any result other than No.
                if (new UserS("").ShowDialog() != DialogResult.No)
                {
                    this.GetUserInfo();
                    this.GetUserPower();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvUser.CurrentRow == null)
                {
                    this.ShowMessge(1, "请选择要进行删除的用户信息！");
                    return;
                }
                if (this.ShowMessge(2, "您确实要删除此用户信息吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Only the TBUserInfo row is deleted here, and the grid and tree are reloaded
                    // afterwards.
                    this.strSql = "DELETE FROM TBUserInfo WHERE UserID='" + this.gvUser.CurrentRow.Cells["UserID"].Value.ToString().Replace("'", "''") + "'";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, this.strSql);
                    this.ShowMessge(3, "用户信息删除成功！");
                    this.GetUserInfo();
                    this.GetUserPower();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

    }
}
