/*
 * Settles a bill from the checkout form in one pass. It checks the entered amounts, then inside a
 * SqlHelper transaction it copies the bill's consumption rows into the end-consumption table and
 * deletes them, writes a settlement record for each check-in involved, posts member-card, points,
 * credit-company and waiter-bonus entries, and resets each table's state. An empty btnOK.Tag
 * settles one bill; otherwise every check-in sharing that GroupID is settled together, and only
 * the entry whose InputID matches strCheckInID carries the payment figures. After
 * EndTransaction(true) it builds a receipt from the form's totals and grid rows, prints it and
 * closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.SQLite;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutS : BaseForm
    {
        /// <summary>
        /// 取得结账后数据
        /// </summary>
        private void GetCheckOut(string type,Decimal moling)
        {
            // strSql is reused for every statement in the method, so each block overwrites it just
            // before use. strTableID and strCheckID are reused the same way, both inside the
            // settlement loop and in the receipt section.
            string strSql = "";
            SQLiteParameter[] prm;
            SQLiteParameter[] prmSub;

            DataTable dtb;
            // Each entry is one comma-joined string "InputID,TableID,UserID,Service", with UserID
            // "0" when the table has none. The settlement loop and the receipt split it back on
            // ',' by position, so none of the four values may contain a comma.
            System.Collections.ArrayList arrIncludeTable = new System.Collections.ArrayList();
            string strInputID = "";
            string strTableID = "";
            string strCheckID = "";
            string strCheckName = "";

            try
            {
                // dt is read once and used for every timestamp written below (EndTime, InDate,
                // DownDate, CheckInTime). It also supplies the yyyyMM part of generated OrderIDs,
                // the business-day and slot lookups, and the receipt time, so all records of one
                // checkout share the same instant.
                DateTime dt = d.GetServerTime();

                // With type "0", a negative txtPriceL blocks the checkout and puts the cursor back
                // in txtPriceF with its text selected. Any other type skips this check; those
                // settlements take their cash figure from txtJEDJ in the ReceivedCash step
                // instead.
                if (Convert.ToDecimal(this.txtPriceL.Text) < 0 && type == "0")
                {
                    ShowMessge(1, "付款金额不足，不能结帐！");
                    this.txtPriceF.Focus();
                    this.txtPriceF.Select(0, txtPriceF.Text.Length);

                    return;
                }

                // A positive txtSy requires a non-empty txtMemo. A blank txtSy skips the test, so
                // Convert.ToDecimal never sees an empty string here. Both returns happen before
                // BeginTransaction, so nothing has been written yet.
                if (this.txtSy.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(this.txtSy.Text) > 0)
                    {
                        if (this.txtMemo.Text.Trim() == "")
                        {
                            ShowMessge(1, "请输入进行任意打折的备注信息！");
                            return;
                        }
                    }
                }
                
                // Everything from here to EndTransaction(true) runs inside this transaction: the
                // consumption copy and delete, the settlement records, the card, points, credit
                // and bonus postings, and the table resets.
                SqlHelper.BeginTransaction();
                string strSqlDel = "";
                string strCheckInID = "";
                // An empty btnOK.Tag means a single bill identified by txtInputID. A non-empty tag
                // is a GroupID, and the else branch gathers every TBCheckIn row in that group.
                // strCheckInID records which of the two was used, so the settlement loop can pick
                // the entry that gets the payment figures.
                if (this.btnOK.Tag.ToString().Trim() == "")
                {
                    // For a single bill, the service value put into the list is txtService as
                    // shown on the form. A DBNull UserID becomes "0", the marker the bonus step
                    // uses to skip inserting a waiter bonus.
                    strSql = "SELECT UserID FROM TBTableList WHERE TableID='" + SqlLiteral(this.txtTable.Text) + "'";
                    object objUserIDT = SqlHelper.ExecuteScalar(System.Data.CommandType.Text, strSql);
                    if (objUserIDT is System.DBNull)
                    {
                        arrIncludeTable.Add(this.txtInputID.Text.Trim() + "," + this.txtTable.Text + ",0," + this.txtService.Text);
                    }
                    else
                    {
                        arrIncludeTable.Add(this.txtInputID.Text.Trim() + "," + this.txtTable.Text + "," + objUserIDT.ToString() + "," + this.txtService.Text);

                    }

                    // The single-bill SELECT and DELETE use the same InputID filter, so the rows
                    // deleted are the rows copied.
                    strSql = "SELECT * FROM TBConsumList WHERE InputID='" + SqlLiteral(this.txtInputID.Text.Trim()) + "'";
                    strSqlDel = "DELETE FROM TBConsumList WHERE InputID='" + SqlLiteral(this.txtInputID.Text.Trim()) + "'";
                    strCheckInID = this.txtInputID.Text.Trim();
                }
                else
                {
                    // Returns one row per check-in in the group. BaseConsume and Service come from
                    // the table's type, and UserID and Amount come from the table list, all
                    // through correlated subqueries on TableID.
                    strSql = "SELECT InputID,TableID,(SELECT BaseConsume FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) BaseConsume,(SELECT Service FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) Service,(SELECT UserID FROM TBTableList WHERE TableID=TBCheckIn.TableID) UserID,(SELECT Amount FROM TBTableList WHERE TableID=TBCheckIn.TableID) Amount FROM TBCheckIn WHERE GroupID='" + SqlLiteral(this.btnOK.Tag.ToString().Trim()) + "'";
                    dtb = SqlHelper.ExecuteTables(System.Data.CommandType.Text, strSql);

                    strSql = "SELECT * FROM TBConsumList WHERE ";
                    strSqlDel = "DELETE FROM TBConsumList WHERE ";
                    string str="0";

                    // For each grouped check-in, the service value is the larger of Amount and
                    // BaseConsume, times the type's Service rate, formatted with one decimal.
                    // Example: Amount 120, BaseConsume 100, Service 0.1 gives "12.0"; Amount 80
                    // with the same base gives 100 × 0.1 = "10.0". When both are equal the else
                    // branch gives the same result.
                    for (int i = 0; i < dtb.Rows.Count; i++)
                    {
                        if (Convert.ToDecimal(dtb.Rows[i]["Amount"].ToString()) > Convert.ToDecimal(dtb.Rows[i]["BaseConsume"].ToString()))
                        {
                            str = Convert.ToDecimal(Convert.ToDecimal(dtb.Rows[i]["Amount"].ToString()) * Convert.ToDecimal(dtb.Rows[i]["Service"].ToString())).ToString("0.0");
                        }
                        else
                        {
                            str = Convert.ToDecimal(Convert.ToDecimal(dtb.Rows[i]["BaseConsume"].ToString()) * Convert.ToDecimal(dtb.Rows[i]["Service"].ToString())).ToString("0.0");
                        }

                        // An empty UserID is stored as "0", so the bonus step can tell there is no
                        // waiter to credit.
                        if (dtb.Rows[i]["UserID"].ToString().Trim() == "")
                        {
                            arrIncludeTable.Add(dtb.Rows[i]["InputID"].ToString() + "," + dtb.Rows[i]["TableID"].ToString() + ",0," + str);
                        }
                        else
                        {
                            arrIncludeTable.Add(dtb.Rows[i]["InputID"].ToString() + "," + dtb.Rows[i]["TableID"].ToString() + "," + dtb.Rows[i]["UserID"].ToString() + "," + str);
                        }

                        // Each check-in adds an InputID test, joined with OR, to both the SELECT
                        // and the DELETE, so the two statements cover the same set of bills.
                        strSql += " InputID='" + SqlLiteral(dtb.Rows[i]["InputID"].ToString()) + "' OR ";
                        strSqlDel += " InputID='" + SqlLiteral(dtb.Rows[i]["InputID"].ToString()) + "' OR ";

                    }

                    // Cuts the last three characters, the "OR " left after the final term. Example
                    // with one bill A: " InputID='A' OR " ends as " InputID='A' ", which leaves a
                    // complete WHERE clause.
                    strSql = strSql.Substring(0, strSql.Length - 3);
                    strSqlDel = strSqlDel.Substring(0, strSqlDel.Length - 3);
                    // In group mode strCheckInID holds the GroupID from btnOK.Tag, not an InputID.
                    // The settlement loop compares each entry's InputID against this value.
                    strCheckInID = this.btnOK.Tag.ToString().Trim();

                }
                
                // Reads every consumption row of the bill or bills before they are deleted further
                // down.
                dtb = SqlHelper.ExecuteTables(System.Data.CommandType.Text, strSql);
                                
                // The grid's bound table may hold an edited ZPrice per row. It is matched to each
                // database row by InputID plus OrderNo.
                DataTable dtbCos = (DataTable)this.gvConsum.DataSource;
                for (int i = 0; i < dtb.Rows.Count; i++)
                {
                    // Copies one consumption row with the statement from GetInsertTBEndConsumList.
                    // The 22 values come from the database row except two: ZPrice prefers the
                    // grid's value and falls back to SPrice when no grid row matches, and
                    // SettleType is the method's type argument.
                    prm = new SQLiteParameter[22];
                    prm[0] = new SQLiteParameter("@InputID", dtb.Rows[i]["InputID"].ToString());
                    prm[1] = new SQLiteParameter("@OrderNo", dtb.Rows[i]["OrderNo"].ToString());
                    prm[2] = new SQLiteParameter("@MenuID", dtb.Rows[i]["MenuID"].ToString());
                    prm[3] = new SQLiteParameter("@SPrice", dtb.Rows[i]["SPrice"].ToString());                    
                    // DataTable.Select filter expressions quote text with single quotes in the
                    // same way, so SqlLiteral is reused here.
                    DataRow[] drs=dtbCos.Select("InputID='" + SqlLiteral(dtb.Rows[i]["InputID"].ToString()) + "' AND OrderNo='" + SqlLiteral(dtb.Rows[i]["OrderNo"].ToString()) + "'");
                    if (drs.Length > 0)
                    {
                        prm[4] = new SQLiteParameter("@ZPrice", drs[0]["ZPrice"].ToString());
                    }
                    else
                    {
                        prm[4] = new SQLiteParameter("@ZPrice", dtb.Rows[i]["SPrice"].ToString());
                    }
                    prm[5] = new SQLiteParameter("@CPrice", dtb.Rows[i]["CPrice"].ToString());
                    prm[6] = new SQLiteParameter("@MPrice", dtb.Rows[i]["MPrice"].ToString());                    
                    prm[7] = new SQLiteParameter("@Rate", dtb.Rows[i]["Rate"].ToString());
                    // BuyTime is parsed and written back as yyyy-MM-dd HH:mm:ss, so the copied row
                    // uses that layout whatever format the source value had.
                    prm[8] = new SQLiteParameter("@BuyTime", Convert.ToDateTime(dtb.Rows[i]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                    prm[9] = new SQLiteParameter("@BuyFlag", dtb.Rows[i]["BuyFlag"].ToString());
                    prm[10] = new SQLiteParameter("@TargetID", dtb.Rows[i]["TargetID"].ToString());
                    prm[11] = new SQLiteParameter("@BuyType", dtb.Rows[i]["BuyType"].ToString());
                    prm[12] = new SQLiteParameter("@Counts", dtb.Rows[i]["Counts"].ToString());
                    prm[13] = new SQLiteParameter("@CountFlag", dtb.Rows[i]["CountFlag"].ToString());
                    prm[14] = new SQLiteParameter("@InUser", dtb.Rows[i]["InUser"].ToString());
                    prm[15] = new SQLiteParameter("@TerminalID", dtb.Rows[i]["TerminalID"].ToString());
                    prm[16] = new SQLiteParameter("@Memos", dtb.Rows[i]["Memos"].ToString());
                    prm[17] = new SQLiteParameter("@PlaceID", dtb.Rows[i]["PlaceID"].ToString());
                    prm[18] = new SQLiteParameter("@MenuType", dtb.Rows[i]["MenuType"].ToString());
                    prm[19] = new SQLiteParameter("@UnitID", dtb.Rows[i]["UnitID"].ToString());
                    prm[20] = new SQLiteParameter("@ClassID", dtb.Rows[i]["ClassID"].ToString());
                    prm[21] = new SQLiteParameter("@SettleType",type);
                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, GetInsertTBEndConsumList(), prm);
                }


                // The delete runs only after every row has been copied. It uses the same InputID
                // filter as the SELECT, inside the same transaction.
                SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSqlDel);


                //更新服务员奖金表
                for (int i = 0; i < arrIncludeTable.Count; i++)
                {
                    // Field 0 is the entry's InputID and field 1 its TableID. The table reset at
                    // the end of this iteration uses strTableID.
                    strInputID = arrIncludeTable[i].ToString().Split(',')[0]; 
                    strTableID = arrIncludeTable[i].ToString().Split(',')[1]; 

                    // Each entry gets a fresh 33-slot array for the statement from
                    // GetUpdateTBCheckInQuery. Slots are filled in different orders in the two
                    // branches, and some, such as MenberID at index 13, are assigned more than
                    // once, so the last assignment on the path taken is the one sent.
                    prm = new SQLiteParameter[33];
                    prm[0] = new SQLiteParameter("InputID", strInputID);
                    // Only the entry whose InputID equals strCheckInID takes this branch and
                    // carries the form's totals, discounts and payments. Every other entry goes to
                    // the else branch with zero amounts.
                    if (strInputID == strCheckInID)
                    {
                        prm[1] = new SQLiteParameter("@ConsumPrice", this.txtPrice.Text);
                        prm[2] = new SQLiteParameter("@BaseConsume", this.txtMin.Text);
                        prm[3] = new SQLiteParameter("@Service", arrIncludeTable[i].ToString().Split(',')[3]);
                        // A waiter bonus row is inserted only when the entry's service value is
                        // positive and its UserID field is not "0". The else branch repeats the
                        // same test, so joined entries post bonuses too.
                        if (Convert.ToDecimal(arrIncludeTable[i].ToString().Split(',')[3]) > 0)
                        {
                            if (arrIncludeTable[i].ToString().Split(',')[2].Trim() != "0")
                            {
                                prmSub = new SQLiteParameter[3];
                                prmSub[0] = new SQLiteParameter("@UserID", arrIncludeTable[i].ToString().Split(',')[2].Trim());
                                prmSub[1] = new SQLiteParameter("@InputID", arrIncludeTable[i].ToString().Split(',')[0]);
                                prmSub[2] = new SQLiteParameter("@Service", arrIncludeTable[i].ToString().Split(',')[3]);


                                // TBWaiterBonus receives UserID, InputID and the service value,
                                // all taken from the list entry.
                                strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)";
                                strSql += "VALUES(@UserID,@InputID,@Service)";
                                SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);
                            }
                        }

                        // SumShould is the larger of txtPrice and txtMin, plus txtService.
                        // Example: price 80, minimum 100, service 10 gives 110; price 150 with the
                        // same minimum and service gives 160. The card and credit records below
                        // reuse this value through prm[4].
                        if (Convert.ToDecimal(this.txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)))
                        {
                            prm[4] = new SQLiteParameter("@SumShould", (Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(this.txtService.Text)));
                        }
                        else
                        {
                            prm[4] = new SQLiteParameter("@SumShould", (Convert.ToDecimal(this.txtMin.Text) + Convert.ToDecimal(this.txtService.Text)));
                        }
                        // These are defaults for the member and points slots. The discount-card
                        // and points paths below may replace MenberID, and the card-payment step
                        // runs after them, so its txtCard.Tag wins when a card payment is present.
                        prm[5] = new SQLiteParameter("@CardDisCount" ,this.txtSale.Text);
                        prm[13] = new SQLiteParameter("@MenberID", "");
                        prm[8] = new SQLiteParameter("@PointCard", "");
                        prm[9] = new SQLiteParameter("@PointNum", "0");

                        // With a positive card discount, the discount type is empty when
                        // cmbDisCount's value is "0". The discount card and member come from
                        // btnFind.Tag and txtName.Tag only when txtDisCount.Tag is neither empty
                        // nor "0". In this branch, points are only considered when btnFind.Tag is
                        // non-empty.
                        if (Convert.ToDecimal(this.txtSale.Text) > 0)
                        {
                            if (this.cmbDisCount.SelectedValue.ToString().Trim() == "0")
                            {
                                prm[6] = new SQLiteParameter("@DisCountType", "");
                                
                            }
                            else
                            {
                                prm[6] = new SQLiteParameter("@DisCountType", this.cmbDisCount.SelectedValue.ToString());
                            }

                            // An empty btnFind.Tag leaves the discount card empty, and no points
                            // are posted in this branch.
                            if (this.btnFind.Tag.ToString().Trim() == "")
                            {
                                prm[7] = new SQLiteParameter("@DisCountCard", "");
                            }
                            else
                            {
                                if (this.txtDisCount.Tag.ToString().Trim() == "" || this.txtDisCount.Tag.ToString().Trim() == "0")
                                {
                                    prm[7] = new SQLiteParameter("@DisCountCard", "");
                                }
                                else
                                {
                                    prm[7] = new SQLiteParameter("@DisCountCard", this.btnFind.Tag.ToString().Trim());
                                    prm[13] = new SQLiteParameter("@MenberID", this.txtName.Tag);
                                }                                                                
                                
                                // Points are awarded only when txtPoint.Tag holds a rate that is
                                // neither empty nor "0".
                                if (this.txtPoint.Tag == null || this.txtPoint.Tag.ToString().Trim() == "" || this.txtPoint.Tag.ToString().Trim() == "0")
                                {
                                    prm[8] = new SQLiteParameter("@PointCard", "");
                                    prm[9] = new SQLiteParameter("@PointNum", "0");
                                }
                                else
                                {
                                    prm[13] = new SQLiteParameter("@MenberID", this.txtName.Tag);

                                    prmSub = new SQLiteParameter[3];
                                    // Points earned are txtPriceY minus txtCoupon minus txtSy,
                                    // multiplied in SQL by the rate in txtPoint.Tag. The same
                                    // product is recorded as PointNum. Example: 200 − 20 − 10 =
                                    // 170 at rate 0.5 adds 85 points to the member's Point.
                                    prmSub[0] = new SQLiteParameter("@AddPoint", Convert.ToDecimal(Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.txtCoupon.Text) - Convert.ToDecimal(this.txtSy.Text)).ToString());
                                    prmSub[1] = new SQLiteParameter("@PointRate", this.txtPoint.Tag.ToString().Trim());
                                    prmSub[2] = new SQLiteParameter("@MenberID", this.txtName.Tag.ToString().Trim());
                                    strSql = "UPDATE TBMenberInfo SET Point=Point+@AddPoint * @PointRate,States='U' WHERE MenberID=@MenberID";
                                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);

                                    prm[8] = new SQLiteParameter("@PointCard", this.txtName.Tag.ToString().Trim());
                                    prm[9] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.txtCoupon.Text) - Convert.ToDecimal(this.txtSy.Text))*Convert.ToDecimal(this.txtPoint.Tag.ToString()));
                                }
                            }
                        }
                        else
                        {
                            // Without a card discount there is no discount type or card, but
                            // points are still checked, here without requiring btnFind.Tag.
                            prm[6] = new SQLiteParameter("@DisCountType", "");
                            prm[7] = new SQLiteParameter("@DisCountCard", "");

                            if (this.txtPoint.Tag == null || this.txtPoint.Tag.ToString().Trim() == "" || this.txtPoint.Tag.ToString().Trim() == "0")
                            {
                                prm[8] = new SQLiteParameter("@PointCard", "");
                                prm[9] = new SQLiteParameter("@PointNum", "0");
                            }
                            else
                            {
                                prm[13] = new SQLiteParameter("@MenberID", this.txtName.Tag);

                                prmSub = new SQLiteParameter[3];
                                // Uses the same point formula as the discount branch: (txtPriceY −
                                // txtCoupon − txtSy) × rate, added to Point and stored as
                                // PointNum. The two copies must stay identical.
                                prmSub[0] = new SQLiteParameter("@AddPoint", Convert.ToDecimal(Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.txtCoupon.Text) - Convert.ToDecimal(this.txtSy.Text)).ToString());
                                prmSub[1] = new SQLiteParameter("@PointRate", this.txtPoint.Tag.ToString().Trim());
                                prmSub[2] = new SQLiteParameter("@MenberID", this.txtName.Tag.ToString().Trim());
                                strSql = "UPDATE TBMenberInfo SET Point=Point+@AddPoint * @PointRate,States='U' WHERE MenberID=@MenberID";
                                SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);

                                prm[8] = new SQLiteParameter("@PointCard", this.txtName.Tag.ToString().Trim());
                                prm[9] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.txtCoupon.Text) - Convert.ToDecimal(this.txtSy.Text)) * Convert.ToDecimal(this.txtPoint.Tag.ToString())); ;
                            }
                        }

                        prm[10] = new SQLiteParameter("@SuiyiDisCount", this.txtSy.Text);

                        // DJDisCount is "0" for type "0" and the moling argument for any other
                        // type. The receipt prints the same moling value for those types.
                        if (type == "0")
                        {
                            prm[11] = new SQLiteParameter("@DJDisCount", "0");
                        }
                        else
                        {
                            prm[11] = new SQLiteParameter("@DJDisCount", moling);
                        }
                        prm[12] = new SQLiteParameter("@ReceivedCard", this.txtCard.Text);
                        // A non-zero txtCard means part of the bill was paid by member card. The
                        // member and card come from txtCard.Tag and chkCard.Tag, the balance is
                        // debited, and a TBCardBusiness record is written.
                        if (Convert.ToDecimal(this.txtCard.Text)==0)
                        {
                            prm[14] = new SQLiteParameter("@CardID", "");
                        }
                        else
                        {
                            // This assignment comes after the discount and points paths, so the
                            // paying card's member replaces any MenberID set there.
                            prm[13] = new SQLiteParameter("@MenberID", this.txtCard.Tag);
                            prm[14] = new SQLiteParameter("@CardID", this.chkCard.Tag);

                            // rdoCC decides what the card payment draws on: checked debits Amount,
                            // unchecked debits Point, each by txtCard's value. Flag and the
                            // AmountMoney/AmountPoint split in the business record follow the same
                            // choice.
                            if (this.rdoCC.Checked)
                            {
                                prmSub = new SQLiteParameter[2];

                                prmSub[0] = new SQLiteParameter("@MenberID", this.txtCard.Tag.ToString());
                                prmSub[1] = new SQLiteParameter("@Amount", this.txtCard.Text);

                                strSql = "UPDATE TBMenberInfo SET Amount=Amount-@Amount,States='U' WHERE MenberID=@MenberID";
                                SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);
                            }
                            else
                            {
                                prmSub = new SQLiteParameter[2];
                                
                                prmSub[0] = new SQLiteParameter("@MenberID", this.txtCard.Tag.ToString());
                                prmSub[1] = new SQLiteParameter("@Point", this.txtCard.Text);

                                strSql = "UPDATE TBMenberInfo SET Point=Point-@Point,States='U' WHERE MenberID=@MenberID";

                                SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);
                            }

                            prmSub = new SQLiteParameter[25];

                            // Finds the highest OrderID for this member that starts with SHOP_ID
                            // followed by dt's yyyyMM. MAX over no rows gives NULL, which reads as
                            // an empty string once converted.
                            strSql = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" 
                                + SqlLiteral(this.txtCard.Tag.ToString()) + "' AND SUBSTR(OrderID,1," + TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID.Length 
                                + ")='" + TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID + "' AND SUBSTR(OrderID," 
                                + (TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID.Length + 1) + ",6)='" + dt.ToString("yyyyMM") + "'";
                            strCheckID = SqlHelper.ExecuteScalar(System.Data.CommandType.Text, strSql).ToString();
                            // New OrderIDs are SHOP_ID + yyyyMM + a four-digit counter. The first
                            // one of the month ends in 0001; otherwise the last four characters of
                            // the current maximum are parsed, incremented and padded with "0000".
                            // Example: a maximum ending in 0041 yields one ending in 0042.
                            if (strCheckID.Trim() == "")
                            {
                                strCheckID = TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID+dt.ToString("yyyyMM") + "0001";
                            }
                            else
                            {
                                strCheckID = TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID + dt.ToString("yyyyMM") + System.Convert.ToInt32(System.Convert.ToInt32(strCheckID.Substring(strCheckID.Length - 4)) + 1).ToString("0000");
                            }       

                            prmSub[0] = new SQLiteParameter("@MenberID", this.txtCard.Tag.ToString());
                            prmSub[1] = new SQLiteParameter("@OrderID", strCheckID);
                            prmSub[2] = new SQLiteParameter("@CardID", this.chkCard.Tag);
                            prmSub[3] = new SQLiteParameter("@ShopName", TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_NM);
                            if (this.rdoCC.Checked)
                            {
                                prmSub[4] = new SQLiteParameter("@Flag", "3");
                            }
                            else
                            {
                                prmSub[4] = new SQLiteParameter("@Flag", "5");
                            }
                            prmSub[5] = new SQLiteParameter("@AmountInOut", "0");
                            prmSub[6] = new SQLiteParameter("@AmountService", "0");
                            prmSub[7] = new SQLiteParameter("@InputID", this.txtInputID.Text.Trim());

                            // AmountConsum reuses SumShould from prm[4], so prm[4] must already be
                            // set when this line runs.
                            prmSub[8] = new SQLiteParameter("@AmountConsum", prm[4].Value);

                            if (this.rdoCC.Checked)
                            {
                                prmSub[9] = new SQLiteParameter("@AmountMoney", this.txtCard.Text);
                                prmSub[10] = new SQLiteParameter("@AmountPoint", "0");
                            }
                            else
                            {
                                prmSub[9] = new SQLiteParameter("@AmountMoney","0");
                                prmSub[10] = new SQLiteParameter("@AmountPoint", this.txtCard.Text);
                            }
                            prmSub[11] = new SQLiteParameter("@GoodsID", "");
                            prmSub[12] = new SQLiteParameter("@GoodsNum", "0");
                            prmSub[13] = new SQLiteParameter("@MinusPoint", "0");
                            prmSub[14] = new SQLiteParameter("@MenberIDMobile", "");
                            prmSub[15] = new SQLiteParameter("@CardIDMobile", "");
                            prmSub[16] = new SQLiteParameter("@AmountMobile", "0");

                            // The balances are read after the debit above has been issued. Both
                            // fall back to "0" when no member row is found.
                            strSql = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + SqlLiteral(this.txtCard.Tag.ToString()) + "'";
                            dtb = SqlHelper.ExecuteTables(System.Data.CommandType.Text, strSql);

                            if (dtb.Rows.Count == 0)
                            {
                                prmSub[17] = new SQLiteParameter("@AmountBalance", "0");
                                prmSub[18] = new SQLiteParameter("@PointBalance", "0");
                            }
                            else
                            {
                                prmSub[17] = new SQLiteParameter("@AmountBalance", dtb.Rows[0]["Amount"].ToString());
                                prmSub[18] = new SQLiteParameter("@PointBalance", dtb.Rows[0]["Point"].ToString());
                            }

                            prmSub[19] = new SQLiteParameter("@NewCardID", "");
                            // InDate and DownDate both come from dt, in the yyyy-MM-dd HH:mm:ss
                            // and yyyyMMddHHmmss formats.
                            prmSub[20] = new SQLiteParameter("@InDate", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                            prmSub[21] = new SQLiteParameter("@InUser", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID);
                            prmSub[22] = new SQLiteParameter("@UserName0", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_NAME);
                            prmSub[23] = new SQLiteParameter("@UserName1", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_NAME);
                            prmSub[24] = new SQLiteParameter("@DownDate", dt.ToString("yyyyMMddHHmmss"));

                            strSql = "INSERT INTO TBCardBusiness ";
                            strSql += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                            strSql += "VALUES";
                            strSql += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";

                            SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);
                        }
                        // Coupon, bank-card and credit amounts are recorded as entered. ICCardNO
                        // and CompanyID come from the Tag of txtBank and txtGua, so those tags
                        // must not be null here.
                        prm[15] = new SQLiteParameter("@ReceivedTicket", this.txtCoupon.Text);
                        prm[16] = new SQLiteParameter("@ReceivedIC", this.txtBank.Text);
                        prm[17] = new SQLiteParameter("@ICCardNO", this.txtBank.Tag.ToString().Trim());
                        prm[18] = new SQLiteParameter("@ReceivedCredit", this.txtGua.Text);
                        prm[19] = new SQLiteParameter("@CompanyID", this.txtGua.Tag.ToString().Trim());

                        // A non-empty txtGua.Tag names a credit company. A TBCreditList entry is
                        // added with its own OrderID, and the company's totals in TBCreditCompany
                        // are updated.
                        if (this.txtGua.Tag.ToString().Trim() != "")
                        {
                            strSql = "SELECT MAX(OrderID) OrderID FROM TBCreditList WHERE CompanyID='" + SqlLiteral(this.txtGua.Tag.ToString())
                                + "' AND SUBSTR(OrderID,1," + TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID.Length + ")='" + TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID
                                + "' AND SUBSTR(OrderID," + (TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID.Length + 1) + ",6)='" + dt.ToString("yyyyMM") + "'";

                            // Uses the same SHOP_ID + yyyyMM + four-digit counter scheme as the
                            // card records, but counted per CompanyID in TBCreditList.
                            strCheckID = SqlHelper.ExecuteScalar(System.Data.CommandType.Text, strSql).ToString();
                            if (strCheckID.Trim() == "")
                            {
                                strCheckID = TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID + dt.ToString("yyyyMM") + "0001";
                            }
                            else
                            {
                                strCheckID = TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_ID + dt.ToString("yyyyMM") + System.Convert.ToInt32(System.Convert.ToInt32(strCheckID.Substring(strCheckID.Length - 4)) + 1).ToString("0000");
                            }

                            prmSub = new SQLiteParameter[11];

                            prmSub[0] = new SQLiteParameter("@CompanyID", this.txtGua.Tag.ToString().Trim());
                            prmSub[1] = new SQLiteParameter("@OrderID", strCheckID);
                            prmSub[2] = new SQLiteParameter("@InputID", this.txtInputID.Text.Trim());
                            prmSub[3] = new SQLiteParameter("@Amount", prm[4].Value);
                            prmSub[4] = new SQLiteParameter("@CreditAmount", this.txtGua.Text);
                            // BalanceAmount is chkGua.Tag plus txtGua. Example: 300 + 50 = 350.
                            // The company row below gets the same 350 as its CreditAmount, while
                            // its Amount grows by SumShould.
                            prmSub[5] = new SQLiteParameter("@BalanceAmount", Convert.ToDecimal(this.chkGua.Tag) + Convert.ToDecimal(this.txtGua.Text));
                            prmSub[6] = new SQLiteParameter("@InDate", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                            prmSub[7] = new SQLiteParameter("@InUser", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID);
                            prmSub[8] = new SQLiteParameter("@UserName0", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_NAME);
                            prmSub[9] = new SQLiteParameter("@UserName1", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_NAME);
                            prmSub[10] = new SQLiteParameter("@DownDate", dt.ToString("yyyyMMddHHmmss"));

                            strSql = "INSERT INTO TBCreditList (CompanyID,OrderID,InputID,Amount,CreditAmount,BalanceAmount,InDate,InUser,UserName0,UserName1,DownDate)VALUES(@CompanyID,@OrderID,@InputID,@Amount,@CreditAmount,@BalanceAmount,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";

                            SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);

                            prmSub = new SQLiteParameter[3];
                            prmSub[0] = new SQLiteParameter("@Amount", Convert.ToString(prm[4].Value));
                            prmSub[1] = new SQLiteParameter("@CreditAmount", Convert.ToDecimal(Convert.ToDecimal(this.chkGua.Tag) + Convert.ToDecimal(this.txtGua.Text)).ToString());
                            prmSub[2] = new SQLiteParameter("@CompanyID", this.txtGua.Tag.ToString().Trim());
                            strSql = "UPDATE TBCreditCompany SET Amount=Amount+@Amount,CreditAmount=@CreditAmount WHERE CompanyID=@CompanyID";

                            SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);
                        }

                        // IsSettle and SettleType are set the same way in both branches.
                        prm[20] = new SQLiteParameter("@IsSettle", "1");
                        prm[21] = new SQLiteParameter("@SettleType", type);
                        // For type "0", ReceivedCash is the deposit plus tendered cash minus
                        // change; for other types it is the deposit plus txtJEDJ. Example: deposit
                        // 0, txtPriceF 100, txtPriceL 12.5 gives 87.5.
                        if (type == "0")
                        {
                            prm[22] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(this.txtDeposit.Text) + (Convert.ToDecimal(this.txtPriceF.Text) - Convert.ToDecimal(this.txtPriceL.Text)));
                        }
                        else
                        {
                            prm[22] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal(this.txtDeposit.Text) + Convert.ToDecimal(this.txtJEDJ.Text));
                        }

                        // A negative cash figure is stored as "0".
                        if (Convert.ToInt32(prm[22].Value) < 0)
                        {
                            prm[22].Value = "0";
                        }

                        Decimal sumCost = 0;
                        Decimal mPrice = 0;

                        // SumCost and MPrice add up CPrice × Counts and MPrice × Counts over every
                        // grid row, with no filter on BuyFlag.
                        for (int j = 0; j < this.gvConsum.Rows.Count; j++)
                        {
                            sumCost = sumCost + Convert.ToDecimal(this.gvConsum.Rows[j].Cells["CPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[j].Cells["Counts"].Value);
                            mPrice = mPrice + Convert.ToDecimal(this.gvConsum.Rows[j].Cells["MPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[j].Cells["Counts"].Value);
                        }

                        prm[23] = new SQLiteParameter("@SumCost", sumCost);
                        prm[24] = new SQLiteParameter("@MPrice", mPrice);
                        prm[25] = new SQLiteParameter("@Memos", this.txtMemo.Text);
                        prm[26] = new SQLiteParameter("@EndTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));

                        // The business day comes from the earliest StartTime in TBOrderList,
                        // compared as an HHmm number; a checkout before it counts for the previous
                        // day. Example: earliest 0600 and checkout at 02:30 gives 230 < 600, so
                        // EndWorkTime is the previous day's yyyyMMdd. With no rows it is today's
                        // date.
                        strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                        strCheckID = SqlHelper.ExecuteScalar(System.Data.CommandType.Text, strSql).ToString();
                        if (strCheckID.Trim() == "")
                        {
                            prm[27] = new SQLiteParameter("@EndWorkTime", dt.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(dt.ToString("HHmm")) < Convert.ToInt32(strCheckID))
                            {
                                prm[27] = new SQLiteParameter("@EndWorkTime", dt.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                prm[27] = new SQLiteParameter("@EndWorkTime", dt.ToString("yyyyMMdd"));
                            }
                        }

                        prm[28] = new SQLiteParameter("@EndUserID", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID);
                        prm[29] = new SQLiteParameter("@EndPlaceID", TortaVo.RENRONIX.Common.Function.ParamInfo.PLACE_ID);
                        prm[30] = new SQLiteParameter("@EndCounterID", TortaVo.RENRONIX.Common.Function.ParamInfo.COUNTER_ID);
                        // EndOrderID picks the TBOrderList slot that contains dt, reading
                        // StartTime as a four-character HHmm string. No rows gives "1" and one row
                        // gives that row's OrderID. Otherwise each slot runs from its own
                        // StartTime to the next row's StartTime on the same day.
                        strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        dtb = SqlHelper.ExecuteTables(System.Data.CommandType.Text, strSql);
                        if (dtb.Rows.Count == 0)
                        {
                            prm[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (dtb.Rows.Count == 1)
                        {
                            prm[31] = new SQLiteParameter("@EndOrderID", dtb.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            // The loop runs through all rows. With the rows sorted by StartTime
                            // the ranges do not overlap, so only one row assigns prm[31].
                            for (int j = 0; j < dtb.Rows.Count; j++)
                            {
                                // The last slot wraps past midnight. It matches from its own start
                                // up to the first slot's start on the next day, and also any time
                                // before the first slot's start today. Example: starts 0800, 1400,
                                // 2000 put 23:00 and 05:00 in the 2000 slot and 15:00 in the 1400
                                // slot.
                                if (j == dtb.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtb.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt
                                        && dt < Convert.ToDateTime(dt.AddDays(1).ToString("yyyy-MM-dd ") + dtb.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")
                                        || dt < Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtb.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        prm[31] = new SQLiteParameter("@EndOrderID", dtb.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtb.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt
                                        && dt < Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtb.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        prm[31] = new SQLiteParameter("@EndOrderID", dtb.Rows[j]["OrderID"].ToString());
                                    }
                                }
                            }
                        }

                        // An empty txtInvoice is sent as "0".
                        if (this.txtInvoice.Text.Trim() == "")
                        {
                            prm[32] = new SQLiteParameter("Invoice", "0");
                        }
                        else
                        {
                            prm[32] = new SQLiteParameter("Invoice", this.txtInvoice.Text);
                        }
                    }
                    else//联台不参与结帐
                    {
                        // Joined check-ins keep their own service value and waiter bonus but send
                        // zero for every amount, discount and payment. Their memo names the lead
                        // bill's txtInputID.
                        prm[1] = new SQLiteParameter("@ConsumPrice", "0");
                        prm[2] = new SQLiteParameter("@BaseConsume", "0");
                        prm[3] = new SQLiteParameter("@Service", arrIncludeTable[i].ToString().Split(',')[3]);
                        if (Convert.ToDecimal(arrIncludeTable[i].ToString().Split(',')[3]) > 0)
                        {
                            if (arrIncludeTable[i].ToString().Split(',')[2].Trim() != "0")
                            {
                                prmSub = new SQLiteParameter[3];
                                prmSub[0] = new SQLiteParameter("@UserID", arrIncludeTable[i].ToString().Split(',')[2].Trim());
                                prmSub[1] = new SQLiteParameter("@InputID", arrIncludeTable[i].ToString().Split(',')[0]);
                                prmSub[2] = new SQLiteParameter("@Service", arrIncludeTable[i].ToString().Split(',')[3]);


                                strSql = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)";
                                strSql += "VALUES(@UserID,@InputID,@Service)";
                                SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prmSub);
                            }
                        }

                        prm[4] = new SQLiteParameter("@SumShould", "0");
                        prm[5] = new SQLiteParameter("@CardDisCount", "0");
                        prm[6] = new SQLiteParameter("@DisCountType", "0");
                        prm[7] = new SQLiteParameter("@DisCountCard", "");
                        prm[8] = new SQLiteParameter("@PointCard", "");
                        prm[9] = new SQLiteParameter("@PointNum", "0");
                        prm[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                        prm[11] = new SQLiteParameter("@DJDisCount", "0");
                        prm[12] = new SQLiteParameter("@ReceivedCard", "0");
                        prm[13] = new SQLiteParameter("@MenberID", "");
                        prm[14] = new SQLiteParameter("@CardID", "");
                        prm[15] = new SQLiteParameter("@ReceivedTicket", "0");
                        prm[16] = new SQLiteParameter("@ReceivedIC", "0");
                        prm[17] = new SQLiteParameter("@ICCardNO", "");
                        prm[18] = new SQLiteParameter("@ReceivedCredit", "0");
                        prm[19] = new SQLiteParameter("@CompanyID", "");
                        prm[20] = new SQLiteParameter("@IsSettle", "1");
                        prm[21] = new SQLiteParameter("@SettleType", type);
                        prm[22] = new SQLiteParameter("@ReceivedCash", "0");
                        prm[23] = new SQLiteParameter("@SumCost", "0");
                        prm[24] = new SQLiteParameter("@MPrice", "0");
                        prm[25] = new SQLiteParameter("@Memos", "联合结账，结账账单号：" + this.txtInputID.Text);
                        prm[26] = new SQLiteParameter("@EndTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));

                        // The business-day and EndOrderID rules repeat the lead-bill branch line
                        // for line; a change to one copy needs the same change in the other.
                        strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                        strCheckID = SqlHelper.ExecuteScalar(System.Data.CommandType.Text, strSql).ToString();
                        if (strCheckID.Trim() == "")
                        {
                            prm[27] = new SQLiteParameter("@EndWorkTime", dt.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(dt.ToString("HHmm")) < Convert.ToInt32(strCheckID))
                            {
                                prm[27] = new SQLiteParameter("@EndWorkTime", dt.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                prm[27] = new SQLiteParameter("@EndWorkTime", dt.ToString("yyyyMMdd"));
                            }
                        }

                        prm[28] = new SQLiteParameter("@EndUserID", TortaVo.RENRONIX.Common.Function.ParamInfo.USER_ID);
                        prm[29] = new SQLiteParameter("@EndPlaceID", TortaVo.RENRONIX.Common.Function.ParamInfo.PLACE_ID);
                        prm[30] = new SQLiteParameter("@EndCounterID", TortaVo.RENRONIX.Common.Function.ParamInfo.COUNTER_ID);
                        strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        dtb = SqlHelper.ExecuteTables(System.Data.CommandType.Text, strSql);
                        if (dtb.Rows.Count == 0)
                        {
                            prm[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (dtb.Rows.Count == 1)
                        {
                            prm[31] = new SQLiteParameter("@EndOrderID", dtb.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            for (int j = 0; j < dtb.Rows.Count; j++)
                            {
                                if (j == dtb.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtb.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt
                                        && dt < Convert.ToDateTime(dt.AddDays(1).ToString("yyyy-MM-dd ") + dtb.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")
                                        || dt < Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtb.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        prm[31] = new SQLiteParameter("@EndOrderID", dtb.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtb.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt
                                        && dt < Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dtb.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtb.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        prm[31] = new SQLiteParameter("@EndOrderID", dtb.Rows[j]["OrderID"].ToString());
                                    }
                                }
                            }
                        }

                        if (this.txtInvoice.Text.Trim() == "")
                        {
                            prm[32] = new SQLiteParameter("Invoice", "0");
                        }
                        else
                        {
                            prm[32] = new SQLiteParameter("Invoice", this.txtInvoice.Text);
                        }
                    }                    

                    // Sends one settlement update per list entry, with the 33 parameters prepared
                    // on whichever branch ran.
                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, GetUpdateTBCheckInQuery(), prm);

                    //餐台转空


                    strSql = "SELECT BookingID FROM TBTableList WHERE TableID='" + SqlLiteral(strTableID) + "'";
                    // A table whose BookingID is empty gets TableState 1, and one with a booking
                    // gets TableState 3. Both branches clear InputID, Amount and Deposit and set
                    // CheckInTime to dt. A NULL BookingID converts to an empty string and takes
                    // the first branch.
                    if (SqlHelper.ExecuteScalar(System.Data.CommandType.Text, strSql).ToString().Trim() == "")
                    {
                        prm = new SQLiteParameter[6];
                        prm[0] = new SQLiteParameter("@TableID", (strTableID));
                        prm[1] = new SQLiteParameter("@TableState", (1));
                        prm[2] = new SQLiteParameter("@InputID", "");
                        prm[3] = new SQLiteParameter("@Amount", "0");
                        prm[4] = new SQLiteParameter("@CheckInTime", (dt.ToString("yyyy-MM-dd HH:mm:ss")));
                        prm[5] = new SQLiteParameter("@Deposit", "0");

                        strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,Deposit=@Deposit WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prm);
                    }
                    else
                    {
                        prm = new SQLiteParameter[6];
                        //台号
                        prm[0] = new SQLiteParameter("@TableID", (strTableID));
                        //餐台状态
                        prm[1] = new SQLiteParameter("@TableState", (3));
                        //账单号
                        prm[2] = new SQLiteParameter("@InputID", "");
                        prm[3] = new SQLiteParameter("@Amount", "0");
                        //就座时间
                        prm[4] = new SQLiteParameter("@CheckInTime", (dt.ToString("yyyy-MM-dd HH:mm:ss")));
                        prm[5] = new SQLiteParameter("@Deposit", "0");

                        strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,Deposit=@Deposit WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql, prm);
                    }
                }
                // Reached only when every step above succeeded; an exception skips it and goes
                // straight to the catch and finally blocks. The receipt work below runs after this
                // call.
                SqlHelper.EndTransaction(true);
                
                //打印收款小票
                ReportParameter[] prms = new ReportParameter[7];
                // Seven report parameters feed the receipt. PriceA is sent empty, and the detail
                // lines travel in InType.
                prms[0] = new ReportParameter("InputID", "账单号：" + this.txtInputID.Text.Trim());

                // The table line lists txtTable first, then every other table in arrIncludeTable.
                // Example: txtTable A1 with entries for A1 and A3 prints "A1,A3".
                strTableID = this.txtTable.Text;
                for (int i = 0; i < arrIncludeTable.Count; i++)
                {
                    if (this.txtTable.Text.Trim() != arrIncludeTable[i].ToString().Split(',')[1].Trim())
                    {
                        strTableID = strTableID + "," + arrIncludeTable[i].ToString().Split(',')[1];
                    }
                }

                prms[1] = new ReportParameter("TableID", "餐台号：" + strTableID + "   [" + this.txtGuestCount.Text + "位]");
                
                prms[2] = new ReportParameter("PriceA", "");
                string strCheck = "";

                // priceCard starts at txtPriceY, and each positive non-cash payment and txtSy
                // amount is subtracted as its line is added. Example: 200 with card 50 and coupon
                // 20 leaves 130, printed as the amount payable for type "0".
                Decimal priceCard = Convert.ToDecimal(this.txtPriceY.Text);

                strCheck += "消费 总 额：" + this.txtPrice.Text + "\r\n";
                // The minimum-spend line appears only when the consumption total is below txtMin.
                if (Convert.ToDecimal(this.txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)))
                {
                    strCheck += "最低 消 费：" + this.txtMin.Text + "\r\n";
                }

                if (Convert.ToDecimal(this.txtDeposit.Text) > 0)
                {
                    strCheck += "押金 金 额：" + this.txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(this.txtService.Text) > 0)
                {
                    strCheck += "服  务  费：" + this.txtService.Text + "\r\n";
                }
                // The discount line's label depends on cmbDisCount's value and on whether
                // txtName.Tag is empty; the amount printed is txtSale in every case.
                if (Convert.ToDecimal(this.txtSale.Text) > 0)
                {
                    if (this.cmbDisCount.SelectedValue.ToString() == "0")
                    {
                        strCheck += "会员卡打折：" + this.txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (this.txtName.Tag.ToString().Trim() == "")
                        {
                            strCheck += "方案 打 折：" + this.txtSale.Text + "\r\n";
                        }
                        else
                        {
                            strCheck += "打折方案/会员卡打折：" + this.txtSale.Text + "\r\n";
                        }
                    }
                }
                if (Convert.ToDecimal(this.txtCard.Text) > 0)
                {
                    strCheck += "存储卡支付：" + this.txtCard.Text + "\r\n";
                    priceCard -= Convert.ToDecimal(this.txtCard.Text);
                }
                if (Convert.ToDecimal(this.txtCoupon.Text) > 0)
                {
                    strCheck += "代金卷卡支付：" + this.txtCoupon.Text + "\r\n";
                    priceCard -= Convert.ToDecimal(this.txtCoupon.Text);
                }
                if (Convert.ToDecimal(this.txtBank.Text) > 0)
                {
                    strCheck += "银行卡支付：" + this.txtBank.Text + "\r\n";
                    priceCard -= Convert.ToDecimal(this.txtBank.Text);
                }
                if (Convert.ToDecimal(this.txtGua.Text) > 0)
                {
                    strCheck += "单位 挂 账：" + this.txtGua.Text + "\r\n";
                    priceCard -= Convert.ToDecimal(this.txtGua.Text);
                }
                if (Convert.ToDecimal(this.txtSy.Text) > 0)
                {
                    strCheck += "任意 打 折：" + this.txtSy.Text + "\r\n";
                    priceCard -= Convert.ToDecimal(this.txtSy.Text);
                }

                // For type "0" the receipt shows priceCard as payable, txtPriceF as cash and
                // txtPriceL as change. For other types it shows moling, then txtJEDJ as both
                // payable and cash, with change fixed at 0.0.
                if (type == "0")
                {
                    strCheck += "应付 金 额：" + priceCard.ToString("0.0") + "\r\n";

                    strCheck += "实收 现 金：" + Convert.ToDecimal(this.txtPriceF.Text).ToString("0.0") + "\r\n";
                    strCheck +=     "找零 金 额：" + Convert.ToDecimal(this.txtPriceL.Text).ToString("0.0");
                }
                else
                {
                    strCheck += "抹零 金 额：" + moling.ToString("0.0") + "\r\n";
                    strCheck += "应付 金 额：" + Convert.ToDecimal(this.txtJEDJ.Text).ToString("0.0") + "\r\n";

                    strCheck += "实收 现 金：" + Convert.ToDecimal(this.txtJEDJ.Text).ToString("0.0") + "\r\n";
                    strCheck +=     "找零 金 额：0.0";

                }

                prms[3] = new ReportParameter("InType",strCheck);
                prms[4] = new ReportParameter("InUser", "收银员：" + TortaVo.RENRONIX.Common.Function.ParamInfo.USER_NAME);
                prms[5] = new ReportParameter("InTime", "收银时间：" + dt.ToString());
                prms[6] = new ReportParameter("Msg", TortaVo.RENRONIX.Common.Function.ParamInfo.SHOP_NM + "(Tel:" + TortaVo.RENRONIX.Common.Function.ParamInfo.PHONE + ")");
                // Line items come from the grid. BuyFlag 1 or 5 prints SPrice × Counts as its
                // amount. Flags 2 and 4 print only when PRINTBACK is "0", and flag 3 always
                // prints; these three carry a suffix on the name and an amount of 0.0. Rows with
                // any other flag are left off the receipt.
                DsReport.CheckOutDataTable objTable = new DsReport.CheckOutDataTable();
                for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                {
                    if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DsReport.CheckOutRow newRow = objTable.NewCheckOutRow();
                        newRow["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        // NUM shows price and count, for example "12.5×2", and PC shows their
                        // product with one decimal, "25.0".
                        newRow["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        newRow["PC"] = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        objTable.AddCheckOutRow(newRow);
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTBACK == "0")
                        {
                            DsReport.CheckOutRow newRow = objTable.NewCheckOutRow();
                            newRow["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            newRow["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();

                            newRow["PC"] = "0.0";
                            objTable.AddCheckOutRow(newRow);
                        }
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTBACK == "0")
                        {
                            DsReport.CheckOutRow newRow = objTable.NewCheckOutRow();
                            newRow["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            newRow["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();

                            newRow["PC"] = "0.0";
                            objTable.AddCheckOutRow(newRow);
                        }
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DsReport.CheckOutRow newRow = objTable.NewCheckOutRow();
                        newRow["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        newRow["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        newRow["PC"] = "0.0";
                        objTable.AddCheckOutRow(newRow);
                    }

                }

                // PrintCheckOutTag runs PRINTPAGE0 times with the same table and parameters; a
                // value of 0 prints nothing. The form closes only after printing, so a print error
                // leaves it open.
                for (int i = 0; i < System.Convert.ToInt32(TortaVo.RENRONIX.Common.Function.ParamInfo.PRINTPAGE0); i++)
                {
                    PrintCheckOutTag(objTable, prms);
                }

                this.Close();
            }
            catch (Exception ex)
            {
                // Exceptions propagate to the caller after the finally block runs.
                throw ex;
            }
            finally
            {
                // Runs on every exit from the try block: the two validation returns, a completed
                // checkout and an exception.
                SqlHelper.EndTransaction(false);
            }
        }

        /// <summary>
        /// 将文本转为SQL字符串字面量内容（单引号加倍）
        /// </summary>
        private static string SqlLiteral(string value)
        {
            // Doubling each single quote keeps the value inside its quoted literal in both SQLite
            // statement text and DataTable.Select filters. Example: it's becomes it''s, and null
            // becomes an empty string.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
