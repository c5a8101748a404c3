using System;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// Keyboard main window (TBSystemConfig.IsUseTouch 0 or NULL): the floor as a list, the
    /// TBProgram menu (shared with MainT) and a 前台营业 menu that opens the keyboard forms for
    /// the selected table. Enter or a double click takes the table where MainT's touch on it does
    /// (SelectTable).
    /// </summary>
    public class Main : Form
    {
        private IContainer components = null;
        private MenuStrip menuMain;
        private ToolStripMenuItem mnuFront;
        private ListView lvTable;

        public Main()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.menuMain = new System.Windows.Forms.MenuStrip();
            this.mnuFront = new System.Windows.Forms.ToolStripMenuItem();
            this.lvTable = new System.Windows.Forms.ListView();
            this.menuMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // mnuFront
            // 
            this.mnuFront.Text = "前台营业(&F)";
            ((ToolStripMenuItem)this.mnuFront.DropDownItems.Add("顾客开单", null, new System.EventHandler(this.CheckIn_Click))).ShortcutKeys = Keys.F2;
            ((ToolStripMenuItem)this.mnuFront.DropDownItems.Add("增加消费", null, new System.EventHandler(this.AddConsum_Click))).ShortcutKeys = Keys.F5;
            ((ToolStripMenuItem)this.mnuFront.DropDownItems.Add("顾客结账", null, new System.EventHandler(this.CheckOut_Click))).ShortcutKeys = Keys.F8;
            this.mnuFront.DropDownItems.Add("餐台清台", null, new System.EventHandler(this.Clear_Click));
            this.mnuFront.DropDownItems.Add("知会后厨", null, new System.EventHandler(this.Cook_Click));
            this.mnuFront.DropDownItems.Add("快速销售", null, new System.EventHandler(this.Sale_Click));
            this.mnuFront.DropDownItems.Add("宴席预定", null, new System.EventHandler(this.Booking_Click));
            this.mnuFront.DropDownItems.Add("送餐或外卖", null, new System.EventHandler(this.TakeAway_Click));
            this.mnuFront.DropDownItems.Add("合并账单", null, new System.EventHandler(this.Merger_Click));
            this.mnuFront.DropDownItems.Add("菜品沽清管理", null, new System.EventHandler(this.Guqing_Click));
            this.mnuFront.DropDownItems.Add("查询帐单", null, new System.EventHandler(this.Query_Click));
            this.mnuFront.DropDownItems.Add(new ToolStripSeparator());
            this.mnuFront.DropDownItems.Add("退出系统", null, new System.EventHandler(this.Exit_Click));
            // 
            // menuMain
            // 
            this.menuMain.Items.Add(this.mnuFront);
            this.menuMain.Name = "menuMain";
            // 
            // lvTable
            // 
            this.lvTable.Columns.Add("区域", 150);
            this.lvTable.Columns.Add("餐台号", 100);
            this.lvTable.Columns.Add("餐台名称", 150);
            this.lvTable.Columns.Add("状态", 100);
            this.lvTable.Columns.Add("消费金额", 120);
            this.lvTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvTable.Font = new System.Drawing.Font("SimSun", 12F);
            this.lvTable.FullRowSelect = true;
            this.lvTable.GridLines = true;
            this.lvTable.HideSelection = false;
            this.lvTable.MultiSelect = false;
            this.lvTable.Name = "lvTable";
            this.lvTable.View = System.Windows.Forms.View.Details;
            this.lvTable.ItemActivate += new System.EventHandler(this.lvTable_ItemActivate);
            // 
            // Main
            // 
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.lvTable);
            this.Controls.Add(this.menuMain);
            this.MainMenuStrip = this.menuMain;
            this.Name = "Main";
            this.Text = "超市收银系统";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.Main_Load);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void Main_Load(object sender, EventArgs e)
        {
            try
            {
                // The same key check as the touch window; without the key and with no trial runs
                // left there is no login, as LoginT refuses one.
                MainT.CheckLicence();
                if (ParamInfo.LOGIN_GUBUM == 0)
                {
                    MessageBox.Show(ParamInfo.LOGIN_MSG);
                    Environment.Exit(0);
                }
                // Login ends the program itself when closed without a login.
                if (new Login().ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                GlovalFunction gf = new GlovalFunction();
                gf.SetSystemConfig();
                // A trial start (LOGIN_GUBUM 1) uses up one of the remaining runs.
                gf.setSystemImag();
                Text += " - " + ParamInfo.USER_NAME;
                MainT.FillMenu(menuMain);
                LoadFloor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        // Mono does not run the ShortcutKeys of a MenuStrip item, so the window hands the keys its
        // menu shows (F2, F5, F8) to those items itself.
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            foreach (ToolStripItem item in mnuFront.DropDownItems)
            {
                if (item is ToolStripMenuItem && ((ToolStripMenuItem)item).ShortcutKeys == keyData)
                {
                    item.PerformClick();
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Lists the tables of every area: the keyboard Login works at place "00", the shop's main
        /// place, which no area lists, and serves the whole floor. Item Name is the TableID, Tag
        /// the TableState. The table that was selected stays selected.
        /// </summary>
        public void LoadFloor()
        {
            string selected = lvTable.SelectedItems.Count > 0 ? lvTable.SelectedItems[0].Name : null;
            lvTable.Items.Clear();
            DataTable da = SqlHelper.ExecuteTables(CommandType.Text, "SELECT AreaID,AreaName" + ParamInfo.LANGUAGE_FLAG + " AreaName,PlaceID FROM TBTableArea ORDER BY OrderID");
            for (int i = 0; i < da.Rows.Count; i++)
            {
                DataTable tb = MainT.GetTableList(da.Rows[i]["AreaID"].ToString());
                for (int j = 0; j < tb.Rows.Count; j++)
                {
                    ListViewItem item = new ListViewItem(new string[] { da.Rows[i]["AreaName"].ToString(), tb.Rows[j]["TableID"].ToString(),
                        tb.Rows[j]["TableName"].ToString(), tb.Rows[j]["StateName"].ToString(), tb.Rows[j]["Amount"].ToString() });
                    item.Name = tb.Rows[j]["TableID"].ToString();
                    item.Tag = tb.Rows[j]["TableState"].ToString();
                    lvTable.Items.Add(item);
                }
            }
            if (selected != null && lvTable.Items.ContainsKey(selected))
            {
                lvTable.Items[selected].Selected = lvTable.Items[selected].Focused = true;
            }
        }

        /// <summary>
        /// Shows a front-desk form (none when create gives null) and then redraws the floor.
        /// </summary>
        private void ShowForm(Func<Form> create)
        {
            try
            {
                Form form = create();
                if (form != null)
                {
                    form.ShowDialog();
                }
                LoadFloor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// As ShowForm, for the selected table; does nothing when no table is selected.
        /// </summary>
        private void ShowTableForm(Func<ListViewItem, Form> create)
        {
            if (lvTable.SelectedItems.Count > 0)
            {
                ListViewItem table = lvTable.SelectedItems[0];
                ShowForm(() => create(table));
            }
        }

        private static string OpenType(string tableID)
        {
            return Convert.ToString(SqlHelper.ExecuteScalar(CommandType.Text, "SELECT OpenType FROM TBTableType WHERE TypeID=(SELECT TableType FROM TBTableList WHERE TableID=@TableID)",
                new SQLiteParameter("@TableID", tableID)));
        }

        /// <summary>
        /// As MainT.SelectTable: a stopped table goes to SetState; a table whose type takes several
        /// bills (OpenType not 0) to AddConsumB (ISDIRECTLY "0") or AddConsumA, where each bill is
        /// ordered and settled; any other is opened if free (CheckInS, or CheckInB for a booked one,
        /// which falls back to CheckInS on No), then takes dishes into its open bill (AddConsumST),
        /// whose 结账 (No) goes on to CheckOutS. Returns the last form to show, or null.
        /// </summary>
        private Form SelectTable(ListViewItem t)
        {
            string state = t.Tag.ToString();
            if (state == "4")
            {
                return new SetState(t.Name);
            }
            if (OpenType(t.Name) != "0")
            {
                return ParamInfo.ISDIRECTLY == "0" ? (Form)new AddConsumB(t.Name) : new AddConsumA(t.Name);
            }
            DialogResult res = state == "3" ? new CheckInB(t.Name).ShowDialog() : DialogResult.OK;
            string flag = "1";
            if (state == "1" || res == DialogResult.No)
            {
                res = new CheckInS(t.Name, "1").ShowDialog();
                flag = "0";
            }
            return res == DialogResult.OK && new AddConsumST(t.Name, flag).ShowDialog() == DialogResult.No ? new CheckOutS(t.Name) : null;
        }

        private void lvTable_ItemActivate(object sender, EventArgs e)
        {
            AddConsum_Click(sender, e);
        }

        // Only a free table is opened, and a booked one is seated through CheckInB, which falls
        // back to opening it when no table was ticked there (No). A table whose type takes several
        // bills is not opened: it goes where SelectTable sends it.
        private void CheckIn_Click(object sender, EventArgs e)
        {
            ShowTableForm(t =>
            {
                if (OpenType(t.Name) != "0")
                {
                    return SelectTable(t);
                }
                if (t.Tag.ToString() == "3" && new CheckInB(t.Name).ShowDialog() != DialogResult.No)
                {
                    return null;
                }
                return t.Tag.ToString() == "1" || t.Tag.ToString() == "3" ? new CheckInS(t.Name, "1") : null;
            });
        }

        private void AddConsum_Click(object sender, EventArgs e)
        {
            ShowTableForm(SelectTable);
        }

        // The bills of a table whose type takes several bills are settled in its ordering form;
        // CheckOutS settles the one open bill of any other table.
        private void CheckOut_Click(object sender, EventArgs e)
        {
            ShowTableForm(t => OpenType(t.Name) != "0" ? SelectTable(t) : new CheckOutS(t.Name));
        }

        // 餐台清台 as in MainT's table menu: frees a table whose bills are all paid.
        private void Clear_Click(object sender, EventArgs e)
        {
            ShowTableForm(t =>
            {
                MainT.CantaiQingtai(t.Name);
                return null;
            });
        }

        private void Cook_Click(object sender, EventArgs e)
        {
            ShowTableForm(t => new CookNotice(t.Name));
        }

        private void Sale_Click(object sender, EventArgs e)
        {
            ShowForm(() => new AddConsumS());
        }

        // The booking list, as MainT opens it; new and edited bookings go through BookingS.
        private void Booking_Click(object sender, EventArgs e)
        {
            ShowForm(() => new Booking());
        }

        // A counter takeaway without a caller number, as MainT opens it.
        private void TakeAway_Click(object sender, EventArgs e)
        {
            ShowForm(() => new TakeAwayT(""));
        }

        private void Merger_Click(object sender, EventArgs e)
        {
            ShowForm(() => new MergerTable(""));
        }

        private void Guqing_Click(object sender, EventArgs e)
        {
            ShowForm(() => new Guqing());
        }

        private void Query_Click(object sender, EventArgs e)
        {
            ShowForm(() => new ConsumListS());
        }

        private void Exit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
