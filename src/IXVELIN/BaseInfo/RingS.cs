/*
 * Fills two text boxes from one TBServiceRing row when an id is given, then saves them back: an
 * empty id_ inserts a row with the next numeric RingID, and any other id_ updates that row. id_ is
 * set once in the constructor and read by both the Load handler and the Save click, so it fixes
 * the mode for the form's whole life. The Chinese name is required, and an empty foreign name
 * takes the Chinese one.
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
    /// Create or edit form for one TBServiceRing row, opened by RingM. An empty id creates a new
    /// service bell, any other value edits that RingID.
    /// </summary>
    public class RingS : BaseForm
    {
        string strSql = "";
        private string id_ = "";
        private Label lbName0;
        private Label lbName1;
        private TextBox txtName0;
        private TextBox txtName1;
        private ImageButton btnSave;

        public RingS(string id)
        {
            InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                GetLanguage(this);
            }
            // Set after InitializeComponent but before the form is shown, so RingS_Load and
            // btnSave_Click both see it.
            id_ = id;
        }

        private void RingS_Load(object sender, EventArgs e)
        {
            try
            {
                if (id_ != "")
                {
                    strSql = "SELECT RingName0,RingName1 FROM TBServiceRing WHERE RingID=@RingID";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql, new SQLiteParameter("@RingID", id_));
                    if (dt.Rows.Count > 0)
                    {
                        // The Chinese name is assigned first because its TextChanged handler
                        // copies it into txtName1, and the next line then overwrites that copy
                        // with the stored foreign name.
                        txtName0.Text = dt.Rows[0]["RingName0"].ToString();
                        txtName1.Text = dt.Rows[0]["RingName1"].ToString();
                    }
                }
                txtName0.Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the check trims, so a name of spaces alone is rejected, but a saved name
                // keeps any surrounding spaces.
                if (txtName0.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入中文服务铃名称！");
                    txtName0.Focus();
                    return;
                }
                if (txtName1.Text.Trim() == "")
                {
                    txtName1.Text = txtName0.Text;
                }
                SQLiteParameter[] para = new SQLiteParameter[] {
                    new SQLiteParameter("@RingID", id_),
                    new SQLiteParameter("@RingName0", txtName0.Text),
                    new SQLiteParameter("@RingName1", txtName1.Text) };
                if (id_ == "")
                {
                    // RingM deletes by the number in RingID, so a new bell takes the highest number
                    // plus one.
                    strSql = "INSERT INTO TBServiceRing (RingID,RingName0,RingName1) "
                           + "SELECT IFNULL(MAX(CAST(RingID AS INTEGER)),0)+1,@RingName0,@RingName1 FROM TBServiceRing";
                    // With RingIDs 1, 2 and 7 the new row gets 8, and IFNULL gives 1 on an empty
                    // table.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, para);
                    ShowMessge(6, "服务铃信息新建成功！");
                    // The form stays open for the next bell.
                    txtName0.Text = "";
                    txtName1.Text = "";
                    txtName0.Focus();
                }
                else
                {
                    strSql = "UPDATE TBServiceRing SET RingName0=@RingName0,RingName1=@RingName1 WHERE RingID=@RingID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, para);
                    ShowMessge(6, "服务铃信息修改成功！");
                    // Unlike a new bell, an edit ends the form's work.
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Common.Consts.SYSTEM_ERROR_INFO, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Every change of the Chinese name overwrites the foreign name, so a foreign name must be
        /// typed after the Chinese one.
        /// </summary>
        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            txtName1.Text = txtName0.Text;
        }

        private void InitializeComponent()
        {
            this.lbName0 = new System.Windows.Forms.Label();
            this.lbName1 = new System.Windows.Forms.Label();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.SuspendLayout();
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(3, 18);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(120, 15);
            this.lbName0.Text = "服务铃名称(中)";
            this.lbName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName0
            // 
            this.txtName0.Location = new System.Drawing.Point(130, 15);
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new System.Drawing.Size(173, 21);
            this.txtName0.TabIndex = 1;
            this.txtName0.TextChanged += new System.EventHandler(this.txtName0_TextChanged);
            // 
            // lbName1
            // 
            this.lbName1.Location = new System.Drawing.Point(3, 48);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new System.Drawing.Size(120, 15);
            this.lbName1.Text = "服务铃名称(外)";
            this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName1
            // 
            this.txtName1.Location = new System.Drawing.Point(130, 45);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(173, 21);
            this.txtName1.TabIndex = 2;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(216, 80);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保  存";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // RingS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(320, 120);
            this.Controls.Add(this.lbName0);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.txtName1);
            this.Controls.Add(this.btnSave);
            this.Name = "RingS";
            this.Text = "服务铃管理";
            this.Load += new System.EventHandler(this.RingS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
