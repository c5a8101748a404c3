/*
 * Edits the TBDelivery table. Load fills the printer list once and then calls GetDeliveryInfo,
 * which binds the grid and clears the editor. Clicking a row copies its values into the boxes and
 * its key into id_; Save then runs an UPDATE for that key, or an INSERT when id_ is empty. Save
 * and Delete both end with GetDeliveryInfo, so after every write the grid is reloaded and the next
 * Save adds a station unless a row is clicked again. Each handler catches its own errors and shows
 * them in a message box.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    /// <summary>
    /// Dish-runner stations (TBDelivery), opened by PlaceS. Prints is the printer the serving
    /// slips of every place linked to the station are sent to.
    /// </summary>
    public class DeliveryM : BaseForm
    {
        string strSql = "";
        /// <summary>
        /// DeliveryID of the row being edited. Empty means the next save adds a station.
        /// </summary>
        private string id_ = "";
        private DataGridView gvDelivery;
        private Label lbName0;
        private Label lbName1;
        private Label lbPrints;
        private TextBox txtName0;
        private TextBox txtName1;
        private ComboBox cmbPrints;
        private ImageButton btnAdd;
        private ImageButton btnSave;
        private ImageButton btnDel;

        public DeliveryM()
        {
            InitializeComponent();
            // GetLanguage is called only under the foreign-language setting; otherwise the Chinese
            // designer texts stay.
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
        }

        private void DeliveryM_Load(object sender, EventArgs e)
        {
            try
            {
                // The printers kept in PrintM are offered, and any other name can be typed.
                strSql = "SELECT PrintName FROM TBPrint";
                // Printer names are read once per Load and are not refreshed while the form stays
                // open.
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    cmbPrints.Items.Add(dt.Rows[i]["PrintName"].ToString());
                }
                GetDeliveryInfo();
            }
            catch (Exception ex)
            {
                // A failure while reading printers or stations ends Load with this message only;
                // the form stays open with whatever was filled in so far.
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetDeliveryInfo()
        {
            strSql = "SELECT DeliveryID,Name0,Name1,Prints FROM TBDelivery";
            gvDelivery.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
            // The key column stays in the bound table so CellClick and Delete can read it, but the
            // user does not see it.
            gvDelivery.Columns["DeliveryID"].Visible = false;
            gvDelivery.Columns["Name0"].HeaderText = "传菜部名称(中)";
            gvDelivery.Columns["Name1"].HeaderText = "传菜部名称(外)";
            gvDelivery.Columns["Prints"].HeaderText = "打印机";
            // Delete is enabled only when the reload found at least one station.
            btnDel.Enabled = gvDelivery.Rows.Count > 0;
            // Clearing id_ on every reload means a Save after any write inserts rather than
            // overwriting the station edited before.
            id_ = "";
            txtName0.Text = "";
            txtName1.Text = "";
            cmbPrints.Text = "";
        }

        private void gvDelivery_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gvDelivery.CurrentRow == null)
            {
                return;
            }
            id_ = gvDelivery.CurrentRow.Cells["DeliveryID"].Value.ToString();
            // Name0 must be set before Name1: txtName0_TextChanged copies Name0 into txtName1, so
            // the other order would replace the stored foreign name with the Chinese one.
            txtName0.Text = gvDelivery.CurrentRow.Cells["Name0"].Value.ToString();
            txtName1.Text = gvDelivery.CurrentRow.Cells["Name1"].Value.ToString();
            // A DBNull cell turns into an empty string through ToString, so a station without a
            // printer shows an empty box.
            cmbPrints.Text = gvDelivery.CurrentRow.Cells["Prints"].Value.ToString();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            id_ = "";
            txtName0.Text = "";
            txtName1.Text = "";
            cmbPrints.Text = "";
            txtName0.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the Chinese name is required. Whitespace-only input counts as empty, but
                // the names are saved untrimmed, while the printer name is trimmed.
                if (txtName0.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入中文传菜部名称！");
                    txtName0.Focus();
                    return;
                }
                if (txtName1.Text.Trim() == "")
                {
                    // An empty foreign name falls back to the Chinese one, so both columns are
                    // always filled.
                    txtName1.Text = txtName0.Text;
                }
                SQLiteParameter[] para = new SQLiteParameter[] {
                    new SQLiteParameter("@DeliveryID", id_),
                    new SQLiteParameter("@Name0", txtName0.Text),
                    new SQLiteParameter("@Name1", txtName1.Text),
                    new SQLiteParameter("@Prints", cmbPrints.Text.Trim()) };
                if (id_ == "")
                {
                    // DeliveryID 0 means "no dish-runner" in TBPlace, so numbering starts at 1.
                    strSql = "INSERT INTO TBDelivery (DeliveryID,Name0,Name1,Prints) "
                           + "SELECT IFNULL(MAX(CAST(DeliveryID AS INTEGER)),0)+1,@Name0,@Name1,@Prints FROM TBDelivery";
                    // The new key is one past the numeric maximum: with IDs 1, 2 and 5 the row
                    // gets 6, and with an empty table IFNULL turns the NULL maximum into 0, so the
                    // first station gets 1. CAST makes 10 count as larger than 9.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, para);
                    ShowMessge(6, "传菜部信息新建成功！");
                }
                else
                {
                    // id_ comes from the last clicked row, so only that station is changed.
                    strSql = "UPDATE TBDelivery SET Name0=@Name0,Name1=@Name1,Prints=@Prints WHERE DeliveryID=@DeliveryID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, para);
                    ShowMessge(6, "传菜部信息修改成功！");
                }
                // Reloading clears id_ and the boxes, so the next Save needs a name typed again or
                // a row clicked.
                GetDeliveryInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // The key comes from the grid's current row, not from id_, so Delete removes the
                // highlighted station even after New has cleared the editor.
                if (gvDelivery.CurrentRow == null)
                {
                    ShowMessge(Common.Consts.MSG_TITLE_WARN, "请选择要进行删除的传菜部信息！");
                    return;
                }
                if (ShowMessge(Common.Consts.MSG_TITLE_QUESTION, "您确定要删除当前传菜部信息吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    strSql = "DELETE FROM TBDelivery WHERE DeliveryID=@DeliveryID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter("@DeliveryID", gvDelivery.CurrentRow.Cells["DeliveryID"].Value.ToString()));
                    ShowMessge(3, "传菜部信息删除成功！");
                    // The grid is reloaded only after a confirmed delete; answering No leaves the
                    // form as it was.
                    GetDeliveryInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            // Every change to the Chinese name overwrites the foreign name, including the changes
            // CellClick and GetDeliveryInfo make. A different foreign name therefore has to be
            // typed after the Chinese one.
            txtName1.Text = txtName0.Text;
        }

        private void InitializeComponent()
        {
            this.gvDelivery = new System.Windows.Forms.DataGridView();
            this.lbName0 = new System.Windows.Forms.Label();
            this.lbName1 = new System.Windows.Forms.Label();
            this.lbPrints = new System.Windows.Forms.Label();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.cmbPrints = new System.Windows.Forms.ComboBox();
            this.btnAdd = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnDel = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.gvDelivery)).BeginInit();
            this.SuspendLayout();
            // 
            // gvDelivery
            // 
            this.gvDelivery.AllowUserToAddRows = false;
            this.gvDelivery.AllowUserToDeleteRows = false;
            this.gvDelivery.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvDelivery.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvDelivery.Location = new System.Drawing.Point(5, 5);
            this.gvDelivery.MultiSelect = false;
            this.gvDelivery.Name = "gvDelivery";
            this.gvDelivery.ReadOnly = true;
            this.gvDelivery.RowHeadersVisible = false;
            this.gvDelivery.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvDelivery.Size = new System.Drawing.Size(400, 200);
            this.gvDelivery.TabIndex = 0;
            this.gvDelivery.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvDelivery_CellClick);
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(3, 218);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(120, 15);
            this.lbName0.Text = "传菜部名称(中)";
            this.lbName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName0
            // 
            this.txtName0.Location = new System.Drawing.Point(130, 215);
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new System.Drawing.Size(275, 21);
            this.txtName0.TabIndex = 1;
            this.txtName0.TextChanged += new System.EventHandler(this.txtName0_TextChanged);
            // 
            // lbName1
            // 
            this.lbName1.Location = new System.Drawing.Point(3, 245);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new System.Drawing.Size(120, 15);
            this.lbName1.Text = "传菜部名称(外)";
            this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName1
            // 
            this.txtName1.Location = new System.Drawing.Point(130, 242);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(275, 21);
            this.txtName1.TabIndex = 2;
            // 
            // lbPrints
            // 
            this.lbPrints.Location = new System.Drawing.Point(3, 272);
            this.lbPrints.Name = "lbPrints";
            this.lbPrints.Size = new System.Drawing.Size(120, 15);
            this.lbPrints.Text = "打印机";
            this.lbPrints.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbPrints
            // 
            this.cmbPrints.Location = new System.Drawing.Point(130, 269);
            this.cmbPrints.Name = "cmbPrints";
            this.cmbPrints.Size = new System.Drawing.Size(275, 20);
            this.cmbPrints.TabIndex = 3;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(138, 302);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(87, 29);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "新  建";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(228, 302);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "保  存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(318, 302);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(87, 29);
            this.btnDel.TabIndex = 6;
            this.btnDel.Text = "删  除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // DeliveryM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 340);
            this.Controls.Add(this.gvDelivery);
            this.Controls.Add(this.lbName0);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.txtName1);
            this.Controls.Add(this.lbPrints);
            this.Controls.Add(this.cmbPrints);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDel);
            this.Name = "DeliveryM";
            this.Text = "传菜部管理";
            this.Load += new System.EventHandler(this.DeliveryM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvDelivery)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
