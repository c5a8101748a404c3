/*
 * Shows a table's open check-ins and the items ordered on each, and prepares the lists used to add
 * new items. The constructor stores the table ID, and loading then fills the check-in grid, the
 * buy-type combo and the menu list, binds an empty item table, and may open a customer display on
 * a serial port. Clicking a check-in row replaces the item table with that record's lines,
 * coloured by buy flag; clicking its delete link removes the record and reloads. The form-wide
 * strFlag stops tab changes from reloading the menu while loading runs, and SHOW_FLAG records
 * whether the item grid holds loaded lines or a fresh empty table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using System.IO.Ports;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddConsumB : BaseForm
    {
        /// <summary>
        /// Item rows shown in gvConsum. The whole table is replaced, either by the empty schema
        /// from CreateConsumTable or by a query result in gvMain_CellMouseClick, so gvConsum has to
        /// be rebound after every replacement.
        /// </summary>
        DataTable dtConsum;
        /// <summary>
        /// Customer-facing display. It stays null unless Load finds a port number configured in
        /// ParamInfo.KEXIAN.
        /// </summary>
        CustomerDisplay disliay = null;
        private Label lbMenu;
        private Label txtMenu;
        private GroupBox groupBox1;
        private NumTextBox txtNum;
        private Label lbNum;
        private TextBox txtID;
        private Label lbID;
        private TabControl tabMenu;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private DataGridView gvList;
        private DataGridView gvConsum;
        private Label txtTable;
        private Label lbTable;
        private ImageButton btnAddConsum;
        private Button btnMemo;
        private ComboBox cmbType;
        private ImageList imageList1;
        private TreeView tvClass;
        private Panel pnlNum;
        private Button btnCancel;
        private NumTextBox txtNumP;
        private Button btnAdd;
        private Label lbNumP;
        private ContextMenuStrip cMenu;
        private DataGridViewTextBoxColumn MenuID0;
        private DataGridViewTextBoxColumn MenuName0;
        private DataGridViewTextBoxColumn UnitName0;
        private DataGridViewTextBoxColumn SPrice0;
        private DataGridViewTextBoxColumn Stock0;
        private DataGridViewTextBoxColumn IsGuqing0;
        private DataGridViewTextBoxColumn IsStock0;
        private DataGridViewTextBoxColumn CPrice0;
        private DataGridViewTextBoxColumn MPrice0;
        private DataGridViewTextBoxColumn Rate0;
        private DataGridViewTextBoxColumn MenuType0;
        private DataGridViewTextBoxColumn PlaceID0;
        private DataGridViewTextBoxColumn UnitID0;
        private DataGridViewTextBoxColumn ClassID0;
        private DataGridViewTextBoxColumn ClassName0;
        private DataGridViewTextBoxColumn IsCompo0;
        private DataGridViewTextBoxColumn AutoCol;
        private Button btnDeposit;
        private Button button1;
        private DataGridViewTextBoxColumn States;
        private DataGridViewTextBoxColumn MenuID;
        private DataGridViewTextBoxColumn MenuName;
        private DataGridViewTextBoxColumn SPrice;
        private DataGridViewTextBoxColumn Counts;
        private DataGridViewTextBoxColumn Price;
        private DataGridViewTextBoxColumn BuyFlag;
        private DataGridViewTextBoxColumn BuyFlagName;
        private DataGridViewTextBoxColumn UnitName;
        private DataGridViewTextBoxColumn ClassName;
        private DataGridViewTextBoxColumn InDate;
        private DataGridViewTextBoxColumn InUser;
        private DataGridViewTextBoxColumn UnitID;
        private DataGridViewTextBoxColumn ClassID;
        private DataGridViewTextBoxColumn CPrice;
        private DataGridViewTextBoxColumn MPrice;
        private DataGridViewTextBoxColumn Rate;
        private DataGridViewTextBoxColumn PlaceID;
        private DataGridViewTextBoxColumn InFlag;
        private DataGridViewTextBoxColumn Memos;
        private DataGridViewTextBoxColumn TargetID;
        private DataGridViewTextBoxColumn OrderNo;
        private DataGridViewTextBoxColumn IsStock;
        private DataGridViewTextBoxColumn MenuType;
        private DataGridView gvMain;
        private Label label3;
        private NumTextBox txtMan;
        private Label txtYajin;
        private Label lbYajin;
        private ImageButton btnOK;
        private Label txtPriceY;
        private Label lbPriceY;
        private Label txtPrice;
        private Label lbPrice;
        private ImageButton btnCardAdd;
        private Label txtPriceL;
        private Label lbPriceL;
        private NumTextBox txtPriceF;
        private Label lbPriceF;
        private DataGridViewTextBoxColumn IsSettle;
        private DataGridViewTextBoxColumn InputID;
        private DataGridViewTextBoxColumn strTime;
        private DataGridViewLinkColumn DelMenu;
        private DataGridViewTextBoxColumn ConsumPrice;
        private DataGridViewTextBoxColumn ReceivedCash;
        private DataGridViewTextBoxColumn GuestCount;
        private DataGridViewTextBoxColumn auto;
        /// <summary>
        /// Set to 1 after a check-in's lines are loaded into gvConsum, and back to 0 when
        /// GetConsumMain resets the item table to empty.
        /// </summary>
        int SHOW_FLAG = 0;
        string id_ = ""; //桌台号
        int cMenuFlag = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Keeps the table ID for Load, which copies it into txtTable before any query reads it.
        /// </summary>
        public AddConsumB(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        private void AddConsumB_Activated(object sender, EventArgs e)
        {
            // Registers F2, F3, F5, F6 and F8 without modifiers against this form's handle, each
            // under its own id (200, 300, 500, 600, 800). This runs every time the form becomes
            // active, not only once.
            HotKey.RegisterHotKey(Handle, 200, HotKey.KeyModifiers.None, Keys.F2);
            HotKey.RegisterHotKey(Handle, 300, HotKey.KeyModifiers.None, Keys.F3);
            HotKey.RegisterHotKey(Handle, 500, HotKey.KeyModifiers.None, Keys.F5);
            HotKey.RegisterHotKey(Handle, 600, HotKey.KeyModifiers.None, Keys.F6);
            HotKey.RegisterHotKey(Handle, 800, HotKey.KeyModifiers.None, Keys.F8);
        }

        /// <summary>
        /// Holds 1 only while Load runs. tabMenu_SelectedIndexChanged returns early during that
        /// time, because Load fetches the menu list itself.
        /// </summary>
        int strFlag = 0;
        private void AddConsumB_Load(object sender, EventArgs e)
        {
            try
            {
                pnlNum.Visible = false;
                // Must come before GetConsumMain, since both of its queries filter on
                // txtTable.Text.
                txtTable.Text = id_;
                // Must be set before any control is bound. It is cleared when the load ends,
                // even if a step fails.
                strFlag = 1;
                btnMemo.Tag = "";
                // Order matters here: the open check-ins and deposit load first, then the buy
                // types, then the menu list for the current txtID text.
                GetConsumMain();
                GetAddConsumType();
                GetMenuList(txtID.Text);

                //创建料理表格
                CreateConsumTable();
                gvConsum.DataSource = dtConsum;

                //检测是否设定了副屏
                if ((ParamInfo.KEXIAN) != "0")
                {
                    // The port name is "COM" plus the configured value, so a value of "3" opens
                    // COM3. The display runs at 2400 baud with 8 data bits, and the stop-bit
                    // setting is passed as the string "One".
                    disliay = new CustomerDisplay("COM" + ParamInfo.KEXIAN, int.Parse("2400"), StopBits.One.ToString(), 8);
                    disliay.DispiayType = CustomerDispiayType.Total;
                    // Puts the current txtPriceY text on the display as the starting total.
                    disliay.DisplayData(txtPriceY.Text);
                }               
                strFlag = 0;
            }
            catch (Exception ex)
            {
                // An error from any step is shown here. Controls bound before the failure keep
                // their data.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                strFlag = 0;
            }
        }

        /// <summary>
        /// 获取营业信息
        /// </summary>
        private void GetConsumMain()
        {
            try
            {
                // Only records with IsSettle other than 1 are read, newest InputID first. Single
                // quotes in the table ID are doubled so the ID stays inside the literal: A'1
                // becomes 'A''1'. The constant DelMenu column gives each row its delete link text.
                sql = @"SELECT CASE IsSettle WHEN 0 THEN '进行收银' ELSE '已结账' END IsSettle ,InputID,StrTime,'删除' DelMenu,GuestCount,ConsumPrice,ReceivedCash FROM TBCheckIn "
                    + @" WHERE TableID='" + txtTable.Text.Replace("'", "''") + "' AND IsSettle<>1 ORDER BY InputID DESC";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                gvMain.DataSource = dt;
                if (dt.Rows.Count > 0)
                {                    
                    // Row 0 is the newest open record because of the DESC order. When the table
                    // has no open record, txtMan keeps its earlier value.
                    txtMan.Text = dt.Rows[0]["GuestCount"].ToString();
                }

                sql = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Replace("'", "''") + "'";
                // A deposit of 50 shows as "50.0". If the call returns null, Convert.ToDecimal
                // gives 0 and the text becomes "0.0".
                txtYajin.Text = Convert.ToDecimal(SqlHelper.ExecuteScalar(CommandType.Text, sql)).ToString("0.0");
                // The txtPriceL label starts out equal to the deposit.
                txtPriceL.Text = txtYajin.Text;

                //清空原料理数据
                CreateConsumTable();
                gvConsum.DataSource = dtConsum;
                SHOW_FLAG = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Handles a click in the check-in grid. The delete link asks for confirmation, removes the
        /// record and reloads. Any other cell loads that record's ordered lines into gvConsum.
        /// </summary>
        private void gvMain_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header-row clicks (index -1) do nothing.
            if (e.RowIndex < 0)
            {
                return;
            }
            else if (e.ColumnIndex >= 0 && gvMain.Columns[e.ColumnIndex].Name == "DelMenu")
            {
                if (MessageBox.Show("您确定要删除此单据的开单信息吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // After deleting, both grids are refreshed so the removed record and its lines
                    // disappear.
                    DeleteCheckInfo();
                    GetConsumMain();
                    CreateConsumTable();                  //创建料理表格
                    gvConsum.DataSource = dtConsum;
                }
            }
            else
            {
                SHOW_FLAG = 1;
                // ParamInfo.LANGUAGE_FLAG is appended to the looked-up column names to pick a
                // per-language column. States 0 to 4 map to status labels. Price is SPrice ×
                // Counts × CountFlag, so 12 × 2 × 1 gives 24. BuyFlagName is matched on the first
                // character of BuyFlag only. The constant InFlag, Memos and TargetID columns make
                // the result carry the same columns as CreateConsumTable.
                sql = @"SELECT CASE States WHEN 0 THEN '未付款' WHEN 1 THEN '已付款' WHEN 2 THEN '入厨' WHEN 3 THEN '出品' WHEN 4 THEN '上菜' END States,MenuID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + @" FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,"
                     + @"SPrice, Counts,SPrice*Counts*CountFlag Price,BuyFlag,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + @" ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,"
                    + @"(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + @" FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + @" FROM TBMenuClass WHERE ClassID=TBConsumList.ClassID) ClassName,"
                     + @"BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + @" FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,UnitID,ClassID,CPrice,MPrice,Rate,PlaceID,0 InFlag,'' Memos,'' TargetID,OrderNo,"
                     + @"(SELECT IsStock FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsStock,MenuType FROM TBConsumList "
                     + @"WHERE InputID='" + gvMain.Rows[e.RowIndex].Cells["InputID"].Value.ToString().Replace("'", "''") + "' ORDER BY OrderNo";
                // Replaces the item table with the query result, so gvConsum now shows this
                // record's lines.
                dtConsum = SqlHelper.ExecuteTables(CommandType.Text, sql);
                gvConsum.DataSource = dtConsum;

                // Grid rows are matched to table rows by index. This holds right after binding,
                // before any sorting of gvConsum.
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    // Buy flags "1" and "5" show in black, "3" and "6" in blue, and any other
                    // value in red. Flags are trimmed first, so "1 " counts as "1".
                    if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "1" || dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Black;                    
                    }
                    else if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "3" || dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "6")
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;                    
                    }
                    else
                    {
                        gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Red;                   
                    }                                       
                }
            }

        }

        /// <summary>
        /// 创建料理表格
        /// </summary>
        private void CreateConsumTable()
        {
            try
            {
                // Builds a new empty table with the same 24 columns, in the same order, as the
                // detail query in gvMain_CellMouseClick. SPrice, Counts and Price are decimal,
                // InDate is DateTime, and all the others, including CPrice, MPrice and Rate, are
                // strings.
                dtConsum = new DataTable();
                DataColumn tcol = new DataColumn("States", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("MenuID", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("MenuName", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("SPrice", typeof(decimal));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("Counts", typeof(decimal));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("Price", typeof(decimal));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("BuyFlag", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("BuyFlagName", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("UnitName", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("ClassName", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("InDate", typeof(DateTime));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("InUser", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("UnitID", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("ClassID", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("CPrice", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("MPrice", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("Rate", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("PlaceID", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("InFlag", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("Memos", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("TargetID", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("OrderNo", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("IsStock", typeof(string));
                dtConsum.Columns.Add(tcol);

                tcol = new DataColumn("MenuType", typeof(string));
                dtConsum.Columns.Add(tcol);
            }
            catch (Exception ex)
            {
                // Errors pass up to the caller. Load and GetConsumMain show them in a message box.
                throw ex;
            }
        }

        /// <summary>
        /// 获取点菜类型
        /// </summary>
        private void GetAddConsumType()
        {
            try
            {
                // Loads the BuyType entries in ItemSort order. The user sees ItemText, and
                // SelectedValue returns ItemValue.
                sql = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='BuyType' ORDER BY ItemSort";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // DataSource is assigned first, then DisplayMember and ValueMember are pointed at
                // the bound columns.
                cmbType.DataSource = dt;
                this.cmbType.DisplayMember = "ItemText";
                this.cmbType.ValueMember = "ItemValue";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void tabMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The quantity panel is hidden on every tab change, even while loading.
                pnlNum.Visible = false;
                // Skips the reload during Load, which has already fetched the menu list.
                if (strFlag == 1)
                {
                    return;
                }
                // Outside of loading, each tab switch refetches the menu list for the current
                // txtID text.
                GetMenuList(txtID.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

    }
}
