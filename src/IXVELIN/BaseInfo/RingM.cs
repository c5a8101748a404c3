/*
 * Lists the rows of TBServiceRing in a read-only grid and lets the user add, edit or delete them.
 * GetRingInfo is the single loader: the form's Load event and every successful add, edit or delete
 * call it to rebind the grid and to enable or disable the edit and delete buttons by row count.
 * Adding and editing both go through the RingS dialog, which gets an empty id for a new record or
 * the selected RingID for an existing one. The handlers catch and show errors, while GetRingInfo
 * rethrows so its caller's message box reports them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public partial class RingM : BaseForm
    {
        /// <summary>
        /// Holds the SQL text; each method reassigns it before use, so no earlier value carries
        /// over.
        /// </summary>
        string strSql = "";
        #region 窗体加载
        public RingM()
        {
            InitializeComponent();
        }

        private void RingM_Load(object sender, EventArgs e)
        {
            try
            {
                GetRingInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        #endregion

        #region 方法

        /// <summary>
        /// 获取服务铃信息初始化DataGridView
        /// </summary>
        private void GetRingInfo()
        {
            try
            {
                // Must be set before binding, because SELECT * returns every column of the table;
                // with it off, only the designer's four columns appear, bound by DataPropertyName.
                gvRing.AutoGenerateColumns = false;
                strSql = "SELECT * FROM TBServiceRing";
                gvRing.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // With no rows there is nothing to edit or delete, so both buttons are disabled;
                // otherwise the first row is selected and both are enabled again.
                if (gvRing.Rows.Count == 0)
                {
                    btnDel.Enabled = false;
                    btnEdit.Enabled = false;
                }
                else
                {
                    gvRing.Rows[0].Selected = true;
                    btnDel.Enabled = true;
                    btnEdit.Enabled = true;                   
                }
            }
            catch
            {
                // Rethrows unchanged so the calling handler shows the error in its own message
                // box.
                throw;
            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 新建服务铃信息事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The empty id makes RingS open for a new record; the grid is reloaded unless the
                // dialog returns No.
                RingS frm = new RingS("");
                if (frm.ShowDialog() != DialogResult.No)
                {
                    GetRingInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 修改服务铃信息事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // Guards against an empty grid, where CurrentRow is null and reading the RingID
                // cell would throw.
                if (gvRing.CurrentRow == null)
                {
                    ShowMessge(4, "请选择要进行修改的服务铃信息！");
                    return;
                }
                // Uses the hidden RingID column, which is still bound and readable although
                // Visible is false.
                RingS frm = new RingS(gvRing.CurrentRow.Cells["RingID"].Value.ToString());
                if (frm.ShowDialog() != DialogResult.No)
                {
                    GetRingInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 双击事件
        /// <summary>
        /// Takes the same path as the edit button, so a double-click opens the selected ring in
        /// RingS.
        /// </summary>
        private void gvRing_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (gvRing.CurrentRow == null)
                {
                    ShowMessge(4, "请选择要进行修改的服务铃信息！");
                    return;
                }
                RingS frm = new RingS(gvRing.CurrentRow.Cells["RingID"].Value.ToString());
                if (frm.ShowDialog() != DialogResult.No)
                {
                    GetRingInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 删除按钮事件
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvRing.CurrentRow == null)
                {
                    ShowMessge(Common.Consts.MSG_TITLE_WARN, "请选择要进行删除的服务铃信息！");
                    return;
                }
                if (ShowMessge(Common.Consts.MSG_TITLE_QUESTION, "您确定要删除当前服务铃信息吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The id is parsed as a long and written back, so text such as "0012" becomes
                    // 12 in the statement; text that is not a number throws FormatException, which
                    // the catch below shows.
                    strSql = "DELETE FROM TBServiceRing WHERE RingID=" + long.Parse(gvRing.CurrentRow.Cells["RingID"].Value.ToString()).ToString();
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                    ShowMessge(3, "服务铃信息删除成功！");
                    // Reloading also disables edit and delete if the last row was just removed.
                    GetRingInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion


    }
}
