/*
 * Adds one dish to the order table `dtConsum` and then recomputes the totals. The dish comes
 * either from the selected row of `gvList` (first tab) or from the pipe-separated `Tag` of the
 * selected `tvClass` node. `jisuanJine` sums the row prices and subtracts the class discounts of
 * the default discount type. It then rounds the result into `txtPriceY` and calls `zhaoLing`,
 * after which `AddConsum` may send that total to a serial customer display. The tree handlers
 * decide which quantity box `AddConsum` reads: a double-click opens `pnlNum` with `txtNumP`, while
 * a plain selection hides it and leaves `txtNum` in use. `SHOW_FLAG` is shared state: `AddConsum`
 * binds `dtConsum` on first use and clears the flag, and `cMenu_Opening` offers different row
 * actions depending on it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using System.IO.Ports;


namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddConsumB : BaseForm
    {
        /// <summary>
        /// Builds one new row from the chosen dish, appends it to `dtConsum` and refreshes the
        /// totals. It returns early, adding nothing, when the dish is sold out or when the user
        /// declines a sale with no stock. Any exception, such as a non-numeric quantity, is thrown
        /// again to the caller.
        /// </summary>
        private void AddConsum()
        {
            try
            {
                // While `SHOW_FLAG` is 1 the grid is not yet showing the new order table. The
                // table is created and bound once, and the flag is cleared so later adds reuse the
                // same table.
                if (SHOW_FLAG == 1)
                {
                    CreateConsumTable();
                    gvConsum.DataSource = dtConsum;
                    SHOW_FLAG = 0;
                }
                //点菜
                if (tabMenu.SelectedIndex == 0)
                {
                    // `IsGuqing0` equal to "1" marks a sold-out dish. The user gets a "sold out,
                    // sales paused" message and no row is added.
                    if (gvList.SelectedRows[0].Cells["IsGuqing0"].Value.ToString() == "1")
                    { ShowMessge(1, "因此产品已沽清，暂停销售！"); return; }
                    // The stock prompt appears only for stock-tracked items (`IsStock0` "1") whose
                    // stock is zero or negative. Answering No cancels the add, and Yes continues
                    // and sells anyway.
                    if (gvList.SelectedRows[0].Cells["IsStock0"].Value.ToString() == "1"&&Convert.ToDecimal( gvList.SelectedRows[0].Cells["Stock0"].Value.ToString())<=0)
                    {
                        if (ShowMessge(1, "库存不足，是否要进行销售？",MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                  
                    DataRow dr = dtConsum.NewRow();
                    dr["States"] = "已点";
                    dr["MenuID"] = gvList.SelectedRows[0].Cells["MenuID0"].Value.ToString();
                    dr["MenuName"] = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                    dr["SPrice"] = gvList.SelectedRows[0].Cells["SPrice0"].Value.ToString();
                    // A visible `pnlNum` means the dish was opened by double-click, so its
                    // quantity box `txtNumP` is used; otherwise the inline `txtNum` is used.
                    if (pnlNum.Visible)
                    { dr["Counts"] = txtNumP.Text; }
                    else
                    { dr["Counts"] = txtNum.Text; }
                    // Line total is unit price times quantity, for example `SPrice` 12.5 and
                    // `Counts` 3 give 37.5. A quantity text that is not a number makes `Convert`
                    // throw, and no row is added.
                    dr["Price"] = 
                        Convert .ToDecimal( Convert.ToDecimal(dr["SPrice"]) * Convert.ToDecimal(dr["Counts"]));

                    dr["BuyFlag"] = "1";
                    dr["BuyFlagName"] = "点单";
                    dr["UnitName"] = gvList.SelectedRows[0].Cells["UnitName0"].Value.ToString();
                    dr["ClassName"] = gvList.SelectedRows[0].Cells["ClassName0"].Value.ToString();
                    dr["InDate"] = d.GetServerTime();
                    dr["InUser"] = ParamInfo.USER_NAME;
                    dr["UnitID"] = gvList.SelectedRows[0].Cells["UnitID0"].Value.ToString();
                    dr["ClassID"] = gvList.SelectedRows[0].Cells["ClassID0"].Value.ToString();
                    dr["CPrice"] = gvList.SelectedRows[0].Cells["CPrice0"].Value.ToString();
                    dr["MPrice"] = gvList.SelectedRows[0].Cells["MPrice0"].Value.ToString();
                    dr["Rate"] = gvList.SelectedRows[0].Cells["Rate0"].Value.ToString();
                    // `PlaceID0` may hold several comma-separated places. With more than one, the
                    // row takes the current `ParamInfo.PLACE_ID`; with a single value, that value
                    // is copied as is.
                    string [] p = gvList.SelectedRows[0].Cells["PlaceID0"].Value.ToString().Split(',');
                    if (p.Length > 1)
                    {
                        dr["PlaceID"] = ParamInfo.PLACE_ID;
                     }
                    else
                    {
                        dr["PlaceID"] = gvList.SelectedRows[0].Cells["PlaceID0"].Value.ToString();
                    }
                    dr["InFlag"] = "1";
                    dr["Memos"] = "";
                    dr["TargetID"] = "";
                    dr["OrderNo"] = "0";
                    dr["IsStock"] = gvList.SelectedRows[0].Cells["IsStock0"].Value.ToString();
                    dr["MenuType"] = gvList.SelectedRows[0].Cells["IsCompo0"].Value.ToString();
                    dtConsum.Rows.Add(dr);
                }
                else
                {
                    // The node `Tag` must hold at least 15 '|'-separated fields: 0 `MenuID`, 1
                    // name, 2 unit name, 3 sale price, 4 stock, 5 sold-out flag, 6 stock-tracked
                    // flag, 7 `CPrice`, 8 `MPrice`, 9 `Rate`, 10 place list, 11 `ClassID`, 12
                    // class name, 13 `UnitID`, 14 menu type. A shorter tag throws an index error.
                    string v = tvClass.SelectedNode.Tag.ToString();
                    string[] p = v.Split('|');
                    if (p[5] == "1")
                    { ShowMessge(1, "因此产品已沽清，暂停销售！"); return; }
                    // Same stock rule as the grid branch, using field 6 as the tracked flag and
                    // field 4 as the stock amount.
                    if (p[6] == "1" && Convert.ToDecimal(p[4] ) <= 0)
                    {
                        if (ShowMessge(1, "库存不足，是否要进行销售？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            return;
                    }
                    DataRow dr = dtConsum.NewRow();
                    dr["States"] = "已点";
                    dr["MenuID"] = p[0];
                    dr["MenuName"] = p[1];
                    dr["SPrice"] = p[3];
                    if (pnlNum.Visible)
                    { dr["Counts"] = txtNumP.Text; }
                    else
                    { dr["Counts"] = txtNum.Text; }
                    dr["Price"] = Convert .ToDecimal ( Convert.ToDecimal(dr["SPrice"]) * Convert.ToDecimal(dr["Counts"]));
                    dr["BuyFlag"] = "1";
                    dr["BuyFlagName"] = "点单";
                    dr["UnitName"] = p[2];
                     dr["ClassName"] = p[12]; //分类名称
                    dr["InDate"] = d.GetServerTime();
                    dr["InUser"] = ParamInfo.USER_NAME;
                    dr["UnitID"] = p[13];
                    dr["ClassID"] = p[11];
                    dr["CPrice"] = p[7];
                    dr["MPrice"] = p[8];
                    dr["Rate"] = p[9];
                    string[] m = p[10].Split(',');
                    if (m.Length > 1)
                    {
                        dr["PlaceID"] = ParamInfo.PLACE_ID;
                    }
                    else
                    {
                        dr["PlaceID"] = p[10];
                    }
                    dr["InFlag"] = "1";
                    dr["Memos"] = "";
                    dr["TargetID"] = "";
                    dr["OrderNo"] = "0";
                    dr["IsStock"] = p[6];
                    // Here the menu type is stored as an integer, while the grid branch stores the
                    // `IsCompo0` cell text.
                    dr["MenuType"] = Convert.ToInt32(p[14]);
                    dtConsum.Rows.Add(dr);

                }
                // Totals are recomputed before the display step, because the customer display
                // reads `txtPriceY`, which `jisuanJine` sets.
                jisuanJine();
                if (ParamInfo.KEXIAN != "0")
                {
                    // `KEXIAN` "0" turns the customer display off. Any other value is used as the
                    // COM port number, opened at 2400 baud, 8 data bits and one stop bit, and the
                    // display shows the rounded total.
                    disliay = new CustomerDisplay("COM" + ParamInfo.KEXIAN, int.Parse("2400"), StopBits.One.ToString(), 8);
                    disliay.DispiayType = CustomerDispiayType.Total;
                    disliay.DisplayData(txtPriceY.Text );
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        /// <summary>
        /// 算总金额
        /// </summary>
        private void jisuanJine()
        {
            // Sums `Price` over every row of `dtConsum`, including rows with `BuyFlag` 3.
            // `txtPrice` therefore shows the gross amount before any discount.
            decimal priceAll = 0;
            for (int i = 0; i < dtConsum.Rows.Count; i++)
            {
                priceAll += Convert.ToDecimal(dtConsum.Rows[i]["Price"].ToString());
            }
            txtPrice.Text = priceAll.ToString("0.0");

            // Only the first row of the active default discount type is used. With none found,
            // `Discount` stays 0 and the payable amount equals the gross amount.
            sql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";
            DataTable TableDiscount = SqlHelper.ExecuteTables(CommandType.Text, sql);
            DataTable TableRange;
            decimal Discount = 0;
            if (TableDiscount.Rows.Count > 0)
            {
                //1.按属性折扣
                if (TableDiscount.Rows[0]["DiscountFlag"].ToString() == "0")
                {
                    sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + TableDiscount.Rows[0]["DiscountID"];
                    TableRange = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    for (int i = 0; i < TableRange.Rows.Count; i++)
                    {
                         // Matches order rows of the range's class while skipping rows with
                         // `BuyFlag` 3, so those rows are never discounted. `ClassID` is inserted
                         // unquoted into the filter, so it has to be numeric.
                         DataRow[] drs = dtConsum.Select("BuyFlag<>3 AND ClassID="+TableRange .Rows [i]["ClassID"].ToString  ( ));
                         for(int j=0;j<drs.Length;j++)
                         {
                             // `DiscountValue` is the fraction still charged, and one minus it is
                             // taken off. For example, a 100 line with `DiscountValue` 0.8 adds 20
                             // to `Discount`.
                             Discount += Convert.ToDecimal(drs[j]["Price"]) * (1-Convert.ToDecimal(TableRange.Rows[i]["DiscountValue"]));
                         }
                    }
                }
                else
                    if (TableDiscount.Rows[0]["DiscountFlag"].ToString() == "1")
                    {
                        //2.按日期折扣
                        if (TableDiscount.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "1")
                        {
                            // Reached only when the column named after today's English weekday,
                            // such as `Monday`, holds "1" in the discount type row. The class
                            // ranges are then applied the same way as the attribute discount.
                            sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + TableDiscount.Rows[0]["DiscountID"];
                            TableRange = SqlHelper.ExecuteTables(CommandType.Text, sql);
                            for (int i = 0; i < TableRange.Rows.Count; i++)
                            {
                                DataRow[] drs = dtConsum.Select("BuyFlag<>3 AND ClassID=" + TableRange.Rows[i]["ClassID"].ToString());
                                for (int j = 0; j < drs.Length; j++)
                                {
                                    Discount += Convert.ToDecimal(drs[j]["Price"]) * (1-Convert.ToDecimal(TableRange.Rows[i]["DiscountValue"]));
                                }
                            }
                        }
                    }
                    else
                    {
                        //3.按时段折扣
                            if (Convert.ToInt32(TableDiscount.Rows[0]["StrDate"]) <= Convert.ToInt32(DateTime.Now.ToString("yyMM")) && Convert.ToInt32(TableDiscount.Rows[0]["EndDate"]) >= Convert.ToInt32(DateTime.Now.ToString("yyMM")))
                            {
                                // Any `DiscountFlag` other than "0" or "1" is treated as a period
                                // discount. It applies when the current two-digit year followed by
                                // the month, read as an integer, lies between `StrDate` and
                                // `EndDate` inclusive.
                                sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + TableDiscount.Rows[0]["DiscountID"];
                                TableRange = SqlHelper.ExecuteTables(CommandType.Text, sql);
                                for (int i = 0; i < TableRange.Rows.Count; i++)
                                {
                                    DataRow[] drs = dtConsum.Select("BuyFlag<>3 AND ClassID=" + TableRange.Rows[i]["ClassID"].ToString());
                                    for (int j = 0; j < drs.Length; j++)
                                    {
                                        Discount += Convert.ToDecimal(drs[j]["Price"]) * (1-Convert.ToDecimal(TableRange.Rows[i]["DiscountValue"]));
                                    }
                                }
                            }
                    }
            }
            // The discount is subtracted only from the local total. `txtPrice` keeps the
            // undiscounted sum, and the net amount goes only to `txtPriceY`.
            priceAll -= Discount;
            
            // ISROUNDING 1 rounds up, 2 rounds down, 3 rounds to the nearest whole unit with
            // halves away from zero (2.5 becomes 3), and any other value keeps the total as it is.
            // Every result is shown with one decimal.
            if (ParamInfo.ISROUNDING == "1")
                txtPriceY.Text = Math.Ceiling(priceAll).ToString("0.0");
            else if (ParamInfo.ISROUNDING == "2")
                txtPriceY.Text = Math.Floor(priceAll).ToString("0.0");
            else if (ParamInfo.ISROUNDING == "3")
                txtPriceY.Text = Math.Round(priceAll, MidpointRounding.AwayFromZero).ToString("0.0");
            else
                txtPriceY.Text = priceAll.ToString("0.0");
            // `zhaoLing` is called only after `txtPriceY` holds the new payable amount.
            zhaoLing();
            
        }
        
        /// <summary>
        /// Hover effect: each button shows `btnMin2` while the mouse moves over it and goes back to
        /// `btnMin1` when the mouse leaves.
        /// </summary>
        private void btnMemo_MouseLeave(object sender, EventArgs e)
        {
            btnMemo.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin1;
        }

        private void btnMemo_MouseMove(object sender, MouseEventArgs e)
        {
            btnMemo.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin2;
        }

        private void btnAdd_MouseLeave(object sender, EventArgs e)
        {
            btnAdd.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin1;
        }

        private void btnAdd_MouseMove(object sender, MouseEventArgs e)
        {
            btnAdd.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin2;
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage =TortaVo.RENRONIX.Properties.Resources.btnMin1;
        }

        private void btnCancel_MouseMove(object sender, MouseEventArgs e)
        {
            btnCancel.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin2;
        }

        private void btnDeposit_MouseLeave(object sender, EventArgs e)
        {
            btnDeposit.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin1;
        }

        private void btnDeposit_MouseMove(object sender, MouseEventArgs e)
        {
            btnDeposit.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin2;
        }

        private void AddConsumB_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the form background closes the quantity panel. After that, `AddConsum`
            // reads the quantity from `txtNum` again.
            pnlNum.Visible = false;
        }

        private void lbTable_MouseClick(object sender, MouseEventArgs e)
        {
            pnlNum.Visible = false; txtID.Focus();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
            // Entering the group box hides the `txtID` input.
            txtID.Visible = false;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel closes the quantity panel and selects all of `txtID`, so the next typing
            // replaces its content.
            pnlNum.Visible = false;
            txtID.Focus();
            txtID.Select(0, txtID.Text.Length);
        }

        private void tvClass_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A null selection does nothing, and a node with children (a category) is ignored.
            // Only leaves whose text contains "￥" are treated as dishes.
            if (tvClass.SelectedNode == null)
            { }
            else
                if (tvClass.SelectedNode.Nodes.Count > 0)
                {
                    return;
                }
                else
                    if (tvClass.SelectedNode.Text.IndexOf("￥") > -1)
                    {
                        // Field 1 of the tag is the dish name. The panel opens with quantity 1,
                        // all of it selected, and `btnAdd` tagged "1" with text "增加" (add).
                        // Because `pnlNum` is now visible, `AddConsum` will take the count from
                        // `txtNumP`.
                        txtMenu.Text = tvClass.SelectedNode.Tag.ToString().Split('|')[1];
                        pnlNum.Visible = true;
                        btnAdd.Text = "增加";
                        lbNumP.Text = "数量";
                        txtNumP.Text = "1";
                        btnAdd.Tag = "1";
                        txtNumP.Focus();
                        txtNumP.Select(0, txtNumP.Text.Length);
                    }
        }

        private void tvClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a category moves the selection to its first child. That raises this event
            // again, so the selection walks down until it reaches a leaf.
            if (tvClass.SelectedNode.Nodes.Count > 0)
            { tvClass.SelectedNode = tvClass.SelectedNode.Nodes[0]; }
            else
                if (tvClass.SelectedNode.Text.IndexOf("￥") > -1)
                {
                    // A plain selection of a dish hides the panel so the inline `txtNum` is used.
                    // The dish name is shown and the quantity text is selected for overwriting.
                    pnlNum.Visible = false;
                    txtMenu.Text = tvClass.SelectedNode.Tag.ToString().Split('|')[1];
                    txtNum.Focus();
                    txtNum.Select(0, txtNum.Text.Length);
                }
        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void cMenu_Opening(object sender, CancelEventArgs e)
        {
            // The menu is rebuilt on every opening. It is cancelled when `cMenuFlag` is 0 or when
            // no grid row is current.
            cMenu.Items.Clear();
            if (cMenuFlag == 0)
            {
                e.Cancel = true;
                return;
            }
            if(gvConsum.CurrentRow == null)
            {
                e.Cancel = true;
                return;
            }
            // With `SHOW_FLAG` 0 the grid holds the new order rows, and the menu offers delete,
            // gift and takeout, tagged "1", "2" and "3".
            if (SHOW_FLAG == 0)
            {
                ToolStripMenuItem t = new ToolStripMenuItem("删除菜品");
                t.Tag = "1";
                cMenu.Items.Add(t);
                t = new ToolStripMenuItem("赠送菜品");
                t.Tag = "2";
                cMenu.Items.Add(t);
                t = new ToolStripMenuItem("外卖菜品");
                t.Tag = "3";
                cMenu.Items.Add(t);
            }
            else
            {
                // Otherwise only rows with `BuyFlag` "1" get a menu. It has a single
                // customer-return item, again tagged "1"; any other row cancels the menu.
                if (gvConsum.CurrentRow.Cells["BuyFlag"].Value.ToString() != "1")
                {
                    e.Cancel = true;
                    return;
                }
                ToolStripMenuItem t = new ToolStripMenuItem("顾客退菜");
                t.Tag = "1";
                cMenu.Items.Add(t);
            }
        }
    }
}
