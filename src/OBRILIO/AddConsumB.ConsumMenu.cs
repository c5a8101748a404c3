/*
 * Handles the grid's right-click menu and the form's other input events, working on saved
 * consumption rows in the database and unsaved rows held in dtConsum. For a saved line (InFlag
 * "0"), a confirmed return either rewrites the check-in and table totals, splits the row into
 * returned and remaining rows, adjusts stock and prints return slips per place, or, in the other
 * mode, adjusts stock and deletes or decrements the row directly; both paths then reload dtConsum.
 * For an unsaved line (InFlag "1"), the menu only edits dtConsum in memory. Every action that
 * reaches the end recolours rows by BuyFlag and calls jisuanJine. The remaining handlers take
 * quantity or deposit entry from the number panel, keep the memo in btnMemo.Tag for printing,
 * print the current list and pass saving to AddConsums.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Data;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddConsumB : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        #region 加菜时选择右键菜单
        /// <summary>
        /// Acts on SelectedRows[0], which gvConsum_RowContextMenuStripNeeded sets on right-click.
        /// InFlag decides the path: "0" returns a saved line through the database, "1" edits an
        /// unsaved line only in dtConsum. Rows are used by their grid index, so grid row i must
        /// show dtConsum row i.
        /// </summary>
        private void cMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (gvConsum.SelectedRows.Count == 0)
            {
                return;
            }
            // Moving CurrentCell onto the selected row is needed because the return code reads
            // CurrentRow while the menu picked SelectedRows[0]. Without it, a different row could
            // be returned. No sync happens when CurrentCell is null.
            if (gvConsum.CurrentCell != null && gvConsum.CurrentRow != gvConsum.SelectedRows[0])
            {
                gvConsum.CurrentCell = gvConsum.SelectedRows[0].Cells[gvConsum.CurrentCell.ColumnIndex];
            }

            if (gvConsum.SelectedRows[0].Cells["InFlag"].Value.ToString() == "0")  //退菜功能--买回来的
            {
                // The dialog gets mode "1" and the line's count. After OK, the quantity to return
                // is read from ParamInfo.BACK_NUM.
                DialogResult dr = new AddMemoS("1", gvConsum.SelectedRows[0].Cells["Counts"].Value.ToString()).ShowDialog();

                if (dr == DialogResult.OK)
                {
                    decimal iPrice;

                    #region 添加打印任务前的准备
                    // The full path runs when PRINTNUMTYPE is "0" or the check-in is already
                    // settled. Any other case takes the direct stock-and-delete path further down.
                    if (ParamInfo.PRINTNUMTYPE == "0" || gvMain.CurrentRow.Cells["IsSettle"].Value.ToString() == "已结账")
                    {
                        // iPrice is the menu's list price, while SPrice is the price the line sold
                        // at. With iPrice 30, SPrice 25 and BACK_NUM 2: CardDisCount drops by
                        // (30-25)*2=10, SumShould and ConsumPrice by 60, and ReceivedCash by 50.
                        iPrice = consumBll.GetMenuPrice(gvConsum.CurrentRow.Cells["MenuID"].Value.ToString());

                        SQL = "UPDATE TBCheckIn SET CardDisCount=CardDisCount-" + Convert.ToDecimal((iPrice - Convert.ToDecimal(gvConsum.CurrentRow.Cells["SPrice"].Value.ToString())) * Convert.ToDecimal(ParamInfo.BACK_NUM))
                            + ",SumShould=SumShould-" + Convert.ToDecimal(iPrice * Convert.ToDecimal(ParamInfo.BACK_NUM))
                            + ", ConsumPrice=ConsumPrice-" + Convert.ToDecimal(iPrice * Convert.ToDecimal(ParamInfo.BACK_NUM))
                            + ", ReceivedCash=ReceivedCash-" + Convert.ToDecimal(Convert.ToDecimal(gvConsum.CurrentRow.Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM))
                            + " WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "'";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);

                        // The same example lowers the table's Amount by 60 and raises Deposit by
                        // 50, i.e. SPrice times the returned quantity.
                        SQL = "UPDATE TBTableList SET Amount=Amount-" + Convert.ToDecimal(iPrice * Convert.ToDecimal(ParamInfo.BACK_NUM))
                            + ",Deposit=Deposit+" + Convert.ToDecimal(Convert.ToDecimal(gvConsum.CurrentRow.Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM))
                            + " WHERE TableID='" + QuoteSqlText(txtTable.Text) + "'";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);

                        // New rows take order numbers after the current maximum. With a maximum of
                        // 7, the returned row becomes 8 and any remainder row 9.
                        int iMaxNo = consumBll.GetMaxOrderNum(gvMain.CurrentRow.Cells["InputID"].Value.ToString());

                        // One server timestamp is shared by every row inserted and printed in this
                        // return.
                        DateTime dtPrintTime = consumBll.GetServerTime();//打印时间

                        // dt has dtConsum's schema and starts with a string copy of the current
                        // row. The per-place loop below selects from dt, so this row (or, for a
                        // set meal, its components) is what gets stock-adjusted and printed.
                        DataTable dt = this.dtConsum.Clone();
                        DataRow dr1 = dt.NewRow();

                        for (int j = 0; j < this.dtConsum.Columns.Count; j++)
                        {
                            dr1[j] = dtConsum.Rows[gvConsum.CurrentRow.Index][j].ToString();
                        }
                        dt.Rows.Add(dr1);

                        // dcNum is the quantity being returned and dcNum2 the line's current
                        // count. They decide whether a remainder row is needed.
                        decimal dcNum = Convert.ToDecimal(ParamInfo.BACK_NUM);
                        decimal dcNum2 = Convert.ToDecimal(gvConsum.CurrentRow.Cells["Counts"].Value);

                        #region==套菜消单==
                        // ClassID "2" marks a set meal. It is returned as a whole here, and its
                        // components are expanded into dt for stock and printing.
                        if (gvConsum.CurrentRow.Cells["ClassID"].Value.ToString() == "2")
                        {
                            // The original row is flagged 12 rather than deleted. A new row
                            // flagged 2 at the list price is inserted with -1, so the return keeps
                            // its own order number.
                            SQL = "UPDATE TBConsumList SET BuyFlag=12 WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND OrderNo=" + gvConsum.CurrentRow.Cells["OrderNo"].Value.ToString();
                            SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);

                            iMaxNo = iMaxNo + 1;

                            dtConsum.Rows[gvConsum.CurrentRow.Index]["BuyFlag"] = "2";
                            dtConsum.Rows[gvConsum.CurrentRow.Index]["SPrice"] = iPrice;

                            InsertConsum(dtConsum.Rows[gvConsum.CurrentRow.Index], gvMain.CurrentRow.Cells["InputID"].Value.ToString(), iMaxNo, dtPrintTime, -1, "0");

                            // A partial return re-inserts the rest as a normal row with 1.
                            // Example: Counts 5, BACK_NUM 2 inserts a returned row, then a row
                            // with Counts 3 and BuyFlag 1.
                            if (dcNum2 != dcNum)
                            {
                                dtConsum.Rows[gvConsum.CurrentRow.Index]["Counts"] = Convert.ToDecimal(dcNum2 - dcNum).ToString();
                                dtConsum.Rows[gvConsum.CurrentRow.Index]["BuyFlag"] = "1";
                                iMaxNo = iMaxNo + 1;
                                InsertConsum(dtConsum.Rows[gvConsum.CurrentRow.Index], gvMain.CurrentRow.Cells["InputID"].Value.ToString(), iMaxNo, dtPrintTime, 1, "0");
                            }

                            // Loads the set meal's components with their per-set amount (Nums),
                            // place, stock flag and unit name.
                            SQL = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A"
                                   + " INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID"
                                   + " INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID "
                                   + " WHERE A.MenuID='" + gvConsum.CurrentRow.Cells["MenuID"].Value.ToString() + "'";

                            DataTable dtToMenu = SqlHelper.ExecuteTables(CommandType.Text, SQL);

                            for (int i = 0; i < dtToMenu.Rows.Count; i++)
                            {
                                DataRow dr2 = dt.NewRow();
                                dr2["MenuID"] = dtToMenu.Rows[i]["SubMenuID"].ToString();
                                dr2["MenuName"] = dtToMenu.Rows[i]["MenuName"].ToString();
                                dr2["PlaceID"] = dtToMenu.Rows[i]["PlaceID"].ToString();
                                dr2["IsStock"] = dtToMenu.Rows[i]["IsStock"].ToString();

                                dr2["BuyFlagName"] = "退单";
                                dr2["Memos"] = gvConsum.CurrentRow.Cells["Memos"].Value.ToString();
                                dr2["UnitName"] = dtToMenu.Rows[i]["UnitName"].ToString();
                                dr2["MenuType"] = "1";
                                dr2["InFlag"] = gvConsum.CurrentRow.Cells["InFlag"].Value.ToString();

                                // Each component's count is Nums times the returned quantity. For
                                // example, 2 per set with 3 sets returned gives 6.
                                dr2["Counts"] = Convert.ToDecimal(dtToMenu.Rows[i]["Nums"].ToString()) * dcNum;
                                dt.Rows.Add(dr2);

                            }
                            // Drops the copied set-meal row so only its components remain. They
                            // carry MenuType "1", so the loop below skips its TBConsumList updates
                            // and only adjusts stock and prints them.
                            dt.Rows.RemoveAt(0);
                        }
                        #endregion
                        {
                            #region 单菜消单
                            // This block always runs after the set-meal step. It groups dt's rows
                            // by each place with IsConsume=1, so a row whose PlaceID matches none
                            // of those places is neither stock-adjusted nor printed.
                            DsReport.AddConsumDataTable dt1 = new DsReport.AddConsumDataTable();
                            DsReport.AddConsumDataTable dt2 = new DsReport.AddConsumDataTable();

                            string strPrinter = "";
                            SQL = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                            DataTable dtPrinter = SqlHelper.ExecuteTables(CommandType.Text, SQL);

                            for (int r = 0; r < dtPrinter.Rows.Count; r++)
                            {
                                // Each place starts with an empty slip table, so a slip lists only
                                // that place's rows.
                                dt1 = new DsReport.AddConsumDataTable();
                                DataRow[] drs = dt.Select("PlaceID='" + dtPrinter.Rows[r]["PlaceID"].ToString() + "'");

                                for (int i = 0; i < drs.Length; i++)
                                {
                                    // Only MenuType "0" rows (single dishes) get the flag-12
                                    // update and re-inserts here. This is the same return and
                                    // remainder split as for set meals, applied to the copied row.
                                    if (drs[i]["MenuType"].ToString().Trim() == "0")
                                    {
                                        dcNum2 = Convert.ToDecimal(drs[i]["Counts"].ToString());
                                        dcNum = Convert.ToDecimal(ParamInfo.BACK_NUM);

                                        SQL = "UPDATE TBConsumList SET BuyFlag=12 WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND OrderNo=" + drs[i]["OrderNo"].ToString();
                                        SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);

                                        iMaxNo = iMaxNo + 1;

                                        drs[i]["BuyFlag"] = "2";
                                        drs[i]["SPrice"] = iPrice;

                                        InsertConsum(drs[i], gvMain.CurrentRow.Cells["InputID"].Value.ToString(), iMaxNo, dtPrintTime, -1, "0");

                                        if (dcNum2 != dcNum)
                                        {
                                            drs[i]["Counts"] = Convert.ToDecimal(dcNum2 - dcNum).ToString();
                                            drs[i]["BuyFlag"] = "1";
                                            iMaxNo = iMaxNo + 1;
                                            InsertConsum(drs[i], gvMain.CurrentRow.Cells["InputID"].Value.ToString(), iMaxNo, dtPrintTime, 1, "0");
                                            // After the remainder row is inserted, Counts is reset
                                            // to the returned quantity. The stock change and the
                                            // slip below then use 2, not 3, in the earlier
                                            // example.
                                            drs[i]["Counts"] = dcNum;
                                        }
                                    }


                                    strPrinter = "";
                                    // A row listed under several comma-separated places is charged
                                    // to ParamInfo.PLACE_ID; otherwise it is charged to its own
                                    // PlaceID.
                                    if (drs[i]["PlaceID"].ToString().IndexOf(',') > -1)
                                    {
                                        strPrinter = ParamInfo.PLACE_ID;
                                    }
                                    else
                                    {
                                        strPrinter = drs[i]["PlaceID"].ToString();
                                    }

                                    // SetStockInfo always receives -1 here, with 1 or 0 copied
                                    // from the row's IsStock.
                                    if (drs[i]["IsStock"].ToString() == "1")
                                    {
                                        SetStockInfo(drs[i]["MenuID"].ToString(), Convert.ToDecimal(drs[i]["Counts"].ToString()), -1, 1, strPrinter);
                                    }
                                    else
                                    {
                                        SetStockInfo(drs[i]["MenuID"].ToString(), Convert.ToDecimal(drs[i]["Counts"].ToString()), -1, 0, strPrinter);
                                    }

                                    dr1 = dt1.NewRow();
                                    dr1["NM"] = drs[i]["MenuName"].ToString() + "<退单>";
                                    // The count is formatted with no decimals, so a fractional
                                    // count prints as a whole number.
                                    dr1["NUM"] = Convert.ToDecimal(drs[i]["Counts"].ToString()).ToString("0") + "/" + drs[i]["UnitName"].ToString();
                                    dr1["MSG"] = drs[i]["Memos"].ToString();
                                    dt1.Rows.Add(dr1);
                                }

                                // Picks the printer for this place. A multi-place PlaceID or 本地打印
                                // gives "", a blank Print0 or 不打印 suppresses printing, and any
                                // other Print0 value is used as the printer name.
                                if (drs.Length > 0)
                                {
                                    if (dtPrinter.Rows[r]["PlaceID"].ToString().IndexOf(',') > -1)
                                    {
                                        strPrinter = "";
                                    }
                                    else
                                    {
                                        if (dtPrinter.Rows[r]["Print0"].ToString().Trim() == "")
                                        {
                                            strPrinter = "不打印";
                                        }
                                        else if (dtPrinter.Rows[r]["Print0"].ToString().Trim() == "不打印")
                                        {
                                            strPrinter = "不打印";
                                        }
                                        else if (dtPrinter.Rows[r]["Print0"].ToString().Trim() == "本地打印")
                                        {
                                            strPrinter = "";
                                        }
                                        else
                                        {
                                            strPrinter = dtPrinter.Rows[r]["Print0"].ToString().Trim();
                                        }
                                    }

                                    if (strPrinter != "不打印")
                                    {
                                        // PRINTTYPE1 "0" prints the whole slip PRINTPAGE1 times.
                                        // Otherwise each line is printed as its own one-row slip,
                                        // so 3 lines with PRINTPAGE1 2 give 6 prints instead of 2.
                                        if (ParamInfo.PRINTTYPE1 == "0")
                                        {
                                            for (int j = 0; j < Convert.ToInt32(ParamInfo.PRINTPAGE1); j++)
                                            {
                                                PrintAddConsmumTag("退菜单 (" + this.txtTable.Text.Trim() + ")", cmbType.Text, btnMemo.Tag.ToString(), strPrinter, dt1);
                                            }
                                        }
                                        else
                                        {
                                            for (int k = 0; k < dt1.Rows.Count; k++)
                                            {
                                                dt2 = new DsReport.AddConsumDataTable();

                                                dr1 = dt2.NewRow();

                                                for (int j = 0; j < dt1.Columns.Count; j++)
                                                {
                                                    dr1[j] = dt1.Rows[k][j];
                                                }

                                                dt2.Rows.Add(dr1);

                                                for (int j = 0; j < Convert.ToInt32(ParamInfo.PRINTPAGE1); j++)
                                                {
                                                    PrintAddConsmumTag("退菜单 (" + this.txtTable.Text.Trim() + ")", cmbType.Text, btnMemo.Tag.ToString(), strPrinter, dt2);
                                                }
                                            }
                                        }

                                    }

                                }
                            }
                            #endregion
                        }
                    }
                    else
                    {
                        #region==1、验证权限、2、回收对应用料、3、删除明细==
                        // Direct path: reads the stored line again for its type, place and stock
                        // flag. If the row no longer exists, the handler returns early, skipping
                        // the recolouring and jisuanJine.
                        SQL = "SELECT A.MenuID MenuID,A.Counts Counts,A.MenuType MenuType,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBConsumList A"
                                   + " LEFT JOIN TBMenuList AS B ON A.MenuID = B.MenuID"
                                   + " LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID "
                                   + " WHERE A.InputID='"
                                   + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND A.OrderNo=" + gvConsum.CurrentRow.Cells["OrderNo"].Value.ToString();

                        DataTable dtPlaceID = SqlHelper.ExecuteTables(CommandType.Text, SQL);

                        if (dtPlaceID.Rows.Count == 0)
                        {
                            return;
                        }

                        // MenuType "1" rows are set meals. Stock is adjusted for each component by
                        // Nums times BACK_NUM, while a single dish is adjusted by BACK_NUM alone.
                        if (dtPlaceID.Rows[0]["MenuType"].ToString() == "1")
                        {
                            SQL = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A"
                                   + " INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID"
                                   + " INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID "
                                   + " WHERE A.MenuID='" + dtPlaceID.Rows[0]["MenuID"].ToString() + "'";

                            DataTable dtToMenu = SqlHelper.ExecuteTables(CommandType.Text, SQL);

                            for (int j = 0; j < dtToMenu.Rows.Count; j++)
                            {
                                string strPrinter = "";
                                // Splitting on commas gives the same rule as above: several places
                                // map to ParamInfo.PLACE_ID, one place is used as is.
                                if (dtToMenu.Rows[j]["PlaceID"].ToString().Split(',').Length > 1)
                                {
                                    strPrinter = ParamInfo.PLACE_ID;
                                }
                                else
                                {
                                    strPrinter = dtToMenu.Rows[j]["PlaceID"].ToString().Split(',')[0];
                                }

                                if (dtToMenu.Rows[j]["IsStock"].ToString() == "1")
                                {
                                    SetStockInfo(dtToMenu.Rows[j]["SubMenuID"].ToString(), Convert.ToDecimal(dtToMenu.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM), -1, 1, strPrinter);
                                }
                                else
                                {
                                    SetStockInfo(dtToMenu.Rows[j]["SubMenuID"].ToString(), Convert.ToDecimal(dtToMenu.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM), -1, 0, strPrinter);
                                }
                            }
                        }
                        else
                        {
                            string strPrinter = "";
                            if (dtPlaceID.Rows[0]["placeID"].ToString().Split(',').Length > 1)
                            {
                                strPrinter = ParamInfo.PLACE_ID;
                            }
                            else
                            {
                                strPrinter = dtPlaceID.Rows[0]["placeID"].ToString().Split(',')[0];
                            }

                            if (dtPlaceID.Rows[0]["IsStock"].ToString() == "1")
                            {
                                SetStockInfo(dtPlaceID.Rows[0]["MenuID"].ToString(), Convert.ToDecimal(ParamInfo.BACK_NUM), -1, 1, strPrinter);
                            }
                            else
                            {
                                SetStockInfo(dtPlaceID.Rows[0]["MenuID"].ToString(), Convert.ToDecimal(ParamInfo.BACK_NUM), -1, 0, strPrinter);
                            }
                        }

                        // Returning the whole count deletes the row. A partial return only
                        // subtracts BACK_NUM, written with InvariantCulture so the SQL number
                        // always uses a dot.
                        if (Convert.ToDecimal(ParamInfo.BACK_NUM.Trim()) == Convert.ToDecimal(gvConsum.CurrentRow.Cells["Counts"].Value.ToString().Trim()))
                        {
                            SQL = "DELETE FROM TBConsumList WHERE InputID='"
                            + gvMain.CurrentRow.Cells["InputID"].Value.ToString()
                            + "' AND OrderNo=" + gvConsum.CurrentRow.Cells["OrderNo"].Value.ToString();

                            SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);
                        }
                        else
                        {
                            SQL = "UPDATE TBConsumList SET Counts=Counts-" + Convert.ToDecimal(ParamInfo.BACK_NUM.Trim()).ToString(CultureInfo.InvariantCulture) + " WHERE InputID='"
                            + gvMain.CurrentRow.Cells["InputID"].Value.ToString()
                            + "' AND OrderNo=" + gvConsum.CurrentRow.Cells["OrderNo"].Value.ToString();

                            SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);
                        }

                        // Only ConsumPrice is lowered in this path, by SPrice times the returned
                        // quantity. The table and discount totals are not touched.
                        SQL = "UPDATE TBCheckIn SET ConsumPrice=ConsumPrice-" + Convert.ToDecimal(Convert.ToDecimal(gvConsum.CurrentRow.Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM))
                            + " WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "'";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);
                        #endregion
                    }
                    #endregion

                    // Reloads the consumption data so the grid shows the rows as they now stand in
                    // the database.
                    GetConsumMain();
                    CreateConsumTable();
                    gvConsum.DataSource = dtConsum;
                }

            }
            else if (gvConsum.SelectedRows[0].Cells["InFlag"].Value.ToString() == "1")  //加菜操作
            {
                // Unsaved lines: the clicked item's Tag picks the action, "1" remove, "2" gift and
                // "3" 外卖. Only dtConsum changes until AddConsums saves.
                if (e.ClickedItem.Tag.ToString() == "1")
                {
                    if (ShowMessge(1, "您确定要删除此菜品吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        dtConsum.Rows.RemoveAt(gvConsum.SelectedRows[0].Index);
                    }
                }
                else if (e.ClickedItem.Tag.ToString() == "2")
                {
                    // A line already gifted returns at once, so the later recolouring and
                    // jisuanJine are skipped for it.
                    if (dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"].ToString() == "赠送")
                    {
                        return;
                    }
                    if (ShowMessge(1, "您确定要赠送此菜品吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // A gift sets BuyFlag 3 and zeroes Price, which puts it in the blue group
                        // below.
                        dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlag"] = "3";
                        dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"] = "赠送";
                        dtConsum.Rows[gvConsum.SelectedRows[0].Index]["Price"] = "0";
                    }
                }
                else if (e.ClickedItem.Tag.ToString() == "3")
                {
                    if (dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"].ToString() == "外卖")
                    {
                        return;
                    }
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlag"] = "6";
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"] = "外卖";
                }
            }

            // Colours each grid row by its dtConsum BuyFlag: 1 or 5 black, 3 or 6 blue, anything
            // else red (for example 2 or 12). This relies on grid row i matching dtConsum row i.
            for (int i = 0; i < dtConsum.Rows.Count; i++)
            {
                if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "1" || dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                {
                    gvConsum.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                }
                else if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "3" || dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "6")
                {
                    gvConsum.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.Blue;
                }
                else
                {
                    gvConsum.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                }
            }

            jisuanJine();
        }
        #endregion

        #region==改单停止==
        /// <summary>
        /// Selecting the row before the menu opens makes it SelectedRows[0] for cMenu_ItemClicked.
        /// </summary>
        private void gvConsum_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            gvConsum.Rows[e.RowIndex].Selected = true;
        }
        #endregion

        #region==右键菜单==
        /// <summary>
        /// cMenuFlag is 0 while the mouse moves over the grid outside a cell.
        /// </summary>
        private void gvConsum_MouseMove(object sender, MouseEventArgs e)
        {
            cMenuFlag = 0;
        }

        /// <summary>
        /// cMenuFlag is 1 while the mouse moves over a cell.
        /// </summary>
        private void gvConsum_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            cMenuFlag = 1;
        }

        private void gvConsum_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A mouse down on the header row (RowIndex -1) sets cMenuFlag back to 0.
            if (e.RowIndex == -1)
            {
                cMenuFlag = 0;
            }
        }
        #endregion

        #region==添加菜单==
        /// <summary>
        /// Clicking the grid, the list or the group box closes the number panel and returns focus
        /// to txtID.
        /// </summary>
        private void gvConsum_MouseClick(object sender, MouseEventArgs e)
        {
            pnlNum.Visible = false;
            txtID.Focus();
        }

        private void gvList_MouseClick(object sender, MouseEventArgs e)
        {
            pnlNum.Visible = false;
            txtID.Focus();
        }

        private void groupBox1_Click(object sender, EventArgs e)
        {
            pnlNum.Visible = false;
            txtID.Focus();
        }
        #endregion

        #region==菜品数量界面==
        /// <summary>
        /// Enter confirms the number panel. btnAdd.Tag "1" adds the quantity through AddConsum, "3"
        /// records a deposit, and any other tag just closes the panel. Non-numeric text makes
        /// Convert.ToDecimal throw, so the catch shows the message and the panel stays open.
        /// </summary>
        private void txtNumP_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == 13)
                {

                    if (btnAdd.Tag.ToString() == "1")
                    {
                        if (txtNumP.Text.Trim() == "")
                        {
                            ShowMessge(1, "请正确输入要增加的商品数量！");
                            txtNumP.Focus();
                            txtNumP.Select(0, txtNumP.Text.Length);
                            return;
                        }
                        // Both blank and zero or negative input are rejected, and the text is
                        // reselected for retyping.
                        if (Convert.ToDecimal(txtNumP.Text) <= 0)
                        {
                            ShowMessge(1, "请正确输入要增加的商品数量！");
                            txtNumP.Focus();
                            txtNumP.Select(0, txtNumP.Text.Length);
                            return;
                        }

                        AddConsum();
                    }
                    else if (btnAdd.Tag.ToString() == "3")
                    {
                        if (txtNumP.Text.Trim() == "")
                        {
                            ShowMessge(1, "请正确输入要押金金额！");
                            txtNumP.Focus();
                            txtNumP.Select(0, txtNumP.Text.Length);
                            return;
                        }
                        if (Convert.ToDecimal(txtNumP.Text) <= 0)
                        {
                            ShowMessge(1, "请正确输入要押金金额！");
                            txtNumP.Focus();
                            txtNumP.Select(0, txtNumP.Text.Length);
                            return;
                        }

                        // The deposit is written with InvariantCulture so the SQL number uses a
                        // dot whatever the local culture is.
                        string strDeposit = Convert.ToDecimal(txtNumP.Text).ToString(CultureInfo.InvariantCulture);

                        // With no check-in rows, the table is also opened: TableState 2, Amount 0
                        // and a local-clock CheckInTime. Otherwise only Deposit grows.
                        if (gvMain.Rows.Count > 0)
                        {
                            SQL = "UPDATE TBTableList SET Deposit=Deposit+" + strDeposit + " WHERE TableID='" + QuoteSqlText(this.txtTable.Text) + "'";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);
                        }
                        else
                        {
                            SQL = "UPDATE TBTableList SET TableState=2,Amount=0,CheckInTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',Deposit=Deposit+" + strDeposit + " WHERE TableID='" + QuoteSqlText(this.txtTable.Text) + "'";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);
                        }


                        // The on-screen deposit adds the new amount and shows one decimal, so 50
                        // plus 20.5 gives 70.5.
                        this.txtYajin.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtYajin.Text) + Convert.ToDecimal(txtNumP.Text)).ToString("0.0");

                        ShowMessge(1, "押金抵押成功！");
                    }


                    pnlNum.Visible = false;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region==添加备注==
        private void btnMemo_Click(object sender, EventArgs e)
        {
            try
            {
                // A confirmed memo dialog copies ParamInfo.ADD_MEMO into btnMemo.Tag, which every
                // printed slip takes as its memo text.
                if (new AddMemoS("0", "0").ShowDialog() == DialogResult.OK)
                {
                    btnMemo.Tag = ParamInfo.ADD_MEMO;
                }
                this.txtID.Focus();
                this.txtID.Select(0, txtID.Text.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region==菜单打印==
        /// <summary>
        /// Prints the whole current list as one slip with no order type or printer name. Lines
        /// other than 点单 get their BuyFlagName appended in angle brackets.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (dtConsum.Rows.Count == 0) return;

                DsReport.AddConsumDataTable dt1 = new DsReport.AddConsumDataTable();

                DataRow dr1;

                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    dr1 = dt1.NewRow();
                    if (dtConsum.Rows[i]["BuyFlagName"].ToString() == "点单")
                    {
                        dr1["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                    }
                    else
                    {
                        dr1["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "<" + dtConsum.Rows[i]["BuyFlagName"].ToString() + ">";
                    }
                    // Counts print with no decimals, as on the return slips.
                    dr1["NUM"] = Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()).ToString("0") + "/" + dtConsum.Rows[i]["UnitName"].ToString();
                    dr1["MSG"] = dtConsum.Rows[i]["Memos"].ToString();
                    dt1.Rows.Add(dr1);
                }

                PrintAddConsmumTag("顾客消费明细 (" + this.txtTable.Text.Trim() + ")", "", btnMemo.Tag.ToString(), "", dt1);

                txtID.Focus();
                txtID.Select(0, txtID.Text.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region==保存==
        private void btnAddConsum_Click(object sender, EventArgs e)
        {
            AddConsums();
        }

        /// <summary>
        /// Doubles single quotes so a value sits inside a quoted SQL literal, for example A'1
        /// becomes A''1. Null becomes an empty string.
        /// </summary>
        private static string QuoteSqlText(string value)
        {
            return (value ?? "").Replace("'", "''");
        }
        #endregion
    }
}
