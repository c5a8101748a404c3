/*
 * Handles the payment side of a checkout form: it reprices the consumption grid from a member
 * discount card or a chosen VIP discount level, works out the amount due, and lets the cashier
 * split that amount between cash and stored-card, coupon, bank-card and on-account panels. Lookups
 * go through SqlHelper against member and discount tables. CheckDosCoutInfo rebuilds line prices,
 * txtSale and txtPriceY, and each payment panel is prefilled from Zhifu, the amount still unpaid.
 * Control Tag properties carry the looked-up card number, member ID and discount or point flags
 * between handlers. Hiding the panels while a method's amount reads "0.0" unchecks that method,
 * and its CheckedChanged handler then clears it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutS : BaseForm
    {
        /// <summary>
        /// Scratch buffer for the SQL text built by btnFind_Click, GetDiscoutInfo and btnCC_Click.
        /// Each of them assigns it just before running its query.
        /// </summary>
        string b = "";
        GlovalFunction d = new GlovalFunction();
        string sql = "";
        string strSql = "";
        /// <summary>
        /// 计算找零
        /// </summary>
        string Zhifu()
        {
            // Returns what is still unpaid, to one decimal: txtPriceY minus cash received
            // (txtPriceF, taken as 0 when blank) and the card, coupon, bank, on-account and txtSy
            // amounts. For example, 100.0 due with 30 in cash and 20.0 on the card gives "50.0".
            // Only the cash box is blank-checked, so the other boxes must hold numbers or
            // Convert.ToDecimal throws. Every payment panel uses the result to prefill both its
            // due box and its pay box.
            decimal tmpPriceF = 0;
            if (this.txtPriceF.Text.Trim()!="") 
            {
                tmpPriceF = Convert.ToDecimal(this.txtPriceF.Text);
            }
            return Convert.ToDecimal(Convert.ToDecimal(this.txtPriceY.Text) - (tmpPriceF + Convert.ToDecimal(this.txtCard.Text) + Convert.ToDecimal(this.txtCoupon.Text) + Convert.ToDecimal(this.txtBank.Text) + Convert.ToDecimal(this.txtGua.Text) + Convert.ToDecimal(this.txtSy.Text))).ToString("0.0");
        }

        /// <summary>
        /// 实收键盘
        /// </summary>
        private void txtPriceF_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (character 13) moves focus from the cash box to btnOK.
            if (e.KeyChar == 13) 
            {
                btnOK.Select();
            }
        }

        /// <summary>
        /// 查询按钮鼠标事件
        /// </summary>
        private void btnFind_MouseHover(object sender, EventArgs e)
        {
            // btnFind shows the btnFind2 image while hovered and goes back to btnFind1 when the
            // pointer leaves. The print and price buttons below work the same way.
            this.btnFind.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnFind2;
        }

        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            this.btnFind.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnFind1;
        }

        /// <summary>
        /// 打印小票鼠标事件
        /// </summary>
        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            this.btnPrint.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnPrint1;
        }

        /// <summary>
        /// The print button sets its hover image on every mouse move rather than on MouseHover, so
        /// the image changes on the first movement over it.
        /// </summary>
        private void btnPrint_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnPrint.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnPrint2;
        }

        /// <summary>
        /// 价格表鼠标事件
        /// </summary>
        private void btnPrice_MouseHover(object sender, EventArgs e)
        {
            this.btnPrice.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnPrice2;
        }

        private void btnPrice_MouseLeave(object sender, EventArgs e)
        {
            this.btnPrice.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnPrice1;
        }

        /// <summary>
        /// 折扣卡号并定位焦点
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            // Whenever btnFind receives focus, focus passes on to the cash box with all of its
            // text selected, so typing replaces the previous amount.
            this.txtPriceF.Focus();
            this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
        }

        /// <summary>
        /// 客显
        /// </summary>
        private void txtPriceF_TextChanged(object sender, EventArgs e)
        {
            // ZhaoLing runs on every edit of the cash box, including the "0.0" that
            // CheckDosCoutInfo writes into it. The amount is also sent to the customer display in
            // its received mode, but only when KEXIAN is not "0" and strFlag is 0.
            this.ZhaoLing();
            if (ParamInfo.KEXIAN != "0" && strFlag == 0)
            {
                disliay.DispiayType = CustomerDispiayType.Recive;
                disliay.DisplayData(this.txtPriceF.Text);
            }
        }

        /// <summary>
        /// 结帐单隐藏结款窗口
        /// </summary>
        private void groupBox_Click(object sender, EventArgs e)
        {
            // Clicking the form background closes every payment panel. A method whose amount box
            // still reads exactly "0.0" has its checkbox cleared, which fires that checkbox's
            // CheckedChanged handler to reset the amount and Tag and rerun ZhaoLing. Text such as
            // "0" does not match, so the box stays checked. Unlike gvConsum_MouseClick, this
            // handler clears only the stored-card Tag directly.
            this.pnlCC.Visible = false;
            //判断存储卡是否转现金了
            if (this.txtCard.Text == "0.0")
            {
                chkCard.Checked = false;
                this.txtCard.Tag = "";

            }
            this.pnlDJJ.Visible = false;
            //判断代金卷是否转现金了
            if (this.txtCoupon.Text == "0.0")
            {
                chkCoupon.Checked = false;
            }
            this.pnlYH.Visible = false;
            //判断银行卡是否转现金了
            if (this.txtBank.Text == "0.0")
            {
                chkBank.Checked = false;
            }
            this.pnlGZ.Visible = false;
            //判断挂账是否转现金了
            if (this.txtGua.Text == "0.0")
            {
                chkGua.Checked = false;
            }
            this.pnlDJ.Visible = false;
            this.pnlSY.Visible = false;
        }

        /// <summary>
        /// 结帐单隐藏并退还结帐方式
        /// </summary>
        private void gvConsum_MouseClick(object sender, MouseEventArgs e)
        {
            // Runs the same closing logic as groupBox_Click for a click on the consumption grid.
            // Here the bank and on-account Tags are also cleared directly.
            this.pnlCC.Visible = false;
            //判断存储卡是否转现金了
            if (this.txtCard.Text == "0.0") 
            {
                chkCard.Checked = false;
                this.txtCard.Tag = "";

            }
            this.pnlDJJ.Visible = false;
            //判断代金卷是否转现金了
            if (this.txtCoupon.Text == "0.0") 
            {
                chkCoupon.Checked = false;
            }
            this.pnlYH.Visible = false;
            //判断银行卡是否转现金了
            if (this.txtBank.Text == "0.0")
            {
                chkBank.Checked = false;
                this.txtBank.Tag = "";
            }
            this.pnlGZ.Visible = false;
            //判断挂账是否转现金了
            if (this.txtGua.Text == "0.0")
            {
                chkGua.Checked = false;
                this.txtGua.Tag = "";
            }
            this.pnlSY.Visible = false;
            this.pnlDJ.Visible = false;
           
        }

        #region 热键
        protected override void WndProc(ref Message m)
        {
            // Message 0x312 is the Windows WM_HOTKEY notification, and its WParam carries the ID
            // the hotkey was registered with. ID 0xc8 focuses the cash box with its text selected,
            // 0x1f4 calls PrintTag and 800 moves focus to btnOK. Any other ID is ignored.
            int msg = m.Msg;
            if (msg != 0x312)
            {
            }
            else
            {
                msg = m.WParam.ToInt32();
                switch (msg)
                {
                    case 0xc8:
                        this.txtPriceF.Focus();
                        this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
                        break;

                    case 0x1f4:
                        this.PrintTag();
                        break;

                    case 800:
                        btnOK.Select();
                        break;

                }
            }
            // Every message, hotkeys included, still goes on to the base form.
            base.WndProc(ref m);
        }
        #endregion

        private void cmbDisCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // When strFlag is 1, a change of discount level does nothing, not even a reprice.
                if (this.strFlag == 1) 
                {
                    return;
                }
                //判断是否为消费卡打折还是积分卡打后按钮操作
                if (ParamInfo.ISPOINT == "0")
                {
                    // With ISPOINT "0", a VIP level and a member discount card exclude each other.
                    // Choosing any level other than "0" drops the looked-up card and its points
                    // and disables btnFind, and going back to level "0" enables it again. With any
                    // other ISPOINT value, btnFind stays usable whatever the level.
                    if (this.cmbDisCount.SelectedValue.ToString() != "0")
                    {
                        this.txtDisCount.Text = "";
                        this.txtDisCount.Tag = "";
                        this.txtPoint.Text = "0.0";
                        this.txtName.Text = "";
                        this.btnFind.Enabled = false;
                    }
                    else 
                    {
                        this.btnFind.Enabled = true;
                    }
                }
                else 
                {
                    this.btnFind.Enabled = true;
                }
                // Reprices the grid and the totals for the new selection.
                this.CheckDosCoutInfo();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 折扣卡查询操作
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                // A blank card number clears the member, its discount and its points, unlocks the
                // level list and the coupon box, and reprices with no card discount.
                if (this.txtDisCount.Text.Trim() == "")
                {
                    btnFind.Tag = "";
                    this.txtDisCount.Tag = "";
                    this.txtName.Text = "";
                    this.txtPoint.Text = "0.0";
                    this.txtPoint.Tag = "";
                    this.cmbDisCount.Enabled = true;
                    this.chkCoupon.Enabled = true;
                    this.CheckDosCoutInfo();
                    return;
                }

                // With ISPOINT "0", a card lookup forces the level list back to 0 and locks it, so
                // only the card's discount can apply. If the selection actually changes, setting
                // SelectedValue fires cmbDisCount_SelectedIndexChanged, which reprices once before
                // the query below runs.
                if (ParamInfo.ISPOINT == "0")
                {
                    cmbDisCount.SelectedValue = 0L;
                    this.cmbDisCount.Enabled = false;
                }
                else 
                {
                    this.cmbDisCount.Enabled = true; 
                }
                // Looks up a member whose States is not 'D' by card number, with single quotes in
                // the typed text doubled. The member name gets the member type name appended in
                // parentheses through the || concatenation operator. The type's IsPoint,
                // IsDiscount and IsDeposit flags come back as columns.
                b = "SELECT MenberID,MenberName" + ParamInfo.LANGUAGE_FLAG 
                    + "||'('||(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG 
                    + " MenberTypeName FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)||')' MenberName "
                    + ",Point," 
                    + "(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,"
                    + "(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount,"
                    + "(SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit FROM TBMenberInfo WHERE CardID='" + this.txtDisCount.Text.Replace("'", "''") 
                    + "' AND States<>'D'";
                DataTable dtbl = SqlHelper.ExecuteTables(CommandType.Text, b);
                if (dtbl.Rows.Count == 0)
                {
                    ShowMessge(1, "会员卡号不正确！");
                    return;
                }
                // A card whose type has neither points nor discount is refused, and the current
                // state is left untouched.
                if (Convert.ToDecimal(dtbl.Rows[0]["IsPoint"].ToString()) == 0 && Convert.ToDecimal(dtbl.Rows[0]["IsDiscount"].ToString()) == 0)
                {
                    ShowMessge(1, "只有积分卡或打折卡才能使用！");
                    return;
                }
                
                //如果卡内存在现金并且不是该卡去掉存储卡支持
                if (dtbl.Rows[0]["IsDeposit"].ToString().Trim() == "1") 
                {
                    // For a stored-value card type, an existing card payment made for another
                    // member is withdrawn, because txtCard.Tag holds that member's ID. A payment
                    // made by this same member stays. A card type without deposit always withdraws
                    // any card payment, as the else branch below shows.
                    if((txtCard.Tag!=null))
                    {
                        if (txtCard.Tag.ToString() != dtbl.Rows[0]["MenberID"].ToString())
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
             
                // On success the card number is kept in btnFind.Tag, from which
                // chkCard_CheckedChanged prefills the stored-card panel. The type's IsDiscount
                // value goes into txtDisCount.Tag, and CheckDosCoutInfo passes it to
                // GetDiscoutInfo as the DiscountID. txtName.Tag keeps the member ID and
                // txtPoint.Tag keeps the IsPoint flag.
                btnFind.Tag = this.txtDisCount.Text;
                this.txtDisCount.Tag = dtbl.Rows[0]["IsDiscount"].ToString();
                this.txtDisCount.Text = "";
                this.txtName.Text = dtbl.Rows[0]["MenberName"].ToString();
                this.txtName.Tag = dtbl.Rows[0]["MenberID"].ToString();
                this.txtPoint.Text = dtbl.Rows[0]["Point"].ToString();
                this.txtPoint.Tag = dtbl.Rows[0]["IsPoint"].ToString();
                this.CheckDosCoutInfo();
            }
            catch (Exception ex)
            {
                // Lookup and conversion errors are shown in a message box and not rethrown, so any
                // fields already set stay as they are.
                System.Windows.Forms.MessageBox.Show(ex.Message);
                return;
            }
        }

        /// <summary>
        /// 判断折扣额是否符合（主要计算折扣值）
        /// </summary>
        private void CheckDosCoutInfo()
        {
            try
            {
                // Focus goes to the cash box, with its text selected, both before and after
                // repricing.
                this.txtPriceF.Focus();
                this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
                this.chkCoupon.Enabled = true;


                // Repricing always starts from base prices. txtSale goes back to 0.0, each row's
                // ZPrice goes back to SPrice, and each row's Price becomes SPrice × Counts ×
                // CountFlag, so repeated calls do not stack discounts. For example, SPrice 12,
                // Counts 2 and CountFlag 1 give Price 24.
                this.txtSale.Text = "0.0";
                for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                {
                    this.gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString())).ToString("0.0");
                    //消费单价SPrice 消费数量为 Counts
                    this.gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()));
                }

                #region VIP卡判断
                // A selected VIP level (any value but "0") is applied through GetDiscoutInfo. With
                // ISCOUPON "0" the coupon payment is then cleared and locked, even when
                // GetDiscoutInfo returned without discounting because today is outside the level's
                // days or dates.
                if (this.cmbDisCount.SelectedValue.ToString()!="0") 
                {
                    this.GetDiscoutInfo(this.cmbDisCount.SelectedValue.ToString());
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        this.txtCoupon.Text = "0.0";
                        this.chkCoupon.Checked = false;
                        this.chkCoupon.Enabled = false;
                    }
                }
                #endregion

                #region 折扣卡扣判断
                // If a VIP level and a discount card are both set, only the VIP level applies,
                // because each pass prices from SPrice and would replace the other's line prices.
                if (this.txtDisCount.Tag.ToString().Trim() != "" && this.cmbDisCount.SelectedValue.ToString() == "0")
                {
                    // The discount card's ID comes from txtDisCount.Tag, which btnFind_Click or
                    // btnOKCC_Click fill and other paths set to "". The same coupon lock follows
                    // under ISCOUPON "0".
                    this.GetDiscoutInfo(this.txtDisCount.Tag.ToString().Trim());
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        this.txtCoupon.Text = "0.0";
                        this.chkCoupon.Checked = false;
                        this.chkCoupon.Enabled = false;
                    }
                }
                #endregion

                // A blank cash box becomes "0.0" so that later Convert.ToDecimal calls on it
                // succeed. This also raises txtPriceF_TextChanged.
                if (this.txtPriceF.Text.Trim() == "") 
                {
                    this.txtPriceF.Text = "0.0";
                }
                // The amount due takes the larger of txtPrice and txtMin (txtMin on a tie), adds
                // service, and subtracts the discount and the deposit. For example, txtPrice 80,
                // txtMin 100, txtService 10, txtSale 5 and txtDeposit 20 give 100 + 10 − 5 − 20 =
                // 85.0.
                if (Convert.ToDecimal(this.txtPrice.Text) > Convert.ToDecimal(this.txtMin.Text))
                {
                    this.txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(this.txtService.Text) - Convert.ToDecimal(this.txtSale.Text) - Convert.ToDecimal(this.txtDeposit.Text)).ToString("0.0");
                }
                else
                {
                    this.txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text) + Convert.ToDecimal(this.txtService.Text) - Convert.ToDecimal(this.txtSale.Text) - Convert.ToDecimal(this.txtDeposit.Text)).ToString("0.0");
                }
                // ISROUNDING 1 rounds up, 2 rounds down and 3 rounds to the nearest whole unit
                // with halves rounded away from zero. For example, 12.5 becomes 13 and 13.5
                // becomes 14. Any other value keeps one decimal.
                if (ParamInfo.ISROUNDING == "1")
                {
                    this.txtPriceY.Text = Math.Ceiling(Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "2")
                { 
                    this.txtPriceY.Text =Math.Floor(Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "3")
                { 
                    this.txtPriceY.Text= Math.Round(Convert.ToDecimal(this.txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0"); 
                }
                // ZhaoLing runs only after txtPriceY has its final rounded value.
                this.ZhaoLing();
                this.txtPriceF.Focus();
                this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获显打折信息
        /// </summary>
        /// <param name="discountID">打折指定主键</param>
        private void GetDiscoutInfo(string discountID)
        {
            try
            {
                // The discount type is used only when UseYn is 0, and no row means nothing
                // changes. DiscountFlag picks the rule. 0 applies every day, 1 applies only on
                // weekdays whose column is not "0", and 2 applies inside the StrDate–EndDate
                // window. Any other flag returns without discounting.
                b = "SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0 AND DiscountID=" + discountID;
                DataTable dtblClass = SqlHelper.ExecuteTables(CommandType.Text, b);
                if (dtblClass.Rows.Count > 0)
                {
                    if (dtblClass.Rows[0]["DiscountFlag"].ToString() == "0")
                    {
                    }
                    else if (dtblClass.Rows[0]["DiscountFlag"].ToString() == "1")
                    {
                        // DayOfWeek.ToString() gives English names such as "Monday", which are the
                        // column names selected above, so today's column is read directly.
                        if (dtblClass.Rows[0][System.DateTime.Now.DayOfWeek.ToString()].ToString() == "0")
                        {
                            return;
                        }
                    }
                    else if (dtblClass.Rows[0]["DiscountFlag"].ToString() == "2")
                    {
                        // The window is compared as month-day integers, with StrDate and EndDate
                        // stored as MMdd. For example, 0315 through 0420 accepts 0401. A window
                        // that wraps past the year end (StrDate above EndDate) runs into the new year.
                        if (Convert.ToInt32(dtblClass.Rows[0]["StrDate"].ToString()) <= Convert.ToInt32(dtblClass.Rows[0]["EndDate"].ToString())
                            ? (Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dtblClass.Rows[0]["StrDate"].ToString()) || Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dtblClass.Rows[0]["EndDate"].ToString()))
                            : (Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dtblClass.Rows[0]["StrDate"].ToString()) && Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dtblClass.Rows[0]["EndDate"].ToString())))
                        {
                            // A worked case of a window that wraps the year end: StrDate 1201 and
                            // EndDate 0131 parse as 1201 and 131. On 0115, 115 < 1201 is true but
                            // 115 > 131 is false, so the discount applies. On 0601 both tests are
                            // true, so the method returns.
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                    #region 折扣范围
                    // Discount rates are set per item class. Only grid rows flagged IsDiscount "1"
                    // whose ClassID has a range row are changed, and the first matching range row
                    // is used. DiscountValue is a multiplier. For example, 0.8 turns SPrice 12
                    // into ZPrice 9.6. With Counts 2 and CountFlag 1, the line Price 24 × 0.8 =
                    // 19.2 is written as "19", and txtSale gains 24 × 0.2 = 4.8.
                    b = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + discountID;
                    DataTable dtblDisRange = SqlHelper.ExecuteTables(CommandType.Text, b);
                    for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                    {
                        if (this.gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                        {
                            DataRow[] rowArr = dtblDisRange.Select("ClassID=" + this.gvConsum.Rows[i].Cells["ClassID"].Value);
                            if (rowArr.Length > 0)
                            {
                                this.gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(rowArr[0]["DiscountValue"].ToString())).ToString("0.0");
                                this.gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * Convert.ToDecimal(rowArr[0]["DiscountValue"].ToString())).ToString("0");
                                // txtSale accumulates across lines and across calls.
                                // CheckDosCoutInfo resets it to 0.0 first and runs either the VIP
                                // or the discount-card pass, not both.
                                this.txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtSale.Text) + Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * (1 - Convert.ToDecimal(rowArr[0]["DiscountValue"].ToString()))).ToString("0.0");
                            }
                        }
                    }
                    #endregion
                }
                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #region 移动存储卡窗口
        /// <summary>
        /// Pressing the left button on the stored-card panel records the press point in panel
        /// coordinates and the panel's current bounds. The move and release handlers work from
        /// these.
        /// </summary>
        private void pnlCunCar_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.mouseDownPoint = e.Location;
                this.rect = this.pnlCC.Bounds;
            }
        }

        private void pnlCunCar_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.isDrag = true;
                // While the left button is held, the pointer's offset from the press point is
                // added to the panel origin and mapped into form coordinates. For example,
                // pressing at (10,5) and moving to (40,25) puts the target 30 right of and 20
                // below the panel's current position. Only rect changes here, and the panel itself
                // does not move yet.
                this.rect.Location = this.getPointToForm(new Point(e.Location.X - this.mouseDownPoint.X, e.Location.Y - this.mouseDownPoint.Y));
                this.Refresh();
            }
        }

        private void pnlCunCar_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // The panel moves only on release and only if a drag happened, so a plain click
                // leaves it in place. reset then clears the drag state either way.
                if (this.isDrag)
                {
                    this.isDrag = false;
                    this.pnlCC.Location = this.rect.Location;
                    this.Refresh();
                }
                this.reset();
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
            // Maps a point relative to pnlCC into this form's client coordinates by way of screen
            // coordinates. These are the coordinates pnlCC.Location uses when the form is the
            // panel's direct parent.
            return this.PointToClient(this.pnlCC.PointToScreen(p));
        }
        #endregion

        #region 存储卡处理
        private void chkCard_CheckedChanged(object sender, EventArgs e)
        {
            try 
            {
                // Every toggle, on or off, clears the lookup fields and refills the due and pay
                // boxes from Zhifu. When the box is checked, the card number of a member found
                // with btnFind is prefilled and the panel opens with focus on it. When it is
                // unchecked, the card payment is removed and ZhaoLing runs again.
                this.txtCardCC.Text = "";
                this.txtCardCC.Tag = "";
                this.txtPWCC.Text = "";
                this.txtNameCC.Text = "";
                this.txtTypeCC.Text = "";
                this.txtPointCC.Text = "0.0";
                this.txtMoneyCC.Text = "0.0";
                this.txtYSCC.Text = Zhifu();
                this.txtZFCC.Text = Zhifu();
                this.lbMsgCC.Text = "请输入存储卡号和密码后单击查询按钮";
                this.btnOKCC.Enabled = true;
                if (btnFind.Tag != null)
                {
                    this.txtCardCC.Text = btnFind.Tag.ToString();
                }
                this.pnlCC.Visible = this.chkCard.Checked;
                if (this.chkCard.Checked)
                {
                    this.txtCardCC.Focus();
                    this.txtCardCC.Select(0, txtCardCC.Text.Length);
                }
                else
                {
                    this.txtCard.Tag = "";
                    this.txtCard.Text = "0.0";
                    this.ZhaoLing();
                }
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Enter steps through the stored-card panel: from the card number to the password, from
        /// the password to the lookup button, and from the pay box to the OK button.
        /// </summary>
        private void txtCardCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13) 
            {
                this.txtPWCC.Select();
            }
        }

        private void txtPWCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.btnCC.Select();
            }
        }

        private void txtZFCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.btnOKCC.Select();
            }
        }

        private void btnCC_Click(object sender, EventArgs e)
        {
            try 
            {
                // Checks run in a fixed order, and the first failure stops with a message box and
                // the same text in lbMsgCC. The order is: blank card number (which also resets the
                // panel), blank password, unknown card, wrong password, card type with neither
                // deposit nor points, card disabled, card expired.
                if (this.txtCardCC.Text.Trim() == "") 
                {
                    ShowMessge(1, "请输入会员存储卡号！");
                    this.lbMsgCC.Text = "请输入会员存储卡号！";
                    ReSetControl();
                    this.txtCardCC.Focus();
                    return;
                }

                if (this.txtPWCC.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入会员存储卡密码！");
                    this.lbMsgCC.Text = "请输入会员存储卡密码！";
                    this.txtPWCC.Focus();
                    return;
                }

                b = "SELECT MenberID,PassWord,MenberName" + ParamInfo.LANGUAGE_FLAG + " MenberName,(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)MenberTypeName,(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount, (SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit,Point,Amount,IsUse,EndDate FROM TBMenberInfo WHERE States<>'D' AND CardID='" + this.txtCardCC.Text.Replace("'", "''")+"'";
                DataTable dtblCar = SqlHelper.ExecuteTables(CommandType.Text, b);
                if (dtblCar.Rows.Count == 0)
                {
                    ShowMessge(1, "会员存储卡号不正确！");
                    this.lbMsgCC.Text = "会员存储卡号不正确！";
                    this.txtCardCC.Focus();
                    this.txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }
                // The password match ignores letter case on both sides and trims only the typed
                // text.
                if (dtblCar.Rows[0]["PassWord"].ToString().ToUpper() != this.txtPWCC.Text.Trim().ToUpper())
                {
                    ShowMessge(1, "会员存储卡密码不正确！");
                    this.lbMsgCC.Text = "会员存储卡密码不正确！";
                    this.txtPWCC.Focus();
                    this.txtPWCC.Select(0, txtPWCC.Text.Length);
                    return;
                }
                if (dtblCar.Rows[0]["IsDeposit"].ToString().ToUpper() == "0" && dtblCar.Rows[0]["IsPoint"].ToString().ToUpper() == "0")
                {
                    ShowMessge(1, "只有会员卡类型为存储卡或积分卡支持结账！");
                    this.lbMsgCC.Text = "只有会员卡类型为存储卡或积分卡支持结账！";
                    this.txtCardCC.Focus();
                    this.txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }
                // IsUse "1" refuses the card, and any other value passes.
                if (dtblCar.Rows[0]["IsUse"].ToString() == "1")
                {
                    ShowMessge(1, "因当前会员卡已被停用，不能进行结帐！");
                    this.lbMsgCC.Text = "因当前会员卡已被停用，不能进行结帐！";
                    this.txtCardCC.Focus();
                    this.txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }
                // An EndDate of "00000000" means no expiry. Otherwise both dates are compared as
                // eight-digit yyyyMMdd integers, so the card still works on its end date and is
                // refused from the next day.
                if (dtblCar.Rows[0]["EndDate"].ToString() != "00000000")
                {
                    if (Convert.ToInt32(dtblCar.Rows[0]["EndDate"].ToString()) < Convert.ToInt32(System.DateTime.Now.ToString("yyyyMMdd")))
                    {
                        ShowMessge(1, "因当前会员卡已被过期，不能进行结帐！");
                        this.lbMsgCC.Text = "因当前会员卡已被过期，不能进行结帐！";
                        this.txtCardCC.Focus();
                        this.txtCardCC.Select(0, txtCardCC.Text.Length);
                        return;
                    }
                }
                // A successful lookup stores the member ID in txtCardCC.Tag, which btnOKCC_Click
                // requires. The IsDiscount and IsPoint flags are kept in the Tags of the balance
                // box and the point box.
                this.txtNameCC.Text = dtblCar.Rows[0]["MenberName"].ToString();
                this.txtCardCC.Tag=dtblCar.Rows[0]["MenberID"].ToString();
                this.txtTypeCC.Text = dtblCar.Rows[0]["MenberTypeName"].ToString();
                this.txtMoneyCC.Text = Convert.ToDecimal(dtblCar.Rows[0]["Amount"].ToString()).ToString("0.0");
                this.txtMoneyCC.Tag = dtblCar.Rows[0]["IsDiscount"].ToString();
                this.txtPointCC.Text = Convert.ToDecimal(dtblCar.Rows[0]["Point"].ToString()).ToString("0.0");
                this.txtPointCC.Tag = dtblCar.Rows[0]["IsPoint"].ToString();
                // The suggested payment is capped at the card balance. For example, with 30.0 on
                // the card and 50.0 due, the pay box becomes 30.0. Points play no part in this
                // cap.
                if (Convert.ToDecimal(this.txtMoneyCC.Text) < Convert.ToDecimal(this.txtYSCC.Text))
                {
                    this.txtZFCC.Text = Convert.ToDecimal(this.txtMoneyCC.Text).ToString("0.0");
                }
                this.txtZFCC.Focus();
                this.txtZFCC.Select(0, txtZFCC.Text.Length);
                this.lbMsgCC.Text = "请输入支付金额后单击确定按钮进行存储卡结帐！";
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        private void ReSetControl()
        {
            // Clears every lookup field and Tag of the stored-card panel and refills due and pay
            // from Zhifu, leaving the panel open. Unlike chkCard_CheckedChanged, it also clears
            // the point and balance Tags.
            this.txtCardCC.Text = "";
            this.txtCardCC.Tag = "";
            this.txtPWCC.Text = "";
            this.txtNameCC.Text = "";
            this.txtTypeCC.Text = "";
            this.txtPointCC.Text = "0.0";
            this.txtPointCC.Tag = "";
            this.txtMoneyCC.Text = "0.0";
            this.txtMoneyCC.Tag = "";
            this.txtYSCC.Text = Zhifu();
            this.txtZFCC.Text = Zhifu();
        }

        /// <summary>
        /// 确定操作
        /// </summary>
        private void btnOKCC_Click(object sender, EventArgs e)
        {
            try 
            {
                // Without a member ID from a successful lookup, the panel is reset and nothing is
                // paid.
                if (this.txtCardCC.Tag.ToString().Trim()== "") 
                {
                    ShowMessge(1, "请正确设定会员卡信息！");
                    this.lbMsgCC.Text = "请正确设定会员卡信息！";
                    ReSetControl();
                    this.txtCardCC.Focus();
                    return;
                }

                decimal zfccValue;
                // The pay amount must parse as a decimal and must not be zero.
                if (this.txtZFCC.Text.Trim() == "" || !decimal.TryParse(this.txtZFCC.Text.Trim(), out zfccValue) || zfccValue == 0)
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    this.lbMsgCC.Text = "请正确输入支付金额！";
                    this.txtZFCC.Focus();
                    this.txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }

                // With rdoCC the amount is capped by the card balance, and with rdoJF by the
                // points. For example, 40 against a balance of 30.0 is refused under rdoCC.
                if (rdoCC.Checked && Convert.ToDecimal(this.txtZFCC.Text) > Convert.ToDecimal(this.txtMoneyCC.Text))
                {
                    ShowMessge(1, "支付金额不能大于卡余额！");
                    this.lbMsgCC.Text = "支付金额不能大于卡余额！";
                    this.txtZFCC.Focus();
                    this.txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }
                if (rdoJF.Checked && Convert.ToDecimal(this.txtZFCC.Text) > Convert.ToDecimal(this.txtPointCC.Text))
                {
                    ShowMessge(1, "支付金额不能大于卡积分！");
                    this.lbMsgCC.Text = "支付金额不能大于卡积分！";
                    this.txtZFCC.Focus();
                    this.txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }
                // The accepted amount becomes the card payment. txtCard.Tag keeps the member ID,
                // which btnFind_Click compares with any member it looks up later, and chkCard.Tag
                // keeps the card number.
                this.txtCard.Text = this.txtZFCC.Text;
                this.txtCard.Tag = this.txtCardCC.Tag;
                this.chkCard.Tag = this.txtCardCC.Text;
                this.ZhaoLing();
                // While btnFind is enabled, the stored card also becomes the discount member. A
                // card type with neither points nor discount clears any member discount. Otherwise
                // the card's name, type, points and IsDiscount value replace the member fields,
                // and the grid is repriced. While btnFind is disabled, the selected VIP level
                // stays as it is.
                if(btnFind.Enabled)
                {
                    if (Convert.ToDecimal(this.txtPointCC.Tag) == 0 && Convert.ToDecimal(this.txtMoneyCC.Tag) == 0)
                    {
                        btnFind.Tag = "";
                        this.txtDisCount.Tag = "";
                        this.txtDisCount.Text = "";
                        this.txtName.Text = "";
                        this.txtName.Tag = "";
                        this.txtPoint.Text = "0.0";
                        this.txtPoint.Tag = "";
                        this.cmbDisCount.Enabled = true;
                        this.chkCoupon.Enabled = true;
                    }
                    else
                    {
                        btnFind.Tag = this.txtCardCC.Text;
                        this.txtDisCount.Tag = this.txtMoneyCC.Tag;
                        this.txtDisCount.Text = "";
                        this.txtName.Text = this.txtNameCC.Text + "(" + this.txtTypeCC.Text + ")";
                        this.txtName.Tag = this.txtCardCC.Tag;
                        this.txtPoint.Text = this.txtPointCC.Text;
                        this.txtPoint.Tag = this.txtPointCC.Tag;
                    }
                    this.CheckDosCoutInfo();
                }
                
                this.pnlCC.Visible = false;
                this.txtPriceF.Focus();
                this.txtPriceF.Select(0, txtPriceF.Text.Length);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
       
        #region 代金卷处理
        private void chkCoupon_CheckedChanged(object sender, EventArgs e)
        {
            try 
            {
                // Each toggle refills the coupon panel from Zhifu. Checking opens the panel with
                // the pay amount selected, and unchecking removes the coupon amount and reruns
                // ZhaoLing.
                this.txtYSDJJ.Text = Zhifu();
                this.txtZFDJJ.Text = Zhifu();
                this.lbMsgDJJ.Text = "请输入代金卷支付金额后单击确定按钮";
                this.pnlDJJ.Visible = this.chkCoupon.Checked;
                if (this.chkCoupon.Checked)
                {
                    this.txtZFDJJ.Focus();
                    this.txtZFDJJ.Select(0, txtZFDJJ.Text.Length);
                }
                else 
                {
                    this.txtCoupon.Tag = "";
                    this.txtCoupon.Text = "0.0";
                    this.ZhaoLing();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void btnOKDJJ_Click(object sender, EventArgs e)
        {
            try 
            {
                // Only a blank entry or the exact text "0" is refused here, and the typed text is
                // copied to txtCoupon as it stands.
                if (this.txtZFDJJ.Text.Trim() == "" || this.txtZFDJJ.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    this.lbMsgDJJ.Text = "请正确输入支付金额！";
                    this.txtZFDJJ.Focus();
                    this.txtZFDJJ.Select(0, txtZFDJJ.Text.Length);
                    return;
                }

                this.txtCoupon.Text = this.txtZFDJJ.Text;
                this.ZhaoLing();
                this.pnlDJJ.Visible = false;
                this.txtPriceF.Focus();
                this.txtPriceF.Select(0, txtPriceF.Text.Length);
                
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box and not rethrown.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }

        private void txtZFDJJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.btnOKDJJ.Select();
            }
        }
        #endregion

        #region 银行卡
        private void chkBank_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Each toggle clears the bank card number and refills due and pay from Zhifu.
                // Unchecking also removes the bank amount and the card number kept in its Tag.
                this.txtNunYH.Text = "";
                this.txtYSYH.Text = Zhifu();
                this.txtZFYH.Text = Zhifu();
                this.lbMsgYH.Text = "请输入银行卡号和支付金额后单击确定按钮";
                this.pnlYH.Visible = this.chkBank.Checked;
                if (this.chkBank.Checked)
                {
                    this.txtNunYH.Focus();
                }
                else
                {
                    this.txtBank.Tag = "";
                    this.txtBank.Text = "0.0";
                    this.ZhaoLing();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Enter moves from the bank card number to the amount, and from the amount to the OK
        /// button.
        /// </summary>
        private void txtNunYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.txtZFYH.Select();
            }
        }

        private void txtZFYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.btnOKYH.Select();
            }
        }
        
        private void btnOKYH_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the same amount check as the coupon panel. The bank card number is not
                // required and is kept in txtBank.Tag even when empty.
                if (this.txtZFYH.Text.Trim() == "" || this.txtZFYH.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    this.lbMsgYH.Text = "请正确输入支付金额！";
                    this.txtZFYH.Focus();
                    this.txtZFYH.Select(0, txtZFYH.Text.Length);
                    return;
                }
                this.txtBank.Text = this.txtZFYH.Text;
                this.txtBank.Tag = this.txtNunYH.Text;
                this.ZhaoLing();
                this.pnlYH.Visible = false;
                this.txtPriceF.Focus();
                this.txtPriceF.Select(0, txtPriceF.Text.Length);

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 挂账
        private void chkGua_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Each toggle clears the unit box and its Tag, the listGZ entries, and the
                // txtNameGZ, txtTelGZ, txtMaxGZ and txtMoneyGZ boxes, then refills due and pay
                // from Zhifu. Checking opens the panel with focus on the unit box. Unchecking
                // removes the on-account amount and its Tag and reruns ZhaoLing. Errors here are
                // shown, not rethrown.
                this.txtCompanyGZ.Text = "";
                this.txtCompanyGZ.Tag = "";
                this.listGZ.Items.Clear();
                this.txtNameGZ.Text = "";
                this.txtTelGZ.Text = "";
                this.txtMaxGZ.Text = "0.0";
                this.txtMoneyGZ.Text = "0.0";
                this.txtYSGZ.Text = Zhifu();
                this.txtZFGZ.Text = Zhifu();
                this.lbMsgGZ.Text = "请选择要进行挂账的单位信息";
                this.pnlGZ.Visible = this.chkGua.Checked;
                if (this.chkGua.Checked)
                {
                    this.txtCompanyGZ.Focus();
                }
                else
                {
                    this.txtGua.Tag = "";
                    this.txtGua.Text = "0.0";
                    this.ZhaoLing();
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
