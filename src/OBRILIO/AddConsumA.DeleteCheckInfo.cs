/*
 * Reverses a whole recorded check and records newly added dishes, working through the database,
 * stock adjustments and kitchen print slips. DeleteCheckInfo reads the check selected in gvMain
 * and reverses stock for each dish or set-meal component through SetStockInfo with direction -1.
 * It then archives and marks a settled check or deletes an unsettled one, and reloads the form's
 * lists. InsertNewMenu works on a copy of dtConsum: it expands each new set meal into its
 * components, writes dishes through InsertConsum with increasing order numbers and posts stock
 * with direction 1. Both methods print one slip per kitchen place from TBPlace and then one per
 * delivery printer, merging places that share a printer. Both use the form's strSQL field as
 * scratch space for SQL text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System.Media;
using System.IO.Ports;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 加菜和退菜界面
    /// </summary>
    public partial class AddConsumA : BaseForm
    {
        /// <summary>
        /// 退菜功能
        /// </summary>
        private void DeleteCheckInfo()
        {
            // The catch at the end only shows the error message. The method opens no transaction
            // of its own, so writes made before a failure stay in the database.
            try
            {
                //复制一张数据表(将点菜数据表复制)
                DataTable dtRetreat = new DataTable();
                // Reads the dishes of the check whose InputID is in the current gvMain row,
                // keeping only BuyFlag 1, 3, 5 or 6. The LEFT JOINs keep a consumption row even
                // when its menu or unit row is absent; MenuName, PlaceID, IsStock and UnitName
                // then come back as DBNull and turn into empty strings below.
                strSQL = @"SELECT A.MenuID MenuID,A.Counts Counts,A.MenuType MenuType,
B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName 
FROM TBConsumList A LEFT JOIN TBMenuList AS B ON A.MenuID = B.MenuID 
LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID 
WHERE A.InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "' AND (A.BuyFlag=1 OR A.BuyFlag=3 OR A.BuyFlag=5 OR A.BuyFlag=6) ";

                dtRetreat = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // dtRetreatLocal starts as a copy with the same columns and gets set-meal
                // component rows appended below, so it ends up holding both set-meal rows and
                // their parts. dtRetreat stays as loaded and drives the loop.
                DataTable dtRetreatLocal = dtRetreat.Copy();
                DataRow NewR;

                // Each dish is reversed in stock exactly once: a set meal (MenuType "1") through
                // its components, anything else through itself.
                for (int i = 0; i < dtRetreat.Rows.Count; i++)
                {
                    //处理退菜时的出库操作
                    if (dtRetreat.Rows[i]["MenuType"].ToString() == "1")
                    {
                        // Loads the components of this set meal, with the per-set quantity in
                        // Nums. The INNER JOINs drop any component that has no menu or unit row.
                        strSQL = @"SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName 
FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID 
INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID 
WHERE A.MenuID='"+dtRetreat.Rows[i]["MenuID"].ToString()+"'";
                        DataTable dtCompose = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                        //套餐
                        for (int iCompose = 0; iCompose < dtCompose.Rows.Count; iCompose++)
                        {
                            string strEPID = "";
                            // Picks the stock place. A PlaceID listing more than one place, such
                            // as "2,5", falls back to ParamInfo.PLACE_ID; a single value such as
                            // "3" is used as it is.
                            if (dtCompose.Rows[iCompose]["PlaceID"].ToString().Split(',').Length > 1)
                            {
                                strEPID = ParamInfo.PLACE_ID;
                            }
                            else
                            {
                                strEPID = dtCompose.Rows[iCompose]["PlaceID"].ToString().Split(',')[0];
                            }
                            // Both branches call SetStockInfo with direction -1 and differ only in
                            // the stock flag: 1 when IsStock is "1", 0 otherwise. The quantity is
                            // the per-set amount times the sets ordered, e.g. Nums 2 and Counts 3
                            // give 6.
                            if (dtCompose.Rows[iCompose]["IsStock"].ToString() == "1")//需要出库
                            {
                                //出库
                                SetStockInfo(dtCompose.Rows[iCompose]["SubMenuID"].ToString(), Convert.ToDecimal(dtCompose.Rows[iCompose]["Nums"].ToString()) * Convert.ToDecimal(dtRetreat.Rows[i]["Counts"].ToString()), -1, 1, strEPID);
                            }
                            else//不需要出库
                            {
                                SetStockInfo(dtCompose.Rows[iCompose]["SubMenuID"].ToString(), Convert.ToDecimal(dtCompose.Rows[iCompose]["Nums"].ToString()) * Convert.ToDecimal(dtRetreat.Rows[i]["Counts"].ToString()), -1, 0, strEPID);
                            }
                            // Adds a component row for printing. MenuType is left unset (DBNull),
                            // so the later Select("MenuType='1'") removes only the set-meal rows
                            // and keeps these parts.
                            NewR = dtRetreatLocal.NewRow();
                            NewR["MenuID"] = dtCompose.Rows[iCompose]["SubMenuID"].ToString();
                            NewR["MenuName"] = dtCompose.Rows[iCompose]["MenuName"].ToString();
                            NewR["PlaceID"] = dtCompose.Rows[iCompose]["PlaceID"].ToString();
                            NewR["UnitName"] = dtCompose.Rows[iCompose]["UnitName"].ToString();
                            NewR["Counts"] = Convert.ToDecimal(dtCompose.Rows[iCompose]["Nums"].ToString()) * Convert.ToDecimal(dtRetreat.Rows[i]["Counts"].ToString());
                            dtRetreatLocal.Rows.Add(NewR);
                        }
                    }
                    else
                    {
                        string strEPID = "";
                        // Applies the same place choice as for components, read from the dish's
                        // own PlaceID. The lookup by "placeID" finds the PlaceID column because
                        // DataRow column names match case-insensitively when there is no
                        // exact-case column.
                        if (dtRetreat.Rows[i]["placeID"].ToString().Split(',').Length > 1)
                        {
                            strEPID = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            strEPID = dtRetreat.Rows[i]["placeID"].ToString().Split(',')[0];
                        }
                        if (dtRetreat.Rows[i]["IsStock"].ToString() == "1")//需要出库
                        {
                            //出库
                            SetStockInfo(dtRetreat.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtRetreat.Rows[i]["Counts"].ToString()), -1, 1, strEPID);
                        }
                        else//不需要出库
                        {
                            //不出库
                            SetStockInfo(dtRetreat.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtRetreat.Rows[i]["Counts"].ToString()), -1, 0, strEPID);
                        }

                    }
                }
                // The status text in the grid decides the path. "已结账" archives the rows and keeps
                // the check header; any other value deletes both the dishes and the check header
                // without printing anything.
                if (gvMain.CurrentRow.Cells["IsSettle"].Value.ToString() == "已结账")
                {
                    DataTable dtConsumList;
                    // Unlike the first query, this one reads every consumption row of the check,
                    // whatever its BuyFlag, so all of them are archived before the delete below.
                    dtConsumList = SqlHelper.ExecuteTables(CommandType.Text, "SELECT * FROM TBConsumList WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString() + "'");
                    for (int i = 0; i < dtConsumList.Rows.Count; i++)
                    {
                        // SPrice takes the menu's current price from dal.GetMenuPrice, while
                        // ZPrice keeps the stored SPrice. BuyTime is parsed and rewritten as
                        // yyyy-MM-dd HH:mm:ss. SettleType is fixed at "3", the same value written
                        // to TBCheckIn below.
                        SQLiteParameter[] parameters = {
					new SQLiteParameter("@InputID", dtConsumList.Rows[i]["InputID"].ToString()),
					new SQLiteParameter("@OrderNo", dtConsumList.Rows[i]["OrderNo"].ToString()),
					new SQLiteParameter("@MenuID", dtConsumList.Rows[i]["MenuID"].ToString()),
					new SQLiteParameter("@SPrice", dal.GetMenuPrice(dtConsumList.Rows[i]["MenuID"].ToString())),
					new SQLiteParameter("@ZPrice", dtConsumList.Rows[i]["SPrice"].ToString()),
					new SQLiteParameter("@CPrice", dtConsumList.Rows[i]["CPrice"].ToString()),
					new SQLiteParameter("@MPrice", dtConsumList.Rows[i]["MPrice"].ToString()),
					new SQLiteParameter("@Rate", dtConsumList.Rows[i]["Rate"].ToString()),
					new SQLiteParameter("@BuyTime", Convert.ToDateTime(dtConsumList.Rows[i]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")),
					new SQLiteParameter("@BuyFlag", dtConsumList.Rows[i]["BuyFlag"].ToString()),
					new SQLiteParameter("@TargetID", dtConsumList.Rows[i]["TargetID"].ToString()),
					new SQLiteParameter("@BuyType", dtConsumList.Rows[i]["BuyType"].ToString()),
					new SQLiteParameter("@Counts", dtConsumList.Rows[i]["Counts"].ToString()),
					new SQLiteParameter("@CountFlag", dtConsumList.Rows[i]["CountFlag"].ToString()),
					new SQLiteParameter("@InUser", dtConsumList.Rows[i]["InUser"].ToString()),
					new SQLiteParameter("@TerminalID", dtConsumList.Rows[i]["TerminalID"].ToString()),
					new SQLiteParameter("@Memos", dtConsumList.Rows[i]["Memos"].ToString()),
					new SQLiteParameter("@PlaceID", dtConsumList.Rows[i]["PlaceID"].ToString()),
					new SQLiteParameter("@MenuType", dtConsumList.Rows[i]["MenuType"].ToString()),
					new SQLiteParameter("@UnitID", dtConsumList.Rows[i]["UnitID"].ToString()),
					new SQLiteParameter("@ClassID", dtConsumList.Rows[i]["ClassID"].ToString()),
                    new SQLiteParameter("@SettleType", "3")};
                        // Writes one INSERT per archived row, using the statement text from
                        // GetInsertTBEndConsumList with the parameters above.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBEndConsumList(), parameters);
                    }
                    // The delete must come after the read at the top of this branch has copied the
                    // rows into dtConsumList; in the reverse order the archive loop would find
                    // nothing.
                    strSQL = "DELETE FROM TBConsumList WHERE InputID=@InputID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, new SQLiteParameter[] { new SQLiteParameter("@InputID", gvMain.CurrentRow.Cells["InputID"].Value.ToString()) });
                    //修改TBCheckIn表的字段
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "UPDATE TBCheckIn SET IsSettle=1,ReceivedCash=0,SettleType=3 WHERE InputID=@InputID",
                        new SQLiteParameter[] { new SQLiteParameter("@InputID", gvMain.CurrentRow.Cells["InputID"].Value.ToString()) });
                    //修改桌台的欠款字段
                    strSQL = "UPDATE TBTableList SET Amount=Amount-@ConsumPrice,Deposit=Deposit+@ReceivedCash WHERE TableID=@TableID";
                    // Takes the check's ConsumPrice off the table's Amount and adds its
                    // ReceivedCash to Deposit. For example, Amount 300, ConsumPrice 120 and
                    // ReceivedCash 50 give Amount 180 and Deposit raised by 50. The table is the
                    // one shown in txtTable.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, new SQLiteParameter[] {
                        new SQLiteParameter("@ConsumPrice", gvMain.CurrentRow.Cells["ConsumPrice"].Value.ToString()),
                        new SQLiteParameter("@ReceivedCash", gvMain.CurrentRow.Cells["ReceivedCash"].Value.ToString()),
                        new SQLiteParameter("@TableID", this.txtTable.Text) });

                    // GxReport holds the lines of one slip; GxReport0 holds a single line when
                    // each dish is printed on its own slip.
                    DsReport.AddConsumDataTable GxReport = new DsReport.AddConsumDataTable();
                    DsReport.AddConsumDataTable GxReport0 = new DsReport.AddConsumDataTable();

                    string INPT = "";
                    // Drops the set-meal rows so only plain dishes and the component rows appended
                    // above are printed. Select returns a separate array, so removing rows from
                    // the table while walking it does not shift the loop.
                    DataRow[] drDelMenu = dtRetreatLocal.Select("MenuType='1'");//集合获取
                    for (int i = 0; i < drDelMenu.Length; i++)
                    {
                        dtRetreatLocal.Rows.Remove(drDelMenu[i]);
                    }
                    // Kitchen pass: builds one slip for each place with IsConsume=1.
                    strSQL = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                    DataTable placeR = SqlHelper.ExecuteTables(CommandType.Text, strSQL);

                    for (int p = 0; p < placeR.Rows.Count; p++)
                    {
                        GxReport = new DsReport.AddConsumDataTable();
                        // Rows match only when PlaceID is textually identical, so a dish with
                        // PlaceID "2,5" appears only under a place whose PlaceID is exactly "2,5".
                        DataRow[] drConsum = dtRetreatLocal.Select("PlaceID='" + placeR.Rows[p]["PlaceID"].ToString() + "'");

                        for (int i = 0; i < drConsum.Length; i++)
                        {
                            NewR = GxReport.NewRow();
                            // Each line gets the "<退单>" marker. The count is formatted with "0": a
                            // count of 6 prints as "6/" followed by UnitName, and a fractional
                            // count is rounded to a whole number.
                            NewR["NM"] = drConsum[i]["MenuName"].ToString()
                                + "<退单>";
                            NewR["NUM"] = Convert.ToDecimal(drConsum[i]["Counts"].ToString()).ToString("0")
                            + "/" + drConsum[i]["UnitName"].ToString();
                            NewR["MSG"] = "";
                            GxReport.Rows.Add(NewR);
                        }
                        if (drConsum.Length > 0)
                        {
                            // Chooses the printer INPT. A place whose PlaceID contains a comma
                            // gets "". A blank Print0 or "不打印" yields "不打印", which suppresses
                            // printing. "本地打印" also maps to "". Any other Print0 text is passed on
                            // as the printer name.
                            if (placeR.Rows[p]["PlaceID"].ToString().IndexOf(',') > -1)
                            {
                                INPT = "";
                            }
                            else
                            {
                                if (placeR.Rows[p]["Print0"].ToString().Trim() == "")
                                {
                                    INPT = "不打印";
                                }
                                else if (placeR.Rows[p]["Print0"].ToString().Trim() == "不打印")
                                {
                                    INPT = "不打印";
                                }
                                else if (placeR.Rows[p]["Print0"].ToString().Trim() == "本地打印")
                                {
                                    INPT = "";
                                }
                                else
                                {
                                    INPT = placeR.Rows[p]["Print0"].ToString().Trim();
                                }
                            }
                            if (INPT != "不打印")
                            {
                                // PRINTTYPE1 "0" prints the whole place list PRINTPAGE1 times. Any
                                // other value prints each line on its own slip PRINTPAGE1 times,
                                // so 3 lines with PRINTPAGE1 of 2 give 6 slips.
                                if (ParamInfo.PRINTTYPE1 == "0")
                                {
                                    for (int n = 0; n < Convert.ToInt32(ParamInfo.PRINTPAGE1); n++)
                                    {
                                        // PRINTNUMTYPE "0" titles the slip with the table text.
                                        // Otherwise the title uses InputID from its ninth
                                        // character on, which needs InputID to be at least 8
                                        // characters long.
                                        if (ParamInfo.PRINTNUMTYPE == "0")
                                        {
                                            PrintAddConsmumTag("退菜单 (" + this.txtTable.Text.Trim() + ")", ""
                                                , this.btnMemo.Tag.ToString(), INPT, GxReport);
                                        }
                                        else
                                        {
                                            PrintAddConsmumTag("退菜单 (" + gvMain.CurrentRow.Cells["InputID"].Value.ToString().Substring(8) + ")", ""
                                                , this.btnMemo.Tag.ToString(), INPT, GxReport);
                                        }
                                    }
                                }
                                else
                                {
                                    // Copies each line column by column, by index, into a fresh
                                    // one-row table. This relies on both tables sharing the
                                    // AddConsumDataTable schema.
                                    for (int k = 0; k < GxReport.Rows.Count; k++)
                                    {
                                        GxReport0 = new DsReport.AddConsumDataTable();

                                        NewR = GxReport0.NewRow();
                                        for (int j = 0; j < GxReport.Columns.Count; j++)
                                        {
                                            NewR[j] = GxReport.Rows[k][j];
                                        }
                                        GxReport0.Rows.Add(NewR);
                                        for (int n = 0; n < Convert.ToInt32(ParamInfo.PRINTPAGE1); n++)
                                        {
                                            if (ParamInfo.PRINTNUMTYPE == "0")
                                            {
                                                PrintAddConsmumTag("退菜单 (" + this.txtTable.Text.Trim() + ")", ""
                                                    , this.btnMemo.Tag.ToString(), INPT, GxReport0);
                                            }
                                            else
                                            {
                                                PrintAddConsmumTag("退菜单 (" + gvMain.CurrentRow.Cells["InputID"].Value.ToString().Substring(8) + ")", ""
                                                    , this.btnMemo.Tag.ToString(), INPT, GxReport0);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //配送点合并打印传菜单
                    strSQL = "";
                    // Delivery pass: lists places that have a delivery point, ordered by that
                    // delivery's printer, so places sharing a printer come next to each other and
                    // merge into one "传菜单" slip.
                    strSQL = @"SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B
ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                    placeR = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    INPT = "";
                    GxReport = new DsReport.AddConsumDataTable();

                    for (int p = 0; p < placeR.Rows.Count; p++)
                    {
                        // Adds places to the current group while the printer name matches the
                        // current one, or while none is set yet. On a change, it prints what was
                        // collected to the previous printer and starts a new group. With places A
                        // and B on printer P1 and C on P2, A and B share one slip to P1, and C is
                        // printed after the loop to P2.
                        if (INPT == placeR.Rows[p]["Print0"].ToString().Trim() || INPT == "")
                        {
                            INPT = placeR.Rows[p]["Print0"].ToString().Trim();
                            DataRow[] drConsum = dtRetreatLocal.Select("PlaceID='" + placeR.Rows[p]["PlaceID"].ToString() + "'");

                            for (int i = 0; i < drConsum.Length; i++)
                            {
                                NewR = GxReport.NewRow();
                                NewR["NM"] = drConsum[i]["MenuName"].ToString()
                                    + "<退单>";
                                NewR["NUM"] = Convert.ToDecimal(drConsum[i]["Counts"].ToString()).ToString("0")
                                + "/" + drConsum[i]["UnitName"].ToString();
                                NewR["MSG"] = "";
                                GxReport.Rows.Add(NewR);
                            }
                        }
                        else
                        {
                            // A group with no returned dishes prints nothing. A delivery slip is
                            // sent once, without PRINTPAGE1 copies and without the "不打印" check
                            // used in the kitchen pass.
                            if (GxReport.Rows.Count > 0)
                            {
                                if (ParamInfo.PRINTNUMTYPE == "0")
                                {
                                    PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", ""
                                        , this.btnMemo.Tag.ToString(), INPT, GxReport);
                                }
                                else
                                {
                                    PrintAddConsmumTag("传菜单 (" + gvMain.CurrentRow.Cells["InputID"].Value.ToString().Substring(8) + ")", ""
                                        , this.btnMemo.Tag.ToString(), INPT, GxReport);
                                }
                            }


                            // Starts the new group with the current place, so its rows are not
                            // lost when the printer changes.
                            GxReport = new DsReport.AddConsumDataTable();
                            INPT = placeR.Rows[p]["Print0"].ToString().Trim();
                            DataRow[] drConsum = dtRetreatLocal.Select("PlaceID='" + placeR.Rows[p]["PlaceID"].ToString() + "'");

                            for (int i = 0; i < drConsum.Length; i++)
                            {
                                NewR = GxReport.NewRow();
                                NewR["NM"] = drConsum[i]["MenuName"].ToString()
                                    + "<退单>";
                                NewR["NUM"] = Convert.ToDecimal(drConsum[i]["Counts"].ToString()).ToString("0")
                                + "/" + drConsum[i]["UnitName"].ToString();
                                NewR["MSG"] = "";
                                GxReport.Rows.Add(NewR);
                            }
                        }


                    }
                    // Prints the last group, which the loop itself never sends.
                    if (GxReport.Rows.Count > 0)
                    {
                        if (ParamInfo.PRINTNUMTYPE == "0")
                        {
                            PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", ""
                                , this.btnMemo.Tag.ToString(), INPT, GxReport);
                        }
                        else
                        {
                            PrintAddConsmumTag("传菜单 (" + gvMain.CurrentRow.Cells["InputID"].Value.ToString().Substring(8) + ")", ""
                                , this.btnMemo.Tag.ToString(), INPT, GxReport);
                        }
                    }
                }
                else
                {
                    // Unsettled check: removes its dishes and its TBCheckIn header. Stock was
                    // already reversed above on both paths.
                    strSQL = "DELETE FROM TBConsumList WHERE InputID=@InputID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, new SQLiteParameter[] { new SQLiteParameter("@InputID", gvMain.CurrentRow.Cells["InputID"].Value.ToString()) });
                    strSQL = "DELETE FROM TBCheckIn WHERE InputID=@InputID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, new SQLiteParameter[] { new SQLiteParameter("@InputID", gvMain.CurrentRow.Cells["InputID"].Value.ToString()) });
                }
                // Reloads the form's data after the change, rebuilds the consumption table and
                // rebinds gvConsum to dtConsum.
                GetConsumMain();
                GetAddConsumType();
                GetMenuList(this.txtID.Text);
                CreateConsumTable();
                gvConsum.DataSource = dtConsum;
            }
            catch (Exception err)
            {
                // Any failure ends here with only its message shown. This includes an empty grid
                // selection, a non-numeric count or a too-short InputID.
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// 处理加菜的情况
        /// </summary>
        private int InsertNewMenu(string inputID, int orderNum, DateTime inTime)
        {
            // Adds the new dishes of check inputID with time inTime, numbering them after
            // orderNum, then posts stock and prints slips. Returns the last order number used so
            // the caller can keep numbering. With orderNum 10, one new set meal and two new plain
            // dishes, the set meal gets 11, the dishes 12 and 13, and 13 is returned.
            DsReport.AddConsumDataTable GxReport = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable GxReport0 = new DsReport.AddConsumDataTable();
            //打印功能
            DataRow[] drConsum;
            DataRow NewR;
            string INPT = "";
            try
            {
                //复制一张数据表
                DataTable dtConsumLocal = dtConsum.Copy();
                // Works on a copy so the component rows added and set-meal rows removed below
                // leave dtConsum unchanged. New set meals are the rows with ClassID 2 and InFlag
                // 1.
                DataRow[] drLocalList = dtConsumLocal.Select("ClassID=2 AND InFlag=1");
                DataTable localMenuList = new DataTable();
                if (drLocalList.Length > 0)
                {
                    //套餐组合处理
                    for (int i = 0; i < drLocalList.Length; i++)
                    {
                        // Inserts the set meal itself with the next order number. The fifth
                        // argument is 0 for BuyFlag "3" and 1 otherwise; ParamInfo.ISDIRECTLY is
                        // passed through.
                        orderNum++;
                        if (drLocalList[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(drLocalList[i], inputID, orderNum, inTime, 0, ParamInfo.ISDIRECTLY);
                        }
                        else
                        {
                            InsertConsum(drLocalList[i], inputID, orderNum, inTime, 1, ParamInfo.ISDIRECTLY);
                        }
                        strSQL = @"SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName 
FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID 
INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID 
WHERE A.MenuID='" + drLocalList[i]["MenuID"].ToString() + "'";
                        localMenuList = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                        for (int j = 0; j < localMenuList.Rows.Count; j++)
                        {
                            // Each component becomes a row with MenuType "1" that inherits
                            // BuyFlag, BuyFlagName, Memos and InFlag from its set meal, with
                            // Counts = Nums × set count, e.g. 2 × 3 = 6. The kitchen pass then
                            // prints and stocks these parts without inserting them.
                            NewR = dtConsumLocal.NewRow();
                            NewR["MenuID"] = localMenuList.Rows[j]["SubMenuID"].ToString();
                            NewR["MenuName"] = localMenuList.Rows[j]["MenuName"].ToString();
                            NewR["PlaceID"] = localMenuList.Rows[j]["PlaceID"].ToString();
                            NewR["IsStock"] = localMenuList.Rows[j]["IsStock"].ToString();
                            NewR["BuyFlagName"] = drLocalList[i]["BuyFlagName"].ToString();
                            NewR["BuyFlag"] = drLocalList[i]["BuyFlag"].ToString();
                            NewR["Memos"] = drLocalList[i]["Memos"].ToString();
                            NewR["UnitName"] = localMenuList.Rows[j]["UnitName"].ToString();
                            NewR["MenuType"] = "1";
                            NewR["InFlag"] = drLocalList[i]["InFlag"].ToString();
                            NewR["Counts"] = Convert.ToDecimal(localMenuList.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(drLocalList[i]["Counts"].ToString());
                            dtConsumLocal.Rows.Add(NewR);
                        }
                        // Removes the set-meal row from the copy so it is neither inserted a
                        // second time nor printed; its components stand in for it.
                        dtConsumLocal.Rows.Remove(drLocalList[i]);
                    }
                }
                //取得菜单对应的厨房
                strSQL = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable placeR = SqlHelper.ExecuteTables(CommandType.Text, strSQL);

                for (int p = 0; p < placeR.Rows.Count; p++)
                {
                    GxReport = new DsReport.AddConsumDataTable();
                    // Selects only new rows (InFlag 1) at this place. Insertion and stock posting
                    // happen only in this loop, so a new plain dish is recorded only when its
                    // PlaceID equals the PlaceID of some place with IsConsume=1.
                    drConsum = dtConsumLocal.Select("PlaceID='" + placeR.Rows[p]["PlaceID"].ToString() + "' AND InFlag=1");

                    for (int i = 0; i < drConsum.Length; i++)
                    {
                        //套餐组合过滤
                        if (drConsum[i]["MenuType"].ToString().Trim() == "0")
                        {
                            orderNum++;
                            if (drConsum[i]["BuyFlag"].ToString().Trim() == "3")
                            {
                                InsertConsum(drConsum[i], inputID, orderNum, inTime, 0, ParamInfo.ISDIRECTLY);
                            }
                            else
                            {
                                InsertConsum(drConsum[i], inputID, orderNum, inTime, 1, ParamInfo.ISDIRECTLY);
                            }
                        }
                        //插入库存
                        string strEPID = "";
                        // Picks the stock place. A PlaceID containing a comma uses
                        // ParamInfo.PLACE_ID; otherwise the whole PlaceID string is used.
                        if (drConsum[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            strEPID = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            strEPID = drConsum[i]["PlaceID"].ToString();
                        }
                        // Uses stock direction 1 here, the opposite of the -1 used when a check is
                        // reversed. The fourth argument again follows IsStock: 1 when it is "1", 0
                        // otherwise.
                        if (drConsum[i]["IsStock"].ToString() == "1")//需要出库
                        {
                            //出库
                            SetStockInfo(drConsum[i]["MenuID"].ToString(), Convert.ToDecimal(drConsum[i]["Counts"].ToString()), 1, 1, strEPID);
                        }
                        else//不需要出库
                        {
                            SetStockInfo(drConsum[i]["MenuID"].ToString(), Convert.ToDecimal(drConsum[i]["Counts"].ToString()), 1, 0, strEPID);
                        }
                        NewR = GxReport.NewRow();
                        // A row whose BuyFlagName is "点单" prints with its name only; any other
                        // BuyFlagName is appended in angle brackets. Memos go to the message
                        // column.
                        if (drConsum[i]["BuyFlagName"].ToString().Trim() == "点单")
                        {
                            NewR["NM"] = drConsum[i]["MenuName"].ToString();
                        }
                        else
                        {
                            NewR["NM"] = drConsum[i]["MenuName"].ToString()
                                + "<" + drConsum[i]["BuyFlagName"].ToString() + ">";
                        }
                        NewR["NUM"] = Convert.ToDecimal(drConsum[i]["Counts"].ToString()).ToString("0")
                        + "/" + drConsum[i]["UnitName"].ToString();
                        NewR["MSG"] = drConsum[i]["Memos"].ToString();
                        GxReport.Rows.Add(NewR);
                    }
                    // Applies the same printer rules as the kitchen pass in DeleteCheckInfo. Here
                    // the slip is titled "点菜单" and carries cmbType.Text as its second value.
                    if (drConsum.Length > 0)
                    {
                        if (placeR.Rows[p]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            INPT = "";
                        }
                        else
                        {
                            if (placeR.Rows[p]["Print0"].ToString().Trim() == "")
                            {
                                INPT = "不打印";
                            }
                            else if (placeR.Rows[p]["Print0"].ToString().Trim() == "不打印")
                            {
                                INPT = "不打印";
                            }
                            else if (placeR.Rows[p]["Print0"].ToString().Trim() == "本地打印")
                            {
                                INPT = "";
                            }
                            else
                            {
                                INPT = placeR.Rows[p]["Print0"].ToString().Trim();
                            }
                        }
                        if (INPT != "不打印")
                        {
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int n = 0; n < Convert.ToInt32(ParamInfo.PRINTPAGE1); n++)
                                {
                                    if (ParamInfo.PRINTNUMTYPE == "0")
                                    {
                                        PrintAddConsmumTag("点菜单 (" + this.txtTable.Text.Trim() + ")", this.cmbType.Text
                                            , this.btnMemo.Tag.ToString(), INPT, GxReport);
                                    }
                                    else
                                    {
                                        PrintAddConsmumTag("点菜单 (" + inputID.Substring(8) + ")", this.cmbType.Text
                                            , this.btnMemo.Tag.ToString(), INPT, GxReport);
                                    }
                                }
                            }
                            else//每份打印一个单  
                            {
                                // One slip per dish line, each printed PRINTPAGE1 times, using the
                                // same column-by-index copy as in DeleteCheckInfo.
                                for (int k = 0; k < GxReport.Rows.Count; k++)
                                {
                                    GxReport0 = new DsReport.AddConsumDataTable();

                                    NewR = GxReport0.NewRow();
                                    for (int j = 0; j < GxReport.Columns.Count; j++)
                                    {
                                        NewR[j] = GxReport.Rows[k][j];
                                    }
                                    GxReport0.Rows.Add(NewR);
                                    for (int n = 0; n < Convert.ToInt32(ParamInfo.PRINTPAGE1); n++)
                                    {
                                        if (ParamInfo.PRINTNUMTYPE == "0")
                                        {
                                            PrintAddConsmumTag("点菜单 (" + this.txtTable.Text.Trim() + ")", this.cmbType.Text
                                                , this.btnMemo.Tag.ToString(), INPT, GxReport0);
                                        }
                                        else
                                        {
                                            PrintAddConsmumTag("点菜单 (" + inputID.Substring(8) + ")", this.cmbType.Text
                                                , this.btnMemo.Tag.ToString(), INPT, GxReport0);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                //配送点合并打印传菜单
                strSQL = "";
                // Delivery pass: groups places by printer in the same way as DeleteCheckInfo, here
                // with the second value "即起".
                strSQL = @"SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B
ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                placeR = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                INPT = "";
                GxReport = new DsReport.AddConsumDataTable();
                
                for (int p = 0; p < placeR.Rows.Count; p++)
                {
                    if (INPT == placeR.Rows[p]["Print0"].ToString().Trim() || INPT == "")
                    {
                        INPT = placeR.Rows[p]["Print0"].ToString().Trim();
                        // This select has no InFlag filter, so every row of the copied table at
                        // the place is listed, not only the new ones.
                        drConsum = dtConsumLocal.Select("PlaceID='" + placeR.Rows[p]["PlaceID"].ToString() + "'");

                        for (int i = 0; i < drConsum.Length; i++)
                        {
                            NewR = GxReport.NewRow();
                            // BuyFlag "1" prints the bare name and "6" adds "<外卖>". Any other
                            // value, including "3" and "5", adds "<赠送>".
                            if (drConsum[i]["BuyFlag"].ToString().Trim() == "1")
                            {
                                NewR["NM"] = drConsum[i]["MenuName"].ToString();
                            }
                            else if (drConsum[i]["BuyFlag"].ToString().Trim() == "6")
                            {
                                NewR["NM"] = drConsum[i]["MenuName"].ToString()
                                    + "<外卖>";
                            }
                            else
                            {
                                NewR["NM"] = drConsum[i]["MenuName"].ToString()
                                    + "<赠送>";
                            }
                            NewR["NUM"] = Convert.ToDecimal(drConsum[i]["Counts"].ToString()).ToString("0")
                            + "/" + drConsum[i]["UnitName"].ToString();
                            NewR["MSG"] = drConsum[i]["Memos"].ToString();
                            GxReport.Rows.Add(NewR);
                        }
                    }
                    else
                    {
                        // On a printer change, sends the collected group once to the previous
                        // printer; an empty group prints nothing.
                        if (GxReport.Rows.Count > 0)
                        {
                            if (ParamInfo.PRINTNUMTYPE == "0")
                            {
                                PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", "即起"
                                    , this.btnMemo.Tag.ToString(), INPT, GxReport);
                            }
                            else
                            {
                                PrintAddConsmumTag("传菜单 (" + inputID.Substring(8) + ")", "即起"
                                    , this.btnMemo.Tag.ToString(), INPT, GxReport);
                            }
                        }
                        // Starts the new group with the current place's rows under the new printer
                        // name.
                        GxReport = new DsReport.AddConsumDataTable();
                        INPT = placeR.Rows[p]["Print0"].ToString().Trim();
                        drConsum = dtConsumLocal.Select("PlaceID='" + placeR.Rows[p]["PlaceID"].ToString() + "'");

                        for (int i = 0; i < drConsum.Length; i++)
                        {
                            NewR = GxReport.NewRow();
                            if (drConsum[i]["BuyFlag"].ToString().Trim() == "1")
                            {
                                NewR["NM"] = drConsum[i]["MenuName"].ToString();
                            }
                            else if (drConsum[i]["BuyFlag"].ToString().Trim() == "6")
                            {
                                NewR["NM"] = drConsum[i]["MenuName"].ToString()
                                    + "<外卖>";

                            }
                            else
                            {
                                NewR["NM"] = drConsum[i]["MenuName"].ToString()
                                    + "<赠送>";
                            }
                            NewR["NUM"] = Convert.ToDecimal(drConsum[i]["Counts"].ToString()).ToString("0")
                            + "/" + drConsum[i]["UnitName"].ToString();
                            NewR["MSG"] = drConsum[i]["Memos"].ToString();
                            GxReport.Rows.Add(NewR);
                        }
                    }
                }
                // Prints the last group, which the loop never sends.
                if (GxReport.Rows.Count > 0)
                {
                    if (ParamInfo.PRINTNUMTYPE == "0")
                    {
                        PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", "即起"
                            , this.btnMemo.Tag.ToString(), INPT, GxReport);
                    }
                    else
                    {
                        PrintAddConsmumTag("传菜单 (" + inputID.Substring(8) + ")", "即起"
                            , this.btnMemo.Tag.ToString(), INPT, GxReport);
                    }
                }
                // orderNum now holds the number given to the last inserted row, or the value
                // passed in if nothing was inserted.
                return orderNum;
            }
            catch (Exception err)
            {
                // Passes any failure to the caller. Nothing is shown here, and writes already made
                // stay in place.
                throw err;
            }
        }
    }
}
