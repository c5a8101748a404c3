/*
 * A Windows Forms dialog that creates or edits one consumable row in the SQLite table TBMenuList.
 * The constructor stores an item number in id_: an empty value means a new item, and any other
 * value means editing that MenuID. On load, unit rows from TBUnit fill the unit combo box first,
 * and then GetConsumables either clears the fields or fills them from the stored row.
 * btnSave_Click checks the inputs and builds a search code from the Chinese name through
 * GetPYString and GetPYChar. It then either inserts a row with fixed defaults or updates five
 * columns and closes the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public class ConsumablesS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        #region 组件属性定义
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtID;
        private System.Windows.Forms.Label lbMenuID;
        private System.Windows.Forms.Label lbName0;
        private System.Windows.Forms.Label lbName1;
        private System.Windows.Forms.TextBox txtName0;
        private System.Windows.Forms.TextBox txtName1;
        private TortaVo.RENRONIX.Common.Controls.NumTextBox txtCPrice;
        private System.Windows.Forms.Label lbCPrice;
        private System.Windows.Forms.Label lbUnitID;
        private System.Windows.Forms.ComboBox cmbUnitID;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnSave;
        /// <summary>
        /// Item number passed to the constructor. "" selects new-item mode in GetConsumables and
        /// btnSave_Click. Nothing reassigns it, so the form keeps the same mode after every save.
        /// </summary>
        private String id_ = "";

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // Standard designer disposal: components is released only on the disposing path, not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region 页面初始化
        /// <summary>
        /// 初始化
        /// </summary>
        public ConsumablesS(String id)
        {
            //初始化组件
            InitializeComponent();

            //国际化设定
            if (ParamInfo.LANGUAGE_FLAG == "1") 
            {
                // Only language flag "1" runs GetLanguage; the same flag also picks the unit name
                // column in GetUnitInfo.
                GetLanguage(this);
            }

            //类编号
            id_ = id;
        }

        /// <summary>
        /// Order matters here: the unit combo box needs its DataSource and ValueMember before
        /// GetConsumables assigns SelectedValue, or the stored UnitID would not be selected.
        /// </summary>
        private void ConsumablesS_Load(object sender, EventArgs e)
        {
            try
            {
                //计量单位
                GetUnitInfo();

                //消耗品信息取得
                GetConsumables();
            }
            catch (Exception exp)
            {
                // Rarely reached, because both helpers catch and report their own exceptions.
                MessageBox.Show(exp.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 消耗品信息取得
        /// </summary>
        private void GetConsumables()
        {
            //sql
            String sql = "";

            // Setting txtName0.Text fires txtName0_TextChanged, which copies the value into
            // txtName1. txtName1 is assigned after txtName0 in both branches, so its own value is
            // the one that remains. If no row matches id_, the fields are cleared but the form
            // still stays in edit mode.
            try
            {
                //新建初始化
                if (id_ == "")
                {
                    //编号
                    txtID.Text = "";
                    // A new item needs a typed number, so the box is enabled; the edit branch
                    // disables it.
                    txtID.Enabled = true;

                    //中文名称
                    txtName0.Text = "";

                    //日文名称
                    txtName1.Text = "";

                    //采购价
                    txtCPrice.Text = "0";
                }
                //修改
                else
                {
                    //检索SQL
                    sql = "SELECT MenuName0,MenuName1,UnitID,CPrice FROM TBMenuList WHERE MenuID=@MenuID";

                    //检索品名信息
                    DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@MenuID", id_) });

                    //品名信息
                    if (dtMenu.Rows.Count > 0)
                    {
                        //中文名称
                        txtName0.Text = dtMenu.Rows[0]["MenuName0"].ToString();

                        //日文名称
                        txtName1.Text = dtMenu.Rows[0]["MenuName1"].ToString();

                        //计量单位
                        cmbUnitID.SelectedValue = dtMenu.Rows[0]["UnitID"];
                        
                        //采购价
                        txtCPrice.Text = dtMenu.Rows[0]["CPrice"].ToString();
                    }
                    else
                    {
                        //中文名称
                        txtName0.Text = "";

                        //日文名称
                        txtName1.Text = "";

                        //采购价
                        txtCPrice.Text = "0";
                    }

                    //编号
                    txtID.Text = id_;
                    // Kept disabled so that txtID.Text stays equal to id_, which btnSave_Click
                    // uses as the WHERE key of the UPDATE.
                    txtID.Enabled = false;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 计量单位取得
        /// </summary>
        private void GetUnitInfo()
        {
            //SQL
            String sql = "";

            // Only units with UseYn 0 are listed. DisplayMember is "UnitName" plus the language
            // flag, so flag "1" binds column UnitName1. ValueMember UnitID is what SelectedValue
            // reads and writes.
            try
            {
                //单位检索SQL
                sql = "SELECT * FROM TBUnit WHERE UseYn=0";

                //单位信息取得
                this.cmbUnitID.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql);

                //绑定单位名称
                this.cmbUnitID.DisplayMember = "UnitName" + ParamInfo.LANGUAGE_FLAG;
                //绑定单位编码
                this.cmbUnitID.ValueMember = "UnitID";
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 按钮事件
        /// <summary>
        /// 保存
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            //SQL
            String sql = "";

            // Checks run in the order ID, Chinese name, foreign name. The first failure shows a
            // message, focuses the box and returns before any SQL runs.
            try
            {
                //消耗品编号确认
                if (this.txtID.Text.Trim() == "")
                {
                    ShowMessge(8, "请输入消耗品代码！");
                    this.txtID.Focus();
                    return;
                }

                //消耗品中文名称确认
                if (this.txtName0.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入消耗品中文名称！");
                    this.txtName0.Focus();
                    return;
                }

                //消耗品日文名称确认
                if (this.txtName1.Text.Trim() == "")
                {
                    // An empty foreign name falls back to the Chinese name, so MenuName1 is never
                    // saved blank.
                    this.txtName1.Text = this.txtName0.Text;
                }

                //新增
                if (id_.Trim() == "")
                {
                    //检索SQL
                    sql = "SELECT COUNT(*) FROM TBMenuList WHERE MenuID=@MenuID";

                    //检索品名信息
                    int icount = 0;
                    // Duplicate check on the trimmed ID. The scalar result goes through ToString
                    // and Convert.ToInt32, so any count of 1 or more rejects the number before the
                    // insert.
                    icount = Convert.ToInt32(SqlHelper.ExecuteScalar(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@MenuID", this.txtID.Text.Trim()) }).ToString());

                    //信息检索
                    if (icount > 0)
                    {
                        ShowMessge(9, "此编号已经使用，请设定其它编号！");
                        return;
                    }

                    //参数
                    SQLiteParameter[] param = 
                    {
                        new SQLiteParameter("@MenuID",this.txtID.Text.Trim()),                      //消耗品编码
                        new SQLiteParameter("@MenuName0",this.txtName0.Text),                       //中文名称
                        new SQLiteParameter("@MenuName1",this.txtName1.Text ),                      //日文名称
                        new SQLiteParameter("@QueryID",GetPYString(this.txtName0.Text)),            //检索代码
                        new SQLiteParameter("@MenuImage",convertByte(Properties.Resources.NoPic)),  //图片
                        new SQLiteParameter("@ClassID","1"),                                        //类别　1:消耗品
                        new SQLiteParameter("@UnitID",this.cmbUnitID.SelectedValue),             
                        new SQLiteParameter("@SPrice","0"),                         
                        new SQLiteParameter("@CPrice",this.txtCPrice.Text),
                        new SQLiteParameter("@MPrice","0" ),
                        new SQLiteParameter("@Rate","0" ),
                        new SQLiteParameter("@OrderID","1" ),
                        new SQLiteParameter("@RemarkName0","" ),
                        new SQLiteParameter("@RemarkName1","" ),
                        new SQLiteParameter("@IsSale","0"),
                        new SQLiteParameter("@PlaceID","" ),
                        new SQLiteParameter("@IsCompo","0"),
                        new SQLiteParameter("@IsStock","1"),
                        new SQLiteParameter("@AlarmStock","0"),
                        new SQLiteParameter("@IsDiscount","0"),
                        new SQLiteParameter("@IsStop","0"), 
                        new SQLiteParameter("@IsSeason","0"), 
                        new SQLiteParameter("@IsService","0"), 
                        new SQLiteParameter("@IsMCount","0"),
                        new SQLiteParameter("@IsShowClient","0"),
                        new SQLiteParameter("@useYn","0"),
                        new SQLiteParameter("@Stock","0"),
                    };

                    //保存SQL
                    sql = "INSERT INTO TBMenuList ";
                    // Only the ID, the names, QueryID, the unit and the purchase price come from
                    // the form. The image is the NoPic resource passed through convertByte, and
                    // IsStock and OrderID are "1". Every other price, flag and stock value is "0"
                    // or "". The ID is stored trimmed, while the names are stored as typed.
                    sql += "(MenuID,MenuName0,MenuName1,QueryID,MenuImage,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,useYn,Stock)";
                    sql += "VALUES";
                    // The column list and the VALUES list pair up by position and must stay in the
                    // same order. The parameters are bound by name, so the order of the param
                    // array does not matter.
                    sql += "(@MenuID,@MenuName0,@MenuName1,@QueryID,@MenuImage,@ClassID,@UnitID,@SPrice,@CPrice,@MPrice,@Rate,@OrderID,@RemarkName0,@RemarkName1,@IsSale,@PlaceID,@IsCompo,@IsStock,@AlarmStock,@IsDiscount,@IsStop,@IsSeason,@IsService,@IsMCount,@IsShowClient,@useYn,@Stock)";
                    // After the insert, id_ is still "", so the GetConsumables call below resets
                    // the form to blank new-item fields for the next entry. The unit selection is
                    // left as it was.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);

                    //信息保存成功
                    ShowMessge(6, "消耗品信息新建成功！");

                    //信息再取得
                    GetConsumables();
                }
                //修改
                else
                {
                    //参数
                    SQLiteParameter[] param = 
                    {
                        new SQLiteParameter("@MenuID",this.txtID.Text.Trim()),                      //消耗品编码
                        new SQLiteParameter("@MenuName0",this.txtName0.Text),                       //中文名称
                        new SQLiteParameter("@MenuName1",this.txtName1.Text ),                      //日文名称
                        new SQLiteParameter("@QueryID",GetPYString(this.txtName0.Text)),            //检索代码
                        new SQLiteParameter("@CPrice",this.txtCPrice.Text),                         //采购价
                        new SQLiteParameter("@UnitID",this.cmbUnitID.SelectedValue),                //计量单位编码
                    };

                    //保存SQL
                    sql = "UPDATE TBMenuList SET MenuName0=@MenuName0,MenuName1=@MenuName1,QueryID=@QueryID,CPrice=@CPrice,UnitID=@UnitID WHERE MenuID=@MenuID";
                    // Changes only the names, QueryID, CPrice and UnitID. QueryID is recomputed
                    // from the current Chinese name, so a renamed item gets a new search code.
                    // After this save the form closes instead of resetting.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);

                    //信息保存成功
                    ShowMessge(6, "消耗品信息修改成功！");

                    //画面关闭
                    this.Close();
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        /// <summary>
        /// Runs on every change to the Chinese name, including the assignments in GetConsumables.
        /// Anything typed into txtName1 is overwritten whenever txtName0 is edited afterwards.
        /// </summary>
        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            this.txtName1.Text = this.txtName0.Text;
        }

        /// <summary>
        /// 转简码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public string GetPYString(string str)
        {
            //检索简码
            string tempStr = "";
            // Printable ASCII (33 to 126) and spaces are copied unchanged, and full-width
            // parentheses become ASCII ones. Every other character is replaced by whatever string
            // GetPYChar returns. Example: "Ab（2）" yields "Ab(2)". Empty input returns "".
            foreach (char c in str)
            {
                if ((c >= 33 && c <= 126) || c == ' ' || c == '）' || c == '（')
                {   // 字母和符号原样保留
                    //（转(
                    if (c == '（') tempStr += "(";
                    //）转)
                    if (c == '）') tempStr += ")";
                    // Stops a full-width bracket from being appended a second time after its ASCII
                    // replacement.
                    if (c != '）' && c != '（')
                    {
                        tempStr += c.ToString();
                    }
                }
                else
                {       // 漢字轉為拼音 
                    tempStr += GetPYChar(c.ToString());
                }
            }

            return tempStr;
        }

        /// <summary>
        /// 获取单个汉字的拼音首字母。 
        /// </summary> 
        /// <param name="c">单个汉字</param> 
        /// <returns>拼音首字母</returns> 
        public string GetPYChar(string c)
        {
            // The preallocated array is replaced by the result of GetBytes, so the outcome depends
            // on the process's default encoding. A character that encodes to fewer than two bytes
            // returns "*".
            byte[] array = new byte[2];
            array = System.Text.Encoding.Default.GetBytes(c);
            if (array.Length < 2) return "*";
            // Joins the first two bytes into one code, with the first byte high; any later bytes
            // are ignored. Example: bytes 0xB0 and 0xC0 give 45248.
            int i = array[0] * 256 + array[1];
            // Four exact codes are matched first and bypass the range table below.
            if (i == 58557) return "H";
            if (i == 63182) return "X";
            if (i == 60105) return "S";
            if (i == 59627) return "H";
            // The upper bounds rise in order, so the first bound above the code picks the letter.
            // Example: 45248 (0xB0C0) is not below 0xB0A1 but is below 0xB0C5, giving "A". Codes
            // below 0xB0A1, or at or above 0xD7FA, give "*". The letters I, U and V are never
            // returned.
            if (i < 0xB0A1) return "*";
            if (i < 0xB0C5) return "A";
            if (i < 0xB2C1) return "B";
            if (i < 0xB4EE) return "C";
            if (i < 0xB6EA) return "D";
            if (i < 0xB7A2) return "E";
            if (i < 0xB8C1) return "F";
            if (i < 0xB9FE) return "G";
            if (i < 0xBBF7) return "H";
            if (i < 0xBFA6) return "J";
            if (i < 0xC0AC) return "K";
            if (i < 0xC2E8) return "L";
            if (i < 0xC4C3) return "M";
            if (i < 0xC5B6) return "N";
            if (i < 0xC5BE) return "O";
            if (i < 0xC6DA) return "P";
            if (i < 0xC8BB) return "Q";
            if (i < 0xC8F6) return "R";
            if (i < 0xCBFA) return "S";
            if (i < 0xCDDA) return "T";
            if (i < 0xCEF4) return "W";
            if (i < 0xD1B9) return "X";
            if (i < 0xD4D1) return "Y";
            if (i < 0xD7FA) return "Z";
            return "*";
        } 


        /// <summary>
        /// 回车调到下一个组件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter (KeyChar 13) moves focus along a fixed chain: txtID, txtName0, txtName1,
            // cmbUnitID, txtCPrice, btnSave. Each handler below moves to the next control in that
            // chain.
            if (e.KeyChar == 13)
            {
                this.txtName0.Select();
            }
        }

        private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.txtName1.Select();
            }
        }

        private void txtName1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.cmbUnitID.Select();
            }
        }

        private void cmbUnitID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.txtCPrice.Select();
            }
        }

        private void txtCPrice_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                // Last link of the chain. Select only focuses the Save button, so saving still
                // needs the button itself to be pressed.
                this.btnSave.Select();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConsumablesS));
            this.txtID = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbMenuID = new System.Windows.Forms.Label();
            this.lbName0 = new System.Windows.Forms.Label();
            this.lbName1 = new System.Windows.Forms.Label();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.txtCPrice = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbCPrice = new System.Windows.Forms.Label();
            this.lbUnitID = new System.Windows.Forms.Label();
            this.cmbUnitID = new System.Windows.Forms.ComboBox();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.SuspendLayout();
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(108, 7);
            this.txtID.MaxLength = 5;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(174, 21);
            this.txtID.TabIndex = 75;
            this.txtID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtID_KeyPress);
            // 
            // lbMenuID
            // 
            this.lbMenuID.Location = new System.Drawing.Point(3, 14);
            this.lbMenuID.Name = "lbMenuID";
            this.lbMenuID.Size = new System.Drawing.Size(100, 14);
            this.lbMenuID.TabIndex = 78;
            this.lbMenuID.Text = "消耗品编号";
            this.lbMenuID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(3, 41);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(100, 14);
            this.lbName0.TabIndex = 79;
            this.lbName0.Text = "消耗品名称(中)";
            this.lbName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbName1
            // 
            this.lbName1.Location = new System.Drawing.Point(3, 67);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new System.Drawing.Size(100, 14);
            this.lbName1.TabIndex = 80;
            this.lbName1.Text = "消耗品名称(外)";
            this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName0
            // 
            this.txtName0.Location = new System.Drawing.Point(108, 34);
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new System.Drawing.Size(174, 21);
            this.txtName0.TabIndex = 76;
            this.txtName0.TextChanged += new System.EventHandler(this.txtName0_TextChanged);
            this.txtName0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName0_KeyPress);
            // 
            // txtName1
            // 
            this.txtName1.Location = new System.Drawing.Point(108, 61);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(174, 21);
            this.txtName1.TabIndex = 77;
            this.txtName1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName1_KeyPress);
            // 
            // txtCPrice
            // 
            this.txtCPrice.Location = new System.Drawing.Point(108, 114);
            this.txtCPrice.Name = "txtCPrice";
            this.txtCPrice.Size = new System.Drawing.Size(174, 21);
            this.txtCPrice.TabIndex = 82;
            this.txtCPrice.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCPrice_KeyPress);
            // 
            // lbCPrice
            // 
            this.lbCPrice.Location = new System.Drawing.Point(3, 120);
            this.lbCPrice.Name = "lbCPrice";
            this.lbCPrice.Size = new System.Drawing.Size(100, 14);
            this.lbCPrice.TabIndex = 84;
            this.lbCPrice.Text = "采购成本价";
            this.lbCPrice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbUnitID
            // 
            this.lbUnitID.Location = new System.Drawing.Point(3, 91);
            this.lbUnitID.Name = "lbUnitID";
            this.lbUnitID.Size = new System.Drawing.Size(100, 14);
            this.lbUnitID.TabIndex = 83;
            this.lbUnitID.Text = "计量单位";
            this.lbUnitID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbUnitID
            // 
            this.cmbUnitID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnitID.FormattingEnabled = true;
            this.cmbUnitID.Location = new System.Drawing.Point(108, 88);
            this.cmbUnitID.Name = "cmbUnitID";
            this.cmbUnitID.Size = new System.Drawing.Size(174, 20);
            this.cmbUnitID.TabIndex = 81;
            this.cmbUnitID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbUnitID_KeyPress);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(195, 157);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 126;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ConsumablesS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 220);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtCPrice);
            this.Controls.Add(this.lbCPrice);
            this.Controls.Add(this.lbUnitID);
            this.Controls.Add(this.cmbUnitID);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lbMenuID);
            this.Controls.Add(this.lbName0);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.txtName1);
            this.Name = "ConsumablesS";
            this.Text = "消耗品管理";
            this.Load += new System.EventHandler(this.ConsumablesS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
