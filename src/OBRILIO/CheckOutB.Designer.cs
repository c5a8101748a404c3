namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutB : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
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
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtPriceF;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkCard;
        private System.Windows.Forms.Label txtCard;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.CheckBox chkSY;
        private System.Windows.Forms.CheckBox chkBank;
        private System.Windows.Forms.CheckBox chkCoupon;
        private System.Windows.Forms.CheckBox chkGua;
        private System.Windows.Forms.DataGridView gvConsum;
        private System.Windows.Forms.TextBox txtMemo;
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
        private System.Windows.Forms.Panel pnlCC;
        private System.Windows.Forms.Button btnCC;
        private System.Windows.Forms.Label lbCardNum;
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
        private System.Windows.Forms.Label lbMsgCC;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOKCC;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtZFCC;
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
        private System.Windows.Forms.ListBox listGZ;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnMian;
        private System.Windows.Forms.Panel pnlSY;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOKSY;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtPriceSY;
        private System.Windows.Forms.Label lbPriceSY;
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
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtInvoice;
        private System.Windows.Forms.Label lbInvoice;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label txtGuestCount;
        private System.Windows.Forms.Label lbGuestCount;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnOK;
        private System.Windows.Forms.RadioButton rdoJF;
        private System.Windows.Forms.RadioButton rdoCC;
        private System.Windows.Forms.Label txtPointCC;
        private System.Windows.Forms.Label txtMoneyCC;
        private System.Data.DataSet ds;
        private TortaVo.RENRONIX.Common.Function.CustomerDisplay disliay;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
