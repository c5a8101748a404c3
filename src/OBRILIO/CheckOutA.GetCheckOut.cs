/*
 * Settles a table's bill. It checks the entered amounts, then writes every ledger change the
 * payment needs inside one SqlHelper transaction block: waiter bonus, member points, stored-value
 * card deduction and card record, company credit, per-item prices, the TBCheckIn settlement row
 * and the table totals. The 33-slot parameter array built along the way carries every figure into
 * the final TBCheckIn update, and later steps reuse some of its values, so slots must be filled
 * before they are read. After the writes, it builds a receipt from the same form fields and the
 * consumption grid, prints it and the kitchen tags, and closes the form with OK.
 */
#region

using System;
using System.Data;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using Microsoft.Reporting.WinForms;
using ZXing;
using ZXing.OneD;

#endregion

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutA : BaseForm
    {
        /// <summary>
        /// The only message kind this method passes to ShowMessge; cast to int it gives 0.
        /// </summary>
        enum EnmMsgType { MSG_INFORMATION }
        #region CheckOut
        /// <summary>
        /// The type argument picks the payment path: "0" is plain cash, where change comes from
        /// txtPriceL and the settle type is written as "5". Any other value is written as the
        /// settle type itself, cash comes from txtJEDJ, and moling is stored as DJDisCount and
        /// printed as the rounding amount.
        /// </summary>
        private void GetCheckOut(string type, decimal moling)
        {
            string strSql = "";
            SQLiteParameter[] pars;
            DataTable tb;
            string strOrderID = "";
            try
            {
                DateTime today = DbHelperSQL.GetServerTime();
                // On the "0" path a negative txtPriceL means the cash entered is below what is
                // owed, so nothing is written and focus returns to the cash field with its text
                // selected.
                if (Convert.ToDecimal(txtPriceL.Text) < 0 && type == "0")
                {
                    ShowMessge((int)EnmMsgType.MSG_INFORMATION, "付款金额不足，不能结帐！");
                    txtPriceF.Focus();
                    txtPriceF.Select(0, txtPriceF.Text.Length);
                    return;
                }
                // A positive free discount (txtSy) needs a memo before checkout can go on. An
                // empty txtSy skips this check.
                if (txtSy.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(txtSy.Text) > 0)
                    {
                        if (txtMemo.Text.Trim() == "")
                        {
                            ShowMessge((int)EnmMsgType.MSG_INFORMATION, "请输入进行任意打折的备注信息！");
                            return;
                        }
                    }
                }

                // From here to EndTransaction(true), every database write is made between these
                // two SqlHelper calls. The validation returns above come before this point and
                // write nothing.
                SqlHelper.BeginTransaction();
                // Slots are filled out of index order as each branch decides them. Slot 13
                // (@MenberID) starts as "" and may be overwritten by the discount card, then the
                // points member, and finally the stored-value card holder, so the last branch that
                // applies decides it.
                SQLiteParameter[] par = new SQLiteParameter[33];

                par[0] = new SQLiteParameter("InputID", txtInputID.Text);
                par[1] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                par[2] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                par[3] = new SQLiteParameter("@Service", txtService.Text);
                // A service charge credits the waiter recorded on TBCheckIn. An empty StrUserID is
                // treated as "0", and "0" means no bonus row is written.
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    strSql = "select StrUserID from TBCheckIn where InputID='" + EscapeSqlText(txtInputID.Text) + "'";
                    string strUserID = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                    if (strUserID == "")
                    {
                        strUserID = "0";
                    }
                    if (strUserID != "0")
                    {
                        pars = new SQLiteParameter[3];
                        pars[0] = new SQLiteParameter("@UserID", strUserID);
                        pars[1] = new SQLiteParameter("@InputID", txtInputID.Text);
                        pars[2] = new SQLiteParameter("@Service", txtService.Text);
                        strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                    }
                }
                // The amount due is the larger of the consumption and the minimum charge, plus
                // service. For example, consumption 80, minimum 100 and service 10 give 110. Slot
                // 4 is read again later for the card and credit records, so it must be set before
                // those run.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    par[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text));
                }
                else
                {
                    par[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text));
                }
                par[5] = new SQLiteParameter("@CardDisCount", txtSale.Text);
                par[13] = new SQLiteParameter("@MenberID", "");
                par[8] = new SQLiteParameter("@PointCard", "");
                par[9] = new SQLiteParameter("@PointNum", "0");

                // Discount type and discount card are recorded only when a discount amount exists.
                // In this branch, points are earned only when btnFind.Tag holds a card. When the
                // discount is zero, the else branch below checks points unconditionally.
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    if (cmbDisCount.SelectedValue.ToString().Trim() == "0")
                    {
                        par[6] = new SQLiteParameter("@DisCountType", "");
                    }
                    else
                    {
                        par[6] = new SQLiteParameter("@DisCountType", cmbDisCount.SelectedValue.ToString());
                    }
                    // An empty btnFind.Tag means no card was looked up. In that case no discount
                    // card is stored and the points step below is skipped.
                    if (btnFind.Tag.ToString().Trim() == "")
                    {
                        par[7] = new SQLiteParameter("@DisCountCard", "");
                    }
                    else
                    {
                        // A txtDisCount.Tag of "" or "0" means the card gives no discount, so the
                        // card number is stored only when the tag holds some other value.
                        if (txtDisCount.Tag.ToString().Trim() == "" || txtDisCount.Tag.ToString().Trim() == "0")
                        {
                            par[7] = new SQLiteParameter("@DisCountCard", "");
                        }
                        else
                        {
                            par[7] = new SQLiteParameter("@DisCountCard", btnFind.Tag.ToString().Trim());
                            par[13] = new SQLiteParameter("@MenberID",txtName.Tag);
                        }
                        // txtPoint.Tag holds the points rate. Null, empty or "0" means no points
                        // are earned.
                        if (txtPoint.Tag == null || txtPoint.Tag.ToString().Trim() == "" || txtPoint.Tag.ToString().Trim() == "0")
                        {
                            par[8] = new SQLiteParameter("@PointCard", "");
                            par[9] = new SQLiteParameter("@PointNum", "0");
                        }
                        else
                        {
                            par[13] = new SQLiteParameter("@MenberID", txtName.Tag);
                            pars = new SQLiteParameter[3];
                            // The points base is the bill (txtPriceY) minus coupon and free
                            // discount. For example, 200 − 20 − 10 = 170, and at rate 0.5 that is
                            // 85 points added to the member and written to @PointNum.
                            pars[0] = new SQLiteParameter("@PointBase", Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)));
                            pars[1] = new SQLiteParameter("@PointRate", txtPoint.Tag.ToString().Trim());
                            pars[2] = new SQLiteParameter("@MenberID", txtName.Tag.ToString().Trim());
                            strSql = "UPDATE TBMenberInfo SET Point=Point+@PointBase * @PointRate,States='U' WHERE MenberID=@MenberID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                            par[8] = new SQLiteParameter("@PointCard", txtName.Tag.ToString().Trim());
                            par[9] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)) * Convert.ToDecimal(txtPoint.Tag.ToString()));
                        }
                    }
                }
                else
                {
                    par[6] = new SQLiteParameter("@DisCountType", "");
                    par[7] = new SQLiteParameter("@DisCountCard", "");
                    // Same points rule as the discounted branch, applied whenever there is no
                    // discount.
                    if (txtPoint.Tag == null || txtPoint.Tag.ToString().Trim() == "" || txtPoint.Tag.ToString().Trim() == "0")
                    {
                        par[8] = new SQLiteParameter("@PointCard", "");
                        par[9] = new SQLiteParameter("@PointNum", "0");
                    }
                    else
                    {
                        par[13] = new SQLiteParameter("@MenberID", txtName.Tag);
                        pars = new SQLiteParameter[3];
                        pars[0] = new SQLiteParameter("@PointBase", Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)));
                        pars[1] = new SQLiteParameter("@PointRate", txtPoint.Tag.ToString().Trim());
                        pars[2] = new SQLiteParameter("@MenberID", txtName.Tag.ToString().Trim());
                        strSql = "UPDATE TBMenberInfo SET Point=Point+@PointBase * @PointRate,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                        par[8] = new SQLiteParameter("@PointCard", txtName.Tag.ToString().Trim());
                        par[9] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)) * Convert.ToDecimal(txtPoint.Tag.ToString()));
                    }
                }
                par[10] = new SQLiteParameter("@SuiyiDisCount", txtSy.Text);
                // Only a non-cash settle type stores the rounding amount. The cash path stores
                // "0".
                if (type == "0")
                {
                    par[11] = new SQLiteParameter("@DJDisCount", "0");
                }
                else
                {
                    par[11] = new SQLiteParameter("@DJDisCount", moling);
                }
                par[12] = new SQLiteParameter("@ReceivedCard", txtCard.Text);
                // A zero card payment means no stored-value card was used. Any other amount
                // deducts from the member and writes a TBCardBusiness record.
                if (Convert.ToDecimal(txtCard.Text) == 0)
                {
                    par[14] = new SQLiteParameter("@CardID", "");
                }
                else
                {
                    par[13] = new SQLiteParameter("@MenberID", txtCard.Tag);
                    par[14] = new SQLiteParameter("@CardID", chkCard.Tag);
                    // rdoCC chooses which member balance pays: checked takes the amount from
                    // Amount, unchecked takes it from Point. The same choice sets the record's
                    // Flag and which of AmountMoney or AmountPoint carries the payment.
                    if(rdoCC.Checked)
                    {
                        pars = new SQLiteParameter[2];
                        pars[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                        pars[1] = new SQLiteParameter("@Amount", txtCard.Text);
                        strSql = "UPDATE TBMenberInfo SET Amount=Amount-@Amount,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                    }
                    else
                    {
                        pars = new SQLiteParameter[2];
                        pars[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                        pars[1] = new SQLiteParameter("@Point", txtCard.Text);
                        strSql = "UPDATE TBMenberInfo SET Point=Point-@Point,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                    }
                    pars = new SQLiteParameter[25];
                    // Finds this member's highest order number for this shop and the current
                    // month. It matches the first SHOP_ID.Length characters against the shop ID
                    // and the next six against yyyyMM.
                    strSql = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + EscapeSqlText(txtCard.Tag.ToString()) + "' AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")='" + EscapeSqlText(ParamInfo.SHOP_ID) + "' AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + today.ToString("yyyyMM") + "'";
                    strOrderID = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                    if (strOrderID.Trim() == "")
                    {
                        strOrderID = ParamInfo.SHOP_ID + today.ToString("yyyyMM") + "0001";//订单号
                    }
                    else
                    {
                        // The last four characters are the running number. If the highest is
                        // ...0041, the new ID ends in 0042. The first order of a month gets 0001
                        // instead.
                        strOrderID = ParamInfo.SHOP_ID + today.ToString("yyyyMM") + Convert.ToInt32(Convert.ToInt32(strOrderID.Substring(strOrderID.Length - 4)) + 1).ToString("0000");//订单号
                    }
                    pars[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                    pars[1] = new SQLiteParameter("@OrderID", strOrderID);
                    pars[2] = new SQLiteParameter("@CardID", chkCard.Tag);
                    pars[3] = new SQLiteParameter("@ShopName", ParamInfo.SHOP_NM);
                    if (rdoCC.Checked)
                    {
                        pars[4] = new SQLiteParameter("@Flag", "3");
                    }
                    else
                    {
                        pars[4] = new SQLiteParameter("@Flag", "5");
                    }
                    pars[5] = new SQLiteParameter("@AmountInOut", "0");
                    pars[6] = new SQLiteParameter("@AmountService", "0");
                    pars[7] = new SQLiteParameter("@InputID", txtInputID.Text.Trim());
                    // The record's consumption amount is the amount due computed into slot 4
                    // above.
                    pars[8] = new SQLiteParameter("@AmountConsum", par[4].Value);
                    if (rdoCC.Checked)
                    {
                        pars[9] = new SQLiteParameter("@AmountMoney", txtCard.Text);
                        pars[10] = new SQLiteParameter("@AmountPoint", "0");
                    }
                    else
                    {
                        pars[9] = new SQLiteParameter("@AmountMoney", "0");
                        pars[10] = new SQLiteParameter("@AmountPoint", txtCard.Text);
                    }
                    pars[11] = new SQLiteParameter("@GoodsID", "");
                    pars[12] = new SQLiteParameter("@GoodsNum", "0");
                    pars[13] = new SQLiteParameter("@MinusPoint", "0");
                    pars[14] = new SQLiteParameter("@MenberIDMobile", "");
                    pars[15] = new SQLiteParameter("@CardIDMobile", "");
                    pars[16] = new SQLiteParameter("@AmountMobile", "0");
                    // This read runs after the deduction above, so the balances stored on the
                    // record are the ones left after this payment. A missing member row stores 0
                    // for both.
                    strSql = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + EscapeSqlText(txtCard.Tag.ToString()) + "'";
                    tb = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    if (tb.Rows.Count == 0)
                    {
                        pars[17] = new SQLiteParameter("@AmountBalance", "0");
                        pars[18] = new SQLiteParameter("@PointBalance", "0");
                    }
                    else
                    {
                        pars[17] = new SQLiteParameter("@AmountBalance", tb.Rows[0]["Amount"].ToString());
                        pars[18] = new SQLiteParameter("@PointBalance", tb.Rows[0]["Point"].ToString());
                    }
                    pars[19] = new SQLiteParameter("@NewCardID", "");
                    pars[20] = new SQLiteParameter("@InDate", today.ToString("yyyy-MM-dd HH:mm:ss"));
                    pars[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    pars[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                    pars[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                    pars[24] = new SQLiteParameter("@DownDate", today.ToString("yyyyMMddHHmmss"));
                    strSql = "INSERT INTO TBCardBusiness ";
                    strSql = strSql + "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                    strSql = strSql + "VALUES";
                    strSql = strSql + "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                }
                par[15] = new SQLiteParameter("@ReceivedTicket", txtCoupon.Text);
                par[16] = new SQLiteParameter("@ReceivedIC", txtBank.Text);
                par[17] = new SQLiteParameter("@ICCardNO", txtBank.Tag.ToString().Trim());
                par[18] = new SQLiteParameter("@ReceivedCredit", txtGua.Text);
                par[19] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());
                // A non-empty txtGua.Tag holds the company charged on account. The credit list
                // entry and the company totals are written only then.
                if (txtGua.Tag.ToString().Trim() != "")
                {
                    // Numbering works the same way as the card records: highest order number for
                    // this company, shop and month, plus one, or 0001 when there is none yet.
                    strSql = "SELECT MAX(OrderID) OrderID FROM TBCreditList WHERE CompanyID='" + EscapeSqlText(txtGua.Tag.ToString()) + "' AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")='" + EscapeSqlText(ParamInfo.SHOP_ID) + "' AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + today.ToString("yyyyMM") + "'";
                    strOrderID = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                    if (strOrderID.Trim() == "")
                    {
                        strOrderID = ParamInfo.SHOP_ID + today.ToString("yyyyMM") + "0001";//订单号
                    }
                    else
                    {
                        strOrderID = ParamInfo.SHOP_ID + today.ToString("yyyyMM") + Convert.ToInt32(Convert.ToInt32(strOrderID.Substring(strOrderID.Length - 4)) + 1).ToString("0000");//订单号
                    }
                    pars = new SQLiteParameter[11];
                    pars[0] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());
                    pars[1] = new SQLiteParameter("@OrderID", strOrderID);
                    pars[2] = new SQLiteParameter("@InputID", txtInputID.Text.Trim());
                    pars[3] = new SQLiteParameter("@Amount", par[4].Value);
                    pars[4] = new SQLiteParameter("@CreditAmount", txtGua.Text);
                    // The new balance is the company's balance held in chkGua.Tag plus this
                    // charge. For example, 500 + 120 = 620. The same sum is written as the
                    // company's CreditAmount below, while its Amount is increased by the amount
                    // due.
                    pars[5] = new SQLiteParameter("@BalanceAmount", Convert.ToDecimal(chkGua.Tag) + Convert.ToDecimal(txtGua.Text));
                    pars[6] = new SQLiteParameter("@InDate", today.ToString("yyyy-MM-dd HH:mm:ss"));
                    pars[7] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    pars[8] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                    pars[9] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                    pars[10] = new SQLiteParameter("@DownDate", today.ToString("yyyyMMddHHmmss"));
                    strSql = "INSERT INTO TBCreditList (CompanyID,OrderID,InputID,Amount,CreditAmount,BalanceAmount,InDate,InUser,UserName0,UserName1,DownDate)VALUES(@CompanyID,@OrderID,@InputID,@Amount,@CreditAmount,@BalanceAmount,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                    pars = new SQLiteParameter[3];
                    pars[0] = new SQLiteParameter("@Amount", par[4].Value);
                    pars[1] = new SQLiteParameter("@CreditAmount", Convert.ToDecimal(Convert.ToDecimal(chkGua.Tag) + Convert.ToDecimal(txtGua.Text)));
                    pars[2] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());
                    strSql = "UPDATE TBCreditCompany SET Amount=Amount+@Amount,CreditAmount=@CreditAmount WHERE CompanyID=@CompanyID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                }
                par[20] = new SQLiteParameter("@IsSettle", "2");
                if (type == "0")
                {
                    par[21] = new SQLiteParameter("@SettleType", "5");
                    // Cash received on the "0" path is the deposit plus cash given minus change.
                    // For example, deposit 50 with 300 given and 20 change gives 330. On the other
                    // path it is the deposit plus txtJEDJ.
                    par[22] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(txtDeposit.Text) + (Convert.ToDecimal(txtPriceF.Text) - Convert.ToDecimal(txtPriceL.Text)));
                }
                else
                {
                    par[21] = new SQLiteParameter("@SettleType", type);
                    par[22] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(txtDeposit.Text) + Convert.ToDecimal(txtJEDJ.Text));
                }
                // A cash figure that converts to a negative integer is stored as 0.
                if (Convert.ToInt32(par[22].Value) < 0)
                {
                    par[22].Value = 0;
                }
                decimal SumPricePrime = 0;
                decimal SumCost = 0;
                // One pass over the consumption grid sums cost (CPrice × Counts) and list price
                // (MPrice × Counts), and writes each row's ZPrice back as SPrice for its InputID
                // and OrderNo. For example, CPrice 5, MPrice 12 and Counts 3 add 15 to cost and 36
                // to list price.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    SumCost = SumCost + Convert.ToDecimal(gvConsum.Rows[i].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    SumPricePrime = SumPricePrime + Convert.ToDecimal(gvConsum.Rows[i].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    pars = new SQLiteParameter[3];
                    pars[0] = new SQLiteParameter("@SPrice", gvConsum.Rows[i].Cells["ZPrice"].Value);
                    pars[1] = new SQLiteParameter("@InputID", gvConsum.Rows[i].Cells["InputID"].Value);
                    pars[2] = new SQLiteParameter("@OrderNo", gvConsum.Rows[i].Cells["OrderNo"].Value);
                    strSql = "UPDATE TBConsumList SET SPrice=@SPrice WHERE InputID=@InputID AND  OrderNo=@OrderNo";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars);
                }
                par[23] = new SQLiteParameter("@SumCost", SumCost);
                par[24] = new SQLiteParameter("@MPrice", SumPricePrime);//原价
                par[25] = new SQLiteParameter("@Memos", txtMemo.Text);
                par[26] = new SQLiteParameter("@EndTime", today.ToString("yyyy-MM-dd HH:mm:ss"));
                // The earliest shift start, stored as HHmm text, decides the business day. For
                // example, with a first start of 0600, a checkout at 0230 compares 230 < 600 and
                // is booked to the previous day. With no shifts, today is used.
                strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                string strTime = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                if (strTime.Trim() == "")
                {
                    par[27] = new SQLiteParameter("@EndWorkTime", today.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(today.ToString("HHmm")) < Convert.ToInt32(strTime))
                    {
                        par[27] = new SQLiteParameter("@EndWorkTime", today.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        par[27] = new SQLiteParameter("@EndWorkTime", today.ToString("yyyyMMdd"));
                    }
                }
                par[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                par[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                par[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                // Shifts are read in start-time order to find the one containing the current time.
                // No shifts gives "1", and a single shift is always used.
                strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                tb = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                if (tb.Rows.Count == 0)
                {
                    par[31] = new SQLiteParameter("@EndOrderID", "1");
                }
                else if (tb.Rows.Count == 1)
                {
                    par[31] = new SQLiteParameter("@EndOrderID", tb.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int i = 0; i < tb.Rows.Count; i++)
                    {
                        if (i == tb.Rows.Count - 1)
                        {
                            // The last shift runs from its start until the first shift's start on
                            // the next day. So with starts 0600, 1400 and 2200, both 23:00 and
                            // 03:00 select the 2200 shift. The second test covers times before
                            // today's first start.
                            if ((Convert.ToDateTime(today.ToString("yyyy-MM-dd ") + tb.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + tb.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= today
                                && today < Convert.ToDateTime(today.AddDays(1).ToString("yyyy-MM-dd ") + tb.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + tb.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                || today < Convert.ToDateTime(today.ToString("yyyy-MM-dd ") + tb.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + tb.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                par[31] = new SQLiteParameter("@EndOrderID", tb.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            // Each earlier shift runs from its start up to the next shift's start
                            // on the same day. For example, 10:00 falls in the 0600 shift when the
                            // next shift starts at 1400.
                            if (Convert.ToDateTime(today.ToString("yyyy-MM-dd ") + tb.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + tb.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= today
                                && today < Convert.ToDateTime(today.ToString("yyyy-MM-dd ") + tb.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + tb.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                par[31] = new SQLiteParameter("@EndOrderID", tb.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                }
                // An empty invoice field is stored as "0".
                if (txtInvoice.Text.Trim() == "")
                {
                    par[32] = new SQLiteParameter("Invoice", "0");
                }
                else
                {
                    par[32] = new SQLiteParameter("Invoice", txtInvoice.Text);
                }
                // The settlement row is written with all 33 collected parameters, so every slot
                // must have been assigned on the path taken.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), par); //更新CheckIn

                // The table accumulates the consumption amount and has the cash figure from slot
                // 22 subtracted from its deposit.
                pars = new SQLiteParameter[3];
                pars[0] = new SQLiteParameter("@Amount", txtPrice.Text);
                pars[1] = new SQLiteParameter("@Deposit", par[22].Value);
                pars[2] = new SQLiteParameter("@TableID", txtTable.Text);
                strSql = "UPDATE TBTableList SET Amount=Amount+@Amount, Deposit=Deposit-@Deposit WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, pars); //面台信息
                // The database steps end here, before the receipt is built, so the printing that
                // follows runs after all writes.
                SqlHelper.EndTransaction(true);
                ReportParameter[] parameters = new ReportParameter[7];
                parameters[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());

                // PRINTNUMTYPE "0" prints the table number. Otherwise the receipt shows characters
                // 9–12 of the bill number, so that form needs an InputID of at least 12
                // characters.
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    parameters[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    parameters[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }

                parameters[2] = new ReportParameter("PriceA", "");
                string InType = "";
                // YfTotal starts at the bill total and has each non-cash payment subtracted below.
                // For example, 200 with card 50 and coupon 20 leaves 130 to pay.
                decimal YfTotal = Convert.ToDecimal(txtPriceY.Text);

                // The payment summary is one string with \r\n between lines. A line is added only
                // for amounts that apply, and the last line has no break.
                InType = InType + "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum charge is printed only when consumption fell below it, matching the
                // amount-due rule above.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text))) { InType = InType + "最低 消 费：" + txtMin.Text + "\r\n"; }
                if (Convert.ToDecimal(txtDeposit.Text) > 0) 
                { 
                    InType = InType + "押金 金 额：" + txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0) { InType = InType + "服  务  费：" + txtService.Text + "\r\n"; }
                // The discount label depends on the selected scheme: "0" prints as a member card
                // discount. Otherwise it prints as a scheme discount, or as scheme plus card when
                // txtName.Tag holds a member.
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    if (cmbDisCount.SelectedValue.ToString() == "0")
                    {
                        InType = InType + "会员卡打折：" + txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (txtName.Tag.ToString().Trim() == "")
                        {
                            InType = InType + "方案 打 折：" + txtSale.Text + "\r\n";
                        }
                        else
                        {
                            InType = InType + "打折方案/会员卡打折：" + txtSale.Text + "\r\n";
                        }
                    }
                }
                if (Convert.ToDecimal(txtCard.Text) > 0) { InType = InType + "存储卡支付：" + txtCard.Text + "\r\n"; YfTotal = YfTotal - Convert.ToDecimal(txtCard.Text); }
                if (Convert.ToDecimal(txtCoupon.Text) > 0) { InType = InType + "代金卷卡支付：" + txtCoupon.Text + "\r\n"; YfTotal = YfTotal - Convert.ToDecimal(txtCoupon.Text); }
                if (Convert.ToDecimal(txtBank.Text) > 0) { InType = InType + "银行卡支付：" + txtBank.Text + "\r\n"; YfTotal = YfTotal - Convert.ToDecimal(txtBank.Text); }
                if (Convert.ToDecimal(txtGua.Text) > 0) { InType = InType + "单位 挂 账：" + txtGua.Text + "\r\n"; YfTotal = YfTotal - Convert.ToDecimal(txtGua.Text); }
                if (Convert.ToDecimal(txtSy.Text) > 0) { InType = InType + "任意 打 折：" + txtSy.Text + "\r\n"; YfTotal = YfTotal - Convert.ToDecimal(txtSy.Text); }
                // The cash path prints amount due, cash received and change, all to one decimal.
                // The other path prints the rounding amount and shows txtJEDJ as both due and
                // received, with zero change.
                if (type == "0")
                {
                    InType = InType + "应付 金 额：" + YfTotal.ToString("0.0") + "\r\n";
                    InType = InType + "实收 现 金：" + Convert.ToDecimal(txtPriceF.Text).ToString("0.0") + "\r\n";
                    InType = InType + "找零 金 额：" + Convert.ToDecimal(txtPriceL.Text).ToString("0.0");
                }
                else
                {
                    InType = InType + "抹零 金 额：" + moling.ToString("0.0") + "\r\n";
                    InType = InType + "应付 金 额：" + Convert.ToDecimal(txtJEDJ.Text).ToString("0.0") + "\r\n";
                    InType = InType + "实收 现 金：" + Convert.ToDecimal(txtJEDJ.Text).ToString("0.0") + "\r\n";
                    InType = InType + "找零 金 额：0.0" ;
                }
                parameters[3] = new ReportParameter("InType", InType);
                parameters[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                parameters[5] = new ReportParameter("InTime", "收银时间：" + today.ToString());
                parameters[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                // Receipt lines come from the grid by BuyFlag. Flags "1" and "5" print SPrice ×
                // Counts with a line total, for example 18×2 and 36.0. Flag "3" always prints at
                // 0.0 with a suffix. Flags "2" and "4" print at 0.0 only when PRINTBACK is "0".
                // Any other flag prints nothing.
                DsReport.CheckOutDataTable tb1 = new DsReport.CheckOutDataTable();
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow tr = tb1.NewRow();
                        tr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        tr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        tr["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        tb1.Rows.Add(tr);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow tr = tb1.NewRow();
                            tr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            tr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            tr["PC"] = "0.0";
                            tb1.Rows.Add(tr);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow tr = tb1.NewRow();
                            tr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            tr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            tr["PC"] = "0.0";
                            tb1.Rows.Add(tr);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow tr = tb1.NewRow();
                        tr["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        tr["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        tr["PC"] = "0.0"; 
                        tb1.Rows.Add(tr);
                    }
                }
                // PRINTPAGE0 sets how many copies of the receipt are printed. The kitchen tags are
                // then printed once, and the form closes with OK.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                {
                    PrintCheckOutTag(tb1, parameters);
                }
                PrintCookTag();
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on every exit from the try block, including the validation returns and
                // after EndTransaction(true) on success.
                SqlHelper.EndTransaction(false);
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal in the
        /// concatenated queries above. Null becomes an empty string.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion
    }
}
