/*
 * A WinForms checkout window built on BaseForm: a partial class whose designer fields lay out
 * read-only value labels, discount and amount inputs, payment-method check boxes, a consumption
 * grid and several payment entry panels. The constructor builds the controls and then keeps the
 * caller's id in id_. Each time the window is activated, it puts the cursor in the final-price box
 * with all its text selected and registers the F2, F5 and F8 hot keys on its own window handle.
 * The remaining fields hold mouse-drag state, an integer mode flag starting at 0, and a
 * CustomerDisplay reference.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;


using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Holds a CustomerDisplay from the common Function namespace; nothing here assigns it, so
        /// it stays null until some other code sets it.
        /// </summary>
        private TortaVo.RENRONIX.Common.Function.CustomerDisplay disliay;
        #region 窗体设计
        
        /// <summary>
        /// Most txt-prefixed fields here are Labels, so they only show values and the user cannot
        /// type into them; input goes through the TextBox, ComboBox, CheckBox, RadioButton and
        /// NumTextBox fields.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label txtInputID;
        private System.Windows.Forms.Label lbInputID;
        private System.Windows.Forms.Label txtPrice;
        private System.Windows.Forms.Label lbPrice;
        private System.Windows.Forms.Label txtTable;
        private System.Windows.Forms.Label lbTable;
        private System.Windows.Forms.GroupBox gbDisCount;
        private System.Windows.Forms.Label txtPoint;
        private System.Windows.Forms.Label lbPoint;
        private System.Windows.Forms.Label txtName;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox txtDisCount;
        private System.Windows.Forms.Label lbCard;
        /// <summary>
        /// The discount is chosen in this ComboBox beside the txtDisCount TextBox, the only
        /// free-text field in the discount group besides the read-only labels.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDisCount;
        private System.Windows.Forms.Label lbDisCount;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label lbPriceF;
        private System.Windows.Forms.Label txtPriceY;
        private System.Windows.Forms.Label lbPriceY;
        private System.Windows.Forms.Label txtSale;
        private System.Windows.Forms.Label lbSale;
        private System.Windows.Forms.Label txtService;
        private System.Windows.Forms.Label lbService;
        private System.Windows.Forms.Label txtMin;
        private System.Windows.Forms.Label lbMin;
        private System.Windows.Forms.Label txtPriceL;
        private System.Windows.Forms.Label lbPriceL;
        /// <summary>
        /// NumTextBox for the final price; the Activated handler focuses it and selects its whole
        /// text, so the first keystroke replaces the amount instead of appending to it.
        /// </summary>
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtPriceF;
        private System.Windows.Forms.GroupBox groupBox4;
        /// <summary>
        /// Five payment check boxes (card, SY, bank, coupon, Gua), each followed by a read-only
        /// label field with a matching name.
        /// </summary>
        private System.Windows.Forms.CheckBox chkCard;
        private System.Windows.Forms.Label txtCard;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.CheckBox chkSY;
        private System.Windows.Forms.CheckBox chkBank;
        private System.Windows.Forms.CheckBox chkCoupon;
        private System.Windows.Forms.CheckBox chkGua;
        private System.Windows.Forms.DataGridView gvConsum;
        private System.Windows.Forms.TextBox txtMemo;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOK;
        private System.Windows.Forms.Label lbMemo;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label txtSy;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label txtGua;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label txtBank;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label txtCoupon;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label txtDeposit;
        private System.Windows.Forms.Label lbDeposit;
        private System.Windows.Forms.Button btnPrice;
        /// <summary>
        /// pnlCC, pnlDJJ, pnlYH, pnlGZ, pnlSY and pnlDJ each come with their own ImageButton
        /// confirm and NumTextBox amount field, grouped by name suffix; every one except pnlSY also
        /// has a txtYS label with the same suffix.
        /// </summary>
        private System.Windows.Forms.Panel pnlCC;
        private System.Windows.Forms.Button btnCC;
        private System.Windows.Forms.Label lbCardNum;
        /// <summary>
        /// txtPWCC and txtCardCC are plain TextBoxes, unlike the NumTextBox amount field txtZFCC in
        /// the same group.
        /// </summary>
        private System.Windows.Forms.TextBox txtPWCC;
        private System.Windows.Forms.Label lbPW;
        private System.Windows.Forms.TextBox txtCardCC;
        private System.Windows.Forms.Label lbNameCC;
        private System.Windows.Forms.Label txtTypeCC;
        private System.Windows.Forms.Label lbTypeCC;
        private System.Windows.Forms.Label txtNameCC;
        private System.Windows.Forms.Label lbZFCC;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label txtYSCC;
        private System.Windows.Forms.Label lbYSCC;
        private System.Windows.Forms.Label txtPointCC;
        private System.Windows.Forms.Label txtMoneyCC;
        private System.Windows.Forms.Label lbMsgCC;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOKCC;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtZFCC;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnBack;
        private System.Windows.Forms.Panel pnlDJJ;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOKDJJ;
        private System.Windows.Forms.Label lbMsgDJJ;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtZFDJJ;
        private System.Windows.Forms.Label lbZFDJJ;
        private System.Windows.Forms.Label txtYSDJJ;
        private System.Windows.Forms.Label lbYSDJJ;
        private System.Windows.Forms.Panel pnlYH;
        private System.Windows.Forms.TextBox txtNunYH;
        private System.Windows.Forms.Label lbNumYH;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOKYH;
        private System.Windows.Forms.Label lbMsgYH;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtZFYH;
        private System.Windows.Forms.Label lbZFYH;
        private System.Windows.Forms.Label txtYSYH;
        private System.Windows.Forms.Label lbYSYH;
        private System.Windows.Forms.Panel pnlGZ;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOKGZ;
        private System.Windows.Forms.Label lbMsgGZ;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtZFGZ;
        private System.Windows.Forms.Label lbZFGZ;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label txtYSGZ;
        private System.Windows.Forms.Label lbYSGZ;
        private System.Windows.Forms.Label txtMoneyGZ;
        private System.Windows.Forms.Label lbMoneyGZ;
        private System.Windows.Forms.Label txtMaxGZ;
        private System.Windows.Forms.Label lbMaxGZ;
        private System.Windows.Forms.Label txtTelGZ;
        private System.Windows.Forms.Label lbTelGZ;
        private System.Windows.Forms.Label txtNameGZ;
        private System.Windows.Forms.Label lbNameGZ;
        private System.Windows.Forms.Label lbCompanyGZ;
        private System.Windows.Forms.TextBox txtCompanyGZ;
        /// <summary>
        /// listGZ is a ListBox next to the txtCompanyGZ TextBox, the only list control among the
        /// fields.
        /// </summary>
        private System.Windows.Forms.ListBox listGZ;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnMian;
        private System.Windows.Forms.Panel pnlSY;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOKSY;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtPriceSY;
        private System.Windows.Forms.Label lbPriceSY;
        /// <summary>
        /// Nineteen text columns, from TableID through OrderNo, that belong with the gvConsum grid.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn TableID;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn Counts;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn Price;
        private System.Windows.Forms.DataGridViewTextBoxColumn BuyFlagName;
        private System.Windows.Forms.DataGridViewTextBoxColumn InUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn InTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassID;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsDiscount;
        private System.Windows.Forms.DataGridViewTextBoxColumn BuyFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn CountFlag;
        private System.Windows.Forms.DataGridViewTextBoxColumn CPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn MPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn InputID;
        private System.Windows.Forms.DataGridViewTextBoxColumn OrderNo;
        private System.Windows.Forms.Panel pnlDJ;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOKDJ;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtJEDJ;
        private System.Windows.Forms.Label lbJEDJ;
        private System.Windows.Forms.TextBox txtMemoDJ;
        private System.Windows.Forms.Label lbMemoDJ;
        private System.Windows.Forms.Label txtYSDJ;
        private System.Windows.Forms.Label lbYSDJ;
        /// <summary>
        /// txtInvoice uses NumTextBox, the same control type as the amount fields, rather than a
        /// plain TextBox.
        /// </summary>
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtInvoice;
        private System.Windows.Forms.Label lbInvoice;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label txtGuestCount;
        private System.Windows.Forms.Label lbGuestCount;
        /// <summary>
        /// The only two radio buttons on the form, rdoJF and rdoCC.
        /// </summary>
        private System.Windows.Forms.RadioButton rdoJF;
        private System.Windows.Forms.RadioButton rdoCC;

        #endregion

        /// <summary>
        /// InitializeComponent runs first so every designer control exists before the constructor
        /// finishes; the id is then copied into id_ unchanged, with no check for null or empty.
        /// </summary>
        public CheckOutS(string id)
        {
      
            InitializeComponent();

            id_ = id;

           
        }
        
        /// <summary>
        /// Runs on every activation, not just the first show, so the focus, selection and hot-key
        /// steps repeat whenever the window regains focus.
        /// </summary>
        private void CheckOutS_Activated(object sender, System.EventArgs e)
        {
            txtPriceF.Focus();
            // Selecting from 0 to the current text length highlights the whole amount; for a box
            // holding "128.50", characters 0 through 6 are selected.
            txtPriceF.Select(0, txtPriceF.Text.Length);
            // Each key is registered with no modifier and its own id (200, 500, 800) against this
            // window's Handle, so the ids are what tell the three keys apart.
            HotKey.RegisterHotKey(this.Handle, 200, HotKey.KeyModifiers.None, Keys.F2);//注册拆分热键
            HotKey.RegisterHotKey(this.Handle, 500, HotKey.KeyModifiers.None, Keys.F5);//优惠热键
            HotKey.RegisterHotKey(this.Handle, 800, HotKey.KeyModifiers.None, Keys.F8);//优惠热键
             
        }
        /// <summary>
        /// Starts as Point.Empty, which is (0,0); with rect and isDrag below it makes up the
        /// drag-selection state, so the three fields need to be reset together.
        /// </summary>
        private Point mouseDownPoint = Point.Empty;

		//绘制选择框  
		private Rectangle rect = Rectangle.Empty;

		//拖动标志，当鼠标拖动时为真  
		private bool isDrag = false;


        /// <summary>
        /// Starts as an empty string so it is never null before the constructor stores the caller's
        /// id.
        /// </summary>
        private string id_ = "";


        //0现,1记,2挂


        private int strFlag = 0;

        /// <summary>
        /// Starts null, as the designer's component container does.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// A separate integer from strFlag that also starts at 0; it does not share strFlag's
        /// listed codes.
        /// </summary>
        private int strGZ = 0;
    }
}
