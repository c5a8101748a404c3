/*
 * Lets the user split one place's menu items into two lists by their IsSale flag, move items
 * between the lists, and write the flags back. Guqing_Load fills the place combo, then
 * GetGoodsInfo queries that place's items and rebuilds DT1 (list1) and DT2 (list2). The
 * double-click and add/delete handlers only move rows between the two in-memory tables.
 * btnSave_Click then writes IsSale '0' for every DT1 row and '1' for every DT2 row. Changing place
 * or querying again reloads both tables from the database and discards any moves that were not
 * saved.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Properties;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 菜品沽清管理
    /// </summary>
    public partial class Guqing : BaseForm
    {
        /// <summary>
        /// Shared SQL text buffer; every method assigns it fresh before use.
        /// </summary>
        string strSql = "";
        /// <summary>
        /// Stays 1 while Guqing_Load binds the combo, so the SelectedIndexChanged events raised
        /// during binding do not reload the lists early.
        /// </summary>
        int strFlag = 0;
        /// <summary>
        /// Backs list1 and backs the save of IsSale '0'; DT2 does the same for list2 and '1'. Each
        /// list index equals its table row index because rows are only appended or removed with
        /// RemoveAt.
        /// </summary>
        DataTable DT1 = new DataTable();
        DataTable DT2 = new DataTable();

        public Guqing()
        {
            InitializeComponent();
        }

        /// <summary>关闭窗体
        /// 
        /// </summary>
        /// <param Name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>加载窗体
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void Guqing_Load(object sender, EventArgs e)
        {
            try
            {
                strFlag = 1;
                // ParamInfo.LANGUAGE_FLAG is appended to the column name and aliased back to
                // PlaceName, so DisplayMember stays the same whatever suffix is used; only places
                // with IsConsume='1' are listed.
                strSql = "SELECT PlaceName" + ParamInfo.LANGUAGE_FLAG + " PlaceName,PlaceID FROM TBPlace WHERE IsConsume='1'";
                cmbPlace.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                cmbPlace.DisplayMember = "PlaceName";
                cmbPlace.ValueMember = "PlaceID";
                // With no places, SelectedValue would be null and GetGoodsInfo would fail on it,
                // so the query and save buttons are disabled instead.
                if (cmbPlace.Items.Count == 0)
                {
                    btnSave.Enabled = false;
                    btnQuery.Enabled = false;
                    return;
                }
                // Runs only after ValueMember is set, so SelectedValue is the PlaceID.
                GetGoodsInfo();
                strFlag = 0;
            }
            catch (Exception et)
            {
                // GetGoodsInfo rethrows its errors, so they surface here as a message box.
                MessageBox.Show(et.Message);
            }

        }
        /// <summary>获取菜品信息
        /// 
        /// </summary>
        private void GetGoodsInfo()
        {
            try
            {
                // Both tables are rebuilt on every call and rebound below, which drops any unsaved
                // moves.
                DT1 = new DataTable();
                DataColumn dc = new DataColumn("MenuName");
                DT1.Columns.Add(dc);
                dc = new DataColumn("MenuID");
                DT1.Columns.Add(dc);
                DT2 = new DataTable();
                dc = new DataColumn("MenuName");
                DT2.Columns.Add(dc);
                dc = new DataColumn("MenuID");
                DT2.Columns.Add(dc);
                // Items of ClassID 1 or 2 are left out; quotes in the place value are doubled
                // before it is concatenated into the SQL text.
                strSql = "SELECT A.MenuID MenuID,B.MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName ,A.IsSale IsSale FROM TBPlaceGoods AS A INNER JOIN TBMenuList AS B ON A.MenuID=B.MenuID WHERE A.PlaceID='" + cmbPlace.SelectedValue.ToString().Replace("'", "''") + "' AND B.ClassID<>1 AND B.ClassID<>2";
                // The blank check trims the text, but the LIKE pattern uses the text as typed; for
                // example, 12 gives MenuID LIKE '%12%'.
                if (txtID.Text.Trim() != "")
                {
                    strSql = strSql + " AND B.MenuID LIKE '%" + txtID.Text.Replace("'", "''") + "%'";
                }
                DataTable tempDT = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int i = 0; i < tempDT.Rows.Count; i++)
                {
                    // Only an IsSale of exactly "1" goes to DT2; any other value, including a
                    // database NULL (which prints as an empty string), goes to DT1.
                    if (tempDT.Rows[i]["IsSale"].ToString() == "1")
                    {
                        DataRow drow = DT2.NewRow();
                        drow["MenuName"] = tempDT.Rows[i]["MenuName"].ToString();
                        drow["MenuID"] = tempDT.Rows[i]["MenuID"].ToString();
                        DT2.Rows.Add(drow);
                    }
                    else
                    {
                        DataRow drow = DT1.NewRow();
                        drow["MenuName"] = tempDT.Rows[i]["MenuName"].ToString();
                        drow["MenuID"] = tempDT.Rows[i]["MenuID"].ToString();
                        DT1.Rows.Add(drow);
                    }
                }
                list1.DataSource = DT1;
                list1.DisplayMember = "MenuName";
                list1.ValueMember = "MenuID";
                list2.DataSource = DT2;
                list2.DisplayMember = "MenuName";
                list2.ValueMember = "MenuID";
            }
            catch (Exception et)
            {
                // Passes the error to the calling handler, which shows it.
                throw et;
            }
        }

        /// <summary>鼠标离开添加按钮
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void btnAdd_MouseLeave(object sender, EventArgs e)
        {
            // Restores the normal image; MouseMove swaps in the hover image, and the delete button
            // follows the same pattern.
            btnAdd.BackgroundImage = Resources.btnAdd0;
        }

        /// <summary>将鼠标移到添加按钮上
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void btnAdd_MouseMove(object sender, MouseEventArgs e)
        {
            btnAdd.BackgroundImage = Resources.btnAdd1;
        }

        /// <summary>鼠标离开删除按钮
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void btnDel_MouseLeave(object sender, EventArgs e)
        {
            btnDel.BackgroundImage = Resources.btnDel0;
        }

        /// <summary>将鼠标移到删除按钮上
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void btnDel_MouseMove(object sender, MouseEventArgs e)
        {
            btnDel.BackgroundImage = Resources.btnDel1;
        }

        /// <summary>更改餐厅
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void cmbPlace_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Ignores the events raised while Guqing_Load is still binding the combo.
                if (strFlag == 1) return;
                GetGoodsInfo();
            }
            catch (Exception et)
            {
                MessageBox.Show(et.Message);
            }
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // Reloads from the database with the current place and code filter.
                GetGoodsInfo();
            }
            catch (Exception et)
            {
                MessageBox.Show(et.Message);
            }
        }

        /// <summary>双击正常菜品导入沽清菜品
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void list1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Copies the selected DT1 row to the end of DT2, then removes it from DT1; the
                // removal comes last because it shifts SelectedIndex.
                if (list1.SelectedIndex < 0) { return; }
                DataRow drow = DT2.NewRow();
                drow["MenuName"] = DT1.Rows[list1.SelectedIndex]["MenuName"].ToString();
                drow["MenuID"] = DT1.Rows[list1.SelectedIndex]["MenuID"].ToString();
                DT2.Rows.Add(drow);
                DT1.Rows.RemoveAt(list1.SelectedIndex);
            }
            catch (Exception et)
            {
                MessageBox.Show(et.Message);
            }
        }

        /// <summary>双击沽清菜品导入正常菜品
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void list2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Mirror of list1_MouseDoubleClick: moves the selected DT2 row to the end of DT1.
                if (list2.SelectedIndex < 0) { return; }
                DataRow drow = DT1.NewRow();
                drow["MenuName"] = DT2.Rows[list2.SelectedIndex]["MenuName"].ToString();
                drow["MenuID"] = DT2.Rows[list2.SelectedIndex]["MenuID"].ToString();
                DT1.Rows.Add(drow);
                DT2.Rows.RemoveAt(list2.SelectedIndex);
            }
            catch (Exception et)
            {
                MessageBox.Show(et.Message);
            }
        }

        /// <summary>添加菜品
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Same move as double-clicking list1, guarded against an empty list or no
                // selection.
                if (list1.Items.Count == 0) { return; }
                if (list1.SelectedItem == null) { return; }
                DataRow drow = DT2.NewRow();
                drow["MenuName"] = DT1.Rows[list1.SelectedIndex]["MenuName"].ToString();
                drow["MenuID"] = DT1.Rows[list1.SelectedIndex]["MenuID"].ToString();
                DT2.Rows.Add(drow);
                DT1.Rows.RemoveAt(list1.SelectedIndex);
            }
            catch (Exception et)
            {
                MessageBox.Show(et.Message);
            }
        }

        /// <summary>删除菜品
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Same move as double-clicking list2, with the same guards.
                if (list2.Items.Count == 0) { return; }
                if (list2.SelectedItem == null) { return; }
                DataRow drow = DT1.NewRow();
                drow["MenuName"] = DT2.Rows[list2.SelectedIndex]["MenuName"].ToString();
                drow["MenuID"] = DT2.Rows[list2.SelectedIndex]["MenuID"].ToString();
                DT1.Rows.Add(drow);
                DT2.Rows.RemoveAt(list2.SelectedIndex);
            }
            catch (Exception et)
            {
                MessageBox.Show(et.Message);
            }
        }

        /// <summary>保存
        /// 
        /// </summary>
        /// <param Name="sender"></param>
        /// <param Name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Writes every loaded row, not only the moved ones, with one UPDATE per item.
                // Items hidden by the code filter are not loaded, so they keep their stored flag.
                // If any statement throws, the loop stops, the remaining rows are not written, and
                // no success message appears.
                for (int i = 0; i < DT1.Rows.Count; i++)
                {
                    strSql = "UPDATE TBPlaceGoods SET IsSale='0' WHERE PlaceID='" + cmbPlace.SelectedValue.ToString().Replace("'", "''") + "' AND MenuID='" + DT1.Rows[i]["MenuID"].ToString().Replace("'", "''") + "'";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                }
                for (int i = 0; i < DT2.Rows.Count; i++)
                {
                    // Rows in DT2 are stored with IsSale '1', matching how GetGoodsInfo sorts them
                    // on the next load.
                    strSql = "UPDATE TBPlaceGoods SET IsSale='1' WHERE PlaceID='" + cmbPlace.SelectedValue.ToString().Replace("'", "''") + "' AND MenuID='" + DT2.Rows[i]["MenuID"].ToString().Replace("'", "''") + "'";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                }
                // Reached only after both loops have finished without an exception.
                ShowMessge(1, "菜品沽清处理成功！");
            }
            catch (Exception et)
            {
                MessageBox.Show(et.Message);
            }
        }
    }
}
