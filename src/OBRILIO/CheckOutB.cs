/*
 * Runs a checkout dialog for one table's bill. The load handler copies the check-in row and the
 * ordered items from the passed DataSet into a grid. It then applies the default discount, adds
 * the service charge, subtracts the table deposit and rounds the result to get the amount due.
 * Payment fields feed ZhaoLing, which shows change as total tendered minus amount due. Picking
 * another discount or looking up a member card resets the grid prices and reruns the due
 * calculation through CheckDosCoutInfo. strFlag is 1 while Load fills controls, which silences the
 * discount-combo handler and the customer display; F2, F5 and F8 hotkeys registered on activation
 * are dispatched in WndProc.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Media;
using System.Windows.Forms;
using System.IO.Ports;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutB : BaseForm
    {
        /// <summary>
        /// Scratch SQL text, reassigned for each query built in CheckOutB_Load and btnFind_Click.
        /// </summary>
        string b = "";
        GlovalFunction d = new GlovalFunction();
        GlovalFunction dbFunc = new GlovalFunction();
        string sql = "";
        string strSQL = "";
        /// <summary>
        /// Set to 1 while CheckOutB_Load fills controls and back to 0 at its end. While it is 1,
        /// cmbDisCount_SelectedIndexChanged returns at once and txtPriceF_TextChanged skips the
        /// customer display.
        /// </summary>
        int strFlag = 0;
        private string buyType = "";
        Point mouseDownPoint = Point.Empty;
        Rectangle rect = Rectangle.Empty;
        bool isDrag = false;
        private int strGZ = 0;  
        /// <summary>
        /// ds_ must hold a "tbCheckIn" table with at least one row and a "TBConsumList" table,
        /// because CheckOutB_Load reads both by name.
        /// </summary>
        public CheckOutB(DataSet ds_, string buyType_)
        {
            InitializeComponent();

             ds = ds_;
            buyType = buyType_;
        }

        /// <summary>
        /// Runs on every activation. It puts the caret in the cash field with its text selected, so
        /// typing replaces the amount, and registers the hotkeys with no modifier.
        /// </summary>
        private void CheckOutB_Activated(object sender, EventArgs e)
        {
            


            txtPriceF.Focus();
            txtPriceF.Select(0, txtPriceF.Text.Length);
            // The ids 200, 500 and 800 must match the cases in WndProc, which maps them back to
            // actions.
            HotKey.RegisterHotKey(Handle, 200, HotKey.KeyModifiers.None, Keys.F2);//现金
            HotKey.RegisterHotKey(Handle, 500, HotKey.KeyModifiers.None, Keys.F5);//打印小票
            HotKey.RegisterHotKey(Handle, 800, HotKey.KeyModifiers.None, Keys.F8);//结账

               
        
        }

        /// <summary>
        /// Builds the whole bill once: header amounts, item grid, discount list, deposit, default
        /// discount savings, amount due, row colours, change and customer display. Any exception
        /// stops the sequence at that point and is only shown in a message box.
        /// </summary>
        private void CheckOutB_Load(object sender, EventArgs e)
        {
            try
            {

                // Raised before any control changes so that the discount-combo and cash-field
                // change handlers do not recalculate against a half-filled form.
                this.strFlag = 1;
                // Resets every amount box to "0.0" first, so later Convert.ToDecimal calls on
                // those boxes always have numeric text.
                FomartControl();
                // Only the first check-in row is used; an empty table throws here and ends Load in
                // the catch.
                DataTable dt = ds.Tables["tbCheckIn"];
                txtTable.Text = dt.Rows[0]["TableID"].ToString().Trim();
                txtPrice.Text = Convert.ToDecimal(dt.Rows[0]["ConsumPrice"].ToString()).ToString("0.0");
                txtGuestCount.Text = dt.Rows[0]["GuestCount"].ToString().Trim();
                txtMin.Text = Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                // The service charge is based on the larger of the consumption and the minimum
                // spend. For example, consumption 120, minimum 100 and rate 0.1 give 12.0; with
                // consumption 80 it becomes 100 × 0.1 = 10.0.
                if (Convert.ToDecimal(dt.Rows[0]["ConsumPrice"].ToString()) > Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString()))
                    txtService.Text = Convert.ToDecimal(
                        Convert.ToDecimal(dt.Rows[0]["ConsumPrice"].ToString())
                        * Convert.ToDecimal(dt.Rows[0]["Service"].ToString())
                        ).ToString("0.0");
                else
                    txtService.Text = Convert.ToDecimal(
                        Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString())
                        * Convert.ToDecimal(dt.Rows[0]["Service"].ToString())
                        ).ToString("0.0");
                // The result is used for its column layout, with display names chosen by the
                // language suffix. The loop below appends one row per ordered item from the passed
                // DataSet, so the grid shows the caller's items rather than stored ones.
                this.b = "SELECT "
                    + "(SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,"
                    + "(SELECT MenuName"
                    + ParamInfo.LANGUAGE_FLAG
                    + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,"
                    + "SPrice,"
                    + "SPrice ZPrice,"
                    + "Counts,"
                    + "(SELECT UnitName"
                    + ParamInfo.LANGUAGE_FLAG
                    + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,"
                    + "SPrice*Counts*CountFlag Price,"
                    + "(SELECT ItemText"
                    + ParamInfo.LANGUAGE_FLAG
                     + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,"
                    + "(SELECT UserName"
                    + ParamInfo.LANGUAGE_FLAG
                    + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,"
                    + "BuyTime InTime,"
                    + "MenuID,"
                    + "ClassID,"
                    + "(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,"
                    + "BuyFlag,"
                    + "CountFlag,"
                    + "CPrice,"
                    + "MPrice,"
                    + "InputID,"
                    + "OrderNo "
                    + "FROM TBConsumList WHERE InputID='-1' ORDER BY OrderNo";
                DataTable dtConsum = SqlHelper.ExecuteTables(CommandType.Text, b);
                // Whole lookup tables are loaded once, so each item's name, unit and purchase-type
                // text can be found in memory instead of by one query per row.
                DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBMenuList ");
                DataTable dtUnit = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBUnit ");
                DataTable dtBuyFlag = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBComboList where ListName='BuyFlag' ");

                DateTime cur = System.DateTime.Now;
                // Each item in the passed TBConsumList becomes one grid row. Missing lookups leave
                // the name, unit or purchase-type text empty rather than failing.
                for (int i = 0; i < ds.Tables["TBConsumList"].Rows.Count; i++)
                {
                    DataRow dr = dtConsum.NewRow();
                    dr["TableID"] = dt.Rows[0]["TableID"].ToString().Trim();
                    // MenuID is compared as quoted text here, while UnitID and the BuyFlag
                    // character below are placed in the filter unquoted, so they must be numeric
                    // for DataTable.Select to parse.
                    DataRow[] drm = dtMenu.Select("MenuID='"
                        + ds.Tables["TBConsumList"].Rows[i]["MenuID"].ToString()
                        + "'");
                    // IsDiscount is only filled when the menu item is found. An unmatched item
                    // keeps an empty IsDiscount and is skipped by the default discount loop.
                    if (drm.Length > 0)
                    {
                        dr["MenuName"] = drm[0]["MenuName" + ParamInfo.LANGUAGE_FLAG].ToString();
                        dr["IsDiscount"] = drm[0]["IsDiscount"].ToString();
                    }
                    else
                    {
                        dr["MenuName"] = "";
                    }
                    dr["SPrice"] = ds.Tables["TBConsumList"].Rows[i]["SPrice"].ToString();
                    dr["ZPrice"]=ds.Tables["TBConsumList"].Rows[i]["SPrice"].ToString();
                    dr["Counts"]=ds.Tables["TBConsumList"].Rows[i]["Counts"].ToString();

                    DataRow[] dru = dtUnit.Select("UnitID="
                        + ds.Tables["TBConsumList"].Rows[i]["UnitID"].ToString());
                    if (dru.Length > 0)
                    {
                        dr["UnitName"] = dru[0]["UnitName" + ParamInfo.LANGUAGE_FLAG].ToString();
                    }
                    else
                    {
                        dr["UnitName"] = "";
                    }

                    // The list price is SPrice × Counts, for example 25 × 3 = 75. The default
                    // discount and CheckDosCoutInfo overwrite this cell later.
                    dr["Price"] = Convert.ToDecimal(ds.Tables["TBConsumList"].Rows[i]["SPrice"].ToString())
                        * Convert.ToDecimal(ds.Tables["TBConsumList"].Rows[i]["Counts"].ToString());

                    // Only the first character of BuyFlag selects the purchase-type text. An empty
                    // BuyFlag makes Substring throw, which aborts Load.
                    DataRow[] drby = dtBuyFlag.Select("ItemValue="
                        + ds.Tables["TBConsumList"].Rows[i]["BuyFlag"].ToString().Substring(0,1)
                        );

                    if (drby.Length > 0)
                    {
                        dr["BuyFlagName"] = drby[0]["ItemText" + ParamInfo.LANGUAGE_FLAG].ToString();
                    }
                    else
                    {
                        dr["BuyFlagName"] = "";
                    }
                    dr["InUser"] = ds.Tables["TBConsumList"].Rows[i]["InUser"].ToString();
                    // Every row gets the same timestamp, taken once before the loop.
                    dr["InTime"] = cur.ToString("yyyy-MM-dd HH:mm:ss");
                    dr["MenuID"] = ds.Tables["TBConsumList"].Rows[i]["MenuID"].ToString();
                    dr["ClassID"] = ds.Tables["TBConsumList"].Rows[i]["ClassID"].ToString();
                    dr["BuyFlag"] = ds.Tables["TBConsumList"].Rows[i]["BuyFlag"].ToString();
                    dr["CPrice"] = ds.Tables["TBConsumList"].Rows[i]["CPrice"].ToString();
                    dr["MPrice"] = ds.Tables["TBConsumList"].Rows[i]["MPrice"].ToString();
                    dr["OrderNo"] = ds.Tables["TBConsumList"].Rows[i]["OrderNo"].ToString();

                    dtConsum.Rows.Add(dr);                    
                }

                this.gvConsum.DataSource = dtConsum;
                // Lists discount types whose UseYn is 0, with names in the current language, for
                // the discount combo.
                b = "SELECT DiscountID,DiscountName"
                    + ParamInfo.LANGUAGE_FLAG
                    + " DiscountName,"
                    + "DiscountFlag,"
                    + "Monday,"
                    + "Tuesday,"
                    + "Wednesday,"
                    + "Thursday,"
                    + "Friday,"
                    + "Saturday,"
                    + "Sunday,"
                    + "StrDate,"
                    + "EndDate,"
                    + "IsDefault "
                    + "FROM TBDiscountType "
                    + "WHERE UseYn=0";
                DataTable dtD = SqlHelper.ExecuteTables(CommandType.Text, b);
                // A synthetic first entry with id "0" means no discount. Both Load and
                // CheckDosCoutInfo treat a selected value of "0" as plain pricing.
                DataRow drN = dtD.NewRow();
                drN["DiscountID"] = "0";
                drN["DiscountName"] = "普通消费";
                drN["IsDefault"] = "0";
                dtD.Rows.InsertAt(drN, 0);
                cmbDisCount.DataSource = dtD;
                cmbDisCount.DisplayMember = "DiscountName";
                cmbDisCount.ValueMember = "DiscountID";
                // The first type flagged IsDefault='1' is preselected. Because strFlag is 1, this
                // selection does not fire the recalculation in cmbDisCount_SelectedIndexChanged.
                DataRow[] drD = dtD.Select("IsDefault='1'");
                if (drD.Length > 0)
                {
                    cmbDisCount.SelectedValue = drD[0]["DiscountID"];
                }
                else
                {
                    cmbDisCount.SelectedValue = 0L;
                }
                // The table id is quoted with single quotes doubled before it goes into the SQL
                // text.
                b = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Trim().Replace("'", "''") + "'";
                DataTable dtDeposit = SqlHelper.ExecuteTables(CommandType.Text, b);
                if (dtDeposit.Rows.Count > 0)
                {
                    // Zero or negative deposits, and tables with no row, both give a deposit of
                    // 0.0.
                    if (Convert.ToDecimal(dtDeposit.Rows[0]["Deposit"].ToString()) > 0)
                    {
                        txtDeposit.Text = Convert.ToDecimal(dtDeposit.Rows[0]["Deposit"].ToString()).ToString("0.0"); 
                    }
                    else
                    {
                        txtDeposit.Text = "0.0";
                    }
                }
                else
                {
                    txtDeposit.Text = "0.0";
                }
                // With no discount selected there are no savings. Otherwise the default discount
                // is applied directly to the grid here instead of going through CheckDosCoutInfo.
                if (cmbDisCount.SelectedValue.ToString() == "0")
                {
                    txtSale.Text = "0.0";
                }
                else
                {

                    #region//设置默认打折类型

                    // When the default is a real discount, member lookup is switched off if
                    // ISPOINT is "0", and coupons if ISCOUPON is "0".
                    if (ParamInfo.ISPOINT == "0") btnFind.Enabled = false;
                    if (ParamInfo.ISCOUPON == "0") chkCoupon.Enabled = false;
                    txtSale.Text = "0.0";
                    drD = dtD.Select("DiscountID=" + cmbDisCount.SelectedValue.ToString());
                    if (drD.Length > 0)
                    {
                        bool inPeriod = true;
                        // DiscountFlag decides validity: 0 means always valid, 1 means valid on
                        // certain weekdays, 2 means valid within a month-day range, and any other
                        // value means never valid.
                        if (drD[0]["DiscountFlag"].ToString() == "0")//无时间限制
                        {
                        }
                        else if (drD[0]["DiscountFlag"].ToString() == "1")//定时判断星期几
                        {
                            // The column name is the DayOfWeek name, such as "Monday", so a "0" in
                            // today's weekday column turns the discount off.
                            if (drD[0]["" + System.DateTime.Now.DayOfWeek + ""].ToString() == "0")
                                inPeriod = false;
                        }
                        else if (drD[0]["DiscountFlag"].ToString() == "2")//定期判断日期
                        {
                            // StrDate and EndDate are MMdd integers. A normal range such as
                            // 0301–0531 is valid only from start to end. A range that crosses the
                            // new year, such as 1201–0228, is invalid only when today is both
                            // before the start and after the end: on 0115, 115 < 1201 holds but
                            // 115 > 228 fails, so the discount stays on.
                            if (Convert.ToInt32(drD[0]["StrDate"].ToString()) <= Convert.ToInt32(drD[0]["EndDate"].ToString())
                                ? ((Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) < Convert.ToInt32(drD[0]["StrDate"].ToString())) || (Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) > Convert.ToInt32(drD[0]["EndDate"].ToString())))
                                : ((Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) < Convert.ToInt32(drD[0]["StrDate"].ToString())) && (Convert.ToInt32(System.DateTime.Now.ToString("MMdd")) > Convert.ToInt32(drD[0]["EndDate"].ToString()))))
                                inPeriod = false;
                        }
                        else
                        {
                            inPeriod = false;
                        }
                        if (inPeriod)
                        {
                            // Per-class discount factors for the chosen type. A class with no row
                            // here keeps its full price.
                            b = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + cmbDisCount.SelectedValue.ToString();
                            DataTable dtR = SqlHelper.ExecuteTables(CommandType.Text, b);
                            txtSale.Text = "0.0";
                            for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                            {
                                // Only items whose menu entry has IsDiscount "1" and whose ClassID
                                // has a factor get discounted.
                                if (this.gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                                {
                                    DataRow[] drr = dtR.Select("ClassID="
                                        + this.gvConsum.Rows[i].Cells["ClassID"].Value.ToString());
                                    if (drr.Length > 0)
                                    {
                                        // For example, SPrice 30, Counts 2 and factor 0.8 give a
                                        // unit price of 24.0 and a line total of 48. The line
                                        // total is formatted to a whole number, and the saving of
                                        // 30 × 2 × 0.2 = 12.0 is added to txtSale.
                                        this.gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(
                                            Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString())
                                            * Convert.ToDecimal(drr[0]["DiscountValue"].ToString())
                                            ).ToString("0.0");//折扣价
                                        this.gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(
                                            Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString())
                                            * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value.ToString())
                                            * Convert.ToDecimal(drr[0]["DiscountValue"].ToString())
                                            ).ToString("0");//消费额
                                        txtSale.Text = Convert.ToDecimal(
                                            Convert.ToDecimal(txtSale.Text)
                                            + (Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString())
                                            * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value.ToString())
                                            * (1 - Convert.ToDecimal(drr[0]["DiscountValue"].ToString())))
                                            ).ToString("0.0");//优惠额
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

                    #endregion
                }

                // Amount due = max(consumption, minimum) + service − savings − deposit. For
                // example, 120 + 12 − 12 − 50 = 70.0. A large deposit can make this negative.
                if (Convert.ToDecimal(this.txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)))
                    this.txtPriceY.Text = Convert.ToDecimal(
                        Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(this.txtService.Text) - Convert.ToDecimal(this.txtSale.Text) - Convert.ToDecimal(this.txtDeposit.Text)
                        ).ToString("0.0");
                else
                    this.txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)
                        + Convert.ToDecimal(this.txtService.Text) - Convert.ToDecimal(this.txtSale.Text) - Convert.ToDecimal(this.txtDeposit.Text)).ToString("0.0");
                //1进位取整Math.Ceiling(Convert.ToDouble("6.2"))
                //2舍位取整Math.Floor(Convert.ToDouble("6.8"))
                //3四舍五入取整Math.Round(Convert.ToDouble("6.8"),0)
                if (ParamInfo.ISROUNDING == "1")
                {
                    // Mode 1 rounds up, so 70.2 becomes 71.0.
                    this.txtPriceY.Text = decimal.Ceiling(
                        Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "2")
                {
                    // Mode 2 drops the fraction, so 70.8 becomes 70.0. Any value other than 1, 2
                    // or 3 leaves the one-decimal amount unrounded.
                    this.txtPriceY.Text = decimal.Floor(
                        Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "3")
                {
                    // Halves round away from zero, so 102.5 becomes 103.0 and 103.5 becomes 104.0.
                    this.txtPriceY.Text = decimal.Round(
                        Convert.ToDecimal(this.txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0");
                }

                // Colours by BuyFlag: "1" or "5" black, "3" blue, everything else red. Row i of
                // dtConsum is styled through grid row i, so this relies on the grid keeping the
                // table's order.
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "1" || dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Black;
                    }
                    else if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    else
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    }
                }
                
                    
                //找零
                ZhaoLing();
                //客显
                if (ParamInfo.KEXIAN != "0")//是否使用客显
                {
                    // Only created when KEXIAN is not "0". KEXIAN supplies the COM port number,
                    // and the line runs at 2400 baud with one stop bit and 8 data bits.
                    // txtPriceF_TextChanged uses this object later under the same KEXIAN check.
                    disliay = new CustomerDisplay(
                        "COM" + ParamInfo.KEXIAN,
                        int.Parse("2400"),
                        StopBits.One.ToString(),
                        8
                        );
                    disliay.DispiayType = CustomerDispiayType.Total;
                    disliay.DisplayData(this.txtPriceY.Text);
                }
                // If an exception happens before this point, strFlag stays 1, so later
                // discount-combo changes are ignored and the cash field never updates the display.
                this.strFlag = 0;
            }
            catch (Exception ex)
            {
                // Catching here keeps the form open with whatever values were filled before the
                // failure.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Puts every amount box at "0.0" and clears member and payment tags, so the arithmetic in
        /// Load, ZhaoLing and CheckDosCoutInfo can parse them. Setting txtPriceF here also fires
        /// its TextChanged handler.
        /// </summary>
        private void FomartControl()
        {
            this.txtPrice.Text = "0.0";
            this.txtDisCount.Text = "";
            // The card-number box can only be typed into when WRITECARDID is "1".
            if (ParamInfo.WRITECARDID == "1")
            {
                this.txtDisCount.Enabled = true; 
            }
            else
            {
                this.txtDisCount.Enabled = false;
            }
            this.btnFind.Tag = "";
            this.txtDisCount.Tag = "";
            this.txtName.Text = "";
            this.txtName.Tag = "";
            this.txtPoint.Text = "0.0";
            this.txtMin.Text = "0.0";
            this.txtService.Text = "0.0";
            this.txtSale.Text = "0.0";
            this.txtDeposit.Text = "0.0";
            this.txtPriceY.Text = "0.0";
            this.txtPriceF.Text = "0.0";
            this.txtPriceL.Text = "0.0";
            this.txtCard.Text = "0.0";
            this.txtCoupon.Text = "0.0";
            this.txtBank.Text = "0.0";
            this.txtBank.Tag = "";
            this.txtGua.Text = "0.0";
            this.txtGua.Tag = "";
            this.chkGua.Tag = "";
            this.txtSy.Text = "0.0";
            this.txtMemo.Text = "";
        }

        /// <summary>
        /// Change = cash + card + coupon + bank + credit + txtSy − amount due. For example, due
        /// 70.0 with cash 100 gives 30.0; a shortfall shows as a negative value.
        /// </summary>
        private void ZhaoLing()
        {
            Decimal PriceF = 0;
            // Non-numeric cash text is treated as 0 through TryParse. The other boxes use
            // Convert.ToDecimal and throw on text that is not a number.
            if (this.txtPriceF.Text.Trim() != "")
                Decimal.TryParse(this.txtPriceF.Text, out PriceF);
            this.txtPriceL.Text = Convert.ToDecimal(
                        PriceF
                        + Convert.ToDecimal(txtCard.Text)
                        + Convert.ToDecimal(txtCoupon.Text)
                        + Convert.ToDecimal(txtBank.Text)
                        + Convert.ToDecimal(txtGua.Text)
                        + Convert.ToDecimal(txtSy.Text)
                        - Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
        }

        /// <summary>
        /// Returns the unpaid remainder, which is due minus the sum of the same six payment boxes;
        /// due 70.0 with cash 50.0 gives "20.0". Unlike ZhaoLing, non-numeric cash text throws
        /// here.
        /// </summary>
        private string Zhifu()
        {
            Decimal PriceF = 0;
            if (this.txtPriceF.Text.Trim() != "")
                PriceF = Convert.ToDecimal(this.txtPriceF.Text);
            return Convert.ToDecimal(
                Convert.ToDecimal(txtPriceY.Text) -
                (PriceF
                        + Convert.ToDecimal(txtCard.Text)
                        + Convert.ToDecimal(txtCoupon.Text)
                        + Convert.ToDecimal(txtBank.Text)
                        + Convert.ToDecimal(txtGua.Text)
                        + Convert.ToDecimal(txtSy.Text)
                )
            ).ToString("0.0");
        }
        /// <summary>
        /// Pressing Enter in the cash field moves focus to the OK button without clicking it.
        /// </summary>
        private void txtPriceF_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13) btnOK.Select();
        }

        /// <summary>
        /// The hover and leave handlers below swap button background images between the "1" and "2"
        /// resources.
        /// </summary>
        private void btnFind_MouseHover(object sender, EventArgs e)
        {
            this.btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind2;
            
        }

        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
             this.btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind1;
        }

        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            this.btnPrint.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnPrint1;
            
        }


        /// <summary>
        /// The print button uses MouseMove instead of MouseHover to show its highlighted image.
        /// </summary>
        private void btnPrint_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnPrint.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnPrint2; 
        }

        private void btnPrice_MouseHover(object sender, EventArgs e)
        {
             this.btnPrice.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnPrice2; 
        }

        private void btnPrice_MouseLeave( object sender, EventArgs e)
        {
             this.btnPrice.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnPrice1; 
        }


        /// <summary>
        /// Whenever btnFind gets focus, focus is sent back to the cash field with its text
        /// selected, so tabbing never rests on btnFind.
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            this.txtPriceF.Focus();
            this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
        }

        /// <summary>
        /// Recomputes change on every edit. The customer display is updated only after Load has
        /// finished, when strFlag is 0.
        /// </summary>
        private void txtPriceF_TextChanged(object sender, EventArgs e)
        {
            ZhaoLing();
            ///客显示 
            if (ParamInfo.KEXIAN != "0" && this.strFlag == 0)
            {
                // The display switches to received-amount mode and shows the raw cash text.
                disliay.DispiayType = CustomerDispiayType.Recive;
                disliay.DisplayData(this.txtPriceF.Text);
            } 
        }

      
        /// <summary>
        /// Hides all payment panels and unchecks each payment option whose amount is exactly the
        /// text "0.0". Here only the card's tag is cleared; gvConsum_MouseClick also clears the
        /// bank and credit tags.
        /// </summary>
        private void groupBox_Click(object sender, EventArgs e)
        {
            pnlCC.Visible = false;
            if (this.txtCard.Text == "0.0")
            {
                this.chkCard.Checked = false;
                this.txtCard.Tag = "";
            }
            pnlDJJ.Visible = false;
            if (this.txtCoupon.Text == "0.0")
            {
                this.chkCoupon.Checked = false;
            }
            pnlYH.Visible = false;
            if (this.txtBank.Text == "0.0")
            {
                this.chkBank.Checked = false;
            }
            pnlGZ.Visible = false;
            if (this.txtGua.Text == "0.0")
            {
                this.chkGua.Checked = false;
            }
            pnlDJ.Visible = false;
            pnlSY.Visible = false; 
        }

        /// <summary>
        /// Same panel reset as groupBox_Click, triggered from the grid, but it also clears
        /// txtBank.Tag and txtGua.Tag when their amounts are "0.0".
        /// </summary>
        private void gvConsum_MouseClick(object sender, MouseEventArgs e)
        {
            pnlCC.Visible = false;
            if (this.txtCard.Text == "0.0")
            {
                this.chkCard.Checked = false;
                this.txtCard.Tag = "";
            }
            pnlDJJ.Visible = false;
            if (this.txtCoupon.Text == "0.0")
            {
                this.chkCoupon.Checked = false;
            }
            pnlYH.Visible = false;
            if (this.txtBank.Text == "0.0")
            { 
                this.chkBank.Checked = false;
                this.txtBank.Tag = "";
            }
            pnlGZ.Visible = false;
            if (this.txtGua.Text == "0.0")
            {
                this.chkGua.Checked = false;
                this.txtGua.Tag = "";
            }
            pnlSY.Visible = false;
            pnlDJ.Visible = false; 
        }

        /// <summary>
        /// 0x0312 is the Windows WM_HOTKEY message; its WParam carries the id given at
        /// registration.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            int WM_HOTKEY = 0x0312;

            //如果m.Msg的值为0x0312那么表示用户按下了热键

            if (m.Msg == WM_HOTKEY)
            {
                // The cases match the ids registered in CheckOutB_Activated: 200 focuses cash, 500
                // prints the ticket, and 800 only focuses the OK button.
                switch (m.WParam.ToInt32())
                {
                    case 200://F2
                        {
                            this.txtPriceF.Focus();
                            this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
                            break;
                        }
                    case 500://F5
                        {
                            PrintTag();
                            break;
                        }
                    case 800://F8
                        {
                            btnOK.Select();
                            break;
                        }
                }
            }

            // Every message, hotkey or not, still goes to the base handler.
            base.WndProc(ref m);

        }

        /// <summary>
        /// Recalculates the bill when the user picks another discount type. The first check makes
        /// it do nothing during Load.
        /// </summary>
        private void cmbDisCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.strFlag == 1) return;
                if (ParamInfo.ISPOINT == "0")
                {
                    // When ISPOINT is "0", a real discount and a member card cannot both apply.
                    // Picking a discount clears the member fields and disables lookup, and picking
                    // the "0" entry enables it again.
                    if (cmbDisCount.SelectedValue.ToString() != "0")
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
                CheckDosCoutInfo();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        
       

        /// <summary>
        /// Looks up a member card by the typed number and stores the member's flags in control tags
        /// for CheckDosCoutInfo, then recalculates.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {

               
                // An empty card box removes any member: it clears name, points and tags,
                // re-enables the discount combo and coupons, and recalculates.
                if (this.txtDisCount.Text.Trim() == "")
                {

                    
                    this.btnFind.Tag = "";
                    this.txtDisCount.Tag = "";
                    this.txtName.Text = "";
                    this.txtPoint.Text = "0.0";
                    this.txtPoint.Tag = "";

                    cmbDisCount.Enabled = true;
                    chkCoupon.Enabled = true;
                    CheckDosCoutInfo();
                    return;
                }
                // When ISPOINT is "0", the combo is forced to the "0" entry and locked, so the
                // card's discount replaces any combo discount.
                if (ParamInfo.ISPOINT == "0")//以折扣为主
                {
                    cmbDisCount.SelectedValue = 0L;
                    cmbDisCount.Enabled = false;
                }
                else//以积分为主
                {
                    cmbDisCount.Enabled = true;
                }

                // The card number is quote-escaped, and members whose States is 'D' are excluded.
                // The name is joined with the member type in parentheses using the ||
                // concatenation operator.
                b = "SELECT MenberID,MenberName" + ParamInfo.LANGUAGE_FLAG + "||'('||(SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " MenberTypeName FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID)||')' MenberName "
                     + ",Point,(SELECT IsPoint FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsPoint,(SELECT IsDiscount FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDiscount,(SELECT IsDeposit FROM TBMenberType WHERE MenberTypeID=TBMenberInfo.MenberTypeID) IsDeposit FROM TBMenberInfo WHERE CardID='" + this.txtDisCount.Text.Replace("'", "''") + "' AND States<>'D'";
                DataTable dtc = SqlHelper.ExecuteTables(CommandType.Text, b);
                if (dtc.Rows.Count == 0)
                {

                    ShowMessge(1, "会员卡号不正确！");                   
                    return;
                }
                // Cards whose type has neither the point flag nor the discount flag are rejected
                // with a message, and nothing else changes.
                if (Convert.ToDecimal(dtc.Rows[0]["IsPoint"].ToString()) == 0 && Convert.ToDecimal(dtc.Rows[0]["IsDiscount"].ToString()) == 0)
                {
                    ShowMessge(1, "只有积分卡或打折卡才能使用！");
                    return;
                }
                // A stored-value card payment stays only if the member type allows deposits and
                // the payment belongs to this same member; otherwise the card payment is reset to
                // 0.0.
                if (dtc.Rows[0]["IsDeposit"].ToString().Trim() == "1")
                {
                    if (this.txtCard.Tag != null && this.txtCard.Tag.ToString() != dtc.Rows[0]["MenberID"].ToString())
                    {
                        chkCard.Checked = false;
                        this.txtCard.Text = "0.0";
                        this.txtCard.Tag = "";
                    }
                }
                else 
                {
                    chkCard.Checked = false;
                    this.txtCard.Text = "0.0";
                    this.txtCard.Tag = "";
                }
                // btnFind.Tag keeps the card number after the text box is cleared. txtDisCount.Tag
                // holds the type's IsDiscount value, which CheckDosCoutInfo passes to
                // GetDiscoutInfo.
                this.btnFind.Tag = this.txtDisCount.Text;
                this.txtDisCount.Tag = dtc.Rows[0]["IsDiscount"].ToString();
                this.txtDisCount.Text = "";
                this.txtName.Text = dtc.Rows[0]["MenberName"].ToString();
                this.txtName.Tag = dtc.Rows[0]["MenberID"].ToString();
                this.txtPoint.Text = dtc.Rows[0]["Point"].ToString();
                this.txtPoint.Tag = dtc.Rows[0]["IsPoint"].ToString();
                 
                
                CheckDosCoutInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Recomputes the bill from list prices. It resets savings and every grid row, applies
        /// either the combo discount or the member card's value through GetDiscoutInfo, then
        /// rebuilds the amount due and the change.
        /// </summary>
        private void CheckDosCoutInfo()
        {
            try
            {
                this.txtPriceF.Focus();
                this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
                chkCoupon.Enabled = true;
                this.txtSale.Text = "0.0";

                // Each row goes back to the undiscounted unit price and a whole-number line total,
                // so discounts are never stacked across recalculations.
                for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                {
                    this.gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(
                        Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString())
                        ).ToString("0.0");//折扣价
                    this.gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(
                        Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString())
                        * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value.ToString())
                        ).ToString("0");//消费额
                }
                //加载选中的类型
                if (cmbDisCount.SelectedValue.ToString() != "0")
                {
                    
                    // A non-zero combo choice wins over any member card; the card's tag is used
                    // only when the combo is on "0".
                    GetDiscoutInfo(cmbDisCount.SelectedValue.ToString());
                    //不允许代金券
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        txtCoupon.Text = "0.0";
                        chkCoupon.Checked = false;
                        chkCoupon.Enabled = false;
                    }
                }
                //加载卡的类型
                else if (txtDisCount.Tag.ToString().Trim() != "")
                {
                    // txtDisCount.Tag is set to "" by FomartControl and btnFind_Click, so it is
                    // non-null here and empty means no member.
                    GetDiscoutInfo(txtDisCount.Tag.ToString().Trim());
                    //不允许代金券
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        txtCoupon.Text = "0.0";
                        chkCoupon.Checked = false;
                        chkCoupon.Enabled = false;
                    }
                }
                // An empty cash box is reset to "0.0", so the change calculation and the next
                // focus selection see a number.
                if (this.txtPriceF.Text.Trim() == "") this.txtPriceF.Text = "0.0";
                // Same formula as in Load: max(consumption, minimum) + service − savings −
                // deposit, with the savings now coming from GetDiscoutInfo.
                if (Convert.ToDecimal(this.txtPrice.Text) > Convert.ToDecimal(this.txtMin.Text))
                    this.txtPriceY.Text = Convert.ToDecimal(
                        Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(this.txtService.Text) - Convert.ToDecimal(this.txtSale.Text) - Convert.ToDecimal(this.txtDeposit.Text)                        
                        ).ToString("0.0");
                else
                    this.txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text) + Convert.ToDecimal(this.txtService.Text)
                        - Convert.ToDecimal(this.txtSale.Text) - Convert.ToDecimal(this.txtDeposit.Text)).ToString("0.0");

                //1进位取整Math.Ceiling(Convert.ToDouble("6.2"))
                //2舍位取整Math.Floor(Convert.ToDouble("6.8"))
                //3四舍五入取整Math.Round(Convert.ToDouble("6.8"),0)
                if (ParamInfo.ISROUNDING == "1")
                {
                    // The same three rounding modes as Load; mode 3 again rounds halves away from
                    // zero.
                    this.txtPriceY.Text = decimal.Ceiling(
                        Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "2")
                {
                    this.txtPriceY.Text = decimal.Floor(
                        Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "3")
                {
                    this.txtPriceY.Text = decimal.Round(
                        Convert.ToDecimal(this.txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0");
                }
                //找零
                ZhaoLing();


                // Focus returns to the cash field with its text selected, ready for the next
                // amount.
                this.txtPriceF.Focus();
                this.txtPriceF.Select(0, this.txtPriceF.Text.Length);

                


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
         
              
       
    }
}
