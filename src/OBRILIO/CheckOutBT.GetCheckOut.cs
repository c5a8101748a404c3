/*
 * Settles a table's bill inside one database transaction, then prints it. The method first checks
 * the amounts on the form and derives a new daily bill number. It writes the consumption lines,
 * expanding set-meal rows into their component dishes, and moves stock for every line. It then
 * fills a 45-slot parameter array for the TBCheckIn row, applying along the way member discount,
 * point accrual, stored-value card payment and company credit, and updates the table's totals
 * before committing. After the commit it builds report parameters and a line-item table, prints
 * the receipt, prints the cook tag and closes the form with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data.Common;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using Microsoft.Reporting.WinForms;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutBT : BaseForm
    {
        /// <summary>
        /// 结账
        /// </summary>
        private void GetCheckOut(string type, decimal moling)
        {
            // Scratch locals reused by every section below. `sn` and `parms` carry each side
            // statement and its parameters, `dt` holds shift and member lookups, and `orderid`
            // holds the next card or credit record number. `type` "0" is the cash path, checked
            // against `txtPriceL`. Any other `type` is stored as SettleType and takes `moling` and
            // `txtJEDJ` as its rounding and cash figures.
            string sn = "";
            SQLiteParameter[] parms;
            DataTable dt;
            string orderid = "";
            try
            {
                //检查计算结果是否正常
                DateTime dtmNow = svrTime.GetServerTime();
                // On the cash path `txtPriceL` holds the change due, so a negative value means the
                // cash handed over is below what is owed. Other settlement types skip this check.
                // Any non-numeric text in these boxes makes `Convert.ToDecimal` throw, and the
                // exception reaches the catch block.
                if (Convert.ToDecimal(txtPriceL.Text) < 0 && type == "0")
                {
                    //付款金额不足，不能结帐
                    ShowMessge(1, "付款金额不足，不能结帐！");
                    txtPriceF.Focus();
                    txtPriceF.Select(0, txtPriceF.Text.Length);
                    // `txt` tracks which input box is currently highlighted. The old box is reset
                    // to white before `txt` is pointed at `txtPriceF`, so only one box stays
                    // yellow.
                    txt.BackColor = Color.White;
                    txt = txtPriceF;
                    txt.BackColor = Color.LightYellow;
                    return;
                }

                // A positive free discount in `txtSy` is refused without a memo. A blank `txtSy`
                // skips the check entirely, while zero or a negative value passes.
                if (txtSy.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(txtSy.Text) > 0)
                    {
                        if (txtMemo.Text.Trim() == "")
                        {
                            //请输入进行任意打折的备注信息！
                            ShowMessge(1, "请输入进行任意打折的备注信息！");
                            return;
                        }
                    }
                }

                //生成帐单号
                dtmNow = svrTime.GetServerTime();
                // The transaction opens before the MAX lookup. The bill-number read and every
                // write down to `EndTransaction(true)` therefore share one transaction. Both early
                // returns above happen before this point, so they write nothing.
                SqlHelper.BeginTransaction();
                // Bill numbers are the server date as yyyyMMdd followed by a four-digit daily
                // sequence. The query takes the highest number sharing today's eight-character
                // prefix.
                sqlStr = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + dtmNow.ToString("yyyyMMdd") + "'";
                object objKey = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr);
                // With no bill yet today, MAX finds no row and its text is empty, so the sequence
                // starts at 0001.
                if (objKey.ToString() == "")
                {
                    txtInputID.Text = dtmNow.ToString("yyyyMMdd") + "0001";
                }
                else
                {
                    // `Substring(8, 4)` reads the sequence after the date. For example,
                    // yyyyMMdd0009 gives 9 + 1 = 10, formatted "0010". Past 9999 the "0000" format
                    // yields five digits, and the number grows to thirteen characters.
                    txtInputID.Text = dtmNow.ToString("yyyyMMdd") + (Convert.ToInt32(Convert.ToInt32(objKey.ToString().Substring(8, 4)) + 1)).ToString("0000");
                }
                // `sInputID` fixes the bill number for every consumption, stock and price write
                // below.
                String sInputID = txtInputID.Text;

                //消费明细
                DataTable dtbOrderConsum = ds.Tables["TBConsumList"].Copy();
                // Rows with ClassID 2 and InFlag 1 are handled as set meals: their components are
                // read from TBMenuCompose. `Select` returns a fixed array, so removing rows from
                // the table inside the loop does not shift this array.
                DataRow[] drsCompound = dtbOrderConsum.Select("ClassID=2 AND InFlag=1");
                // `iOrder_Sub` numbers the rows written under this bill. It runs on from the set
                // rows into the second loop, so set rows take the first numbers and MenuType "0"
                // rows follow.
                int iOrder_Sub = 0;
                if (drsCompound.Length > 0)
                {
                    for (int i = 0; i < drsCompound.Length; i++)
                    {
                        iOrder_Sub += 1;
                        // BuyFlag "3" rows pass 0 instead of 1 as the fifth argument of
                        // `InsertConsum`. The receipt below prints these rows with "(增)" and a
                        // zero amount. Set rows pass `ParamInfo.ISDIRECTLY` as the last argument,
                        // where the later loop passes "1".
                        if (drsCompound[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(drsCompound[i], sInputID, iOrder_Sub, dtmNow, 0, ParamInfo.ISDIRECTLY);
                        }
                        else
                        {
                            InsertConsum(drsCompound[i], sInputID, iOrder_Sub, dtmNow, 1, ParamInfo.ISDIRECTLY);
                        }

                        //取用套餐菜品
                        sqlStr = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A "
                            + "INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID "
                            + "INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID "
                            + " WHERE A.MenuID=" + QuoteText(drsCompound[i]["MenuID"].ToString());
                        // This fetches the set's components with their menu name, place, stock
                        // flag and unit. The set's MenuID is inlined through `QuoteText`, so
                        // quotes in it cannot break the literal.
                        DataTable dtbCompoundDetail = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);
                        for (int j = 0; j < dtbCompoundDetail.Rows.Count; j++)
                        {
                            // Each component becomes a new row with MenuType "1", inheriting the
                            // set's flags, flag name and memo. Its Counts is the component
                            // quantity times the sets ordered: Nums 2 in a set ordered 3 times
                            // gives 6. MenuType "1" keeps the next loop from inserting it as a
                            // consumption line, but its stock is still moved.
                            DataRow drNew = dtbOrderConsum.NewRow();
                            drNew["MenuID"] = dtbCompoundDetail.Rows[j]["SubMenuID"].ToString();
                            drNew["MenuName"] = dtbCompoundDetail.Rows[j]["MenuName"].ToString();
                            drNew["PlaceID"] = dtbCompoundDetail.Rows[j]["PlaceID"].ToString();
                            drNew["IsStock"] = dtbCompoundDetail.Rows[j]["IsStock"].ToString();
                            drNew["BuyFlagName"] = drsCompound[i]["BuyFlagName"].ToString();
                            drNew["BuyFlag"] = drsCompound[i]["BuyFlag"].ToString();
                            drNew["Memos"] = drsCompound[i]["Memos"].ToString();
                            drNew["UnitName"] = dtbCompoundDetail.Rows[j]["UnitName"].ToString();
                            drNew["MenuType"] = "1";
                            drNew["InFlag"] = drsCompound[i]["InFlag"].ToString();
                            drNew["Counts"] = Convert.ToDecimal(dtbCompoundDetail.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(drsCompound[i]["Counts"].ToString());
                            dtbOrderConsum.Rows.Add(drNew);
                        }
                        // The set row leaves the copy after expansion, so the next loop neither
                        // inserts it again nor moves stock for the set itself. Only its components
                        // reach `SetStockInfo`.
                        dtbOrderConsum.Rows.Remove(drsCompound[i]);
                    }
                }

                // This loop sees the original rows plus every appended component. It inserts only
                // MenuType "0" rows, but calls `SetStockInfo` for each row.
                for (int i = 0; i < dtbOrderConsum.Rows.Count; i++)
                {
                    if (dtbOrderConsum.Rows[i]["MenuType"].ToString().Trim() == "0")
                    {
                        iOrder_Sub += 1;
                        if (dtbOrderConsum.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(dtbOrderConsum.Rows[i], sInputID, iOrder_Sub, dtmNow, 0, "1");
                        }
                        else
                        {
                            InsertConsum(dtbOrderConsum.Rows[i], sInputID, iOrder_Sub, dtmNow, 1, "1");
                        }
                    }
                    //库存管理
                    if (dtbOrderConsum.Rows[i]["IsStock"].ToString() == "1")
                    {
                        SetStockInfo(dtbOrderConsum.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtbOrderConsum.Rows[i]["Counts"].ToString()), 1, 1, dtbOrderConsum.Rows[i]["PlaceID"].ToString());
                    }
                    else
                    {
                        SetStockInfo(dtbOrderConsum.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtbOrderConsum.Rows[i]["Counts"].ToString()), 1, 0, dtbOrderConsum.Rows[i]["PlaceID"].ToString());
                    }
                }

                //插入TBCheckIn
                SQLiteParameter[] pmsOrderCheckIn = new SQLiteParameter[45];
                // Slots 0–44 are filled in order, but slots 18–21, 25 and 26 are reassigned in
                // later branches, so the last assignment wins. Slots 10 and 43 stay null until the
                // shift search sets them. `GetInserTBCheckInQuery` receives all 45 slots.
                pmsOrderCheckIn[0] = new SQLiteParameter("@InputID", txtInputID.Text);
                pmsOrderCheckIn[1] = new SQLiteParameter("@CheckInFlag", "0");
                pmsOrderCheckIn[2] = new SQLiteParameter("@TableID", txtTable.Text);
                // The guest count comes from the first row of `ds.Tables["tbCheckIn"]`. An empty
                // table throws here, inside the transaction.
                pmsOrderCheckIn[3] = new SQLiteParameter("@GuestCount", ds.Tables["tbCheckIn"].Rows[0]["GuestCount"].ToString());
                pmsOrderCheckIn[4] = new SQLiteParameter("@GuestName", "");
                pmsOrderCheckIn[5] = new SQLiteParameter("@StrTime", dtmNow.ToString("yyyy-MM-dd HH:mm:ss"));
                //营业日期
                sqlStr = "SELECT MIN(StartTime) FROM TBOrderList";
                // The business date uses the earliest shift start, read as an HHmm integer. Before
                // that hour the bill belongs to the previous day. For example, with MIN "0900"
                // (900), a bill at 02:30 gives 230 < 900, so yesterday's date is stored. An empty
                // TBOrderList gives today's date.
                string MIN_TIME = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString();
                if (MIN_TIME.Trim().Equals(""))
                {
                    pmsOrderCheckIn[6] = new SQLiteParameter("@StrWorkTime", dtmNow.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(dtmNow.ToString("HHmm")) < Convert.ToInt32(MIN_TIME))
                    {
                        pmsOrderCheckIn[6] = new SQLiteParameter("@StrWorkTime", dtmNow.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        pmsOrderCheckIn[6] = new SQLiteParameter("@StrWorkTime", dtmNow.ToString("yyyyMMdd"));
                    }
                }
                pmsOrderCheckIn[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                pmsOrderCheckIn[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                pmsOrderCheckIn[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);
                sqlStr = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                dt = SqlHelper.ExecuteTables(CommandType.Text, sqlStr);
                // With no shifts the shift id is "1". With exactly one shift, that shift is used
                // at any hour.
                if (dt.Rows.Count == 0)
                {
                    pmsOrderCheckIn[10] = new SQLiteParameter("@StrOrderID", "1");
                }
                else if (dt.Rows.Count == 1)
                {
                    pmsOrderCheckIn[10] = new SQLiteParameter("@StrOrderID", dt.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The loop does not stop at a match, so when windows overlap the last
                        // matching shift wins. Example with starts 0800 and 1700 at 20:00: shift
                        // 0800 matches (08:00 today to 17:00 tomorrow), then shift 1700 matches
                        // (17:00 today to 08:00 tomorrow) and overwrites it. At 03:00 neither
                        // window has started today, so no shift matches.
                        if (i == dt.Rows.Count - 1)
                        {
                            // StartTime must hold at least four characters as HHmm. The first two
                            // become the hour and the next two the minute, and
                            // `Convert.ToDateTime` parses the built text under the current
                            // culture.
                            if (Convert.ToDateTime(dtmNow.ToString("yyyy-MM-dd ") + (dt.Rows[i]["StartTime"].ToString()).Substring(0, 2) + ":" + (dt.Rows[i]["StartTime"].ToString()).Substring(2, 2) + ":00") <= dtmNow
                                                            && (dtmNow < Convert.ToDateTime(dtmNow.AddDays(1).ToString("yyyy-MM-dd ") + (dt.Rows[0]["StartTime"].ToString()).Substring(0, 2) + ":" + (dt.Rows[0]["StartTime"].ToString()).Substring(2, 2) + ":00")))
                            {
                                pmsOrderCheckIn[10] = new SQLiteParameter("@StrOrderID", dt.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            // For the other shifts, the window ends at the next shift's start on
                            // the following day. If no window matches, the last shift is used.
                            if (Convert.ToDateTime(dtmNow.ToString("yyyy-MM-dd ") + (dt.Rows[i]["StartTime"].ToString()).Substring(0, 2) + ":" + (dt.Rows[i]["StartTime"].ToString()).Substring(2, 2) + ":00") <= dtmNow
                                                            && (dtmNow < Convert.ToDateTime(dtmNow.AddDays(1).ToString("yyyy-MM-dd ") + (dt.Rows[i + 1]["StartTime"].ToString()).Substring(0, 2) + ":" + (dt.Rows[i + 1]["StartTime"].ToString()).Substring(2, 2) + ":00")))
                            {
                                pmsOrderCheckIn[10] = new SQLiteParameter("@StrOrderID", dt.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                    if (pmsOrderCheckIn[10] == null)
                    {
                        pmsOrderCheckIn[10] = new SQLiteParameter("@StrOrderID", dt.Rows[dt.Rows.Count - 1]["OrderID"].ToString());
                    }
                }

                pmsOrderCheckIn[11] = new SQLiteParameter("@GroupID", "");
                pmsOrderCheckIn[12] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                pmsOrderCheckIn[13] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                pmsOrderCheckIn[14] = new SQLiteParameter("@Service", txtService.Text);
                //插入TBWaiterBonus
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    // A positive service fee also records a TBWaiterBonus row for the current user
                    // with the fee amount. The row is written in the same transaction as the bill.
                    parms = new SQLiteParameter[3];
                    parms[0] = new SQLiteParameter("@UserID", ParamInfo.USER_ID);
                    parms[1] = new SQLiteParameter("@InputID", InputID);
                    parms[2] = new SQLiteParameter("@Service", txtService.Text);
                    sn = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                }

                pmsOrderCheckIn[15] = new SQLiteParameter("@Rate", "0");

                // The amount due is the greater of the consumption total and the minimum charge,
                // plus the service fee. Price 80, minimum 100 and service 10 give 110. Price 150
                // with the same minimum and service gives 160. Slot 16 is reused later as the
                // consumption figure for card and credit records.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    pmsOrderCheckIn[16] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                }
                else
                {
                    pmsOrderCheckIn[16] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                }

                //*打折信息*/
                //会员卡打折	
                pmsOrderCheckIn[17] = new SQLiteParameter("@CardDisCount", txtSale.Text);
                // Empty defaults for the discount type, discount card, point card and point
                // number. The member branches below overwrite them.
                pmsOrderCheckIn[18] = new SQLiteParameter("@DisCountType", "");
                pmsOrderCheckIn[19] = new SQLiteParameter("@DisCountCard", "");

                /*积分支付信息*/
                pmsOrderCheckIn[20] = new SQLiteParameter("@PointCard", "");
                pmsOrderCheckIn[21] = new SQLiteParameter("@PointNum", "0");

                //任意折扣
                pmsOrderCheckIn[22] = new SQLiteParameter("@SuiyiDisCount", txtSy.Text);

                //抹零折扣
                if (type == "0")
                {
                    // Cash settlement records no rounding discount. Other types store the `moling`
                    // argument as DJDisCount.
                    pmsOrderCheckIn[23] = new SQLiteParameter("@DJDisCount", "0");
                }
                else
                {
                    pmsOrderCheckIn[23] = new SQLiteParameter("@DJDisCount", moling);
                }

                /*储值卡支付信息*/
                pmsOrderCheckIn[24] = new SQLiteParameter("@ReceivedCard", txtCard.Text);
                // MenberID starts empty and can be set by the discount card, point accrual or
                // stored-value card. Because the card section runs last, its `txtCard.Tag`
                // overrides the others.
                pmsOrderCheckIn[25] = new SQLiteParameter("@MenberID", "");
                // The discount branch applies only when `txtSale` is positive. `lbUser.Tag` "0"
                // stores an empty DisCountType, and any other value is stored as the type. These
                // Tag reads call `ToString`, so a null Tag throws.
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    if (lbUser.Tag.ToString().Trim() == "0")
                    {
                        pmsOrderCheckIn[18] = new SQLiteParameter("@DisCountType", "");
                    }
                    else
                    {
                        pmsOrderCheckIn[18] = new SQLiteParameter("@DisCountType", lbUser.Tag.ToString().Trim());
                    }

                    //打折方案和会员卡打折
                    if (btnFind.Tag.ToString().Trim() == "")
                    {
                        pmsOrderCheckIn[19] = new SQLiteParameter("@DisCountCard", "");
                    }
                    else
                    {
                        // `txtDisCount.Tag` empty or "0" leaves the card and member slots at their
                        // empty defaults. Otherwise the card from `btnFind.Tag` and the member
                        // from `txtName.Tag` are stored.
                        if (txtDisCount.Tag.ToString().Trim() == "" || txtDisCount.Tag.ToString().Trim() == "0")
                        {
                        }
                        else
                        {
                            pmsOrderCheckIn[19] = new SQLiteParameter("@DisCountCard", btnFind.Tag.ToString().Trim());
                            pmsOrderCheckIn[25] = new SQLiteParameter("@MenberID", txtName.Tag);
                        }
                        // Points accrue when `txtPoint.Tag` holds a nonzero rate. The base is
                        // `txtPriceY` minus coupon minus free discount, times that rate. For
                        // example, 200 − 20 − 10 = 170 at rate 0.5 adds 85 to the member and
                        // stores 85 as PointNum. States is set to 'U' on the member row.
                        if (txtPoint.Tag == null || txtPoint.Tag.ToString().Trim() == "" || txtPoint.Tag.ToString().Trim() == "0")
                        {
                            pmsOrderCheckIn[20] = new SQLiteParameter("@PointCard", "");
                            pmsOrderCheckIn[21] = new SQLiteParameter("@PointNum", "0");
                        }
                        else
                        {
                            pmsOrderCheckIn[25] = new SQLiteParameter("@MenberID", txtName.Tag);
                            parms = new SQLiteParameter[3];
                            parms[0] = new SQLiteParameter("@AddPoint", Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)).ToString());
                            parms[1] = new SQLiteParameter("@PointRate", txtPoint.Tag.ToString().Trim());
                            parms[2] = new SQLiteParameter("@MenberID", txtName.Tag.ToString().Trim());
                            sn = "UPDATE TBMenberInfo SET Point=Point+@AddPoint * @PointRate,States='U' WHERE MenberID=@MenberID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                            pmsOrderCheckIn[20] = new SQLiteParameter("@PointCard", txtName.Tag.ToString().Trim());
                            pmsOrderCheckIn[21] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)) * Convert.ToDecimal(txtPoint.Tag.ToString()));
                        }
                    }
                }
                else
                {
                    // Without a positive `txtSale` no discount card is recorded, but points still
                    // accrue under the same rule whenever `txtPoint.Tag` holds a nonzero rate.
                    pmsOrderCheckIn[18] = new SQLiteParameter("@DisCountType", "");
                    pmsOrderCheckIn[19] = new SQLiteParameter("@DisCountCard", "");

                    if (txtPoint.Tag == null || txtPoint.Tag.ToString().Trim() == "" || txtPoint.Tag.ToString().Trim() == "0")
                    {
                        pmsOrderCheckIn[20] = new SQLiteParameter("@PointCard", "");
                        pmsOrderCheckIn[21] = new SQLiteParameter("@PointNum", "0");
                    }
                    else
                    {
                        pmsOrderCheckIn[25] = new SQLiteParameter("@MenberID", txtName.Tag);
                        parms = new SQLiteParameter[3];
                        parms[0] = new SQLiteParameter("@AddPoint", Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)).ToString());
                        parms[1] = new SQLiteParameter("@PointRate", txtPoint.Tag.ToString().Trim());
                        parms[2] = new SQLiteParameter("@MenberID", txtName.Tag.ToString().Trim());
                        sn = "UPDATE TBMenberInfo SET Point=Point+@AddPoint * @PointRate,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                        pmsOrderCheckIn[20] = new SQLiteParameter("@PointCard", txtName.Tag.ToString().Trim());
                        pmsOrderCheckIn[21] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)) * Convert.ToDecimal(txtPoint.Tag.ToString()));
                    }
                }

                //存储卡
				pmsOrderCheckIn[26] = new SQLiteParameter("@CardID", "");
                // A nonzero `txtCard` is a stored-value payment for the member in `txtCard.Tag`,
                // with the card number in `chkCard.Tag`. When `rdoCC` is checked the amount is
                // taken from the member's Amount. Otherwise the same number is taken from Point.
                if (Convert.ToDecimal(txtCard.Text) == 0)
                {
                    pmsOrderCheckIn[26] = new SQLiteParameter("@CardID", "");
                }
                else
                {
                    pmsOrderCheckIn[25] = new SQLiteParameter("@MenberID", txtCard.Tag);
                    pmsOrderCheckIn[26] = new SQLiteParameter("@CardID", chkCard.Tag);
                    if (rdoCC.Checked)
                    {
                        parms = new SQLiteParameter[2];
                        parms[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                        parms[1] = new SQLiteParameter("@Amount", txtCard.Text);
                        sn = "UPDATE TBMenberInfo SET Amount=Amount-@Amount,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                    }
                    else
                    {
                        parms = new SQLiteParameter[2];
                        parms[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                        parms[1] = new SQLiteParameter("@Point", txtCard.Text);
                        sn = "UPDATE TBMenberInfo SET Point=Point-@Point,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                    }
                    //插入消费记录TBCardBusiness
                    parms = new SQLiteParameter[25];
                    // Card record numbers are SHOP_ID + yyyyMM + a four-digit sequence, counted
                    // per member and month. For example, with shop "S01" and MAX S01yyyyMM0003,
                    // the last four digits give 3 + 1, so the next number is S01yyyyMM0004. With
                    // no record, the sequence starts at 0001.
                    sqlStr = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID=" + QuoteText(txtCard.Tag.ToString()) + " AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")=" + QuoteText(ParamInfo.SHOP_ID) + " AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + dtmNow.ToString("yyyyMM") + "'";
                    orderid = SqlHelper.ExecuteScalar(CommandType.Text, sqlStr).ToString();
                    if (orderid.Trim() == "")
                    {
                        orderid = ParamInfo.SHOP_ID + dtmNow.ToString("yyyyMM") + "0001";
                    }
                    else
                    {
                        orderid = ParamInfo.SHOP_ID + dtmNow.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(orderid.Substring(orderid.Length - 4)) + 1)).ToString("0000");
                    }
                    parms[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                    parms[1] = new SQLiteParameter("@OrderID", orderid);
                    parms[2] = new SQLiteParameter("@CardID", chkCard.Tag);
                    parms[3] = new SQLiteParameter("@ShopName", ParamInfo.SHOP_NM);
                    // Flag "3" marks a money payment and "5" a points payment. AmountInOut is "0"
                    // in both cases, and the paid figure goes to AmountMoney or AmountPoint below.
                    if (rdoCC.Checked)
                    {
                        parms[4] = new SQLiteParameter("@Flag", "3");
                        parms[5] = new SQLiteParameter("@AmountInOut", "0");
                    }
                    else
                    {
                        parms[4] = new SQLiteParameter("@Flag", "5");
                        parms[5] = new SQLiteParameter("@AmountInOut", "0");
                    }
                    parms[6] = new SQLiteParameter("@AmountService", "0");
                    parms[7] = new SQLiteParameter("@InputID", txtInputID.Text.Trim());
                    // AmountConsum records the bill's amount due from slot 16, not the card
                    // payment.
                    parms[8] = new SQLiteParameter("@AmountConsum", pmsOrderCheckIn[16].Value);
                    if (rdoCC.Checked)
                    {
                        parms[9] = new SQLiteParameter("@AmountMoney", txtCard.Text);
                        parms[10] = new SQLiteParameter("@AmountPoint", "0");
                    }
                    else
                    {
                        parms[9] = new SQLiteParameter("@AmountMoney", "0");
                        parms[10] = new SQLiteParameter("@AmountPoint", txtCard.Text);
                    }
                    parms[11] = new SQLiteParameter("@GoodsID", "");
                    parms[12] = new SQLiteParameter("@GoodsNum", "0");
                    parms[13] = new SQLiteParameter("@MinusPoint", "0");
                    parms[14] = new SQLiteParameter("@MenberIDMobile", "");
                    parms[15] = new SQLiteParameter("@CardIDMobile", "");
                    parms[16] = new SQLiteParameter("@AmountMobile", "0");
                    sn = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID=" + QuoteText(txtCard.Tag.ToString());
                    // The balances are read after the deduction above and inside the same
                    // transaction, so the record shows the balance left after this payment. A
                    // member row that does not exist records zeros.
                    dt = SqlHelper.ExecuteTables(CommandType.Text, sn);
                    if (dt.Rows.Count == 0)
                    {
                        parms[17] = new SQLiteParameter("@AmountBalance", "0");
                        parms[18] = new SQLiteParameter("@PointBalance", "0");
                    }
                    else
                    {
                        parms[17] = new SQLiteParameter("@AmountBalance", dt.Rows[0]["Amount"].ToString());
                        parms[18] = new SQLiteParameter("@PointBalance", dt.Rows[0]["Point"].ToString());
                    }
                    parms[19] = new SQLiteParameter("@NewCardID", "");
                    parms[20] = new SQLiteParameter("@InDate", dtmNow.ToString("yyyy-MM-dd HH:mm:ss"));
                    parms[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    parms[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                    parms[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                    parms[24] = new SQLiteParameter("@DownDate", dtmNow.ToString("yyyyMMddHHmmss"));
                    //插入TBCardBusiness
                    sn = "INSERT INTO TBCardBusiness ";
                    sn += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                    sn += "VALUES";
                    sn += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                }

                //代金卷
                pmsOrderCheckIn[27] = new SQLiteParameter("@ReceivedTicket", txtCoupon.Text);

                //银行卡
                pmsOrderCheckIn[28] = new SQLiteParameter("@ReceivedIC", txtBank.Text);
                // `txtBank.Tag` must be non-null, because `ToString` is called on it even when no
                // bank payment was made.
                pmsOrderCheckIn[29] = new SQLiteParameter("@ICCardNO", txtBank.Tag.ToString().Trim());

                //挂帐支付信息
                pmsOrderCheckIn[30] = new SQLiteParameter("@ReceivedCredit", txtGua.Text);
                pmsOrderCheckIn[31] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());
                // A credit record is written whenever `txtGua.Tag` names a company, even if the
                // credit amount is zero. Its number follows the same SHOP_ID + yyyyMM + sequence
                // scheme, counted per company.
                if (txtGua.Tag.ToString().Trim() != "")
                {
                    //插入挂帐记录TBCreditList
                    sn = "SELECT MAX(OrderID) OrderID FROM TBCreditList WHERE CompanyID=" + QuoteText(txtGua.Tag.ToString()) + " AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")=" + QuoteText(ParamInfo.SHOP_ID) + " AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + dtmNow.ToString("yyyyMM") + "'";
                    orderid = SqlHelper.ExecuteScalar(CommandType.Text, sn).ToString();
                    if (orderid.Trim() == "")
                    {
                        orderid = ParamInfo.SHOP_ID + dtmNow.ToString("yyyyMM") + "0001";
                    }
                    else
                    {
                        orderid = ParamInfo.SHOP_ID + dtmNow.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(orderid.Substring(orderid.Length - 4)) + 1)).ToString("0000");
                    }
                    parms = new SQLiteParameter[11];
                    parms[0] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());
                    parms[1] = new SQLiteParameter("@OrderID", orderid);
                    parms[2] = new SQLiteParameter("@InputID", txtInputID.Text.Trim());
                    parms[3] = new SQLiteParameter("@Amount", pmsOrderCheckIn[16].Value);
                    parms[4] = new SQLiteParameter("@CreditAmount", txtGua.Text);
                    // The new balance is `chkGua.Tag` plus this bill's credit amount: 300 + 120
                    // gives 420. The same figure is then written to TBCreditCompany.CreditAmount,
                    // while that company's Amount grows by the bill's amount due.
                    parms[5] = new SQLiteParameter("@BalanceAmount", Convert.ToDecimal(chkGua.Tag) + Convert.ToDecimal(txtGua.Text));
                    parms[6] = new SQLiteParameter("@InDate", dtmNow.ToString("yyyy-MM-dd HH:mm:ss"));
                    parms[7] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    parms[8] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                    parms[9] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                    parms[10] = new SQLiteParameter("@DownDate", dtmNow.ToString("yyyyMMddHHmmss"));
                    sn = "INSERT INTO TBCreditList (CompanyID,OrderID,InputID,Amount,CreditAmount,BalanceAmount,InDate,InUser,UserName0,UserName1,DownDate)VALUES(@CompanyID,@OrderID,@InputID,@Amount,@CreditAmount,@BalanceAmount,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                    //单位客户欠款余额信息			
                    parms = new SQLiteParameter[3];
                    parms[0] = new SQLiteParameter("@Amount", pmsOrderCheckIn[16].Value);
                    parms[1] = new SQLiteParameter("@CreditAmount", Convert.ToDecimal(Convert.ToDecimal(chkGua.Tag) + Convert.ToDecimal(txtGua.Text)).ToString());
                    parms[2] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());
                    sn = "UPDATE TBCreditCompany SET Amount=Amount+@Amount,CreditAmount=@CreditAmount WHERE CompanyID=@CompanyID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                }

                //结帐人
                pmsOrderCheckIn[32] = new SQLiteParameter("@IsSettle", "2");

                //选择结帐方式
                if (type == "0")
                {
                    // Cash is stored as SettleType "5" with received cash = deposit + (tendered −
                    // change). Deposit 50, tendered 100 and change 12 give 138. Other types store
                    // `type` itself, with deposit + `txtJEDJ`.
                    pmsOrderCheckIn[33] = new SQLiteParameter("@SettleType", "5");
                    pmsOrderCheckIn[34] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(txtDeposit.Text) + (Convert.ToDecimal(txtPriceF.Text) - Convert.ToDecimal(txtPriceL.Text)));
                }
                else
                {
                    pmsOrderCheckIn[33] = new SQLiteParameter("@SettleType", type);
                    pmsOrderCheckIn[34] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(txtDeposit.Text) + Convert.ToDecimal(txtJEDJ.Text));
                }
                // `Convert.ToInt32` rounds the decimal before comparing. A figure such as −0.4
                // rounds to 0 and is left unchanged, while −0.6 rounds to −1 and is replaced by
                // "0".
                if (Convert.ToInt32(pmsOrderCheckIn[34].Value) < 0)
                {
                    pmsOrderCheckIn[34].Value = "0";
                }

                //分成
                decimal dciCost = 0;
                decimal dciMPrice = 0;
                // For each grid row, CPrice×Counts adds to the cost and MPrice×Counts to the
                // MPrice total (CPrice 4 × Counts 3 adds 12). The row's ZPrice is written to
                // SPrice on the stored line with the same InputID and OrderNo. If no stored line
                // has that OrderNo, the update changes nothing.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    dciCost += Convert.ToDecimal(gvConsum.Rows[i].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    dciMPrice += Convert.ToDecimal(gvConsum.Rows[i].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    parms = new SQLiteParameter[3];
                    parms[0] = new SQLiteParameter("@SPrice", gvConsum.Rows[i].Cells["ZPrice"].Value);
                    parms[1] = new SQLiteParameter("@InputID", sInputID);
                    parms[2] = new SQLiteParameter("@OrderNo", Convert.ToString(gvConsum.Rows[i].Cells["OrderNo"].Value));
                    sn = "UPDATE TBConsumList SET SPrice=@SPrice"
                        + " WHERE InputID=@InputID"
                        + " AND  OrderNo=@OrderNo";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sn, parms);
                }

                pmsOrderCheckIn[35] = new SQLiteParameter("@SumCost", dciCost);
                pmsOrderCheckIn[36] = new SQLiteParameter("@MPrice", dciMPrice);
                pmsOrderCheckIn[37] = new SQLiteParameter("@Memos", txtMemo.Text);


                //结帐时间
                pmsOrderCheckIn[38] = new SQLiteParameter("@EndTime", dtmNow.ToString("yyyy-MM-dd HH:mm:ss"));
                //营业日期
                sn = "SELECT MIN(StartTime) FROM TBOrderList";
                // The end business date repeats the start-date rule with the same `dtmNow`, so it
                // normally equals StrWorkTime.
                MIN_TIME = SqlHelper.ExecuteScalar(CommandType.Text, sn).ToString();
                if (MIN_TIME.Trim().Equals(""))
                {
                    pmsOrderCheckIn[39] = new SQLiteParameter("@EndWorkTime", dtmNow.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(dtmNow.ToString("HHmm")) < Convert.ToInt32(MIN_TIME))
                    {
                        pmsOrderCheckIn[39] = new SQLiteParameter("@EndWorkTime", dtmNow.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        pmsOrderCheckIn[39] = new SQLiteParameter("@EndWorkTime", dtmNow.ToString("yyyyMMdd"));
                    }
                }
                pmsOrderCheckIn[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                pmsOrderCheckIn[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                pmsOrderCheckIn[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                sn = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                dt = SqlHelper.ExecuteTables(CommandType.Text, sn);
                if (dt.Rows.Count == 0)
                {
                    pmsOrderCheckIn[43] = new SQLiteParameter("@EndOrderID", "1");
                }
                else if (dt.Rows.Count == 1)
                {
                    pmsOrderCheckIn[43] = new SQLiteParameter("@EndOrderID", dt.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i == dt.Rows.Count - 1)
                        {
                            if (Convert.ToDateTime(dtmNow.ToString("yyyy-MM-dd ") + (dt.Rows[i]["StartTime"].ToString()).Substring(0, 2) + ":" + (dt.Rows[i]["StartTime"].ToString()).Substring(2, 2) + ":00") <= dtmNow
                                                            && (dtmNow < Convert.ToDateTime(dtmNow.AddDays(1).ToString("yyyy-MM-dd ") + (dt.Rows[0]["StartTime"].ToString()).Substring(0, 2) + ":" + (dt.Rows[0]["StartTime"].ToString()).Substring(2, 2) + ":00")))
                            {
                                pmsOrderCheckIn[43] = new SQLiteParameter("@EndOrderID", dt.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            // Unlike the start-shift search, a non-last shift's window here ends
                            // at the next shift's start on the same day. Only the last shift's
                            // window crosses midnight. With starts 0800 and 1700 at 20:00, only
                            // shift 1700 matches.
                            if (Convert.ToDateTime(dtmNow.ToString("yyyy-MM-dd ") + (dt.Rows[i]["StartTime"].ToString()).Substring(0, 2) + ":" + (dt.Rows[i]["StartTime"].ToString()).Substring(2, 2) + ":00") <= dtmNow
                                                            && (dtmNow < Convert.ToDateTime(dtmNow.ToString("yyyy-MM-dd ") + (dt.Rows[i + 1]["StartTime"].ToString()).Substring(0, 2) + ":" + (dt.Rows[i + 1]["StartTime"].ToString()).Substring(2, 2) + ":00")))
                            {
                                pmsOrderCheckIn[43] = new SQLiteParameter("@EndOrderID", dt.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                    // With no match, for example at 03:00 under starts 0800 and 1700, the last
                    // shift is used.
                    if (pmsOrderCheckIn[43] == null)
                    {
                        pmsOrderCheckIn[43] = new SQLiteParameter("@EndOrderID", dt.Rows[dt.Rows.Count - 1]["OrderID"].ToString());
                    }
                }


                // A blank invoice box stores "0". Any other text is stored as typed.
                if (txtInvoice.Text.Trim() == "")
                { pmsOrderCheckIn[44] = new SQLiteParameter("Invoice", "0"); }
                else
                { pmsOrderCheckIn[44] = new SQLiteParameter("Invoice", txtInvoice.Text); }

                // Every slot is filled by now: slots 10 and 43 always get a value through their
                // fallback paths.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), pmsOrderCheckIn);

                //台桌账
                parms = new SQLiteParameter[2];
                // The table is marked state 2, and CheckInTime is taken from the local clock
                // `DateTime.Now`, not from the server time in `dtmNow`.
                parms[0] = new SQLiteParameter("@CheckInTime", System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                parms[1] = new SQLiteParameter("@TableID", txtTable.Text);
                sqlStr = "UPDATE TBTableList SET TableState=2,CheckInTime=@CheckInTime WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sqlStr, parms);

                //台桌账
                parms = new SQLiteParameter[3];
                // The table's Amount grows by the consumption total, and its Deposit drops by the
                // received cash from slot 34, after the clamp to zero.
                parms[0] = new SQLiteParameter("@Amount", txtPrice.Text);
                parms[1] = new SQLiteParameter("@Deposit", pmsOrderCheckIn[34].Value.ToString());
                parms[2] = new SQLiteParameter("@TableID", txtTable.Text);
                sqlStr = "UPDATE TBTableList SET Amount=Amount+@Amount, Deposit=Deposit-@Deposit WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sqlStr, parms);
                // Commits every write made since `BeginTransaction`. Printing follows the commit,
                // so the bill is stored before any receipt is produced.
                SqlHelper.EndTransaction(true);

                //打印账单
                ReportParameter[] rpts = new ReportParameter[7];
                rpts[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                // With `PRINTNUMTYPE` "0" the receipt shows the table and guest count. Otherwise
                // it shows the four-digit daily sequence from the bill number, via `Substring(8,
                // 4)`.
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    rpts[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    rpts[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }
                rpts[2] = new ReportParameter("PriceA", "");
                string sInType = "";
                // `dPrice` starts from `txtPriceY`, and each positive card, coupon, bank, credit
                // and free-discount amount is subtracted from it. For example, 200 − card 50 −
                // coupon 20 = 130. Each positive amount also adds its own receipt line.
                decimal dPrice = Convert.ToDecimal(txtPriceY.Text);
                sInType += "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum-charge line appears only when consumption is below the minimum,
                // which matches the case where slot 16 used the minimum.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    sInType += "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtDeposit.Text) > 0)
                {
                    sInType += "押金 金 额：" + txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    sInType += "服  务  费：" + txtService.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    // The discount label depends on `lbUser.Tag` "0" and on whether `txtName.Tag`
                    // is blank. `txtName.Tag` must be non-null here.
                    if (lbUser.Tag.ToString() == "0")
                    {
                        sInType += "会员卡打折：" + txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (txtName.Tag.ToString().Trim() == "")
                        {
                            sInType += "方案 打 折：" + txtSale.Text + "\r\n";
                        }
                        else
                        {
                            sInType += "打折方案/会员卡打折：" + txtSale.Text + "\r\n";
                        }
                    }
                }
                if (Convert.ToDecimal(txtCard.Text) > 0)
                {
                    sInType += "存储卡支付：" + txtCard.Text + "\r\n";
                    dPrice = dPrice - Convert.ToDecimal(txtCard.Text);
                }
                if (Convert.ToDecimal(txtCoupon.Text) > 0)
                {
                    sInType += "代金卷卡支付：" + txtCoupon.Text + "\r\n";
                    dPrice = dPrice - Convert.ToDecimal(txtCoupon.Text);
                }
                if (Convert.ToDecimal(txtBank.Text) > 0)
                {
                    sInType += "银行卡支付：" + txtBank.Text + "\r\n";
                    dPrice = dPrice - Convert.ToDecimal(txtBank.Text);
                }
                if (Convert.ToDecimal(txtGua.Text) > 0)
                {
                    sInType += "单位 挂 账：" + txtGua.Text + "\r\n";
                    dPrice = dPrice - Convert.ToDecimal(txtGua.Text);
                }
                if (Convert.ToDecimal(txtSy.Text) > 0)
                {
                    sInType += "任意 打 折：" + txtSy.Text + "\r\n";
                    dPrice = dPrice - Convert.ToDecimal(txtSy.Text);
                }
                // A cash receipt shows the derived `dPrice`, the cash tendered and the change,
                // each as "0.0". Other types show `moling` and show `txtJEDJ` as both amount due
                // and cash received, with change fixed at 0.0.
                if (type == "0")
                {
                    sInType += "应付 金 额：" + dPrice.ToString("0.0") + "\r\n";
                    sInType += "实收 现 金：" + Convert.ToDecimal(txtPriceF.Text).ToString("0.0") + "\r\n";
                    sInType += "找零 金 额：" + Convert.ToDecimal(txtPriceL.Text).ToString("0.0");
                }
                else
                {
                    sInType += "抹零 金 额：" + moling.ToString("0.0") + "\r\n";
                    sInType += "应付 金 额：" + Convert.ToDecimal(txtJEDJ.Text).ToString("0.0") + "\r\n";
                    sInType += "实收 现 金：" + Convert.ToDecimal(txtJEDJ.Text).ToString("0.0") + "\r\n";
                    sInType += "找零 金 额：0.0";
                }
                rpts[3] = new ReportParameter("InType", sInType);
                rpts[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                rpts[5] = new ReportParameter("InTime", "收银时间：" + dtmNow.ToString());
                rpts[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                DsReport.CheckOutDataTable rds = new DsReport.CheckOutDataTable();
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    // BuyFlag "1" and "5" print SPrice×Counts. Flag "2" prints "(退)" and flag "4"
                    // prints "(转)", both at 0.0 and only when `PRINTBACK` is "0". Flag "3" always
                    // prints "(增)" at 0.0. Rows with other flags are left off the receipt.
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow drc = rds.NewRow();
                        drc["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        drc["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        drc["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        rds.Rows.Add(drc);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow drc = rds.NewRow();
                            drc["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            drc["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            drc["PC"] = "0.0";
                            rds.Rows.Add(drc);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow drc = rds.NewRow();
                            drc["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            drc["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            drc["PC"] = "0.0";
                            rds.Rows.Add(drc);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow drc = rds.NewRow();
                        drc["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        drc["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        drc["PC"] = "0.0";
                        rds.Rows.Add(drc);
                    }
                }
				for (int j = 0; j < Convert.ToInt32(ParamInfo.PRINTPAGE0); j++)
                {
                    // Runs once per copy in `ParamInfo.PRINTPAGE0`. A value of "0" prints no
                    // receipt, and non-numeric text throws after the commit.
                    PrintCheckOutTag(rds, rpts);
                }

                // `PrintCookTag` runs once, after all receipt copies.
                PrintCookTag();

                // The OK result tells the caller the bill was settled before the form closes.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception err)
            {
                // Any failure is passed on to the caller. Records written before the failure are
                // rolled back, since one transaction wraps these steps.
                throw err;
            }
            finally
            {
                // Runs on every exit, including after the commit at 594 and after the two early
                // returns, which happen before `BeginTransaction` is called.
                SqlHelper.EndTransaction(false);
            }
        }

        /// <summary>
        /// SQLite 字符串字面量
        /// </summary>
        private static string QuoteText(string value)
        {
            // Wraps the value in single quotes and doubles any quote inside it, so a'b becomes
            // 'a''b'. A null value yields ''.
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }
    }
}
