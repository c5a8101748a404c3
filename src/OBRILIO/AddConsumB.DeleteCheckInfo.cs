/*
 * Removes or archives the check-in selected in the form's grid, and records newly ordered rows,
 * printing the order slips that go with each. DeleteCheckInfo reads the current check-in's
 * consumption rows and expands set menus (MenuType "1") into their TBMenuCompose components. It
 * passes every quantity to SetStockInfo, then either copies the rows out and marks the check-in
 * settled or deletes it outright, depending on the grid's IsSettle text. InsertNewMenu walks the
 * new rows of the shared dtConsum table the same way, writes them through InsertConsum, adjusts
 * stock, and returns the last order number it used. Both methods reuse the commandText field for
 * their SQL. Both build per-place slips and printer-grouped delivery slips as
 * DsReport.AddConsumDataTable rows with NM, NUM and MSG columns.
 */
namespace TortaVo.RENRONIX.OBRILIO
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SQLite;
    using System.Windows.Forms;

    public partial class AddConsumB : TortaVo.RENRONIX.Common.Controls.BaseForm
    {

        /// <summary>
        /// Works on the check-in in gvMain's current row; a missing current row throws and ends up
        /// in the catch block. Every consumed quantity goes to SetStockInfo with -1 as the third
        /// argument before anything is deleted. If the row reads "已结账", the TBConsumList rows are
        /// copied with GetInsertTBEndConsumList and then deleted, and slips marked "&lt;退单&gt;" are
        /// printed. Otherwise the TBConsumList and TBCheckIn rows are deleted and nothing prints.
        /// </summary>
        private void DeleteCheckInfo()
        {
            try
            {
                string str;
                DataTable table;
                string str2 = "";
                // Only rows with BuyFlag 1, 3, 5 or 6 take part in the stock step; the settled
                // branch later copies every row of the check-in regardless of flag. The LEFT JOINs
                // keep a consumption row even when its menu or unit is gone, leaving MenuName,
                // PlaceID and UnitName null, which ToString turns into empty strings.
                commandText = "SELECT A.MenuID MenuID,A.Counts Counts,A.MenuType MenuType,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBConsumList A LEFT JOIN TBMenuList AS B ON A.MenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.InputID='" + EscapeLiteral(this.gvMain.CurrentRow.Cells["InputID"].Value.ToString()) + "' AND (A.BuyFlag=1 OR A.BuyFlag=3 OR A.BuyFlag=5 OR A.BuyFlag=6) ";
                DataTable dt = TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteTables(CommandType.Text, commandText);
                // table3 starts as a copy of the loaded rows and collects component rows below, so
                // dt, which drives the stock loop, never sees the rows added for printing.
                DataTable table3 = dt.Copy();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A set menu has no stock change of its own: each of its components is
                    // adjusted instead, and the continue at the end skips the plain-item handling
                    // further down.
                    if (dt.Rows[i]["MenuType"].ToString() == "1")
                    {
                        // The INNER JOINs mean a component whose menu or unit row is missing is
                        // left out of both the stock change and the slips.
                        commandText = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + EscapeLiteral(dt.Rows[i]["MenuID"].ToString()) + "'";
                        table = TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteTables(CommandType.Text, commandText);
                        for (int j = 0; j < table.Rows.Count; j++)
                        {
                            str = "";
                            // A PlaceID holding several comma-separated places falls back to
                            // ParamInfo.PLACE_ID, while a single place is used as is. For example,
                            // "2,5" splits into two parts and gives PLACE_ID, while "3" gives "3".
                            if (table.Rows[j]["PlaceID"].ToString().Split(new char[] { ',' }).Length > 1)
                            {
                                str = TortaVo.RENRONIX.Common.Function.ParamInfo.PLACE_ID;
                            }
                            else
                            {
                                str = table.Rows[j]["PlaceID"].ToString().Split(new char[] { ',' })[0];
                            }
                            // IsStock "1" passes 1 as the fourth argument and any other value
                            // passes 0. The quantity is the component's Nums times the parent's
                            // Counts.
                            if (table.Rows[j]["IsStock"].ToString() == "1")
                            {

                                this.SetStockInfo(table.Rows[j]["SubMenuID"].ToString(), (Convert.ToDecimal(table.Rows[j]["Nums"].ToString())) * (Convert.ToDecimal(dt.Rows[i]["Counts"].ToString())), -1, 1, str);
                            }
                            else
                            {
                                this.SetStockInfo(table.Rows[j]["SubMenuID"].ToString(), (Convert.ToDecimal(table.Rows[j]["Nums"].ToString())) * (Convert.ToDecimal(dt.Rows[i]["Counts"].ToString())), -1, 0, str);
                            }
                            // Component rows are appended with MenuType left unset, so the later
                            // removal of MenuType '1' rows keeps them and drops only the set-menu
                            // parents.
                            DataRow row = table3.NewRow();
                            row["MenuID"] = table.Rows[j]["SubMenuID"].ToString();
                            row["MenuName"] = table.Rows[j]["MenuName"].ToString();
                            row["PlaceID"] = table.Rows[j]["PlaceID"].ToString();
                            row["UnitName"] = table.Rows[j]["UnitName"].ToString();
                            // Worked example: a set ordered with Counts 3 whose component has Nums
                            // 2 gives a component count of 6, the same figure passed to
                            // SetStockInfo above.
                            row["Counts"] = (Convert.ToDecimal(table.Rows[j]["Nums"].ToString())) * (Convert.ToDecimal(dt.Rows[i]["Counts"].ToString()));
                            table3.Rows.Add(row);
                        }
                        continue;
                    }
                    str = "";
                    // The lower-case "placeID" still resolves because DataRow column lookup falls
                    // back to a case-insensitive match. An empty PlaceID yields an empty place
                    // string.
                    if (dt.Rows[i]["placeID"].ToString().Split(new char[] { ',' }).Length > 1)
                    {
                        str = TortaVo.RENRONIX.Common.Function.ParamInfo.PLACE_ID;
                    }
                    else
                    {
                        str = dt.Rows[i]["placeID"].ToString().Split(new char[] { ',' })[0];
                    }
                    // Plain items adjust stock by their own Counts, again with -1 as the third
                    // argument, where InsertNewMenu passes 1 for the same kind of call.
                    if (dt.Rows[i]["IsStock"].ToString() == "1")
                    {
                        this.SetStockInfo(dt.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dt.Rows[i]["Counts"].ToString()), -1, 1, str);
                    }
                    else
                    {
                        this.SetStockInfo(dt.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dt.Rows[i]["Counts"].ToString()), -1, 0, str);
                    }
                }
                // The settled state is read from the displayed grid text, so this branch runs only
                // when the cell holds exactly "已结账".
                if (this.gvMain.CurrentRow.Cells["IsSettle"].Value.ToString() == "已结账")
                {
                    // Re-reads every TBConsumList row of the check-in without the BuyFlag filter,
                    // so each one is copied before the delete below removes it.
                    table = TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteTables(CommandType.Text, "SELECT * FROM TBConsumList WHERE InputID='" + EscapeLiteral(this.gvMain.CurrentRow.Cells["InputID"].Value.ToString()) + "'");
                    for (int j = 0; j < table.Rows.Count; j++)
                    {
                        // SPrice takes the current price from menuHelper.GetMenuPrice, while the
                        // stored SPrice moves into ZPrice. BuyTime is reparsed and written as
                        // yyyy-MM-dd HH:mm:ss, and SettleType is fixed to "3". A BuyTime that
                        // cannot be parsed throws and ends the method in the catch block.
                        SQLiteParameter[] commandParameters = new SQLiteParameter[] { new SQLiteParameter("@InputID", table.Rows[j]["InputID"].ToString()), new SQLiteParameter("@OrderNo", table.Rows[j]["OrderNo"].ToString()), new SQLiteParameter("@MenuID", table.Rows[j]["MenuID"].ToString()), new SQLiteParameter("@SPrice", this.menuHelper.GetMenuPrice(table.Rows[j]["MenuID"].ToString())), new SQLiteParameter("@ZPrice", table.Rows[j]["SPrice"].ToString()), new SQLiteParameter("@CPrice", table.Rows[j]["CPrice"].ToString()), new SQLiteParameter("@MPrice", table.Rows[j]["MPrice"].ToString()), new SQLiteParameter("@Rate", table.Rows[j]["Rate"].ToString()), new SQLiteParameter("@BuyTime", Convert.ToDateTime(table.Rows[j]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")), new SQLiteParameter("@BuyFlag", table.Rows[j]["BuyFlag"].ToString()), new SQLiteParameter("@TargetID", table.Rows[j]["TargetID"].ToString()), new SQLiteParameter("@BuyType", table.Rows[j]["BuyType"].ToString()), new SQLiteParameter("@Counts", table.Rows[j]["Counts"].ToString()), new SQLiteParameter("@CountFlag", table.Rows[j]["CountFlag"].ToString()), new SQLiteParameter("@InUser", table.Rows[j]["InUser"].ToString()), new SQLiteParameter("@TerminalID", table.Rows[j]["TerminalID"].ToString()), new SQLiteParameter("@Memos", table.Rows[j]["Memos"].ToString()), new SQLiteParameter("@PlaceID", table.Rows[j]["PlaceID"].ToString()), new SQLiteParameter("@MenuType", table.Rows[j]["MenuType"].ToString()), new SQLiteParameter("@UnitID", table.Rows[j]["UnitID"].ToString()), new SQLiteParameter("@ClassID", table.Rows[j]["ClassID"].ToString()), new SQLiteParameter("@SettleType", "3") };
                        TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteNonQuery(CommandType.Text, this.GetInsertTBEndConsumList(), commandParameters);
                    }
                    // The delete must stay after the copy loop; running it first would leave
                    // nothing to copy.
                    commandText = "DELETE FROM TBConsumList WHERE InputID=@InputID";
                    TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteNonQuery(CommandType.Text, commandText, new SQLiteParameter[] { new SQLiteParameter("@InputID", this.gvMain.CurrentRow.Cells["InputID"].Value.ToString()) });
                    // The check-in row is kept rather than deleted and is marked settled, with
                    // SettleType 3 and ReceivedCash reset to 0.
                    TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteNonQuery(CommandType.Text, "UPDATE TBCheckIn SET IsSettle=1,ReceivedCash=0,SettleType=3 WHERE InputID=@InputID", new SQLiteParameter[] { new SQLiteParameter("@InputID", this.gvMain.CurrentRow.Cells["InputID"].Value.ToString()) });
                    // The table's Amount is reduced by the grid's ConsumPrice and its Deposit
                    // increased by the grid's ReceivedCash, keyed on the table number in txtTable.
                    // The figures come from the grid row, not from the rows just deleted.
                    this.commandText = "UPDATE TBTableList SET Amount=Amount-@Amount,Deposit=Deposit+@Deposit WHERE TableID=@TableID";
                    TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteNonQuery(CommandType.Text, commandText, new SQLiteParameter[] { new SQLiteParameter("@Amount", this.gvMain.CurrentRow.Cells["ConsumPrice"].Value.ToString()), new SQLiteParameter("@Deposit", this.gvMain.CurrentRow.Cells["ReceivedCash"].Value.ToString()), new SQLiteParameter("@TableID", this.txtTable.Text) });
                    DsReport.AddConsumDataTable dataTable = new DsReport.AddConsumDataTable();
                    DsReport.AddConsumDataTable table5 = new DsReport.AddConsumDataTable();
                    str = "";
                    // Select returns an array, so removing rows while iterating it does not
                    // disturb the loop. Afterwards table3 holds only plain items and set-menu
                    // components.
                    foreach (DataRow row2 in table3.Select("MenuType='1'"))
                    {
                        table3.Rows.Remove(row2);
                    }
                    // First pass: one slip per place with IsConsume=1, listing the table3 rows
                    // whose PlaceID equals that place's PlaceID exactly.
                    commandText = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                    DataTable table6 = TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteTables(CommandType.Text, commandText);
                    for (int j = 0; j < table6.Rows.Count; j++)
                    {
                        // A fresh slip table per place keeps one place's lines off another place's
                        // slip.
                        dataTable = new DsReport.AddConsumDataTable();
                        foreach (DataRow row3 in table3.Select("PlaceID='" + table6.Rows[j]["PlaceID"].ToString() + "'"))
                        {
                            DataRow row = dataTable.NewRow();
                            row["NM"] = row3["MenuName"].ToString() + "<退单>";
                            // Quantities print with one decimal here; for example, Counts 2
                            // becomes "2.0/" followed by the unit name.
                            row["NUM"] = Convert.ToDecimal(row3["Counts"].ToString()).ToString("0.0") + "/" + row3["UnitName"].ToString();
                            row["MSG"] = "";
                            dataTable.Rows.Add(row);
                        }
                        // A place with no matching lines prints nothing, and str keeps whatever
                        // value it had from the last place that printed.
                        if (table3.Select("PlaceID='" + table6.Rows[j]["PlaceID"].ToString() + "'").Length > 0)
                        {
                            // Printer choice: a PlaceID containing a comma, or Print0 "本地打印",
                            // gives an empty printer string. A blank Print0 or "不打印" gives the
                            // "不打印" marker, which skips printing. Any other Print0 is used as the
                            // printer.
                            if (table6.Rows[j]["PlaceID"].ToString().IndexOf(',') > -1)
                            {
                                str = "";
                            }
                            else if (table6.Rows[j]["Print0"].ToString().Trim() == "")
                            {
                                str = "不打印";
                            }
                            else if (table6.Rows[j]["Print0"].ToString().Trim() == "不打印")
                            {
                                str = "不打印";
                            }
                            else if (table6.Rows[j]["Print0"].ToString().Trim() == "本地打印")
                            {
                                str = "";
                            }
                            else
                            {
                                str = table6.Rows[j]["Print0"].ToString().Trim();
                            }
                            if (str != "不打印")
                            {
                                // PRINTTYPE1 "0" prints the whole slip PRINTPAGE1 times; any other
                                // value prints each line as its own one-row slip, each PRINTPAGE1
                                // times. With 3 lines and PRINTPAGE1 "2", that is 2 calls in the
                                // first mode and 6 in the second.
                                if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTTYPE1 == "0")
                                {
                                    for (int i = 0; i < Convert.ToInt32(TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTPAGE1); i++)
                                    {
                                        // PRINTNUMTYPE "0" titles the slip with the table number.
                                        // Otherwise the title uses the InputID from its ninth
                                        // character on, and Substring throws if the InputID is
                                        // shorter than eight characters.
                                        if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTNUMTYPE == "0")
                                        {
                                            this.PrintAddConsmumTag("退菜单 (" + this.txtTable.Text.Trim() + ")", "", this.btnMemo.Tag.ToString(), str, dataTable);
                                        }
                                        else
                                        {
                                            this.PrintAddConsmumTag("退菜单 (" + this.gvMain.CurrentRow.Cells["InputID"].Value.ToString().Substring(8) + ")", "", this.btnMemo.Tag.ToString(), str, dataTable);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int z = 0; z < dataTable.Rows.Count; z++)
                                    {
                                        // Each line is copied value by value into a new table,
                                        // because a DataRow already owned by one table cannot be
                                        // added to another.
                                        table5 = new DsReport.AddConsumDataTable();
                                        DataRow row4 = table5.NewRow();
                                        for (int y = 0; y < dataTable.Columns.Count; y++)
                                        {
                                            row4[y] = dataTable.Rows[z][y];
                                        }
                                        table5.Rows.Add(row4);
                                        for (int i = 0; i < Convert.ToInt32(TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTPAGE1); i++)
                                        {
                                            if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTNUMTYPE == "0")
                                            {
                                                this.PrintAddConsmumTag("退菜单 (" + this.txtTable.Text.Trim() + ")", "", this.btnMemo.Tag.ToString(), str, table5);
                                            }
                                            else
                                            {
                                                this.PrintAddConsmumTag("退菜单 (" + this.gvMain.CurrentRow.Cells["InputID"].Value.ToString().Substring(8) + ")", "", this.btnMemo.Tag.ToString(), str, table5);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    this.commandText = "";
                    // Second pass: delivery slips. Places are joined to TBDelivery and ordered by
                    // printer, so places sharing a printer arrive next to each other and their
                    // lines can be merged into one slip.
                    this.commandText = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                    table6 = TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteTables(CommandType.Text, this.commandText);
                    str = "";
                    dataTable = new DsReport.AddConsumDataTable();
                    // Consecutive rows with the same printer accumulate into dataTable; when the
                    // printer changes, the batch so far is printed and a new one is started. For
                    // example, (P1,a),(P1,b),(P2,c) prints a and b to P1, then c to P2. An empty
                    // Prints value leaves str empty, so the next row joins the current batch
                    // whatever its printer.
                    for (int j = 0; j < table6.Rows.Count; j++)
                    {
                        if (((str == table6.Rows[j]["Print0"].ToString().Trim()) || (str == "")))
                        {
                            str = table6.Rows[j]["Print0"].ToString().Trim();
                            foreach (DataRow row3 in table3.Select("PlaceID='" + table6.Rows[j]["PlaceID"].ToString() + "'"))
                            {
                                DataRow row = dataTable.NewRow();
                                row["NM"] = row3["MenuName"].ToString() + "<退单>";
                                // Delivery slips show the count as a whole number; for example,
                                // 1.4 becomes "1".
                                row["NUM"] = Convert.ToDecimal(row3["Counts"].ToString()).ToString("0") + "/" + row3["UnitName"].ToString();
                                row["MSG"] = "";
                                dataTable.Rows.Add(row);
                            }
                        }
                        else
                        {
                            // An empty batch, such as a printer whose places had no lines, is
                            // skipped instead of printing a blank slip. Delivery batches print
                            // once each, without PRINTTYPE1 or PRINTPAGE1.
                            if (dataTable.Rows.Count > 0)
                            {
                                if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTNUMTYPE == "0")
                                {
                                    this.PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", "", this.btnMemo.Tag.ToString(), str, dataTable);
                                }
                                else
                                {
                                    this.PrintAddConsmumTag("传菜单 (" + this.gvMain.CurrentRow.Cells["InputID"].Value.ToString().Substring(8) + ")", "", this.btnMemo.Tag.ToString(), str, dataTable);
                                }
                            }
                            // Starts the next batch under the new printer before adding that
                            // place's rows.
                            dataTable = new DsReport.AddConsumDataTable();
                            str = table6.Rows[j]["Print0"].ToString().Trim();
                            foreach (DataRow row3 in table3.Select("PlaceID='" + table6.Rows[j]["PlaceID"].ToString() + "'"))
                            {
                                DataRow row = dataTable.NewRow();
                                row["NM"] = row3["MenuName"].ToString() + "<退单>";
                                row["NUM"] = Convert.ToDecimal(row3["Counts"].ToString()).ToString("0") + "/" + row3["UnitName"].ToString();
                                row["MSG"] = "";
                                dataTable.Rows.Add(row);
                            }
                        }
                    }
                    // Flushes the last batch, which the loop itself only builds and never prints.
                    if (dataTable.Rows.Count > 0)
                    {
                        if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTNUMTYPE == "0")
                        {
                            this.PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", "", this.btnMemo.Tag.ToString(), str, dataTable);
                        }
                        else
                        {
                            this.PrintAddConsmumTag("传菜单 (" + this.gvMain.CurrentRow.Cells["InputID"].Value.ToString().Substring(8) + ")", "", this.btnMemo.Tag.ToString(), str, dataTable);
                        }
                    }
                }
                else
                {
                    // For an unsettled check-in, its consumption rows and its TBCheckIn row are
                    // both removed, and no return slip is printed.
                    commandText = "DELETE FROM TBConsumList WHERE InputID=@InputID";
                    TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteNonQuery(CommandType.Text, commandText, new SQLiteParameter[] { new SQLiteParameter("@InputID", this.gvMain.CurrentRow.Cells["InputID"].Value.ToString()) });
                    commandText = "DELETE FROM TBCheckIn WHERE InputID=@InputID";
                    TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteNonQuery(CommandType.Text, commandText, new SQLiteParameter[] { new SQLiteParameter("@InputID", this.gvMain.CurrentRow.Cells["InputID"].Value.ToString()) });
                }
                // Reloads the form's lists after the change. gvConsum is rebound to dtConsum only
                // after CreateConsumTable has run.
                this.GetConsumMain();
                this.GetAddConsumType();
                this.GetMenuList(this.txtID.Text);
                this.CreateConsumTable();
                this.gvConsum.DataSource = this.dtConsum;
            }
            catch (Exception exception)
            {
                // Errors are only shown to the user; statements already executed above are not
                // undone here.
                MessageBox.Show(exception.Message);
            }
        }
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal; for example,
        /// it's becomes it''s. Callers pass ToString() results, and a null would throw on Replace.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value.Replace("'", "''");
        }

        #region 添加点菜
        /// <summary>
        /// Writes the new rows (InFlag=1) of dtConsum for check-in inputID, giving each the next
        /// orderNum, adjusts stock for them, and prints per-place and grouped delivery slips.
        /// Starting at 5 with one set menu and two MenuType "0" items at consuming places, it
        /// assigns 6, 7 and 8 and returns 8.
        /// </summary>
        private int InsertNewMenu(string inputID, int orderNum, DateTime inTime)
        {
            DsReport.AddConsumDataTable dataTable = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable table2 = new DsReport.AddConsumDataTable();
            string str = "";
            try
            {
                DataRow[] rowArray;
                DataRow row;
                // Works on a copy, so adding component rows and removing set-menu parents here
                // leaves dtConsum and its grid unchanged.
                DataTable table = this.dtConsum.Copy();
                // ClassID 2 rows are the ones expanded into TBMenuCompose components below; only
                // new rows (InFlag=1) are taken.
                DataRow[] rowArray2 = table.Select("ClassID=2 AND InFlag=1");
                DataTable table3 = new DataTable();
                if (rowArray2.Length > 0)
                {
                    for (int i = 0; i < rowArray2.Length; i++)
                    {
                        orderNum++;
                        // BuyFlag "3" passes 0 as the fifth InsertConsum argument and any other
                        // flag passes 1. ParamInfo.ISDIRECTLY is passed through unchanged.
                        if (rowArray2[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            this.InsertConsum(rowArray2[i], inputID, orderNum, inTime, 0, TortaVo.RENRONIX.Common.Function.ParamInfo.ISDIRECTLY);
                        }
                        else
                        {
                            this.InsertConsum(rowArray2[i], inputID, orderNum, inTime, 1, TortaVo.RENRONIX.Common.Function.ParamInfo.ISDIRECTLY);
                        }
                        // The parent is written once with its own order number. In the working
                        // copy it is then replaced by its components, so the stock and slip passes
                        // below see the parts instead.
                        this.commandText = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + EscapeLiteral(rowArray2[i]["MenuID"].ToString()) + "'";
                        table3 = TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteTables(CommandType.Text, this.commandText);
                        for (int j = 0; j < table3.Rows.Count; j++)
                        {
                            row = table.NewRow();
                            row["MenuID"] = table3.Rows[j]["SubMenuID"].ToString();
                            row["MenuName"] = table3.Rows[j]["MenuName"].ToString();
                            row["PlaceID"] = table3.Rows[j]["PlaceID"].ToString();
                            row["IsStock"] = table3.Rows[j]["IsStock"].ToString();
                            row["BuyFlagName"] = rowArray2[i]["BuyFlagName"].ToString();
                            row["BuyFlag"] = rowArray2[i]["BuyFlag"].ToString();
                            row["Memos"] = rowArray2[i]["Memos"].ToString();
                            row["UnitName"] = table3.Rows[j]["UnitName"].ToString();
                            // Components get MenuType "1", so the place pass adjusts their stock
                            // and lists them without inserting them again. They inherit the
                            // parent's BuyFlag, memo and InFlag, so they pass the InFlag=1 filter.
                            row["MenuType"] = "1";
                            row["InFlag"] = rowArray2[i]["InFlag"].ToString();
                            row["Counts"] = (Convert.ToDecimal(table3.Rows[j]["Nums"].ToString())) * (Convert.ToDecimal(rowArray2[i]["Counts"].ToString()));
                            table.Rows.Add(row);
                        }
                        // Removing rows from table while iterating rowArray2 is fine, because the
                        // array was taken by Select beforehand.
                        table.Rows.Remove(rowArray2[i]);
                    }
                }
                this.commandText = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable table4 = TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteTables(CommandType.Text, this.commandText);
                for (int j = 0; j < table4.Rows.Count; j++)
                {
                    dataTable = new DsReport.AddConsumDataTable();
                    // Only new rows are matched, and their PlaceID must equal the place's PlaceID
                    // exactly. A new plain row at no IsConsume place is neither inserted nor
                    // stock-adjusted here.
                    rowArray = table.Select("PlaceID='" + table4.Rows[j]["PlaceID"].ToString() + "' AND InFlag=1");
                    for (int i = 0; i < rowArray.Length; i++)
                    {
                        // Only plain items are inserted here; component rows were covered when
                        // their set menu was inserted above.
                        if (rowArray[i]["MenuType"].ToString().Trim() == "0")
                        {
                            orderNum++;
                            if (rowArray[i]["BuyFlag"].ToString().Trim() == "3")
                            {
                                this.InsertConsum(rowArray[i], inputID, orderNum, inTime, 0, TortaVo.RENRONIX.Common.Function.ParamInfo.ISDIRECTLY);
                            }
                            else
                            {
                                this.InsertConsum(rowArray[i], inputID, orderNum, inTime, 1, TortaVo.RENRONIX.Common.Function.ParamInfo.ISDIRECTLY);
                            }
                        }
                        // Unlike DeleteCheckInfo, a single place is taken whole rather than split;
                        // both give the same value for a PlaceID without commas.
                        string str2 = "";
                        if (rowArray[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            str2 = TortaVo.RENRONIX.Common.Function.ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            str2 = rowArray[i]["PlaceID"].ToString();
                        }
                        // Stock is adjusted for every matched row, components included, with 1 as
                        // the third argument. IsStock "1" selects 1 as the fourth argument, any
                        // other value 0.
                        if (rowArray[i]["IsStock"].ToString() == "1")
                        {
                            this.SetStockInfo(rowArray[i]["MenuID"].ToString(), (Convert.ToDecimal(rowArray[i]["Counts"].ToString())), 1, 1, str2);
                        }
                        else
                        {
                            this.SetStockInfo(rowArray[i]["MenuID"].ToString(), (Convert.ToDecimal(rowArray[i]["Counts"].ToString())), 1, 0, str2);
                        }
                        row = dataTable.NewRow();
                        // Lines with BuyFlagName "点单" print the bare name; other kinds append the
                        // flag name in angle brackets.
                        if (rowArray[i]["BuyFlagName"].ToString().Trim() == "点单")
                        {
                            row["NM"] = rowArray[i]["MenuName"].ToString();
                        }
                        else
                        {
                            row["NM"] = rowArray[i]["MenuName"].ToString() + "<" + rowArray[i]["BuyFlagName"].ToString() + ">";
                        }
                        // The count prints as a whole number; for example, 1.4 gives "1". Memos go
                        // to the MSG column.
                        row["NUM"] = Convert.ToDecimal(rowArray[i]["Counts"].ToString()).ToString("0") + "/" + rowArray[i]["UnitName"].ToString();
                        row["MSG"] = rowArray[i]["Memos"].ToString();
                        dataTable.Rows.Add(row);
                    }
                    // A place with no new rows prints nothing. Otherwise the printer rules and the
                    // PRINTTYPE1/PRINTPAGE1 handling match DeleteCheckInfo, but the slip also
                    // carries cmbType.Text. When PRINTNUMTYPE is not "0", the title uses inputID
                    // from its ninth character on.
                    if (rowArray.Length > 0)
                    {
                        if (table4.Rows[j]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            str = "";
                        }
                        else if (table4.Rows[j]["Print0"].ToString().Trim() == "")
                        {
                            str = "不打印";
                        }
                        else if (table4.Rows[j]["Print0"].ToString().Trim() == "不打印")
                        {
                            str = "不打印";
                        }
                        else if (table4.Rows[j]["Print0"].ToString().Trim() == "本地打印")
                        {
                            str = "";
                        }
                        else
                        {
                            str = table4.Rows[j]["Print0"].ToString().Trim();
                        }
                        if (str != "不打印")
                        {
                            if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int i = 0; i < Convert.ToInt32(TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTPAGE1); i++)
                                {
                                    if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTNUMTYPE == "0")
                                    {
                                        this.PrintAddConsmumTag("点菜单 (" + this.txtTable.Text.Trim() + ")", this.cmbType.Text, this.btnMemo.Tag.ToString(), str, dataTable);
                                    }
                                    else
                                    {
                                        this.PrintAddConsmumTag("点菜单 (" + inputID.Substring(8) + ")", this.cmbType.Text, this.btnMemo.Tag.ToString(), str, dataTable);
                                    }
                                }
                            }
                            else
                            {
                                for (int i1 = 0; i1 < dataTable.Rows.Count; i1++)
                                {
                                    table2 = new DsReport.AddConsumDataTable();
                                    DataRow row4 = table2.NewRow();
                                    for (int i2 = 0; i2 < dataTable.Columns.Count; i2++)
                                    {
                                        row4[i2] = dataTable.Rows[i1][i2];
                                    }
                                    table2.Rows.Add(row4);
                                    for (int i = 0; i < Convert.ToInt32(TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTPAGE1); i++)
                                    {
                                        if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTNUMTYPE == "0")
                                        {
                                            this.PrintAddConsmumTag("点菜单 (" + this.txtTable.Text.Trim() + ")", this.cmbType.Text, this.btnMemo.Tag.ToString(), str, table2);
                                        }
                                        else
                                        {
                                            this.PrintAddConsmumTag("点菜单 (" + inputID.Substring(8) + ")", this.cmbType.Text, this.btnMemo.Tag.ToString(), str, table2);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                this.commandText = "";
                // Delivery pass, grouped by printer as in DeleteCheckInfo and labelled "即起". This
                // Select has no InFlag filter, so every row of the working copy at a matching
                // place is listed, not only the new ones.
                this.commandText = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                table4 = TortaVo.RENRONIX.Common.Function.SqlHelper.ExecuteTables(CommandType.Text, this.commandText);
                str = "";
                dataTable = new DsReport.AddConsumDataTable();
                for (int j = 0; j < table4.Rows.Count; j++)
                {
                    // Same batching rule as above: a row joins the current batch when its printer
                    // matches str or str is still empty; otherwise the batch is printed and
                    // restarted.
                    if (((str == table4.Rows[j]["Print0"].ToString().Trim()) || (str == "")))
                    {
                        str = table4.Rows[j]["Print0"].ToString().Trim();
                        rowArray = table.Select("PlaceID='" + table4.Rows[j]["PlaceID"].ToString() + "'");
                        for (int i = 0; i < rowArray.Length; i++)
                        {
                            row = dataTable.NewRow();
                            // BuyFlag "1" prints the bare name, "6" appends <外卖>, and any other
                            // flag appends <赠送>.
                            if (rowArray[i]["BuyFlag"].ToString().Trim() == "1")
                            {
                                row["NM"] = rowArray[i]["MenuName"].ToString();
                            }
                            else if (rowArray[i]["BuyFlag"].ToString().Trim() == "6")
                            {
                                row["NM"] = rowArray[i]["MenuName"].ToString() + "<外卖>";
                            }
                            else
                            {
                                row["NM"] = rowArray[i]["MenuName"].ToString() + "<赠送>";
                            }
                            row["NUM"] = Convert.ToDecimal(rowArray[i]["Counts"].ToString()).ToString("0") + "/" + rowArray[i]["UnitName"].ToString();
                            row["MSG"] = rowArray[i]["Memos"].ToString();
                            dataTable.Rows.Add(row);
                        }
                    }
                    else
                    {
                        // Each delivery batch prints once; PRINTTYPE1 and PRINTPAGE1 are not
                        // consulted in this pass.
                        if (dataTable.Rows.Count > 0)
                        {
                            if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTNUMTYPE == "0")
                            {
                                this.PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", "即起", this.btnMemo.Tag.ToString(), str, dataTable);
                            }
                            else
                            {
                                this.PrintAddConsmumTag("传菜单 (" + inputID.Substring(8) + ")", "即起", this.btnMemo.Tag.ToString(), str, dataTable);
                            }
                        }
                        dataTable = new DsReport.AddConsumDataTable();
                        str = table4.Rows[j]["Print0"].ToString().Trim();
                        rowArray = table.Select("PlaceID='" + table4.Rows[j]["PlaceID"].ToString() + "'");
                        for (int i = 0; i < rowArray.Length; i++)
                        {
                            row = dataTable.NewRow();
                            if (rowArray[i]["BuyFlag"].ToString().Trim() == "1")
                            {
                                row["NM"] = rowArray[i]["MenuName"].ToString();
                            }
                            else if (rowArray[i]["BuyFlag"].ToString().Trim() == "6")
                            {
                                row["NM"] = rowArray[i]["MenuName"].ToString() + "<外卖>";
                            }
                            else
                            {
                                row["NM"] = rowArray[i]["MenuName"].ToString() + "<赠送>";
                            }
                            row["NUM"] = Convert.ToDecimal(rowArray[i]["Counts"].ToString()).ToString("0") + "/" + rowArray[i]["UnitName"].ToString();
                            row["MSG"] = rowArray[i]["Memos"].ToString();
                            dataTable.Rows.Add(row);
                        }
                    }
                }
                // Prints the final batch left over when the loop ends.
                if (dataTable.Rows.Count > 0)
                {
                    if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTNUMTYPE == "0")
                    {
                        this.PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", "即起", this.btnMemo.Tag.ToString(), str, dataTable);
                    }
                    else
                    {
                        this.PrintAddConsmumTag("传菜单 (" + inputID.Substring(8) + ")", "即起", this.btnMemo.Tag.ToString(), str, dataTable);
                    }
                }
                // Equals the incoming orderNum when no row was inserted.
                return orderNum;
            }
            catch (Exception exception)
            {
                // Failures go to the caller; unlike DeleteCheckInfo, this method shows no message
                // itself.
                throw exception;
            }
        }

        #endregion

    }
}
