/*
 * Turns the pending order in dtConsum into database rows and stock changes, and also handles the
 * form's deposit, prepay, printing and change display. InsertNewMenu1 expands each set meal into
 * its components. It calls InsertConsum for each row that becomes a TBConsumList record and
 * SetStockInfo for every row, to take stock off. btnCardAdd_Click puts the order and a new unpaid
 * TBCheckIn row into one DataSet and shows the dialog from CreateCheckOut; on OK it reloads the
 * check-ins, the order and the deposit. zhaoLing keeps the change figure current. All of these
 * share the scratch field sql.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddConsumB : BaseForm
    {
        // The touch twin AddConsumBT opens CheckOutBT here instead.
        protected virtual Form CreateCheckOut(DataSet ds, string buyType)
        {
            // The DataSet holds the order as table "TBConsumList" and the new check-in as
            // "tbCheckIn". btnCardAdd_Click refreshes the form only when the dialog returns OK.
            return new CheckOutB(ds, buyType);
        }

        //点单插入函数
        private int InsertNewMenu1(string inputID, int orderNum, DateTime inTime)
        {
            // Returns the last order number used. orderNum is raised before each insert, so a
            // start of 5 with one set meal and two dishes writes 6, 7 and 8 and returns 8.
            try
            {
                DataRow dr;
                // Working on a copy leaves dtConsum, the grid's source, unchanged while set-meal
                // rows are swapped for their components.
                DataTable dtTemp = dtConsum.Copy();
                // Only class 2 rows with InFlag 1 are expanded; other set-meal rows go through the
                // general pass below.
                DataRow[] rows = dtTemp.Select("ClassID=2 AND InFlag=1");
                DataTable dt = new DataTable();
                //增加套餐信息
                if (rows.Length > 0)
                {
                    for (int i = 0; i < rows.Length; i++)
                    {
                        orderNum++;
                        // BuyFlag "3" gives countFlag 0, and any other flag gives 1.
                        if (rows[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            // The set-meal row passes ParamInfo.ISDIRECTLY as the discount switch,
                            // while ordinary dishes below pass "1". InsertConsum looks up a
                            // discount only when the switch is "0".
                            InsertConsum(rows[i], inputID, orderNum, inTime, 0,ParamInfo.ISDIRECTLY);
                        }
                        else
                        {
                            InsertConsum(rows[i], inputID, orderNum, inTime, 1,ParamInfo.ISDIRECTLY);
                        }
                        sql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + rows[i]["MenuID"].ToString().Replace("'", "''") + "'";
                        dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                        for (int n = 0; n < dt.Rows.Count; n++)
                        {
                            // Each component becomes a MenuType "1" row that takes the meal's
                            // BuyFlag, Memos and InFlag. Counts is the component's Nums times the
                            // meal's Counts, so 2 per meal times 3 meals gives 6.
                            dr = dtTemp.NewRow();
                            dr["MenuID"] = dt.Rows[n]["SubMenuID"].ToString();
                            dr["MenuName"] = dt.Rows[n]["MenuName"].ToString();
                            dr["PlaceID"] = dt.Rows[n]["PlaceID"].ToString();
                            dr["IsStock"] = dt.Rows[n]["IsStock"].ToString();
                            dr["BuyFlagName"] = rows[i]["BuyFlagName"].ToString();
                            dr["BuyFlag"] = rows[i]["BuyFlag"].ToString();
                            dr["Memos"] = rows[i]["Memos"].ToString();
                            dr["UnitName"] = dt.Rows[n]["UnitName"].ToString();
                            dr["MenuType"] = "1";
                            dr["InFlag"] = rows[i]["InFlag"].ToString();
                            dr["Counts"] = Convert.ToDecimal(dt.Rows[n]["Nums"].ToString()) * Convert.ToDecimal(rows[i]["Counts"].ToString());
                            dtTemp.Rows.Add(dr);
                        }
                        //删除插入的套餐
                        dtTemp.Rows.Remove(rows[i]);
                    }
                }
                // Only MenuType "0" rows get a TBConsumList record; component rows only take stock
                // off.
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {
                    if (dtTemp.Rows[i]["MenuType"].ToString().Trim() == "0")
                    {
                        orderNum++;
                        if (dtTemp.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(dtTemp.Rows[i], inputID, orderNum, inTime, 0,"1");
                        }
                        else
                        {
                            InsertConsum(dtTemp.Rows[i], inputID, orderNum, inTime, 1,"1");
                        }
                    }
                    // IsStock "1" takes the item's own stock. In both cases SetStockInfo also
                    // takes stock from the goods linked in TBMenuGoods.
                    if (dtTemp.Rows[i]["IsStock"].ToString() == "1")
                    {
                        SetStockInfo(dtTemp.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtTemp.Rows[i]["Counts"].ToString()), 1, 1, dtTemp.Rows[i]["PlaceID"].ToString());
                    }
                    else
                    {
                        SetStockInfo(dtTemp.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtTemp.Rows[i]["Counts"].ToString()), 1, 0, dtTemp.Rows[i]["PlaceID"].ToString());
                    }
                }
                return orderNum;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        //插入用餐记录明细信息
        private void InsertConsum(DataRow dr, string inputID, int orderNum, DateTime inTime, int countFlag,string isDicount)
        {
            // Writes one TBConsumList row from an order row with 21 SQLite parameters. SPrice is
            // multiplied by the default class discount when isDicount is "0".
            try
            {
                SQLiteParameter[] sp = new SQLiteParameter[21];
                sp[0] = new SQLiteParameter("@InputID", inputID);
                sp[1] = new SQLiteParameter("@OrderNo", orderNum);
                sp[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());
                //获取列折扣額
                decimal deClass = new decimal(1);
                if (isDicount == "0")
                {
                    // The first active row marked IsDefault '1' is used.
                    sql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";
                    DataTable dtType = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dtType.Rows.Count > 0)
                    {
                        // DiscountFlag 0 always applies. Flag 1 applies only when the column named
                        // after today's DayOfWeek, such as "Monday", holds "1". Any other flag
                        // applies when now falls between StrDate and EndDate, compared as yyMM
                        // integers.
                        if (dtType.Rows[0]["DiscountFlag"].ToString() == "0")
                        {
                            sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=" + dtType.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                            DataTable dtClass = SqlHelper.ExecuteTables(CommandType.Text, sql);
                            if (dtClass.Rows.Count > 0)
                            {
                                deClass = Convert.ToDecimal(dtClass.Rows[0]["DiscountValue"]);
                            }
                        }
                        else if (dtType.Rows[0]["DiscountFlag"].ToString() == "1")
                        {
                            if (dtType.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "1")
                            {
                                sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=" + dtType.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                                DataTable dtClass = SqlHelper.ExecuteTables(CommandType.Text, sql);
                                if (dtClass.Rows.Count > 0)
                                {
                                    deClass = Convert.ToDecimal(dtClass.Rows[0]["DiscountValue"]);
                                }
                            }
                        }
                        else
                        {
                            if (Convert.ToInt32(dtType.Rows[0]["StrDate"]) <= Convert.ToInt32(DateTime.Now.ToString("yyMM")) && Convert.ToInt32(dtType.Rows[0]["EndDate"]) >= Convert.ToInt32(DateTime.Now.ToString("yyMM")))
                            {
                                sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=" + dtType.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                                DataTable dtClass = SqlHelper.ExecuteTables(CommandType.Text, sql);
                                if (dtClass.Rows.Count > 0)
                                {
                                    deClass = Convert.ToDecimal(dtClass.Rows[0]["DiscountValue"]);
                                }
                            }
                        }
                    }
                }
                // DiscountValue works as a multiplier: an SPrice of 30 with 0.8 gives 24.
                sp[3] = new SQLiteParameter("@SPrice", Convert.ToDecimal(dr["SPrice"].ToString()) * deClass);
                sp[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                sp[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                sp[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());
                sp[7] = new SQLiteParameter("@BuyTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                sp[8] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());
                sp[9] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());
                sp[10] = new SQLiteParameter("@BuyType", cmbType.SelectedValue.ToString());
                sp[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());
                sp[12] = new SQLiteParameter("@CountFlag", countFlag);
                // The shown state names map to codes 1 to 4; any other text is stored as 1.
                if (dr["States"].ToString() == "已点")//状态
                {
                    sp[13] = new SQLiteParameter("@States", "1");
                }
                else if (dr["States"].ToString() == "入厨")
                {
                    sp[13] = new SQLiteParameter("@States", "2");
                }
                else if (dr["States"].ToString() == "出品")
                {
                    sp[13] = new SQLiteParameter("@States", "3");
                }
                else if (dr["States"].ToString() == "上菜")
                {
                    sp[13] = new SQLiteParameter("@States", "4");
                }
                else
                {
                    sp[13] = new SQLiteParameter("@States", "1");
                }
                sp[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                sp[15] = new SQLiteParameter("@TerminalID", "0");
                sp[16] = new SQLiteParameter("@Memos", dr["Memos"].ToString());
                //无法区分挂账单位，故需做此判断
                string placeID = dr["PlaceID"].ToString();
                string[] arrID = placeID.Split(',');
                string ids = "";
                // A PlaceID list such as "3,5" records the current ParamInfo.PLACE_ID; a single id
                // such as "3" is kept as it is.
                if (arrID.Length > 1)
                {
                    sp[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    sp[17] = new SQLiteParameter("@PlaceID", arrID[0]);
                }

                ids = sp[17].Value.ToString();

                sp[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                sp[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                sp[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());
                // The column list and the @ names must stay in the same order as the parameter
                // array filled above.
                sql = "INSERT INTO TBConsumList ";
                sql += "(InputID,";
                sql += "OrderNo,";
                sql += "MenuID,";
                sql += "SPrice,";
                sql += "CPrice,";
                sql += "MPrice,";
                sql += "Rate,";
                sql += "BuyTime,";
                sql += "BuyFlag,";
                sql += "TargetID,";
                sql += "BuyType,";
                sql += "Counts,";
                sql += "CountFlag,";
                sql += "States,";
                sql += "InUser,";
                sql += "TerminalID,";
                sql += "Memos,";
                sql += "PlaceID,";
                sql += "MenuType,";
                sql += "UnitID,";
                sql += "ClassID)";
                sql += "VALUES";
                sql += "(@InputID,";
                sql += "@OrderNo,";
                sql += "@MenuID,";
                sql += "@SPrice,";
                sql += "@CPrice,";
                sql += "@MPrice,";
                sql += "@Rate,";
                sql += "@BuyTime,";
                sql += "@BuyFlag,";
                sql += "@TargetID,";
                sql += "@BuyType,";
                sql += "@Counts,";
                sql += "@CountFlag,";
                sql += "@States,";
                sql += "@InUser,";
                sql += "@TerminalID,";
                sql += "@Memos,";
                sql += "@PlaceID,";
                sql += "@MenuType,";
                sql += "@UnitID,";
                sql += "@ClassID)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
        //设置库存信息
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock,string placeId)
        {
            // Takes count times flag off the item's own TBPlaceGoods stock when isStock is 1. It
            // then takes Nums times count times flag off each linked good that tracks stock; for
            // example, Nums 0.5 and count 2 takes off 1.00. Errors are shown and swallowed, so the
            // caller's loop goes on.
            try
            {
                SQLiteParameter[] sp;
                if (isStock == 1)
                {
                    sp = new SQLiteParameter[3];
                    sp[0] = new SQLiteParameter("@PlaceID", placeId);
                    sp[1] = new SQLiteParameter("@MenuID", menuID);
                    // The amount is rounded to two decimals by the "0.00" format before it is
                    // subtracted.
                    sp[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));
                    sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                }
                // Each linked good's IsStock and PlaceID come from its own TBMenuList row.
                sql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID='" + (menuID ?? "").Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["IsStock"].ToString() == "1")
                    {
                        string ids = dt.Rows[i]["PlaceID"].ToString();
                        string[] arrID = ids.Split(',');
                        // Same place rule as InsertConsum: a comma list uses the current place.
                        // placeId is overwritten for each good.
                        if (arrID.Length > 1)
                        {
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = arrID[0];
                        }

                        sp = new SQLiteParameter[3];
                        sp[0] = new SQLiteParameter("@PlaceID", placeId);
                        sp[1] = new SQLiteParameter("@MenuID", dt.Rows[i]["GoodsID"].ToString());
                        sp[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dt.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));
                        sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, sp);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tvClass_AfterExpand(object sender, TreeViewEventArgs e)
        {

        }

        private void btnDeposit_Click(object sender, EventArgs e)
        {
            // Opens the popup in amount mode; Tag "3" sends btnAdd_Click down the deposit branch.
            pnlNum.Visible = true;
            btnAdd.Text = "增加";
            lbNumP.Text = "金额";
            txtNumP.Text = "0";
            btnAdd.Tag = "3";
            txtNumP.Focus();
            txtNumP.Select(0, txtNumP.Text.Length);
        }
        //快捷键
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            // For message 0x312, WParam picks the action: 0xc8 focuses txtID, 0x12c txtNum, 0x258
            // txtPriceF, 0x1f4 runs CheckAddConsum, and 0x320 runs AddConsums. base.WndProc is
            // called for every message.
            int num = m.Msg;
            if (num != 0x312)
            {
            }
            else
            {
                num = m.WParam.ToInt32();
                switch (num)
                {
                    case (0xc8):
                        this.txtID.Focus();
                        this.txtID.Select(0, txtID.Text.Length);
                        break;
                    case (0x12c):
                        this.txtNum.Focus();
                        this.txtNum.Select(0, txtNum.Text.Length);
                        break;
                    case (0x258):
                        this.txtPriceF.Focus();
                        this.txtPriceF.Select(0, txtPriceF.Text.Length);
                        break;
                    case (0x1f4):
                        CheckAddConsum();
                        break;
                    case (0x320):
                        AddConsums();
                        break;
                }
            }
            base.WndProc(ref m);
        }

        //取消
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //菜品信息实体
        private DataTable LoadSalesData(int flag)
        {
            // Builds a print table: flag 0 takes every dtConsum row, and flag 1 takes only the
            // selected gvConsum row. NM adds "<BuyFlagName>" unless the flag is "点单", and NUM is
            // the count with no decimals plus "/" and the unit, so 1.6 prints as "2".
            DsReport.AddConsumDataTable tempData = new DsReport.AddConsumDataTable();

            DataRow rr;
            if (flag == 0)
            {
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    rr = tempData.NewRow();
                    if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "点单")
                    {
                        rr["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                    }
                    else
                    {
                        rr["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "<" + dtConsum.Rows[i]["BuyFlagName"].ToString() + ">";
                    }
                    rr["NUM"] = Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()).ToString("0") + "/" + dtConsum.Rows[i]["UnitName"].ToString();
                    rr["MSG"] = dtConsum.Rows[i]["Memos"].ToString();
                    tempData.Rows.Add(rr);
                }
            }
            else if (flag == 1)
            {
                // With nothing selected, a message is shown and an empty table is returned.
                if (gvConsum.SelectedRows.Count == 0)
                {
                    ShowMessge(1, "请选择要打印的菜品信息");
                    return tempData;
                }
                rr = tempData.NewRow();
                if (gvConsum.SelectedRows[0].Cells["BuyFlagName"].Value.ToString().Trim() == "点单")
                {
                    rr["NM"] = gvConsum.SelectedRows[0].Cells["MenuName"].Value.ToString();
                }
                else
                {
                    rr["NM"] = gvConsum.SelectedRows[0].Cells["MenuName"].Value.ToString() + "<" + gvConsum.SelectedRows[0].Cells["BuyFlagName"].Value.ToString() + ">";
                }
                rr["NUM"] = Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value.ToString()).ToString("0") + "/" + gvConsum.SelectedRows[0].Cells["UnitName"].Value.ToString();
                rr["MSG"] = gvConsum.SelectedRows[0].Cells["Memos"].Value.ToString();
                tempData.Rows.Add(rr);
            }
            return tempData;
        }

        /// <summary>
        /// Prepay flow: the whole pending order goes to the checkout dialog as one unpaid check-in.
        /// It is refused while SHOW_FLAG is 1 or the order grid is empty.
        /// </summary>
        private void btnCardAdd_Click(object sender, EventArgs e)
        {
            try
            {
                SQLiteParameter[] sp;
                DateTime myTime = d.GetServerTime();
                string strWorkTime = "";
                int not_enough = 0;
                decimal dePrice = 0;
                if (SHOW_FLAG == 1)
                {
                    System.Windows.Forms.MessageBox.Show("未发现新增的菜品信息！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (gvConsum.Rows.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("未发现新增的菜品信息！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                decimal consumPrice = 0;
                decimal mPrice = 0;
                //计算消费金额
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    consumPrice = consumPrice + Convert.ToDecimal(dtConsum.Rows[i]["CPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"]); ;
                    mPrice = mPrice + Convert.ToDecimal(dtConsum.Rows[i]["MPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"]); ;
                    // ConsumPrice is the sum of the grid's Price cells, read by the same index as
                    // dtConsum, so grid rows must line up one to one with table rows.
                    dePrice = dePrice + Convert.ToDecimal(gvConsum.Rows[i].Cells["Price"].Value);
                }

                DataSet myDS = new DataSet();
                // inputid '-1' is used as a filter that returns the tbcheckin columns with no
                // rows; this empty table serves as the template for the new row.
                DataTable dtConsumSave = SqlHelper.ExecuteTables(CommandType.Text, "select * from tbcheckin where inputid='-1'");

                dtConsumSave.TableName = "tbCheckIn";     

                DataRow dr = dtConsumSave.NewRow();
                // InputID "0" is a placeholder. The row starts unpaid and unsettled, with settle
                // type 5.
                dr["InputID"] = "0";
                dr["CheckInFlag"] = "0";                          //付款标志          0 未付款
                dr["TableID"] = id_;
                dr["GuestCount"] = "1";
                // The typed guest count replaces the default of "1".
                dr["GuestCount"] = txtMan.Text;
                dr["GuestName"] = "";
                dr["StrTime"] = myTime.ToString("yyyy-MM-dd HH:mm:ss");
                dr["StrUserID"] = ParamInfo.USER_ID;
                dr["StrPlaceID"] = ParamInfo.PLACE_ID;
                dr["StrCounterID"] = ParamInfo.COUNTER_ID;
                dr["GroupID"] = "";
                dr["ConsumPrice"] = dePrice;
                dr["BaseConsume"] = "0";
                dr["Service"] = "0";
                dr["Rate"] = "0";
                dr["SumShould"] = "0";
                dr["CardDisCount"] = "0";
                dr["DisCountType"] = "0";
                dr["DisCountCard"] = "";
                dr["PointCard"] = "";
                dr["PointNum"] = "0";
                dr["SuiyiDisCount"] = "0";
                dr["DJDisCount"] = "0";
                dr["ReceivedCard"] = "0";
                dr["MenberID"] = "";
                dr["CardID"] = "";
                dr["ReceivedTicket"] = "0";
                dr["ReceivedIC"] = "0";
                dr["ICCardNO"] = "";
                dr["ReceivedCredit"] = "0";
                dr["CompanyID"] = "";
                dr["IsSettle"] = "0";                            //结账标志          0 未结账     1 已结账
                dr["SettleType"] = "5";
                dr["ReceivedCash"] = "0";
                dr["SumCost"] = "0";
                dr["MPrice"] = "0";
                dr["Memos"] = "先付款手动结账";
                dr["EndTime"] = myTime.ToString("yyyy-MM-dd HH:mm:ss");
                dr["EndWorkTime"] = "";
                dr["EndUserID"] = "";
                dr["EndPlaceID"] = "";
                dr["EndCounterID"] = "0";
                dr["EndOrderID"] = "0";
                dr["Invoice"] = "0";
                dtConsumSave.Rows.Add(dr);

                DataTable dtConsumSave2 = dtConsum.Copy();
                dtConsumSave2.TableName = "TBConsumList";

                myDS.Tables.Add(dtConsumSave2);
                myDS.Tables.Add(dtConsumSave);
                if(CreateCheckOut(myDS,cmbType.SelectedValue.ToString()).ShowDialog() == DialogResult.OK)
                {
                    // Reloads the table's unsettled check-ins, newest first. The row count of
                    // gvMain then decides which branch the deposit button takes.
                    sql = "SELECT CASE IsSettle WHEN 0 THEN '进行收银' ELSE '已结账' END IsSettle ,InputID,StrTime,'删除' DelMenu,GuestCount,ConsumPrice,ReceivedCash FROM TBCheckIn  WHERE TableID='" + txtTable.Text.Replace("'", "''") + "' AND IsSettle<>1 ORDER BY InputID DESC";
                    DataTable dtSave = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    gvMain.DataSource = dtSave;
                    CreateConsumTable();
                    gvConsum.DataSource = dtConsum;
                    sql = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Replace("'", "''") + "'";
                    // The deposit is read again from TBTableList rather than kept from the screen.
                    txtYajin.Text = Convert.ToDecimal(SqlHelper.ExecuteScalar(CommandType.Text, sql)).ToString("0.0");
                    SHOW_FLAG = 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtPriceF_TextChanged(object sender, EventArgs e)
        {
            // The change is recomputed on every keystroke. The customer display shows the received
            // amount only when KEXIAN is not "0" and strFlag is 0.
            zhaoLing();
            if (ParamInfo.KEXIAN != "0" && strFlag == 0)
            {
                disliay.DispiayType = CustomerDispiayType.Recive;
                disliay.DisplayData(txtPriceF.Text);
            }
        }

        //找零
        private void zhaoLing()
        {
            // Change is received plus deposit minus due, with one decimal: 100 + 50 − 120.5 gives
            // 29.5. An unparsable received amount counts as 0, but txtYajin and txtPriceY are
            // converted directly.
            decimal deGz = 0;
            if (txtPriceF.Text.Trim() != "")
            {
                decimal.TryParse(txtPriceF.Text, out deGz);
            }
            txtPriceL.Text = Convert.ToDecimal(deGz + Convert.ToDecimal(txtYajin.Text) - Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
        }

        private void AddConsumB_FormClosed(object sender, FormClosedEventArgs e)
        {
            // On close, the customer display is switched to show the final change.
            if (ParamInfo.KEXIAN != "0")
            {
                disliay.DispiayType = CustomerDispiayType.Change;
                disliay.DisplayData(txtPriceL.Text);
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
