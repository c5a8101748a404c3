/*
 * Lists every TBGetPoint row in a grid and edits one at a time in the boxes below it. Clicking a
 * row copies its values into the boxes and its GoodsID into id_. Save then updates that row, or
 * inserts a new numbered one when id_ is empty, and Delete removes the grid's current row after a
 * Yes. After each save and delete, GetGoodsInfo rebinds the grid and clears id_ and the boxes, so
 * the next save adds goods unless a row is clicked again.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    /// <summary>
    /// Point-exchange goods (TBGetPoint), opened by GetPointM. GoodsID is numbered here, because
    /// GetPointM looks the goods up by that number.
    /// </summary>
    public class GetPointS : BaseForm
    {
        public delegate void SendMsgEventHandler(GPCY_Library.Protocol.Message e);
        public event SendMsgEventHandler CheckMemberInfo;

        string SQL = "";
        /// <summary>
        /// GoodsID of the row being edited. Empty means the next save adds goods.
        /// </summary>
        private string id_ = "";
        private DataGridView gvGoods;
        private Label lbName0;
        private Label lbName1;
        private Label lbPoint;
        private Label lbMaxNum;
        private TextBox txtName0;
        private TextBox txtName1;
        private NumTextBox txtPoint;
        private NumTextBox txtMaxNum;
        private ImageButton btnAdd;
        private ImageButton btnSave;
        private ImageButton btnDel;

        public GetPointS()
        {
            InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
        }

        private void GetPointS_Load(object sender, EventArgs e)
        {
            try
            {
                GetGoodsInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebinds the grid from the table and then resets the edit state, which is why saving and
        /// deleting both call it to end on a clean form.
        /// </summary>
        private void GetGoodsInfo()
        {
            SQL = "SELECT GoodsID,GoodsName0,GoodsName1,MinusPoint,MaxNum FROM TBGetPoint";
            gvGoods.DataSource = SqlHelper.ExecuteTables(CommandType.Text, SQL);
            // Hidden but still bound, because CellClick and btnDel_Click read the GoodsID cell of
            // the current row.
            gvGoods.Columns["GoodsID"].Visible = false;
            gvGoods.Columns["GoodsName0"].HeaderText = "物品名称(中)";
            gvGoods.Columns["GoodsName1"].HeaderText = "物品名称(外)";
            gvGoods.Columns["MinusPoint"].HeaderText = "减扣积分";
            gvGoods.Columns["MaxNum"].HeaderText = "最大数量";
            // With no rows there is nothing to delete.
            btnDel.Enabled = gvGoods.Rows.Count > 0;
            id_ = "";
            txtName0.Text = "";
            txtName1.Text = "";
            txtPoint.Text = "";
            txtMaxNum.Text = "";
        }

        private void gvGoods_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (gvGoods.CurrentRow == null)
            {
                return;
            }
            // Name0 is set before Name1 because txtName0_TextChanged copies it into txtName1; the
            // reverse order would leave the Chinese name in both boxes.
            id_ = gvGoods.CurrentRow.Cells["GoodsID"].Value.ToString();
            txtName0.Text = gvGoods.CurrentRow.Cells["GoodsName0"].Value.ToString();
            txtName1.Text = gvGoods.CurrentRow.Cells["GoodsName1"].Value.ToString();
            txtPoint.Text = gvGoods.CurrentRow.Cells["MinusPoint"].Value.ToString();
            txtMaxNum.Text = gvGoods.CurrentRow.Cells["MaxNum"].Value.ToString();
        }

        /// <summary>
        /// Writes nothing to the table; it only clears id_ so the next Save takes the insert
        /// branch.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            id_ = "";
            txtName0.Text = "";
            txtName1.Text = "";
            txtPoint.Text = "";
            txtMaxNum.Text = "";
            txtName0.Focus();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtName0.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入中文物品名称！");
                    txtName0.Focus();
                    return;
                }
                if (txtName1.Text.Trim() == "")
                {
                    txtName1.Text = txtName0.Text;
                }
                decimal point, maxNum;
                // An empty or non-numeric box fails TryParse, so both values must parse before
                // anything is written; "12.5" becomes 12.5.
                if (!decimal.TryParse(txtPoint.Text, out point) || !decimal.TryParse(txtMaxNum.Text, out maxNum))
                {
                    ShowMessge(5, "请输入减扣积分和最大数量！");
                    txtPoint.Focus();
                    return;
                }
                SQLiteParameter[] para = new SQLiteParameter[] {
                    new SQLiteParameter("@GoodsID", id_),
                    new SQLiteParameter("@GoodsName0", txtName0.Text),
                    new SQLiteParameter("@GoodsName1", txtName1.Text),
                    new SQLiteParameter("@MinusPoint", point),
                    new SQLiteParameter("@MaxNum", maxNum) };
                if (id_ == "")
                {
                    // CAST compares the ids as numbers: with GoodsIDs "3" and "10" the text
                    // maximum would be "3", but the integer maximum is 10, so the new row gets 11.
                    SQL = "INSERT INTO TBGetPoint (GoodsID,GoodsName0,GoodsName1,MinusPoint,MaxNum) "
                        + "SELECT IFNULL(MAX(CAST(GoodsID AS INTEGER)),0)+1,@GoodsName0,@GoodsName1,@MinusPoint,@MaxNum FROM TBGetPoint";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, SQL, para);
                    MessageBox.Show("兑分物品新建成功！");
                }
                else
                {
                    SQL = "UPDATE TBGetPoint SET GoodsName0=@GoodsName0,GoodsName1=@GoodsName1,MinusPoint=@MinusPoint,MaxNum=@MaxNum WHERE GoodsID=@GoodsID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, SQL, para);
                    MessageBox.Show("兑分物品修改成功！");
                }
                // Also runs after an update, so the edited row stops being the target of the next
                // Save.
                GetGoodsInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // With no current row the click does nothing, without asking.
                if (gvGoods.CurrentRow == null)
                {
                    return;
                }
                if (MessageBox.Show("您确定要删除当前兑分物品吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    SQL = "DELETE FROM TBGetPoint WHERE GoodsID=@GoodsID";
                    // Deletes the grid's current row, not id_, so it works even after Add has
                    // cleared the boxes.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, SQL, new SQLiteParameter("@GoodsID", gvGoods.CurrentRow.Cells["GoodsID"].Value.ToString()));
                    GetGoodsInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            // Any edit of the Chinese name replaces the foreign name, so the foreign name is typed
            // last.
            txtName1.Text = txtName0.Text;
        }

        private void InitializeComponent()
        {
            this.gvGoods = new System.Windows.Forms.DataGridView();
            this.lbName0 = new System.Windows.Forms.Label();
            this.lbName1 = new System.Windows.Forms.Label();
            this.lbPoint = new System.Windows.Forms.Label();
            this.lbMaxNum = new System.Windows.Forms.Label();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.txtPoint = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.txtMaxNum = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.btnAdd = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.btnDel = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            ((System.ComponentModel.ISupportInitialize)(this.gvGoods)).BeginInit();
            this.SuspendLayout();
            // 
            // gvGoods
            // 
            this.gvGoods.AllowUserToAddRows = false;
            this.gvGoods.AllowUserToDeleteRows = false;
            this.gvGoods.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gvGoods.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvGoods.Location = new System.Drawing.Point(5, 5);
            this.gvGoods.MultiSelect = false;
            this.gvGoods.Name = "gvGoods";
            this.gvGoods.ReadOnly = true;
            this.gvGoods.RowHeadersVisible = false;
            this.gvGoods.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvGoods.Size = new System.Drawing.Size(400, 200);
            this.gvGoods.TabIndex = 0;
            this.gvGoods.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gvGoods_CellClick);
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(3, 218);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(120, 15);
            this.lbName0.Text = "物品名称(中)";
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
            this.lbName1.Text = "物品名称(外)";
            this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName1
            // 
            this.txtName1.Location = new System.Drawing.Point(130, 242);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(275, 21);
            this.txtName1.TabIndex = 2;
            // 
            // lbPoint
            // 
            this.lbPoint.Location = new System.Drawing.Point(3, 272);
            this.lbPoint.Name = "lbPoint";
            this.lbPoint.Size = new System.Drawing.Size(120, 15);
            this.lbPoint.Text = "减扣积分";
            this.lbPoint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPoint
            // 
            this.txtPoint.Location = new System.Drawing.Point(130, 269);
            this.txtPoint.Name = "txtPoint";
            this.txtPoint.Size = new System.Drawing.Size(275, 21);
            this.txtPoint.TabIndex = 3;
            // 
            // lbMaxNum
            // 
            this.lbMaxNum.Location = new System.Drawing.Point(3, 299);
            this.lbMaxNum.Name = "lbMaxNum";
            this.lbMaxNum.Size = new System.Drawing.Size(120, 15);
            this.lbMaxNum.Text = "最大数量";
            this.lbMaxNum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtMaxNum
            // 
            this.txtMaxNum.Location = new System.Drawing.Point(130, 296);
            this.txtMaxNum.Name = "txtMaxNum";
            this.txtMaxNum.Size = new System.Drawing.Size(275, 21);
            this.txtMaxNum.TabIndex = 4;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(138, 330);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(87, 29);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "新  建";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(228, 330);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "保  存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(318, 330);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(87, 29);
            this.btnDel.TabIndex = 7;
            this.btnDel.Text = "删  除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // GetPointS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(410, 368);
            this.Controls.Add(this.gvGoods);
            this.Controls.Add(this.lbName0);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.txtName1);
            this.Controls.Add(this.lbPoint);
            this.Controls.Add(this.txtPoint);
            this.Controls.Add(this.lbMaxNum);
            this.Controls.Add(this.txtMaxNum);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnDel);
            this.Name = "GetPointS";
            this.Text = "兑分物品管理";
            this.Load += new System.EventHandler(this.GetPointS_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gvGoods)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
