/*
 * Builds a checkout screen from a caller-supplied DataSet. The screen shows the table's charges,
 * service fee, discount, deposit and the amount due, and works out change as cash is typed in.
 * Load copies the check-in row and the ordered items into a grid. It picks the default discount
 * scheme, applies its per-class rates, subtracts the deposit, rounds the total as configured and
 * sends it to an optional customer display. strFlag is 1 while Load runs, which keeps text-change
 * events from writing to the display before it exists. ZhaoLing and Zhifu both read the same
 * payment labels, so those labels must always hold numeric text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;
using System.ComponentModel;
using System.Data;

using Microsoft.Reporting.WinForms;

using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Properties;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutBT : BaseForm
    {
        #region 变量和成员
        /// <summary>
        /// Supplied by the caller and must hold a "tbCheckIn" table with at least one row and a
        /// "TBConsumList" table. Load reads only row 0 of tbCheckIn.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// The input box that currently carries the light-yellow highlight. Activated sets it
        /// first, and btnFind_Enter needs it to be set so it can clear the old highlight.
        /// </summary>
        private TextBox txt;

        private string FullCACText;

        private string buyType = "";
        /// <summary>
        /// Set to 1 for the whole of Load and back to 0 at its end. While it is 1,
        /// txtPriceF_TextChanged does not send anything to the customer display.
        /// </summary>
        private int strFlag = 0;
        /// <summary>
        /// Discount-scheme list bound to the TBDiscountType rows, with an added scheme 0 at the
        /// top.
        /// </summary>
        private ComboItems cmbFangan;
        /// <summary>
        /// Customer display on a serial port. It is created only when ParamInfo.KEXIAN is not "0",
        /// so it stays null otherwise.
        /// </summary>
        private CustomerDisplay disliay;

        private Point mouseDownPoint = Point.Empty;
        private Rectangle rect = Rectangle.Empty;
        private bool isDrag = false;
        private int strGZ = 0;

        private IContainer components = null;
        #endregion

        #region 控件
        private GroupBox groupBox1;
        private Label txtInputID;
        private Label lbInputID;
        private Label txtPrice;
        private Label lbPrice;
        private Label txtTable;
        private Label lbTable;
        private Label txtPoint;
        private Label lbPoint;
        private Label txtName;
        private Label lbName;
        private TextBox txtDisCount;
        private Label lbCard;
        private Label lbDisCount;
        private GroupBox groupBox3;
        private Label lbPriceF;
        private Label txtPriceY;
        private Label lbPriceY;
        private Label txtSale;
        private Label lbSale;
        private Label txtService;
        private Label lbService;
        private Label txtMin;
        private Label lbMin;
        private Label txtPriceL;
        private Label lbPriceL;
        private NumTextBox txtPriceF;
        private GroupBox groupBox4;
        private CheckBox chkCard;
        private Label txtCard;
        private Label label25;
        private CheckBox chkSY;
        private CheckBox chkBank;
        private CheckBox chkCoupon;
        private CheckBox chkGua;
        private DataGridView gvConsum;
        private TextBox txtMemo;
        private ImageButton btnOK;
        private Label lbMemo;
        private Label label37;
        private Label txtSy;
        private Label label31;
        private Label txtGua;
        private Label label29;
        private Label txtBank;
        private Label label27;
        private Label txtCoupon;
        private Label txtDeposit;
        private Label lbDeposit;
        private Button btnPrice;
        private Panel pnlCC;
        private Button btnCC;
        private Label lbCardNum;
        private TextBox txtPWCC;
        private Label lbPW;
        private TextBox txtCardCC;
        private Label lbNameCC;
        private Label txtTypeCC;
        private Label lbTypeCC;
        private Label txtNameCC;
        private Label lbZFCC;
        private Label label3;
        private Label txtYSCC;
        private Label lbYSCC;
        private Label lbMsgCC;
        private ImageButton btnOKCC;
        private NumTextBox txtZFCC;
        private ImageButton btnBack;
        private Panel pnlDJJ;
        private ImageButton btnOKDJJ;
        private Label lbMsgDJJ;
        private NumTextBox txtZFDJJ;
        private Label lbZFDJJ;
        private Label txtYSDJJ;
        private Label lbYSDJJ;
        private Panel pnlYH;
        private TextBox txtNunYH;
        private Label lbNumYH;
        private ImageButton btnOKYH;
        private Label lbMsgYH;
        private NumTextBox txtZFYH;
        private Label lbZFYH;
        private Label txtYSYH;
        private Label lbYSYH;
        private Panel pnlGZ;
        private ImageButton btnOKGZ;
        private Label lbMsgGZ;
        private NumTextBox txtZFGZ;
        private Label lbZFGZ;
        private Label label4;
        private Label txtYSGZ;
        private Label lbYSGZ;
        private Label txtMoneyGZ;
        private Label lbMoneyGZ;
        private Label txtMaxGZ;
        private Label lbMaxGZ;
        private Label txtTelGZ;
        private Label lbTelGZ;
        private Label txtNameGZ;
        private Label lbNameGZ;
        private Label lbCompanyGZ;
        private TextBox txtCompanyGZ;
        private ListBox listGZ;
        private ImageButton btnMian;
        private Panel pnlSY;
        private ImageButton btnOKSY;
        private NumTextBox txtPriceSY;
        private Label lbPriceSY;
        private DataGridViewTextBoxColumn TableID;
        private DataGridViewTextBoxColumn MenuName;
        private DataGridViewTextBoxColumn SPrice;
        private DataGridViewTextBoxColumn ZPrice;
        private DataGridViewTextBoxColumn Counts;
        private DataGridViewTextBoxColumn UnitName;
        private DataGridViewTextBoxColumn Price;
        private DataGridViewTextBoxColumn BuyFlagName;
        private DataGridViewTextBoxColumn InUser;
        private DataGridViewTextBoxColumn InTime;
        private DataGridViewTextBoxColumn MenuID;
        private DataGridViewTextBoxColumn ClassID;
        private DataGridViewTextBoxColumn IsDiscount;
        private DataGridViewTextBoxColumn BuyFlag;
        private DataGridViewTextBoxColumn CountFlag;
        private DataGridViewTextBoxColumn CPrice;
        private DataGridViewTextBoxColumn MPrice;
        private DataGridViewTextBoxColumn InputID;
        private DataGridViewTextBoxColumn OrderNo;
        private Panel pnlDJ;
        private ImageButton btnOKDJ;
        private NumTextBox txtJEDJ;
        private Label lbJEDJ;
        private TextBox txtMemoDJ;
        private Label lbMemoDJ;
        private Label txtYSDJ;
        private Label lbYSDJ;
        private NumTextBox txtInvoice;
        private Label lbInvoice;
        private Label lbGuestCount;
        private ImageButton btnPrint;
        private ImageButton btnClose;
        private Panel panel1;
        private Button btn5;
        private Button btn1;
        private Button button23;
        private Button btn4;
        private Button button24;
        private Button btn7;
        private Button button25;
        private Button btn2;
        private Button button26;
        private Button btn8;
        private Button button27;
        private Button btn3;
        private Button button28;
        private Button btn6;
        private Button button29;
        private Button btn9;
        private Button button30;
        private Button btn0;
        private Button button11;
        private Button button10;
        private Button button12;
        private Button button9;
        private Button button13;
        private Button button8;
        private Button button14;
        private Button button7;
        private Button button15;
        private Button button6;
        private Button button16;
        private Button button5;
        private Button button17;
        private Button button4;
        private Button button18;
        private Button button3;
        private Button button19;
        private Button button2;
        private Button button20;
        private Button button1;
        private Panel pnlInk;
        private PictureBox ink_here;
        private Panel panel3;
        private Button btnWrite;
        private Button btnQing;
        private Button btnDel;
        private Button inkClose;
        private Panel panel2;
        private Label lbUser;
        private Label lbUserJian;
        private ImageButton btnFind;
        private Label txtGuestCount;
        private RadioButton rdoJF;
        private RadioButton rdoCC;
        private Label txtPointCC;
        private Label txtMoneyCC;
        #endregion

        #region 构造函数
        /// <summary>
        /// ds_ must already contain the tables Load reads. Nothing is queried until the form loads.
        /// </summary>
        public CheckOutBT(DataSet ds_,string buyType_)
        {
            this.InitializeComponent();

            this.ds = ds_;
            this.buyType = buyType_;
        }
        #endregion

        #region Event
        /// <summary>
        /// Runs on every activation. It returns focus to the cash box, selects its text so typing
        /// replaces it, and marks it as the highlighted box.
        /// </summary>
        private void CheckOutBT_Activated(object sender, EventArgs e)
        {
            this.txtPriceF.Focus();
            this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
            this.txt = this.txtPriceF;
            this.txt.BackColor = Color.LightYellow;
        }

        private void CheckOutBT_Load(object sender, EventArgs e)
        {
            try
            {
                // Raised before any field is set, so the TextChanged events fired by FomartControl
                // and later steps skip the display, which is still null at that point.
                this.strFlag = 1;
                this.FomartControl();

                DataTable dtCheckIn = ds.Tables["tbCheckIn"];
                this.txtTable.Text = dtCheckIn.Rows[0]["TableID"].ToString().Trim();
                this.txtPrice.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["ConsumPrice"].ToString()).ToString("0.0");
                this.txtGuestCount.Text = dtCheckIn.Rows[0]["GuestCount"].ToString().Trim();
                this.txtMin.Text = Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                // The service fee is taken on whichever is larger, the actual spend or the minimum
                // spend. For example, ConsumPrice 80, BaseConsume 100 and Service 0.1 give a fee
                // of 10.0.
                if (Convert.ToDecimal(dtCheckIn.Rows[0]["ConsumPrice"].ToString()) > Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()))
                {
                    this.txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["ConsumPrice"].ToString())*Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                }
                else
                {
                    this.txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dtCheckIn.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(dtCheckIn.Rows[0]["Service"].ToString())).ToString("0.0");
                }
                // Provides a table with the grid's column set, using an InputID of '-1'. The loop
                // below then appends one row per ordered item. ParamInfo.LANGUAGE_FLAG is added to
                // name columns to pick the language variant.
                this.SQL = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice, Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime,MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='-1' ORDER BY OrderNo";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                // Menu, unit and buy-flag lookup tables are loaded once, and each item is matched
                // in memory with DataTable.Select rather than with a query per row.
                DataTable dt2 = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBMenuList");
                DataTable dt3 = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBUnit");
                DataTable dt4 = SqlHelper.ExecuteTables(CommandType.Text, "select * from TBComboList where ListName='BuyFlag'");
                // Taken once, so every appended row gets the same InTime.
                DateTime dtDate = System.DateTime.Now;
                for (int i = 0; i <ds.Tables["TBConsumList"].Rows.Count; i++)
                {
                    DataRow drNew = dt.NewRow();
                    drNew["TableID"] = dtCheckIn.Rows[0]["TableID"].ToString().Trim();

                    // If no menu row matches, MenuName is left blank and IsDiscount is never set.
                    // That item then never gets a discount in the rate loop below.
                    DataRow[] dr2 = dt2.Select("MenuID='" + ds.Tables["TBConsumList"].Rows[i]["MenuID"].ToString() + "'");
                    if (dr2.Length > 0)
                    {
                        drNew["MenuName"] = dr2[0]["MenuName" + ParamInfo.LANGUAGE_FLAG].ToString();
                        drNew["IsDiscount"] = dr2[0]["IsDiscount"].ToString();
                    }
                    else
                    {
                        drNew["MenuName"] = "";
                    }
                    drNew["SPrice"] = ds.Tables["TBConsumList"].Rows[i]["SPrice"].ToString();
                    drNew["ZPrice"] = ds.Tables["TBConsumList"].Rows[i]["SPrice"].ToString();
                    drNew["Counts"] = ds.Tables["TBConsumList"].Rows[i]["Counts"].ToString();
                    // UnitID goes into the filter without quotes, so it must be numeric text.
                    DataRow[] dr3 = dt3.Select("UnitID=" + ds.Tables["TBConsumList"].Rows[i]["UnitID"].ToString());
                    if (dr3.Length > 0)
                    {
                        drNew["UnitName"] = dr3[0]["UnitName" + ParamInfo.LANGUAGE_FLAG].ToString();
                    }
                    else
                    {
                        drNew["UnitName"] = "";
                    }
                    // Line amount is SPrice times Counts. For example, 25 × 2 gives 50.
                    drNew["Price"] = Convert.ToDecimal(ds.Tables["TBConsumList"].Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(ds.Tables["TBConsumList"].Rows[i]["Counts"].ToString());
                    // Only the first character of BuyFlag picks the flag name. An empty BuyFlag
                    // makes Substring throw, and Load then ends in the catch block.
                    DataRow[] dr4 = dt4.Select("ItemValue=" + ds.Tables["TBConsumList"].Rows[i]["BuyFlag"].ToString().Substring(0, 1));
                    if (dr4.Length > 0)
                    {
                        drNew["BuyFlagName"] = dr4[0]["ItemText"+ParamInfo.LANGUAGE_FLAG].ToString();
                    }
                    else
                    {
                        drNew["BuyFlagName"] = "";
                    }
                    drNew["InUser"] = ds.Tables["TBConsumList"].Rows[i]["InUser"].ToString();
                    drNew["InTime"] = dtDate.ToString("yyyy-MM-dd HH:mm:ss");
                    drNew["MenuID"] = ds.Tables["TBConsumList"].Rows[i]["MenuID"].ToString();
                    drNew["ClassID"] = ds.Tables["TBConsumList"].Rows[i]["ClassID"].ToString();
                    drNew["BuyFlag"] = ds.Tables["TBConsumList"].Rows[i]["BuyFlag"].ToString();
                    drNew["CPrice"] = ds.Tables["TBConsumList"].Rows[i]["CPrice"].ToString();
                    drNew["MPrice"] = ds.Tables["TBConsumList"].Rows[i]["MPrice"].ToString();
                    drNew["OrderNo"] = ds.Tables["TBConsumList"].Rows[i]["OrderNo"].ToString();
                    dt.Rows.Add(drNew);
                }
                // Grid rows follow dt's row order. The colouring loop further down relies on that
                // when it indexes both by the same i.
                this.gvConsum.DataSource = dt;
                this.SQL = "SELECT DiscountID,DiscountName"+ParamInfo.LANGUAGE_FLAG+" DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0";
                DataTable dt5 = SqlHelper.ExecuteTables(CommandType.Text, SQL);

                // Adds the "plain consumption" scheme with ID 0 at position 0. Its IsDefault is
                // "0", so the default search never selects it.
                DataRow dr5=dt5.NewRow();
                dr5["DiscountID"]="0";
                dr5["DiscountName"]="普通消费";
                dr5["IsDefault"]="0";
                dt5.Rows.InsertAt(dr5,0);

                this.cmbFangan = new ComboItems();
                this.cmbFangan.StartPosition = FormStartPosition.Manual;
                this.cmbFangan.DataSource = dt5;
                this.cmbFangan.DisplayMember = "DiscountName";
                this.cmbFangan.ValueMember = "DiscountID";

                // The first scheme flagged IsDefault='1' wins. If none is flagged, the screen
                // falls back to scheme 0 with no discount.
                DataRow[] drDefault = dt5.Select("IsDefault='1'");
                if (drDefault.Length > 0)
                {
                    this.lbUser.Text = drDefault[0]["DiscountName"].ToString();
                    this.lbUser.Tag = drDefault[0]["DiscountID"].ToString();
                }
                else
                {
                    this.lbUser.Text = "普通消费";
                    this.lbUser.Tag = "0";
                }

                // Single quotes are doubled so the table ID stays a valid SQL string literal.
                this.SQL = "SELECT Deposit FROM TBTableList WHERE TableID='" + this.txtTable.Text.Trim().Replace("'", "''") + "'";
                DataTable dtDeposit = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                if (dtDeposit.Rows.Count > 0)
                {
                    if (Convert.ToDecimal(dtDeposit.Rows[0]["Deposit"].ToString()) > 0)
                    {
                        this.txtDeposit.Text = Convert.ToDecimal(dtDeposit.Rows[0]["Deposit"].ToString()).ToString("0.0");
                    }
                    else
                    {
                        this.txtDeposit.Text = "0.0";
                    }
                }
                else
                {
                    this.txtDeposit.Text = "0.0";
                }

                // Scheme 0 means no discount at all. The point and coupon switches below are
                // applied only when a real scheme is in effect.
                if (this.lbUser.Tag.ToString()=="0")
                {
                    this.txtSale.Text = "0.0";
                }
                else
                {
                    // With a non-zero scheme active, points lookup is disabled when ISPOINT is
                    // "0", and coupons are disabled when ISCOUPON is "0".
                    if (ParamInfo.ISPOINT == "0")
                    {
                        this.btnFind.Enabled = false;
                    }
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        this.chkCoupon.Enabled = false;
                    }
                    this.txtSale.Text = "0.0";

                    drDefault = dt5.Select("DiscountID=" + this.lbUser.Tag.ToString());
                    if (drDefault.Length > 0)
                    {
                        bool isInRange = true;
                        // DiscountFlag selects how validity is checked. "0" is valid every day,
                        // "1" uses per-weekday columns, "2" uses a date range, and any other value
                        // means the scheme is not valid.
                        if (drDefault[0]["DiscountFlag"].ToString() == "0")
                        {
                            
                        }
                        else if (drDefault[0]["DiscountFlag"].ToString() == "1")
                        {
                            // DayOfWeek.ToString() gives the English day name, such as "Monday",
                            // which matches a column of TBDiscountType. A "0" in that column
                            // excludes today.
                            if (drDefault[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0")
                            {
                                this.txtSale.Text = "0.0";
                                isInRange = false;
                            }
                        }
                        else if (drDefault[0]["DiscountFlag"].ToString() == "2")
                        {
                            // Date-range schemes compare month-and-day as a four-digit number, so
                            // StrDate and EndDate must be stored as MMdd. A range that wraps the
                            // year end, such as 1220 to 0105, takes days from 1220 or up to 105.
                            if (Convert.ToInt32(drDefault[0]["StrDate"].ToString()) <= Convert.ToInt32(drDefault[0]["EndDate"].ToString())
                                ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(drDefault[0]["StrDate"].ToString()) || Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(drDefault[0]["EndDate"].ToString()))
                                : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(drDefault[0]["StrDate"].ToString()) && Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(drDefault[0]["EndDate"].ToString())))
                            {
                                this.txtSale.Text = "0.0";
                                isInRange = false;
                            }
                        }
                        else
                        {
                            this.txtSale.Text = "0.0";
                            isInRange = false;
                        }

                        if (isInRange)
                        {
                            // The per-class rates for the scheme are loaded only once the scheme
                            // is known to be valid today. TBDiscountRange holds one DiscountValue
                            // multiplier per ClassID.
                            this.SQL = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + this.lbUser.Tag.ToString();
                            DataTable dtRange = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                            this.txtSale.Text = "0.0";
                            for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                            {
                                // Only items whose menu entry has IsDiscount "1" and whose class
                                // has a rate are discounted. All other rows keep their full price.
                                if (this.gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                                {
                                    DataRow[] drRange = dtRange.Select("ClassID=" + this.gvConsum.Rows[i].Cells["ClassID"].Value.ToString());
                                    if (drRange.Length > 0)
                                    {
                                        // For example, SPrice 20, Counts 3 and DiscountValue 0.8
                                        // give ZPrice 16.0 and Price 48, shown as a whole number.
                                        // txtSale then grows by 20 × 3 × 0.2 = 12.0.
                                        this.gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(drRange[0]["DiscountValue"].ToString())).ToString("0.0");
                                        this.gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(drRange[0]["DiscountValue"].ToString())).ToString("0");
                                        this.txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtSale.Text) + Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * (1 - Convert.ToDecimal(drRange[0]["DiscountValue"].ToString()))).ToString("0.0");
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        this.txtSale.Text = "0.0";
                    }
                }

                // The amount due starts from the larger of spend and minimum spend, adds the
                // service fee, and subtracts the discount and deposit. For example, 120 + 12.0 −
                // 12.0 − 50.0 = 70.0.
                if (Convert.ToDecimal(this.txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)))
                {
                    this.txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtPrice.Text) + Convert.ToDecimal(this.txtService.Text) - Convert.ToDecimal(this.txtSale.Text) - Convert.ToDecimal(this.txtDeposit.Text)).ToString("0.0");
                }
                else
                {
                    this.txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text) + Convert.ToDecimal(this.txtService.Text) - Convert.ToDecimal(this.txtSale.Text) - Convert.ToDecimal(this.txtDeposit.Text)).ToString("0.0");
                }
                
                //进位
                if (ParamInfo.ISROUNDING == "1")
                {
                    // Rounding works on whole currency units only, and the result is still shown
                    // with one decimal. For example, 90.3 becomes 91.0 with ceiling, 90.0 with
                    // floor, and 90.0 with Math.Round. Math.Round rounds halves away from zero here, so
                    // 90.5 becomes 91.0 and 91.5 becomes 92.0.
                    this.txtPriceY.Text = Math.Ceiling(Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "2")
                {
                    //舍去
                    this.txtPriceY.Text = Math.Floor(Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "3")
                {
                    //四舍五入
                    this.txtPriceY.Text = Math.Round(Convert.ToDecimal(this.txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0");
                }

                // Row colour follows BuyFlag. "1" and "5" are black, "3" is blue, and every other
                // flag is red.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["BuyFlag"].ToString().Trim() == "1" || dt.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                    {
                        this.gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Black;
                    }
                    else if (dt.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                    {
                        this.gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    else
                    {
                        this.gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    }
                }

                // Cash is still "0.0" here, so the first change shown is minus the amount due. For
                // example, −70.0 when 70.0 is due and no other payment is entered.
                ZhaoLing();

                //客显
                if (ParamInfo.KEXIAN != "0")
                {
                    // Opens the display on COM plus the configured port number, at 2400 baud with
                    // 8 data bits and one stop bit, and shows the rounded total.
                    this.disliay = new CustomerDisplay("COM" + ParamInfo.KEXIAN, int.Parse("2400"), StopBits.One.ToString(), 8);
                    this.disliay.DispiayType = CustomerDispiayType.Total;
                    this.disliay.DisplayData(this.txtPriceY.Text);
                }

                // Reached only if every step above succeeded. After an exception strFlag stays 1,
                // so later cash edits never reach the display.
                this.strFlag = 0;
            }
            catch (Exception ex)
            {
                // Any failure while loading is only reported. Fields filled before the failure
                // keep their values and the form stays open.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region Form.Panel

        //初始化表格控件
        private void FomartControl()
        {
            // Resets every amount label to "0.0", because ZhaoLing and Zhifu pass these texts to
            // Convert.ToDecimal and would throw on blank text. Tags used by the payment panels are
            // cleared too.
            this.txtPrice.Text = "0.0";
            this.txtDisCount.Text = "";
            // The card-number box can be typed into only when ParamInfo.WRITECARDID is "1".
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
        //找零
        private void ZhaoLing()
        {
            // Change equals cash plus card, coupon, bank, guarantee and the txtSy amount, minus
            // the amount due. For example, 100 cash against 70.0 due gives 30.0, and a negative
            // result is the amount still owed.
            decimal txtF = 0;
            if (this.txtPriceF.Text.Trim() != "")
            {
                // Cash that is not a number, such as a lone "-", counts as 0 because TryParse
                // fails, so typing never throws here.
                decimal.TryParse(this.txtPriceF.Text, out txtF);
            }
            this.txtPriceL.Text = Convert.ToDecimal(txtF + Convert.ToDecimal(this.txtCard.Text) + Convert.ToDecimal(this.txtCoupon.Text) + Convert.ToDecimal(this.txtBank.Text) + Convert.ToDecimal(this.txtGua.Text) + Convert.ToDecimal(this.txtSy.Text) - Convert.ToDecimal(this.txtPriceY.Text)).ToString("0.0");
        }
        //欠款
        private string Zhifu()
        {
            // Returns the outstanding amount, which is the negation of ZhaoLing's result. For
            // example, 70.0 due and 50 cash give "20.0". Unlike ZhaoLing, non-numeric cash text
            // makes Convert.ToDecimal throw.
            decimal txtF = 0;
            if (this.txtPriceF.Text.Trim() != "")
            {
                txtF = Convert.ToDecimal(this.txtPriceF.Text);
            }
            return Convert.ToDecimal(Convert.ToDecimal(this.txtPriceY.Text) - (txtF + Convert.ToDecimal(this.txtCard.Text) + Convert.ToDecimal(this.txtCoupon.Text) + Convert.ToDecimal(this.txtBank.Text) + Convert.ToDecimal(this.txtGua.Text) + Convert.ToDecimal(this.txtSy.Text))).ToString("0.0");
        }

        private void txtPriceF_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the cash box moves focus to the OK button and does not insert a carriage
            // return.
            if (e.KeyChar == '\r')
            {
                btnOK.Select();
            }
        }


        private void btnFind_MouseHover(object sender, EventArgs e)
        {
            this.btnFind.BackgroundImage = Resources.btnFind2;
        }

        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            this.btnFind.BackgroundImage = Resources.btnFind1;
        }

        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            this.btnPrint.BackgroundImage = Resources.btnPrint1;
        }

        /// <summary>
        /// Unlike the other buttons, this one swaps its image on every mouse move, not only on
        /// hover.
        /// </summary>
        private void btnPrint_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnPrint.BackgroundImage = Resources.btnPrint2;
        }

        private void btnPrice_MouseHover(object sender, EventArgs e)
        {
            this.btnPrice.BackgroundImage = Resources.btnPrice2;
        }

        private void btnPrice_MouseLeave(object sender, EventArgs e)
        {
            this.btnPrice.BackgroundImage = Resources.btnPrice1;
        }


        /// <summary>
        /// When btnFind gets focus, focus goes straight back to the cash box. The previous
        /// highlight is cleared first, so only one box stays yellow.
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            this.txtPriceF.Focus();
            this.txtPriceF.Select(0, this.txtPriceF.Text.Length);
            this.txt.BackColor = Color.White;
            this.txt = this.txtPriceF;
            this.txt.BackColor = Color.LightYellow;
        }
        #endregion

        /// <summary>
        /// Change is recalculated on every edit. The display shows the received amount only once
        /// loading has finished and a display port is configured.
        /// </summary>
        private void txtPriceF_TextChanged(object sender, EventArgs e)
        {
            ZhaoLing();
            if (ParamInfo.KEXIAN != "0" && this.strFlag==0)
            {
                this.disliay.DispiayType = CustomerDispiayType.Recive;
                this.disliay.DisplayData(this.txtPriceF.Text);
            }
        }
    }
}
