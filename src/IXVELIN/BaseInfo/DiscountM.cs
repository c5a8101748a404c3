/*
 * Lists the active regular discount schemes in a grid, edits one scheme's two names, its value and
 * its set of dish classes, and writes them back to TBDiscountType and TBDiscountRange. Clicking a
 * grid row loads that scheme into the editor and ticks its classes. Saving inserts or updates the
 * scheme row, then rebuilds its range rows, and deleting removes both. The id_ field links these
 * steps: a row click or an insert sets it, and GetDiscountInfo clears it after each save or
 * delete, so the next save starts a new scheme. The class list must be bound before the first row
 * click, because that click matches range rows against its items.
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
    /// Regular discount schemes (TBDiscountType with DiscountFlag 0), opened by MenberTypeS. The
    /// discount value (the share paid, e.g. 0.8) is written to TBDiscountRange for every checked
    /// dish class, which is where the checkouts read it.
    /// </summary>
    public class DiscountM : BaseForm
    {
        /// <summary>
        /// Shared scratch field holding the SQL text of whichever query runs next; each method
        /// overwrites it before use.
        /// </summary>
        string strSql = "";
        /// <summary>
        /// DiscountID of the row being edited. Empty means the next save adds a scheme.
        /// </summary>
        private string id_ = "";
        private DataGridView gvDiscount;
        private Label lbName0;
        private Label lbName1;
        private Label lbValue;
        private Label lbClass;
        private TextBox txtName0;
        private TextBox txtName1;
        private NumTextBox txtValue;
        private CheckedListBox chkClass;
        private ImageButton btnAdd;
        private ImageButton btnSave;
        private ImageButton btnDel;

        /// <summary>
        /// Builds the controls, then runs the base form's GetLanguage pass only when LANGUAGE_FLAG
        /// is "1".
        /// </summary>
        public DiscountM()
        {
            InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
        }

        private void DiscountM_Load(object sender, EventArgs e)
        {
            try
            {
                // The column name is built from LANGUAGE_FLAG, so flag "0" reads ClassName0 and
                // flag "1" reads ClassName1, both aliased to ClassName for DisplayMember; only
                // classes with UseYn=0 are listed, ordered by ParentID then OrderID.
                strSql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG + " ClassName FROM TBMenuClass WHERE UseYn=0 ORDER BY ParentID,OrderID";
                chkClass.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                chkClass.DisplayMember = "ClassName";
                chkClass.ValueMember = "ClassID";
                // GetDiscountInfo runs after the class list is bound because it calls ClearInfo,
                // which walks and unticks every item of chkClass.
                GetDiscountInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reloads the grid with schemes having DiscountFlag 0 and UseYn 0, hides the key column,
        /// disables Delete when no rows remain and resets the editor, which also empties id_.
        /// </summary>
        private void GetDiscountInfo()
        {
            strSql = "SELECT DiscountID,DiscountName0,DiscountName1,DiscountValue FROM TBDiscountType WHERE DiscountFlag=0 AND UseYn=0";
            gvDiscount.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
            gvDiscount.Columns["DiscountID"].Visible = false;
            gvDiscount.Columns["DiscountName0"].HeaderText = "打折方案(中)";
            gvDiscount.Columns["DiscountName1"].HeaderText = "打折方案(外)";
            gvDiscount.Columns["DiscountValue"].HeaderText = "折扣率";
            btnDel.Enabled = gvDiscount.Rows.Count > 0;
            ClearInfo();
        }

        /// <summary>
        /// Resets the editor to a new scheme: empty id_, blank names, value 1 and no class ticked.
        /// Clearing txtName0 also clears txtName1 through txtName0_TextChanged.
        /// </summary>
        private void ClearInfo()
        {
            id_ = "";
            txtName0.Text = "";
            txtName1.Text = "";
            txtValue.Text = "1";
            for (int i = 0; i < chkClass.Items.Count; i++)
            {
                chkClass.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Loads the clicked scheme into the editor and ticks the classes that have a
        /// TBDiscountRange row for it.
        /// </summary>
        private void gvDiscount_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (gvDiscount.CurrentRow == null)
                {
                    return;
                }
                ClearInfo();
                id_ = gvDiscount.CurrentRow.Cells["DiscountID"].Value.ToString();
                txtName0.Text = gvDiscount.CurrentRow.Cells["DiscountName0"].Value.ToString();
                // Setting txtName0 on the line above fires txtName0_TextChanged, which copies it
                // into txtName1, so txtName1 must be set after it to show the stored foreign name.
                txtName1.Text = gvDiscount.CurrentRow.Cells["DiscountName1"].Value.ToString();
                txtValue.Text = gvDiscount.CurrentRow.Cells["DiscountValue"].Value.ToString();
                strSql = "SELECT ClassID FROM TBDiscountRange WHERE DiscountID=@DiscountID";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter("@DiscountID", id_));
                for (int i = 0; i < chkClass.Items.Count; i++)
                {
                    string classID = ((DataRowView)chkClass.Items[i])["ClassID"].ToString();
                    // Each item is a DataRowView from the bound class table; it is ticked when
                    // filtering the range rows by its ClassID returns at least one row, e.g. range
                    // rows for classes 3 and 7 tick only those two items.
                    chkClass.SetItemChecked(i, dt.Select("ClassID=" + classID).Length > 0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            ClearInfo();
            txtName0.Focus();
        }

        /// <summary>
        /// Validates the form, inserts or updates the scheme row, then replaces its range rows with
        /// one per ticked class, all carrying the same value.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtName0.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入中文打折方案名称！");
                    txtName0.Focus();
                    return;
                }
                if (txtName1.Text.Trim() == "")
                {
                    // A blank foreign name falls back to the Chinese name as typed; both names are
                    // stored untrimmed.
                    txtName1.Text = txtName0.Text;
                }
                decimal value;
                // Any text decimal.TryParse accepts is stored as parsed, e.g. "0.8" becomes 0.8
                // both in TBDiscountType and in each range row below.
                if (!decimal.TryParse(txtValue.Text, out value))
                {
                    ShowMessge(5, "请输入折扣率！");
                    txtValue.Focus();
                    return;
                }
                SQLiteParameter[] para = new SQLiteParameter[] {
                    new SQLiteParameter("@DiscountID", id_),
                    new SQLiteParameter("@DiscountName0", txtName0.Text),
                    new SQLiteParameter("@DiscountName1", txtName1.Text),
                    new SQLiteParameter("@DiscountValue", value) };
                // Empty id_ means a new scheme: the trailing last_insert_rowid() returns the new
                // DiscountID, which is kept in id_ so the range rows below attach to it.
                if (id_ == "")
                {
                    strSql = "INSERT INTO TBDiscountType (DiscountName0,DiscountName1,DiscountValue,DiscountFlag,IsDefault,UseYn) "
                           + "VALUES(@DiscountName0,@DiscountName1,@DiscountValue,0,0,0); SELECT last_insert_rowid();";
                    id_ = SqlHelper.ExecuteScalar(CommandType.Text, strSql, para).ToString();
                }
                else
                {
                    strSql = "UPDATE TBDiscountType SET DiscountName0=@DiscountName0,DiscountName1=@DiscountName1,DiscountValue=@DiscountValue WHERE DiscountID=@DiscountID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, para);
                }
                // The class rows are written again from the checked list.
                strSql = "DELETE FROM TBDiscountRange WHERE DiscountID=@DiscountID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter("@DiscountID", id_));
                strSql = "INSERT INTO TBDiscountRange (DiscountID,ClassID,DiscountValue) VALUES(@DiscountID,@ClassID,@DiscountValue)";
                // With no class ticked this loop writes nothing and the scheme is left with no
                // range rows.
                foreach (DataRowView drv in chkClass.CheckedItems)
                {
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql,
                        new SQLiteParameter("@DiscountID", id_),
                        new SQLiteParameter("@ClassID", drv["ClassID"]),
                        new SQLiteParameter("@DiscountValue", value));
                }
                ShowMessge(6, "打折方案保存成功！");
                // Reloading clears id_, so a further save without clicking a row adds another
                // scheme.
                GetDiscountInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes the scheme of the selected grid row, not the one held in id_, after a Yes
        /// confirmation; its range rows are deleted first within the same command text.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvDiscount.CurrentRow == null)
                {
                    ShowMessge(Common.Consts.MSG_TITLE_WARN, "请选择要进行删除的打折方案！");
                    return;
                }
                if (ShowMessge(Common.Consts.MSG_TITLE_QUESTION, "您确定要删除当前打折方案吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    strSql = "DELETE FROM TBDiscountRange WHERE DiscountID=@DiscountID; DELETE FROM TBDiscountType WHERE DiscountID=@DiscountID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter("@DiscountID", gvDiscount.CurrentRow.Cells["DiscountID"].Value.ToString()));
                    ShowMessge(3, "打折方案删除成功！");
                    GetDiscountInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Every change to the Chinese name overwrites the foreign name, including the programmatic
        /// sets in ClearInfo and gvDiscount_CellClick.
        /// </summary>
        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            txtName1.Text = txtName0.Text;
        }

        /// <summary>
        /// Lays out the grid, the three inputs, the class list and the three buttons, and wires the
        /// grid click, the name TextChanged, the button clicks and Load to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.gvDiscount = new System.Windows.Forms.DataGridView();
            this.lbName0 = new System.Windows.Forms.Label();
            this.lbName1 = new System.Windows.Forms.Label();
            this.lbValue = new System.Windows.Forms.Label();
            this.lbClass = new System.Windows.Forms.Label();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.txtValue = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.chkClass = new System.Windows.Forms.CheckedListBox();
            this.btnAdd = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnDel = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.gvDiscount)).BeginInit();
            this.SuspendLayout();
            // 
            // gvDiscount
            // 
            this.gvDiscount.AllowUserToAddRows = false;
            this.gvDiscount.AllowUserToDeleteRows = false;
            this.gvDiscount.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvDiscount.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvDiscount.Location = new System.Drawing.Point(5, 5);
            this.gvDiscount.MultiSelect = false;
            this.gvDiscount.Name = "gvDiscount";
            this.gvDiscount.ReadOnly = true;
            this.gvDiscount.RowHeadersVisible = false;
            this.gvDiscount.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvDiscount.Size = new System.Drawing.Size(400, 160);
            this.gvDiscount.TabIndex = 0;
            this.gvDiscount.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvDiscount_CellClick);
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(3, 178);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(120, 15);
            this.lbName0.Text = "打折方案(中)";
            this.lbName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName0
            // 
            this.txtName0.Location = new System.Drawing.Point(130, 175);
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new System.Drawing.Size(275, 21);
            this.txtName0.TabIndex = 1;
            this.txtName0.TextChanged += new System.EventHandler(this.txtName0_TextChanged);
            // 
            // lbName1
            // 
            this.lbName1.Location = new System.Drawing.Point(3, 205);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new System.Drawing.Size(120, 15);
            this.lbName1.Text = "打折方案(外)";
            this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName1
            // 
            this.txtName1.Location = new System.Drawing.Point(130, 202);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(275, 21);
            this.txtName1.TabIndex = 2;
            // 
            // lbValue
            // 
            this.lbValue.Location = new System.Drawing.Point(3, 232);
            this.lbValue.Name = "lbValue";
            this.lbValue.Size = new System.Drawing.Size(120, 15);
            this.lbValue.Text = "折扣率";
            this.lbValue.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtValue
            // 
            this.txtValue.Location = new System.Drawing.Point(130, 229);
            this.txtValue.Name = "txtValue";
            this.txtValue.Size = new System.Drawing.Size(275, 21);
            this.txtValue.TabIndex = 3;
            // 
            // lbClass
            // 
            this.lbClass.Location = new System.Drawing.Point(3, 259);
            this.lbClass.Name = "lbClass";
            this.lbClass.Size = new System.Drawing.Size(120, 15);
            this.lbClass.Text = "打折商品类别";
            this.lbClass.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // chkClass
            // 
            this.chkClass.CheckOnClick = true;
            this.chkClass.FormattingEnabled = true;
            this.chkClass.Location = new System.Drawing.Point(130, 256);
            this.chkClass.Name = "chkClass";
            this.chkClass.Size = new System.Drawing.Size(275, 132);
            this.chkClass.TabIndex = 4;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(138, 398);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(87, 29);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "新  建";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(228, 398);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "保  存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(318, 398);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(87, 29);
            this.btnDel.TabIndex = 7;
            this.btnDel.Text = "删  除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // DiscountM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 435);
            this.Controls.Add(this.gvDiscount);
            this.Controls.Add(this.lbName0);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.txtName1);
            this.Controls.Add(this.lbValue);
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lbClass);
            this.Controls.Add(this.chkClass);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDel);
            this.Name = "DiscountM";
            this.Text = "打折方案管理";
            this.Load += new System.EventHandler(this.DiscountM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvDiscount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
