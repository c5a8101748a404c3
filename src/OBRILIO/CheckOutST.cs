/*
 * Sets up a Windows Forms dialog derived from BaseForm, which its summary marks as the cashier
 * checkout screen. Its controls are held as private fields. Alongside them it keeps a small amount
 * of state: the id given to the constructor, a reference to the text box currently taking input,
 * handwriting ink objects and a customer display object. The constructor builds the controls first
 * and stores the id second. Each time the window becomes active, focus returns to txtPriceF with
 * all of its text selected, and that box becomes the current one.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Win32;
using Microsoft.Reporting.WinForms;
namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 收银
    /// </summary>
    public partial class CheckOutST : BaseForm
    {
        /// <summary>
        /// Holds the id passed to the constructor. It keeps its initial empty value until the
        /// constructor body assigns it, so anything that reads it during InitializeComponent does
        /// not see the real id.
        /// </summary>
        private string id_ = "";
        private int strFlag = 0;
        //当前窗体移动的时候依赖
        //鼠标按下的位置
        private Point mouseDownPoint = Point.Empty;
        //要选中的子图片区域
        private Rectangle rect = Rectangle.Empty;
        /// <summary>
        /// Starts false, so no drag is in progress when the form opens.
        /// </summary>
        private bool isDrag = false;
        private int strGZ = 0;
        #region
        /// <summary>
        /// The text box currently taking input. The Activated handler points it at txtPriceF and
        /// paints that box light yellow, so any code that writes through txt fills the price box
        /// until txt is moved elsewhere.
        /// </summary>
        TextBox txt;
        /// <summary>
        /// Handwriting objects from the Microsoft.Ink library: an InkCollector gathers pen strokes
        /// and a RecognizerContext turns strokes into text. Both fields start null and must be
        /// assigned before use, or calls on them throw a NullReferenceException.
        /// </summary>
        Microsoft.Ink.InkCollector ic;
        Microsoft.Ink.RecognizerContext rct;

        string FullCACText = "";

        /// <summary>
        /// Built by a field initializer, so each form has its own CustomerDisplay. It is created
        /// before the constructor body runs, and so before InitializeComponent.
        /// </summary>
        CustomerDisplay disliay = new CustomerDisplay();
        /// <summary>
        /// Starts null, so a ComboItems value must be assigned before it is read.
        /// </summary>
        ComboItems cmbFangan;

        #endregion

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
        /// <summary>
        /// Designer component container; it stays null until assigned.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Stores the given id in id_ without checking it, so a null or empty id is kept exactly as
        /// passed.
        /// </summary>
        public CheckOutST(string id)
        {
            // Runs first so that every control field exists before the rest of the constructor
            // could touch it.
            InitializeComponent();
            id_ =id;
        }
       

        /// <summary>
        /// Fires on every activation, not only the first showing. Switching to another window and
        /// back therefore always resets focus and selection to the price box.
        /// </summary>
        private void CheckOutST_Activated(object sender, EventArgs e)
        {
            txtPriceF.Focus();
            // Selects from index 0 across the full length, so typing replaces the old amount
            // instead of adding to it. With the text "128.50" this is Select(0, 6), which
            // highlights all six characters. With empty text it is Select(0, 0), which only places
            // the caret.
            txtPriceF.Select(0,txtPriceF.Text.Length);
            // Repointing txt right after focusing keeps the current-box reference in step with the
            // box that actually has focus.
            txt = txtPriceF;
            // Light yellow marks the current box. This handler does not reset the color of any
            // other box, so a box highlighted earlier keeps its color.
            txt.BackColor = Color.LightYellow;
        }
       
       
    }

}
