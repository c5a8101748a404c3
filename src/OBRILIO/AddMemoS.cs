/*
 * Shows a small dialog for picking a remark from rows of the TBRemark table, filtered by a remark
 * type, and optionally a quantity. The constructor stores the type and quantity strings, Load uses
 * them to show or hide the quantity spinner and fill the combo box, and the OK click writes the
 * choices into shared ParamInfo fields. Callers read those fields after the dialog closes with
 * DialogResult.OK.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class AddMemoS : Form
    {
        public AddMemoS(string flag,string num)
        {
            InitializeComponent();
            flag_ = flag;
            num_ = num;
        }

        // A closed dialog lets go of its owner here, not in the collector's finalizer (see BaseForm).
        protected override void OnHandleDestroyed(EventArgs e)
        {
            base.OnHandleDestroyed(e);
            if (!RecreatingHandle)
            {
                Owner = null;
            }
        }

        string flag_ = "0";
        string num_ = "0";

        private void AddMemoS_Load(object sender, EventArgs e)
        {
            try
            {
                // A quantity of "0" hides the spinner; any other value must parse as a number, or
                // Convert throws and the catch shows the message before the list is loaded.
                if (num_ == "0")
                {
                    lbBack.Visible = false;
                    upBack.Visible = false;
                }
                else
                {
                    lbBack.Visible = true;
                    upBack.Visible = true;
                    // Maximum is set before Value so the value fits the range; for example, "3"
                    // gives a range of 1 to 3 starting at 3.
                    upBack.Maximum = Convert.ToDecimal(num_);
                    upBack.Minimum = 1;
                    upBack.Value = Convert.ToDecimal(num_);
                }

                // The language suffix picks the column, and the alias keeps the name RemarkName so
                // DisplayMember works for every language.
                string sql = "SELECT RemarkName"+ ParamInfo.LANGUAGE_FLAG + " RemarkName FROM TBRemark WHERE RemarkType=" + Convert.ToInt32(flag_);
                cmbMemo.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql);
                cmbMemo.DisplayMember = "RemarkName";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnMemo_Click(object sender, EventArgs e)
        {
            try
            {
                // Text is read rather than the selected item, so typed text is accepted as well.
                ParamInfo.ADD_MEMO = cmbMemo.Text;

                // When the quantity is "0", BACK_NUM is not written and keeps whatever value it
                // had before.
                if (num_ != "0")
                {
                    ParamInfo.BACK_NUM = upBack.Value.ToString("0");
                }

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
    }
}
