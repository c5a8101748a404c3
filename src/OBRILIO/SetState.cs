/*
 * Lets the operator switch one table between the two states listed in TBComboList with values '1'
 * and '4'. The Load handler fills the combo, then reads the table's current TableState and selects
 * it. If the table is missing or in any other state, it disables OK instead. OK writes the
 * selected value back by TableID and returns OK.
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
    /// 状态设置: stops a free table (state 4) or frees a stopped one (state 1). Tables in use or
    /// booked keep their state. Cancel returns No so MainT skips the reload.
    /// </summary>
    public class SetState : BaseForm
    {
        string sql_ = "";
        private string id_ = "";

        private Label lbTable;
        private ComboBox cmbState;
        private Button btnOK;
        private Button btnCancel;

        public SetState(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        private void InitializeComponent()
        {
            this.lbTable = new Label();
            this.cmbState = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lbTable.Location = new System.Drawing.Point(20, 20);
            this.lbTable.Size = new System.Drawing.Size(240, 24);

            this.cmbState.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbState.Location = new System.Drawing.Point(20, 54);
            this.cmbState.Size = new System.Drawing.Size(240, 24);

            this.btnOK.Location = new System.Drawing.Point(60, 100);
            this.btnOK.Size = new System.Drawing.Size(95, 36);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = DialogResult.No;
            this.btnCancel.Location = new System.Drawing.Point(165, 100);
            this.btnCancel.Size = new System.Drawing.Size(95, 36);
            this.btnCancel.Text = "取消";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(280, 150);
            this.Controls.Add(this.lbTable);
            this.Controls.Add(this.cmbState);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "SetState";
            this.Text = "状态设置";
            this.Load += new EventHandler(this.SetState_Load);
            this.ResumeLayout(false);
        }

        private void SetState_Load(object sender, EventArgs e)
        {
            try
            {
                lbTable.Text = "餐台号：" + id_;
                // Appending ParamInfo.LANGUAGE_FLAG picks a language-specific text column, aliased
                // back to ItemText so DisplayMember works for any language.
                sql_ = "SELECT ItemValue,ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='TableState' AND (ItemValue='1' OR ItemValue='4') ORDER BY ItemSort";
                cmbState.DisplayMember = "ItemText";
                cmbState.ValueMember = "ItemValue";
                cmbState.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql_);

                sql_ = "SELECT TableState FROM TBTableList WHERE TableID=@TableID";
                object obj = SqlHelper.ExecuteScalar(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@TableID", id_) });
                // Only a free or stopped table can change here; a table in use or booked still
                // has a bill or a booking on it.
                if (obj == null || (obj.ToString() != "1" && obj.ToString() != "4"))
                {
                    ShowMessge(1, "只有空闲或停用的餐台才能设置状态！");
                    btnOK.Enabled = false;
                    return;
                }
                // Selecting the current value means OK pressed without a change writes the same
                // state back.
                cmbState.SelectedValue = obj.ToString();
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
                sql_ = "UPDATE TBTableList SET TableState=@TableState WHERE TableID=@TableID";
                // SelectedValue is the ItemValue string bound in Load, so the table is always set
                // to '1' or '4'.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@TableState", cmbState.SelectedValue.ToString()), new SQLiteParameter("@TableID", id_) });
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
