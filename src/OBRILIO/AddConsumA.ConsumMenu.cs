/*
 * Handles the order-detail grid's context menu and the smaller buttons of the ordering form:
 * returning, deleting, gifting or marking takeaway on an ordered item, topping up a table deposit,
 * setting the memo and printing the item list. Right-clicking a row selects it, and the menu
 * handler then moves the current cell onto that row, because the code after that reads
 * gvConsum.CurrentRow and gvMain.CurrentRow. Rows whose InFlag is "0" are changed in the database
 * through concatenated SQL and then reloaded into dtConsum. Rows whose InFlag is "1" are changed
 * only in dtConsum. Most paths end by recolouring the grid and recomputing the total label from
 * dtConsum's Price column.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
	/// <summary>
	/// 加菜单
	/// </summary>
	public partial class AddConsumA : BaseForm
	{
        #region 鼠标点击菜MENU内容.
        #region private void cMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        /// <summary>
        /// The clicked item's Tag is read only for InFlag "1" rows ("1" delete, "2" gift, "3"
        /// takeaway). For InFlag "0" rows any menu item opens the return dialog.
        /// </summary>
        private void cMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // With no selected row there is nothing to act on, and returning here also skips the
            // recolouring and total at the end.
            if (gvConsum.SelectedRows.Count == 0)
            {
                return;
            }
            // RowContextMenuStripNeeded only selects the right-clicked row, so the current cell
            // may still be on another row. Moving it while keeping the same column makes
            // CurrentRow equal the selected row, which the code below indexes by. Without this
            // step a return would act on whichever row had focus.
            if (gvConsum.CurrentCell != null && gvConsum.CurrentRow != gvConsum.SelectedRows[0])
            {
                gvConsum.CurrentCell = gvConsum.SelectedRows[0].Cells[gvConsum.CurrentCell.ColumnIndex];
            }
            if (gvConsum.SelectedRows[0].Cells["InFlag"].Value.ToString() == "0")
            {
                // AddMemoS gets "1" and the row's quantity, and nothing happens unless it returns
                // OK. From here on ParamInfo.BACK_NUM is used as the number of units being
                // returned, e.g. 2 out of a row whose Counts is 3.
                if (new AddMemoS("1", gvConsum.SelectedRows[0].Cells["Counts"].Value.ToString()).ShowDialog() == DialogResult.OK)
                {
                    // There are two paths. When PRINTNUMTYPE is "0" or the order's IsSettle cell
                    // reads "已结账", the return is booked against the check-in and table totals,
                    // recorded as new consumption lines, passed to SetStockInfo and printed per
                    // place. Otherwise the existing consumption line is reduced or deleted, only
                    // ConsumPrice is lowered, and nothing is printed.
                    if (ParamInfo.PRINTNUMTYPE == "0" || gvMain.CurrentRow.Cells["IsSettle"].Value.ToString() == "已结账")
                    {
                        //获取商品价格
                        decimal price =0;
                        // price is read for the row's MenuID and is used alongside the row's own
                        // SPrice in the totals below.
                        price = d.GetMenuPrice(gvConsum.CurrentRow.Cells["MenuID"].Value.ToString());

                        // Totals are reduced using both prices. Example: price 30, SPrice 25 and
                        // BACK_NUM 2 lower CardDisCount by 10 ((30-25)*2), SumShould and
                        // ConsumPrice by 60, and ReceivedCash by 50.
                        sql2 = "UPDATE TBCheckIn SET CardDisCount=CardDisCount-" + Convert.ToDecimal((price - Convert.ToDecimal(gvConsum.CurrentRow.Cells["SPrice"].Value.ToString())) * Convert.ToDecimal(ParamInfo.BACK_NUM)).ToString()
                            + ",SumShould=SumShould-" + Convert.ToDecimal(price * Convert.ToDecimal(ParamInfo.BACK_NUM)).ToString()
                            + ", ConsumPrice=ConsumPrice-" + Convert.ToDecimal(price * Convert.ToDecimal(ParamInfo.BACK_NUM)).ToString()
                            + ", ReceivedCash=ReceivedCash-" + Convert.ToDecimal(Convert.ToDecimal(gvConsum.CurrentRow.Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM)).ToString()
                            + " WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "'";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                        // The same example lowers the table row's Amount by 60 and raises Deposit
                        // by 50. TableID comes from txtTable with single quotes doubled, so the
                        // text stays inside the SQL literal.
                        sql2 = "UPDATE TBTableList SET Amount=Amount-" + Convert.ToDecimal(price * Convert.ToDecimal(ParamInfo.BACK_NUM)).ToString()
                                 + ",Deposit=Deposit+" + Convert.ToDecimal(Convert.ToDecimal(gvConsum.CurrentRow.Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM)).ToString()
                                                + " WHERE TableID='" + txtTable.Text.Replace("'", "''") + "'";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                        // no is a running order number, and every InsertConsum call below is
                        // preceded by no = no + 1. Starting at 7, the first two inserts get 8 and
                        // 9. date is read once and passed to every insert.
                        int no = d.GetMaxOrderNum(gvMain.CurrentRow.Cells["InputID"].Value.ToString());
                        DateTime date = d.GetServerTime();

                        // dt2 gets dtConsum's schema plus one copy of the current row, with each
                        // value converted by ToString. It is the working set that the place loop
                        // below splits up, stocks and prints.
                        DataTable dt2 = dtConsum.Clone();
                        DataRow dr = dt2.NewRow();
                        for (int i = 0; i < dtConsum.Columns.Count; i++)
                        {
                            dr[i] = dtConsum.Rows[gvConsum.CurrentRow.Index][i].ToString();
                        }
                        dt2.Rows.Add(dr);
                        decimal backnum = Convert.ToDecimal(ParamInfo.BACK_NUM);
                        decimal count = Convert.ToDecimal(gvConsum.CurrentRow.Cells["Counts"].Value);
                        // For rows with ClassID "2", the original line is handled here. It is
                        // updated to BuyFlag 12, and a line with BuyFlag 2, the full Counts and
                        // SPrice set to price is inserted with -1. On a partial return, a further
                        // line with the remaining quantity and BuyFlag 1 is inserted with +1.
                        // Example: Counts 3 and BACK_NUM 1 insert a -1 line of 3 and a +1 line of
                        // 2. These edits go to dtConsum itself, not to the copy in dt2.
                        if (gvConsum.CurrentRow.Cells["ClassID"].Value.ToString() == "2")
                        {
                            sql2 = "UPDATE TBConsumList SET BuyFlag=12 WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND OrderNo=" + gvConsum.CurrentRow.Cells["OrderNo"].Value.ToString();
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                            no = no + 1;
                            dtConsum.Rows[gvConsum.CurrentRow.Index]["BuyFlag"] = "2";
                            dtConsum.Rows[gvConsum.CurrentRow.Index]["SPrice"] = price;
                            InsertConsum(dtConsum.Rows[gvConsum.CurrentRow.Index], gvMain.CurrentRow.Cells["InputID"].Value.ToString(), no, date, -1, "0");
                            if (count != backnum)
                            {
                                dtConsum.Rows[gvConsum.CurrentRow.Index]["Counts"] = Convert.ToDecimal(count - backnum).ToString();
                                dtConsum.Rows[gvConsum.CurrentRow.Index]["BuyFlag"] = "1";
                                no = no + 1;
                                InsertConsum(dtConsum.Rows[gvConsum.CurrentRow.Index], gvMain.CurrentRow.Cells["InputID"].Value.ToString(), no, date, +1, "0");
                            }



                            // The item's components are loaded from TBMenuCompose. Each becomes a
                            // dt2 row with Counts = Nums * BACK_NUM (Nums 2 and BACK_NUM 3 give
                            // 6), MenuType "1" and the "退单" label.
                            sql2 = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + gvConsum.CurrentRow.Cells["MenuID"].Value.ToString() + "'";

                            DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql2);
                            for (int i = 0; i < dt1.Rows.Count; i++)
                            {
                                dr = dt2.NewRow();
                                dr["MenuID"] = dt1.Rows[i]["SubMenuID"].ToString();
                                dr["MenuName"] = dt1.Rows[i]["MenuName"].ToString();
                                dr["PlaceID"] = dt1.Rows[i]["PlaceID"].ToString();
                                dr["IsStock"] = dt1.Rows[i]["IsStock"].ToString();
                                dr["BuyFlagName"] = "退单";
                                dr["Memos"] = gvConsum.CurrentRow.Cells["Memos"].Value.ToString();
                                dr["UnitName"] = dt1.Rows[i]["UnitName"].ToString();
                                dr["MenuType"] = "1";
                                dr["InFlag"] = gvConsum.CurrentRow.Cells["InFlag"].Value.ToString();
                                dr["Counts"] = Convert.ToDecimal(dt1.Rows[i]["Nums"].ToString()) * backnum;
                                dt2.Rows.Add(dr);

                            }
                            // Row 0 is the copied parent row. Removing it leaves only the
                            // components, so the parent item itself is neither stocked nor printed
                            // by the loop below.
                            dt2.Rows.RemoveAt(0);
                        }
                        {

                            DsReport.AddConsumDataTable dtp = new DsReport.AddConsumDataTable();
                            DsReport.AddConsumDataTable dtots = new DsReport.AddConsumDataTable();
                            DataRow[] drs;
                            string printSr = "";
                            // Only places with IsConsume=1 are visited. A dt2 row is picked up
                            // only when its PlaceID equals one place's PlaceID exactly, so a row
                            // whose place is not in this list is not written, stocked or printed
                            // here.
                            sql2 = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                            DataTable dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sql2);
                            for (int i = 0; i < dtPlace.Rows.Count; i++)
                            {

                                // A fresh dtp for each place gives every place its own slip
                                // containing only its rows.
                                dtp = new DsReport.AddConsumDataTable();
                                drs = dt2.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");
                                for (int j = 0; j < drs.Length; j++)
                                {
                                    // Only copied rows with MenuType "0" get the BuyFlag 12 update
                                    // and the inserts here, following the same pattern as the
                                    // ClassID "2" branch. Component rows carry MenuType "1" and go
                                    // straight to stock and printing.
                                    if (drs[j]["MenuType"].ToString().Trim() == "0")
                                    {
                                        count = Convert.ToDecimal(drs[j]["Counts"].ToString());
                                        backnum = Convert.ToDecimal(ParamInfo.BACK_NUM);
                                        sql2 = "UPDATE TBConsumList SET BuyFlag=12 WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND OrderNo=" + drs[j]["OrderNo"].ToString();
                                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                                        no = no + 1;
                                        drs[j]["BuyFlag"] = "2";
                                        drs[j]["SPrice"] = price;
                                        InsertConsum(drs[j], gvMain.CurrentRow.Cells["InputID"].Value.ToString(), no, date, -1, "0");
                                        if (count != backnum)
                                        {
                                            drs[j]["Counts"] = Convert.ToDecimal(count - backnum).ToString();
                                            drs[j]["BuyFlag"] = "1";
                                            no = no + 1;
                                            InsertConsum(drs[j], gvMain.CurrentRow.Cells["InputID"].Value.ToString(), no, date, +1, "0");
                                            // After the partial-return inserts, Counts is set back
                                            // to BACK_NUM, so SetStockInfo and the slip use the
                                            // returned quantity. Example: Counts 3 and BACK_NUM 1
                                            // insert lines of 3 and 2, then stock and print 1.
                                            // When the whole row is returned, Counts already
                                            // equals BACK_NUM.
                                            drs[j]["Counts"] = backnum;
                                        }


                                    }
                                    printSr = "";
                                    // A row PlaceID containing a comma is replaced by
                                    // ParamInfo.PLACE_ID before being passed on. A single id is
                                    // passed as it is.
                                    if (drs[j]["PlaceID"].ToString().IndexOf(',') > -1)
                                    {
                                        printSr = ParamInfo.PLACE_ID;
                                    }
                                    else
                                    {
                                        printSr = drs[j]["PlaceID"].ToString();
                                    }
                                    // Both calls pass the quantity, -1 and printSr. Only the
                                    // fourth argument differs: 1 when IsStock is "1", and 0
                                    // otherwise.
                                    if (drs[j]["IsStock"].ToString() == "1")
                                    {
                                        SetStockInfo(drs[j]["MenuID"].ToString(), Convert.ToDecimal(drs[j]["Counts"].ToString()), -1, 1, printSr);
                                    }
                                    else
                                    {
                                        SetStockInfo(drs[j]["MenuID"].ToString(), Convert.ToDecimal(drs[j]["Counts"].ToString()), -1, 0, printSr);
                                    }


                                    dr = dtp.NewRow();
                                    // Each slip row holds the name with the "<退单>" suffix, the
                                    // quantity rounded to a whole number followed by "/" and
                                    // UnitName (Counts 2 prints as "2/" plus the unit), and the
                                    // row's memo.
                                    dr["NM"] = drs[j]["MenuName"].ToString() + "<退单>";
                                    dr["NUM"] = Convert.ToDecimal(drs[j]["Counts"].ToString()).ToString("0") + "/" + drs[j]["UnitName"].ToString();
                                    dr["MSG"] = drs[j]["Memos"].ToString();
                                    dtp.Rows.Add(dr);
                                }
                                if (drs.Length > 0)
                                {
                                    // printSr is reused as the printer target. A place whose
                                    // PlaceID contains a comma, or whose Print0 is "本地打印", gets an
                                    // empty target. An empty Print0 or "不打印" sets the "不打印"
                                    // marker, which skips printing. Any other Print0 text is
                                    // passed through as the target.
                                    if (dtPlace.Rows[i]["PlaceID"].ToString().IndexOf(',') > -1)
                                    {
                                        printSr = "";
                                    }
                                    else
                                    {
                                        if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "")
                                        {
                                            printSr = "不打印";
                                        }
                                        else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "不打印")
                                        {
                                            printSr = "不打印";
                                        }
                                        else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "本地打印")
                                        {
                                            printSr = "";
                                        }
                                        else
                                        {
                                            printSr = dtPlace.Rows[i]["Print0"].ToString().Trim();
                                        }
                                    }
                                    if (printSr != "不打印")
                                    {
                                        // When PRINTTYPE1 is "0", the whole place slip is printed
                                        // PRINTPAGE1 times. Any other value prints each dtp row on
                                        // its own slip, PRINTPAGE1 times each. With 3 rows and
                                        // PRINTPAGE1 of 2, that is 2 prints versus 6.
                                        if (ParamInfo.PRINTTYPE1 == "0")
                                        {
                                            for (int j1 = 0; j1 < Convert.ToInt32(ParamInfo.PRINTPAGE1); j1++)
                                            {
                                                PrintAddConsmumTag("退菜单 (" + txtTable.Text.Trim() + ")", cmbType.Text, btnMemo.Tag.ToString(), printSr, dtp);
                                            }
                                        }
                                        else
                                        {
                                            for (int j = 0; j < dtp.Rows.Count; j++)
                                            {
                                                // Each row is copied column by column into a new
                                                // one-row table, so PrintAddConsmumTag receives a
                                                // single item.
                                                dtots = new DsReport.AddConsumDataTable();
                                                dr = dtots.NewRow();
                                                for (int j2 = 0; j2 < dtp.Columns.Count; j2++)
                                                {
                                                    dr[j2] = dtp.Rows[j][j2];
                                                }
                                                dtots.Rows.Add(dr);
                                                for (int i1 = 0; i1 < Convert.ToInt32(ParamInfo.PRINTPAGE1); i1++)
                                                {
                                                    PrintAddConsmumTag("退菜单 (" + txtTable.Text.Trim() + ")", cmbType.Text, btnMemo.Tag.ToString(), printSr, dtots);
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                    else //没结算前
                    {
                        // The unsettled path reads the line back from TBConsumList by InputID and
                        // OrderNo, joined to menu and unit data. If the line is gone, the handler
                        // returns at once, without the reload or recolouring below.
                        sql2 = "SELECT A.MenuID MenuID,A.Counts Counts,A.MenuType MenuType,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBConsumList A LEFT JOIN TBMenuList AS B ON A.MenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND A.OrderNo=" + gvConsum.CurrentRow.Cells["OrderNo"].Value.ToString();
                        DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql2);
                        if (dt1.Rows.Count == 0)
                        {
                            return;
                        }
                        string printSr = "";
                        // A MenuType "1" line is passed to SetStockInfo once per component with
                        // Nums * BACK_NUM (Nums 2 and BACK_NUM 1 give 2). Any other line is passed
                        // once with BACK_NUM. The place target follows the same comma rule as the
                        // settled path.
                        if (dt1.Rows[0]["MenuType"].ToString() == "1")
                        {
                            sql2 = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + dt1.Rows[0]["MenuID"].ToString() + "'";
                            DataTable dt2 = SqlHelper.ExecuteTables(CommandType.Text, sql2);
                            for (int i = 0; i < dt2.Rows.Count; i++)
                            {

                                printSr = "";
                                if (dt2.Rows[i]["PlaceID"].ToString().Split(',').Length > 1)
                                {
                                    printSr = ParamInfo.PLACE_ID;
                                }
                                else
                                {
                                    printSr = dt2.Rows[i]["PlaceID"].ToString().Split(',')[0];
                                }
                                if (dt2.Rows[i]["IsStock"].ToString() == "1")
                                {
                                    SetStockInfo(dt2.Rows[i]["SubMenuID"].ToString(), Convert.ToDecimal(dt2.Rows[i]["Nums"].ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM), -1, 1, printSr);
                                }
                                else
                                {
                                    SetStockInfo(dt2.Rows[i]["SubMenuID"].ToString(), Convert.ToDecimal(dt2.Rows[i]["Nums"].ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM), -1, 0, printSr);
                                }
                            }
                        }
                        else
                        {
                            printSr = "";
                            // The column is requested as "placeID". DataRow lookup by name falls
                            // back to a case-insensitive match, so this reads the PlaceID column.
                            if (dt1.Rows[0]["placeID"].ToString().Split(',').Length > 1)
                            {
                                printSr = ParamInfo.PLACE_ID;
                            }
                            else
                            {
                                printSr = dt1.Rows[0]["placeID"].ToString().Split(',')[0];
                            }
                            if (dt1.Rows[0]["IsStock"].ToString() == "1")
                            {
                                SetStockInfo(dt1.Rows[0]["MenuID"].ToString(), Convert.ToDecimal(ParamInfo.BACK_NUM), -1, 1, printSr);
                            }
                            else
                            {
                                SetStockInfo(dt1.Rows[0]["MenuID"].ToString(), Convert.ToDecimal(ParamInfo.BACK_NUM), -1, 0, printSr);
                            }
                        }
                        // Returning the whole quantity deletes the line, while a partial return
                        // lowers Counts; Counts 3 with BACK_NUM 1 leaves 2. Both sides are trimmed
                        // and compared as decimals, so "2" and "2.0" count as equal.
                        if (Convert.ToDecimal(ParamInfo.BACK_NUM.Trim()) == Convert.ToDecimal(gvConsum.CurrentRow.Cells["Counts"].Value.ToString().Trim()))
                        {
                            sql2 = "DELETE FROM TBConsumList WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND OrderNo=" + gvConsum.CurrentRow.Cells["OrderNo"].Value.ToString();
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                        }
                        else
                        {
                            sql2 = "UPDATE TBConsumList SET Counts=Counts-" + ParamInfo.BACK_NUM + " WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND OrderNo=" + gvConsum.CurrentRow.Cells["OrderNo"].Value.ToString();
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                        }
                        // Only ConsumPrice changes on this path, lowered by SPrice * BACK_NUM.
                        // Card discount, received cash and table totals are left unchanged.
                        sql2 = "UPDATE TBCheckIn SET ConsumPrice=ConsumPrice-" + Convert.ToDecimal(Convert.ToDecimal(gvConsum.CurrentRow.Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(ParamInfo.BACK_NUM)).ToString()
                            + " WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "'";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                    }
                    // Both database paths end by reloading and rebinding gvConsum to dtConsum, so
                    // the recolouring loop below sees the refreshed rows.
                    GetConsumMain();
                    CreateConsumTable();
                    gvConsum.DataSource = dtConsum;
                }
            }
            else if (gvConsum.SelectedRows[0].Cells["InFlag"].Value.ToString() == "1")
            {
                // InFlag "1" rows exist only in dtConsum, so these actions change the in-memory
                // table and make no database calls.
                if (e.ClickedItem.Tag.ToString() == "1")
                {
                    if (ShowMessge(1, "您确定要删除此菜品吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        dtConsum.Rows.RemoveAt(gvConsum.SelectedRows[0].Index);
                    }

                }
                else if (e.ClickedItem.Tag.ToString() == "2")
                {
                    // An item already labelled "赠送" returns early, which skips the recolouring and
                    // total.
                    if (dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"].ToString() == "赠送")
                    {
                        return;
                    }
                    if (ShowMessge(1, "您确定要赠送此菜品吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        // Gifting sets BuyFlag 3 and zeroes Price, so the total below drops by the
                        // row's old Price; a row priced 30 lowers it by 30.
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
                    // Takeaway changes only the flag and label, with no confirmation asked. Price
                    // stays, so the total is unchanged.
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlag"] = "6";
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"] = "外卖";
                }
            }

            // Recolouring and totalling assume that gvConsum row i shows dtConsum row i. BuyFlag 1
            // or 5 is drawn black, 3 or 6 blue, and any other value, including 2 and 12, red. The
            // total adds every row's Price whatever its flag: prices 30, 0 and 12.5 show "42.5".
            decimal sum = 0;
            for (int i = 0; i < dtConsum.Rows.Count; i++)
            {
                if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "1" || dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                {
                    gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Black;
                }
                else if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "3" || dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "6")
                {
                    gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                }
                else
                {
                    gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                }
                sum += Convert.ToDecimal(dtConsum.Rows[i]["Price"].ToString());
            }
            txtPrice.Text = sum.ToString("0.0");
            // When KEXIAN is anything but "0", the same total text is also sent to disliay in
            // Total mode.
            if (ParamInfo.KEXIAN != "0")
            {
                disliay.DispiayType = CustomerDispiayType.Total;
                disliay.DisplayData(txtPrice.Text);
            }
        }
        #endregion
        #region private void gvConsum_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        /// <summary>
        /// Selecting the row under the right-click lets cMenu_ItemClicked act on that row through
        /// SelectedRows[0].
        /// </summary>
        private void gvConsum_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            gvConsum.Rows[e.RowIndex].Selected = true;
        }
        #endregion
        #region private void gvConsum_MouseMove(object sender, MouseEventArgs e)
        /// <summary>
        /// cMenuFlag is set to 0 by movement over the grid, set to 1 by movement over a cell, and
        /// reset to 0 by a press on the header row.
        /// </summary>
        private void gvConsum_MouseMove(object sender, MouseEventArgs e)
        {
            cMenuFlag = 0;
        }
        #endregion
        #region private void gvConsum_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        private void gvConsum_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            cMenuFlag = 1;
        }
        #endregion
        #region private void gvConsum_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        private void gvConsum_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex -1 is the column header row.
            if (e.RowIndex == -1)
            {
                cMenuFlag = 0;
            }
        }
        #endregion
        #region private void gvConsum_MouseClick(object sender, MouseEventArgs e)
        private void gvConsum_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the grid, the item list or the left group box hides the quantity panel and
            // returns focus to txtID.
            pnlNum.Visible = false;
            txtID.Focus();
        }
        #endregion
        #region private void gvList_MouseClick(object sender, MouseEventArgs e)
        private void gvList_MouseClick(object sender, MouseEventArgs e)
        {
            pnlNum.Visible = false;
            txtID.Focus();
        }
        #endregion
        #region private void groupBox1_Click(object sender, EventArgs e)
        private void groupBox1_Click(object sender, EventArgs e)
        {
            pnlNum.Visible = false;
            txtID.Focus();
        }
        #endregion
        #region private void txtNumP_KeyPress(object sender, KeyPressEventArgs e)
        /// <summary>
        /// pnlNum works in two modes chosen by btnAdd.Tag. "1" adds the current item with the typed
        /// quantity through AddConsum, and "3" adds the typed amount to the table deposit. Only the
        /// Enter key acts, and for any other Tag value Enter just closes the panel.
        /// </summary>
        private void txtNumP_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if (e.KeyChar == '\r')
                {
                    if (btnAdd.Tag.ToString() == "1")
                    {
                        // Empty or non-positive input keeps the panel open with the text selected
                        // for retyping. Text that is not a number makes Convert.ToDecimal throw,
                        // and the catch shows the message.
                        if (txtNumP.Text.Trim() == "")
                        {
                            ShowMessge(1, "请正确输入要增加的商品数量！");
                            txtNumP.Focus();
                            txtNumP.Select(0, txtNumP.Text.Length);
                            return;
                        }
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
                        // The amount is formatted with the invariant culture, so the SQL always
                        // gets a dot as the decimal separator.
                        string depositText = Convert.ToDecimal(txtNumP.Text).ToString(CultureInfo.InvariantCulture);
                        string tableText = txtTable.Text.Replace("'", "''");
                        // When gvMain already lists orders, only Deposit grows. When it lists
                        // none, the table is also set to TableState 2 and Amount 0, with a
                        // check-in time from the local clock.
                        if (gvMain.Rows.Count > 0)
                        {
                            sql2 = "UPDATE TBTableList SET Deposit=Deposit+" + depositText + " WHERE TableID='" + tableText + "'";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                        }
                        else
                        {
                            sql2 = "UPDATE TBTableList SET TableState=2,Amount=0,CheckInTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',Deposit=Deposit+" + depositText + " WHERE TableID='" + tableText + "'";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sql2);
                        }
                        // The label keeps a running total to one decimal place: 50.0 plus 20 shows
                        // 70.0.
                        txtYajin.Text = Convert.ToDecimal(Convert.ToDecimal(txtYajin.Text) + Convert.ToDecimal(txtNumP.Text)).ToString("0.0");

                        ShowMessge(1, "押金抵押成功！");
                    }
                    pnlNum.Visible = false;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        #endregion
        #endregion
        #region private void btnMemo_Click(object sender, EventArgs e)
        private void btnMemo_Click(object sender, EventArgs e)
        {
            try
            {
                // AddMemoS is opened with "0","0". On OK, btnMemo.Tag takes ParamInfo.ADD_MEMO,
                // and that Tag is what every printout in this file passes as the memo; on cancel
                // the previous Tag stays.
                if (new AddMemoS("0", "0").ShowDialog() == DialogResult.OK)
                {
                    btnMemo.Tag = ParamInfo.ADD_MEMO;
                }
                txtID.Focus();
                txtID.Select(0, txtID.Text.Length);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        #endregion
        #region private void btnPrint_Click(object sender, EventArgs e)
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                // With no ordered items, nothing is printed.
                if (dtConsum.Rows.Count == 0)
                {
                    return;
                }
                DsReport.AddConsumDataTable dt = new DsReport.AddConsumDataTable();
                DataRow dr;
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    dr = dt.NewRow();
                    // Rows labelled "点单" print the bare name, and every other row gets its label
                    // in angle brackets, so a gift named N prints as "N<赠送>". Quantities are
                    // rounded to whole numbers for the slip.
                    if (dtConsum.Rows[i]["BuyFlagName"].ToString() == "点单")
                    {
                        dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                    }
                    else
                    {
                        dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "<" + dtConsum.Rows[i]["BuyFlagName"].ToString() + ">";
                    }
                    dr["NUM"] = Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()).ToString("0") + "/" + dtConsum.Rows[i]["UnitName"].ToString();
                    dr["MSG"] = dtConsum.Rows[i]["Memos"].ToString();
                    dt.Rows.Add(dr);
                }
                // An empty type and target are passed here, whereas the return slips pass
                // cmbType.Text and a place's printer.
                PrintAddConsmumTag("顾客消费明细 (" + txtTable.Text.Trim() + ")", "", btnMemo.Tag.ToString(), "", dt);
                txtID.Focus();
                txtID.Select(0, txtID.Text.Length);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
        #endregion
        #region private void btnAddConsum_Click(object sender, EventArgs e)
        private void btnAddConsum_Click(object sender, EventArgs e)
        {
            // All the work is done by AddConsums.
            AddConsums();
        }
        #endregion
    }
}
