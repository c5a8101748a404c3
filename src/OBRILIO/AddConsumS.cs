/*
 * Runs a keyboard-driven sales entry screen. Typing a code or query in txtID re-queries saleable
 * items from TBMenuList into the gvList pick list. Enter (or F5) turns the selected item and the
 * quantity in txtNum into a row of the in-memory dtConsum table shown in gvConsum. Each add,
 * delete or repricing also updates two running totals kept as text: txtPrice (list price times
 * count) and txtPriceY (discounted amount due). Later handlers parse these back with
 * Convert.ToDecimal. Discounts combine a per-class default discount type with an optional member
 * discount held in the shared ParamInfo.MEM_ID and MEM_DIS, which Load resets and checkout clears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// Form that owns one pending order in dtConsum. It inherits ShowMessge and PrintAddConsmumTag
    /// from BaseForm. Hotkeys are intercepted in ProcessCmdKey before any child control sees them.
    /// </summary>
    public class AddConsumS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Helper instance used here only for GetServerTime, so each order line's InDate comes from
        /// the server clock rather than the local one.
        /// </summary>
        GlovalFunction bsc = new GlovalFunction();
        /// <summary>
        /// Scratch SQL text shared by every query-building method; each method overwrites it before
        /// use, so its value between calls means nothing.
        /// </summary>
        string strSql = "";
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Re-entrancy guard: while it is 1 (only during Load), txtID_TextChanged and
        /// tabMenu_SelectedIndexChanged return at once, so populating controls does not trigger a
        /// second GetMenuList query.
        /// </summary>
        private int strFlag = 0;
        /// <summary>
        /// Order lines for the current sale; created by CreateConsumTable during Load and bound to
        /// gvConsum, so rows added or deleted here show in the grid immediately.
        /// </summary>
        private DataTable dtConsum;

        public AddConsumS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string, which inside a LIKE '%...%' pattern
        /// matches every non-null value.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void AddConsumS_Activated(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Resets the member id and member discount to "0" so a new sale starts without member
        /// pricing. It then fills the clock and operator labels, loads the pick list and builds the
        /// empty order table. The flag is raised around these steps so text-change handlers stay
        /// quiet while the form initialises.
        /// </summary>
        private void AddConsumS_Load(object sender, EventArgs e)
        {
            try
            {
                ParamInfo.MEM_ID = "0";
                ParamInfo.MEM_DIS = "0";
                strFlag = 1;
                this.lbDate.Text = "当前时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                this.lbUser.Text = "操作员：" + ParamInfo.USER_NAME;
                GetMenuList(this.txtID.Text);
                CreateConsumTable();
                strFlag = 0;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds dtConsum with the column names that gvConsum's columns use as DataPropertyName,
        /// so the designer grid binds to them by name. The five money and quantity columns are
        /// decimal: strings such as "0.7" assigned to them later are converted by the DataTable,
        /// and text that is not a number makes the assignment throw. The other columns are strings
        /// except InDate.
        /// </summary>
        private void CreateConsumTable()
        {
            try
            {
                dtConsum = new DataTable();
                DataColumn dc;
                dc = new DataColumn("MenuID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MenuName", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("SPrice", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Discount", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("PriceZ", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Counts", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Price", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("UnitName", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("ClassName", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("InDate", typeof(DateTime));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("InUser", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("UnitID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("ClassID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("CPrice", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MPrice", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Rate", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("PlaceID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("InFlag", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Memos", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("TargetID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("OrderNo", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("IsStock", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MenuType", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("IsDiscount", typeof(string));
                dtConsum.Columns.Add(dc);
                // Binding happens after all columns exist, so the grid sees the complete schema in
                // one step.
                this.gvConsum.DataSource = dtConsum;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Re-runs the item search with the current txtID text whenever the tab changes, except
        /// during Load.
        /// </summary>
        private void tabMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (strFlag == 1)
                {
                    return;
                }
                GetMenuList(this.txtID.Text);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Loads saleable items (IsSale=1, IsStop=0, UseYn=0) whose MenuID or QueryID contains
        /// menuId as a substring, ordered by OrderID, into gvList. ParamInfo.LANGUAGE_FLAG is
        /// appended to the name columns to pick a language-specific column. Aliases end in 0 to
        /// match the gvList columns' DataPropertyName; IsDiscount keeps its own name because the
        /// IsDiscount0 grid column binds to "IsDiscount". IsGuqing0 is the literal 0, so
        /// AddConsum's sold-out test reads 0 for rows from this query. An empty menuId gives '%%'
        /// and lists every saleable item.
        /// </summary>
        private void GetMenuList(string menuId)
        {
            try
            {
                strSql = "SELECT MenuID MenuID0,MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName0,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitName0,SPrice SPrice0,Stock Stock0,0 IsGuqing0,IsStock IsStock0,CPrice CPrice0,MPrice MPrice0,Rate Rate0,PlaceID PlaceID0,UnitID UnitID0,ClassID ClassID0,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName0,IsCompo IsCompo0,IsDiscount FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0 AND (MenuID LIKE '%" + EscapeSql(menuId) + "%' OR QueryID  LIKE '%" + EscapeSql(menuId) + "%') ORDER BY OrderID";
                this.gvList.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // Focus goes back to the search box so the operator can keep typing after each
                // refresh.
                this.txtID.Focus();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Runs on every keystroke. The pick list is shown only while the search text is non-empty;
        /// its visibility is what switches txtID_KeyDown between navigating gvList and navigating
        /// the order grid. Clearing the box hides the list, though the query still runs with an
        /// empty filter.
        /// </summary>
        private void txtID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (strFlag == 1)
                {
                    return;
                }
                if (this.txtID.Text.Length > 0)
                {
                    this.gvList.Visible = true;
                }
                else
                {
                    this.gvList.Visible = false;
                }
                GetMenuList(this.txtID.Text);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Key handling for the search box has two modes. While gvList is visible and has rows,
        /// Up/Down move through the item list, Delete removes the selected order line, and Enter
        /// validates and adds the item. While gvList is hidden, Up/Down and Delete act on the order
        /// grid instead. After each handled key, focus returns to txtID with its text selected, so
        /// the next typed character replaces the whole query.
        /// </summary>
        private void txtID_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (gvList.Visible)
            {
                // With a visible but empty gvList, none of the keys below are handled.
                if (this.gvList.Rows.Count > 0)
                {
                    if (e.KeyValue == (int)(System.Windows.Forms.Keys.Up))
                    {
                        // Up on the first row keeps the selection. After moving, the list scrolls
                        // so the newly selected row is the top visible row.
                        if (this.gvList.SelectedRows[0].Index > 0)
                        {
                            this.gvList.Rows[this.gvList.SelectedRows[0].Index - 1].Selected = true;
                            gvList.FirstDisplayedScrollingRowIndex = this.gvList.SelectedRows[0].Index;
                        }
                        // Marking the key handled keeps the TextBox from also moving its caret.
                        e.Handled = true;
                        this.txtID.Focus();
                        this.txtID.Select(0, this.txtID.Text.Length);
                    }
                    else if (e.KeyValue == (int)(System.Windows.Forms.Keys.Down))
                    {
                        // Down is ignored on the last row: with 5 rows and row 4 selected, 5 > 4 +
                        // 1 is false.
                        if (this.gvList.Rows.Count > this.gvList.SelectedRows[0].Index + 1)
                        {
                            this.gvList.Rows[this.gvList.SelectedRows[0].Index + 1].Selected = true;
                            gvList.FirstDisplayedScrollingRowIndex = this.gvList.SelectedRows[0].Index;
                        }
                        e.Handled = true;
                        this.txtID.Focus();
                        this.txtID.Select(0, this.txtID.Text.Length);
                    }
                    else if (e.KeyValue == (int)(System.Windows.Forms.Keys.Delete))
                    {
                        // Both totals are read from the row before Delete. Delete on a row added
                        // in this session takes it out of the table and the grid, so its values
                        // cannot be read afterwards. With no order line selected nothing is removed.
                        if (this.gvConsum.SelectedRows.Count > 0)
                        {
                            // txtPriceY drops by the line's discounted total. For SPrice 10,
                            // Counts 2 and Discount 0.8, Price is 16, so the amount due falls by
                            // 16.0.
                            this.txtPriceY.Text = (Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.dtConsum.Rows[this.gvConsum.SelectedRows[0].Index]["Price"])).ToString("0.0");
                            // txtPrice drops by the undiscounted value SPrice * Counts, so for the
                            // same line the gross total falls by 20.0.
                            this.txtPrice.Text = (Convert.ToDecimal(this.txtPrice.Text) - Convert.ToDecimal(Convert.ToDecimal(this.dtConsum.Rows[this.gvConsum.SelectedRows[0].Index]["SPrice"]) * Convert.ToDecimal(this.dtConsum.Rows[this.gvConsum.SelectedRows[0].Index]["Counts"]))).ToString("0.0");
                            // The DataTable row index is taken from the grid row index, so this
                            // relies on the grid showing dtConsum rows in table order.
                            this.dtConsum.Rows[this.gvConsum.SelectedRows[0].Index].Delete();
                        }
                        // After a delete, the first remaining order line is selected so a
                        // following Delete or quantity change has a target.
                        if (this.gvConsum.Rows.Count > 0)
                        {
                            this.gvConsum.Rows[0].Selected = true;
                            gvList.FirstDisplayedScrollingRowIndex = this.gvList.SelectedRows[0].Index;
                        }
                        e.Handled = true;
                        this.txtID.Focus();
                        this.txtID.Select(0, this.txtID.Text.Length);
                    }
                    else if (e.KeyValue == (int)(System.Windows.Forms.Keys.Enter))
                    {
                        // The checks run in order and stop at the first failure. First, at least
                        // one item must be listed; then a current row is required; then a
                        // non-blank quantity. Each message puts focus back on the field that needs
                        // correcting.
                        if (this.gvList.Rows.Count == 0)
                        {
                            ShowMessge(1, "请选择要增加的商品信息！");
                            this.txtID.Focus();
                            this.txtID.Select(0, this.txtID.Text.Length);
                        }
                        else if (this.gvList.CurrentRow == null)
                        {
                            ShowMessge(1, "请选择要增加的商品信息！");
                            this.txtID.Focus();
                            this.txtID.Select(0, this.txtID.Text.Length);
                        }
                        else if (this.txtNum.Text.Trim() == "")
                        {
                            ShowMessge(1, "请正确输入要增加的商品数量！");
                            this.txtNum.Focus();
                            this.txtNum.Select(0, this.txtNum.Text.Length);
                        }
                        else
                        {
                            // A non-numeric quantity makes Convert.ToDecimal throw here; this
                            // handler has no catch, so the exception leaves the event handler. A
                            // value of 0 or a negative quantity is rejected with a message.
                            if (Convert.ToDecimal(this.txtNum.Text) <= 0)
                            {
                                ShowMessge(1, "请正确输入要增加的商品数量！");
                                this.txtNum.Focus();
                                this.txtNum.Select(0, this.txtNum.Text.Length);
                            }
                            else
                            {
                                // After a successful add, the pick list is hidden, so the next
                                // arrow keys move through the order lines until the operator types
                                // again.
                                AddConsum();
                                this.txtID.Focus();
                                this.txtID.Select(0, this.txtID.Text.Length);
                                gvList.Visible = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Order-grid mode: it needs at least one order line; the keys act on gvConsum's
                // selected row.
                if (this.gvConsum.Rows.Count > 0)
                {
                    if (e.KeyValue == (int)(System.Windows.Forms.Keys.Up))
                    {
                        if (this.gvConsum.SelectedRows[0].Index > 0)
                        {
                            this.gvConsum.Rows[this.gvConsum.SelectedRows[0].Index - 1].Selected = true;
                        }
                        e.Handled = true;
                        this.txtID.Focus();
                        this.txtID.Select(0, this.txtID.Text.Length);
                    }
                    else if (e.KeyValue == (int)(System.Windows.Forms.Keys.Down))
                    {
                        if (this.gvConsum.Rows.Count > this.gvConsum.SelectedRows[0].Index + 1)
                        {
                            this.gvConsum.Rows[this.gvConsum.SelectedRows[0].Index + 1].Selected = true;
                        }
                        e.Handled = true;
                        this.txtID.Focus();
                        this.txtID.Select(0, this.txtID.Text.Length);
                    }
                    else if (e.KeyValue == (int)(System.Windows.Forms.Keys.Delete))
                    {
                        // Same total adjustment as the list-mode Delete: the discounted line total
                        // comes off txtPriceY, and SPrice * Counts comes off txtPrice, before the
                        // row is removed.
                        this.txtPriceY.Text = (Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.dtConsum.Rows[this.gvConsum.SelectedRows[0].Index]["Price"])).ToString("0.0");
                        this.txtPrice.Text = (Convert.ToDecimal(this.txtPrice.Text) - Convert.ToDecimal(this.dtConsum.Rows[this.gvConsum.SelectedRows[0].Index]["SPrice"]) * Convert.ToDecimal(this.dtConsum.Rows[this.gvConsum.SelectedRows[0].Index]["Counts"])).ToString("0.0");
                        this.dtConsum.Rows[this.gvConsum.SelectedRows[0].Index].Delete();
                        if (this.gvConsum.Rows.Count > 0)
                        {
                            this.gvConsum.Rows[0].Selected = true;
                            gvList.FirstDisplayedScrollingRowIndex = this.gvList.SelectedRows[0].Index;
                        }
                        e.Handled = true;
                        this.txtID.Focus();
                        this.txtID.Select(0, this.txtID.Text.Length);
                    }
                }
            }
        }

        /// <summary>
        /// Enter inside the item grid moves focus to the quantity box so the operator can type a
        /// count. If the grid has no rows, any key sends focus back to the search box.
        /// </summary>
        private void gvList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (this.gvList.Rows.Count > 0)
            {
                if (e.KeyValue == (int)(System.Windows.Forms.Keys.Enter))
                {
                    this.txtNum.Focus();
                    this.txtNum.Select(0, this.txtNum.Text.Length);
                }
            }
            else
            {
                this.txtID.Focus();
                this.txtID.Select(0, this.txtID.Text.Length);
            }
        }

        /// <summary>
        /// Up or Down in the quantity box returns to the search box without changing anything.
        /// Enter runs the same validation chain as Enter in txtID and then adds the item.
        /// </summary>
        private void txtNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyValue == (int)(System.Windows.Forms.Keys.Up))
            {
                e.Handled = true;
                this.txtID.Focus();
                this.txtID.Select(0, this.txtID.Text.Length);
            }
            else if (e.KeyValue == (int)(System.Windows.Forms.Keys.Down))
            {
                e.Handled = true;
                this.txtID.Focus();
                this.txtID.Select(0, this.txtID.Text.Length);
            }
            else if (e.KeyValue == (int)(System.Windows.Forms.Keys.Enter))
            {
                // A quantity longer than four characters is replaced with 1 before validation.
                // "12345" becomes "1", while "9999" and "12.5" are kept.
                if (this.txtNum.Text.Length > 4)
                {
                    this.txtNum.Text = "1";
                }
                if (this.gvList.Rows.Count == 0)
                {
                    ShowMessge(1, "请选择要增加的商品信息！");
                    this.txtID.Focus();
                    this.txtID.Select(0, this.txtID.Text.Length);
                }
                else if (this.gvList.CurrentRow == null)
                {
                    ShowMessge(1, "请选择要增加的商品信息！");
                    this.txtID.Focus();
                    this.txtID.Select(0, this.txtID.Text.Length);
                }
                else if (this.txtNum.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入要增加的商品数量！");
                    this.txtNum.Focus();
                    this.txtNum.Select(0, this.txtNum.Text.Length);
                }
                else
                {
                    if (Convert.ToDecimal(this.txtNum.Text) <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        this.txtNum.Focus();
                        this.txtNum.Select(0, this.txtNum.Text.Length);
                    }
                    else
                    {
                        AddConsum();
                        this.txtID.Focus();
                        this.txtID.Select(0, this.txtID.Text.Length);
                        gvList.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// F5 path: same checks as the Enter handlers, written with early returns. A non-numeric
        /// quantity still throws from Convert.ToDecimal, and the catch rethrows it to
        /// ProcessCmdKey.
        /// </summary>
        private void CheckAddConsum()
        {
            try
            {
                if (this.gvList.Rows.Count == 0)
                {
                    ShowMessge(1, "请选择要增加的商品信息！");
                    this.txtID.Focus();
                    this.txtID.Select(0, this.txtID.Text.Length);
                    return;
                }
                if (this.gvList.CurrentRow == null)
                {
                    ShowMessge(1, "请选择要增加的商品信息！");
                    this.txtID.Focus();
                    this.txtID.Select(0, this.txtID.Text.Length);
                    return;
                }
                if (this.txtNum.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入要增加的商品数量！");
                    this.txtNum.Focus();
                    this.txtNum.Select(0, this.txtNum.Text.Length);
                    return;
                }
                if (Convert.ToDecimal(this.txtNum.Text) <= 0)
                {
                    ShowMessge(1, "请正确输入要增加的商品数量！");
                    this.txtNum.Focus();
                    this.txtNum.Select(0, this.txtNum.Text.Length);
                    return;
                }
                AddConsum();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds one order line from gvList's selected row and the quantity in txtNum, works out
        /// its discount, adds it to dtConsum, and adds it to both running totals. Callers have
        /// already checked that a current row exists and that the quantity is positive.
        /// </summary>
        private void AddConsum()
        {
            try
            {
                if (this.gvList.SelectedRows[0].Cells["IsGuqing0"].Value.ToString() == "1")
                {
                    ShowMessge(1, "因此产品已沽清，暂停销售！");
                    return;
                }
                // Items with stock tracking on (IsStock0 = "1") and stock at or below zero need a
                // Yes answer before they are added; No leaves the order unchanged.
                if (this.gvList.SelectedRows[0].Cells["IsStock0"].Value.ToString() == "1" && Convert.ToDecimal(this.gvList.SelectedRows[0].Cells["Stock0"].Value.ToString()) <= 0)
                {
                    if (ShowMessge(1, "库存不足，是否要进行销售？", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
                // The discount starts as "1" (full price). Only items flagged IsDiscount0 = "1"
                // look up their class's rate in the default discount type. If that lookup finds no
                // row, the null result falls back to "1" below.
                object obj = "1";
                if (this.gvList.SelectedRows[0].Cells["IsDiscount0"].Value.ToString() == "1")
                {
                    obj = SqlHelper.ExecuteScalar(CommandType.Text, "select DiscountValue from TBDiscountRange where ClassID='" + EscapeSql(this.gvList.SelectedRows[0].Cells["ClassID0"].Value.ToString()) + "' and DiscountID in (select DiscountID from TBDiscountType where IsDefault=1)");
                }
                DataRow dr = dtConsum.NewRow();
                dr["MenuID"] = this.gvList.SelectedRows[0].Cells["MenuID0"].Value.ToString();
                dr["MenuName"] = this.gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                dr["ClassID"] = this.gvList.SelectedRows[0].Cells["ClassID0"].Value.ToString();
                dr["SPrice"] = this.gvList.SelectedRows[0].Cells["SPrice0"].Value.ToString();
                if (obj == null)
                {
                    dr["Discount"] = "1";
                }
                else
                {
                    dr["Discount"] = obj.ToString();
                }
                // With a member discount type active, the class's member rate multiplies the base
                // rate, rounded to one decimal place. A default 0.9 and a member 0.8 give 0.72,
                // stored as "0.7". A class missing from the member type keeps the base rate.
                if (ParamInfo.MEM_DIS != "0")
                {
                    object objTmp = SqlHelper.ExecuteScalar(CommandType.Text, "select DiscountValue from TBDiscountRange where DiscountID='" + EscapeSql(ParamInfo.MEM_DIS) + "' and ClassID='" + EscapeSql(dr["ClassID"].ToString()) + "'");
                    if (objTmp != null)
                    {
                        dr["Discount"] = (Convert.ToDecimal(dr["Discount"]) * Convert.ToDecimal(objTmp)).ToString("0.0");
                    }
                }
                // Unit price after discount, rounded to one decimal place: SPrice 25 at discount
                // 0.7 gives 17.5.
                dr["PriceZ"] = (Convert.ToDecimal(this.gvList.SelectedRows[0].Cells["SPrice0"].Value.ToString()) * Convert.ToDecimal(dr["Discount"])).ToString("0.0");
                dr["Counts"] = this.txtNum.Text;
                // Line total is PriceZ times the entered count without further rounding: 17.5 * 3
                // = 52.5.
                dr["Price"] = (Convert.ToDecimal(dr["PriceZ"]) * Convert.ToDecimal(dr["Counts"]));
                dr["UnitName"] = this.gvList.SelectedRows[0].Cells["UnitName0"].Value.ToString();
                dr["ClassName"] = this.gvList.SelectedRows[0].Cells["ClassName0"].Value.ToString();
                // The server time is fetched for each added line, so each add costs a round trip.
                dr["InDate"] = bsc.GetServerTime();
                dr["InUser"] = ParamInfo.USER_NAME;
                dr["UnitID"] = this.gvList.SelectedRows[0].Cells["UnitID0"].Value.ToString();
                dr["CPrice"] = this.gvList.SelectedRows[0].Cells["CPrice0"].Value.ToString();
                dr["MPrice"] = this.gvList.SelectedRows[0].Cells["MPrice0"].Value.ToString();
                dr["Rate"] = this.gvList.SelectedRows[0].Cells["Rate0"].Value.ToString();

                // A PlaceID holding a comma-separated list (for example "2,5") is replaced by the
                // current ParamInfo.PLACE_ID. A single value such as "3" is copied as it is.
                string strTmp = this.gvList.SelectedRows[0].Cells["PlaceID0"].Value.ToString();
                string[] s = strTmp.Split(new char[] { ',' });
                if (s.Length > 1)
                {
                    dr["PlaceID"] = ParamInfo.PLACE_ID;
                }
                else
                {
                    dr["PlaceID"] = this.gvList.SelectedRows[0].Cells["PlaceID0"].Value.ToString();
                }
                // Fixed markers for a line entered on this screen: InFlag "1", empty memo and
                // target, OrderNo "0".
                dr["InFlag"] = "1";
                dr["Memos"] = "";
                dr["TargetID"] = "";
                dr["OrderNo"] = "0";
                dr["IsStock"] = this.gvList.SelectedRows[0].Cells["IsStock0"].Value.ToString();
                // MenuType is filled from the item's IsCompo0 flag, not from the MenuType0 column.
                dr["MenuType"] = this.gvList.SelectedRows[0].Cells["IsCompo0"].Value.ToString();
                dr["IsDiscount"] = this.gvList.SelectedRows[0].Cells["IsDiscount0"].Value.ToString();
                dtConsum.Rows.Add(dr);
                // The gross total grows by SPrice * Counts and the amount due by the discounted
                // line total; Delete subtracts the same two amounts.
                this.txtPrice.Text = (Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(Convert.ToDecimal(dr["SPrice"]) * Convert.ToDecimal(dr["Counts"]))).ToString("0.0");
                this.txtPriceY.Text = (Convert.ToDecimal(this.txtPriceY.Text) + Convert.ToDecimal(dr["Price"])).ToString("0.0");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void AddConsumS_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Shared click handler for the labels and text boxes; it keeps keyboard focus in the
        /// search box, where all the hotkey flows start.
        /// </summary>
        private void lbTable_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.txtID.Focus();
        }

        /// <summary>
        /// Hides the search box.
        /// </summary>
        private void groupBox1_Enter(object sender, EventArgs e)
        {
            this.txtID.Visible = false;
        }

        /// <summary>
        /// Puts focus back in the search box with its text selected.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.txtID.Focus();
            this.txtID.Select(0, this.txtID.Text.Length);
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// A right-click on an order line selects it first, so a following Delete or → acts on the
        /// row under the mouse.
        /// </summary>
        private void gvConsum_RowContextMenuStripNeeded(object sender, System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            this.gvConsum.Rows[e.RowIndex].Selected = true;
        }

        /// <summary>
        /// Set to 1 while the mouse moves over a grid cell, and to 0 when it moves over the grid
        /// outside cells or presses on the header row.
        /// </summary>
        private int cMenuFlag = 0;

        private void gvConsum_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            cMenuFlag = 0;
        }

        private void gvConsum_CellMouseMove(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            cMenuFlag = 1;
        }

        private void gvConsum_CellMouseDown(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                cMenuFlag = 0;
            }
        }

        private void gvConsum_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.txtID.Focus();
        }

        private void gvList_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.txtID.Focus();
        }

        private void groupBox1_Click(object sender, EventArgs e)
        {
            this.txtID.Focus();
        }

        /// <summary>
        /// Prints a ticket of the current order lines; it does nothing when the order is empty.
        /// Each line shows the item name, with the BuyFlagName value in angle brackets unless that
        /// value is "点单". It also shows the count as a whole number with its unit (2.0 and unit
        /// "bottle" give "2/bottle") and the memo. Errors are shown in a message box rather than
        /// rethrown.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (dtConsum.Rows.Count == 0)
                {
                    return;
                }
                DsReport.AddConsumDataTable dtPrint = new DsReport.AddConsumDataTable();
                DataRow myRow;
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    myRow = dtPrint.NewRow();
                    if (dtConsum.Rows[i]["BuyFlagName"].ToString() == "点单")
                    {
                        myRow["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                    }
                    else
                    {
                        myRow["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "<" + dtConsum.Rows[i]["BuyFlagName"].ToString() + ">";
                    }
                    myRow["NUM"] = Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()).ToString("0") + "/" + dtConsum.Rows[i]["UnitName"].ToString();
                    myRow["MSG"] = dtConsum.Rows[i]["Memos"].ToString();
                    dtPrint.Rows.Add(myRow);
                }
                // Only the title text is passed; the three empty strings leave the ticket's other
                // header fields blank.
                base.PrintAddConsmumTag("顾客消费明细", "", "", "", dtPrint);
                this.txtID.Focus();
                this.txtID.Select(0, this.txtID.Text.Length);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes memo or BuyFlag changes back to TBConsumList for lines whose InFlag is 4,
        /// matching each saved line by InputID and OrderNo. A line whose BuyFlag is "3" gets that
        /// flag with CountFlag reset to 0; every other selected line only has its Memos replaced.
        /// </summary>
        private void InsertMemoMenu(string inputID)
        {
            try
            {
                DataRow[] dr;
                // Select runs against a copy, so the loop works on a snapshot of dtConsum.
                DataTable dt = this.dtConsum.Copy();
                dr = dt.Select("InFlag=4");
                for (int i = 0; i < dr.Length; i++)
                {
                    if (dr[i]["BuyFlag"].ToString().Trim() == "3")
                    {
                        strSql = "UPDATE TBConsumList SET  BuyFlag='" + EscapeSql(dr[i]["BuyFlag"].ToString()) + "',CountFlag=0 WHERE InputID='" + EscapeSql(inputID) + "' AND OrderNo='" + EscapeSql(dr[i]["OrderNo"].ToString()) + "'";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                    }
                    else
                    {
                        strSql = "UPDATE TBConsumList SET Memos='" + EscapeSql(dr[i]["Memos"].ToString()) + "' WHERE InputID='" + EscapeSql(inputID) + "' AND OrderNo='" + EscapeSql(dr[i]["OrderNo"].ToString()) + "'";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Inserts one order line into TBConsumList with SQLite parameters, so the row's values
        /// need no quote escaping. InputID, the order number, the purchase time and CountFlag come
        /// from the caller; the rest comes from the DataRow. BuyType "0", States "1" and TerminalID
        /// "0" are fixed. InUser is ParamInfo.USER_ID, whereas the in-memory row holds the user
        /// name.
        /// </summary>
        private void InsertConsum(DataRow dr, string inputID, int orderNum, DateTime inTime, int countFlag)
        {
            try
            {
                SQLiteParameter[] parameters = new SQLiteParameter[21];
                parameters[0] = new SQLiteParameter("@InputID", inputID);
                parameters[1] = new SQLiteParameter("@OrderNo", orderNum);
                parameters[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());
                parameters[3] = new SQLiteParameter("@SPrice", dr["SPrice"].ToString());
                parameters[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                parameters[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                parameters[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());
                // BuyTime is stored as text in "yyyy-MM-dd HH:mm:ss" form, so it sorts and
                // compares correctly as a string.
                parameters[7] = new SQLiteParameter("@BuyTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                parameters[8] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());
                parameters[9] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());
                parameters[10] = new SQLiteParameter("@BuyType", "0");
                parameters[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());
                parameters[12] = new SQLiteParameter("@CountFlag", countFlag);
                parameters[13] = new SQLiteParameter("@States", "1");
                parameters[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                parameters[15] = new SQLiteParameter("@TerminalID", "0");
                parameters[16] = new SQLiteParameter("@Memos", dr["Memos"].ToString());

                //加弹出风格的款台取本店ID
                string strTmp = dr["PlaceID"].ToString();
                string[] s = strTmp.Split(new char[] { ',' });
                strTmp = "";
                // The PlaceID rule matches AddConsum: a comma-separated list becomes
                // ParamInfo.PLACE_ID, and a single value is used as it is.
                if (s.Length > 1)
                {
                    parameters[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    parameters[17] = new SQLiteParameter("@PlaceID", s[0]);
                }
                strTmp = parameters[17].Value.ToString();

                parameters[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                parameters[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                parameters[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());
                // The column list and the VALUES list must stay in the same order. Each @name
                // binds to its parameter by name, so the parameters array order itself does not
                // matter.
                strSql = "INSERT INTO TBConsumList ";
                strSql += "(InputID,";
                strSql += "OrderNo,";
                strSql += "MenuID,";
                strSql += "SPrice,";
                strSql += "CPrice,";
                strSql += "MPrice,";
                strSql += "Rate,";
                strSql += "BuyTime,";
                strSql += "BuyFlag,";
                strSql += "TargetID,";
                strSql += "BuyType,";
                strSql += "Counts,";
                strSql += "CountFlag,";
                strSql += "States,";
                strSql += "InUser,";
                strSql += "TerminalID,";
                strSql += "Memos,";
                strSql += "PlaceID,";
                strSql += "MenuType,";
                strSql += "UnitID,";
                strSql += "ClassID)";
                strSql += "VALUES";
                strSql += "(@InputID,";
                strSql += "@OrderNo,";
                strSql += "@MenuID,";
                strSql += "@SPrice,";
                strSql += "@CPrice,";
                strSql += "@MPrice,";
                strSql += "@Rate,";
                strSql += "@BuyTime,";
                strSql += "@BuyFlag,";
                strSql += "@TargetID,";
                strSql += "@BuyType,";
                strSql += "@Counts,";
                strSql += "@CountFlag,";
                strSql += "@States,";
                strSql += "@InUser,";
                strSql += "@TerminalID,";
                strSql += "@Memos,";
                strSql += "@PlaceID,";
                strSql += "@MenuType,";
                strSql += "@UnitID,";
                strSql += "@ClassID)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Adjusts stock in TBPlaceGoods for an item and for each of its components. flag sets the
        /// direction: the amount subtracted is count * flag, so flag 1 removes stock and flag -1
        /// adds it back. Errors are shown in a message box and not rethrown, so a caller carries on
        /// even if some updates failed.
        /// </summary>
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock,string placeId)
        {
            try
            {
                SQLiteParameter[] parameters;
                if (isStock == 1)
                {
                    parameters = new SQLiteParameter[3];
                    parameters[0] = new SQLiteParameter("@PlaceID", placeId);
                    parameters[1] = new SQLiteParameter("@MenuID", menuID);
                    // The amount is formatted to two decimals: count 1.5 with flag -1 becomes
                    // "-1.50", so Stock - (-1.50) adds 1.5.
                    parameters[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));
                    strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters);
                }

                // Components listed in TBMenuGoods for this item are adjusted whatever isStock
                // says for the item itself. Each component carries its own IsStock and PlaceID,
                // read from TBMenuList.
                strSql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID='" + EscapeSql(menuID) + "'";
                DataTable dtTmp = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int i = 0; i < dtTmp.Rows.Count; i++)
                {
                    if (dtTmp.Rows[i]["IsStock"].ToString() == "1")
                    {
                        string strTmp = dtTmp.Rows[i]["PlaceID"].ToString();
                        string[] s = strTmp.Split(new char[] { ',' });
                        if (s.Length > 1)
                        {
                            // placeId is reused for each component, so a component's own place
                            // replaces the caller's value from here on.
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = s[0];
                        }
                        parameters = new SQLiteParameter[3];
                        parameters[0] = new SQLiteParameter("@PlaceID", placeId);
                        parameters[1] = new SQLiteParameter("@MenuID", dtTmp.Rows[i]["GoodsID"].ToString());
                        // Component amount is Nums * count * flag: 2 units per item, 3 items sold,
                        // flag 1 subtracts "6.00".
                        parameters[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dtTmp.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));
                        strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parameters);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void tvClass_AfterExpand(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {

        }

        //增加热键关联操作
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            switch (keyData)
            {
                case System.Windows.Forms.Keys.F2:          //简拼编码
                    this.txtID.Focus();
                    this.txtID.Select(0, this.txtID.Text.Length);
                    return true;
                case System.Windows.Forms.Keys.F3:          //数量
                    this.txtNum.Focus();
                    this.txtNum.Select(0, this.txtNum.Text.Length);
                    return true;
                case System.Windows.Forms.Keys.F5:
                    // F5 adds the selected item through the same checks as Enter.
                    CheckAddConsum();
                    return true;
                case System.Windows.Forms.Keys.Left:        //会员
                    // After the member dialog closes with OK, all lines are repriced using
                    // whatever member id ParamInfo.MEM_ID holds at that point.
                    Member frmMember = new Member();
                    if (frmMember.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        CountMemberPrice();
                    }
                    return true;
                case System.Windows.Forms.Keys.Right:        //数量
                    if (dtConsum.Rows.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("没有可结账的商品信息！");
                    }
                    else
                    {
                        // Changes the count of the selected order line to ParamInfo.CHAN_NUM after
                        // the dialog returns OK, then reprices the whole order. Both totals are
                        // rebuilt from scratch there rather than adjusted.
                        ChangeNum frmChan = new ChangeNum();
                        if (frmChan.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            dtConsum.Rows[this.gvConsum.SelectedRows[0].Index]["Counts"] = ParamInfo.CHAN_NUM;

                            CountMemberPrice();
                        }
                    }
                    return true;
                case System.Windows.Forms.Keys.Space:        //结账
                    if (dtConsum.Rows.Count == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("没有可结账的商品信息！");
                    }
                    else
                    {
                        // The checkout dialog gets both totals as text and the live order table.
                        // Only an OK result clears the order, resets both totals to "0.0" and
                        // drops the member id and member discount, so the next sale starts at full
                        // price.
                        CheckOut frmCheck = new CheckOut(this.txtPriceY.Text, this.txtPrice.Text, dtConsum);
                        if (frmCheck.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            this.dtConsum.Rows.Clear();
                            this.lbMember.Text = "会员：";
                            this.txtPrice.Text = "0.0";
                            this.txtPriceY.Text = "0.0";
                            ParamInfo.MEM_DIS = "0";
                            ParamInfo.MEM_ID = "0";
                        }
                    }
                    return true;
                default:
                    return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        /// <summary>
        /// Also runs on Esc, because this button is the form's CancelButton.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds print rows in the same format as btnPrint_Click: flag 0 uses every line of
        /// dtConsum, and flag 1 only the selected grid row, read from its cells. With flag 1 and no
        /// selection, a message is shown and an empty table is returned. Any other flag value also
        /// returns an empty table.
        /// </summary>
        private DataTable LoadSalesData(int flag)
        {
            //flag=0:全部
            //flag=1:指定
            DsReport.AddConsumDataTable dtPrint = new DsReport.AddConsumDataTable();
            DataRow myRow;
            if (flag == 0)
            {
                for (int i = 0; i < this.dtConsum.Rows.Count; i++)
                {
                    myRow = dtPrint.NewRow();
                    if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "点单")
                    {
                        myRow["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                    }
                    else
                    {
                        myRow["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "<" + this.dtConsum.Rows[i]["BuyFlagName"].ToString() + ">";
                    }
                    myRow["NUM"] = Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()).ToString("0") + "/" + dtConsum.Rows[i]["UnitName"].ToString();
                    myRow["MSG"] = dtConsum.Rows[i]["Memos"].ToString();
                    dtPrint.Rows.Add(myRow);
                }
            }
            else if (flag == 1)
            {
                if (this.gvConsum.SelectedRows.Count == 0)
                {
                    this.ShowMessge(1, "请选择要打印的商品信息");
                    return dtPrint;
                }
                myRow = dtPrint.NewRow();
                if (this.gvConsum.SelectedRows[0].Cells["BuyFlagName"].Value.ToString().Trim() == "点单")
                {
                    myRow["NM"] = this.gvConsum.SelectedRows[0].Cells["MenuName"].Value.ToString();
                }
                else
                {
                    myRow["NM"] = this.gvConsum.SelectedRows[0].Cells["MenuName"].Value.ToString() + "<" + this.gvConsum.SelectedRows[0].Cells["BuyFlagName"].Value.ToString() + ">";
                }
                myRow["NUM"] = Convert.ToDecimal(this.gvConsum.SelectedRows[0].Cells["Counts"].Value.ToString()).ToString("0") + "/" + this.gvConsum.SelectedRows[0].Cells["UnitName"].Value.ToString();
                myRow["MSG"] = this.gvConsum.SelectedRows[0].Cells["Memos"].Value.ToString();
                dtPrint.Rows.Add(myRow);
            }
            return dtPrint;
        }

        /// <summary>
        /// Refreshes the clock label once a second (timer1 interval 1000 ms).
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.lbDate.Text = "当前时间：" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Reprices every order line from the database and rebuilds both totals from zero. In the
        /// first pass, discountable lines take their class's rate from the default discount type (1
        /// when the class is missing), and other lines take 1. If a member is set and found, a
        /// second pass multiplies the member type's class rates into the discount of discountable
        /// lines and recomputes. A member id that is not found only resets the label;
        /// ParamInfo.MEM_DIS keeps its previous value.
        /// </summary>
        private void CountMemberPrice()
        {
            DataTable dtTemp;
            DataRow[] dr;
            this.lbMember.Text = "会员：";

            this.txtPrice.Text = "0";
            this.txtPriceY.Text = "0";

            // All default-type rates are loaded once and filtered in memory per line, rather than
            // queried once per line.
            dtTemp = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBDiscountRange where DiscountID in (select DiscountID from TBDiscountType where IsDefault=1)");
            for (int i = 0; i < this.dtConsum.Rows.Count; i++)
            {
                if (this.dtConsum.Rows[i]["IsDiscount"].ToString() == "1")
                {
                    // The filter compares ClassID with the unquoted value, so class ids are
                    // matched as numbers here.
                    dr = dtTemp.Select("ClassID=" + this.dtConsum.Rows[i]["ClassID"].ToString());
                    if (dr.Length > 0)
                    {
                        this.dtConsum.Rows[i]["Discount"] = Convert.ToDecimal(dr[0]["DiscountValue"]).ToString("0.0");
                        // Worked line: SPrice 20, Counts 2, default rate 0.9. This gives Discount
                        // 0.9, PriceZ 18.0 and Price 36.0, adding 40.0 to txtPrice and 36.0 to
                        // txtPriceY.
                        this.dtConsum.Rows[i]["PriceZ"] = (Convert.ToDecimal(this.dtConsum.Rows[i]["SPrice"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Discount"])).ToString("0.0");
                        this.dtConsum.Rows[i]["Price"] = (Convert.ToDecimal(this.dtConsum.Rows[i]["PriceZ"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Counts"])).ToString("0.0");
                    }
                    else
                    {
                        this.dtConsum.Rows[i]["Discount"] = "1";
                        this.dtConsum.Rows[i]["PriceZ"] = Convert.ToDecimal(this.dtConsum.Rows[i]["SPrice"]).ToString("0.0");
                        this.dtConsum.Rows[i]["Price"] = (Convert.ToDecimal(this.dtConsum.Rows[i]["PriceZ"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Counts"])).ToString("0.0");
                    }
                }
                else
                {
                    this.dtConsum.Rows[i]["Discount"] = "1";
                    this.dtConsum.Rows[i]["PriceZ"] = Convert.ToDecimal(this.dtConsum.Rows[i]["SPrice"]).ToString("0.0");
                    this.dtConsum.Rows[i]["Price"] = (Convert.ToDecimal(this.dtConsum.Rows[i]["PriceZ"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Counts"])).ToString("0.0");
                }
                // Totals are summed inside the loop from each line's SPrice * Counts and PriceZ *
                // Counts. Both labels were set to "0" above, so earlier totals do not carry over.
                this.txtPrice.Text = (Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(Convert.ToDecimal(this.dtConsum.Rows[i]["SPrice"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Counts"]))).ToString("0.0");
                this.txtPriceY.Text = (Convert.ToDecimal(this.txtPriceY.Text) + Convert.ToDecimal(Convert.ToDecimal(this.dtConsum.Rows[i]["PriceZ"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Counts"]))).ToString("0.0");
            }
            if (ParamInfo.MEM_ID != "0")
            {
                // The member type's IsDiscount value is read under the alias DiscountID and
                // becomes the member discount type for this sale.
                DataTable dtMember = SqlHelper.ExecuteTables(CommandType.Text, "select *,(select IsDiscount from TBMenberType where TBMenberType.MenberTypeID=TBMenberInfo.MenberTypeID) DiscountID from TBMenberInfo where MenberID='" + EscapeSql(ParamInfo.MEM_ID) + "'");
                if (dtMember.Rows.Count > 0)
                {
                    this.lbMember.Text = "会员：" + dtMember.Rows[0]["MenberName0"].ToString() + "        积分：" + dtMember.Rows[0]["Point"].ToString() + "        金额：" + dtMember.Rows[0]["Amount"].ToString();
                    ParamInfo.MEM_DIS = dtMember.Rows[0]["DiscountID"].ToString();
                    if (ParamInfo.MEM_DIS != "0")
                    {
                        // The totals are restarted before the second pass, which adds every line
                        // again, discounted or not.
                        this.txtPrice.Text = "0";
                        this.txtPriceY.Text = "0";

                        dtTemp = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBDiscountRange where DiscountID='" + EscapeSql(ParamInfo.MEM_DIS) + "'");
                        for (int i = 0; i < this.dtConsum.Rows.Count; i++)
                        {
                            if (this.dtConsum.Rows[i]["IsDiscount"].ToString() == "1")
                            {
                                dr = dtTemp.Select("ClassID=" + this.dtConsum.Rows[i]["ClassID"].ToString());
                                if (dr.Length > 0)
                                {
                                    // The member rate multiplies the rate from the first pass and
                                    // is rounded again: 0.9 * 0.8 = 0.72, stored as 0.7. For the
                                    // worked line this gives PriceZ 14.0 and Price 28.0, so
                                    // txtPriceY becomes 28.0 while txtPrice stays 40.0.
                                    this.dtConsum.Rows[i]["Discount"] = (Convert.ToDecimal(this.dtConsum.Rows[i]["Discount"]) * Convert.ToDecimal(dr[0]["DiscountValue"])).ToString("0.0");
                                    this.dtConsum.Rows[i]["PriceZ"] = (Convert.ToDecimal(this.dtConsum.Rows[i]["SPrice"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Discount"])).ToString("0.0");
                                    this.dtConsum.Rows[i]["Price"] = (Convert.ToDecimal(this.dtConsum.Rows[i]["PriceZ"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Counts"])).ToString("0.0");
                                }
                            }
                            this.txtPrice.Text = (Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(Convert.ToDecimal(this.dtConsum.Rows[i]["SPrice"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Counts"]))).ToString("0.0");
                            this.txtPriceY.Text = (Convert.ToDecimal(this.txtPriceY.Text) + Convert.ToDecimal(Convert.ToDecimal(this.dtConsum.Rows[i]["PriceZ"]) * Convert.ToDecimal(this.dtConsum.Rows[i]["Counts"]))).ToString("0.0");
                        }
                    }
                }
                else
                {
                    this.lbMember.Text = "会员：";
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container, which holds timer1, then lets the base form
        /// dispose its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. gvConsum (order lines) fills the centre, and gvList (search results)
        /// is docked above the bottom panel and starts hidden. The bottom panel holds the search
        /// and quantity boxes, the two total labels, the member line and the status line. The grid
        /// columns are bound by DataPropertyName to the dtConsum and query column names used in
        /// code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            this.txtNum = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbNum = new System.Windows.Forms.Label();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lbID = new System.Windows.Forms.Label();
            this.gvConsum = new System.Windows.Forms.DataGridView();
            this.MenuID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Discount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PriceZ = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Counts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PlaceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Memos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TargetID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.OrderNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsStock = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsDiscount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.txtPrice = new System.Windows.Forms.Label();
            this.lbPrice = new System.Windows.Forms.Label();
            this.pnlNum = new System.Windows.Forms.Panel();
            this.txtPriceY = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lbMember = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbUser = new System.Windows.Forms.Label();
            this.lbDate = new System.Windows.Forms.Label();
            this.btnPrint = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.gvList = new System.Windows.Forms.DataGridView();
            this.MenuID0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuName0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitName0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SPrice0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Stock0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsGuqing0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsStock0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CPrice0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MPrice0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Rate0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuType0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PlaceID0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitID0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassID0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassName0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsCompo0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsDiscount0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gvConsum)).BeginInit();
            this.pnlNum.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvList)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtNum
            // 
            this.txtNum.Font = new System.Drawing.Font("SimSun", 14F);
            this.txtNum.Location = new System.Drawing.Point(437, 57);
            this.txtNum.Name = "txtNum";
            this.txtNum.Size = new System.Drawing.Size(75, 29);
            this.txtNum.TabIndex = 1;
            this.txtNum.Text = "1";
            this.txtNum.Visible = false;
            this.txtNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtNum_KeyDown);
            this.txtNum.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbTable_MouseClick);
            // 
            // lbNum
            // 
            this.lbNum.Location = new System.Drawing.Point(365, 63);
            this.lbNum.Name = "lbNum";
            this.lbNum.Size = new System.Drawing.Size(66, 23);
            this.lbNum.TabIndex = 5;
            this.lbNum.Text = "数量(F3)";
            this.lbNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbNum.Visible = false;
            this.lbNum.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbTable_MouseClick);
            // 
            // txtID
            // 
            this.txtID.Font = new System.Drawing.Font("SimSun", 14F);
            this.txtID.Location = new System.Drawing.Point(129, 59);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(291, 29);
            this.txtID.TabIndex = 0;
            this.txtID.TextChanged += new System.EventHandler(this.txtID_TextChanged);
            this.txtID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtID_KeyDown);
            this.txtID.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbTable_MouseClick);
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(12, 63);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(111, 23);
            this.lbID.TabIndex = 3;
            this.lbID.Text = "简拼/编码(F2)";
            this.lbID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbID.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbTable_MouseClick);
            // 
            // gvConsum
            // 
            this.gvConsum.AllowUserToAddRows = false;
            this.gvConsum.AllowUserToDeleteRows = false;
            this.gvConsum.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvConsum.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvConsum.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.gvConsum.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvConsum.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvConsum.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MenuID,
            this.MenuName,
            this.SPrice,
            this.Discount,
            this.PriceZ,
            this.Counts,
            this.Price,
            this.UnitName,
            this.ClassName,
            this.InDate,
            this.InUser,
            this.UnitID,
            this.ClassID,
            this.CPrice,
            this.MPrice,
            this.Rate,
            this.PlaceID,
            this.InFlag,
            this.Memos,
            this.TargetID,
            this.OrderNo,
            this.IsStock,
            this.MenuType,
            this.IsDiscount});
            this.gvConsum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gvConsum.EnableHeadersVisualStyles = false;
            this.gvConsum.Location = new System.Drawing.Point(0, 0);
            this.gvConsum.MultiSelect = false;
            this.gvConsum.Name = "gvConsum";
            this.gvConsum.ReadOnly = true;
            this.gvConsum.RowHeadersVisible = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gvConsum.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gvConsum.RowTemplate.Height = 23;
            this.gvConsum.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvConsum.Size = new System.Drawing.Size(1074, 400);
            this.gvConsum.TabIndex = 16;
            this.gvConsum.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gvConsum_MouseMove);
            this.gvConsum.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gvConsum_MouseClick);
            this.gvConsum.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvConsum_CellMouseDown);
            this.gvConsum.CellMouseMove += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvConsum_CellMouseMove);
            this.gvConsum.RowContextMenuStripNeeded += new System.Windows.Forms.DataGridViewRowContextMenuStripNeededEventHandler(this.gvConsum_RowContextMenuStripNeeded);
            // 
            // MenuID
            // 
            this.MenuID.DataPropertyName = "MenuID";
            this.MenuID.HeaderText = "MenuID";
            this.MenuID.Name = "MenuID";
            this.MenuID.ReadOnly = true;
            this.MenuID.Visible = false;
            // 
            // MenuName
            // 
            this.MenuName.DataPropertyName = "MenuName";
            this.MenuName.FillWeight = 150F;
            this.MenuName.HeaderText = "名称";
            this.MenuName.MinimumWidth = 150;
            this.MenuName.Name = "MenuName";
            this.MenuName.ReadOnly = true;
            // 
            // SPrice
            // 
            this.SPrice.DataPropertyName = "SPrice";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N1";
            dataGridViewCellStyle3.NullValue = "0";
            this.SPrice.DefaultCellStyle = dataGridViewCellStyle3;
            this.SPrice.HeaderText = "单价";
            this.SPrice.MinimumWidth = 100;
            this.SPrice.Name = "SPrice";
            this.SPrice.ReadOnly = true;
            // 
            // Discount
            // 
            this.Discount.DataPropertyName = "Discount";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Discount.DefaultCellStyle = dataGridViewCellStyle4;
            this.Discount.HeaderText = "折扣";
            this.Discount.MinimumWidth = 100;
            this.Discount.Name = "Discount";
            this.Discount.ReadOnly = true;
            // 
            // PriceZ
            // 
            this.PriceZ.DataPropertyName = "PriceZ";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.PriceZ.DefaultCellStyle = dataGridViewCellStyle5;
            this.PriceZ.HeaderText = "折后价";
            this.PriceZ.MinimumWidth = 100;
            this.PriceZ.Name = "PriceZ";
            this.PriceZ.ReadOnly = true;
            // 
            // Counts
            // 
            this.Counts.DataPropertyName = "Counts";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N1";
            dataGridViewCellStyle6.NullValue = "0";
            this.Counts.DefaultCellStyle = dataGridViewCellStyle6;
            this.Counts.HeaderText = "数量";
            this.Counts.MinimumWidth = 100;
            this.Counts.Name = "Counts";
            this.Counts.ReadOnly = true;
            // 
            // Price
            // 
            this.Price.DataPropertyName = "Price";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N1";
            dataGridViewCellStyle7.NullValue = "0";
            this.Price.DefaultCellStyle = dataGridViewCellStyle7;
            this.Price.HeaderText = "金额";
            this.Price.MinimumWidth = 100;
            this.Price.Name = "Price";
            this.Price.ReadOnly = true;
            // 
            // UnitName
            // 
            this.UnitName.DataPropertyName = "UnitName";
            this.UnitName.HeaderText = "单位";
            this.UnitName.MinimumWidth = 100;
            this.UnitName.Name = "UnitName";
            this.UnitName.ReadOnly = true;
            // 
            // ClassName
            // 
            this.ClassName.DataPropertyName = "ClassName";
            this.ClassName.HeaderText = "类别";
            this.ClassName.MinimumWidth = 100;
            this.ClassName.Name = "ClassName";
            this.ClassName.ReadOnly = true;
            // 
            // InDate
            // 
            this.InDate.DataPropertyName = "InDate";
            this.InDate.HeaderText = "时间";
            this.InDate.MinimumWidth = 100;
            this.InDate.Name = "InDate";
            this.InDate.ReadOnly = true;
            // 
            // InUser
            // 
            this.InUser.DataPropertyName = "InUser";
            this.InUser.HeaderText = "操作员";
            this.InUser.MinimumWidth = 100;
            this.InUser.Name = "InUser";
            this.InUser.ReadOnly = true;
            // 
            // UnitID
            // 
            this.UnitID.DataPropertyName = "UnitID";
            this.UnitID.HeaderText = "UnitID";
            this.UnitID.Name = "UnitID";
            this.UnitID.ReadOnly = true;
            this.UnitID.Visible = false;
            // 
            // ClassID
            // 
            this.ClassID.DataPropertyName = "ClassID";
            this.ClassID.HeaderText = "ClassID";
            this.ClassID.Name = "ClassID";
            this.ClassID.ReadOnly = true;
            this.ClassID.Visible = false;
            // 
            // CPrice
            // 
            this.CPrice.DataPropertyName = "CPrice";
            this.CPrice.HeaderText = "CPrice";
            this.CPrice.Name = "CPrice";
            this.CPrice.ReadOnly = true;
            this.CPrice.Visible = false;
            // 
            // MPrice
            // 
            this.MPrice.DataPropertyName = "MPrice";
            this.MPrice.HeaderText = "MPrice";
            this.MPrice.Name = "MPrice";
            this.MPrice.ReadOnly = true;
            this.MPrice.Visible = false;
            // 
            // Rate
            // 
            this.Rate.DataPropertyName = "Rate";
            this.Rate.HeaderText = "Rate";
            this.Rate.Name = "Rate";
            this.Rate.ReadOnly = true;
            this.Rate.Visible = false;
            // 
            // PlaceID
            // 
            this.PlaceID.DataPropertyName = "PlaceID";
            this.PlaceID.HeaderText = "PlaceID";
            this.PlaceID.Name = "PlaceID";
            this.PlaceID.ReadOnly = true;
            this.PlaceID.Visible = false;
            // 
            // InFlag
            // 
            this.InFlag.DataPropertyName = "InFlag";
            this.InFlag.HeaderText = "InFlag";
            this.InFlag.Name = "InFlag";
            this.InFlag.ReadOnly = true;
            this.InFlag.Visible = false;
            // 
            // Memos
            // 
            this.Memos.DataPropertyName = "Memos";
            this.Memos.HeaderText = "Memos";
            this.Memos.Name = "Memos";
            this.Memos.ReadOnly = true;
            this.Memos.Visible = false;
            // 
            // TargetID
            // 
            this.TargetID.DataPropertyName = "TargetID";
            this.TargetID.HeaderText = "TargetID";
            this.TargetID.Name = "TargetID";
            this.TargetID.ReadOnly = true;
            this.TargetID.Visible = false;
            // 
            // OrderNo
            // 
            this.OrderNo.DataPropertyName = "OrderNo";
            this.OrderNo.HeaderText = "OrderNo";
            this.OrderNo.Name = "OrderNo";
            this.OrderNo.ReadOnly = true;
            this.OrderNo.Visible = false;
            // 
            // IsStock
            // 
            this.IsStock.DataPropertyName = "IsStock";
            this.IsStock.HeaderText = "IsStock";
            this.IsStock.Name = "IsStock";
            this.IsStock.ReadOnly = true;
            this.IsStock.Visible = false;
            // 
            // MenuType
            // 
            this.MenuType.DataPropertyName = "MenuType";
            this.MenuType.HeaderText = "MenuType";
            this.MenuType.Name = "MenuType";
            this.MenuType.ReadOnly = true;
            this.MenuType.Visible = false;
            // 
            // IsDiscount
            // 
            this.IsDiscount.DataPropertyName = "IsDiscount";
            this.IsDiscount.HeaderText = "IsDiscount";
            this.IsDiscount.Name = "IsDiscount";
            this.IsDiscount.ReadOnly = true;
            this.IsDiscount.Visible = false;
            // 
            // txtPrice
            // 
            this.txtPrice.AutoSize = true;
            this.txtPrice.Font = new System.Drawing.Font("SimHei", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtPrice.ForeColor = System.Drawing.Color.Red;
            this.txtPrice.Location = new System.Drawing.Point(625, 64);
            this.txtPrice.Name = "txtPrice";
            this.txtPrice.Size = new System.Drawing.Size(49, 24);
            this.txtPrice.TabIndex = 21;
            this.txtPrice.Text = "0.0";
            this.txtPrice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbTable_MouseClick);
            // 
            // lbPrice
            // 
            this.lbPrice.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbPrice.ForeColor = System.Drawing.Color.DarkGreen;
            this.lbPrice.Location = new System.Drawing.Point(536, 64);
            this.lbPrice.Name = "lbPrice";
            this.lbPrice.Size = new System.Drawing.Size(102, 23);
            this.lbPrice.TabIndex = 20;
            this.lbPrice.Text = "消费总额：";
            this.lbPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbPrice.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbTable_MouseClick);
            // 
            // pnlNum
            // 
            this.pnlNum.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.pnlNum.Controls.Add(this.txtPriceY);
            this.pnlNum.Controls.Add(this.label4);
            this.pnlNum.Controls.Add(this.groupBox3);
            this.pnlNum.Controls.Add(this.groupBox1);
            this.pnlNum.Controls.Add(this.lbID);
            this.pnlNum.Controls.Add(this.txtNum);
            this.pnlNum.Controls.Add(this.btnPrint);
            this.pnlNum.Controls.Add(this.txtPrice);
            this.pnlNum.Controls.Add(this.txtID);
            this.pnlNum.Controls.Add(this.lbNum);
            this.pnlNum.Controls.Add(this.lbPrice);
            this.pnlNum.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlNum.Location = new System.Drawing.Point(0, 590);
            this.pnlNum.Name = "pnlNum";
            this.pnlNum.Size = new System.Drawing.Size(1080, 147);
            this.pnlNum.TabIndex = 101;
            // 
            // txtPriceY
            // 
            this.txtPriceY.AutoSize = true;
            this.txtPriceY.Font = new System.Drawing.Font("Microsoft YaHei", 36F, System.Drawing.FontStyle.Bold);
            this.txtPriceY.ForeColor = System.Drawing.Color.Red;
            this.txtPriceY.Location = new System.Drawing.Point(837, 41);
            this.txtPriceY.Name = "txtPriceY";
            this.txtPriceY.Size = new System.Drawing.Size(102, 64);
            this.txtPriceY.TabIndex = 107;
            this.txtPriceY.Text = "0.0";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.Color.DarkGreen;
            this.label4.Location = new System.Drawing.Point(720, 53);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(129, 40);
            this.label4.TabIndex = 106;
            this.label4.Text = "应收金额：";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.lbMember);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(1080, 36);
            this.groupBox3.TabIndex = 105;
            this.groupBox3.TabStop = false;
            // 
            // lbMember
            // 
            this.lbMember.AutoSize = true;
            this.lbMember.Location = new System.Drawing.Point(21, 15);
            this.lbMember.Name = "lbMember";
            this.lbMember.Size = new System.Drawing.Size(41, 12);
            this.lbMember.TabIndex = 104;
            this.lbMember.Text = "会员：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lbUser);
            this.groupBox1.Controls.Add(this.lbDate);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBox1.Location = new System.Drawing.Point(0, 111);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(1080, 36);
            this.groupBox1.TabIndex = 104;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(191, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(395, 12);
            this.label1.TabIndex = 105;
            this.label1.Text = "结账：空格           删除：Del          会员：<-         数量：->";
            // 
            // lbUser
            // 
            this.lbUser.AutoSize = true;
            this.lbUser.Location = new System.Drawing.Point(21, 15);
            this.lbUser.Name = "lbUser";
            this.lbUser.Size = new System.Drawing.Size(53, 12);
            this.lbUser.TabIndex = 104;
            this.lbUser.Text = "操作员：";
            // 
            // lbDate
            // 
            this.lbDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lbDate.AutoSize = true;
            this.lbDate.Location = new System.Drawing.Point(898, 15);
            this.lbDate.Name = "lbDate";
            this.lbDate.Size = new System.Drawing.Size(41, 12);
            this.lbDate.TabIndex = 103;
            this.lbDate.Text = "label1";
            // 
            // btnPrint
            // 
            this.btnPrint.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPrint.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnMin1;
            this.btnPrint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPrint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.ForeColor = System.Drawing.Color.DarkGreen;
            this.btnPrint.Location = new System.Drawing.Point(3, 75);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(41, 30);
            this.btnPrint.TabIndex = 102;
            this.btnPrint.Text = "打印小票";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Visible = false;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // button1
            // 
            this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button1.Location = new System.Drawing.Point(454, 145);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(38, 23);
            this.button1.TabIndex = 104;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // gvList
            // 
            this.gvList.AllowUserToAddRows = false;
            this.gvList.AllowUserToDeleteRows = false;
            this.gvList.AllowUserToOrderColumns = true;
            this.gvList.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.gvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MenuID0,
            this.MenuName0,
            this.UnitName0,
            this.SPrice0,
            this.Stock0,
            this.IsGuqing0,
            this.IsStock0,
            this.CPrice0,
            this.MPrice0,
            this.Rate0,
            this.MenuType0,
            this.PlaceID0,
            this.UnitID0,
            this.ClassID0,
            this.ClassName0,
            this.IsCompo0,
            this.IsDiscount0,
            this.AutoCol});
            this.gvList.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gvList.EnableHeadersVisualStyles = false;
            this.gvList.Location = new System.Drawing.Point(0, 477);
            this.gvList.MultiSelect = false;
            this.gvList.Name = "gvList";
            this.gvList.ReadOnly = true;
            this.gvList.RowHeadersVisible = false;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            this.gvList.RowsDefaultCellStyle = dataGridViewCellStyle9;
            this.gvList.RowTemplate.Height = 23;
            this.gvList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvList.Size = new System.Drawing.Size(1080, 113);
            this.gvList.TabIndex = 105;
            this.gvList.Visible = false;
            this.gvList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.gvList_MouseClick);
            this.gvList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvList_KeyDown);
            // 
            // MenuID0
            // 
            this.MenuID0.DataPropertyName = "MenuID0";
            this.MenuID0.HeaderText = "编号";
            this.MenuID0.Name = "MenuID0";
            this.MenuID0.ReadOnly = true;
            this.MenuID0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MenuID0.Width = 60;
            // 
            // MenuName0
            // 
            this.MenuName0.DataPropertyName = "MenuName0";
            this.MenuName0.HeaderText = "名称";
            this.MenuName0.Name = "MenuName0";
            this.MenuName0.ReadOnly = true;
            this.MenuName0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.MenuName0.Width = 120;
            // 
            // UnitName0
            // 
            this.UnitName0.DataPropertyName = "UnitName0";
            this.UnitName0.HeaderText = "单位";
            this.UnitName0.Name = "UnitName0";
            this.UnitName0.ReadOnly = true;
            this.UnitName0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.UnitName0.Width = 55;
            // 
            // SPrice0
            // 
            this.SPrice0.DataPropertyName = "SPrice0";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle10.Format = "N1";
            dataGridViewCellStyle10.NullValue = "0";
            this.SPrice0.DefaultCellStyle = dataGridViewCellStyle10;
            this.SPrice0.HeaderText = "单价";
            this.SPrice0.Name = "SPrice0";
            this.SPrice0.ReadOnly = true;
            this.SPrice0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SPrice0.Width = 55;
            // 
            // Stock0
            // 
            this.Stock0.DataPropertyName = "Stock0";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "N1";
            dataGridViewCellStyle11.NullValue = "0";
            this.Stock0.DefaultCellStyle = dataGridViewCellStyle11;
            this.Stock0.HeaderText = "库存";
            this.Stock0.Name = "Stock0";
            this.Stock0.ReadOnly = true;
            this.Stock0.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Stock0.Width = 55;
            // 
            // IsGuqing0
            // 
            this.IsGuqing0.DataPropertyName = "IsGuqing0";
            this.IsGuqing0.HeaderText = "IsGuqing";
            this.IsGuqing0.Name = "IsGuqing0";
            this.IsGuqing0.ReadOnly = true;
            this.IsGuqing0.Visible = false;
            // 
            // IsStock0
            // 
            this.IsStock0.DataPropertyName = "IsStock0";
            this.IsStock0.HeaderText = "IsStock";
            this.IsStock0.Name = "IsStock0";
            this.IsStock0.ReadOnly = true;
            this.IsStock0.Visible = false;
            // 
            // CPrice0
            // 
            this.CPrice0.DataPropertyName = "CPrice0";
            this.CPrice0.HeaderText = "CPrice";
            this.CPrice0.Name = "CPrice0";
            this.CPrice0.ReadOnly = true;
            this.CPrice0.Visible = false;
            // 
            // MPrice0
            // 
            this.MPrice0.DataPropertyName = "MPrice0";
            this.MPrice0.HeaderText = "MPrice";
            this.MPrice0.Name = "MPrice0";
            this.MPrice0.ReadOnly = true;
            this.MPrice0.Visible = false;
            // 
            // Rate0
            // 
            this.Rate0.DataPropertyName = "Rate0";
            this.Rate0.HeaderText = "Rate";
            this.Rate0.Name = "Rate0";
            this.Rate0.ReadOnly = true;
            this.Rate0.Visible = false;
            // 
            // MenuType0
            // 
            this.MenuType0.DataPropertyName = "MenuType0";
            this.MenuType0.HeaderText = "MenuType";
            this.MenuType0.Name = "MenuType0";
            this.MenuType0.ReadOnly = true;
            this.MenuType0.Visible = false;
            // 
            // PlaceID0
            // 
            this.PlaceID0.DataPropertyName = "PlaceID0";
            this.PlaceID0.HeaderText = "PlaceID";
            this.PlaceID0.Name = "PlaceID0";
            this.PlaceID0.ReadOnly = true;
            this.PlaceID0.Visible = false;
            // 
            // UnitID0
            // 
            this.UnitID0.DataPropertyName = "UnitID0";
            this.UnitID0.HeaderText = "UnitID";
            this.UnitID0.Name = "UnitID0";
            this.UnitID0.ReadOnly = true;
            this.UnitID0.Visible = false;
            // 
            // ClassID0
            // 
            this.ClassID0.DataPropertyName = "ClassID0";
            this.ClassID0.HeaderText = "ClassID0";
            this.ClassID0.Name = "ClassID0";
            this.ClassID0.ReadOnly = true;
            this.ClassID0.Visible = false;
            // 
            // ClassName0
            // 
            this.ClassName0.DataPropertyName = "ClassName0";
            this.ClassName0.HeaderText = "ClassName0";
            this.ClassName0.Name = "ClassName0";
            this.ClassName0.ReadOnly = true;
            this.ClassName0.Visible = false;
            // 
            // IsCompo0
            // 
            this.IsCompo0.DataPropertyName = "IsCompo0";
            this.IsCompo0.HeaderText = "IsCompo0";
            this.IsCompo0.Name = "IsCompo0";
            this.IsCompo0.ReadOnly = true;
            this.IsCompo0.Visible = false;
            // 
            // IsDiscount0
            // 
            this.IsDiscount0.DataPropertyName = "IsDiscount";
            this.IsDiscount0.HeaderText = "IsDiscount";
            this.IsDiscount0.Name = "IsDiscount0";
            this.IsDiscount0.ReadOnly = true;
            this.IsDiscount0.Visible = false;
            // 
            // AutoCol
            // 
            this.AutoCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.AutoCol.HeaderText = "";
            this.AutoCol.Name = "AutoCol";
            this.AutoCol.ReadOnly = true;
            // 
            // timer1
            // 
            this.timer1.Enabled = true;
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(1080, 477);
            this.groupBox2.TabIndex = 106;
            this.groupBox2.TabStop = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.gvConsum);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 74);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1074, 400);
            this.panel2.TabIndex = 18;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 17);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1074, 57);
            this.panel1.TabIndex = 17;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Image = global::TortaVo.RENRONIX.Properties.Resources.未标题_1;
            this.pictureBox1.Location = new System.Drawing.Point(752, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(48, 48);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft YaHei", 15.75F, System.Drawing.FontStyle.Bold);
            this.label2.ForeColor = System.Drawing.Color.DarkGreen;
            this.label2.Location = new System.Drawing.Point(804, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(243, 28);
            this.label2.TabIndex = 0;
            this.label2.Text = "BOSS 中国店铺管理系统";
            // 
            // AddConsumS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button1;
            this.ClientSize = new System.Drawing.Size(1080, 737);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.gvList);
            this.Controls.Add(this.pnlNum);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "AddConsumS";
            this.Text = "增加消费";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.AddConsumS_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.AddConsumS_MouseClick);
            this.Activated += new System.EventHandler(this.AddConsumS_Activated);
            ((System.ComponentModel.ISupportInitialize)(this.gvConsum)).EndInit();
            this.pnlNum.ResumeLayout(false);
            this.pnlNum.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvList)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Quantity input read by the add and validation code; it starts at "1".
        /// </summary>
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtNum;
        private System.Windows.Forms.Label lbNum;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lbID;
        /// <summary>
        /// Read-only, single-select, full-row grid bound to dtConsum; its selected row index is
        /// used to address dtConsum rows.
        /// </summary>
        private System.Windows.Forms.DataGridView gvConsum;
        /// <summary>
        /// Label holding the running gross total (SPrice * Counts summed); code parses and rewrites
        /// its text.
        /// </summary>
        private System.Windows.Forms.Label txtPrice;
        private System.Windows.Forms.Label lbPrice;
        private System.Windows.Forms.Panel pnlNum;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Search result grid; its visibility decides which grid the arrow and Delete keys act on
        /// in txtID_KeyDown.
        /// </summary>
        private System.Windows.Forms.DataGridView gvList;
        private System.Windows.Forms.Label lbDate;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbUser;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        /// <summary>
        /// Label holding the running discounted amount due; this text is handed to the checkout
        /// dialog.
        /// </summary>
        private System.Windows.Forms.Label txtPriceY;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// Shows the name, points and balance of the current member, or the bare prefix when no
        /// member is set.
        /// </summary>
        private System.Windows.Forms.Label lbMember;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuID0;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuName0;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitName0;
        private System.Windows.Forms.DataGridViewTextBoxColumn SPrice0;
        private System.Windows.Forms.DataGridViewTextBoxColumn Stock0;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsGuqing0;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsStock0;
        private System.Windows.Forms.DataGridViewTextBoxColumn CPrice0;
        private System.Windows.Forms.DataGridViewTextBoxColumn MPrice0;
        private System.Windows.Forms.DataGridViewTextBoxColumn Rate0;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuType0;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlaceID0;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitID0;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassID0;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassName0;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsCompo0;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsDiscount0;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCol;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuID;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn Discount;
        private System.Windows.Forms.DataGridViewTextBoxColumn PriceZ;
        private System.Windows.Forms.DataGridViewTextBoxColumn Counts;
        private System.Windows.Forms.DataGridViewTextBoxColumn Price;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassName;
        private System.Windows.Forms.DataGridViewTextBoxColumn InDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn InUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassID;
        private System.Windows.Forms.DataGridViewTextBoxColumn CPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn MPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn Rate;
        private System.Windows.Forms.DataGridViewTextBoxColumn PlaceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn InFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn Memos;
        private System.Windows.Forms.DataGridViewTextBoxColumn TargetID;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrderNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsStock;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuType;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsDiscount;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label2;
    }
}
