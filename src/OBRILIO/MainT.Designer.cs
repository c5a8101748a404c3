using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class MainT : System.Windows.Forms.Form
    {

        #region Windows Form Designer generated code
        /// <summary>
        /// Docked controls lay out in reverse of their Controls.Add order, so keep that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainT));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlFoot = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label33 = new System.Windows.Forms.Label();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label32 = new System.Windows.Forms.Label();
            this.pnlUser = new System.Windows.Forms.Panel();
            this.lbUser2 = new System.Windows.Forms.Label();
            this.lbUser1 = new System.Windows.Forms.Label();
            this.lbGP = new System.Windows.Forms.Label();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnCheckIn = new System.Windows.Forms.ToolStripButton();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnCheckOut = new System.Windows.Forms.ToolStripButton();
            this.btnOut = new System.Windows.Forms.ToolStripButton();
            this.btnBooking = new System.Windows.Forms.ToolStripButton();
            this.btnTable = new System.Windows.Forms.ToolStripButton();
            this.btnSum = new System.Windows.Forms.ToolStripButton();
            this.btnCook = new System.Windows.Forms.ToolStripButton();
            this.btnGuqing = new System.Windows.Forms.ToolStripButton();
            this.btnClass = new System.Windows.Forms.ToolStripButton();
            this.btnQuery = new System.Windows.Forms.ToolStripButton();
            this.btnPaotui = new System.Windows.Forms.ToolStripButton();
            this.btnExitSystem = new System.Windows.Forms.ToolStripButton();
            this.scMain = new System.Windows.Forms.SplitContainer();
            this.panel6 = new System.Windows.Forms.Panel();
            this.txtAllAmount = new System.Windows.Forms.Label();
            this.lbAllAmount = new System.Windows.Forms.Label();
            this.txtStop = new System.Windows.Forms.Label();
            this.lbStop = new System.Windows.Forms.Label();
            this.txtBooking = new System.Windows.Forms.Label();
            this.lbBooking = new System.Windows.Forms.Label();
            this.txtUnUse = new System.Windows.Forms.Label();
            this.lbUnUse = new System.Windows.Forms.Label();
            this.txtUse = new System.Windows.Forms.Label();
            this.lbUse = new System.Windows.Forms.Label();
            this.txtAll = new System.Windows.Forms.Label();
            this.lbAll = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lbCapion3 = new System.Windows.Forms.Label();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lbCapion2 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtAmount = new System.Windows.Forms.Label();
            this.lbAmount = new System.Windows.Forms.Label();
            this.txtCheckInTime = new System.Windows.Forms.Label();
            this.lbCheckInTime = new System.Windows.Forms.Label();
            this.txtService = new System.Windows.Forms.Label();
            this.lbService = new System.Windows.Forms.Label();
            this.txtBaseConsume = new System.Windows.Forms.Label();
            this.lbBaseConsume = new System.Windows.Forms.Label();
            this.txtOpenType = new System.Windows.Forms.Label();
            this.lbOpenType = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lbCapion1 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.btnTime = new System.Windows.Forms.Button();
            this.scSub = new System.Windows.Forms.SplitContainer();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.pnlTable = new System.Windows.Forms.Panel();
            this.lbTable = new System.Windows.Forms.Label();
            this.txtTable = new System.Windows.Forms.TextBox();
            this.lpTable = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlShow = new System.Windows.Forms.Panel();
            this.lbType2 = new System.Windows.Forms.Label();
            this.cmbType2 = new System.Windows.Forms.ComboBox();
            this.lbState2 = new System.Windows.Forms.Label();
            this.lbMsg = new System.Windows.Forms.Label();
            this.cmbState2 = new System.Windows.Forms.ComboBox();
            this.txtKey2 = new System.Windows.Forms.TextBox();
            this.lbKey2 = new System.Windows.Forms.Label();
            this.lvTable = new System.Windows.Forms.ListView();
            this.col1 = new System.Windows.Forms.ColumnHeader();
            this.col2 = new System.Windows.Forms.ColumnHeader();
            this.col4 = new System.Windows.Forms.ColumnHeader();
            this.col5 = new System.Windows.Forms.ColumnHeader();
            this.tsArea = new System.Windows.Forms.ToolStrip();
            this.dgvList = new System.Windows.Forms.DataGridView();
            this.GoodsName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Counts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Amount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BuyFlag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BuyTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Memos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlHide = new System.Windows.Forms.Panel();
            this.lbMsg1 = new System.Windows.Forms.Label();
            this.lbType1 = new System.Windows.Forms.Label();
            this.cmbType1 = new System.Windows.Forms.ComboBox();
            this.lbState1 = new System.Windows.Forms.Label();
            this.cmbState1 = new System.Windows.Forms.ComboBox();
            this.txtKey1 = new System.Windows.Forms.TextBox();
            this.lbKey1 = new System.Windows.Forms.Label();
            this.btnShow = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.label31 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.imageList3 = new System.Windows.Forms.ImageList(this.components);
            this.timerLogin1 = new System.Windows.Forms.Timer(this.components);
            this.pnlNum = new System.Windows.Forms.Panel();
            this.btn3 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btn0 = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnBak = new System.Windows.Forms.Button();
            this.btn9 = new System.Windows.Forms.Button();
            this.btn6 = new System.Windows.Forms.Button();
            this.btn8 = new System.Windows.Forms.Button();
            this.btn5 = new System.Windows.Forms.Button();
            this.btn2 = new System.Windows.Forms.Button();
            this.btn7 = new System.Windows.Forms.Button();
            this.btn4 = new System.Windows.Forms.Button();
            this.btn1 = new System.Windows.Forms.Button();
            this.txtNumP = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.lbNumP = new System.Windows.Forms.Label();
            this.timReLogin = new System.Windows.Forms.Timer(this.components);
            this.pnlConMenu = new System.Windows.Forms.Panel();
            this.lb8 = new System.Windows.Forms.Label();
            this.ln7 = new System.Windows.Forms.Label();
            this.lb7 = new System.Windows.Forms.Label();
            this.ln6 = new System.Windows.Forms.Label();
            this.lb6 = new System.Windows.Forms.Label();
            this.ln5 = new System.Windows.Forms.Label();
            this.lb5 = new System.Windows.Forms.Label();
            this.ln4 = new System.Windows.Forms.Label();
            this.lb4 = new System.Windows.Forms.Label();
            this.ln3 = new System.Windows.Forms.Label();
            this.lb3 = new System.Windows.Forms.Label();
            this.ln2 = new System.Windows.Forms.Label();
            this.lb2 = new System.Windows.Forms.Label();
            this.ln1 = new System.Windows.Forms.Label();
            this.lb1 = new System.Windows.Forms.Label();
            this.pnlFoot.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.pnlUser.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.scMain.Panel1.SuspendLayout();
            this.scMain.Panel2.SuspendLayout();
            this.scMain.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.panel2.SuspendLayout();
            this.scSub.Panel1.SuspendLayout();
            this.scSub.Panel2.SuspendLayout();
            this.scSub.SuspendLayout();
            this.pnlTable.SuspendLayout();
            this.pnlShow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).BeginInit();
            this.pnlHide.SuspendLayout();
            this.pnlNum.SuspendLayout();
            this.pnlConMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlFoot
            // 
            this.pnlFoot.BackColor = System.Drawing.Color.LightSkyBlue;
            this.pnlFoot.Controls.Add(this.panel8);
            this.pnlFoot.Controls.Add(this.panel7);
            this.pnlFoot.Controls.Add(this.pnlUser);
            this.pnlFoot.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFoot.Location = new System.Drawing.Point(0, 735);
            this.pnlFoot.Name = "pnlFoot";
            this.pnlFoot.Size = new System.Drawing.Size(1024, 25);
            this.pnlFoot.TabIndex = 6;
            // 
            // panel8
            // 
            this.panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel8.Controls.Add(this.label33);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(420, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(604, 25);
            this.panel8.TabIndex = 4;
            // 
            // label33
            // 
            this.label33.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label33.AutoSize = true;
            this.label33.ForeColor = System.Drawing.Color.Teal;
            this.label33.Location = new System.Drawing.Point(32, 6);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(503, 12);
            this.label33.TabIndex = 2;
            this.label33.Text = "开发商：示例软件  电话：000-000-0000  网站：www.vendor.example 邮箱：info@vendor.example";
            this.label33.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // panel7
            // 
            this.panel7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel7.Controls.Add(this.label32);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(192, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(228, 25);
            this.panel7.TabIndex = 3;
            this.panel7.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.ForeColor = System.Drawing.Color.Red;
            this.label32.Location = new System.Drawing.Point(17, 6);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(185, 12);
            this.label32.TabIndex = 2;
            this.label32.Text = "F2：开单   F5：加单   F8：结账";
            this.label32.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // pnlUser
            // 
            this.pnlUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlUser.Controls.Add(this.lbUser2);
            this.pnlUser.Controls.Add(this.lbUser1);
            this.pnlUser.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlUser.Location = new System.Drawing.Point(0, 0);
            this.pnlUser.Name = "pnlUser";
            this.pnlUser.Size = new System.Drawing.Size(192, 25);
            this.pnlUser.TabIndex = 0;
            this.pnlUser.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbUser2
            // 
            this.lbUser2.AutoSize = true;
            this.lbUser2.ForeColor = System.Drawing.Color.Teal;
            this.lbUser2.Location = new System.Drawing.Point(68, 5);
            this.lbUser2.Name = "lbUser2";
            this.lbUser2.Size = new System.Drawing.Size(0, 12);
            this.lbUser2.TabIndex = 2;
            // 
            // lbUser1
            // 
            this.lbUser1.AutoSize = true;
            this.lbUser1.ForeColor = System.Drawing.Color.Teal;
            this.lbUser1.Location = new System.Drawing.Point(11, 6);
            this.lbUser1.Name = "lbUser1";
            this.lbUser1.Size = new System.Drawing.Size(53, 12);
            this.lbUser1.TabIndex = 1;
            this.lbUser1.Text = "操作员：";
            this.lbUser1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbGP
            // 
            this.lbGP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbGP.AutoSize = true;
            this.lbGP.ForeColor = System.Drawing.Color.Teal;
            this.lbGP.Location = new System.Drawing.Point(406, 1);
            this.lbGP.Name = "lbGP";
            this.lbGP.Size = new System.Drawing.Size(599, 23);
            this.lbGP.TabIndex = 2;
            this.lbGP.Text = "开发商：示例软件  电话：000-000-0000  网站：www.vendor.example 邮箱：info@vendor.example";
            this.lbGP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MainMenu
            // 
            this.MainMenu.BackColor = System.Drawing.Color.Transparent;
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(1024, 24);
            this.MainMenu.TabIndex = 9;
            this.MainMenu.Text = "menuStrip1";
            this.MainMenu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MainMenu_MouseClick);
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(60, 60);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnCheckIn,
            this.btnAdd,
            this.btnCheckOut,
            this.btnOut,
            this.btnBooking,
            this.btnTable,
            this.btnSum,
            this.btnCook,
            this.btnGuqing,
            this.btnClass,
            this.btnQuery,
            this.btnPaotui,
            this.btnExitSystem});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(1024, 67);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.toolStrip1_MouseClick);
            // 
            // btnCheckIn
            // 
            this.btnCheckIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCheckIn.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckIn.Image")));
            this.btnCheckIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckIn.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.btnCheckIn.Name = "btnCheckIn";
            this.btnCheckIn.Size = new System.Drawing.Size(64, 64);
            this.btnCheckIn.Text = "顾客开单";
            this.btnCheckIn.Click += new System.EventHandler(this.btnCheckIn_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(64, 64);
            this.btnAdd.Text = "增加消费";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnCheckOut
            // 
            this.btnCheckOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCheckOut.Image = ((System.Drawing.Image)(resources.GetObject("btnCheckOut.Image")));
            this.btnCheckOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCheckOut.Margin = new System.Windows.Forms.Padding(0, 1, 5, 2);
            this.btnCheckOut.Name = "btnCheckOut";
            this.btnCheckOut.Size = new System.Drawing.Size(64, 64);
            this.btnCheckOut.Text = "顾客结账";
            this.btnCheckOut.Click += new System.EventHandler(this.btnCheckOut_Click);
            // 
            // btnOut
            // 
            this.btnOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnOut.Image = ((System.Drawing.Image)(resources.GetObject("btnOut.Image")));
            this.btnOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnOut.Name = "btnOut";
            this.btnOut.Size = new System.Drawing.Size(64, 64);
            this.btnOut.Text = "送餐或外卖";
            this.btnOut.Click += new System.EventHandler(this.btnOut_Click);
            // 
            // btnBooking
            // 
            this.btnBooking.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnBooking.Image = ((System.Drawing.Image)(resources.GetObject("btnBooking.Image")));
            this.btnBooking.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBooking.Name = "btnBooking";
            this.btnBooking.Size = new System.Drawing.Size(64, 64);
            this.btnBooking.Text = "宴席预定";
            this.btnBooking.Click += new System.EventHandler(this.btnBooking_Click);
            // 
            // btnTable
            // 
            this.btnTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTable.Image = ((System.Drawing.Image)(resources.GetObject("btnTable.Image")));
            this.btnTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTable.Name = "btnTable";
            this.btnTable.Size = new System.Drawing.Size(64, 64);
            this.btnTable.Text = "餐台更换";
            this.btnTable.Click += new System.EventHandler(this.btnTable_Click);
            // 
            // btnSum
            // 
            this.btnSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSum.Image = ((System.Drawing.Image)(resources.GetObject("btnSum.Image")));
            this.btnSum.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSum.Name = "btnSum";
            this.btnSum.Size = new System.Drawing.Size(64, 64);
            this.btnSum.Text = "合并账单";
            this.btnSum.Click += new System.EventHandler(this.btnSum_Click);
            // 
            // btnCook
            // 
            this.btnCook.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnCook.Image = ((System.Drawing.Image)(resources.GetObject("btnCook.Image")));
            this.btnCook.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCook.Name = "btnCook";
            this.btnCook.Size = new System.Drawing.Size(64, 64);
            this.btnCook.Text = "知会后厨";
            this.btnCook.Click += new System.EventHandler(this.btnCook_Click);
            // 
            // btnGuqing
            // 
            this.btnGuqing.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnGuqing.Image = ((System.Drawing.Image)(resources.GetObject("btnGuqing.Image")));
            this.btnGuqing.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnGuqing.Name = "btnGuqing";
            this.btnGuqing.Size = new System.Drawing.Size(64, 64);
            this.btnGuqing.Text = "toolStripButton1";
            this.btnGuqing.ToolTipText = "菜品沽清管理";
            this.btnGuqing.Click += new System.EventHandler(this.btnGuqing_Click);
            // 
            // btnClass
            // 
            this.btnClass.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnClass.Image = ((System.Drawing.Image)(resources.GetObject("btnClass.Image")));
            this.btnClass.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnClass.Name = "btnClass";
            this.btnClass.Size = new System.Drawing.Size(64, 64);
            this.btnClass.Text = "交班管理";
            this.btnClass.Click += new System.EventHandler(this.btnClass_Click);
            // 
            // btnQuery
            // 
            this.btnQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnQuery.Image = ((System.Drawing.Image)(resources.GetObject("btnQuery.Image")));
            this.btnQuery.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Size = new System.Drawing.Size(64, 64);
            this.btnQuery.Text = "查询帐单";
            this.btnQuery.Click += new System.EventHandler(this.btnQuery_Click);
            // 
            // btnPaotui
            // 
            this.btnPaotui.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPaotui.Image = global::TortaVo.RENRONIX.Properties.Resources.paotui1;
            this.btnPaotui.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPaotui.Name = "btnPaotui";
            this.btnPaotui.Size = new System.Drawing.Size(64, 64);
            this.btnPaotui.Text = "密码管理";
            this.btnPaotui.Click += new System.EventHandler(this.btnPaotui_Click);
            // 
            // btnExitSystem
            // 
            this.btnExitSystem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExitSystem.Image = ((System.Drawing.Image)(resources.GetObject("btnExitSystem.Image")));
            this.btnExitSystem.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExitSystem.Name = "btnExitSystem";
            this.btnExitSystem.Size = new System.Drawing.Size(64, 64);
            this.btnExitSystem.Text = "推出系统";
            this.btnExitSystem.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // scMain
            // 
            this.scMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.scMain.Location = new System.Drawing.Point(0, 91);
            this.scMain.Name = "scMain";
            // 
            // scMain.Panel1
            // 
            this.scMain.Panel1.BackColor = System.Drawing.Color.LightSeaGreen;
            this.scMain.Panel1.Controls.Add(this.panel6);
            this.scMain.Panel1.Controls.Add(this.panel5);
            this.scMain.Panel1.Controls.Add(this.panel3);
            this.scMain.Panel1.Controls.Add(this.panel1);
            this.scMain.Panel1.Controls.Add(this.panel4);
            this.scMain.Panel1.Controls.Add(this.panel2);
            this.scMain.Panel1.Controls.Add(this.btnTime);
            this.scMain.Panel1MinSize = 20;
            // 
            // scMain.Panel2
            // 
            this.scMain.Panel2.Controls.Add(this.scSub);
            this.scMain.Panel2.Controls.Add(this.btnShow);
            this.scMain.Size = new System.Drawing.Size(1024, 644);
            this.scMain.SplitterDistance = 189;
            this.scMain.TabIndex = 8;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.txtAllAmount);
            this.panel6.Controls.Add(this.lbAllAmount);
            this.panel6.Controls.Add(this.txtStop);
            this.panel6.Controls.Add(this.lbStop);
            this.panel6.Controls.Add(this.txtBooking);
            this.panel6.Controls.Add(this.lbBooking);
            this.panel6.Controls.Add(this.txtUnUse);
            this.panel6.Controls.Add(this.lbUnUse);
            this.panel6.Controls.Add(this.txtUse);
            this.panel6.Controls.Add(this.lbUse);
            this.panel6.Controls.Add(this.txtAll);
            this.panel6.Controls.Add(this.lbAll);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 234);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(189, 240);
            this.panel6.TabIndex = 10;
            this.panel6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtAllAmount
            // 
            this.txtAllAmount.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtAllAmount.ForeColor = System.Drawing.Color.White;
            this.txtAllAmount.Location = new System.Drawing.Point(77, 156);
            this.txtAllAmount.Name = "txtAllAmount";
            this.txtAllAmount.Size = new System.Drawing.Size(109, 30);
            this.txtAllAmount.TabIndex = 23;
            this.txtAllAmount.Text = "0.0";
            this.txtAllAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtAllAmount.Visible = false;
            this.txtAllAmount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbAllAmount
            // 
            this.lbAllAmount.ForeColor = System.Drawing.Color.White;
            this.lbAllAmount.Location = new System.Drawing.Point(0, 157);
            this.lbAllAmount.Name = "lbAllAmount";
            this.lbAllAmount.Size = new System.Drawing.Size(83, 30);
            this.lbAllAmount.TabIndex = 22;
            this.lbAllAmount.Text = "累计营业额：";
            this.lbAllAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbAllAmount.Visible = false;
            this.lbAllAmount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtStop
            // 
            this.txtStop.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtStop.ForeColor = System.Drawing.Color.White;
            this.txtStop.Location = new System.Drawing.Point(77, 126);
            this.txtStop.Name = "txtStop";
            this.txtStop.Size = new System.Drawing.Size(109, 30);
            this.txtStop.TabIndex = 21;
            this.txtStop.Text = "0.0";
            this.txtStop.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtStop.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbStop
            // 
            this.lbStop.ForeColor = System.Drawing.Color.White;
            this.lbStop.Location = new System.Drawing.Point(0, 127);
            this.lbStop.Name = "lbStop";
            this.lbStop.Size = new System.Drawing.Size(83, 30);
            this.lbStop.TabIndex = 20;
            this.lbStop.Text = "当前停用：";
            this.lbStop.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbStop.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtBooking
            // 
            this.txtBooking.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtBooking.ForeColor = System.Drawing.Color.White;
            this.txtBooking.Location = new System.Drawing.Point(77, 95);
            this.txtBooking.Name = "txtBooking";
            this.txtBooking.Size = new System.Drawing.Size(109, 30);
            this.txtBooking.TabIndex = 19;
            this.txtBooking.Text = "0.0";
            this.txtBooking.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtBooking.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbBooking
            // 
            this.lbBooking.ForeColor = System.Drawing.Color.White;
            this.lbBooking.Location = new System.Drawing.Point(0, 96);
            this.lbBooking.Name = "lbBooking";
            this.lbBooking.Size = new System.Drawing.Size(83, 30);
            this.lbBooking.TabIndex = 18;
            this.lbBooking.Text = "当前预定：";
            this.lbBooking.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbBooking.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtUnUse
            // 
            this.txtUnUse.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtUnUse.ForeColor = System.Drawing.Color.White;
            this.txtUnUse.Location = new System.Drawing.Point(78, 64);
            this.txtUnUse.Name = "txtUnUse";
            this.txtUnUse.Size = new System.Drawing.Size(109, 30);
            this.txtUnUse.TabIndex = 17;
            this.txtUnUse.Text = "0.0";
            this.txtUnUse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtUnUse.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbUnUse
            // 
            this.lbUnUse.ForeColor = System.Drawing.Color.White;
            this.lbUnUse.Location = new System.Drawing.Point(1, 65);
            this.lbUnUse.Name = "lbUnUse";
            this.lbUnUse.Size = new System.Drawing.Size(83, 30);
            this.lbUnUse.TabIndex = 16;
            this.lbUnUse.Text = "当前可用：";
            this.lbUnUse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbUnUse.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtUse
            // 
            this.txtUse.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtUse.ForeColor = System.Drawing.Color.White;
            this.txtUse.Location = new System.Drawing.Point(77, 33);
            this.txtUse.Name = "txtUse";
            this.txtUse.Size = new System.Drawing.Size(109, 30);
            this.txtUse.TabIndex = 15;
            this.txtUse.Text = "0.0";
            this.txtUse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtUse.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbUse
            // 
            this.lbUse.ForeColor = System.Drawing.Color.White;
            this.lbUse.Location = new System.Drawing.Point(0, 34);
            this.lbUse.Name = "lbUse";
            this.lbUse.Size = new System.Drawing.Size(83, 30);
            this.lbUse.TabIndex = 14;
            this.lbUse.Text = "当前占用：";
            this.lbUse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbUse.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtAll
            // 
            this.txtAll.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtAll.ForeColor = System.Drawing.Color.White;
            this.txtAll.Location = new System.Drawing.Point(77, 2);
            this.txtAll.Name = "txtAll";
            this.txtAll.Size = new System.Drawing.Size(109, 30);
            this.txtAll.TabIndex = 13;
            this.txtAll.Text = "0.0";
            this.txtAll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtAll.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbAll
            // 
            this.lbAll.ForeColor = System.Drawing.Color.White;
            this.lbAll.Location = new System.Drawing.Point(0, 3);
            this.lbAll.Name = "lbAll";
            this.lbAll.Size = new System.Drawing.Size(83, 30);
            this.lbAll.TabIndex = 12;
            this.lbAll.Text = "餐台总数：";
            this.lbAll.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbAll.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(217)))), ((int)(((byte)(254)))));
            this.panel5.Controls.Add(this.lbCapion3);
            this.panel5.Controls.Add(this.pictureBox4);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 474);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panel5.Size = new System.Drawing.Size(189, 20);
            this.panel5.TabIndex = 9;
            // 
            // lbCapion3
            // 
            this.lbCapion3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCapion3.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCapion3.ForeColor = System.Drawing.Color.Teal;
            this.lbCapion3.Location = new System.Drawing.Point(25, 0);
            this.lbCapion3.Name = "lbCapion3";
            this.lbCapion3.Size = new System.Drawing.Size(164, 20);
            this.lbCapion3.TabIndex = 7;
            this.lbCapion3.Text = "示例软件";
            this.lbCapion3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCapion3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(5, 0);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(20, 20);
            this.pictureBox4.TabIndex = 0;
            this.pictureBox4.TabStop = false;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(217)))), ((int)(((byte)(254)))));
            this.panel3.Controls.Add(this.lbCapion2);
            this.panel3.Controls.Add(this.pictureBox3);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 214);
            this.panel3.Name = "panel3";
            this.panel3.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panel3.Size = new System.Drawing.Size(189, 20);
            this.panel3.TabIndex = 8;
            // 
            // lbCapion2
            // 
            this.lbCapion2.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lbCapion2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCapion2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCapion2.ForeColor = System.Drawing.Color.Teal;
            this.lbCapion2.Location = new System.Drawing.Point(25, 0);
            this.lbCapion2.Name = "lbCapion2";
            this.lbCapion2.Size = new System.Drawing.Size(164, 20);
            this.lbCapion2.TabIndex = 7;
            this.lbCapion2.Text = "餐厅总状态";
            this.lbCapion2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCapion2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(5, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(20, 20);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtAmount);
            this.panel1.Controls.Add(this.lbAmount);
            this.panel1.Controls.Add(this.txtCheckInTime);
            this.panel1.Controls.Add(this.lbCheckInTime);
            this.panel1.Controls.Add(this.txtService);
            this.panel1.Controls.Add(this.lbService);
            this.panel1.Controls.Add(this.txtBaseConsume);
            this.panel1.Controls.Add(this.lbBaseConsume);
            this.panel1.Controls.Add(this.txtOpenType);
            this.panel1.Controls.Add(this.lbOpenType);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 58);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(189, 156);
            this.panel1.TabIndex = 7;
            // 
            // txtAmount
            // 
            this.txtAmount.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtAmount.ForeColor = System.Drawing.Color.White;
            this.txtAmount.Location = new System.Drawing.Point(77, 123);
            this.txtAmount.Name = "txtAmount";
            this.txtAmount.Size = new System.Drawing.Size(109, 30);
            this.txtAmount.TabIndex = 11;
            this.txtAmount.Text = "0.0";
            this.txtAmount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtAmount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbAmount
            // 
            this.lbAmount.ForeColor = System.Drawing.Color.White;
            this.lbAmount.Location = new System.Drawing.Point(-2, 123);
            this.lbAmount.Name = "lbAmount";
            this.lbAmount.Size = new System.Drawing.Size(83, 30);
            this.lbAmount.TabIndex = 10;
            this.lbAmount.Text = "消费总额：";
            this.lbAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbAmount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtCheckInTime
            // 
            this.txtCheckInTime.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtCheckInTime.ForeColor = System.Drawing.Color.White;
            this.txtCheckInTime.Location = new System.Drawing.Point(77, 92);
            this.txtCheckInTime.Name = "txtCheckInTime";
            this.txtCheckInTime.Size = new System.Drawing.Size(109, 30);
            this.txtCheckInTime.TabIndex = 7;
            this.txtCheckInTime.Text = "0.0";
            this.txtCheckInTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtCheckInTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbCheckInTime
            // 
            this.lbCheckInTime.ForeColor = System.Drawing.Color.White;
            this.lbCheckInTime.Location = new System.Drawing.Point(0, 93);
            this.lbCheckInTime.Name = "lbCheckInTime";
            this.lbCheckInTime.Size = new System.Drawing.Size(83, 30);
            this.lbCheckInTime.TabIndex = 6;
            this.lbCheckInTime.Text = "进店时间：";
            this.lbCheckInTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbCheckInTime.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtService
            // 
            this.txtService.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtService.ForeColor = System.Drawing.Color.White;
            this.txtService.Location = new System.Drawing.Point(78, 61);
            this.txtService.Name = "txtService";
            this.txtService.Size = new System.Drawing.Size(109, 30);
            this.txtService.TabIndex = 5;
            this.txtService.Text = "0.0";
            this.txtService.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtService.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbService
            // 
            this.lbService.ForeColor = System.Drawing.Color.White;
            this.lbService.Location = new System.Drawing.Point(1, 62);
            this.lbService.Name = "lbService";
            this.lbService.Size = new System.Drawing.Size(83, 30);
            this.lbService.TabIndex = 4;
            this.lbService.Text = "服务费：";
            this.lbService.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbService.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtBaseConsume
            // 
            this.txtBaseConsume.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold);
            this.txtBaseConsume.ForeColor = System.Drawing.Color.White;
            this.txtBaseConsume.Location = new System.Drawing.Point(77, 30);
            this.txtBaseConsume.Name = "txtBaseConsume";
            this.txtBaseConsume.Size = new System.Drawing.Size(109, 30);
            this.txtBaseConsume.TabIndex = 3;
            this.txtBaseConsume.Text = "0.0";
            this.txtBaseConsume.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtBaseConsume.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbBaseConsume
            // 
            this.lbBaseConsume.ForeColor = System.Drawing.Color.White;
            this.lbBaseConsume.Location = new System.Drawing.Point(0, 31);
            this.lbBaseConsume.Name = "lbBaseConsume";
            this.lbBaseConsume.Size = new System.Drawing.Size(83, 30);
            this.lbBaseConsume.TabIndex = 2;
            this.lbBaseConsume.Text = "最低消费：";
            this.lbBaseConsume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbBaseConsume.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // txtOpenType
            // 
            this.txtOpenType.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtOpenType.ForeColor = System.Drawing.Color.White;
            this.txtOpenType.Location = new System.Drawing.Point(77, -1);
            this.txtOpenType.Name = "txtOpenType";
            this.txtOpenType.Size = new System.Drawing.Size(109, 30);
            this.txtOpenType.TabIndex = 1;
            this.txtOpenType.Text = "0.0";
            this.txtOpenType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtOpenType.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // lbOpenType
            // 
            this.lbOpenType.ForeColor = System.Drawing.Color.White;
            this.lbOpenType.Location = new System.Drawing.Point(0, 0);
            this.lbOpenType.Name = "lbOpenType";
            this.lbOpenType.Size = new System.Drawing.Size(83, 30);
            this.lbOpenType.TabIndex = 0;
            this.lbOpenType.Text = "付款方式：";
            this.lbOpenType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbOpenType.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(217)))), ((int)(((byte)(254)))));
            this.panel4.Controls.Add(this.lbCapion1);
            this.panel4.Controls.Add(this.pictureBox2);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 38);
            this.panel4.Name = "panel4";
            this.panel4.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.panel4.Size = new System.Drawing.Size(189, 20);
            this.panel4.TabIndex = 6;
            // 
            // lbCapion1
            // 
            this.lbCapion1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbCapion1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbCapion1.ForeColor = System.Drawing.Color.Teal;
            this.lbCapion1.Location = new System.Drawing.Point(25, 0);
            this.lbCapion1.Name = "lbCapion1";
            this.lbCapion1.Size = new System.Drawing.Size(164, 20);
            this.lbCapion1.TabIndex = 7;
            this.lbCapion1.Text = "一楼大厅";
            this.lbCapion1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lbCapion1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(5, 0);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox2.TabIndex = 0;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lbCapion1_MouseClick);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.ad;
            this.panel2.Controls.Add(this.webBrowser1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.ForeColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(0, 494);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(189, 150);
            this.panel2.TabIndex = 3;
            // 
            // webBrowser1
            // 
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.Location = new System.Drawing.Point(7, 0);
            this.webBrowser1.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(180, 150);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.ScrollBarsEnabled = false;
            this.webBrowser1.Size = new System.Drawing.Size(180, 150);
            this.webBrowser1.TabIndex = 0;
            this.webBrowser1.Url = new System.Uri("http://www.vendor.example/canyinxitong/ad.htm", System.UriKind.Absolute);
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);
            // 
            // btnTime
            // 
            this.btnTime.BackColor = System.Drawing.Color.LightSeaGreen;
            this.btnTime.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnTime.FlatAppearance.BorderSize = 0;
            this.btnTime.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSeaGreen;
            this.btnTime.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DarkCyan;
            this.btnTime.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnTime.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnTime.ForeColor = System.Drawing.Color.White;
            this.btnTime.Location = new System.Drawing.Point(0, 0);
            this.btnTime.Name = "btnTime";
            this.btnTime.Size = new System.Drawing.Size(189, 38);
            this.btnTime.TabIndex = 10;
            this.btnTime.Text = "<< 2011-01-11 12:33:23 <<";
            this.btnTime.UseVisualStyleBackColor = false;
            this.btnTime.Click += new System.EventHandler(this.button1_Click);
            // 
            // scSub
            // 
            this.scSub.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scSub.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.scSub.Location = new System.Drawing.Point(15, 0);
            this.scSub.Name = "scSub";
            this.scSub.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // scSub.Panel1
            // 
            this.scSub.Panel1.Controls.Add(this.linkLabel1);
            this.scSub.Panel1.Controls.Add(this.pnlTable);
            this.scSub.Panel1.Controls.Add(this.lpTable);
            this.scSub.Panel1.Controls.Add(this.pnlShow);
            this.scSub.Panel1.Controls.Add(this.lvTable);
            this.scSub.Panel1.Controls.Add(this.tsArea);
            // 
            // scSub.Panel2
            // 
            this.scSub.Panel2.BackColor = System.Drawing.Color.LightSeaGreen;
            this.scSub.Panel2.Controls.Add(this.dgvList);
            this.scSub.Panel2.Controls.Add(this.pnlHide);
            this.scSub.Size = new System.Drawing.Size(816, 644);
            this.scSub.SplitterDistance = 486;
            this.scSub.TabIndex = 1;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Font = new System.Drawing.Font("SimSun", 12F);
            this.linkLabel1.Location = new System.Drawing.Point(708, 13);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(104, 16);
            this.linkLabel1.TabIndex = 7;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "申请网络服务";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // pnlTable
            // 
            this.pnlTable.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pnlTable.Controls.Add(this.lbTable);
            this.pnlTable.Controls.Add(this.txtTable);
            this.pnlTable.Location = new System.Drawing.Point(219, 197);
            this.pnlTable.Name = "pnlTable";
            this.pnlTable.Size = new System.Drawing.Size(181, 42);
            this.pnlTable.TabIndex = 4;
            this.pnlTable.Visible = false;
            // 
            // lbTable
            // 
            this.lbTable.AutoSize = true;
            this.lbTable.Location = new System.Drawing.Point(17, 18);
            this.lbTable.Name = "lbTable";
            this.lbTable.Size = new System.Drawing.Size(41, 12);
            this.lbTable.TabIndex = 1;
            this.lbTable.Text = "餐台号";
            // 
            // txtTable
            // 
            this.txtTable.Location = new System.Drawing.Point(64, 12);
            this.txtTable.Name = "txtTable";
            this.txtTable.Size = new System.Drawing.Size(100, 21);
            this.txtTable.TabIndex = 0;
            this.txtTable.Leave += new System.EventHandler(this.txtTable_Leave);
            this.txtTable.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtTable_KeyPress);
            // 
            // lpTable
            // 
            this.lpTable.BackColor = System.Drawing.Color.White;
            this.lpTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lpTable.Location = new System.Drawing.Point(0, 58);
            this.lpTable.Name = "lpTable";
            this.lpTable.Size = new System.Drawing.Size(816, 387);
            this.lpTable.TabIndex = 6;
            this.lpTable.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lpTable_MouseClick);
            // 
            // pnlShow
            // 
            this.pnlShow.BackColor = System.Drawing.Color.LightSeaGreen;
            this.pnlShow.Controls.Add(this.lbType2);
            this.pnlShow.Controls.Add(this.cmbType2);
            this.pnlShow.Controls.Add(this.lbState2);
            this.pnlShow.Controls.Add(this.lbMsg);
            this.pnlShow.Controls.Add(this.cmbState2);
            this.pnlShow.Controls.Add(this.txtKey2);
            this.pnlShow.Controls.Add(this.lbKey2);
            this.pnlShow.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlShow.Location = new System.Drawing.Point(0, 445);
            this.pnlShow.Name = "pnlShow";
            this.pnlShow.Size = new System.Drawing.Size(816, 41);
            this.pnlShow.TabIndex = 3;
            this.pnlShow.Visible = false;
            this.pnlShow.MouseLeave += new System.EventHandler(this.pnlHide_MouseLeave);
            this.pnlShow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHide_MouseMove);
            this.pnlShow.Click += new System.EventHandler(this.pnlShow_Click);
            // 
            // lbType2
            // 
            this.lbType2.AutoSize = true;
            this.lbType2.ForeColor = System.Drawing.Color.White;
            this.lbType2.Location = new System.Drawing.Point(422, 5);
            this.lbType2.Name = "lbType2";
            this.lbType2.Size = new System.Drawing.Size(53, 12);
            this.lbType2.TabIndex = 9;
            this.lbType2.Text = "查看方式";
            this.lbType2.Visible = false;
            // 
            // cmbType2
            // 
            this.cmbType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType2.FormattingEnabled = true;
            this.cmbType2.Items.AddRange(new object[] {
            "大图标",
            "小图标",
            "列表显示"});
            this.cmbType2.Location = new System.Drawing.Point(481, 0);
            this.cmbType2.Name = "cmbType2";
            this.cmbType2.Size = new System.Drawing.Size(98, 20);
            this.cmbType2.TabIndex = 8;
            this.cmbType2.Visible = false;
            // 
            // lbState2
            // 
            this.lbState2.AutoSize = true;
            this.lbState2.ForeColor = System.Drawing.Color.White;
            this.lbState2.Location = new System.Drawing.Point(206, 5);
            this.lbState2.Name = "lbState2";
            this.lbState2.Size = new System.Drawing.Size(53, 12);
            this.lbState2.TabIndex = 7;
            this.lbState2.Text = "过滤状态";
            this.lbState2.Visible = false;
            // 
            // lbMsg
            // 
            this.lbMsg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMsg.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMsg.ForeColor = System.Drawing.Color.Red;
            this.lbMsg.Location = new System.Drawing.Point(313, 10);
            this.lbMsg.Name = "lbMsg";
            this.lbMsg.Size = new System.Drawing.Size(496, 23);
            this.lbMsg.TabIndex = 5;
            this.lbMsg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbMsg.Click += new System.EventHandler(this.pnlShow_Click);
            // 
            // cmbState2
            // 
            this.cmbState2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbState2.FormattingEnabled = true;
            this.cmbState2.Items.AddRange(new object[] {
            "全部显示",
            "显示可供",
            "显示占用",
            "显示预定",
            "显示停用"});
            this.cmbState2.Location = new System.Drawing.Point(265, 0);
            this.cmbState2.Name = "cmbState2";
            this.cmbState2.Size = new System.Drawing.Size(98, 20);
            this.cmbState2.TabIndex = 6;
            this.cmbState2.Visible = false;
            // 
            // txtKey2
            // 
            this.txtKey2.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtKey2.ForeColor = System.Drawing.Color.Red;
            this.txtKey2.Location = new System.Drawing.Point(82, 0);
            this.txtKey2.MaxLength = 4;
            this.txtKey2.Name = "txtKey2";
            this.txtKey2.Size = new System.Drawing.Size(75, 23);
            this.txtKey2.TabIndex = 2;
            this.txtKey2.Visible = false;
            this.txtKey2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtKey2_KeyPress);
            // 
            // lbKey2
            // 
            this.lbKey2.AutoSize = true;
            this.lbKey2.ForeColor = System.Drawing.Color.White;
            this.lbKey2.Location = new System.Drawing.Point(8, 5);
            this.lbKey2.Name = "lbKey2";
            this.lbKey2.Size = new System.Drawing.Size(77, 12);
            this.lbKey2.TabIndex = 2;
            this.lbKey2.Text = "快速通道(F9)";
            this.lbKey2.Visible = false;
            // 
            // lvTable
            // 
            this.lvTable.BackColor = System.Drawing.SystemColors.Window;
            this.lvTable.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.mdiLogo;
            this.lvTable.BackgroundImageTiled = true;
            this.lvTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lvTable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col1,
            this.col2,
            this.col4,
            this.col5});
            this.lvTable.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.lvTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTable.GridLines = true;
            this.lvTable.HideSelection = false;
            this.lvTable.Location = new System.Drawing.Point(0, 58);
            this.lvTable.MultiSelect = false;
            this.lvTable.Name = "lvTable";
            this.lvTable.Size = new System.Drawing.Size(816, 428);
            this.lvTable.TabIndex = 2;
            this.lvTable.TileSize = new System.Drawing.Size(250, 60);
            this.lvTable.UseCompatibleStateImageBehavior = false;
            this.lvTable.View = System.Windows.Forms.View.Details;
            // 
            // col1
            // 
            this.col1.Text = "餐台号";
            this.col1.Width = 116;
            // 
            // col2
            // 
            this.col2.Text = "状态";
            this.col2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.col2.Width = 108;
            // 
            // col4
            // 
            this.col4.Text = "消费金额";
            this.col4.Width = 200;
            // 
            // col5
            // 
            this.col5.Text = "进店时间";
            this.col5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.col5.Width = 200;
            // 
            // tsArea
            // 
            this.tsArea.AutoSize = false;
            this.tsArea.BackColor = System.Drawing.Color.Transparent;
            this.tsArea.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsArea.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsArea.ImageScalingSize = new System.Drawing.Size(109, 40);
            this.tsArea.Location = new System.Drawing.Point(0, 0);
            this.tsArea.Name = "tsArea";
            this.tsArea.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsArea.Size = new System.Drawing.Size(816, 58);
            this.tsArea.TabIndex = 0;
            this.tsArea.Text = "toolStrip2";
            this.tsArea.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tsArea_MouseClick);
            // 
            // dgvList
            // 
            this.dgvList.AllowUserToAddRows = false;
            this.dgvList.AllowUserToDeleteRows = false;
            this.dgvList.AllowUserToOrderColumns = true;
            this.dgvList.BackgroundColor = System.Drawing.Color.White;
            this.dgvList.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(217)))), ((int)(((byte)(254)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Teal;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dgvList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvList.ColumnHeadersHeight = 25;
            this.dgvList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GoodsName,
            this.SPrice,
            this.Counts,
            this.Amount,
            this.BuyFlag,
            this.BuyTime,
            this.InUser,
            this.Memos});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvList.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvList.EnableHeadersVisualStyles = false;
            this.dgvList.Location = new System.Drawing.Point(0, 41);
            this.dgvList.Name = "dgvList";
            this.dgvList.RowHeadersVisible = false;
            this.dgvList.RowTemplate.Height = 23;
            this.dgvList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvList.Size = new System.Drawing.Size(816, 113);
            this.dgvList.TabIndex = 1;
            // 
            // GoodsName
            // 
            this.GoodsName.DataPropertyName = "GoodsName";
            this.GoodsName.HeaderText = "消费项目";
            this.GoodsName.Name = "GoodsName";
            this.GoodsName.Width = 130;
            // 
            // SPrice
            // 
            this.SPrice.DataPropertyName = "SPrice";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.SPrice.DefaultCellStyle = dataGridViewCellStyle3;
            this.SPrice.HeaderText = "单价";
            this.SPrice.Name = "SPrice";
            // 
            // Counts
            // 
            this.Counts.DataPropertyName = "Counts";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Counts.DefaultCellStyle = dataGridViewCellStyle4;
            this.Counts.HeaderText = "数量";
            this.Counts.Name = "Counts";
            // 
            // Amount
            // 
            this.Amount.DataPropertyName = "Amount";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            this.Amount.DefaultCellStyle = dataGridViewCellStyle5;
            this.Amount.HeaderText = "金额";
            this.Amount.Name = "Amount";
            // 
            // BuyFlag
            // 
            this.BuyFlag.DataPropertyName = "BuyFlag";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.BuyFlag.DefaultCellStyle = dataGridViewCellStyle6;
            this.BuyFlag.HeaderText = "消费方式";
            this.BuyFlag.Name = "BuyFlag";
            // 
            // BuyTime
            // 
            this.BuyTime.DataPropertyName = "BuyTime";
            this.BuyTime.HeaderText = "消费时间";
            this.BuyTime.Name = "BuyTime";
            this.BuyTime.Width = 150;
            // 
            // InUser
            // 
            this.InUser.DataPropertyName = "InUser";
            this.InUser.HeaderText = "登记人";
            this.InUser.Name = "InUser";
            // 
            // Memos
            // 
            this.Memos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Memos.DataPropertyName = "Memos";
            this.Memos.HeaderText = "备注";
            this.Memos.Name = "Memos";
            // 
            // pnlHide
            // 
            this.pnlHide.BackColor = System.Drawing.Color.LightSeaGreen;
            this.pnlHide.Controls.Add(this.lbMsg1);
            this.pnlHide.Controls.Add(this.lbType1);
            this.pnlHide.Controls.Add(this.cmbType1);
            this.pnlHide.Controls.Add(this.lbState1);
            this.pnlHide.Controls.Add(this.cmbState1);
            this.pnlHide.Controls.Add(this.txtKey1);
            this.pnlHide.Controls.Add(this.lbKey1);
            this.pnlHide.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHide.Location = new System.Drawing.Point(0, 0);
            this.pnlHide.Name = "pnlHide";
            this.pnlHide.Size = new System.Drawing.Size(816, 41);
            this.pnlHide.TabIndex = 0;
            this.pnlHide.MouseLeave += new System.EventHandler(this.pnlHide_MouseLeave);
            this.pnlHide.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlHide_MouseMove);
            this.pnlHide.Click += new System.EventHandler(this.pnlHide_Click);
            // 
            // lbMsg1
            // 
            this.lbMsg1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMsg1.Font = new System.Drawing.Font("SimSun", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMsg1.ForeColor = System.Drawing.Color.Red;
            this.lbMsg1.Location = new System.Drawing.Point(316, 8);
            this.lbMsg1.Name = "lbMsg1";
            this.lbMsg1.Size = new System.Drawing.Size(496, 23);
            this.lbMsg1.TabIndex = 6;
            this.lbMsg1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lbMsg1.Click += new System.EventHandler(this.pnlHide_Click);
            // 
            // lbType1
            // 
            this.lbType1.AutoSize = true;
            this.lbType1.ForeColor = System.Drawing.Color.White;
            this.lbType1.Location = new System.Drawing.Point(422, 5);
            this.lbType1.Name = "lbType1";
            this.lbType1.Size = new System.Drawing.Size(53, 12);
            this.lbType1.TabIndex = 5;
            this.lbType1.Text = "查看方式";
            this.lbType1.Visible = false;
            // 
            // cmbType1
            // 
            this.cmbType1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType1.FormattingEnabled = true;
            this.cmbType1.Items.AddRange(new object[] {
            "大图标",
            "小图标",
            "列表显示"});
            this.cmbType1.Location = new System.Drawing.Point(481, 0);
            this.cmbType1.Name = "cmbType1";
            this.cmbType1.Size = new System.Drawing.Size(98, 20);
            this.cmbType1.TabIndex = 4;
            this.cmbType1.Visible = false;
            // 
            // lbState1
            // 
            this.lbState1.AutoSize = true;
            this.lbState1.ForeColor = System.Drawing.Color.White;
            this.lbState1.Location = new System.Drawing.Point(206, 5);
            this.lbState1.Name = "lbState1";
            this.lbState1.Size = new System.Drawing.Size(53, 12);
            this.lbState1.TabIndex = 3;
            this.lbState1.Text = "过滤状态";
            this.lbState1.Visible = false;
            // 
            // cmbState1
            // 
            this.cmbState1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbState1.FormattingEnabled = true;
            this.cmbState1.Items.AddRange(new object[] {
            "全部显示",
            "显示可供",
            "显示占用",
            "显示预定",
            "显示停用"});
            this.cmbState1.Location = new System.Drawing.Point(265, 0);
            this.cmbState1.Name = "cmbState1";
            this.cmbState1.Size = new System.Drawing.Size(98, 20);
            this.cmbState1.TabIndex = 2;
            this.cmbState1.Visible = false;
            // 
            // txtKey1
            // 
            this.txtKey1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtKey1.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtKey1.ForeColor = System.Drawing.Color.Red;
            this.txtKey1.Location = new System.Drawing.Point(83, 2);
            this.txtKey1.MaxLength = 4;
            this.txtKey1.Name = "txtKey1";
            this.txtKey1.Size = new System.Drawing.Size(75, 16);
            this.txtKey1.TabIndex = 0;
            this.txtKey1.Visible = false;
            this.txtKey1.TextChanged += new System.EventHandler(this.txtKey1_TextChanged);
            this.txtKey1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtKey2_KeyPress);
            // 
            // lbKey1
            // 
            this.lbKey1.AutoSize = true;
            this.lbKey1.ForeColor = System.Drawing.Color.White;
            this.lbKey1.Location = new System.Drawing.Point(8, 5);
            this.lbKey1.Name = "lbKey1";
            this.lbKey1.Size = new System.Drawing.Size(77, 12);
            this.lbKey1.TabIndex = 0;
            this.lbKey1.Text = "快速通道(F9)";
            this.lbKey1.Visible = false;
            // 
            // btnShow
            // 
            this.btnShow.BackColor = System.Drawing.Color.LightSeaGreen;
            this.btnShow.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnShow.FlatAppearance.BorderSize = 0;
            this.btnShow.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightSeaGreen;
            this.btnShow.FlatAppearance.MouseOverBackColor = System.Drawing.Color.DarkCyan;
            this.btnShow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnShow.ForeColor = System.Drawing.Color.White;
            this.btnShow.Location = new System.Drawing.Point(0, 0);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(15, 644);
            this.btnShow.TabIndex = 0;
            this.btnShow.UseVisualStyleBackColor = false;
            this.btnShow.Visible = false;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Table0.png");
            this.imageList1.Images.SetKeyName(1, "Table1.png");
            this.imageList1.Images.SetKeyName(2, "Table2.png");
            this.imageList1.Images.SetKeyName(3, "Table3.png");
            this.imageList1.Images.SetKeyName(4, "Table4.png");
            // 
            // imageList2
            // 
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList2.Images.SetKeyName(0, "Table10.png");
            this.imageList2.Images.SetKeyName(1, "Table11.png");
            this.imageList2.Images.SetKeyName(2, "Table12.png");
            this.imageList2.Images.SetKeyName(3, "Table13.png");
            this.imageList2.Images.SetKeyName(4, "Table14.png");
            // 
            // label31
            // 
            this.label31.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.label31.AutoSize = true;
            this.label31.ForeColor = System.Drawing.Color.Teal;
            this.label31.Location = new System.Drawing.Point(4, 1);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(53, 23);
            this.label31.TabIndex = 3;
            this.label31.Text = "操作员：";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // imageList3
            // 
            this.imageList3.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList3.ImageStream")));
            this.imageList3.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList3.Images.SetKeyName(0, "Table20.png");
            this.imageList3.Images.SetKeyName(1, "Table21.png");
            this.imageList3.Images.SetKeyName(2, "Table22.png");
            this.imageList3.Images.SetKeyName(3, "Table23.png");
            this.imageList3.Images.SetKeyName(4, "Table24.png");
            // 
            // timerLogin1
            // 
            this.timerLogin1.Interval = 1000;
            this.timerLogin1.Tick += new System.EventHandler(this.timerLogin1_Tick);
            // 
            // pnlNum
            // 
            this.pnlNum.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.pnlNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlNum.Controls.Add(this.btn3);
            this.pnlNum.Controls.Add(this.button1);
            this.pnlNum.Controls.Add(this.btnCancel);
            this.pnlNum.Controls.Add(this.btn0);
            this.pnlNum.Controls.Add(this.btnClear);
            this.pnlNum.Controls.Add(this.btnBak);
            this.pnlNum.Controls.Add(this.btn9);
            this.pnlNum.Controls.Add(this.btn6);
            this.pnlNum.Controls.Add(this.btn8);
            this.pnlNum.Controls.Add(this.btn5);
            this.pnlNum.Controls.Add(this.btn2);
            this.pnlNum.Controls.Add(this.btn7);
            this.pnlNum.Controls.Add(this.btn4);
            this.pnlNum.Controls.Add(this.btn1);
            this.pnlNum.Controls.Add(this.txtNumP);
            this.pnlNum.Controls.Add(this.lbNumP);
            this.pnlNum.Location = new System.Drawing.Point(0, 91);
            this.pnlNum.Name = "pnlNum";
            this.pnlNum.Size = new System.Drawing.Size(476, 325);
            this.pnlNum.TabIndex = 195;
            this.pnlNum.Visible = false;
            // 
            // btn3
            // 
            this.btn3.Location = new System.Drawing.Point(194, 76);
            this.btn3.Name = "btn3";
            this.btn3.Size = new System.Drawing.Size(80, 75);
            this.btn3.TabIndex = 62;
            this.btn3.Text = "3";
            this.btn3.UseVisualStyleBackColor = true;
            this.btn3.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(366, 157);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(89, 156);
            this.button1.TabIndex = 69;
            this.button1.Text = "确  定";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(366, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 75);
            this.btnCancel.TabIndex = 68;
            this.btnCancel.Text = "取 消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn0
            // 
            this.btn0.Location = new System.Drawing.Point(280, 238);
            this.btn0.Name = "btn0";
            this.btn0.Size = new System.Drawing.Size(80, 75);
            this.btn0.TabIndex = 67;
            this.btn0.Text = "0";
            this.btn0.UseVisualStyleBackColor = true;
            this.btn0.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(280, 157);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(80, 75);
            this.btnClear.TabIndex = 66;
            this.btnClear.Text = "清 除";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btnBak
            // 
            this.btnBak.Font = new System.Drawing.Font("SimSun", 12F);
            this.btnBak.Location = new System.Drawing.Point(280, 76);
            this.btnBak.Name = "btnBak";
            this.btnBak.Size = new System.Drawing.Size(80, 75);
            this.btnBak.TabIndex = 65;
            this.btnBak.Text = "<-";
            this.btnBak.UseVisualStyleBackColor = true;
            this.btnBak.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn9
            // 
            this.btn9.Location = new System.Drawing.Point(194, 238);
            this.btn9.Name = "btn9";
            this.btn9.Size = new System.Drawing.Size(80, 75);
            this.btn9.TabIndex = 64;
            this.btn9.Text = "9";
            this.btn9.UseVisualStyleBackColor = true;
            this.btn9.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn6
            // 
            this.btn6.Location = new System.Drawing.Point(194, 157);
            this.btn6.Name = "btn6";
            this.btn6.Size = new System.Drawing.Size(80, 75);
            this.btn6.TabIndex = 63;
            this.btn6.Text = "6";
            this.btn6.UseVisualStyleBackColor = true;
            this.btn6.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn8
            // 
            this.btn8.Location = new System.Drawing.Point(108, 238);
            this.btn8.Name = "btn8";
            this.btn8.Size = new System.Drawing.Size(80, 75);
            this.btn8.TabIndex = 61;
            this.btn8.Text = "8";
            this.btn8.UseVisualStyleBackColor = true;
            this.btn8.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn5
            // 
            this.btn5.Location = new System.Drawing.Point(108, 157);
            this.btn5.Name = "btn5";
            this.btn5.Size = new System.Drawing.Size(80, 75);
            this.btn5.TabIndex = 60;
            this.btn5.Text = "5";
            this.btn5.UseVisualStyleBackColor = true;
            this.btn5.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn2
            // 
            this.btn2.Location = new System.Drawing.Point(108, 76);
            this.btn2.Name = "btn2";
            this.btn2.Size = new System.Drawing.Size(80, 75);
            this.btn2.TabIndex = 59;
            this.btn2.Text = "2";
            this.btn2.UseVisualStyleBackColor = true;
            this.btn2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn7
            // 
            this.btn7.Location = new System.Drawing.Point(22, 238);
            this.btn7.Name = "btn7";
            this.btn7.Size = new System.Drawing.Size(80, 75);
            this.btn7.TabIndex = 58;
            this.btn7.Text = "7";
            this.btn7.UseVisualStyleBackColor = true;
            this.btn7.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn4
            // 
            this.btn4.Location = new System.Drawing.Point(22, 157);
            this.btn4.Name = "btn4";
            this.btn4.Size = new System.Drawing.Size(80, 75);
            this.btn4.TabIndex = 57;
            this.btn4.Text = "4";
            this.btn4.UseVisualStyleBackColor = true;
            this.btn4.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // btn1
            // 
            this.btn1.Location = new System.Drawing.Point(22, 76);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(80, 75);
            this.btn1.TabIndex = 56;
            this.btn1.Text = "1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tableNum_Click);
            // 
            // txtNumP
            // 
            this.txtNumP.Font = new System.Drawing.Font("SimSun", 16F);
            this.txtNumP.Location = new System.Drawing.Point(108, 20);
            this.txtNumP.MaxLength = 4;
            this.txtNumP.Name = "txtNumP";
            this.txtNumP.Size = new System.Drawing.Size(114, 32);
            this.txtNumP.TabIndex = 25;
            // 
            // lbNumP
            // 
            this.lbNumP.Font = new System.Drawing.Font("SimSun", 16F);
            this.lbNumP.ForeColor = System.Drawing.Color.DarkGreen;
            this.lbNumP.Location = new System.Drawing.Point(22, 23);
            this.lbNumP.Name = "lbNumP";
            this.lbNumP.Size = new System.Drawing.Size(80, 23);
            this.lbNumP.TabIndex = 1;
            this.lbNumP.Text = "餐台号";
            this.lbNumP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // timReLogin
            // 
            this.timReLogin.Interval = 60000;
            this.timReLogin.Tick += new System.EventHandler(this.timReLogin_Tick);
            // 
            // pnlConMenu
            // 
            this.pnlConMenu.BackColor = System.Drawing.Color.White;
            this.pnlConMenu.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlConMenu.Controls.Add(this.lb8);
            this.pnlConMenu.Controls.Add(this.ln7);
            this.pnlConMenu.Controls.Add(this.lb7);
            this.pnlConMenu.Controls.Add(this.ln6);
            this.pnlConMenu.Controls.Add(this.lb6);
            this.pnlConMenu.Controls.Add(this.ln5);
            this.pnlConMenu.Controls.Add(this.lb5);
            this.pnlConMenu.Controls.Add(this.ln4);
            this.pnlConMenu.Controls.Add(this.lb4);
            this.pnlConMenu.Controls.Add(this.ln3);
            this.pnlConMenu.Controls.Add(this.lb3);
            this.pnlConMenu.Controls.Add(this.ln2);
            this.pnlConMenu.Controls.Add(this.lb2);
            this.pnlConMenu.Controls.Add(this.ln1);
            this.pnlConMenu.Controls.Add(this.lb1);
            this.pnlConMenu.Location = new System.Drawing.Point(8, 8);
            this.pnlConMenu.Name = "pnlConMenu";
            this.pnlConMenu.Size = new System.Drawing.Size(172, 602);
            this.pnlConMenu.TabIndex = 196;
            // 
            // lb8
            // 
            this.lb8.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb8.Location = new System.Drawing.Point(0, 497);
            this.lb8.Name = "lb8";
            this.lb8.Size = new System.Drawing.Size(170, 70);
            this.lb8.TabIndex = 14;
            this.lb8.Text = "取消选取";
            this.lb8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb8.Click += new System.EventHandler(this.lbColse_Click);
            // 
            // ln7
            // 
            this.ln7.BackColor = System.Drawing.Color.Silver;
            this.ln7.Dock = System.Windows.Forms.DockStyle.Top;
            this.ln7.Font = new System.Drawing.Font("SimSun", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ln7.Location = new System.Drawing.Point(0, 496);
            this.ln7.Name = "ln7";
            this.ln7.Size = new System.Drawing.Size(170, 1);
            this.ln7.TabIndex = 13;
            // 
            // lb7
            // 
            this.lb7.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb7.Location = new System.Drawing.Point(0, 426);
            this.lb7.Name = "lb7";
            this.lb7.Size = new System.Drawing.Size(170, 70);
            this.lb7.TabIndex = 12;
            this.lb7.Text = "餐台清台";
            this.lb7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb7.Click += new System.EventHandler(this.lb_Click);
            // 
            // ln6
            // 
            this.ln6.BackColor = System.Drawing.Color.Silver;
            this.ln6.Dock = System.Windows.Forms.DockStyle.Top;
            this.ln6.Font = new System.Drawing.Font("SimSun", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ln6.Location = new System.Drawing.Point(0, 425);
            this.ln6.Name = "ln6";
            this.ln6.Size = new System.Drawing.Size(170, 1);
            this.ln6.TabIndex = 11;
            // 
            // lb6
            // 
            this.lb6.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb6.Location = new System.Drawing.Point(0, 355);
            this.lb6.Name = "lb6";
            this.lb6.Size = new System.Drawing.Size(170, 70);
            this.lb6.TabIndex = 10;
            this.lb6.Text = "状态设置";
            this.lb6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb6.Click += new System.EventHandler(this.lb_Click);
            // 
            // ln5
            // 
            this.ln5.BackColor = System.Drawing.Color.Silver;
            this.ln5.Dock = System.Windows.Forms.DockStyle.Top;
            this.ln5.Font = new System.Drawing.Font("SimSun", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ln5.Location = new System.Drawing.Point(0, 354);
            this.ln5.Name = "ln5";
            this.ln5.Size = new System.Drawing.Size(170, 1);
            this.ln5.TabIndex = 9;
            // 
            // lb5
            // 
            this.lb5.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb5.Location = new System.Drawing.Point(0, 284);
            this.lb5.Name = "lb5";
            this.lb5.Size = new System.Drawing.Size(170, 70);
            this.lb5.TabIndex = 8;
            this.lb5.Text = "合并账单";
            this.lb5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb5.Click += new System.EventHandler(this.lb_Click);
            // 
            // ln4
            // 
            this.ln4.BackColor = System.Drawing.Color.Silver;
            this.ln4.Dock = System.Windows.Forms.DockStyle.Top;
            this.ln4.Font = new System.Drawing.Font("SimSun", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ln4.Location = new System.Drawing.Point(0, 283);
            this.ln4.Name = "ln4";
            this.ln4.Size = new System.Drawing.Size(170, 1);
            this.ln4.TabIndex = 7;
            // 
            // lb4
            // 
            this.lb4.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb4.Location = new System.Drawing.Point(0, 213);
            this.lb4.Name = "lb4";
            this.lb4.Size = new System.Drawing.Size(170, 70);
            this.lb4.TabIndex = 6;
            this.lb4.Text = "餐台更换";
            this.lb4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb4.Click += new System.EventHandler(this.lb_Click);
            // 
            // ln3
            // 
            this.ln3.BackColor = System.Drawing.Color.Silver;
            this.ln3.Dock = System.Windows.Forms.DockStyle.Top;
            this.ln3.Font = new System.Drawing.Font("SimSun", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ln3.Location = new System.Drawing.Point(0, 212);
            this.ln3.Name = "ln3";
            this.ln3.Size = new System.Drawing.Size(170, 1);
            this.ln3.TabIndex = 5;
            // 
            // lb3
            // 
            this.lb3.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb3.Location = new System.Drawing.Point(0, 142);
            this.lb3.Name = "lb3";
            this.lb3.Size = new System.Drawing.Size(170, 70);
            this.lb3.TabIndex = 4;
            this.lb3.Text = "增加消费";
            this.lb3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb3.Click += new System.EventHandler(this.lb_Click);
            // 
            // ln2
            // 
            this.ln2.BackColor = System.Drawing.Color.Silver;
            this.ln2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ln2.Font = new System.Drawing.Font("SimSun", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ln2.Location = new System.Drawing.Point(0, 141);
            this.ln2.Name = "ln2";
            this.ln2.Size = new System.Drawing.Size(170, 1);
            this.ln2.TabIndex = 3;
            // 
            // lb2
            // 
            this.lb2.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb2.Location = new System.Drawing.Point(0, 71);
            this.lb2.Name = "lb2";
            this.lb2.Size = new System.Drawing.Size(170, 70);
            this.lb2.TabIndex = 2;
            this.lb2.Text = "顾客开单";
            this.lb2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb2.Click += new System.EventHandler(this.lb_Click);
            // 
            // ln1
            // 
            this.ln1.BackColor = System.Drawing.Color.Silver;
            this.ln1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ln1.Font = new System.Drawing.Font("SimSun", 1F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ln1.Location = new System.Drawing.Point(0, 70);
            this.ln1.Name = "ln1";
            this.ln1.Size = new System.Drawing.Size(170, 1);
            this.ln1.TabIndex = 1;
            // 
            // lb1
            // 
            this.lb1.Dock = System.Windows.Forms.DockStyle.Top;
            this.lb1.Location = new System.Drawing.Point(0, 0);
            this.lb1.Name = "lb1";
            this.lb1.Size = new System.Drawing.Size(170, 70);
            this.lb1.TabIndex = 0;
            this.lb1.Text = "顾客结账";
            this.lb1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lb1.Click += new System.EventHandler(this.lb_Click);
            // 
            // MainT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(164)))), ((int)(((byte)(217)))), ((int)(((byte)(254)))));
            this.ClientSize = new System.Drawing.Size(1024, 760);
            this.Controls.Add(this.pnlConMenu);
            this.Controls.Add(this.pnlNum);
            this.Controls.Add(this.scMain);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.MainMenu);
            this.Controls.Add(this.pnlFoot);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainT";
            this.Text = "超市收银系统";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainT_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MainT_MouseClick);
            this.Activated += new System.EventHandler(this.MainT_Activated);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainT_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainT_FormClosing);
            this.pnlFoot.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.pnlUser.ResumeLayout(false);
            this.pnlUser.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.scMain.Panel1.ResumeLayout(false);
            this.scMain.Panel2.ResumeLayout(false);
            this.scMain.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.panel2.ResumeLayout(false);
            this.scSub.Panel1.ResumeLayout(false);
            this.scSub.Panel1.PerformLayout();
            this.scSub.Panel2.ResumeLayout(false);
            this.scSub.ResumeLayout(false);
            this.pnlTable.ResumeLayout(false);
            this.pnlTable.PerformLayout();
            this.pnlShow.ResumeLayout(false);
            this.pnlShow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvList)).EndInit();
            this.pnlHide.ResumeLayout(false);
            this.pnlHide.PerformLayout();
            this.pnlNum.ResumeLayout(false);
            this.pnlNum.PerformLayout();
            this.pnlConMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
