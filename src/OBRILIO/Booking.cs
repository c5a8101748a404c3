/*
 * Shows the open bookings and reloads the list whenever BookingS closes with OK or a cancel has
 * run. New passes an empty ID to BookingS, edit passes the selected row's first column. Cancelling
 * runs three updates in a fixed order: free the tables still reserved, clear every table's link,
 * then close the booking with the cancel time.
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
    /// 宴席预定: the list of open bookings (BookingFlag 1). New and edit open BookingS; cancel
    /// frees the booked tables and marks the booking with flag 3 (1 open, 2 seated by CheckInB).
    /// </summary>
    public class Booking : BaseForm
    {
        string sql_ = "";

        private DataGridView gvBooking;
        private Button btnNew;
        private Button btnEdit;
        private Button btnDel;
        private Button btnClose;

        public Booking()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.gvBooking = new DataGridView();
            this.btnNew = new Button();
            this.btnEdit = new Button();
            this.btnDel = new Button();
            this.btnClose = new Button();
            this.SuspendLayout();

            this.gvBooking.AllowUserToAddRows = false;
            this.gvBooking.AllowUserToDeleteRows = false;
            this.gvBooking.ReadOnly = true;
            this.gvBooking.RowHeadersVisible = false;
            this.gvBooking.MultiSelect = false;
            this.gvBooking.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvBooking.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.gvBooking.RowTemplate.Height = 32;
            this.gvBooking.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvBooking.Location = new System.Drawing.Point(12, 12);
            this.gvBooking.Size = new System.Drawing.Size(760, 380);

            this.btnNew.Location = new System.Drawing.Point(376, 404);
            this.btnNew.Size = new System.Drawing.Size(95, 40);
            this.btnNew.Text = "新建预订";
            this.btnNew.Click += new EventHandler(this.btnNew_Click);

            this.btnEdit.Location = new System.Drawing.Point(476, 404);
            this.btnEdit.Size = new System.Drawing.Size(95, 40);
            this.btnEdit.Text = "修改预订";
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);

            this.btnDel.Location = new System.Drawing.Point(576, 404);
            this.btnDel.Size = new System.Drawing.Size(95, 40);
            this.btnDel.Text = "取消预订";
            this.btnDel.Click += new EventHandler(this.btnDel_Click);

            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(676, 404);
            this.btnClose.Size = new System.Drawing.Size(95, 40);
            this.btnClose.Text = "关闭";

            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(784, 456);
            this.Controls.Add(this.gvBooking);
            this.Controls.Add(this.btnNew);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnClose);
            this.Name = "Booking";
            this.Text = "宴席预定";
            this.Load += new EventHandler(this.Booking_Load);
            this.ResumeLayout(false);
        }

        private void Booking_Load(object sender, EventArgs e)
        {
            try
            {
                GetBookingInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void GetBookingInfo()
        {
            // Only open bookings are listed, earliest time first; 预订号 is the first column, which
            // edit and cancel read by index.
            sql_ = "SELECT BookingID 预订号,GuestName 客人名称,Tel 联系电话,GuestCount 人数,StrTime 预订时间,Tables 餐台,Deposit 押金,Remark 备注 FROM TBBookingMain WHERE BookingFlag=1 ORDER BY StrTime";
            gvBooking.DataSource = SqlHelper.ExecuteTables(CommandType.Text, sql_);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            try
            {
                // The list reloads only when BookingS returns OK; a cancelled dialog leaves it as
                // it is.
                if (new BookingS("").ShowDialog() == DialogResult.OK)
                {
                    GetBookingInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvBooking.SelectedRows.Count == 0)
                {
                    return;
                }
                if (new BookingS(gvBooking.SelectedRows[0].Cells[0].Value.ToString()).ShowDialog() == DialogResult.OK)
                {
                    GetBookingInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvBooking.SelectedRows.Count == 0)
                {
                    return;
                }
                // Nothing changes unless the answer is Yes.
                if (ShowMessge(1, "您确定要取消此预订吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    return;
                }
                string id = gvBooking.SelectedRows[0].Cells[0].Value.ToString();
                // Booked tables go back to free; a table already opened only loses the link.
                sql_ = "UPDATE TBTableList SET TableState=1 WHERE BookingID=@BookingID AND TableState=3";
                // This must run before the link is cleared, since it finds the tables by
                // BookingID; in the other order no table would match and reserved tables would
                // stay in state 3.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@BookingID", id) });
                sql_ = "UPDATE TBTableList SET BookingID='' WHERE BookingID=@BookingID";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@BookingID", id) });
                sql_ = "UPDATE TBBookingMain SET EndTime=@EndTime,BookingFlag=3 WHERE BookingID=@BookingID";
                // EndTime records the cancel moment as formatted text; flag 3 drops the booking
                // from the list on the reload below.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql_, new SQLiteParameter[] { new SQLiteParameter("@EndTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")), new SQLiteParameter("@BookingID", id) });
                GetBookingInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
