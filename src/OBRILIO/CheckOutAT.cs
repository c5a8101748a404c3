/*
 * Builds and runs a checkout form for one open order, identified by the id passed to the
 * constructor. On load it reads the table, service rate, guest count and ordered items from the
 * database. It applies the default discount scheme if that scheme is valid today, subtracts any
 * table deposit and rounds the amount due by configuration. It then keeps a change figure current
 * as cash and other payment amounts are entered. strFlag suppresses event side effects while
 * loading. When configured, an optional serial customer display shows the total and then each cash
 * amount typed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Properties;


namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutAT : BaseForm
    {
        /// <summary>
        /// Holds the text of each SQL query in turn, just before it is passed to
        /// SqlHelper.ExecuteTables.
        /// </summary>
        string b = "";
        GlovalFunction d = new GlovalFunction();
        GlovalFunction dMem = new GlovalFunction();
        string strSQL = "";
        string suf = "";
        /// <summary>
        /// The payment input currently highlighted in light yellow, so that focus handlers can turn
        /// the previous one white again before switching.
        /// </summary>
        private TextBox txt;
        private string FullCACText;
        /// <summary>
        /// Set to 1 for the duration of CheckOutAT_Load so that txtPriceF_TextChanged does not
        /// write to the customer display and cmbDisCount_SelectedIndexChanged returns early; 0
        /// means normal interactive handling.
        /// </summary>
        private int strFlag = 0;
        /// <summary>
        /// Discount scheme picker filled in CheckOutAT_Load from TBDiscountType, with an extra
        /// first entry whose DiscountID is "0".
        /// </summary>
        private ComboItems cmbFangan;
        /// <summary>
        /// Created only in CheckOutAT_Load when ParamInfo.KEXIAN is not "0", so every use is
        /// guarded by that same test.
        /// </summary>
        private CustomerDisplay disliay;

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

        private Point mouseDownPoint = Point.Empty;
        private Rectangle rect = Rectangle.Empty;
        private bool isDrag = false;
        private int strGZ = 0;
        private IContainer components = null;

        /// <summary>
        /// The id is written into txtInputID before Load fires, and every query in CheckOutAT_Load
        /// reads it back from that label.
        /// </summary>
        public CheckOutAT(string id)
        {
            InitializeComponent();

            txtInputID.Text = id;
        }

        /// <summary>
        /// Each time the form is activated, focus returns to the cash field with its whole text
        /// selected, so typing replaces the amount instead of appending to it.
        /// </summary>
        private void CheckOutAT_Activated(object sender, EventArgs e)
        {
            txtPriceF.Focus();
            txtPriceF.Select(0, txtPriceF.Text.Length);
            txt = txtPriceF;
            txt.BackColor = Color.LightYellow;
        }

        /// <summary>
        /// Reads the check-in row, the consumption lines, the discount schemes and the table
        /// deposit, in that order, and derives service, discount and amount due from them. Any
        /// exception is shown in a message box rather than thrown.
        /// </summary>
        private void CheckOutAT_Load(object sender, EventArgs e)
        {
            try
            {
                // Raised first so that the TextChanged events caused by FomartControl and the
                // later assignments do not reach the customer display.
                strFlag = 1;
                FomartControl();
                // Single quotes in the id are doubled so the value stays inside the SQL string
                // literal.
                b = "SELECT TableID,ConsumPrice,0 BaseConsume,Service,GuestCount FROM TBCheckIn WHERE InputID='" + txtInputID.Text.Replace("'", "''") + "'";

                DataTable table = SqlHelper.ExecuteTables(CommandType.Text, b);
                // With no matching check-in, OK, Find and Print are disabled and the method
                // returns, leaving the zeroed fields from FomartControl on screen.
                if (table.Rows.Count == 0)
                {
                    btnOK.Enabled = false;
                    btnFind.Enabled = false;
                    btnPrint.Enabled = false;

                    return;
                }
                txtTable.Text = table.Rows[0]["TableID"].ToString().Trim();
                txtPrice.Text = Convert.ToDecimal(table.Rows[0]["ConsumPrice"].ToString()).ToString("0.0");
                txtGuestCount.Text = table.Rows[0]["GuestCount"].ToString().Trim();

                // BaseConsume is the constant 0 in the query above, so txtMin shows 0.0 and the
                // ConsumPrice branch below is taken whenever ConsumPrice is positive.
                txtMin.Text = Convert.ToDecimal(table.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                // Service is charged on the larger of ConsumPrice and BaseConsume; for example,
                // ConsumPrice 200 with Service 0.1 gives txtService 20.0.
                if (Convert.ToDecimal(table.Rows[0]["ConsumPrice"].ToString()) > Convert.ToDecimal(table.Rows[0]["BaseConsume"].ToString()))
                {
                    txtService.Text = Convert.ToDecimal(Convert.ToDecimal(table.Rows[0]["ConsumPrice"].ToString()) * Convert.ToDecimal(table.Rows[0]["Service"].ToString())).ToString("0.0");
                }
                else
                {
                    txtService.Text = Convert.ToDecimal(Convert.ToDecimal(table.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(table.Rows[0]["Service"].ToString())).ToString("0.0");
                }

                // ParamInfo.LANGUAGE_FLAG is appended to each name column to choose which column
                // is read. Price starts as SPrice*Counts*CountFlag and ZPrice as the undiscounted
                // SPrice. Rows come back in OrderNo order, which the coloring loop further down
                // depends on.
                b = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName," +
                    "SPrice,SPrice ZPrice, Counts,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                    "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime,MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") +
                    "' ORDER BY OrderNo";

                DataTable consum = SqlHelper.ExecuteTables(CommandType.Text, b);
                gvConsum.DataSource = consum;

                // Only schemes with UseYn=0 are loaded; the weekday, date and IsDefault columns
                // feed the validity checks below.
                b = "SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0";
                DataTable table1 = SqlHelper.ExecuteTables(CommandType.Text, b);

                // A synthetic row with DiscountID "0" is inserted at index 0 so the picker always
                // offers the no-scheme choice first.
                DataRow row = table1.NewRow();
                row["DiscountID"] = "0";
                row["DiscountName"] = "普通消费";
                row["IsDefault"] = "0";
                table1.Rows.InsertAt(row, 0);
                cmbFangan = new ComboItems();
                cmbFangan.StartPosition = FormStartPosition.Manual;
                cmbFangan.DataSource = table1;
                cmbFangan.DisplayMember = "DiscountName";
                cmbFangan.ValueMember = "DiscountID";

                // The first row flagged IsDefault='1' becomes the active scheme; lbUser shows its
                // name and its Tag carries the DiscountID that later code tests against "0".
                var r1 = table1.Select("IsDefault='1'");
                if (r1.Length > 0)
                {
                    lbUser.Text = r1[0]["DiscountName"].ToString();
                    lbUser.Tag = r1[0]["DiscountID"].ToString();
                }
                else
                {
                    lbUser.Text = "普通消费";
                    lbUser.Tag = "0";
                }

                // A missing table row, or a deposit of zero or less, is shown as a deposit of 0.0.
                b = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Trim().Replace("'", "''") + "'";

                DataTable assign = SqlHelper.ExecuteTables(CommandType.Text, b);
                if (assign.Rows.Count > 0)
                {
                    if (Convert.ToDecimal(assign.Rows[0]["Deposit"].ToString()) > 0)
                    {
                        txtDeposit.Text = Convert.ToDecimal(assign.Rows[0]["Deposit"].ToString()).ToString("0.0");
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

                // Tag "0" means no scheme is active, so no discount is computed and btnFind and
                // chkCoupon keep their current state.
                if (lbUser.Tag.ToString() == "0")
                {
                    txtSale.Text = "0.0";
                }
                else
                {
                    // Under an active scheme, point lookup is disabled when ParamInfo.ISPOINT is
                    // "0" and coupons when ParamInfo.ISCOUPON is "0".
                    if (ParamInfo.ISPOINT == "0")
                    {
                        btnFind.Enabled = false;
                    }

                    if (ParamInfo.ISCOUPON == "0")
                    {
                        chkCoupon.Enabled = false;
                    }

                    txtSale.Text = "0.0";
                    // The Tag is placed in the filter without quotes, so the DiscountID compares
                    // as a number.
                    var r3 = table1.Select("DiscountID=" + lbUser.Tag.ToString());

                    if (r3.Length > 0)
                    {
                        bool useDiscount = true;
                        // DiscountFlag "0" always applies, "1" depends on the weekday, "2" on a
                        // month-day window, and any other value turns the discount off.
                        if (r3[0]["DiscountFlag"].ToString() == "0")
                        {
                        }
                        else if (r3[0]["DiscountFlag"].ToString() == "1")
                        {
                            // DayOfWeek.ToString() yields English day names such as "Monday",
                            // matching the weekday columns selected above; a value of "0" in
                            // today's column disables the scheme for the day.
                            if (r3[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0")
                            {
                                txtSale.Text = "0.0";
                                useDiscount = false;
                            }
                        }
                        else if (r3[0]["DiscountFlag"].ToString() == "2")
                        {
                            // Dates are compared as MMdd integers. With StrDate 0501 and EndDate
                            // 0531, today 0615 is outside because 615 > 531. When StrDate exceeds
                            // EndDate the window spans the new year, so both tests must hold: with
                            // StrDate 1201 and EndDate 0131, today 0115 is inside because 115 >
                            // 131 is false.
                            if (Convert.ToInt32(r3[0]["StrDate"].ToString()) <= Convert.ToInt32(r3[0]["EndDate"].ToString())
                                ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(r3[0]["StrDate"].ToString()) ||
                                   Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(r3[0]["EndDate"].ToString()))
                                : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(r3[0]["StrDate"].ToString()) &&
                                   Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(r3[0]["EndDate"].ToString())))
                            {
                                txtSale.Text = "0.0";
                                useDiscount = false;
                            }
                        }
                        else
                        {
                            txtSale.Text = "0.0";
                            useDiscount = false;
                        }

                        if (useDiscount)
                        {
                            // TBDiscountRange gives the discount factor for each menu class under
                            // this scheme.
                            b = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + lbUser.Tag.ToString();

                            DataTable dis = SqlHelper.ExecuteTables(CommandType.Text, b);
                            txtSale.Text = "0.0";
                            for (int i = 0; i < gvConsum.Rows.Count; i++)
                            {
                                // Only items flagged IsDiscount "1" whose ClassID has a range row
                                // are repriced; all others keep their undiscounted values.
                                if (gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                                {
                                    var row1 = dis.Select("ClassID=" + gvConsum.Rows[i].Cells["ClassID"].Value.ToString());
                                    if (row1.Length > 0)
                                    {
                                        // Example with DiscountValue 0.8: SPrice 38 gives ZPrice
                                        // 30.4.
                                        gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) *
                                                                                            Convert.ToDecimal(row1[0]["DiscountValue"].ToString())).ToString("0.0");
                                        // Price is formatted with "0", so with SPrice 38, Counts 2
                                        // and CountFlag 1 the discounted 60.8 shows as 61.
                                        gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) *
                                                                                            Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString())
                                                                                            * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * Convert.ToDecimal(row1[0]["DiscountValue"].ToString())).ToString("0");

                                        // txtSale accumulates the amount removed from each row,
                                        // here 38*2*1*(1-0.8) = 15.2, and is read back from its
                                        // own text on every pass.
                                        txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(txtSale.Text) + Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) *
                                            Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * (1 - Convert.ToDecimal(row1[0]["DiscountValue"].ToString()))).ToString("0.0");
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        txtSale.Text = "0.0";
                    }
                }

                // Due = max(price, minimum) + service - discount - deposit; for example, 200 + 20
                // - 15.2 - 50 = 154.8.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text) -
                        Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                else
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text) -
                        Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }

                // ISROUNDING "1" rounds the due amount up and "2" rounds it down to a whole
                // number, so 154.8 becomes 155.0 or 154.0; any other value leaves it unrounded.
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
                    // Halves round away from zero, so 160.5 gives 161 and 161.5 gives 162.
                    txtPriceY.Text = Decimal.Round(Convert.ToDecimal(txtPriceY.Text), 0, MidpointRounding.AwayFromZero).ToString("0.0");
                }


                // Grid rows are colored by index against the DataTable, which assumes the grid
                // still shows the rows in the order they were bound. BuyFlag 1 or 5 is black, 3 is
                // blue and anything else is red.
                for (int i = 0; i < consum.Rows.Count; i++)
                {
                    if (consum.Rows[i]["BuyFlag"].ToString().Trim() == "1" || consum.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Black;
                    }
                    else if (consum.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    else
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    }
                }

                // The change is computed once the due amount is final, so it starts as cash minus
                // due.
                ZhaoLing();
                if (ParamInfo.KEXIAN != "0")
                {
                    // The port name is "COM" followed by the configured number, at 2400 baud with
                    // 8 data bits and one stop bit; the rounded total is sent first.
                    disliay = new CustomerDisplay("COM" + ParamInfo.KEXIAN, int.Parse("2400"), StopBits.One.ToString(), 8);
                    disliay.DispiayType = CustomerDispiayType.Total;
                    disliay.DisplayData(txtPriceY.Text);
                }

                // Cleared only after everything has loaded, so from here on cash edits update the
                // display and scheme changes are handled.
                strFlag = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 清零控件内容
        /// </summary>
        private void FomartControl()
        {
            // Every amount label starts as "0.0" because ZhaoLing and Zhifu parse them with
            // Convert.ToDecimal, and the click handlers compare against that exact text.
            txtPrice.Text = "0.0";
            txtDisCount.Text = "";
            // The card number box is editable only when ParamInfo.WRITECARDID is "1".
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
        /// 找零金额计算
        /// </summary>
        private void ZhaoLing()
        {
            // The cash text is parsed with TryParse, so blank or non-numeric input counts as 0
            // instead of throwing.
            decimal f = 0;
            if (txtPriceF.Text.Trim() != "")
            {
                decimal.TryParse(txtPriceF.Text, out f);
            }

            // Change = cash + card + coupon + bank + gua + sy - due; with due 154.8, cash 200 and
            // no other payments it is 45.2, and a negative value means money is still owed.
            txtPriceL.Text = Convert.ToDecimal(f + Convert.ToDecimal(
                txtCard.Text) + Convert.ToDecimal(txtCoupon.Text) + Convert.ToDecimal(txtBank.Text) +
                Convert.ToDecimal(txtGua.Text) + Convert.ToDecimal(txtSy.Text) - Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
        }

        /// <summary>
        /// Returns the amount still owed, due minus every payment, which is the change from
        /// ZhaoLing with its sign reversed; for example, 154.8 - (100 + 30) = 24.8. Unlike
        /// ZhaoLing, the cash text is read with Convert.ToDecimal, so non-numeric text throws here.
        /// </summary>
        private string Zhifu()
        {
            decimal f = 0;
            if (txtPriceF.Text.Trim() != "")
            {
                f = Convert.ToDecimal(txtPriceF.Text);
            }

            return Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - (f + Convert.ToDecimal(txtCard.Text) + Convert.ToDecimal(txtCoupon.Text) +
                Convert.ToDecimal(txtBank.Text) + Convert.ToDecimal(txtGua.Text) + Convert.ToDecimal(txtSy.Text))).ToString("0.0");
        }

        /// <summary>
        /// Pressing Enter (char 13) in the cash field moves focus to the OK button.
        /// </summary>
        private void txtPriceF_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOK.Select();
            }
        }

        #region 事件

        /// <summary>
        /// These hover and leave handlers only swap the button images between their two resource
        /// states.
        /// </summary>
        private void btnFind_MouseHover(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = Resources.btnFind2;
        }

        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = Resources.btnFind1;
        }

        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            btnPrint.BackgroundImage = Resources.btnPrint1;
        }

        private void btnPrint_MouseMove(object sender, MouseEventArgs e)
        {
            btnPrint.BackgroundImage = Resources.btnPrint2;
        }

        private void btnPrice_MouseHover(object sender, EventArgs e)
        {
            btnPrice.BackgroundImage = Resources.btnPrice2;
        }

        private void btnPrice_MouseLeave(object sender, EventArgs e)
        {
            btnPrice.BackgroundImage = Resources.btnPrice1;
        }

        /// <summary>
        /// When btnFind receives focus, focus is sent back to the cash field and the highlight
        /// moves from the previous input to txtPriceF.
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
        /// The change is recomputed on every keystroke; the display update is skipped while loading
        /// and when no display is configured.
        /// </summary>
        private void txtPriceF_TextChanged(object sender, EventArgs e)
        {
            ZhaoLing();

            // After load the display switches to its receive mode and shows the cash text exactly
            // as typed.
            if (ParamInfo.KEXIAN != "0" && strFlag == 0)
            {
                disliay.DispiayType = CustomerDispiayType.Recive;
                disliay.DisplayData(txtPriceF.Text);
            }
        }

        /// <summary>
        /// Clicking outside closes every payment panel and unchecks each payment option whose
        /// amount is still exactly "0.0", so an option opened and then abandoned does not stay
        /// checked.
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
        /// Does the same as groupBox_Click for clicks on the consumption grid.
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
                // Unlike groupBox_Click, this also clears the bank and gua Tags when their amounts
                // are zero.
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

        #endregion

        /// <summary>
        /// Reacts to a change of discount scheme; cmbFangan's list and lbUser.Tag use "0" for the
        /// no-scheme entry.
        /// </summary>
        private void cmbDisCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns during CheckOutAT_Load, while strFlag is 1, so binding the scheme list
                // does not trigger recalculation.
                if (strFlag == 1)
                {
                    return;
                }

                // When ParamInfo.ISPOINT is "0", a real scheme and the member card lookup are
                // exclusive. Choosing a scheme clears the card fields and disables btnFind, and
                // going back to scheme "0" enables it again. When ISPOINT is any other value,
                // btnFind stays enabled.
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

                // 刷新方案
                CheckDosCoutInfo();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
