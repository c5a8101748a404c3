/*
 * Lists settled bills from TBCheckIn for one counter, filtered by bill or table text and an
 * hour-level date range, and shows the line items of the selected bill. On load the counter list
 * is filled and the range is set from midnight today to now; then GetConsumMain fills the master
 * grid and GetConsumList fills the detail grid. GetConsumList reads the master grid's current row,
 * so it must run after GetConsumMain. The quick-date panel's labels set both pickers and re-query.
 * Every query is built in the shared sql field.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.TotalCount
{
    public partial class QueryCheckOutM : BaseForm
    {
        /// <summary>
        /// Shared query text. Each method assigns it in full before running it, so nothing carries
        /// over between calls.
        /// </summary>
        string sql = "";
        public QueryCheckOutM()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QueryCheckOutM_Load(object sender, EventArgs e)
        {
            try
            {
                // Formats today's date with a 00:00:00 time and parses it back, so a time such as
                // 14:37 becomes midnight of the same day.
                this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                this.dtDate2.Value = DateTime.Now;

                //初始化收银台
                this.sql = "SELECT '吧台'||EndCounterID CounterName,EndCounterID FROM TBCheckIn WHERE EndCounterID<>0 GROUP BY EndCounterID";
                // The query returns one row per distinct non-zero EndCounterID among the
                // check-ins, with a display name built by SQL string concatenation.
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, this.sql);
                // With no counters found, a single counter 0 row is added so that cmbCount still
                // has a SelectedValue, which GetConsumMain converts to text.
                if (dt.Rows.Count == 0)
                {
                    DataRow dr = dt.NewRow();
                    dr["CounterName"] = "吧台0";
                    dr["EndCounterID"] = "0";
                    dt.Rows.Add(dr);
                }
                this.cmbCount.DataSource = dt;
                this.cmbCount.DisplayMember = "CounterName";
                this.cmbCount.ValueMember = "EndCounterID";

                // Order matters: the detail query uses the master grid's current row.
                GetConsumMain();
                GetConsumList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取主表信息
        /// </summary>
        private void GetConsumMain()
        {
            try
            {
                // Single quotes are doubled so the typed text can sit inside the quoted LIKE
                // literals; empty text gives '%%' and matches every bill.
                string id = this.txtID.Text.Replace("'", "''");
                // Keeps only settled bills (IsSettle=1) at the chosen counter. The time filter
                // compares text: StrTime's first 13 characters with '-' and ' ' removed, so
                // "YYYY-MM-DD HH:mm:ss" becomes "YYYYMMDDHH", against each picker formatted the
                // same way. Both bounds are inclusive to the hour. SettleType codes 0 to 5 map to
                // labels (any other code gives NULL), Invoice 0 shows 否 and anything else 是, and
                // the newest EndTime comes first.
                this.sql = "SELECT InputID,TableID,StrTime,ConsumPrice," +
                "CASE SettleType WHEN 0 THEN '正常' WHEN 1 THEN '任意定价' WHEN 2 THEN '免单' WHEN 3 THEN '退单' " +
                "WHEN 4 THEN '一台多开直接结账' WHEN 5 THEN '一台多开手动结账' END SettleType1,EndTime,CASE Invoice WHEN 0 THEN '否' ELSE '是' END Invoice,Memos,GroupID " +
                "FROM TBCheckIn WHERE IsSettle=1 AND EndCounterID="+this.cmbCount.SelectedValue.ToString()+" AND " +
                "(InputID LIKE '%" + id + "%' OR TableID LIKE '%" + id + "%') AND " +
                "  REPLACE(REPLACE(SUBSTR(StrTime, 1, 13), '-', ''), ' ', '')>='" + this.dtDate1.Value.ToString("yyyyMMddHH") +
                "' AND  REPLACE(REPLACE(SUBSTR(StrTime,1, 13), '-', ''), ' ', '')<='" + this.dtDate2.Value.ToString("yyyyMMddHH") + "'"+
                " ORDER BY EndTime DESC";
                // The column aliases match the grid columns' DataPropertyName values; the
                // designer's summary row totals ConsumPrice.
                this.gvManifest.DataSource = SqlHelper.ExecuteTables(CommandType.Text, this.sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取明细
        /// </summary>
        private void GetConsumList()
        {
            try
            {
                // With no master row selected, the detail grid is cleared instead of queried.
                if (this.gvManifest.SelectedRows.Count == 0) 
                {
                    this.gvConsum.DataSource = null;
                    return;
                }
                #region 查询餐单下的消费记录
                // An empty GroupID means a single bill; otherwise every bill that shares the group
                // is shown.
                if (this.gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim() == "")
                {
                    // Names come from correlated subqueries, with ParamInfo.LANGUAGE_FLAG appended
                    // as a suffix to each name column. Price is ZPrice*Counts*CountFlag, and
                    // BuyFlagName looks up the first character of BuyFlag in the 'BuyFlag' list of
                    // TBComboList.
                    this.sql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBEndConsumList.InputID) TableID1,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,SPrice,ZPrice, " +
            "Counts,ZPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText " +
            "FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit " +
            "WHERE UnitID=TBEndConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBEndConsumList.ClassID) ClassName," +
            "BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBEndConsumList.InUser) InUser " +
            "FROM TBEndConsumList WHERE InputID='" + this.gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Replace("'", "''") + "' ORDER BY OrderNo";
                }
                #endregion
                else
                {
                    #region 合并了餐单
                    // First gathers the InputID of every bill in the same group.
                    this.sql = "SELECT InputID FROM TBCheckIn WHERE GroupID='" + this.gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text,this.sql);
                    // Same column list as the single-bill query; the loop below completes the
                    // WHERE clause.
                    this.sql = "SELECT " +
         " (SELECT TableID FROM TBCheckIn WHERE InputID=TBEndConsumList.InputID) TableID1,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,SPrice,ZPrice, " +
         "Counts,ZPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText " +
         "FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit " +
         "WHERE UnitID=TBEndConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBEndConsumList.ClassID) ClassName," +
         "BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBEndConsumList.InUser) InUser " +
         "FROM TBEndConsumList WHERE ";
                
                    // Appends one "InputID='x' OR " term per grouped bill, e.g. bills A and B give
                    // "InputID='A' OR InputID='B' OR ".
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        this.sql = this.sql + "InputID='" + dt.Rows[i]["InputID"].ToString().Replace("'", "''") + "' OR ";
                    }
                    // Drops the trailing "OR " (three characters), leaving "... InputID='B' ".
                    this.sql = this.sql.Substring(0, this.sql.Length - 3);
                    // Sorting by table first keeps each merged table's items together, in entry
                    // order.
                    this.sql = this.sql + " ORDER BY TableID1,OrderNo";
                    #endregion
                }
                // Failures in this method are shown in a message box, not rethrown.
                this.gvConsum.DataSource = SqlHelper.ExecuteTables(CommandType.Text, this.sql);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Restores the normal search-button image when the pointer leaves.
        /// </summary>
        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            this.btnFind.BackgroundImage = Properties.Resources.btnFind0;
        }

        /// <summary>
        /// Shows the hover image while the pointer is over the search button.
        /// </summary>
        private void btnFind_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnFind.BackgroundImage = Properties.Resources.btnFind12;
        }
        

        /// <summary>
        /// When the search button receives focus, focus moves straight on to the bill-number box.
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            this.txtID.Focus();
        }

        /// <summary>
        /// Shows the quick-date panel, which the designer hides, above the grids; label_Click hides
        /// it again.
        /// </summary>
        private void btnDate_Click(object sender, EventArgs e)
        {
            try
            {
                this.pnlDate.Visible = true;
                this.pnlDate.BringToFront();
                this.pnlDate.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets all seven quick-date labels to white, then highlights the one under the pointer.
        /// </summary>
        private void label_MouseMove(object sender, MouseEventArgs e)
        {
            this.lbToDay.BackColor = Color.White;
            this.lbYesterday.BackColor = Color.White;
            this.lbQianDay.BackColor = Color.White;
            this.lbWeek1.BackColor = Color.White;
            this.lbMonth1.BackColor = Color.White;
            this.lbMonth2.BackColor = Color.White;
            this.lbMonth3.BackColor = Color.White;
            ((Label)sender).BackColor = Color.Gainsboro;
        }

        /// <summary>
        /// Each label sets both pickers and reloads the master grid. End times use 23:00 because
        /// the filter works by hour, so hour 23 is fully included.
        /// </summary>
        private void label_Click(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
        
            if (lb.Name == "lbToDay")
            {
                this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbYesterday")
            {
                this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 00:00:00"));
                this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbQianDay")
            {
                this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd 00:00:00"));
                this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbWeek1")
            {
                this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd 00:00:00"));
                this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbMonth1")
            {
                // From the same day one month ago up to the end of today.
                this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd 00:00:00"));
                this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbMonth2")
            {
                // From the first of the current month up to the end of today.
                this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01 00:00:00"));
                this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbMonth3")
            {
                // Previous month: the first of this month at 23:00 minus one day gives the last
                // day of the previous month at 23:00.
                this.dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-01 00:00:00"));
                this.dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01 23:00:00")).AddDays(-1);
                GetConsumMain();
            }
            // Runs for every label, recognised or not: the panel closes and the details reload for
            // whatever master row is now current.
            this.pnlDate.Visible = false;
            this.GetConsumList();
        }

        /// <summary>
        /// Manual search: master grid first, then details for its current row.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                GetConsumMain();
                GetConsumList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Clicking a bill cell reloads its line items.
        /// </summary>
        private void gvManifest_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (this.gvManifest.SelectedRows.Count == 0) { return; }
                GetConsumList();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// 导Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExcel_Click(object sender, EventArgs e)
        {
            // Exports only the master grid, not the line items.
            TortaVo.RENRONIX.Common.Function.DataGridViewToExcel.DataGridviewShowToExcel(this.gvManifest, false);
        }

        /// <summary>
        /// Restores the normal export-button image when the pointer leaves.
        /// </summary>
        private void btnExcel_MouseLeave(object sender, EventArgs e)
        {
            this.btnExcel.BackgroundImage = Properties.Resources.btnExcel0;
        }

        /// <summary>
        /// Shows the hover image while the pointer is over the export button.
        /// </summary>
        private void btnExcel_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnExcel.BackgroundImage = Properties.Resources.btnExcel1;
        }

    }
}
