/*
 * Edits one row of TBMenuList in a WinForms dialog. An empty id opens a blank form that inserts a
 * new item, and a non-empty id loads that MenuID and updates it. On load the class and unit lists
 * are bound first, and only then does LoadControls pick values in them. Choosing a top class
 * reloads the subclass list, and typing the name regenerates the first-letter query code through
 * GetPYString and GetPYChar. The picture is scaled to fit 300×270 before it is stored as bytes,
 * and the shared isFist flag mutes change handlers while code sets controls itself.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using System.Data;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;
using ZXing;
using ZXing.Common;
using System.Drawing.Imaging;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public partial class GoodsS : BaseForm
    {
        /// <summary>
        /// Shared scratch holder for SQL text. Every method overwrites it before running a query,
        /// so its value between calls carries no meaning.
        /// </summary>
        string sql = "";
        /// <summary>
        /// cid is a subclass ClassID used to preselect both class lists, and id is the MenuID to
        /// edit. An empty id puts the form into create mode.
        /// </summary>
        public GoodsS(string cid,string id)
        {
            this.InitializeComponent();
            // The same flag is also appended to column names in the queries below, so with "1"
            // they read ClassName1 and UnitName1.
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                this.GetLanguage(this);
            }
            // Only stored here. The lists these values select from are not bound until the Load
            // event runs.
            id_ = id;
            cid_ = cid ;
        }

        //数据是否首次加载
        int isFist = 0;
        /// <summary>
        /// Trimmed before every use. Whether it is empty decides between the create and edit paths
        /// in both LoadControls and btnSave_Click.
        /// </summary>
        string id_ = "";
        string cid_ = "";
        
        #region 窗体加载事件
        private void GoodsS_Load(object sender, EventArgs e)
        {
            try
            {
                // Order matters here. Both combo boxes need their DataSource before LoadControls
                // assigns SelectedValue; without it those assignments find nothing to select.
                GetClassInfo();
                GetUnitInfo();
                LoadControls();
            }
            catch (Exception ex)
            {
                // A failure in any of the three loads is shown here, and the form stays open with
                // whatever was filled before the exception.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 控件加载
        private void LoadControls()
        {
            try
            {
                // Raised to 1 so that setting chkIsStock.Checked and rebinding the class lists
                // here does not run chkIsStock_CheckedChanged, which would zero txtAlarmStock, or
                // cmbClass1_SelectedIndexChanged.
                isFist = 1;
                // Create mode. The alarm stock box starts disabled because chkIsStock starts
                // unchecked, and the order number defaults to 1.
                if (id_.Trim() == "")
                {
                    txtID.Text = "";
                    txtID.Enabled = true;
                    txtName0.Text = "";
                    txtQueryID.Text = "";
                    btnClass2.Enabled = true;
                    cmbClass2.Enabled = true;
                    txtSPrice.Text = "0";
                    txtSPrice.Enabled = true;
                    txtAlarmStock.Text = "0";
                    txtAlarmStock.Enabled = false;
                    chkIsStock.Checked = false;
                    chkIsStock.Enabled = true;
                    chkIsDiscount.Checked = true;
                    chkIsDiscount.Enabled = true;
                    chkIsShowClient.Checked = true;
                    chkIsShowClient.Enabled = true;
                    // Guarded because setting SelectedIndex to 0 on an empty ComboBox throws
                    // ArgumentOutOfRangeException.
                    if (cmbUnitID.Items.Count > 0)
                    {
                        cmbUnitID.SelectedIndex = 0;
                    }
                    txtCPrice.Text = "0";
                    txtSPrice.Text = "0";
                    txtOrderID.Text = "1";
                }
                else
                {
                    sql = "SELECT * FROM TBMenuList WHERE MenuID=@MenuID";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@MenuID", id_.Trim()));
                    // For an unknown MenuID a message is shown, txtID is locked, and the method
                    // returns before any other field is filled.
                    if (dt.Rows.Count == 0)
                    {
                        ShowMessge(7, "当前商品信息有误！");
                        txtID.Text = id_.Trim();
                        txtID.Enabled = false;
                        return;
                    }
                    txtID.Text = id_.Trim();
                    // Locked in edit mode because MenuID is the key the UPDATE in btnSave_Click
                    // matches on, so it is never changed from this form.
                    txtID.Enabled = false;
                    txtName0.Text = dt.Rows[0]["MenuName0"].ToString();
                    // Must come after txtName0 is set. Setting the name fires
                    // txtName0_TextChanged, which overwrites txtQueryID with a generated code, and
                    // this line then puts the stored code back.
                    txtQueryID.Text = dt.Rows[0]["QueryID"].ToString();
                    // The inner select finds the ParentID of the item's own class, and the outer
                    // select returns that parent row. For example, an item in class 12 whose
                    // ParentID is 3 selects class 3 in cmbClass1.
                    sql = "SELECT * FROM TBMenuClass WHERE ClassID IN (SELECT ParentID FROM TBMenuClass WHERE ClassID=" + dt.Rows[0]["ClassID"].ToString() + ")";
                    DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dt1.Rows.Count > 0)
                    {
                        cmbClass1.SelectedValue = dt1.Rows[0]["ClassID"];
                    }
                    else
                    {
                        cmbClass1.SelectedIndex = 0;
                    }
                    // Rebinds the subclass list by hand, because the SelectedIndexChanged handler
                    // is muted while isFist is 1. The item's own subclass is selected only later,
                    // after this binding exists.
                    sql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName FROM TBMenuClass WHERE ParentID=" + cmbClass1.SelectedValue.ToString() + " AND UseYn=0 ORDER BY OrderID";
                    dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    cmbClass2.DataSource = dt1;
                    cmbClass2.DisplayMember = "ClassName";
                    cmbClass2.ValueMember = "ClassID";
                    txtCPrice.Text = dt.Rows[0]["CPrice"].ToString();
                    txtAlarmStock.Text = dt.Rows[0]["AlarmStock"].ToString();
                    // Only the text "1" counts as on. It decides both whether txtAlarmStock is
                    // editable and whether chkIsStock is checked.
                    if (dt.Rows[0]["IsStock"].ToString() == "1")
                    {
                        txtAlarmStock.Enabled = true;
                    }
                    else
                    {
                        txtAlarmStock.Enabled = false;
                    }
                    if (dt.Rows[0]["IsStock"].ToString() == "1")
                    {
           
                        // isFist is still 1, so the CheckedChanged handler returns and the loaded
                        // AlarmStock stays in the box.
                        chkIsStock.Checked = true ;
                       
                    }
                    else
                    {
                        chkIsStock.Checked = false;
                    }
                    txtOrderID.Text = dt.Rows[0]["OrderID"].ToString();
                    btnClass2.Enabled = true;
                    cmbClass2.Enabled = true;
                    // Has to follow the cmbClass2 binding above; before it the list holds the
                    // previous top class's subclasses.
                    cmbClass2.SelectedValue = dt.Rows[0]["ClassID"];
                    txtSPrice.Text = dt.Rows[0]["SPrice"].ToString();
                    // Stored IsSale "1" keeps the sale price editable, and any other value locks
                    // it. Both save paths write IsSale back as "1".
                    if (dt.Rows[0]["IsSale"].ToString() == "1")
                    {
                        txtSPrice.Enabled = true;
                    }
                    else
                    {
                        txtSPrice.Enabled = false;
                    }
                    if (dt.Rows[0]["IsShowClient"].ToString() == "1")
                    {
                        chkIsShowClient.Checked = true;
                    }
                    else
                    {
                        chkIsShowClient.Checked = false;
                    }
                    if (dt.Rows[0]["IsDiscount"].ToString() == "1")
                    {
                        chkIsDiscount.Checked = true;
                    }
                    else
                    {
                        chkIsDiscount.Checked = false;
                    }
                    if (cmbUnitID.Items.Count > 0)
                    {
                        // UnitID holds the TBUnit id, as the rest of the program joins it.
                        cmbUnitID.SelectedValue = dt.Rows[0]["UnitID"];
                    }
                    // The DBNull check comes before the cast. Only non-null values are cast to
                    // byte[] and handed to convertImg.
                    if (dt.Rows[0]["MenuImage"] is DBNull)
                    {
                        pbMenuPic.Image = Properties.Resources.NoPic;
                    }
                    else
                    {
                        pbMenuPic.Image = convertImg((byte[])dt.Rows[0]["MenuImage"]);
                    }
                }
                // Back to 0 so that changes the user makes from here on run the change handlers.
                isFist = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 加载数据源函数
        private void GetUnitInfo()
        {
            try
            {
                // Only rows with UseYn=0 are offered. A unit switched to another value disappears
                // from the list.
                sql = "SELECT * FROM TBUnit WHERE UseYn=0";
                cmbUnitID.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // The display column gets the language suffix, e.g. flag "0" shows UnitName0. The
                // value member is UnitID, and that is what the save writes.
                cmbUnitID.DisplayMember = "UnitName" + ParamInfo.LANGUAGE_FLAG;
                cmbUnitID.ValueMember = "UnitID";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void GetClassInfo()
        {
            try
            {
                // Binding a DataSource changes the selection, which would raise
                // cmbClass1_SelectedIndexChanged. The flag keeps that handler from reloading
                // cmbClass2 mid-way.
                isFist = 1;
                // Top classes are the rows whose ClassID equals their own ParentID, minus ClassID
                // 1 and 2. Because such a row is its own parent, the subclass query below also
                // returns the top class itself.
                sql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName FROM TBMenuClass WHERE ClassID=ParentID AND UseYn=0 AND ClassID<>1 AND  ClassID<>2 ORDER BY OrderID";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                cmbClass1.DataSource = dt;
                cmbClass1.DisplayMember = "ClassName";
                cmbClass1.ValueMember = "ClassID";
                if (cmbClass1.Items.Count > 0)
                {
                    // cid_ names a subclass, so its ParentID picks the top class. For example,
                    // cid_ 12 with ParentID 3 selects 3 here, and the second lookup below selects
                    // 12 in cmbClass2.
                    if (cid_ != "")
                    {
                        sql = "SELECT * FROM TBMenuClass WHERE  ClassID=@ClassID";
                        DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@ClassID", cid_));
                        if (dt1.Rows.Count > 0)
                        {
                            cmbClass1.SelectedValue = dt1.Rows[0]["ParentID"];
                        }
                    }
                    // Loads the children of whichever top class is now selected: the one from
                    // cid_, or the first in the list.
                    sql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName FROM TBMenuClass WHERE ParentID=" + cmbClass1.SelectedValue.ToString() + " AND UseYn=0 AND ClassID<>1 AND  ClassID<>2 ORDER BY OrderID";
                    dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    cmbClass2.DataSource = dt;
                    cmbClass2.DisplayMember = "ClassName";
                    cmbClass2.ValueMember = "ClassID"; 
                    if (cmbClass2.Items.Count > 0)
                    {
                        if (cid_ != "")
                        {
                            sql = "SELECT * FROM TBMenuClass WHERE  ClassID=@ClassID";
                            DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@ClassID", cid_));
                            if (dt1.Rows.Count > 0)
                            {
                                cmbClass2.SelectedValue = dt1.Rows[0]["ClassID"];
                            }
                        }
                    }
                    btnClass2.Enabled = true;
                    cmbClass2.Enabled = true;
                }
                else
                {
                    // With no usable top class there is nothing to file an item under, so saving
                    // is disabled.
                    btnSave.Enabled = false;
                }
                // Reset only on success. The early exits above all fall through to this line.
                isFist = 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cmbClass1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Returns while LoadControls or GetClassInfo is rebinding the lists, since those
                // methods load cmbClass2 themselves.
                if (isFist == 1)
                {
                    return;
                }
                // Same subclass query as in LoadControls and btnClass2_Click: the children of the
                // selected top class with UseYn=0, in OrderID order.
                sql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName FROM TBMenuClass WHERE ParentID=" + cmbClass1.SelectedValue.ToString() + " AND UseYn=0 ORDER BY OrderID";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                cmbClass2.DataSource = dt;
                cmbClass2.DisplayMember = "ClassName";
                cmbClass2.ValueMember = "ClassID";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 功能
        private void btnClass1_Click(object sender, EventArgs e)
        {
            // Any result except No rebinds both lists through GetClassInfo, which reapplies cid_
            // rather than the top class the user had picked.
            ClassS cm = new ClassS("", "");
            DialogResult dr = cm.ShowDialog();
            if (dr != DialogResult.No)
            {
                GetClassInfo();
            }
        }
        private void btnClass1_Enter(object sender, EventArgs e)
        {
            // When the small add button receives focus, for example by Tab, the focus is handed to
            // the combo box it sits beside.
            cmbClass1.Focus();
        }

        private void btnClass2_Click(object sender, EventArgs e)
        {
                    // Opens the class dialog for the currently selected top class. Afterwards only
                    // cmbClass2 is reloaded, under that same top class.
                    ClassS cm = new ClassS(cmbClass1.SelectedValue.ToString(), "");
                    DialogResult dr = cm.ShowDialog();
                    if (dr != DialogResult.No)
                    {
                        if (isFist == 1)
                        {
                            return;
                        }
                        sql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName FROM TBMenuClass WHERE ParentID=" + cmbClass1.SelectedValue.ToString() + " AND UseYn=0 ORDER BY OrderID";
                        DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                        cmbClass2.DataSource = dt;
                        cmbClass2.DisplayMember = "ClassName";
                        cmbClass2.ValueMember = "ClassID";
                        btnClass2.Enabled = true;
                        cmbClass2.Enabled = true;
                    }
        }
        private void btnClass2_Enter(object sender, EventArgs e)
        {
            cmbClass2.Focus();
        }

        #region 商品备注

        private void btnRemark_Click(object sender, EventArgs e)
        {
            try
            {
                // Shown modally with this form as owner. Nothing is read back from it here.
                AddMoreS add = new AddMoreS();
                add.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 保存数据
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                //商品编号是否为空
                if (txtID.Text.Trim() == "")
                {
                    // Each failed check shows a coded message, focuses the offending field, and
                    // returns without touching the database.
                    this.ShowMessge(8, "请输入商品编号(只能输入数字)！");
                    txtID.Focus();
                    return;
                }

                //商品名称
                if (txtName0.Text.Trim() == "")
                {
                    this.ShowMessge(5, "请输入商品中文名称！");
                    txtName0.Focus();
                    return;
                }
                if (cmbUnitID.Items.Count == 0)
                {
                    this.ShowMessge(24, "请选择计量单位！");
                    cmbUnitID.Focus();
                    return;
                }

                //采购成本价
                if (txtCPrice.Text.Trim() == "")
                {
                    // Blank numeric boxes are filled with "0", or "1" for the order number. The
                    // text is written back into the box, so the user sees the value that gets
                    // stored.
                    txtCPrice.Text = "0";
                }
                //销售价
                if (txtSPrice.Text.Trim() == "")
                {
                    txtSPrice.Text = "0";
                }
                //报警库存
                if (txtAlarmStock.Text.Trim() == "")
                {
                    txtAlarmStock.Text = "0";
                }
                //顺序号
                if (txtOrderID.Text.Trim() == "")
                {
                    txtOrderID.Text = "1";
                }

                if (id_.Trim() == "")
                {
                    sql = "SELECT COUNT(*) FROM TBMenuList WHERE MenuID=@MenuID";
                    // COUNT(*) comes back as an object and is converted to int. Any existing row
                    // with this MenuID stops the insert before anything is written.
                    if (Convert.ToInt32(SqlHelper.ExecuteScalar(CommandType.Text, sql, new SQLiteParameter("@MenuID", txtID.Text))) > 0)
                    {
                        this.ShowMessge(9, "当前商品代码已经使用，请设定其它商品代码！");
                        txtID.Select();
                        return;
                    }

                    // Each @name in the VALUES list below needs a parameter of the same name in
                    // this array, so columns must be added to both places together.
                    SQLiteParameter[] param = new SQLiteParameter[28];
                    param[0] = new SQLiteParameter("@MenuID", txtID.Text);
                    param[1] = new SQLiteParameter("@MenuName0", txtName0.Text);
                    // Both name columns receive the same text from txtName0.
                    param[2] = new SQLiteParameter("@MenuName1", txtName0.Text);
                    param[3] = new SQLiteParameter("@QueryID", txtQueryID.Text);
                    // MakeThumbnailImage disposes the image it is given, so it gets a copy and the
                    // picture stays shown if the save fails. The insert then shows NoPic again.
                    param[4] = new SQLiteParameter("@MenuImage", MakeThumbnailImage((Image)pbMenuPic.Image.Clone()));
                    param[5] = new SQLiteParameter("@ClassID", cmbClass2.SelectedValue.ToString());
                    param[6] = new SQLiteParameter("@UnitID", cmbUnitID.SelectedValue);
                    param[7] = new SQLiteParameter("@SPrice", txtSPrice.Text);
                    param[8] = new SQLiteParameter("@CPrice", txtCPrice.Text);
                    // MPrice gets the cost price; there is no separate field for it on the form.
                    param[9] = new SQLiteParameter("@MPrice", txtCPrice.Text);
                    param[10] = new SQLiteParameter("@Rate", "0");
                    param[11] = new SQLiteParameter("@OrderID", txtOrderID.Text);
                    param[12] = new SQLiteParameter("@RemarkName0", "");
                    param[13] = new SQLiteParameter("@RemarkName1", "");
                    // Fields the form does not show get fixed values: on sale, PlaceID "00", not
                    // compound, not stopped, stock 0 and not hot.
                    param[14] = new SQLiteParameter("@IsSale", "1");
                    param[15] = new SQLiteParameter("@PlaceID", "00");
                    param[16] = new SQLiteParameter("@IsCompo", "0");
                    // The checkbox states are passed as booleans, while the fixed flags are passed
                    // as the strings "0" and "1".
                    param[17] = new SQLiteParameter("@IsStock", chkIsStock.Checked);
                    param[18] = new SQLiteParameter("@AlarmStock", txtAlarmStock.Text);
                    param[19] = new SQLiteParameter("@IsDiscount", chkIsDiscount.Checked);
                    param[20] = new SQLiteParameter("@IsStop", "0");
                    param[21] = new SQLiteParameter("@IsSeason", "0");
                    param[22] = new SQLiteParameter("@IsService", "0");
                    param[23] = new SQLiteParameter("@IsMCount", "1");
                    param[24] = new SQLiteParameter("@IsShowClient", chkIsShowClient.Checked);
                    param[25] = new SQLiteParameter("@useYn", "0");
                    param[26] = new SQLiteParameter("@Stock", "0");
                    param[27] = new SQLiteParameter("@IsHotMenu", "0");

                    sql = "INSERT INTO TBMenuList ";
                    sql += "(MenuID,MenuName0,MenuName1,QueryID,MenuImage,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,useYn,Stock,IsHotMenu)";
                    sql += "VALUES";
                    sql += "(@MenuID,@MenuName0,@MenuName1,@QueryID,@MenuImage,@ClassID,@UnitID,@SPrice,@CPrice,@MPrice,@Rate,@OrderID,@RemarkName0,@RemarkName1,@IsSale,@PlaceID,@IsCompo,@IsStock,@AlarmStock,@IsDiscount,@IsStop,@IsSeason,@IsService,@IsMCount,@IsShowClient,@useYn,@Stock,@IsHotMenu)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);
                    // The dish's row at its place: its stock there and its sold-out flag (沽清).
                    sql = "INSERT INTO TBPlaceGoods (PlaceID,MenuID,IsSale,Stock,AlarmStock,OrderID) SELECT PlaceID,MenuID,0,Stock,AlarmStock,OrderID FROM TBMenuList WHERE MenuID=@MenuID";
                    // Copies PlaceID, MenuID, Stock, AlarmStock and OrderID from the row just
                    // inserted, with IsSale set to 0. This is a separate call, so if it fails the
                    // TBMenuList row is already in place.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter("@MenuID", txtID.Text));
                    // The form stays in create mode for the next entry and keeps the other field
                    // values. Saving again with the same txtID is then stopped by the duplicate
                    // check.
                    pbMenuPic.Image = Properties.Resources.NoPic;
                    this.ShowMessge(6, "商品信息新建成功！");
                    txtID.Select();
                }
                else
                {
                    // 25 parameters: the update does not set useYn, Stock or IsHotMenu, so those
                    // keep their stored values, and TBPlaceGoods is not touched.
                    SQLiteParameter[] param = new SQLiteParameter[25];
                    param[0] = new SQLiteParameter("@MenuID", txtID.Text);
                    param[1] = new SQLiteParameter("@MenuName0", txtName0.Text);
                    param[2] = new SQLiteParameter("@MenuName1", txtName0.Text);
                    param[3] = new SQLiteParameter("@QueryID", txtQueryID.Text);
                    param[4] = new SQLiteParameter("@MenuImage", MakeThumbnailImage((Image)pbMenuPic.Image.Clone()));
                    param[5] = new SQLiteParameter("@ClassID", cmbClass2.SelectedValue.ToString());
                    param[6] = new SQLiteParameter("@UnitID", cmbUnitID.SelectedValue);
                    param[7] = new SQLiteParameter("@SPrice", txtSPrice.Text);
                    param[8] = new SQLiteParameter("@CPrice", txtCPrice.Text);
                    param[9] = new SQLiteParameter("@MPrice", txtCPrice.Text);
                    param[10] = new SQLiteParameter("@Rate", "0");
                    param[11] = new SQLiteParameter("@OrderID", txtOrderID.Text);
                    param[12] = new SQLiteParameter("@RemarkName0", "");
                    param[13] = new SQLiteParameter("@RemarkName1", "");
                    param[14] = new SQLiteParameter("@IsSale", "1");
                    param[15] = new SQLiteParameter("@PlaceID", "00");
                    param[16] = new SQLiteParameter("@IsCompo", "0");
                    param[17] = new SQLiteParameter("@IsStock", chkIsStock.Checked);
                    param[18] = new SQLiteParameter("@AlarmStock", txtAlarmStock.Text);
                    param[19] = new SQLiteParameter("@IsDiscount", chkIsDiscount.Checked);
                    param[20] = new SQLiteParameter("@IsStop", "0");
                    param[21] = new SQLiteParameter("@IsSeason", "0");
                    param[22] = new SQLiteParameter("@IsService", "0");
                    param[23] = new SQLiteParameter("@IsMCount", "1");
                    param[24] = new SQLiteParameter("@IsShowClient", chkIsShowClient.Checked);
                    sql = "UPDATE TBMenuList SET ";
                    sql += "MenuName0=@MenuName0,MenuName1=@MenuName1,QueryID=@QueryID,MenuImage=@MenuImage,ClassID=@ClassID,UnitID=@UnitID,SPrice=@SPrice,CPrice=@CPrice,MPrice=@MPrice,Rate=@Rate,OrderID=@OrderID,RemarkName0=@RemarkName0,RemarkName1=@RemarkName1,IsSale=@IsSale,PlaceID=@PlaceID,IsCompo=@IsCompo,IsStock=@IsStock,AlarmStock=@AlarmStock,IsDiscount=@IsDiscount,IsStop=@IsStop,IsSeason=@IsSeason,IsService=@IsService,IsMCount=@IsMCount,IsShowClient=@IsShowClient ";
                    sql += "WHERE MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);
                    // Unlike the create path, a successful edit closes the form.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 删除数据
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region 图片浏览
        private void pbMenuPic_Click(object sender, EventArgs e)
        {
            try
            {
                // Cancelling the dialog leaves the current picture in place. A chosen file path is
                // passed to convertImg1.
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    pbMenuPic.Image = convertImg1(ofd.FileName);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds the stored picture: scales the image to fit within 300×270, keeping its aspect
        /// ratio, and returns the encoded bytes in the source image's RawFormat. The passed image
        /// is disposed in the finally block. Callers must not use it afterwards, which is why the
        /// save passes a copy of the picture shown in pbMenuPic.
        /// </summary>
        private byte[] MakeThumbnailImage(System.Drawing.Image oldImg)
        {
            System.Drawing.Image oldbitmap = oldImg;
            // Target size from ResizeImage, capped at 300×270 with the aspect ratio kept.
            Size newSize = ResizeImage(oldbitmap.Width, oldbitmap.Height, 300, 270);
            Bitmap newbitmap = new Bitmap(newSize.Width, newSize.Height);
            try
            {
                Graphics g = Graphics.FromImage(newbitmap);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // Clears to transparent first; the image is then drawn over the whole new bitmap.
                g.Clear(Color.Transparent);
                g.DrawImage(oldbitmap, new System.Drawing.Rectangle(0, 0, newSize.Width, newSize.Height));
                System.IO.MemoryStream m = new System.IO.MemoryStream();
                newbitmap.Save(m, oldImg.RawFormat);
                byte[] Data = new Byte[m.Length];
                // Rewound because Save leaves the stream position at its end, and Read would
                // otherwise copy nothing.
                m.Position = 0;
                m.Read(Data, 0, Convert.ToInt32(m.Length));
                m.Close();
                return Data;
            }
            finally
            {
                oldImg.Dispose();
                newbitmap.Dispose();
            }
        }

        private Size ResizeImage(int width, int height, int maxWidth, int maxHeight)
        {
            //此方法作用是保持图片原有的缩放比例
            decimal maxwidth = Convert.ToDecimal(maxWidth);
            decimal maxheight = Convert.ToDecimal(maxHeight);
            decimal maxRatio = maxwidth / maxheight;
            int newWidth, newHeight;
            decimal oldwidth = Convert.ToDecimal(width);
            decimal oldheight = Convert.ToDecimal(height);
            // Only shrinks. An image that already fits, such as 200×100, is returned at its own
            // size and is never enlarged.
            if (oldwidth > maxwidth || oldheight > maxheight)
            {
                decimal a;
                // maxRatio is 300/270 ≈ 1.11. A 600×400 image has ratio 1.5, so width limits: a =
                // 2 and the result is 300×200. A 200×540 image has ratio ≈ 0.37, so height limits:
                // a = 2 and the result is 100×270.
                if (oldwidth / oldheight > maxRatio)
                {
                    a = oldwidth / maxwidth;
                    // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves
                    // going to the even number.
                    newWidth = Convert.ToInt32(oldwidth / a);
                    newHeight = Convert.ToInt32(oldheight / a);
                }
                else
                {
                    a = oldheight / maxheight;
                    newWidth = Convert.ToInt32(oldwidth / a);
                    newHeight = Convert.ToInt32(oldheight / a);
                }
            }
            else
            {
                newWidth = width;
                newHeight = height;
            }
            return new Size(newWidth, newHeight);
        }
        #endregion
        #endregion

        private void btnClass2_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover image; MouseLeave below restores subAdd0.
            btnClass2.BackgroundImage = Properties.Resources.subAdd1;
        }

        private void btnClass2_MouseLeave(object sender, EventArgs e)
        {
            btnClass2.BackgroundImage = Properties.Resources.subAdd0;
        }

        private void btnClass1_MouseMove(object sender, MouseEventArgs e)
        {
            btnClass1.BackgroundImage = Properties.Resources.subAdd1;
        }

        private void btnClass1_MouseLeave(object sender, EventArgs e)
        {
            btnClass1.BackgroundImage = Properties.Resources.subAdd0;
        }

        private void btnSave_Enter(object sender, EventArgs e)
        {
            // Whenever the save button receives focus, it is passed straight back to txtID.
            txtID.Focus();
        }

        private void chkIsStock_CheckedChanged(object sender, EventArgs e)
        {
            // Returns during loads, so stored stock settings are not reset while the form is being
            // filled.
            if (isFist == 1)
            {
                return;
            }
            else
            {
                // A user toggle always zeroes the alarm stock. The box is editable only while the
                // item is stock-managed.
                txtAlarmStock.Text = "0";
                txtAlarmStock.Enabled =chkIsStock.Checked ;
            }
        }

   

        #region 按键
        private void txtID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves along the entry order: txtID, name, query code, top class, subclass,
            // unit, then cost price.
            if (e.KeyChar == '\r')
            {
                txtName0.Select();
            }
        }
        private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtQueryID.Select();
            }
        }

        private void txtQueryID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbClass1.Select();
            }
        }

        private void cmbClass1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Skips the subclass list when it is disabled and goes straight to the unit.
                if (cmbClass2.Enabled)
                {
                    cmbClass2.Select();
                }
                else
                {
                    cmbUnitID.Select();
                }
            }
        }

        private void cmbClass2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbUnitID.Select();
            }
        }

        private void cmbUnitID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtCPrice.Select();
            }
        }

        private void txtSPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // After the sale price, Enter skips the alarm stock when it is disabled and goes
                // to the order number.
                if (txtAlarmStock.Enabled)
                {
                    txtAlarmStock.Select();
                }
                else
                {
                    txtOrderID.Select();
                }
            }
        }
        private void txtRate_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                if (txtAlarmStock.Enabled)
                {
                    txtAlarmStock.Select();
                }
                else
                {
                    txtOrderID.Select();
                }
            }
        }

        private void txtAlarmStock_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtOrderID.Select();
            }
        }

        private void txtOrderID_KeyPress(object sender, KeyPressEventArgs e)
        {
       
        }
        #endregion

        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            // Runs on every change of the name, so any manual edit to txtQueryID is replaced the
            // next time the name is typed in.
            txtQueryID.Text = GetPYString(txtName0.Text);
        }

        private void txtCPrice_TextChanged(object sender, EventArgs e)
        {
         
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // btnCancel is hidden but set as the form's CancelButton, so pressing Esc reaches this
            // handler and closes the form.
            this.Close();
        }

        /// <summary>
        /// 获取字符串的拼音首字母
        /// </summary>
        public string GetPYString(string str)
        {
            string tempStr = "";
            try
            {
                // Builds the code one character at a time. Every character adds exactly one piece,
                // either itself or a letter or "*".
                foreach (char c in str)

                {
                    // Codes 33 to 126 and 12288 are copied as they are, 65288 and 65289 become "("
                    // and ")", and every other code goes to GetPYChar.
                    if ((int)c >= 33 && (int)c <= 126
                    || (int)c == 12288 || (int)c == 65288 || (int)c == 65289)
                    {//字母和符号原样保留
                        if ((int)c == 65288 || (int)c == 65289)
                        {
                            if ((int)c == 65288) tempStr += "(";
                            if ((int)c == 65289) tempStr += ")"; 
                        }
                        else  tempStr += c.ToString();
                     }
                    else
                    {//累加拼音声母
                        tempStr += GetPYChar(c.ToString()); 
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any exception stops the loop. The caller then gets only what was built so far, e.g.
            // "AB" if the third character fails.
            return tempStr;
        }

        public string GetPYChar(string c)
        {
            byte[] array = new byte[2];
            // The first array is discarded; the array from GetBytes replaces it.
            array = System.Text.Encoding.Default.GetBytes(c);
            // The first two bytes are combined high byte first. Bytes 0xB0 and 0xC4 give 45252
            // (0xB0C4). After four exact-value cases, the chain returns the letter of the first
            // upper bound above i. 0xB0C4 is below 0xB0C5 and gives "A", while 0xB0C5 reaches the
            // next bound and gives "B". No bound returns I, U or V.
            int i = array[0] * 256 + array[1];
            //细化声母划分区间
            if (i == 58557)
            { return "H"; }//特例话-HUA, in fact started with x. 
            else if (i == 63182)
            {
                return "X"; //特例咝
            }
            else if (i == 60105)
            {
                return "S"; //特例傻
            }
            else if (i == 59627)
            {
                return "H"; //特例齁
            }
            else if (i < 0xB0A1)
            { return "*"; }
            else if (i < 0xB0C5)
            { return "A"; }
            else if (i < 0xB2C1)
            { return "B"; }
            else if (i < 0xB4EE)
            { return "C"; }
            else if (i < 0xB6EA)
            { return "D"; }
            else if (i < 0xB7A2)
            { return "E"; }
            else if (i < 0xB8C1)
            { return "F"; }
            else if (i < 0xB9FE)
            { return "G"; }
            else if (i < 0xBBF7)
            { return "H"; }
            else if (i < 0xBFA6)
            { return "J"; }
            else if (i < 0xC0AC)
            { return "K"; }
            else if (i < 0xC2E8)
            { return "L"; }
            else if (i < 0xC4C3)
            { return "M"; }
            else if (i < 0xC5B6)
            { return "N"; }
            else if (i < 0xC5BE)
            { return "O"; }
            else if (i < 0xC6DA)
            { return "P"; }
            else if (i < 0xC8BB)
            { return "Q"; }
            else if (i < 0xC8F6)
            { return "R"; }
            else if (i < 0xCBFA)
            { return "S"; }
            else if (i < 0xCDDA)
            { return "T"; }
            else if (i < 0xCEF4)
            { return "W"; }
            else if (i < 0xD1B9)
            { return "X"; }
            else if (i < 0xD4D1)
            { return "Y"; }
            else if (i < 0xD7FA)
            { return "Z"; }
            // Reached for values at or above 0xD7FA. Values below 0xB0A1 also get "*" higher up in
            // the chain.
            return "*";
        }

        private void btnBarcode_Click(object sender, EventArgs e)
        {
            try
            {
                EncodingOptions options = null;
                BarcodeWriter writer = null;
                #region 条码基础内容设置

                // 200×80 pixels. The strip and the text drawn below rely on these exact numbers.
                options = new EncodingOptions
                {
                    Height = 80,
                    Width = 200,
                };
                writer = new BarcodeWriter();
                writer.Format = BarcodeFormat.CODE_128;
                writer.Options = options;
                #endregion

                // Encodes the text of txtID as it is. Content the writer cannot encode throws and
                // lands in the catch below.
                Bitmap bitmap = writer.Write(this.txtID.Text);
                // A white strip 20 pixels high, starting at y = 65, covers the bottom of the bars,
                // and the item name is drawn into it at (20, 65).
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    //遮盖条码底部，留出打印文字的空间
                    g.FillRectangle(Brushes.White, 0, 65, 200, 20);
                    //图片下方打印文字 
                    g.DrawString(txtName0.Text, new Font("宋体", 11), Brushes.Black, new PointF(20, 65));
                    g.Flush();
                }
                // The file name defaults to the item name, and the image is saved as JPEG only if
                // the user confirms the dialog.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.FileName = txtName0.Text;
                saveFileDialog.Filter = "数据文件（*.jpg）|*.jpg";
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    bitmap.Save(saveFileDialog.FileName, ImageFormat.Jpeg);
                }
            }
            catch (Exception)
            {              
                // Any exception from encoding, drawing or saving shows this same message.
                MessageBox.Show("生成条形码的商品编号只能是长度为8位的数字！");
            }
        }


    }
}
