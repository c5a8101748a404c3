/*
 * Shows card business records and their item details for a date range and card-number filter.
 * GetConsumMain fills the upper grid gvMain from TBCardBusiness, and GetConsumList then fills
 * gvConsum from TBEndConsumList for the current gvMain row. Every path that changes the range or
 * the filter reloads the upper grid first and the detail grid second, because the detail query
 * reads the row that the reload left current. Labels on pnlDate set preset date ranges.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using TortaVo.RENRONIX.Common;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    public partial class MemberConsumM : Common.Controls.BaseForm
    {
        /// <summary>
        /// Holds the SQL text for both query methods; each method overwrites it before running its
        /// query, so no value carries over between calls.
        /// </summary>
        string strSql = "";
        public MemberConsumM()
        {
            InitializeComponent();
        }

        #region "方法"
        /// <summary>
        /// 窗体Load
        /// </summary>
        private void MemberConsumM_Load(object sender, EventArgs e)
        {
            try
            {
                // The range starts at midnight today and ends now, so the first load covers
                // today's records up to the current hour.
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                dtDate2.Value = DateTime.Now;
                // This must run before GetConsumList, which depends on the rows and selection that
                // this reload leaves in gvMain.
                GetConsumMain();
                GetConsumList();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
 
 
        }
        /// <summary>
        /// 查询消费主表
        /// </summary>
        private void GetConsumMain()
        {
            try
            {
                // Each comparison keeps the first 13 characters of InDate ("yyyy-MM-dd HH"),
                // removes '-' and ' ', and compares the result as text with the picker formatted
                // as "yyyyMMddHH". Matching is therefore by hour, and both ends are inclusive. The
                // card text is matched anywhere in CardID, with each single quote doubled so it
                // stays inside the literal.
                strSql = "SELECT CardID,ShopName,InputID,AmountConsum,AmountMoney,AmountPoint,InDate InDates FROM TBCardBusiness WHERE (Flag=3 or Flag=5) AND CardID LIKE '%" + txtID.Text.Replace("'", "''") + "%'" +
                    " AND REPLACE(REPLACE(SUBSTR(InDate, 1,13), '-', ''), ' ', '')>='" + dtDate1.Value.ToString("yyyyMMddHH") + "'" +
                    " AND  REPLACE(REPLACE(SUBSTR(InDate, 1,13), '-', ''), ' ', '')<='" + dtDate2.Value.ToString("yyyyMMddHH") + "'" +
                    " ORDER BY InDate DESC";
                // Binds the returned table directly, replacing the previous rows. Exceptions pass
                // up to the caller, which chooses how to report them.
                gvMain.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
            }
            catch (Exception err)
            {
               throw err;
            }
        }
        /// <summary>
        /// 查询消费明细
        /// </summary>
        private void GetConsumList()
        {
            try
            {
                // With no selected main row there is no InputID to look up, so the detail grid is
                // emptied rather than left showing the last card's items.
                if (gvMain.SelectedRows.Count == 0)
                {
                    gvConsum.DataSource = null;
                    return;
                }
                // ParamInfo.LANGUAGE_FLAG is appended to each looked-up name column, so its value
                // picks which column is read. Price is ZPrice*Counts*CountFlag. BuyFlagName
                // matches only the first character of BuyFlag. Rows come from the current gvMain
                // row's InputID, sorted by OrderNo.
                strSql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBEndConsumList.InputID) TableID1," +
                      "(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName," +
                      "SPrice,ZPrice, Counts,ZPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName," +
                      "(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBEndConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBEndConsumList.ClassID) ClassName," +
                      "BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBEndConsumList.InUser) InUser"+
                      " FROM TBEndConsumList WHERE InputID='" + gvMain.CurrentRow.Cells["InputID"].Value.ToString().Replace("'", "''") + "' ORDER BY OrderNo";
                gvConsum.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
            }
            catch (Exception err)
            {
               MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region "事件"
        /// <summary>
        /// 查询Leave事件
        /// </summary>
        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            // Swaps the button image back when the pointer leaves; btnFind_MouseMove sets the
            // other image.
            this.btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind0;
        }
        /// <summary>
        /// 查询MOUSEMOVE事件
        /// </summary>
        private void btnFind_MouseMove(object sender, MouseEventArgs e)
        {
            this.btnFind.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnFind12;
        }
        /// <summary>
        /// 查询Enter事件
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            // When the button receives focus, focus moves straight to the card text box.
            this.txtID.Focus();
        }
        /// <summary>
        /// 日期选择点击事件
        /// </summary>
        private void btnDate_Click(object sender, EventArgs e)
        {
            try
            {
                // The panel is brought to the front so the preset labels appear over the grids;
                // label_Click hides it again.
                this.pnlDate.Visible = true;
                this.pnlDate.BringToFront();
                this.pnlDate.Focus();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
   
        }
        /// <summary>
        /// Label事件
        /// </summary>
        private void label_MouseMove(object sender, MouseEventArgs e)
        {
            // Resets all seven preset labels, then shades only the one under the pointer, so at
            // most one is highlighted.
            this.lbToDay.BackColor = System.Drawing.Color.White;
            this.lbYesterday.BackColor = System.Drawing.Color.White;
            this.lbQianDay.BackColor = System.Drawing.Color.White;
            this.lbWeek1.BackColor = System.Drawing.Color.White;
            this.lbMonth1.BackColor = System.Drawing.Color.White;
            this.lbMonth2.BackColor = System.Drawing.Color.White;
            this.lbMonth3.BackColor = System.Drawing.Color.White;
            ((Label)sender).BackColor = System.Drawing.Color.Gainsboro;
        }
        /// <summary>
        /// Label事件
        /// </summary>
        private void label_Click(object sender, EventArgs e)
        {
            Label lb = (Label)sender;
            // The preset is chosen by the control's Name, so renaming a label in the designer
            // silently disables its branch.
            if (lb.Name == "lbToDay")
            {
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 00:00:00"));
                // An end of 23:00 still covers the whole last hour, because matching is by hour:
                // "…23" covers 23:00 through 23:59.
                dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbYesterday")
            {
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 00:00:00"));
                dtDate2.Value = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbQianDay")
            {
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd 00:00:00"));
                dtDate2.Value = Convert.ToDateTime(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbWeek1")
            {
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd 00:00:00"));
                dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbMonth1")
            {
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd 00:00:00"));
                dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbMonth2")
            {
                // Changing only the format string to "yyyy-MM-01" gives the first day of the
                // current month.
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01 00:00:00"));
                dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd 23:00:00"));
                GetConsumMain();
            }
            else if (lb.Name == "lbMonth3")
            {
                // The range runs from the first of last month. The end is the first of this month
                // at 23:00 minus one day, which is the last day of last month at 23:00. For
                // example, with a current month of March, the end is the last day of February at
                // 23:00.
                dtDate1.Value = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-01 00:00:00"));
                dtDate2.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01 23:00:00")).AddDays(-1);
                GetConsumMain();
            }
            // The panel closes even when no branch matched. The details are then reloaded for
            // whatever row is current after the main grid reload.
            this.pnlDate.Visible = false;
            GetConsumList();

        }
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                // Runs the filter with the current text and pickers, then refreshes the details
                // for the resulting current row.
                GetConsumMain();
                GetConsumList();
            }
            catch(Exception err)
            {
                throw err;
            }
        }
        /// <summary>
        /// 主表单元格点击事件
        /// </summary>
        private void gvMain_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // A click that leaves no row selected keeps the existing details; otherwise the
                // details are reloaded for the clicked row.
                if (gvMain.SelectedRows.Count == 0)
                    return;
                GetConsumList();
            }
            catch (Exception err)
            {
                throw err;
            }
        }
        #endregion
    }
}
