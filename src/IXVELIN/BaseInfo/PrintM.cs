/*
 * Maintains the TBPrint printer list: a grid shows all rows, a combo box edits one name, and three
 * buttons add, save or delete. id_ carries the selected PrintID from a grid click to the next
 * save, and when it is empty the save inserts a row with the next free number. GetPrintInfo
 * reloads the grid and clears id_ and the name after load, save and delete, so each action starts
 * from a fresh editor.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing.Printing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    /// <summary>
    /// Kitchen printers (TBPrint), opened by PlaceS. PrintName is the system printer name that
    /// PlaceS stores in TBPlace.Print0 and the order slips are sent to.
    /// </summary>
    public class PrintM : BaseForm
    {
        /// <summary>
        /// Shared SQL text, overwritten by each method before its query runs.
        /// </summary>
        string strSql = "";
        /// <summary>
        /// PrintID of the row being edited. Empty means the next save adds a printer.
        /// </summary>
        private string id_ = "";
        private DataGridView gvPrint;
        private Label lbName;
        private ComboBox cmbName;
        private ImageButton btnAdd;
        private ImageButton btnSave;
        private ImageButton btnDel;

        public PrintM()
        {
            InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
        }

        /// <summary>
        /// Fills the combo once when the form loads, then loads the grid; any exception is shown in
        /// a message box.
        /// </summary>
        private void PrintM_Load(object sender, EventArgs e)
        {
            try
            {
                // The installed printers are offered, and any other name can be typed.
                foreach (string name in PrinterSettings.InstalledPrinters)
                {
                    cmbName.Items.Add(name);
                }
                GetPrintInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows every TBPrint row with no filter, hides PrintID, disables Delete on an empty list
        /// and resets the editor to a new printer.
        /// </summary>
        private void GetPrintInfo()
        {
            strSql = "SELECT PrintID,PrintName FROM TBPrint";
            gvPrint.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
            gvPrint.Columns["PrintID"].Visible = false;
            gvPrint.Columns["PrintName"].HeaderText = "打印机名称";
            btnDel.Enabled = gvPrint.Rows.Count > 0;
            id_ = "";
            cmbName.Text = "";
        }

        /// <summary>
        /// Puts the clicked row's PrintID into id_ and its name into the combo, so the next save
        /// updates that row.
        /// </summary>
        private void gvPrint_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gvPrint.CurrentRow == null)
            {
                return;
            }
            id_ = gvPrint.CurrentRow.Cells["PrintID"].Value.ToString();
            cmbName.Text = gvPrint.CurrentRow.Cells["PrintName"].Value.ToString();
        }

        /// <summary>
        /// Switches the editor to a new printer without reloading the grid.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            id_ = "";
            cmbName.Text = "";
            cmbName.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Names are checked and stored trimmed.
                if (cmbName.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入打印机名称！");
                    cmbName.Focus();
                    return;
                }
                SQLiteParameter[] para = new SQLiteParameter[] {
                    new SQLiteParameter("@PrintID", id_),
                    new SQLiteParameter("@PrintName", cmbName.Text.Trim()) };
                if (id_ == "")
                {
                    // PlaceS puts its own "0" row (local printing) above these, so numbering
                    // starts at 1.
                    strSql = "INSERT INTO TBPrint (PrintID,PrintName) "
                           + "SELECT IFNULL(MAX(CAST(PrintID AS INTEGER)),0)+1,@PrintName FROM TBPrint";
                    // The new PrintID is the largest existing PrintID plus one, compared as
                    // integers, so text IDs "9" and "10" give 11 and rows 1, 2 and 5 give 6; an
                    // empty table gives IFNULL(NULL,0)+1 = 1.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, para);
                    ShowMessge(6, "打印机信息新建成功！");
                }
                else
                {
                    // Only the name changes; the key chosen by the grid click stays the same.
                    strSql = "UPDATE TBPrint SET PrintName=@PrintName WHERE PrintID=@PrintID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, para);
                    ShowMessge(6, "打印机信息修改成功！");
                }
                GetPrintInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Deletes by the selected grid row's PrintID after a Yes confirmation, then reloads the
        /// grid.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvPrint.CurrentRow == null)
                {
                    ShowMessge(Common.Consts.MSG_TITLE_WARN, "请选择要进行删除的打印机信息！");
                    return;
                }
                if (ShowMessge(Common.Consts.MSG_TITLE_QUESTION, "您确定要删除当前打印机信息吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    strSql = "DELETE FROM TBPrint WHERE PrintID=@PrintID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter("@PrintID", gvPrint.CurrentRow.Cells["PrintID"].Value.ToString()));
                    ShowMessge(3, "打印机信息删除成功！");
                    GetPrintInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lays out the grid, the name label and combo and the three buttons, and wires the grid
        /// click, the button clicks and Load to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.gvPrint = new System.Windows.Forms.DataGridView();
            this.lbName = new System.Windows.Forms.Label();
            this.cmbName = new System.Windows.Forms.ComboBox();
            this.btnAdd = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnDel = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.gvPrint)).BeginInit();
            this.SuspendLayout();
            // 
            // gvPrint
            // 
            this.gvPrint.AllowUserToAddRows = false;
            this.gvPrint.AllowUserToDeleteRows = false;
            this.gvPrint.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvPrint.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvPrint.Location = new System.Drawing.Point(5, 5);
            this.gvPrint.MultiSelect = false;
            this.gvPrint.Name = "gvPrint";
            this.gvPrint.ReadOnly = true;
            this.gvPrint.RowHeadersVisible = false;
            this.gvPrint.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvPrint.Size = new System.Drawing.Size(330, 200);
            this.gvPrint.TabIndex = 0;
            this.gvPrint.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvPrint_CellClick);
            // 
            // lbName
            // 
            this.lbName.Location = new System.Drawing.Point(3, 218);
            this.lbName.Name = "lbName";
            this.lbName.Size = new System.Drawing.Size(90, 15);
            this.lbName.Text = "打印机名称";
            this.lbName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbName
            // 
            this.cmbName.Location = new System.Drawing.Point(100, 215);
            this.cmbName.Name = "cmbName";
            this.cmbName.Size = new System.Drawing.Size(235, 20);
            this.cmbName.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(68, 248);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(87, 29);
            this.btnAdd.TabIndex = 2;
            this.btnAdd.Text = "新  建";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(158, 248);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保  存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(248, 248);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(87, 29);
            this.btnDel.TabIndex = 4;
            this.btnDel.Text = "删  除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // PrintM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(340, 285);
            this.Controls.Add(this.gvPrint);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.cmbName);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDel);
            this.Name = "PrintM";
            this.Text = "打印机管理";
            this.Load += new System.EventHandler(this.PrintM_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvPrint)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
