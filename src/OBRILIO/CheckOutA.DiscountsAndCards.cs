#region 程序说明

/* 
 * 功能简要说明：
 *      消费结账程序
*/
#endregion 程序说明
#region 程序开发引用命名空间

using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
#endregion 程序开发引用命名空间

namespace TortaVo.RENRONIX.OBRILIO
{
    #region 类

    /// <summary>
    /// 消费结账
    /// </summary>
    public partial class CheckOutA :BaseForm
    {

        #region 查询会员信息

        //改变折扣方式，或输入会员卡号查询会员信息
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs when a member card is looked up or the discount method changes. It either
                // clears the current member or loads one by card number, then always ends in
                // CheckDosCoutInfo, so row prices, the discount total and the amount due are
                // rebuilt from the new state. Errors go to a message box instead of being
                // rethrown.
                if (txtDisCount.Text.Trim() == "")
                {
                    // An empty card box means no member. Every member field and tag shown here is
                    // cleared, the discount combo and the coupon box are enabled again, and totals
                    // are recomputed without a member discount.
                    btnFind.Tag = "";
                    txtDisCount.Tag = "";
                    txtName.Text = "";
                    txtPoint.Text = "0.0";
                    txtPoint.Tag = "";
                    cmbDisCount.Enabled = true;
                    chkCoupon.Enabled = true;
                    CheckDosCoutInfo();
                    return;
                }

                // When ParamInfo.ISPOINT is "0", the combo is forced to value 0 and locked.
                // CheckDosCoutInfo then falls through to the member's own discount held in
                // txtDisCount.Tag instead of a combo choice.
                if (ParamInfo.ISPOINT == "0")
                {
                    cmbDisCount.SelectedValue = 0L;
                    cmbDisCount.Enabled = false;
                }
                else
                {
                    cmbDisCount.Enabled = true;
                }

                // Looks the card up by CardID, with single quotes in the typed text doubled, and
                // skips rows whose States is 'D'. Subqueries pull the member type's IsPoint,
                // IsDiscount and IsDeposit flags. The name column is built as name(type name) from
                // the active language columns.
                sqlText = "SELECT MenberID,MenberName" + ParamInfo.LANGUAGE_FLAG + "||'('||(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " MenberTypeName FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)||')' MenberName ,Point,(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount,(SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit FROM TBMenberInfo WHERE CardID='" + txtDisCount.Text.Replace("'", "''") + "' AND States<>'D'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlText);
                // A card that matches no row leaves all current member state untouched.
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(1, "会员卡号不正确！");
                    return;
                }

                //会员没有折扣和积分时结账才对会员卡数据操作。
                if (Convert.ToDecimal(dt.Rows[0]["IsPoint"].ToString()) == 0 && Convert.ToDecimal(dt.Rows[0]["IsDiscount"].ToString()) == 0)
                {
                    ShowMessge(1, "只有积分卡或打折卡才能使用！");
                    return;
                }

                // Stored-card payment data (txtCard) is kept only when this card is a deposit type
                // and belongs to the member whose ID btnOKCC_Click saved in txtCard.Tag. A
                // different member, or any non-deposit card, wipes that payment. A null
                // txtCard.Tag skips the comparison and keeps the amount.
                if (dt.Rows[0]["IsDeposit"].ToString().Trim() == "1")
                {
                    if (txtCard.Tag != null)
                    {
                        if (txtCard.Tag.ToString() != dt.Rows[0]["MenberID"].ToString())//第一次会员卡不同，清零存储卡抵消折算信息
                        {
                            chkCard.Checked = false;
                            txtCard.Text = "0.0";
                            txtCard.Tag = "";
                        }
                    }
                }
                else
                {
                    chkCard.Checked = false;
                    txtCard.Text = "0.0";
                    txtCard.Tag = "";
                }

                // btnFind.Tag keeps the card number, which chkCard_CheckedChanged later prefills
                // into the stored-card panel. txtDisCount.Tag keeps the member type's IsDiscount
                // value, which CheckDosCoutInfo passes to GetDiscoutInfo as a discount ID. The box
                // is then emptied, so clicking again with it still empty clears the member.
                btnFind.Tag = txtDisCount.Text;
                txtDisCount.Tag = dt.Rows[0]["IsDiscount"].ToString();
                txtDisCount.Text = "";

                txtName.Text = dt.Rows[0]["MenberName"].ToString();
                // txtName.Tag holds the member ID, and txtPoint.Tag holds the type's IsPoint flag,
                // next to the displayed name and points.
                txtName.Tag = dt.Rows[0]["MenberID"].ToString();
                txtPoint.Text = dt.Rows[0]["Point"].ToString();
                txtPoint.Tag = dt.Rows[0]["IsPoint"].ToString();

                CheckDosCoutInfo();
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region 消费信息计算
        private void CheckDosCoutInfo()
        {
            // Rebuilds every price on the form from scratch. Rows are first reset to undiscounted
            // values and txtSale to zero, and then at most one discount scheme is applied, so
            // calling this repeatedly never stacks discounts. Exceptions are rethrown to the
            // caller.
            try
            {
                //标记消费录入文本框光标到结算金额文本框
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);

                chkCoupon.Enabled = true;
                //初始化样数据信息为0
                txtSale.Text = "0.0";

                //去掉折扣 
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    // Undiscounted state per row: ZPrice is the list price SPrice, and Price is
                    // SPrice × Counts × CountFlag shown as a whole number. For example, 12.4 × 3 ×
                    // 1 = 37.2 is shown as "37".
                    gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString())).ToString("0.0");//单项折扣
                    gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal((Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString())) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString())).ToString("0");//消费金额

                }

                //计算折扣
                if (cmbDisCount.SelectedValue.ToString() != "0")
                {
                    // A non-zero combo selection takes precedence over the member's discount.
                    // txtDisCount.Tag is consulted only when the combo value is "0".
                    GetDiscoutInfo(cmbDisCount.SelectedValue.ToString());

                    // When ParamInfo.ISCOUPON is "0", applying a discount clears and locks the
                    // coupon payment, so a discount and a coupon are not used together in that
                    // mode.
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        txtCoupon.Text = "0.0";
                        chkCoupon.Checked = false;
                        chkCoupon.Enabled = false;
                    }
                }

                else if (txtDisCount.Tag.ToString().Trim() != "")
                {
                    // The same coupon lock applies on the member-discount path.
                    GetDiscoutInfo(txtDisCount.Tag.ToString().Trim());

                    if (ParamInfo.ISCOUPON == "0")
                    {
                        txtCoupon.Text = "0.0";
                        chkCoupon.Checked = false;
                        chkCoupon.Enabled = false;
                    }
                }

                //消费所有折扣金额之和
                if (txtPriceF.Text.Trim() == "")
                {
                    // An empty payment box is set to "0.0" so it always holds a number.
                    txtPriceF.Text = "0.0";
                }
                // The amount due is the larger of txtPrice and txtMin, plus txtService, minus the
                // discount total txtSale and txtDeposit. For example, price 80, min 100, service
                // 10, sale 5 and deposit 20 give 100 + 10 − 5 − 20 = 85.0. A tie takes the txtMin
                // branch, which yields the same figure.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(txtMin.Text))
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");//应收金额
                }
                else
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0"); //应收金额
                }

                //取整处理
                if (ParamInfo.ISROUNDING == "1")
                {
                    // ISROUNDING "1" rounds the due amount up, "2" rounds it down, and "3" rounds
                    // to the nearest whole with halves away from zero. For 85.5 these give 86.0,
                    // 85.0 and 86.0; any other setting leaves 85.5.
                    txtPriceY.Text = (decimal.Ceiling(Convert.ToDecimal(txtPriceY.Text))).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "2")
                {
                    txtPriceY.Text = (decimal.Floor(Convert.ToDecimal(txtPriceY.Text))).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "3")
                {
                    txtPriceY.Text = (decimal.Round(Convert.ToDecimal(txtPriceY.Text), 0, MidpointRounding.AwayFromZero)).ToString("0.0");
                }

                //调用找零
                ZhaoLing();

                //计算完毕后，将光标定位到: 金额文本框选定文本 准备录入
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        //获取某折扣方式的折算信息
        private void GetDiscoutInfo(string discountID)
        {
            // Applies one discount scheme from TBDiscountType, if a row with that ID and UseYn=0
            // exists and is valid today. It scales each discountable row and adds the money taken
            // off to txtSale. It never resets rows itself and relies on CheckDosCoutInfo having
            // done that first. The ID is placed into the SQL as an unquoted number.
            try
            {
                sqlText = "SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault " +
                          "FROM TBDiscountType WHERE UseYn=0 AND DiscountID=" + discountID;
                DataTable dtType = SqlHelper.ExecuteTables(CommandType.Text, sqlText);
                if (dtType.Rows.Count > 0)
                {
                    // DiscountFlag "0" always applies. "1" applies only on days whose weekday
                    // column is not "0". "2" applies within a month-day window. Any other flag, or
                    // no row, applies nothing.
                    if (dtType.Rows[0]["DiscountFlag"].ToString() == "0")
                    {
                    }
                    else if (dtType.Rows[0]["DiscountFlag"].ToString() == "1")
                    {
                        // DayOfWeek.ToString() gives the English day name, such as "Monday", which
                        // matches a weekday column selected above.
                        if (dtType.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0") { return; }
                    }
                    else if (dtType.Rows[0]["DiscountFlag"].ToString() == "2")
                    {
                        // StrDate, EndDate and today are compared as MMdd integers. When StrDate ≤
                        // EndDate, the window lies inside one year: 0301–0531 accepts 415 and
                        // rejects 601. Otherwise the window wraps the year end: 1201–0115 accepts
                        // 1220 and 110, while 601 is both below 1201 and above 115 and is
                        // rejected.
                        if (Convert.ToInt32(dtType.Rows[0]["StrDate"].ToString()) <= Convert.ToInt32(dtType.Rows[0]["EndDate"].ToString())
                            ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dtType.Rows[0]["StrDate"].ToString()) || Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dtType.Rows[0]["EndDate"].ToString()))
                            : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dtType.Rows[0]["StrDate"].ToString()) && Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dtType.Rows[0]["EndDate"].ToString()))) { return; }
                    }
                    else
                    {
                        return;
                    }

                    // Per-class rates are read only after the scheme passes its validity test.
                    sqlText = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + discountID;
                    DataTable dtRange = SqlHelper.ExecuteTables(CommandType.Text, sqlText);

                    DataRow[] dr;
                    for (int i = 0; i < gvConsum.Rows.Count; i++)
                    {
                        // Only rows flagged IsDiscount "1" whose ClassID has a range row change;
                        // all other rows keep their undiscounted prices. If a class has several
                        // range rows, the first one returned by Select is used.
                        if (gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                        {
                            dr = dtRange.Select("ClassID=" + gvConsum.Rows[i].Cells["ClassID"].Value.ToString());
                            if (dr.Length > 0)
                            {
                                // For SPrice 20, Counts 3, CountFlag 1 and DiscountValue 0.8:
                                // ZPrice becomes 16.0, Price becomes 48, and txtSale grows by 20 ×
                                // 3 × 1 × 0.2 = 12.0. txtSale is reformatted to one decimal after
                                // each row, so the running total is kept at that precision.
                                gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(dr[0]["DiscountValue"].ToString())).ToString("0.0");//单项折扣
                                gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * Convert.ToDecimal(dr[0]["DiscountValue"].ToString())).ToString("0");//消费数据信息折扣后执行金额
                                txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(txtSale.Text) + (Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * (1 - Convert.ToDecimal(dr[0]["DiscountValue"].ToString())))).ToString("0.0");//折扣后的信息
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region

        #region 存储卡
        private void pnlCunCar_MouseDown(object sender, MouseEventArgs e)
        {
            // A left press records the grab point inside the panel and the panel's current bounds,
            // which begin the drag.
            if (e.Button == MouseButtons.Left)
            {
                mouseDownPoint = e.Location;
                rect = pnlCC.Bounds;
            }
        }
        private void pnlCunCar_MouseMove(object sender, MouseEventArgs e)
        {

            if (e.Button == MouseButtons.Left)
            {
                // The target top-left is the panel origin moved by the pointer's distance from the
                // grab point, converted from panel to screen to form coordinates. Only rect
                // changes while dragging, and the form is repainted.
                isDrag = true;
                rect.Location = getPointToForm(new Point(e.Location.X - mouseDownPoint.X, e.Location.Y - mouseDownPoint.Y));
                this.Refresh();
            }
        }
        private void pnlCunCar_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The panel is moved once, on release, and only if a move happened; a click
                // without movement leaves it in place. reset then clears the grab state either
                // way.
                if (isDrag)
                {
                    isDrag = false;
                    pnlCC.Location = rect.Location;
                    this.Refresh();
                }
                reset();
            }
        }
        private void reset()
        {
            mouseDownPoint = Point.Empty;
            rect = Rectangle.Empty;
            isDrag = false;
        }
        private Point getPointToForm(Point p)
        {
            // Maps a point relative to pnlCC into the form's client coordinates by way of screen
            // coordinates.
            return this.PointToClient(pnlCC.PointToScreen(p));
        }

        //使用存储卡
        private void chkCard_CheckedChanged(object sender, EventArgs e)
        {
            // Each toggle of the stored-card box starts the popup fresh. Card, password, name,
            // type, points and balance are cleared, and both the payable and pay fields take
            // Zhifu(). Unlike ReSetControl, this leaves the Tags on txtPointCC and txtMoneyCC as
            // they are.
            try
            {
                txtCardCC.Text = "";
                txtCardCC.Tag = "";
                txtPWCC.Text = "";
                txtNameCC.Text = "";
                txtTypeCC.Text = "";
                txtPointCC.Text = "0.0";
                txtMoneyCC.Text = "0.0";
                txtYSCC.Text = Zhifu();
                txtZFCC.Text = Zhifu();
                lbMsgCC.Text = "请输入存储卡号和密码后单击查询按钮";
                btnOKCC.Enabled = true;
                // Prefills the card number last loaded through btnFind_Click, so it need not be
                // typed again.
                if (btnFind.Tag != null)
                {
                    txtCardCC.Text = btnFind.Tag.ToString();
                }

                pnlCC.Visible = chkCard.Checked;

                if (chkCard.Checked)
                {
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                }
                else
                {
                    // Unchecking drops the stored-card amount and member ID, then ZhaoLing
                    // recalculates without them.
                    txtCard.Tag = "";
                    txtCard.Text = "0.0";
                    ZhaoLing();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //输入卡号回车
        private void txtCardCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (char 13) moves from card number to password; the password box then moves to
            // the lookup button, giving a keyboard path through the panel.
            if (e.KeyChar == ((Char)13))
            {
                txtPWCC.Select();
            }
        }

        //输入密码回车
        private void txtPWCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((Char)13))
            {
                btnCC.Select();
            }
        }

        //输入支付金额回车
        private void txtZFCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter on the amount moves to the confirm button.
            if (e.KeyChar == ((Char)13))
            {
                btnOKCC.Select();
            }
        }

        //查询卡信息
        private void btnCC_Click(object sender, EventArgs e)
        {
            // Validates a stored-value or points card in a fixed order and stops at the first
            // failure, showing the reason in both a message box and lbMsgCC. The checks run as:
            // card number present, password present, card found, password correct, type is deposit
            // or points, card not stopped, card not expired. Only a card that passes all checks
            // gets txtCardCC.Tag set, and btnOKCC_Click requires that Tag.
            try
            {
                if (txtCardCC.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入会员存储卡号！");
                    lbMsgCC.Text = "请输入会员存储卡号！";
                    // An empty card number also clears the whole panel through ReSetControl,
                    // including any card loaded earlier.
                    ReSetControl();
                    txtCardCC.Focus();
                    return;
                }

                if (txtPWCC.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入会员存储卡密码！");
                    lbMsgCC.Text = "请输入会员存储卡密码！";
                    txtPWCC.Focus();
                    return;
                }

                sqlText = "SELECT MenberID,PassWord,MenberName" + ParamInfo.LANGUAGE_FLAG + " MenberName,(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)MenberTypeName,(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount, (SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit,Point,Amount,IsUse,EndDate FROM TBMenberInfo WHERE States<>'D' AND CardID='" + txtCardCC.Text.Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlText);
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(1, "会员存储卡号不正确！");
                    lbMsgCC.Text = "会员存储卡号不正确！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }

                // The password check ignores letter case and trims the typed text but not the
                // stored value.
                if (dt.Rows[0]["PassWord"].ToString().ToUpper() != txtPWCC.Text.Trim().ToUpper())
                {
                    ShowMessge(1, "会员存储卡密码不正确！");
                    lbMsgCC.Text = "会员存储卡密码不正确！";
                    txtPWCC.Focus();
                    txtPWCC.Select(0, txtPWCC.Text.Length);
                    return;
                }

                if (dt.Rows[0]["IsDeposit"].ToString().ToUpper() == "0" && dt.Rows[0]["IsPoint"].ToString().ToUpper() == "0")
                {
                    ShowMessge(1, "只有会员卡类型为存储卡或积分卡支持结账！");
                    lbMsgCC.Text = "只有会员卡类型为存储卡或积分卡支持结账！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }

                if (dt.Rows[0]["IsUse"].ToString() == "1")
                {
                    ShowMessge(1, "因当前会员卡已被停用，不能进行结帐！");
                    lbMsgCC.Text = "因当前会员卡已被停用，不能进行结帐！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }

                // An EndDate of "00000000" skips the expiry test. Any other value is read as a
                // yyyyMMdd integer, and the card fails if that number is below today's.
                if (dt.Rows[0]["EndDate"].ToString() != "00000000")
                {
                    if (Convert.ToInt32(dt.Rows[0]["EndDate"].ToString()) < Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")))
                    {
                        ShowMessge(1, "因当前会员卡已被过期，不能进行结帐！");
                        lbMsgCC.Text = "因当前会员卡已被过期，不能进行结帐！";
                        txtCardCC.Focus();
                        txtCardCC.Select(0, txtCardCC.Text.Length);
                        return;
                    }
                }

                txtNameCC.Text = dt.Rows[0]["MenberName"].ToString();
                // The Tags carry what the confirm step needs: txtCardCC.Tag holds the member ID,
                // txtMoneyCC.Tag the type's IsDiscount flag, and txtPointCC.Tag its IsPoint flag.
                txtCardCC.Tag = dt.Rows[0]["MenberID"].ToString();
                txtTypeCC.Text = dt.Rows[0]["MenberTypeName"].ToString();
                txtMoneyCC.Text = Convert.ToDecimal(dt.Rows[0]["Amount"].ToString()).ToString("0.0");
                txtMoneyCC.Tag = dt.Rows[0]["IsDiscount"].ToString();
                txtPointCC.Text = Convert.ToDecimal(dt.Rows[0]["Point"].ToString()).ToString("0.0");
                txtPointCC.Tag = dt.Rows[0]["IsPoint"].ToString();

                //卡余额小于应收金额时默认支付金额为全部存储卡金额
                if (Convert.ToDecimal(txtMoneyCC.Text) < Convert.ToDecimal(txtYSCC.Text))
                {
                    txtZFCC.Text = Convert.ToDecimal(txtMoneyCC.Text).ToString("0.0");
                }

                txtZFCC.Focus();
                txtZFCC.Select(0, txtZFCC.Text.Length);

                lbMsgCC.Text = "请输入支付金额后单击确定按钮进行存储卡结帐！";
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        //重置设定卡信息
        private void ReSetControl()
        {
            // Returns the panel to its empty state, also clearing the type flags in the Tags, and
            // restores the payable and pay amounts from Zhifu().
            txtCardCC.Text = "";
            txtCardCC.Tag = "";
            txtPWCC.Text = "";
            txtNameCC.Text = "";
            txtTypeCC.Text = "";
            txtPointCC.Text = "0.0";
            txtPointCC.Tag = "";
            txtMoneyCC.Text = "0.0";
            txtMoneyCC.Tag = "";
            txtYSCC.Text = Zhifu();
            txtZFCC.Text = Zhifu();
        }

        //确定存储卡结帐
        private void btnOKCC_Click(object sender, EventArgs e)
        {
            try
            {
                // Accepts a stored-card payment only after btnCC_Click has filled txtCardCC.Tag
                // with a member ID.
                if (txtCardCC.Tag.ToString().Trim() == "")
                {
                    ShowMessge(1, "请正确设定会员卡信息！");
                    lbMsgCC.Text = "请正确设定会员卡信息！";
                    ReSetControl();
                    txtCardCC.Focus();
                    return;
                }

                decimal zfccValue;
                // The amount must parse as a decimal and must not be zero.
                if (txtZFCC.Text.Trim() == "" || !decimal.TryParse(txtZFCC.Text.Trim(), out zfccValue) || zfccValue == 0)
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgCC.Text = "请正确输入支付金额！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }

                // With rdoCC checked, the amount is capped at the card balance; with rdoJF
                // checked, it is capped at the card points. If neither is checked, no cap applies.
                if (rdoCC.Checked && (Convert.ToDecimal(txtZFCC.Text) > Convert.ToDecimal(txtMoneyCC.Text)))
                {
                    ShowMessge(1, "支付金额不能大于卡余额！");
                    lbMsgCC.Text = "支付金额不能大于卡余额！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }

                if (rdoJF.Checked && (Convert.ToDecimal(txtZFCC.Text) > Convert.ToDecimal(txtPointCC.Text)))
                {
                    ShowMessge(1, "支付金额不能大于卡积分！");
                    lbMsgCC.Text = "支付金额不能大于卡积分！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }

                // txtCard.Tag receives the member ID that btnFind_Click later compares when
                // deciding whether to keep this payment. chkCard.Tag keeps the card number.
                txtCard.Text = txtZFCC.Text;
                txtCard.Tag = txtCardCC.Tag;
                chkCard.Tag = txtCardCC.Text;
                ZhaoLing();



                // While member lookup is enabled, the stored card also becomes the discount
                // member. A card whose type has neither points nor discount clears the member
                // discount. Otherwise the card fills the same fields btnFind_Click would set, and
                // totals are rebuilt.
                if (btnFind.Enabled)
                {
                    if (Convert.ToDecimal(txtPointCC.Tag) == 0 && Convert.ToDecimal(txtMoneyCC.Tag) == 0)
                    {
                        btnFind.Tag = "";
                        txtDisCount.Tag = "";
                        txtDisCount.Text = "";
                        txtName.Text = "";
                        txtName.Tag = "";
                        txtPoint.Text = "0.0";
                        txtPoint.Tag = "";
                        cmbDisCount.Enabled = true;
                        chkCoupon.Enabled = true;
                    }
                    else
                    {
                        btnFind.Tag = txtCardCC.Text;
                        // txtMoneyCC.Tag holds the card type's IsDiscount flag, the same value
                        // btnFind_Click puts in txtDisCount.Tag.
                        txtDisCount.Tag = txtMoneyCC.Tag;
                        txtDisCount.Text = "";
                        txtName.Text = txtNameCC.Text + "(" + txtTypeCC.Text + ")";
                        txtName.Tag = txtCardCC.Tag;
                        txtPoint.Text = txtPointCC.Text;
                        txtPoint.Tag = txtPointCC.Tag;
                    }
                    CheckDosCoutInfo();
                }

                pnlCC.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
        #endregion

        #region 代金券

        //使用代金卷
        private void chkCoupon_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the coupon box resets the popup amounts to Zhifu() and shows or hides it.
            // Unchecking clears the coupon payment and recalculates change.
            try
            {
                txtYSDJJ.Text = Zhifu();
                txtZFDJJ.Text = Zhifu();
                lbMsgDJJ.Text = "请输入代金卷支付金额后单击确定按钮";

                pnlDJJ.Visible = chkCoupon.Checked;
                if (chkCoupon.Checked)
                {
                    txtZFDJJ.Focus();
                    txtZFDJJ.Select(0, txtZFDJJ.Text.Length);
                }
                else
                {
                    txtCoupon.Tag = "";
                    txtCoupon.Text = "0.0";
                    ZhaoLing();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //确定代金卷
        private void btnOKDJJ_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an empty text or exactly "0" is rejected. Any other text is copied to
                // txtCoupon as typed, without parsing.
                if (txtZFDJJ.Text.Trim() == "" || txtZFDJJ.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgDJJ.Text = "请正确输入支付金额！";
                    txtZFDJJ.Focus();
                    txtZFDJJ.Select(0, txtZFDJJ.Text.Length);
                    return;
                }
                txtCoupon.Text = txtZFDJJ.Text;
                ZhaoLing();
                pnlDJJ.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        
        //输入代金卷金额后回车
        private void txtZFDJJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus to the coupon confirm button.
            if (e.KeyChar == ((Char)13))
            {
                btnOKDJJ.Select();
            }
        }

        #endregion

        #region 银行卡

        //使用银行卡
        private void chkBank_CheckedChanged(object sender, EventArgs e)
        {
            // Follows the same pattern as the coupon: reset the popup, show it while checked, and
            // on uncheck clear txtBank and recalculate.
            try
            {
                txtNunYH.Text = "";
                txtYSYH.Text = Zhifu();
                txtZFYH.Text = Zhifu();
                lbMsgYH.Text = "请输入银行卡号和支付金额后单击确定按钮";
                pnlYH.Visible = chkBank.Checked;
                if (chkBank.Checked)
                {
                    txtNunYH.Focus();
                }
                else
                {

                    txtBank.Tag = "";
                    txtBank.Text = "0.0";
                    ZhaoLing();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        
        //输入银行卡号后回车
        private void txtNunYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves from the bank card number to the amount, then on to the confirm button.
            if (e.KeyChar == ((Char)13))
            {
                txtZFYH.Select();
            }

        }

        //输入支付金额后回车
        private void txtZFYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ((Char)13))
            {
                btnOKYH.Select();
            }
        }

        //确定银行卡
        private void btnOKYH_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same empty-or-"0" test as the coupon. On success the entered bank card
                // number is kept in txtBank.Tag beside the amount.
                if (txtZFYH.Text.Trim() == "" || txtZFYH.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgYH.Text = "请正确输入支付金额！";
                    txtZFYH.Focus();
                    txtZFYH.Select(0, txtZFYH.Text.Length);
                    return;
                }
                txtBank.Text = txtZFYH.Text;
                txtBank.Tag = txtNunYH.Text;
                ZhaoLing();
                pnlYH.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 单位挂账

        //使用挂账
        private void chkGua_CheckedChanged(object sender, EventArgs e)
        {
            // Resets the company search, contact, limit and credit fields before showing or hiding
            // the panel. Unchecking clears the charged amount and recalculates change.
            try
            {
                txtCompanyGZ.Text = "";
                txtCompanyGZ.Tag = "";
                listGZ.Items.Clear();
                txtNameGZ.Text = "";
                txtTelGZ.Text = "";
                txtMaxGZ.Text = "0.0";
                txtMoneyGZ.Text = "0.0";
                txtYSGZ.Text = Zhifu();
                txtZFGZ.Text = Zhifu();
                lbMsgGZ.Text = "请选择要进行挂账的单位信息";
                pnlGZ.Visible = chkGua.Checked;
                if (chkGua.Checked)
                {
                    txtCompanyGZ.Focus();

                }
                else
                {
                    txtGua.Tag = "";
                    txtGua.Text = "0.0";
                    ZhaoLing();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //挂账单位查询
        private void txtCompanyGZ_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // strGZ is 1 while a list choice writes into the box, so that write does not start
                // another search.
                if (strGZ == 1)
                {
                    return;
                }
                if (txtCompanyGZ.Text.Trim() == "")
                {
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    return;
                }
                // The search doubles single quotes and matches the text anywhere in CompanyID,
                // QueryID or the active-language name, among rows with UseYn=0 and States other
                // than 'D'. Empty text or no matches hide the suggestion list.
                string companyKey = txtCompanyGZ.Text.Replace("'", "''");
                sqlText = "SELECT CompanyName" + ParamInfo.LANGUAGE_FLAG + " CompanyName,CompanyID FROM TBCreditCompany WHERE UseYn=0 AND " +
                          "States<>'D' AND (CompanyID LIKE '%" + companyKey + "%' OR  QueryID LIKE '%" + companyKey + "%' OR   CompanyName" + ParamInfo.LANGUAGE_FLAG + " LIKE '%" +
                          companyKey + "%')";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlText);
                if (dt.Rows.Count > 0)
                {
                    listGZ.DataSource = dt;
                    listGZ.DisplayMember = "CompanyName";
                    listGZ.ValueMember = "CompanyID";
                    listGZ.Visible = true;
                }
                else
                {
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //挂账单位查找层鼠标单击
        private void pnlGZ_Click(object sender, EventArgs e)
        {
            // Clicking the panel background closes the suggestion list.
            listGZ.DataSource = null;
            listGZ.Visible = false;
        }

        //挂账单位选择(光标，回车)
        private void txtCompanyGZ_KeyDown(object sender, KeyEventArgs e)
        {
            if (listGZ.Visible)
            {
                // With suggestions shown, Down arrow (key 40) moves focus into the list and Enter
                // (key 13) takes the selected item. Keys do nothing while the list is hidden, and
                // Enter with no selection does nothing.
                if (e.KeyValue == 40)
                {
                    listGZ.Focus();
                }
                else if (e.KeyValue == 13)
                {
                    if (listGZ.SelectedItem == null)
                    {
                        return;
                    }
                    // The guard is set, the name and company ID are written, and the guard is
                    // cleared, so TextChanged skips a search for the chosen name.
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;

                    // Loads the contact, phone, MaxMoney and CreditAmount for the chosen company
                    // and moves focus to the amount. If no row comes back, txtCompanyGZ.Tag is
                    // cleared and focus returns to the search box.
                    sqlText = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sqlText);
                    if (dt.Rows.Count > 0)
                    {
                        txtNameGZ.Text = dt.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = dt.Rows[0]["Tel"].ToString();
                        txtMaxGZ.Text = Convert.ToDecimal(dt.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(dt.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
                        lbMsgGZ.Text = "请输入挂账金额后单击确定按钮";
                        txtZFGZ.Focus();
                        txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    }
                    else
                    {
                        txtCompanyGZ.Tag = "";
                        lbMsgGZ.Text = "挂账单位信息不正确";
                        txtCompanyGZ.Focus();
                        txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    }

                    // The list is closed and the guard cleared whether or not the company row was
                    // found.
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    strGZ = 0;
                }
            }
        }
        #endregion

        #endregion
       


    }
    #endregion
}
