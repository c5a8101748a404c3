/*
 * Settles a fast-food order and records it in SQLite. After checking the change and free-discount
 * inputs, it opens a transaction and allocates a new daily check number. It then writes each
 * consumed line, expanding set items into their components, and adjusts stock. Next it fills a
 * 45-slot parameter array for the check record from form fields, the business-period table and any
 * member-card, point or company-credit payment, each of which also writes its own ledger rows.
 * After the check row and the table's state and totals are written, EndTransaction(true) is called
 * and a receipt is built from the grid and printed, followed by the kitchen tags, before the form
 * closes with OK.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 快餐：结账
    /// </summary>
    public partial class CheckOutB : BaseForm
    {
        /// <summary>
        /// Type "0" is the cash path: it requires non-negative change, stores SettleType "5" and
        /// ignores moling. Any other type is stored as SettleType itself, moling goes into
        /// DJDisCount, and txtJEDJ is used as both the amount due and the cash received.
        /// </summary>
        private void GetCheckOut(string type, decimal moling)
        {
            string strSQL = "";
            // Reused for every side write (bonus, member, card ledger, credit, consumption price,
            // table updates), so each block builds a fresh array before executing.
            SQLiteParameter[] ioParameter;
            DataTable dt;
            // Only given a value when a company credit payment is present; it then holds the new
            // TBCreditList order number.
            string ChildOrderID = "";
            try
            {
                // Server time rather than local time drives check numbers, business-day dates and
                // ledger timestamps.
                DateTime svDate = d.GetServerTime();

                // txtPriceL holds the change. A negative value means the cash entered does not
                // cover the bill; for example, 80 paid on 100 due gives -20, which rejects a type
                // "0" settlement and puts the cursor back in the paid-amount box with its text
                // selected.
                if (Convert.ToDecimal(txtPriceL.Text) < 0 && type == "0")
                {
                    ShowMessge(1, "付款金额不足，不能结帐！");
                    txtPriceF.Focus();
                    txtPriceF.Select(0, txtPriceF.Text.Length);
                    return;
                }

                // An empty free-discount box skips the check. Any positive free discount must come
                // with a memo, and the method returns before any database work.
                if (txtSy.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(txtSy.Text) > 0)
                    {
                        if (txtMemo.Text.Trim()=="")
                        {
                            ShowMessge(1, "请输入进行任意打折的备注信息！");
                            return;
                        }
                    }

                }

                // Read again so the time used for every ID and timestamp below is the one taken
                // just before the transaction begins.
                svDate = d.GetServerTime();
                // Every write from here up to EndTransaction(true) happens inside this one
                // transaction, including the InsertConsum and SetStockInfo calls.
                SqlHelper.BeginTransaction();
                //Insert TBCheckIn
                strSQL = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + svDate.ToString("yyyyMMdd") + "'";
                // The check number is the server date (yyyyMMdd) followed by a 4-digit sequence.
                // An empty scalar string means no check exists yet for that date, so numbering
                // restarts at 0001.
                string CID = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();
                if (CID == "")
                {
                    txtInputID.Text = svDate.ToString("yyyyMMdd") + "0001";
                }
                else
                {
                    // Characters 8–11 of today's highest number are the sequence; for a current
                    // maximum ending in 0007 the new check number ends in 0008.
                    txtInputID.Text = svDate.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(CID.Substring(8, 4)) + 1).ToString("0000");
                }
                // From here CID is the new check number and is passed to every consumption insert
                // and used by the later SPrice updates.
                CID = txtInputID.Text;

                // A copy is worked on, so adding component rows and removing parent rows does not
                // change the form's own TBConsumList table.
                DataTable dtC = ds.Tables["TBConsumList"].Copy();
                // Rows with ClassID=2 and InFlag=1 are the ones expanded into their TBMenuCompose
                // components; all other rows are handled only by the second loop.
                DataRow[] rowsC = dtC.Select("ClassID=2 AND InFlag=1");
                DataTable dtB = new DataTable();
                // One running sequence number is shared by both loops, so the inserted consumption
                // lines are numbered consecutively across expanded and plain rows.
                int intI = 0;
                if (rowsC.Length > 0)
                {
                    for (int i = 0; i < rowsC.Length; i++)
                    {
                        intI++;

                        // Each parent row is inserted once before being expanded. The fifth
                        // argument is 0 when BuyFlag is "3" and 1 otherwise, and the last argument
                        // is ParamInfo.ISDIRECTLY rather than the "1" used in the second loop.
                        if (rowsC[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(rowsC[i], CID, intI, svDate, 0, ParamInfo.ISDIRECTLY);
                        }
                        else
                        {
                            InsertConsum(rowsC[i], CID, intI, svDate, 1, ParamInfo.ISDIRECTLY);
                        }

                        // Loads the components of this menu item with their quantity per unit,
                        // name, place, stock flag and unit name. The MenuID is quoted with single
                        // quotes doubled.
                        strSQL = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + rowsC[i]["MenuID"].ToString().Replace("'", "''") + "'";
                        dtB = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                        for (int j = 0; j < dtB.Rows.Count; j++)
                        {
                            // Component rows take their name, place, stock flag and unit from the
                            // component menu, and their purchase flag, memo and InFlag from the
                            // parent.
                            DataRow row = dtC.NewRow();
                            row["MenuID"] = dtB.Rows[j]["SubMenuID"].ToString();
                            row["MenuName"] = dtB.Rows[j]["MenuName"].ToString();
                            row["PlaceID"] = dtB.Rows[j]["PlaceID"].ToString();
                            row["IsStock"] = dtB.Rows[j]["IsStock"].ToString();
                            row["BuyFlagName"] = rowsC[i]["BuyFlagName"].ToString();
                            row["BuyFlag"] = rowsC[i]["BuyFlag"].ToString();
                            row["Memos"] = rowsC[i]["Memos"].ToString();
                            row["UnitName"] = dtB.Rows[j]["UnitName"].ToString();
                            // MenuType "1" keeps the second loop from inserting the component as
                            // its own consumption line, while still letting that loop adjust its
                            // stock.
                            row["MenuType"] = "1";
                            row["InFlag"] = rowsC[i]["InFlag"].ToString();
                            // Component quantity is the per-unit quantity times the parent count;
                            // for example, 2 per set with 3 sets ordered gives 6.
                            row["Counts"] = Convert.ToDecimal(dtB.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(rowsC[i]["Counts"].ToString());

                            dtC.Rows.Add(row);
                        }
                        // Removing the parent means its own stock is not adjusted in the second
                        // loop. The rowsC array still holds the remaining parents, so the outer
                        // loop is unaffected, and the appended components are not in rowsC, so
                        // they are never expanded again.
                        dtC.Rows.Remove(rowsC[i]);
                    }
                }

                // Second pass over the copy: rows with MenuType "0" are inserted with the shared
                // sequence, and every remaining row, inserted here or not, has its stock updated
                // by its count.
                for (int i = 0; i < dtC.Rows.Count; i++)
                {
                    if (dtC.Rows[i]["MenuType"].ToString().Trim() == "0")
                    {
                        intI++;

                        if (dtC.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertConsum(dtC.Rows[i], CID, intI, svDate, 0, "1");
                        }
                        else
                        {
                            InsertConsum(dtC.Rows[i], CID, intI, svDate, 1, "1");
                        }

                    }
                    // The fourth SetStockInfo argument follows the row's IsStock flag, 1 when it
                    // is "1" and 0 otherwise; the third argument is always 1 here.
                    if (dtC.Rows[i]["IsStock"].ToString() == "1")
                    {
                        SetStockInfo(dtC.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtC.Rows[i]["Counts"].ToString()), 1, 1, dtC.Rows[i]["PlaceID"].ToString());
                    }
                    else
                    {
                        SetStockInfo(dtC.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtC.Rows[i]["Counts"].ToString()), 1, 0, dtC.Rows[i]["PlaceID"].ToString());
                    }
                }

                // Slots are matched by name to the query from GetInserTBCheckInQuery. Several
                // slots are first given a default and then replaced below, so the last assignment
                // to an index is the value that gets written.
                SQLiteParameter[] parameters = new SQLiteParameter[45];
                parameters[0] = new SQLiteParameter("@InputID", txtInputID.Text);
                parameters[1] = new SQLiteParameter("@CheckInFlag", "0");
                parameters[2] = new SQLiteParameter("@TableID", txtTable.Text);
                // Requires tbCheckIn in the form's dataset to hold at least one row; only the
                // first row's guest count is used.
                parameters[3] = new SQLiteParameter("@GuestCount", ds.Tables["tbCheckIn"].Rows[0]["GuestCount"].ToString());
                parameters[4] = new SQLiteParameter("@GuestName", "");
                parameters[5] = new SQLiteParameter("@StrTime", svDate.ToString("yyyy-MM-dd HH:mm:ss"));
                //取结帐时间对应的工作时间
                strSQL = "SELECT MIN(StartTime) FROM TBOrderList";
                // MIN(StartTime) is the earliest business-period start as an HHmm string; an empty
                // result means no periods are defined, and the calendar date is used.
                string ctime = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();
                if (ctime.Trim() == "")
                {
                    parameters[6] = new SQLiteParameter("@StrWorkTime", svDate.ToString("yyyyMMdd"));
                }
                else
                {
                    // A checkout before the earliest period start belongs to the previous business
                    // day; with an earliest start of "0600", a checkout at 02:30 gives 230 < 600
                    // and yesterday's date.
                    if (Convert.ToInt32(svDate.ToString("HHmm")) < Convert.ToInt32(ctime))
                    {
                        parameters[6] = new SQLiteParameter("@StrWorkTime", svDate.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        parameters[6] = new SQLiteParameter("@StrWorkTime", svDate.ToString("yyyyMMdd"));
                    }
                }
                parameters[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID   );
                parameters[8] = new SQLiteParameter("@StrPlaceID",ParamInfo.PLACE_ID);
                parameters[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID   );

                //根据营业期的起始时间确定订单号
                strSQL = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // With no periods the order ID is "1"; with one period it is that period's ID,
                // whatever the time.
                if (dt.Rows.Count == 0)
                {
                    parameters[10] = new SQLiteParameter("@StrOrderID", "1");
                }
                else if (dt.Rows.Count == 1)
                {
                    parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    // With several periods the last one (latest start) is the default, and it is
                    // what remains when no window below contains svDate.
                    parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[dt.Rows.Count - 1]["OrderID"].ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The last period's window runs from its start today to the first period's
                        // start on the next day, so it covers the hours across midnight.
                        if (i == dt.Rows.Count - 1)
                        {
                            if (System.Convert.ToDateTime(svDate.ToString("yyyy-MM-dd ") + dt.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= svDate
                                &&
                                svDate <
                                System.Convert.ToDateTime(svDate.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")
                                )
                            {
                                parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[i]["OrderID"].ToString());
                                continue;
                            }
                        }
                        else
                        {
                            // Each earlier period's window starts at its StartTime on svDate's
                            // date and ends at the next period's StartTime on the following date.
                            // With periods at 0600 and 1700 and a checkout at 18:00, both windows
                            // contain the time and the later match decides.
                            if (System.Convert.ToDateTime(svDate.ToString("yyyy-MM-dd ") + dt.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= svDate
                                &&
                                svDate <
                                System.Convert.ToDateTime(svDate.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00")
                                )
                            {
                                parameters[10] = new SQLiteParameter("@StrOrderID", dt.Rows[i]["OrderID"].ToString());
                                // continue does not leave the loop, so later periods are still
                                // tested and the last window containing svDate sets the order ID.
                                continue;
                            }
                        }
                    }
                }
                parameters[11] = new SQLiteParameter("@GroupID", "");
                parameters[12] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                parameters[13] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                parameters[14] = new SQLiteParameter("@Service", txtService.Text);
                // A positive service fee also writes a TBWaiterBonus row for the current user. Its
                // InputID comes from the InputID member, not from the check number allocated
                // above.
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    //动态员奖励
                    ioParameter = new SQLiteParameter[] { new SQLiteParameter("@UserID", ParamInfo.USER_ID), 
                         new SQLiteParameter("@InputID", InputID),
                         new SQLiteParameter("@Service", txtService.Text)};
                    strSQL = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                }
                parameters[15] = new SQLiteParameter("@Rate", "0");
                // The amount due is the larger of consumption and minimum charge, plus service;
                // for example, 80 consumed with a 100 minimum and 10 service gives 110. Slot 16 is
                // reused later as the card and credit AmountConsum.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    parameters[16] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                }
                else
                {
                    parameters[16] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                }
                parameters[17] = new SQLiteParameter("@CardDisCount", txtSale.Text);
                parameters[18] = new SQLiteParameter("@DisCountType", "");
                parameters[19] = new SQLiteParameter("@DisCountCard", "");
                parameters[20] = new SQLiteParameter("@PointCard", "");
                parameters[21] = new SQLiteParameter("@PointNum", "0");
                parameters[22] = new SQLiteParameter("@SuiyiDisCount", txtSy.Text);
                // Cash settlements store no rounding discount; other types store the moling
                // argument here.
                if (type == "0")
                    parameters[23] = new SQLiteParameter("@DJDisCount", "0");
                else
                    parameters[23] = new SQLiteParameter("@DJDisCount", moling);
                parameters[24] = new SQLiteParameter("@ReceivedCard", txtCard.Text);
                parameters[25] = new SQLiteParameter("@MenberID", "");
                // Discount type, discount card, member and points are set only when a card
                // discount amount is present. A combo value of "0" is stored as an empty discount
                // type.
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    if (cmbDisCount.SelectedValue.ToString().Trim() == "0")
                    {
                        parameters[18] = new SQLiteParameter("@DisCountType", "");
                    }
                    else
                    {
                        parameters[18] = new SQLiteParameter("@DisCountType", cmbDisCount.SelectedValue.ToString());
                    }

                    // btnFind.Tag is empty when no discount card was looked up. In that case the
                    // discount card stays empty and points are not calculated in this branch.
                    if (btnFind.Tag.ToString().Trim() == "")
                    {
                        parameters[19] = new SQLiteParameter("@DisCountCard", "");
                    }
                    else
                    {
                        // When txtDisCount.Tag is empty or "0", the card and member keep the empty
                        // defaults set earlier.
                        if (txtDisCount.Tag.ToString().Trim() == "" || txtDisCount.Tag.ToString().Trim() == "0")
                        {
                        }
                        else
                        {
                            parameters[19] = new SQLiteParameter("@DisCountCard", btnFind.Tag.ToString().Trim());
                            parameters[25] = new SQLiteParameter("@MenberID", txtName.Tag);
                        }
                        // txtPoint.Tag holds the point rate; a missing, empty or "0" rate awards
                        // no points.
                        if (txtPoint.Tag == null || txtPoint.Tag.ToString().Trim() == "" || txtPoint.Tag.ToString().Trim() == "0")
                        {
                            parameters[20] = new SQLiteParameter("@PointCard", "");
                            parameters[21] = new SQLiteParameter("@PointNum", "0");
                        }
                        else
                        {
                            parameters[25] = new SQLiteParameter("@MenberID", txtName.Tag);
                            // Points earned are (txtPriceY − coupon − free discount) × rate. For
                            // example, (120 − 20 − 0) × 0.1 gives 10, which is added to the
                            // member's Point and also stored as PointNum on the check.
                            ioParameter = new SQLiteParameter[] { 
                                new SQLiteParameter("@Point", Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)) * Convert.ToDecimal(txtPoint.Tag.ToString().Trim())),
                                new SQLiteParameter("@MenberID", txtName.Tag.ToString().Trim())
                            };
                            strSQL = "UPDATE TBMenberInfo SET Point=Point+@Point,States='U' WHERE MenberID=@MenberID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                            parameters[20] = new SQLiteParameter("@PointCard", txtName.Tag.ToString().Trim());
                            parameters[21] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)) * Convert.ToDecimal(txtPoint.Tag.ToString()));
                        }
                    }
                }
                else
                {
                    // Without a card discount, the discount fields are cleared but points are
                    // still awarded whenever a point rate is present.
                    parameters[18] = new SQLiteParameter("@DisCountType", "");
                    parameters[19] = new SQLiteParameter("@DisCountCard", "");
                    if (txtPoint.Tag == null || txtPoint.Tag.ToString().Trim() == "" || txtPoint.Tag.ToString().Trim() == "0")
                    {
                        parameters[20] = new SQLiteParameter("@PointCard", "");
                        parameters[21] = new SQLiteParameter("@PointNum", "0");
                    }
                    else
                    {
                        parameters[25] = new SQLiteParameter("@MenberID", txtName.Tag);
                        ioParameter = new SQLiteParameter[] { 
                            new SQLiteParameter("@Point", Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)) * Convert.ToDecimal(txtPoint.Tag.ToString().Trim())),
                            new SQLiteParameter("@MenberID", txtName.Tag.ToString().Trim())
                        };
                        strSQL = "UPDATE TBMenberInfo SET Point=Point+@Point,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                        parameters[20] = new SQLiteParameter("@PointCard", txtName.Tag.ToString().Trim());
                        parameters[21] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)) * Convert.ToDecimal(txtPoint.Tag.ToString()));
                    }
                }
                parameters[26] = new SQLiteParameter("@CardID", "");
                // A zero stored-card amount leaves CardID empty. Otherwise the member ID is
                // replaced by the card owner in txtCard.Tag, even if it was set from the discount
                // card above.
                if (Convert.ToDecimal(txtCard.Text) == 0)
                {
                    parameters[26] = new SQLiteParameter("@CardID", "");
                }
                else
                {
                    parameters[25] = new SQLiteParameter("@MenberID", txtCard.Tag);
                    parameters[26] = new SQLiteParameter("@CardID", chkCard.Tag);

                    // The radio button decides whether the card amount is taken from the member's
                    // money balance or from the member's points.
                    if (rdoCC.Checked)
                    {
                        ioParameter = new SQLiteParameter[] { 
                        new SQLiteParameter("@MenberID", txtCard.Tag.ToString()), 
                        new SQLiteParameter("@Amount", txtCard.Text)
                    };
                        strSQL = "UPDATE TBMenberInfo SET Amount=Amount-@Amount,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                    }
                    else
                    {
                        ioParameter = new SQLiteParameter[] { 
                        new SQLiteParameter("@MenberID", txtCard.Tag.ToString()), 
                        new SQLiteParameter("@Point", txtCard.Text)
                    };
                        strSQL = "UPDATE TBMenberInfo SET Point=Point-@Point,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                    }


                    // Builds the TBCardBusiness ledger row with placeholders. Entries are later
                    // replaced by index (1, 4, 8, 9, 10, 17, 18), so the order of this array must
                    // match those indexes.
                    ioParameter = new SQLiteParameter[] { 
                        new SQLiteParameter("@MenberID", txtCard.Tag.ToString()), 
                        new SQLiteParameter("@OrderID", ""), 
                        new SQLiteParameter("@CardID", chkCard.Tag),
                        new SQLiteParameter("@ShopName", ParamInfo.SHOP_NM), 
                        new SQLiteParameter("@Flag", ""), 
                        new SQLiteParameter("@AmountInOut", "0"), 
                        new SQLiteParameter("@AmountService", "0"), 
                        new SQLiteParameter("@InputID", txtInputID.Text.Trim()), 
                        new SQLiteParameter("@AmountConsum", ""), 
                        new SQLiteParameter("@AmountMoney", ""), 
                        new SQLiteParameter("@AmountPoint", ""), 
                        new SQLiteParameter("@GoodsID", ""), 
                        new SQLiteParameter("@GoodsNum", "0"), 
                        new SQLiteParameter("@MinusPoint", "0"), 
                        new SQLiteParameter("@MenberIDMobile",""), 
                        new SQLiteParameter("@CardIDMobile", ""), 
                        new SQLiteParameter("@AmountMobile", "0"), 
                        new SQLiteParameter("@AmountBalance", ""), 
                        new SQLiteParameter("@PointBalance", ""), 
                        new SQLiteParameter("@NewCardID", ""), 
                        new SQLiteParameter("@InDate", svDate.ToString("yyyy-MM-dd HH:mm:ss")), 
                        new SQLiteParameter("@InUser", ParamInfo.USER_ID), 
                        new SQLiteParameter("@UserName0", ParamInfo.USER_NAME), 
                        new SQLiteParameter("@UserName1", ParamInfo.USER_NAME), 
                        new SQLiteParameter("@DownDate", svDate.ToString("yyyyMMddHHmmss"))
                    };

                    //OrderID
                    strSQL = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + txtCard.Tag.ToString().Replace("'", "''") + "' AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length +
                     ")='" + ParamInfo.SHOP_ID + "' AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + svDate.ToString("yyyyMM") + "'";
                    // Ledger order numbers are SHOP_ID + yyyyMM + a 4-digit sequence per member
                    // per month; if the member's highest this month ends in 0012, the new one ends
                    // in 0013, and if there is none, numbering starts at 0001.
                    string SID = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();
                    if (SID.Trim() == "")
                    {
                        SID = ParamInfo.SHOP_ID + svDate.ToString("yyyyMM") + "0001";
                    }
                    else
                    {
                        SID = ParamInfo.SHOP_ID + svDate.ToString("yyyyMM") + Convert.ToInt32(Convert.ToInt32(SID.Substring(SID.Length - 4)) + 1).ToString("0000");
                    }
                    ioParameter[1] = new SQLiteParameter("@OrderID", SID);
                    // The ledger records the bill's amount due (slot 16), not only the part paid
                    // by card.
                    ioParameter[8] = new SQLiteParameter("@AmountConsum", parameters[16].Value);
                    if (rdoCC.Checked)
                    {
                        // Flag "3" marks a money payment and flag "5" a points payment; the paid
                        // amount goes in the matching column and the other column is 0.
                        ioParameter[4] = new SQLiteParameter("@Flag", "3");
                        ioParameter[9] = new SQLiteParameter("@AmountMoney", txtCard.Text);
                        ioParameter[10] = new SQLiteParameter("@AmountPoint", "0");
                    }
                    else
                    {
                        ioParameter[4] = new SQLiteParameter("@Flag", "5");
                        ioParameter[9] = new SQLiteParameter("@AmountMoney", "0");
                        ioParameter[10] = new SQLiteParameter("@AmountPoint", txtCard.Text);
                    }
                    // Balances are read after the deduction above, within the same transaction, so
                    // the ledger stores the balance remaining after this payment; a missing member
                    // records 0 for both.
                    strSQL = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + txtCard.Tag.ToString().Replace("'", "''") + "'";
                    dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    if (dt.Rows.Count == 0)
                    {
                        ioParameter[17] = new SQLiteParameter("@AmountBalance", "0");
                        ioParameter[18] = new SQLiteParameter("@PointBalance", "0");
                    }
                    else
                    {
                        ioParameter[17] = new SQLiteParameter("@AmountBalance", dt.Rows[0]["Amount"].ToString());
                        ioParameter[18] = new SQLiteParameter("@PointBalance", dt.Rows[0]["Point"].ToString());
                    }
                    strSQL = "INSERT INTO TBCardBusiness ";
                    strSQL += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                    strSQL += "VALUES";
                    strSQL += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                }
                // The Tag values of txtBank and txtGua are read with ToString, so both must be set
                // (non-null) even when those payments are zero.
                parameters[27] = new SQLiteParameter("@ReceivedTicket", txtCoupon.Text);
                parameters[28] = new SQLiteParameter("@ReceivedIC", txtBank.Text);
                parameters[29] = new SQLiteParameter("@ICCardNO", txtBank.Tag.ToString().Trim());
                parameters[30] = new SQLiteParameter("@ReceivedCredit", txtGua.Text);
                parameters[31] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());
                // A non-empty company ID in txtGua.Tag means part of the bill is charged to a
                // company; this writes a TBCreditList row and updates TBCreditCompany.
                if (txtGua.Tag.ToString().Trim() != "")
                {
                    strSQL = "SELECT MAX(OrderID) OrderID FROM TBCreditList WHERE CompanyID='" + txtGua.Tag.ToString().Replace("'", "''") + "' AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length +
                    ")='" + ParamInfo.SHOP_ID + "' AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + svDate.ToString("yyyyMM") + "'";
                    // Same numbering scheme as the card ledger, kept separately for each company
                    // per month.
                    ChildOrderID = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();
                    if (ChildOrderID.Trim() == "")
                    {
                        ChildOrderID = ParamInfo.SHOP_ID + svDate.ToString("yyyyMM") + "0001";
                    }
                    else
                    {
                        ChildOrderID = ParamInfo.SHOP_ID + svDate.ToString("yyyyMM") + Convert.ToInt32(Convert.ToInt32(ChildOrderID.Substring(ChildOrderID.Length - 4)) + 1).ToString("0000");
                    }
                    // BalanceAmount is chkGua.Tag plus the amount charged now; the same sum is
                    // written to the company's CreditAmount below.
                    ioParameter = new SQLiteParameter[] { 
                        new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim()), 
                        new SQLiteParameter("@OrderID", ChildOrderID), 
                        new SQLiteParameter("@InputID", txtInputID.Text.Trim()), 
                        new SQLiteParameter("@Amount", parameters[16].Value), 
                        new SQLiteParameter("@CreditAmount", txtGua.Text), 
                        new SQLiteParameter("@BalanceAmount",Convert.ToDecimal(chkGua.Tag)+Convert.ToDecimal(txtGua.Text)),
                        new SQLiteParameter("@InDate", svDate.ToString("yyyy-MM-dd HH:mm:ss")), 
                        new SQLiteParameter("@InUser", ParamInfo.USER_ID), 
                        new SQLiteParameter("@UserName0", ParamInfo.USER_NAME), 
                        new SQLiteParameter("@UserName1", ParamInfo.USER_NAME), 
                        new SQLiteParameter("@DownDate", svDate.ToString("yyyyMMddHHmmss"))
                    };
                    strSQL = "INSERT INTO TBCreditList (CompanyID,OrderID,InputID,Amount,CreditAmount,BalanceAmount,InDate,InUser,UserName0,UserName1,DownDate)VALUES(@CompanyID,@OrderID,@InputID,@Amount,@CreditAmount,@BalanceAmount,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                    ioParameter = new SQLiteParameter[] { 
                        new SQLiteParameter("@Amount", parameters[16].Value), 
                        new SQLiteParameter("@CreditAmount", Convert.ToDecimal(Convert.ToDecimal(chkGua.Tag) + Convert.ToDecimal(txtGua.Text))), 
                        new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim())
                    };
                    // The company's Amount grows by the bill's amount due, while CreditAmount is
                    // set to the new total rather than incremented.
                    strSQL = "UPDATE TBCreditCompany SET Amount=Amount+@Amount,CreditAmount=@CreditAmount WHERE CompanyID=@CompanyID";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                }
                parameters[32] = new SQLiteParameter("@IsSettle", "2");
                // Cash received for the cash path is deposit plus paid minus change; for example,
                // deposit 0, paid 100 and change 12 gives 88. Otherwise it is deposit plus
                // txtJEDJ.
                if (type == "0")
                {
                    parameters[33] = new SQLiteParameter("@SettleType", "5");
                    parameters[34] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(txtDeposit.Text) + (Convert.ToDecimal(txtPriceF.Text) - Convert.ToDecimal(txtPriceL.Text)));
                }
                else
                {
                    parameters[33] = new SQLiteParameter("@SettleType", type);
                    parameters[34] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(txtDeposit.Text) + Convert.ToDecimal(txtJEDJ.Text));
                }
                // A negative cash figure is stored as "0". The test converts the decimal with
                // Convert.ToInt32, which rounds it first.
                if (Convert.ToInt32(parameters[34].Value) < 0)
                {
                    parameters[34].Value = "0";
                }
                decimal cost = 0;
                decimal memberprice = 0;
                // Totals cost and member price over the grid as price × count. Each grid row's
                // ZPrice is also written back as SPrice to the consumption line with the same
                // check number and OrderNo, which must already have been inserted above.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    cost += Convert.ToDecimal(gvConsum.Rows[i].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    memberprice += Convert.ToDecimal(gvConsum.Rows[i].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    ioParameter = new SQLiteParameter[] { 
                        new SQLiteParameter("@SPrice", gvConsum.Rows[i].Cells["ZPrice"].Value), 
                        new SQLiteParameter("@InputID", CID), 
                        new SQLiteParameter("@OrderNo", Convert.ToString(gvConsum.Rows[i].Cells["OrderNo"].Value))
                    };
                    strSQL = "UPDATE TBConsumList SET SPrice=@SPrice" +
                        " WHERE InputID=@InputID AND  OrderNo=@OrderNo";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                }
                parameters[35] = new SQLiteParameter("@SumCost", cost);
                parameters[36] = new SQLiteParameter("@MPrice", memberprice);
                parameters[37] = new SQLiteParameter("@Memos", txtMemo.Text);

                // The end fields repeat the start fields: the same server time, the same
                // business-day rule and the same user, place and counter.
                parameters[38] = new SQLiteParameter("@EndTime", svDate.ToString("yyyy-MM-dd HH:mm:ss"));

                strSQL = "SELECT MIN(StartTime) FROM TBOrderList";
                // Recomputed with the same rule as the start work date; with no intervening change
                // the two dates are equal.
                ctime = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();
                if (ctime.Trim() == "")
                {
                    parameters[39] = new SQLiteParameter("@EndWorkTime", svDate.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(svDate.ToString("HHmm")) < Convert.ToInt32(ctime))
                    {
                        parameters[39] = new SQLiteParameter("@EndWorkTime", svDate.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        parameters[39] = new SQLiteParameter("@EndWorkTime", svDate.ToString("yyyyMMdd"));
                    }
                }
                parameters[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                parameters[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                parameters[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);

                //根据营业期的起始时间确定订单号
                strSQL = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                // Same period selection as for the start order ID, except that earlier periods'
                // windows end on svDate's own date. With periods at 0600 and 1700 and a checkout
                // at 18:00, only the 1700 window matches here.
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                if (dt.Rows.Count == 0)
                {
                    parameters[43] = new SQLiteParameter("@EndOrderID", "1");
                }
                else if (dt.Rows.Count == 1)
                {
                    parameters[43] = new SQLiteParameter("@EndOrderID", dt.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    parameters[43] = new SQLiteParameter("@EndOrderID", dt.Rows[dt.Rows.Count - 1]["OrderID"].ToString());
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i == dt.Rows.Count - 1)
                        {
                            if (System.Convert.ToDateTime(svDate.ToString("yyyy-MM-dd ") + dt.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= svDate
                                &&
                                svDate <
                                System.Convert.ToDateTime(svDate.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")
                                )
                            {
                                parameters[43] = new SQLiteParameter("@EndOrderID", dt.Rows[i]["OrderID"].ToString());
                                continue;
                            }
                        }
                        else
                        {
                            if (System.Convert.ToDateTime(svDate.ToString("yyyy-MM-dd ") + dt.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= svDate
                                &&
                                svDate <
                                System.Convert.ToDateTime(svDate.ToString("yyyy-MM-dd ") + dt.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00")
                                )
                            {
                                parameters[43] = new SQLiteParameter("@EndOrderID", dt.Rows[i]["OrderID"].ToString());
                                continue;
                            }
                        }
                    }
                }
                // An empty invoice box stores "0".
                if (txtInvoice.Text.Trim() == "")
                {
                    parameters[44] = new SQLiteParameter("Invoice", "0");
                }
                else
                {
                    parameters[44] = new SQLiteParameter("Invoice", txtInvoice.Text);
                }

                // All 45 parameters are written in one insert of the check row.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), parameters);

                // The table's CheckInTime uses the local clock, not the server time used
                // everywhere else.
                ioParameter = new SQLiteParameter[] { 
                    new SQLiteParameter("@CheckInTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), 
                    new SQLiteParameter("@TableID", txtTable.Text)
                };
                strSQL = "UPDATE TBTableList SET TableState=2,CheckInTime=@CheckInTime WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);

                ioParameter = new SQLiteParameter[] { 
                    new SQLiteParameter("@Amount", txtPrice.Text), 
                    new SQLiteParameter("@Deposit", parameters[34].Value.ToString()), 
                    new SQLiteParameter("@TableID", txtTable.Text)
                };
                // The table accumulates the consumption total, and its deposit is reduced by the
                // cash received stored in slot 34.
                strSQL = "UPDATE TBTableList SET Amount=Amount+@Amount, Deposit=Deposit-@Deposit WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, ioParameter);
                // This is the last database write made by the method; everything after it only
                // builds and prints output.
                SqlHelper.EndTransaction(true);

                ReportParameter[] Paras = new ReportParameter[7];
                Paras[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                // PRINTNUMTYPE "0" prints the table number; any other value prints the 4-digit
                // daily sequence taken from characters 8–11 of the check number.
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    Paras[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text+"   [" +txtGuestCount.Text+"位]");
                }
                else
                {
                    Paras[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }
                Paras[2] = new ReportParameter("PriceA", "");                
                string ls = "";
                // pay starts from txtPriceY, and each positive non-cash payment and free discount
                // that is printed is subtracted; for example, 120 with 30 by card and 20 by coupon
                // prints 70.0 as the amount due.
                decimal pay=Convert.ToDecimal(txtPriceY.Text);
                ls = ls + "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum-charge line is printed only when consumption is below the minimum.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    ls = ls + "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtDeposit.Text) > 0)
                {
                    ls = ls + "押金 金 额：" + txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    ls = ls + "服  务  费：" + txtService.Text + "\r\n";
                }
                // The discount label depends on the combo value and on whether a member is set in
                // txtName.Tag, which must be non-null when the combo value is not "0".
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    if (cmbDisCount.SelectedValue.ToString() == "0")
                    {
                        ls = ls + "会员卡打折：" + txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (txtName.Tag.ToString().Trim() == "")
                        {
                            ls = ls + "方案 打 折：" + txtSale.Text + "\r\n";
                        }
                        else
                        {
                            ls = ls + "打折方案/会员卡打折：" + txtSale.Text + "\r\n";
                        }
                    }
                }
                if (Convert.ToDecimal(txtCard.Text) > 0)
                {
                    ls = ls + "存储卡支付：" + txtCard.Text + "\r\n";
                    pay -= Convert.ToDecimal(txtCard.Text);
                }
                if (Convert.ToDecimal(txtCoupon.Text) > 0)
                {
                    ls = ls + "代金卷卡支付：" + txtCoupon.Text + "\r\n";
                    pay -= Convert.ToDecimal(txtCoupon.Text);
                }
                if (Convert.ToDecimal(txtBank.Text) > 0)
                {
                    ls = ls + "银行卡支付：" + txtBank.Text + "\r\n";
                    pay -= Convert.ToDecimal(txtBank.Text);
                }
                if (Convert.ToDecimal(txtGua.Text) > 0)
                {
                    ls = ls + "单位 挂 账：" + txtGua.Text + "\r\n";
                    pay -= Convert.ToDecimal(txtGua.Text);
                }
                if (Convert.ToDecimal(txtSy.Text) > 0)
                {
                    ls = ls + "任意 打 折：" + txtSy.Text + "\r\n";
                    pay -= Convert.ToDecimal(txtSy.Text);
                }
                // For cash, the receipt shows the reduced due amount, the cash paid and the
                // change. For other types it shows moling, then txtJEDJ as both due and received,
                // and zero change.
                if (type == "0")
                {
                    ls = ls + "应付 金 额：" + pay.ToString("0.0") + "\r\n";
                    ls = ls + "实收 现 金：" + Convert.ToDecimal(txtPriceF.Text).ToString("0.0") + "\r\n";
                    ls = ls + "找零 金 额：" + Convert.ToDecimal(txtPriceL.Text).ToString("0.0");
                }
                else
                {
                    ls = ls + "抹零 金 额：" + moling.ToString("0.0") + "\r\n";
                    ls = ls + "应付 金 额：" + Convert.ToDecimal(txtJEDJ.Text).ToString("0.0") + "\r\n";
                    ls = ls + "实收 现 金：" + Convert.ToDecimal(txtJEDJ.Text).ToString("0.0") + "\r\n";
                    ls += "找零 金 额：0.0";

                }
                Paras[3] = new ReportParameter("InType", ls);
                Paras[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                Paras[5] = new ReportParameter("InTime", "收银时间：" + svDate.ToString());
                Paras[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                // Receipt lines come from the grid. BuyFlag "1" or "5" rows are priced at SPrice ×
                // count; "2" and "4" rows appear with a suffix and 0.0 only when PRINTBACK is "0";
                // "3" rows always appear with 0.0; other flags are left out.
                DsReport.CheckOutDataTable dt1 = new DsReport.CheckOutDataTable();
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow row = dt1.NewRow();
                        row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        // The line amount is formatted to one decimal; for example, 12.5 × 2
                        // prints 25.0.
                        row["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        dt1.Rows.Add(row);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")//退菜
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow row = dt1.NewRow();
                            row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            row["PC"] = "0.0";
                            dt1.Rows.Add(row);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")//换菜
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow row = dt1.NewRow();
                            row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            row["PC"] = "0.0";
                            dt1.Rows.Add(row);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")//加菜
                    {
                        DataRow row = dt1.NewRow();
                        row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        row["PC"] = "0.0";
                        dt1.Rows.Add(row);
                    }
                }

                // One receipt is printed for each count in ParamInfo.PRINTPAGE0.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                {
                    PrintCheckOutTag(dt1, Paras);
                }

                // Kitchen tags are printed once, after all receipt copies.
                PrintCookTag();


                // Returning OK lets the caller know the settlement went through.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception E)
            {
                // The exception is passed on to the caller after the finally block has run.
                throw E;
            }
            finally
            {
                // Runs on every exit: after the validation returns that happen before
                // BeginTransaction, after an exception, and on the normal path after
                // EndTransaction(true).
                SqlHelper.EndTransaction(false);
            }
        }
    }
}
