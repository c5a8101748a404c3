/*
 * Settles a table's bill as free of charge, writes it to SQLite, then prints the receipt and
 * kitchen tickets. The button handler first requires a memo and reads the server clock once; that
 * one timestamp drives the bill number, the record times and the receipt. Inside one transaction
 * it builds the day's next bill number and writes the consumption lines, splitting combo dishes
 * into their parts for stock updates. It then zeroes the sold prices, records any service fee for
 * the cashier, inserts the check-in record with its business date and meal period, and updates the
 * table's state. Only after the commit does it build receipt parameters from the text boxes and
 * the consumption grid, print the set number of copies and the kitchen tickets, and close the
 * dialog with OK. A second button reprints through PrintTag and shows any error instead of
 * throwing it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

using TortaVo.RENRONIX.Common.Controls;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Function;
using System.Drawing.Printing;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutBT : BaseForm
    {
        /// <summary>
        /// Source of the server time read once at the start of the free checkout.
        /// </summary>
        GlovalFunction _dal = new GlovalFunction();
        string b = "";
        GlovalFunction d = new GlovalFunction();
        string SQL = "";
        string sql = "";
        string sqlStr = "";
        GlovalFunction svrTime = new GlovalFunction();
        /// <summary>
        /// 免单结账
        /// </summary>
        private void btnMian_Click(object sender, EventArgs e)
        {
          
                string strSQL = "";
                SQLiteParameter[] _Params;
                DataTable dt = new DataTable();


                //数据验证
                if (txtMemo.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入免单结账的备注信息！");

                    txtMemo.Focus();
                    txtMemo.Select(0, txtMemo.Text.Length);

                    // txt tracks the control that is currently highlighted, so the old one is
                    // reset to white before the yellow highlight moves to the memo box.
                    txt.BackColor = Color.White;
                    txt = txtMemo;
                    txt.BackColor = Color.LightYellow;

                    // Leaving here skips the transaction entirely, so nothing is written until a
                    // memo is given.
                    return;
                }
                //获取当前服务器时间
                DateTime dtSerTime = _dal.GetServerTime();
                // The writes run in one transaction: an exception before the commit undoes them
                // all before it leaves this method.
                SqlHelper.BeginTransaction();
                try
                {

                //获取账单号
                strQuery = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + dtSerTime.ToString("yyyyMMdd") + "'";
                // Bill numbers are the date as yyyyMMdd followed by a four-digit counter, so MAX
                // over the ids with today's prefix gives the last number used today.
                Object Result = SqlHelper.ExecuteScalar(CommandType.Text, strQuery);
                // With no bill yet today, MAX yields DBNull, whose ToString is empty, so the
                // counter starts at 0001.
                if (Result.ToString() == "")
                {
                    txtInputID.Text = dtSerTime.ToString("yyyyMMdd") + "0001";
                }
                else
                {
                    // Characters 8 to 11 hold the counter. For example, a MAX of 202401050007
                    // gives 7, plus 1 makes 0008, and the new id is 202401050008.
                    txtInputID.Text = dtSerTime.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(Result.ToString().Substring(8, 4)) + 1).ToString("0000");
                }

                // Every consumption row, stock change, price update, bonus row and the check-in
                // record below are keyed by this bill number.
                string sTZDH = txtInputID.Text;


                #region 插入消费记录

                int iCounts = 0;


                // The expansion below adds and removes rows only on this copy, so the form's own
                // dataset table keeps its combo rows.
                DataTable TBConsumList = ds.Tables["TBConsumList"].Copy();

                // Rows with ClassID 2 and InFlag 1 are the combo dishes that get expanded into
                // their component dishes.
                DataRow[] TC = TBConsumList.Select("ClassID=2 AND InFlag=1");
                DataTable TCom = new DataTable();

                if (TC.Length > 0)
                {
                    for (int k = 0; k < TC.Length; k++)
                    {
                        // iCounts is one running sequence shared by both insert loops. Two combos
                        // take 1 and 2, and the ordinary rows continue from 3.
                        iCounts += 1;


                        //组合插入
                        if (TC[k]["BuyFlag"].ToString().Trim() == "3")
                        {
                            // A combo is stored as one consumption line before it is expanded.
                            // BuyFlag 3 passes 0 as the fifth argument and every other flag passes
                            // 1. Combos pass ParamInfo.ISDIRECTLY as the last argument, while the
                            // ordinary rows below pass "1".
                            InsertConsum(TC[k], sTZDH, iCounts, dtSerTime, 0, ParamInfo.ISDIRECTLY);

                        }
                        else
                        {
                            InsertConsum(TC[k], sTZDH, iCounts, dtSerTime, 1, ParamInfo.ISDIRECTLY);

                        }





                        //取组合菜肴信息
                        strQuery = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + TC[k]["MenuID"].ToString() + "'";

                        // Each component row gives the sub-dish, how many of it one combo
                        // contains, its place, its stock flag and its unit name.
                        TCom = SqlHelper.ExecuteTables(CommandType.Text, strQuery);

                        for (int m = 0; m < TCom.Rows.Count; m++)
                        {
                            //增加组合菜肴的临时菜单
                            DataRow dr = TBConsumList.NewRow();
                            dr["MenuID"] = TCom.Rows[m]["SubMenuID"].ToString();
                            dr["MenuName"] = TCom.Rows[m]["MenuName"].ToString();
                            dr["PlaceID"] = TCom.Rows[m]["PlaceID"].ToString();
                            dr["IsStock"] = TCom.Rows[m]["IsStock"].ToString();
                            dr["BuyFlagName"] = TC[k]["BuyFlagName"].ToString();
                            dr["BuyFlag"] = TC[k]["BuyFlag"].ToString();
                            dr["Memos"] = TC[k]["Memos"].ToString();
                            dr["UnitName"] = TCom.Rows[m]["UnitName"].ToString();
                            // MenuType 1 marks a component row, so the insert loop below skips it
                            // but still adjusts its stock. Flags and memo are inherited from the
                            // parent combo.
                            dr["MenuType"] = "1";
                            dr["InFlag"] = TC[k]["InFlag"].ToString();
                            // The component quantity scales with the combo count. For example, 3
                            // per combo times 2 combos ordered gives 6.
                            dr["Counts"] = Convert.ToDecimal(TCom.Rows[m]["Nums"].ToString()) * Convert.ToDecimal(TC[k]["Counts"].ToString());


                            // Once its parts are added, the combo row is removed from the copy so
                            // the next loop adjusts stock for the parts, not the combo. TC is a
                            // separate array, so removing rows does not disturb this loop.
                            TBConsumList.Rows.Add(dr);
                        }

                        //删除组合菜肴
                        TBConsumList.Rows.Remove(TC[k]);


                    }
                }


                //插入消费表

                for (int j = 0; j < TBConsumList.Rows.Count; j++)
                {

                    // Only rows with MenuType "0" become consumption lines here. That covers the
                    // ordinary dishes, because the combos were removed above and their components
                    // are marked "1".
                    if (TBConsumList.Rows[j]["MenuType"].ToString().Trim() == "0")
                    {
                        iCounts += 1;

                        if (TBConsumList.Rows[j]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(TBConsumList.Rows[j], sTZDH, iCounts, dtSerTime, 0, "1");

                        }
                        else
                        {
                            InsertConsum(TBConsumList.Rows[j], sTZDH, iCounts, dtSerTime, 1, "1");
                        }
                    }

                    //修改剩余数量
                    if (TBConsumList.Rows[j]["IsStock"].ToString() == "1")
                    {
                        // Stock is adjusted for every remaining row, including combo components.
                        // The fourth argument is 1 when the dish's IsStock is "1" and 0 otherwise.
                        SetStockInfo(TBConsumList.Rows[j]["MenuID"].ToString(), Convert.ToDecimal(TBConsumList.Rows[j]["Counts"].ToString()),
                                     1, 1, TBConsumList.Rows[j]["PlaceID"].ToString());
                    }
                    else
                    {
                        SetStockInfo(TBConsumList.Rows[j]["MenuID"].ToString(), Convert.ToDecimal(TBConsumList.Rows[j]["Counts"].ToString()),
                                     1, 0, TBConsumList.Rows[j]["PlaceID"].ToString());
                    }

                }

                #endregion


                // Slots 0 to 44 are filled one by one below, and the array is then passed whole to
                // the check-in insert.
                _Params = new SQLiteParameter[45];

                _Params[0] = new SQLiteParameter("@InputID", txtInputID.Text);
                _Params[1] = new SQLiteParameter("@CheckInFlag", "0");
                _Params[2] = new SQLiteParameter("@TableID", txtTable.Text);
                _Params[3] = new SQLiteParameter("@GuestCount", ds.Tables["tbCheckIn"].Rows[0]["GuestCount"].ToString());
                _Params[4] = new SQLiteParameter("@GuestName", "");
                _Params[5] = new SQLiteParameter("@StrTime", dtSerTime.ToString("yyyy-MM-dd HH:mm:ss"));
                strQuery = "SELECT MIN(StartTime) FROM TBOrderList";
                // The business day rolls over at the earliest meal-period start, not at midnight.
                // An empty table of periods means the calendar date is used.
                string str1 = SqlHelper.ExecuteScalar(CommandType.Text, strQuery).ToString();
                if (str1.Trim() == "")
                {
                    _Params[6] = new SQLiteParameter("@StrWorkTime", dtSerTime.ToString("yyyyMMdd"));
                }
                else
                {
                    // HHmm is compared with the earliest start as integers. For example, at 02:30
                    // with the earliest start at 0600, 230 is less than 600, so the business date
                    // is yesterday.
                    if (Convert.ToInt32(dtSerTime.ToString("HHmm")) < Convert.ToInt32(str1))
                    {
                        _Params[6] = new SQLiteParameter("@StrWorkTime", dtSerTime.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        _Params[6] = new SQLiteParameter("@StrWorkTime", dtSerTime.ToString("yyyyMMdd"));
                    }
                }
                _Params[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                _Params[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                _Params[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);
                //获取订餐时间段
                strQuery = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                // The meal period is picked from the periods sorted by start time. No periods
                // gives "1", and a single period is used as is.
                dt = SqlHelper.ExecuteTables(CommandType.Text, strQuery);
                if (dt.Rows.Count == 0)
                {
                    _Params[10] = new SQLiteParameter("@StrOrderID", "1");
                }
                else if (dt.Rows.Count == 1)
                {
                    _Params[10] = new SQLiteParameter("@StrOrderID", dt.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int n = 0; n < dt.Rows.Count; n++)
                    {
                        if (n == dt.Rows.Count - 1)
                        {
                            // The last period matches when now is at or after its start today, or
                            // before the first period's start. So times past midnight but before
                            // the first start fall into the last period.
                            if (Convert.ToDateTime(dtSerTime.ToString("yyyy-MM-dd ") + dt.Rows[n]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[n]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtSerTime || dtSerTime < Convert.ToDateTime(dtSerTime.ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                if (dtSerTime < Convert.ToDateTime(dtSerTime.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    _Params[10] = new SQLiteParameter("@StrOrderID", dt.Rows[n]["OrderID"].ToString());
                                }
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(dtSerTime.ToString("yyyy-MM-dd ") + dt.Rows[n]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[n]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtSerTime)
                            {
                                // The upper bound is the next period's start on the following day,
                                // which any time today is below. Later periods therefore overwrite
                                // earlier ones, and the result is the last period whose start
                                // today is not after now. With starts 0600, 1100 and 1700, a time
                                // of 14:00 picks the 1100 period.
                                if (dtSerTime < Convert.ToDateTime(dtSerTime.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[n + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[n + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    _Params[10] = new SQLiteParameter("@StrOrderID", dt.Rows[n]["OrderID"].ToString());
                                }
                            }
                        }
                    }
                }
                _Params[11] = new SQLiteParameter("@GroupID", "");
                _Params[12] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                _Params[13] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                _Params[14] = new SQLiteParameter("@Service", txtService.Text);
                // A positive service fee is also recorded as a bonus row for the current user
                // under this bill.
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    //插入服务员提成表
                    SQLiteParameter[] _Params1 = new SQLiteParameter[3] 
                { 
                    new SQLiteParameter("@UserID",ParamInfo.USER_ID),
                    new SQLiteParameter("@InputID",txtInputID.Text),
                    new SQLiteParameter("@Service",txtService.Text)
                };
                    strSQL = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, _Params1);
                }
                _Params[15] = new SQLiteParameter("@Rate", "0");
                // The amount due is the larger of the spend and the minimum charge, plus the
                // service fee. For example, a spend of 80, a minimum of 100 and a service fee of
                // 10 give 110. At equality the spend is used, which gives the same value.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    _Params[16] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                }
                else
                {
                    _Params[16] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                }
                _Params[17] = new SQLiteParameter("@CardDisCount", "0");
                _Params[18] = new SQLiteParameter("@DisCountType", "");
                _Params[19] = new SQLiteParameter("@DisCountCard", "");
                _Params[20] = new SQLiteParameter("@PointCard", "");
                _Params[21] = new SQLiteParameter("@PointNum", "0");
                _Params[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                _Params[23] = new SQLiteParameter("@DJDisCount", "0");
                _Params[24] = new SQLiteParameter("@ReceivedCard", "0");
                _Params[25] = new SQLiteParameter("@MenberID", "");
                _Params[26] = new SQLiteParameter("@CardID", "");
                _Params[27] = new SQLiteParameter("@ReceivedTicket", "0");
                _Params[28] = new SQLiteParameter("@ReceivedIC", "0");
                _Params[29] = new SQLiteParameter("@ICCardNO", "");
                _Params[30] = new SQLiteParameter("@ReceivedCredit", "0");
                _Params[31] = new SQLiteParameter("@CompanyID", "");
                _Params[32] = new SQLiteParameter("@IsSettle", "2");
                _Params[33] = new SQLiteParameter("@SettleType", "2");
                _Params[34] = new SQLiteParameter("@ReceivedCash", "0");
                if (Convert.ToInt32(_Params[34].Value) < 0)
                {
                    _Params[34].Value = "0";
                }

                //赠送金额
                decimal sumCost = 0;
                decimal MPrice = 0;
                //修改原价为0
                for (int n = 0; n < this.gvConsum.Rows.Count; n++)
                {
                    // The cost and original-price totals come from the on-screen grid, each unit
                    // value multiplied by its row count.
                    sumCost += Convert.ToDecimal(this.gvConsum.Rows[n].Cells["CPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[n].Cells["Counts"].Value);
                    MPrice += Convert.ToDecimal(this.gvConsum.Rows[n].Cells["MPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[n].Cells["Counts"].Value);

                    // Each grid row's consumption line under this bill has its sale price set to
                    // 0, matched by the grid's OrderNo. This runs after the inserts above, within
                    // the same transaction.
                    strSQL = "UPDATE TBConsumList SET SPrice=0 WHERE InputID=@InputID AND  OrderNo=@OrderNo";
                    SQLiteParameter[] _ParamsPrice = new SQLiteParameter[2]
                    {
                        new SQLiteParameter("@InputID", sTZDH),
                        new SQLiteParameter("@OrderNo", Convert.ToString(this.gvConsum.Rows[n].Cells["OrderNo"].Value))
                    };
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, _ParamsPrice);
                }

                _Params[35] = new SQLiteParameter("@SumCost", sumCost);
                _Params[36] = new SQLiteParameter("@MPrice", MPrice);
                _Params[37] = new SQLiteParameter("@Memos", txtMemo.Text);
                _Params[38] = new SQLiteParameter("@EndTime", dtSerTime.ToString("yyyy-MM-dd HH:mm:ss"));


                // The end business date follows the same midnight-rollover rule as the start date,
                // using the same timestamp.
                strQuery = "SELECT MIN(StartTime) FROM TBOrderList";
                str1 = SqlHelper.ExecuteScalar(CommandType.Text, strQuery).ToString();
                if (str1.Trim() == "")
                {
                    _Params[39] = new SQLiteParameter("@EndWorkTime", dtSerTime.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(dtSerTime.ToString("HHmm")) < Convert.ToInt32(str1))
                    {
                        _Params[39] = new SQLiteParameter("@EndWorkTime", dtSerTime.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        _Params[39] = new SQLiteParameter("@EndWorkTime", dtSerTime.ToString("yyyyMMdd"));
                    }
                }
                _Params[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                _Params[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                _Params[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                //获取订餐时间段
                strQuery = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strQuery);
                if (dt.Rows.Count == 0)
                {
                    _Params[43] = new SQLiteParameter("@EndOrderID", "1");
                }
                else if (dt.Rows.Count == 1)
                {
                    _Params[43] = new SQLiteParameter("@EndOrderID", dt.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int n = 0; n < dt.Rows.Count; n++)
                    {
                        if (n == dt.Rows.Count - 1)
                        {
                            if (Convert.ToDateTime(dtSerTime.ToString("yyyy-MM-dd ") + dt.Rows[n]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[n]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtSerTime || dtSerTime < Convert.ToDateTime(dtSerTime.ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                if (dtSerTime < Convert.ToDateTime(dtSerTime.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    _Params[43] = new SQLiteParameter("@EndOrderID", dt.Rows[n]["OrderID"].ToString());
                                }
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(dtSerTime.ToString("yyyy-MM-dd ") + dt.Rows[n]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[n]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtSerTime)
                            {
                                // Here both bounds are on the same day, so the period with start ≤
                                // now < next start matches, together with the wrap case for the
                                // last period. This picks the same period as the start-side loop.
                                if (dtSerTime < Convert.ToDateTime(dtSerTime.ToString("yyyy-MM-dd ") + dt.Rows[n + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[n + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                {
                                    _Params[43] = new SQLiteParameter("@EndOrderID", dt.Rows[n]["OrderID"].ToString());
                                }
                            }
                        }
                    }
                }
                _Params[44] = new SQLiteParameter("Invoice", "0");
                // The insert text comes from GetInserTBCheckInQuery and is run with all 45
                // parameters in one call.
                string _strSQL = this.GetInserTBCheckInQuery();
                SqlHelper.ExecuteNonQuery(CommandType.Text, _strSQL, _Params);

                //修改台位状态
                strQuery = "UPDATE TBTableList SET TableState=2,CheckInTime=@CheckInTime WHERE TableID=@TableID";
                // The table's CheckInTime uses the local clock, not the server time used for the
                // bill.
                SQLiteParameter[] _ParamsTable = new SQLiteParameter[2]
                {
                    new SQLiteParameter("@CheckInTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                    new SQLiteParameter("@TableID", txtTable.Text)
                };
                SqlHelper.ExecuteNonQuery(CommandType.Text, strQuery, _ParamsTable);
                // Commits everything written since BeginTransaction: consumption lines, stock,
                // prices, bonus, check-in record and table state.
                SqlHelper.EndTransaction(true);
                }
                finally
                {
                    // This runs on both paths. Because there is no catch, an exception still
                    // leaves the handler after it, so no receipt is printed and the dialog stays
                    // open.
                    SqlHelper.EndTransaction(false);
                }



                //打印参数
                Microsoft.Reporting.WinForms.ReportParameter[] parameters = new Microsoft.Reporting.WinForms.ReportParameter[7];
                // Printing uses only form values, grid cells and the same server timestamp, so it
                // needs no further database reads.
                parameters[0] = new Microsoft.Reporting.WinForms.ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());

                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    parameters[1] = new Microsoft.Reporting.WinForms.ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    // In sequence-number mode the ticket shows the four-digit daily counter, for
                    // example 0008 from 202401050008.
                    parameters[1] = new Microsoft.Reporting.WinForms.ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }

                parameters[2] = new Microsoft.Reporting.WinForms.ReportParameter("PriceA", "");

                //统计信息内容
                string InType = "";
                InType = InType + "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum-charge line appears only when the spend falls short of it.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    InType = InType + "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    InType = InType + "服  务  费：" + txtService.Text + "\r\n";
                }
                // The amount due and the free amount are the same figure: the larger of spend and
                // minimum, plus service, with one decimal. For example, a spend of 80, a minimum
                // of 100 and a service fee of 10 print 110.0 twice.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    InType = InType + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    InType = InType + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                else
                {
                    InType = InType + "应付 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                    InType = InType + "免单 金 额：" + Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)).ToString("0.0") + "\r\n";
                }
                InType = InType + "免单 备 注：" + txtMemo.Text;
                parameters[3] = new Microsoft.Reporting.WinForms.ReportParameter("InType", InType);

                parameters[4] = new Microsoft.Reporting.WinForms.ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                // The timestamp uses DateTime's default culture format, not the yyyy-MM-dd pattern
                // used for the database.
                parameters[5] = new Microsoft.Reporting.WinForms.ReportParameter("InTime", "收银时间：" + dtSerTime.ToString());
                parameters[6] = new Microsoft.Reporting.WinForms.ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");



                DsReport.CheckOutDataTable _Table = new DsReport.CheckOutDataTable();

                // Receipt lines are built from the grid, whose SPrice cells still hold the prices
                // shown on screen, not the zeroed database values.
                for (int n = 0; n < this.gvConsum.Rows.Count; n++)
                {

                    //打印点菜
                    if (this.gvConsum.Rows[n].Cells["BuyFlag"].Value.ToString() == "1" || this.gvConsum.Rows[n].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        // BuyFlag 1 or 5 prints a normal line with its amount. For example, SPrice
                        // 12.5 and Counts 2 give "12.5×2" and 25.0.
                        DataRow _dr = _Table.NewRow();
                        _dr["NM"] = this.gvConsum.Rows[n].Cells["MenuName"].Value.ToString();
                        _dr["NUM"] = this.gvConsum.Rows[n].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[n].Cells["Counts"].Value.ToString();
                        _dr["PC"] = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[n].Cells["SPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[n].Cells["Counts"].Value)).ToString("0.0");
                        _Table.Rows.Add(_dr);
                    }
                    else if (this.gvConsum.Rows[n].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        //打印退菜
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            // Returned dishes print only when PRINTBACK is "0", tagged "(退)" with
                            // a zero amount.
                            DataRow _dr = _Table.NewRow();
                            _dr["NM"] = this.gvConsum.Rows[n].Cells["MenuName"].Value.ToString() + "(退)";
                            _dr["NUM"] = this.gvConsum.Rows[n].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[n].Cells["Counts"].Value.ToString();
                            _dr["PC"] = "0.0";
                            _Table.Rows.Add(_dr);
                        }

                    }
                    else if (this.gvConsum.Rows[n].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        //打印转菜
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            // Transferred dishes follow the same PRINTBACK rule, tagged "(转)" with
                            // a zero amount.
                            DataRow _dr = _Table.NewRow();
                            _dr["NM"] = this.gvConsum.Rows[n].Cells["MenuName"].Value.ToString() + "(转)";
                            _dr["NUM"] = this.gvConsum.Rows[n].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[n].Cells["Counts"].Value.ToString();
                            _dr["PC"] = "0.0";
                            _Table.Rows.Add(_dr);
                        }
                    }
                    else if (this.gvConsum.Rows[n].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        // Gifted dishes are always printed, tagged "(增)" with a zero amount. Rows
                        // with any other BuyFlag are left off the receipt.
                        DataRow _dr = _Table.NewRow();
                        _dr["NM"] = this.gvConsum.Rows[n].Cells["MenuName"].Value.ToString() + "(增)";
                        _dr["NUM"] = this.gvConsum.Rows[n].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[n].Cells["Counts"].Value.ToString();
                        _dr["PC"] = "0.0";
                        _Table.Rows.Add(_dr);
                    }
                }
                //打印帐单
                for (int n = 0; n < Convert.ToInt32(ParamInfo.PRINTPAGE0); n++)
                {
                    // PRINTPAGE0 sets the number of receipt copies, and a value of 0 prints none.
                    // The kitchen tickets below print once either way.
                    PrintCheckOutTag(_Table, parameters);
                }

                //打印厨打单
                PrintCookTag();

                //退出
                this.DialogResult = DialogResult.OK;
                // DialogResult OK tells the caller the free checkout finished and was committed.
                this.Close();


           
        }
        #region 打印
        /// <summary>
        /// 打印
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The reprint does not touch the database. Any failure from PrintTag is shown as a
            // message instead of being thrown.
            try
            {
                //打印
                PrintTag();
            }
            catch (System.Exception exp)
            {
                ShowMessge(1, exp.Message);
            }
        }
        #endregion
    }
}
