/*
 * Imports goods from an Excel sheet into the local SQLite goods table under one chosen category.
 * On load the form reads the category table into a two-level tree, and selecting a node copies its
 * name and ClassID into lbType, which btnSave_Click requires. btnOpen_Click reads the template
 * sheet through the Jet OLE DB provider into a DataTable whose column names match the grid's
 * DataPropertyName values, so binding fills the grid. btnSave_Click writes each checked grid row
 * inside one SQLite transaction. When the overwrite box is ticked, it retries a row that hits a
 * unique-key clash as an UPDATE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;
using Excel = Microsoft.Office.Interop.Excel;
using TortaVo.RENRONIX.Properties;
using System.Drawing.Drawing2D;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    /// <summary>
    /// 导入导出商品信息窗体类
    /// </summary>
    public class GoodsI : BaseForm
    {
        /// <summary>
        /// Holds the SQL text for the current action. GoodsI_Load uses it for the category query,
        /// and btnSave_Click overwrites it with the INSERT that every row reuses.
        /// </summary>
        string _strSQL = "";
        #region 菜单控件定义
        /// <summary>
        /// 商品类别容器框
        /// </summary>
        private GroupBox gbType;
        /// <summary>
        /// 商品类别树
        /// </summary>
        private TreeView tvClass;
        /// <summary>
        /// 菜单图片列表
        /// </summary>
        private ImageList imageList1;
        /// <summary>
        /// 标签控件
        /// </summary>
        private Label label1;
        private Label lbType;
        private LinkLabel btnDown;
        private Label label2;
        private Label label3;
        /// <summary>
        /// When ticked, a row whose insert hits a unique constraint is written again as an UPDATE
        /// keyed by MenuID; when unticked, such rows are left out.
        /// </summary>
        private CheckBox chkCF;
        private Button btnOpen;
        /// <summary>
        /// btnSave_Click reads cells by index: 0 check, 1 ID, 2 name, 3 query code, 4 unit, 5 sale
        /// price, 6 cost price, 7 stock, 8 discount. User reordering changes only DisplayIndex, so
        /// those indices stay put.
        /// </summary>
        private DataGridView gvMenu;
        private ImageButton btnSave;
        private DataGridViewCheckBoxColumn chk;
        private DataGridViewTextBoxColumn MenuID;
        private DataGridViewTextBoxColumn MenuName0;
        private DataGridViewTextBoxColumn QueryID;
        private DataGridViewTextBoxColumn UnitName;
        private DataGridViewTextBoxColumn SPrice;
        private DataGridViewTextBoxColumn CPrice;
        private DataGridViewCheckBoxColumn IsStock;
        private DataGridViewCheckBoxColumn IsDiscount;
        /// <summary>
        /// Has no DataPropertyName, so binding leaves it empty, and its Fill size mode takes up the
        /// grid's spare width.
        /// </summary>
        private DataGridViewTextBoxColumn colAuto;
        /// <summary>
        /// Lists the names of spreadsheet rows that failed conversion during the last file load,
        /// and is cleared at the start of each load.
        /// </summary>
        private Label lbMsg;
        #endregion
        /// <summary>
        /// 窗口释放所使用资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Releases the container's components, such as the image list, only on an explicit
            // Dispose and not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// 窗体布局初始化
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoodsI));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbType = new System.Windows.Forms.GroupBox();
            this.tvClass = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.lbType = new System.Windows.Forms.Label();
            this.btnDown = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.chkCF = new System.Windows.Forms.CheckBox();
            this.btnOpen = new System.Windows.Forms.Button();
            this.gvMenu = new System.Windows.Forms.DataGridView();
            this.chk = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.MenuID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuName0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QueryID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsStock = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsDiscount = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colAuto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.lbMsg = new System.Windows.Forms.Label();
            this.gbType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // gbType
            // 
            this.gbType.Controls.Add(this.tvClass);
            this.gbType.ForeColor = System.Drawing.Color.Red;
            this.gbType.Location = new System.Drawing.Point(3, 5);
            this.gbType.Name = "gbType";
            this.gbType.Size = new System.Drawing.Size(220, 461);
            this.gbType.TabIndex = 1;
            this.gbType.TabStop = false;
            this.gbType.Text = "请选择要导入的商品类";
            // 
            // tvClass
            // 
            this.tvClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvClass.ImageIndex = 0;
            this.tvClass.ImageList = this.imageList1;
            this.tvClass.ItemHeight = 30;
            this.tvClass.Location = new System.Drawing.Point(6, 20);
            this.tvClass.Name = "tvClass";
            this.tvClass.SelectedImageIndex = 0;
            this.tvClass.Size = new System.Drawing.Size(207, 435);
            this.tvClass.TabIndex = 1;
            this.tvClass.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvClass_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "house.png");
            this.imageList1.Images.SetKeyName(1, "folder.png");
            this.imageList1.Images.SetKeyName(2, "page.png");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(237, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "选择商品类：";
            // 
            // lbType
            // 
            this.lbType.AutoSize = true;
            this.lbType.ForeColor = System.Drawing.Color.Red;
            this.lbType.Location = new System.Drawing.Point(320, 62);
            this.lbType.Name = "lbType";
            this.lbType.Size = new System.Drawing.Size(0, 12);
            this.lbType.TabIndex = 3;
            // 
            // btnDown
            // 
            this.btnDown.AutoSize = true;
            this.btnDown.Location = new System.Drawing.Point(636, 24);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(53, 12);
            this.btnDown.TabIndex = 4;
            this.btnDown.TabStop = true;
            this.btnDown.Text = "下载模板";
            this.btnDown.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnDown_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(706, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(137, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "需要通过此模板导入商品";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(237, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(161, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "说明：每次导入一个类的商品";
            // 
            // chkCF
            // 
            this.chkCF.AutoSize = true;
            this.chkCF.Location = new System.Drawing.Point(581, 436);
            this.chkCF.Name = "chkCF";
            this.chkCF.Size = new System.Drawing.Size(132, 16);
            this.chkCF.TabIndex = 7;
            this.chkCF.Text = "覆盖重复的商品信息";
            this.chkCF.UseVisualStyleBackColor = true;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(699, 55);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(144, 26);
            this.btnOpen.TabIndex = 8;
            this.btnOpen.Text = "打开导入Excel文件";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // gvMenu
            // 
            this.gvMenu.AllowUserToAddRows = false;
            this.gvMenu.AllowUserToDeleteRows = false;
            this.gvMenu.AllowUserToOrderColumns = true;
            this.gvMenu.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvMenu.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvMenu.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvMenu.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvMenu.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.chk,
            this.MenuID,
            this.MenuName0,
            this.QueryID,
            this.UnitName,
            this.SPrice,
            this.CPrice,
            this.IsStock,
            this.IsDiscount,
            this.colAuto});
            this.gvMenu.EnableHeadersVisualStyles = false;
            this.gvMenu.Location = new System.Drawing.Point(239, 87);
            this.gvMenu.MultiSelect = false;
            this.gvMenu.Name = "gvMenu";
            this.gvMenu.ReadOnly = true;
            this.gvMenu.RowHeadersVisible = false;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.gvMenu.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gvMenu.RowTemplate.Height = 23;
            this.gvMenu.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvMenu.Size = new System.Drawing.Size(604, 315);
            this.gvMenu.TabIndex = 15;
            // 
            // chk
            // 
            this.chk.DataPropertyName = "chk";
            this.chk.HeaderText = "选择";
            this.chk.Name = "chk";
            this.chk.ReadOnly = true;
            this.chk.Width = 50;
            // 
            // MenuID
            // 
            this.MenuID.DataPropertyName = "MenuID";
            this.MenuID.HeaderText = "商品编号";
            this.MenuID.Name = "MenuID";
            this.MenuID.ReadOnly = true;
            // 
            // MenuName0
            // 
            this.MenuName0.DataPropertyName = "MenuName0";
            this.MenuName0.HeaderText = "商品名称";
            this.MenuName0.Name = "MenuName0";
            this.MenuName0.ReadOnly = true;
            this.MenuName0.Width = 150;
            // 
            // QueryID
            // 
            this.QueryID.DataPropertyName = "QueryID";
            this.QueryID.HeaderText = "拼音码";
            this.QueryID.Name = "QueryID";
            this.QueryID.ReadOnly = true;
            this.QueryID.Width = 120;
            // 
            // UnitName
            // 
            this.UnitName.DataPropertyName = "UnitName";
            this.UnitName.HeaderText = "计量单位";
            this.UnitName.Name = "UnitName";
            this.UnitName.ReadOnly = true;
            // 
            // SPrice
            // 
            this.SPrice.DataPropertyName = "SPrice";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.SPrice.DefaultCellStyle = dataGridViewCellStyle4;
            this.SPrice.HeaderText = "销售价";
            this.SPrice.Name = "SPrice";
            this.SPrice.ReadOnly = true;
            this.SPrice.Width = 70;
            // 
            // CPrice
            // 
            this.CPrice.DataPropertyName = "CPrice";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CPrice.DefaultCellStyle = dataGridViewCellStyle5;
            this.CPrice.HeaderText = "成本价";
            this.CPrice.Name = "CPrice";
            this.CPrice.ReadOnly = true;
            this.CPrice.Width = 70;
            // 
            // IsStock
            // 
            this.IsStock.DataPropertyName = "IsStock";
            this.IsStock.HeaderText = "库存";
            this.IsStock.Name = "IsStock";
            this.IsStock.ReadOnly = true;
            this.IsStock.Width = 60;
            // 
            // IsDiscount
            // 
            this.IsDiscount.DataPropertyName = "IsDiscount";
            this.IsDiscount.HeaderText = "打折";
            this.IsDiscount.Name = "IsDiscount";
            this.IsDiscount.ReadOnly = true;
            this.IsDiscount.Width = 60;
            // 
            // colAuto
            // 
            this.colAuto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAuto.HeaderText = "Column1";
            this.colAuto.Name = "colAuto";
            this.colAuto.ReadOnly = true;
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
            this.btnSave.Location = new System.Drawing.Point(731, 428);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(108, 29);
            this.btnSave.TabIndex = 17;
            this.btnSave.Text = "确定导入商品";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lbMsg
            // 
            this.lbMsg.AutoSize = true;
            this.lbMsg.ForeColor = System.Drawing.Color.Red;
            this.lbMsg.Location = new System.Drawing.Point(237, 416);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(0, 12);
            this.lbMsg.TabIndex = 18;
            // 
            // GoodsI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(851, 478);
            this.Controls.Add(this.lbMsg);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.gvMenu);
            this.Controls.Add(this.btnOpen);
            this.Controls.Add(this.chkCF);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.lbType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbType);
            this.Name = "GoodsI";
            this.Text = "导入导出商品";
            this.Load += new System.EventHandler(this.GoodsI_Load);
            this.gbType.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Owns components created with it, such as imageList1, so Dispose can release them
        /// together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// 是否首次加载的标记
        /// </summary>
        int isFist = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        public GoodsI()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GoodsI_Load(object sender, EventArgs e)
        {
            // Raised to 1 so that the AfterSelect event fired while the tree is built and its root
            // is selected returns early instead of updating lbType.
            isFist = 1;

            TreeNode TVNodes = new TreeNode();
            TreeNode TVNode = new TreeNode();
            TreeNode sTVNode = new TreeNode();
            try
            {
                //加载商品类
                tvClass.Nodes.Clear();
                // Root node using image 0. The AfterSelect handler recognises it by this text and
                // ignores it.
                TVNodes = new TreeNode("全部分类", 0, 0);
                // Categories with ClassID 1 and 2 are left out of the tree, and ORDER BY OrderID
                // sets the order nodes appear in at each level.
                _strSQL = "SELECT * FROM TBMenuClass WHERE ClassID<>1 AND  ClassID<>2 ORDER BY OrderID";
                DataTable dtType = SqlHelper.ExecuteTables(CommandType.Text, this._strSQL);
                // A row whose ClassID equals its ParentID is a top-level category. For example, a
                // row with ClassID 5 and ParentID 5 becomes a folder node under the root.
                DataRow[] drType = dtType.Select("ClassID=ParentID");
                DataRow[] dr;
                //加载完第一层节点
                for (int i = 0; i < drType.Length; i++)
                {
                    // The name column is picked by suffix from ParamInfo.LANGUAGE_FLAG, so a flag
                    // of 0 reads ClassName0. The Tag keeps the ClassID as a string for lbType.
                    TVNode = new TreeNode(drType[i]["ClassName" + ParamInfo.LANGUAGE_FLAG].ToString(), 1, 1);
                    TVNode.Tag = drType[i]["ClassID"].ToString();
                    //加载第二层节点
                    dr = dtType.Select("ParentID=" + drType[i]["ClassID"].ToString() + " AND ParentID<>ClassID");
                    for (int j = 0; j < dr.Length; j++)
                    {
                        sTVNode = new TreeNode(dr[j]["ClassName" + ParamInfo.LANGUAGE_FLAG].ToString(), 2, 2);
                        sTVNode.Tag = dr[j]["ClassID"].ToString();
                        TVNode.Nodes.Add(sTVNode);
                    }
                    TVNodes.Nodes.Add(TVNode);
                }
                tvClass.Nodes.Add(TVNodes);
                tvClass.ExpandAll();
                // Selecting the root fires AfterSelect while isFist is still 1, which is why the
                // flag is cleared only afterwards.
                tvClass.SelectedNode = tvClass.Nodes[0];
                isFist = 0;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 选择商品类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tvClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Ignores selections made during tree building and selection of the root, so
                // lbType keeps the previous category. Any other node, top-level or child, becomes
                // the import target.
                if (isFist == 1 || tvClass.SelectedNode.Text.Trim() == "全部分类")
                {
                    return;
                }
                lbType.Text = tvClass.SelectedNode.Text.Trim();
                lbType.Tag = tvClass.SelectedNode.Tag;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 下载模板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDown_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.FileName = "Template";
            sfd.Filter = "EXCEL模板文件（*.xls）|*.xls";
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // Copies Template.xls from the application folder over any file already at the
                // chosen path.
                System.IO.File.Copy(Application.StartupPath + @"\Template.xls", sfd.FileName, true);
            }
        }
        /// <summary>
        /// 打开导入Excel文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            string fileName = "";
            OpenFileDialog openfiledialog = new OpenFileDialog();
            openfiledialog.Filter = "EXCEL模板文件(*.xls)|*.xls";
            if (openfiledialog.ShowDialog() == DialogResult.OK)
            {
                fileName = openfiledialog.FileName;
            }
            else
            {
                return;
            }
            // The grid and error label are cleared only after a file is chosen, so cancelling the
            // dialog keeps the previous load on screen.
            gvMenu.DataSource = null;
            lbMsg.Text = "";
            try
            {
                // Columns are created without a type, so they hold strings: the bools written
                // below are stored as "True"/"False", which is what btnSave_Click compares
                // against. The names match the grid's DataPropertyName values so binding places
                // each one.
                DataTable dt = new DataTable();
                DataColumn dc = new DataColumn("chk");
                dt.Columns.Add(dc);
                dc = new DataColumn("MenuID");
                dt.Columns.Add(dc);
                dc = new DataColumn("MenuName0");
                dt.Columns.Add(dc);
                dc = new DataColumn("QueryID");
                dt.Columns.Add(dc);
                dc = new DataColumn("UnitName");
                dt.Columns.Add(dc);
                dc = new DataColumn("SPrice");
                dt.Columns.Add(dc);
                dc = new DataColumn("CPrice");
                dt.Columns.Add(dc);
                dc = new DataColumn("IsStock");
                dt.Columns.Add(dc);
                dc = new DataColumn("IsDiscount");
                dt.Columns.Add(dc);
                DataRow dtrow = dt.NewRow();
                // Jet 4.0 with Excel 8.0 opens the chosen .xls workbook as a database whose sheets
                // are tables.
                string strConn = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + fileName + ";Extended Properties=Excel 8.0;";
                // Mono has no OleDb: its OleDbConnection throws this when built, and again from its
                // finalizer, which ends the program.
                if (Type.GetType("Mono.Runtime") != null)
                {
                    throw new NotImplementedException("OleDb is not implemented.");
                }
                OleDbConnection conn = new OleDbConnection(strConn);
                conn.Open();
                OleDbCommand cmd = conn.CreateCommand();
                // Reads the whole sheet named 模板. A workbook without a sheet of that name throws
                // here, and the outer catch shows the message.
                cmd.CommandText = "select * from [模板$]";
                OleDbDataReader dr = cmd.ExecuteReader();
                string s = "";
                while (dr.Read())
                {
                    // Any row whose first cell is the product-number header text is skipped, so
                    // header rows inside the sheet do not become goods.
                    if (dr[0].ToString() == "商品编号")
                    {
                        continue;
                    }
                    else
                    {
                        try
                        {
                            dtrow = dt.NewRow();
                            dtrow["chk"] = true;
                            // Spreadsheet columns 0–3 map straight across. Column 5 feeds SPrice
                            // and column 4 feeds CPrice, so the sheet holds the cost price before
                            // the sale price.
                            dtrow["MenuID"] = dr[0];
                            dtrow["MenuName0"] = dr[1];
                            dtrow["QueryID"] = dr[2];
                            dtrow["UnitName"] = dr[3];
                            dtrow["SPrice"] = dr[5];
                            dtrow["CPrice"] = dr[4];
                            // Convert.ToBoolean accepts numeric cells (0 is false, any other
                            // number is true) and the strings True/False. An empty cell (DBNull)
                            // or other text throws, which sends the row to the error list.
                            dtrow["IsStock"] = Convert.ToBoolean(dr[6]);
                            dtrow["IsDiscount"] = Convert.ToBoolean(dr[7]);
                            dt.Rows.Add(dtrow);
                        }
                        catch
                        {
                            // The failed row's name cell is appended with a trailing comma. For
                            // example, failures named A and B give "A,B,".
                            s += dr[1] + ",";
                        }
                        // Once any failure exists, the label is rewritten after every data row, so
                        // it shows the full list so far.
                        if (s.Length > 0)
                        {
                            lbMsg.Text = "因格式错误未导入成功的商品：" + s;
                        }
                    }
                }
                dr.Close();
                // Binds only when at least one row converted. If none did, the grid stays cleared
                // and a message says nothing importable was found.
                if (dt.Rows.Count > 0)
                {
                    gvMenu.DataSource = dt;
                }
                else
                {
                    MessageBox.Show("未发现可导入的商品信息！");
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 读取Excel 工作薄集合
        /// </summary>
        /// <param name="filePath">Excel文件完全路径名</param>
        /// <returns>返回Excel 工作薄集合 数组.如果返回null表示未能读取集合; </returns>
        public string[] GetExcelSheetNames(string filePath)
        {
            // Starts an Excel instance through COM interop and opens the workbook with every
            // optional argument left as Type.Missing.
            Excel.Application xlApp = new Excel.Application();
            Excel.Workbooks wbs = xlApp.Workbooks;
            Excel.Workbook wb = (Excel.Workbook)wbs.Open(filePath, Type.Missing, Type.Missing,
            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
            Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            int workSheetCount = wb.Worksheets.Count;
            string[] names = new string[workSheetCount];
            // Worksheets is indexed from 1, so sheet i goes to slot i-1: a workbook with three
            // sheets fills names[0] to names[2]. Interop failures surface as exceptions.
            for (int i = 1; i <= workSheetCount; i++)
            {
                Excel.Worksheet ws = (Excel.Worksheet)wb.Worksheets[i];
                names[i - 1] = ws.Name;
            }
            return names;
        }
        /// <summary>
        /// 保存导入商品信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // lbType.Text is set only by tvClass_AfterSelect, so saving needs a category picked in
            // the tree first.
            if (lbType.Text == "")
            {
                MessageBox.Show("请选择要导入的商品类！");
                return;
            }
            _strSQL = "INSERT INTO TBMenuList ";
            // The INSERT lists 28 columns, and the parameter array below fills exactly 28 slots in
            // the same order.
            _strSQL += "(MenuID,MenuName0,MenuName1,QueryID,MenuImage,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,useYn,Stock,IsHotMenu)";
            _strSQL += "VALUES";
            _strSQL += "(@MenuID,@MenuName0,@MenuName1,@QueryID,@MenuImage,@ClassID,@UnitID,@SPrice,@CPrice,@MPrice,@Rate,@OrderID,@RemarkName0,@RemarkName1,@IsSale,@PlaceID,@IsCompo,@IsStock,@AlarmStock,@IsDiscount,@IsStop,@IsSeason,@IsService,@IsMCount,@IsShowClient,@useYn,@Stock,@IsHotMenu)";
            // All rows go through one connection and one transaction, committed only after the
            // loop. An exception escaping the loop disposes the transaction uncommitted, so none
            // of the rows are kept.
            using (System.Data.SQLite.SQLiteConnection cn = new System.Data.SQLite.SQLiteConnection(@"data source=" + SqlHelper.DBPath))
            {
                cn.Open();
                using (System.Data.Common.DbTransaction myTrans = cn.BeginTransaction())
                {
                    using (System.Data.Common.DbCommand Cmd = cn.CreateCommand())
                    {
                        System.Data.SQLite.SQLiteParameter[] parms = new System.Data.SQLite.SQLiteParameter[28];
                        // With no file loaded the grid has no rows, so the loop does nothing, and
                        // the empty transaction still commits and reports success.
                        for (int i = 0; i < gvMenu.Rows.Count; i++)
                        {
                            // Every row loaded by btnOpen_Click has chk set to the string True,
                            // and the grid is read-only, so each loaded row is written.
                            if (gvMenu.Rows[i].Cells[0].Value.ToString() == "True")
                            {
                                try
                                {
                                    parms = new System.Data.SQLite.SQLiteParameter[28];
                                    parms[0] = new System.Data.SQLite.SQLiteParameter("@MenuID", gvMenu.Rows[i].Cells[1].Value);
                                    parms[1] = new System.Data.SQLite.SQLiteParameter("@MenuName0", gvMenu.Rows[i].Cells[2].Value);
                                    // MenuName1 gets the same name as MenuName0, MPrice below gets
                                    // the sale price, and UnitID receives the unit text from the
                                    // sheet.
                                    parms[2] = new System.Data.SQLite.SQLiteParameter("@MenuName1", gvMenu.Rows[i].Cells[2].Value);
                                    parms[3] = new System.Data.SQLite.SQLiteParameter("@QueryID", gvMenu.Rows[i].Cells[3].Value);
                                    // Each row gets the placeholder picture, resized and encoded
                                    // by MakeThumbnailImage.
                                    parms[4] = new System.Data.SQLite.SQLiteParameter("@MenuImage", MakeThumbnailImage(Resources.NoPic));
                                    parms[5] = new System.Data.SQLite.SQLiteParameter("@ClassID", lbType.Tag);
                                    parms[6] = new System.Data.SQLite.SQLiteParameter("@UnitID", gvMenu.Rows[i].Cells[4].Value);
                                    parms[7] = new System.Data.SQLite.SQLiteParameter("@SPrice", gvMenu.Rows[i].Cells[5].Value);
                                    parms[8] = new System.Data.SQLite.SQLiteParameter("@CPrice", gvMenu.Rows[i].Cells[6].Value);
                                    parms[9] = new System.Data.SQLite.SQLiteParameter("@MPrice", gvMenu.Rows[i].Cells[5].Value);
                                    // The remaining columns get fixed defaults. Stock and discount
                                    // are the only flags taken from the sheet, turned from
                                    // "True"/"False" into "1"/"0".
                                    parms[10] = new System.Data.SQLite.SQLiteParameter("@Rate", "0");
                                    parms[11] = new System.Data.SQLite.SQLiteParameter("@OrderID", "1");
                                    parms[12] = new System.Data.SQLite.SQLiteParameter("@RemarkName0", "");
                                    parms[13] = new System.Data.SQLite.SQLiteParameter("@RemarkName1", "");
                                    parms[14] = new System.Data.SQLite.SQLiteParameter("@IsSale", "1");
                                    parms[15] = new System.Data.SQLite.SQLiteParameter("@PlaceID", "");
                                    parms[16] = new System.Data.SQLite.SQLiteParameter("@IsCompo", "0");
                                    if (gvMenu.Rows[i].Cells[7].Value.ToString() == "True")
                                    {
                                        parms[17] = new System.Data.SQLite.SQLiteParameter("@IsStock", "1");
                                    }
                                    else
                                    {
                                        parms[17] = new System.Data.SQLite.SQLiteParameter("@IsStock", "0");
                                    }
                                    parms[18] = new System.Data.SQLite.SQLiteParameter("@AlarmStock", "0");
                                    if (gvMenu.Rows[i].Cells[8].Value.ToString() == "True")
                                    {
                                        parms[19] = new System.Data.SQLite.SQLiteParameter("@IsDiscount", "1");
                                    }
                                    else
                                    {
                                        parms[19] = new System.Data.SQLite.SQLiteParameter("@IsDiscount", "0");
                                    }
                                    parms[20] = new System.Data.SQLite.SQLiteParameter("@IsStop", "0");
                                    parms[21] = new System.Data.SQLite.SQLiteParameter("@IsSeason", "0");
                                    parms[22] = new System.Data.SQLite.SQLiteParameter("@IsService", "0");
                                    parms[23] = new System.Data.SQLite.SQLiteParameter("@IsMCount", "1");
                                    parms[24] = new System.Data.SQLite.SQLiteParameter("@IsShowClient", "0");
                                    parms[25] = new System.Data.SQLite.SQLiteParameter("@useYn", "0");
                                    parms[26] = new System.Data.SQLite.SQLiteParameter("@Stock", "0");
                                    parms[27] = new System.Data.SQLite.SQLiteParameter("@IsHotMenu", "0");
                                    // The command text is set again for every row, because a
                                    // failed row leaves it empty or holding the UPDATE.
                                    Cmd.CommandText = _strSQL;
                                    Cmd.Parameters.Clear();
                                    foreach (System.Data.SQLite.SQLiteParameter parm in parms)
                                        Cmd.Parameters.Add(parm);
                                    Cmd.ExecuteNonQuery();
                                }
                                catch (Exception ex)
                                {
                                    // System.Data.SQLite leaves the failed statement unusable; a new text
                                    // makes the next row prepare it again.
                                    Cmd.CommandText = "";
                                    // Only a message containing the unique-constraint text past
                                    // its first character leads to the overwrite path. Every other
                                    // failure, and any duplicate when chkCF is unticked, skips the
                                    // row and moves on.
                                    if (ex.Message.IndexOf("UNIQUE constraint failed") > 0)
                                    {
                                        if (this.chkCF.Checked)
                                        {
                                            // The overwrite sets names, query code, class, unit,
                                            // prices and the discount flag. It leaves the stored
                                            // row's image, stock value and other columns as they
                                            // were.
                                            parms = new System.Data.SQLite.SQLiteParameter[11];
                                            parms[0] = new System.Data.SQLite.SQLiteParameter("@MenuID", gvMenu.Rows[i].Cells[1].Value);
                                            parms[1] = new System.Data.SQLite.SQLiteParameter("@MenuName0", gvMenu.Rows[i].Cells[2].Value);
                                            parms[2] = new System.Data.SQLite.SQLiteParameter("@MenuName1", gvMenu.Rows[i].Cells[2].Value);
                                            parms[3] = new System.Data.SQLite.SQLiteParameter("@QueryID", gvMenu.Rows[i].Cells[3].Value);
                                            parms[4] = new System.Data.SQLite.SQLiteParameter("@ClassID", lbType.Tag);
                                            parms[5] = new System.Data.SQLite.SQLiteParameter("@UnitID", gvMenu.Rows[i].Cells[4].Value);
                                            parms[6] = new System.Data.SQLite.SQLiteParameter("@SPrice", gvMenu.Rows[i].Cells[5].Value);
                                            parms[7] = new System.Data.SQLite.SQLiteParameter("@CPrice", gvMenu.Rows[i].Cells[6].Value);
                                            parms[8] = new System.Data.SQLite.SQLiteParameter("@MPrice", gvMenu.Rows[i].Cells[5].Value);
                                            if (gvMenu.Rows[i].Cells[7].Value.ToString() == "True")
                                            {
                                                parms[9] = new System.Data.SQLite.SQLiteParameter("@IsStock", "1");
                                            }
                                            else
                                            {
                                                parms[9] = new System.Data.SQLite.SQLiteParameter("@IsStock", "0");
                                            }
                                            if (gvMenu.Rows[i].Cells[8].Value.ToString() == "True")
                                            {
                                                parms[10] = new System.Data.SQLite.SQLiteParameter("@IsDiscount", "1");
                                            }
                                            else
                                            {
                                                parms[10] = new System.Data.SQLite.SQLiteParameter("@IsDiscount", "0");
                                            }
                                            //执行修改
                                            // _strSQL keeps the INSERT for the rows after this one.
                                            Cmd.CommandText = "UPDATE TBMenuList SET MenuName0=@MenuName0,MenuName1=@MenuName1,QueryID=@QueryID,ClassID=@ClassID,UnitID=@UnitID,SPrice=@SPrice,CPrice=@CPrice,MPrice=@MPrice,IsDiscount=@IsDiscount WHERE MenuID=@MenuID";
                                            Cmd.Parameters.Clear();
                                            foreach (System.Data.SQLite.SQLiteParameter parm in parms)
                                                Cmd.Parameters.Add(parm);
                                            // An exception here is not caught, so it leaves the
                                            // loop and ends the import without a commit.
                                            Cmd.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    myTrans.Commit();
                    MessageBox.Show("商品信息导入成功！");
                }
            }
        }
        /// <summary>
        /// 缩略图的格式转换
        /// </summary>
        /// <param name="oldImg"></param>
        /// <returns></returns>
        private byte[] MakeThumbnailImage(System.Drawing.Image oldImg)
        {
            // The passed image is disposed in the finally block, so it must not be used after this
            // call; the caller reads Resources.NoPic again for each row.
            System.Drawing.Image ig = oldImg;
            //计算缩略图的大小
            Size newSize = ResizeImage(ig.Width, ig.Height, 300, 270);
            // The size is bounded to 300 wide by 270 high, and an image that already fits keeps
            // its size.
            System.Drawing.Bitmap bmp = new Bitmap(newSize.Width, newSize.Height);
            try
            {
                //新建一个图板
                System.Drawing.Graphics draw = System.Drawing.Graphics.FromImage(bmp);
                //设置高质量查值法
                draw.InterpolationMode = InterpolationMode.High;
                //设置高质量，低速度呈现平滑程度
                draw.SmoothingMode = SmoothingMode.HighQuality;
                //清空画布并以透明背景色填充
                draw.Clear(Color.Transparent);
                draw.DrawImage(ig, new Rectangle(0, 0, newSize.Width, newSize.Height));
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                // The thumbnail is encoded in the source image's own format (RawFormat), then
                // copied out of the stream into a byte array for the BLOB parameter.
                bmp.Save(ms, oldImg.RawFormat);
                byte[] bt = new byte[ms.Length];
                ms.Position = 0;
                ms.Read(bt, 0, Convert.ToInt32(ms.Length));
                ms.Close();
                return bt;
            }
            finally
            {
                oldImg.Dispose();
                bmp.Dispose();
            }
        }
        /// <summary>
        /// 计算图片尺寸
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="maxWidth"></param>
        /// <param name="maxHeight"></param>
        /// <returns></returns>
        private static Size ResizeImage(int width, int height, int maxWidth, int maxHeight)
        {
            decimal MAX_WIDTH = maxWidth;
            decimal MAX_HEIGHT = maxHeight;
            // DEF_RATIO is the box's width-to-height ratio, which is about 1.111 for 300 by 270.
            decimal DEF_RATIO = MAX_WIDTH / MAX_HEIGHT;
            int newWidth, newHeight;
            decimal originalWidth = width;
            decimal originalHeight = height;
            //为了保持长宽比，缩放图片
            if (originalWidth > MAX_WIDTH || originalHeight > MAX_HEIGHT)
            {
                decimal factor;
                //determine the largest factor 
                if (originalWidth / originalHeight > DEF_RATIO)
                {
                    factor = originalWidth / MAX_WIDTH;
                    // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves
                    // going to the even neighbour.
                    newWidth = Convert.ToInt32(originalWidth / factor);
                    newHeight = Convert.ToInt32(originalHeight / factor);
                }
                else
                {
                    factor = originalHeight / MAX_HEIGHT;
                    newWidth = Convert.ToInt32(originalWidth / factor);
                    newHeight = Convert.ToInt32(originalHeight / factor);
                }
            }
            else
            {
                // Images that already fit, such as 250×200, are returned unchanged and never
                // enlarged.
                newWidth = width;
                newHeight = height;
            }
            return new Size(newWidth, newHeight);
        }
    }
}
