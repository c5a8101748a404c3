/*
 * Manages a dining table's open bills and menu picking on one form. Loading puts the table id into
 * txtTable, fills the open-bill grid gvMain, fills the add-type combo and the menu picker, then
 * binds an empty consumption table to gvConsum. Clicking a gvMain row does one of three things: it
 * opens checkout, it deletes the bill, or it loads that bill's lines into dtConsum. The menu
 * picker runs in two modes: a code search grid (gvList) on tab 0, or a class tree (tvClass) on the
 * other tab. Typing in txtID or switching tabs rebuilds the picker, except while strFlag is 1.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Drawing.Printing;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using System.IO.Ports;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddConsumA : BaseForm
    {
        /// <summary>
        /// Reused as the SQL text for every query below, so each method overwrites it before
        /// executing.
        /// </summary>
        string b = "";
        GlovalFunction d = new GlovalFunction();
        GlovalFunction dal = new GlovalFunction();
        GlovalFunction DateFunc = new GlovalFunction();
        string sql = "";
        string sql2 = "";
        string strSql = "";
        string strSQL = "";
        /// <summary>
        /// Set to 0 whenever gvConsum is reset to an empty table and to 1 after a stored bill's
        /// lines are loaded into it.
        /// </summary>
        int SHOW_FLAG = 0;
        /// <summary>
        /// Table id passed to the constructor; the load handler copies it into txtTable, which
        /// every bill query filters on.
        /// </summary>
        string id_ = "";
        /// <summary>
        /// While strFlag is 1, the text-changed and tab-changed handlers return early instead of
        /// rebuilding the menu picker.
        /// </summary>
        int strFlag = 0, cMenuFlag = 0;

        //构造函数 
        public AddConsumA(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        // The touch twin AddConsumAT opens CheckOutAT here instead.
        protected virtual Form CreateCheckOut(string id)
        {
            // The caller only uses the returned form's ShowDialog result: DialogResult.OK triggers
            // a reload of the bill list, deposit and consumption grid.
            return new CheckOutA(id);
        }

        //激活窗口即注册热键 
        private void AddConsumA_Activated(object sender, EventArgs e)
        {
            // Ids 200, 300, 500 and 800 are tied to F2, F3, F5 and F8 with no modifier key;
            // registration happens again each time the form is activated.
            TortaVo.RENRONIX.Common.Function.HotKey.RegisterHotKey(this.Handle, 200, TortaVo.RENRONIX.Common.Function.HotKey.KeyModifiers.None, Keys.F2);//结账收银
            TortaVo.RENRONIX.Common.Function.HotKey.RegisterHotKey(this.Handle, 300, TortaVo.RENRONIX.Common.Function.HotKey.KeyModifiers.None, Keys.F3);//点菜入厨
            TortaVo.RENRONIX.Common.Function.HotKey.RegisterHotKey(this.Handle, 500, TortaVo.RENRONIX.Common.Function.HotKey.KeyModifiers.None, Keys.F5);//退出
            TortaVo.RENRONIX.Common.Function.HotKey.RegisterHotKey(this.Handle, 800, TortaVo.RENRONIX.Common.Function.HotKey.KeyModifiers.None, Keys.F8);//称重
        }

        //加载页面
        private void AddConsumA_Load(object sender, EventArgs e)
        {
            try
            {
                pnlNum.Visible = false;
                // txtTable must hold the table id before GetConsumMain runs, because its queries
                // read the id from this box.
                this.txtTable.Text = id_;
                // Raised so that handlers fired while the controls are filled skip their own
                // picker rebuild; GetMenuList is called explicitly below instead.
                strFlag = 1;
                btnMemo.Tag = "";
                GetConsumMain();
                GetAddConsumType();
                // On first load txtID is normally empty, so in code mode the LIKE '%%' filter
                // lists every saleable item.
                GetMenuList(txtID.Text);
                CreateConsumTable();
                gvConsum.DataSource = dtConsum;
                if (ParamInfo.KEXIAN != "0")
                {
                    // ParamInfo.KEXIAN is used as the port number, e.g. "3" gives "COM3", opened
                    // at 2400 baud with one stop bit and 8 data bits; the value "0" skips the
                    // display.
                    disliay = new CustomerDisplay("COM" + ParamInfo.KEXIAN, Convert.ToInt32("2400"), StopBits.One.ToString(), 8);
                    disliay.DispiayType = CustomerDispiayType.Total;
                    disliay.DisplayData(txtPrice.Text);

                   
                }
                strFlag = 0;

                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        //获取单据抬头信息
        private void GetConsumMain()
        {
            try
            {
                // Lists the table's bills with IsSettle<>1, newest first by InputID. IsSettle 0 is
                // shown as the checkout label, and any other value is shown as "已结账" (settled).
                // The constant '删除' column gives each row a delete cell. Single quotes in the
                // table id are doubled so the value stays inside the SQL string literal.
                b = "SELECT CASE IsSettle WHEN 0 THEN '进行收银' ELSE '已结账' END IsSettle "
                        + ",InputID,StrTime,'删除' DelMenu,GuestCount,ConsumPrice,ReceivedCash "
                        + "FROM TBCheckIn "
                        + " WHERE TableID='" + txtTable.Text.Replace("'", "''") + "' AND IsSettle<>1 ORDER BY InputID DESC";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, b);
                gvMain.DataSource = dt;
                if (dt.Rows.Count > 0)
                {
                    // Row 0 is the newest bill because of the DESC order, so its guest count is
                    // shown; with no rows txtMan keeps its previous text.
                    txtMan.Text = dt.Rows[0]["GuestCount"].ToString();
                    
                }

                b = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Replace("'", "''") + "'";
                // Formatted to one decimal, e.g. 150 becomes "150.0" and 12.34 becomes "12.3". A
                // null scalar converts to 0 and shows "0.0"; a DBNull value would throw and be
                // caught below.
                txtYajin.Text = Convert.ToDecimal(SqlHelper.ExecuteScalar(CommandType.Text, b)).ToString("0.0");
                // Clears any previously shown bill lines: a fresh empty table is created and
                // rebound, because CreateConsumTable replaces the dtConsum reference.
                CreateConsumTable();
                gvConsum.DataSource = dtConsum;
                SHOW_FLAG = 0;

                

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //选中某张单据
        private void gvMain_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header clicks give RowIndex or ColumnIndex -1, so they are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // The clicked column decides the action: the status column opens checkout, DelMenu
            // deletes the bill, and any other column loads the bill's lines.
            if (this.gvMain.Columns[e.ColumnIndex].Name == "IsSettle")
            {
                // Compares against the same literal the bill query produces, so the two strings
                // must stay identical. Because that query already drops IsSettle=1, this branch
                // catches any other non-zero status.
                if (this.gvMain.Rows[e.RowIndex].Cells["IsSettle"].Value.ToString() == "已结账")
                {
                    MessageBox.Show("因此单据已进行了结账，不能重复进行收银！","提示",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                    return;
                }

                // The clicked row's InputID identifies which bill the checkout form settles.
                Form checkOutA = CreateCheckOut(this.gvMain.Rows[e.RowIndex].Cells["InputID"].Value.ToString());
                if (checkOutA.ShowDialog() == DialogResult.OK)
                {
                    // Only an OK result refreshes the view. The query repeats GetConsumMain's bill
                    // query but leaves txtMan untouched.
                    b = "SELECT CASE IsSettle WHEN 0 THEN '进行收银' ELSE '已结账' END IsSettle "
                       + ",InputID,StrTime,'删除' DelMenu,GuestCount,ConsumPrice,ReceivedCash "
                       + "FROM TBCheckIn "
                       + " WHERE TableID='" + txtTable.Text.Replace("'", "''") + "' AND IsSettle<>1 ORDER BY InputID DESC";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, b);
                    gvMain.DataSource = dt;

                    CreateConsumTable();
                    gvConsum.DataSource = dtConsum;
                    b = "SELECT Deposit FROM TBTableList WHERE TableID='" + txtTable.Text.Replace("'", "''") + "'";
                    txtYajin.Text = Convert.ToDecimal(SqlHelper.ExecuteScalar(CommandType.Text, b)).ToString("0.0");

                    SHOW_FLAG = 0;
                }


            }
            else if (this.gvMain.Columns[e.ColumnIndex].Name == "DelMenu")
            {
                if (MessageBox.Show("您确定要删除此单据的开单信息吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // DeleteCheckInfo runs first; then GetConsumMain reloads the bill list, the
                    // deposit and an empty consumption grid.
                    DeleteCheckInfo();
                    GetConsumMain();
                    CreateConsumTable();
                    gvConsum.DataSource = dtConsum;
                }
            }
            else
            {
                SHOW_FLAG = 1;
                // Loads the bill's lines in OrderNo order. States 0–4 map to labels, and other
                // values come back NULL. Price is SPrice*Counts*CountFlag; for example, 12.5 × 2 ×
                // 1 gives 25. BuyFlagName is looked up from the first character of BuyFlag.
                // ParamInfo.LANGUAGE_FLAG is appended to name columns to pick the localized one.
                // InFlag, Memos and TargetID are constants, so the result has the same 24 column
                // names, in the same order, as CreateConsumTable.
                b = "SELECT CASE States WHEN 0 THEN '未付款' WHEN 1 THEN '已付款' WHEN 2 THEN '入厨' WHEN 3 THEN '出品' WHEN 4 THEN '上菜' END States,MenuID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,SPrice, "
                        + "Counts,SPrice*Counts*CountFlag Price,BuyFlag,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,"
                        + "(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG
                        + " FROM TBMenuClass WHERE ClassID=TBConsumList.ClassID) ClassName,BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,UnitID,ClassID,CPrice,MPrice,Rate,PlaceID,0 InFlag,'' Memos,'' TargetID,OrderNo,(SELECT IsStock FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) IsStock,MenuType FROM TBConsumList "
                        + " WHERE InputID='" + this.gvMain.Rows[e.RowIndex].Cells["InputID"].Value.ToString().Replace("'", "''") + "' ORDER BY OrderNo";
                // Replaces the shared dtConsum with the query result, so later code that works on
                // dtConsum sees the loaded bill rather than an empty table.
                dtConsum = SqlHelper.ExecuteTables(CommandType.Text, b);
                this.gvConsum.DataSource = dtConsum;

                // Grid row i is coloured from table row i; this pairing holds because the grid was
                // just bound and not sorted.
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    // Trim lets padded flag values such as "1 " match. Flags "1" and "5" show
                    // black, "3" shows blue, and every other value, empty included, shows red.
                    if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "1" || dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "5")
                    {
                        this.gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Black;
                    }
                    else if (dtConsum.Rows[i]["BuyFlag"].ToString().Trim() == "3")
                    {
                        this.gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Blue;
                    }
                    else
                    {
                        this.gvConsum.Rows[i].DefaultCellStyle.ForeColor = Color.Red;
                    }
                }
            }
        }

        //创建开单内存表
        private void CreateConsumTable()
        {
            try
            {
                // Builds a new, empty table with 24 columns. SPrice, Counts and Price are decimal,
                // InDate is DateTime, and all others, including CPrice, MPrice and Rate, are
                // strings. Callers must rebind gvConsum afterwards, since the old reference is
                // dropped.
                dtConsum = new DataTable();
                DataColumn dc = new DataColumn("States", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MenuID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MenuName", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("SPrice", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Counts", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Price", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("BuyFlag", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("BuyFlagName", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("UnitName", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("ClassName", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("InDate", typeof(DateTime));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("InUser", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("UnitID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("ClassID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("CPrice", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MPrice", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Rate", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("PlaceID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("InFlag", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("Memos", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("TargetID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("OrderNo", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("IsStock", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MenuType", typeof(string));
                dtConsum.Columns.Add(dc);
            }
            catch (Exception ex)
            {
                // Rethrown so that the calling handler's catch shows the message.
                throw ex;
            }
        }

        //手菜类型
        private void GetAddConsumType()
        {
            try
            {
                // Fills the type combo from TBComboList rows with ListName 'BuyType', ordered by
                // ItemSort; the localized text is displayed and ItemValue is the selected value.
                b = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList "
                    + "WHERE ListName='BuyType' ORDER BY ItemSort";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, b);

                cmbType.DataSource = dt;
                cmbType.DisplayMember = "ItemText";
                cmbType.ValueMember = "ItemValue";
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //切换菜类型
        private void tabMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Any menu navigation hides the number panel first, even when the rebuild is
                // skipped.
                pnlNum.Visible = false;
                if (strFlag == 1)
                {
                    return;
                }
                // Rebuilds the picker for the newly selected tab, using whatever code is already
                // typed.
                GetMenuList(txtID.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //加载菜单
        private void GetMenuList(string menuId)
        {
            try
            {
                pnlNum.Visible = false;
                // Tab 0 is the code search grid; any other tab builds the class tree.
                if (tabMenu.SelectedIndex == 0)//按编号查看
                {
                    string safeMenuId = menuId.Replace("'", "''");
                    // Matches the typed text anywhere in MenuID or QueryID, not only at the start:
                    // "12" matches "A123" and "012". Only items with IsSale=1, IsStop=0 and
                    // UseYn=0 are listed. Stock and the sale flag come from TBPlaceGoods. When
                    // PlaceID has no comma, CHARINDEX returns 0 and the item's own place is used;
                    // for a list such as "1,3", ParamInfo.PLACE_ID is used instead. Column aliases
                    // end in "0" to match gvList's columns.
                    b = "SELECT MenuID MenuID0,MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName0,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitName0,SPrice SPrice0,CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END Stock0,CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END IsGuqing0,IsStock IsStock0,CPrice CPrice0,MPrice MPrice0,Rate Rate0,PlaceID PlaceID0,UnitID UnitID0,ClassID ClassID0,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName0,IsCompo IsCompo0 FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0 AND (MenuID LIKE '%" + safeMenuId + "%' OR QueryID  LIKE '%" + safeMenuId + "%') ORDER BY OrderID";
                    gvList.DataSource = SqlHelper.ExecuteTables(CommandType.Text, b);
                    // The first result is preselected and its name echoed into txtMenu, which the
                    // arrow-key handler relies on when it reads SelectedRows[0]. No result clears
                    // txtMenu.
                    if (gvList.Rows.Count > 0)
                    {
                        txtMenu.Text = gvList.Rows[0].Cells["MenuName0"].Value.ToString();
                        gvList.Rows[0].Selected = true;
                    }
                    else
                    {
                        txtMenu.Text = "";
                    }
                }
                else//按分类查看
                {
                    TreeNode rootNode = new TreeNode(), childNode = new TreeNode(), subNode = new TreeNode();
                    TreeNode SelectTree = null;

                    // The whole tree is rebuilt from scratch on every call.
                    tvClass.Nodes.Clear();
                    // Loads all saleable items without the code filter; grouping and matching are
                    // done in memory. QueryID and IsHotMenu are added for the prefix match and the
                    // recommended group.
                    b = "SELECT MenuID ,QueryID,MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitName,SPrice ,CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END Stock,CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END IsGuqing,IsStock,CPrice,MPrice,Rate,PlaceID,UnitID,ClassID,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,IsCompo,IsHotMenu  FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0 " +
                        " ORDER BY OrderID";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, b);

                    // ClassID 1 and 2 are left out of the class list; ClassID 2 items get their
                    // own set-meal group below.
                    b = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName,ParentID,OrderID FROM TBMenuClass WHERE ClassID<>1 AND ClassID<>2 AND UseYn=0";
                    DataTable dt2 = SqlHelper.ExecuteTables(CommandType.Text, b);
                    DataRow[] row;
                    DataRow[] rows;

                    // Items flagged IsHotMenu form a "推荐菜" (recommended) group placed first. Such
                    // an item also appears again under its own class.
                    row = dt.Select("IsHotMenu=1");
                    if (row.Length > 0)//有特别推荐
                    {
                        rootNode = new TreeNode("推荐菜", 0, 0);
                        rootNode.Tag = "";

                        for (int i = 0; i < row.Length; i++)
                        {
                            // Image index 0 marks group nodes and 1/2 mark item nodes. The label
                            // is the name, three spaces, then ￥ and the price.
                            childNode = new TreeNode(row[i]["MenuName"].ToString() + "   ￥" + row[i]["SPrice"].ToString(), 1, 2);
                            // The tag holds 15 fields joined with '|': MenuID, MenuName, UnitName,
                            // SPrice, Stock, IsGuqing, IsStock, CPrice, MPrice, Rate, PlaceID,
                            // ClassID, ClassName, UnitID, IsCompo. Readers split on '|' by
                            // position, so the order must be kept. Group nodes get an empty tag
                            // instead.
                            childNode.Tag = row[i]["MenuID"].ToString() + "|" + row[i]["MenuName"].ToString() + "|" + row[i]["UnitName"].ToString() + "|" + row[i]["SPrice"].ToString() + "|" + row[i]["Stock"].ToString() + "|" + row[i]["IsGuqing"].ToString() + "|" + row[i]["IsStock"].ToString() + "|" + row[i]["CPrice"].ToString() + "|" + row[i]["MPrice"].ToString() + "|" + row[i]["Rate"].ToString() + "|" + row[i]["PlaceID"].ToString() + "|" + row[i]["ClassID"].ToString() + "|" + row[i]["ClassName"].ToString() + "|" + row[i]["UnitID"].ToString() + "|" + row[i]["IsCompo"].ToString();
                            // The first item whose MenuID starts with the typed text wins. For
                            // example, with "10", "1005" matches but "2100" does not. The length
                            // check keeps Substring from throwing on shorter ids, and the test is
                            // skipped for blank input.
                            if (SelectTree == null && menuId.Trim().Length > 0)
                            {
                                if (row[i]["MenuID"].ToString().Trim().Length >= menuId.Length)
                                {
                                    if (row[i]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
                                    {
                                        SelectTree = childNode;
                                    }
                                }
                            }
                            // If the MenuID did not match, QueryID gets the same prefix test; once
                            // SelectTree is set, later items are no longer tested.
                            if (SelectTree == null && menuId.Trim().Length > 0)
                            {
                                if (row[i]["QueryID"].ToString().Trim().Length >= menuId.Length)
                                {
                                    if (row[i]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
                                    {
                                        SelectTree = childNode;
                                    }
                                }
                            }
                            rootNode.Nodes.Add(childNode);
                        }
                        tvClass.Nodes.Add(rootNode);
                    }

                    row = dt.Select("ClassID=2");
                    if (row.Length > 0)//有套餐
                    {
                        // "套餐" (set meal) group for ClassID 2 items, built after the recommended
                        // group so a recommended match is found first.
                        rootNode = new TreeNode("套餐", 0, 0);
                        rootNode.Tag = "";

                        for (int i = 0; i < row.Length; i++)
                        {
                            childNode = new TreeNode(row[i]["MenuName"].ToString() + "   ￥" + row[i]["SPrice"].ToString(), 1, 2);
                            // Set meals keep the 15-field layout, but unit is fixed as "套", the
                            // MPrice slot carries SPrice, and the UnitID slot is "0".
                            childNode.Tag = row[i]["MenuID"].ToString() + "|" + row[i]["MenuName"].ToString() + "|套|" + row[i]["SPrice"].ToString() + "|" + row[i]["Stock"].ToString() + "|" + row[i]["IsGuqing"].ToString() + "|" + row[i]["IsStock"].ToString() + "|" + row[i]["CPrice"].ToString() + "|" + row[i]["SPrice"].ToString() + "|" + row[i]["Rate"].ToString() + "|" + row[i]["PlaceID"].ToString() + "|" + row[i]["ClassID"].ToString() + "|" + row[i]["ClassName"].ToString() + "|0|" + row[i]["IsCompo"].ToString();
                            if (SelectTree == null && menuId.Trim().Length > 0)
                            {
                                if (row[i]["MenuID"].ToString().Trim().Length >= menuId.Length)
                                {
                                    if (row[i]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
                                    {
                                        SelectTree = childNode;
                                    }
                                }
                            }
                            if (SelectTree == null && menuId.Trim().Length > 0)
                            {
                                if (row[i]["QueryID"].ToString().Trim().Length >= menuId.Length)
                                {
                                    if (row[i]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
                                    {
                                        SelectTree = childNode;
                                    }
                                }
                            }
                            rootNode.Nodes.Add(childNode);
                        }
                        tvClass.Nodes.Add(rootNode);
                    }


                    // A class whose ParentID equals its own ClassID is treated as a top-level
                    // class.
                    rows = dt2.Select("ClassID=ParentID");
                    for (int i = 0; i < rows.Length; i++)
                    {
                        rootNode = new TreeNode(rows[i]["ClassName"].ToString(), 0, 0);
                        rootNode.Tag = "";
                        // Subclasses are rows pointing at this class as parent, excluding the
                        // class itself. The tree goes two class levels deep.
                        row = dt2.Select("ParentID=" + rows[i]["ClassID"].ToString() + " AND ParentID<>ClassID");
                        // When a top class has subclasses, only the subclasses' items are listed
                        // under it; otherwise the class's own items are listed directly.
                        if (row.Length > 0)//二级
                        {
                            for (int j = 0; j < row.Length; j++)
                            {
                                childNode = new TreeNode(row[j]["ClassName"].ToString(), 0, 0);
                                childNode.Tag = "";
                                DataRow[] rws = dt.Select("ClassID=" + row[j]["ClassID"].ToString());
                                for (int k = 0; k < rws.Length; k++)
                                {
                                    subNode = new TreeNode(rws[k]["MenuName"].ToString() + "   ￥" + rws[k]["SPrice"].ToString(), 1, 2);
                                    subNode.Tag = rws[k]["MenuID"].ToString() + "|" + rws[k]["MenuName"].ToString() + "|" + rws[k]["UnitName"].ToString() + "|" + rws[k]["SPrice"].ToString() + "|" + rws[k]["Stock"].ToString() + "|" + rws[k]["IsGuqing"].ToString() + "|" + rws[k]["IsStock"].ToString() + "|" + rws[k]["CPrice"].ToString() + "|" + rws[k]["MPrice"].ToString() + "|" + rws[k]["Rate"].ToString() + "|" + rws[k]["PlaceID"].ToString() + "|" + rws[k]["ClassID"].ToString() + "|" + rws[k]["ClassName"].ToString() + "|" + rws[k]["UnitID"].ToString() + "|" + rws[k]["IsCompo"].ToString();
                                    if (SelectTree == null && menuId.Trim().Length > 0)
                                    {
                                        if (rws[k]["MenuID"].ToString().Trim().Length >= menuId.Length)
                                        {
                                            if (rws[k]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
                                            {
                                                SelectTree = subNode;
                                            }
                                        }
                                    }
                                    if (SelectTree == null && menuId.Trim().Length > 0)
                                    {
                                        if (rws[k]["QueryID"].ToString().Trim().Length >= menuId.Length)
                                        {
                                            if (rws[k]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
                                            {
                                                SelectTree = subNode;
                                            }
                                        }
                                    }
                                    childNode.Nodes.Add(subNode);
                                }
                                rootNode.Nodes.Add(childNode);
                            }
                        }
                        else//一级
                        {
                            row = dt.Select("ClassID=" + rows[i]["ClassID"].ToString());
                            for (int j = 0; j < row.Length; j++)
                            {
                                childNode = new TreeNode(row[j]["MenuName"].ToString() + "   ￥" + row[j]["SPrice"].ToString(), 1, 2);
                                childNode.Tag = row[j]["MenuID"].ToString() + "|" + row[j]["MenuName"].ToString() + "|" + row[j]["UnitName"].ToString() + "|" + row[j]["SPrice"].ToString() + "|" + row[j]["Stock"].ToString() + "|" + row[j]["IsGuqing"].ToString() + "|" + row[j]["IsStock"].ToString() + "|" + row[j]["CPrice"].ToString() + "|" + row[j]["MPrice"].ToString() + "|" + row[j]["Rate"].ToString() + "|" + row[j]["PlaceID"].ToString() + "|" + row[j]["ClassID"].ToString() + "|" + row[j]["ClassName"].ToString() + "|" + row[j]["UnitID"].ToString() + "|" + row[j]["IsCompo"].ToString();
                                if (SelectTree == null && menuId.Trim().Length > 0)
                                {
                                    if (row[j]["MenuID"].ToString().Trim().Length >= menuId.Length)
                                    {
                                        if (row[j]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
                                        {
                                            SelectTree = childNode;
                                        }
                                    }
                                }
                                if (SelectTree == null && menuId.Trim().Length > 0)
                                {
                                    if (row[j]["QueryID"].ToString().Trim().Length >= menuId.Length)
                                    {
                                        if (row[j]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
                                        {
                                            SelectTree = childNode;
                                        }
                                    }
                                }
                                rootNode.Nodes.Add(childNode);
                            }
                        }
                        tvClass.Nodes.Add(rootNode);

                        // Checked after each top class is added, so the matched node is always
                        // already in the tree when selected; a match from the recommended or
                        // set-meal group is applied here as well.
                        if (SelectTree != null)
                        {
                            tvClass.SelectedNode = SelectTree;

                            // Field 1 of the tag is the menu name, shown in txtMenu.
                            string[] temp = SelectTree.Tag.ToString().Split('|');

                            txtMenu.Text = temp[1];
                        }
                        else
                        {
                            txtMenu.Text = "";
                        }
                    }
                }
                // Focus returns to txtID so the user can keep typing after each rebuild.
                txtID.Focus();
            }
            catch (Exception ex)
            {
                // Rethrown so the calling handler shows the message.
                throw ex;
            }
        }

        //文本框开始输入
        private void txtID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Every keystroke requeries the database and rebuilds the picker for the current
                // tab, unless strFlag is 1.
                pnlNum.Visible = false;
                if (strFlag == 1)
                {
                    return;
                }
                GetMenuList(txtID.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        //文本框键盘上下键
        private void txtID_KeyDown(object sender, KeyEventArgs e)
        {
            pnlNum.Visible = false;
            // Key 38 is up, 40 is down and 13 is Enter.
            if (tabMenu.SelectedIndex == 0)//按编号查看
            {
                // SelectedRows[0] is safe here only because GetMenuList selects row 0 whenever the
                // grid has rows.
                if (gvList.Rows.Count > 0)
                {
                    if (e.KeyValue == 38)//上
                    {
                        // Moves the selection up unless it is already on the first row, and echoes
                        // the new row's name.
                        if (gvList.SelectedRows[0].Index > 0)
                        {
                            gvList.Rows[gvList.SelectedRows[0].Index - 1].Selected = true;
                            txtMenu.Text = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                        }
                        // Marking the key handled and selecting all text keeps the caret in txtID,
                        // so the next typed code replaces the old one.
                        e.Handled = true;
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                    }
                    else if (e.KeyValue == 40)//下
                    {
                        // Moves the selection down unless it is already on the last row: with 5
                        // rows and index 4 selected, 5 > 5 fails and nothing moves.
                        if (gvList.Rows.Count > gvList.SelectedRows[0].Index + 1)
                        {
                            gvList.Rows[gvList.SelectedRows[0].Index + 1].Selected = true;
                            txtMenu.Text = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                        }
                        e.Handled = true;
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                    }
                    else if (e.KeyValue == 13)//enter
                    {
                        // Enter moves to the quantity box with its text selected, ready to be
                        // overwritten.
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                    }
                }
            }
            else//按分类查看
            {
                // In tree mode the arrow keys only keep focus and selection in txtID; the tree's
                // selected node is not changed.
                if (e.KeyValue == 38)//上
                {
                    
                    e.Handled = true;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 40)//下
                {
                   
                    e.Handled = true;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 13)//enter
                {
                    // Enter moves to the quantity box just as in code mode.
                    txtNum.Focus();
                    txtNum.Select(0, txtNum.Text.Length);
                    
                }
            }
        }
    }
}
