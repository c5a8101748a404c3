/*
 * Edits the list of component items that make up one menu item, the one whose id is passed to the
 * constructor. On load, GetMenuInfo fills gvShow with candidate items and GetGoodsInfo loads the
 * item's current components into dtGoods, which gvSubMenu displays, then totals their cost into
 * lbSumPrice. AddGoods and ReduceGoods change only the in-memory dtGoods and recompute that total.
 * Nothing reaches the database until btnSave_Click replaces every TBMenuGoods row for the item
 * with the rows of dtGoods, and it optionally writes the total as the item's cost.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public partial class SubGoodsS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Shared scratch text that each query method overwrites just before executing it.
        /// </summary>
        string strSql = "";
        /// <summary>
        /// Working copy of the component rows. Its columns (GoodsName, Nums, MPrice, GoodsID) come
        /// from the GetGoodsInfo query, so AddGoods' NewRow depends on that query having run first.
        /// </summary>
        private DataTable dtGoods = new DataTable();
        /// <summary>
        /// Id of the item being edited. GetMenuInfo also uses it to leave the item out of its own
        /// candidate list.
        /// </summary>
        private string id_ = "";

        public SubGoodsS(string id)
        {
            InitializeComponent();
            //语言转换板
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                this.GetLanguage(this);
            }
            id_ = id;
        }

        private void SubGoodsS_Load(object sender, EventArgs e)
        {
            try
            {
                // Both queries read id_, which the constructor has already set.
                GetMenuInfo();//获取商品信息
                GetGoodsInfo();//获取页面信息
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 获取组合信息
        /// </summary>
        private void GetGoodsInfo()
        {
            try
            {
                // LANGUAGE_FLAG is appended to the column name, so flag "1" reads MenuName1. The
                // two correlated subqueries pull each component's name and cost price from
                // TBMenuList by GoodsID.
                strSql = "SELECT (SELECT MenuName" + ParamInfo.LANGUAGE_FLAG
                                + " FROM TBMenuList WHERE MenuID=GoodsID) GoodsName,"
                                + "Nums,(SELECT MPrice FROM TBMenuList WHERE MenuID=GoodsID) MPrice,GoodsID FROM TBMenuGoods WHERE MenuID='" + EscapeSql(id_) + "'";
                dtGoods = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                gvSubMenu.DataSource = dtGoods;

                // The total is rebuilt from zero as the sum of Nums × MPrice, formatted "0.00" at
                // each step. For example, rows (2, 1.50) and (3, 0.40) give 3.00 and then 4.20. An
                // empty MPrice makes Convert.ToDecimal throw, and the catch below shows the
                // message.
                lbSumPrice.Text = "0";
                for (int i = 0; i < dtGoods.Rows.Count; i++)
                {
                    lbSumPrice.Text = Convert.ToDecimal(Convert.ToDecimal(lbSumPrice.Text)
                                + Convert.ToDecimal(dtGoods.Rows[i]["Nums"].ToString())
                                * Convert.ToDecimal(dtGoods.Rows[i]["MPrice"].ToString())).ToString("0.00");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 获取商品信息
        /// </summary>
        private void GetMenuInfo()
        {
            try
            {
                // Candidates must have IsSale=1, IsCompo=0 and useYn=0, and the search text must
                // appear anywhere in MenuID or QueryID. Empty search text turns into LIKE '%%'.
                strSql = "SELECT MenuID MenuID0,MenuName" + ParamInfo.LANGUAGE_FLAG.ToString()
                                + " AS MenuName0,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) AS UnintName0,"
                                + "MPrice MPrice0 FROM TBMenuList WHERE MenuID<>'" + EscapeSql(id_) + "' AND IsSale=1 AND IsCompo=0 AND useYn=0 AND (MenuID  LIKE '%" + EscapeSql(txtSubID.Text)
                                + "%' OR  QueryID LIKE '%" + EscapeSql(txtSubID.Text) + "%') ORDER BY OrderID";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                gvShow.DataSource = dt;
                // With no candidates, Add is disabled. Enter and double-click still reach
                // AddGoods, which returns early when there is no current row.
                if (dt.Rows.Count == 0)
                {
                    btnAdd.Enabled = false;
                }
                else
                {
                    btnAdd.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private static string EscapeSql(string value)
        {
            // Doubles single quotes so the text stays inside the quoted SQL literal. Null becomes
            // empty.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Moves to the quantity box with its text selected, so a typed number replaces the old
        /// one.
        /// </summary>
        private void gvShow_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            txtNum.Focus();
            txtNum.SelectAll();
        }

        private void txtNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the quantity box adds the selected candidate.
            if (e.KeyChar == '\r')
            {
                AddGoods();
            }
        }
        /// <summary>
        /// 加入
        /// </summary>
        private void AddGoods()
        {
            try
            {
                if (gvShow.CurrentRow == null) return;
                // A blank quantity counts as 1.
                if (txtNum.Text.Trim() == "") txtNum.Text = "1";
                // If the item is already a component, the quantities are summed, so 2 plus 3 gives
                // 5. Otherwise a new row copies the name, price and id from the candidate row.
                DataRow[] dr = dtGoods.Select("GoodsID=" + gvShow.CurrentRow.Cells["MenuID0"].Value.ToString());
                if (dr.Length > 0)
                {
                    dr[0]["Nums"] = Convert.ToDecimal(dr[0]["Nums"].ToString()) + Convert.ToDecimal(txtNum.Text);
                }
                else
                {
                    DataRow row = dtGoods.NewRow();
                    row["GoodsName"] = gvShow.CurrentRow.Cells["MenuName0"].Value.ToString();
                    row["Nums"] = txtNum.Text;
                    row["MPrice"] = gvShow.CurrentRow.Cells["MPrice0"].Value.ToString();
                    row["GoodsID"] = gvShow.CurrentRow.Cells["MenuID0"].Value.ToString();
                    dtGoods.Rows.Add(row);
                }
                // Rebinds the grid and recomputes the total with the same sum used by
                // GetGoodsInfo.
                gvSubMenu.DataSource = dtGoods;
                lbSumPrice.Text = "0";
                for (int i = 0; i < dtGoods.Rows.Count; i++)
                {
                    lbSumPrice.Text = Convert.ToDecimal(Convert.ToDecimal(lbSumPrice.Text)
                                + Convert.ToDecimal(dtGoods.Rows[i]["Nums"].ToString())
                                * Convert.ToDecimal(dtGoods.Rows[i]["MPrice"].ToString())).ToString("0.00");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        private void txtNum_KeyDown(object sender, KeyEventArgs e)
        {
            // Up and Down arrows hand focus back to the candidate list.
            if (e.KeyValue == 38 || e.KeyValue == 40)
            {
                gvShow.Focus();
            }
        }

        private void gvShow_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Typing while the candidate list has focus jumps to the quantity box.
            txtNum.Focus();
            txtNum.SelectAll();
        }

        private void txtSubID_TextChanged(object sender, EventArgs e)
        {
            // The candidate list is queried again on every change to the search text.
            GetMenuInfo();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddGoods();
        }

        private void gvShow_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            AddGoods();
        }
        /// <summary>
        /// 减少
        /// </summary>
        private void ReduceGoods()
        {
            try
            {
                if (gvSubMenu.CurrentRow == null) return;
                // Removes the whole component row rather than lowering its quantity.
                DataRow[] dr = dtGoods.Select("GoodsID=" + gvSubMenu.CurrentRow.Cells["GoodsID"].Value.ToString());
                if (dr.Length > 0)
                {
                    dtGoods.Rows.Remove(dr[0]);
                }
                gvSubMenu.DataSource = dtGoods;
                lbSumPrice.Text = "0";
                for (int i = 0; i < dtGoods.Rows.Count; i++)
                {
                    lbSumPrice.Text = Convert.ToDecimal(Convert.ToDecimal(lbSumPrice.Text)
                                + Convert.ToDecimal(dtGoods.Rows[i]["Nums"].ToString())
                                * Convert.ToDecimal(dtGoods.Rows[i]["MPrice"].ToString())).ToString("0.00");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            ReduceGoods();
        }

        private void gvSubMenu_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            ReduceGoods();
        }

        private void txtSubID_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 38 || e.KeyValue == 40)
            {
                gvShow.Focus();
            }
        }

        /// <summary>
        /// Save replaces the stored list instead of merging with it: it deletes the item's rows,
        /// then inserts one parameterized row per entry in dtGoods.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // When checked, the displayed total text is written as both CPrice and MPrice of
                // the edited item.
                if (chkCPrice.Checked)
                {
                    strSql = "UPDATE TBMenuList SET CPrice=" + lbSumPrice.Text + ",MPrice=" + lbSumPrice.Text + " WHERE MenuID='" + EscapeSql(id_) + "'";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                }
                strSql = "DELETE FROM TBMenuGoods WHERE MenuID='" + EscapeSql(id_) + "'";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                SQLiteParameter[] parms = new SQLiteParameter[3];
                for (int i = 0; i < dtGoods.Rows.Count; i++)
                {
                    parms = new SQLiteParameter[3];
                    parms[0] = new SQLiteParameter("@MenuID", id_);
                    parms[1] = new SQLiteParameter("@GoodsID", dtGoods.Rows[i]["GoodsID"].ToString());
                    parms[2] = new SQLiteParameter("@Nums", dtGoods.Rows[i]["Nums"].ToString());
                    strSql = "INSERT INTO TBMenuGoods (MenuID,GoodsID,Nums)VALUES(@MenuID,@GoodsID,@Nums)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parms);
                }
                // Shown only after every insert has succeeded. Any exception goes to the catch
                // below instead.
                ShowMessge(6, "商品成本信息保存成功！");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


    }
}
