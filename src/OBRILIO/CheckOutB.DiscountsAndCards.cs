/*
 * Prices a bill by a discount scheme and runs the pop-up panels for paying part of a bill by
 * member card, coupon, bank card or company credit, and lets the member card panel be dragged.
 * Each payment checkbox shows or hides its panel. When unchecked, it zeroes its amount box on the
 * main form and calls ZhaoLing. Each confirm button checks its input, copies the amount into
 * txtCard, txtCoupon, txtBank or txtGua, stores the payer's key in that box's Tag, calls ZhaoLing
 * and returns focus to txtPriceF. Control Tags carry state between handlers, and the strGZ flag
 * stops a chosen company's name from starting a new search.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 系统前台业务结帐窗体类
    /// </summary>
    public partial class CheckOutB : BaseForm
    {
        #region 对会员存储卡、代金卷、银行卡和客户挂账结束收银支付后，收银页面上的相关属性进行改变

        #region 根据打折方案自动对账单信息进行打折

        /// <summary>
        /// 根据折扣ID获取
        /// </summary>
        private void GetDiscoutInfo(string discountID)
        {
            // Reads the scheme's day rules first and returns with the grid unchanged when the
            // scheme does not apply today; only when it applies are the class rates loaded and
            // applied. Any failure is thrown on to the caller.
            try
            {
                //1、获取打折方案基本信息
                strSQL = string.Format("SELECT DiscountID,DiscountName{0} DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0 AND DiscountID={1}", ParamInfo.LANGUAGE_FLAG, discountID);
                // Only an in-use scheme (UseYn=0) is returned and only its first row is read; the
                // name column is chosen by ParamInfo.LANGUAGE_FLAG. When nothing matches, the
                // method ends with no price change.
                DataTable objTable = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                if (objTable.Rows.Count > 0)
                {
                    // DiscountFlag 0 applies every day, 1 checks the column named after today's
                    // weekday, 2 checks a month-day range, and any other value leaves prices
                    // untouched.
                    if (objTable.Rows[0]["DiscountFlag"].ToString() == "0")
                    {
                        // 表示一周内所有时段可用
                    }
                    else if (objTable.Rows[0]["DiscountFlag"].ToString() == "1")
                    {
                        //表示 根据星期设置进行外加打折
                        if (objTable.Rows[0][System.DateTime.Now.DayOfWeek.ToString()].ToString() == "0") //表示当天不可用
                        {
                            // DayOfWeek.ToString() gives the enum name such as Monday, which
                            // matches the weekday columns selected above; a value of 0 in today's
                            // column blocks the scheme.
                            return;
                        }
                    }
                    else if (objTable.Rows[0]["DiscountFlag"].ToString() == "2")
                    {
                        //自定义打折日期
                        if (Convert.ToInt32(objTable.Rows[0]["StrDate"].ToString()) <= Convert.ToInt32(objTable.Rows[0]["EndDate"].ToString())
                            ? (Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) < Convert.ToInt32(objTable.Rows[0]["StrDate"].ToString())
                            || Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) > Convert.ToInt32(objTable.Rows[0]["EndDate"].ToString()))
                            : (Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) < Convert.ToInt32(objTable.Rows[0]["StrDate"].ToString())
                            && Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) > Convert.ToInt32(objTable.Rows[0]["EndDate"].ToString())))
                        {
                            // StrDate and EndDate are compared as MMdd integers. When start is not
                            // after end, today must lie between them. Otherwise the range wraps
                            // the year end, and today is outside only when it is both before start
                            // and after end. Example: start 1201, end 0115 (115): today 0110 gives
                            // 110<1201 true but 110>115 false, so the scheme applies; today 0601
                            // is before 1201 and after 115, so it returns here.
                            return;
                        }
                    }
                    else
                    {
                        // Unknown DiscountFlag values end the method with no price change.
                        return; //方案类型不支持
                    }

                    // Per-class rates: each row maps a ClassID to a DiscountValue multiplier for
                    // that scheme.
                    strSQL = string.Format("SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID={0}", discountID);
                    DataTable objTable1 = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    DataRow[] objRows;
                    // Walks every consumption row; only rows whose IsDiscount cell text is 1 and
                    // whose ClassID has a rate are changed, all others keep their prices.
                    for (int i = 0; i < gvConsum.Rows.Count; i++)
                    {
                        if (gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                        {
                            // DataTable.Select with a ClassID filter built from the cell text; an
                            // empty result means no rate for that class, and only the first match
                            // is used.
                            objRows = objTable1.Select("ClassID=" + gvConsum.Rows[i].Cells["ClassID"].Value.ToString());
                            if (objRows.Length > 0)
                            {
                                // Example with SPrice 20, Counts 3, DiscountValue 0.8: ZPrice
                                // becomes 16.0 (unit price, one decimal), Price becomes 48 (line
                                // total, no decimals) and txtSale grows by 20 × 3 × 0.2 = 12. Both
                                // prices are worked out from SPrice, so the rate is never applied
                                // on top of an earlier ZPrice.
                                gvConsum.Rows[i].Cells["ZPrice"].Value = (Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(objRows[0]["DiscountValue"].ToString())).ToString("0.0");
                                gvConsum.Rows[i].Cells["Price"].Value = (Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(objRows[0]["DiscountValue"].ToString())).ToString("0");
                                // txtSale is added to, not replaced, so its current text must
                                // parse as a decimal and its starting value becomes part of the
                                // result; the running total is rounded to one decimal after each
                                // row.
                                txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(txtSale.Text) + Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * (1 - Convert.ToDecimal(objRows[0]["DiscountValue"].ToString()))).ToString("0.0");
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

        #region 鼠标动态拖动Panel

        /// <summary>
        /// 鼠标按下
        /// </summary>
        private void pnlCunCar_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button starts a drag; the press position is kept in panel coordinates
            // and the panel's current bounds are copied into rect.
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
            if (e.Button == MouseButtons.Left)
            {
                isDrag = true;
                // pnlCC does not move while dragging, so e.Location stays relative to its first
                // place and the difference from mouseDownPoint is the whole drag offset. Example:
                // panel at (100,50) on the form, pressed at (10,10), pointer now at (30,25):
                // offset (20,15), and rect.Location becomes (120,65).
                rect.Location = getPointToForm(new Point(e.Location.X - mouseDownPoint.X, e.Location.Y - mouseDownPoint.Y));
                this.Refresh();
            }
        }

        /// <summary>
        /// 鼠标弹起
        /// </summary>
        private void pnlCunCar_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only a real move, flagged by MouseMove, relocates pnlCC; a plain click leaves it
                // in place. reset runs in both cases so the next press starts clean.
                if (isDrag)
                {
                    isDrag = false;
                    pnlCC.Location = rect.Location;
                    this.Refresh();
                }
                reset();
            }
        }

        /// <summary>
        /// Clears the drag state shared by the three mouse handlers.
        /// </summary>
        private void reset()
        {
            mouseDownPoint = Point.Empty;
            rect = Rectangle.Empty;
            isDrag = false;
        }

        /// <summary>
        /// Converts a point given in pnlCC coordinates into this form's client coordinates by
        /// passing through screen coordinates.
        /// </summary>
        private Point getPointToForm(Point p)
        {
            return this.PointToClient(pnlCC.PointToScreen(p));
        }

        #endregion

        #region 支付设置会员存储卡

        #region 点击会员存储卡窗体内互动

        /// <summary>
        /// 会员存储卡付款选项进行改变
        /// </summary>
        private void chkCard_CheckedChanged(object sender, System.EventArgs e)
        {
            // Runs on both check and uncheck. The card fields are always cleared and both amount
            // boxes refilled from Zhifu, then the panel's visibility follows the checkbox.
            // txtPointCC.Tag and txtMoneyCC.Tag are not cleared here, unlike in ReSetControl.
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
                // btnOKCC_Click sets btnFind.Tag to the card number when the card has point or
                // discount rights, so reopening the panel pre-fills that card.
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
                    // Unchecking removes the card payment: the amount box returns to 0.0 and its
                    // member ID Tag is emptied before ZhaoLing runs.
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
        /// Enter (character 13) moves focus from the card number to the password, and from the
        /// password to the query button.
        /// </summary>
        private void txtCardCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                txtPWCC.Select();
            }
        }


        private void txtPWCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnCC.Select();
            }
        }

        /// <summary>
        /// Enter in the amount box moves focus to btnOKCC.
        /// </summary>
        private void txtZFCC_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKCC.Select();
            }
        }

        /// <summary>
        /// 查询会员卡号是否存在
        /// </summary>
        private void btnCC_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Checks run in a fixed order: card number, password, card found, password match,
                // card type, in use, expiry. Each failure shows its message in a dialog and in
                // lbMsgCC and returns. Only an empty card number also clears the panel through
                // ReSetControl.
                if (txtCardCC.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入会员存储卡号！");
                    lbMsgCC.Text = "请输入会员存储卡号！";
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
                // Looks up a non-deleted member by CardID, with single quotes doubled inside the
                // literal. The type name, IsPoint, IsDiscount and IsDeposit come from the member's
                // type row through correlated subqueries.
                strSQL = "SELECT MenberID,PassWord,MenberName" + ParamInfo.LANGUAGE_FLAG + " MenberName,(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)MenberTypeName,(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount, (SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit,Point,Amount,IsUse,EndDate FROM TBMenberInfo WHERE States<>'D' AND CardID='" + txtCardCC.Text.Replace("'", "''") + "'";
                DataTable objTable = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                if (objTable.Rows.Count == 0)
                {
                    ShowMessge(1, "会员存储卡号不正确！");
                    lbMsgCC.Text = "会员存储卡号不正确！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }
                //对密码不区分大小写
                if (objTable.Rows[0]["PassWord"].ToString().ToUpper() != txtPWCC.Text.Trim().ToUpper())
                {
                    // Reached when the stored password, upper-cased, differs from the typed one,
                    // trimmed and upper-cased; letter case and spaces typed around the password do
                    // not count.
                    ShowMessge(1, "会员存储卡密码不正确！");
                    lbMsgCC.Text = "会员存储卡密码不正确！";
                    txtPWCC.Focus();
                    txtPWCC.Select(0, txtPWCC.Text.Length);
                    return;
                }

                // A card must have deposit or point rights; a type with both flags at 0 cannot
                // pay.
                if (objTable.Rows[0]["IsDeposit"].ToString().ToUpper() == "0" && objTable.Rows[0]["IsPoint"].ToString().ToUpper() == "0")
                {
                    ShowMessge(1, "只有会员卡类型为存储卡或积分卡支持结账！");
                    lbMsgCC.Text = "只有会员卡类型为存储卡或积分卡支持结账！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }

                // IsUse 1 marks a stopped card, which cannot pay.
                if (objTable.Rows[0]["IsUse"].ToString() == "1")
                {
                    ShowMessge(1, "因当前会员卡已被停用，不能进行结帐！");
                    lbMsgCC.Text = "因当前会员卡已被停用，不能进行结帐！";
                    txtCardCC.Focus();
                    txtCardCC.Select(0, txtCardCC.Text.Length);
                    return;
                }

                // EndDate is a yyyyMMdd string. The exact text 00000000 skips the expiry test. Any
                // other value is compared as an integer with today: a date before today is
                // refused, and a card ending today still passes.
                if (objTable.Rows[0]["EndDate"].ToString() != "00000000")
                {
                    if (Convert.ToInt32(objTable.Rows[0]["EndDate"].ToString()) < Convert.ToInt32(System.DateTime.Now.ToString("yyyyMMdd")))
                    {
                        ShowMessge(1, "因当前会员卡已被过期，不能进行结帐！");
                        lbMsgCC.Text = "因当前会员卡已被过期，不能进行结帐！";
                        txtCardCC.Focus();
                        txtCardCC.Select(0, txtCardCC.Text.Length);
                        return;
                    }
                }


                // The lookup succeeded. txtCardCC.Tag gets the member ID, which btnOKCC_Click
                // requires to be non-empty. txtMoneyCC.Tag gets the type's IsDiscount flag and
                // txtPointCC.Tag its IsPoint flag, both read later when confirming.
                txtNameCC.Text = objTable.Rows[0]["MenberName"].ToString();
                txtCardCC.Tag = objTable.Rows[0]["MenberID"].ToString();
                txtTypeCC.Text = objTable.Rows[0]["MenberTypeName"].ToString();
                txtMoneyCC.Text = Convert.ToDecimal(objTable.Rows[0]["Amount"].ToString()).ToString("0.0");
                txtMoneyCC.Tag = objTable.Rows[0]["IsDiscount"].ToString();
                txtPointCC.Text = Convert.ToDecimal(objTable.Rows[0]["Point"].ToString()).ToString("0.0");
                txtPointCC.Tag = objTable.Rows[0]["IsPoint"].ToString();
                // When the balance is below the amount due, the payment is lowered to the balance.
                // Example: due 150.0, balance 80.0, so txtZFCC shows 80.0. The cap uses the money
                // balance even if points are chosen later.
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

        /// <summary>
        /// 重置会员卡相关信息
        /// </summary>
        private void ReSetControl()
        {
            // Also empties txtPointCC.Tag and txtMoneyCC.Tag and refills both amount boxes from
            // Zhifu, leaving the panel as if no card had been queried.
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
        /// 确定存储卡金额
        /// </summary>
        private void btnOKCC_Click(object sender, System.EventArgs e)
        {
            try
            {
                // An empty txtCardCC.Tag means no successful query since the panel was last reset,
                // so the entry is refused and the panel cleared.
                if (txtCardCC.Tag.ToString().Trim() == "")
                {
                    ShowMessge(1, "请正确设定会员卡信息！");
                    lbMsgCC.Text = "请正确设定会员卡信息！";
                    ReSetControl();
                    txtCardCC.Focus();
                    return;
                }

                decimal zfccValue;
                // Empty, non-numeric and zero amounts are refused before any limit is tested.
                if (txtZFCC.Text.Trim() == "" || !decimal.TryParse(txtZFCC.Text.Trim(), out zfccValue) || zfccValue == 0)
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgCC.Text = "请正确输入支付金额！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }
                // The radio buttons choose the limit: rdoCC caps the amount at the money balance
                // and rdoJF at the points. With neither checked, no upper limit is tested here.
                if (rdoCC.Checked && Convert.ToDecimal(txtZFCC.Text) > Convert.ToDecimal(txtMoneyCC.Text))
                {
                    ShowMessge(1, "支付金额不能大于卡余额！");
                    lbMsgCC.Text = "支付金额不能大于卡余额！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }
                if (rdoJF.Checked && Convert.ToDecimal(txtZFCC.Text) > Convert.ToDecimal(txtPointCC.Text))
                {
                    ShowMessge(1, "支付金额不能大于卡积分！");
                    lbMsgCC.Text = "支付金额不能大于卡积分！";
                    txtZFCC.Focus();
                    txtZFCC.Select(0, txtZFCC.Text.Length);
                    return;
                }

                //设定页面相关信息
                txtCard.Text = txtZFCC.Text;
                // txtCard gets the amount and its Tag the member ID, while chkCard.Tag keeps the
                // card number.
                txtCard.Tag = txtCardCC.Tag;
                chkCard.Tag = txtCardCC.Text;

                ZhaoLing();

                // Member details reach the main form only while btnFind is enabled.
                if (btnFind.Enabled)
                {
                    //判断是否为折扣卡
                    if (Convert.ToDecimal(txtPointCC.Tag) == 0 && Convert.ToDecimal(txtMoneyCC.Tag) == 0)
                    {
                        // Both Tags at 0 means the type gives neither points nor member discount,
                        // so the main form's member fields are cleared and cmbDisCount and
                        // chkCoupon enabled. Otherwise the card becomes the bill's member, and its
                        // number goes into btnFind.Tag for the next opening of the panel.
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
                        txtDisCount.Tag = txtMoneyCC.Tag;
                        txtDisCount.Text = "";
                        txtName.Text = txtNameCC.Text + "(" + txtTypeCC.Text + ")";
                        txtName.Tag = txtCardCC.Tag;
                        txtPoint.Text = txtPointCC.Text;
                        txtPoint.Tag = txtPointCC.Tag;
                    }
                    // Runs after either branch, once the member fields on the main form have been
                    // updated.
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
        #endregion

        #region 支付设置代金支付

        #region 点击会员代金支付窗体内互动

        /// <summary>
        /// 打开和关闭代金支付窗口
        /// </summary>
        private void chkCoupon_CheckedChanged(object sender, System.EventArgs e)
        {
            // On every toggle both the amount due and the amount paid are refilled from Zhifu.
            // Unchecking zeroes txtCoupon and clears its Tag before ZhaoLing.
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

        /// <summary>
        /// Confirms the coupon amount. Only an empty box or the exact text 0 is refused here, and
        /// other text is copied as typed. Exceptions are shown in a message box rather than thrown
        /// on.
        /// </summary>
        private void btnOKDJJ_Click(object sender, System.EventArgs e)
        {
            try
            {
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
            catch (Exception ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }

        /// <summary>
        /// Enter in the coupon amount moves focus to btnOKDJJ.
        /// </summary>
        private void txtZFDJJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKDJJ.Select();
            }
        }
        #endregion
        #endregion

        #region 支付设置银行卡

        #region 点击银行卡窗体内互动

        /// <summary>
        /// 是否选中银行卡支付
        /// </summary>
        private void chkBank_CheckedChanged(object sender, System.EventArgs e)
        {
            // Each toggle clears the bank card number and refills both amounts from Zhifu.
            // Unchecking zeroes txtBank and empties its Tag, which holds the card number, before
            // ZhaoLing.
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

        /// <summary>
        /// Enter moves from the card number to the amount; the next handler moves from the amount
        /// to btnOKYH.
        /// </summary>
        private void txtNunYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                txtZFYH.Select();
            }
        }

        private void txtZFYH_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKYH.Select();
            }
        }

        /// <summary>
        /// 确定银行支付信息
        /// </summary>
        private void btnOKYH_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same amount test as the coupon panel; the card number is not checked and is
                // stored in txtBank.Tag as typed.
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
            catch (Exception ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }
        #endregion
        #endregion

        #region 支付设置客户挂账支付

        #region 点击挂账支付窗体内互动

        /// <summary>
        /// 打开或关闭挂账窗体
        /// </summary>
        private void chkGua_CheckedChanged(object sender, System.EventArgs e)
        {
            try
            {
                // Every toggle clears the company search, contact details, limit and used credit,
                // and refills both amounts from Zhifu. Unchecking zeroes txtGua and clears its
                // Tag, the company ID, before ZhaoLing.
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
            catch (Exception ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }

        /// <summary>
        /// 根据输入的客户简称自动进行查询
        /// </summary>
        private void txtCompanyGZ_TextChanged(object sender, System.EventArgs e)
        {
            try
            {
                // strGZ is 1 only while a pick handler writes the chosen name into the box;
                // returning here stops that write from starting a new search and reopening the
                // list.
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
                // The keyword is matched anywhere in the company ID, QueryID or localized name,
                // among in-use, non-deleted companies; single quotes are doubled to stay inside
                // the LIKE literals.
                string keyword = txtCompanyGZ.Text.Replace("'", "''");
                strSQL = "SELECT CompanyName" + ParamInfo.LANGUAGE_FLAG + " CompanyName,CompanyID FROM TBCreditCompany WHERE UseYn=0 AND States<>'D' AND (CompanyID LIKE '%" + keyword + "%' OR  QueryID LIKE '%" + keyword + "%' OR   CompanyName" + ParamInfo.LANGUAGE_FLAG + " LIKE '%" + keyword + "%')";
                DataTable objTable = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                // With matches the list shows names and carries IDs as values; with none it is
                // unbound and hidden.
                if (objTable.Rows.Count > 0)
                {
                    listGZ.DataSource = objTable;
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
            catch (Exception ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }

        /// <summary>
        /// 鼠标点击挂账窗体设置
        /// </summary>
        private void pnlGZ_Click(object sender, System.EventArgs e)
        {
            // Clicking the panel background closes the suggestion list.
            listGZ.DataSource = null;
            listGZ.Visible = false;
        }

        /// <summary>
        /// 按键选择挂账单位信息
        /// </summary>
        private void txtCompanyGZ_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Keys act only while the list is shown: Down (40) moves focus into the list and Enter
            // (13) takes its current item; other keys leave normal editing alone.
            if (listGZ.Visible)
            {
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

                    // The same pick steps appear in listGZ_KeyDown and listGZ_MouseClick. strGZ is
                    // set so TextChanged skips the search, the name is shown with the ID in the
                    // Tag, strGZ is reset, and then the company's contact, phone, limit and used
                    // credit are loaded.
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;
                    //查询挂账单位信息
                    strSQL = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                    DataTable objTable = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    // Limit and used credit are shown with one decimal for btnOKGZ_Click to
                    // compare. If the company row is missing, the Tag is emptied so confirming is
                    // refused.
                    if (objTable.Rows.Count > 0)
                    {
                        txtNameGZ.Text = objTable.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = objTable.Rows[0]["Tel"].ToString();
                        txtMaxGZ.Text = Convert.ToDecimal(objTable.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(objTable.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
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
                    // The list is closed and strGZ reset on both outcomes.
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    strGZ = 0;
                }
            }
        }

        /// <summary>
        /// 选择要挂账的单位信息
        /// </summary>
        private void listGZ_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // Up (38) and Down (40) are left to the list's own navigation; Enter picks the
                // item and any other key sends focus back to the search box.
                if (e.KeyValue == 38)
                {
                }
                else if (e.KeyValue == 40)
                {
                }
                else if (e.KeyValue == 13)
                {
                    strGZ = 1;
                    txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                    txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                    strGZ = 0;
                    //查询挂账单位信息
                    strSQL = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";

                    DataTable objTable = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                    if (objTable.Rows.Count > 0)
                    {
                        txtNameGZ.Text = objTable.Rows[0]["Contact"].ToString();
                        txtTelGZ.Text = objTable.Rows[0]["Tel"].ToString();
                        txtMaxGZ.Text = Convert.ToDecimal(objTable.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                        txtMoneyGZ.Text = Convert.ToDecimal(objTable.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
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
                    listGZ.DataSource = null;
                    listGZ.Visible = false;
                    strGZ = 0;
                }
                else
                {
                    txtCompanyGZ.Focus();
                }
            }
            catch (Exception ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }


        private void txtZFGZ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKGZ.Select();
            }
        }

        /// <summary>
        /// 确定挂账信息数据
        /// </summary>
        private void btnOKGZ_Click(object sender, System.EventArgs e)
        {
            try
            {
                // An empty Tag means no company was picked, or the picked one was not found.
                if (txtCompanyGZ.Tag.ToString().Trim() == "")
                {
                    ShowMessge(1, "挂账单位信息不正确！");
                    lbMsgGZ.Text = "挂账单位信息不正确！";
                    return;
                }
                if (txtZFGZ.Text.Trim() == "" || txtZFGZ.Text.Trim() == "0")
                {
                    ShowMessge(1, "请正确输入支付金额！");
                    lbMsgGZ.Text = "请正确输入支付金额！";
                    txtZFGZ.Focus();
                    txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    return;
                }
                // The new amount plus credit already used may not exceed MaxMoney. Example: limit
                // 5000.0 with 4200.0 used: 800 reaches exactly 5000 and passes, while 900 gives
                // 5100 and is refused.
                if (Convert.ToDecimal(txtMaxGZ.Text) < Convert.ToDecimal(txtMoneyGZ.Text) + Convert.ToDecimal(txtZFGZ.Text))
                {
                    ShowMessge(1, "挂账金额超出最大挂账限额！");
                    lbMsgGZ.Text = "挂账金额超出最大挂账限额！";
                    txtZFGZ.Focus();
                    txtZFGZ.Select(0, txtZFGZ.Text.Length);
                    return;
                }
                // txtGua gets the amount and its Tag the company ID; chkGua.Tag keeps the credit
                // used before this bill.
                txtGua.Text = txtZFGZ.Text;
                txtGua.Tag = txtCompanyGZ.Tag;
                chkGua.Tag = txtMoneyGZ.Text;
                ZhaoLing();
                pnlGZ.Visible = false;
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
            }
            catch (Exception ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }

        /// <summary>
        /// 鼠标单击挂账信息列表
        /// </summary>
        private void listGZ_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Mouse pick, following the same steps as Enter in the list.
                strGZ = 1;
                txtCompanyGZ.Text = listGZ.GetItemText(listGZ.SelectedItem);
                txtCompanyGZ.Tag = listGZ.SelectedValue.ToString();
                strGZ = 0;

                //查询挂账单位信息
                strSQL = "SELECT Tel,Contact" + ParamInfo.LANGUAGE_FLAG + " Contact,MaxMoney,CreditAmount FROM TBCreditCompany WHERE CompanyID='" + txtCompanyGZ.Tag.ToString().Replace("'", "''") + "'";
                DataTable objTable = SqlHelper.ExecuteTables(CommandType.Text, strSQL);
                if (objTable.Rows.Count > 0)
                {
                    txtNameGZ.Text = objTable.Rows[0]["Contact"].ToString();
                    txtTelGZ.Text = objTable.Rows[0]["Tel"].ToString();
                    txtMaxGZ.Text = Convert.ToDecimal(objTable.Rows[0]["MaxMoney"].ToString()).ToString("0.0");
                    txtMoneyGZ.Text = Convert.ToDecimal(objTable.Rows[0]["CreditAmount"].ToString()).ToString("0.0");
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
                listGZ.DataSource = null;
                listGZ.Visible = false;
                strGZ = 0;
            }
            catch (Exception ae)
            {
                System.Windows.Forms.MessageBox.Show(ae.Message);
            }
        }
        #endregion
        #endregion

        #region 支付设置会员卡实时打折设置

        #region 点击选中打折选项报表物流，并进行价格修改

        /// <summary>
        /// 是否选中损益选项
        /// </summary>
        private void chkSY_CheckedChanged(object sender, EventArgs e)
        {
            // Only unchecking acts: the adjustment amount and memo are cleared and
            // CheckDosCoutInfo runs again. Checking only allows the price panel to open.
            if (chkSY.Checked == false)
            {
                txtSy.Text = "0.0";
                txtMemo.Text = "";
                CheckDosCoutInfo();
            }
        }

        /// <summary>
        /// 打开修改打折面板
        /// </summary>
        private void gvConsum_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The price panel opens only while chkSY is checked.
            if (chkSY.Checked == false)
            {
                ShowMessge(1, "请选择任意打折选项！");
            }
            else
            {
                if (gvConsum.SelectedRows.Count == 0)
                {
                    return;
                }
                // Uses the first selected row. That row must allow discount, with IsDiscount read
                // as a boolean, and have BuyFlag 1 or 5; other rows are ignored without a message.
                if (Convert.ToBoolean(gvConsum.SelectedRows[0].Cells["IsDiscount"].Value) && (gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "1" || gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "5"))
                {
                    txtPriceSY.Text = gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                    // The Tag keeps the unit price as it was when the panel opened, beside the
                    // editable copy in the text box.
                    txtPriceSY.Tag = gvConsum.SelectedRows[0].Cells["ZPrice"].Value.ToString();
                    pnlSY.Visible = true;
                    txtPriceSY.Focus();
                    txtPriceSY.Select(0, txtPriceSY.Text.Length);
                }
            }
        }

        /// <summary>
        /// Enter in the price box moves focus to btnOKSY.
        /// </summary>
        private void txtPriceSY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKSY.Select();
            }
        }
        #endregion
        #endregion 
        #endregion

    }
}
