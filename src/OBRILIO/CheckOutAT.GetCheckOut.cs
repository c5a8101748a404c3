/*
 * Settles a table's bill and prints its receipt. GetCheckOut first checks the payment inputs and
 * returns early if they fail. It then makes a series of database writes between
 * SqlHelper.BeginTransaction and EndTransaction(true): the waiter bonus, member points and
 * stored-value deductions, card-business and credit-list records, settled item prices, the
 * TBCheckIn row and the table totals. Over the method it fills a 33-slot parameter array piece by
 * piece, then passes the whole array to the TBCheckIn update. After the writes it builds receipt
 * text from the same form fields and prints it, along with the kitchen tag. EscapeSqlText doubles
 * quotes for values pasted into query text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

using Microsoft.Reporting.WinForms;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutAT : BaseForm
    {
        #region 结帐==========双击-或打折抹零结帐

        /// <summary>
        /// type "0" is the ordinary settlement, where txtPriceF is the cash handed over and
        /// txtPriceL is the change. Any other type is stored as the settle type, uses txtJEDJ as
        /// the cash amount, and records moling as DJDisCount and on the receipt. Exceptions
        /// propagate to the caller, and the finally block runs on every exit.
        /// </summary>
        private void GetCheckOut(string type, decimal moling)
        {
            // These locals are reused by every query below. DJBH holds the generated OrderID for
            // the card-business insert first, and later for the credit-list insert.
            string strSql = "";
            SQLiteParameter[] paras;
            DataTable dtTables;
            string DJBH = "";
            try
            {
                // One server timestamp feeds every date in this method: record times, the yyyyMM
                // part of generated order numbers, and the business-day and shift choice. All of
                // them therefore agree even if the check-out runs across a minute or midnight.
                DateTime dateTime = d.GetServerTime();

                // A negative change amount means the cash entered is less than what is due. This
                // is checked only for type "0", since other types take their cash from txtJEDJ.
                // The txt field tracks the highlighted input: the old box is reset to white before
                // txtPriceF becomes the yellow one.
                if (Convert.ToDecimal(txtPriceL.Text) < 0 && type == "0")
                {
                    ShowMessge(1, "付款金额不足，不能结帐！");
                    txtPriceF.Focus();
                    txtPriceF.Select(0, txtPriceF.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtPriceF;
                    txt.BackColor = Color.LightYellow;
                    return;
                }

                // Any positive free discount (txtSy) needs a memo. Both checks run before
                // BeginTransaction, so returning here leaves nothing written and the form stays
                // open.
                if (txtSy.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(txtSy.Text) > 0)
                    {
                        if (txtMemo.Text.Trim() == "")
                        {
                            ShowMessge(1, "请输入进行任意打折的备注信息！");
                            return;
                        }
                    }
                }

                // Every write from here to EndTransaction(true) belongs to one settlement. The
                // validation returns above must stay before this call.
                SqlHelper.BeginTransaction();

                // Slot indexes match the parameters of GetUpdateTBCheckInQuery, not the order of
                // assignment. For example, slot 13 (MenberID) gets a default here and may be
                // overwritten up to four times below, and the last write wins.
                SQLiteParameter[] paraList = new SQLiteParameter[33];

                paraList[0] = new SQLiteParameter("InputID", txtInputID.Text);
                paraList[1] = new SQLiteParameter("@ConsumPrice", txtPrice.Text);
                paraList[2] = new SQLiteParameter("@BaseConsume", txtMin.Text);
                paraList[3] = new SQLiteParameter("@Service", txtService.Text);

                // A service fee earns a TBWaiterBonus row for the user stored on the check-in. An
                // empty or "0" StrUserID means no waiter was assigned, and no bonus row is
                // written.
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    strSql = "select StrUserID from TBCheckIn where InputID='" + EscapeSqlText(txtInputID.Text) + "'";

                    string strUserID = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();

                    if (strUserID == "")
                        strUserID = "0";

                    if (strUserID != "0")
                    {

                        paras = new SQLiteParameter[3];

                        paras[0] = new SQLiteParameter("@UserID", strUserID);
                        paras[1] = new SQLiteParameter("@InputID", txtInputID.Text);
                        paras[2] = new SQLiteParameter("@Service", txtService.Text);

                        strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);
                    }
                }

                // SumShould is the greater of the consumption and the minimum charge, plus the
                // service fee. Example: price 80, minimum 100, service 10 gives 110, and price 150
                // with the same minimum and service gives 160. Later writes reuse this value as
                // paraList[4].Value.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    paraList[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtPrice.Text) +
                                                    Convert.ToDecimal(txtService.Text));
                }
                else
                {
                    paraList[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(txtMin.Text) +
                                                    Convert.ToDecimal(txtService.Text));

                }

                // MenberID, PointCard and PointNum get empty defaults first, so they still have
                // values when no discount card or point rate applies.
                paraList[5] = new SQLiteParameter("@CardDisCount", txtSale.Text);
                paraList[13] = new SQLiteParameter("@MenberID", "");

                paraList[8] = new SQLiteParameter("@PointCard", "");
                paraList[9] = new SQLiteParameter("@PointNum", "0");

                // With a discount, a discount type of "0" is stored as empty. The discount card is
                // recorded only when btnFind.Tag holds a card and txtDisCount.Tag is neither empty
                // nor "0", and in that case the member is taken from txtName.Tag.
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    if (lbUser.Tag.ToString().Trim() == "0")
                    {
                        paraList[6] = new SQLiteParameter("@DisCountType", "");
                    }
                    else
                    {
                        paraList[6] = new SQLiteParameter("@DisCountType", lbUser.Tag.ToString());
                    }

                    if (btnFind.Tag.ToString().Trim() == "")
                    {
                        paraList[7] = new SQLiteParameter("@DisCountCard", "");
                    }
                    else
                    {
                        if (txtDisCount.Tag.ToString().Trim() == "" || txtDisCount.Tag.ToString().Trim() == "0")
                        {
                            paraList[7] = new SQLiteParameter("@DisCountCard", "");
                        }
                        else
                        {
                            paraList[7] = new SQLiteParameter("@DisCountCard", btnFind.Tag.ToString().Trim());
                            paraList[13] = new SQLiteParameter("@MenberID", txtName.Tag);
                        }

                        // Inside the discount branch, points are earned only when a card was found
                        // (btnFind.Tag is not empty) and txtPoint.Tag holds a nonzero rate.
                        if (txtPoint.Tag == null || txtPoint.Tag.ToString().Trim() == "" || txtPoint.Tag.ToString().Trim() == "0")
                        {
                            paraList[8] = new SQLiteParameter("@PointCard", "");
                            paraList[9] = new SQLiteParameter("@PointNum", "0");
                        }
                        else
                        {
                            paraList[13] = new SQLiteParameter("@MenberID", txtName.Tag);

                            paras = new SQLiteParameter[3];

                            // Points earned are (paid total txtPriceY − coupon − free discount) ×
                            // rate. Example: 200 − 20 − 10 = 170, and at rate 0.5 the member gets
                            // 85 points. The member row is also marked States='U'.
                            paras[0] = new SQLiteParameter("@Point", Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)));
                            paras[1] = new SQLiteParameter("@Rate", txtPoint.Tag.ToString().Trim());
                            paras[2] = new SQLiteParameter("@MenberID", txtName.Tag.ToString().Trim());

                            strSql = "UPDATE TBMenberInfo SET Point=Point+@Point * @Rate,States='U' WHERE MenberID=@MenberID";

                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);

                            paraList[8] = new SQLiteParameter("@PointCard", txtName.Tag.ToString().Trim());
                            // PointNum repeats the same product that was added to TBMenberInfo, so
                            // the check-in row records exactly the points granted.
                            paraList[9] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(txtPriceY.Text)
                                                                           - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text))
                                                                           * Convert.ToDecimal(txtPoint.Tag.ToString()));
                        }
                    }
                }
                else
                {
                    // Without a discount, the type and card are blank. Points still follow the
                    // txtPoint.Tag rate, and here they do not depend on btnFind.Tag.
                    paraList[6] = new SQLiteParameter("@DisCountType", "");
                    paraList[7] = new SQLiteParameter("@DisCountCard", "");

                    if (txtPoint.Tag == null || txtPoint.Tag.ToString().Trim() == "" || txtPoint.Tag.ToString().Trim() == "0")
                    {
                        paraList[8] = new SQLiteParameter("@PointCard", "");
                        paraList[9] = new SQLiteParameter("@PointNum", "0");
                    }
                    else
                    {
                        paraList[13] = new SQLiteParameter("@MenberID", txtName.Tag);

                        paras = new SQLiteParameter[3];

                        paras[0] = new SQLiteParameter("@Point", Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text)));
                        paras[1] = new SQLiteParameter("@Rate", txtPoint.Tag.ToString().Trim());
                        paras[2] = new SQLiteParameter("@MenberID", txtName.Tag.ToString().Trim());

                        strSql = "UPDATE TBMenberInfo SET Point=Point+@Point * @Rate,States='U' WHERE MenberID=@MenberID";

                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);

                        paraList[8] = new SQLiteParameter("@PointCard", txtName.Tag.ToString().Trim());
                        paraList[9] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtSy.Text))
                                                                        * Convert.ToDecimal(txtPoint.Tag.ToString()));

                    }
                }

                // DJDisCount is 0 for an ordinary settlement and carries moling for any other
                // type.
                paraList[10] = new SQLiteParameter("@SuiyiDisCount", txtSy.Text);

                if (type == "0")
                {
                    paraList[11] = new SQLiteParameter("@DJDisCount", "0");
                }
                else
                {
                    paraList[11] = new SQLiteParameter("@DJDisCount", moling);
                }

                paraList[12] = new SQLiteParameter("@ReceivedCard", txtCard.Text);

                // txtCard.Text is the amount paid from a member's stored-value card. At zero no
                // card is recorded. Otherwise txtCard.Tag becomes the member for the check-in,
                // replacing any member set by the discount or points branches above.
                if (Convert.ToDecimal(txtCard.Text) == 0)
                {
                    paraList[14] = new SQLiteParameter("@CardID", "");
                }
                else
                {
                    paraList[13] = new SQLiteParameter("@MenberID", txtCard.Tag);
                    paraList[14] = new SQLiteParameter("@CardID", chkCard.Tag);

                    // rdoCC decides what the payment comes from. When checked, the amount is taken
                    // off the member's money balance; otherwise the same number is taken off their
                    // points.
                    if (rdoCC.Checked)
                    {
                        paras = new SQLiteParameter[2];

                        paras[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                        paras[1] = new SQLiteParameter("@Amount", txtCard.Text);

                        strSql = "UPDATE TBMenberInfo SET Amount=Amount-@Amount,States='U' WHERE MenberID=@MenberID";

                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);
                    }
                    else
                    {
                        paras = new SQLiteParameter[2];

                        paras[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                        paras[1] = new SQLiteParameter("@Point", txtCard.Text);

                        strSql = "UPDATE TBMenberInfo SET Point=Point-@Point,States='U' WHERE MenberID=@MenberID";

                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);
                    }

                    paras = new SQLiteParameter[25];

                    // Card-business order numbers are SHOP_ID + yyyyMM + a 4-digit sequence,
                    // counted per member and per month. The two SUBSTR tests keep only this shop's
                    // numbers from the current month. The query text is built by concatenation,
                    // with the member id passed through EscapeSqlText.
                    strSql = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + EscapeSqlText(txtCard.Tag.ToString())
                            + "' AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")='" + ParamInfo.SHOP_ID
                            + "' AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1)
                            + ",6)='" + dateTime.ToString("yyyyMM") + "'";

                    DJBH = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();

                    // With no order this month the sequence starts at 0001. Otherwise the last
                    // four characters of the maximum are incremented: …0007 becomes …0008, and
                    // 9999 + 1 formats as the five digits 10000.
                    if (DJBH.Trim() == "")
                    {
                        DJBH = ParamInfo.SHOP_ID + dateTime.ToString("yyyyMM") + "0001";
                    }
                    else
                    {
                        DJBH = ParamInfo.SHOP_ID + dateTime.ToString("yyyyMM")
                              + Convert.ToInt32(Convert.ToInt32(DJBH.Substring(DJBH.Length - 4)) + 1).ToString("0000");
                    }

                    paras[0] = new SQLiteParameter("@MenberID", txtCard.Tag.ToString());
                    paras[1] = new SQLiteParameter("@OrderID", DJBH);
                    paras[2] = new SQLiteParameter("@CardID", chkCard.Tag);
                    paras[3] = new SQLiteParameter("@ShopName", ParamInfo.SHOP_NM);

                    // Flag "3" marks a money payment and "5" a points payment. The AmountMoney and
                    // AmountPoint columns below split the amount the same way.
                    if (rdoCC.Checked)
                    {
                        paras[4] = new SQLiteParameter("@Flag", "3");
                    }
                    else
                    {
                        paras[4] = new SQLiteParameter("@Flag", "5");
                    }

                    paras[5] = new SQLiteParameter("@AmountInOut", "0");
                    paras[6] = new SQLiteParameter("@AmountService", "0");
                    paras[7] = new SQLiteParameter("@InputID", txtInputID.Text.Trim());
                    // AmountConsum is the full amount due (SumShould), not just the part paid by
                    // card.
                    paras[8] = new SQLiteParameter("@AmountConsum", paraList[4].Value);

                    if (rdoCC.Checked)
                    {
                        paras[9] = new SQLiteParameter("@AmountMoney", txtCard.Text);
                        paras[10] = new SQLiteParameter("@AmountPoint", "0");
                    }
                    else
                    {
                        paras[9] = new SQLiteParameter("@AmountMoney", "0");
                        paras[10] = new SQLiteParameter("@AmountPoint", txtCard.Text);
                    }

                    paras[11] = new SQLiteParameter("@GoodsID", "");
                    paras[12] = new SQLiteParameter("@GoodsNum", "0");
                    paras[13] = new SQLiteParameter("@MinusPoint", "0");
                    paras[14] = new SQLiteParameter("@MenberIDMobile", "");
                    paras[15] = new SQLiteParameter("@CardIDMobile", "");
                    paras[16] = new SQLiteParameter("@AmountMobile", "0");

                    // The balances are read after the deduction above, so the record stores the
                    // member's balance after this payment. A missing member records zeros.
                    strSql = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='"
                                + EscapeSqlText(txtCard.Tag.ToString()) + "'";

                    dtTables = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    if (dtTables.Rows.Count == 0)
                    {
                        paras[17] = new SQLiteParameter("@AmountBalance", "0");
                        paras[18] = new SQLiteParameter("@PointBalance", "0");
                    }
                    else
                    {
                        paras[17] = new SQLiteParameter("@AmountBalance", dtTables.Rows[0]["Amount"].ToString());
                        paras[18] = new SQLiteParameter("@PointBalance", dtTables.Rows[0]["Point"].ToString());
                    }

                    paras[19] = new SQLiteParameter("@NewCardID", "");
                    // The same moment is stored in two formats: InDate as a readable date-time and
                    // DownDate as compact yyyyMMddHHmmss digits.
                    paras[20] = new SQLiteParameter("@InDate", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    paras[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    paras[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                    paras[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                    paras[24] = new SQLiteParameter("@DownDate", dateTime.ToString("yyyyMMddHHmmss"));

                    strSql = "INSERT INTO TBCardBusiness ";
                    strSql += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                    strSql += "VALUES";
                    strSql += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);
                }

                // txtBank.Tag and txtGua.Tag have ToString called on them directly, so both must
                // be non-null for every settlement. An empty txtGua.Tag means there is no
                // on-account company.
                paraList[15] = new SQLiteParameter("@ReceivedTicket", txtCoupon.Text);
                paraList[16] = new SQLiteParameter("@ReceivedIC", txtBank.Text);
                paraList[17] = new SQLiteParameter("@ICCardNO", txtBank.Tag.ToString().Trim());
                paraList[18] = new SQLiteParameter("@ReceivedCredit", txtGua.Text);
                paraList[19] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());

                if (txtGua.Tag.ToString().Trim() != "")
                {
                    // Credit-list order numbers use the same SHOP_ID + yyyyMM + sequence scheme,
                    // counted per company instead of per member.
                    strSql = "SELECT MAX(OrderID) OrderID FROM TBCreditList WHERE CompanyID='" + EscapeSqlText(txtGua.Tag.ToString())
                            + "' AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")='" + ParamInfo.SHOP_ID
                            + "' AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1)
                            + ",6)='" + dateTime.ToString("yyyyMM") + "'";

                    DJBH = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();

                    if (DJBH.Trim() == "")
                    {
                        DJBH = ParamInfo.SHOP_ID + dateTime.ToString("yyyyMM") + "0001";
                    }
                    else
                    {
                        DJBH = ParamInfo.SHOP_ID + dateTime.ToString("yyyyMM")
                              + Convert.ToInt32(Convert.ToInt32(DJBH.Substring(DJBH.Length - 4)) + 1).ToString("0000");
                    }

                    paras = new SQLiteParameter[11];

                    paras[0] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());
                    paras[1] = new SQLiteParameter("@OrderID", DJBH);
                    paras[2] = new SQLiteParameter("@InputID", txtInputID.Text.Trim());
                    paras[3] = new SQLiteParameter("@Amount", paraList[4].Value);
                    paras[4] = new SQLiteParameter("@CreditAmount", txtGua.Text);
                    // BalanceAmount is the company's prior credit in chkGua.Tag plus this charge.
                    // Example: 500 + 120 = 620. The company row below is then set to the same 620,
                    // while its Amount grows by the full SumShould.
                    paras[5] = new SQLiteParameter("@BalanceAmount", Convert.ToDecimal(chkGua.Tag) + Convert.ToDecimal(txtGua.Text));
                    paras[6] = new SQLiteParameter("@InDate", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    paras[7] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    paras[8] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                    paras[9] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                    paras[10] = new SQLiteParameter("@DownDate", dateTime.ToString("yyyyMMddHHmmss"));

                    strSql = "INSERT INTO TBCreditList (CompanyID,OrderID,InputID,Amount,CreditAmount,BalanceAmount,InDate,InUser,UserName0,UserName1,DownDate)VALUES(@CompanyID,@OrderID,@InputID,@Amount,@CreditAmount,@BalanceAmount,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);

                    paras = new SQLiteParameter[3];

                    paras[0] = new SQLiteParameter("@Amount", paraList[4].Value);
                    paras[1] = new SQLiteParameter("@CreditAmount", Convert.ToDecimal(Convert.ToDecimal(chkGua.Tag) + Convert.ToDecimal(txtGua.Text)));
                    paras[2] = new SQLiteParameter("@CompanyID", txtGua.Tag.ToString().Trim());

                    strSql = "UPDATE TBCreditCompany SET Amount=Amount+@Amount,CreditAmount=@CreditAmount WHERE CompanyID=@CompanyID";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);
                }

                // Every check-out through this method stores IsSettle "2". Type "0" is stored as
                // SettleType "5", and other types are stored unchanged.
                paraList[20] = new SQLiteParameter("@IsSettle", "2");

                if (type == "0")
                {
                    paraList[21] = new SQLiteParameter("@SettleType", "5");
                    // Cash kept is the deposit plus (cash handed over − change). Example: deposit
                    // 0, paid 200, change 15 gives 185.
                    paraList[22] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(txtDeposit.Text)
                                                                       + (Convert.ToDecimal(txtPriceF.Text) - Convert.ToDecimal(txtPriceL.Text)));
                }
                else
                {
                    paraList[21] = new SQLiteParameter("@SettleType", type);
                    paraList[22] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(txtDeposit.Text) + Convert.ToDecimal(txtJEDJ.Text));
                }

                // A negative cash value is stored as 0. The test uses the value rounded to an
                // integer, so −0.4 rounds to 0 and is kept. The value stored here is also what
                // gets subtracted from the table's deposit later.
                if (Convert.ToInt32(paraList[22].Value) < 0)
                {
                    paraList[22].Value = 0;
                }

                decimal SumCost = 0;
                decimal MPrice = 0;

                // Every grid row counts toward SumCost (CPrice × Counts) and MPrice (MPrice ×
                // Counts), whatever its BuyFlag. Each row's ZPrice is written back as the settled
                // SPrice, matched by InputID and OrderNo.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    SumCost += Convert.ToDecimal(gvConsum.Rows[i].Cells["CPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);
                    MPrice += Convert.ToDecimal(gvConsum.Rows[i].Cells["MPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value);

                    paras = new SQLiteParameter[3];

                    paras[0] = new SQLiteParameter("@SPrice", gvConsum.Rows[i].Cells["ZPrice"].Value);
                    paras[1] = new SQLiteParameter("@InputID", gvConsum.Rows[i].Cells["InputID"].Value);
                    paras[2] = new SQLiteParameter("@OrderNo", gvConsum.Rows[i].Cells["OrderNo"].Value);

                    strSql = "UPDATE TBConsumList SET SPrice=@SPrice WHERE InputID=@InputID AND  OrderNo=@OrderNo";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);
                }

                paraList[23] = new SQLiteParameter("@SumCost", SumCost);
                paraList[24] = new SQLiteParameter("@MPrice", MPrice);
                paraList[25] = new SQLiteParameter("@Memos", txtMemo.Text);
                paraList[26] = new SQLiteParameter("@EndTime", dateTime.ToString("yyyy-MM-dd HH:mm:ss"));

                // The earliest shift start (HHmm) sets the business day. Example: with the first
                // shift at 0600, a 02:30 check-out gives 230 < 600, so it is dated the previous
                // day. With no shifts it uses today.
                strSql = "SELECT MIN(StartTime) FROM TBOrderList";

                string dengji = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();

                if (dengji.Trim() == "")
                {
                    paraList[27] = new SQLiteParameter("@EndWorkTime", dateTime.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(dateTime.ToString("HHmm")) < Convert.ToInt32(dengji))
                    {
                        paraList[27] = new SQLiteParameter("@EndWorkTime", dateTime.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        paraList[27] = new SQLiteParameter("@EndWorkTime", dateTime.ToString("yyyyMMdd"));
                    }
                }

                paraList[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                paraList[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                paraList[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);

                // Shifts are sorted by StartTime, which must be at least four HHmm characters
                // because of the Substring calls. No shifts gives "1", and a single shift is
                // always chosen.
                strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";

                dtTables = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                if (dtTables.Rows.Count == 0)
                {
                    paraList[31] = new SQLiteParameter("@EndOrderID", "1");
                }
                else if (dtTables.Rows.Count == 1)
                {
                    paraList[31] = new SQLiteParameter("@EndOrderID", dtTables.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    // Shift i covers today from its own start up to the next shift's start. The
                    // last shift also covers the time up to the first start of the next day, and
                    // any time before today's first start. Example: with starts 0600, 1400 and
                    // 2200, both 23:00 and 03:00 fall to the 2200 shift.
                    for (int i = 0; i < dtTables.Rows.Count; i++)
                    {
                        if (i == dtTables.Rows.Count - 1)
                        {
                            if ((Convert.ToDateTime(dateTime.ToString("yyyy-MM-dd ") + dtTables.Rows[i]["StartTime"].ToString().Substring(0, 2)
                                    + ":" + dtTables.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dateTime
                                && dateTime < Convert.ToDateTime(dateTime.AddDays(1).ToString("yyyy-MM-dd ")
                                                                    + dtTables.Rows[0]["StartTime"].ToString().Substring(0, 2)
                                                                    + ":" + dtTables.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                || dateTime < Convert.ToDateTime(dateTime.ToString("yyyy-MM-dd ")
                                                                    + dtTables.Rows[0]["StartTime"].ToString().Substring(0, 2)
                                                                    + ":" + dtTables.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                paraList[31] = new SQLiteParameter("@EndOrderID", dtTables.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(dateTime.ToString("yyyy-MM-dd ") + dtTables.Rows[i]["StartTime"].ToString().Substring(0, 2)
                                     + ":" + dtTables.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dateTime
                                 && dateTime < Convert.ToDateTime(dateTime.ToString("yyyy-MM-dd ")
                                                                     + dtTables.Rows[i + 1]["StartTime"].ToString().Substring(0, 2)
                                                                     + ":" + dtTables.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                paraList[31] = new SQLiteParameter("@EndOrderID", dtTables.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                }

                // A blank invoice field is stored as "0".
                if (txtInvoice.Text.Trim() == "")
                {
                    paraList[32] = new SQLiteParameter("Invoice", "0");
                }
                else
                {
                    paraList[32] = new SQLiteParameter("Invoice", txtInvoice.Text);
                }

                // All 33 collected values update the check-in row in one statement. It runs after
                // the member, card and credit writes that some of its values come from.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), paraList);

                // The table's running Amount grows by the consumption total txtPrice, not
                // SumShould. Its Deposit drops by the cash kept, using the clamped value.
                paras = new SQLiteParameter[3];

                paras[0] = new SQLiteParameter("@Amount", txtPrice.Text);
                paras[1] = new SQLiteParameter("@Deposit", paraList[22].Value.ToString());
                paras[2] = new SQLiteParameter("@TableID", txtTable.Text);

                strSql = "UPDATE TBTableList SET Amount=Amount+@Amount, Deposit=Deposit-@Deposit WHERE TableID=@TableID";

                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, paras);
                // Everything after this point only builds and prints the receipt. An exception
                // there comes after the writes have been ended with true.
                SqlHelper.EndTransaction(true);

                ReportParameter[] parameters = new ReportParameter[7];

                parameters[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());

                // PRINTNUMTYPE "0" prints the table number. Any other value prints four characters
                // of the bill number starting at index 8, so InputID must have at least 12
                // characters.
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    parameters[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text
                                                        + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    parameters[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4)
                                                        + "   [" + txtGuestCount.Text + "位]");
                }

                parameters[2] = new ReportParameter("PriceA", "");

                string InType = "";
                // heji starts from the paid total and subtracts each non-cash payment that is
                // above zero, giving the cash due line. Example: 300 − card 100 − coupon 50 = 150.
                decimal heji = Convert.ToDecimal(txtPriceY.Text);

                InType += "消费 总 额：" + txtPrice.Text + "\r\n";

                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    InType += "最低 消 费：" + txtMin.Text + "\r\n";
                }

                if (Convert.ToDecimal(txtDeposit.Text) > 0)
                {
                    InType += "押金 金 额：" + txtDeposit.Text + "\r\n";
                }

                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    InType += "服  务  费：" + txtService.Text + "\r\n";
                }

                // The discount label depends on lbUser.Tag and txtName.Tag. "0" gets the
                // member-card label, a blank member gets the scheme label, and otherwise the
                // combined label is used.
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    if (lbUser.Tag.ToString() == "0")
                    {
                        InType += "会员卡打折：" + txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (txtName.Tag.ToString().Trim() == "")
                        {
                            InType += "方案 打 折：" + txtSale.Text + "\r\n";
                        }
                        else
                        {
                            InType += "打折方案/会员卡打折：" + txtSale.Text + "\r\n";
                        }
                    }
                }

                if (Convert.ToDecimal(txtCard.Text) > 0)
                {
                    InType += "存储卡支付：" + txtCard.Text + "\r\n";
                    heji -= Convert.ToDecimal(txtCard.Text);
                }

                if (Convert.ToDecimal(txtCoupon.Text) > 0)
                {
                    InType += "代金卷卡支付：" + txtCoupon.Text + "\r\n";
                    heji -= Convert.ToDecimal(txtCoupon.Text);
                }

                if (Convert.ToDecimal(txtBank.Text) > 0)
                {
                    InType += "银行卡支付：" + txtBank.Text + "\r\n";
                    heji -= Convert.ToDecimal(txtBank.Text);
                }

                if (Convert.ToDecimal(txtGua.Text) > 0)
                {
                    InType += "单位 挂 账：" + txtGua.Text + "\r\n";
                    heji -= Convert.ToDecimal(txtGua.Text);
                }

                if (Convert.ToDecimal(txtSy.Text) > 0)
                {
                    InType += "任意 打 折：" + txtSy.Text + "\r\n";
                    heji -= Convert.ToDecimal(txtSy.Text);
                }

                // An ordinary settlement prints heji, the cash handed over and the change. Other
                // types print moling and show txtJEDJ as both due and received, with zero change.
                // Amounts are shown to one decimal place.
                if (type == "0")
                {
                    InType += "应付 金 额：" + heji.ToString("0.0") + "\r\n";
                    InType += "实收 现 金：" + Convert.ToDecimal(txtPriceF.Text).ToString("0.0") + "\r\n";
                    InType += "找零 金 额：" + Convert.ToDecimal(txtPriceL.Text).ToString("0.0");
                }
                else
                {
                    InType += "抹零 金 额：" + moling.ToString("0.0") + "\r\n";
                    InType += "应付 金 额：" + Convert.ToDecimal(txtJEDJ.Text).ToString("0.0") + "\r\n";
                    InType += "实收 现 金：" + Convert.ToDecimal(txtJEDJ.Text).ToString("0.0") + "\r\n";
                    InType += "找零 金 额：0.0";
                }

                parameters[3] = new ReportParameter("InType", InType);
                parameters[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                parameters[5] = new ReportParameter("InTime", "收银时间：" + dateTime.ToString());
                parameters[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");

                DsReport.CheckOutDataTable dt = new DsReport.CheckOutDataTable();

                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    // BuyFlag "1" and "5" print as priced lines, SPrice × Counts. Example: 12.5 ×
                    // 2 prints as "25.0".
                    if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow row = dt.NewRow();

                        row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString()
                                     + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        row["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value)
                                                      * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        dt.Rows.Add(row);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        // Rows with BuyFlag "2" (and "4" below) print with a suffix and 0.0 only
                        // when PRINTBACK is "0"; otherwise they are left off the receipt.
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow row = dt.NewRow();

                            row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString()
                                         + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            row["PC"] = "0.0";
                            dt.Rows.Add(row);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow row = dt.NewRow();

                            row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString()
                                         + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            row["PC"] = "0.0";
                            dt.Rows.Add(row);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        // BuyFlag "3" rows always print, with a suffix and 0.0. Rows with any
                        // other flag never appear on the receipt.
                        DataRow row = dt.NewRow();

                        row["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        row["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString()
                                     + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        row["PC"] = "0.0";
                        dt.Rows.Add(row);
                    }
                }

                // PRINTPAGE0 sets how many copies of the receipt print, and "0" prints none. The
                // kitchen tag prints once whatever the copy count.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                {
                    PrintCheckOutTag(dt, parameters);
                }

                PrintCookTag();

                // The form reports OK and closes only after every step succeeded. The validation
                // returns above leave it open for correction.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // The exception goes back to the caller. EndTransaction(false) in the finally
                // block still runs first.
                throw ex;
            }
            finally
            {
                // This runs on every exit: after EndTransaction(true) on success, on the
                // validation returns before BeginTransaction was reached, and when an exception is
                // thrown.
                SqlHelper.EndTransaction(false);
            }
        }

        /// <summary>
        /// Makes a value usable inside a quoted SQL literal by doubling single quotes, so a'b
        /// becomes a''b. Null becomes an empty string, which matches no id.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
        #endregion
    }
}
