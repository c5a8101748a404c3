/*
 * Lists combo menus from TBMenuList in a read-only grid and opens SetMenuS to add or change one.
 * GetSetMenuInfo loads the grid and sets the edit and delete buttons by row count; Load and every
 * add, edit, delete or double-click call it again. Deletion removes a menu's rows from
 * TBMenuCompose and then its row in TBMenuList.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public partial class SetMenuM : BaseForm
    {
        string strSql = "";
        #region 窗体加载
        public SetMenuM()
        {
            InitializeComponent();
        }

        private void SetMenuM_Load(object sender, EventArgs e)
        {
            try
            {
                GetSetMenuInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 获取
        /// </summary>
        private void GetSetMenuInfo()
        {
            try
            {
                // The name column is chosen by appending ParamInfo.LANGUAGE_FLAG to MenuName and
                // aliased back to MenuName, so the grid's MenuName column binds whatever the flag
                // is. Only rows with IsCompo=1 and useYn=0 are listed.
                strSql = "SELECT MenuID,MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName,SPrice FROM TBMenuList WHERE IsCompo=1 AND useYn=0";
                gvMenu.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // An empty list disables edit and delete; otherwise the first row is selected and
                // both are enabled.
                if (gvMenu.Rows.Count == 0)
                {
                    btnDel.Enabled = false;
                    btnEdit.Enabled = false;
                }
                else
                {
                    gvMenu.Rows[0].Selected = true;
                    btnDel.Enabled = true;
                    btnEdit.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // "0" is the id passed to SetMenuS for a new menu.
                SetMenuS pf = new SetMenuS("0");
                // A DialogResult's name is never an empty string, so this test always passes and
                // the grid is reloaded whenever the dialog closes, whatever the result.
                if (pf.ShowDialog().ToString() != "")
                {
                    GetSetMenuInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvMenu.CurrentRow == null)
                {
                    base.ShowMessge(4, "请选择要进行修改的套餐信息！");
                    return;
                }
                SetMenuS pf = new SetMenuS(gvMenu.CurrentRow.Cells["MenuID"].Value.ToString());
                if (pf.ShowDialog().ToString() != "")
                {
                    GetSetMenuInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvMenu.CurrentRow == null)
                {
                    ShowMessge(Common.Consts.MSG_TITLE_WARN, "请选择要进行删除的套餐信息！");
                    return;
                }
                if (ShowMessge(Common.Consts.MSG_TITLE_QUESTION, "您确实要删除此套餐信息吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Single quotes are doubled for the quoted SQL literal; for example A'1
                    // becomes A''1, giving MenuID='A''1'.
                    string menuId = gvMenu.CurrentRow.Cells["MenuID"].Value.ToString().Replace("'", "''");
                    // Composition rows go first, then the menu row; the two statements run one
                    // after the other, not as one unit.
                    strSql = "DELETE FROM TBMenuCompose WHERE MenuID='" + menuId + "'";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                    strSql = "DELETE FROM TBMenuList WHERE MenuID='" + menuId + "'";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                    ShowMessge(3, "套餐信息删除成功！");
                    GetSetMenuInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 双击事件
        private void gvMenu_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Unlike the edit button, a double-click with no current row returns without a
            // message.
            if (gvMenu.CurrentRow == null)
            {
                return;
            }
            SetMenuS pf = new SetMenuS(gvMenu.CurrentRow.Cells["MenuID"].Value.ToString());
            if (pf.ShowDialog().ToString() != "")
            {
                GetSetMenuInfo();
            }
        }
        #endregion
    }
}
