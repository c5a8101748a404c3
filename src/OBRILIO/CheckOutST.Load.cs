/*
 * Fills the check-out form for the table in id_ when it loads. It reads that table's open bill and
 * totals amount, minimum charge, service and guest count, either for the table alone or for every
 * table of its group whose check-in has TableState 2, and binds the consumption lines to gvConsum.
 * It then builds the discount choices, applies the default discount per menu class, adds deposits,
 * and works out the amount due. That amount is the larger of amount and minimum, plus service,
 * less discount and deposit, rounded by the ISROUNDING setting. FomartControl runs first to reset
 * every box, and ZhaoLing runs last to derive the change from the payment boxes.
 */
#region Using Directives

using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

#endregion

namespace TortaVo.RENRONIX.OBRILIO
{
	public partial class CheckOutST : TortaVo.RENRONIX.Common.Controls.BaseForm
	{
		#region Load事件
		/// <summary>
		/// Every query and conversion sits in one try block, so a failure anywhere, such as a
		/// non-numeric value, shows its message and leaves the boxes as far as they got.
		/// </summary>
		private void CheckOutST_Load(object sender, System.EventArgs e)
		{
            try
            {
                // Group totals; they stay zero unless the group path finds at least one matching
                // table.
                decimal deAmountAll = 0;
                decimal deMinAll = 0;
                decimal deServiceAll = 0;
                int iGuestCountAll = 0;
                // strFlag is 1 while the load runs and is set back to 0 at the end; the early
                // return and the catch block both leave it at 1.
                strFlag = 1;
                FomartControl();

                //台位推荐进来时，执行这段脚本
                strSQL = "SELECT InputID,Amount,(SELECT BaseConsume FROM TBTableType WHERE TypeID=TableType) BaseConsume,(SELECT Service FROM TBTableType WHERE TypeID=TableType) Service,(SELECT GroupID FROM TBCheckIn WHERE InputID=TBTableList.InputID) GroupID,(SELECT GuestCount FROM TBCheckIn WHERE InputID=TBTableList.InputID) GuestCount FROM TBTableList WHERE TableID='" + id_.Replace("'", "''") + "'"; //1.9.0.0 增加计入人数 //1.9.0.0 增加临时转结账模式
                // tb holds the table row for id_, with the amount, the minimum charge
                // (BaseConsume) and the Service value of its table type, and the GroupID and
                // GuestCount of its check-in; only row 0 is read.
                DataTable tb = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // With no row for id_, the confirm, find and print buttons are disabled and the
                // rest of the load is skipped, so the boxes keep the values FomartControl set.
                if (tb.Rows.Count == 0)
                {
                    btnOK.Enabled = false;
                    btnFind.Enabled = false;
                    btnPrint.Enabled = false;
                    return;
                }
                // The check-in number read here feeds the consumption queries of the single-table
                // paths.
                txtInputID.Text = tb.Rows[0]["InputId"].ToString().Trim();
                // dtTemp is reused for the group tables and later for the deposit lookup.
                DataTable dtTemp;//1.9.0.0 增加临时转结账模式


                // PRINTBACK "0" loads all consumption lines; any other value keeps only lines
                // whose BuyFlag is 1, 3 or 5. Apart from that filter the two branches do the same
                // work.
                if (ParamInfo.PRINTBACK == "0")
                {
                    // btnOK.Tag keeps the GroupID; the deposit step below reads it to choose
                    // between one table's deposit and the group's total.
                    btnOK.Tag = tb.Rows[0]["GroupID"].ToString().Trim();
                    // An empty GroupID means the table is billed alone.
                    if (tb.Rows[0]["GroupID"].ToString().Trim() == "")
                    {
                        txtPrice.Text = Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()).ToString("0.0");
                        txtGuestCount.Text = tb.Rows[0]["GuestCount"].ToString().Trim(); //1.9.0.0 增加计入人数
                        txtMin.Text = Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                        // Service is charged on the larger of amount and minimum, times the table
                        // type's Service value: amount 150, minimum 100 and Service 0.1 give 15.0,
                        // while amount 80 with the same minimum and rate gives 10.0.
                        if (Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()) > Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()))
                        {
                            txtService.Text = Convert.ToDecimal(Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()) * Convert.ToDecimal(tb.Rows[0]["Service"].ToString())).ToString("0.0");
                        }
                        else
                        {
                            txtService.Text = Convert.ToDecimal(Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(tb.Rows[0]["Service"].ToString())).ToString("0.0");
                        }
                        // BuyFlagName is looked up from the first character of BuyFlag, and Price
                        // is SPrice*Counts*CountFlag. ZPrice starts equal to SPrice and is
                        // overwritten when a discount applies. The LANGUAGE_FLAG suffix picks
                        // which name columns are read.
                        strSQL = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime,MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "' ORDER BY OrderNo";
                    }
                    else
                    {
                        //1.9.0.0 增加临时转结账模式，同弱电
                        strSQL = "SELECT InputID,Amount,(SELECT BaseConsume FROM TBTableType WHERE TypeID=TableType) BaseConsume,(SELECT GuestCount FROM TBCheckIn WHERE InputID=TBTableList.InputID) GuestCount,(SELECT Service FROM TBTableType WHERE TypeID=TableType) Service FROM TBTableList WHERE TableID IN (SELECT TableID FROM TBCheckIn WHERE TableState=2 AND GroupID='" + tb.Rows[0]["GroupID"].ToString().Trim().Replace("'", "''") + "')"; //1.9.0.0 增加计入人数
                        // dtTemp lists every table whose check-in has TableState 2 under this
                        // GroupID, and all of them are billed together.
                        dtTemp = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                        if (dtTemp.Rows.Count > 0)
                        {
                            strSQL = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime,MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE ";
                            // Each table's service is worked out on its own larger value and then
                            // summed, while amounts and minimums are summed plainly. Tables with
                            // amounts 120 and 40, minimum 100 each and rate 0.1 give amount 160,
                            // minimum 200 and service 12 + 10 = 22.
                            for (int ii = 0; ii < dtTemp.Rows.Count; ii++)
                            {
                                deAmountAll += Convert.ToDecimal(dtTemp.Rows[ii]["Amount"].ToString());
                                deMinAll += Convert.ToDecimal(dtTemp.Rows[ii]["BaseConsume"].ToString());
                                iGuestCountAll += Convert.ToInt32(dtTemp.Rows[ii]["GuestCount"].ToString());
                                if (Convert.ToDecimal(dtTemp.Rows[ii]["Amount"].ToString()) > Convert.ToDecimal(dtTemp.Rows[ii]["BaseConsume"].ToString()))
                                {
                                    deServiceAll += Convert.ToDecimal(Convert.ToDecimal(dtTemp.Rows[ii]["Amount"].ToString()) * Convert.ToDecimal(dtTemp.Rows[ii]["Service"].ToString()));
                                }
                                else
                                {
                                    deServiceAll += Convert.ToDecimal(Convert.ToDecimal(dtTemp.Rows[ii]["BaseConsume"].ToString()) * Convert.ToDecimal(dtTemp.Rows[ii]["Service"].ToString()));
                                }

                                // Each table appends "InputID='x' OR ", so the WHERE becomes a
                                // chain of alternatives.
                                strSQL = strSQL + "InputID='" + dtTemp.Rows[ii]["InputID"].ToString().Replace("'", "''") + "' OR ";
                            }
                            // Cutting the last three characters removes the trailing "OR " left by
                            // the loop; lines are then ordered by check-in and OrderNo.
                            strSQL = strSQL.Substring(0, strSQL.Length - 3) + " ORDER BY InputID,OrderNo";
                            txtPrice.Text = deAmountAll.ToString("0.0");
                            txtService.Text = deServiceAll.ToString("0.0");
                            txtMin.Text = deMinAll.ToString("0.0");
                            txtGuestCount.Text = iGuestCountAll.ToString();
                        }
                        else
                        {
                            // No table of the group has TableState 2, so the form falls back to
                            // this table's own figures and lines, as in the ungrouped case.
                            txtPrice.Text = Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()).ToString("0.0");
                            txtMin.Text = Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                            txtGuestCount.Text = tb.Rows[0]["GuestCount"].ToString(); //1.9.0.0 增加计入人数
                            if (Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()) > Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()))
                            {
                                txtService.Text = Convert.ToDecimal(Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()) * Convert.ToDecimal(tb.Rows[0]["Service"].ToString())).ToString("0.0");
                            }
                            else
                            {
                                txtService.Text = Convert.ToDecimal(Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(tb.Rows[0]["Service"].ToString())).ToString("0.0");
                            }
                            strSQL = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime,MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "' ORDER BY OrderNo";
                        }
                    }
                }
                else
                {
                    // Same steps as the PRINTBACK "0" branch, except that every consumption query
                    // adds the BuyFlag 1, 3 or 5 filter.
                    btnOK.Tag = tb.Rows[0]["GroupID"].ToString().Trim();
                    if (tb.Rows[0]["GroupID"].ToString().Trim() == "")
                    {
                        txtPrice.Text = Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()).ToString("0.0");
                        txtGuestCount.Text = tb.Rows[0]["GuestCount"].ToString().Trim(); //1.9.0.0 增加计入人数
                        txtMin.Text = Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                        if (Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()) > Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()))
                        {
                            txtService.Text = Convert.ToDecimal(Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()) * Convert.ToDecimal(tb.Rows[0]["Service"].ToString())).ToString("0.0");
                        }
                        else
                        {
                            txtService.Text = Convert.ToDecimal(Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(tb.Rows[0]["Service"].ToString())).ToString("0.0");
                        }
                        strSQL = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime,MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "' AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5)  ORDER BY OrderNo";
                    }
                    else
                    {
                        //1.9.0.0 增加临时转结账模式，同弱电
                        strSQL = "SELECT InputID,Amount,(SELECT BaseConsume FROM TBTableType WHERE TypeID=TableType) BaseConsume,(SELECT GuestCount FROM TBCheckIn WHERE InputID=TBTableList.InputID) GuestCount,(SELECT Service FROM TBTableType WHERE TypeID=TableType) Service FROM TBTableList WHERE TableID IN (SELECT TableID FROM TBCheckIn WHERE TableState=2 AND GroupID='" + tb.Rows[0]["GroupID"].ToString().Trim().Replace("'", "''") + "')"; //1.9.0.0 增加计入人数
                        dtTemp = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                        if (dtTemp.Rows.Count > 0)
                        {
                            strSQL = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime,MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE ";
                            for (int ii = 0; ii < dtTemp.Rows.Count; ii++)
                            {
                                deAmountAll += Convert.ToDecimal(dtTemp.Rows[ii]["Amount"].ToString());
                                deMinAll += Convert.ToDecimal(dtTemp.Rows[ii]["BaseConsume"].ToString());
                                iGuestCountAll += Convert.ToInt32(dtTemp.Rows[ii]["GuestCount"].ToString());
                                if (Convert.ToDecimal(dtTemp.Rows[ii]["Amount"].ToString()) > Convert.ToDecimal(dtTemp.Rows[ii]["BaseConsume"].ToString()))
                                {
                                    deServiceAll += Convert.ToDecimal(Convert.ToDecimal(dtTemp.Rows[ii]["Amount"].ToString()) * Convert.ToDecimal(dtTemp.Rows[ii]["Service"].ToString()));
                                }
                                else
                                {
                                    deServiceAll += Convert.ToDecimal(Convert.ToDecimal(dtTemp.Rows[ii]["BaseConsume"].ToString()) * Convert.ToDecimal(dtTemp.Rows[ii]["Service"].ToString()));
                                }

                                strSQL = strSQL + "InputID='" + dtTemp.Rows[ii]["InputID"].ToString().Replace("'", "''") + "' OR ";
                            }
                            // The OR chain is wrapped in brackets by inserting "(" after the
                            // WHERE, so the BuyFlag filter applies to every check-in. Without them
                            // AND binds tighter than OR and would filter only the last InputID
                            // term.
                            strSQL = strSQL.Substring(0, strSQL.Length - 3).Replace("FROM TBConsumList WHERE ", "FROM TBConsumList WHERE (") + ")  AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5) ORDER BY InputID,OrderNo";
                            txtPrice.Text = deAmountAll.ToString("0.0");
                            txtService.Text = deServiceAll.ToString("0.0");
                            txtMin.Text = deMinAll.ToString("0.0");
                            txtGuestCount.Text = iGuestCountAll.ToString();
                        }
                        else
                        {
                            txtPrice.Text = Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()).ToString("0.0");
                            txtMin.Text = Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                            txtGuestCount.Text = tb.Rows[0]["GuestCount"].ToString().Trim(); //1.9.0.0 增加计入人数
                            if (Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()) > Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()))
                            {
                                txtService.Text = Convert.ToDecimal(Convert.ToDecimal(tb.Rows[0]["Amount"].ToString()) * Convert.ToDecimal(tb.Rows[0]["Service"].ToString())).ToString("0.0");
                            }
                            else
                            {
                                txtService.Text = Convert.ToDecimal(Convert.ToDecimal(tb.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(tb.Rows[0]["Service"].ToString())).ToString("0.0");
                            }
                            strSQL = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime,MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "' AND (BuyFlag=1 OR BuyFlag=3 OR BuyFlag=5)  ORDER BY OrderNo";
                        }
                    }
                }
                // The grid is bound to dt, and the discount and colour loops below index gvConsum
                // rows in the same order as dt rows.
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                gvConsum.DataSource = dt;

                // 折扣类型
                strSQL = "SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0";
                // Discount types with UseYn 0 are loaded. A "普通消费" row with DiscountID "0" is
                // inserted first, so the no-discount choice is always present.
                DataTable dtFangan = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                DataRow dr;
                dr = dtFangan.NewRow();
                dr["DiscountID"] = "0";
                dr["DiscountName"] = "普通消费";
                dr["IsDefault"] = "0";
                dtFangan.Rows.InsertAt(dr, 0);
                // cmbFangan is rebuilt over this table, showing DiscountName and returning
                // DiscountID.
                this.cmbFangan = new ComboItems();
                this.cmbFangan.StartPosition = FormStartPosition.Manual;
                this.cmbFangan.DataSource = dtFangan;
                this.cmbFangan.DisplayMember = "DiscountName";
                this.cmbFangan.ValueMember = "DiscountID";
                // The first type marked IsDefault '1' becomes the active discount, with its name
                // in lbUser.Text and its ID in lbUser.Tag; without such a type, ID "0" is used.
                DataRow[] drsTemp = dtFangan.Select("IsDefault='1'");
                if (drsTemp.Length > 0)
                {
                    this.lbUser.Text = drsTemp[0]["DiscountName"].ToString();
                    this.lbUser.Tag = drsTemp[0]["DiscountID"].ToString();
                }
                else
                {
                    this.lbUser.Text = "普通消费";
                    this.lbUser.Tag = "0";
                }

                //订金
                if (btnOK.Tag.ToString().Trim() == "")
                {
                    strSQL = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Trim().Replace("'", "''") + "'";
                    dtTemp = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    if (dtTemp.Rows.Count > 0)
                    {
                        txtDeposit.Text = Convert.ToDecimal(dtTemp.Rows[0]["Deposit"].ToString()).ToString("0.0");
                    }
                    else
                    {
                        txtDeposit.Text = "0.0";
                    }
                }
                else
                {
                    txtDeposit.Text = "0.0";
                    // When grouped, the deposits of all tables checked in under the GroupID are
                    // added up. This query has no TableState filter, unlike the amount query, and
                    // no rows leaves "0.0".
                    strSQL = "SELECT Deposit FROM TBTableList WHERE TableID IN (SELECT TableID FROM TBCheckIn WHERE GroupID='" + btnOK.Tag.ToString().Trim().Replace("'", "''") + "')";
                    dtTemp = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    for (int j = 0; j < dtTemp.Rows.Count; j++)
                    {
                        txtDeposit.Text = Convert.ToDecimal(Convert.ToDecimal(txtDeposit.Text) + Convert.ToDecimal(dtTemp.Rows[j]["Deposit"].ToString())).ToString("0.0");
                    }
                }

                //默认折扣
                if (this.lbUser.Tag.ToString() == "0")
                {
                    txtSale.Text = "0.0";
                }
                else
                {
                    // With a discount in force, an ISPOINT of "0" disables btnFind and an ISCOUPON
                    // of "0" disables chkCoupon.
                    if (ParamInfo.ISPOINT == "0")
                    {
                        btnFind.Enabled = false;
                    }
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        chkCoupon.Enabled = false;
                    }
                    //重新计算折扣
                    txtSale.Text = "0.0";
                    // Rereads the active discount's row to test whether it is valid today.
                    drsTemp = dtFangan.Select("DiscountID=" + this.lbUser.Tag.ToString());
                    if (drsTemp.Length > 0)
                    {
                        // DiscountFlag "0" is always valid, "1" depends on the weekday and "2" on
                        // a date range. Any other value makes the discount invalid.
                        bool isValid = true;
                        //有效期判断
                        if (drsTemp[0]["DiscountFlag"].ToString() == "0")
                        {
                        }
                        else if (drsTemp[0]["DiscountFlag"].ToString() == "1")
                        {
                            // DayOfWeek.ToString() gives names such as "Monday", which match the
                            // weekday columns; a "0" in today's column turns the discount off.
                            if (drsTemp[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0")
                            {
                                isValid = false;
                            }
                        }
                        else if (drsTemp[0]["DiscountFlag"].ToString() == "2")
                        {
                            // Dates are compared as MMdd integers, so 5 March is 305, and 305
                            // falls inside StrDate 301 to EndDate 331. Both ends of the range are
                            // inclusive, and a range past the year end, such as 1220 to 105, takes days
                            // from 1220 or up to 105. StrDate and EndDate must hold digits only, or
                            // Convert.ToInt32 throws and the whole load ends in the catch block.
                            if (Convert.ToInt32(drsTemp[0]["StrDate"].ToString()) <= Convert.ToInt32(drsTemp[0]["EndDate"].ToString())
                                ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(drsTemp[0]["StrDate"].ToString()) || Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(drsTemp[0]["EndDate"].ToString()))
                                : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(drsTemp[0]["StrDate"].ToString()) && Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(drsTemp[0]["EndDate"].ToString())))
                            {
                                isValid = false;
                            }

                        }
                        else
                        {
                            isValid = false;
                        }
                        if (isValid)
                        {
                            // TBDiscountRange gives one DiscountValue per menu class for this
                            // discount.
                            strSQL = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + this.lbUser.Tag.ToString();
                            DataTable dtSale = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                            txtSale.Text = "0.0";
                            // Only lines with IsDiscount "1" whose ClassID has a range are
                            // discounted. SPrice 30, Counts 2, CountFlag 1 and DiscountValue 0.8
                            // give ZPrice 24.0 and Price 48 (no decimals), and add 30*2*1*0.2 =
                            // 12.0 to txtSale. txtPrice keeps the undiscounted total, so the
                            // reduction shows only in txtSale.
                            for (int j = 0; j < this.gvConsum.Rows.Count; j++)
                            {
                                if (gvConsum.Rows[j].Cells["IsDiscount"].Value.ToString() == "1")
                                {
                                    DataRow[] drsSaleTemp = dtSale.Select("ClassID=" + gvConsum.Rows[j].Cells["ClassID"].Value.ToString());
                                    if (drsSaleTemp.Length > 0)
                                    {
                                        gvConsum.Rows[j].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[j].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(drsSaleTemp[0]["DiscountValue"].ToString())).ToString("0.0");
                                        gvConsum.Rows[j].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[j].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[j].Cells["CountFlag"].Value.ToString()) * Convert.ToDecimal(drsSaleTemp[0]["DiscountValue"].ToString())).ToString("0");
                                        txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(txtSale.Text) + Convert.ToDecimal(gvConsum.Rows[j].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[j].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[j].Cells["CountFlag"].Value.ToString()) * (1 - Convert.ToDecimal(drsSaleTemp[0]["DiscountValue"].ToString()))).ToString("0.0");
                                    }
                                }
                            }
                        }
                        else
                        {
                            txtSale.Text = "0.0";
                        }
                    }
                    else
                    {
                        txtSale.Text = "0.0";
                    }
                }

                // The amount due starts from the larger of amount and minimum: amount 80, minimum
                // 100, service 10, discount 5 and deposit 20 give 100 + 10 - 5 - 20 = 85.0. A
                // deposit larger than the bill gives a negative amount.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                else
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                // ISROUNDING "1" rounds up and "2" rounds down to a whole amount, so 85.3 becomes
                // 86.0 or 85.0. Any other value keeps the one-decimal figure. On a negative
                // amount, Ceiling moves toward zero, so -12.3 becomes -12.0.
                if (ParamInfo.ISROUNDING == "1")
                {
                    txtPriceY.Text = Math.Ceiling(Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "2")
                {
                    txtPriceY.Text = Math.Floor(Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "3")
                {
                    // Halves round away from zero, so 12.5 becomes 13 and 13.5 becomes 14.
                    txtPriceY.Text = Math.Round(Convert.ToDecimal(txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0");
                }
                // Lines are coloured by BuyFlag: 1 and 5 black, 3 blue, anything else red. In the
                // filtered PRINTBACK mode only flags 1, 3 and 5 are loaded, so no red lines
                // appear.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["BuyFlag"].ToString().Trim() == "1" || dt.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                    }
                    else if (dt.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.Blue;
                    }
                    else
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                    }
                }
                // All payment boxes are still "0.0" here, so the change box shows the negative
                // amount due, for example -85.0.
                ZhaoLing();
                // KEXIAN "0" leaves the customer display off; any other value names the port, so 3
                // opens COM3, and the display shows the amount due in its Total mode.
                if (ParamInfo.KEXIAN != "0")
                {
                    disliay = new CustomerDisplay(
                        "COM" + ParamInfo.KEXIAN,
                        int.Parse("2400"),
                        System.IO.Ports.StopBits.One.ToString(),
                        8);
                    disliay.DispiayType = CustomerDispiayType.Total;
                    disliay.DisplayData(txtPriceY.Text);
                }
                // Reached only when the load runs to the end.
                strFlag = 0;
            }
            catch  (Exception ex)
            {
                // The message is shown and strFlag stays 1.
                MessageBox.Show(ex.Message);
            }
		}
		#endregion

		#region 初始化
		/// <summary>
		/// This resets every amount to "0.0" so that the later Convert.ToDecimal calls parse. It
		/// also fills txtTable from id_, which the deposit query reads, so it must run before the
		/// queries.
		/// </summary>
		private void FomartControl()
		{
			txtInputID.Text = "";//消费号
			txtTable.Text = id_;//台号
			txtPrice.Text = "0.0"; // 消费金额
            txtDisCount.Text = "";// 担保卡号
            // WRITECARDID "1" lets the user type in txtDisCount; any other value locks it.
            if (ParamInfo.WRITECARDID == "1")
            {
                txtDisCount.Enabled = true;
            }
            else
            {
                txtDisCount.Enabled = false;
            }
            // Tags that hold looked-up IDs are cleared to "", so the form starts with nothing
            // selected.
            btnFind.Tag = "";
            txtDisCount.Tag = "";
			txtName.Text = "";// 客人姓名
            txtName.Tag = "";//客户ID
			txtPoint.Text = "0.0"; // 账户积分
			txtMin.Text = "0.0"; // 最低消费
			txtService.Text = "0.0"; // 服务费
			txtSale.Text = "0.0"; // 折扣金额
            txtDeposit.Text = "0.0"; // 订金
			txtPriceY.Text = "0.0"; // 应求金额
			txtPriceF.Text = "0.0"; // 付款金额
			txtPriceL.Text = "0.0"; // 找零金额
			#region 付款方式
            // Payment boxes start at "0.0" because ZhaoLing converts each of them except the cash
            // box.
            txtCard.Text = "0.0";
            txtCoupon.Text = "0.0";
            txtBank.Text = "0.0";
            txtBank.Tag = "";
            txtGua.Text = "0.0";
            txtGua.Tag = "";
            chkGua.Tag = "";
            txtSy.Text = "0.0";
			#endregion
			txtMemo.Text = "";
		}
		#endregion

		#region 找零计算
		/// <summary>
		/// Sets txtPriceL to the sum of cash, card, coupon, bank, txtGua and txtSy, minus the
		/// amount due. Cash 100 against 85.0 due gives 15.0, and a shortfall shows as a negative
		/// value.
		/// </summary>
		private void ZhaoLing()
		{
            decimal deTemp = 0;
            // An empty or half-typed cash box ("." or "-") counts as zero. The other payment boxes
            // must hold numbers, or the conversion throws.
            if (txtPriceF.Text.Trim() != "")
            {
               decimal.TryParse(txtPriceF.Text, out deTemp);
            }
            txtPriceL.Text = Convert.ToDecimal(deTemp + Convert.ToDecimal(txtCard.Text) + Convert.ToDecimal(txtCoupon.Text) + Convert.ToDecimal(txtBank.Text) + Convert.ToDecimal(txtGua.Text) + Convert.ToDecimal(txtSy.Text) - Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
		}
		#endregion
	}
}
