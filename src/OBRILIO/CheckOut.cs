/*
 * Runs a point-of-sale checkout dialog. The caller passes the amount due, the consumption total
 * and a table of ordered items; the cashier picks a payment method, enters amounts, and settles
 * with Space or the checkout button. Settling allocates the day's next bill number and, for a
 * member, may add points, charge the stored-value balance and log a card transaction. It then
 * inserts the bill header into TBCheckIn and one TBEndConsumList row per item, lowering stock
 * where flagged, optionally prints a receipt and closes with DialogResult.OK. The amount fields
 * change meaning between single mode and combined mode (rdo5), and ParamInfo.MEM_ID "0" means no
 * member.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.Reporting.WinForms;

using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOut : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Items passed in by the caller, read only at settlement to write detail rows, adjust
        /// stock and fill the receipt. Rows are read for MenuID, SPrice, PriceZ, CPrice, MPrice,
        /// Rate, Counts, MenuType, UnitID, ClassID, IsStock and MenuName, so a missing column
        /// throws when that row is read.
        /// </summary>
        DataTable dtConsumList;
        /// <summary>
        /// ys is the amount due. It is shown in lbYS and preset as the received amount in txt1, so
        /// an exact payment needs no typing. xf is the consumption total shown in lbXF. Both are
        /// later parsed with Convert.ToDecimal, so they must be numeric text.
        /// </summary>
        public CheckOut(string ys, string xf, DataTable dtC)
        {
            InitializeComponent(); lbYS.Text = ys; lbXF.Text = xf; txt1.Text = ys; dtConsumList = dtC;
            // MEM_ID "0" marks a sale with no member, so stored-value payment is disabled up front
            // and the arrow-key navigation skips it. CheckOut_Load may also disable it for a
            // member whose type has IsDeposit "0".
            if (ParamInfo.MEM_ID == "0")
            { rdo2.Enabled = false; }
            // Focus starts on the customer-payment field, since txt1 already holds the amount due.
            txt2.Select();
        }

        /// <summary>
        /// Bound to the 8-pixel-wide button that the designer sets as CancelButton with
        /// DialogResult.Cancel, so Escape closes the dialog without settling.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs before the focused control sees the key, so these shortcuts work even while typing
        /// in a number box. Returning true consumes the key. Left, Right and Space are always
        /// consumed, so they never reach a text box: arrows cannot move the caret and a space
        /// cannot be typed.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                // Selecting the whole text lets the cashier overwrite the value just by typing.
                case Keys.F1: txt1.Focus(); txt1.Select(0, txt1.Text.Length); return true;
                case Keys.F2: txt2.Focus(); txt2.Select(0, txt2.Text.Length); return true;
                case Keys.F3: txt3.Focus(); txt3.Select(0, txt3.Text.Length); return true;
                case Keys.F4: txt4.Focus(); txt4.Select(0, txt4.Text.Length); return true;
                // Steps one method left along cash, stored value, bank card, voucher, combined.
                // From bank card it jumps to cash when stored value is disabled, and at cash it
                // stays put. Checking one radio clears the others in the same group box.
                case Keys.Left:
                    if (rdo1.Checked) { }
                    else if (rdo2.Checked) { rdo1.Checked = true; }
                    else if (rdo3.Checked) { if (!rdo2.Enabled) { rdo1.Checked = true; } else { rdo2.Checked = true; } }
                    else if (rdo4.Checked) { rdo3.Checked = true; }
                    else if (rdo5.Checked) { rdo4.Checked = true; }
                    return true;
                case Keys.Right:
                    // Mirror of Left: from cash it skips a disabled stored-value option and goes
                    // to bank card. Combined is the right end and stays put.
                    if (rdo1.Checked) { if (!rdo2.Enabled) { rdo3.Checked = true; } else { rdo2.Checked = true; } }
                    else if (rdo2.Checked) { rdo3.Checked = true; }
                    else if (rdo3.Checked) { rdo4.Checked = true; }
                    else if (rdo4.Checked) { rdo5.Checked = true; }
                    return true;
                case Keys.Space:
                    // Space settles exactly as the checkout button does, even with focus in an
                    // amount field.
                    CountCunsum();
                    return true;
                case Keys.F5:
                    // Flips the print checkbox, which the settlement reads at its end to decide
                    // whether to print a receipt.
                    if (chkPrint.Checked) { chkPrint.Checked = false; } else { chkPrint.Checked = true; }
                    return true;
                default: break;
            }
            // Any other key keeps the form's normal handling.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// For a member, shows name, points and balance. Subqueries pull IsDiscount and IsDeposit
        /// from TBMenberType by the member's type ID, and MEM_ID is quoted through SqlLiteral.
        /// </summary>
        private void CheckOut_Load(object sender, EventArgs e)
        {
            if (ParamInfo.MEM_ID != "0")
            {
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, "select *,(select IsDiscount from TBMenberType where TBMenberType.MenberTypeID=TBMenberInfo.MenberTypeID) DiscountID,(select IsDeposit from TBMenberType where TBMenberType.MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit from TBMenberInfo where MenberID=" + SqlLiteral(ParamInfo.MEM_ID));
                // No matching row leaves the label with only its caption. Stored-value payment
                // then stays as the constructor left it.
                if (dt.Rows.Count > 0)
                {
                    lbMem.Text = "会员：" + dt.Rows[0]["MenberName0"].ToString() + "        积分：" + dt.Rows[0]["Point"].ToString() + "        金额：" + dt.Rows[0]["Amount"].ToString();
                    if (dt.Rows[0]["IsDeposit"].ToString() == "0") { rdo2.Enabled = false; }
                }
                else
                {
                    lbMem.Text = "会员：";
                }

            }
        }

        /// <summary>
        /// Single-mode change: txt3 becomes customer payment txt2 minus received txt1, to one
        /// decimal. For example, txt1 95.5 and txt2 100 give "4.5", and an underpayment gives a
        /// negative value such as "-4.5". Only edits to txt2 recompute it, and combined mode skips
        /// it because txt3 holds the bank-card part there.
        /// </summary>
        private void txt2_TextChanged(object sender, EventArgs e)
        {
            if (!rdo5.Checked)
            {
                // Blank or unparseable text is replaced by "0" before the Convert.ToDecimal calls,
                // which would otherwise throw. Assigning txt2.Text raises this handler again, and
                // that nested pass finds valid text and computes the change.
                if (txt1.Text == "") { txt1.Text = "0"; }
                if (txt2.Text == "") { txt2.Text = "0"; }
                decimal d = 0;
                if (!decimal.TryParse(txt1.Text, out d)) { txt1.Text = "0"; }
                if (!decimal.TryParse(txt2.Text, out d)) { txt2.Text = "0"; }
                txt3.Text = Convert.ToDecimal(Convert.ToDecimal(txt2.Text) - Convert.ToDecimal(txt1.Text)).ToString("0.0");
            }
        }

        /// <summary>
        /// Switches the four amount fields between single mode and combined mode. In combined mode
        /// txt1 to txt4 become the cash, stored-value, bank-card and voucher parts, and the voucher
        /// row is shown.
        /// </summary>
        private void rdo5_CheckedChanged(object sender, EventArgs e)
        {
            // In combined mode the stored-value part is editable only when stored-value payment is
            // allowed for this sale. Leaving combined mode re-enables it as the customer-payment
            // field.
            if (rdo5.Checked) { txt2.Enabled = rdo2.Enabled; } else { txt2.Enabled = true; }
            if (rdo5.Checked)
            {
                lb1.Text = "现金   金额：";
                lb2.Text = "存值卡金额：";
                lb3.Text = "银行卡金额：";
                lb4.Visible = true; txt4.Visible = true; f4.Visible = true;
                // A disabled stored-value part is reset to "0.0", so settlement writes zero to
                // ReceivedCard. Because rdo5 is already checked, the TextChanged raised here does
                // not overwrite txt3.
                if (!txt2.Enabled) { txt2.Text = "0.0"; }
            }
            else
            {
                lb1.Text = "实收   金额：";
                lb2.Text = "顾客   支付：";
                lb3.Text = "顾客   找零：";
                // Hiding the voucher row keeps txt4's text, but settlement and printing read txt4
                // only in combined mode.
                lb4.Visible = false; txt4.Visible = false; f4.Visible = false;
            }
        }

        /// <summary>
        /// Settles the sale in a fixed order: normalise inputs, take the server time, allocate the
        /// bill number, do member work, insert the bill header, insert item rows with stock
        /// changes, print, then close with OK. The only early returns are in the member block and
        /// come before anything is written, so a refused member payment leaves the database
        /// unchanged and the dialog open.
        /// </summary>
        private void CountCunsum()
        {

            decimal d = 0;
            // Each of txt1 to txt4 that is blank or unparseable becomes "0.0", so later
            // Convert.ToDecimal calls on them do not throw. lbYS and lbXF are not checked here.
            if (txt1.Text == "") { txt1.Text = "0.0"; }
            if (!decimal.TryParse(txt1.Text, out d)) { txt1.Text = "0.0"; }
            if (txt2.Text == "") { txt2.Text = "0.0"; }
            if (!decimal.TryParse(txt2.Text, out d)) { txt2.Text = "0.0"; }
            if (txt3.Text == "") { txt3.Text = "0.0"; }
            if (!decimal.TryParse(txt3.Text, out d)) { txt3.Text = "0.0"; }
            if (txt4.Text == "") { txt4.Text = "0.0"; }
            if (!decimal.TryParse(txt4.Text, out d)) { txt4.Text = "0.0"; }
            GlovalFunction gf = new GlovalFunction();
            // This one timestamp is used for the bill number, work day, shift, every record time
            // and the receipt, so they all agree.
            DateTime dtNew = gf.GetServerTime();


            // amtMem carries the points a member earns, and OrdNO numbers the item rows from 1.
            string InID = ""; int OrdNO = 0; decimal amtMem = 0; decimal amtSum = 0; decimal mPrice = 0;
            SQLiteParameter[] p;
            //'获取账单号
            string strsql = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + dtNew.ToString("yyyyMMdd") + "'";
            InID = SqlHelper.ExecuteScalar(CommandType.Text, strsql).ToString();
            // Bill numbers are yyyyMMdd plus a four-digit daily sequence. An empty MAX result
            // means no bill exists for the day yet, so the sequence starts at 0001.
            if (InID == "")
            {
                InID = dtNew.ToString("yyyyMMdd") + "0001";
            }
            else
            {
                // Characters 8 to 11 of the day's highest bill number hold its sequence, which is
                // incremented and zero-padded. For example, yyyyMMdd0007 becomes yyyyMMdd0008.
                InID = dtNew.ToString("yyyyMMdd") + Convert.ToInt32(Convert.ToInt32(InID.Substring(8, 4)) + 1).ToString("0000");
            }
            //'会员结账并保存账单流水
            if (ParamInfo.MEM_ID != "0")
            {
                // Re-reads the member with IsPoint and IsDeposit from the member type. The Amount
                // read here is the balance the charge is checked against and the base for the new
                // balance sent to the server.
                DataTable dtMem = SqlHelper.ExecuteTables(CommandType.Text, "select *,(select IsPoint from TBMenberType where TBMenberType.MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,(select IsDeposit from TBMenberType where TBMenberType.MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit from TBMenberInfo where MenberID=" + SqlLiteral(ParamInfo.MEM_ID));
                // A member ID that no longer matches a row stops settlement before any write.
                if (dtMem.Rows.Count == 0)
                {
                    MessageBox.Show("会员信息有误，不能会员结账！");
                    return;
                }
                // cardBusiness records which member activity happened: "0" none, "5" points
                // earned, "3" stored-value charge, with "3" overwriting "5" when both occur. msg
                // holds any text returned by the server call.
                string cardBusiness = "0"; string msg = "";
                // The stored-value charge (txt1 in single mode, txt2 in combined mode) must not
                // exceed the member's balance. It is checked before any points or balance are
                // written, so a refused payment changes nothing.
                if (rdo2.Checked ? Convert.ToDecimal(txt1.Text) - Convert.ToDecimal(dtMem.Rows[0]["Amount"]) > 0
                    : rdo5.Checked && txt2.Enabled && Convert.ToDecimal(txt2.Text) > 0 && Convert.ToDecimal(txt2.Text) - Convert.ToDecimal(dtMem.Rows[0]["Amount"]) > 0)
                {
                    MessageBox.Show("会员储值卡余额不足！");
                    return;
                }
                //'积分
                if (dtMem.Rows[0]["IsPoint"].ToString() != "0")
                {
                    cardBusiness = "5";
                    // Points earned are the amount due times the member type's IsPoint factor,
                    // applied whenever IsPoint is not "0". For example, 100.0 due with IsPoint 2
                    // earns 200 points.
                    amtMem = Convert.ToDecimal(lbYS.Text) * Convert.ToDecimal(dtMem.Rows[0]["IsPoint"]); //'消费增积分
                    // When PING_YN is "1", the points also go through AddServerConsum together
                    // with the new total, stored points plus earned. Otherwise the cashier is told
                    // only local recording happens. The local update below runs in both cases.
                    if (ParamInfo.PING_YN == "1")
                    {
                        msg = gf.AddServerConsum(dtMem.Rows[0]["phone"].ToString(), amtMem.ToString(), "0", Convert.ToDecimal(Convert.ToDecimal(dtMem.Rows[0]["Point"]) + amtMem).ToString(), "消费增积分");  //'主控加积分
                        // A non-empty reply is shown to the cashier but does not stop the local
                        // update.
                        if (msg != "") { MessageBox.Show(msg); }
                    }
                    else
                    {
                        MessageBox.Show("因当前计算机的网络不通，只能进行本地消费！");
                    }

                    p = new SQLiteParameter[2];
                    p[0] = new SQLiteParameter("@MenberID", ParamInfo.MEM_ID);
                    p[1] = new SQLiteParameter("@Point", amtMem);
                    // Adds the points in SQL to the current stored value instead of writing a
                    // computed total, and marks the row with States 'U'.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "UPDATE TBMenberInfo SET Point=Point+@Point,States='U' WHERE MenberID=@MenberID", p);
                }
                //'存值卡结账
                if (rdo2.Checked)
                {
                    // In single stored-value mode the whole received amount in txt1 is charged to
                    // the card; the balance was checked above.
                    cardBusiness = "3";
                    if (ParamInfo.PING_YN == "1")
                    {
                        // Sends the charge as a negative amount and the new balance as the stored
                        // balance minus txt1. For example, a balance of 300 with txt1 85.5 sends
                        // -85.5 and 214.5.
                        msg = gf.AddServerConsum(dtMem.Rows[0]["phone"].ToString(), "0", Convert.ToDecimal(Convert.ToDecimal(txt1.Text) * -1).ToString(), Convert.ToDecimal(Convert.ToDecimal(dtMem.Rows[0]["Amount"]) - Convert.ToDecimal(txt1.Text)).ToString(), "存值卡消费");
                        if (msg != "") { MessageBox.Show(msg); }
                    }
                    else
                    {
                        MessageBox.Show("因当前计算机的网络不通，只能进行本地消费！");
                    }

                    p = new SQLiteParameter[2];
                    p[0] = new SQLiteParameter("@MenberID", ParamInfo.MEM_ID);
                    p[1] = new SQLiteParameter("@Amount", txt1.Text);
                    // Subtracts txt1 in SQL from whatever balance is stored at this moment.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, "UPDATE TBMenberInfo SET Amount=Amount-@Amount,States='U' WHERE MenberID=@MenberID", p);
                }
                else
                {
                    // In combined mode a stored-value charge happens only when that part is
                    // enabled and above zero. It then makes the same server call and balance
                    // update as single mode, using txt2 instead of txt1.
                    if (rdo5.Checked && txt2.Enabled)
                    {
                        if (Convert.ToDecimal(txt2.Text) > 0)
                        {
                            cardBusiness = "3";
                            if (ParamInfo.PING_YN == "1")
                            {
                                msg = gf.AddServerConsum(dtMem.Rows[0]["phone"].ToString(), "0", Convert.ToDecimal(Convert.ToDecimal(txt2.Text) * -1).ToString(), Convert.ToDecimal(Convert.ToDecimal(dtMem.Rows[0]["Amount"]) - Convert.ToDecimal(txt2.Text)).ToString(), "存值卡消费");
                                if (msg != "") { MessageBox.Show(msg); }
                            }
                            else
                            {
                                MessageBox.Show("因当前计算机的网络不通，只能进行本地消费！");
                            }

                            p = new SQLiteParameter[2];
                            p[0] = new SQLiteParameter("@MenberID", ParamInfo.MEM_ID);
                            p[1] = new SQLiteParameter("@Amount", txt2.Text);
                            SqlHelper.ExecuteNonQuery(CommandType.Text, "UPDATE TBMenberInfo SET Amount=Amount-@Amount,States='U' WHERE MenberID=@MenberID", p);
                        }
                    }
                }
                //'保存会员消费流水
                if (cardBusiness == "3" || cardBusiness == "5")
                {
                    // Writes one TBCardBusiness row when the member earned points or paid by card.
                    // A member sale with neither writes none.
                    p = new SQLiteParameter[25];
                    // Finds this member's highest order ID for this shop and month. The ID is
                    // SHOP_ID, then yyyyMM, then a four-digit sequence, and SUBSTR positions are
                    // 1-based, so the month starts right after the shop ID.
                    strsql = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID=" + SqlLiteral(ParamInfo.MEM_ID) + " AND SUBSTR(OrderID,1," + ParamInfo.SHOP_ID.Length + ")=" + SqlLiteral(ParamInfo.SHOP_ID) + " AND SUBSTR(OrderID," + (ParamInfo.SHOP_ID.Length + 1) + ",6)='" + dtNew.ToString("yyyyMM") + "'";
                    string menOrderid = SqlHelper.ExecuteScalar(CommandType.Text, strsql).ToString();
                    if (menOrderid.Trim() == "")
                    {
                        menOrderid = ParamInfo.SHOP_ID + dtNew.ToString("yyyyMM") + "0001";
                    }
                    else
                    {
                        // Takes the last four characters as the sequence and adds one, so a
                        // highest ID ending 0041 yields the same prefix ending 0042. The sequence
                        // is per member, shop and month, since the query filters on all three.
                        menOrderid = ParamInfo.SHOP_ID + dtNew.ToString("yyyyMM") + (Convert.ToInt32(menOrderid.Substring(menOrderid.Length - 4)) + 1).ToString("0000");
                    }
                    p[0] = new SQLiteParameter("@MenberID", ParamInfo.MEM_ID);
                    p[1] = new SQLiteParameter("@OrderID", menOrderid);
                    p[2] = new SQLiteParameter("@CardID", dtMem.Rows[0]["CardID"].ToString());
                    p[3] = new SQLiteParameter("@ShopName", ParamInfo.SHOP_NM);
                    p[4] = new SQLiteParameter("@Flag", cardBusiness);
                    p[5] = new SQLiteParameter("@AmountInOut", "0");
                    p[6] = new SQLiteParameter("@AmountService", "0");
                    p[7] = new SQLiteParameter("@InputID", InID);
                    p[8] = new SQLiteParameter("@AmountConsum", lbXF.Text);
                    // With flag "3" the row records the stored-value amount charged (txt1 in
                    // single mode, txt2 in combined) and zero points, so points earned in the same
                    // sale do not appear here. With flag "5" it records the points instead.
                    if (cardBusiness == "3") { p[9] = new SQLiteParameter("@AmountMoney", rdo2.Checked ? txt1.Text : txt2.Text); p[10] = new SQLiteParameter("@AmountPoint", "0"); }
                    else { p[9] = new SQLiteParameter("@AmountMoney", "0"); p[10] = new SQLiteParameter("@AmountPoint", amtMem); }
                    p[11] = new SQLiteParameter("@GoodsID", "");
                    p[12] = new SQLiteParameter("@GoodsNum", "0");
                    p[13] = new SQLiteParameter("@MinusPoint", "0");
                    p[14] = new SQLiteParameter("@MenberIDMobile", "");
                    p[15] = new SQLiteParameter("@CardIDMobile", "");
                    p[16] = new SQLiteParameter("@AmountMobile", "0");
                    strsql = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID=" + SqlLiteral(ParamInfo.MEM_ID);
                    // Balances are read after the updates above, so the row stores the member's
                    // points and balance after this sale. A member row that has vanished records
                    // zeros.
                    DataTable dtM = SqlHelper.ExecuteTables(CommandType.Text, strsql);
                    if (dtM.Rows.Count == 0)
                    {
                        p[17] = new SQLiteParameter("@AmountBalance", "0");
                        p[18] = new SQLiteParameter("@PointBalance", "0");
                    }
                    else
                    {
                        p[17] = new SQLiteParameter("@AmountBalance", dtM.Rows[0]["Amount"].ToString());
                        p[18] = new SQLiteParameter("@PointBalance", dtM.Rows[0]["Point"].ToString());
                    }
                    p[19] = new SQLiteParameter("@NewCardID", "");
                    p[20] = new SQLiteParameter("@InDate", dtNew.ToString("yyyy-MM-dd HH:mm:ss"));
                    p[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                    p[22] = new SQLiteParameter("@UserName0", ParamInfo.USER_NAME);
                    p[23] = new SQLiteParameter("@UserName1", ParamInfo.USER_NAME);
                    p[24] = new SQLiteParameter("@DownDate", dtNew.ToString("yyyyMMddHHmmss"));
                    strsql = "INSERT INTO TBCardBusiness ";
                    strsql += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                    strsql += "VALUES";
                    strsql += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strsql, p);
                }
            }
            //'保存营业日结账单
            p = new SQLiteParameter[45];
            // The bill header fixes table "0000", one guest and check-in flag "0". Its start and
            // end times are the same server time.
            p[0] = new SQLiteParameter("@InputID", InID);
            p[1] = new SQLiteParameter("@CheckInFlag", "0");
            p[2] = new SQLiteParameter("@TableID", "0000");
            p[3] = new SQLiteParameter("@GuestCount", "1");
            p[4] = new SQLiteParameter("@GuestName", "");
            p[5] = new SQLiteParameter("@StrTime", dtNew.ToString("yyyy-MM-dd HH:mm:ss"));

            //'读取营业日开山时间（保证每日开始数据库的一致性）
            strsql = "SELECT MIN(StartTime) FROM TBOrderList";
            // The day's opening time is the earliest shift start in TBOrderList, stored as HHmm
            // text. With no shifts, the work day is the calendar date.
            string dayOpen = SqlHelper.ExecuteScalar(CommandType.Text, strsql).ToString();
            // A settlement before the opening time counts toward the previous work day. For
            // example, with opening "0600", a sale at 02:15 compares 215 with 600 and records the
            // prior date.
            if (dayOpen.Trim() == "") { p[6] = new SQLiteParameter("@StrWorkTime", dtNew.ToString("yyyyMMdd")); }
            else
            {
                //'取得营业开始日
                if (Convert.ToInt32(dtNew.ToString("HHmm")) < Convert.ToInt32(dayOpen))
                { p[6] = new SQLiteParameter("@StrWorkTime", dtNew.AddDays(-1).ToString("yyyyMMdd")); }
                else { p[6] = new SQLiteParameter("@StrWorkTime", dtNew.ToString("yyyyMMdd")); }
            }
            p[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
            p[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
            p[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);

            //'取得当前的做单时间段班次
            strsql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
            // Chooses the shift from TBOrderList rows sorted by StartTime. No rows gives shift
            // "1", and a single row is always used.
            DataTable dtOrder = SqlHelper.ExecuteTables(CommandType.Text, strsql);
            if (dtOrder.Rows.Count == 0) { p[10] = new SQLiteParameter("@StrOrderID", "1"); }
            else
            {
                if (dtOrder.Rows.Count == 1) { p[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[0]["OrderID"].ToString()); }
                else
                {
                    // Each row whose start time today is at or before now sets the shift, and
                    // later rows overwrite earlier ones, so the latest shift already started today
                    // wins. For example, shifts at 0600, 1400 and 2200 with a time of 15:30 match
                    // rows 0 and 1, leaving row 1. StartTime needs at least four characters, or
                    // Substring throws.
                    for (int i = 0; i < dtOrder.Rows.Count; i++)
                    {
                        if (i == dtOrder.Rows.Count - 1)
                        {
                            if (Convert.ToDateTime(dtNew.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtNew
                                && dtNew < Convert.ToDateTime(dtNew.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                p[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(dtNew.ToString("yyyy-MM-dd ") + dtOrder.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dtNew
                                && dtNew < Convert.ToDateTime(dtNew.AddDays(1).ToString("yyyy-MM-dd ") + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dtOrder.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                p[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                    // A time before the first shift's start today belongs to the last shift.
                    if (p[10] == null) { p[10] = new SQLiteParameter("@StrOrderID", dtOrder.Rows[dtOrder.Rows.Count - 1]["OrderID"].ToString()); }
                }
            }

            p[11] = new SQLiteParameter("@GroupID", "");
            // ConsumPrice is the consumption total, SumShould the amount due, and CardDisCount
            // their difference. For example, a total of 120.0 with 100.0 due records 20.0.
            p[12] = new SQLiteParameter("@ConsumPrice", lbXF.Text);
            p[13] = new SQLiteParameter("@BaseConsume", "0");
            p[14] = new SQLiteParameter("@Service", "0");
            p[15] = new SQLiteParameter("@Rate", "0");
            p[16] = new SQLiteParameter("@SumShould", lbYS.Text);
            p[17] = new SQLiteParameter("@CardDisCount", Convert.ToDecimal(lbXF.Text) - Convert.ToDecimal(lbYS.Text));
            p[18] = new SQLiteParameter("@DisCountType", "");
            p[19] = new SQLiteParameter("@DisCountCard", "");
            p[20] = new SQLiteParameter("@PointCard", "");
            p[21] = new SQLiteParameter("@PointNum", "0");
            p[22] = new SQLiteParameter("@SuiyiDisCount", "0");
            p[23] = new SQLiteParameter("@DJDisCount", "0");
            // A single payment method stores the amount received (txt1) in its own column; in
            // combined mode each column stores its field.
            if (rdo2.Checked) { p[24] = new SQLiteParameter("@ReceivedCard", txt1.Text); }
            else
            {
                if (rdo5.Checked)
                {
                    if (txt2.Text == "") { txt2.Text = "0.0"; }
                    p[24] = new SQLiteParameter("@ReceivedCard", txt2.Text);
                }
                else
                {
                    p[24] = new SQLiteParameter("@ReceivedCard", "0");
                }
            }

            p[25] = new SQLiteParameter("@MenberID", "");
            p[26] = new SQLiteParameter("@CardID", "");
            // Voucher amount: the whole received amount in single voucher mode, txt4 in combined
            // mode, otherwise zero.
            if (rdo4.Checked) { p[27] = new SQLiteParameter("@ReceivedTicket", txt1.Text); }
            else
            {
                if (rdo5.Checked)
                {
                    if (txt4.Text == "") { txt4.Text = "0.0"; }
                    p[27] = new SQLiteParameter("@ReceivedTicket", txt4.Text);
                }
                else
                {
                    p[27] = new SQLiteParameter("@ReceivedTicket", "0");
                }
            }
            // Bank-card amount: the received amount in single bank-card mode, txt3 in combined
            // mode, otherwise zero. In single mode txt3 holds the change and is not stored.
            if (rdo3.Checked) { p[28] = new SQLiteParameter("@ReceivedIC", txt1.Text); }
            else
            {
                if (rdo5.Checked)
                {
                    if (txt3.Text == "") { txt3.Text = "0.0"; }
                    p[28] = new SQLiteParameter("@ReceivedIC", txt3.Text);
                }
                else
                {
                    p[28] = new SQLiteParameter("@ReceivedIC", "0");
                }
            }
            p[29] = new SQLiteParameter("@ICCardNO", "");
            p[30] = new SQLiteParameter("@ReceivedCredit", "0");
            p[31] = new SQLiteParameter("@CompanyID", "");
            p[32] = new SQLiteParameter("@IsSettle", "1");
            p[33] = new SQLiteParameter("@SettleType", "0");
            // In cash or combined mode txt1 is the cash received; other single modes take no cash.
            p[34] = new SQLiteParameter("@ReceivedCash", rdo1.Checked || rdo5.Checked ? txt1.Text : "0");
            p[35] = new SQLiteParameter("@SumCost", amtSum);
            p[36] = new SQLiteParameter("@MPrice", mPrice);
            // The memo is stored on the bill and also printed in the receipt's TableID slot.
            p[37] = new SQLiteParameter("@Memos", txtMemo.Text);
            p[38] = new SQLiteParameter("@EndTime", dtNew.ToString("yyyy-MM-dd HH:mm:ss"));
            // The end work day and end shift copy the start values, since check-in and settlement
            // happen at the same moment.
            p[39] = new SQLiteParameter("@EndWorkTime", p[6].Value.ToString());
            p[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
            p[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
            p[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
            p[43] = new SQLiteParameter("@EndOrderID", p[10].Value.ToString());
            p[44] = new SQLiteParameter("Invoice", "0");
            strsql = "INSERT INTO TBCheckIn (";
            strsql += "InputID,";
            strsql += "CheckInFlag,";
            strsql += "TableID,";
            strsql += "GuestCount,";
            strsql += "GuestName,";
            strsql += "StrTime,";
            strsql += "StrWorkTime,";
            strsql += "StrUserID,";
            strsql += "StrPlaceID,";
            strsql += "StrCounterID,";
            strsql += "StrOrderID,";
            strsql += "GroupID,";
            strsql += "ConsumPrice,";
            strsql += "BaseConsume,";
            strsql += "Service,";
            strsql += "Rate,";
            strsql += "SumShould,";
            strsql += "CardDisCount,";
            strsql += "DisCountType,";
            strsql += "DisCountCard,";
            strsql += "PointCard,";
            strsql += "PointNum,";
            strsql += "SuiyiDisCount,";
            strsql += "DJDisCount,";
            strsql += "ReceivedCard,";
            strsql += "MenberID,";
            strsql += "CardID,";
            strsql += "ReceivedTicket,";
            strsql += "ReceivedIC,";
            strsql += "ICCardNO,";
            strsql += "ReceivedCredit,";
            strsql += "CompanyID,";
            strsql += "IsSettle,";
            strsql += "SettleType,";
            strsql += "ReceivedCash,";
            strsql += "SumCost,";
            strsql += "MPrice,";
            strsql += "Memos,";
            strsql += "EndTime,";
            strsql += "EndWorkTime,";
            strsql += "EndUserID,";
            strsql += "EndPlaceID,";
            strsql += "EndCounterID,";
            strsql += "EndOrderID,";
            strsql += "Invoice)";
            strsql += "VALUES";
            strsql += "(@InputID,";
            strsql += "@CheckInFlag,";
            strsql += "@TableID,";
            strsql += "@GuestCount,";
            strsql += "@GuestName,";
            strsql += "@StrTime,";
            strsql += "@StrWorkTime,";
            strsql += "@StrUserID,";
            strsql += "@StrPlaceID,";
            strsql += "@StrCounterID,";
            strsql += "@StrOrderID,";
            strsql += "@GroupID,";
            strsql += "@ConsumPrice,";
            strsql += "@BaseConsume,";
            strsql += "@Service,";
            strsql += "@Rate,";
            strsql += "@SumShould,";
            strsql += "@CardDisCount,";
            strsql += "@DisCountType,";
            strsql += "@DisCountCard,";
            strsql += "@PointCard,";
            strsql += "@PointNum,";
            strsql += "@SuiyiDisCount,";
            strsql += "@DJDisCount,";
            strsql += "@ReceivedCard,";
            strsql += "@MenberID,";
            strsql += "@CardID,";
            strsql += "@ReceivedTicket,";
            strsql += "@ReceivedIC,";
            strsql += "@ICCardNO,";
            strsql += "@ReceivedCredit,";
            strsql += "@CompanyID,";
            strsql += "@IsSettle,";
            strsql += "@SettleType,";
            strsql += "@ReceivedCash,";
            strsql += "@SumCost,";
            strsql += "@MPrice,";
            strsql += "@Memos,";
            strsql += "@EndTime,";
            strsql += "@EndWorkTime,";
            strsql += "@EndUserID,";
            strsql += "@EndPlaceID,";
            strsql += "@EndCounterID,";
            strsql += "@EndOrderID,";
            strsql += "@Invoice)";

            // The header goes in before the item rows, which share its InputID.
            SqlHelper.ExecuteNonQuery(CommandType.Text, strsql, p);
            // Writes one TBEndConsumList row per item, numbered from 1 in table order within this
            // bill, each with the settlement time as BuyTime.
            for (int i = 0; i < dtConsumList.Rows.Count; i++)
            {
                p = new SQLiteParameter[22];

                p[0] = new SQLiteParameter("@InputID", InID);
                OrdNO++;
                p[1] = new SQLiteParameter("@OrderNo", OrdNO);
                p[2] = new SQLiteParameter("@MenuID", dtConsumList.Rows[i]["MenuID"].ToString());
                p[3] = new SQLiteParameter("@SPrice", dtConsumList.Rows[i]["SPrice"].ToString());
                p[4] = new SQLiteParameter("@ZPrice", dtConsumList.Rows[i]["PriceZ"].ToString());
                p[5] = new SQLiteParameter("@CPrice", dtConsumList.Rows[i]["CPrice"].ToString());
                p[6] = new SQLiteParameter("@MPrice", dtConsumList.Rows[i]["MPrice"].ToString());
                p[7] = new SQLiteParameter("@Rate", dtConsumList.Rows[i]["Rate"].ToString());
                p[8] = new SQLiteParameter("@BuyTime", dtNew);
                p[9] = new SQLiteParameter("@BuyFlag", "1");
                p[10] = new SQLiteParameter("@TargetID", "");
                p[11] = new SQLiteParameter("@BuyType", "0");
                p[12] = new SQLiteParameter("@Counts", dtConsumList.Rows[i]["Counts"].ToString());
                p[13] = new SQLiteParameter("@CountFlag", "1");
                p[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                p[15] = new SQLiteParameter("@TerminalID", "0");
                p[16] = new SQLiteParameter("@Memos", "");
                p[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                p[18] = new SQLiteParameter("@MenuType", dtConsumList.Rows[i]["MenuType"].ToString());
                p[19] = new SQLiteParameter("@UnitID", dtConsumList.Rows[i]["UnitID"].ToString());
                p[20] = new SQLiteParameter("@ClassID", dtConsumList.Rows[i]["ClassID"].ToString());
                p[21] = new SQLiteParameter("@SettleType", "0");


                strsql = "INSERT INTO TBEndConsumList ";
                strsql += "(InputID,";
                strsql += "OrderNo,";
                strsql += "MenuID,";
                strsql += "SPrice,";
                strsql += "ZPrice,";
                strsql += "CPrice,";
                strsql += "MPrice,";
                strsql += "Rate,";
                strsql += "BuyTime,";
                strsql += "BuyFlag,";
                strsql += "TargetID,";
                strsql += "BuyType,";
                strsql += "Counts,";
                strsql += "CountFlag,";
                strsql += "InUser,";
                strsql += "TerminalID,";
                strsql += "Memos,";
                strsql += "PlaceID,";
                strsql += "MenuType,";
                strsql += "UnitID,";
                strsql += "ClassID,";
                strsql += "SettleType)";
                strsql += "VALUES";
                strsql += "(@InputID,";
                strsql += "@OrderNo,";
                strsql += "@MenuID,";
                strsql += "@SPrice,";
                strsql += "@ZPrice,";
                strsql += "@CPrice,";
                strsql += "@MPrice,";
                strsql += "@Rate,";
                strsql += "@BuyTime,";
                strsql += "@BuyFlag,";
                strsql += "@TargetID,";
                strsql += "@BuyType,";
                strsql += "@Counts,";
                strsql += "@CountFlag,";
                strsql += "@InUser,";
                strsql += "@TerminalID,";
                strsql += "@Memos,";
                strsql += "@PlaceID,";
                strsql += "@MenuType,";
                strsql += "@UnitID,";
                strsql += "@ClassID,";
                strsql += "@SettleType)";

                SqlHelper.ExecuteNonQuery(CommandType.Text, strsql, p);
                // Items flagged IsStock "1" lower TBMenuList.Stock by their count in SQL. Other
                // items leave stock alone.
                if (dtConsumList.Rows[i]["IsStock"].ToString() == "1")
                {
                    p = new SQLiteParameter[2];
                    p[0] = new SQLiteParameter("@MenuID", dtConsumList.Rows[i]["MenuID"].ToString());
                    p[1] = new SQLiteParameter("@Stock", dtConsumList.Rows[i]["Counts"].ToString());
                    strsql = "UPDATE TBMenuList SET Stock=Stock-@Stock WHERE MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strsql, p);
                }
            }
            // The receipt uses the same bill number, time and item table as the saved records.
            if (chkPrint.Checked)
            {
                ReportParameter[] reportPara = new ReportParameter[7];
                reportPara[0] = new ReportParameter("InputID", "账单号：" + InID);
                reportPara[1] = new ReportParameter("TableID", txtMemo.Text);
                reportPara[2] = new ReportParameter("PriceA", "");
                string strQ = "";
                strQ += "消费 总 额：" + lbXF.Text + "\r\n";
                // The discount line appears only when the total exceeds the amount due.
                if (Convert.ToDecimal(lbXF.Text) - Convert.ToDecimal(lbYS.Text) > 0)
                {
                    strQ += "会员卡打折：" + Convert.ToDecimal(Convert.ToDecimal(lbXF.Text) - Convert.ToDecimal(lbYS.Text)).ToString("0.0") + "\r\n";
                }
                // The combined receipt lists each non-cash part above zero, then cash from txt1.
                // Parsing txt2 to txt4 here does not throw because they were normalised at the
                // top.
                if (rdo5.Checked)
                {
                    strQ += "应付 金 额：" + lbYS.Text + "\r\n";
                    if (Convert.ToDecimal(txt2.Text) > 0)
                    {
                        strQ += "存储卡支付：" + txt2.Text + "\r\n";
                    }
                    if (Convert.ToDecimal(txt3.Text) > 0)
                    {
                        strQ += "银行卡支付：" + txt3.Text + "\r\n";
                    }
                    if (Convert.ToDecimal(txt4.Text) > 0)
                    {
                        strQ += "代金卷支付：" + txt4.Text + "\r\n";
                    }
                    strQ += "实收 现 金：" + txt1.Text;
                }
                else
                {
                    // The single-mode receipt prints rounding as amount due minus received (100.3
                    // due with 100.0 received prints 0.3), then customer payment from txt2 and
                    // change from txt3.
                    strQ += "抹零 金 额：" + Convert.ToDecimal(Convert.ToDecimal(lbYS.Text) - Convert.ToDecimal(txt1.Text)).ToString("0.0") + "\r\n";
                    strQ += "应付 金 额：" + Convert.ToDecimal(lbYS.Text).ToString("0.0") + "\r\n";
                    strQ += "实收 现 金：" + Convert.ToDecimal(txt2.Text).ToString("0.0") + "\r\n";
                    strQ += "找零 金 额：" + Convert.ToDecimal(txt3.Text).ToString("0.0") + "\r\n";
                }

                reportPara[3] = new ReportParameter("InType", strQ);
                reportPara[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                reportPara[5] = new ReportParameter("InTime", "收银时间：" + dtNew.ToString());
                reportPara[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                DsReport.CheckOutDataTable dsP = new DsReport.CheckOutDataTable();

                // Each receipt row shows the name, "price×count" and their product to one decimal.
                // For example, PriceZ 12.5 and Counts 2 give "12.5×2" and 25.0.
                for (int i = 0; i < dtConsumList.Rows.Count; i++)
                {
                    DataRow dr = dsP.NewRow();
                    dr["NM"] = dtConsumList.Rows[i]["MenuName"].ToString();
                    dr["NUM"] = dtConsumList.Rows[i]["PriceZ"].ToString() + "×" + dtConsumList.Rows[i]["Counts"].ToString();
                    dr["PC"] = Convert.ToDecimal(Convert.ToDecimal(dtConsumList.Rows[i]["PriceZ"]) * Convert.ToDecimal(dtConsumList.Rows[i]["Counts"])).ToString("0.0");
                    dsP.Rows.Add(dr);
                }
                PrintCheckOutTag(dsP, reportPara);

            }
            // OK tells the caller the sale was settled. Escape through the cancel button yields
            // Cancel instead.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Clicking the checkout button settles exactly as Space does.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            CountCunsum();
        }

        /// <summary>
        /// Builds a quoted SQL literal for the concatenated queries by wrapping the value in single
        /// quotes and doubling any embedded quote. For example, ab'c becomes 'ab''c', and null
        /// becomes ''.
        /// </summary>
        private static string SqlLiteral(string value)
        {
            return "'" + (value ?? "").Replace("'", "''") + "'";
        }

    }
}
