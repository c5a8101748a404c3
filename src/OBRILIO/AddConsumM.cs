/*
 * Shows a delivery order that arrives as one delimited message as an editable cart, and settles
 * it. Load parses the message into phone, address, fees and pre-ordered dishes and fills dtConsum,
 * the table behind gvConsum. The operator then adds lines from the code list or the category tree,
 * and can reprice every line by choosing a discount scheme. txtPriceX sums the line prices,
 * txtPriceS holds the delivery fee and txtPriceF normally holds their total. strFlag at 1 mutes
 * the change handlers while Load runs, and pnlNum.Visible tells AddConsum which quantity box to
 * read. AddConsums writes the check-in, order lines, stock, take-away and customer records, and
 * prints the tickets.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Net;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddConsumM : BaseForm
    {
        /// <summary>
        /// Supplies server time through GetServerTime for line timestamps, the InputID date, the
        /// business date and the shift. The discount weekday and date-window checks use the local
        /// DateTime.Now instead.
        /// </summary>
        GlovalFunction _time = new GlovalFunction();
        /// <summary>
        /// Scratch text shared by every query on this form. Each method assigns it just before
        /// executing it. A nested call, such as GetZPrice inside Load's loop, overwrites it only
        /// after the outer query has already run.
        /// </summary>
        string strSql = "";
        private System.Media.SoundPlayer player;
        /// <summary>
        /// Set to 1 while Load fills the controls. During that time txtID_TextChanged,
        /// tabMenu_SelectedIndexChanged and cmbDisCount_SelectedIndexChanged return early, and
        /// txtPriceS_TextChanged skips its recompute. Load sets it back to 0 once the cart is
        /// built.
        /// </summary>
        private int strFlag = 0;
        /// <summary>
        /// Phone that GetAddConsumType copies into txtTel, using it to look up the address. It
        /// starts empty, and Load later overwrites both fields from the message.
        /// </summary>
        private string tel_ = "";
        /// <summary>
        /// Raw order message from the second constructor. After a split on '≌', fields 0, 1, 3, 4,
        /// 5, 6 and 7 hold the phone, address, site price, delivery fee, memo, dish list and
        /// external order id.
        /// </summary>
        private string msg_ = "";
        /// <summary>
        /// Delivery fee text taken from message field 4 and copied into txtPriceS. It stays a
        /// string so it can go straight into the text box.
        /// </summary>
        private string soncan = "0";
        /// <summary>
        /// External order id from message field 7. It is written into the check-in Memos, into the
        /// TBWaimaiList row, and into the text posted when the order is offered for grabbing.
        /// </summary>
        private string guid = "";
        /// <summary>
        /// Set to 1 when the mouse last moved over a gvConsum cell. Set to 0 when it moved over
        /// blank grid area or after a header click. cMenu_Opening cancels the context menu while it
        /// is 0.
        /// </summary>
        private int cMenuFlag = 0;

        /// <summary>
        /// Load needs msg_ to hold at least eight '≌'-separated fields. With this constructor msg_
        /// stays empty, so Load's message parsing throws and its catch reports the error.
        /// </summary>
        public AddConsumM()
        {
            InitializeComponent();
        }
        public AddConsumM(string msg)
        {
            InitializeComponent();
            // The message is only stored here. Parsing waits for Load, when the controls and the
            // cart table exist.
            msg_ = msg;
        }

        #region 页面初始化

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddConsumM_Load(object sender, EventArgs e)
        {
            try
            {
                // Load starts with the quantity popup hidden so that any add reads txtNum.
                pnlNum.Visible = false;
                // Set before any control is touched, so the TextChanged and SelectedIndexChanged
                // events raised by the assignments below do nothing.
                strFlag = 1;
                #region 初始数据

                // The amounts are zeroed first. txtPriceX then works as a running sum while the
                // pre-ordered lines are added.
                txtPriceM.Text = "0.0";
                txtPriceX.Text = "0.0";
                txtPriceF.Text = "0.0";
                txtMemo.Text = "";

                // 加载下拉菜单数据
                GetAddConsumType();
                // txtID is empty at this point, so the LIKE '%%' filter lists every sellable dish
                // with a non-null code in gvList. Tab 0 is the tab selected at design time.
                GetMenuList(txtID.Text);

                // 初始化点单信息表
                CreateConsumTable();

                #endregion

                #region 初始化参数
                // By this point CreateConsumTable has bound an empty dtConsum to gvConsum, and the
                // loop below fills it.
                string[] str;
                // Fields are split on '≌'. A message with fewer than eight fields makes one of the
                // indexes below throw, and the catch at the end of Load reports it.
                str = msg_.Split('≌');

                txtTel.Text = str[0];                               // 来电号码
                if (txtTel.Text != "")
                {
                    // When a phone is present, the window caption becomes the title followed by
                    // '_' and the phone.
                    this.Text = this.Text + "_" + txtTel.Text;
                }

                txtAdd.Text = str[1];                               // 送餐地址

                // Both boxes take the site's price. txtPriceF is not recomputed anywhere in Load,
                // so the collected amount starts at that price rather than at line sum plus fee.
                txtPriceM.Text = str[3];                            // 美食网价格
                txtPriceF.Text = str[3];                            // 实收价格

                txtMemo.Text = str[5];                              // 备注

                soncan = str[4];                                    // 送餐费

                guid = str[7];                                      // 美食网订单号

                // Setting the fee here does not recompute txtPriceF, because strFlag is still 1
                // and txtPriceS_TextChanged skips its work.
                txtPriceS.Text = soncan;                            // 送餐费

                string menu = str[6];                               // 预点的菜
                #endregion

                string[] strArray;                                  // 预点菜单
                // Each item has the form 'MenuID≡count', and items are joined by '⊥'. An empty
                // dish list still yields one empty item.
                strArray = menu.Split('⊥');
                // Looks up the caller's history by phone. Adds stores 'address≌rating', and Price
                // and Counts are the running totals that AddConsums keeps up to date. Single
                // quotes are doubled before the phone is embedded.
                strSql = "SELECT * FROM TBTakeAway WHERE Tel='" + txtTel.Text.Replace("'", "''") + "'";
                DataTable dt;
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // For an unknown phone the totals show 0 and the rating box shows its prompt text.
                if (dt.Rows.Count == 0)
                {
                    lbdcje.Text = "0";      // 累计订餐金额
                    lbdccs.Text = "0";      // 累计订餐次数
                    txtdj.Text = "在这里评价客户";
                }
                else
                {
                    if (dt.Rows[0]["Adds"].ToString().IndexOf("≌") > -1)
                    {
                        // Only the rating half is shown. The address shown comes from the message,
                        // not from this record.
                        txtdj.Text = dt.Rows[0]["Adds"].ToString().Split('≌')[1];
                    }
                    else
                    {
                        txtdj.Text = "在这里评价客户";
                    }
                    lbdcje.Text = dt.Rows[0]["Price"].ToString();      // 累计订餐金额
                    lbdccs.Text = dt.Rows[0]["Counts"].ToString();     // 累计订餐次数
                }

                string tmpStr = "";
                for (int i = 0; i < strArray.Length; i++)
                {
                    // Builds an OR list of MenuID tests. Example: 'A1≡2⊥B3≡1' gives " MenuID='A1'
                    // or  MenuID='B3' or ", and the trim below removes the final three characters
                    // 'or '.
                    tmpStr = tmpStr + " MenuID='" + strArray[i].Split('≡')[0].Replace("'", "''") + "' or ";
                }
                if (tmpStr.Length > 0)
                {
                    tmpStr = tmpStr.Substring(0, tmpStr.Length - 3);
                }
                // Uses the same columns as the code list, but without the 0 suffix. Stock and
                // IsGuqing come from TBPlaceGoods at the dish's own place, or at this station's
                // PLACE_ID when PlaceID lists several places. Codes that are unknown, stopped or
                // not on sale return no row, so they are left out of the cart.
                strSql = "SELECT MenuID,MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitName," +
                    "SPrice ,CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END Stock," +
                    "CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END IsGuqing," +
                    "IsStock,CPrice,MPrice,Rate,PlaceID,UnitID,ClassID,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,IsCompo,IsDiscount " +
                    "FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0 AND (" + tmpStr + ") ORDER BY OrderID";
                DataTable dt2;
                dt2 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int i = 0; i < dt2.Rows.Count; i++)
                {
                    DataRow drConsum;
                    drConsum = dtConsum.NewRow();
                    drConsum["States"] = "已点";
                    drConsum["MenuID"] = dt2.Rows[i]["MenuID"].ToString();
                    drConsum["MenuName"] = dt2.Rows[i]["MenuName"].ToString();
                    drConsum["SPrice"] = dt2.Rows[i]["SPrice"].ToString();
                    // Uses the discount scheme that GetAddConsumType preselected. The price is
                    // discounted only when that scheme is active today, the dish allows discounts
                    // and its class has a rate row.
                    drConsum["ZPrice"] = GetZPrice(Convert.ToDecimal(dt2.Rows[i]["SPrice"].ToString()), dt2.Rows[i]["IsDiscount"].ToString(), dt2.Rows[i]["ClassID"].ToString());
                    // The default quantity is 1. The inner loop replaces it with the count from
                    // every message item with the same code, so if a code repeats, the last count
                    // wins.
                    drConsum["Counts"] = "1";
                    for (int j = 0; j < strArray.Length; j++)
                    {
                        if (strArray[j].Split('≡')[0] == dt2.Rows[i]["MenuID"].ToString())
                        {
                            drConsum["Counts"] = strArray[j].Split('≡')[1];
                        }
                    }
                    // Line total from the discounted unit price. Example: ZPrice 18.0 and Counts 2
                    // give Price 36.0. The decimal columns accept the string values because
                    // DataTable converts them on assignment.
                    drConsum["Price"] = Convert.ToDecimal(drConsum["ZPrice"]) * Convert.ToDecimal(drConsum["Counts"]);
                    // BuyFlag 1 marks an ordinary order line. Gifting later changes it to 3, and
                    // the printing and row colouring branch on this value.
                    drConsum["BuyFlag"] = "1";
                    drConsum["BuyFlagName"] = "点单";
                    drConsum["UnitName"] = dt2.Rows[i]["UnitName"].ToString();
                    drConsum["ClassName"] = dt2.Rows[i]["ClassName"].ToString();
                    drConsum["InDate"] = _time.GetServerTime();
                    drConsum["InUser"] = ParamInfo.USER_NAME;
                    drConsum["UnitID"] = dt2.Rows[i]["UnitID"].ToString();
                    drConsum["ClassID"] = dt2.Rows[i]["ClassID"].ToString();
                    drConsum["CPrice"] = dt2.Rows[i]["CPrice"].ToString();
                    drConsum["MPrice"] = dt2.Rows[i]["MPrice"].ToString();
                    drConsum["Rate"] = dt2.Rows[i]["Rate"].ToString();
                    // PlaceID may list several places separated by commas. Such dishes are booked
                    // to this station's PLACE_ID, the same rule InsertEndConsum and SetStockInfo
                    // apply.
                    string tmp = dt2.Rows[i]["PlaceID"].ToString();
                    string[] tmpStr2 = tmp.Split(',');
                    if (tmpStr2.Length > 1)
                    {
                        drConsum["PlaceID"] = ParamInfo.PLACE_ID;
                    }
                    else
                    {
                        drConsum["PlaceID"] = dt2.Rows[i]["PlaceID"].ToString();
                    }
                    // InFlag 1 marks a line that is not yet sent. InsertEndMenu selects only
                    // InFlag=1 rows, and cMenu_Opening offers the delete action for them.
                    drConsum["InFlag"] = "1";
                    drConsum["Memos"] = "";
                    drConsum["TargetID"] = "";
                    drConsum["OrderNo"] = "0";
                    drConsum["IsStock"] = dt2.Rows[i]["IsStock"].ToString();
                    // MenuType takes IsCompo. In its per-place pass, InsertEndMenu writes only
                    // MenuType '0' lines to the line table, although it still prints and updates
                    // stock for the others.
                    drConsum["MenuType"] = dt2.Rows[i]["IsCompo"].ToString();
                    drConsum["IsDiscount"] = dt2.Rows[i]["IsDiscount"].ToString();       //菜品是否参与折扣
                    dtConsum.Rows.Add(drConsum);
                    // Keeps txtPriceX equal to the sum of line Prices, shown with one decimal.
                    txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(drConsum["Price"])).ToString("0.0");
                }
                // From here on the muted handlers react to edits again.
                strFlag = 0;
                player = new System.Media.SoundPlayer("ling.wav");
                // Rings in a loop until AddConsumM_FormClosed stops the player.
                player.PlayLooping();
            }
            catch (Exception ex)
            {
                // Any failure above is only shown in a message box, and the form stays open.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 加载外卖下拉菜单
        /// </summary>
        private void GetAddConsumType()
        {
            try
            {
                // Context-menu items come from TBComboList rows for 'AddConSumCMenu', in ItemSort
                // order. Each item's Tag holds ItemValue, which cMenu_ItemClicked switches on: '1'
                // delete, '3' gift, '4' memo. cMenu_Opening addresses items 0 to 4 by index, so at
                // least five rows are expected here.
                strSql = "SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='AddConSumCMenu' ORDER BY ItemSort";
                DataTable dt;
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ToolStripMenuItem tsmi = new ToolStripMenuItem(dt.Rows[i]["ItemText"].ToString());
                    tsmi.Tag = dt.Rows[i]["ItemValue"].ToString();
                    cMenu.Items.Add(tsmi);
                }

                // 打折方式
                strSql = "SELECT DiscountID,DiscountName" + ParamInfo.LANGUAGE_FLAG + " DiscountName,IsDefault FROM TBDiscountType WHERE UseYn=0";
                DataTable dt3;
                dt3 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // 插入普通消费
                DataRow drType;
                // A built-in 'plain consumption' row with DiscountID 0 is inserted at index 0.
                // GetZPrice and AddConsums treat SelectedIndex 0 as no discount, and
                // cmbDisCount_SelectedIndexChanged checks for the value '0'.
                drType = dt3.NewRow();
                drType["DiscountID"] = "0";
                drType["DiscountName"] = "普通消费";
                drType["IsDefault"] = "0";
                dt3.Rows.InsertAt(drType, 0);

                // Binding and the preselection below raise SelectedIndexChanged. That handler
                // returns early here because Load has already set strFlag to 1.
                cmbDisCount.DataSource = dt3;
                cmbDisCount.DisplayMember = "DiscountName";
                cmbDisCount.ValueMember = "DiscountID";
                DataRow[] dr;
                // Preselects the scheme flagged IsDefault='1'. If several are flagged, the first
                // wins. If none is flagged, the inserted plain row is selected.
                dr = dt3.Select("IsDefault='1'");
                if (dr.Length > 0)
                {
                    cmbDisCount.SelectedValue = dr[0]["DiscountID"];
                }
                else
                {
                    cmbDisCount.SelectedValue = 0L;
                }

                // Fills the phone and address from tel_. When called from Load, the message fields
                // overwrite both fields right after this call.
                txtTel.Text = tel_;
                // 获取来电地址
                if (tel_.Trim() == "")
                {
                    txtAdd.Text = "";
                }
                else
                {
                    strSql = "SELECT Adds FROM TBTakeAway WHERE Tel='" + tel_.Replace("'", "''") + "'";
                    // The lookup returns null when no customer row matches. Otherwise the stored
                    // Adds text, which may still include '≌' and a rating, goes into txtAdd
                    // unchanged.
                    object obj = SqlHelper.ExecuteScalar(CommandType.Text, strSql);
                    if (obj == null)
                    {
                        txtAdd.Text = "";
                    }
                    else
                    {
                        txtAdd.Text = obj.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown so that the caller's catch (Load's) reports it.
                throw ex;
            }
        }

        /// <summary>
        /// 初始化DataTable
        /// </summary>
        private void CreateConsumTable()
        {
            try
            {
                // A new table is built and rebound on every call, so calling it again empties the
                // cart. Column names must match the DataPropertyName of gvConsum's columns and the
                // names used throughout this form.
                dtConsum = new DataTable();
                DataColumn dc = new DataColumn("States", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MenuID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("MenuName", typeof(string));
                dtConsum.Columns.Add(dc);
                // SPrice, ZPrice, Counts and Price are decimal, so the string values assigned
                // elsewhere are converted when they are stored.
                dc = new DataColumn("SPrice", typeof(decimal));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("ZPrice", typeof(decimal));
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
                // InDate is a DateTime and receives server time when a line is added.
                dc = new DataColumn("InDate", typeof(DateTime));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("InUser", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("UnitID", typeof(string));
                dtConsum.Columns.Add(dc);
                dc = new DataColumn("ClassID", typeof(string));
                dtConsum.Columns.Add(dc);
                // Cost, member price and rate stay strings. AddConsums converts CPrice and MPrice
                // when it sums cost.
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
                dc = new DataColumn("IsDiscount", typeof(string));              //菜品是否参与折扣
                dtConsum.Columns.Add(dc);

                // gvConsum shows this table directly, so every row added, changed or removed
                // appears in the grid at once.
                gvConsum.DataSource = dtConsum;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion

        #region 切换Tab
        /// <summary>
        /// 切换查询方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabMenu_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Closes the quantity popup so that a later add reads txtNum and not txtNumP.
                pnlNum.Visible = false;
                if (strFlag == 1)
                {
                    return;
                }

                // Rebuilds the list or tree for the tab now shown, using the current search text.
                GetMenuList(txtID.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region 菜品查询

        /// <summary>
        /// 查询菜品信息
        /// </summary>
        /// <param name="menuId"></param>
        private void GetMenuList(string menuId)
        {
            try
            {
                pnlNum.Visible = false;
                // Tab 0 is the flat code list in gvList. Tab 1 is the category tree in tvClass.
                if (tabMenu.SelectedIndex == 0)
                {
                    // Matches the text anywhere in MenuID or QueryID, after doubling single
                    // quotes. Column aliases end in 0 so they bind to gvList's columns, whose
                    // DataPropertyName values carry that suffix.
                    strSql = "SELECT MenuID MenuID0,MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName0,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitName0," +
                        "SPrice SPrice0,CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END Stock0," +
                        "CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END IsGuqing0," +
                        "IsStock IsStock0,CPrice CPrice0,MPrice MPrice0,Rate Rate0,PlaceID PlaceID0,UnitID UnitID0,ClassID ClassID0,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName0,IsCompo IsCompo0,IsDiscount IsDiscount0 " +
                        "FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0 AND (MenuID LIKE '%" + menuId.Replace("'", "''") + "%' OR QueryID  LIKE '%" + menuId.Replace("'", "''") + "%') ORDER BY OrderID";
                    gvList.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    // Row 0 is selected on purpose: txtID_KeyDown and AddConsum read
                    // SelectedRows[0] and expect a selection whenever the list is not empty.
                    if (gvList.Rows.Count > 0)
                    {
                        txtMenu.Text = gvList.Rows[0].Cells["MenuName0"].Value.ToString();
                        gvList.Rows[0].Selected = true;
                    }
                    else
                    {
                        // Clears the current-dish label when no dish matches.
                        txtMenu.Text = "";
                    }
                }
                else
                {
                    // 初始化树形图
                    TreeNode tn1, tn2, tn3, tnCur, tnSelect;
                    tn1 = new TreeNode();
                    tn2 = new TreeNode();
                    tn3 = new TreeNode();
                    tnCur = null;
                    tnSelect = null;
                    // 清除节点
                    tvClass.Nodes.Clear();

                    // 查询所有菜品
                    strSql = "SELECT MenuID ,QueryID,MenuName" + ParamInfo.LANGUAGE_FLAG + " MenuName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) UnitName," +
                        "SPrice ,CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT Stock FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END Stock," +
                        "CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=" + ParamInfo.PLACE_ID + " AND MenuID=TBMenuList.MenuID) END IsGuqing," +
                        "IsStock,CPrice,MPrice,Rate,PlaceID,UnitID,ClassID,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,IsCompo,IsHotMenu,IsDiscount " +
                        "FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0  ORDER BY OrderID";
                    DataTable dt;
                    // Loads all sellable dishes once. The tree is then built with in-memory Select
                    // calls on this table.
                    dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    // 查询类别
                    strSql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName,ParentID,OrderID FROM TBMenuClass WHERE ClassID<>1 AND ClassID<>2 AND UseYn=0";
                    DataTable dt3;
                    // Classes 1 and 2 are left out here. Class 2 dishes get their own set-meal
                    // folder below.
                    dt3 = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    DataRow[] dr;

                    // 添加推荐菜
                    dr = dt.Select("IsHotMenu=1");
                    // Recommended dishes (IsHotMenu=1) come first, in their own folder, and also
                    // appear under their normal class.
                    if (dr.Length > 0)
                    {
                        tn1 = new TreeNode("推荐菜", 0, 0);
                        // An empty Tag marks a folder. The add checks reject a selected node whose
                        // Tag is blank.
                        tn1.Tag = "";
                        for (int i = 0; i < dr.Length; i++)
                        {
                            // Dish nodes carry '￥' in their text and use images 1 and 2. The
                            // tvClass handlers look for '￥' to tell dishes from folders.
                            tn2 = new TreeNode(dr[i]["MenuName"].ToString() + "   ￥" + dr[i]["SPrice"].ToString(), 1, 2);
                            // The Tag holds 16 '|'-separated fields that AddConsum reads by index:
                            // 0 MenuID, 1 name, 2 unit, 3 SPrice, 4 Stock, 5 IsGuqing, 6 IsStock,
                            // 7 CPrice, 8 MPrice, 9 Rate, 10 PlaceID, 11 ClassID, 12 ClassName, 13
                            // UnitID, 14 IsCompo, 15 IsDiscount. Any change to this order must be
                            // mirrored in AddConsum.
                            tn2.Tag = dr[i]["MenuID"].ToString() + "|" +
                                    dr[i]["MenuName"].ToString() + "|" +
                                    dr[i]["UnitName"].ToString() + "|" +
                                    dr[i]["SPrice"].ToString() + "|" +
                                    dr[i]["Stock"].ToString() + "|" +
                                    dr[i]["IsGuqing"].ToString() + "|" +
                                    dr[i]["IsStock"].ToString() + "|" +
                                    dr[i]["CPrice"].ToString() + "|" +
                                    dr[i]["MPrice"].ToString() + "|" +
                                    dr[i]["Rate"].ToString() + "|" +
                                    dr[i]["PlaceID"].ToString() + "|" +
                                    dr[i]["ClassID"].ToString() + "|" +
                                    dr[i]["ClassName"].ToString() + "|" +
                                    dr[i]["UnitID"].ToString() + "|" +
                                    dr[i]["IsCompo"].ToString() + "|" +
                                    dr[i]["IsDiscount"].ToString();
                            // The first dish whose MenuID starts with the typed text becomes
                            // tnCur. The comparison is ordinal and case-sensitive, so '10' matches
                            // '1023'. The QueryID test below runs only while no match has been
                            // found.
                            if (tnCur == null && menuId.Trim().Length > 0)
                            {
                                if (dr[i]["MenuID"].ToString().Trim().Length >= menuId.Length)
                                {
                                    if (dr[i]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
                                    {
                                        tnCur = tn2;
                                    }
                                }
                            }
                            if (tnCur == null && menuId.Trim().Length > 0)
                            {
                                if (dr[i]["QueryID"].ToString().Trim().Length >= menuId.Length)
                                {
                                    if (dr[i]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
                                    {
                                        tnCur = tn2;
                                    }
                                }
                            }

                            if (tnSelect == null)
                            {
                                tnSelect = tn2;
                            }
                            tn1.Nodes.Add(tn2);
                        }
                        tvClass.Nodes.Add(tn1);
                    }

                    // 添加套餐
                    dr = dt.Select("ClassID=2");
                    if (dr.Length > 0)
                    {
                        tn1 = new TreeNode("套餐", 0, 0);
                        tn1.Tag = "";
                        for (int i = 0; i < dr.Length; i++)
                        {
                            tn2 = new TreeNode(dr[i]["MenuName"].ToString() + "   ￥" + dr[i]["SPrice"].ToString(), 1, 2);
                            // Set meals use the same 16-field layout with three differences: the
                            // unit is fixed to '套', the MPrice slot repeats SPrice, and UnitID is
                            // '0'.
                            tn2.Tag = dr[i]["MenuID"].ToString() + "|" +
                                    dr[i]["MenuName"].ToString() + "|套|" +
                                    dr[i]["SPrice"].ToString() + "|" +
                                    dr[i]["Stock"].ToString() + "|" +
                                    dr[i]["IsGuqing"].ToString() + "|" +
                                    dr[i]["IsStock"].ToString() + "|" +
                                    dr[i]["CPrice"].ToString() + "|" +
                                    dr[i]["SPrice"].ToString() + "|" +
                                    dr[i]["Rate"].ToString() + "|" +
                                    dr[i]["PlaceID"].ToString() + "|" +
                                    dr[i]["ClassID"].ToString() + "|" +
                                    dr[i]["ClassName"].ToString() + "|0|" +
                                    dr[i]["IsCompo"].ToString() + "|" +
                                    dr[i]["IsDiscount"].ToString();
                            if (tnCur == null && menuId.Trim().Length > 0)
                            {
                                if (dr[i]["MenuID"].ToString().Trim().Length >= menuId.Length)
                                {
                                    if (dr[i]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
                                    {
                                        tnCur = tn2;
                                    }
                                }
                            }
                            if (tnCur == null && menuId.Trim().Length > 0)
                            {
                                if (dr[i]["QueryID"].ToString().Trim().Length >= menuId.Length)
                                {
                                    if (dr[i]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
                                    {
                                        tnCur = tn2;
                                    }
                                }
                            }
                            if (tnSelect == null)
                            {
                                tnSelect = tn2;
                            }
                            tn1.Nodes.Add(tn2);
                        }
                        tvClass.Nodes.Add(tn1);
                    }

                    DataRow[] drClass;
                    // A top-level class is stored with a ParentID equal to its own ClassID.
                    drClass = dt3.Select("ClassID=ParentID");
                    for (int i = 0; i < drClass.Length; i++)
                    {
                        tn1 = new TreeNode(drClass[i]["ClassName"].ToString(), 0, 0);
                        tn1.Tag = "";
                        // 获取级联分类
                        dr = dt3.Select("ParentID=" + drClass[i]["ClassID"].ToString() + " AND ParentID<>ClassID");
                        if (dr.Length > 0)
                        {
                            for (int j = 0; j < dr.Length; j++)
                            {
                                tn2 = new TreeNode(dr[j]["ClassName"].ToString(), 0, 0);
                                tn2.Tag = "";
                                DataRow[] drMenu;
                                // Dishes of one sub-class become third-level nodes, so the tree is
                                // at most three levels deep.
                                drMenu = dt.Select("ClassID=" + dr[j]["ClassID"].ToString());
                                for (int k = 0; k < drMenu.Length; k++)
                                {
                                    tn3 = new TreeNode(drMenu[k]["MenuName"].ToString() + "   ￥" + drMenu[k]["SPrice"].ToString(), 1, 2);
                                    tn3.Tag = drMenu[k]["MenuID"].ToString() + "|" +
                                            drMenu[k]["MenuName"].ToString() + "|" +
                                            drMenu[k]["UnitName"].ToString() + "|" +
                                            drMenu[k]["SPrice"].ToString() + "|" +
                                            drMenu[k]["Stock"].ToString() + "|" +
                                            drMenu[k]["IsGuqing"].ToString() + "|" +
                                            drMenu[k]["IsStock"].ToString() + "|" +
                                            drMenu[k]["CPrice"].ToString() + "|" +
                                            drMenu[k]["MPrice"].ToString() + "|" +
                                            drMenu[k]["Rate"].ToString() + "|" +
                                            drMenu[k]["PlaceID"].ToString() + "|" +
                                            drMenu[k]["ClassID"].ToString() + "|" +
                                            drMenu[k]["ClassName"].ToString() + "|" +
                                            drMenu[k]["UnitID"].ToString() + "|" +
                                            drMenu[k]["IsCompo"].ToString() + "|" +
                                            drMenu[k]["IsDiscount"].ToString();
                                    if (tnCur == null && menuId.Trim().Length > 0)
                                    {
                                        if (drMenu[k]["MenuID"].ToString().Trim().Length >= menuId.Length)
                                        {
                                            if (drMenu[k]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
                                            {
                                                tnCur = tn3;
                                            }
                                        }
                                    }
                                    if (tnCur == null && menuId.Trim().Length > 0)
                                    {
                                        if (drMenu[k]["QueryID"].ToString().Trim().Length >= menuId.Length)
                                        {
                                            if (drMenu[k]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
                                            {
                                                tnCur = tn3;
                                            }
                                        }
                                    }
                                    if (tnSelect == null)
                                    {
                                        tnSelect = tn3;
                                    }
                                    tn2.Nodes.Add(tn3);
                                }
                                tn1.Nodes.Add(tn2);
                            }
                        }
                        else
                        {
                            // 获取级联菜品
                            dr = dt.Select("ClassID=" + drClass[i]["ClassID"].ToString());
                            // A top class without sub-classes lists its own dishes as second-level
                            // nodes.
                            for (int j = 0; j < dr.Length; j++)
                            {
                                tn2 = new TreeNode(dr[j]["MenuName"].ToString() + "   ￥" + dr[j]["SPrice"].ToString(), 1, 2);
                                tn2.Tag = dr[j]["MenuID"].ToString() + "|" +
                                        dr[j]["MenuName"].ToString() + "|" +
                                        dr[j]["UnitName"].ToString() + "|" +
                                        dr[j]["SPrice"].ToString() + "|" +
                                        dr[j]["Stock"].ToString() + "|" +
                                        dr[j]["IsGuqing"].ToString() + "|" +
                                        dr[j]["IsStock"].ToString() + "|" +
                                        dr[j]["CPrice"].ToString() + "|" +
                                        dr[j]["MPrice"].ToString() + "|" +
                                        dr[j]["Rate"].ToString() + "|" +
                                        dr[j]["PlaceID"].ToString() + "|" +
                                        dr[j]["ClassID"].ToString() + "|" +
                                        dr[j]["ClassName"].ToString() + "|" +
                                        dr[j]["UnitID"].ToString() + "|" +
                                        dr[j]["IsCompo"].ToString() + "|" +
                                        dr[j]["IsDiscount"].ToString();

                                if (tnCur == null && menuId.Trim().Length > 0)
                                {
                                    if (dr[j]["MenuID"].ToString().Trim().Length >= menuId.Length)
                                    {
                                        if (dr[j]["MenuID"].ToString().Substring(0, menuId.Length) == menuId)
                                        {
                                            tnCur = tn2;
                                        }
                                    }
                                }
                                if (tnCur == null && menuId.Trim().Length > 0)
                                {
                                    if (dr[j]["QueryID"].ToString().Trim().Length >= menuId.Length)
                                    {
                                        if (dr[j]["QueryID"].ToString().Substring(0, menuId.Length) == menuId)
                                        {
                                            tnCur = tn2;
                                        }
                                    }
                                }
                                if (tnSelect == null)
                                {
                                    tnSelect = tn2;
                                }
                                tn1.Nodes.Add(tn2);
                            }
                        }
                        tvClass.Nodes.Add(tn1);
                        // Runs after each top-level class is added. Once a prefix match exists it
                        // stays selected, and its name (Tag field 1) is shown. Until then the
                        // label is cleared.
                        if (tnCur != null)
                        {
                            tvClass.SelectedNode = tnCur;
                            string[] tmpMenu;
                            tmpMenu = tnCur.Tag.ToString().Split('|');
                            txtMenu.Text = tmpMenu[1];
                        }
                        else
                        {
                            txtMenu.Text = "";
                        }
                    }
                }
                // Focus returns to the search box on either tab, so typing keeps refining the
                // results.
                txtID.Focus();
            }
            catch (Exception ex)
            {
                // Rethrown to the calling handler's catch.
                throw ex;
            }
        }

        private void txtID_TextChanged(object sender, EventArgs e)
        {
            try
            {
                pnlNum.Visible = false;
                if (strFlag == 1)
                {
                    return;
                }
                // Each edit queries the database again for the active tab. During Load this is
                // muted by strFlag.
                GetMenuList(txtID.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 输入菜品编号框回车键event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtID_KeyDown(object sender, KeyEventArgs e)
        {
            pnlNum.Visible = false;

            // 菜品查询界面
            if (tabMenu.SelectedIndex == 0)
            {
                if (gvList.Rows.Count > 0)
                {
                    // Key 38 is Up, 40 is Down and 13 is Enter. Up and Down move the gvList
                    // selection while the caret stays in txtID. Handled keeps the text box from
                    // also moving its caret.
                    if (e.KeyValue == 38)
                    {
                        if (gvList.SelectedRows[0].Index > 0)
                        {
                            gvList.Rows[gvList.SelectedRows[0].Index - 1].Selected = true;
                            txtMenu.Text = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                        }
                        e.Handled = true;
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                    }
                    else if (e.KeyValue == 40)
                    {

                        // Moves down only when a next row exists, so the selection stops at the
                        // last row.
                        if (gvList.Rows.Count > gvList.SelectedRows[0].Index + 1)
                        {
                            gvList.Rows[gvList.SelectedRows[0].Index + 1].Selected = true;
                            txtMenu.Text = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                        }
                        e.Handled = true;
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                    }
                    else if (e.KeyValue == 13)
                    {
                        // Enter hands over to the quantity box. The add itself happens on Enter
                        // there, or through F5 or the add button.
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                    }
                }
            }
            else
            {
                // 树形图查询界面
                if (e.KeyValue == 38)
                {
                    // On the tree tab, Up and Down are swallowed and do not move the tree
                    // selection.
                    e.Handled = true;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 40)
                {
                    e.Handled = true;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 13)
                {
                    txtNum.Focus();
                    txtNum.Select(0, txtNum.Text.Length);
                }
            }
        }

        /// <summary>
        /// gvList菜品列表回车键event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvList_KeyDown(object sender, KeyEventArgs e)
        {
            pnlNum.Visible = false;
            if (gvList.Rows.Count > 0)
            {
                // Enter on a non-empty list moves to txtNum. On an empty list, any key sends focus
                // back to the search box.
                if (e.KeyValue == 13)
                {
                    txtNum.Focus();
                    txtNum.Select(0, txtNum.Text.Length);
                }
            }
            else
            {
                txtID.Focus();
                txtID.Select(0, txtID.Text.Length);
            }
        }

        /// <summary>
        /// gvList菜品列表单元格单击event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            pnlNum.Visible = false;
            // A single click only shows the clicked dish as the current one. It does not add it.
            if (gvList.CurrentRow != null)
                txtMenu.Text = gvList.CurrentRow.Cells["MenuName0"].Value.ToString();
            txtID.Focus();
            txtID.Select(0, txtNum.Text.Length);
        }

        /// <summary>
        /// gvList菜品列表单元格双击event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvList_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A double click opens the quantity popup with the quantity preset to 1. btnAdd, or
            // Enter in txtNumP, then adds the dish while pnlNum is still visible, which makes
            // AddConsum read txtNumP.
            pnlNum.Visible = true;
            btnAdd.Text = "增加";
            lbNumP.Text = "数量";
            txtNumP.Text = "1";
            btnAdd.Tag = "1";
            txtNumP.Focus();
            txtNumP.Select(0, txtNumP.Text.Length);
        }

        /// <summary>
        /// txtNum输入框回车键事件，增加菜品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNum_KeyDown(object sender, KeyEventArgs e)
        {
            pnlNum.Visible = false;
            if (tabMenu.SelectedIndex == 0)
            {
                if (e.KeyValue == 38)
                {
                    e.Handled = true;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 40)
                {
                    // Checks SelectedRows first, so a list with no selection does not throw when
                    // Down is pressed.
                    if (gvList.SelectedRows.Count > 0 && gvList.Rows.Count > gvList.SelectedRows[0].Index + 1)
                    {
                        gvList.Rows[gvList.SelectedRows[0].Index + 1].Selected = true;
                        txtMenu.Text = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                    }
                    e.Handled = true;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 13)
                {
                    // Before adding, the Enter path repeats the same checks as CheckAddConsum: a
                    // dish is selected and the quantity is a positive number.
                    if (gvList.Rows.Count == 0)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (gvList.CurrentRow == null)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (txtNum.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    // TryParse rejects text that is not a number, and zero or negative quantities
                    // are refused as well.
                    if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    // AddConsum runs its own sold-out and stock checks, and may still decline to
                    // add the line.
                    AddConsum();
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
            }
            else
            {
                if (e.KeyValue == 38)
                {
                    e.Handled = true;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 40)
                {
                    // On the tree tab, Down is swallowed and focus stays in txtNum.
                    e.Handled = true;
                }
                else if (e.KeyValue == 13)
                {
                    if (tvClass.Nodes.Count == 0)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (tvClass.SelectedNode == null)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    // A folder node has an empty Tag, so only dish nodes can be added.
                    if (tvClass.SelectedNode.Tag.ToString().Trim() == "")
                    {
                        ShowMessge(1, "请正确选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (txtNum.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    AddConsum();
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
            }
        }

        #endregion

        #region 增加菜品
        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Adds from the popup. AddConsum is called before pnlNum is hidden because it reads
            // txtNumP only while the popup is visible; hiding it first would make AddConsum read
            // txtNum.
            if (txtNumP.Text.Trim() == "")
            {
                ShowMessge(1, "请正确输入要增加的商品数量！");
                txtNumP.Focus();
                txtNumP.Select(0, txtNumP.Text.Length);
            }
            else
            {
                if (Convert.ToDecimal(txtNumP.Text) <= 0)
                {
                    ShowMessge(1, "请正确输入要增加的商品数量！");
                    txtNumP.Focus();
                    txtNumP.Select(0, txtNumP.Text.Length);
                }
                else
                {
                    AddConsum();
                    pnlNum.Visible = false;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
            }
        }

        /// <summary>
        /// 增加附加菜品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // The F5 hot key in WndProc reaches the same check. Here, errors from validation
                // or adding are shown as messages.
                CheckAddConsum();
            }
            catch (Exception ex)
            {
                ShowMessge(1, ex.Message);
            }
        }

        /// <summary>
        /// 校验并增加菜品
        /// </summary>
        private void CheckAddConsum()
        {
            try
            {
                // Hides the popup first so that AddConsum reads txtNum. It then applies, for the
                // active tab, the same checks as Enter in txtNum.
                pnlNum.Visible = false;
                if (tabMenu.SelectedIndex == 0)
                {
                    if (gvList.Rows.Count == 0)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (gvList.CurrentRow == null)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (txtNum.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    AddConsum();
                }
                else
                {
                    if (tvClass.Nodes.Count == 0)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (tvClass.SelectedNode == null)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (tvClass.SelectedNode.Tag.ToString().Trim() == "")
                    {
                        ShowMessge(1, "请正确选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (txtNum.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    AddConsum();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 增加菜品
        /// </summary>
        private void AddConsum()
        {
            try
            {
                DataRow drConsum;
                // On tab 0 the dish comes from gvList's selected row. On tab 1 it comes from the
                // selected tree node's Tag. Callers have already checked that a dish and a
                // positive quantity exist.
                if (tabMenu.SelectedIndex == 0)
                {
                    // IsGuqing0 holds TBPlaceGoods.IsSale from the list query. A value of '1'
                    // blocks the sale outright.
                    if (gvList.SelectedRows[0].Cells["IsGuqing0"].Value.ToString() == "1")
                    {
                        ShowMessge(1, "因此产品已沽清，暂停销售！");
                        return;
                    }
                    // For stock-tracked dishes (IsStock0 '1'), a stock of zero or less only warns.
                    // Answering Yes still adds the line.
                    if (gvList.SelectedRows[0].Cells["IsStock0"].Value.ToString() == "1" && Convert.ToDecimal(gvList.SelectedRows[0].Cells["Stock0"].Value.ToString()) <= 0)
                    {
                        if (ShowMessge(1, "库存不足，是否要进行销售？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    drConsum = dtConsum.NewRow();
                    drConsum["States"] = "已点";
                    drConsum["MenuID"] = gvList.SelectedRows[0].Cells["MenuID0"].Value.ToString();
                    drConsum["MenuName"] = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                    drConsum["SPrice"] = gvList.SelectedRows[0].Cells["SPrice0"].Value.ToString();
                    // Discounted unit price for the scheme currently selected; see GetZPrice.
                    drConsum["ZPrice"] = GetZPrice(Convert.ToDecimal(gvList.SelectedRows[0].Cells["SPrice0"].Value.ToString()), gvList.SelectedRows[0].Cells["IsDiscount0"].Value.ToString(), gvList.SelectedRows[0].Cells["ClassID0"].Value.ToString());
                    // A visible popup means the add came from a double click, so the popup's
                    // quantity box is used.
                    if (pnlNum.Visible)
                    {
                        drConsum["Counts"] = txtNumP.Text;
                    }
                    else
                    {
                        drConsum["Counts"] = txtNum.Text;
                    }
                    // Example: ZPrice 12.0 and Counts 3 give Price 36.0. Counts here is the typed
                    // text converted to decimal.
                    drConsum["Price"] = Convert.ToDecimal(drConsum["ZPrice"]) * Convert.ToDecimal(drConsum["Counts"]);
                    drConsum["BuyFlag"] = "1";
                    drConsum["BuyFlagName"] = "点单";
                    drConsum["UnitName"] = gvList.SelectedRows[0].Cells["UnitName0"].Value.ToString();
                    drConsum["ClassName"] = gvList.SelectedRows[0].Cells["ClassName0"].Value.ToString();
                    drConsum["InDate"] = _time.GetServerTime();
                    drConsum["InUser"] = ParamInfo.USER_NAME;
                    drConsum["UnitID"] = gvList.SelectedRows[0].Cells["UnitID0"].Value.ToString();
                    drConsum["ClassID"] = gvList.SelectedRows[0].Cells["ClassID0"].Value.ToString();
                    drConsum["CPrice"] = gvList.SelectedRows[0].Cells["CPrice0"].Value.ToString();
                    drConsum["MPrice"] = gvList.SelectedRows[0].Cells["MPrice0"].Value.ToString();
                    drConsum["Rate"] = gvList.SelectedRows[0].Cells["Rate0"].Value.ToString();
                    string tmp = gvList.SelectedRows[0].Cells["PlaceID0"].Value.ToString();
                    string[] tmpStr = tmp.Split(',');
                    if (tmpStr.Length > 1)
                    {
                        drConsum["PlaceID"] = ParamInfo.PLACE_ID;
                    }
                    else
                    {
                        drConsum["PlaceID"] = gvList.SelectedRows[0].Cells["PlaceID0"].Value.ToString();
                    }
                    drConsum["InFlag"] = "1";
                    drConsum["Memos"] = "";
                    drConsum["TargetID"] = "";
                    drConsum["OrderNo"] = "0";
                    drConsum["IsStock"] = gvList.SelectedRows[0].Cells["IsStock0"].Value.ToString();
                    drConsum["MenuType"] = gvList.SelectedRows[0].Cells["IsCompo0"].Value.ToString();
                    drConsum["IsDiscount"] = gvList.SelectedRows[0].Cells["IsDiscount0"].Value.ToString();       //菜品是否参与折扣
                    dtConsum.Rows.Add(drConsum);
                    // Adds the line to the goods total, then sets the collected amount to goods
                    // plus delivery fee. Example: a total of 36.0 plus a 24.0 line gives 60.0, and
                    // a fee of 5 makes txtPriceF 65.0. A blank fee leaves txtPriceF equal to the
                    // total.
                    txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(drConsum["Price"])).ToString("0.0");
                    if (txtPriceS.Text.Trim() != "")
                    {
                        txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                    }
                    else
                    {
                        txtPriceF.Text = txtPriceX.Text;
                    }
                }
                else
                {
                    // 树形图结果
                    string[] str;
                    // Splits the 16-field Tag built in GetMenuList. The indexes below follow that
                    // layout: 5 IsGuqing, 6 IsStock, 4 Stock, 15 IsDiscount, 11 ClassID.
                    str = tvClass.SelectedNode.Tag.ToString().Split('|');
                    if (str[5] == "1")
                    {
                        ShowMessge(1, "因此产品已沽清，暂停销售！");
                        return;
                    }
                    if (str[6] == "1" && Convert.ToDecimal(str[4]) <= 0)
                    {
                        if (ShowMessge(1, "库存不足，是否要进行销售？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    drConsum = dtConsum.NewRow();
                    // Lines added from the tree get States '1', while lines added from the list
                    // get the label text. BuyFlag, InFlag and OrderNo are set the same way on both
                    // paths.
                    drConsum["States"] = "1";
                    drConsum["MenuID"] = str[0];
                    drConsum["MenuName"] = str[1];
                    drConsum["SPrice"] = str[3];
                    drConsum["ZPrice"] = GetZPrice(Convert.ToDecimal(str[3]), str[15], str[11]);
                    if (pnlNum.Visible)
                    {
                        drConsum["Counts"] = txtNumP.Text;
                    }
                    else
                    {
                        drConsum["Counts"] = txtNum.Text;
                    }
                    drConsum["Price"] = Convert.ToDecimal(drConsum["ZPrice"]) * Convert.ToDecimal(drConsum["Counts"]);
                    drConsum["BuyFlag"] = "1";
                    drConsum["BuyFlagName"] = "点单";
                    drConsum["UnitName"] = str[2];
                    drConsum["ClassName"] = str[12];
                    drConsum["InDate"] = _time.GetServerTime();
                    drConsum["InUser"] = ParamInfo.USER_NAME;
                    drConsum["UnitID"] = str[13];
                    drConsum["ClassID"] = str[11];
                    drConsum["CPrice"] = str[7];
                    drConsum["MPrice"] = str[8];
                    drConsum["Rate"] = str[9];
                    string tmp = str[10];
                    string[] tmpStr = tmp.Split(',');
                    if (tmpStr.Length > 1)
                    {
                        drConsum["PlaceID"] = ParamInfo.PLACE_ID;
                    }
                    else
                    {
                        drConsum["PlaceID"] = str[10];
                    }
                    drConsum["InFlag"] = "1";
                    drConsum["Memos"] = "";
                    drConsum["TargetID"] = "";
                    drConsum["OrderNo"] = "0";
                    drConsum["IsStock"] = str[6];
                    // IsCompo is parsed as an int before it is stored in the string MenuType
                    // column, so a non-numeric Tag field throws here.
                    drConsum["MenuType"] = Convert.ToInt32(str[14]);
                    drConsum["IsDiscount"] = str[15];       //菜品是否参与折扣
                    dtConsum.Rows.Add(drConsum);
                    txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(drConsum["Price"])).ToString("0.0");
                    if (txtPriceS.Text.Trim() != "")
                    {
                        txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                    }
                    else
                    {
                        txtPriceF.Text = txtPriceX.Text;
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown to the caller.
                throw ex;
            }
        }
        /// <summary>
        /// 增加菜品是自动判断是否参与打折，如果点折则购买,没有打折时与普通购买一致
        /// </summary>
        /// <param name="price"></param>
        /// <param name="IsDiscount"></param>
        private string GetZPrice(decimal price,string IsDiscount,string classID)
        {   
            // Starts as the list price, as text. Every path that applies no discount returns this
            // value unchanged, including the exception path.
            string  zprice=price.ToString();
            try
            {
                
                    // Index 0 is the built-in plain row, so it means no discount. Dishes whose
                    // IsDiscount is not '1' also keep the list price.
                    if (cmbDisCount.SelectedIndex>0)
                    {
                        if (IsDiscount=="1")
                        {
                            // The scheme is read from the database on each call, so every added
                            // line runs this query.
                            strSql = "SELECT DiscountID,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0 AND DiscountID=" + cmbDisCount.SelectedValue.ToString();
                            DataTable dt;
                            dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                            // 判断是否参与打折
                            if (dt.Rows.Count > 0)
                            {
                                // DiscountFlag 0 means always active. 1 means active on weekdays
                                // whose column is not '0'. 2 means active inside an MMdd window.
                                // Any other value disables the scheme for this line.
                                if (dt.Rows[0]["DiscountFlag"].ToString() == "0")
                                {
                                    //no need to ajust the zprice and price;
                                }
                                else if (dt.Rows[0]["DiscountFlag"].ToString() == "1")
                                {
                                    // The column is chosen by the English weekday name from
                                    // DayOfWeek.ToString(), for example 'Friday', using the local
                                    // clock.
                                    if (dt.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0" )
                                    {
                                        return zprice;
                                    }
                                }
                                else if (dt.Rows[0]["DiscountFlag"].ToString() == "2")
                                {
                                    // The window compares MMdd as inclusive integers, so 0315 to
                                    // 0410 covers 0402. A window whose start is later than its
                                    // end, such as 1220 to 0105, runs across the year end. The
                                    // check uses the local clock, not server time.
                                    if (Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) <= Convert.ToInt32(dt.Rows[0]["EndDate"].ToString())
                                        ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) || Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dt.Rows[0]["EndDate"].ToString()))
                                        : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) && Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dt.Rows[0]["EndDate"].ToString())))
                                    {
                                        return zprice;
                                    }
                                }
                                else
                                {
                                    return zprice;
                                }

                                //每个类参加什么样的打折都是数据库里定义好的，如果不参与就不赋值打折后的总价格
                                strSql = "SELECT DiscountValue FROM TBDiscountRange WHERE ClassID=" + classID +" AND DiscountID=" + cmbDisCount.SelectedValue.ToString() ;
                                DataTable dt3;
                                // The rate is stored per class. A class with no TBDiscountRange
                                // row for this scheme keeps the list price.
                                dt3 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                                if (dt3.Rows.Count >0)
                                {
                                    // Multiplies by the class rate and keeps one decimal. Example:
                                    // 28 at rate 0.85 gives 23.8.
                                    zprice = Convert.ToDecimal(price * Convert.ToDecimal(dt3.Rows[0]["DiscountValue"].ToString())).ToString("0.0");
                                }
                            }
                        }
                    }
              return zprice;
            }
            catch (Exception)
            {
                return zprice;
            }
        }
        #endregion

        #region 增加菜品按钮样式
        /// <summary>
        /// 增加菜品离开样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_MouseLeave(object sender, EventArgs e)
        {
            // btnMin1 is the resting background and btnMin2 the hover background. These handlers
            // swap between them.
            btnAdd.BackgroundImage = Properties.Resources.btnMin1;
        }

        /// <summary>
        /// 增加菜品浮动样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_MouseMove(object sender, MouseEventArgs e)
        {
            btnAdd.BackgroundImage = Properties.Resources.btnMin2;
        }

        /// <summary>
        /// 取消菜品离开样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = Properties.Resources.btnMin1;
        }

        /// <summary>
        /// 取消菜品浮动样式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_MouseMove(object sender, MouseEventArgs e)
        {
            btnCancel.BackgroundImage = Properties.Resources.btnMin2;
        }

        #endregion

        #region 鼠标事件

        /// <summary>
        /// 窗体内点击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddConsumS_MouseClick(object sender, MouseEventArgs e)
        {
            // A click elsewhere on the form dismisses the quantity popup.
            pnlNum.Visible = false;
        }

        /// <summary>
        /// 餐台没有包括住增加菜品功能而导致餐台隐藏的处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lbTable_MouseClick(object sender, MouseEventArgs e)
        {

        }

        /// <summary>
        /// 输入框得到焦点时隐藏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupBox1_Enter(object sender, EventArgs e)
        {
            txtID.Visible = false;
        }
        #endregion

        #region 取消快捷菜增加状态
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Dismisses the popup without adding. Later adds read txtNum again.
            pnlNum.Visible = false;
            txtID.Focus();
            txtID.Select(0, txtID.Text.Length);
        }
        #endregion
        #region 树形图菜品选择
        /// <summary>
        /// 树形图双击菜品，过滤掉非菜品项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvClass_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Nothing happens when no node is selected.
            if (tvClass.SelectedNode == null)
            {
            }
            else
            {
                // Folders, meaning nodes with children, are ignored on double click.
                if (tvClass.SelectedNode.Nodes.Count > 0)
                {
                    return;
                }
                // Only dish nodes carry '￥'. The dish's name (Tag field 1) becomes the current
                // one, and the quantity popup opens at 1, as after a double click in gvList.
                if (tvClass.SelectedNode.Text.IndexOf("￥") > -1)
                {
                    txtMenu.Text = tvClass.SelectedNode.Tag.ToString().Split('|')[1];
                    pnlNum.Visible = true;
                    btnAdd.Text = "增加";
                    lbNumP.Text = "数量";
                    txtNumP.Text = "1";
                    btnAdd.Tag = "1";
                    txtNumP.Focus();
                    txtNumP.Select(0, txtNumP.Text.Length);
                }
            }
        }

        /// <summary>
        /// 树形图选择变化event，子节点显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selecting a folder moves the selection to its first child. That raises AfterSelect
            // again, so a click on a top folder walks down to its first dish. A folder with no
            // children stops the walk.
            if (tvClass.SelectedNode.Nodes.Count > 0)
            {
                tvClass.SelectedNode = tvClass.SelectedNode.Nodes[0];
            }
            else if (tvClass.SelectedNode.Text.IndexOf("￥") > -1)
            {
                // A dish selection closes the popup and moves focus to txtNum, ready for Enter to
                // add it.
                pnlNum.Visible = false;
                txtMenu.Text = tvClass.SelectedNode.Tag.ToString().Split('|')[1];
                txtNum.Focus();
                txtNum.Select(0, txtID.Text.Length);
            }
        }
        #endregion
        #region 右键菜单

        /// <summary>
        /// 点击菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private new void ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 显示菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cMenu_Opening(object sender, CancelEventArgs e)
        {
            // Item 0's text is reset on every opening because the InFlag '1' branch renames it.
            // Items are addressed by index 0 to 4, so their ItemSort order in TBComboList decides
            // which action each index stands for.
            cMenu.Items[0].Text = "顾客退菜";
            ToolStripDropDownItem tsddi = (ToolStripDropDownItem)cMenu.Items[0];

            // cMenuFlag 0 means the right click was on blank grid space or a header, so no menu is
            // shown.
            if (cMenuFlag == 0)
            {
                e.Cancel = true;
            }
            else
            {
                // All five items start visible. The branches below then hide the items that do not
                // apply to the selected row, which gvConsum_RowContextMenuStripNeeded has just
                // selected.
                for (int i = 0; i < 5; i++)
                {
                    cMenu.Items[i].Visible = true;
                }
                // InFlag '0' rows have already been sent. For them, BuyFlag and States decide
                // which actions remain.
                if (gvConsum.SelectedRows[0].Cells["InFlag"].Value.ToString() == "0")                   // 已下厨菜品
                {
                    if (gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "1")              // 下单菜品
                    {
                        if (gvConsum.SelectedRows[0].Cells["States"].Value.ToString() == "入厨" || gvConsum.SelectedRows[0].Cells["States"].Value.ToString() == "出品" || gvConsum.SelectedRows[0].Cells["States"].Value.ToString() == "上菜")
                        {
                            cMenu.Items[4].Visible = false;
                        }
                    }
                    else if (gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "2" || gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        cMenu.Items[0].Visible = false;
                        cMenu.Items[1].Visible = false;
                        cMenu.Items[2].Visible = false;
                    }
                    else if (gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        if (gvConsum.SelectedRows[0].Cells["States"].Value.ToString() == "入厨" || gvConsum.SelectedRows[0].Cells["States"].Value.ToString() == "出品" || gvConsum.SelectedRows[0].Cells["States"].Value.ToString() == "上菜")
                        {
                            cMenu.Items[0].Visible = false;
                            cMenu.Items[1].Visible = false;
                            cMenu.Items[2].Visible = false;
                            cMenu.Items[4].Visible = false;
                        }
                        else
                        {
                            cMenu.Items[0].Visible = false;
                            cMenu.Items[1].Visible = false;
                            cMenu.Items[2].Visible = false;
                        }
                    }
                    else if (Convert.ToInt32(gvConsum.SelectedRows[0].Cells["BuyFlag"].Value.ToString()) > 10)
                    {
                        cMenu.Items[0].Visible = false;
                        cMenu.Items[1].Visible = false;
                        cMenu.Items[2].Visible = false;
                    }
                }
                else if (gvConsum.SelectedRows[0].Cells["InFlag"].Value.ToString() == "1")      // 未下厨菜品
                {
                    // For unsent lines, item 0 becomes the delete action and items 1 and 4 are
                    // hidden. Rows created by this form all carry InFlag '1' and take this branch.
                    cMenu.Items[0].Text = "删除菜品";
                    cMenu.Items[1].Visible = false;
                    cMenu.Items[4].Visible = false;
                }
                else
                {
                    // Any other InFlag value shows no menu.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// 右键菜单选择操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (gvConsum.SelectedRows.Count == 0)
            {
                return;
            }
            // Dispatches on the clicked item's Tag from TBComboList. Rows are addressed in
            // dtConsum by the grid's row index, so this relies on the grid showing rows in table
            // order.
            if (e.ClickedItem.Tag.ToString() == "1")
            {
                if (ShowMessge(1, "您确定要删除此菜品吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // A gifted line already counts as 0, so only other lines are subtracted from
                    // the total before removal. Example: a total of 60.0 minus a 24.0 line gives
                    // 36.0, and a fee of 5 makes txtPriceF 41.0.
                    if (dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"].ToString() != "赠送")
                    {
                        txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) - Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["price"].Value.ToString())).ToString("0.0");
                        if (txtPriceS.Text.Trim() != "")
                        {
                            txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                        }
                        else
                        {
                            txtPriceF.Text = txtPriceX.Text;
                        }
                    }
                    dtConsum.Rows.RemoveAt(gvConsum.SelectedRows[0].Index);
                }
            }
            else if (e.ClickedItem.Tag.ToString() == "3")
            {
                // A line that is already a gift is left unchanged.
                if (dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"].ToString() == "赠送")
                {
                    return;
                }
                if (ShowMessge(1, "您确定要赠送此菜品吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) - Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["price"].Value.ToString())).ToString("0.0");
                    if (txtPriceS.Text.Trim() != "")
                    {
                        txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                    }
                    else
                    {
                        txtPriceF.Text = txtPriceX.Text;
                    }
                    // The price is subtracted from the total before ZPrice and Price are zeroed,
                    // so the total stays equal to the remaining lines. BuyFlag 3 later makes
                    // InsertEndMenu write this line with countFlag 0.
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlag"] = "3";  // 赠送
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["BuyFlagName"] = "赠送";
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["ZPrice"] = "0";
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["Price"] = "0";
                }
            }
            else if (e.ClickedItem.Tag.ToString() == "4")
            {
                // Opens the memo dialog modally. On OK, the value in ParamInfo.ADD_MEMO is copied
                // into this line's Memos.
                if (new AddMemoS("0","0").ShowDialog() == DialogResult.OK)
                {
                    dtConsum.Rows[gvConsum.SelectedRows[0].Index]["Memos"] = ParamInfo.ADD_MEMO;
                }
            }

            // Every row is recoloured after each action: BuyFlag 1 or 5 black, 3 (gift) blue, any
            // other value red.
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
        }

        /// <summary>
        /// 右键菜单定位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvConsum_RowContextMenuStripNeeded(object sender, DataGridViewRowContextMenuStripNeededEventArgs e)
        {
            // Selects the row under the right click, so cMenu_Opening and cMenu_ItemClicked act on
            // that row.
            gvConsum.Rows[e.RowIndex].Selected = true;
        }

        #region 右键菜单智能显示

        /// <summary>
        /// 解决无右键菜单情况下空白处显示右键菜单的问题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvConsum_MouseMove(object sender, MouseEventArgs e)
        {
            // Moving over the grid's blank area disables the menu. gvConsum_CellMouseMove turns it
            // back on as soon as the pointer is over a cell.
            cMenuFlag = 0;
        }

        /// <summary>
        /// 解决无右键菜单情况下空白处显示右键菜单的问题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvConsum_CellMouseMove(object sender, DataGridViewCellMouseEventArgs e)
        {
            cMenuFlag = 1;
        }

        /// <summary>
        /// 有右键菜单状态下空白处不显示右键菜单的问题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvConsum_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // RowIndex -1 is the column-header row, so a right click there shows no menu.
            if (e.RowIndex == -1)
            {
                cMenuFlag = 0;
            }
        }

        #endregion
        #endregion
        /// <summary>
        /// gvConsum空白处响应鼠标事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvConsum_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicking the cart closes the popup and returns focus to the search box.
            pnlNum.Visible = false;
            txtID.Focus();
        }

        /// <summary>
        /// 单击gvList
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvList_MouseClick(object sender, MouseEventArgs e)
        {
            pnlNum.Visible = false;
            txtID.Focus();
        }

        /// <summary>
        /// 单击groupbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void groupBox1_Click(object sender, EventArgs e)
        {
            pnlNum.Visible = false;
            txtID.Focus();
        }

        /// <summary>
        /// 增加数量
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtNumP_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter in the popup's quantity box adds the dish like btnAdd. AddConsum runs
                // while pnlNum is still visible, so it reads txtNumP, and then the popup closes.
                if (e.KeyChar == '\r')
                {
                    if (txtNumP.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNumP.Focus();
                        txtNumP.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (Convert.ToDecimal(txtNumP.Text) <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNumP.Focus();
                        txtNumP.Select(0, txtID.Text.Length);
                        return;
                    }
                    AddConsum();
                    pnlNum.Visible = false;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 备注菜品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMemo_Click(object sender, EventArgs e)
        {
            try
            {
                if (new AddMemoS("0", "0").ShowDialog() == DialogResult.OK)
                {
                    // Applies one memo to every cart line, replacing any memo set for a single
                    // line from the context menu.
                    for (int i = 0; i < dtConsum.Rows.Count; i++)
                    {
                        dtConsum.Rows[i]["Memos"] = ParamInfo.ADD_MEMO;
                    }
                }
                txtID.Focus();
                txtID.Select(0, txtID.Text.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #region 价格界面操作

        /// <summary>
        /// 打印标签
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                printTag();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 打印结帐单
        /// </summary>
        private void printTag()
        {
            // Prints the customer bill without saving anything. It predicts the next InputID the
            // same way AddConsums does, but inserts nothing, so a save gets the same number only
            // if no other check-in is made first.
            DateTime dt;
            dt = _time.GetServerTime();
            string inputId = "";
            // InputID is 'yyyyMMdd' plus a four-digit serial. If today's highest is yyyyMMdd0007,
            // the next is yyyyMMdd0008. An empty result means no check-in yet today, which gives
            // yyyyMMdd0001.
            strSql = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + dt.ToString("yyyyMMdd") + "'";
            inputId = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
            if (inputId == "")
            {
                inputId = dt.ToString("yyyyMMdd") + "0001";
            }
            else
            {
                inputId = dt.ToString("yyyyMMdd") + (Convert.ToInt32(Convert.ToInt32(inputId.Substring(8, 4)) + 1)).ToString("0000");
            }

            string msg = ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")";

            // Gifted lines get a gift marker. NUM shows 'unit price×count' and PC the line price
            // with one decimal.
            DsReport.CheckOutDataTable dt1 = new DsReport.CheckOutDataTable();
            DataRow dr1;
            for (int i = 0; i < dtConsum.Rows.Count; i++)
            {
                dr1 = dt1.NewRow();
                if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "赠送")
                {
                    dr1["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "<赠>";
                }
                else
                {
                    dr1["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                }
                dr1["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                dr1["PC"] = Convert.ToDecimal(dtConsum.Rows[i]["Price"]).ToString("0.0");
                dt1.Rows.Add(dr1);
            }

            // Seven named parameters fill the bill layout. TableID carries the phone in place of a
            // table number.
            ReportParameter[] para = new ReportParameter[7];
            para[0] = new ReportParameter("InputID", "账单号：" + inputId);
            para[1] = new ReportParameter("TableID", "餐台号：" + txtTel.Text);
            para[2] = new ReportParameter("PriceA", "消费总额：" + txtPriceX.Text + "\r\n送餐费：" + txtPriceS.Text);
            para[3] = new ReportParameter("InType", "应付金额：" + txtPriceF.Text + "\r\n送餐地址：" + txtAdd.Text);
            para[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
            para[5] = new ReportParameter("InTime", "收银时间：" + dt.ToString());
            para[6] = new ReportParameter("Msg", msg);

            // PRINTPAGE0 is the number of copies. Each copy sends the same rows and parameters.
            for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
            {
                PrintCheckOutTag(dt1, para);
            }
        }
        #endregion


        #region 外卖打印

        /// <summary>
        /// 打印外卖菜单
        /// </summary>
        /// <param name="dtPlace"></param>
        private int InsertEndMenu(DataTable dtPlace, string inputID, int orderNum, DateTime inTime)
        {
            // 插入本地数据库并打印菜品信息
            DsReport.AddConsumDataTable dtPrint = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable dtPrint1 = new DsReport.AddConsumDataTable();
            DataRow drPrint;
            DataRow[] dr;
            string printer = "";
            try
            {
                // Unsent set meals (ClassID 2) are handled first. Each one is written as its own
                // line, then replaced in dtConsum by its component dishes, so the per-place pass
                // below sees the components and not the set.
                dr = dtConsum.Select("ClassID=2 AND InFlag=1");
                if (dr.Length > 0)  // 判断套餐
                {
                    for (int j = 0; j < dr.Length; j++)
                    {
                        // orderNum numbers the lines within this InputID. It is passed in,
                        // advanced here, and returned to the caller.
                        orderNum = orderNum + 1;
                        // Gifts (BuyFlag 3) are written with countFlag 0, and everything else with
                        // 1.
                        if (dr[j]["BuyFlag"].ToString().Trim() == "3")
                        {
                            InsertEndConsum(dr[j], inputID, orderNum, inTime, 0);
                        }
                        else
                        {
                            InsertEndConsum(dr[j], inputID, orderNum, inTime, 1);
                        }

                        // Components come from TBMenuCompose, each with its own place, stock flag
                        // and unit. Names and units are read from the columns with the 0 suffix.
                        strSql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + dr[j]["MenuID"].ToString().Replace("'", "''") + "'";
                        DataTable dt;
                        dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                        for (int k = 0; k < dt.Rows.Count; k++)
                        {
                            drPrint = dtConsum.NewRow();
                            drPrint["MenuID"] = dt.Rows[k]["SubMenuID"].ToString();
                            drPrint["MenuName"] = dt.Rows[k]["MenuName"].ToString();
                            drPrint["PlaceID"] = dt.Rows[k]["PlaceID"].ToString();
                            drPrint["IsStock"] = dt.Rows[k]["IsStock"].ToString();
                            drPrint["BuyFlagName"] = dr[j]["BuyFlagName"].ToString();
                            drPrint["BuyFlag"] = dr[j]["BuyFlag"].ToString();
                            drPrint["Memos"] = dr[j]["Memos"].ToString();
                            drPrint["UnitName"] = dt.Rows[k]["UnitName"].ToString();
                            // MenuType '1' keeps the components out of TBEndConsumList in the pass
                            // below, while they are still printed and their stock is reduced.
                            drPrint["MenuType"] = "1";
                            drPrint["InFlag"] = dr[j]["InFlag"].ToString();
                            // A component's quantity is the amount per set times the number of
                            // sets ordered. Example: 2 per set and 3 sets give 6.
                            drPrint["Counts"] = Convert.ToDecimal(dt.Rows[k]["Nums"].ToString()) * Convert.ToDecimal(dr[j]["Counts"].ToString()) ;
                            dtConsum.Rows.Add(drPrint);
                        }
                        // The set row is removed after its components are added. dr is a snapshot
                        // array, so removing rows from dtConsum does not disturb this loop.
                        dtConsum.Rows.Remove(dr[j]);
                    }
                }

                // Builds one kitchen ticket per production place in dtPlace, covering that place's
                // unsent lines.
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    dtPrint = new DsReport.AddConsumDataTable();
                    dr = dtConsum.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "' AND InFlag=1");
                    for (int j = 0; j < dr.Length; j++)
                    {
                        // Every line advances orderNum once here, and plain dishes (MenuType '0')
                        // advance it again before they are written. Example: starting from 0, a
                        // single plain dish is written with OrderNo 2.
                        orderNum = orderNum + 1;
                        // 未下厨菜品
                        if (dr[j]["MenuType"].ToString().Trim() == "0")                 // 0 一般菜品；1 套餐文本；2 套餐菜品
                        {
                            orderNum = orderNum + 1;
                            if (dr[j]["BuyFlag"].ToString().Trim() == "3")
                            {
                                InsertEndConsum(dr[j], inputID, orderNum, inTime, 0);
                            }
                            else
                            {
                                InsertEndConsum(dr[j], inputID, orderNum, inTime, 1);
                            }
                        }
                        // 更新库存
                        if (dr[j]["IsStock"].ToString() == "1")
                        {
                            // Stock is reduced for every line in this pass. SetStockInfo also
                            // reduces ingredient stock when the dish itself is not stock-tracked
                            // (isStock 0).
                            SetStockInfo(dr[j]["MenuID"].ToString(), Convert.ToDecimal(dr[j]["Counts"].ToString()), 1, 1,dr[j]["PlaceID"].ToString());
                        }
                        else
                        {
                            SetStockInfo(dr[j]["MenuID"].ToString(), Convert.ToDecimal(dr[j]["Counts"].ToString()), 1, 0, dr[j]["PlaceID"].ToString());
                        }

                        drPrint = dtPrint.NewRow();
                        // 添加菜品
                        if (dr[j]["BuyFlagName"].ToString() == "点单")
                        {
                            // Ordinary lines print the name alone. Other lines append their buy
                            // type in angle brackets, for example for a gift.
                            drPrint["NM"] = dr[j]["MenuName"].ToString();
                        }
                        else
                        {
                            drPrint["NM"] = dr[j]["MenuName"].ToString() + "<" + dr[j]["BuyFlagName"].ToString() + ">";
                        }
                        // The quantity prints as a whole number followed by '/' and the unit name.
                        // Example: 2 becomes '2/' plus the unit.
                        drPrint["NUM"] = Convert.ToDecimal(dr[j]["Counts"].ToString()).ToString("0") + "/" + dr[j]["UnitName"].ToString();
                        drPrint["MSG"] = dr[j]["Memos"].ToString();
                        dtPrint.Rows.Add(drPrint);
                    }
                    if (dr.Length > 0)
                    {
                        // Places that list several IDs print under an empty printer name.
                        // Otherwise Print0 decides: blank or the 'no print' text suppresses
                        // printing, the 'local print' text maps to the same empty name, and any
                        // other value is used as the printer name.
                        if (dtPlace.Rows[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            printer = "";
                        }
                        else
                        {
                            if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "")
                            {
                                printer = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "不打印")
                            {
                                printer = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "本地打印")
                            {
                                printer = "";
                            }
                            else
                            {
                                printer = dtPlace.Rows[i]["Print0"].ToString().Trim();
                            }

                            // Kitchen tickets print only when PRINTCOOK is '1'. PRINTTYPE1 '0'
                            // puts all lines on one ticket, and any other value gives each line
                            // its own ticket. PRINTPAGE1 sets the copies, and a PRINTNUMTYPE other
                            // than '0' adds the InputID serial (the characters after the date) to
                            // the title.
                            if (ParamInfo.PRINTCOOK == "1" && printer != "不打印")
                            {
                                if (ParamInfo.PRINTTYPE1 == "0")
                                {
                                    for (int n = 0; n < Convert.ToInt32(ParamInfo.PRINTPAGE1); n++)
                                    {
                                        if (ParamInfo.PRINTNUMTYPE == "0")
                                        {
                                            PrintAddConsmumTag("点菜单 (外卖)", "", "", printer, dtPrint);
                                        }
                                        else
                                        {
                                            PrintAddConsmumTag("点菜单 (外卖_" + inputID.Substring(8) + ")", "", "", printer, dtPrint);
                                        }
                                    }
                                }
                                else
                                {
                                    for (int k = 0; k < dtPrint.Rows.Count; k++)
                                    {
                                        // Makes a one-row copy of line k, column by column,
                                        // because a DataRow cannot belong to two tables.
                                        dtPrint1 = new DsReport.AddConsumDataTable();
                                        drPrint = dtPrint1.NewRow();
                                        for (int m = 0; m < dtPrint.Columns.Count; m++)
                                        {
                                            drPrint[m] = dtPrint.Rows[k][m];
                                        }
                                        dtPrint1.Rows.Add(drPrint);
                                        for (int n = 0; n < Convert.ToInt32(ParamInfo.PRINTPAGE1); n++)
                                        {
                                            if (ParamInfo.PRINTNUMTYPE == "0")
                                            {
                                                PrintAddConsmumTag("点菜单 (外卖)", "", "", printer, dtPrint1);
                                            }
                                            else
                                            {
                                                PrintAddConsmumTag("点菜单 (外卖_" + inputID.Substring(8) + ")", "", "", printer, dtPrint1);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Second pass: pass tickets grouped by delivery printer. Places are ordered by
                // printer name, so places that share a printer come one after another and their
                // lines gather into one ticket.
                strSql = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                dtPlace = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                string tmpStr = "";
                dtPrint = new DsReport.AddConsumDataTable();
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    // When the printer matches the running group, or this is the first place, the
                    // lines are appended. A new printer flushes the group and starts another.
                    // Example: places A and B on P1 and C on P2 give one P1 ticket with A and B
                    // lines, then one P2 ticket.
                    if (tmpStr == dtPlace.Rows[i]["Print0"].ToString().Trim() || tmpStr == "")
                    {
                        tmpStr = dtPlace.Rows[i]["Print0"].ToString().Trim();
                        // This pass takes every cart line of the place, whatever its InFlag.
                        dr = dtConsum.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");
                        for (int j = 0; j < dr.Length; j++)
                        {
                            drPrint = dtPrint.NewRow();
                            // BuyFlag 1 prints plain, 6 is tagged as take-away, and any other
                            // value is tagged as a gift.
                            if (dr[j]["BuyFlag"].ToString().Trim() == "1")
                            {
                                drPrint["NM"] = dr[j]["MenuName"].ToString();
                            }
                            else if (dr[j]["BuyFlag"].ToString().Trim() == "6")
                            {
                                drPrint["NM"] = dr[j]["MenuName"].ToString() + "<外卖>";
                            }
                            else
                            {
                                drPrint["NM"] = dr[j]["MenuName"].ToString() + "<赠送>";
                            }
                            drPrint["NUM"] = Convert.ToDecimal(dr[j]["Counts"].ToString()).ToString("0") + "/" + dr[j]["UnitName"].ToString();
                            drPrint["MSG"] = dr[j]["Memos"].ToString();
                            dtPrint.Rows.Add(drPrint);
                        }
                    }
                    else
                    {
                        if (dtPrint.Rows.Count > 0)
                        {
                            if (ParamInfo.PRINTNUMTYPE == "0")
                            {
                                PrintAddConsmumTag("传菜单 (外卖)", "", "", tmpStr, dtPrint);
                            }
                            else
                            {
                                PrintAddConsmumTag("传菜单 (外卖_" + inputID.Substring(8) + ")", "", "", tmpStr, dtPrint);
                            }
                        }
                        dtPrint = new DsReport.AddConsumDataTable();
                        tmpStr = dtPlace.Rows[i]["Print0"].ToString().Trim();
                        dr = dtConsum.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");
                        for (int j = 0; j < dr.Length; j++)
                        {
                            drPrint = dtPrint.NewRow();
                            if (dr[j]["BuyFlag"].ToString().Trim() == "1")
                            {
                                drPrint["NM"] = dr[j]["MenuName"].ToString();
                            }
                            else if (dr[j]["BuyFlag"].ToString().Trim() == "6")
                            {
                                drPrint["NM"] = dr[j]["MenuName"].ToString() + "<外卖>";
                            }
                            else
                            {
                                drPrint["NM"] = dr[j]["MenuName"].ToString() + "<赠送>";
                            }
                            drPrint["NUM"] = Convert.ToDecimal(dr[j]["Counts"].ToString()).ToString("0") + "/" + dr[j]["UnitName"].ToString();
                            drPrint["MSG"] = dr[j]["Memos"].ToString();
                            dtPrint.Rows.Add(drPrint);
                        }
                    }
                }
                // Flushes the last printer group, which the loop above leaves unprinted.
                if (dtPrint.Rows.Count > 0)
                {
                    if (ParamInfo.PRINTNUMTYPE == "0")
                    {
                        PrintAddConsmumTag("传菜单 (外卖)", "", "", tmpStr, dtPrint);
                    }
                    else
                    {
                        PrintAddConsmumTag("传菜单 (外卖_" + inputID.Substring(8) + ")", "", "", tmpStr, dtPrint);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown so AddConsums reports it.
                throw ex;

            }
            return orderNum;
        }

        /// <summary>
        /// 插入消费信息
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="inputID"></param>
        /// <param name="orderNum"></param>
        /// <param name="inTime"></param>
        /// <returns></returns>
        private void InsertEndConsum(DataRow dr, string inputID, int orderNum, DateTime inTime, int countFlag)
        {
            try
            {
                // Writes one cart line using the statement from GetInsertTBEndConsumList. The 22
                // parameter names must match that statement. SettleType is fixed to '4', and
                // BuyType and TerminalID to '0'.
                SQLiteParameter[] param = new SQLiteParameter[22];
                //InputID
                param[0] = new SQLiteParameter("@InputID", inputID);
                //OrderNo
                param[1] = new SQLiteParameter("@OrderNo", orderNum);
                //MenuID
                param[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());
                //SPrice
                param[3] = new SQLiteParameter("@SPrice", dr["SPrice"].ToString());
                //ZPrice
                param[4] = new SQLiteParameter("@ZPrice", dr["ZPrice"].ToString());
                //CPrice
                param[5] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                //MPrice
                param[6] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                //Rate
                param[7] = new SQLiteParameter("@Rate", dr["Rate"].ToString());
                //BuyTime
                param[8] = new SQLiteParameter("@BuyTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                //BuyFlag
                param[9] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());
                //TargetID
                param[10] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());
                //BuyType
                param[11] = new SQLiteParameter("@BuyType", "0");
                //Counts
                param[12] = new SQLiteParameter("@Counts", dr["Counts"].ToString());
                //CountFlag
                param[13] = new SQLiteParameter("@CountFlag", countFlag);
                //InUser
                param[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                //TerminalID 
                param[15] = new SQLiteParameter("@TerminalID", "0");
                //Memos
                param[16] = new SQLiteParameter("@Memos", dr["Memos"].ToString());

                #region 修改特殊菜品位置

                // Multi-place dishes are booked to this station's PLACE_ID. Single-place dishes
                // use their own ID.
                string placeID = dr["PlaceID"].ToString();
                string[] strPlaceId = placeID.Split(',');
                //PlaceID 
                if (strPlaceId.Length > 1)
                {
                    param[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    param[17] = new SQLiteParameter("@PlaceID", strPlaceId[0]);
                }

                #endregion
                //ISCompo
                param[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                //Unit
                param[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                //ClassID
                param[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());
                //Settle
                param[21] = new SQLiteParameter("@SettleType", "4");

                SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBEndConsumList(), param);
            }
            catch (Exception ex)
            {
                // Rethrown to InsertEndMenu, which rethrows it to AddConsums.
                throw ex;
            }

        }

        /// <summary>
        /// 更新库存
        /// </summary>
        /// <param name="menuID"></param>
        /// <param name="count"></param>
        /// <param name="flag"></param>
        /// <param name="isStock"></param>
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock,string placeId)
        {
            try
            {
                SQLiteParameter[] param;
                // The dish itself is reduced only when it is stock-tracked. flag multiplies the
                // count (callers here pass 1), and the amount is sent with two decimals.
                if (isStock == 1)
                {
                    param = new SQLiteParameter[3];
                    param[0] = new SQLiteParameter("@PlaceID", placeId);
                    param[1] = new SQLiteParameter("@MenuID", menuID);
                    param[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00")); 
                    strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, param);
                }
                // 更新商品菜品的库存
                strSql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID='" + menuID.Replace("'", "''") + "'";
                DataTable dt;
                // Ingredients listed in TBMenuGoods are reduced by Nums × count when
                // stock-tracked. Example: 0.25 per dish and 2 dishes subtract 0.50.
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["IsStock"].ToString() == "1")
                    {
                        string tmpStr = dt.Rows[i]["PlaceID"].ToString();
                        string[] str;
                        str = tmpStr.Split(',');
                        if (str.Length > 1)
                        {
                            // placeId is reused, so each ingredient uses its own place, or
                            // PLACE_ID when it lists several.
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = str[0];
                        }
                        param = new SQLiteParameter[3];
                        param[0] = new SQLiteParameter("@PlaceID", placeId);
                        param[1] = new SQLiteParameter("@MenuID", dt.Rows[i]["GoodsID"].ToString());
                        param[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dt.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));
                        strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, param);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown but not rethrown, so InsertEndMenu carries on with the
                // remaining lines.
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #region 

        private void imageButton1_Click(object sender, EventArgs e)
        {
            // Closes with DialogResult.No, the same result as the Esc hot key.
            this.DialogResult = DialogResult.No;
            this.Close();
        }
        #endregion

        private void tvClass_AfterExpand(object sender, TreeViewEventArgs e)
        {
            TreeNode tnCur;
            // Keeps one top-level folder open. The handler finds the selected node's top ancestor,
            // its parent or grandparent because the tree is at most three deep, and collapses
            // every other root. With no selection, or a root selected, nothing changes.
            if (tvClass.SelectedNode == null || tvClass.SelectedNode.Parent == null)
            {
                return;
            }
            if (tvClass.SelectedNode.Parent.Parent == null)
            {
                tnCur = tvClass.SelectedNode.Parent;
            }
            else
            {
                tnCur = tvClass.SelectedNode.Parent.Parent;
            }
            for (int i = 0; i < tvClass.Nodes.Count; i++)
            {
                if (tvClass.Nodes[i] != tnCur)
                {
                    tvClass.Nodes[i].Collapse();
                }
            }
        }

        #region 快捷键处理，按下F2、F3、F5、F8、ESC，跳转到相应的选项，确定，支付，退出

        /// <summary>
        /// 处理输入键盘按键
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            int msg = m.Msg;
            // 0x0312 is the Windows hot-key message. Its WParam carries the hot key's id, and the
            // ids handled below are labelled F2, F3, F5, F8 and Esc.
            if (msg == 0x0312)
            {
                msg = m.WParam.ToInt32();
                switch (msg)
                {
                    case 200:       // F2，菜品查找标识
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        break;
                    case 300:       // F3，数量标识
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        break;
                    case 500:       // F5，提交标识
                        // F5 runs the same check-and-add as btnOK, and F8 the same settle as
                        // btnAddConsum.
                        CheckAddConsum();
                        break;
                    case 800:       // F8，支付标识
                        AddConsums();
                        break;
                    case 1000:      // ESC，退出标识
                        this.DialogResult = DialogResult.No;
                        this.Close();
                        break;
                    default:
                        break;
                }
            }

            // base.WndProc still runs for every message, hot keys included.
            base.WndProc(ref m);
        }

        #endregion
        #region 优惠模式切换
        /// <summary>
        /// 切换打折方案
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbDisCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Muted during Load, where binding and preselection fire this handler.
                if (strFlag == 1)
                {
                    return;
                }

                // Both totals restart at zero and are rebuilt by summing each line as it is
                // repriced.
                txtPriceF.Text = "0";
                txtPriceX.Text = "0";
                int i;

                // Value '0' is the built-in plain row, so every line goes back to its list price.
                if (cmbDisCount.SelectedValue.ToString() == "0")
                {
                    for (i = 0; i < dtConsum.Rows.Count; i++)
                    {
                        if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "赠送")
                        {
                            // Gifted lines stay at zero and add nothing to the total.
                            dtConsum.Rows[i]["ZPrice"] = "0";
                            dtConsum.Rows[i]["Price"] = "0";
                        }
                        else
                        {
                            dtConsum.Rows[i]["ZPrice"] = dtConsum.Rows[i]["SPrice"].ToString();
                            // Line prices in this handler are rounded to whole units with format
                            // '0'. Example: 12.4 × 3 = 37.2 becomes 37. GetZPrice and AddConsum
                            // keep one decimal instead.
                            dtConsum.Rows[i]["Price"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString())).ToString("0");
                            txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(dtConsum.Rows[i]["Price"])).ToString("0.0");
                            if (txtPriceS.Text.Trim() != "")
                            {
                                txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                            }
                            else
                            {
                                txtPriceF.Text = txtPriceX.Text;
                            }
                        }
                    }
                }
                else
                {
                    // Runs the same scheme tests as GetZPrice, but on the whole cart. An inactive
                    // scheme reprices every line to list price and returns. An active one falls
                    // through to the per-class rates below.
                    strSql = "SELECT DiscountID,DiscountFlag,Monday,Tuesday,Wednesday,Thursday,Friday,Saturday,Sunday,StrDate,EndDate,IsDefault FROM TBDiscountType WHERE UseYn=0 AND DiscountID=" + cmbDisCount.SelectedValue.ToString();
                    DataTable dt;
                    dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    // 直接查询打折时等级
                    if (dt.Rows.Count > 0)
                    {
                        if (dt.Rows[0]["DiscountFlag"].ToString() == "0")
                        {
                            //no need to ajust the zprice and price;
                        }
                        else if (dt.Rows[0]["DiscountFlag"].ToString() == "1")
                        {
                            // A weekday column of '0' means the scheme is off today, judged by the
                            // local clock.
                            if (dt.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "0" )
                            {
                                for (i = 0; i < dtConsum.Rows.Count; i++)
                                {
                                    if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "赠送")
                                    {
                                        dtConsum.Rows[i]["ZPrice"] = "0";
                                        dtConsum.Rows[i]["Price"] = "0";
                                    }
                                    else
                                    {
                                        dtConsum.Rows[i]["ZPrice"] = dtConsum.Rows[i]["SPrice"].ToString();
                                        dtConsum.Rows[i]["Price"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString())).ToString("0");
                                        txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(dtConsum.Rows[i]["Price"])).ToString("0.0");
                                        if (txtPriceS.Text.Trim() != "")
                                        {
                                            txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                                        }
                                        else
                                        {
                                            txtPriceF.Text = txtPriceX.Text;
                                        }
                                    }
                                }
                                return;
                            }
                        }
                        else if (dt.Rows[0]["DiscountFlag"].ToString() == "2")
                        {
                            // Outside the MMdd window, using the same wrap-around rule as
                            // GetZPrice, the scheme is off and lines return to list price.
                            if (Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) <= Convert.ToInt32(dt.Rows[0]["EndDate"].ToString())
                                ? (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) || Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dt.Rows[0]["EndDate"].ToString()))
                                : (Convert.ToInt32(DateTime.Now.ToString("MMdd")) < Convert.ToInt32(dt.Rows[0]["StrDate"].ToString()) && Convert.ToInt32(DateTime.Now.ToString("MMdd")) > Convert.ToInt32(dt.Rows[0]["EndDate"].ToString())))
                            {
                                for (i = 0; i < dtConsum.Rows.Count; i++)
                                {
                                    if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "赠送")
                                    {
                                        dtConsum.Rows[i]["ZPrice"] = "0";
                                        dtConsum.Rows[i]["Price"] = "0";
                                    }
                                    else
                                    {
                                        dtConsum.Rows[i]["ZPrice"] = dtConsum.Rows[i]["SPrice"].ToString();
                                        dtConsum.Rows[i]["Price"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString())).ToString("0");
                                        txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(dtConsum.Rows[i]["Price"])).ToString("0.0");
                                        if (txtPriceS.Text.Trim() != "")
                                        {
                                            txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                                        }
                                        else
                                        {
                                            txtPriceF.Text = txtPriceX.Text;
                                        }
                                    }
                                }

                                return;
                            }
                        }
                        else
                        {
                            // An unknown DiscountFlag disables the scheme, so lines return to list
                            // price.
                            for (i = 0; i < dtConsum.Rows.Count; i++)
                            {
                                if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "赠送")
                                {
                                    dtConsum.Rows[i]["ZPrice"] = "0";
                                    dtConsum.Rows[i]["Price"] = "0";
                                }
                                else
                                {
                                    dtConsum.Rows[i]["ZPrice"] = dtConsum.Rows[i]["SPrice"].ToString();
                                    dtConsum.Rows[i]["Price"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString())).ToString("0");
                                    txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(dtConsum.Rows[i]["Price"])).ToString("0.0");
                                    if (txtPriceS.Text.Trim() != "")
                                    {
                                        txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                                    }
                                    else
                                    {
                                        txtPriceF.Text = txtPriceX.Text;
                                    }
                                }
                            }

                            return;
                        }

                        // Loads all class rates for the scheme once, then looks up each line's
                        // class in memory.
                        strSql = "SELECT ClassID,DiscountValue FROM TBDiscountRange WHERE DiscountID=" + cmbDisCount.SelectedValue.ToString();
                        DataTable dt3;
                        dt3 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                        DataRow[] dr1;
                        txtPriceX.Text = "0.0";
                        for (i = 0; i < dtConsum.Rows.Count; i++)
                        {
                            if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "赠送")
                            {
                                dtConsum.Rows[i]["ZPrice"] = "0";
                                dtConsum.Rows[i]["Price"] = "0";
                            }
                            else
                            {
                                // Lines start at list price; only lines with IsDiscount "1" that
                                // have a range row for their class are discounted in this branch.
                                dtConsum.Rows[i]["ZPrice"] = dtConsum.Rows[i]["SPrice"].ToString();
                                dtConsum.Rows[i]["Price"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString())).ToString("0");
                                if (dtConsum.Rows[i]["IsDiscount"].ToString() == "1")
                                {
                                    dr1 = dt3.Select("ClassID=" + dtConsum.Rows[i]["ClassID"].ToString());
                                    if (dr1.Length > 0)
                                    {
                                        // The discounted unit price is rounded to whole units,
                                        // then multiplied by the count. Example: 28 at 0.85 is
                                        // 23.8, stored as 24, and 2 of them give 48.
                                        dtConsum.Rows[i]["ZPrice"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dr1[0]["DiscountValue"].ToString())).ToString("0");
                                        dtConsum.Rows[i]["Price"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["ZPrice"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString())).ToString("0");
                                    }
                                }
                                txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(dtConsum.Rows[i]["Price"])).ToString("0.0");
                                if (txtPriceS.Text.Trim() != "")
                                {
                                    txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                                }
                                else
                                {
                                    txtPriceF.Text = txtPriceX.Text;
                                }
                            }
                        }
                    }
                    else
                    {
                        // No enabled scheme row matched the selected ID, so every line returns to
                        // list price.
                        for (i = 0; i < dtConsum.Rows.Count; i++)
                        {
                            if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "赠送")
                            {
                                dtConsum.Rows[i]["ZPrice"] = "0";
                                dtConsum.Rows[i]["Price"] = "0";
                            }
                            else
                            {
                                dtConsum.Rows[i]["ZPrice"] = dtConsum.Rows[i]["SPrice"].ToString();
                                dtConsum.Rows[i]["Price"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString())).ToString("0");
                                txtPriceX.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(dtConsum.Rows[i]["Price"])).ToString("0.0");
                                if (txtPriceS.Text.Trim() != "")
                                {
                                    txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                                }
                                else
                                {
                                    txtPriceF.Text = txtPriceX.Text;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion
        #region 添加菜品界面
        /// <summary>
        /// 弹出界面添加菜品
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddConsum_Click(object sender, EventArgs e)
        {
            // Same settle path as the F8 hot key.
            AddConsums();
        }
        #endregion
        #region 添加菜品方法
        /// <summary>
        /// 添加菜品
        /// </summary>
        private void AddConsums()
        {
            try
            {
      
                DateTime dt;
                // Server time drives the InputID date, the timestamps, the business date and the
                // shift. The whole save uses this single value.
                dt = _time.GetServerTime();
                string inputId = "";
                int orderNo;
                DataTable dt1;
                DataTable dtPlace;
                // 获取出品位置及打印机
                strSql = "SELECT PlaceID,Print0,CASE DeliveryID WHEN 0 THEN '不打印' ELSE (SELECT Prints FROM TBDelivery WHERE DeliveryID=TBPlace.DeliveryID) END Print1 FROM TBPlace WHERE IsConsume=1";
                // Production places with their kitchen printer (Print0) and delivery printer
                // (Print1, or 'no print' when DeliveryID is 0). The table goes to InsertEndMenu,
                // which reads PlaceID and Print0.
                dtPlace = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // All 45 parameters below must be set before the check-in insert runs; the names
                // must match the statement from GetInserTBCheckInQuery.
                SQLiteParameter[] param = new SQLiteParameter[45];

                #region #餐台基本信息
                // 获取流润号
                strSql = "SELECT MAX(InputID) FROM TBCheckIn WHERE SUBSTR(InputID,1,8)='" + dt.ToString("yyyyMMdd") + "'";
                // Uses the same serial scheme as printTag. The number becomes the key of the
                // check-in, the take-away row and every line.
                inputId = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                if (inputId == "")
                {
                    param[0] = new SQLiteParameter("@InputID", (dt.ToString("yyyyMMdd") + "0001"));
                }
                else
                {
                    param[0] = new SQLiteParameter("@InputID", (dt.ToString("yyyyMMdd") + (Convert.ToInt32(Convert.ToInt32(inputId.Substring(8, 4)) + 1)).ToString("0000")));
                }
                // inputId now holds the new number instead of the previous maximum.
                inputId = param[0].Value.ToString();
                //CheckInFlag
                param[1] = new SQLiteParameter("@CheckInFlag", "2");
                //TableID
                param[2] = new SQLiteParameter("@TableID", "0000");
                //GuestCount
                param[3] = new SQLiteParameter("@GuestCount", "1");
                //GuestName
                param[4] = new SQLiteParameter("@GuestName", "外卖");
                //StrTime
                param[5] = new SQLiteParameter("@StrTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                // The earliest shift start (HHmm) divides business days: a sale before it belongs
                // to the previous date. Example: earliest start 0600 and a sale at 0230 give the
                // previous date. With no shifts, the calendar date is used.
                strSql = "SELECT MIN(StartTime) FROM TBOrderList";
                string startTime = SqlHelper.ExecuteScalar(CommandType.Text, strSql).ToString();
                if (startTime.Trim() == "")
                {
                    param[6] = new SQLiteParameter("@StrWorkTime", dt.ToString("yyyyMMdd"));
                }
                else
                {
                    if (Convert.ToInt32(dt.ToString("HHmm")) < Convert.ToInt32(startTime))
                    {
                        param[6] = new SQLiteParameter("@StrWorkTime", dt.AddDays(-1).ToString("yyyyMMdd"));
                    }
                    else
                    {
                        param[6] = new SQLiteParameter("@StrWorkTime", dt.ToString("yyyyMMdd"));
                    }
                }
                //StrUserID
                param[7] = new SQLiteParameter("@StrUserID", ParamInfo.USER_ID);
                //StrPlaceID
                param[8] = new SQLiteParameter("@StrPlaceID", ParamInfo.PLACE_ID);
                //StrCounterID
                param[9] = new SQLiteParameter("@StrCounterID", ParamInfo.COUNTER_ID);

                //获取宴会班次
                strSql = "SELECT OrderID,StartTime,EndTime FROM TBOrderList ORDER BY StartTime";
                // Shifts are sorted by start time. Any shift whose start today is at or before now
                // matches, because the upper bound is the next start on the following day. The
                // last match, the latest shift already started, therefore wins. Example: starts
                // 0600, 1100 and 1700 at 1430 give the 1100 shift.
                dt1 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                if (dt1.Rows.Count == 0)
                {
                    param[10] = new SQLiteParameter("@StrOrderID", "1");
                }
                else if (dt1.Rows.Count == 1)
                {
                    param[10] = new SQLiteParameter("@StrOrderID", dt1.Rows[0]["OrderID"].ToString());
                }
                else
                {
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        if (i == dt1.Rows.Count - 1)        //整体排序时最后一个
                        {
                            // The last shift runs from its start today until the first shift's
                            // start tomorrow.
                            if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dt1.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dt1.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt && dt < Convert.ToDateTime(dt.AddDays(1).ToString("yyyy-MM-dd ") + dt1.Rows[0]["StartTime"].ToString().Substring(0, 2) + ":" + dt1.Rows[0]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                param[10] = new SQLiteParameter("@StrOrderID", dt1.Rows[i]["OrderID"].ToString());
                            }
                        }
                        else
                        {
                            if (Convert.ToDateTime(dt.ToString("yyyy-MM-dd ") + dt1.Rows[i]["StartTime"].ToString().Substring(0, 2) + ":" + dt1.Rows[i]["StartTime"].ToString().Substring(2, 2) + ":00") <= dt && dt < Convert.ToDateTime(dt.AddDays(1).ToString("yyyy-MM-dd ") + dt1.Rows[i + 1]["StartTime"].ToString().Substring(0, 2) + ":" + dt1.Rows[i + 1]["StartTime"].ToString().Substring(2, 2) + ":00"))
                            {
                                param[10] = new SQLiteParameter("@StrOrderID", dt1.Rows[i]["OrderID"].ToString());
                            }
                        }
                    }
                    // Before the first shift's start, the sale still belongs to the last shift.
                    if (param[10] == null)
                    {
                        param[10] = new SQLiteParameter("@StrOrderID", dt1.Rows[dt1.Rows.Count - 1]["OrderID"].ToString());
                    }
                }
                //GroupID
                param[11] = new SQLiteParameter("@GroupID", "");
                //ConsumPrice
                param[12] = new SQLiteParameter("@ConsumPrice", txtPriceF.Text);
                //BaseConsume
                param[13] = new SQLiteParameter("@BaseConsume", "0");
                //Service
                param[14] = new SQLiteParameter("@Service", "0");
                //Rate
                param[15] = new SQLiteParameter("@Rate", "0");
                //SumShould
                param[16] = new SQLiteParameter("@SumShould", txtPriceX.Text);
                // With a scheme chosen, the recorded discount is the site price minus the repriced
                // total. Example: 347.0 − 300.0 = 47.0.
                if (cmbDisCount.SelectedIndex != 0)
                {
                    //CardDisCount
                    param[17] = new SQLiteParameter("@CardDisCount", Convert.ToDecimal(txtPriceM.Text) - Convert.ToDecimal(txtPriceX.Text));
                    //DisCountType
                    param[18] = new SQLiteParameter("@DisCountType", cmbDisCount.SelectedValue.ToString());
                }
                else
                {
                    param[17] = new SQLiteParameter("@CardDisCount", "0");
                    param[18] = new SQLiteParameter("@DisCountType", "");
                }
                //DisCountCard
                param[19] = new SQLiteParameter("@DisCountCard", "");
                //PointCard
                param[20] = new SQLiteParameter("@PointCard", "");
                //PointNum
                param[21] = new SQLiteParameter("@PointNum", "0");
                //SuiyiDisCount
                param[22] = new SQLiteParameter("@SuiyiDisCount", "0");
                //DJDisCount
                param[23] = new SQLiteParameter("@DJDisCount", "0");
                //ReceivedCard
                param[24] = new SQLiteParameter("@ReceivedCard", "0");
                //MenberID
                param[25] = new SQLiteParameter("@MenberID", "");
                //CardID
                param[26] = new SQLiteParameter("@CardID", "");
                //ReceivedTicket
                param[27] = new SQLiteParameter("@ReceivedTicket", "0");
                //ReceivedIC
                param[28] = new SQLiteParameter("@ReceivedIC", "0");
                //ICCardNO
                param[29] = new SQLiteParameter("@ICCardNO", "");
                //ReceivedCredit
                param[30] = new SQLiteParameter("@ReceivedCredit", "0");
                //CompanyID
                param[31] = new SQLiteParameter("@CompanyID", "");
                //IsSettle
                param[32] = new SQLiteParameter("@IsSettle", "1");
                //SettleType
                param[33] = new SQLiteParameter("@SettleType", "0");
                //ReceivedCash
                param[34] = new SQLiteParameter("@ReceivedCash", Convert.ToDecimal( txtPriceF.Text));
                // A negative collected amount is stored as 0.
                if (Convert.ToInt32(param[34].Value)<0)
                {
                    param[34].Value = 0;
                }

                #region 考虑优惠判断成本的问题
                decimal cprice=0;
                decimal mprice=0;
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                    {
                        // Cost and member-price totals are weighted by count. They are taken
                        // before InsertEndMenu expands set meals, so a set meal counts at its own
                        // CPrice and MPrice.
                        cprice = cprice + Convert.ToDecimal(dtConsum.Rows[i]["CPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"]);
                        mprice = mprice + Convert.ToDecimal(dtConsum.Rows[i]["MPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"]);
                    }
                //SumCost
                param[35] = new SQLiteParameter("@SumCost", cprice);
                //MPrice
                param[36] = new SQLiteParameter("@MPrice", mprice);               
                #endregion
                //Memos
                param[37] = new SQLiteParameter("@Memos", txtAdd.Text + "(" + txtTel.Text + ")≌" + txtMemo.Text + "≌" + guid);
                //EndTime
                param[38] = new SQLiteParameter("@EndTime", dt.ToString("yyyy-MM-dd HH:mm:ss"));
                //EndWorkTime
                param[39] = new SQLiteParameter("@EndWorkTime", param[6].Value.ToString());
                //EndUserID
                param[40] = new SQLiteParameter("@EndUserID", ParamInfo.USER_ID);
                //EndPlaceID
                param[41] = new SQLiteParameter("@EndPlaceID", ParamInfo.PLACE_ID);
                //EndCounterID
                param[42] = new SQLiteParameter("@EndCounterID", ParamInfo.COUNTER_ID);
                //EndOrderID
                param[43] = new SQLiteParameter("@EndOrderID", param[10].Value.ToString());
                //开发票
                if (chkFP.Checked)
                {
                    // chkFP decides the invoice flag: '1' when checked, '0' otherwise.
                    param[44] = new SQLiteParameter("Invoice", "1");
                }
                else
                {
                    param[44] = new SQLiteParameter("Invoice", "0");
                }

                // The check-in header is written first. Its InputID is reused for the take-away
                // row and every line written afterwards.
                SqlHelper.ExecuteNonQuery(CommandType.Text, GetInserTBCheckInQuery(), param);
                #endregion

                // 插入外卖数据库
                param = new SQLiteParameter[11];
                // States defaults to '0' and becomes '1' when the order is offered for grabbing.
                param[4] = new SQLiteParameter("States", "0"); //通知商家是否接单
                // The text has the form 'order id≌fee≌collected'. It is both posted to the order
                // service and stored as the take-away Memos.
                string tmpStr = guid + "≌" + txtPriceS.Text + "≌" + txtPriceF.Text;
                if (chkQD.Checked)
                {
                    // Posts the text as the form field var_data. A reply other than 'OK', or a
                    // failed request, is reported in a message box and the save continues.
                    WebClient webClient = new WebClient();
                    webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    NameValueCollection postValues = new NameValueCollection();
                    postValues.Add("var_data", tmpStr);
                    try
                    {
                        byte[] responseArray = webClient.UploadValues("http://orders.example/WeChat/Qiangdan/0", "POST", postValues);
                        string result = System.Text.Encoding.UTF8.GetString(responseArray);
                        if (result!="OK")
                        {
                            MessageBox.Show("参与抢单过程中发生异常："+result);
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("美食网连接失败,未能参与抢单！");
                    }
                    param[4] = new SQLiteParameter("States", "1"); //通知商家是否接单
                }

                param[0] = new SQLiteParameter("guid", guid); 
                param[1] = new SQLiteParameter("InputID", inputId);
                param[2] = new SQLiteParameter("Tel", txtTel.Text);
                param[3] = new SQLiteParameter("Adds", txtAdd.Text);
                param[5] = new SQLiteParameter("Memos", tmpStr);
                param[6] = new SQLiteParameter("paotuiNM", "");
                param[7] = new SQLiteParameter("paotuiTel", "");
                param[8] = new SQLiteParameter("openID", "");
                // These two timestamps use the local DateTime.Now, unlike the server time used
                // elsewhere in this save.
                param[9] = new SQLiteParameter("inDate", DateTime.Now);
                param[10] = new SQLiteParameter("udate", DateTime.Now);
                string insertSql = "insert into TBWaimaiList (guid,InputID,Tel,Adds,States,Memos,paotuiNM,paotuiTel,openID,inDate,udate)values(@guid,@InputID,@Tel,@Adds,@States,@Memos,@paotuiNM,@paotuiTel,@openID,@inDate,@udate)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, insertSql, param);

                // 打印账单
                if (ParamInfo.PRINTTAG == "1")
                {
                    // The bill prints when PRINTTAG is '1' and is built like printTag's. It runs
                    // before InsertEndMenu, which replaces set meals with their components in
                    // dtConsum, so the bill shows each set meal as one line.
                    string msg = ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")";

                    DsReport.CheckOutDataTable dt1a = new DsReport.CheckOutDataTable();
                    DataRow dr1;
                    for (int i = 0; i < dtConsum.Rows.Count; i++)
                    {
                        dr1 = dt1a.NewRow();
                        if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "赠送")
                        {
                            dr1["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "<赠>";
                        }
                        else
                        {
                            dr1["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                        }
                        dr1["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                        dr1["PC"] = Convert.ToDecimal(dtConsum.Rows[i]["Price"]).ToString("0.0");
                        dt1a.Rows.Add(dr1);
                    }

                    ReportParameter[] para = new ReportParameter[7];
                    para[0] = new ReportParameter("InputID", "账单号：" + inputId);
                    para[1] = new ReportParameter("TableID", "餐台号：" + txtTel.Text);
                    para[2] = new ReportParameter("PriceA", "消费总额：" + txtPriceX.Text + "\r\n送餐费：" + txtPriceS.Text);
                    para[3] = new ReportParameter("InType", "应付金额：" + txtPriceF.Text + "\r\n送餐地址：" + txtAdd.Text);
                    para[4] = new ReportParameter("InUser", "收银员：" + ParamInfo.USER_NAME);
                    para[5] = new ReportParameter("InTime", "收银时间：" + dt.ToString());
                    para[6] = new ReportParameter("Msg", msg);
                    for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE0); i++)
                    {
                        PrintCheckOutTag(dt1a, para);
                    }
                }

                // Writes the lines starting from OrderNo 0, reduces stock, and prints the kitchen
                // and pass tickets.
                orderNo = InsertEndMenu(dtPlace, inputId, 0, dt);

                if (txtTel.Text.Trim() != "")
                {
                    // Customer totals are kept by phone. A new phone gets Counts 1 and Price equal
                    // to the collected amount; a known phone adds to both. Example: 300.0 over 4
                    // orders plus 65.0 gives 365.0 over 5. A blank phone skips this step.
                    strSql = "SELECT Price,Counts FROM TBTakeAway WHERE Tel='" + txtTel.Text.Trim().Replace("'", "''") + "'";
                    DataTable dt3;
                    dt3 = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                    if (dt3.Rows.Count == 0)
                    {
                        param = new SQLiteParameter[4];
                        param[0] = new SQLiteParameter("@Tel", txtTel.Text.Trim());
                        if (txtdj.Text.Trim()!="")
                        {
                            // Adds stores 'address≌rating', the format that Load and button1_Click
                            // split on '≌' when they read it back.
                            param[1] = new SQLiteParameter("@Adds", txtAdd.Text + "≌" + txtdj.Text.Trim());
                        } 
                        else
                        {
                            param[1] = new SQLiteParameter("@Adds", txtAdd.Text);
                        }
                        param[2] = new SQLiteParameter("@Price", txtPriceF.Text);
                        param[3] = new SQLiteParameter("@Counts", "1");
                        strSql = "INSERT INTO TBTakeAway (Tel,Adds,Price,Counts)VALUES(@Tel,@Adds,@Price,@Counts)";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, param);
                    }
                    else
                    {
                        param = new SQLiteParameter[4];
                        param[0] = new SQLiteParameter("@Tel", txtTel.Text.Trim());
                        if (txtdj.Text.Trim() != "")
                        {
                            param[1] = new SQLiteParameter("@Adds", txtAdd.Text + "≌" + txtdj.Text.Trim());
                        }
                        else
                        {
                            param[1] = new SQLiteParameter("@Adds", txtAdd.Text);
                        }
                        param[2] = new SQLiteParameter("@Price", Convert.ToDecimal(dt3.Rows[0]["Price"].ToString()) + Convert.ToDecimal(txtPriceF.Text));
                        param[3] = new SQLiteParameter("@Counts", Convert.ToInt32(dt3.Rows[0]["Counts"].ToString()) + 1);
                        strSql = "UPDATE TBTakeAway SET Adds=@Adds,Price=@Price,Counts=@Counts WHERE Tel=@Tel";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, param);
                    }
                }
                // Closing on success raises FormClosed, which stops the ring. On any exception the
                // message is shown and the form stays open.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 加载口水单
        /// </summary>
        /// <param name="flag"></param>
        /// <returns></returns>
        private DataTable LoadSalesData(int flag)
        {
            DsReport.AddConsumDataTable dtPrint = new DsReport.AddConsumDataTable();
            DataRow drPrint;
            if (flag == 0)
            {
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    drPrint = dtPrint.NewRow();
                    // 添加菜品
                    if (dtConsum.Rows[i]["BuyFlagName"].ToString().Trim() == "点单")
                    {
                        drPrint["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                    }
                    else
                    {
                        drPrint["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "<" + dtConsum.Rows[i]["BuyFlagName"].ToString() + ">";
                    }
                    drPrint["NUM"] = Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()).ToString("0") + "/" + dtConsum.Rows[i]["UnitName"].ToString();
                    drPrint["MSG"] = dtConsum.Rows[i]["Memos"].ToString();
                    dtPrint.Rows.Add(drPrint);
                }
            }
            else if (flag == 1)
            {
                if (gvConsum.SelectedRows.Count == 0)
                {
                    ShowMessge(1, "请选择要打印的菜品信息");
                    return dtPrint;
                }
                drPrint = dtPrint.NewRow();
                // 添加菜品
                if (gvConsum.SelectedRows[0].Cells["BuyFlagName"].Value.ToString().Trim() == "点单")
                {
                    drPrint["NM"] = gvConsum.SelectedRows[0].Cells["MenuName"].Value.ToString();
                }
                else
                {
                    drPrint["NM"] = gvConsum.SelectedRows[0].Cells["MenuName"].Value.ToString() + "<" + gvConsum.SelectedRows[0].Cells["BuyFlagName"].Value.ToString() + ">";
                }
                drPrint["NUM"] = Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value.ToString()).ToString("0") + "/" + gvConsum.SelectedRows[0].Cells["UnitName"].Value.ToString();
                drPrint["MSG"] = gvConsum.SelectedRows[0].Cells["Memos"].Value.ToString();
                dtPrint.Rows.Add(drPrint);
            }
            return dtPrint;
        }
        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Manual lookup by phone. It fills the address, the rating and the order totals from
            // TBTakeAway, or clears them for an unknown number. Unlike Load, it also replaces the
            // address.
            if (txtTel.Text.Trim() == "")
            {
                txtAdd.Text = "";
            }
            else
            {
                strSql = "SELECT * FROM TBTakeAway WHERE Tel='" + txtTel.Text.Replace("'", "''") + "'";
                DataTable dt;
                dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                if (dt.Rows.Count == 0)
                {
                    txtAdd.Text = "";
                    lbdcje.Text = "0";
                    lbdccs.Text = "0";
                    txtdj.Text = "在这里评价客户";
                }
                else
                {
                    if (dt.Rows[0]["Adds"].ToString().IndexOf("≌") > -1)
                    {
                        // Adds holds 'address≌rating'. The first part fills the address box and
                        // the second the rating box.
                        txtAdd.Text = dt.Rows[0]["Adds"].ToString().Split('≌')[0];
                        txtdj.Text = dt.Rows[0]["Adds"].ToString().Split('≌')[1];
                    }
                    else
                    {
                        txtAdd.Text = dt.Rows[0]["Adds"].ToString();
                        txtdj.Text = "在这里评价客户";
                    }
                    lbdcje.Text = dt.Rows[0]["Price"].ToString();      // 累计订餐金额
                    lbdccs.Text = dt.Rows[0]["Counts"].ToString();     // 累计订餐次数
                }
            }
        }
        /// <summary>
        /// 送餐费控制实收金额
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtPriceS_TextChanged(object sender, EventArgs e)
        {
            // Recomputes the collected amount on each fee edit once Load has finished. Example: a
            // total of 36.0 and a fee of 5 give 41.0. A blank fee leaves the total alone.
            if (strFlag == 0)
            {
                if (txtPriceS.Text.Trim() != "")
                {
                    txtPriceF.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceX.Text) + Convert.ToDecimal(txtPriceS.Text)).ToString("0.0");
                }
                else
                {
                    txtPriceF.Text = txtPriceX.Text;
                }
            }
        }

        private void AddConsumM_FormClosed(object sender, FormClosedEventArgs e)
        {
            // player is created only at the end of a successful Load, so it may be null here.
            if (player != null)
            {
                player.Stop();
            }
        }

    }
}
