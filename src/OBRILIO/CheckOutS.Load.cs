/*
 * Loads the checkout form for the table in id_. It reads that table's check-in and, when the
 * check-in belongs to a group, every checked-in table of the group, then fills in the amount,
 * minimum charge, service, guest count and item grid. Next it applies the chosen promotion's
 * per-class discount to eligible grid rows, sums the deposits and computes the amount payable with
 * the configured rounding. Finally it colours the grid rows by BuyFlag and computes the change.
 * FomartControl must run first, because it sets txtTable from id_ and zeroes the payment boxes
 * that ZhaoLing later adds up.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;


namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutS : BaseForm
    {

        /// <summary>
        /// Handles form load. Each section reads text boxes written by an earlier section, so the
        /// order of the sections matters. Any exception is shown in a message box and leaves the
        /// form partly filled.
        /// </summary>
        private void CheckOutS_Load(object sender, System.EventArgs e)
        {
            try
            {

                // Running totals used only when the check-in belongs to a group; they sum over
                // every table of that group.
                decimal tPrice = 0;
                decimal tBaseConsume = 0;
                decimal tService = 0;
                int iGuest = 0;

                // strFlag is 1 while loading and goes back to 0 only at the end of a successful
                // load; the early return and the catch path both leave it at 1.
                strFlag = 1;

                // Must run before the queries: it copies id_ into txtTable, which the deposit
                // query reads, and sets every amount box to "0.0" so later Convert.ToDecimal calls
                // and ZhaoLing see numbers.
                FomartControl();

                #region 单台
                // Returns one row per table entry for id_. Subqueries pull in the table type's
                // minimum charge and service rate and the check-in's group and guest count; only
                // the first row is used.
                strSql = "SELECT InputID,Amount,(SELECT BaseConsume FROM " +
                     "TBTableType WHERE TypeID=TableType) BaseConsume," +
                     "(SELECT Service FROM TBTableType WHERE TypeID=TableType) Service," +
                     "(SELECT GroupID FROM TBCheckIn " +
                   "WHERE InputID=TBTableList.InputID) GroupID,(SELECT GuestCount FROM TBCheckIn WHERE InputID=TBTableList.InputID) GuestCount FROM TBTableList WHERE TableID='" + id_.Replace("'", "''") + "'";
                DataTable dtCheckIn = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                // No entry for this table: checkout, lookup and print are disabled and the form
                // keeps the zero values set by FomartControl.
                if (dtCheckIn.Rows.Count == 0)
                {
                    btnOK.Enabled = false;
                    btnFind.Enabled = false;
                    btnPrint.Enabled = false;
                    return;
                }

                // The single-table consumption queries filter on this box, so it must be filled
                // before they are built.
                txtInputID.Text = dtCheckIn.Rows[0]["InputId"].ToString().Trim();

                // PRINTBACK "0" lists every consumption row; any other value restricts every
                // consumption query below to BuyFlag 1, 3 or 5.
                if (ParamInfo.PRINTBACK == "0")
                {
                    // btnOK.Tag keeps the group ID and is set in both branches before the deposit
                    // step reads it. An empty tag there selects the single-table deposit query, a
                    // non-empty one the group deposit sum.
                    btnOK.Tag = dtCheckIn.Rows[0]["GroupID"].ToString().Trim();
                    if (dtCheckIn.Rows[0]["GroupID"].ToString().Trim() == "")
                    {
                        txtPrice.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()).ToString("0.0");
                        txtGuestCount.Text = dtCheckIn.Rows[0]["GuestCount"].ToString().Trim();
                        txtMin.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()).ToString("0.0");

                        // Service is charged on whichever is larger, the amount or the minimum
                        // charge. With Amount 80, BaseConsume 100 and Service 0.1 the service is
                        // 100 × 0.1 = 10.0; with Amount 150 it is 15.0. When both are equal the
                        // minimum is used, which gives the same result.
                        if (Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()) > Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()))
                        {
                            txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                        }
                        else
                        {
                            txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                        }
                        // Item list for this one check-in. Price is SPrice × Counts × CountFlag,
                        // and ZPrice starts equal to SPrice and is overwritten in the grid when a
                        // discount applies. The name columns take the ParamInfo.LANGUAGE_FLAG
                        // suffix to pick the column to read.
                        strSql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID," +
                            "(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, " +
                            "Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price," +
                            "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                            "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime," +
                            "MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") +
                            "' ORDER BY OrderNo";
                    }
                    else
                    {
                        // Lists every table whose check-in has this group and TableState 2, with
                        // the same per-table figures as the first query.
                        strSql = "SELECT InputID,Amount,(SELECT BaseConsume FROM TBTableType WHERE TypeID=TableType) BaseConsume,(SELECT GuestCount FROM TBCheckIn WHERE InputID=TBTableList.InputID) GuestCount,(SELECT Service FROM " +
                          "TBTableType WHERE TypeID=TableType) Service FROM TBTableList WHERE TableID IN (SELECT TableID FROM TBCheckIn WHERE TableState=2 AND GroupID='" +
                          dtCheckIn.Rows[0]["GroupID"].ToString().Trim().Replace("'", "''") + "')";

                        DataTable dtTables = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                        // If no group table matches, the else branch falls back to the figures of
                        // this one table.
                        if (dtTables.Rows.Count > 0)
                        {
                            // The WHERE clause is left open here; the loop appends one InputID
                            // condition per group table.
                            strSql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID," +
                                "(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, " +
                                "Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price," +
                                "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                                "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime," +
                                "MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE ";
                            // Amounts, minimums and guest counts are summed across tables, but the
                            // service is worked out per table from the larger of its amount and
                            // minimum and then added up. Tables (Amount 80, Min 100, rate 0.1) and
                            // (150, 100, 0.1) give 10.0 + 15.0 = 25.0 service, price 230.0 and
                            // minimum 200.0.
                            for (int i = 0; i < dtTables.Rows.Count; i++)
                            {
                                tPrice += Convert.ToDecimal(dtTables.Rows[i]["Amount"].ToString());

                                tBaseConsume += Convert.ToDecimal(dtTables.Rows[i]["BaseConsume"].ToString());
                                iGuest += Convert.ToInt32(dtTables.Rows[i]["GuestCount"].ToString());
                                if (Convert.ToDecimal(dtTables.Rows[i]["Amount"].ToString()) > Convert.ToDecimal(dtTables.Rows[i]["BaseConsume"].ToString()))
                                {
                                    tService += Convert.ToDecimal(
                                        Convert.ToDecimal(dtTables.Rows[i]["Amount"].ToString()) *
                                        Convert.ToDecimal(dtTables.Rows[i]["Service"].ToString()));
                                }
                                else
                                {
                                    tService += Convert.ToDecimal(
                                        Convert.ToDecimal(dtTables.Rows[i]["BaseConsume"].ToString()) *
                                        Convert.ToDecimal(dtTables.Rows[i]["Service"].ToString()));
                                }
                                // Each condition ends in " OR " so the list can grow without
                                // tracking which one is last.
                                strSql = strSql + "InputID='" + dtTables.Rows[i]["InputID"].ToString().Replace("'", "''") + "' OR ";

                            }

                            // Cutting the last three characters removes the trailing "OR " left by
                            // the loop. For example, "InputID='A' OR InputID='B' OR " becomes
                            // "InputID='A' OR InputID='B' " before ORDER BY is added, so rows sort
                            // by check-in and then OrderNo.
                            strSql = strSql.Substring(0, strSql.Length - 3) + " ORDER BY InputID,OrderNo";
                            txtPrice.Text = tPrice.ToString("0.0");
                            txtService.Text = tService.ToString("0.0");
                            txtMin.Text = tBaseConsume.ToString("0.0");
                            txtGuestCount.Text = iGuest.ToString();
                        }
                        else
                        {
                            // Same single-table figures as the no-group case, used when the group
                            // query returns nothing.
                            txtPrice.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()).ToString("0.0");
                            txtMin.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                            txtGuestCount.Text = dtCheckIn.Rows[0]["GuestCount"].ToString();
                            if (Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()) > Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()))
                            {
                                txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                            }
                            else
                            {
                                txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                            }
                            strSql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID," +
                                "(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, " +
                                "Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price," +
                                "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                                "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime," +
                                "MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") +
                                    "' ORDER BY OrderNo";

                        }
                    }
                }
                else
                {
                    // From here the branch mirrors the one above, except that each consumption
                    // query also requires BuyFlag 1, 3 or 5.
                    btnOK.Tag = dtCheckIn.Rows[0]["GroupID"].ToString().Trim();
                    if (dtCheckIn.Rows[0]["GroupID"].ToString().Trim() == "")
                    {
                        txtPrice.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()).ToString("0.0");
                        txtGuestCount.Text = dtCheckIn.Rows[0]["GuestCount"].ToString().Trim();
                        txtMin.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()).ToString("0.0");

                        if (Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()) > Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()))
                        {
                            txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                        }
                        else
                        {
                            txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                        }
                        strSql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID," +
                            "(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, " +
                            "Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price," +
                            "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                            "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime," +
                            "MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE " +
                            "InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "' AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5)  ORDER BY OrderNo";
                    }
                    else
                    {
                        strSql = "SELECT InputID,Amount,(SELECT BaseConsume FROM TBTableType WHERE TypeID=TableType) BaseConsume,(SELECT GuestCount FROM TBCheckIn WHERE InputID=TBTableList.InputID) GuestCount,(SELECT Service FROM " +
                           "TBTableType WHERE TypeID=TableType) Service FROM TBTableList WHERE TableID IN (SELECT TableID FROM TBCheckIn WHERE TableState=2 AND GroupID='" +
                           dtCheckIn.Rows[0]["GroupID"].ToString().Trim().Replace("'", "''") + "')";

                        DataTable dtTables = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                        if (dtTables.Rows.Count > 0)
                        {
                            // The opening parenthesis groups the OR conditions, so the BuyFlag
                            // filter appended after the loop applies to all of them and not only
                            // to the last.
                            strSql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID," +
                                "(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, " +
                                "Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price," +
                                "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                                "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime," +
                                "MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE (";

                            for (int i = 0; i < dtTables.Rows.Count; i++)
                            {
                                tPrice += Convert.ToDecimal(dtTables.Rows[i]["Amount"].ToString());
                                tBaseConsume += Convert.ToDecimal(dtTables.Rows[i]["BaseConsume"].ToString());
                                iGuest += Convert.ToInt32(dtTables.Rows[i]["GuestCount"].ToString());
                                if (Convert.ToDecimal(dtTables.Rows[i]["Amount"].ToString()) > Convert.ToDecimal(dtTables.Rows[i]["BaseConsume"].ToString()))
                                {
                                    tService += Convert.ToDecimal(
                                        Convert.ToDecimal(dtTables.Rows[i]["Amount"].ToString()) *
                                        Convert.ToDecimal(dtTables.Rows[i]["Service"].ToString()));
                                }
                                else
                                {
                                    tService += Convert.ToDecimal(
                                        Convert.ToDecimal(dtTables.Rows[i]["BaseConsume"].ToString()) *
                                        Convert.ToDecimal(dtTables.Rows[i]["Service"].ToString()));
                                }

                                strSql = strSql + "InputID='" + dtTables.Rows[i]["InputID"].ToString().Replace("'", "''") + "' OR ";

                            }

                            // Removes the trailing "OR " and closes the parenthesis opened in the
                            // WHERE clause, then adds the BuyFlag filter.
                            strSql = strSql.Substring(0, strSql.Length - 3) + ")  AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5) ORDER BY InputID,OrderNo";
                            txtPrice.Text = tPrice.ToString("0.0");
                            txtService.Text = tService.ToString("0.0");
                            txtMin.Text = tBaseConsume.ToString("0.0");
                            txtGuestCount.Text = iGuest.ToString();
                        }
                        else
                        {
                            txtPrice.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()).ToString("0.0");
                            txtMin.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                            txtGuestCount.Text = dtCheckIn.Rows[0]["GuestCount"].ToString().Trim();

                            if (Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()) > Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()))
                            {
                                txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["Amount"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                            }
                            else
                            {
                                txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                            }
                            strSql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID," +
                                "(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, " +
                                "Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price," +
                                "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                                "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime," +
                                "MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE " +
                                "InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "' AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5)  ORDER BY OrderNo";
                        }
                    }
                }
                #endregion

                // Every branch above leaves a consumption query in strSql, and it runs here. The
                // grid rows bound here are the ones the discount loop and the colour loop index
                // later.
                DataTable dtConsumList = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                gvConsum.DataSource = dtConsumList;

                //促销
                strSql = "SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0";
                DataTable dtDiscount = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // Adds a leading choice with DiscountID 0 and IsDefault 0; an ID of 0 is treated
                // below as no promotion.
                DataRow drDiscount = dtDiscount.NewRow();
                drDiscount["DiscountID"] = "0";
                drDiscount["DiscountName"] = "普通消费";
                drDiscount["IsDefault"] = "0";
                dtDiscount.Rows.InsertAt(drDiscount, 0);

                cmbDisCount.DataSource = dtDiscount;
                cmbDisCount.DisplayMember = "DiscountName";
                cmbDisCount.ValueMember = "DiscountID";

                // The first promotion flagged IsDefault '1' is preselected; only promotions with
                // UseYn 0 were loaded.
                DataRow[] drsDiscount = dtDiscount.Select("IsDefault='1'");
                if (drsDiscount.Length > 0)
                {
                    cmbDisCount.SelectedValue = drsDiscount[0]["DiscountID"];
                }
                else
                {
                    // With no default promotion, the value 0 is requested, which is the ID given
                    // to the inserted row.
                    cmbDisCount.SelectedValue = 0L;
                }

                // 订金
                if (btnOK.Tag.ToString().Trim() == "")
                {
                    // Single check-in: the deposit is read from this table's row, or taken as 0.0
                    // if the row is missing.
                    strSql = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Trim().Replace("'", "''") + "'";
                    DataTable dtCheckInD = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    if (dtCheckInD.Rows.Count > 0)
                    {
                        txtDeposit.Text = Convert.ToDecimal(dtCheckInD.Rows[0]["Deposit"].ToString()).ToString("0.0");
                    }
                    else
                    {
                        txtDeposit.Text = "0.0";
                    }
                }
                else
                {
                    txtDeposit.Text = "0.0";
                    // Group: the deposits of all tables whose check-in carries this group ID are
                    // added up. Unlike the group table query above, this one does not filter on
                    // TableState.
                    strSql = "SELECT Deposit FROM TBTableList WHERE TableID IN (SELECT TableID FROM TBCheckIn WHERE GroupID='" +
                      btnOK.Tag.ToString().Trim().Replace("'", "''") + "')";
                    DataTable dtCheckInD = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    for (int i = 0; i < dtCheckInD.Rows.Count; i++)
                    {
                        txtDeposit.Text = Convert.ToDecimal(Convert.ToDecimal(txtDeposit.Text) + Convert.ToDecimal(dtCheckInD.Rows[i]["Deposit"].ToString())).ToString("0.0");
                    }
                }

                // 折扣
                if (cmbDisCount.SelectedValue.ToString() == "0")
                {
                    // ID 0 means no promotion, so nothing is taken off.
                    txtSale.Text = "0.0";
                }
                else
                {
                    // Point lookup and coupons are disabled only when a promotion is selected and
                    // the matching ParamInfo switch is "0".
                    if (ParamInfo.ISPOINT == "0")
                    {
                        btnFind.Enabled = false;
                    }

                    if (ParamInfo.ISCOUPON == "0")
                    {
                        chkCoupon.Enabled = false;
                    }

                    txtSale.Text = "0.0";
                    // The ID goes into the filter unquoted, so it is compared as a number.
                    drsDiscount = dtDiscount.Select("DiscountID=" + cmbDisCount.SelectedValue.ToString());
                    if (drsDiscount.Length > 0)
                    {
                        // DiscountFlag sets when the promotion applies: 0 at any time, 1 on marked
                        // weekdays, 2 within a month-day range. Any other value applies no
                        // discount. Each failed check jumps to end with txtSale at 0.0 and skips
                        // the per-item discount.
                        if (drsDiscount[0]["DiscountFlag"].ToString() == "0")
                        {
                            //全天
                        }
                        else if (drsDiscount[0]["DiscountFlag"].ToString() == "1")
                        {
                            // DayOfWeek.ToString() gives the English day name, which is used
                            // directly as the column name, so on a Tuesday the Tuesday column is
                            // read. A "0" there means the promotion is off today.
                            if (drsDiscount[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0")
                            {
                                txtSale.Text = "0.0";
                                goto end;
                            }
                        }
                        else if (drsDiscount[0]["DiscountFlag"].ToString() == "2")
                        {
                            // Dates are compared as MMdd integers. If StrDate is not after
                            // EndDate, today is outside the range when it is before the start or
                            // after the end. Otherwise the range wraps past year end, and today is
                            // outside only when it is both before the start and after the end.
                            // With StrDate 1201 and EndDate 0115, 0110 is inside (110 is not above
                            // 115), while 0601 is outside (601 < 1201 and 601 > 115).
                            if (Convert.ToInt32(drsDiscount[0]["StrDate"].ToString()) <= Convert.ToInt32(drsDiscount[0]["EndDate"].ToString())
                                ? ((Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(drsDiscount[0]["StrDate"].ToString())) || (Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(drsDiscount[0]["EndDate"].ToString())))
                                : ((Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(drsDiscount[0]["StrDate"].ToString())) && (Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(drsDiscount[0]["EndDate"].ToString()))))
                            {
                                txtSale.Text = "0.0";
                                goto end;
                            }
                        }
                        else
                        {
                            txtSale.Text = "0.0";
                            goto end;
                        }

                        // Loads the discount factors per item class for the chosen promotion.
                        strSql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + cmbDisCount.SelectedValue.ToString();
                        DataTable dtDRange = SqlHelper.ExecuteTables(CommandType.Text, strSql);


                        txtSale.Text = "0.0";
                        // Reads the bound grid rows. Only rows whose item has IsDiscount "1" and
                        // whose ClassID has a factor are changed; the others keep their full
                        // price.
                        for (int i = 0; i < gvConsum.Rows.Count; i++)
                        {
                            if (gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                            {
                                DataRow[] drsD = dtDRange.Select("ClassID=" + gvConsum.Rows[i].Cells["ClassID"].Value.ToString());

                                if (drsD.Length > 0)
                                {
                                    // With SPrice 20, Counts 3, CountFlag 1 and factor 0.8, ZPrice
                                    // becomes 16.0 and Price becomes 48, formatted with no
                                    // decimals. The amount 20 × 3 × 1 × 0.2 = 12.0 is added to
                                    // txtSale.
                                    gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) *
                                        Convert.ToDecimal(drsD[0]["DiscountValue"].ToString())).ToString("0.0");
                                    gvConsum.Rows[i].Cells["Price"].Value = (Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) *
                                    Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) *
                                    Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) *
                                    Convert.ToDecimal(drsD[0]["DiscountValue"].ToString())).ToString("0");

                                    // txtSale accumulates the unrounded amount taken off, so it
                                    // can differ slightly from the difference of the rounded Price
                                    // cells.
                                    txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(txtSale.Text) +
                                        Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) *
                                        Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) *
                                        Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * (1 - Convert.ToDecimal(drsD[0]["DiscountValue"].ToString())))
                                        .ToString("0.0");
                                }
                            }
                        }
                    }
                    else
                    {
                        // The selected ID matched no loaded promotion row, so no discount is
                        // applied.
                        txtSale.Text = "0.0";
                    }
                }

                // Every discount path reaches this point with txtSale filled in. Payable is the
                // larger of the amount and the minimum, plus service, minus discount and deposit.
                // For example, amount 80.0, minimum 100.0, service 10.0, discount 0.0 and deposit
                // 20.0 give 100 + 10 − 0 − 20 = 90.0. The result goes below zero when the deposit
                // exceeds the rest.
                end:

                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                else
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }

                // ISROUNDING 1 rounds the payable up and 2 rounds it down to a whole amount, so
                // 94.2 becomes 95.0 or 94.0. Any value other than 1, 2 or 3 leaves it unrounded.
                if (ParamInfo.ISROUNDING == "1")
                {
                    txtPriceY.Text = Decimal.Ceiling(Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "2")
                {
                    txtPriceY.Text = Decimal.Floor(Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "3")
                {
                    // Halves round away from zero, so 94.5 becomes 95.0 and 95.5 becomes 96.0.
                    txtPriceY.Text = Decimal.Round(Convert.ToDecimal(txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0");
                }

                // Row i of the data table is taken to be row i of the grid, so this relies on the
                // grid showing the rows in query order. BuyFlag 1 or 5 is black, 3 is blue and
                // anything else red; with the BuyFlag filter applied, only black and blue rows can
                // occur.
                for (int i = 0; i < dtConsumList.Rows.Count; i++)
                {
                    if (dtConsumList.Rows[i]["BuyFlag"].ToString().Trim() == "1" || dtConsumList.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Black;
                    }
                    else if (dtConsumList.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    else
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    }
                }


                // Computes the change from the payment boxes, which FomartControl reset to 0.0.
                // Right after loading, the change is therefore the negative of the payable, e.g.
                // -90.0.
                ZhaoLing();

                // 串口
                if (ParamInfo.KEXIAN != "0")
                {
                    // Runs only when ParamInfo.KEXIAN is not "0". Its value is appended to "COM"
                    // to name the port, the display is created with 2400, one stop bit and 8 as
                    // its settings, and the rounded payable is sent to it as the total.
                    disliay = new CustomerDisplay("COM" + ParamInfo.KEXIAN, int.Parse("2400"), StopBits.One.ToString(), 8);
                    disliay.DispiayType = CustomerDispiayType.Total;
                    disliay.DisplayData(txtPriceY.Text);
                }

                // Reached only when nothing above threw.
                strFlag = 0;
            }
            catch (Exception ee)
            {
                // The message is shown, but strFlag stays 1 and the boxes already written keep
                // their values.
                MessageBox.Show(ee.Message);
            }
        }

        /// <summary>
        /// Resets the form's boxes and tags to empty or "0.0" and copies id_ into txtTable. The
        /// card ID box is editable only when ParamInfo.WRITECARDID is "1".
        /// </summary>
        private void FomartControl()
        {

            txtInputID.Text = "";
            txtTable.Text = id_;          
            txtPrice.Text = "0.0";
            txtDisCount.Text = "";

            if (ParamInfo.WRITECARDID == "1")
            {
                txtDisCount.Enabled = true;
            }
            else
            {
                txtDisCount.Enabled = false;
            }
            btnFind.Tag = "";
            txtDisCount.Tag = "";
            txtName.Text = "";
            txtName.Tag = "";
            txtPoint.Text = "0.0";
            txtMin.Text = "0.0";
            txtService.Text = "0.0";
            txtSale.Text = "0.0";
            txtDeposit.Text = "0.0";
            txtPriceY.Text = "0.0";
            txtPriceF.Text = "0.0";
            txtPriceL.Text = "0.0";
            txtCard.Text = "0.0";
            txtCoupon.Text = "0.0";
            txtBank.Text = "0.0";
            txtBank.Tag = "";
            txtGua.Text = "0.0";
            txtGua.Tag = "";
            chkGua.Tag = "";
            txtSy.Text = "0.0";
            txtMemo.Text = "";

        }

        /// <summary>
        /// Sets txtPriceL to the sum of the cash, card, coupon, bank, txtGua and txtSy boxes minus
        /// the payable amount. A positive result is change and a negative one is still owed; e.g.
        /// 100.0 cash on 90.0 payable gives 10.0.
        /// </summary>
        private void ZhaoLing()
        {
            decimal tSF = 0;
            // An empty or half-typed cash field ("." or "-") counts as 0. The other fields must
            // hold numbers or Convert throws.
            if (txtPriceF.Text.Trim() != "")
            {
                decimal.TryParse(txtPriceF.Text, out tSF);
            }
            txtPriceL.Text = Convert.ToDecimal(tSF + Convert.ToDecimal(txtCard.Text) + Convert.ToDecimal(txtCoupon.Text) + Convert.ToDecimal(txtBank.Text) + Convert.ToDecimal(txtGua.Text) + Convert.ToDecimal(txtSy.Text) - Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");

        }
    }
}
