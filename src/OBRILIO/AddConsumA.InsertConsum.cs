/*
 * Records an order's dishes in TBConsumList, deducts their stock and prints a pickup slip, and
 * also handles a few form events and hotkeys. InsertNewMenu1 works on a copy of dtConsum. It
 * writes each temporary dish through InsertConsum and replaces it with its component rows, then
 * writes the remaining ordinary dishes, calls SetStockInfo for every row and builds the print
 * table. orderNum is threaded through: each written row takes the next number, and the final value
 * is returned for the caller's next call. strSql is a shared field that InsertConsum and
 * SetStockInfo overwrite, so each method sets it right before executing. LoadSalesData builds the
 * same print layout from dtConsum or from the selected grid row.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 添加消费
    /// </summary>
    public partial class AddConsumA : BaseForm
    {
        #region 自定义函数

        /// <summary>
        /// 写入消费数据，处理库存并打印领菜单
        /// orderNum菜品序号，返回当前最大序号
        /// </summary>
        private int InsertNewMenu1(string inputID, int orderNum, DateTime inTime, decimal price)
        {
            // Collects one print row for every row processed below, components included; this is
            // the table handed to PrintAddConsmumTag.
            DsReport.AddConsumDataTable dsConsum = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable printConum = new DsReport.AddConsumDataTable();
            
            try
            {
                #region 处理临时菜

                DataRow dr;
                //数据表克隆
                DataTable dtTemp = dtConsum.Copy();
                // Select returns an array snapshot, so rows added to or removed from dtTemp inside
                // the loop do not change which rows are visited.
                DataRow[] drs = dtTemp.Select("ClassID=2 AND InFlag=1");
                DataTable dtTemp1 = new DataTable();

                //处理临时菜品组成信息
                if (drs.Length > 0)
                {
                    // Each temporary dish is inserted here and then removed from dtTemp, so the
                    // second loop never inserts it again; only its component rows remain in its
                    // place.
                    for (int i = 0; i < drs.Length; i++)
                    {
                        // Each temporary dish takes the next number, so if orderNum enters as 4
                        // the first one is written as 5.
                        orderNum += 1;
                        // BuyFlag "3" rows are written with countFlag 0 and all others with 1; the
                        // second loop applies the same rule.
                        if (drs[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(drs[i], inputID, orderNum, inTime, 0, ParamInfo.ISDIRECTLY);
                        }
                        else
                        {
                            InsertConsum(drs[i], inputID, orderNum, inTime, 1, ParamInfo.ISDIRECTLY);
                        }

                        //获取其菜品组成
                        strSql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID";
                        strSql += " INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID ";
                        // strSql is a shared field that InsertConsum has just overwritten, so the
                        // query is rebuilt in full after that call; single quotes in the menu ID
                        // are doubled so it stays a literal.
                        strSql += " WHERE A.MenuID='" + drs[i]["MenuID"].ToString().Replace("'", "''") + "'";
                        dtTemp1 = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                        //对菜品组成部分写入临时数据表用以打印统计
                        for (int j = 0; j < dtTemp1.Rows.Count; j++)
                        {
                            // Each component becomes a new dtTemp row, so the second loop deducts
                            // its stock and prints it.
                            dr = dtTemp.NewRow();
                            dr["MenuID"] = dtTemp1.Rows[j]["SubMenuID"].ToString();
                            dr["MenuName"] = dtTemp1.Rows[j]["MenuName"].ToString();
                            dr["PlaceID"] = dtTemp1.Rows[j]["PlaceID"].ToString();
                            dr["IsStock"] = dtTemp1.Rows[j]["IsStock"].ToString();

                            // Buy flag, memo and in-flag are copied from the parent dish, so the
                            // component prints with the parent's flag name and notes.
                            dr["BuyFlagName"] = drs[i]["BuyFlagName"].ToString();
                            dr["BuyFlag"] = drs[i]["BuyFlag"].ToString();
                            dr["Memos"] = drs[i]["Memos"].ToString();
                            dr["UnitName"] = dtTemp1.Rows[j]["UnitName"].ToString();
                            // MenuType "1" marks a component: the second loop prints it and
                            // deducts its stock but does not write it to TBConsumList.
                            dr["MenuType"] = "1";
                            dr["InFlag"] = drs[i]["InFlag"].ToString();
                            // Quantity scales with the parent: a component with Nums 2 in a dish
                            // ordered 3 times gets Counts 6.
                            dr["Counts"] = Convert.ToDecimal(dtTemp1.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(drs[i]["Counts"].ToString());

                            dtTemp.Rows.Add(dr);
                        }
                        //删除当前菜品临时菜信息
                        dtTemp.Rows.Remove(drs[i]);
                    }
                }

                #endregion


                #region 存入消费数据，处理菜品库存及打印信息

                // Walks every remaining row, first the original ordinary dishes and then the
                // component rows appended above.
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    //排除菜品组成
                    if (dtTemp.Rows[i]["MenuType"].ToString().Trim() == "0")
                    {
                        // Only MenuType "0" rows get a number and a consumption record; component
                        // rows skip this block.
                        orderNum += 1;
                        if (dtTemp.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(dtTemp.Rows[i], inputID, orderNum, inTime, 0, ParamInfo.ISDIRECTLY);
                        }
                        else
                        {
                            InsertConsum(dtTemp.Rows[i], inputID, orderNum, inTime, 1, ParamInfo.ISDIRECTLY);
                        }
                    }

                    //设置物品消耗信息
                    if (dtTemp.Rows[i]["IsStock"].ToString() == "1")
                    {
                        // Every row, component or not, goes through SetStockInfo with flag 1,
                        // which deducts. IsStock only decides whether the row's own stock is
                        // reduced, and linked goods are processed either way. SetStockInfo shows
                        // its own errors and does not rethrow, so a stock failure does not stop
                        // this loop.
                        SetStockInfo(dtTemp.Rows[i]["MenuID"].ToString(),
                            Convert.ToDecimal(dtTemp.Rows[i]["Counts"].ToString()), 1, 1,
                            dtTemp.Rows[i]["PlaceID"].ToString());
                    }
                    else
                    {
                        SetStockInfo(dtTemp.Rows[i]["MenuID"].ToString(),
                            Convert.ToDecimal(dtTemp.Rows[i]["Counts"].ToString()), 1, 0,
                            dtTemp.Rows[i]["PlaceID"].ToString());
                    }

                    #region 打印信息赋值

                    dr = dsConsum.NewRow();
                    // The name gets the buy-flag name in angle brackets unless that name is "点单",
                    // so a dish N with flag name X prints as N<X>.
                    if (dtTemp.Rows[i]["BuyFlagName"].ToString() == "点单")
                    {
                        dr["NM"] = dtTemp.Rows[i]["MenuName"].ToString();
                    }
                    else
                    {
                        dr["NM"] = dtTemp.Rows[i]["MenuName"].ToString()
                            + "<" + dtTemp.Rows[i]["BuyFlagName"].ToString() + ">";
                    }

                    // Quantity is printed with no decimals and followed by the unit, so Counts 3
                    // with unit U prints as "3/U".
                    dr["NUM"] = Convert.ToDecimal(dtTemp.Rows[i]["Counts"].ToString()).ToString("0")
                        + "/" + dtTemp.Rows[i]["UnitName"].ToString();
                    dr["MSG"] = dtTemp.Rows[i]["Memos"].ToString();
                    dsConsum.Rows.Add(dr);

                    #endregion
                }

                #endregion


                #region 信息打印

                // PRINTNUMTYPE "0" titles the slip with the table text. Any other value uses
                // inputID from index 8 on, which throws if inputID is shorter than 8 characters.
                // The price prints with one decimal, so 128 shows as "128.0".
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    PrintAddConsmumTag("领菜单 ("+txtTable.Text.Trim()+")\r\n消费总额："
                   + price.ToString("0.0"), cmbType.Text, btnMemo.Tag.ToString(), "", dsConsum);
                }
                else
                {
                    PrintAddConsmumTag("领菜单 (" + inputID.Substring(8) + ")\r\n消费总额："
                   + price.ToString("0.0"), cmbType.Text, btnMemo.Tag.ToString(), "", dsConsum);
                }
                

                #endregion

                // The last number used is returned so the caller can continue numbering from it.
                return orderNum;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 插入消费数据
        /// </summary>
        /// <param name="dr">对应菜品信息</param>
        /// <param name="inputID">入单流水号</param>
        /// <param name="orderNum">菜品编号</param>
        /// <param name="inTime">录入时间</param>
        /// <param name="countFlag">生成方式0:自动（计算计数）；1：手动添加</param>
        /// <param name="isDicount">是否即使折扣</param>
        private void InsertConsum(DataRow dr, string inputID, int orderNum, DateTime inTime, int countFlag, string isDicount)
        {
            try
            {
                // Twenty-one parameters bound by name to the placeholders of the INSERT below, so
                // each name must match its placeholder exactly.
                SQLiteParameter[] parms = new SQLiteParameter[21];
                parms[0] = new SQLiteParameter("@InputID", inputID);
                parms[1] = new SQLiteParameter("@OrderNo", orderNum);
                parms[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());

                //查询是否有折扣
                decimal discountRate = 1;
                // The rate stays 1 and the price is stored unchanged unless isDicount is "0" and a
                // usable default discount with a range for this row's ClassID is found.
                DataTable dtTemp, dtTemp1;
                //全局折扣
                if (isDicount == "0")
                {
                    // If several discount types are marked default, only the first row returned is
                    // used.
                    strSql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";
                    dtTemp = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    if (dtTemp.Rows.Count > 0)
                    {
                        //存在默认折扣
                        if (dtTemp.Rows[0]["DiscountFlag"].ToString() == "0")
                        {
                            // DiscountFlag "0" applies the range value with no further condition.
                            strSql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID="
                                + dtTemp.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                            dtTemp1 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                            if (dtTemp1.Rows.Count > 0)
                            {
                                // For example, a DiscountValue of 0.8 stores an SPrice of 50 as
                                // 40; SPrice is already the row's subtotal, so Counts is not
                                // applied again.
                                discountRate = Convert.ToDecimal(dtTemp1.Rows[0]["DiscountValue"]);
                            }
                        }
                        else if (dtTemp.Rows[0]["DiscountFlag"].ToString() == "1")
                        {
                            // DiscountFlag "1" reads the column named after today's English
                            // DayOfWeek name, such as "Monday", and applies the discount only if
                            // that column holds "1".
                            if (dtTemp.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "1")
                            {
                                strSql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID="
                                    + dtTemp.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                                dtTemp1 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                                if (dtTemp1.Rows.Count > 0)
                                {
                                    discountRate = Convert.ToDecimal(dtTemp1.Rows[0]["DiscountValue"]);
                                }
                            }
                        }
                        else
                        {
                            // Any other flag compares StrDate and EndDate with the current yyMM
                            // read as one integer, two-digit year followed by two-digit month,
                            // inclusive at both ends.
                            if (Convert.ToInt32(dtTemp.Rows[0]["StrDate"]) <= Convert.ToInt32(DateTime.Now.ToString("yyMM"))
                                && Convert.ToInt32(dtTemp.Rows[0]["EndDate"]) >= Convert.ToInt32(DateTime.Now.ToString("yyMM")))
                            {
                                strSql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID="
                                    + dtTemp.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                                dtTemp1 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                                if (dtTemp1.Rows.Count > 0)
                                {
                                    discountRate = Convert.ToDecimal(dtTemp1.Rows[0]["DiscountValue"]);
                                }
                            }
                        }
                    }
                }
                
                //直接用小计传，不用乘数量
                parms[3] = new SQLiteParameter("@SPrice", Convert.ToDecimal(dr["SPrice"].ToString()) * discountRate);

                // Cost price, member price and rate are passed through from the row as text,
                // without the discount.
                parms[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                parms[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                parms[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());

                // Stored as text in a yyyy-MM-dd HH:mm:ss form, which sorts in time order.
                parms[7] = new SQLiteParameter("@BuyTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                parms[8] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());
                parms[9] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());
                // BuyType comes from cmbType's selected value, so a selection must exist or
                // ToString on null throws.
                parms[10] = new SQLiteParameter("@BuyType", cmbType.SelectedValue.ToString());
                parms[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());

                //是否计数
                parms[12] = new SQLiteParameter("@CountFlag", countFlag);
                // Status names map to codes 1 to 4; an empty or unknown status is stored as 1, the
                // same as "已点".
                if (dr["States"].ToString() == "已点")
                {
                    parms[13] = new SQLiteParameter("@States", "1");
                }
                else if (dr["States"].ToString() == "入厨")
                {
                    parms[13] = new SQLiteParameter("@States", "2");
                }
                else if (dr["States"].ToString() == "出品")
                {
                    parms[13] = new SQLiteParameter("@States", "3");
                }
                else if (dr["States"].ToString() == "上菜")
                {
                    parms[13] = new SQLiteParameter("@States", "4");
                }
                else
                {
                    parms[13] = new SQLiteParameter("@States", "1");
                }
                parms[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                // TerminalID is always written as "0" from this form.
                parms[15] = new SQLiteParameter("@TerminalID", "0");
                parms[16] = new SQLiteParameter("@Memos", dr["Memos"].ToString());

                // PlaceID may hold a comma-separated list: "2,5" stores ParamInfo.PLACE_ID, "2"
                // stores "2", and an empty value stores an empty string.
                string[] srs = dr["PlaceID"].ToString().Split(new char[] { ',' });
                string placeValue = "";
                if (srs.Length > 1)
                {
                    //存在公共菜品，记为公共库房
                    parms[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    parms[17] = new SQLiteParameter("@PlaceID", srs[0]);
                }
                placeValue = parms[17].Value.ToString();
                parms[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                parms[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                parms[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());

                // The column list and the VALUES placeholders are built in the same order, but
                // binding is by parameter name.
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

                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parms);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 设置物品消费信息
        /// </summary>
        /// <param name="menuID"></param>
        /// <param name="count"></param>
        /// <param name="flag">更新订单时区分加减</param>
        /// <param name="isStock"></param>
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            try
            {
                SQLiteParameter[] parms;
                // The dish's own stock is reduced only when isStock is 1; linked goods below are
                // processed either way.
                if (isStock == 1)
                {
                    parms = new SQLiteParameter[3];
                    parms[0] = new SQLiteParameter("@PlaceID", placeId);
                    parms[1] = new SQLiteParameter("@MenuID", menuID);
                    // flag sets the sign and the value is rounded to two decimals. Count 2 with
                    // flag 1 subtracts "2.00"; with flag -1 it subtracts "-2.00" and so adds 2
                    // back.
                    parms[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));

                    // If no TBPlaceGoods row matches the place and item, the update changes
                    // nothing and raises no error.
                    strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parms);
                }

                //子库存处理，根据菜品设置的库房来
                strSql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock," +
                    "(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID " +
                    "FROM TBMenuGoods WHERE MenuID='" + (menuID ?? "").Replace("'", "''") + "'";
                // Each linked goods row carries its own IsStock and PlaceID, looked up in
                // TBMenuList by GoodsID.
                DataTable dtTemp = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                string[] PlaceIDs;
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    if (dtTemp.Rows[i]["IsStock"].ToString() == "1")
                    {
                        //物料从哪个库房扣由菜品划入库房决定
                        PlaceIDs = dtTemp.Rows[i]["PlaceID"].ToString().Split(new char[] { ',' });
                        // The place comes from the goods' own place list, not the placeId passed
                        // in; a list with more than one place selects ParamInfo.PLACE_ID.
                        if (PlaceIDs.Length > 1)
                        {
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = PlaceIDs[0];
                        }

                        parms = new SQLiteParameter[3];
                        parms[0] = new SQLiteParameter("@PlaceID", placeId);
                        parms[1] = new SQLiteParameter("@MenuID", dtTemp.Rows[i]["GoodsID"].ToString());
                        // The deduction is Nums per dish times count times flag, so Nums 0.25 for
                        // 4 dishes subtracts "1.00".
                        parms[2] = new SQLiteParameter("@Stock",
                            Convert.ToDecimal(Convert.ToDecimal(dtTemp.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));

                        strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parms);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and not rethrown, so the caller carries on with its
                // next row.
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        private void tvClass_AfterExpand(object sender, TreeViewEventArgs e)
        {
        }

        private void btnDeposit_Click(object sender, EventArgs e)
        {
            // Opens the number panel in amount mode and tags btnAdd with "3"; selecting the
            // default "0" lets typing replace it.
            pnlNum.Visible = true;
            btnAdd.Text = "增加";
            lbNumP.Text = "金额";
            txtNumP.Text = "0";
            btnAdd.Tag = "3";
            txtNumP.Focus();
            txtNumP.Select(0, txtNumP.Text.Length);
        }

        /// <summary>
        /// 热键处理
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // WM_HOTKEY carries the registered hotkey ID in WParam, so the IDs handled below must
            // match the ones used when the hotkeys were registered.
            const int WM_HOTKEY = 0x0312;
            if (m.Msg == WM_HOTKEY)
            {
                switch (m.WParam.ToInt32())
                {
                    case 200:
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        break;
                    case 300:
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        break;
                    case 500:
                        CheckAddConsum();
                        break;
                    case 800:
                        AddConsums();
                        break;
                }
            }
            // Every message, hotkey or not, still goes to the base form so normal window handling
            // continues.
            base.WndProc(ref m);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 生成打印用菜品信息
        /// </summary>
        /// <param name="flag">0:全部菜品；1:选中菜品</param>
        /// <returns></returns>
        private DataTable LoadSalesData(int flag)
        {
            DsReport.AddConsumDataTable consmTable = new DsReport.AddConsumDataTable();
            DataRow dr;
            // flag 0 copies every dtConsum row, and flag 1 prints only one selected grid row. Any
            // other flag returns an empty table.
            if (flag == 0)
            {
                for (int j = 0; j < dtConsum.Rows.Count; j++)
                {
                    dr = consmTable.NewRow();
                    // Uses the same name and quantity format as the print rows built in
                    // InsertNewMenu1.
                    if (dtConsum.Rows[j]["BuyFlagName"].ToString().Trim() == "点单")
                    {
                        dr["NM"] = dtConsum.Rows[j]["MenuName"].ToString();
                    }
                    else
                    {
                        dr["NM"] = dtConsum.Rows[j]["MenuName"].ToString()
                            + "<" + dtConsum.Rows[j]["BuyFlagName"].ToString() + ">";
                    }

                    dr["NUM"] = Convert.ToDecimal(dtConsum.Rows[j]["Counts"].ToString()).ToString("0")
                        + "/" + dtConsum.Rows[j]["UnitName"].ToString();
                    dr["MSG"] = dtConsum.Rows[j]["Memos"].ToString();
                    consmTable.Rows.Add(dr);
                }
            }
            else if (flag == 1)
            {
                // With nothing selected, the user is warned and an empty table is returned.
                if (gvConsum.SelectedRows.Count == 0)
                {
                    ShowMessge(1, "请选择要打印的菜品信息");
                    return consmTable;
                }
                dr = consmTable.NewRow();
                // Only SelectedRows[0] is used, so with several rows selected just one is printed.
                if (gvConsum.SelectedRows[0].Cells["BuyFlagName"].Value.ToString().Trim() == "点单")
                {
                    dr["NM"] = gvConsum.SelectedRows[0].Cells["MenuName"].Value.ToString();
                }
                else
                {
                    dr["NM"] = gvConsum.SelectedRows[0].Cells["MenuName"].Value.ToString()
                        + "<" + gvConsum.SelectedRows[0].Cells["BuyFlagName"].Value.ToString() + ">";
                }

                dr["NUM"] = Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value.ToString()).ToString("0")
                    + "/" + gvConsum.SelectedRows[0].Cells["UnitName"].Value.ToString();
                dr["MSG"] = gvConsum.SelectedRows[0].Cells["Memos"].Value.ToString();
                consmTable.Rows.Add(dr);
            }
            return consmTable;
        }
    }
}
