/*
 * Settles a bill inside one database transaction and then prints a receipt; the bill can belong to
 * one table or to a group of joined tables. GetCheckOut reads the form's payment fields and copies
 * every consumption row into the archive through GetInsertTBEndConsumList, then deletes the live
 * rows. For each bill it then writes waiter bonuses, member point and balance changes, card and
 * credit-account transactions, the closed bill through GetUpdateTBCheckInQuery, and the released
 * table state. Only the bill that matches the main InputID carries the money fields. The other
 * bills in a group are closed with zeros. After the commit, the receipt is built from the screen
 * values and printed PRINTPAGE0 times through PrintCheckOutTag, and the form then closes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.Data.SQLite;
using System.Data;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
	#region CheckOutST
	/// <summary>
	/// 【结账】类
	/// </summary>
	public partial class CheckOutST : BaseForm
	{
        /// <summary>
        /// A type of "0" selects the cash path: change must not be negative, no rounding-off is
        /// stored, and received cash is the amount tendered minus change. Any other value takes the
        /// txtJEDJ path. moling is stored as DJDisCount and printed only for types other than "0".
        /// Nothing is returned. A successful run ends with the form closing, and a refused one
        /// returns with the form still open.
        /// </summary>
        private void GetCheckOut(string type, decimal moling)
        {
            string strSQL = "";
            SQLiteParameter[] arrParam;
            SQLiteParameter[] arrSubParam;
            DataTable dt;
            DataTable dtConsum;
            // arrInt collects one comma-joined string per bill to be settled. Either the
            // single-table branch or the joined branch fills it, and both the bonus loop and the
            // receipt's table list read it.
            ArrayList arrInt = new ArrayList();
            string strInputID = "";
            string strTableID = "";
            // strMenberID never holds a member ID in this method. It is reused as the running
            // amount due while the receipt text is built.
            string strMenberID = "";
            // strMainInputID marks which bill receives the payment fields. It holds the single
            // bill's InputID, or the GroupID when tables are joined.
            string strMainInputID = "";
            // strSupID holds the last serial read from the database, and then the next serial, for
            // card and credit transactions.
            string strSupID = "";
            string strDelSQL = "";
            // strDate is reused. It first holds the earliest shift start and later the receipt
            // body text.
            string strDate = "";
            // arrDelParam gathers one SQLiteParameter per bill, so the DELETE stays parameterized
            // while its WHERE clause grows with the number of bills.
            ArrayList arrDelParam = new ArrayList();

            try
            {
                // Server time is used for every timestamp, serial month and business day below, so
                // all terminals agree.
                DateTime theTime = this.sqlCommon.GetServerTime();

                // A cash settlement (type "0") is refused while change is negative, meaning the
                // tendered amount is short. The focus moves to the tendered box.
                if (Convert.ToDecimal(this.txtPriceL.Text) < 0 && type == "0")
                {
                    // Nothing has been written yet, so returning here leaves the database
                    // unchanged. The finally block still runs on this return.
                    ShowMessge(1, "付款金额不足，不能结帐！");
                    this.txtPriceF.Focus();
                    this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
                    // txt tracks which input box is highlighted. The old box is reset to white
                    // before txtPriceF becomes the highlighted one.
                    txt.BackColor = Color.White;
                    txt = this.txtPriceF;
                    txt.BackColor = Color.LightYellow;
                    return;
                }

                // Any manual discount above zero requires a memo.
                if (this.txtSy.Text.Trim() != "")
                {
                    // A non-numeric entry makes Convert.ToDecimal throw before any database work
                    // starts.
                    if (Convert.ToDecimal(this.txtSy.Text) > 0)
                    {
                        if (this.txtMemo.Text.Trim() == "")
                        {
                            // The form stays open with the typed values, so the cashier can add a
                            // memo and settle again.
                            ShowMessge(1, "请输入进行任意打折的备注信息！");
                            return;
                        }
                    }
                }

                // Every database write in this method happens between this call and
                // EndTransaction(true). The validation above runs before it.
                SqlHelper.BeginTransaction();
                #region 单台结账
                // An empty btnOK.Tag means a single table. Otherwise it holds the GroupID of
                // joined tables.
                if (this.btnOK.Tag.ToString().Trim() == "")
                {
                    // The single-table path takes the bill from txtInputID and the service charge
                    // already shown in txtService. It does not compute the charge the way the
                    // joined path does.
                    this.strQuery = "SELECT UserID FROM TBTableList WHERE TableID='" + SqlLiteralText(this.txtTable.Text) + "'";
                    // The result is tested against DBNull, so a NULL UserID column becomes waiter
                    // "0" in the arrInt entry.
                    object objUserID = SqlHelper.ExecuteScalar(CommandType.Text, this.strQuery);

                    // A table without a waiter is recorded with UserID "0".
                    if (objUserID is DBNull)
                    {
                        // inputid,tableid,0,服务费
                        arrInt.Add(this.txtInputID.Text.Trim() + "," + this.txtTable.Text + ",0," + this.txtService.Text);
                    }
                    else
                    {
                        // inputid,tableid,userid,服务费
                        arrInt.Add(this.txtInputID.Text.Trim() + "," + this.txtTable.Text + "," + objUserID.ToString() + "," + this.txtService.Text);
                    }

                    // 获取消费列表
                    this.strQuery = "SELECT * FROM TBConsumList WHERE InputID='" + SqlLiteralText(this.txtInputID.Text.Trim()) + "'";
                    //删除消费列表
                    strDelSQL = "DELETE FROM TBConsumList WHERE InputID=@InputID0";
                    // Index 0 matches the @InputID0 placeholder, which is the same name the joined
                    // path uses for its first bill.
                    arrDelParam.Add(new SQLiteParameter("@InputID0", this.txtInputID.Text.Trim()));
                    // Here the paying bill is the one on screen, so the bonus loop later gives it
                    // the full payment fields.
                    strMainInputID = this.txtInputID.Text.Trim();
                }
                #endregion

                #region 桌位并台结账
                else
                {
                    // select 
                    // InputID,
                    // TableID, 
                    // 最低消费 (select BaseConsume where TypeID In (select TableType where TableID=tableid))
                    // 服务费   (select Service    where TypeID In (select TableType where TableID=tableid))
                    // UserID   (select UserID     where TableID=tableid)
                    // 消费     (select Amount     where TableID=tableid)
                    // from tbCheckIn 
                    // where GroupID='" + this.btnOK.Tag.ToString().Trim() + "'" 
                    this.strQuery = "SELECT InputID,TableID,(SELECT BaseConsume FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) BaseConsume,(SELECT Service FROM TBTableType WHERE TypeID IN (SELECT TableType FROM TBTableList WHERE TableID=TBCheckIn.TableID)) Service,(SELECT UserID FROM TBTableList WHERE TableID=TBCheckIn.TableID) UserID,(SELECT Amount FROM TBTableList WHERE TableID=TBCheckIn.TableID) Amount FROM TBCheckIn WHERE GroupID='" + SqlLiteralText(this.btnOK.Tag.ToString().Trim()) + "'";
                    // Each row is one bill in the group. The subqueries fetch the table type's
                    // minimum charge and service rate, the table's waiter and its current Amount,
                    // so the service charge can be worked out table by table.
                    dt = SqlHelper.ExecuteTables(CommandType.Text, this.strQuery);
                    this.strQuery = "SELECT * FROM TBConsumList WHERE ";
                    strDelSQL = "DELETE FROM TBConsumList WHERE ";
                    // strService is rewritten on every pass, so each arrInt entry carries its own
                    // table's charge and not the previous table's.
                    string strService = "0";
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The test is strictly greater. When spend equals the minimum, the else
                        // branch runs and gives the same figure.
                        if (Convert.ToDecimal(dt.Rows[i]["Amount"].ToString()) > Convert.ToDecimal(dt.Rows[i]["BaseConsume"].ToString()))
                        {
                            // Service charge is the table type's rate applied to whichever is
                            // larger, the spend or the minimum charge, kept to one decimal. For
                            // example, Amount 180, BaseConsume 200 and Service 0.1 give 200 × 0.1
                            // = "20.0".
                            strService = Convert.ToDecimal(Convert.ToDecimal(dt.Rows[i]["Amount"].ToString()) * Convert.ToDecimal(dt.Rows[i]["Service"].ToString())).ToString("0.0");
                        }
                        else
                        {
                            strService = Convert.ToDecimal(Convert.ToDecimal(dt.Rows[i]["BaseConsume"].ToString()) * Convert.ToDecimal(dt.Rows[i]["Service"].ToString())).ToString("0.0");
                        }

                        // UserID comes from a scalar subquery. A missing or NULL value reads as
                        // DBNull, whose text is empty, so it becomes waiter "0".
                        if (dt.Rows[i]["UserID"].ToString().Trim() == "")
                        {
                            arrInt.Add(dt.Rows[i]["InputID"].ToString() + "," + dt.Rows[i]["TableID"].ToString() + ",0," + strService);
                        }
                        else
                        {
                            arrInt.Add(dt.Rows[i]["InputID"].ToString() + "," + dt.Rows[i]["TableID"].ToString() + "," + dt.Rows[i]["UserID"].ToString() + "," + strService);
                        }

                        // For two bills A and B, the query ends as "... InputID='A' OR
                        // InputID='B' OR " before it is trimmed.
                        this.strQuery += " InputID='" + SqlLiteralText(dt.Rows[i]["InputID"].ToString()) + "' OR ";
                        // Each bill in the group gets its own numbered parameter (@InputID0,
                        // @InputID1, ...). The index matches the parameter added to arrDelParam on
                        // the next line.
                        strDelSQL += " InputID=@InputID" + i + " OR ";
                        // Parameter names and the placeholders in strDelSQL share the loop index,
                        // so adding or skipping a bill must keep both in step.
                        arrDelParam.Add(new SQLiteParameter("@InputID" + i, dt.Rows[i]["InputID"].ToString()));
                    }

                    // Removes the trailing "OR " left after the last table so the WHERE clause
                    // ends on a condition. The DELETE text below is trimmed the same way, so both
                    // statements cover the same InputIDs.
                    this.strQuery = this.strQuery.Substring(0, this.strQuery.Length - 3);
                    // For two bills this leaves "DELETE FROM TBConsumList WHERE  InputID=@InputID0
                    // OR  InputID=@InputID1 ".
                    strDelSQL = strDelSQL.Substring(0, strDelSQL.Length - 3);
                    // In this path the bill whose InputID equals the GroupID is the one treated as
                    // paying in the bonus loop. Every other bill in the group gets zeroed money
                    // fields.
                    strMainInputID = this.btnOK.Tag.ToString().Trim();
                }
                #endregion

                // Reads every consumption row of all bills being settled, before the DELETE
                // further down removes them.
                dtConsum = SqlHelper.ExecuteTables(CommandType.Text, this.strQuery);
                // dt now holds the grid's rows, which are used for the ZPrice lookup.
                dt = (DataTable)this.gvConsum.DataSource;

                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    // A new array is built per row, in the positional order of the statement
                    // returned by GetInsertTBEndConsumList. @SettleType at index 21 is the only
                    // value taken from neither the row nor the grid.
                    arrParam = new SQLiteParameter[22];
                    arrParam[0] = new SQLiteParameter("@InputID", dtConsum.Rows[i]["InputID"].ToString());
                    arrParam[1] = new SQLiteParameter("@OrderNo", dtConsum.Rows[i]["OrderNo"].ToString());
                    arrParam[2] = new SQLiteParameter("@MenuID", dtConsum.Rows[i]["MenuID"].ToString());
                    arrParam[3] = new SQLiteParameter("@SPrice", dtConsum.Rows[i]["SPrice"].ToString());
                    // The grid may hold a changed per-item price (ZPrice) for this bill and order
                    // line. When the grid has no matching row, the archived ZPrice falls back to
                    // the list price SPrice.
                    DataRow[] drTemp = dt.Select("InputID='" + dtConsum.Rows[i]["InputID"].ToString() + "' AND OrderNo='" + dtConsum.Rows[i]["OrderNo"].ToString() + "'");

                    // When several grid rows match, only the first one's ZPrice is used.
                    if (drTemp.Length > 0)
                    {
                        arrParam[4] = new SQLiteParameter("@ZPrice", drTemp[0]["ZPrice"].ToString());
                    }
                    else
                    {
                        arrParam[4] = new SQLiteParameter("@ZPrice", dtConsum.Rows[i]["SPrice"].ToString());
                    }

                    arrParam[5] = new SQLiteParameter("@CPrice", dtConsum.Rows[i]["CPrice"].ToString());
                    arrParam[6] = new SQLiteParameter("@MPrice", dtConsum.Rows[i]["MPrice"].ToString());
                    arrParam[7] = new SQLiteParameter("@Rate", dtConsum.Rows[i]["Rate"].ToString());
                    // BuyTime is parsed and re-formatted, so every archived row stores the same
                    // "yyyy-MM-dd HH:mm:ss" text however the value was read.
                    arrParam[8] = new SQLiteParameter("@BuyTime", Convert.ToDateTime(dtConsum.Rows[i]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                    // BuyFlag is copied unchanged. The receipt loop later reads BuyFlag from the
                    // grid, not from this archive, to decide how each item prints.
                    arrParam[9] = new SQLiteParameter("@BuyFlag", dtConsum.Rows[i]["BuyFlag"].ToString());
                    arrParam[10] = new SQLiteParameter("@TargetID", dtConsum.Rows[i]["TargetID"].ToString());
                    arrParam[11] = new SQLiteParameter("@BuyType", dtConsum.Rows[i]["BuyType"].ToString());
                    arrParam[12] = new SQLiteParameter("@Counts", dtConsum.Rows[i]["Counts"].ToString());
                    arrParam[13] = new SQLiteParameter("@CountFlag", dtConsum.Rows[i]["CountFlag"].ToString());
                    arrParam[14] = new SQLiteParameter("@InUser", dtConsum.Rows[i]["InUser"].ToString());
                    arrParam[15] = new SQLiteParameter("@TerminalID", dtConsum.Rows[i]["TerminalID"].ToString());
                    arrParam[16] = new SQLiteParameter("@Memos", dtConsum.Rows[i]["Memos"].ToString());
                    arrParam[17] = new SQLiteParameter("@PlaceID", dtConsum.Rows[i]["PlaceID"].ToString());
                    arrParam[18] = new SQLiteParameter("@MenuType", dtConsum.Rows[i]["MenuType"].ToString());
                    arrParam[19] = new SQLiteParameter("@UnitID", dtConsum.Rows[i]["UnitID"].ToString());
                    arrParam[20] = new SQLiteParameter("@ClassID", dtConsum.Rows[i]["ClassID"].ToString());
                    // The archive row keeps the settlement type of this checkout.
                    arrParam[21] = new SQLiteParameter("@SettleType", type);
                    // One insert runs per consumption row. An exception here ends the method
                    // through finally before the DELETE runs.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBEndConsumList(), arrParam);
                }

                // The delete runs only after every consumption row has been copied into the
                // archive above. Running it first would leave nothing to archive.
                SqlHelper.ExecuteNonQuery(CommandType.Text, strDelSQL, (SQLiteParameter[])arrDelParam.ToArray(typeof(SQLiteParameter)));

                #region 服务员提成计算
                // Each arrInt entry is "InputID,TableID,UserID,Service". UserID "0" means no
                // waiter is assigned. None of the fields may contain a comma, or the Split indexes
                // below shift.
                for (int i = 0; i < arrInt.Count; i++)
                {
                    // Split is recomputed from the same string each time a field is needed. Fields
                    // are read by position 0 to 3, as InputID, TableID, UserID and Service.
                    strInputID = arrInt[i].ToString().Split(',')[0];
                    strTableID = arrInt[i].ToString().Split(',')[1];

                    // The 33 parameters feed the statement from GetUpdateTBCheckInQuery. The
                    // branches below fill the slots by index and not in order, so a change to one
                    // slot must keep its position.
                    arrParam = new SQLiteParameter[33];
                    arrParam[0] = new SQLiteParameter("InputID", strInputID);
                    // 账单是此次结账账单
                    if (strInputID == strMainInputID)
                    {
                        // ConsumPrice and BaseConsume are taken from the screen totals, not from
                        // the TBTableList values read earlier.
                        arrParam[1] = new SQLiteParameter("@ConsumPrice", this.txtPrice.Text);
                        arrParam[2] = new SQLiteParameter("@BaseConsume", this.txtMin.Text);
                        // For a single table this is txtService's text. For a joined group it is
                        // the per-table charge computed from Amount, BaseConsume and the service
                        // rate.
                        arrParam[3] = new SQLiteParameter("@Service", arrInt[i].ToString().Split(',')[3]);
                        // 服务费大于0
                        if (Convert.ToDecimal(arrInt[i].ToString().Split(',')[3]) > 0)
                        {
                            // 账单服务员存在
                            if (arrInt[i].ToString().Split(',')[2].Trim() != "0")
                            {
                                // A bonus row is written only when the service charge is positive
                                // and a waiter is assigned. It credits that waiter with the whole
                                // service charge of this bill.
                                arrSubParam = new SQLiteParameter[3];
                                arrSubParam[0] = new SQLiteParameter("@UserID", arrInt[i].ToString().Split(',')[2].Trim());
                                arrSubParam[1] = new SQLiteParameter("@InputID", arrInt[i].ToString().Split(',')[0]);
                                arrSubParam[2] = new SQLiteParameter("@Service", arrInt[i].ToString().Split(',')[3]);

                                // 赠送奖金
                                strSQL = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);
                            }
                        }
                        // 消费大于最低消费
                        if (Convert.ToDecimal(this.txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)))
                        {
                            // 应收金额 = 消费金额 + 服务费
                            arrParam[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(this.txtService.Text));
                        }
                        else
                        {
                            // 应收金额 = 最低消费 + 服务费
                            arrParam[4] = new SQLiteParameter("@SumShould", Convert.ToDecimal(this.txtMin.Text) + Convert.ToDecimal(this.txtService.Text));
                        }

                        // 会员卡打折
                        arrParam[5] = new SQLiteParameter("@CardDisCount", this.txtSale.Text);
                        // MenberID starts empty. The discount card, the point card and the
                        // stored-value card branches below may each overwrite it, and the last one
                        // to run wins.
                        arrParam[13] = new SQLiteParameter("@MenberID", "");

                        // These are the default point fields. The point branches below replace
                        // them when a rate is set.
                        arrParam[8] = new SQLiteParameter("@PointCard", "");
                        arrParam[9] = new SQLiteParameter("@PointNum", "0");
                        // A positive card discount records the discount type from lbUser.Tag ("0"
                        // is stored as empty) and, when a card was looked up, the card number.
                        if (Convert.ToDecimal(this.txtSale.Text) > 0)
                        {
                            // Indexes 6 and 7 are filled on both sides of the discount test, so
                            // every path sets DisCountType and DisCountCard.
                            if (this.lbUser.Tag.ToString().Trim() == "0")
                            {
                                arrParam[6] = new SQLiteParameter("@DisCountType", "");
                            }
                            else
                            {
                                arrParam[6] = new SQLiteParameter("@DisCountType", this.lbUser.Tag.ToString());
                            }

                            // An empty btnFind.Tag means no card was looked up. Then both the card
                            // number and the point accrual nested in the else branch are skipped,
                            // even when txtPoint.Tag holds a rate.
                            if (this.btnFind.Tag.ToString().Trim() == "")
                            {
                                arrParam[7] = new SQLiteParameter("@DisCountCard", "");
                            }
                            else
                            {
                                // A txtDisCount.Tag of "" or "0" records no discount card, yet the
                                // point accrual below still runs when a rate is set.
                                if (this.txtDisCount.Tag.ToString().Trim() == "" || this.txtDisCount.Tag.ToString().Trim() == "0")
                                {
                                    arrParam[7] = new SQLiteParameter("@DisCountCard", "");
                                }
                                else
                                {
                                    arrParam[7] = new SQLiteParameter("@DisCountCard", this.btnFind.Tag.ToString().Trim());
                                    // MenberID becomes the member behind the discount card, taken
                                    // from txtName.Tag.
                                    arrParam[13] = new SQLiteParameter("@MenberID", this.txtName.Tag);
                                }

                                #region 积分计算
                                // Points are earned only when txtPoint.Tag holds a non-zero rate.
                                if (this.txtPoint.Tag == null || this.txtPoint.Tag.ToString().Trim() == "" || this.txtPoint.Tag.ToString().Trim() == "0")
                                {
                                    arrParam[8] = new SQLiteParameter("@PointCard", "");
                                    arrParam[9] = new SQLiteParameter("@PointNum", "0");
                                }
                                else
                                {
                                    arrParam[13] = new SQLiteParameter("@MenberID", this.txtName.Tag);
                                    // States is set to 'U' on every member update in this method,
                                    // together with the point or amount change.
                                    strSQL = "UPDATE TBMenberInfo SET Point=Point+@Point,States='U' WHERE MenberID=@MenberID";
                                    arrSubParam = new SQLiteParameter[2];
                                    arrSubParam[0] = new SQLiteParameter("@MenberID", this.txtName.Tag.ToString().Trim());
                                    // Points earned are (original total − voucher − manual
                                    // discount) × rate. For example, (300 − 50 − 10) × 0.5 = 120.
                                    // The same value is added to the member and stored on the
                                    // bill.
                                    arrSubParam[1] = new SQLiteParameter("@Point", (Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.txtCoupon.Text) - Convert.ToDecimal(this.txtSy.Text)) * Convert.ToDecimal(this.txtPoint.Tag.ToString().Trim()));
                                    // Points are added inside the transaction before the bill row
                                    // is written, so both are committed together.
                                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);
                                    arrParam[8] = new SQLiteParameter("@PointCard", this.txtName.Tag.ToString().Trim());
                                    // The stored PointNum repeats the formula instead of reusing
                                    // the sub-parameter, so a change to one expression must be
                                    // made in the other as well.
                                    arrParam[9] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.txtCoupon.Text) - Convert.ToDecimal(this.txtSy.Text)) * Convert.ToDecimal(this.txtPoint.Tag.ToString()));
                                }
                                #endregion
                            }
                        }
                        else
                        {
                            // With no card discount, both the type and the card are stored empty.
                            arrParam[6] = new SQLiteParameter("@DisCountType", "");
                            arrParam[7] = new SQLiteParameter("@DisCountCard", "");

                            #region 积分计算
                            // This is the same point accrual as above, used when there is no card
                            // discount.
                            if (this.txtPoint.Tag == null || this.txtPoint.Tag.ToString().Trim() == "" || this.txtPoint.Tag.ToString().Trim() == "0")
                            {
                                arrParam[8] = new SQLiteParameter("@PointCard", "");
                                arrParam[9] = new SQLiteParameter("@PointNum", "0");
                            }
                            else
                            {
                                // Unlike the discount branch, this path does not check
                                // btnFind.Tag, so points accrue to txtName.Tag whenever a rate is
                                // present.
                                arrParam[13] = new SQLiteParameter("@MenberID", this.txtName.Tag);
                                strSQL = "UPDATE TBMenberInfo SET Point=Point+@Point,States='U' WHERE MenberID=@MenberID";
                                arrSubParam = new SQLiteParameter[2];
                                arrSubParam[0] = new SQLiteParameter("@MenberID", this.txtName.Tag.ToString().Trim());
                                arrSubParam[1] = new SQLiteParameter("@Point", (Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.txtCoupon.Text) - Convert.ToDecimal(this.txtSy.Text)) * Convert.ToDecimal(this.txtPoint.Tag.ToString().Trim()));
                                SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);

                                arrParam[8] = new SQLiteParameter("@PointCard", this.txtName.Tag.ToString().Trim());
                                arrParam[9] = new SQLiteParameter("@PointNum", (Convert.ToDecimal(this.txtPriceY.Text) - Convert.ToDecimal(this.txtCoupon.Text) - Convert.ToDecimal(this.txtSy.Text)) * Convert.ToDecimal(this.txtPoint.Tag.ToString()));
                            }
                            #endregion

                        }

                        // txtSy is stored as entered. The memo check at the top has already
                        // required a memo when it is positive.
                        arrParam[10] = new SQLiteParameter("@SuiyiDisCount", this.txtSy.Text);
                        // Rounding-off (moling) is recorded only for settlements whose type is not
                        // "0". A cash settlement stores 0.
                        if (type == "0")
                        {
                            arrParam[11] = new SQLiteParameter("@DJDisCount", "0");
                        }
                        else
                        {
                            // For example, moling 0.5 with type "1" stores 0.5. The same
                            // settlement paid as type "0" stores "0".
                            arrParam[11] = new SQLiteParameter("@DJDisCount", moling);
                        }

                        // ReceivedCard keeps the stored-value amount text as shown. The zero test
                        // below decides whether the card is charged.
                        arrParam[12] = new SQLiteParameter("@ReceivedCard", this.txtCard.Text);
                        // A stored-value amount of 0 means no card was used, so no member balance
                        // changes and no card transaction is written.
                        if (Convert.ToDecimal(this.txtCard.Text) == 0)
                        {
                            arrParam[14] = new SQLiteParameter("@CardID", "");
                        }
                        else
                        {
                            // The stored-value card's member replaces any MenberID set by the
                            // discount or point branches above.
                            arrParam[13] = new SQLiteParameter("@MenberID", this.txtCard.Tag);
                            arrParam[14] = new SQLiteParameter("@CardID", this.chkCard.Tag);
                            // rdoCC selects a deduction from the money balance. Otherwise the same
                            // figure is taken off the member's points.
                            if (this.rdoCC.Checked)
                            {
                                // Amount is reduced by txtCard's figure. For example, a balance of
                                // 500 paying 120 leaves 380, and the transaction row below reads
                                // that 380 back.
                                strSQL = "UPDATE TBMenberInfo SET Amount=Amount-@Amount,States='U' WHERE MenberID=@MenberID";
                                arrSubParam = new SQLiteParameter[2];
                                arrSubParam[0] = new SQLiteParameter("@MenberID", this.txtCard.Tag.ToString());
                                arrSubParam[1] = new SQLiteParameter("@Amount", this.txtCard.Text);
                                SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);
                            }
                            else
                            {
                                // With rdoCC unchecked, txtCard's figure counts as points. For
                                // example, 300 points minus 120 leaves 180.
                                strSQL = "UPDATE TBMenberInfo SET Point=Point-@Point,States='U' WHERE MenberID=@MenberID";
                                arrSubParam = new SQLiteParameter[2];
                                arrSubParam[0] = new SQLiteParameter("@MenberID", this.txtCard.Tag.ToString());
                                arrSubParam[1] = new SQLiteParameter("@Point", this.txtCard.Text);
                                SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);
                            }

                            #region 加流水
                            arrSubParam = new SQLiteParameter[25];
                            // Transaction numbers are SHOP_ID + yyyyMM + a 4-digit counter,
                            // counted per member and per month. The first in a month ends "0001".
                            // After that the last 4 digits of the current maximum are incremented,
                            // e.g. "...0007" becomes "...0008". Past 9999 the counter formats as 5
                            // digits.
                            this.strQuery = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + SqlLiteralText(this.txtCard.Tag.ToString()) + "' AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")='" + ParamInfo.SHOP_ID + "' AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + theTime.ToString("yyyyMM") + "'";
                            // MAX over no rows returns NULL, and DBNull.ToString() gives an empty
                            // string. That empty result selects the first-serial branch.
                            strSupID = SqlHelper.ExecuteScalar(CommandType.Text, this.strQuery).ToString();
                            if (strSupID.Trim() == "")
                            {
                                strSupID = ParamInfo.SHOP_ID + theTime.ToString("yyyyMM") + "0001";
                            }
                            else
                            {
                                // The prefix is rebuilt from SHOP_ID and the current month of
                                // theTime. It is not copied from the old serial, and only the last
                                // 4 digits of the old serial are parsed.
                                strSupID = ParamInfo.SHOP_ID + theTime.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(strSupID.Substring(strSupID.Length - 4)) + 1)).ToString("0000");
                            }
                            arrSubParam[0] = new SQLiteParameter("@MenberID", this.txtCard.Tag.ToString());
                            arrSubParam[1] = new SQLiteParameter("@OrderID", strSupID);
                            // CardID comes from chkCard.Tag, the same value stored on the bill at
                            // index 14.
                            arrSubParam[2] = new SQLiteParameter("@CardID", this.chkCard.Tag);
                            arrSubParam[3] = new SQLiteParameter("@ShopName", ParamInfo.SHOP_NM);
                            if (this.rdoCC.Checked)
                            {
                                // Flag "3" marks a money payment and "5" a points payment.
                                arrSubParam[4] = new SQLiteParameter("@Flag", "3");
                            }
                            else
                            {
                                arrSubParam[4] = new SQLiteParameter("@Flag", "5");
                            }
                            // Fields that do not apply to a consumption payment are written as
                            // zero or empty.
                            arrSubParam[5] = new SQLiteParameter("@AmountInOut", "0");
                            arrSubParam[6] = new SQLiteParameter("@AmountService", "0");
                            // InputID here is the screen's bill, the same one printed on the
                            // receipt.
                            arrSubParam[7] = new SQLiteParameter("@InputID", this.txtInputID.Text.Trim());
                            // The consumption amount is the amount due computed for this bill.
                            arrSubParam[8] = new SQLiteParameter("@AmountConsum", arrParam[4].Value);
                            if (this.rdoCC.Checked)
                            {
                                arrSubParam[9] = new SQLiteParameter("@AmountMoney", this.txtCard.Text);
                                arrSubParam[10] = new SQLiteParameter("@AmountPoint", "0");
                            }
                            else
                            {
                                arrSubParam[9] = new SQLiteParameter("@AmountMoney", "0");
                                arrSubParam[10] = new SQLiteParameter("@AmountPoint", this.txtCard.Text);
                            }
                            arrSubParam[11] = new SQLiteParameter("@GoodsID", "");
                            arrSubParam[12] = new SQLiteParameter("@GoodsNum", "0");
                            arrSubParam[13] = new SQLiteParameter("@MinusPoint", "0");
                            arrSubParam[14] = new SQLiteParameter("@MenberIDMobile", "");
                            arrSubParam[15] = new SQLiteParameter("@CardIDMobile", "");
                            arrSubParam[16] = new SQLiteParameter("@AmountMobile", "0");
                            // Balances are read after the deduction above, so the transaction
                            // records the balance remaining after this payment. A missing member
                            // records 0 and 0.
                            strSQL = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + SqlLiteralText(this.txtCard.Tag.ToString()) + "'";
                            // dt is reused here. The shift lookup reassigns it before it is read
                            // again.
                            dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                            if (dt.Rows.Count == 0)
                            {
                                arrSubParam[17] = new SQLiteParameter("@AmountBalance", "0");
                                arrSubParam[18] = new SQLiteParameter("@PointBalance", "0");
                            }
                            else
                            {
                                arrSubParam[17] = new SQLiteParameter("@AmountBalance", dt.Rows[0]["Amount"].ToString());
                                arrSubParam[18] = new SQLiteParameter("@PointBalance", dt.Rows[0]["Point"].ToString());
                            }
                            arrSubParam[19] = new SQLiteParameter("@NewCardID", "");
                            // InDate and DownDate both come from theTime, in two different text
                            // formats.
                            arrSubParam[20] = new SQLiteParameter("@InDate", theTime.ToString("yyyy-MM-dd HH:mm:ss"));
                            arrSubParam[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                            arrSubParam[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                            arrSubParam[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                            arrSubParam[24] = new SQLiteParameter("@DownDate", theTime.ToString("yyyyMMddHHmmss"));
                            strSQL = "INSERT INTO TBCardBusiness ";
                            strSQL += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                            strSQL += "VALUES";
                            strSQL += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                            // The insert follows the balance update, so the recorded balances
                            // already include this payment and both writes share the transaction.
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);
                            #endregion
                        }
                        arrParam[15] = new SQLiteParameter("@ReceivedTicket", this.txtCoupon.Text);
                        arrParam[16] = new SQLiteParameter("@ReceivedIC", this.txtBank.Text);
                        // txtBank.Tag must not be null here. Its text is stored as the bank card
                        // number next to the IC amount.
                        arrParam[17] = new SQLiteParameter("@ICCardNO", this.txtBank.Tag.ToString().Trim());

                        arrParam[18] = new SQLiteParameter("@ReceivedCredit", this.txtGua.Text);
                        // txtGua.Tag is stored even when empty. The same empty test below decides
                        // whether the credit account is touched.
                        arrParam[19] = new SQLiteParameter("@CompanyID", this.txtGua.Tag.ToString().Trim());
                        // The credit account is used only when a company was chosen in txtGua.Tag.
                        if (this.txtGua.Tag.ToString().Trim() != "")
                        {
                            #region 流水号
                            // This uses the same SHOP_ID + yyyyMM + 4-digit numbering as the card
                            // transactions, counted per company.
                            strSQL = "SELECT MAX(OrderID) OrderID FROM TBCreditList WHERE CompanyID='" + SqlLiteralText(this.txtGua.Tag.ToString()) + "' AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")='" + ParamInfo.SHOP_ID + "' AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + theTime.ToString("yyyyMM") + "'";
                            // As with card serials, NULL from MAX turns into an empty string and
                            // starts the month at 0001.
                            strSupID = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();

                            if (strSupID.Trim() == "")
                            {
                                // Serials are counted per company, so two companies can each have
                                // a serial ending 0001 in the same month.
                                strSupID = ParamInfo.SHOP_ID + theTime.ToString("yyyyMM") + "0001";
                            }
                            else
                            {
                                strSupID = ParamInfo.SHOP_ID + theTime.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(strSupID.Substring(strSupID.Length - 4)) + 1)).ToString("0000");
                            }
                            #endregion

                            #region 记录挂账信息
                            arrSubParam = new SQLiteParameter[11];
                            arrSubParam[0] = new SQLiteParameter("@CompanyID", this.txtGua.Tag.ToString().Trim());
                            arrSubParam[1] = new SQLiteParameter("@OrderID", strSupID);
                            arrSubParam[2] = new SQLiteParameter("@InputID", this.txtInputID.Text.Trim());
                            // Amount is the bill's total due (SumShould). CreditAmount is only the
                            // part put on account.
                            arrSubParam[3] = new SQLiteParameter("@Amount", arrParam[4].Value);
                            arrSubParam[4] = new SQLiteParameter("@CreditAmount", this.txtGua.Text);
                            // The new credit balance is the company's previous balance held in
                            // chkGua.Tag plus this bill's credited amount. The company row below
                            // is set to the same figure.
                            arrSubParam[5] = new SQLiteParameter("@BalanceAmount", Convert.ToDecimal(this.chkGua.Tag) + Convert.ToDecimal(this.txtGua.Text));
                            arrSubParam[6] = new SQLiteParameter("@InDate", theTime.ToString("yyyy-MM-dd HH:mm:ss"));
                            arrSubParam[7] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                            arrSubParam[8] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                            arrSubParam[9] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                            arrSubParam[10] = new SQLiteParameter("@DownDate", theTime.ToString("yyyyMMddHHmmss"));
                            strSQL = "INSERT INTO TBCreditList (CompanyID,OrderID,InputID,Amount,CreditAmount,BalanceAmount,InDate,InUser,UserName0,UserName1,DownDate)VALUES(@CompanyID,@OrderID,@InputID,@Amount,@CreditAmount,@BalanceAmount,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                            // The list row keeps a running balance. The company row below is set
                            // to the same figure so the two agree.
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);
                            // Amount accumulates the total due of every credited bill, while
                            // CreditAmount is overwritten with the new balance instead of being
                            // incremented.
                            strSQL = "UPDATE TBCreditCompany SET Amount=Amount+@Amount,CreditAmount=@CreditAmount WHERE CompanyID=@CompanyID";
                            arrSubParam = new SQLiteParameter[3];
                            arrSubParam[0] = new SQLiteParameter("@CompanyID", this.txtGua.Tag.ToString().Trim());
                            arrSubParam[1] = new SQLiteParameter("@Amount", arrParam[4].Value);
                            // For example, chkGua.Tag 500 and txtGua 120 set CreditAmount to 620,
                            // which matches BalanceAmount on the list row.
                            arrSubParam[2] = new SQLiteParameter("@CreditAmount", Convert.ToDecimal(Convert.ToDecimal(this.chkGua.Tag) + Convert.ToDecimal(this.txtGua.Text)));
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);
                            #endregion
                        }

                        // Every bill closed here is marked settled, including the secondary bills
                        // of a joined group.
                        arrParam[20] = new SQLiteParameter("@IsSettle", "1");
                        arrParam[21] = new SQLiteParameter("@SettleType", type);
                        if (type == "0")
                        {
                            // For a cash settlement, cash received is the deposit plus the
                            // tendered amount minus change. For example, 100 + (200 − 30) = 270.
                            arrParam[22] = new SQLiteParameter("@ReceivedCash", (Convert.ToDecimal(this.txtDeposit.Text) + (Convert.ToDecimal(this.txtPriceF.Text) - Convert.ToDecimal(this.txtPriceL.Text))));
                        }
                        else
                        {
                            // Other settlement types count the deposit plus the txtJEDJ amount.
                            arrParam[22] = new SQLiteParameter("@ReceivedCash", (Convert.ToDecimal(this.txtDeposit.Text) + Convert.ToDecimal(this.txtJEDJ.Text)));
                        }
                        // A negative cash figure is stored as 0.
                        if (Convert.ToInt32(arrParam[22].Value) < 0)
                        {
                            // The test above goes through Convert.ToInt32, which rounds the
                            // decimal first. So −0.6 becomes −1 and is replaced here, while −0.4
                            // becomes 0 and is kept as −0.4.
                            arrParam[22].Value = "0";
                        }
                        // Cost and the MPrice total are summed from the grid as unit value ×
                        // quantity over all rows.
                        decimal cD = 0, mPrice = 0;
                        // For example, CPrice 8 × Counts 3 plus CPrice 5 × Counts 2 gives a
                        // SumCost of 34. MPrice is summed the same way.
                        for (int j = 0; j < this.gvConsum.Rows.Count; j++)
                        {
                            cD += Convert.ToDecimal(this.gvConsum.Rows[j].Cells["CPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[j].Cells["Counts"].Value);
                            mPrice += Convert.ToDecimal(this.gvConsum.Rows[j].Cells["MPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[j].Cells["Counts"].Value);
                        }
                        arrParam[23] = new SQLiteParameter("@SumCost", cD);
                        arrParam[24] = new SQLiteParameter("@MPrice", mPrice);
                        // The memo is saved on the paying bill. For a manual discount it was
                        // required to be non-empty at the top.
                        arrParam[25] = new SQLiteParameter("@Memos", this.txtMemo.Text);
                        arrParam[26] = new SQLiteParameter("@EndTime", theTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        // TBOrderList StartTime values are "HHmm" strings. The earliest one marks
                        // where the business day begins.
                        strSQL = "SELECT MIN(StartTime) FROM TBOrderList";
                        // StartTime is read as four-digit "HHmm" text here and in the shift
                        // parsing below. MIN over an empty table gives NULL, whose text is empty.
                        strDate = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();

                        if (strDate.Trim() == "")
                        {
                            // With no shifts defined, the business day is simply the calendar day
                            // of theTime.
                            arrParam[27] = new SQLiteParameter("@EndWorkTime", theTime.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            // Before the earliest shift start, the bill belongs to the previous
                            // business day. For example, with a first start of "0600", a checkout
                            // at 02:30 (230 < 600) is dated yesterday.
                            if (Convert.ToInt32(theTime.ToString("HHmm")) < Convert.ToInt32(strDate))
                            {
                                // AddDays(-1) crosses month and year boundaries, so an early
                                // checkout on the 1st is filed under the last day of the previous
                                // month.
                                arrParam[27] = new SQLiteParameter("@EndWorkTime", theTime.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                arrParam[27] = new SQLiteParameter("@EndWorkTime", theTime.ToString("yyyyMMdd"));
                            }
                        }
                        arrParam[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        arrParam[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        arrParam[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);

                        // Shifts are ordered by start time. Each shift runs from its own start up
                        // to the next shift's start. The last shift runs until the first shift's
                        // start on the following day.
                        strSQL = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        // dt is reused again. Its earlier contents are no longer needed at this
                        // point.
                        dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                        // With no shifts the order ID is "1". With a single shift that shift is
                        // always used.
                        if (dt.Rows.Count == 0)
                        {
                            arrParam[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (dt.Rows.Count == 1)
                        {
                            // With one shift no time test is made, so every checkout gets that
                            // shift's OrderID.
                            arrParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            // For example, with starts 0600, 1400 and 2200, a checkout at 23:00
                            // falls in the third shift.
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                if (j == dt.Rows.Count - 1)
                                {
                                    // && binds tighter than ||. So the last shift matches either
                                    // from its own start to the first shift's start on the next
                                    // day, or at any time before the first start today. With
                                    // starts 0600, 1400 and 2200, a checkout at 02:00 passes the
                                    // second test.
                                    if (Convert.ToDateTime(theTime.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= theTime
                                        && theTime < Convert.ToDateTime(theTime.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")
                                        || theTime < Convert.ToDateTime(theTime.ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        // There is no break. If more than one test passed, the
                                        // later shift's OrderID is the one kept.
                                        arrParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    // A middle shift matches when theTime lies from its own start
                                    // up to, but not including, the next start on the same
                                    // calendar day. With starts 0600 and 1400, a checkout at 09:15
                                    // falls in the first shift.
                                    if (Convert.ToDateTime(theTime.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= theTime
                                        && theTime < Convert.ToDateTime(theTime.ToString("yyyy-MM-dd ") + dt.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        arrParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                    }
                                }
                            }
                        }

                        // An empty invoice box is stored as "0".
                        if (this.txtInvoice.Text.Trim() == "")
                        {
                            arrParam[32] = new SQLiteParameter("Invoice", "0");
                        }
                        else
                        {
                            arrParam[32] = new SQLiteParameter("Invoice", this.txtInvoice.Text);
                        }
                    }
                    else
                    {
                        // Secondary bills in a joined settlement keep only their own service
                        // charge. All money fields are zeroed so the group total is not counted
                        // twice.
                        arrParam[1] = new SQLiteParameter("@ConsumPrice", "0");
                        arrParam[2] = new SQLiteParameter("@BaseConsume", "0");
                        // Secondary bills still record their own computed service charge, and
                        // their waiter still receives a bonus below.
                        arrParam[3] = new SQLiteParameter("@Service", arrInt[i].ToString().Split(',')[3]);
                        #region 服务费大于0

                        // The rule matches the paying bill's: a bonus is written only when the
                        // charge is positive and a waiter is set.
                        if (Convert.ToDecimal(arrInt[i].ToString().Split(',')[3]) > 0)
                        {
                            if (arrInt[i].ToString().Split(',')[2].Trim() != "0")
                            {
                                arrSubParam = new SQLiteParameter[3];
                                arrSubParam[0] = new SQLiteParameter("@UserID", arrInt[i].ToString().Split(',')[2].Trim());
                                arrSubParam[1] = new SQLiteParameter("@InputID", arrInt[i].ToString().Split(',')[0]);
                                arrSubParam[2] = new SQLiteParameter("@Service", arrInt[i].ToString().Split(',')[3]);

                                strSQL = "INSERT INTO TBWaiterBonus (UserID,InputID,Service)VALUES(@UserID,@InputID,@Service)";
                                SqlHelper.ExecuteNonQuery(CommandType.Text, strSQL, arrSubParam);
                            }
                        }
                        #endregion
                        // A SumShould of 0 keeps the group's amount due on the paying bill alone.
                        arrParam[4] = new SQLiteParameter("@SumShould", "0");
                        arrParam[5] = new SQLiteParameter("@CardDisCount", "0");
                        // DisCountType here is "0", whereas the paying bill stores "" when it has
                        // no discount type.
                        arrParam[6] = new SQLiteParameter("@DisCountType", "0");
                        arrParam[7] = new SQLiteParameter("@DisCountCard", "");
                        arrParam[8] = new SQLiteParameter("@PointCard", "");
                        arrParam[9] = new SQLiteParameter("@PointNum", "0");
                        arrParam[10] = new SQLiteParameter("@SuiyiDisCount", "0");
                        arrParam[11] = new SQLiteParameter("@DJDisCount", "0");
                        arrParam[12] = new SQLiteParameter("@ReceivedCard", "0");
                        arrParam[13] = new SQLiteParameter("@MenberID", "");
                        arrParam[14] = new SQLiteParameter("@CardID", "");
                        arrParam[15] = new SQLiteParameter("@ReceivedTicket", "0");
                        arrParam[16] = new SQLiteParameter("@ReceivedIC", "0");
                        arrParam[17] = new SQLiteParameter("@ICCardNO", "");

                        arrParam[18] = new SQLiteParameter("@ReceivedCredit", "0");
                        arrParam[19] = new SQLiteParameter("@CompanyID", "");

                        arrParam[20] = new SQLiteParameter("@IsSettle", "1");
                        // SettleType still follows type, so secondary bills carry the same
                        // settlement kind as the paying bill.
                        arrParam[21] = new SQLiteParameter("@SettleType", type);
                        arrParam[22] = new SQLiteParameter("@ReceivedCash", "0");
                        arrParam[23] = new SQLiteParameter("@SumCost", "0");
                        arrParam[24] = new SQLiteParameter("@MPrice", "0");
                        // The memo links this bill to the bill that actually took payment.
                        arrParam[25] = new SQLiteParameter("@Memos", "联合结账，结账账单号：" + this.txtInputID.Text);
                        // EndTime is the same theTime as on the paying bill, so all bills in one
                        // settlement share a closing time.
                        arrParam[26] = new SQLiteParameter("@EndTime", theTime.ToString("yyyy-MM-dd HH:mm:ss"));

                        // The business day and shift are derived the same way as for the settling
                        // bill.
                        strSQL = "SELECT MIN(StartTime) FROM TBOrderList";
                        // This repeats the paying bill's business-day lookup once per secondary
                        // bill, inside the same transaction.
                        strDate = SqlHelper.ExecuteScalar(CommandType.Text, strSQL).ToString();
                        if (strDate.Trim() == "")
                        {
                            arrParam[27] = new SQLiteParameter("@EndWorkTime", theTime.ToString("yyyyMMdd"));
                        }
                        else
                        {
                            if (Convert.ToInt32(theTime.ToString("HHmm")) < Convert.ToInt32(strDate))
                            {
                                arrParam[27] = new SQLiteParameter("@EndWorkTime", theTime.AddDays(-1).ToString("yyyyMMdd"));
                            }
                            else
                            {
                                arrParam[27] = new SQLiteParameter("@EndWorkTime", theTime.ToString("yyyyMMdd"));
                            }
                        }

                        arrParam[28] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                        arrParam[29] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                        arrParam[30] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);

                        strSQL = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                        // This is the same shift selection as for the paying bill. A change to one
                        // copy needs the same change here.
                        dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                        if (dt.Rows.Count == 0)
                        {
                            arrParam[31] = new SQLiteParameter("@EndOrderID", "1");
                        }
                        else if (dt.Rows.Count == 1)
                        {
                            arrParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[0]["OrderID"].ToString());
                        }
                        else
                        {
                            for (int j = 0; j < dt.Rows.Count; j++)
                            {
                                if (j == dt.Rows.Count - 1)
                                {
                                    if (Convert.ToDateTime(theTime.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= theTime
                                        && theTime < Convert.ToDateTime(theTime.AddDays(1).ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00")
                                        || theTime < Convert.ToDateTime(theTime.ToString("yyyy-MM-dd ") + dt.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        arrParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                    }
                                }
                                else
                                {
                                    if (Convert.ToDateTime(theTime.ToString("yyyy-MM-dd ") + dt.Rows[j]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j]["StartTime"].ToString().Substring(2, 2) + ":00") <= theTime
                                        && theTime < Convert.ToDateTime(theTime.ToString("yyyy-MM-dd ") + dt.Rows[j + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt.Rows[j + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                                    {
                                        arrParam[31] = new SQLiteParameter("@EndOrderID", dt.Rows[j]["OrderID"].ToString());
                                    }
                                }
                            }
                        }

                        // A secondary bill also stores the invoice text typed for the whole
                        // settlement.
                        if (this.txtInvoice.Text.Trim() == "")
                        {
                            arrParam[32] = new SQLiteParameter("Invoice", "0");
                        }
                        else
                        {
                            arrParam[32] = new SQLiteParameter("Invoice", this.txtInvoice.Text);
                        }
                    }

                    // Closes this bill in TBCheckIn with the parameters built above. This runs
                    // once per entry in arrInt.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, GetUpdateTBCheckInQuery(), arrParam);

                    // 查询桌位信息
                    this.strQuery = "SELECT BookingID FROM TBTableList WHERE TableID='" + SqlLiteralText(strTableID) + "'";
                    // A table with no BookingID is released with state 1. A booked table gets
                    // state 3. In both cases the bill, amount and deposit are cleared.
                    if (SqlHelper.ExecuteScalar(CommandType.Text, this.strQuery).ToString().Trim() == "")
                    {
                        // 更新桌位信息
                        arrParam = new SQLiteParameter[6];
                        // Tables are released per bill, so every table in a joined group is reset
                        // here, not only the one on screen.
                        arrParam[0] = new SQLiteParameter("@TableID", strTableID);
                        arrParam[1] = new SQLiteParameter("@TableState", 1);
                        arrParam[2] = new SQLiteParameter("@InputID", "");
                        arrParam[3] = new SQLiteParameter("@Amount", "0");
                        // CheckInTime is reset to the settlement time rather than cleared.
                        arrParam[4] = new SQLiteParameter("@CheckInTime", theTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        arrParam[5] = new SQLiteParameter("@Deposit", "0");
                        this.strQuery = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,Deposit=@Deposit WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, this.strQuery, arrParam);
                    }
                    else
                    {
                        // 更新桌位信息
                        arrParam = new SQLiteParameter[6];
                        arrParam[0] = new SQLiteParameter("@TableID", strTableID);
                        arrParam[1] = new SQLiteParameter("@TableState", 3);
                        arrParam[2] = new SQLiteParameter("@InputID", "");
                        arrParam[3] = new SQLiteParameter("@Amount", "0");
                        arrParam[4] = new SQLiteParameter("@CheckInTime", theTime.ToString("yyyy-MM-dd HH:mm:ss"));
                        arrParam[5] = new SQLiteParameter("@Deposit", "0");
                        this.strQuery = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime,Deposit=@Deposit WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, this.strQuery, arrParam);
                    }
                }
                #endregion
                // The commit is reached only if every write above succeeded. The receipt below is
                // printed after the data is final.
                SqlHelper.EndTransaction(true);

                #region 打印小票（账单号，桌台号，消费金额，服务费，折扣，应付，实收，找零）
                // The receipt is built from the screen's figures, not from the rows just written.
                ReportParameter[] oParm = new ReportParameter[7];
                // Report parameter names must match the parameters defined in the report that
                // PrintCheckOutTag renders.
                oParm[0] = new ReportParameter("InputID", "账单号：" + this.txtInputID.Text.Trim());
                strTableID = this.txtTable.Text;
                // The receipt lists the main table first, then every other table of the group.
                for (int i = 0; i < arrInt.Count; i++)
                {
                    // For example, main table A03 in a group with A04 and A05 prints
                    // "A03,A04,A05".
                    if (this.txtTable.Text.Trim() != arrInt[i].ToString().Split(',')[1].Trim())
                    {
                        strTableID += "," + arrInt[i].ToString().Split(',')[1];
                    }
                }
                // The guest count is appended in brackets, such as "[4位]" for four guests.
                oParm[1] = new ReportParameter("TableID", "餐台号：" + strTableID + "   [" + this.txtGuestCount.Text + "位]");
                // PriceA is passed empty. All the amounts go into the InType text instead.
                oParm[2] = new ReportParameter("PriceA", "");
                strDate = "";
                // strMenberID is reused here as the running amount due. It starts at the original
                // total, and each non-cash payment and the manual discount is subtracted. For
                // example, 300 − card 100 − voucher 50 = 150.
                strMenberID = Convert.ToDecimal(this.txtPriceY.Text).ToString();
                strDate += "消费 总 额：" + this.txtPrice.Text + "\r\n";
                // The minimum-charge line appears only when spend is below the minimum.
                if (Convert.ToDecimal(this.txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)))
                {
                    // For example, spend 150 under a minimum of 200 prints both lines. Spend 250
                    // prints only the total.
                    strDate += "最低 消 费：" + this.txtMin.Text + "\r\n";
                }
                // The deposit is printed but not subtracted from the running amount due.
                if (Convert.ToDecimal(this.txtDeposit.Text) > 0)
                {
                    strDate += "押金 金 额：" + this.txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(this.txtService.Text) > 0)
                {
                    strDate += "服  务  费：" + this.txtService.Text + "\r\n";
                }
                // The card discount is printed but not subtracted. Only the card, voucher, bank,
                // credit and manual discount lines reduce strMenberID.
                if (Convert.ToDecimal(this.txtSale.Text) > 0)
                {
                    // lbUser.Tag "0" labels the discount as a card discount. Otherwise txtName.Tag
                    // tells a plan-only discount from a plan combined with a card.
                    if (this.lbUser.Tag.ToString() == "0")
                    {
                        strDate += "会员卡打折：" + this.txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (this.txtName.Tag.ToString().Trim() == "")
                        {
                            strDate += "方案 打 折：" + this.txtSale.Text + "\r\n";
                        }
                        else
                        {
                            strDate += "打折方案/会员卡打折：" + this.txtSale.Text + "\r\n";
                        }
                    }
                }
                if (Convert.ToDecimal(this.txtCard.Text) > 0)
                {
                    strDate += "存储卡支付：" + this.txtCard.Text + "\r\n";
                    strMenberID = (Convert.ToDecimal(strMenberID) - Convert.ToDecimal(this.txtCard.Text)).ToString();
                }
                if (Convert.ToDecimal(this.txtCoupon.Text) > 0)
                {
                    strDate += "代金卷卡支付：" + this.txtCoupon.Text + "\r\n";
                    strMenberID = (Convert.ToDecimal(strMenberID) - Convert.ToDecimal(this.txtCoupon.Text)).ToString();
                }
                if (Convert.ToDecimal(this.txtBank.Text) > 0)
                {
                    strDate += "银行卡支付：" + this.txtBank.Text + "\r\n";
                    strMenberID = (Convert.ToDecimal(strMenberID) - Convert.ToDecimal(this.txtBank.Text)).ToString();
                }
                if (Convert.ToDecimal(this.txtGua.Text) > 0)
                {
                    strDate += "单位 挂 账：" + this.txtGua.Text + "\r\n";
                    strMenberID = (Convert.ToDecimal(strMenberID) - Convert.ToDecimal(this.txtGua.Text)).ToString();
                }
                if (Convert.ToDecimal(this.txtSy.Text) > 0)
                {
                    strDate += "任意 打 折：" + this.txtSy.Text + "\r\n";
                    // The manual discount is the last deduction. The result is what the cash line
                    // reports as the amount due.
                    strMenberID = (Convert.ToDecimal(strMenberID) - Convert.ToDecimal(this.txtSy.Text)).ToString();
                }
                // A cash settlement prints tendered amount and change. Other types print the
                // rounding-off and treat txtJEDJ as both the amount due and the amount received,
                // with no change.
                if (type == "0")
                {
                    // The amount due uses the running value above, formatted to one decimal. For
                    // example, 150 prints as "150.0".
                    strDate += "应付 金 额：" + Convert.ToDecimal(strMenberID).ToString("0.0") + "\r\n";
                    strDate += "实收 现 金：" + Convert.ToDecimal(this.txtPriceF.Text).ToString("0.0") + "\r\n";
                    strDate += "找零 金 额：" + Convert.ToDecimal(this.txtPriceL.Text).ToString("0.0");
                }
                else
                {
                    strDate += "抹零 金 额：" + moling.ToString("0.0") + "\r\n";
                    // txtJEDJ supplies both lines here, so change is fixed at 0.0.
                    strDate += "应付 金 额：" + Convert.ToDecimal(this.txtJEDJ.Text).ToString("0.0") + "\r\n";
                    strDate += "实收 现 金：" + Convert.ToDecimal(this.txtJEDJ.Text).ToString("0.0") + "\r\n";
                    strDate += "找零 金 额：0.0";
                }
                oParm[3] = new ReportParameter("InType", strDate);
                oParm[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                // theTime.ToString() uses the current culture's default date and time format.
                oParm[5] = new ReportParameter("InTime", "收银时间：" + theTime.ToString());
                oParm[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");

                // Item lines are collected in a typed report table. Its NM, NUM and PC columns
                // hold the name, the price × quantity text and the line total.
                DsReport.CheckOutDataTable dsTable = new DsReport.CheckOutDataTable();
                for (int j = 0; j < gvConsum.Rows.Count; j++)
                {
                    // BuyFlag "1" and "5" print at list price × quantity. "2" (returned) and "4"
                    // (transferred) print at 0.0 and only when PRINTBACK is "0". "3" (added)
                    // always prints at 0.0.
                    if (this.gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "1" || this.gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow oRow = dsTable.NewRow();
                        oRow["NM"] = this.gvConsum.Rows[j].Cells["MenuName"].Value.ToString();
                        oRow["NUM"] = this.gvConsum.Rows[j].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[j].Cells["Counts"].Value.ToString();
                        // For example, SPrice 12.5 and Counts 2 give NUM "12.5×2" and PC "25.0".
                        oRow["PC"] = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[j].Cells["SPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[j].Cells["Counts"].Value)).ToString("0.0");
                        dsTable.Rows.Add(oRow);
                    }
                    else if (this.gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "2")      //退是否打印
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow oRow = dsTable.NewRow();
                            // Returned items keep their price × quantity text, but their line
                            // total is 0.0.
                            oRow["NM"] = this.gvConsum.Rows[j].Cells["MenuName"].Value.ToString() + "(退)";
                            oRow["NUM"] = this.gvConsum.Rows[j].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[j].Cells["Counts"].Value.ToString();
                            oRow["PC"] = "0.0";
                            dsTable.Rows.Add(oRow);
                        }
                    }
                    else if (this.gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "4")         //转是否打印
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow oRow = dsTable.NewRow();
                            oRow["NM"] = this.gvConsum.Rows[j].Cells["MenuName"].Value.ToString() + "(转)";
                            oRow["NUM"] = this.gvConsum.Rows[j].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[j].Cells["Counts"].Value.ToString();
                            oRow["PC"] = "0.0";
                            dsTable.Rows.Add(oRow);
                        }
                    }
                    else if (this.gvConsum.Rows[j].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        // Added items are listed with the "(增)" suffix at a zero line total,
                        // whatever PRINTBACK holds.
                        DataRow oRow = dsTable.NewRow();
                        oRow["NM"] = this.gvConsum.Rows[j].Cells["MenuName"].Value.ToString() + "(增)";
                        oRow["NUM"] = this.gvConsum.Rows[j].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[j].Cells["Counts"].Value.ToString();
                        oRow["PC"] = "0.0";
                        dsTable.Rows.Add(oRow);
                    }
                }

                // PRINTPAGE0 sets how many receipt copies are printed.
                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                {
                    // Each copy is printed from the same table and parameters. A PRINTPAGE0 of "0"
                    // prints nothing, and a non-numeric value throws after the data has already
                    // been committed.
                    PrintCheckOutTag(dsTable, oParm);
                }
                #endregion
                // The form closes only after all database writes and printing have finished. Any
                // exception before this point leaves it open.
                this.Close();
            }
            catch (Exception theE)
            {
                // The exception passes to the caller after finally runs, and the form stays open.
                throw theE;
            }
            finally
            {
                // This runs on every exit: after the commit, after an exception, and after the
                // early validation returns, which happen before BeginTransaction.
                SqlHelper.EndTransaction(false);
            }
        }

        /// <summary>
        /// Doubles single quotes so the value can sit inside a quoted SQL literal. A null value
        /// becomes an empty string.
        /// </summary>
        private static string SqlLiteralText(string value)
        {
            // For example, it's becomes it''s, so a table ID that contains a quote stays inside
            // its SQL literal.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
    #endregion
}
