/*
 * Runs the purchase receiving screen: gvGoods0 lists the goods that can be received into the
 * chosen depot, and the user moves them into gvGoods1 with a unit price and quantity.
 * btnSave_Click then writes a TBManifest header plus one TBManifestList line per picked good and
 * adds the quantities to stock. An empty id_ starts a new manifest with a generated ID, while a
 * non-empty id_ loads that manifest, and saving then reconciles its stored lines against the grid,
 * applying only quantity differences to stock. The field sql is shared scratch space for every
 * query, and the field flag is held at 1 while PurchaseS_Load fills controls, so the depot and
 * grid handlers skip their resets and recalculations. GetGoodsInfo rebuilds the candidate list
 * whenever the depot, the search text or the picked list changes, leaving out goods already in
 * gvGoods1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;


namespace TortaVo.RENRONIX.IXVELIN.StockInfo
{
    public partial class PurchaseS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Scratch text for every query the form runs; each method assigns it before executing, so
        /// its value carries no meaning between calls.
        /// </summary>
        string sql = "";
        //进货单JH
        string id_ = "";
        //赋值标记
        int flag = 0;
       
        /// <summary>
        /// Builds the controls, swaps the interface language when LANGUAGE_FLAG is "1", and records
        /// the manifest ID; no data is read until the Load event.
        /// </summary>
        public PurchaseS(string id)
        {
            InitializeComponent();
            if (TortaVo.RENRONIX.Common.Function.ParamInfo.LANGUAGE_FLAG == "1")//繁体
            {
                this.GetLanguage(this);
            }
            this.id_ = id;
        }

        /// <summary>
        /// Fills the form in a fixed order: defaults, then the depot and supplier lists, then the
        /// manifest ID or stored manifest, and last the candidate goods. CreateManifestID sets
        /// SelectedValue on both combos, so their data sources must already be bound. GetGoodsInfo
        /// must come after the stored lines are in gvGoods1, so that those goods are left out of
        /// the candidates.
        /// </summary>
        private void PurchaseS_Load(object sender, EventArgs e)
        {
            try
            {
                // Suppresses the change handlers while controls are bound and filled; see the flag
                // field.
                flag = 1;
                this.DefultControl();//恢复默认值
                this.GetPlaceInfo();
                this.CreateManifestID();
                this.GetGoodsInfo();
                // Back to 0 so later user actions on the depot combo and the picked grid take
                // effect.
                flag = 0;
            }
            catch (Exception ex)
            {
                // The helper methods rethrow their exceptions, so any database or conversion
                // failure during loading ends here as a message box, and the form stays open with
                // whatever was filled so far.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //恢复默认值
        private void DefultControl()
        {
            // txtManifestID is emptied here and filled again by CreateManifestID; the quantity
            // starts at 1 and every amount at 0.
            txtManifestID.Text = "";
            txtAmount.Text = "1";
            txtSPrice.Text = "0";
            txtRemark.Text = "";
            txtQueryID.Text = "";
            txtPayables.Text = "0";
            txtPaid.Text = "0";
        }

        //转义文本中的单引号
        private static string SqlText(string value)
        {
            // Doubles every single quote so the value can sit inside a quoted SQL literal or a
            // DataTable.Select filter; for example a'b becomes a''b. A null value throws here.
            return value.Replace("'", "''");
        }

        //生成进货编码
        private void CreateManifestID()
        {
            try
            {
                string OrderID;
                DataTable dt;
                int i;
                int j;

                // New-manifest mode: the next ID is derived from the highest ID already stored for
                // today.
                if (id_.Trim() == "")
                {
                    // The first ten characters of an ID are "JH" plus the eight-digit yyyyMMdd
                    // date, so this finds the largest ID issued today. MAX compares the IDs as
                    // text.
                    sql = "SELECT MAX(ManifestID) FROM TBManifest WHERE SUBSTR(ManifestID,1,10)='JH" + DateTime.Now.ToString("yyyyMMdd") + "'";
                    OrderID = SqlHelper.ExecuteScalar(CommandType.Text, sql).ToString();
                    // When nothing was issued today, MAX yields NULL, and this check relies on
                    // that result turning into an empty string; the day then starts at sequence
                    // 001.
                    if (OrderID.Trim() == "")
                    {
                        this.txtManifestID.Text = "JH" + DateTime.Now.ToString("yyyyMMdd") + "001";
                       
                    }
                    else
                    {
                        // Everything after the ten-character prefix is parsed as the sequence and
                        // incremented. For example, a stored suffix 007 gives 7 + 1 = 8, which the
                        // "000" format writes as 008.
                        this.txtManifestID.Text = "JH" + DateTime.Now.ToString("yyyyMMdd") + Convert.ToInt32((Convert.ToInt32(OrderID.Substring(10)) + 1)).ToString("000");
                    }
                  
                    // A new manifest may still choose its receiving depot.
                    this.cmbInDepot.Enabled = true;
                }
                else
                {
                    // Edit mode: the header and its lines are loaded from the stored manifest.
                    this.txtManifestID.Text = id_;

                    // If no header row matches, the header fields keep their defaults, but the
                    // line query below still runs.
                    sql = "SELECT SupplierID,Payables,Paid,InDepot,Remark FROM TBManifest WHERE ManifestID='" + SqlText(id_) + "'";
                    dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dt.Rows.Count > 0)
                    {
                        // SelectedValue can match here only because GetPlaceInfo bound the
                        // supplier list with SupplierID as its value member before this call.
                        cmbSupplier.SelectedValue = dt.Rows[0]["SupplierID"].ToString();
                        txtPayables.Text= dt.Rows[0]["Payables"].ToString();
                        txtPaid.Text = dt.Rows[0]["Paid"].ToString();
                        // Changing the depot selection raises cmbInDepot_SelectedIndexChanged,
                        // which the loading flag keeps from clearing gvGoods1 and the amounts.
                        cmbInDepot.SelectedValue = dt.Rows[0]["InDepot"].ToString();
                        txtRemark.Text = dt.Rows[0]["Remark"].ToString();
                    }

                    // The picked grid is rebuilt from TBManifestList. Because flag is 1 during
                    // loading, the cell assignments below do not trigger the Price recalculation
                    // in gvGoods1_CellValueChanged.
                    gvGoods1.Rows.Clear();
                    // The display name comes from the MenuName column whose suffix is
                    // LANGUAGE_FLAG, looked up by a correlated subquery on MenuID.
                    sql = "SELECT MenuID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBManifestList.MenuID) MenuName,SPrice,Amount,Price FROM TBManifestList WHERE ManifestID='" + SqlText(id_) + "'";
                    dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    i = 0;
                    for (j = 0; j < dt.Rows.Count; j++)
                    {
                        // Each stored line becomes one grid row. The stored SPrice goes into
                        // CPrice0, and MenuID goes into the hidden GoodsID column, which the save
                        // code uses to match rows back to TBManifestList.
                        i = this.gvGoods1.Rows.Add();
                        gvGoods1.Rows[i].Cells["GoodsName"].Value = dt.Rows[j]["MenuName"].ToString();
                        gvGoods1.Rows[i].Cells["CPrice0"].Value = dt.Rows[j]["SPrice"].ToString();
                        gvGoods1.Rows[i].Cells["Amount"].Value = dt.Rows[j]["Amount"].ToString();
                        gvGoods1.Rows[i].Cells["Price"].Value = dt.Rows[j]["Price"].ToString();
                        gvGoods1.Rows[i].Cells["GoodsID"].Value = dt.Rows[j]["MenuID"].ToString();
                    }

                    // Removal is offered only when the stored manifest has lines.
                    if (dt.Rows.Count > 0)
                    { 
                        this.btnDel.Enabled = true;
                    }
                    else
                    { 
                        this.btnDel.Enabled = false;
                    }

                    // Locking the depot keeps the stock changes made on save going to the same
                    // cmbInDepot value that was loaded from the record.
                    this.cmbInDepot.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                // Rethrown so that PurchaseS_Load reports it.
                throw ex;
            }
        }

        //获取进货仓库信息
        private void GetPlaceInfo()
        {
            try
            {
                // Only places with IsStock=1 are listed. The name column is chosen by the
                // LANGUAGE_FLAG suffix and aliased back to PlaceName, so DisplayMember stays
                // fixed.
                sql = "SELECT PlaceID,PlaceName" + TortaVo.RENRONIX.Common.Function.ParamInfo.LANGUAGE_FLAG + " PlaceName FROM TBPlace WHERE IsStock=1";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                DataRow dr = dt.NewRow();
                // A first row with PlaceID "00" is inserted at index 0. The rest of the form
                // treats "00" as this depot, reading and writing TBMenuList stock instead of
                // TBPlaceGoods. dr[0] and dr[1] rely on PlaceID and PlaceName being the first two
                // columns of the query.
                dr[0] = "00";
                dr[1] = "总仓库";
                dt.Rows.InsertAt(dr, 0);
                // Binding the data source selects the first row, so cmbInDepot starts on "00". The
                // SelectedIndexChanged this raises is ignored because flag is 1.
                this.cmbInDepot.DataSource = dt;
                this.cmbInDepot.DisplayMember = "PlaceName";
                this.cmbInDepot.ValueMember = "PlaceID";

                // All suppliers are listed with no filter; the name column again comes from the
                // LANGUAGE_FLAG suffix.
                sql = "SELECT SupplierID,SupplierName" + TortaVo.RENRONIX.Common.Function.ParamInfo.LANGUAGE_FLAG + " SupplierName FROM TBSupplier";
                this.cmbSupplier.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql);
                this.cmbSupplier.DisplayMember = "SupplierName";
                this.cmbSupplier.ValueMember = "SupplierID";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //获取商品信息
        private void GetGoodsInfo()
        {
            try
            {
                // Every rebuild resets the quantity box to 1, including rebuilds triggered by
                // typing in txtQueryID and by btnDel_Click.
                this.txtAmount.Text = "1";
                // The search text is quote-escaped inline, the same way SqlText does it. An empty
                // search gives LIKE '%%', which matches every non-NULL MenuID or QueryID.
                string queryID = this.txtQueryID.Text.Replace("'", "''");
               
               // The depot list is empty only before GetPlaceInfo has bound it; after that it
               // holds at least the inserted "00" row.
               if (cmbInDepot.Items.Count > 0)
               {
                    if (cmbInDepot.SelectedValue.ToString() == "00")
                    {
                        // For the "00" depot, candidates come straight from TBMenuList, including
                        // its Stock column.
                        sql = "SELECT MenuID,MenuName" + TortaVo.RENRONIX.Common.Function.ParamInfo.LANGUAGE_FLAG + "  MenuName,CPrice,Stock FROM TBMenuList WHERE IsStock='1' AND (MenuID LIKE '%" + queryID + "%' OR QueryID LIKE '%" + queryID + "%')";
                    }
                    else
                    {
                        // For any other depot, candidates are that depot's TBPlaceGoods rows, with
                        // the name and CPrice pulled from TBMenuList and Stock taken from
                        // TBPlaceGoods.
                        sql = "SELECT MenuID,(SELECT MenuName" + TortaVo.RENRONIX.Common.Function.ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID) MenuName,(SELECT CPrice FROM TBMenuList WHERE MenuID=TBPlaceGoods.MenuID) CPrice,Stock FROM TBPlaceGoods WHERE PlaceID='" + SqlText(cmbInDepot.SelectedValue.ToString()) + "' ";
                        // Restricts those rows to goods with IsStock='1' whose MenuID or QueryID
                        // contains the search text.
                        sql = sql + " AND MenuID IN (SELECT MenuID FROM  TBMenuList WHERE IsStock='1' AND (MenuID LIKE '%" + queryID + "%' OR QueryID LIKE '%" + queryID + "%'))";
                    }

                    // Goods already in gvGoods1 are excluded, so the same good cannot be picked
                    // twice.
                    if (this.gvGoods1.Rows.Count > 0)
                    {
                        sql = sql + " AND NOT (";

                        for (int i = 0; i < gvGoods1.Rows.Count; i++)
                        {
                            sql = sql + "MenuID ='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "' OR ";
                        }

                        // The loop appends "MenuID ='x' OR " for each picked row, and the trailing
                        // "OR " (three characters) is cut before the bracket closes. With picks a
                        // and b the clause becomes AND NOT (MenuID ='a' OR MenuID ='b' ).
                        sql = sql.Substring(0, sql.Length - 3) + ")";
                    }

                    DataTable ds = SqlHelper.ExecuteTables(CommandType.Text, sql);

                    if (cmbInDepot.SelectedValue.ToString() != "00")//如果选择的不是总仓库需要把其它没在当前仓库内的但是出售中的商品列出来
                    {
                        // Adds goods with IsStock='1' whose TBMenuList PlaceID is empty, filtered
                        // by the same search text and the same exclusion clause as the main query.
                        sql = "SELECT MenuID,MenuName" + TortaVo.RENRONIX.Common.Function.ParamInfo.LANGUAGE_FLAG + "  MenuName,CPrice,Stock FROM TBMenuList WHERE IsStock='1' AND (MenuID LIKE '%" + queryID + "%' OR QueryID LIKE '%" + queryID + "%') AND PlaceID='' ";

                        if (this.gvGoods1.Rows.Count > 0)
                        {
                            sql = sql + " AND NOT (";

                            for (int i = 0; i < gvGoods1.Rows.Count; i++)
                            {
                                sql = sql + "MenuID ='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "' OR ";
                            }

                            sql = sql.Substring(0, sql.Length - 3) + ")";
                        }

                        DataTable ds1 = SqlHelper.ExecuteTables(CommandType.Text, sql);

                        for (int i = 0; i < ds1.Rows.Count; i++)
                        {
                            // Their Stock is overwritten with 0 in the displayed table only; the
                            // database is not touched.
                            ds1.Rows[i]["Stock"] = "0";
                        }

                        // Merge adds the extra rows to the depot rows, so both show in one bound
                        // table.
                        ds.Merge(ds1);
                    }

                    // Rebinding replaces the previous candidate table; btnAdd_Click reads the
                    // current row of this binding.
                    this.gvGoods0.DataSource = ds;
                    if (gvGoods0.Rows.Count > 0)
                    {
                        // The first candidate is preselected and its CPrice copied into the price
                        // box, so btnAdd has a default price. With no candidates the price resets
                        // to 0 and adding is disabled.
                        gvGoods0.Rows[0].Selected = true;
                        txtSPrice.Text = gvGoods0.Rows[0].Cells["CPrice"].Value.ToString();
                        this.btnAdd.Enabled = true;
                    }
                    else
                    {
                        txtSPrice.Text = "0";
                        this.btnAdd.Enabled = false;
                    }
               }
               else
               {
                   // With no depots, the rows of the previously bound candidate table, if any, are
                   // cleared in place.
                   if (gvGoods0.DataSource != null)
                   {
                       DataTable dt = (DataTable)gvGoods0.DataSource;
                       dt.Rows.Clear();
                   }
               }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        //仓库选择改变事件
        private void cmbInDepot_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Skipped while loading. Otherwise a depot change discards every picked good and
                // all amounts, since the candidate list and its stock figures depend on the depot.
                if(flag==0)
                {
                    gvGoods1.Rows.Clear();
                    txtAmount.Text = "1";
                    txtSPrice.Text = "0";
                    txtQueryID.Text = "";
                    txtPayables.Text = "0";
                    txtPaid.Text = "0";
                    // Clearing txtQueryID above also raises its TextChanged handler when the box
                    // held text, which rebuilds the list once already; this call covers the case
                    // where the box was empty.
                    this.GetGoodsInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,"系统错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        //选择改变事件
        private void gvGoods0_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (gvGoods0.CurrentRow == null)
                {
                    return;
                }

                // Clicking a candidate copies its CPrice into the price box, where the user may
                // change it before adding.
                txtSPrice.Text = gvGoods0.CurrentRow.Cells["CPrice"].Value.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //添加事件
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // The quantity must be present, not the literal "0", and not negative.
                // Convert.ToDecimal throws on non-numeric text, which the catch reports as a
                // system error.
                if (txtAmount.Text == "" || txtAmount.Text == "0" || Convert.ToDecimal(txtAmount.Text) < 0)
                {
                    ShowMessge(60, "请正确输入入库数量！");
                    txtAmount.Focus();
                    return;
                }

                // The price is rejected only when it is empty or exactly "0".
                if (txtSPrice.Text == "" || txtSPrice.Text == "0")
                {
                    ShowMessge(65, "请输入入库商品单价！");
                    txtSPrice.Focus();
                    return;
                }

                // gvGoods0.CurrentRow is read without a null check. btnAdd is disabled whenever
                // the candidate list is rebuilt empty or emptied by adding.
                int i = gvGoods1.Rows.Add();
                gvGoods1.Rows[i].Cells["GoodsName"].Value = gvGoods0.CurrentRow.Cells["MenuName"].Value.ToString();
                gvGoods1.Rows[i].Cells["CPrice0"].Value = txtSPrice.Text;
                gvGoods1.Rows[i].Cells["Amount"].Value = txtAmount.Text;
                // The line amount is price times quantity, rounded to a whole number by the "0"
                // format; for example 2.4 × 3 = 7.2 is shown as 7. The save code recomputes the
                // unrounded product for TBManifestList.Price.
                gvGoods1.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(txtSPrice.Text) * Convert.ToDecimal(txtAmount.Text)).ToString("0");
                // The hidden GoodsID column carries the MenuID that GetGoodsInfo excludes and
                // btnSave_Click writes.
                gvGoods1.Rows[i].Cells["GoodsID"].Value = gvGoods0.CurrentRow.Cells["MenuID"].Value.ToString();

                // Deleting the candidate from the bound list keeps it from being added twice.
                // GetGoodsInfo also leaves out picked goods whenever the list is rebuilt.
                ((DataRowView)gvGoods0.CurrentRow.DataBoundItem).Delete();
                // After the delete, the bound view no longer shows the row. When none remain,
                // adding is disabled; otherwise the first candidate becomes current and its price
                // is loaded.
                if (gvGoods0.Rows.Count == 0)
                {
                    this.btnAdd.Enabled = false;
                }
                else
                {
                    gvGoods0.CurrentCell = gvGoods0.Rows[0].Cells[0];
                    txtSPrice.Text = gvGoods0.Rows[0].Cells["CPrice"].Value.ToString();
                }

                this.btnDel.Enabled = true;

                // Payables is the sum of every row's rounded Price; for example, rows of 7 and 12
                // give 19.0 with the "0.0" format.
                decimal tpc = 0;
                for (int i1 = 0; i1 < gvGoods1.Rows.Count; i1++)
                {
                    tpc = tpc + Convert.ToDecimal(gvGoods1.Rows[i1].Cells["Price"].Value);
                }
                txtPayables.Text = tpc.ToString("0.0"); 
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //移除操作
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing is removed when no picked row is current.
                if (gvGoods1.CurrentRow == null)
                {
                    return;
                }

                gvGoods1.Rows.Remove(gvGoods1.CurrentRow);
                // Rebuilding the candidates brings the removed good back, because it is no longer
                // in the exclusion list; this also resets the quantity box to 1.
                GetGoodsInfo();

                if (gvGoods0.Rows.Count > 0)
                { 
                    btnAdd.Enabled = true;
                }

                // Payables is recomputed from the remaining rows, or reset to 0 with removal
                // disabled when the list is empty.
                if (gvGoods1.Rows.Count == 0)
                {
                    txtPayables.Text = "0"; 
                    btnDel.Enabled = false;
                }
                else 
                {
                    decimal tpc = 0;
                    for (int i = 0; i < gvGoods1.Rows.Count; i++)
                    {
                        tpc = tpc + Convert.ToDecimal(gvGoods1.Rows[i].Cells["Price"].Value);
                    }
                    txtPayables.Text = tpc.ToString("0.0"); 
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //保存操作
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The supplier list, the depot list and the picked list must all be non-empty
                // before anything is written; SelectedValue is read below without null checks.
                if (cmbSupplier.Items.Count == 0)
                {
                    ShowMessge(66, "请选择供货商信息！");
                    return;
                }

                if (cmbInDepot.Items.Count == 0)
                {
                    ShowMessge(63, "请选择入库仓库信息！");
                    return;
                }

                if (gvGoods1.Rows.Count == 0)
                {
                    ShowMessge(64, "请设定要进行入库的商品信息！");
                    return;
                }

                SQLiteParameter[] sp;
                int i;
                // This local holds each good's IsSale value and hides the field of the same name,
                // so the loading flag is not touched while saving.
                bool flag;
                DataTable dt;
                DataRow[] dr;
                // This local holds the quantity difference in edit mode and hides the Amount
                // column field; cells are read by column name, not through that field.
                decimal Amount;

                // New-manifest mode: insert the header, then one line and one stock change per
                // picked row.
                if (id_.Trim() == "")//新增
                {
                    // Payables and Paid are taken as the boxes' text, Receivables and Receiving
                    // are fixed at "0", OutDepot is fixed at "00", and InDate is the local time
                    // formatted as yyyy-MM-dd HH:mm:ss.
                    sp = new SQLiteParameter[11]{new SQLiteParameter("@ManifestID", this.txtManifestID.Text),
                                                 new SQLiteParameter("@SupplierID", this.cmbSupplier.SelectedValue.ToString()),
                                                 new SQLiteParameter("@Payables", this.txtPayables.Text),
                                                 new SQLiteParameter("@Paid", this.txtPaid.Text),
                                                 new SQLiteParameter("@Receivables","0"),
                                                 new SQLiteParameter("@Receiving","0"),
                                                 new SQLiteParameter("@OutDepot","00"),
                                                 new SQLiteParameter("@InDepot", this.cmbInDepot.SelectedValue.ToString()),
                                                 new SQLiteParameter("@Remark", this.txtRemark.Text),
                                                 new SQLiteParameter("@InUser", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID),
                                                 new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};

                     sql = "INSERT INTO TBManifest(ManifestID,SupplierID,Payables,Paid,Receivables,Receiving,OutDepot,InDepot,Remark,InUser,InDate)" +
                              "VALUES(@ManifestID,@SupplierID,@Payables,@Paid,@Receivables,@Receiving,@OutDepot,@InDepot,@Remark,@InUser,@InDate)";
                     SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                     // Each picked row is written to TBManifestList and then applied to stock
                     // according to the depot and the chkPrice box.
                     for (i = 0; i < gvGoods1.Rows.Count; i++)
                     {
                          // The Price stored here is the unrounded SPrice × Amount; for example
                          // 2.4 × 3 stores 7.2 while the grid shows 7.
                          sp = new SQLiteParameter[7]{new SQLiteParameter("@ManifestID", this.txtManifestID.Text),
                                                      new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                      new SQLiteParameter("@SPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                      new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                      new SQLiteParameter("@Price", Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()) * Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()) ),
                                                      new SQLiteParameter("@InUser", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID),
                                                      new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};
                         sql = "INSERT INTO TBManifestList (ManifestID,MenuID,SPrice,Amount,Price,InUser,InDate)" +
                                  "VALUES(@ManifestID,@MenuID,@SPrice,@Amount,@Price,@InUser,@InDate)";
                         SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                         // The "00" depot keeps its stock in TBMenuList.Stock; any other depot
                         // keeps it in TBPlaceGoods per PlaceID.
                         if (cmbInDepot.SelectedValue.ToString() == "00")//进总仓库
                         {
                             // When chkPrice is ticked, the entered unit price becomes the good's
                             // CPrice in TBMenuList.
                             if (chkPrice.Checked == true)
                             {
                                 sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                 // IsSale decides whether stock is counted: only goods where it
                                 // converts to true gain quantity, and for the others only the
                                 // price may change.
                                 flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                 if (flag)
                                 {
                                     sql = "UPDATE TBMenuList SET Stock=Stock+@Amount,CPrice=@CPrice WHERE MenuID=@MenuID";
                                     sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                                 new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                                 new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                     SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                 }
                                 else
                                 {
                                     sql = "UPDATE TBMenuList SET CPrice=@CPrice WHERE MenuID=@MenuID";
                                     sp = new SQLiteParameter[2]{new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                                 new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                     SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                 }
                             }
                             else
                             {
                                 // Without chkPrice, the cost price is left as it is and only
                                 // IsSale goods gain stock.
                                 sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                 flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                 if (flag)
                                 {
                                     sql = "UPDATE TBMenuList SET Stock=Stock+@Amount WHERE MenuID=@MenuID";
                                     sp = new SQLiteParameter[2]{new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                                 new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                     SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                 }
                             }
                         }
                         else
                         {
                             // For a named depot, a ticked chkPrice updates TBMenuList.CPrice
                             // whatever IsSale is, while the stock goes to the TBPlaceGoods row
                             // for this MenuID and PlaceID.
                             if (chkPrice.Checked == true)
                             {
                                 sql = "UPDATE TBMenuList SET CPrice=@CPrice WHERE MenuID=@MenuID";
                                 sp = new SQLiteParameter[2]{new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                             new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                 SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                                 sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                 flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                 if (flag)
                                 {
                                     sql = "UPDATE TBPlaceGoods SET Stock=Stock+@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                     sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                                 new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                                 new SQLiteParameter("@PlaceID", cmbInDepot.SelectedValue.ToString())};
                                     SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                 }
                             }
                             else
                             {
                                 sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                 flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                 if (flag)
                                 {
                                     sql = "UPDATE TBPlaceGoods SET Stock=Stock+@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                     sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                                 new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                                 new SQLiteParameter("@PlaceID", cmbInDepot.SelectedValue.ToString())};
                                     SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                 }
                             }
                         }
                     }
                     // The displayed ID moves to the next sequence locally (for example, suffix
                     // 004 becomes 005) without querying MAX again. id_ stays empty, so the next
                     // save is also a new manifest.
                     txtManifestID.Text = txtManifestID.Text.Substring(0, 10) + Convert.ToInt32(Convert.ToInt32(txtManifestID.Text.Substring(10, 3)) + 1).ToString("000");
                     gvGoods1.Rows.Clear();
                     txtAmount.Text = "1";
                     txtSPrice.Text = "0";
                     txtPaid.Text = "0";
                     txtPayables.Text = "0";
                     txtRemark.Text = "";
                     // Resets the entry fields and rebuilds the candidates, which no longer
                     // exclude the saved goods because gvGoods1 was cleared.
                     GetGoodsInfo(); 
                }
                else
                {
                    // Edit mode: the header is overwritten with the current values, including
                    // InUser and InDate, and then the stored lines are reconciled with the grid.
                    sp = new SQLiteParameter[11]{new SQLiteParameter("@ManifestID", this.txtManifestID.Text),
                                                 new SQLiteParameter("@SupplierID", this.cmbSupplier.SelectedValue.ToString()),
                                                 new SQLiteParameter("@Payables", this.txtPayables.Text),
                                                 new SQLiteParameter("@Paid", this.txtPaid.Text),
                                                 new SQLiteParameter("@Receivables","0"),
                                                 new SQLiteParameter("@Receiving","0"),
                                                 new SQLiteParameter("@OutDepot","00"),
                                                 new SQLiteParameter("@InDepot", this.cmbInDepot.SelectedValue.ToString()),
                                                 new SQLiteParameter("@Remark", this.txtRemark.Text),
                                                 new SQLiteParameter("@InUser", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID),
                                                 new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};

                     sql = "UPDATE TBManifest SET SupplierID=@SupplierID,Payables=@Payables,Paid=@Paid,Receivables=@Receivables,Receiving=@Receiving,OutDepot=@OutDepot,InDepot=@InDepot,Remark=@Remark,InUser=@InUser,InDate=@InDate WHERE ManifestID=@ManifestID";
                     SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                     // dt holds the stored lines as they were before this save. Rows matched to
                     // the grid are removed from it below, so whatever is left afterwards are
                     // lines the user deleted.
                     sql = "SELECT * FROM TBManifestList WHERE ManifestID='" + SqlText(txtManifestID.Text) + "'";
                     dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    
                     for (i = 0; i < gvGoods1.Rows.Count; i++)
                     {
                         // Finds the stored line by MenuID with a DataTable filter; the quote
                         // doubling in SqlText is also the escape that filter syntax expects.
                         dr = dt.Select("MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'");
                         if (dr.Length > 0)
                         {
                             // A stored line is rewritten only when its SPrice, Amount or Price
                             // differs from the grid's price, quantity or their unrounded product.
                             if (Convert.ToDecimal(dr[0]["SPrice"].ToString()) != Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()) || Convert.ToDecimal(dr[0]["Amount"].ToString()) != Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()) || Convert.ToDecimal(dr[0]["Price"].ToString()) != Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()) * Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()))
                             {
                                 sp = new SQLiteParameter[7]{new SQLiteParameter("@ManifestID", this.txtManifestID.Text),
                                                          new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                          new SQLiteParameter("@SPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                          new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                          new SQLiteParameter("@Price", Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()) * Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()) ),
                                                          new SQLiteParameter("@InUser", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID),
                                                          new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};
                                 sql = "UPDATE TBManifestList SET SPrice=@SPrice,Amount=@Amount,Price=@Price WHERE  ManifestID=@ManifestID AND MenuID=@MenuID";
                                 SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                                 // Stock is adjusted by the quantity difference only. For example,
                                 // stored 10 and grid 14 gives +4, while stored 10 and grid 6
                                 // gives -4, which the Stock=Stock+@Amount statements then
                                 // subtract.
                                 Amount=Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()) - Convert.ToDecimal(dr[0]["Amount"].ToString()) ;

                                 // The same depot, chkPrice and IsSale rules as for a new manifest
                                 // apply, but with the difference instead of the full quantity; a
                                 // price-only change gives a difference of 0.
                                 if (cmbInDepot.SelectedValue.ToString() == "00")//进总仓库
                                 {
                                     if (chkPrice.Checked == true)
                                     {
                                         sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                         flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                         if (flag)
                                         {
                                             sql = "UPDATE TBMenuList SET Stock=Stock+@Amount,CPrice=@CPrice WHERE MenuID=@MenuID";
                                             sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", Amount.ToString()),
                                                                         new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                                         new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                             SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                         }
                                         else
                                         {
                                             sql = "UPDATE TBMenuList SET CPrice=@CPrice WHERE MenuID=@MenuID";
                                             sp = new SQLiteParameter[2]{new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                                         new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                             SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                         }
                                     }
                                     else
                                     {
                                         sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                         flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                         if (flag)
                                         {
                                             sql = "UPDATE TBMenuList SET Stock=Stock+@Amount WHERE MenuID=@MenuID";
                                             sp = new SQLiteParameter[2]{new SQLiteParameter("@Amount", Amount.ToString()),
                                                                         new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                             SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                         }
                                     }
                                 }
                                 else
                                 {
                                     if (chkPrice.Checked == true)
                                     {
                                         sql = "UPDATE TBMenuList SET CPrice=@CPrice WHERE MenuID=@MenuID";
                                         sp = new SQLiteParameter[2]{new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                                     new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                         SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                                         sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                         flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                         if (flag)
                                         {
                                             sql = "UPDATE TBPlaceGoods SET Stock=Stock+@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                             sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", Amount.ToString()),
                                                                         new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                                         new SQLiteParameter("@PlaceID", cmbInDepot.SelectedValue.ToString())};
                                             SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                         }
                                     }
                                     else
                                     {
                                         sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                         flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                         if (flag)
                                         {
                                             sql = "UPDATE TBPlaceGoods SET Stock=Stock+@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                             sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", Amount.ToString()),
                                                                         new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                                         new SQLiteParameter("@PlaceID", cmbInDepot.SelectedValue.ToString())};
                                             SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                         }
                                     }
                                 }
                             }

                             // Every matched line leaves dt, whether it changed or not.
                             dt.Rows.Remove(dr[0]);
                         }
                         else
                         {
                             // A grid row with no stored line is a newly added good: it is
                             // inserted and its full quantity applied, just as in new-manifest
                             // mode.
                             sp = new SQLiteParameter[7]{new SQLiteParameter("@ManifestID", this.txtManifestID.Text),
                                                      new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                      new SQLiteParameter("@SPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                      new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                      new SQLiteParameter("@Price", Convert.ToDecimal(gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()) * Convert.ToDecimal(gvGoods1.Rows[i].Cells["Amount"].Value.ToString()) ),
                                                      new SQLiteParameter("@InUser", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID),
                                                      new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"))};
                             sql = "INSERT INTO TBManifestList (ManifestID,MenuID,SPrice,Amount,Price,InUser,InDate)" +
                                      "VALUES(@ManifestID,@MenuID,@SPrice,@Amount,@Price,@InUser,@InDate)";
                             SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                             if (cmbInDepot.SelectedValue.ToString() == "00")//进总仓库
                             {
                                 if (chkPrice.Checked == true)
                                 {
                                     sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                     flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                     if (flag)
                                     {
                                         sql = "UPDATE TBMenuList SET Stock=Stock+@Amount,CPrice=@CPrice WHERE MenuID=@MenuID";
                                         sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                                     new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                                     new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                         SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                     }
                                     else
                                     {
                                         sql = "UPDATE TBMenuList SET CPrice=@CPrice WHERE MenuID=@MenuID";
                                         sp = new SQLiteParameter[2]{new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                                     new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                         SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                     }
                                 }
                                 else
                                 {
                                     sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                     flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                     if (flag)
                                     {
                                         sql = "UPDATE TBMenuList SET Stock=Stock+@Amount WHERE MenuID=@MenuID";
                                         sp = new SQLiteParameter[2]{new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                                     new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                         SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                     }
                                 }
                             }
                             else
                             {
                                 if (chkPrice.Checked == true)
                                 {
                                     sql = "UPDATE TBMenuList SET CPrice=@CPrice WHERE MenuID=@MenuID";
                                     sp = new SQLiteParameter[2]{new SQLiteParameter("@CPrice", gvGoods1.Rows[i].Cells["CPrice0"].Value.ToString()),
                                                                 new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString())};
                                     SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                                     sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                     flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                     if (flag)
                                     {
                                         sql = "UPDATE TBPlaceGoods SET Stock=Stock+@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                         sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                                     new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                                     new SQLiteParameter("@PlaceID", cmbInDepot.SelectedValue.ToString())};
                                         SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                     }
                                 }
                                 else
                                 {
                                     sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()) + "'";
                                     flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                                     if (flag)
                                     {
                                         sql = "UPDATE TBPlaceGoods SET Stock=Stock+@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                         sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", gvGoods1.Rows[i].Cells["Amount"].Value.ToString()),
                                                                     new SQLiteParameter("@MenuID", gvGoods1.Rows[i].Cells["GoodsID"].Value.ToString()),
                                                                     new SQLiteParameter("@PlaceID", cmbInDepot.SelectedValue.ToString())};
                                         SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                                     }
                                 }
                             }
                         }
                     }

                     // Lines left in dt were dropped from the grid. Each is deleted, and for
                     // IsSale goods its stored quantity is taken back out of stock: from
                     // TBMenuList for "00", or from TBPlaceGoods for the current depot. CPrice is
                     // not restored.
                     for (i = 0; i < dt.Rows.Count; i++)
                     {
                         sql = "DELETE FROM TBManifestList WHERE ManifestID=@ManifestID AND MenuID=@MenuID";
                         sp = new SQLiteParameter[2]{new SQLiteParameter("@ManifestID", dt.Rows[i]["ManifestID"].ToString()),
                                                     new SQLiteParameter("@MenuID", dt.Rows[i]["MenuID"].ToString())};
                         SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);

                         if (cmbInDepot.SelectedValue.ToString() == "00")//进总仓库
                         {
                             sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(dt.Rows[i]["MenuID"].ToString()) + "'";
                             flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                             if (flag)
                             {
                                 sql = "UPDATE TBMenuList SET Stock=Stock-@Amount WHERE MenuID=@MenuID";
                                 sp = new SQLiteParameter[2]{new SQLiteParameter("@Amount", dt.Rows[i]["Amount"].ToString()),
                                                             new SQLiteParameter("@MenuID", dt.Rows[i]["MenuID"].ToString())};
                                 SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                             }
                         }
                         else
                         {
                             sql = "SELECT IsSale FROM TBMenuList WHERE MenuID='" + SqlText(dt.Rows[i]["MenuID"].ToString()) + "'";
                             flag = Convert.ToBoolean(SqlHelper.ExecuteScalar(CommandType.Text, sql));
                             if (flag)
                             {
                                 sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Amount WHERE MenuID=@MenuID AND PlaceID=@PlaceID";
                                 sp = new SQLiteParameter[3]{new SQLiteParameter("@Amount", dt.Rows[i]["Amount"].ToString()),
                                                             new SQLiteParameter("@MenuID", dt.Rows[i]["MenuID"].ToString()),
                                                             new SQLiteParameter("@PlaceID", cmbInDepot.SelectedValue.ToString())};
                                 SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                             }
                         }
                     }
                }

                // Reached only when every statement above succeeded; any exception skips it and
                // shows the error instead.
                this.ShowMessge(6, "采购进货信息保存成功！");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //编码简拼文本发生改变事件
        private void txtQueryID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Each change of the search text re-runs the candidate query and resets the
                // quantity box to 1.
                this.GetGoodsInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //价格改变事件
        private void gvGoods1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                decimal tpc = 0;

                // Ignored while loading; afterwards, value changes in the price and quantity
                // columns recompute the row and the total.
                if (this.flag == 0)
                {
                    if (this.gvGoods1.CurrentCell == null)
                    { 
                        return;
                    }

                    // Column indexes 1 and 2 are CPrice0 and Amount in the grid's column order.
                    // The Price write below raises this event again for index 3, which this test
                    // ignores, so the handler does not recurse.
                    if (e.ColumnIndex == 1 || e.ColumnIndex == 2)
                    {
                        // Recomputes the current row's Price as price × quantity rounded by the
                        // "0" format; for example 3.5 × 2 gives 7.
                        this.gvGoods1.CurrentRow.Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(this.gvGoods1.CurrentRow.Cells["CPrice0"].Value) * Convert.ToDecimal(this.gvGoods1.CurrentRow.Cells["Amount"].Value)).ToString("0");

                        for (int i = 0; i < gvGoods1.Rows.Count; i++)
                        {
                            tpc = tpc + Convert.ToDecimal(gvGoods1.Rows[i].Cells["Price"].Value);
                        }
                        // The total uses the default decimal format here, giving for example 19,
                        // whereas btnAdd_Click and btnDel_Click write 19.0.
                        txtPayables.Text = tpc.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //验证价格及数量事件
        private void gvGoods1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Validation is skipped while the loading flag is 1.
            if (flag == 0)
            {
                //标记单元格错误字符串值为空
                this.gvGoods1.Rows[e.RowIndex].ErrorText = "";
                // The parsed value lands here for both the price check and the quantity check.
                decimal price;

                if (gvGoods1.Columns[e.ColumnIndex].Name == "CPrice0")//价格
                {
                    // A price must parse as a decimal and be zero or more. e.Cancel keeps the cell
                    // in edit mode, so the rejected value is not committed.
                    if (!decimal.TryParse(e.FormattedValue.ToString(), out price) || price < 0)
                    {
                        e.Cancel = true;
                        gvGoods1.Rows[e.RowIndex].ErrorText = "价格不能小于0！";
                    }

                }
                else if (gvGoods1.Columns[e.ColumnIndex].Name == "Amount")//数量
                {
                    // A quantity must parse and be strictly greater than zero, so 0 is rejected
                    // here even though a price of 0 passes.
                    if (!decimal.TryParse(e.FormattedValue.ToString(), out price) || price <= 0)
                    {
                        e.Cancel = true;
                        gvGoods1.Rows[e.RowIndex].ErrorText = "数量必须要大于0！";
                    }

                }
            }
        }
    }
}
