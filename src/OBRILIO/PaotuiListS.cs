/*
 * Shows rows of TBWaimaiList for one key, chosen by flag_: 1 matches the guid column, and anything
 * else matches the openID column. The Load handler builds the query and binds the grid. Only for
 * flag 1 with at least one row does it fill the state combo, runner name and phone from the first
 * row. btnOK_Click then writes those three back by guid, so the edit path relies on key_ being a
 * guid. Both handlers use sql_ only as scratch text.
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
    /// Detail of the delivery list. Flag 1 gets an order guid: the order is shown and its state
    /// and runner can be set. Flag 2 gets a runner's openID: the orders that runner took are
    /// shown. OK (flag 1 only) makes PaotuiList reload.
    /// </summary>
    public class PaotuiListS : BaseForm
    {
        string sql_ = "";
        private int flag_ = 0;
        private string key_ = "";

        private DataGridView gvList;
        private Label lbStates;
        private ComboBox cmbStates;
        private Label lbName;
        private TextBox txtName;
        private Label lbTel;
        private TextBox txtTel;
        private Button btnOK;
        private Button btnCancel;

        public PaotuiListS(int flag, string key)
        {
            InitializeComponent();
            flag_ = flag;
            key_ = key;
        }

        private void InitializeComponent()
        {
            this.gvList = new DataGridView();
            this.lbStates = new Label();
            this.cmbStates = new ComboBox();
            this.lbName = new Label();
            this.txtName = new TextBox();
            this.lbTel = new Label();
            this.txtTel = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.gvList.AllowUserToAddRows = false;
            this.gvList.AllowUserToDeleteRows = false;
            this.gvList.ReadOnly = true;
            this.gvList.RowHeadersVisible = false;
            this.gvList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gvList.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvList.Location = new System.Drawing.Point(12, 12);
            this.gvList.Size = new System.Drawing.Size(600, 200);

            this.lbStates.Location = new System.Drawing.Point(12, 226);
            this.lbStates.Size = new System.Drawing.Size(60, 24);
            this.lbStates.Text = "状态";
            this.cmbStates.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStates.Items.AddRange(new object[] { "未参与", "抢单中", "已抢单", "结束", "取消" });
            this.cmbStates.Location = new System.Drawing.Point(72, 223);
            this.cmbStates.Size = new System.Drawing.Size(110, 24);
            this.lbName.Location = new System.Drawing.Point(192, 226);
            this.lbName.Size = new System.Drawing.Size(60, 24);
            this.lbName.Text = "跑腿人";
            this.txtName.Location = new System.Drawing.Point(252, 223);
            this.txtName.Size = new System.Drawing.Size(130, 24);
            this.lbTel.Location = new System.Drawing.Point(392, 226);
            this.lbTel.Size = new System.Drawing.Size(60, 24);
            this.lbTel.Text = "电话";
            this.txtTel.Location = new System.Drawing.Point(452, 223);
            this.txtTel.Size = new System.Drawing.Size(160, 24);

            this.btnOK.Location = new System.Drawing.Point(412, 262);
            this.btnOK.Size = new System.Drawing.Size(95, 36);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(517, 262);
            this.btnCancel.Size = new System.Drawing.Size(95, 36);
            this.btnCancel.Text = "关闭";

            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 310);
            this.Controls.Add(this.gvList);
            this.Controls.Add(this.lbStates);
            this.Controls.Add(this.cmbStates);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lbTel);
            this.Controls.Add(this.txtTel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "PaotuiListS";
            this.Text = "外卖信息";
            this.Load += new EventHandler(this.PaotuiListS_Load);
            this.ResumeLayout(false);
        }

        private void PaotuiListS_Load(object sender, EventArgs e)
        {
            try
            {
                // Only the column name comes from flag_, and it is one of two fixed words; the key
                // itself is passed as a parameter.
                sql_ = "SELECT InputID 账单号,Tel 电话,Adds 地址,states,paotuiNM 跑腿人,paotuiTel 跑腿电话,inDate 日期 FROM TBWaimaiList WHERE "
                    + (flag_ == 1 ? "guid" : "openID") + "=@Key ORDER BY inDate DESC";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@Key", key_) });
                gvList.DataSource = dt;
                // The raw states number is hidden in the grid but is still read below as the combo
                // index.
                gvList.Columns["states"].Visible = false;
                // Only one order (flag 1) can be edited here.
                if (flag_ != 1 || dt.Rows.Count == 0)
                {
                    lbStates.Visible = false;
                    cmbStates.Visible = false;
                    lbName.Visible = false;
                    txtName.Visible = false;
                    lbTel.Visible = false;
                    txtTel.Visible = false;
                    btnOK.Visible = false;
                    return;
                }
                // The stored states value is used directly as the combo index, so 0 to 4 map in
                // order to the five fixed items. A value outside that range throws and lands in
                // the catch, leaving the name and phone boxes empty.
                cmbStates.SelectedIndex = Convert.ToInt32(dt.Rows[0]["states"]);
                txtName.Text = dt.Rows[0]["跑腿人"].ToString();
                txtTel.Text = dt.Rows[0]["跑腿电话"].ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                sql_ = "UPDATE TBWaimaiList SET states=@states,paotuiNM=@paotuiNM,paotuiTel=@paotuiTel WHERE guid=@guid";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, new SQLiteParameter[] {
                    new SQLiteParameter("@states", cmbStates.SelectedIndex),
                    new SQLiteParameter("@paotuiNM", txtName.Text),
                    new SQLiteParameter("@paotuiTel", txtTel.Text),
                    new SQLiteParameter("@guid", key_) });
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
