/*
 * Handles the member and payment side of the front-desk checkout form. It looks up a member card
 * and re-prices the consumption grid under a discount rule. It rebuilds and rounds the amount due,
 * and it drives the pop-up panels for stored-value card, coupon, bank card and credit-account
 * payment. State is shared through form fields and control Tag values: btnFind.Tag holds the
 * looked-up card number, txtDisCount.Tag the discount ID, txtName.Tag the member ID, and txtCard,
 * txtCoupon, txtBank and txtGua the amount of each tender. Every path that changes a tender or the
 * amount due ends in ZhaoLing. The field txt always points at the one highlighted textbox: each
 * focus change whitens the old one, repoints txt and colours the new one, so txt must never be
 * null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Xml.Serialization;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using System.Linq;
using System.Data;
using System.Data.Common;
namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 前台结账作业
    /// </summary>
    public partial class CheckOutAT : BaseForm
    {
        #region 会员控制
        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty card number drops the member: it clears card, name, point and discount
                // state, re-enables the user-discount and coupon controls, and recomputes prices
                // with no member discount.
                if (txtDisCount.Text.Trim() == "")
                {
                    btnFind.Tag = "";
                    txtDisCount.Tag = "";
                    txtName.Text = "";
                    txtPoint.Text = "0.0";
                    txtPoint.Tag = "";
                    lbUser.Enabled = true;
                    lbUserJian.Enabled = true;
                    chkCoupon.Enabled = true;
                    CheckDosCoutInfo();
                    return;
                }
                // CheckDosCoutInfo uses lbUser.Tag in preference to txtDisCount.Tag whenever it is
                // not "0". With ISPOINT "0" the tag is forced to "0", so the member's own discount
                // is the one applied. Otherwise lbUser.Tag keeps its value and may still override
                // the member discount.
                if (ParamInfo.ISPOINT == "0")
                {
                    lbUser.Tag = "0";
                    lbUser.Enabled = false;
                    lbUserJian.Enabled = false;
                }
                else
                {
                    lbUser.Enabled = true;
                    lbUserJian.Enabled = true;
                }
                // Fetches the member by card number, skipping rows whose States is 'D'. The
                // display name is built as name '(' type name ')' with the || operator, and
                // IsPoint, IsDiscount and IsDeposit come from the member type. Quotes in the typed
                // card number are doubled before it is placed in the literal.
                strSQL = "SELECT MenberID,MenberName" + ParamInfo.LANGUAGE_FLAG + "||'('||(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG
                         + " MenberTypeName FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)||')' MenberName ,Point,"
                         + "(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,"
                         + "(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount,"
                         + "(SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit FROM TBMenberInfo WHERE CardID='" + txtDisCount.Text.Replace("'", "''")
                         + "' AND States<>'D'";
                DataTable table = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // Only the first returned row is used from here on; no row means an unknown card
                // and all state is left untouched.
                if (table.Rows.Count == 0)
                {
                    ShowMessge(1, "会员卡号不正确！");
                    return;
                }
                // A card whose type has neither points nor discount is rejected. A null or
                // non-numeric flag makes Convert.ToDecimal throw, which the catch below shows as a
                // message box.
                if (Convert.ToDecimal(table.Rows[0]["IsPoint"].ToString()) == 0 && Convert.ToDecimal(table.Rows[0]["IsDiscount"].ToString()) == 0)
                {
                    ShowMessge(1, "只有积分卡或打折卡才能使用！");
                    return;
                }
                // A stored-card payment recorded earlier (txtCard.Tag is set to the paying
                // member's ID in btnOKCC_Click) is kept only if this card is a deposit type and
                // belongs to the same member. In every other case the stored-card amount and owner
                // are cleared.
                if (table.Rows[0]["IsDeposit"].ToString().Trim() == "1")
                {
                    if (txtCard.Tag != null)
                    {
                        if (txtCard.Tag.ToString() != table.Rows[0]["MenberID"].ToString())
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
                // Saves the card number in btnFind.Tag so the stored-card panel can prefill it.
                // The member type's IsDiscount value goes into txtDisCount.Tag and is later passed
                // to GetDiscoutInfo as a DiscountID. The input box is then emptied for the next
                // scan.
                btnFind.Tag = txtDisCount.Text;
                txtDisCount.Tag = table.Rows[0]["IsDiscount"].ToString();
                txtDisCount.Text = "";
                txtName.Text = table.Rows[0]["MenberName"].ToString();
                txtName.Tag = table.Rows[0]["MenberID"].ToString();
                txtPoint.Text = table.Rows[0]["Point"].ToString();
                txtPoint.Tag = table.Rows[0]["IsPoint"].ToString();
                // Re-prices the grid and the amount due with the new member's discount.
                CheckDosCoutInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #region 折扣信息计算
        /// <summary>
        /// 折扣信息计算
        /// </summary>
        private void CheckDosCoutInfo()
        {
            // Any exception is rethrown to the calling handler, which decides whether to show it.
            try
            {
                // Moves focus and the yellow highlight to the paid-amount box before the
                // recalculation, and again at the end.
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
                chkCoupon.Enabled = true;
                // txtSale is zeroed because GetDiscoutInfo adds each row's saving onto it; without
                // the reset, savings from the previous run would be counted twice.
                txtSale.Text = "0.0";
                // Every row is first put back to its undiscounted state. ZPrice becomes SPrice,
                // and Price becomes SPrice × Counts × CountFlag formatted with no decimals.
                // Example: SPrice 12.4, Counts 3, CountFlag 1 gives 37.2, shown as "37". This lets
                // a discount that no longer applies disappear on recalculation.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString())).ToString("0.0");
                    gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString())).ToString("0");
                }
                // The discount source is chosen by precedence: a non-"0" lbUser.Tag wins,
                // otherwise the member's discount ID, otherwise none. When a discount is tried and
                // ISCOUPON is "0", coupon payment is cleared and disabled.
                if (lbUser.Tag.ToString() != "0")
                {
                    GetDiscoutInfo(lbUser.Tag.ToString());
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        txtCoupon.Text = "0.0";
                        chkCoupon.Checked = false;
                        chkCoupon.Enabled = false;
                    }
                }
                else if (txtDisCount.Tag.ToString().Trim() != "")
                {
                    GetDiscoutInfo(txtDisCount.Tag.ToString().Trim());
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        txtCoupon.Text = "0.0";
                        chkCoupon.Checked = false;
                        chkCoupon.Enabled = false;
                    }
                }
                // An empty paid amount is set to 0.0 so later parsing of this box does not fail.
                if (txtPriceF.Text.Trim() == "")
                {
                    txtPriceF.Text = "0.0";
                }
                // The base is the larger of txtPrice and the minimum charge txtMin; service is
                // added, and the discount saving and deposit are subtracted. Example: price 80,
                // min 100, service 10, sale 5, deposit 20 gives 100 + 10 − 5 − 20 = 85.0. Equal
                // price and minimum take the else branch with the same result.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(txtMin.Text))
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                else
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                // ISROUNDING selects rounding of the amount due to a whole number. "1" rounds up,
                // "2" rounds down, "3" rounds to nearest with halves away from zero, and any other
                // value leaves it as is. For 85.4 the results are 86.0, 85.0 and 85.0.
                if (ParamInfo.ISROUNDING == "1")
                {
                    txtPriceY.Text = Math.Ceiling(Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "2")
                {
                    txtPriceY.Text = Math.Floor(Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
                }
                else if(ParamInfo.ISROUNDING == "3") 
                {
                    txtPriceY.Text = Math.Round(Convert.ToDecimal(txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0");
                }
                // Called only after the amount due is final, so ZhaoLing works from the rounded
                // figure.
                ZhaoLing();
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 折扣计算
        /// </summary>
        private void GetDiscoutInfo(string discountID)
        {
            // Modifies the grid rows and txtSale in place; it expects CheckDosCoutInfo to have
            // reset both beforehand.
            try
            {
                // discountID is inserted without quotes, so it must be a numeric ID string. Only
                // rules with UseYn=0 are read.
                strSQL = "SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName,DiscountFlag,Monday,Tuesday," +
                         "Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE " +
                         "UseYn=0 AND DiscountID=" + discountID;
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // No matching rule leaves every row at its base price and txtSale at 0.
                if (dt.Rows.Count > 0)
                {
                    // DiscountFlag "0" applies the rule at all times. "1" applies it by weekday.
                    // "2" applies it by a MMdd date window. Any other flag returns without
                    // discounting.
                    if (dt.Rows[0]["DiscountFlag"].ToString() == "0")
                    {
                    }
                    else if (dt.Rows[0]["DiscountFlag"].ToString() == "1")
                    {
                        // DayOfWeek.ToString() gives English day names such as "Monday", which
                        // match the weekday column names; a "0" in today's column skips the
                        // discount.
                        if (dt.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0")
                        {
                            return;
                        }
                    }
                    else if (dt.Rows[0]["DiscountFlag"].ToString() == "2")
                    {
                        // StrDate and EndDate are MMdd integers. When StrDate <= EndDate, today
                        // must lie between them inclusive. Otherwise the window wraps the year end
                        // and today is outside only if it lies between EndDate and StrDate.
                        // Example: StrDate 1201, EndDate 0131: 0115 gives 115 < 1201 true but 115
                        // > 131 false, so the discount applies; 0601 gives both true, so it
                        // returns.
                        if (Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) <= Convert.ToInt32(dt.Rows[0]["EndDate"].ToString())
                            ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) ||
                               Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dt.Rows[0]["EndDate"].ToString()))
                            : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) &&
                               Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dt.Rows[0]["EndDate"].ToString())))
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                    // The rule's rates are stored per item class; all are loaded once and then
                    // looked up per row in memory.
                    strSQL = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + discountID;
                    DataTable itemdt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    DataRow[] foundRows;
                    //计算折扣
                    for (int i = 0; i < gvConsum.Rows.Count; i++)
                    {
                        // Rows not flagged IsDiscount "1", and rows whose class has no rate, keep
                        // their base prices.
                        if (gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                        {
                            // ClassID goes unquoted into the DataTable filter, so it must be
                            // numeric. If several rates match, only the first is used.
                            foundRows = itemdt.Select("ClassID=" + gvConsum.Rows[i].Cells["ClassID"].Value.ToString());
                            if (foundRows.Length > 0)
                            {
                                // DiscountValue is the fraction actually charged. Example: SPrice
                                // 50, Counts 2, CountFlag 1, DiscountValue 0.8 gives ZPrice 40.0
                                // and Price 80. txtSale rises by 50 × 2 × 1 × 0.2 = 20.0. txtSale
                                // is re-rounded to one decimal after every row.
                                gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(foundRows[0]["DiscountValue"].ToString())).ToString("0.0");
                                gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * Convert.ToDecimal(foundRows[0]["DiscountValue"].ToString())).ToString("0");
                                txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(txtSale.Text) + Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * (1 - Convert.ToDecimal(foundRows[0]["DiscountValue"].ToString()))).ToString("0.0");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown to CheckDosCoutInfo, which rethrows it again.
                throw ex;
            }
        }
        #endregion
        #endregion
        #region 存储卡
        /// <summary>
        /// 鼠标按下
        /// </summary>
        private void pnlCunCar_MouseDown(object sender, MouseEventArgs e)
        {
            // Records where the left button went down, in the panel's own coordinates, and the
            // panel's current bounds as the drag rectangle.
            if (e.Button == MouseButtons.Left)
            {
                mouseDownPoint = e.Location;
                rect = pnlCC.Bounds;
            }
        }
        /// <summary>
        /// 鼠标移动
        /// </summary>
        private void pnlCunCar_MouseMove(object sender, MouseEventArgs e)
        {
            // Only the rectangle moves during the drag; pnlCC itself stays put until the button is
            // released. Offsets are therefore always measured from its original position, and
            // Refresh repaints the form on each move.
            if (e.Button == MouseButtons.Left)
            {
                isDrag = true;
                rect.Location = getPointToForm(new Point(e.Location.X - mouseDownPoint.X, e.Location.Y - mouseDownPoint.Y));
                this.Refresh();
            }
        }
        /// <summary>
        /// 鼠标弹起
        /// </summary>
        private void pnlCunCar_MouseUp(object sender, MouseEventArgs e)
        {
            // A press without movement leaves isDrag false, so the panel does not move; reset runs
            // either way and clears the drag state.
            if (e.Button == MouseButtons.Left)
            {
                if (isDrag)
                {
                    isDrag = false;
                    this.pnlCC.Location = rect.Location;
                    this.Refresh();
                }
                reset();
            }
        }
        /// <summary>
        /// 清除鼠标位置点
        /// </summary>
        private void reset()
        {
            // Clearing all three values keeps the next press from reusing an old anchor or
            // rectangle.
            mouseDownPoint = Point.Empty;
            rect = Rectangle.Empty;
            isDrag = false;
        }
        /// <summary>
        /// 转换坐标
        /// </summary>
        private Point getPointToForm(Point p)
        {
            // p is an offset in pnlCC coordinates, converted to screen coordinates and then to
            // this form's client coordinates. Example: press at (10,10), move to (30,25) gives
            // offset (20,15), i.e. the panel's form position shifted by 20 right and 15 down.
            return this.PointToClient(pnlCC.PointToScreen(p));
        }
        /// <summary>
        /// 存储卡状态控制
        /// </summary>
        private void chkCard_CheckedChanged(object sender, EventArgs e)
        {
            // Runs on every toggle and always resets the panel. Due and paid are both prefilled
            // from Zhifu(), and the query button state is restored.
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
                // Prefills the card number with a member card already looked up through btnFind,
                // so the cashier only needs the password.
                if (btnFind.Tag != null)
                {
                    txtCardCC.Text = btnFind.Tag.ToString();
                }
                pnlCC.Visible = chkCard.Checked;
                if (chkCard.Checked)
                {
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtCardCC;
                    txt.BackColor = Color.LightYellow;
                }
                else
                {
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
        /// <summary>
        /// 回车定位密码
        /// </summary>
        private void txtCardCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter steps the cashier from card number to password without the mouse.
            if (e.KeyChar == (char)Keys.Enter)
            {
                txtPWCC.Select();
            }
        }
        /// <summary>
        /// 回车定位查询按钮
        /// </summary>
        private void txtPWCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves from the password to the query button.
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnCC.Select();
            }
        }
        /// <summary>
        /// 回车定位确定按钮
        /// </summary>
        private void txtZFCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves from the paid amount to the confirm button.
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnOKCC.Select();
            }
        }
        /// <summary>
        /// 检查
        /// </summary>
        private void btnCC_Click(object sender, EventArgs e)
        {
            // Checks run in a fixed order: card entered, password entered, card exists, password
            // matches, card type allowed, card not disabled, card not expired. Each failure shows
            // the message, puts it in the panel label, highlights the box to fix and stops.
            try
            {
                if (txtCardCC.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入会员存储卡号！");
                    lbMsgCC.Text = "请输入会员存储卡号！";
                    // An empty card number also clears all panel fields, including any Tag set by
                    // an earlier successful query.
                    ReSetControl();
                    txtCardCC.Focus();
                    txt.BackColor = Color.White;
                    txt = txtCardCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                if (txtPWCC.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入会员存储卡密码！");
                    lbMsgCC.Text = "请输入会员存储卡密码！";
                    txtPWCC.Focus();
                    txt.BackColor = Color.White;
                    txt = txtPWCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // Reads the member by card number, excluding States 'D', with type name, the three
                // type flags, balance, points, disabled flag and end date.
                strSQL = "SELECT MenberID,PassWord,MenberName" + ParamInfo.LANGUAGE_FLAG + " MenberName,(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG
                         + " FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)MenberTypeName,(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint," +
                         "(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount, " +
                         "(SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit," +
                         "Point,Amount,IsUse,EndDate FROM TBMenberInfo WHERE States<>'D' AND CardID='" + txtCardCC.Text.Replace("'", "''") + "'";
                DataTable table = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                if (table.Rows.Count == 0)
                {
                    ShowMessge(1, "会员存储卡号不正确！");
                    lbMsgCC.Text = "会员存储卡号不正确！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtCardCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // Password comparison ignores case. The typed value is trimmed but the stored one
                // is not.
                if (table.Rows[0]["PassWord"].ToString().ToUpper() != txtPWCC.Text.Trim().ToUpper())
                {
                    ShowMessge(1, "会员存储卡密码不正确！");
                    lbMsgCC.Text = "会员存储卡密码不正确！";
                    txtPWCC.Focus();
                    txtPWCC.Select(0, txtPWCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtPWCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // Only deposit or point card types can pay here; a discount-only card is refused.
                if (table.Rows[0]["IsDeposit"].ToString().ToUpper() == "0" && table.Rows[0]["IsPoint"].ToString().ToUpper() == "0")
                {
                    ShowMessge(1, "只有会员卡类型为存储卡或积分卡支持结账！");
                    lbMsgCC.Text = "只有会员卡类型为存储卡或积分卡支持结账！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtCardCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                if (table.Rows[0]["IsUse"].ToString() == "1")
                {
                    ShowMessge(1, "因当前会员卡已被停用，不能进行结帐！");
                    lbMsgCC.Text = "因当前会员卡已被停用，不能进行结帐！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtCardCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // The expiry check is skipped when EndDate is the all-zero string. Otherwise both
                // sides are yyyyMMdd integers, whose numeric order matches calendar order.
                if (table.Rows[0]["EndDate"].ToString() != "00000000")
                {
                    if (Convert.ToInt32(table.Rows[0]["EndDate"].ToString()) < Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")))
                    {
                        ShowMessge(1, "因当前会员卡已被过期，不能进行结帐！");
                        lbMsgCC.Text = "因当前会员卡已被过期，不能进行结帐！";
                        txtCardCC.Focus();
                        txtCardCC.Select(0, txtCardCC.Text.Length);
                        txt.BackColor = Color.White;
                        txt = txtCardCC;
                        txt.BackColor = Color.LightYellow;
                        return;
                    }
                }
                // Setting txtCardCC.Tag to the member ID marks the query as successful;
                // btnOKCC_Click refuses to proceed while it is empty. The two flag Tags are kept
                // so confirmation can carry the member's discount over.
                txtNameCC.Text = table.Rows[0]["MenberName"].ToString();
                txtCardCC.Tag = table.Rows[0]["MenberID"].ToString();
                txtTypeCC.Text = table.Rows[0]["MenberTypeName"].ToString();
                txtMoneyCC.Text = Convert.ToDecimal(table.Rows[0]["Amount"].ToString()).ToString("0.0");
                txtMoneyCC.Tag = table.Rows[0]["IsDiscount"].ToString();
                txtPointCC.Text = Convert.ToDecimal(table.Rows[0]["Point"].ToString()).ToString("0.0");
                txtPointCC.Tag = table.Rows[0]["IsPoint"].ToString();
                // When the balance is below the amount due, the paid amount is lowered to the
                // balance. Example: balance 30.0, due 85.0 gives a prefilled payment of 30.0.
                if (Convert.ToDecimal(txtMoneyCC.Text) < Convert.ToDecimal(txtYSCC.Text))
                {
                    txtZFCC.Text = Convert.ToDecimal(txtMoneyCC.Text).ToString("0.0");
                }
                txtZFCC.Focus();
                txtZFCC.Select(0, txtZFCC.Text.Length);
                txt.BackColor = Color.White;
                txt = txtZFCC;
                txt.BackColor = Color.LightYellow;
                lbMsgCC.Text = "请输入支付金额后单击确定按钮进行存储卡结帐！";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 重置控件
        /// </summary>
        private void ReSetControl()
        {
            // Also clears the Tags, so an earlier lookup can no longer be confirmed.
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
        /// <summary>
        /// 确定消费
        /// </summary>
        private void btnOKCC_Click(object sender, EventArgs e)
        {
            // Confirmation requires a successful query, a non-zero numeric amount and, depending
            // on the selected radio button, an amount no larger than the balance or the points.
            try
            {
                if (txtCardCC.Tag.ToString().Trim() == "")
                {
                    ShowMessge(1, "请正确设定会员卡信息！");
                    lbMsgCC.Text = "请正确设定会员卡信息！";
                    ReSetControl();
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtCardCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                decimal zfccValue;
                if (txtZFCC.Text.Trim() == "" || !decimal.TryParse(txtZFCC.Text.Trim(), out zfccValue) || zfccValue == 0)
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgCC.Text = "请正确输入支付金额！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtZFCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // rdoCC caps the payment at the card balance and rdoJF at the card points. The two
                // checks are independent, so with neither selected no cap is applied.
                if (rdoCC.Checked && Convert.ToDecimal(txtZFCC.Text) > Convert.ToDecimal(txtMoneyCC.Text))
                {
                    ShowMessge(1, "支付金额不能大于卡余额！");
                    lbMsgCC.Text = "支付金额不能大于卡余额！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtZFCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                if (rdoJF.Checked && Convert.ToDecimal(txtZFCC.Text) > Convert.ToDecimal(txtPointCC.Text))
                {
                    ShowMessge(1, "支付金额不能大于卡积分！");
                    lbMsgCC.Text = "支付金额不能大于卡积分！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtZFCC;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // Records the tender: amount in txtCard, paying member ID in txtCard.Tag (compared
                // in btnFind_Click) and card number in chkCard.Tag, then recalculates the change.
                txtCard.Text = txtZFCC.Text;
                txtCard.Tag = txtCardCC.Tag;
                chkCard.Tag = txtCardCC.Text;
                ZhaoLing();
                // While member lookup is still allowed, the paying card also becomes the discount
                // member. A card with neither point nor discount flags clears the member fields;
                // otherwise its data is copied in and prices are recomputed, which runs ZhaoLing
                // again.
                if (btnFind.Enabled)
                {
                    if ((Convert.ToDecimal(txtPointCC.Tag)) == 0 && (Convert.ToDecimal(txtMoneyCC.Tag)) == 0)
                    {
                        btnFind.Tag = "";
                        txtDisCount.Tag = "";
                        txtDisCount.Text = "";
                        txtName.Text = "";
                        txtName.Tag = "";
                        txtPoint.Text = "0.0";
                        txtPoint.Tag = "";
                        lbUser.Enabled = true;
                        lbUserJian.Enabled = true;
                        chkCoupon.Enabled = true;
                    }
                    else
                    {
                        btnFind.Tag = txtCardCC.Text;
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
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        #region 代金卷
        /// <summary>
        /// 代金卷状态控制
        /// </summary>
        private void chkCoupon_CheckedChanged(object sender, EventArgs e)
        {
            // Every toggle resets due and paid to Zhifu(); unticking removes the coupon amount and
            // recalculates the change.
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
                    txt.BackColor = Color.White;
                    txt = txtZFDJJ;
                    txt.BackColor = Color.LightYellow;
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
        /// <summary>
        /// 确定消费
        /// </summary>
        private void btnOKDJJ_Click(object sender, EventArgs e)
        {
            try
            {
                // Only empty text and the exact text "0" are rejected here; the text is not parsed
                // before it is copied into txtCoupon.
                if (txtZFDJJ.Text.Trim() == "" || txtZFDJJ.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgDJJ.Text = "请正确输入支付金额！";
                    txtZFDJJ.Focus();
                    txtZFDJJ.Select(0, txtZFDJJ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtZFDJJ;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // The coupon amount is stored as typed, and the change is recalculated before the
                // panel closes and focus returns to the paid box.
                txtCoupon.Text = txtZFDJJ.Text;
                ZhaoLing();
                pnlDJJ.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
            }
            catch (Exception ex)
            {
                // Errors raised while recalculating are shown to the cashier instead of
                // propagating.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 回车支付金额定位确定
        /// </summary>
        private void txtZFDJJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves from the coupon amount to the confirm button.
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnOKDJJ.Select();
            }
        }
        #endregion
        #region 银联卡
        /// <summary>
        /// 银行卡状态控制
        /// </summary>
        private void chkBank_CheckedChanged(object sender, EventArgs e)
        {
            // Every toggle clears the card number and resets due and paid; unticking removes the
            // bank tender and recalculates the change.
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
                    txtNunYH.Select(0, txtNunYH.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtNunYH;
                    txt.BackColor = Color.LightYellow;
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
        /// <summary>
        /// 回车定位支付金额
        /// </summary>
        private void txtNunYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves from the bank card number to the amount.
            if (e.KeyChar == (char)Keys.Enter)
            {
                txtZFYH.Select();
            }
        }
        /// <summary>
        /// 回车支付金额定位确定
        /// </summary>
        private void txtZFYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter)
            {
                btnOKYH.Select();
            }
        }
        /// <summary>
        /// 确定消费
        /// </summary>
        private void btnOKYH_Click(object sender, EventArgs e)
        {
            try
            {
                // The same text-only check as for coupons: only empty text and "0" are rejected.
                if (txtZFYH.Text.Trim() == "" || txtZFYH.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgYH.Text = "请正确输入支付金额！";
                    txtZFYH.Focus();
                    txtZFYH.Select(0, txtZFYH.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtZFYH;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // Amount goes to txtBank and the typed bank card number to txtBank.Tag; an empty
                // card number is accepted.
                txtBank.Text = txtZFYH.Text;
                txtBank.Tag = txtNunYH.Text;
                ZhaoLing();
                pnlYH.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
        #region 挂账
        /// <summary>
        /// 挂账状态控制
        /// </summary>
        private void chkGua_CheckedChanged(object sender, EventArgs e)
        {
            // Every toggle clears the company search, list, contact and limit fields, and resets
            // due and paid. Unticking removes the credit tender and recalculates the change.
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
                    txtCompanyGZ.Select(0, txtCompanyGZ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtCompanyGZ;
                    txt.BackColor = Color.LightYellow;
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
        /// <summary>
        /// 根据单位编号或名称显示
        /// </summary>
        private void txtCompanyGZ_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // While the field strGZ equals 1 the handler returns at once, leaving the list as
                // it is.
                if (strGZ == 1)
                {
                    return;
                }
                // Clearing the search box unbinds and hides the suggestion list.
                if (txtCompanyGZ.Text.Trim() == "")
                {
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    return;
                }
                // Quotes are doubled and the text is matched anywhere in company ID, query code or
                // localized name, among active companies whose States is not 'D'.
                string company = txtCompanyGZ.Text.Replace("'", "''");
                strSQL = "SELECT CompanyName" + ParamInfo.LANGUAGE_FLAG + " CompanyName,CompanyID FROM TBCreditCompany WHERE " +
                    "UseYn=0 AND States<>'D' AND (CompanyID LIKE '%" + company + "%' OR  " +
                    "QueryID LIKE '%" + company + "%' OR   " +
                    "CompanyName" + ParamInfo.LANGUAGE_FLAG + " LIKE '%" + company + "%')";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                if (dt.Rows.Count > 0)
                {
                    // The list shows company names and carries CompanyID as each item's value;
                    // with no match it is unbound and hidden.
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
        /// <summary>
        /// 单击面板后隐藏列表
        /// </summary>
        private void pnlGZ_Click(object sender, EventArgs e)
        {
            // Clicking the panel background closes the suggestion list.
            listGZ.DataSource = null;
            listGZ.Visible = false;
        }
        #endregion
    }
}
