/*
 * Lists settled bills from TBCheckIn, shows the items of the selected bill, and can reverse a
 * settlement or reprint a bill. A search (on load, from btnFind, or from a date preset in pnlDate)
 * first runs GetConsumMain, which binds the matching bills to gvManifest and writes summed amounts
 * into lbMsg. It then runs GetConsumList, which reads gvManifest.CurrentRow and binds that bill's
 * items to gvConsum; the order matters because the item query depends on the rows just bound. A
 * bill with a non-empty GroupID stands for a group, and the list, reversal and print paths then
 * build an OR clause over every InputID sharing that GroupID. Most queries share the strSql field
 * as scratch text, and SetStockInfo overwrites it.
 */
using System;
using System.Windows.Forms;
using System.Data;
using TortaVo.RENRONIX.Common.Function;
using Microsoft.Reporting.WinForms;
using System.Data.SQLite;

using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 结帐信息统计类
    /// </summary>
    public partial class ConsumListS : BaseForm
    {
        /// <summary>
        /// Scratch SQL text shared by the query methods. Each method assigns it just before running
        /// it. SetStockInfo reassigns it in the middle of btnback_Click's item loop, so
        /// btnback_Click keeps its delete statement in the local variable sql instead.
        /// </summary>
        string strSql = "";
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ConsumListS()
        {
            // Builds the controls and wires their events, including Load (ConsumListS_Load) and
            // the shared label_MouseMove and label_Click handlers for the seven preset labels in
            // pnlDate.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Swaps back to the idle image when the pointer leaves the query button; btnFind_MouseMove
        /// sets the hover image.
        /// </summary>
        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = Properties.Resources.btnQuery0;
        }

        /// <summary>
        /// Fires on every pointer move over the button and reassigns the hover image each time,
        /// keeping the hover look until MouseLeave restores btnQuery0.
        /// </summary>
        private void btnFind_MouseMove(object sender, MouseEventArgs e)
        {
            btnFind.BackgroundImage = Properties.Resources.btnQuery1;
        }

        /// <summary>
        /// Whenever the search button receives focus, focus moves straight to the bill-number box,
        /// so keyboard focus stays in the text box rather than on the image button.
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            txtInputID.Focus();
        }

        /// <summary>
        /// Shared by all seven preset labels. It first resets each label to white and then
        /// highlights only the sender, so exactly one preset is grey at a time. The designer starts
        /// with lbToDay grey.
        /// </summary>
        private void label_MouseMove(object sender, MouseEventArgs e)
        {
            this.lbToDay.BackColor = System.Drawing.Color.White;
            this.lbYesterday.BackColor = System.Drawing.Color.White;
            this.lbQianDay.BackColor = System.Drawing.Color.White;
            this.lbWeek1.BackColor = System.Drawing.Color.White;
            this.lbMonth1.BackColor = System.Drawing.Color.White;
            this.lbMonth2.BackColor = System.Drawing.Color.White;
            this.lbMonth3.BackColor = System.Drawing.Color.White;

            (sender as Label).BackColor = System.Drawing.Color.Gainsboro;
        }

        /// <summary>
        /// One click handler serves every preset label. It tells them apart by control Name, sets
        /// both date pickers, and reloads the bill list. Afterwards it always hides the panel and
        /// loads the items of the current bill. A sender with any other name changes no dates and
        /// runs no GetConsumMain, but the panel is still hidden and GetConsumList still runs.
        /// </summary>
        private void label_Click(object sender, EventArgs e)
        {
            Label lb = sender as Label;

            // Branches compare the designer Name strings. Renaming a label in the designer without
            // updating these literals makes its click do nothing except close the panel.
            if (lb.Name == "lbToDay")//今天
            {
                // Formatting as "yyyy-MM-dd" and parsing back strips the time of day, so the
                // picker holds midnight. The query only uses the date part anyway, through
                // ToString("yyyy-MM-dd").
                strDate.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                this.GetConsumMain();

            }
            else if (lb.Name == "lbYesterday")//昨天
            {
                // AddDays(-1) on the current time, then truncated to the date, gives the whole
                // previous calendar day as both bounds.
                strDate.Value = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
                this.GetConsumMain();

            }
            else if (lb.Name == "lbQianDay")//前天
            {
                // Two days back, with start and end on the same day, so only bills settled that
                // single day match.
                strDate.Value = Convert.ToDateTime(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd"));
                this.GetConsumMain();

            }
            else if (lb.Name == "lbWeek1")//最近7天
            {
                // Start is seven days before today and end is today. Both bounds are inclusive in
                // the query, so eight calendar days are covered. For example, if today is day 10
                // of a month, the range runs from day 3 through day 10.
                strDate.Value = Convert.ToDateTime(DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                this.GetConsumMain();

            }
            else if (lb.Name == "lbMonth1")//最近一个月
            {
                // AddMonths(-1) keeps the day of month and clamps it when the previous month is
                // shorter. On day 31, with a 30-day previous month, the start becomes day 30 of
                // that month. The end is today.
                strDate.Value = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                this.GetConsumMain();

            }
            else if (lb.Name == "lbMonth2")//本月
            {
                // The literal "01" in the format string replaces the day, so this parses to the
                // first day of the current month. The range then runs from the first of the month
                // through today.
                strDate.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01"));
                endDate.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd"));
                this.GetConsumMain();

            }
            else if (lb.Name == "lbMonth3")//上月
            {
                // Takes the current time one month back and forces day 01, giving the first day of
                // the previous month. Clamping in AddMonths cannot matter here because the day is
                // overwritten.
                strDate.Value = Convert.ToDateTime(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-01"));
                // The first of the current month minus one day is the last day of the previous
                // month, whatever its length. If now is in March, the end is the 28th or 29th of
                // February.
                endDate.Value = Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-01")).AddDays(-1);
                this.GetConsumMain();

            }

            // The preset panel overlaps gvManifest, so it is hidden after any choice to uncover
            // the list.
            this.pnlDate.Visible = false;

            // Runs once after the branches rather than inside each one. It reads
            // gvManifest.CurrentRow, so it must come after GetConsumMain has rebound the grid.
            this.GetConsumList();//获取标准消费
        }

        /// <summary>
        /// Runs two queries with the same filter. The first fills gvManifest with matching settled
        /// bills, newest first. The second sums their money columns into the red lbMsg line. Any
        /// exception is rethrown to the caller, so reporting depends on where it is called from:
        /// ConsumListS_Load and btnback_Click show it in a message box.
        /// </summary>
        private void GetConsumMain()
        {
            try
            {
                // Filters settled bills only (IsSettle=1). The search text matches as a substring
                // of InputID or TableID, and single quotes are doubled so a quote in the text
                // stays inside the literal. Empty text gives LIKE '%%', which matches every
                // non-NULL value. Dates compare the first 10 characters of EndTime as text.
                // Because "yyyy-MM-dd" sorts in the same order as time, both bounds are inclusive
                // whole days. The CASE turns SettleType codes 0 to 5 into display names for the
                // hidden SettleType1 column; any other code gives NULL.
                strSql = "SELECT InputID,TableID,StrTime,ConsumPrice,CASE SettleType WHEN 0 THEN '正常' WHEN 1 THEN '任意定价' WHEN 2 THEN '免单' WHEN 3 THEN '退单' WHEN 4 THEN '一台多开直接结账' WHEN 5 THEN '一台多开手动结账' END SettleType1,EndTime,Memos ,GroupID,SettleType,CompanyID FROM TBCheckIn WHERE IsSettle=1 AND (InputID LIKE '%" + this.txtInputID.Text.Replace("'", "''") + "%' OR TableID LIKE '%" + this.txtInputID.Text.Replace("'", "''") + "%') AND SUBSTR(EndTime,1,10)>='" + this.strDate.Value.ToString("yyyy-MM-dd") + "' AND SUBSTR(EndTime,1,10)<='" + this.endDate.Value.ToString("yyyy-MM-dd") + "' ";

                // cmbType indexes map to CheckInFlag values out of order: 1 (正常) gives 0, 2 (外卖)
                // gives 2, and 3 (预定) gives 1. Index 0 (全部) adds no condition. The combo box is
                // hidden and Load sets it to 0, so by default no type filter applies.
                if (this.cmbType.SelectedIndex == 1)
                {
                    strSql += " AND CheckInFlag=0 ";
                }
                else if (this.cmbType.SelectedIndex == 2)
                {
                    strSql += " AND CheckInFlag=2 ";
                }
                else if (this.cmbType.SelectedIndex == 3)
                {
                    strSql += " AND CheckInFlag=1 ";
                }

                // Newest settlement first, so the first row of gvManifest is the most recently
                // closed bill.
                strSql += " ORDER BY EndTime DESC";
                // Binding replaces the previous result. The grid's column DataPropertyNames
                // (InputID, GroupID, SettleType, CompanyID and others) must match the aliases in
                // the SELECT, because later code reads these cells by column name.
                this.gvManifest.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                // Same WHERE clause as the list, so the totals describe exactly the rows shown.
                // The ConsumPrice alias here is SUM(SumShould), not the ConsumPrice column
                // displayed in the grid. Cash from bills with SettleType 2 is moved out of
                // ReceivedCash into FreeMoney. For example, one normal bill with ReceivedCash 100
                // and one SettleType 2 bill with ReceivedCash 50 give 实收现金 100.0 and 免单金额 50.0.
                // The three discount columns are added together into CardDisCount.
                strSql  = "SELECT SUM(SumShould) ConsumPrice,SUM(CASE SettleType WHEN 2 THEN 0 ELSE ReceivedCash END) ReceivedCash,SUM(ReceivedTicket) ReceivedTicket,SUM(ReceivedCard) ReceivedCard,SUM(ReceivedIC) ReceivedIC,SUM(ReceivedCredit) ReceivedCredit,SUM(CardDisCount+SuiyiDisCount+DJDisCount) CardDisCount,SUM(CASE SettleType WHEN 2 THEN ReceivedCash ELSE 0 END) FreeMoney,SUM(Invoice) Invoice FROM TBCheckIn WHERE IsSettle=1 AND (InputID LIKE '%" + txtInputID.Text.Replace("'", "''") + "%' OR TableID LIKE '%" + txtInputID.Text.Replace("'", "''") + "%') AND  SUBSTR(EndTime,1,10)>='" + strDate.Value.ToString("yyyy-MM-dd") + "' AND SUBSTR(EndTime,1,10)<='" + endDate.Value.ToString("yyyy-MM-dd") + "' ";

                // Must stay identical to the type filter of the list query above; otherwise lbMsg
                // would total different bills than gvManifest shows.
                if (this.cmbType.SelectedIndex == 1)
                {
                    strSql += " AND CheckInFlag=0 ";
                }
                else if (this.cmbType.SelectedIndex == 2)
                {
                    strSql += " AND CheckInFlag=2 ";
                }
                else if (this.cmbType.SelectedIndex == 3)
                {
                    strSql += " AND CheckInFlag=1 ";
                }

                // An aggregate query without GROUP BY returns one row even when nothing matches,
                // with every SUM NULL.
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                // Fallback zero line for a result with no rows.
                if (dt.Rows.Count == 0)
                {
                    this.lbMsg.Text = "消费总额：0.0  实收现金：0.0  代金卷：0.0  会员卡：0.0  银行卡：0.0  挂账金额：0.0  优惠金额：0.0  免单金额：0.0  发票金额：0.0";
                }
                else
                {
                    // With no matching bills, the sums are NULL, which converts to an empty string
                    // and leads to the all-zero line. The check looks only at ConsumPrice, so the
                    // other sums are converted below on the assumption that they are non-NULL
                    // whenever this one is.
                    if (dt.Rows[0]["ConsumPrice"].ToString().Trim() == "")
                    {

                        this.lbMsg.Text = "消费总额：0.0  实收现金：0.0  代金卷：0.0  会员卡：0.0  银行卡：0.0  挂账金额：0.0  优惠金额：0.0  免单金额：0.0  发票金额：0.0";
                    }
                    else
                    {
                        // Each sum goes through ToString and Convert.ToDecimal, then is formatted
                        // with one decimal place, so 123.46 shows as 123.5. The label names follow
                        // the same order as the SELECT: SumShould total, cash, vouchers, member
                        // card, bank card (ReceivedIC), credit, discounts, free amount, invoice.
                        this.lbMsg.Text = "消费总额：" + Convert.ToDecimal(dt.Rows[0]["ConsumPrice"].ToString()).ToString("0.0") + "  实收现金：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString()).ToString("0.0") + "  代金卷：" + Convert.ToDecimal(dt.Rows[0]["ReceivedTicket"].ToString()).ToString("0.0") + "  会员卡：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCard"].ToString()).ToString("0.0") + "  银行卡：" + Convert.ToDecimal(dt.Rows[0]["ReceivedIC"].ToString()).ToString("0.0") + "  挂账金额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCredit"].ToString()).ToString("0.0") + "  优惠金额：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString()).ToString("0.0") + "  免单金额：" + Convert.ToDecimal(dt.Rows[0]["FreeMoney"].ToString()).ToString("0.0") + "  发票金额：" + Convert.ToDecimal(dt.Rows[0]["Invoice"].ToString()).ToString("0.0");
                    }
                }
            }
            catch (Exception ex)
            {
                // Hands the error to the caller unchanged in type, so the caller's catch decides
                // how it is shown.
                throw ex;
            }
        }

        /// <summary>
        /// Loads gvConsum with the items of the bill in gvManifest.CurrentRow from TBEndConsumList.
        /// Names for table, menu item, buy flag, unit, class and operator come from correlated
        /// subqueries. ParamInfo.LANGUAGE_FLAG is appended to those column names, so which column
        /// is read depends on its value. The line amount is ZPrice*Counts*CountFlag. For example,
        /// ZPrice 8, Counts 2 and CountFlag 1 give 16. Errors are shown here and not rethrown.
        /// </summary>
        private void GetConsumList()
        {
            try
            {
                // Without rows, CurrentRow would be null and the Cells lookups below would throw.
                // So the item grid is simply cleared.
                if (this.gvManifest.Rows.Count == 0)
                {
                    this.gvConsum.DataSource = null;
                    return;
                }

                // DBNull.ToString() is an empty string, so a NULL GroupID is treated the same as
                // an empty one, as a single bill.
                if (this.gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim() == "")
                {
                    // Items of one bill in entry order (OrderNo). BuyFlagName uses only the first
                    // character of BuyFlag to find its text in TBComboList under ListName
                    // 'BuyFlag'.
                    this.strSql = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBEndConsumList.InputID) TableID1,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,SPrice,ZPrice, Counts,ZPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBEndConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBEndConsumList.ClassID) ClassName,BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBEndConsumList.InUser) InUser FROM TBEndConsumList WHERE InputID='" + this.gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Replace("'", "''") + "' ORDER BY OrderNo";
                }
                else
                {
                    // Collects every bill sharing the selected row's GroupID. The selected row
                    // itself came from TBCheckIn with this GroupID, so at least one InputID is
                    // returned.
                    this.strSql = "SELECT InputID FROM TBCheckIn WHERE GroupID='" + this.gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);


                    // Same column list as the single-bill query, left open after WHERE so the loop
                    // below can append the group's InputID conditions.
                    this.strSql = "SELECT  (SELECT TableID FROM TBCheckIn WHERE InputID=TBEndConsumList.InputID) TableID1,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,SPrice,ZPrice, Counts,ZPrice*Counts*CountFlag Price,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBEndConsumList.UnitID) UnitName,(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBEndConsumList.ClassID) ClassName,BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBEndConsumList.InUser) InUser FROM TBEndConsumList WHERE ";


                    // Appends one equality per bill, each followed by "OR ". For bills A1 and A2
                    // the tail reads "InputID='A1' OR InputID='A2' OR ".
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        this.strSql = this.strSql + "InputID='" + dt.Rows[i]["InputID"].ToString().Replace("'", "''") + "' OR ";
                    }

                    // Drops the last three characters, "OR ", leaving a trailing space before
                    // ORDER BY.
                    this.strSql = this.strSql.Substring(0, this.strSql.Length - 3);
                    // Sorting by table first keeps each table's items together, then by entry
                    // order within a table.
                    this.strSql += " ORDER BY TableID1,OrderNo";

                }

                // Both branches end here with the same column aliases, so the gvConsum column
                // bindings work for single and grouped bills alike.
                this.gvConsum.DataSource = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);

            }
            catch (Exception ex)
            {
                // Query errors are shown and swallowed, leaving gvConsum with its previous
                // contents.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the preset date list. BringToFront is needed because pnlDate sits on top of
        /// gvManifest's area and would otherwise be drawn behind it.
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
        /// Initial load. Index 0 means no CheckInFlag filter. The pickers still hold their default
        /// Value, the current date and time, so the first list shows bills settled today.
        /// </summary>
        private void ConsumListS_Load(object sender, EventArgs e)
        {
            try
            {
                // Set before the query because GetConsumMain reads SelectedIndex; an unset index
                // of -1 would also add no filter.
                this.cmbType.SelectedIndex = 0;
                this.GetConsumMain();//获取标准消费
                // Runs after GetConsumMain so it sees the freshly bound gvManifest rows.
                this.GetConsumList();//获取标准消费
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 查找
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFind_Click(object sender, EventArgs e)
        {
            // Re-runs the search with the current text, dates and type. This handler has no
            // try/catch of its own, unlike Load and btnback_Click.
            this.GetConsumMain();//获取标准消费
            // Refreshes the item grid for whatever row is current after the rebind.
            this.GetConsumList();//获取标准消费

        }

        private void gvManifest_SelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Reverses the settlement (反结账) of the selected bill, or of every bill in its group. In
        /// order, it: copies each item row through the statement from GetInsertTBConsumList with
        /// States "1"; for SettleType "3" it adjusts stock through SetStockInfo; deletes the items;
        /// deletes waiter bonus rows; takes back member points; returns stored value; deletes card
        /// business rows with Flag=3; reverses company credit; sets IsSettle=0; and puts the table
        /// back to TableState 2 with the bill's id, amount and open time. Finally it reloads the
        /// lists.
        /// </summary>
        private void btnback_Click(object sender, EventArgs e)
        {

            try
            {
                // Nothing is selected, for example when the list is empty, so there is nothing to
                // reverse.
                if (this.gvManifest.CurrentRow == null)
                    return;


                // Empty or NULL GroupID means a single bill, handled by InputID. Otherwise the
                // grouped branch below works on every InputID with that GroupID.
                if (this.gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim() == "")
                {
                    // Reads the whole bill row once. Its PointNum, ReceivedCard, MenberID,
                    // ReceivedCredit, TableID, ConsumPrice and StrTime drive the reversal steps
                    // below.
                    strSql = "SELECT * FROM TBCheckIn WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    DataTable dtCheckIn = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    // Stops before any change when the bill row no longer exists, so nothing is
                    // half reversed in that case.
                    if (dtCheckIn.Rows.Count == 0)
                    {
                        ShowMessge(1, "开单信息有误！");
                        return;
                    }

                    string sql = "";

                    // Reads each settled item with its menu's IsStock flag fetched by subquery.
                    // The delete statement goes into the local sql because strSql is overwritten
                    // inside the loop, by the set-menu query and by SetStockInfo.
                    strSql = "SELECT InputID,OrderNo,MenuID,SPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,TargetID,BuyType,Counts,CountFlag,InUser,TerminalID,Memos,PlaceID,MenuType,UnitID,ClassID,(SELECT IsStock FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) IsStock  FROM TBEndConsumList WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    sql = "DELETE FROM TBEndConsumList WHERE InputID=@InputID";
                    // This table drives both the copy loop and the stock adjustment, and it is
                    // read before anything is deleted.
                    DataTable dtConsum = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    for (int i = 0; i < dtConsum.Rows.Count; i++)
                    {

                        #region 转入已取消表
                        // One parameter per column of the item row. States is fixed to "1" for
                        // every copied row. BuyTime is parsed and rewritten as "yyyy-MM-dd
                        // HH:mm:ss"; an empty BuyTime would make Convert.ToDateTime throw and stop
                        // the reversal at this item.
                        SQLiteParameter[] parm = new SQLiteParameter[] {
                                                                new SQLiteParameter("@InputID", dtConsum.Rows[i]["InputID"].ToString()),
                                                                new SQLiteParameter("@OrderNo",  dtConsum.Rows[i]["OrderNo"].ToString()),
                                                                new SQLiteParameter("@MenuID",  dtConsum.Rows[i]["MenuID"].ToString()),
                                                                new SQLiteParameter("@SPrice", dtConsum.Rows[i]["SPrice"].ToString()),
                                                                new SQLiteParameter("@CPrice",  dtConsum.Rows[i]["CPrice"].ToString()),
                                                                new SQLiteParameter("@MPrice",  dtConsum.Rows[i]["MPrice"].ToString()),
                                                                new SQLiteParameter("@Rate",  dtConsum.Rows[i]["Rate"].ToString()),
                                                                new SQLiteParameter("@BuyTime",Convert.ToDateTime(dtConsum.Rows[i]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")),
                                                                new SQLiteParameter("@BuyFlag",  dtConsum.Rows[i]["BuyFlag"].ToString()),
                                                                new SQLiteParameter("@TargetID",  dtConsum.Rows[i]["TargetID"].ToString()),
                                                                new SQLiteParameter("@BuyType",  dtConsum.Rows[i]["BuyType"].ToString()),
                                                                new SQLiteParameter("@Counts",  dtConsum.Rows[i]["Counts"].ToString()),
                                                                new SQLiteParameter("@CountFlag",  dtConsum.Rows[i]["CountFlag"].ToString()),
                                                                new SQLiteParameter("@States", "1"),
                                                                new SQLiteParameter("@InUser", dtConsum.Rows[i]["InUser"].ToString()),
                                                                new SQLiteParameter("@TerminalID",  dtConsum.Rows[i]["TerminalID"].ToString()),
                                                                new SQLiteParameter("@Memos",  dtConsum.Rows[i]["Memos"].ToString()),
                                                                new SQLiteParameter("@PlaceID",  dtConsum.Rows[i]["PlaceID"].ToString()),
                                                                new SQLiteParameter("@MenuType",  dtConsum.Rows[i]["MenuType"].ToString()),
                                                                new SQLiteParameter("@UnitID",  dtConsum.Rows[i]["UnitID"].ToString()),
                                                                new SQLiteParameter("@ClassID", dtConsum.Rows[i]["ClassID"].ToString())
                                            };

                        // The copy is written before the DELETE further down, so each item row
                        // exists in the target table before it leaves TBEndConsumList.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBConsumList(), parm);
                        #endregion

                        // Stock is changed only when the selected bill's SettleType is "3", the
                        // code the list query labels 退单. For other settle types the items are
                        // copied and deleted without any stock change.
                        if (gvManifest.CurrentRow.Cells["SettleType"].Value.ToString() == "3")
                        {
                            // MenuType "1" marks a set menu. Stock is handled per component listed
                            // in TBMenuCompose rather than for the set itself.
                            if (dtConsum.Rows[i]["MenuType"].ToString() == "1")
                            {

                                //取套菜信息
                                strSql = "SELECT SubMenuID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=SubMenuID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=SubMenuID) PlaceID FROM TBMenuCompose WHERE MenuID='" + dtConsum.Rows[i]["MenuID"].ToString().Replace("'", "''") + "'";
                                // Each component row carries SubMenuID, Nums per set, and the
                                // component's own IsStock and PlaceID from TBMenuList.
                                DataTable dtMenuComposeInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                                string menuComposePlaceID = "";
                                for (int n = 0; n < dtMenuComposeInfo.Rows.Count; n++)
                                {

                                    // A component's PlaceID may be a comma list. More than one
                                    // entry falls back to ParamInfo.PLACE_ID; otherwise the single
                                    // entry is used. "P1,P2" gives PLACE_ID, "P1" gives "P1", and
                                    // an empty value splits to one empty entry and gives "".
                                    if (dtMenuComposeInfo.Rows[n]["PlaceID"].ToString().Split(',').Length > 1)
                                        menuComposePlaceID = ParamInfo.PLACE_ID;
                                    else
                                        menuComposePlaceID = dtMenuComposeInfo.Rows[n]["PlaceID"].ToString().Split(',')[0];



                                    // The component quantity is Nums times the ordered Counts.
                                    // Nums 2 with Counts 3 passes 6. With IsStock 0, SetStockInfo
                                    // skips the component's own stock but still processes its
                                    // attached goods.
                                    if (dtMenuComposeInfo.Rows[n]["IsStock"].ToString() == "1")
                                    {
                                        //库存
                                        this.SetStockInfo(dtMenuComposeInfo.Rows[n]["SubMenuID"].ToString(), Convert.ToDecimal(dtMenuComposeInfo.Rows[n]["Nums"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()), 1, 1, menuComposePlaceID);
                                    }
                                    else
                                    {
                                        //库存
                                        this.SetStockInfo(dtMenuComposeInfo.Rows[n]["SubMenuID"].ToString(), Convert.ToDecimal(dtMenuComposeInfo.Rows[n]["Nums"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()), 1, 0, menuComposePlaceID);
                                    }

                                }
                            }
                            else
                            {
                                // A plain item passes its ordered Counts directly. The "placeID"
                                // lookup finds the PlaceID column because DataRow column names
                                // fall back to a case-insensitive match.
                                if (dtConsum.Rows[i]["IsStock"].ToString() == "1")
                                {
                                    //库存
                                    this.SetStockInfo(dtConsum.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()), 1, 1, dtConsum.Rows[i]["placeID"].ToString());
                                }
                                else
                                {
                                    //库存
                                    this.SetStockInfo(dtConsum.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()), 1, 0, dtConsum.Rows[i]["placeID"].ToString());
                                }
                            }
                        }

                    }

                    // Removes the bill's items only after the loop has copied all of them and
                    // adjusted stock.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter[] { new SQLiteParameter("@InputID", gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim()) });

                    // Waiter bonus rows for the bill are removed whatever the settle type.
                    this.strSql = "DELETE FROM TBWaiterBonus WHERE InputID=@InputID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@InputID", gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim()) });

                    // Compared as text with "0", so a stored value such as "0.0" would also enter
                    // this branch. The earned points are subtracted from the member given by
                    // MenberID.
                    if (dtCheckIn.Rows[0]["PointNum"].ToString().Trim() != "0")
                    {
                        this.strSql = "UPDATE TBMenberInfo SET Point=Point-@PointNum,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] {
                                                            new SQLiteParameter("@PointNum", dtCheckIn.Rows[0]["PointNum"].ToString().Trim()),
                                                            new SQLiteParameter("@MenberID", dtCheckIn.Rows[0]["MenberID"].ToString().Trim()) });
                    }
                    // Stored value spent from the member card goes back to the member's Amount.
                    if (dtCheckIn.Rows[0]["ReceivedCard"].ToString().Trim() != "0")
                    {
                        // Uses the bill's MenberID, the same member whose points were adjusted
                        // above.
                        this.strSql = "UPDATE TBMenberInfo SET Amount=Amount+@ReceivedCard,States='U' WHERE MenberID=@MenberID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] {
                                                            new SQLiteParameter("@ReceivedCard", dtCheckIn.Rows[0]["ReceivedCard"].ToString().Trim()),
                                                            new SQLiteParameter("@MenberID", dtCheckIn.Rows[0]["MenberID"].ToString().Trim()) });
                    }



                    // Card business rows with Flag=3 for this bill are deleted unconditionally,
                    // even when ReceivedCard is 0.
                    strSql = "DELETE FROM TBCardBusiness WHERE InputID=@InputID AND Flag=3";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@InputID", gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim()) });



                    // Credit is reversed only when the bill has a non-"0" ReceivedCredit, using
                    // the company stored on the selected grid row.
                    if (dtCheckIn.Rows[0]["ReceivedCredit"].ToString().Trim() != "0")
                    {
                        this.strSql = "SELECT Amount,CreditAmount FROM TBCreditList WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim().Replace("'", "''") + "' AND CompanyID='" + gvManifest.CurrentRow.Cells["CompanyID"].Value.ToString().Trim().Replace("'", "''") + "'";
                        // Reads the amounts that were charged to the company for this bill.
                        DataTable dtCreditInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                        // With no matching credit entry, the company totals are left unchanged.
                        if (dtCreditInfo.Rows.Count > 0)
                        {
                            // Subtracts the first matching entry's Amount and CreditAmount from
                            // the company totals. The values were already read into dtCreditInfo,
                            // so deleting the entry afterwards does not affect them.
                            this.strSql = "UPDATE TBCreditCompany SET Amount=Amount-@Amount,CreditAmount=CreditAmount-@CreditAmount WHERE CompanyID=@CompanyID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] {
                                                            new SQLiteParameter("@Amount", dtCreditInfo.Rows[0]["Amount"].ToString()),
                                                            new SQLiteParameter("@CreditAmount", dtCreditInfo.Rows[0]["CreditAmount"].ToString()),
                                                            new SQLiteParameter("@CompanyID", gvManifest.CurrentRow.Cells["CompanyID"].Value.ToString().Trim()) });

                            // Removes the entry whose amounts were just taken off the company.
                            this.strSql = "DELETE FROM TBCreditList WHERE InputID=@InputID AND CompanyID=@CompanyID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] {
                                                            new SQLiteParameter("@InputID", gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim()),
                                                            new SQLiteParameter("@CompanyID", gvManifest.CurrentRow.Cells["CompanyID"].Value.ToString().Trim()) });
                        }
                    }

                    // IsSettle=0 takes the bill out of this form's list, since GetConsumMain
                    // selects only IsSettle=1.
                    this.strSql = "UPDATE TBCheckIn SET IsSettle=0 WHERE  InputID=@InputID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@InputID", gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim()) });

                    #region 修改餐台状态
                    // The table gets TableState 2 and is linked again to the bill's InputID, with
                    // ConsumPrice as Amount and the bill's StrTime as CheckInTime. An empty
                    // StrTime would make Convert.ToDateTime throw here.
                    SQLiteParameter[] tableParm = new SQLiteParameter[] {
                                                            new SQLiteParameter("@TableID",dtCheckIn.Rows[0]["TableID"].ToString()),//餐台号
                                                            new SQLiteParameter("@TableState",2),                                                //状态
                                                            new SQLiteParameter("@InputID",  dtCheckIn.Rows[0]["InputID"].ToString()),
                                                            new SQLiteParameter("@Amount",  dtCheckIn.Rows[0]["ConsumPrice"].ToString()),
                    new SQLiteParameter("@CheckInTime",Convert.ToDateTime(dtCheckIn.Rows[0]["StrTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"))};

                    // Keyed by the bill's TableID. Only that table row is updated in the
                    // single-bill case.
                    strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime WHERE TableID=@TableID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, tableParm);
                    #endregion
                }
                else
                {
                    //取得所有TableID
                    this.strSql = "SELECT InputID,TableID,ConsumPrice,StrTime FROM TBCheckIn WHERE GroupID='" + gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    // Each group bill's InputID, TableID, ConsumPrice and StrTime are kept for the
                    // OR clause and for restoring every table at the end.
                    DataTable dtGroupChek = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);
                    string strInputID = "";
                    // Builds " InputID='X' OR " per bill. This condition text is reused by every
                    // grouped statement below.
                    for (int n = 0; n < dtGroupChek.Rows.Count; n++)
                    {
                        // Single quotes in each InputID are doubled, like everywhere else the code
                        // concatenates values into SQL literals.
                        strInputID = strInputID + " InputID='" + dtGroupChek.Rows[n]["InputID"].ToString().Replace("'", "''") + "' OR ";

                    }
                    // Drops the last "OR ". At least one bill is present because the selected row
                    // carries this GroupID.
                    strInputID = strInputID.Substring(0, strInputID.Length - 3);

                    // The money fields for points, stored value and credit come from the TBCheckIn
                    // row whose InputID equals the GroupID value, not from each bill in the group.
                    strSql = "SELECT * FROM TBCheckIn WHERE InputID='" + gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    DataTable dtCheckIn = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    // Without that row nothing has been changed yet, so returning here leaves the
                    // group untouched.
                    if (dtCheckIn.Rows.Count == 0)
                    {
                        ShowMessge(1, "开单信息有误！");
                        return;
                    }

                    string sql = "";

                    // All items of every bill in the group, read before the matching DELETE is
                    // built into sql.
                    strSql = "SELECT InputID,OrderNo,MenuID,SPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,TargetID,BuyType,Counts,CountFlag,InUser,TerminalID,Memos,PlaceID,MenuType,UnitID,ClassID,(SELECT IsStock FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) IsStock  FROM TBEndConsumList WHERE " + strInputID;
                    // Kept in a local for the same reason as in the single branch: strSql is
                    // overwritten inside the loop.
                    sql = "DELETE FROM TBEndConsumList WHERE " + strInputID;
                    // Rows of all group bills come back together, and each copied row keeps its
                    // own InputID.
                    DataTable dtConsum = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                    for (int i = 0; i < dtConsum.Rows.Count; i++)
                    {

                        #region 转入已取消表
                        // Same parameter set as the single-bill copy, with States "1" and BuyTime
                        // normalised to "yyyy-MM-dd HH:mm:ss".
                        SQLiteParameter[] parm = new SQLiteParameter[] {
                                                                new SQLiteParameter("@InputID", dtConsum.Rows[i]["InputID"].ToString()),
                                                                new SQLiteParameter("@OrderNo",  dtConsum.Rows[i]["OrderNo"].ToString()),
                                                                new SQLiteParameter("@MenuID",  dtConsum.Rows[i]["MenuID"].ToString()),
                                                                new SQLiteParameter("@SPrice", dtConsum.Rows[i]["SPrice"].ToString()),
                                                                new SQLiteParameter("@CPrice",  dtConsum.Rows[i]["CPrice"].ToString()),
                                                                new SQLiteParameter("@MPrice",  dtConsum.Rows[i]["MPrice"].ToString()),
                                                                new SQLiteParameter("@Rate",  dtConsum.Rows[i]["Rate"].ToString()),
                                                                new SQLiteParameter("@BuyTime",Convert.ToDateTime(dtConsum.Rows[i]["BuyTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss")),
                                                                new SQLiteParameter("@BuyFlag",  dtConsum.Rows[i]["BuyFlag"].ToString()),
                                                                new SQLiteParameter("@TargetID",  dtConsum.Rows[i]["TargetID"].ToString()),
                                                                new SQLiteParameter("@BuyType",  dtConsum.Rows[i]["BuyType"].ToString()),
                                                                new SQLiteParameter("@Counts",  dtConsum.Rows[i]["Counts"].ToString()),
                                                                new SQLiteParameter("@CountFlag",  dtConsum.Rows[i]["CountFlag"].ToString()),
                                                                new SQLiteParameter("@States", "1"),
                                                                new SQLiteParameter("@InUser", dtConsum.Rows[i]["InUser"].ToString()),
                                                                new SQLiteParameter("@TerminalID",  dtConsum.Rows[i]["TerminalID"].ToString()),
                                                                new SQLiteParameter("@Memos",  dtConsum.Rows[i]["Memos"].ToString()),
                                                                new SQLiteParameter("@PlaceID",  dtConsum.Rows[i]["PlaceID"].ToString()),
                                                                new SQLiteParameter("@MenuType",  dtConsum.Rows[i]["MenuType"].ToString()),
                                                                new SQLiteParameter("@UnitID",  dtConsum.Rows[i]["UnitID"].ToString()),
                                                                new SQLiteParameter("@ClassID", dtConsum.Rows[i]["ClassID"].ToString())
                                            };

                        // Copies each item before the grouped DELETE further down.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, GetInsertTBConsumList(), parm);
                        #endregion

                        // The settle type comes from the selected grid row and is applied to the
                        // items of every bill in the group.
                        if (gvManifest.CurrentRow.Cells["SettleType"].Value.ToString() == "3")
                        {
                            // Set menus are expanded through TBMenuCompose, as in the single-bill
                            // branch.
                            if (dtConsum.Rows[i]["MenuType"].ToString() == "1")
                            {

                                //取套菜信息
                                strSql = "SELECT SubMenuID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=SubMenuID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=SubMenuID) PlaceID  FROM TBMenuCompose WHERE MenuID='" + dtConsum.Rows[i]["MenuID"].ToString().Replace("'", "''") + "'";
                                // Component rows with per-set quantity, stock flag and place list.
                                DataTable dtMenuComposeInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                                string menuComposePlaceID = "";
                                for (int n = 0; n < dtMenuComposeInfo.Rows.Count; n++)
                                {

                                    // Same place rule: several comma-separated places use
                                    // ParamInfo.PLACE_ID, otherwise the single value.
                                    if (dtMenuComposeInfo.Rows[n]["PlaceID"].ToString().Split(',').Length > 1)
                                        menuComposePlaceID = ParamInfo.PLACE_ID;
                                    else
                                        menuComposePlaceID = dtMenuComposeInfo.Rows[n]["PlaceID"].ToString().Split(',')[0];



                                    // Quantity is Nums times Counts. IsStock chooses whether the
                                    // component's own stock is touched, and attached goods are
                                    // processed either way.
                                    if (dtMenuComposeInfo.Rows[n]["IsStock"].ToString() == "1")
                                    {
                                        //库存
                                        this.SetStockInfo(dtMenuComposeInfo.Rows[n]["SubMenuID"].ToString(), Convert.ToDecimal(dtMenuComposeInfo.Rows[n]["Nums"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()), 1, 1, menuComposePlaceID);
                                    }
                                    else
                                    {
                                        //库存
                                        this.SetStockInfo(dtMenuComposeInfo.Rows[n]["SubMenuID"].ToString(), Convert.ToDecimal(dtMenuComposeInfo.Rows[n]["Nums"].ToString()) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()), 1, 0, menuComposePlaceID);
                                    }

                                }
                            }
                            else
                            {
                                // A plain item passes its Counts and its own PlaceID; the
                                // lowercase "placeID" resolves through DataRow's case-insensitive
                                // lookup.
                                if (dtConsum.Rows[i]["IsStock"].ToString() == "1")
                                {
                                    //库存
                                    this.SetStockInfo(dtConsum.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()), 1, 1, dtConsum.Rows[i]["placeID"].ToString());
                                }
                                else
                                {
                                    //库存
                                    this.SetStockInfo(dtConsum.Rows[i]["MenuID"].ToString(), Convert.ToDecimal(dtConsum.Rows[i]["Counts"].ToString()), 1, 0, dtConsum.Rows[i]["placeID"].ToString());
                                }
                            }
                        }

                    }

                    // Runs the DELETE built before the loop. It has no parameters because the
                    // InputID conditions are inlined.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql);

                    // Bonus rows for all bills in the group.
                    strSql = "DELETE FROM TBWaiterBonus WHERE " + strInputID;
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);

                    //退返积分
                    if (dtCheckIn.Rows[0]["PointNum"].ToString().Trim() != "0")
                    {

                        // Points to subtract come from the group's summary row.
                        this.strSql = "UPDATE TBMenberInfo SET Point=Point-@PointNum,States='U' WHERE MenberID=@MenberID";

                        // Applies to the member on the summary row only.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] {
                                                            new SQLiteParameter("@PointNum", dtCheckIn.Rows[0]["PointNum"].ToString().Trim()),
                                                            new SQLiteParameter("@MenberID", dtCheckIn.Rows[0]["MenberID"].ToString().Trim()) });
                    }


                    //退返储值
                    if (dtCheckIn.Rows[0]["ReceivedCard"].ToString().Trim() != "0")
                    {

                        // Stored value from the summary row goes back to that member.
                        this.strSql = "UPDATE TBMenberInfo SET Amount=Amount+@ReceivedCard,States='U' WHERE MenberID=@MenberID";
                        // Same MenberID as the points update above.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] {
                                                            new SQLiteParameter("@ReceivedCard", dtCheckIn.Rows[0]["ReceivedCard"].ToString().Trim()),
                                                            new SQLiteParameter("@MenberID", dtCheckIn.Rows[0]["MenberID"].ToString().Trim()) });

                    }

                    //删除会员卡消费记录
                    this.strSql = "DELETE FROM TBCardBusiness WHERE Flag=3 AND (" + strInputID + ")";
                    // The parentheses keep Flag=3 applied to every OR branch. Without them, AND
                    // would bind only to the first InputID condition.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);


                    if (dtCheckIn.Rows[0]["ReceivedCredit"].ToString().Trim() != "0")
                    {
                        // Credit entries for the company across all bills in the group. The
                        // parentheses keep the CompanyID condition on every OR branch.
                        this.strSql = "SELECT Amount,CreditAmount FROM TBCreditList WHERE CompanyID='" + gvManifest.CurrentRow.Cells["CompanyID"].Value.ToString().Trim().Replace("'", "''") + "' AND (" + strInputID + ")";
                        DataTable dtCreditInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql);

                        // Nothing is reversed when no entry matches.
                        if (dtCreditInfo.Rows.Count > 0)
                        {
                            // The first returned entry's amounts are subtracted from the company
                            // totals.
                            this.strSql = "UPDATE TBCreditCompany SET Amount=Amount-@Amount,CreditAmount=CreditAmount-@CreditAmount WHERE CompanyID=@CompanyID";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] {
                                                            new SQLiteParameter("@Amount", dtCreditInfo.Rows[0]["Amount"].ToString()),
                                                            new SQLiteParameter("@CreditAmount", dtCreditInfo.Rows[0]["CreditAmount"].ToString()),
                                                            new SQLiteParameter("@CompanyID", gvManifest.CurrentRow.Cells["CompanyID"].Value.ToString().Trim()) });

                            // Deletes every matching entry for the company across the group. Here
                            // the OR clause is inlined while CompanyID is a parameter.
                            this.strSql = "DELETE FROM TBCreditList WHERE CompanyID=@CompanyID AND (" + strInputID + ")";
                            SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, new SQLiteParameter[] { new SQLiteParameter("@CompanyID", gvManifest.CurrentRow.Cells["CompanyID"].Value.ToString().Trim()) });
                        }
                    }

                    // All group bills become unsettled together and disappear from this list.
                    this.strSql = "UPDATE TBCheckIn SET IsSettle=0 WHERE " + strInputID;
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);

                    // Each bill restores its own table with its own InputID, ConsumPrice and
                    // StrTime, so tables in a group are not all given the summary row's values.
                    for (int n = 0; n < dtGroupChek.Rows.Count; n++)
                    {
                        #region 修改餐台状态
                        SQLiteParameter[] parm = new SQLiteParameter[] {
                                                            new SQLiteParameter("@TableID",dtGroupChek.Rows[n]["TableID"].ToString()),//餐台号
                                                            new SQLiteParameter("@TableState",2),                                                //状态
                                                            new SQLiteParameter("@InputID",  dtGroupChek.Rows[n]["InputID"].ToString()),
                                                            new SQLiteParameter("@Amount",  dtGroupChek.Rows[n]["ConsumPrice"].ToString()),
                        new SQLiteParameter("@CheckInTime",Convert.ToDateTime(dtGroupChek.Rows[n]["StrTime"].ToString()).ToString("yyyy-MM-dd HH:mm:ss"))};

                        // One update per group bill, keyed by that bill's TableID.
                        strSql = "UPDATE TBTableList SET TableState=@TableState,InputID=@InputID,Amount=@Amount,CheckInTime=@CheckInTime WHERE TableID=@TableID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, strSql, parm);
                        #endregion
                    }

                }


                // Reloads the list so the reversed bill or group no longer appears, and recomputes
                // the totals.
                this.GetConsumMain();//获取标准消费
                // Shows the items of the new current row, or clears gvConsum if the list is now
                // empty.
                this.GetConsumList();//获取标准消费

                // Reached only when every step above ran without an exception.
                ShowMessge(1, "返结帐成功！");
            }
            catch (Exception ex)
            {
                // An exception stops the remaining steps at the point it occurred and is shown to
                // the user.
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 库存操作
        /// </summary>
        void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            // When isStock is 1, subtracts count*flag from the item's stock at placeId in
            // TBPlaceGoods. In every case it then subtracts Nums*count*flag for each attached good
            // in TBMenuGoods whose own IsStock is "1", at that good's place. The callers in this
            // form pass flag 1, so stock goes down by exactly the quantity. Errors are shown and
            // swallowed, so btnback_Click carries on with the next item.
            try
            {
                #region 计算菜品的库存
                // isStock 0 skips only this item's own stock row. The attached goods below are
                // still handled.
                if (isStock == 1)
                {
                    // Quantity is formatted with two decimals as text. For count 3 and flag 1 the
                    // parameter is "3.00".
                    SQLiteParameter[] parm = new SQLiteParameter[] {
                                                                        new SQLiteParameter("@PlaceID", placeId),
                                                                        new SQLiteParameter("@MenuID", menuID),
                                                                        new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"))
                                                                    };

                    // If no TBPlaceGoods row exists for this place and menu item, the update
                    // touches nothing and no row is created.
                    this.strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, this.strSql, parm);
                }
                #endregion
                #region 计算附带菜品的

                // Looks up goods attached to the menu item together with each good's IsStock and
                // PlaceID. This query also overwrites strSql.
                strSql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID='" + menuID.Replace("'", "''") + "'";
                DataTable dtGoods = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                for (int n = 0; n < dtGoods.Rows.Count; n++)
                {
                    // Goods not flagged for stock are skipped entirely.
                    if (dtGoods.Rows[n]["IsStock"].ToString() == "1")
                    {
                        // Reassigns the placeId parameter per good. Several comma-separated places
                        // fall back to ParamInfo.PLACE_ID, otherwise the single listed place is
                        // used.
                        if (dtGoods.Rows[n]["PlaceID"].ToString().Split(',').Length > 1)
                            placeId = ParamInfo.PLACE_ID;
                        else
                            placeId = dtGoods.Rows[n]["PlaceID"].ToString().Split(',')[0];

                        // Attached quantity is Nums times count times flag. Nums 0.5 with count 3
                        // gives "1.50".
                        SQLiteParameter[] parm = new SQLiteParameter[] {
                                                                        new SQLiteParameter("@PlaceID", placeId),
                                                                        new SQLiteParameter("@MenuID",dtGoods.Rows[n]["GoodsID"].ToString()),
                                                                        new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dtGoods.Rows[n]["Nums"].ToString()) * count * flag).ToString("0.00"))
                                                                       };

                        this.strSql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, this.strSql, parm);
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Stock errors are reported here instead of propagating to btnback_Click.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Reprints (补打账单) the selected bill. It fills seven report parameters with bill header and
        /// payment text and a CheckOutDataTable with one line per printable item, then passes both
        /// to PrintCheckOutTag. A grouped bill prints the summary row's amounts with all tables and
        /// guests joined and the items of every bill in the group.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {

            DsReport.CheckOutDataTable dtTable;
            try
            {
                // No selected bill means nothing to print.
                if (this.gvManifest.CurrentRow == null)
                    return;
                dtTable = new DsReport.CheckOutDataTable();

                #region 结账单
                // Slots 0 to 6 hold InputID, TableID, PriceA, InType, InUser, InTime and Msg, in
                // that order. Every branch below fills all seven before printing.
                ReportParameter[] parm1 = new ReportParameter[7];


                // Empty or NULL GroupID prints one bill; otherwise the group branch further down
                // is used.
                if (gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim() == "")
                {

                    #region 结账单信息
                    // Reads the bill's amounts, settle type and discount markers, with the
                    // cashier's name looked up from EndUserID. GuestName and Memos are included
                    // for the takeout layout.
                    this.strSql = "SELECT TableID,GuestCount,InputID,ConsumPrice,SettleType,BaseConsume,Service,SumShould,CardDisCount,DisCountType,DisCountCard,ReceivedCard,ReceivedTicket,ReceivedIC,ReceivedCredit,SuiyiDisCount,ReceivedCash,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=EndUserID) EndUserID,EndTime,GuestName,Memos FROM TBCheckIn WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);

                    // A missing bill row stops before anything is sent to the printer.
                    if (dt.Rows.Count == 0)
                    {
                        ShowMessge(1, "开单信息有误！");
                        return;
                    }

                    //外卖单打印
                    if (dt.Rows[0]["GuestName"].ToString() == "外卖")
                    {
                        // The address is the Memos text before the first "(". If Memos has no "(",
                        // IndexOf returns -1, Substring throws, and the catch at the end shows the
                        // error.
                        string strAddress = dt.Rows[0]["memos"].ToString().Substring(0, dt.Rows[0]["memos"].ToString().IndexOf("("));
                        // For Memos "A(B)≌C≌D", the text after "(" is "B)≌C≌D", and removing ")"
                        // gives "B≌C≌D".
                        string strPhone = dt.Rows[0]["memos"].ToString().Substring(dt.Rows[0]["memos"].ToString().IndexOf("(") + 1).Replace(")", "");
                        // Memos is "address(phone)≌memo≌guid": the phone ends at the first ≌.
                        strPhone = strPhone.Split('≌')[0];

                        // The bill number prints the same way for takeout and dine-in.
                        parm1[0] = new ReportParameter("InputID", "账单号：" + dt.Rows[0]["InputID"].ToString().Trim());
                        // On takeout bills the TableID slot carries the phone number instead of a
                        // table.
                        parm1[1] = new ReportParameter("TableID", "餐台号：" + strPhone);

                        // The dish total (SumShould), then the amount due with the delivery fee (ConsumPrice).
                        parm1[2] = new ReportParameter("PriceA", "消费总额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0"));
                        parm1[3] = new ReportParameter("InType", "应付金额：" + Convert.ToDecimal(dt.Rows[0]["ConsumPrice"].ToString().Trim()).ToString("0.0") + "\r\n送餐地址：" + strAddress);
                    }
                    else
                    {
                        // Dine-in layout starts here.
                        parm1[0] = new ReportParameter("InputID", "账单号：" + dt.Rows[0]["InputID"].ToString().Trim());
                        // The table line also shows the guest count in brackets, for example
                        // "餐台号：T1   [4位]".
                        parm1[1] = new ReportParameter("TableID", "餐台号：" + dt.Rows[0]["TableID"].ToString().Trim() + "   [" + dt.Rows[0]["GuestCount"].ToString().Trim() + "位]");

                        // ConsumPrice is printed as stored, without the "0.0" formatting used for
                        // the other amounts.
                        parm1[2] = new ReportParameter("PriceA", "消费 总 额：" + dt.Rows[0]["ConsumPrice"].ToString().Trim());

                        // InType text is built line by line, joined by "\r\n", with content that
                        // depends on SettleType.
                        string strMemo = "";
                        // SettleType "0" prints the full breakdown. Minimum spend and service fee
                        // appear only when above 0, the amount due always appears, and then each
                        // discount and payment line appears only when above 0.
                        if (dt.Rows[0]["SettleType"].ToString().Trim() == "0")
                        {
                            if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                            {
                                strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                            // The discount label depends on two markers. An empty DisCountType
                            // prints it as a member-card discount. A set DisCountType with an
                            // empty DisCountCard prints it as a scheme discount. Both set prints
                            // the combined label.
                            if (Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()) > 0)
                            {
                                if (dt.Rows[0]["DisCountType"].ToString().Trim() == "")
                                {
                                    strMemo = strMemo + "会员卡打折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                                }
                                else
                                {
                                    if (dt.Rows[0]["DisCountCard"].ToString().Trim() == "")
                                    {
                                        strMemo = strMemo + "方案 打 折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                                    }
                                    else
                                    {
                                        strMemo = strMemo + "打折方案/会员卡打折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                                    }
                                }
                            }
                            // Each payment method is printed only when it is positive, so a bill
                            // paid all in cash shows no card, voucher, bank or credit lines.
                            if (Convert.ToDecimal(dt.Rows[0]["ReceivedCard"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "存储卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCard"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["ReceivedTicket"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "代金卷卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedTicket"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["ReceivedIC"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "银行卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedIC"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["ReceivedCredit"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "单位 挂 账：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCredit"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["SuiyiDisCount"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "任意 打 折：" + Convert.ToDecimal(dt.Rows[0]["SuiyiDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            // Negative cash is printed as 0.0, so a ReceivedCash of -5 shows "实收 现
                            // 金：0.0".
                            if (Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()) < 0)
                            {
                                strMemo = strMemo + "实收 现 金：0.0";
                            }
                            else
                            {
                                strMemo = strMemo + "实收 现 金：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                            }
                        }
                        else if (dt.Rows[0]["SettleType"].ToString().Trim() == "1")
                        {
                            // Settle types "1" and "2" both print ReceivedCash under the
                            // free-amount label (免单 金 额) after the amount due, with no discount or
                            // payment lines.
                            if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                            {
                                strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                            strMemo = strMemo + "免单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                        }
                        else if (dt.Rows[0]["SettleType"].ToString().Trim() == "2")
                        {
                            if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                            {
                                strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                            strMemo = strMemo + "免单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                        }
                        else if (dt.Rows[0]["SettleType"].ToString().Trim() == "3")
                        {
                            // Settle type "3" prints ReceivedCash under the refund label (退单 金 额).
                            if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                            {
                                strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                            strMemo = strMemo + "退单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                        }

                        else
                        {
                            // Any other settle type prints the amount due and the cash line, with
                            // negative cash shown as 0.0 and no discount or payment lines.
                            if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                            {
                                strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                            {
                                strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                            if (Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()) < 0)
                            {
                                strMemo = strMemo + "实收 现 金：0.0";
                            }
                            else
                            {
                                strMemo = strMemo + "实收 现 金：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                            }
                        }

                        // The memo built above goes into the InType slot for every non-takeout
                        // settle type.
                        parm1[3] = new ReportParameter("InType", strMemo);
                    }
                    // EndUserID here is the cashier's name from the subquery alias, not the id.
                    parm1[4] = new ReportParameter("InUser", "收银员：" + dt.Rows[0]["EndUserID"].ToString().Trim());
                    // EndTime is printed as stored text.
                    parm1[5] = new ReportParameter("InTime", "收银时间：" + dt.Rows[0]["EndTime"].ToString().Trim());
                    // The footer combines ParamInfo.SHOP_NM and ParamInfo.PHONE.
                    parm1[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                    #endregion

                    #region 列表

                    // A fresh table, so no lines from an earlier print carry over.
                    dtTable = new DsReport.CheckOutDataTable();

                    string menuID = "";
                    // No ORDER BY, so lines print in the order the database returns them.
                    this.strSql = "SELECT BuyFlag,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,SPrice,Counts FROM TBEndConsumList WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    DataTable dtConsum = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);

                    for (int i = 0; i < dtConsum.Rows.Count; i++)
                    {
                        // BuyFlag "1" and "5" print as priced lines. The amount is SPrice times
                        // Counts, not the discounted ZPrice. SPrice 12.5 with Counts 2 gives NUM
                        // "12.5×2" and PC "25.0".
                        if (dtConsum.Rows[i]["BuyFlag"].ToString() == "1" || dtConsum.Rows[i]["BuyFlag"].ToString() == "5")
                        {
                            DataRow dr;
                            dr = dtTable.NewRow();
                            dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                            dr["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                            dr["PC"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"])).ToString("0.0");
                            dtTable.Rows.Add(dr);
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "2")
                        {
                            // BuyFlag "2" lines print, marked 退 and priced 0.0, only when
                            // ParamInfo.PRINTBACK is "0". Otherwise they are left off the slip.
                            if (ParamInfo.PRINTBACK == "0")
                            {
                                DataRow dr;
                                dr = dtTable.NewRow();
                                dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(退)";
                                dr["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                                dr["PC"] = "0.0";
                                dtTable.Rows.Add(dr);
                            }
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "4")
                        {
                            // BuyFlag "4" lines follow the same PRINTBACK rule, marked 转.
                            if (ParamInfo.PRINTBACK == "0")
                            {
                                DataRow dr;
                                dr = dtTable.NewRow();
                                dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(转)";
                                dr["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                                dr["PC"] = "0.0";
                                dtTable.Rows.Add(dr);
                            }
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "3")
                        {
                            // BuyFlag "3" lines always print, marked 增 and priced 0.0. Any BuyFlag
                            // not handled here prints nothing.
                            DataRow dr;
                            dr = dtTable.NewRow();
                            dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(增)";
                            dr["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                            dr["PC"] = "0.0";
                            dtTable.Rows.Add(dr);
                        }
                    }
                    #endregion
                }
                else
                {

                    //取得所有TableID
                    this.strSql = "SELECT InputID,TableID,ConsumPrice,StrTime,GuestCount FROM TBCheckIn WHERE GroupID='" + gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    // All bills in the group with their tables and guest counts. These are used
                    // for the OR clause and the joined table line.
                    DataTable dtGroupChek = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);

                    string strInputID = "";
                    // Builds the same " InputID='X' OR " chain as in btnback_Click.
                    for (int n = 0; n < dtGroupChek.Rows.Count; n++)
                    {
                        strInputID = strInputID + " InputID='" + dtGroupChek.Rows[n]["InputID"].ToString().Replace("'", "''") + "' OR ";

                    }
                    // Removes the final "OR ". The selected row guarantees at least one entry.
                    strInputID = strInputID.Substring(0, strInputID.Length - 3);

                    #region 结账单信息
                    // As in the reversal, the header amounts come from the TBCheckIn row whose
                    // InputID equals the GroupID value.
                    this.strSql = "SELECT TableID,GuestCount,InputID,ConsumPrice,SettleType,BaseConsume,Service,SumShould,CardDisCount,DisCountType,DisCountCard,ReceivedCard,ReceivedTicket,ReceivedIC,ReceivedCredit,SuiyiDisCount,ReceivedCash,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=EndUserID) EndUserID,EndTime FROM TBCheckIn WHERE InputID='" + gvManifest.CurrentRow.Cells["GroupID"].Value.ToString().Trim().Replace("'", "''") + "'";
                    DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);

                    // Without that row nothing is printed.
                    if (dt.Rows.Count == 0)
                    {
                        ShowMessge(1, "开单信息有误！");
                        return;
                    }

                    // The bill number printed is the summary row's InputID.
                    parm1[0] = new ReportParameter("InputID", "账单号：" + dt.Rows[0]["InputID"].ToString().Trim());

                    // Starts the table list and guest total from the summary row.
                    string strTable = dt.Rows[0]["TableID"].ToString().Trim();
                    // GuestCount must parse as an integer; an empty value makes Convert.ToInt32
                    // throw into the catch below.
                    int GuestCount = Convert.ToInt32(dt.Rows[0]["GuestCount"].ToString().Trim());
                    for (int n = 0; n < dtGroupChek.Rows.Count; n++)
                    {
                        // Adds only group bills whose table differs from the summary row's table.
                        // With a summary on T1 with 4 guests and group bills on T1 and on T2 with
                        // 3 guests, the line reads "T1,T2   [7位]".
                        if (dt.Rows[0]["TableID"].ToString().Trim() != dtGroupChek.Rows[n]["TableID"].ToString().Trim())
                        {
                            strTable = strTable + "," + dtGroupChek.Rows[n]["TableID"].ToString().Trim();
                            GuestCount = GuestCount + Convert.ToInt32(dtGroupChek.Rows[n]["GuestCount"].ToString().Trim());
                        }

                    }

                    // One combined line lists every table and the summed guests.
                    parm1[1] = new ReportParameter("TableID", "餐台号：" + strTable + "   [" + GuestCount.ToString() + "位]");

                    // Printed as stored, as in the single-bill branch.
                    parm1[2] = new ReportParameter("PriceA", "消费 总 额：" + dt.Rows[0]["ConsumPrice"].ToString().Trim());

                    string strMemo = "";
                    // Same settle-type layouts as the single-bill memo, using the summary row's
                    // amounts.
                    if (dt.Rows[0]["SettleType"].ToString().Trim() == "0")
                    {
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        // Discount label chosen by DisCountType and DisCountCard exactly as for a
                        // single bill.
                        if (Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()) > 0)
                        {
                            if (dt.Rows[0]["DisCountType"].ToString().Trim() == "")
                            {
                                strMemo = strMemo + "会员卡打折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            else
                            {
                                if (dt.Rows[0]["DisCountCard"].ToString().Trim() == "")
                                {
                                    strMemo = strMemo + "方案 打 折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                                }
                                else
                                {
                                    strMemo = strMemo + "打折方案/会员卡打折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                                }
                            }
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedCard"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "存储卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCard"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedTicket"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "代金卷卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedTicket"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedIC"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "银行卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedIC"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedCredit"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "单位 挂 账：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCredit"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["SuiyiDisCount"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "任意 打 折：" + Convert.ToDecimal(dt.Rows[0]["SuiyiDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        // Negative cash prints as 0.0.
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()) < 0)
                        {
                            strMemo = strMemo + "实收 现 金：0.0";
                        }
                        else
                        {
                            strMemo = strMemo + "实收 现 金：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                        }
                    }
                    else if (dt.Rows[0]["SettleType"].ToString().Trim() == "1")
                    {
                        // Types "1" and "2" show ReceivedCash as the free amount.
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        strMemo = strMemo + "免单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                    }
                    else if (dt.Rows[0]["SettleType"].ToString().Trim() == "2")
                    {
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        strMemo = strMemo + "免单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                    }
                    else if (dt.Rows[0]["SettleType"].ToString().Trim() == "3")
                    {
                        // Type "3" shows ReceivedCash as the refund amount.
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        strMemo = strMemo + "退单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                    }

                    else
                    {
                        // Other types show the amount due and cash only.
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            strMemo = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            strMemo = strMemo + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        strMemo = strMemo + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()) < 0)
                        {
                            strMemo = strMemo + "实收 现 金：0.0";
                        }
                        else
                        {
                            strMemo = strMemo + "实收 现 金：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                        }
                    }

                    // Group memo goes into the same InType slot.
                    parm1[3] = new ReportParameter("InType", strMemo);
                    parm1[4] = new ReportParameter("InUser", "收银员：" + dt.Rows[0]["EndUserID"].ToString().Trim());
                    parm1[5] = new ReportParameter("InTime", "收银时间：" + dt.Rows[0]["EndTime"].ToString().Trim());
                    // Same footer as for a single bill.
                    parm1[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                    #endregion

                    #region 列表
                    // Fresh line table for the group's items.
                    dtTable = new DsReport.CheckOutDataTable();

                    string menuID = "";
                    // Items of every bill in the group in one list, in database order.
                    this.strSql = "SELECT BuyFlag,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,SPrice,Counts FROM TBEndConsumList WHERE " + strInputID;
                    DataTable dtConsum = SqlHelper.ExecuteTables(CommandType.Text, this.strSql);

                    for (int i = 0; i < dtConsum.Rows.Count; i++)
                    {
                        // Same line rules as the single-bill list: "1" and "5" are priced at
                        // SPrice×Counts, "2" and "4" depend on PRINTBACK, and "3" always prints at
                        // 0.0.
                        if (dtConsum.Rows[i]["BuyFlag"].ToString() == "1" || dtConsum.Rows[i]["BuyFlag"].ToString() == "5")
                        {
                            DataRow dr;
                            dr = dtTable.NewRow();
                            dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString();
                            dr["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                            dr["PC"] = Convert.ToDecimal(Convert.ToDecimal(dtConsum.Rows[i]["SPrice"]) * Convert.ToDecimal(dtConsum.Rows[i]["Counts"])).ToString("0.0");
                            dtTable.Rows.Add(dr);
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "2")
                        {
                            if (ParamInfo.PRINTBACK == "0")
                            {
                                DataRow dr;
                                dr = dtTable.NewRow();
                                dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(退)";
                                dr["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                                dr["PC"] = "0.0";
                                dtTable.Rows.Add(dr);
                            }
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "4")
                        {
                            if (ParamInfo.PRINTBACK == "0")
                            {
                                DataRow dr;
                                dr = dtTable.NewRow();
                                dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(转)";
                                dr["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                                dr["PC"] = "0.0";
                                dtTable.Rows.Add(dr);
                            }
                        }
                        else if (dtConsum.Rows[i]["BuyFlag"].ToString() == "3")
                        {
                            DataRow dr;
                            dr = dtTable.NewRow();
                            dr["NM"] = dtConsum.Rows[i]["MenuName"].ToString() + "(增)";
                            dr["NUM"] = dtConsum.Rows[i]["SPrice"].ToString() + "×" + dtConsum.Rows[i]["Counts"].ToString();
                            dr["PC"] = "0.0";
                            dtTable.Rows.Add(dr);
                        }
                    }
                    #endregion

                }


                // Both branches reach this call with all seven parameters set and the line table
                // filled, possibly empty.
                PrintCheckOutTag(dtTable, parm1);
                #endregion
            }
            catch (Exception ex)
            {
                // Any error during building or printing, such as a malformed Memos or an
                // unparsable number, is shown here and nothing is printed.
                MessageBox.Show(ex.Message);
            }
        }
    }
}
