/*
 * Records purchase returns: goods listed in gvGoods0 for the chosen depot move into gvGoods1 with
 * a return price and quantity, and saving writes a TBManifest header and TBManifestList lines
 * while lowering stock. A new return gets an id made of "TH", the date as yyyyMMdd and a
 * three-digit counter; a passed-in id loads that return for editing instead. Editing compares grid
 * rows with stored lines, shifts stock by each quantity change and restores stock for dropped
 * lines. Stock for depot "00" lives in TBMenuList, other depots in TBPlaceGoods, and only IsSale
 * goods are stock-checked or adjusted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using System.Data;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.StockInfo
{
    public partial class ReturnsS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Scratch buffer for every SQL statement this form builds; each method overwrites it
        /// before running a query, so its value between calls means nothing.
        /// </summary>
        string sql = "";
        #region 初始化数据


        /// <summary>
        /// 单号
        /// </summary>
        private string id_ = "";
        /// <summary>
        /// Set to 1 only while ReturnsS_Load runs. While it is 1, cmbOutDepot_SelectedIndexChanged,
        /// gvGoods1_CellValueChanged and gvGoods1_CellValidating do nothing, so binding the combo
        /// boxes and filling edit rows during load does not clear gvGoods1 or recompute totals.
        /// </summary>
        private int flag = 0;
        /// <summary>
        /// 采购退货管理初始化
        /// </summary>
        /// <param name="id">单号</param>
        public ReturnsS(string id)
        {
            // Controls must exist before GetLanguage walks them and before id_ is used at load.
            InitializeComponent();
            // Any other LANGUAGE_FLAG value leaves the texts set in InitializeComponent; the same
            // flag text is also appended to name columns in the queries below.
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
            // An empty id means a new return and a non-empty id means editing that manifest;
            // callers pass an empty string rather than null, because id_.Trim() is called at load
            // and at save.
            id_ = id;
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string SqlText(string value)
        {
            // Doubling each quote lets a value sit inside a '...' literal, for example a'b becomes
            // a''b. The same rule holds for DataTable.Select filter strings, which is why
            // btnSave_Click also uses it there. A null value throws here.
            return value.Replace("'", "''");
        }

        #endregion

        #region 窗体加载

        /// <summary>
        /// 窗体加载
        /// </summary>
        private void ReturnsS_Load(object sender, EventArgs e)
        {
            try
            {
                // The order matters. GetPlaceInfo binds both combo boxes before CreateManifestID
                // sets their SelectedValue for an existing return, and before GetGoodsInfo reads
                // cmbOutDepot.SelectedValue. CreateManifestID runs before GetGoodsInfo because it
                // fills gvGoods1, whose GoodsID values are then left out of gvGoods0.
                flag = 1;
                //默认数据
                DefultControl();
                ////初始化地点
                GetPlaceInfo();
                ////设定货单编号
                CreateManifestID();
                ////绑定商品信息表
                GetGoodsInfo();
                flag = 0;
            }
            catch (System.Exception ex)
            {
                // The helper methods rethrow their errors, so a failure in any load step ends up
                // in this one message box.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 默认数据
        /// </summary>
        private void DefultControl()
        {
            // Resets every input to its starting value: quantity 1, price and both money fields 0,
            // and empty remark and search text. CreateManifestID then fills in the manifest id.
            txtManifestID.Text = "";
            txtAmount.Text = "1";
            txtSPrice.Text = "0";
            txtRemark.Text = "";
            txtQueryID.Text = "";
            txtReceivables.Text = "0";
            txtReceiving.Text = "0";
        }

        /// <summary>
        /// 设定货单编号
        /// </summary>
        private void CreateManifestID()
        {
            try
            {
                // New return: the next free number for today is computed from the database, and
                // the depot may be chosen freely.
                if (id_.Trim() == "")
                {
                    // Looks for the highest id whose first 10 characters are "TH" plus today's
                    // yyyyMMdd. MAX on text gives the right answer here only because the counter
                    // after the prefix is always written with three digits.
                    sql = "SELECT MAX(ManifestID) FROM TBManifest WHERE SUBSTR(ManifestID,1,10)='TH" + System.DateTime.Now.ToString("yyyyMMdd") + "'";
                    string maxId = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                    // An empty result means no return has been saved today yet, so numbering
                    // starts at 001.
                    if (maxId.Trim() == "")
                    {
                        txtManifestID.Text = "TH" + System.DateTime.Now.ToString("yyyyMMdd") + "001";
                    }
                    else
                    {
                        // Substring(10) is the counter after the 10-character prefix. For example,
                        // a stored maximum ending in "007" gives 7 + 1 = 8, which is formatted as
                        // "008".
                        txtManifestID.Text = "TH" + System.DateTime.Now.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(maxId.Substring(10)) + 1).ToString("000");
                    }
                    // btnSave_Click adjusts stock at whatever depot is selected, so changing it is
                    // allowed only before anything has been saved.
                    cmbOutDepot.Enabled = true;
                }
                else
                {
                    txtManifestID.Text = id_;
                    // Fills the header fields from the stored return. Setting SelectedValue works
                    // only because GetPlaceInfo has already bound the combo boxes to their ID
                    // columns.
                    sql = "SELECT SupplierID,Receivables,Receiving,OutDepot,Remark FROM TBManifest WHERE ManifestID='" + SqlText(id_) + "'";
                    System.Data.DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dt.Rows.Count > 0)
                    {
                        cmbSupplier.SelectedValue = dt.Rows[0]["SupplierID"].ToString();
                        txtReceivables.Text = dt.Rows[0]["Receivables"].ToString();
                        txtReceiving.Text = dt.Rows[0]["Receiving"].ToString();
                        cmbOutDepot.SelectedValue = dt.Rows[0]["OutDepot"].ToString();
                        txtRemark.Text = dt.Rows[0]["Remark"].ToString();
                    }
                    // Stored lines are copied into gvGoods1. The stored SPrice goes into the
                    // CPrice0 column, so for an existing return that column shows the saved return
                    // price, not the current cost price.
                    gvGoods1.Rows.Clear();
                    // The goods name comes from a subquery on TBMenuList, read from the column
                    // MenuName followed by LANGUAGE_FLAG's text.
                    sql = "SELECT MenuID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBManifestList.MenuID) MenuName,SPrice,Amount,Price FROM TBManifestList WHERE ManifestID='" + SqlText(id_) + "'";

                    dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    int iRow = 0;
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        iRow = gvGoods1.Rows.Add();
                        gvGoods1.Rows[iRow].Cells["GoodsName"].Value = dt.Rows[i]["MenuName"].ToString();
                        gvGoods1.Rows[iRow].Cells["CPrice0"].Value = dt.Rows[i]["SPrice"].ToString();
                        gvGoods1.Rows[iRow].Cells["Amount"].Value = dt.Rows[i]["Amount"].ToString();
                        gvGoods1.Rows[iRow].Cells["Price"].Value = dt.Rows[i]["Price"].ToString();
                        gvGoods1.Rows[iRow].Cells["GoodsID"].Value = dt.Rows[i]["MenuID"].ToString();
                    }
                    // Delete is enabled only when at least one stored line was loaded.
                    if (dt.Rows.Count > 0)
                    {
                        btnDel.Enabled = true;
                    }
                    else
                    {
                        btnDel.Enabled = false;
                    }
                    // Stored lines already moved stock at their recorded OutDepot. Save uses the
                    // selected depot for every stock update, so the depot is locked while editing.
                    cmbOutDepot.Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 初始化地点
        /// </summary>
        private void GetPlaceInfo()
        {
            try
            {
                // The language-specific name column is aliased back to PlaceName so DisplayMember
                // does not depend on LANGUAGE_FLAG.
                sql = "SELECT PlaceID,PlaceName" + ParamInfo.LANGUAGE_FLAG + " PlaceName FROM TBPlace WHERE IsStock=1";
                System.Data.DataTable dtm = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // An extra row with id "00" and the label 总仓库 is put first. That id is what every
                // other method tests to choose TBMenuList stock over TBPlaceGoods stock. dr[0] and
                // dr[1] match the PlaceID, PlaceName order of the SELECT.
                System.Data.DataRow dr = dtm.NewRow();
                dr[0] = "00";
                dr[1] = "总仓库";
                dtm.Rows.InsertAt(dr, 0);
                cmbOutDepot.DataSource = dtm;
                cmbOutDepot.DisplayMember = "PlaceName";
                cmbOutDepot.ValueMember = "PlaceID";

                // Suppliers get no extra row, so an empty TBSupplier leaves the combo box empty,
                // and btnSave_Click checks for that.
                sql = "SELECT SupplierID,SupplierName" + ParamInfo.LANGUAGE_FLAG + " SupplierName FROM TBSupplier";
                cmbSupplier.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql);
                cmbSupplier.DisplayMember = "SupplierName";
                cmbSupplier.ValueMember = "SupplierID";
                
                
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 绑定商品信息表
        /// </summary>
        private void GetGoodsInfo()
        {
            try
            {
                // Every reload resets the quantity to 1.
                txtAmount.Text = "1";
                // With no depots there is nothing to query, so the bound table is emptied in place
                // and the method returns early.
                if (cmbOutDepot.Items.Count == 0)
                {
                    if (gvGoods0.DataSource != null)
                    {
                        System.Data.DataTable dt = (System.Data.DataTable)gvGoods0.DataSource;
                        dt.Rows.Clear();
                    }
                    return;
                }
                // The search text is matched with LIKE against both MenuID and QueryID, so '%' and
                // '_' typed by the user act as wildcards. Empty text gives '%%', which matches
                // every row.
                string queryID = txtQueryID.Text.Replace("'", "''");
                if (cmbOutDepot.SelectedValue.ToString() == "00")
                {
                    // For depot "00", goods come straight from TBMenuList: items flagged IsStock
                    // '1' that either have stock above zero or have an empty PlaceID.
                    sql = "SELECT MenuID,MenuName" + ParamInfo.LANGUAGE_FLAG + "  MenuName,CPrice,Stock FROM TBMenuList WHERE (Stock>0 OR PlaceID='') AND IsStock='1' AND (MenuID LIKE '%" + queryID + "%' OR QueryID LIKE '%" + queryID + "%')";
                }
                else
                {
                    // For any other depot, the rows are TBPlaceGoods entries for that PlaceID with
                    // stock above zero. Name and CPrice are looked up from TBMenuList, and the
                    // next line applies the IsStock and search filters through MenuID IN.
                    sql = "SELECT MenuID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID) MenuName,(SELECT CPrice FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID) CPrice,Stock FROM TBPlaceGoods WHERE  Stock>0 AND PlaceID='" + SqlText(cmbOutDepot.SelectedValue.ToString()) + "' ";
                    sql += " AND MenuID IN (SELECT MenuID FROM  TBMenuList WHERE IsStock='1' AND (MenuID LIKE '%" + queryID + "%' OR QueryID LIKE '%" + queryID + "%'))";
                }
                // Goods already in gvGoods1 are left out. For rows A and B this builds " AND NOT
                // (MenuID ='A' OR MenuID ='B' OR ", and the Substring drops the last three
                // characters "OR " before the ")" is added. Each GoodsID cell must hold a value.
                if (gvGoods1.Rows.Count > 0)
                {
                    sql += " AND NOT (";
                    for (int i = 0; i < gvGoods1.Rows.Count; i++)
                    {
                        sql += "MenuID ='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "' OR ";
                    }
                    sql = sql.Substring(0, sql.Length - 3) + ")";
                }

                System.Data.DataTable dtSource = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // For any depot other than "00", TBMenuList goods with an empty PlaceID are added
                // as well, with no stock limit. Both queries alias their columns to MenuID,
                // MenuName, CPrice and Stock so Merge lines them up.
                if (cmbOutDepot.SelectedValue.ToString() != "00")
                {
                    sql = "SELECT MenuID,MenuName" + ParamInfo.LANGUAGE_FLAG + "  MenuName,CPrice,Stock FROM TBMenuList WHERE IsStock='1' AND (MenuID LIKE '%" + queryID + "%' OR QueryID LIKE '%" + queryID + "%') AND PlaceID='' ";
                    if (gvGoods1.Rows.Count > 0)
                    {
                        sql += " AND NOT (";
                        for (int i = 0; i < gvGoods1.Rows.Count; i++)
                        {
                            sql += "MenuID ='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "' OR ";
                        }
                        sql = sql.Substring(0, sql.Length - 3) + ")";
                    }
                    dtSource.Merge(SqlHelper.ExecuteTables(CommandType.Text, sql));
                }

                // Rebinding replaces the whole list, which also brings back any row btnAdd_Click
                // had deleted from the previous table.
                gvGoods0.DataSource = dtSource;

                // The first row is preselected and its CPrice becomes the default return price; an
                // empty list sets the price to 0 and disables Add.
                if (gvGoods0.Rows.Count > 0)
                {
                    gvGoods0.Rows[0].Selected = true;
                    txtSPrice.Text = gvGoods0.Rows[0].Cells["CPrice"].Value.ToString();
                    btnAdd.Enabled = true;
                }
                else
                {
                    txtSPrice.Text = "0";
                    btnAdd.Enabled = false;
                }

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region 事件区域

        #region cmbOutDepot 初始化商品信息

        /// <summary>
        /// 初始化商品信息
        /// </summary>
        private void cmbOutDepot_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only changes made by the user (flag 0) get here. Chosen lines, totals and search
                // text are cleared because their stock and availability were read for the previous
                // depot.
                if (flag == 0)
                {
                    gvGoods1.Rows.Clear();
                    txtAmount.Text = "1";
                    txtSPrice.Text = "0";
                    // Clearing a non-empty search box fires txtQueryID_TextChanged, which already
                    // reloads. The explicit GetGoodsInfo call below still covers the case where
                    // the box was already empty.
                    txtQueryID.Text = "";
                    txtReceivables.Text = "0";
                    txtReceiving.Text = "0";
                    GetGoodsInfo();
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region gvGoods0 选择改变 改变单价

        /// <summary>
        /// 选择改变 改变单价
        /// </summary>
        private void gvGoods0_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Clicks on headers or an empty grid leave no current row, so nothing is copied.
                if (gvGoods0.CurrentRow == null)
                {
                    return;
                }
                // The clicked goods' cost price becomes the default return price, which the user
                // may overwrite before pressing Add.
                txtSPrice.Text = gvGoods0.CurrentRow.Cells["CPrice"].Value.ToString();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #endregion

        #region 按钮区域

        #region 添加退货商品

        /// <summary>
        /// 添加退货商品
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Rejects an empty entry, the exact text "0" and negative amounts. Text that is
                // not a number makes Convert.ToDecimal throw, which ends in the error box.
                if (txtAmount.Text == "" || txtAmount.Text == "0" || Convert.ToDecimal(txtAmount.Text) < 0)
                {
                    ShowMessge(61, "请正确输入退货数量！");
                    txtAmount.Focus();
                    return;
                }

                // Only an empty entry or the exact text "0" counts as missing; the NumTextBox
                // control limits what can be typed.
                if (txtSPrice.Text == "" || txtSPrice.Text == "0")
                {
                    ShowMessge(65, "请输入退货商品单价！");
                    txtSPrice.Focus();
                    return;
                }

                // Both branches run the same check. Only goods with IsSale true are limited to the
                // Stock shown in the selected gvGoods0 row: with Stock 5, a quantity of 6 is
                // refused and a quantity of 5 passes.
                if (cmbOutDepot.SelectedValue.ToString() == "00")
                {
                    sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods0.CurrentRow.Cells["MenuID"].Value.ToString()) + "'";
                    bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                    if (isSale)
                    {
                        if (Convert.ToDecimal(txtAmount.Text) > Convert.ToDecimal(gvGoods0.CurrentRow.Cells["Stock"].Value.ToString()))
                        {
                            ShowMessge(61, "退货数量不能大于现库存数量！");
                            txtAmount.Focus();
                            return;
                        }
                    }
                }
                else
                {
                    sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods0.CurrentRow.Cells["MenuID"].Value.ToString()) + "'";
                    bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                    if (isSale)
                    {
                        if (Convert.ToDecimal(txtAmount.Text) > Convert.ToDecimal(gvGoods0.CurrentRow.Cells["Stock"].Value.ToString()))
                        {
                            ShowMessge(61, "退货数量不能大于现库存数量！");
                            txtAmount.Focus();
                            return;
                        }
                    }
                }

                // The new line copies the goods name and id from gvGoods0 and the price and
                // quantity from the text boxes.
                int iRow = gvGoods1.Rows.Add();
                gvGoods1.Rows[iRow].Cells["GoodsName"].Value = gvGoods0.CurrentRow.Cells["MenuName"].Value.ToString();
                gvGoods1.Rows[iRow].Cells["CPrice0"].Value = txtSPrice.Text;
                gvGoods1.Rows[iRow].Cells["Amount"].Value = txtAmount.Text;
                // The line amount is price times quantity rounded to one decimal, for example 2.34
                // × 3 = 7.02, shown as "7.0".
                gvGoods1.Rows[iRow].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(txtSPrice.Text) * Convert.ToDecimal(txtAmount.Text)).ToString("0.0");
                gvGoods1.Rows[iRow].Cells["GoodsID"].Value = gvGoods0.CurrentRow.Cells["MenuID"].Value.ToString();
                // The item leaves the bound source list, so the same goods cannot be added twice.
                ((DataRowView)gvGoods0.CurrentRow.DataBoundItem).Delete();

                //处理按钮状态
                if (gvGoods0.Rows.Count == 0)
                {
                    // If gvGoods0 is now empty there is nothing left to add.
                    btnAdd.Enabled = false;
                }
                else
                {
                    // The current cell moves to row 0 because btnAdd_Click and
                    // gvGoods0_CellMouseClick read CurrentRow, and the price box is refreshed to
                    // match that row.
                    gvGoods0.CurrentCell = gvGoods0.Rows[0].Cells[0];
                    txtSPrice.Text = gvGoods0.Rows[0].Cells["CPrice"].Value.ToString();
                }
                btnDel.Enabled = true;
                // Receivables is the sum of the already rounded Price cells, for example "37.5" +
                // "7.0" gives "44.5".
                decimal cost = 0;
                for (int i = 0; i < gvGoods1.Rows.Count; i++)
                {
                    cost += Convert.ToDecimal(gvGoods1.Rows[i].Cells["Price"].Value);
                }
                txtReceivables.Text = cost.ToString("0.0");
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 删除退货商品

        /// <summary>
        /// 删除退货商品
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Without a selected line, Delete does nothing.
                if (gvGoods1.CurrentRow == null)
                {
                    return;
                }

                // Removing the line and then requerying puts the goods back in gvGoods0, because
                // the exclusion list is rebuilt from the remaining rows. GetGoodsInfo also resets
                // quantity and price. For an existing return, the stored line is deleted and its
                // stock restored only on save.
                gvGoods1.Rows.Remove(gvGoods1.CurrentRow);
                GetGoodsInfo();

                //处理按钮状态
                if (gvGoods0.Rows.Count > 0)
                {
                    btnAdd.Enabled = true;
                }
                // With no lines left, receivables goes to 0 and Delete is disabled; otherwise the
                // total is summed again the same way Add does.
                if (gvGoods1.Rows.Count == 0)
                {
                    txtReceivables.Text = "0";
                    btnDel.Enabled = false;
                }
                else
                {
                    decimal cost = 0;
                    for (int i = 0; i < gvGoods1.Rows.Count; i++)
                    {
                        cost += Convert.ToDecimal(gvGoods1.Rows[i].Cells["Price"].Value);
                    }
                    txtReceivables.Text = cost.ToString("0.0");
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        #endregion

        #region 保存退货单

        /// <summary>
        /// 保存退货单
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The checks run before anything is written, so an incomplete return leaves the
                // database untouched.
                if (cmbSupplier.Items.Count == 0)
                {
                    ShowMessge(66, "请选择供货商信息！");
                    return;
                }
                if (cmbOutDepot.Items.Count == 0)
                {
                    ShowMessge(63, "请选择退货仓库信息！");
                    return;
                }
                if (gvGoods1.Rows.Count == 0)
                {
                    ShowMessge(64, "请设定要进行退货的商品信息！");
                    return;
                }
                // An empty id_ means the return was never saved, so header and lines are inserted.
                // Otherwise the stored return is updated in the else branch.
                if (id_.Trim() == "")
                {
                    // Payables and Paid are fixed at 0 and InDepot at "00". OutDepot is the
                    // selected depot, and InDate is local time in yyyy-MM-dd HH:mm:ss.
                    SQLiteParameter[] para ={ 
                                               new SQLiteParameter("@ManifestID",txtManifestID.Text),
                                               new SQLiteParameter("@SupplierID",cmbSupplier.SelectedValue.ToString()),
                                               new SQLiteParameter("@Receivables",txtReceivables.Text),
                                               new SQLiteParameter("@Receiving",txtReceiving.Text),
                                               new SQLiteParameter("@Payables","0"),
                                               new SQLiteParameter("@Paid","0"),
                                               new SQLiteParameter("@InDepot","00"),
                                               new SQLiteParameter("@OutDepot",cmbOutDepot.SelectedValue.ToString()),
                                               new SQLiteParameter("@Remark",txtRemark.Text),
                                               new SQLiteParameter("@InUser",ParamInfo.USER_ID),
                                               new SQLiteParameter("@InDate",System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};
                    sql = "INSERT INTO TBManifest(ManifestID,SupplierID,Receivables,Receiving,Payables,Paid,InDepot,OutDepot,Remark,InUser,InDate)VALUES(@ManifestID,@SupplierID,@Receivables,@Receiving,@Payables,@Paid,@InDepot,@OutDepot,@Remark,@InUser,@InDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql,para);

                    // One TBManifestList row is inserted per grid line. Its Price is recomputed
                    // here without rounding, so 2.34 × 3 is stored as 7.02 while the grid showed
                    // "7.0".
                    for (int i = 0; i < gvGoods1.Rows.Count; i++)
                    {
                        SQLiteParameter[] paraList ={
                                                       new SQLiteParameter("@ManifestID",txtManifestID.Text),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                       new SQLiteParameter("@SPrice",gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                       new SQLiteParameter("@Amount",gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                       new SQLiteParameter("@Price",Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString())*Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString())),
                                                       new SQLiteParameter("@InUser",ParamInfo.USER_ID),
                                                       new SQLiteParameter("@InDate",System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};
                        sql = "INSERT INTO TBManifestList (ManifestID,MenuID,SPrice,Amount,Price,InUser,InDate)VALUES(@ManifestID,@MenuID,@SPrice,@Amount,@Price,@InUser,@InDate)";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql,paraList);

                        // Stock goes down by the returned quantity: in TBMenuList for depot "00",
                        // otherwise in the TBPlaceGoods row for that MenuID and PlaceID. Stock 10
                        // with quantity 3 becomes 7. Goods whose IsSale is false keep their stock.
                        if (cmbOutDepot.SelectedValue.ToString() == "00")
                        {
                            sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                            bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                            if (isSale)
                            {
                                SQLiteParameter[] paraStock ={
                                                       new SQLiteParameter("@Amount",gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                sql = "UPDATE TBMenuList SET Stock=Stock-@Amount WHERE MenuID=@MenuID";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraStock);
                            }
                        }
                        else
                        {
                            sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                            bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                            if (isSale)
                            {
                                SQLiteParameter[] paraStock ={
                                                       new SQLiteParameter("@Amount",gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                       new SQLiteParameter("@PlaceID",cmbOutDepot.SelectedValue.ToString())};
                                sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraStock);
                            }
                        }
                    }
                    // The form stays open for another new return, so the counter moves forward
                    // locally: an id ending in "004" becomes "...005". The first 10 characters are
                    // kept as they were.
                    txtManifestID.Text = txtManifestID.Text.Substring(0, 10) + Convert.ToInt32(Convert.ToInt32(txtManifestID.Text.Substring(10, 3)) + 1).ToString("000");
                    // Clearing the lines and reloading gvGoods0 shows the stock lowered by this
                    // save. id_ stays empty, so the next save inserts again.
                    gvGoods1.Rows.Clear();
                    txtAmount.Text = "1";
                    txtSPrice.Text = "0";
                    txtReceiving.Text = "0";
                    txtReceivables.Text = "0";
                    txtRemark.Text = "";
                    GetGoodsInfo();
                }
                else
                {
                    // The header is rewritten with the current form values, and InUser and InDate
                    // are set to the current user and time.
                    SQLiteParameter[] para ={ 
                                               new SQLiteParameter("@ManifestID",txtManifestID.Text),
                                               new SQLiteParameter("@SupplierID",cmbSupplier.SelectedValue.ToString()),
                                               new SQLiteParameter("@Receivables",txtReceivables.Text),
                                               new SQLiteParameter("@Receiving",txtReceiving.Text),
                                               new SQLiteParameter("@Payables","0"),
                                               new SQLiteParameter("@Paid","0"),
                                               new SQLiteParameter("@InDepot","00"),
                                               new SQLiteParameter("@OutDepot",cmbOutDepot.SelectedValue.ToString()),
                                               new SQLiteParameter("@Remark",txtRemark.Text),
                                               new SQLiteParameter("@InUser",ParamInfo.USER_ID),
                                               new SQLiteParameter("@InDate",System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};
                    sql = "UPDATE TBManifest SET SupplierID=@SupplierID,Receivables=@Receivables,Receiving=@Receiving,Payables=@Payables,Paid=@Paid,InDepot=@InDepot,OutDepot=@OutDepot,Remark=@Remark,InUser=@InUser,InDate=@InDate WHERE ManifestID=@ManifestID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, para);

                    // dtList holds the stored lines. Each grid row that matches one removes it, so
                    // after the loop dtList holds only the lines the user deleted.
                    sql = "SELECT * FROM TBManifestList WHERE ManifestID='" + SqlText(txtManifestID.Text) + "'";
                    System.Data.DataTable dtList = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    for (int i = 0; i < gvGoods1.Rows.Count; i++)
                    {
                        // Grid rows are matched to stored lines by MenuID alone, using a DataTable
                        // filter.
                        DataRow[] rows = dtList.Select("MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'");
                        if (rows.Length > 0)
                        {
                            // A line whose SPrice and Amount match, and whose stored Price equals
                            // their unrounded product, needs no write.
                            if (Convert.ToDecimal(rows[0]["SPrice"].ToString()) == Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()) && Convert.ToDecimal(rows[0]["Amount"].ToString()) == Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()) && Convert.ToDecimal(rows[0]["Price"].ToString()) == Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()) * Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()))
                            {

                            }
                            else
                            {
                                SQLiteParameter[] paraList ={
                                                       new SQLiteParameter("@ManifestID",txtManifestID.Text),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                       new SQLiteParameter("@SPrice",gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                       new SQLiteParameter("@Amount",gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                       new SQLiteParameter("@Price",Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString())*Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString())),
                                                       new SQLiteParameter("@InUser",ParamInfo.USER_ID),
                                                       new SQLiteParameter("@InDate",System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};
                                // Only SPrice, Amount and Price are updated; the line keeps its
                                // original InUser and InDate.
                                sql = "UPDATE TBManifestList SET SPrice=@SPrice,Amount=@Amount,Price=@Price WHERE  ManifestID=@ManifestID AND MenuID=@MenuID";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraList);
                                // Stock moves by the quantity change only. Old 3 and new 5 gives
                                // 2, so stock 10 becomes 8; old 5 and new 3 gives −2, so stock 10
                                // becomes 12.
                                decimal changeAmount = Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()) - Convert.ToDecimal(rows[0]["Amount"].ToString());
                                if (cmbOutDepot.SelectedValue.ToString() == "00")
                                {
                                    sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                    bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                    if (isSale)
                                    {
                                        SQLiteParameter[] paraStock ={
                                                       new SQLiteParameter("@Amount",changeAmount),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                        sql = "UPDATE TBMenuList SET Stock=Stock-@Amount WHERE MenuID=@MenuID";
                                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraStock);
                                    }
                                }
                                else
                                {
                                    sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                    bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                    if (isSale)
                                    {
                                        SQLiteParameter[] paraStock ={
                                                       new SQLiteParameter("@Amount",changeAmount),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                       new SQLiteParameter("@PlaceID",cmbOutDepot.SelectedValue.ToString())};
                                        sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraStock);
                                    }
                                }
                            }
                            // The matched line is removed so the delete loop below leaves it
                            // alone.
                            dtList.Rows.Remove(rows[0]);
                        }
                        else
                        {
                            // Goods added while editing are handled like a new return: inserted,
                            // then their full quantity is taken off stock.
                            SQLiteParameter[] paraList ={
                                                       new SQLiteParameter("@ManifestID",txtManifestID.Text),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                       new SQLiteParameter("@SPrice",gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                       new SQLiteParameter("@Amount",gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                       new SQLiteParameter("@Price",Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString())*Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString())),
                                                       new SQLiteParameter("@InUser",ParamInfo.USER_ID),
                                                       new SQLiteParameter("@InDate",System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};
                            sql = "INSERT INTO TBManifestList (ManifestID,MenuID,SPrice,Amount,Price,InUser,InDate)VALUES(@ManifestID,@MenuID,@SPrice,@Amount,@Price,@InUser,@InDate)";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraList);
                            if (cmbOutDepot.SelectedValue.ToString() == "00")
                            {
                                sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                if (isSale)
                                {
                                    SQLiteParameter[] paraStock ={
                                                       new SQLiteParameter("@Amount",gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                    sql = "UPDATE TBMenuList SET Stock=Stock-@Amount WHERE MenuID=@MenuID";
                                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraStock);
                                }
                            }
                            else
                            {
                                sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                if (isSale)
                                {
                                    SQLiteParameter[] paraStock ={
                                                       new SQLiteParameter("@Amount",gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                       new SQLiteParameter("@MenuID",gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                       new SQLiteParameter("@PlaceID",cmbOutDepot.SelectedValue.ToString())};
                                    sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraStock);
                                }
                            }
                        }
                    }
                    // Stored lines with no grid row are deleted and their quantity added back, for
                    // example stored 4 turns stock 6 into 10. The depot used is the one loaded
                    // with the return, since the combo box is locked while editing.
                    for (int i = 0; i < dtList.Rows.Count; i++)
                    {
                        SQLiteParameter[] paraDel ={
                                                       new SQLiteParameter("@ManifestID",dtList.Rows[i]["ManifestID"].ToString()),
                                                       new SQLiteParameter("@MenuID",dtList.Rows[i]["MenuID"].ToString())};
                        sql = "DELETE FROM TBManifestList WHERE ManifestID=@ManifestID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraDel);
                        if (cmbOutDepot.SelectedValue.ToString() == "00")
                        {
                            sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(dtList.Rows[i]["MenuID"].ToString()) + "'";
                            bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                            if (isSale)
                            {
                                SQLiteParameter[] paraStock ={
                                                       new SQLiteParameter("@Amount",dtList.Rows[i]["Amount"]),
                                                       new SQLiteParameter("@MenuID",dtList.Rows[i]["MenuID"].ToString())};
                                sql = "UPDATE TBMenuList SET Stock=Stock+@Amount WHERE MenuID=@MenuID";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraStock);
                            }
                        }
                        else
                        {
                            sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(dtList.Rows[i]["MenuID"].ToString()) + "'";
                            bool isSale = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                            if (isSale)
                            {
                                SQLiteParameter[] paraStock ={
                                                       new SQLiteParameter("@Amount",dtList.Rows[i]["Amount"]),
                                                       new SQLiteParameter("@MenuID",dtList.Rows[i]["MenuID"].ToString()),
                                                       new SQLiteParameter("@PlaceID",cmbOutDepot.SelectedValue.ToString())};
                                sql = "UPDATE TBPlaceGoods SET Stock=Stock+@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paraStock);
                            }
                        }
                    }
                }
                // Both branches end with the same message. An edited return stays on screen with
                // its saved values.
                ShowMessge(6, "采购退货信息保存成功！");
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Every keystroke in the search box requeries gvGoods0, keeping the exclusion of goods
        /// already in gvGoods1.
        /// </summary>
        private void txtQueryID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                GetGoodsInfo();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Recomputes a line amount and the receivables total when its price or quantity cell
        /// changes.
        /// </summary>
        private void gvGoods1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Changes during load, and events for header positions (negative indices), are
                // ignored.
                if (flag != 0 || e.RowIndex < 0 || e.ColumnIndex < 0)
                {
                    return;
                }
                string colName = gvGoods1.Columns[e.ColumnIndex].Name;
                if (colName != "CPrice0" && colName != "Amount")
                {
                    return;
                }
                DataGridViewRow row = gvGoods1.Rows[e.RowIndex];
                // Convert.ToDecimal turns an empty cell into 0, so a row still missing its price
                // or quantity gets amount "0.0" rather than an error.
                row.Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(row.Cells["CPrice0"].Value) * Convert.ToDecimal(row.Cells["Amount"].Value)).ToString("0.0");
                decimal cost = 0;
                for (int i = 0; i < gvGoods1.Rows.Count; i++)
                {
                    cost += Convert.ToDecimal(gvGoods1.Rows[i].Cells["Price"].Value);
                }
                txtReceivables.Text = cost.ToString("0.0");
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Checks price and quantity cells before an edit is committed, but only when the form is
        /// not loading. Cancelling keeps the user in the cell until the value is valid.
        /// </summary>
        private void gvGoods1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            //进行验证
            if (flag == 0)
            {
                //取消错误
                gvGoods1.Rows[e.RowIndex].ErrorText = "";

                // tmp only receives the parsed number for the range checks.
                decimal tmp;

                // A price may be 0 here, although btnAdd_Click refuses a zero price when a line is
                // first added.
                if (gvGoods1.Columns[e.ColumnIndex].Name=="CPrice0")
                {
                    //验证是否为非负数
                    if (!decimal.TryParse(e.FormattedValue.ToString(), out tmp) || tmp < 0)
                    {
                        // Setting Cancel keeps the edit open in the cell, and the row error text
                        // shows the reason.
                        e.Cancel = true;
                        gvGoods1.Rows[e.RowIndex].ErrorText = "价格不能小于0！";
                    }
                }
                else if (gvGoods1.Columns[e.ColumnIndex].Name == "Amount")
                {
                    //验证是否大于0
                    if (!decimal.TryParse(e.FormattedValue.ToString(), out tmp) || tmp <= 0)
                    {
                        // A quantity must parse and be above zero, so "0", "-1" and non-numeric
                        // text are all refused.
                        e.Cancel = true;
                        gvGoods1.Rows[e.RowIndex].ErrorText = "数量必须要大于0！";
                    }
                }
                
            } 
        }

    }
}
