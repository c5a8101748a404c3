/*
 * Runs the checkout for one check-in record, whose InputID the constructor writes into txtInputID.
 * On load it reads the record, its consumption lines, the active discount schemes and the table
 * deposit from the database. From these it works out the service charge, the discount taken off
 * and the amount payable, rounding that amount as the configuration says. The balance against the
 * tendered amounts is then recomputed whenever the paid amount changes. strFlag is 1 while
 * loading, which keeps the discount combo handler and the customer display quiet until every
 * figure is set. F2, F5 and F8 are registered as hotkeys on activation and are dispatched in
 * WndProc.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SqlClient;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Controls;
using System.IO.Ports;
using System.Drawing.Printing;
using System.Security.Cryptography;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 结账
    /// </summary>
    public partial class CheckOutA : BaseForm
    {
        /// <summary>
        /// Holds the SQL text for each query in CheckOutA_Load; each new query overwrites it before
        /// it is run.
        /// </summary>
        string b = "";
        GlovalFunction changeData = new GlovalFunction();
        GlovalFunction d = new GlovalFunction();
        GlovalFunction DbHelperSQL = new GlovalFunction();
        string sql = "";
        string sqlText = "";
        private CustomerDisplay disliay;
        private GroupBox groupBox1;
        private Label txtInputID;
        private Label lbInputID;
        private Label txtPrice;
        private Label lbPrice;
        private Label txtTable;
        private Label lbTable;
        private GroupBox gbDisCount;
        private Label txtPoint;
        private Label lbPoint;
        private Label txtName;
        private Label lbName;
        private TextBox txtDisCount;
        private Label lbCard;
        private ComboBox cmbDisCount;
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
        private Button btnFind;
        private Button btnPrint;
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
        private Button button1;

        private Label txtGuestCount;
        private Label lbGuestCount;
        private RadioButton rdoJF;
        private RadioButton rdoCC;
        private Label txtPointCC;
        private Label txtMoneyCC;
        /// <summary>
        /// CheckOutA_Load sets this to 1 at its start and back to 0 at its end. While it is 1,
        /// cmbDisCount_SelectedIndexChanged returns at once and txtPriceF_TextChanged does not
        /// write to the customer display.
        /// </summary>
        private int strFlag = 0;
        private Point mouseDownPoint = Point.Empty;
        private Rectangle rect = Rectangle.Empty;
        private bool isDrag = false;
        private int strGZ = 0;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The id is kept only as the text of txtInputID, and CheckOutA_Load reads that text as the
        /// key for its check-in and consumption queries.
        /// </summary>
        public CheckOutA(string id)
        {
            InitializeComponent();
            txtInputID.Text = id;
        }
        /// <summary>
        /// Focuses the paid-amount box with all its text selected, so typing replaces the amount.
        /// It then registers F2, F5 and F8 on this window's handle with ids 200, 500 and 800, which
        /// WndProc matches on. This is repeated on every activation.
        /// </summary>
        private void CheckOutA_Activated(object sender, EventArgs e)
        {
            txtPriceF.Focus();
            txtPriceF.Select(0, txtPriceF.Text.Length);
            HotKey.RegisterHotKey(Handle, 200, HotKey.KeyModifiers.None, Keys.F2);
            HotKey.RegisterHotKey(Handle, 500, HotKey.KeyModifiers.None, Keys.F5);
            HotKey.RegisterHotKey(Handle, 800, HotKey.KeyModifiers.None, Keys.F8);
        }
        private void CheckOutA_Load(object sender, EventArgs e)
        {
            try
            {
                // Setting the combo's DataSource and SelectedValue below raises
                // SelectedIndexChanged, and the handler ignores it while this flag is 1.
                strFlag = 1;
                // Puts "0.0" into every amount label first, because the arithmetic below parses
                // those texts with Convert.ToDecimal.
                FomartControl();
                //基础信息
                b = "SELECT TableID,ConsumPrice,0 BaseConsume,Service,GuestCount FROM TBCheckIn WHERE InputID='" + txtInputID.Text.Replace("'", "''") + "'";
                // BaseConsume is selected as the constant 0, so the minimum charge shown is always
                // 0.0. The comparisons against it therefore pick ConsumPrice whenever ConsumPrice
                // is above zero.
                DataTable dataTable = SqlHelper.ExecuteTables(CommandType.Text, b);
                // With no check-in row, the OK, find and print buttons are disabled and loading
                // stops, so the labels keep the reset values.
                if (dataTable.Rows.Count == 0)
                {
                    btnOK.Enabled = false;
                    btnFind.Enabled = false;
                    btnPrint.Enabled = false;
                    return;
                }
                //合计金额
                txtTable.Text = dataTable.Rows[0]["TableID"].ToString().Trim();
                txtPrice.Text = Convert.ToDecimal(dataTable.Rows[0]["ConsumPrice"].ToString()).ToString("0.0");
                txtGuestCount.Text = dataTable.Rows[0]["GuestCount"].ToString().Trim();
                //低消
                txtMin.Text = Convert.ToDecimal(dataTable.Rows[0]["BaseConsume"].ToString()).ToString("0.0");
                //服务费
                if (Convert.ToDecimal(dataTable.Rows[0]["ConsumPrice"].ToString()) > Convert.ToDecimal(dataTable.Rows[0]["BaseConsume"].ToString()))
                {
                    // Service is used as a multiplier on the larger of consumption and minimum.
                    // For example, ConsumPrice 200 and Service 0.1 give 20.0.
                    txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dataTable.Rows[0]["ConsumPrice"].ToString())*Convert.ToDecimal(dataTable.Rows[0]["Service"].ToString())).ToString("0.0");
                }
                else
                {
                    txtService.Text = Convert.ToDecimal(Convert.ToDecimal(dataTable.Rows[0]["BaseConsume"].ToString()) * Convert.ToDecimal(dataTable.Rows[0]["Service"].ToString())).ToString("0.0");
                }
                //消费列表
                b = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBConsumList.InputID) TableID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice,SPrice ZPrice," +
                    " Counts,(SELECT UnitName"+ParamInfo.LANGUAGE_FLAG+" FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,SPrice*Counts*CountFlag Price," +
                    "(SELECT ItemText"+ParamInfo.LANGUAGE_FLAG+" ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                    "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,BuyTime InTime," +
                    "MenuID,ClassID,(SELECT IsDiscount FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsDiscount,BuyFlag,CountFlag,CPrice,MPrice,InputID,OrderNo FROM TBConsumList WHERE InputID='" + txtInputID.Text.Trim().Replace("'", "''") + "' ORDER BY OrderNo";
                // The query built above returns one row per consumption line in OrderNo order.
                // ZPrice starts equal to SPrice, and Price is SPrice*Counts*CountFlag.
                // ParamInfo.LANGUAGE_FLAG is appended to the name columns to pick their
                // language-specific variant.
                DataTable dataTable1 = SqlHelper.ExecuteTables(CommandType.Text, b);
                // The grid shows the rows in the table's order, and the colouring loop further
                // down relies on this when it indexes both with the same i.
                gvConsum.DataSource = dataTable1;
                //打折系统
                b = "SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault " +
                    "FROM TBDiscountType WHERE UseYn=0";
                DataTable dataTable2 = SqlHelper.ExecuteTables(CommandType.Text, b);
                // A synthetic row with DiscountID "0" is put at the top as the no-discount choice.
                // Its IsDefault is "0", so the default filter below never picks it.
                DataRow dr = dataTable2.NewRow();
                dr["DiscountID"] = "0";
                dr["DiscountName"] = "普通消费";
                dr["IsDefault"] = "0";
                dataTable2.Rows.InsertAt(dr, 0);
                cmbDisCount.DataSource = dataTable2;
                cmbDisCount.DisplayMember = "DiscountName";
                cmbDisCount.ValueMember = "DiscountID";
                // The first scheme marked IsDefault '1' becomes the selection; otherwise the
                // inserted row with id 0 is selected.
                DataRow[] dataRow1 = dataTable2.Select("IsDefault='1'");
                if (dataRow1.Length > 0)
                {
                    cmbDisCount.SelectedValue = dataRow1[0]["DiscountID"];
                }
                else
                {
                    cmbDisCount.SelectedValue = 0L;
                }
                //台位押金
                b = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Trim().Replace("'", "''") + "'";
                // A missing table row and a deposit of zero or less both leave the deposit at 0.0.
                DataTable dataTable3 = SqlHelper.ExecuteTables(CommandType.Text, b);
                if (dataTable3.Rows.Count > 0)
                {
                    if (Convert.ToDecimal(dataTable3.Rows[0]["Deposit"].ToString()) > 0)
                    {
                        txtDeposit.Text = Convert.ToDecimal(dataTable3.Rows[0]["Deposit"].ToString()).ToString("0.0");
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
                // With the no-discount choice the discount is 0.0. ISPOINT and ISCOUPON are
                // checked only in the other branch, where they disable the find button and the
                // coupon checkbox.
                if (cmbDisCount.SelectedValue.ToString()=="0")
                {
                    txtSale.Text = "0.0";
                }
                else
                {
                    if(ParamInfo.ISPOINT=="0")
                    {
                        btnFind.Enabled = false;
                    }
                    if (ParamInfo.ISCOUPON == "0")
                    {
                        chkCoupon.Enabled = false;
                    }
                    txtSale.Text = "0.0";
                    dataRow1 = dataTable2.Select("DiscountID="+ cmbDisCount.SelectedValue.ToString());
                    if (dataRow1.Length > 0)
                    {
                        bool isValid = true;
                        // DiscountFlag "0" is valid on any day. "1" looks up the weekday column
                        // named by DayOfWeek.ToString(), for example "Monday", and rejects the
                        // scheme when that column holds "0". "2" checks a date window, and any
                        // other flag is invalid.
                        if (dataRow1[0]["DiscountFlag"].ToString() == "0")
                        {
                        }
                        else if (dataRow1[0]["DiscountFlag"].ToString() == "1")
                        {
                            if (dataRow1[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0")
                            {
                                txtSale.Text = "0.0";
                                isValid = false;
                            }
                        }
                        else if (dataRow1[0]["DiscountFlag"].ToString() == "2")
                        {
                            // Dates are compared as MMdd integers, so "0115" parses to 115. For
                            // StrDate 301 and EndDate 331, any day outside 301 to 331 is rejected.
                            // When the start is after the end, for example 1201 to 115, the window
                            // wraps the year end: only days that are both below 1201 and above 115
                            // are rejected. So 601 is rejected, while 1220 and 110 are accepted.
                            if (Convert.ToInt32(dataRow1[0]["StrDate"].ToString()) <= Convert.ToInt32(dataRow1[0]["EndDate"].ToString())
                                ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dataRow1[0]["StrDate"].ToString()) || Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dataRow1[0]["EndDate"].ToString()))
                                : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dataRow1[0]["StrDate"].ToString()) && Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dataRow1[0]["EndDate"].ToString())))
                            {
                                txtSale.Text = "0.0";
                                isValid = false;
                            }
                        }
                        else
                        {
                            txtSale.Text = "0.0";
                            isValid = false;
                        }
                        if (isValid)
                        {
                            // Each TBDiscountRange row gives the DiscountValue multiplier for one
                            // ClassID under the selected scheme.
                            b = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + cmbDisCount.SelectedValue.ToString() + "";
                            DataTable dataTable4 = SqlHelper.ExecuteTables(CommandType.Text, b);
                            txtSale.Text = "0.0";
                            for (int i = 0; i < gvConsum.Rows.Count; i++)
                            {
                                // Only lines whose menu has IsDiscount "1" and whose ClassID has a
                                // range row are changed. For SPrice 50, Counts 2, CountFlag 1 and
                                // DiscountValue 0.8, ZPrice becomes 40.0, Price becomes 80
                                // (formatted with no decimals) and txtSale grows by 20.0. txtSale
                                // is re-rounded to one decimal after each addition.
                                if (gvConsum.Rows[i].Cells["IsDiscount"].Value.ToString() == "1")
                                {
                                    DataRow[] dr2 = dataTable4.Select("ClassID=" + gvConsum.Rows[i].Cells["ClassID"].Value.ToString());
                                    if (dr2.Length > 0)
                                    {
                                        gvConsum.Rows[i].Cells["ZPrice"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(dr2[0]["DiscountValue"].ToString())).ToString("0.0");
                                        gvConsum.Rows[i].Cells["Price"].Value = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * Convert.ToDecimal(dr2[0]["DiscountValue"].ToString())).ToString("0");
                                        txtSale.Text = Convert.ToDecimal(Convert.ToDecimal(txtSale.Text) + Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value.ToString()) * Convert.ToDecimal(gvConsum.Rows[i].Cells["CountFlag"].Value.ToString()) * (1 - Convert.ToDecimal(dr2[0]["DiscountValue"].ToString()))).ToString("0.0");
                                    }
                                }
                            }//打折
                        }
                    }
                    else
                    {
                        txtSale.Text = "0.0";
                    }
                }
                // Payable is the larger of consumption and minimum, plus service, minus discount
                // and deposit. For example, 200 + 20 − 20 − 50 gives 150.0.
                if (Convert.ToDecimal(txtPrice.Text) > Convert.ToDecimal(Convert.ToDecimal(txtMin.Text)))
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtPrice.Text) + Convert.ToDecimal(txtService.Text)-Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                else
                {
                    txtPriceY.Text = Convert.ToDecimal(Convert.ToDecimal(txtMin.Text) + Convert.ToDecimal(txtService.Text) - Convert.ToDecimal(txtSale.Text) - Convert.ToDecimal(txtDeposit.Text)).ToString("0.0");
                }
                // ISROUNDING "1" rounds up to a whole amount, so 150.3 becomes 151.0, and "2"
                // rounds down, so 150.3 becomes 150.0. Any other value keeps the one-decimal
                // amount computed above.
                if (ParamInfo.ISROUNDING == "1")
                {
                    txtPriceY.Text = Math.Ceiling(Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
                }
                else if(ParamInfo.ISROUNDING == "2")
                {
                    txtPriceY.Text =Math.Floor(Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
                }
                else if (ParamInfo.ISROUNDING == "3")
                {
                    // Halves round away from zero, so 160.5 becomes 161.0 and 161.5 becomes 162.0.
                    txtPriceY.Text =Math.Round(Convert.ToDecimal(txtPriceY.Text), MidpointRounding.AwayFromZero).ToString("0.0");
                }
                // Lines whose BuyFlag is "1" or "5" are drawn black, "3" blue, and every other
                // value red. The same index i is used for the table and the grid rows.
                for (int i = 0; i < dataTable1.Rows.Count; i++)
                {
                    if (dataTable1.Rows[i]["BuyFlag"].ToString().Trim() == "1"|| dataTable1.Rows[i]["BuyFlag"].ToString().Trim()=="5")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Black;
                    }
                    else if(dataTable1.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    else
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    }
                }
                // The balance is first computed here, once the payable amount is final.
                ZhaoLing();
                // The customer display is created only when KEXIAN is not "0", on the port named
                // "COM" plus that value, and it first shows the payable total.
                // txtPriceF_TextChanged uses the same object under the same KEXIAN test.
                if (ParamInfo.KEXIAN != "0")
                {
                    disliay = new CustomerDisplay("COM" + ParamInfo.KEXIAN, Int32.Parse("2400"), StopBits.One.ToString(), 8);
                    disliay.DispiayType = CustomerDispiayType.Total;
                    disliay.DisplayData(txtPriceY.Text);
                }
                // Clearing the flag lets later combo changes and paid-amount edits run their
                // handlers in full.
                strFlag = 0;
            }
            catch (Exception ex)
            {
                // Any exception from the queries or the conversions shows its message, and the
                // remaining steps of loading are skipped.
                MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// 窗体初始化
        /// </summary>
        private void FomartControl()
        {
            //基础信息设置
            txtPrice.Text = "0.0";
            //会员设置
            txtDisCount.Text = "";
            // WRITECARDID "1" lets the operator type a card number; any other value locks the box.
            // The amount labels reset in this method must hold parseable text such as "0.0", since
            // ZhaoLing, Zhifu and the load arithmetic convert them, and the click handlers compare
            // them with "0.0".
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
            //消费折扣
            txtMin.Text = "0.0";
            txtService.Text = "0.0";
            txtSale.Text = "0.0";
            txtDeposit.Text = "0.0";
            //结账合计
            txtPriceY.Text = "0.0";
            //结账
            txtPriceF.Text = "0.0";
            txtPriceL.Text = "0.0";
            //结账方式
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
        /// Returns nothing; it writes paid plus card, coupon, bank, txtGua and txtSy amounts minus
        /// payable into txtPriceL. With payable 150.0 and 200 paid, it shows 50.0, and a negative
        /// result means money is still owed. Unparsable paid text counts as 0 through TryParse, but
        /// the other labels must parse.
        /// </summary>
        private void ZhaoLing()
        {
            decimal level = 0;
            if (txtPriceF.Text.Trim()!="")
            {
               decimal.TryParse(txtPriceF.Text, out level);
            }
            txtPriceL.Text = Convert.ToDecimal(level + Convert.ToDecimal(txtCard.Text) + Convert.ToDecimal(txtCoupon.Text) + Convert.ToDecimal(txtBank.Text) + Convert.ToDecimal(txtGua.Text) + Convert.ToDecimal(txtSy.Text) - Convert.ToDecimal(txtPriceY.Text)).ToString("0.0");
        }
        /// <summary>
        /// Gives the opposite sign of ZhaoLing: payable minus all tendered amounts, so payable
        /// 150.0 with 100 paid yields "50.0". Here the paid text goes through Convert.ToDecimal, so
        /// non-numeric text throws instead of counting as 0.
        /// </summary>
        private string Zhifu()
        {
            decimal level = 0;
            if (txtPriceF.Text.Trim() != "")
            {
                level = Convert.ToDecimal(txtPriceF.Text);
            }
            return Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - (level + Convert.ToDecimal(txtCard.Text) + Convert.ToDecimal(txtCoupon.Text) + Convert.ToDecimal(txtBank.Text) + Convert.ToDecimal(txtGua.Text) + Convert.ToDecimal(txtSy.Text))).ToString("0.0");
        }
        private void txtPriceF_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the paid-amount box moves focus to the OK button.
            if (e.KeyChar == '\r')
            {
                btnOK.Select();
            }
        }
        /// <summary>
        /// This handler and the five after it only swap each button's background image between its
        /// two resource versions as the pointer enters and leaves.
        /// </summary>
        private void btnFind_MouseHover(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = Properties.Resources.btnFind2;
        }

        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = Properties.Resources.btnFind1;
        }

        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            btnPrint.BackgroundImage = Properties.Resources.btnPrint1;
        }

        private void btnPrint_MouseMove(object sender, MouseEventArgs e)
        {
            btnPrint.BackgroundImage = Properties.Resources.btnPrint2;
        }

        private void btnPrice_MouseHover(object sender, EventArgs e)
        {
            btnPrice.BackgroundImage = Properties.Resources.btnPrice2;
        }

        private void btnPrice_MouseLeave(object sender, EventArgs e)
        {
            btnPrice.BackgroundImage = Properties.Resources.btnPrice1;
        }
        /// <summary>
        /// When the find button gets focus, focus is handed straight back to the paid-amount box
        /// with its text selected.
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            txtPriceF.Focus();
            txtPriceF.Select(0, txtPriceF.Text.Length);
        }


        /// <summary>
        /// Every edit recomputes the balance. The customer display switches to showing the received
        /// amount only after loading has finished and only when a display exists.
        /// </summary>
        private void txtPriceF_TextChanged(object sender, EventArgs e)
        {
            ZhaoLing();
            if (ParamInfo.KEXIAN !="0" && strFlag == 0)
            {
                disliay.DispiayType = CustomerDispiayType.Recive;
                disliay.DisplayData(txtPriceF.Text);
            }
        }

        /// <summary>
        /// Closes every payment panel and unticks each payment checkbox whose amount label still
        /// reads exactly "0.0". The test compares text, so "0" or "0.00" would keep the box ticked.
        /// Unlike gvConsum_MouseClick, this handler leaves the bank and txtGua Tags as they are.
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
        /// Does the same as groupBox_Click, but also clears the bank and txtGua Tags when their
        /// amounts are "0.0".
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
        protected override void WndProc(ref Message m)
        {
            int i = m.Msg;
            // 0x312 is the Windows WM_HOTKEY message, and WParam carries the id given to
            // RegisterHotKey in CheckOutA_Activated. Ids 200, 500 and 800 correspond to F2, F5 and
            // F8.
            if (i == 0x312)
            {
                i = m.WParam.ToInt32();
                switch (i)
                {
                    case 200:
                        txtPriceF.Focus();
                        txtPriceF.Select(0, txtPriceF.Text.Length);
                        break;
                    case 500:
                        PrintTag();
                        break;
                    case 800:
                        btnOK.Select();
                        break;
                }
            }
            // The base call runs for every message, hotkeys included, so normal window processing
            // is kept.
            base.WndProc(ref m);
        }
        private void cmbDisCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns while loading, so the selection made in CheckOutA_Load does not trigger
                // the member reset or CheckDosCoutInfo.
                if (strFlag == 1)
                {
                    return;
                }
                // When ISPOINT is "0", choosing any real scheme clears the member fields and
                // disables the find button, and going back to the no-discount choice enables it
                // again. With points on, the find button is always enabled.
                if (ParamInfo.ISPOINT == "0")
                {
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
                // Exceptions are passed on to whatever raised the selection change, instead of
                // being shown here as CheckOutA_Load does.
                throw ex;
            }
        }
    }
}
