/*
 * Lists the tables in use (TableState 2) and the free tables (TableState 1) when the form loads,
 * and on 确定 moves the bills of the picked used table to the picked free one. The rows bound to the
 * two lists carry the old table's bill fields, and btnOK_Click copies them from there to the new
 * table, so the lists must be filled before a click. The move runs as separate statements in a
 * fixed order: re-point TBCheckIn, log the change, fill the new table, then reset the old one.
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
    /// 餐台更换: moves the guests and open bills of a table in use to a free table, with the same
    /// statements as the terminal request in TouchInfo.ChangeTable. An empty id opens the dialog
    /// with no table chosen in advance.
    /// </summary>
    public class ChangeTable : BaseForm
    {
        /// <summary>
        /// Holds each statement in turn; the load handler and the click handler both reuse it.
        /// </summary>
        string sql_ = "";
        /// <summary>
        /// The table to select in lstOld on load.
        /// </summary>
        private string id_ = "";

        private Label lbOld;
        private Label lbNew;
        private ListBox lstOld;
        private ListBox lstNew;
        private Button btnOK;
        private Button btnCancel;

        public ChangeTable(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        private void InitializeComponent()
        {
            this.lbOld = new Label();
            this.lbNew = new Label();
            this.lstOld = new ListBox();
            this.lstNew = new ListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lbOld.Location = new System.Drawing.Point(12, 9);
            this.lbOld.Size = new System.Drawing.Size(180, 24);
            this.lbOld.Text = "原餐台（使用中）";
            this.lbNew.Location = new System.Drawing.Point(210, 9);
            this.lbNew.Size = new System.Drawing.Size(180, 24);
            this.lbNew.Text = "新餐台（空闲）";

            this.lstOld.Font = new System.Drawing.Font("宋体", 14F);
            this.lstOld.Location = new System.Drawing.Point(12, 36);
            this.lstOld.Size = new System.Drawing.Size(180, 300);
            this.lstNew.Font = new System.Drawing.Font("宋体", 14F);
            this.lstNew.Location = new System.Drawing.Point(210, 36);
            this.lstNew.Size = new System.Drawing.Size(180, 300);

            this.btnOK.Location = new System.Drawing.Point(190, 350);
            this.btnOK.Size = new System.Drawing.Size(95, 36);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(295, 350);
            this.btnCancel.Size = new System.Drawing.Size(95, 36);
            this.btnCancel.Text = "取消";

            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(404, 400);
            this.Controls.Add(this.lbOld);
            this.Controls.Add(this.lbNew);
            this.Controls.Add(this.lstOld);
            this.Controls.Add(this.lstNew);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "ChangeTable";
            this.Text = "餐台更换";
            this.Load += new EventHandler(this.ChangeTable_Load);
            this.ResumeLayout(false);
        }

        private void ChangeTable_Load(object sender, EventArgs e)
        {
            try
            {
                // OpenType comes from the table's type through TableType; the bill fields are read
                // here so btnOK_Click needs no second query.
                sql_ = "SELECT TableID,InputID,UserID,BookingID,Amount,CheckInTime,Deposit,(SELECT OpenType FROM TBTableType WHERE TypeID=TableType) OpenType FROM TBTableList WHERE TableState=2 ORDER BY OrderID";
                lstOld.DisplayMember = "TableID";
                lstOld.ValueMember = "TableID";
                lstOld.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql_);

                sql_ = "SELECT TableID,(SELECT OpenType FROM TBTableType WHERE TypeID=TableType) OpenType FROM TBTableList WHERE TableState=1 ORDER BY OrderID";
                lstNew.DisplayMember = "TableID";
                lstNew.ValueMember = "TableID";
                lstNew.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql_);

                // lstOld's values are TableIDs, so a matching id selects that row.
                if (id_ != "")
                {
                    lstOld.SelectedValue = id_;
                }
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
                // SelectedItem is null when a list is empty or nothing is picked.
                if (lstOld.SelectedItem == null || lstNew.SelectedItem == null)
                {
                    ShowMessge(1, "请选择原餐台和新餐台！");
                    return;
                }
                DataRow drOld = ((DataRowView)lstOld.SelectedItem).Row;
                DataRow drNew = ((DataRowView)lstNew.SelectedItem).Row;
                string idOld = drOld["TableID"].ToString();
                string idNew = drNew["TableID"].ToString();
                // The bills of the two kinds of table are moved in different ways below.
                if (drOld["OpenType"].ToString().Trim() != drNew["OpenType"].ToString().Trim())
                {
                    // For example an old table of OpenType "0" and a new one of "1" stop here,
                    // before anything is written.
                    ShowMessge(1, "因2个餐台的付款方式不一致，不能进行转台！");
                    return;
                }

                //转台操作
                if (drNew["OpenType"].ToString().Trim() == "0")
                {
                    // A table of OpenType "0" moves only the bill whose InputID its TBTableList
                    // row holds.
                    sql_ = "UPDATE TBCheckIn SET TableID=@TableID WHERE InputID=@InputID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@TableID", idNew), new SQLiteParameter("@InputID", drOld["InputID"].ToString()) });
                }
                else
                {
                    // Other types move every bill of the old table not yet closed (IsSettle<>1);
                    // closed bills keep the old TableID.
                    sql_ = "UPDATE TBCheckIn SET TableID=@TableID WHERE TableID=@TableIDOld AND IsSettle<>1";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@TableID", idNew), new SQLiteParameter("@TableIDOld", idOld) });
                }

                //操作日志
                SQLiteParameter[] paramsLog = new SQLiteParameter[5];
                paramsLog[0] = new SQLiteParameter("@FromTable", idOld);
                paramsLog[1] = new SQLiteParameter("@ToTable", idNew);
                paramsLog[2] = new SQLiteParameter("@InputID", drOld["InputID"].ToString());
                paramsLog[3] = new SQLiteParameter("@UserID", ParamInfo.USER_ID);
                paramsLog[4] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                sql_ = "INSERT INTO TBTableChange (FromTable,ToTable,InputID,UserID,InDate)VALUES(@FromTable,@ToTable,@InputID,@UserID,@InDate)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, paramsLog);

                //新餐台
                SQLiteParameter[] paramsTable = new SQLiteParameter[8];
                paramsTable[0] = new SQLiteParameter("@InputID", drOld["InputID"].ToString());
                paramsTable[1] = new SQLiteParameter("@BookingID", drOld["BookingID"].ToString());
                paramsTable[2] = new SQLiteParameter("@Amount", drOld["Amount"].ToString());
                // A CheckInTime that does not parse throws here, after the bill and log statements
                // have already run; the catch then shows the message.
                paramsTable[3] = new SQLiteParameter("@CheckInTime", Convert.ToDateTime(drOld["CheckInTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"));
                paramsTable[4] = new SQLiteParameter("@UserID", drOld["UserID"].ToString());
                // State 2 is the in-use state that lstOld lists.
                paramsTable[5] = new SQLiteParameter("@TableState", "2");
                paramsTable[6] = new SQLiteParameter("@TableID", idNew);
                paramsTable[7] = new SQLiteParameter("@Deposit", drOld["Deposit"].ToString());
                sql_ = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,BookingID=@BookingID,Amount=@Amount,CheckInTime=@CheckInTime,UserID=@UserID,Deposit=@Deposit WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, paramsTable);

                //清除旧台
                paramsTable = new SQLiteParameter[6];
                // The old table goes back to state 1 with empty ids and zero Amount and Deposit;
                // its CheckInTime and UserID are left as they were.
                paramsTable[0] = new SQLiteParameter("@InputID", "");
                paramsTable[1] = new SQLiteParameter("@BookingID", "");
                paramsTable[2] = new SQLiteParameter("@Amount", "0");
                paramsTable[3] = new SQLiteParameter("@TableState", "1");
                paramsTable[4] = new SQLiteParameter("@TableID", idOld);
                paramsTable[5] = new SQLiteParameter("@Deposit", "0");
                sql_ = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,BookingID=@BookingID,Amount=@Amount,Deposit=@Deposit WHERE TableID=@TableID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, paramsTable);

                ShowMessge(1, "餐台更换成功！");
                // OK tells the caller the tables changed; 取消 closes with Cancel through
                // CancelButton.
                DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // On any failure the dialog stays open.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
