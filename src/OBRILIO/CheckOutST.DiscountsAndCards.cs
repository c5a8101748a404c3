/*
 * Works out what a checkout still owes, applies member discounts to it, and runs the stored-value
 * card and voucher payment panels. A card lookup, a plan choice or a confirmed card payment leaves
 * its result in control Tags. CheckDosCoutInfo then resets grid rows to list price, lets
 * GetDiscoutInfo apply one discount and total it in txtSale, and rebuilds txtPriceY with rounding.
 * The card panel runs chkCard_CheckedChanged, then btnCC_Click, then btnOKCC_Click; the voucher
 * panel works the same way through chkCoupon and btnOKDJJ. The shared txt field is the box drawn
 * light yellow, and it is repainted white before each reassignment.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using System.Drawing;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutST : BaseForm
    {
        /// <summary>
        /// Returns what is still owed, as text with one decimal: txtPriceY minus the tendered cash
        /// and the card, voucher, bank, credit and manual-discount boxes. For example, txtPriceY
        /// 300.0, an empty txtPriceF, txtCard 100.0, txtCoupon 50.0 and the rest 0.0 give "150.0".
        /// The card and voucher panels use it to prefill their due and pay boxes. Every box but
        /// txtPriceF must hold a number, because an empty one makes Convert.ToDecimal throw.
        /// </summary>
        private string Zhifu()
        {
            decimal dechixian = 0;

            // An empty tendered box counts as zero, so the result can be taken before anything is
            // typed.
            if (txtPriceF.Text.Trim() != "")
            {

                dechixian = Convert.ToDecimal(txtPriceF.Text);
            }
            return Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - (dechixian + Convert.ToDecimal(txtCard.Text) + Convert.ToDecimal(txtCoupon.Text) + Convert.ToDecimal(txtBank.Text) + Convert.ToDecimal(txtGua.Text) + Convert.ToDecimal(txtSy.Text))).ToString("0.0");
        }
        private void txtPriceF_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnOK.Select();
            }
        }

        /// <summary>
        /// Each hover and leave pair swaps a button's background between its "2" and "1" image.
        /// btnPrint uses MouseMove instead of MouseHover, so its image is reassigned on every mouse
        /// movement over it.
        /// </summary>
        private void btnFind_MouseHover(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind2;
        }

        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind1;
        }

        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            btnPrint.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnPrint1;
        }

        private void btnPrint_MouseMove(object sender, MouseEventArgs e)
        {
            btnPrint.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnPrint2;
        }

        private void btnPrice_MouseHover(object sender, EventArgs e)
        {
            btnPrice.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnPrice2;
        }

        private void btnPrice_MouseLeave(object sender, EventArgs e)
        {
            btnPrice.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnPrice1;
        }

        /// <summary>
        /// When btnFind receives focus, it passes focus straight on to txtPriceF with the text
        /// selected, so tabbing never rests on the search button. The txt lines are the highlight
        /// pattern used throughout: paint the old box white, make the new box txt, and paint it
        /// light yellow.
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            txtPriceF.Focus();
            txtPriceF.Select(0, txtPriceF.Text.Length);
            txt.BackColor = Color.White;
            txt = txtPriceF;
            txt.BackColor = Color.LightYellow;

        }

        /// <summary>
        /// Every edit of the tendered amount reruns ZhaoLing. When ParamInfo.KEXIAN is not "0" and
        /// strFlag is 0, the text is also sent to disliay in Recive mode exactly as typed.
        /// </summary>
        private void txtPriceF_TextChanged(object sender, EventArgs e)
        {
            ZhaoLing();
            if (ParamInfo.KEXIAN != "0" && strFlag == 0)
            {
                disliay.DispiayType = CustomerDispiayType.Recive;
                disliay.DisplayData(txtPriceF.Text);
            }
        }

        /// <summary>
        /// Clicking the group box closes all six payment panels. A card, voucher, bank or credit
        /// payment whose box still reads exactly "0.0" has its checkbox cleared, so a panel left
        /// without confirming does not stay ticked. The test is a string match, so "0" or "0.00"
        /// keeps the box ticked. Only txtCard.Tag is emptied here; gvConsum_MouseClick also empties
        /// txtBank.Tag and txtGua.Tag.
        /// </summary>
        private void groupBox_Click(object sender, EventArgs e)
        {
            
            pnlCC.Visible = false;
            if (txtCard.Text == "0.0")
            {
                chkCard.Checked = false;
                txtCard.Tag = "";
            }
            pnlDJJ.Visible = false;
            if (txtCoupon.Text == "0.0")
            {
                chkCoupon.Checked = false;
            }
            pnlYH.Visible = false; 
            if (txtBank.Text == "0.0")
            {
                chkBank.Checked = false;
            }
            pnlGZ.Visible = false; 
            if (txtGua.Text == "0.0")
            {
                chkGua.Checked = false;
            }
            pnlDJ.Visible = false;
            pnlSY.Visible = false;
        }

        /// <summary>
        /// A click on the consumption grid closes the panels the same way as groupBox_Click. It
        /// also empties the bank and credit Tags of payments left at "0.0".
        /// </summary>
        private void gvConsum_MouseClick(object sender, MouseEventArgs e)
        {
            pnlCC.Visible = false;
            if (txtCard.Text == "0.0")
            {
                chkCard.Checked = false;
                txtCard.Tag = "";
            }
            pnlDJJ.Visible = false;
            if (txtCoupon.Text == "0.0")
            {
                chkCoupon.Checked = false;
            }
            pnlYH.Visible = false; 
            if (txtBank.Text == "0.0")
            {
                chkBank.Checked = false;
                txtBank.Tag = "";
            }
            pnlGZ.Visible = false; 
            if (txtGua.Text == "0.0")
            {
                chkGua.Checked = false;
                txtGua.Tag = "";
            }
            pnlSY.Visible = false;
            pnlDJ.Visible = false;
        }
        /// <summary>
        /// With ParamInfo.ISPOINT "0", a plan (lbUser.Tag not "0") and a member card discount
        /// exclude each other: any looked-up member is dropped and btnFind is disabled. With
        /// lbUser.Tag "0", the card search is enabled again. Any other ISPOINT value leaves btnFind
        /// enabled. The test reads lbUser.Tag, not the combo box itself.
        /// </summary>
        private void cmbDisCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (strFlag == 1) { return; }
                if (ParamInfo.ISPOINT == "0")
                {
                    if (lbUser.Tag.ToString() != "0")
                    {
                        txtDisCount.Text = "";
                        txtDisCount.Tag = "";
                        txtPoint.Text = "0.0";
                        txtName.Text = "";
                        btnFind.Enabled = false;
                    }
                    else
                    {
                        btnFind.Enabled = true;
                    }

                }
                else
                {
                    btnFind.Enabled = true;
                }
                // The recalculation runs on every path past the strFlag test, including right
                // after a member was cleared.
                CheckDosCoutInfo();
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Looks up the member whose card number is in txtDisCount and makes that member the
        /// discount and points holder. Errors are shown in a message box instead of being passed
        /// on.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty search box removes the member. Every member Tag is cleared, the plan
                // controls and voucher option are re-enabled, and the totals are recomputed
                // without a card discount.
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

                // With ISPOINT "0", a card lookup forces the plan Tag to "0" and locks the plan
                // controls. This mirrors the plan handler disabling btnFind, so only one of the
                // two discounts can be active.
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

                // Fetches the member by card number, skipping rows whose States is 'D'. The member
                // type name is appended in parentheses with SQLite's || operator, and the type's
                // IsPoint, IsDiscount and IsDeposit flags come along. ParamInfo.LANGUAGE_FLAG is
                // appended to the name columns to choose the language column. Single quotes in the
                // typed number are doubled.
                sql = @"SELECT MenberID,MenberName" + ParamInfo.LANGUAGE_FLAG + "||'('||(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " MenberTypeName FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)||')' MenberName ,Point,(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount,(SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit FROM TBMenberInfo WHERE CardID='" + txtDisCount.Text.Replace("'", "''") + "' AND States<>'D'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // An unknown card shows a message and leaves any member found earlier in place.
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(1, "会员卡号不正确！");

                    return;
                }
                // The type must allow points or a discount. A flag that comes back NULL converts
                // to an empty string, and then Convert.ToDecimal throws; the catch below shows
                // that error.
                if (Convert.ToDecimal(dt.Rows[0]["IsPoint"].ToString()) == 0 && Convert.ToDecimal(dt.Rows[0]["IsDiscount"].ToString()) == 0)
                {
                    ShowMessge(1, "只有积分卡或打折卡才能使用！");

                    return;
                }
                // A card payment already confirmed for a different member is dropped. For a
                // stored-value type it is dropped only when txtCard.Tag holds another MenberID;
                // for any other type it is always dropped. btnOKCC_Click is where txtCard.Tag
                // receives the paying MenberID.
                if (dt.Rows[0]["IsDeposit"].ToString().Trim() == "1")
                {
                    if (txtCard.Tag != null)
                    {
                        if (txtCard.Tag.ToString() != dt.Rows[0]["MenberID"].ToString())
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
                // The result is kept in Tags that are read later. btnFind.Tag holds the card
                // number, which chkCard_CheckedChanged prefills and GetCheckOut stores.
                // txtDisCount.Tag holds the type's IsDiscount value, which CheckDosCoutInfo passes
                // to GetDiscoutInfo as the discount ID. txtName.Tag holds the MenberID, and
                // txtPoint.Tag holds the IsPoint value that GetCheckOut uses as the point rate.
                btnFind.Tag = txtDisCount.Text;
                txtDisCount.Tag = dt.Rows[0]["IsDiscount"].ToString();
                txtDisCount.Text = "";
                txtName.Text = dt.Rows[0]["MenberName"].ToString();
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
        //查找会员折扣
        private void CheckDosCoutInfo()
        {
            // Rebuilds every price on screen from list price. It applies at most one discount,
            // derives txtPriceY and calls ZhaoLing. Because it starts from SPrice each time,
            // repeated calls never stack discounts. lbUser.Tag and txtDisCount.Tag must not be
            // null, and txtPrice, txtMin, txtService and txtDeposit must hold numbers.
            try
            {

                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
                chkCoupon.Enabled = true;

                // txtSale is reset because GetDiscoutInfo adds each row's saving to it.
                txtSale.Text = "0.0";
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                   
                    // ZPrice goes back to SPrice, and Price goes back to SPrice × Counts ×
                    // CountFlag, for example 20 × 3 × 1 = 60. This undoes any discount from an
                    // earlier call.
                    gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString())).ToString("0.0");
                   
                    gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()));
                }
                // A plan in lbUser.Tag takes priority over the card discount in txtDisCount.Tag,
                // so only one of them reaches GetDiscoutInfo. When either is present and
                // ParamInfo.ISCOUPON is "0", the voucher payment is cleared and disabled, even if
                // the plan turns out inactive today.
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
                // An empty tendered box is filled with "0.0" so it holds a number after every
                // recalculation.
                if (txtPriceF.Text.Trim() == "")
                {
                    txtPriceF.Text = "0.0";
                }
                //*********************计算价格****/
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(txtMin.Text))
                {
                    // The amount due is the larger of spend and minimum charge, plus service,
                    // minus card discount and deposit. A tie takes the minimum branch and gives
                    // the same result. For example, spend 180, minimum 200, service 20, discount 0
                    // and deposit 50 give 200 + 20 − 0 − 50 = "170.0".
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                else
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                // ISROUNDING picks whole-unit rounding: "1" rounds up, "2" rounds down, and "3"
                // rounds to nearest with halves away from zero. Any other value keeps one decimal.
                // For 170.5 the three give 171.0, 170.0 and 171.0; for 170.4 they give 171.0,
                // 170.0 and 170.0.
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
                    txtPriceY.Text = Math.Round(Convert.ToDecimal(txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0");
                }
                // ZhaoLing runs only after txtPriceY holds its final rounded value.
                ZhaoLing();
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
                txt.BackColor = Color.White;
                txt = txtPriceF;
                txt.BackColor = Color.LightYellow;
            }
            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Applies plan discountID to the grid when the plan is usable now, and adds each saving to
        /// txtSale. The ID is placed in the SQL unquoted, so it must be numeric text; an empty ID
        /// gives invalid SQL and the exception reaches the caller. A missing plan, or one with
        /// UseYn not 0, changes nothing.
        /// </summary>
        private void GetDiscoutInfo(string discountID)
        {
            try
            {
                sql = @"SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + @" DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0 AND DiscountID=" + discountID;
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                if (dt.Rows.Count > 0)
                {
                    // DiscountFlag "0" applies every day, "1" only on weekdays whose column is not
                    // "0", and "2" only inside the StrDate–EndDate window. Any other value never
                    // applies.
                    if (dt.Rows[0]["DiscountFlag"].ToString() == "0")
                    {

                    }
                    else if (dt.Rows[0]["DiscountFlag"].ToString() == "1")
                    {
                        // DayOfWeek.ToString() yields English names such as "Monday", which match
                        // the day columns selected above.
                        if (dt.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0")
                        {
                            return;
                        }
                    }
                    else if (dt.Rows[0]["DiscountFlag"].ToString() == "2")
                    {
                        // StrDate, EndDate and today are compared as MMdd integers. When StrDate ≤
                        // EndDate the window lies inside one year, and a day before StrDate or
                        // after EndDate is outside. When StrDate > EndDate the window wraps past
                        // year end, so a day is outside only when it is both after EndDate and
                        // before StrDate.
                        if (Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) <= Convert.ToInt32(dt.Rows[0]["EndDate"].ToString())
                            ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) || Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dt.Rows[0]["EndDate"].ToString()))
                            : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) && Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dt.Rows[0]["EndDate"].ToString())))
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }

                    // The plan's per-class rates are read once and matched in memory. ClassID goes
                    // into the filter unquoted, so it must be numeric, and the first matching rate
                    // wins.
                    sql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + discountID;
                    DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    for (int i = 0; i < gvConsum.Rows.Count; i++)
                    {
                        // Only rows flagged IsDiscount "1" that have a rate for their class
                        // change. All other rows keep the list prices set by CheckDosCoutInfo.
                        if (gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                        {
                            DataRow[] dts = dt1.Select("ClassID=" + gvConsum.Rows[i].Cells["ClassID"].Value.ToString());
                            if (dts.Length > 0)
                            {
                               
                                // For SPrice 25, Counts 2, CountFlag 1 and rate 0.8, ZPrice
                                // becomes "20.0" and Price becomes "40". txtSale grows by 25 × 2 ×
                                // 0.2 = 10. Price is written as a whole number, while txtSale is
                                // rounded to one decimal after each addition.
                                gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(dts[0]["DiscountValue"].ToString())).ToString("0.0");
                                gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * Convert.ToDecimal(dts[0]["DiscountValue"].ToString())).ToString("0");
                                txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(txtSale.Text) + Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * (1 - Convert.ToDecimal(dts[0]["DiscountValue"].ToString()))).ToString("0.0");

                            }
                        }
                    }
                }
            }
            catch (Exception ex) { throw ex; }
        }

        #region 会员卡结账
        /// <summary>
        /// A left press on the card panel records the press point in panel coordinates and the
        /// panel's bounds, which starts a drag.
        /// </summary>
        private void pnlCunCar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                mouseDownPoint = e.Location;
                rect = this.pnlCC.Bounds;
            }
        }

        /// <summary>
        /// While the left button is held, the offset from the press point is converted to form
        /// coordinates and stored in rect; the panel itself stays put until release. For example,
        /// with pnlCC at (100, 50), a press at (10, 10) and the mouse now at (30, 25), the offset
        /// (20, 15) maps to (120, 65).
        /// </summary>
        private void pnlCunCar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                isDrag = true;
                rect.Location = getPointToForm(new Point(e.Location.X - mouseDownPoint.X, e.Location.Y - mouseDownPoint.Y));
                Refresh();
            }
        }

        /// <summary>
        /// On release, the panel moves to rect only if a drag happened. reset then clears the drag
        /// state either way.
        /// </summary>
        private void pnlCunCar_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (isDrag)
                {
                    isDrag = false;
                    pnlCC.Location = rect.Location;
                    Refresh();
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
        /// <summary>
        /// Converts a point from pnlCC coordinates to the form's client coordinates by way of
        /// screen coordinates.
        /// </summary>
        private Point getPointToForm(Point p)
        {
            return PointToClient(pnlCC.PointToScreen(p));
        }

        /// <summary>
        /// Each toggle clears the card panel and sets both its due and pay boxes to Zhifu(). The
        /// card number is prefilled from btnFind.Tag, the member from the discount lookup.
        /// Unticking removes the card payment and reruns ZhaoLing.
        /// </summary>
        private void chkCard_CheckedChanged(object sender, EventArgs e)
        {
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
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Enter moves from card number to password to the query button; in the pay box, Enter
        /// moves to the confirm button.
        /// </summary>
        private void txtCardCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtPWCC.Select();
            }
        }

        private void txtPWCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnCC.Select();
            }
        }

        private void txtZFCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnOKCC.Select();
            }
        }

        /// <summary>
        /// Checks the card in a fixed order and stops at the first failure, showing the message in
        /// a dialog and in lbMsgCC. The order is: number entered, password entered, card exists,
        /// password matches, type is stored-value or points, card not stopped (IsUse "1"), and card
        /// not expired. Only an empty number also runs ReSetControl.
        /// </summary>
        private void btnCC_Click(object sender, EventArgs e)
        {

            try
            {

                if (txtCardCC.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入会员存储卡号！");
                    lbMsgCC.Text = "请输入会员存储卡号！";
                    ReSetControl();
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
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
                    return;
                }

                sql = @"SELECT MenberID,PassWord,MenberName" + ParamInfo.LANGUAGE_FLAG + @" MenberName,(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)MenberTypeName,(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount, (SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit,Point,Amount,IsUse,EndDate FROM TBMenberInfo WHERE States<>'D' AND CardID='" + txtCardCC.Text.Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                if (dt.Rows.Count == 0)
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
                // The password comparison ignores letter case; the typed value is trimmed but the
                // stored one is not.
                if (dt.Rows[0]["PassWord"].ToString().ToUpper() != txtPWCC.Text.Trim().ToUpper())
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
                if (dt.Rows[0]["IsDeposit"].ToString().ToUpper() == "0" && dt.Rows[0]["IsPoint"].ToString().ToUpper() == "0")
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
                if (dt.Rows[0]["IsUse"].ToString() == "1")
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
                // An EndDate of "00000000" means no expiry. Other values are compared with today
                // as yyyyMMdd integers, which orders them like calendar days, so the card is still
                // usable on its end day.
                if (dt.Rows[0]["EndDate"].ToString() != "00000000")
                {
                    if (Convert.ToInt32(dt.Rows[0]["EndDate"].ToString()) < Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")))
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
                // txtCardCC.Tag receives the MenberID, which btnOKCC_Click requires as proof of a
                // successful query. The type's IsDiscount and IsPoint flags go into the money and
                // point Tags, which are read again on confirmation.
                txtNameCC.Text = dt.Rows[0]["MenberName"].ToString();
                txtCardCC.Tag = dt.Rows[0]["MenberID"].ToString();
                txtTypeCC.Text = dt.Rows[0]["MenberTypeName"].ToString();
                txtMoneyCC.Text = Convert.ToDecimal(dt.Rows[0]["Amount"].ToString()).ToString("0.0");
                txtMoneyCC.Tag = dt.Rows[0]["IsDiscount"].ToString();
                txtPointCC.Text = Convert.ToDecimal(dt.Rows[0]["Point"].ToString()).ToString("0.0");
                txtPointCC.Tag = dt.Rows[0]["IsPoint"].ToString();

                // The pay box keeps the due amount unless the money balance is smaller: due 150.0
                // with balance 80.0 gives 80.0. The cap uses the money balance whichever of rdoCC
                // or rdoJF is selected.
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

            catch (Exception ex) { throw ex; }
        }
        /// <summary>
        /// Empties every card panel field and Tag, then refreshes due and pay from Zhifu(). Because
        /// txtCardCC.Tag is left empty, confirming is refused until the next successful query.
        /// </summary>
        private void ReSetControl()
        {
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
        /// Confirms the card payment. It needs a successful query, a parseable non-zero amount, and
        /// that amount no larger than the money balance when rdoCC is checked or the points when
        /// rdoJF is checked.
        /// </summary>
        private void btnOKCC_Click(object sender, EventArgs e)
        {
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
                // Sets the three values GetCheckOut later reads: txtCard holds the amount,
                // txtCard.Tag the paying MenberID, and chkCard.Tag the card number.
                txtCard.Text = txtZFCC.Text;
                txtCard.Tag = txtCardCC.Tag;
                chkCard.Tag = txtCardCC.Text;
                ZhaoLing();
                // When btnFind is enabled, the paying card also becomes the discount and points
                // member, unless its type allows neither, in which case any earlier member is
                // removed. txtDisCount.Tag takes the IsDiscount flag, as btnFind_Click does.
                // CheckDosCoutInfo then recomputes txtPriceY, while txtCard keeps the amount
                // already entered.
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
            catch (Exception ex) { throw ex; }
        }
        #endregion

        #region 代金卷结帐
        /// <summary>
        /// Opening the voucher panel prefills its due and pay boxes with Zhifu(). Unticking clears
        /// the voucher amount and its Tag and reruns ZhaoLing.
        /// </summary>
        private void chkCoupon_CheckedChanged(object sender, EventArgs e)
        {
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
            catch (Exception ex) { throw ex; }
        }

        private void btnOKDJJ_Click(object sender, EventArgs e)
        {
            try
            {
                // Only an empty box or the literal text "0" is refused, so other zero spellings
                // such as "0.0" pass. The text is copied to txtCoupon as typed and is not compared
                // with the amount due.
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
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Enter in the voucher pay box moves focus to its confirm button.
        /// </summary>
        private void txtZFDJJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                btnOKDJJ.Select();
            }
        }
    }
}
