/*
 * Keeps a table's open bill on screen while a list of new dishes is built and then sent as one
 * order. Load creates dtNew, the pending lines, and GetBillInfo sets inputID_ and fills gvOld.
 * Picking a class fills gvMenu; each touch on it adds to dtNew, which 删除 and 备注 then edit. 确认下单
 * and 结账 both call SendOrder and close only when it succeeds, with OK or No. 退菜 works on gvOld
 * through inputID_, so GetBillInfo must have succeeded first, and it reloads the bill afterwards.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 增加消费 (touch): orders dishes onto the open bill of a check-in-first table. The new lines
    /// go through TouchInfo.AddConsum, the same path the handsets use, so they land in
    /// TBConsumList under the table's InputID where CheckOutST reads them. 退菜 returns a line of
    /// the bill through TouchInfo.InsertDelMenu, the handsets' return. 结账 returns No, which
    /// makes MainT open CheckOutST. 备注 gives the chosen new line a remark from the remark list
    /// (AddMemoS), which the kitchen slip prints.
    /// </summary>
    public class AddConsumST : BaseForm
    {
        /// <summary>
        /// Shared SQL text; each method sets it just before running it.
        /// </summary>
        string sql_ = "";
        /// <summary>
        /// One helper instance serves both the order send and the line return.
        /// </summary>
        TouchInfo touchInfo = new TouchInfo();
        private string id_ = "";
        private string state_ = "";
        /// <summary>
        /// The bill number read by GetBillInfo; it stays empty if the table lookup fails, and both
        /// the old-line query and 退菜 key on it.
        /// </summary>
        private string inputID_ = "";
        /// <summary>
        /// The pending lines not yet sent, built on Load and emptied after a successful send; gvNew
        /// shows its rows.
        /// </summary>
        private DataTable dtNew;

        private Label lbTable;
        private Label lbAmount;
        private ComboBox cmbClass;
        private DataGridView gvMenu;
        private DataGridView gvOld;
        private DataGridView gvNew;
        private Button btnDel;
        private Button btnMemo;
        private Button btnBack;
        private Button btnOK;
        private Button btnCheckOut;
        private Button btnCancel;

        public AddConsumST(string id, string state)
        {
            InitializeComponent();
            id_ = id;
            state_ = state;
        }

        private void InitializeComponent()
        {
            this.lbTable = new Label();
            this.lbAmount = new Label();
            this.cmbClass = new ComboBox();
            this.gvMenu = new DataGridView();
            this.gvOld = new DataGridView();
            this.gvNew = new DataGridView();
            this.btnDel = new Button();
            this.btnMemo = new Button();
            this.btnBack = new Button();
            this.btnOK = new Button();
            this.btnCheckOut = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lbTable.Location = new System.Drawing.Point(12, 9);
            this.lbTable.Size = new System.Drawing.Size(370, 24);
            this.lbAmount.Location = new System.Drawing.Point(400, 9);
            this.lbAmount.Size = new System.Drawing.Size(370, 24);

            this.cmbClass.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbClass.Location = new System.Drawing.Point(12, 40);
            this.cmbClass.Size = new System.Drawing.Size(370, 24);
            this.cmbClass.SelectedIndexChanged += new EventHandler(this.cmbClass_SelectedIndexChanged);

            this.gvMenu.Location = new System.Drawing.Point(12, 72);
            this.gvMenu.Size = new System.Drawing.Size(370, 420);
            this.gvMenu.CellClick += new DataGridViewCellEventHandler(this.gvMenu_CellClick);

            this.gvOld.Location = new System.Drawing.Point(400, 40);
            this.gvOld.Size = new System.Drawing.Size(370, 200);

            this.gvNew.Location = new System.Drawing.Point(400, 250);
            this.gvNew.Size = new System.Drawing.Size(370, 200);

            foreach (DataGridView gv in new DataGridView[] { gvMenu, gvOld, gvNew })
            {
                gv.AllowUserToAddRows = false;
                gv.AllowUserToDeleteRows = false;
                gv.ReadOnly = true;
                gv.RowHeadersVisible = false;
                gv.MultiSelect = false;
                gv.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                gv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                gv.RowTemplate.Height = 32;
                gv.BackgroundColor = System.Drawing.Color.AliceBlue;
            }

            this.btnDel.Location = new System.Drawing.Point(400, 458);
            this.btnDel.Size = new System.Drawing.Size(90, 34);
            this.btnDel.Text = "删除";
            this.btnDel.Click += new EventHandler(this.btnDel_Click);

            this.btnMemo.Location = new System.Drawing.Point(494, 458);
            this.btnMemo.Size = new System.Drawing.Size(90, 34);
            this.btnMemo.Text = "备注";
            this.btnMemo.Click += new EventHandler(this.btnMemo_Click);

            this.btnBack.Location = new System.Drawing.Point(400, 506);
            this.btnBack.Size = new System.Drawing.Size(90, 40);
            this.btnBack.Text = "退菜";
            this.btnBack.Click += new EventHandler(this.btnBack_Click);

            this.btnOK.Location = new System.Drawing.Point(494, 506);
            this.btnOK.Size = new System.Drawing.Size(90, 40);
            this.btnOK.Text = "确认下单";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCheckOut.Location = new System.Drawing.Point(588, 506);
            this.btnCheckOut.Size = new System.Drawing.Size(90, 40);
            this.btnCheckOut.Text = "结账";
            this.btnCheckOut.Click += new EventHandler(this.btnCheckOut_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(682, 506);
            this.btnCancel.Size = new System.Drawing.Size(90, 40);
            this.btnCancel.Text = "取消";

            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 558);
            this.Controls.Add(this.lbTable);
            this.Controls.Add(this.lbAmount);
            this.Controls.Add(this.cmbClass);
            this.Controls.Add(this.gvMenu);
            this.Controls.Add(this.gvOld);
            this.Controls.Add(this.gvNew);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnMemo);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCheckOut);
            this.Controls.Add(this.btnCancel);
            this.Name = "AddConsumST";
            this.Text = "增加消费";
            this.Load += new EventHandler(this.AddConsumST_Load);
            this.ResumeLayout(false);
        }

        private void AddConsumST_Load(object sender, EventArgs e)
        {
            try
            {
                // 数量 is typed decimal so gvMenu_CellClick can cast it and add to it; the other
                // columns hold text. MenuID is kept but hidden because SendOrder builds the
                // message from it.
                dtNew = new DataTable();
                dtNew.Columns.Add("MenuID");
                dtNew.Columns.Add("菜品");
                dtNew.Columns.Add("单价");
                dtNew.Columns.Add("数量", typeof(decimal));
                dtNew.Columns.Add("备注");
                gvNew.DataSource = dtNew;
                gvNew.Columns["MenuID"].Visible = false;

                // Without a bill the class list is never loaded, so gvMenu stays empty and nothing
                // can be ordered or sent.
                if (!GetBillInfo())
                {
                    ShowMessge(1, "餐台信息发生错误，请与技术员联系！");
                    btnOK.Enabled = false;
                    btnCheckOut.Enabled = false;
                    return;
                }

                // Consumables (class 1) are not ordered at the table.
                sql_ = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName FROM TBMenuClass WHERE ClassID<>1 AND UseYn=0 ORDER BY OrderID";
                // DisplayMember and ValueMember are set before DataSource because binding selects
                // the first class and fires SelectedIndexChanged, which reads SelectedValue as the
                // ClassID.
                cmbClass.DisplayMember = "ClassName";
                cmbClass.ValueMember = "ClassID";
                cmbClass.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql_);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The table's bill and amount, and the lines already on it. False when the table is unknown.
        /// </summary>
        private bool GetBillInfo()
        {
            sql_ = "SELECT InputID,Amount FROM TBTableList WHERE TableID=@TableID";
            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@TableID", id_) });
            if (dt.Rows.Count == 0)
            {
                return false;
            }
            // Only the first row is used; the amount label shows the stored TBTableList.Amount,
            // not a sum of the lines.
            inputID_ = dt.Rows[0]["InputID"].ToString();
            lbTable.Text = "餐台号：" + id_ + "    账单号：" + inputID_;
            lbAmount.Text = "消费金额：" + dt.Rows[0]["Amount"].ToString();

            sql_ = "SELECT (SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) 菜品,SPrice 单价,Counts*CountFlag 数量,OrderNo,BuyFlag FROM TBConsumList WHERE InputID=@InputID ORDER BY OrderNo";
            gvOld.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@InputID", inputID_) });
            // OrderNo and BuyFlag are hidden but kept in the source, because btnBack_Click reads
            // both from the selected row.
            gvOld.Columns["OrderNo"].Visible = false;
            gvOld.Columns["BuyFlag"].Visible = false;
            return true;
        }

        private void cmbClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // IsGuqing is the sold-out flag of 沽清 (TBPlaceGoods.IsSale), read as AddConsumM reads it.
                sql_ = "SELECT MenuID,MenuName" + ParamInfo.LANGUAGE_FLAG + " 菜品,SPrice 单价,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) 单位,"
                    + "CASE CHARINDEX(',',PlaceID) WHEN 0 THEN (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=TBMenuList.PlaceID AND MenuID=TBMenuList.MenuID) ELSE (SELECT IsSale FROM TBPlaceGoods WHERE PlaceID=@PlaceID AND MenuID=TBMenuList.MenuID) END IsGuqing"
                    + " FROM TBMenuList WHERE IsSale=1 AND IsStop=0 AND UseYn=0 AND ClassID=@ClassID ORDER BY OrderID";
                // @PlaceID is used only for dishes whose PlaceID holds a comma, that is several
                // places; a dish with one place is matched on its own PlaceID.
                gvMenu.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@ClassID", cmbClass.SelectedValue.ToString()), new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID) });
                gvMenu.Columns["MenuID"].Visible = false;
                gvMenu.Columns["IsGuqing"].Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each touch on a dish adds one portion; a dish already in the new list gets its count
        /// raised instead of a second line. A sold-out dish is refused.
        /// </summary>
        private void gvMenu_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            // A dish with no TBPlaceGoods row gives DBNull, whose ToString is empty, so it counts
            // as available.
            if (gvMenu.Rows[e.RowIndex].Cells["IsGuqing"].Value.ToString() == "1")
            {
                ShowMessge(1, "因此产品已沽清，暂停销售！");
                return;
            }
            string menuID = gvMenu.Rows[e.RowIndex].Cells["MenuID"].Value.ToString();
            // Example: touching the same dish three times leaves one row with 数量 3, not three
            // rows.
            foreach (DataRow row in dtNew.Rows)
            {
                if (row["MenuID"].ToString() == menuID)
                {
                    row["数量"] = (decimal)row["数量"] + 1;
                    return;
                }
            }
            // 单价 is copied as text from the menu grid; the count starts at 1 and the remark empty.
            dtNew.Rows.Add(menuID, gvMenu.Rows[e.RowIndex].Cells["菜品"].Value.ToString(), gvMenu.Rows[e.RowIndex].Cells["单价"].Value.ToString(), 1M, "");
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            if (gvNew.SelectedRows.Count == 0)
            {
                return;
            }
            // Only a pending line is removed; nothing has reached the bill yet, so no return is
            // needed.
            dtNew.Rows.RemoveAt(gvNew.SelectedRows[0].Index);
        }

        private void btnMemo_Click(object sender, EventArgs e)
        {
            try
            {
                // AddMemoS leaves the remark in ParamInfo.ADD_MEMO.
                if (gvNew.SelectedRows.Count > 0 && new AddMemoS("0", "0").ShowDialog() == DialogResult.OK)
                {
                    // The new remark replaces any earlier one on that line.
                    dtNew.Rows[gvNew.SelectedRows[0].Index]["备注"] = ParamInfo.ADD_MEMO;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 退菜: the whole line chosen on the bill is returned. Only ordered lines (BuyFlag 1, or 5
        /// moved in) can be; returned lines and their reversals cannot.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvOld.SelectedRows.Count == 0)
                {
                    return;
                }
                string buyFlag = gvOld.SelectedRows[0].Cells["BuyFlag"].Value.ToString();
                if (buyFlag != "1" && buyFlag != "5")
                {
                    return;
                }
                // OrderNo names the bill line; after the return GetBillInfo reloads gvOld and the
                // amount so the change shows at once.
                touchInfo.InsertDelMenu(inputID_, Convert.ToInt32(gvOld.SelectedRows[0].Cells["OrderNo"].Value));
                GetBillInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SendOrder())
            {
                DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCheckOut_Click(object sender, EventArgs e)
        {
            if (SendOrder())
            {
                // Pending lines are sent first so the bill that checkout reads includes them; a
                // failed send keeps this form open and checkout does not start.
                DialogResult = DialogResult.No;
                this.Close();
            }
        }

        /// <summary>
        /// Sends the new lines as one order message "table↕MenuID↓Counts↓BuyType↓Memos↕...", which
        /// TouchInfo.AddConsum adds to the table's bill (TBConsumList, stock, TBTableList.Amount)
        /// and prints to the kitchen. Nothing new means nothing to send. A remark of the remark
        /// list goes as its RemarkID, the form the kitchen slip reads; other text goes as it is.
        /// </summary>
        private bool SendOrder()
        {
            try
            {
                if (dtNew.Rows.Count == 0)
                {
                    // An empty list counts as success, so 结账 with nothing new still goes on to
                    // checkout.
                    return true;
                }
                // The message starts with the table ID, not the bill number; each line is appended
                // after a ↕.
                string msg = id_;
                foreach (DataRow row in dtNew.Rows)
                {
                    // Looked up per line in the current language column; when nothing matches,
                    // remark is null and the typed text is sent instead.
                    object remark = SqlHelper.ExecuteScalar(CommandType.Text, "SELECT RemarkID FROM TBRemark WHERE RemarkType=0 AND RemarkName" + ParamInfo.LANGUAGE_FLAG + "=@Name",
                        new SQLiteParameter("@Name", row["备注"].ToString()));
                    // Example: table A01 with dish 12 ×2 whose remark has RemarkID 3, and dish 15
                    // ×1 with free text 打包, gives "A01↕12↓2↓0↓3↕15↓1↓0↓打包"; the fixed 0 fills the
                    // BuyType field.
                    msg += "↕" + row["MenuID"].ToString() + "↓" + row["数量"].ToString() + "↓0↓" + (remark ?? row["备注"]).ToString();
                }
                // A result of 0 is taken as failure; dtNew is kept so the same lines can be sent
                // again.
                if (touchInfo.AddConsum(msg) == 0)
                {
                    ShowMessge(1, "点菜失败！");
                    return false;
                }
                // Cleared only after success, so a later send cannot post the same lines twice.
                dtNew.Rows.Clear();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
    }
}
