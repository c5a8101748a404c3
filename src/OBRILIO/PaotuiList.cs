/*
 * Lists takeout orders from TBWaimaiList for a date range and an optional state in the upper grid,
 * and shows the line items of the current order in the lower grid. It also prints a checkout slip
 * for that order, opens state and evaluation dialogs, and posts an order to a remote endpoint so
 * it can be grabbed. Every refresh runs GetConsumMain first, then GetConsumList. The detail query
 * reads gvManifest.CurrentRow, so the order list must be rebound before the details are loaded.
 * All query builders write their SQL into the shared str field.
 */
using System;
using System.Data;

using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Function;

using System.Text;
using System.Drawing;
using System.Net;
using System.Collections.Specialized;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class PaotuiList : Common.Controls.BaseForm
    {
        /// <summary>
        /// Holds the SQL text each method builds. Every method writes it again before reading it.
        /// Sharing it works only because each method has already passed its text to SqlHelper
        /// before it calls another method that overwrites it, such as GetConsumList running from
        /// SelectionChanged.
        /// </summary>
        string str = "";
        public PaotuiList()
        {
            // The designer code wires every handler here. The first query comes from the Load
            // event, not from the constructor.
            InitializeComponent();
        }

        /// <summary>
        /// Swaps the query button between two images as the pointer enters and leaves it.
        /// </summary>
        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = Properties.Resources.btnQuery0;
        }

        private void btnFind_MouseMove(object sender, MouseEventArgs e)
        {
            btnFind.BackgroundImage = Properties.Resources.btnQuery1;
        }

        /// <summary>
        /// Resets all seven preset labels to white and then shades the one under the pointer. At
        /// most one preset is shaded at a time; lbToDay starts shaded from the designer.
        /// </summary>
        private void label_MouseMove(object sender, MouseEventArgs e)
        {
            lbToDay.BackColor = Color.White;
            lbYesterday.BackColor = Color.White;
            lbQianDay.BackColor = Color.White;
            lbWeek1.BackColor = Color.White;
            lbMonth1.BackColor = Color.White;
            lbMonth2.BackColor = Color.White;
            lbMonth3.BackColor = Color.White;
            ((Label)sender).BackColor = Color.Gainsboro;
        }

        /// <summary>
        /// Maps the clicked preset label's Name to a date range, writes it into both pickers and
        /// reloads the order list. GetConsumMain compares only the date part, and both ends are
        /// inclusive.
        /// </summary>
        private void label_Click(object sender, EventArgs e)
        {
            Label b = (Label)sender;
            if (b.Name == "lbToDay")
            {
                // Formatting to yyyy-MM-dd and parsing back drops the time of day, so the picker
                // holds midnight of the chosen day.
                strDate.Value = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
                GetConsumMain();
            }
            else if (b.Name == "lbYesterday")
            {
                strDate.Value = Convert.ToDateTime(System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(System.DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
                GetConsumMain();
            }
            else if (b.Name == "lbQianDay")
            {
                strDate.Value = Convert.ToDateTime(System.DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(System.DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd"));
                GetConsumMain();
            }
            else if (b.Name == "lbWeek1")
            {
                // Gives eight calendar days, not seven: today minus 7 through today, because the
                // query compares both ends with >= and <=.
                strDate.Value = Convert.ToDateTime(System.DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
                GetConsumMain();
            }
            else if (b.Name == "lbMonth1")
            {
                // AddMonths clamps to the end of a shorter month. On the 31st, when the previous
                // month has 30 days, the start becomes the 30th of that month.
                strDate.Value = Convert.ToDateTime(System.DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"));
                endDate.Value = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
                GetConsumMain();
            }
            else if (b.Name == "lbMonth2")
            {
                // In a custom date format, "0" and "1" are copied literally, so yyyy-MM-01 yields
                // the first day of the current month.
                strDate.Value = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-01"));
                endDate.Value = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-dd"));
                GetConsumMain();
            }
            else if (b.Name == "lbMonth3")
            {
                // Start is the first day of last month. The end is the first day of this month
                // minus one day, which is the last day of last month whatever its length. On the
                // 15th of a month, for example, the range runs from the 1st to the last day of the
                // previous month.
                strDate.Value = Convert.ToDateTime(System.DateTime.Now.AddMonths(-1).ToString("yyyy-MM-01"));
                endDate.Value = Convert.ToDateTime(System.DateTime.Now.ToString("yyyy-MM-01")).AddDays(-1);
                GetConsumMain();
            }
            // Runs for every label, including one that matches no branch. In that case only the
            // panel closes and the details refresh, and the order list is not reloaded.
            pnlDate.Visible = false;
            GetConsumList();
        }

        /// <summary>
        /// 初始化套餐列表
        /// </summary>
        private void GetConsumMain()
        {
            try
            {
                // Turns the States codes 0 to 4 into display text with CASE. It keeps rows whose
                // first ten characters of inDate fall between the two picker dates. These are
                // string comparisons, so they give date order only while inDate text begins with
                // yyyy-MM-dd.
                str = "SELECT InputID,Adds,Tel,CASE States WHEN 0 THEN '未参与' WHEN 1 THEN '抢单中' WHEN 2 THEN '已抢单' WHEN 3 THEN '结束' WHEN 4 THEN '取消' END States,"
                    + "paotuiNM,inDate ,guid,openID "
                    + "FROM TBWaimaiList WHERE SUBSTR(inDate,1,10)>='"
                    + this.strDate.Value.ToString("yyyy-MM-dd") + "' AND SUBSTR(inDate,1,10)<='"
                    + this.endDate.Value.ToString("yyyy-MM-dd") + "' ";
                // Combo index 0 adds no filter. Index k filters on stored state k-1, so "已抢单" at
                // index 3 gives states=2. The combo item order must therefore follow the CASE
                // codes.
                if (this.cmbStates.SelectedIndex > 0)
                {
                    this.str = this.str + " and states=" + Convert.ToString(this.cmbStates.SelectedIndex - 1) + "";
                }
                // Newest orders come first, so after binding the first, current row is the latest
                // order.
                this.str = this.str + " ORDER BY inDate DESC";
                this.gvManifest.DataSource = SqlHelper.ExecuteTables(CommandType.Text, this.str);
            }
            catch (Exception ex)
            {
                // Rethrows to the caller. Load catches it in a message box, but btnFind_Click and
                // label_Click have no handler of their own around this call.
                throw ex;
            }
        }
        /// <summary>
        /// 初始化商品列表
        /// </summary>
        private void GetConsumList()
        {
            try
            {
                // With no current order (an empty list, or the list while it is rebound) the
                // detail grid is cleared.
                if (gvManifest.CurrentRow == null)
                {
                    gvConsum.DataSource = null;
                    return;
                }
                // Loads the current order's items from TBEndConsumList. Correlated subqueries turn
                // the table, menu, unit, class and user ids into names, and the name columns take
                // ParamInfo.LANGUAGE_FLAG as a suffix. The aliases must match the DataPropertyName
                // values of the gvConsum columns. Price is ZPrice*Counts*CountFlag, so 12.5 × 2 ×
                // 1 shows as 25.0 under the N1 format. BuyFlagName looks up the first character of
                // BuyFlag in the 'BuyFlag' list of TBComboList. Quotes in InputID are doubled
                // before it is inserted.
                str = "SELECT (SELECT TableID FROM TBCheckIn WHERE InputID=TBEndConsumList.InputID) TableID1,"
                    + "(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,"
                    + "SPrice,ZPrice, Counts,ZPrice*Counts*CountFlag Price,"
                    + "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,"
                    + "(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBEndConsumList.UnitID) UnitName,"
                    + "(SELECT ClassName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBEndConsumList.ClassID) ClassName,"
                    + "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBEndConsumList.InUser) InUser "
                    + "FROM TBEndConsumList WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Replace("'", "''") + "' ORDER BY OrderNo";
                // Errors show in a message box instead of propagating, so a failing detail query
                // does not abort a selection change or rebind.
                gvConsum.DataSource = SqlHelper.ExecuteTables(CommandType.Text, this.str);
            }
            catch (Exception e)
            {
                // Reports the error and leaves gvConsum bound to whatever it held before.
                MessageBox.Show(e.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Toggles the preset panel. BringToFront is needed because the panel overlaps gvManifest,
        /// which starts above the panel's lower edge and was added to the form earlier.
        /// </summary>
        private void btnDate_Click(object sender, EventArgs e)
        {
            try
            {
                if (pnlDate.Visible == true)
                {
                    pnlDate.Visible = false;
                }
                else
                {
                    pnlDate.Visible = true;
                    pnlDate.BringToFront();
                    pnlDate.Focus();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void PaotuiList_Load(object sender, EventArgs e)
        {
            try
            {
                // The first item adds no state filter. The pickers keep their starting value,
                // which is the current date, so the first load shows today's orders.
                cmbStates.SelectedIndex = 0;
                GetConsumMain();
                GetConsumList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs the same refresh as Load without its own try/catch. The dialogs in
        /// gvManifest_CellContentClick also call it with null arguments after an OK result.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            GetConsumMain();
            GetConsumList();
        }

        /// <summary>
        /// Runs on every change of the current order row, including the change caused by rebinding
        /// the order list.
        /// </summary>
        private void gvManifest_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                GetConsumList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Prints a checkout slip for the current order. It reads the order's TBCheckIn row and
        /// fills seven report parameters; slots 0 to 3 depend on the branch and slots 4 to 6 are
        /// shared. It then turns the order's items into rows of CheckOutDataTable.
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                if (gvManifest.CurrentRow == null) return;
                DsReport.CheckOutDataTable dt1 = new DsReport.CheckOutDataTable();
                ReportParameter[] parameters = new ReportParameter[7];

                str = "SELECT TableID,GuestCount,InputID,ConsumPrice,SettleType,BaseConsume,"
                    + "Service,SumShould,CardDisCount,DisCountType,DisCountCard,"
                    + "ReceivedCard,ReceivedTicket,ReceivedIC,ReceivedCredit,SuiyiDisCount,ReceivedCash,"
                    + "(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=EndUserID) EndUserID,EndTime,GuestName,Memos "
                    + "FROM TBCheckIn WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim().Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, this.str);
                // Without a TBCheckIn row for the order, no slip is printed.
                if (dt.Rows.Count == 0)
                {
                    ShowMessge(1, "开单信息有误！");
                    return;
                }

                // A fixed GuestName value marks a takeout order. Its Memos holds the address and
                // the table id as "address(table)".
                if (dt.Rows[0]["GuestName"].ToString() == "外卖")
                {
                    // The address is the text before the first "(". The table id is the text after
                    // it with ")" removed, and the id is cut at "≌" if present. A Memos of
                    // "X(12≌ab)" gives address "X" and table "12". Without "(", IndexOf returns -1
                    // and Substring throws, so the outer catch shows the error.
                    string adds = dt.Rows[0]["memos"].ToString().Substring(0, dt.Rows[0]["memos"].ToString().IndexOf("("));
                    string tableid = dt.Rows[0]["memos"].ToString().Substring(dt.Rows[0]["memos"].ToString().IndexOf("(") + 1).Replace(")", "");
                    if (tableid.IndexOf("≌") > -1)
                        tableid = tableid.Split('≌')[0];

                    parameters[0] = new ReportParameter("InputID", "账单号：" + dt.Rows[0]["InputID"].ToString().Trim());
                    parameters[1] = new ReportParameter("TableID", "餐台号：" + tableid);
                    // Takeout totals are printed with one decimal: the dish total (SumShould), then
                    // the amount due with the delivery fee (ConsumPrice). The dine-in total below
                    // prints ConsumPrice as stored.
                    parameters[2] = new ReportParameter("PriceA", "消费总额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0"));
                    parameters[3] = new ReportParameter("InType", "应付金额：" + Convert.ToDecimal(dt.Rows[0]["ConsumPrice"].ToString().Trim()).ToString("0.0")+"\r\n送餐地址："+adds);
                }
                else
                {
                    parameters[0] = new ReportParameter("InputID", "账单号：" + dt.Rows[0]["InputID"].ToString().Trim());
                    // Dine-in slips show the table followed by the guest count in brackets.
                    parameters[1] = new ReportParameter("TableID", "餐台号：" + dt.Rows[0]["TableID"].ToString().Trim() + "   [" + dt.Rows[0]["GuestCount"].ToString().Trim() + "位]");
                    parameters[2] = new ReportParameter("PriceA", "消费 总 额：" + dt.Rows[0]["ConsumPrice"].ToString().Trim());
                    string type = "";
                    // SettleType picks the layout of the InType block. "0" lists each nonzero
                    // charge, discount and payment and then the cash received. "1" and "2" print
                    // ReceivedCash as a waived amount, and "3" prints it as a refund amount. Any
                    // other value lists the charges and then the cash. Every line ends in \r\n
                    // except the last. A blank numeric field makes Convert.ToDecimal throw, which
                    // the outer catch reports.
                    if (dt.Rows[0]["SettleType"].ToString().Trim() == "0")
                    {
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            type = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            type = type + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        type = type + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        if (Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()) > 0)
                        {
                            // An empty DisCountType chooses the member-card label. Otherwise an
                            // empty DisCountCard chooses the scheme label, and a filled one the
                            // combined label.
                            if (dt.Rows[0]["DisCountType"].ToString().Trim() == "")
                            {
                                type = type + "会员卡打折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                            }
                            else
                            {
                                if (dt.Rows[0]["DisCountCard"].ToString().Trim() == "")
                                {
                                    type = type + "方案 打 折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                                }
                                else
                                {
                                    type = type + "打折方案/会员卡打折：" + Convert.ToDecimal(dt.Rows[0]["CardDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                                }
                            }
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedCard"].ToString().Trim()) > 0)
                        {
                            type = type + "存储卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCard"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedTicket"].ToString().Trim()) > 0)
                        {
                            type = type + "代金卷卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedTicket"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedIC"].ToString().Trim()) > 0)
                        {
                            type = type + "银行卡支付：" + Convert.ToDecimal(dt.Rows[0]["ReceivedIC"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedCredit"].ToString().Trim()) > 0)
                        {
                            type = type + "单位 挂 账：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCredit"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["SuiyiDisCount"].ToString().Trim()) > 0)
                        {
                            type = type + "任意 打 折：" + Convert.ToDecimal(dt.Rows[0]["SuiyiDisCount"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }

                        // A negative cash amount prints as 0.0, so -3.5 shows as "0.0" rather than
                        // a negative figure.
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()) < 0)
                        {
                            type = type + "实收 现 金：" + "0.0";
                        }
                        else
                        {
                            type = type + "实收 现 金：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                        }
                    }
                    else if (dt.Rows[0]["SettleType"].ToString().Trim() == "1")
                    {
                        // Shares its first three lines with the "0" layout but skips the discount
                        // and payment lines.
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            type = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            type = type + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        type = type + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        type = type + "免单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                    }
                    else if (dt.Rows[0]["SettleType"].ToString().Trim() == "2")
                    {

                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            type = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            type = type + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        type = type + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        type = type + "免单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                    }
                    else if (dt.Rows[0]["SettleType"].ToString().Trim() == "3")
                    {
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            type = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            type = type + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        type = type + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        type = type + "退单 金 额：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                    }
                    else
                    {
                        // Matches the "0" layout without the discount and payment lines, including
                        // the clamp of negative cash to 0.0.
                        if (Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()) > 0)
                        {
                            type = "最低 消 费：" + Convert.ToDecimal(dt.Rows[0]["BaseConsume"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        if (Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()) > 0)
                        {
                            type = type + "服  务  费：" + Convert.ToDecimal(dt.Rows[0]["Service"].ToString().Trim()).ToString("0.0") + "\r\n";
                        }
                        type = type + "应付 金 额：" + Convert.ToDecimal(dt.Rows[0]["SumShould"].ToString().Trim()).ToString("0.0") + "\r\n";
                        if (Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()) < 0)
                        {
                            type = type + "实收 现 金：" + "0.0";
                        }
                        else
                        {
                            type = type + "实收 现 金：" + Convert.ToDecimal(dt.Rows[0]["ReceivedCash"].ToString().Trim()).ToString("0.0");
                        }
                    }
                    parameters[3] = new ReportParameter("InType", type);
                }
                // Slots 4 to 6 hold the cashier name resolved from EndUserID, the checkout time
                // and a footer built from ParamInfo.SHOP_NM and ParamInfo.PHONE.
                parameters[4] = new ReportParameter("InUser", "收银员：" + dt.Rows[0]["EndUserID"].ToString().Trim());
                parameters[5] = new ReportParameter("InTime", "收银时间：" + dt.Rows[0]["EndTime"].ToString().Trim());
                parameters[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                dt1 = new DsReport.CheckOutDataTable();
                string s = "";

                // Reads the order's items again with BuyFlag and the unit price. Here BuyFlag is
                // compared as a whole string, while GetConsumList matches only its first
                // character.
                str = "SELECT BuyFlag,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBEndConsumList.MenuID) MenuName,"
                    + "SPrice,Counts FROM TBEndConsumList WHERE InputID='" + gvManifest.CurrentRow.Cells["InputID"].Value.ToString().Trim().Replace("'", "''") + "'";
                DataTable dt0 = SqlHelper.ExecuteTables(CommandType.Text, this.str);
                for (int i = 0; i < dt0.Rows.Count; i++)
                {
                    // Flags "1" and "5" print as charged lines. NUM shows price×count and PC shows
                    // their product to one decimal, so 12.5 and 2 give "25.0".
                    if (dt0.Rows[i]["BuyFlag"].ToString() == "1" || dt0.Rows[i]["BuyFlag"].ToString() == "5")
                    {
                        DataRow row = dt1.NewRow();
                        row["NM"] = dt0.Rows[i]["MenuName"].ToString();
                        row["NUM"] = dt0.Rows[i]["SPrice"].ToString() + "×" + dt0.Rows[i]["Counts"].ToString();
                        row["PC"] = Convert.ToDecimal(Convert.ToDecimal(dt0.Rows[i]["SPrice"]) * Convert.ToDecimal(dt0.Rows[i]["Counts"])).ToString("0.0");
                        dt1.Rows.Add(row);
                    }
                    else if (dt0.Rows[i]["BuyFlag"].ToString() == "2")
                    {
                        // Flags "2" and "4" print, with a suffix and a zero amount, only when
                        // ParamInfo.PRINTBACK is "0". Otherwise they are left off the slip.
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow row = dt1.NewRow();
                            row["NM"] = dt0.Rows[i]["MenuName"].ToString() + "(退)";
                            row["NUM"] = dt0.Rows[i]["SPrice"].ToString() + "×" + dt0.Rows[i]["Counts"].ToString();
                            row["PC"] = "0.0";
                            dt1.Rows.Add(row);
                        }
                    }
                    else if (dt0.Rows[i]["BuyFlag"].ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow row = dt1.NewRow();
                            row["NM"] = dt0.Rows[i]["MenuName"].ToString() + "(转)";
                            row["NUM"] = dt0.Rows[i]["SPrice"].ToString() + "×" + dt0.Rows[i]["Counts"].ToString();
                            row["PC"] = "0.0";
                            dt1.Rows.Add(row);
                        }
                    }
                    else if (dt0.Rows[i]["BuyFlag"].ToString() == "3")
                    {
                        // Flag "3" always prints, with a suffix and a zero amount. Flags not
                        // handled here never reach the slip.
                        DataRow row = dt1.NewRow();
                        row["NM"] = dt0.Rows[i]["MenuName"].ToString() + "(增)";
                        row["NUM"] = dt0.Rows[i]["SPrice"].ToString() + "×" + dt0.Rows[i]["Counts"].ToString();
                        row["PC"] = "0.0";
                        dt1.Rows.Add(row);
                    }
                }

                PrintCheckOutTag(dt1, parameters);
            }
            catch (Exception ex)
            {
                // Any failure, from a missing Memos bracket to a bad number, ends the print with
                // this plain message.
                MessageBox.Show(ex.Message);
            }
        }

        private void gvManifest_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A negative RowIndex means a header cell; only data rows act. The action is chosen by
            // the Name of the clicked column.
            if (e.RowIndex < 0) return;
            DataGridView gv = (DataGridView)sender;
            if (gv.Columns[e.ColumnIndex].Name == "States")
            {
                // Mode 1 gets the order guid. The list reloads only when the dialog returns OK.
                PaotuiListS f = new PaotuiListS(1,gv.Rows[e.RowIndex].Cells["guid"].Value.ToString());
                if (f.ShowDialog() == DialogResult.OK)
                {
                    btnFind_Click(null, null);
                }
            }
            else if (gv.Columns[e.ColumnIndex].Name == "Qiangdan")
            {
                // Reloads the order row by guid and then checks in a fixed order. The first check
                // blocks any non-zero state whose uDate is under 600 seconds old. A state 1 order
                // stamped 300 seconds ago gets the frequency message. A state 3 order updated 120
                // seconds ago also gets the frequency message, because that check runs before the
                // ended check.
                string sql = "select * from TBWaimaiList where guid='" + gv.Rows[e.RowIndex].Cells["guid"].Value.ToString().Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // uDate is written below from DateTime.Now's default text and parsed back here
                // with Convert.ToDateTime.
                TimeSpan ts = DateTime.Now - Convert.ToDateTime(dt.Rows[0]["uDate"]);
                if (dt.Rows[0]["states"].ToString() != "0" && ts.TotalSeconds < 600)
                {
                    MessageBox.Show("发布抢单频度太快，请稍候重新发布抢单！");
                }
                else if (dt.Rows[0]["states"].ToString() == "3"
                    || dt.Rows[0]["states"].ToString() == "4")
                {
                    MessageBox.Show("此单的送餐已经结束，不能重新发布抢单！");
                }
                else if (dt.Rows[0]["states"].ToString() == "2")
                {
                    MessageBox.Show("此单已经被" + dt.Rows[0]["paotuiNM"].ToString() + "抢单成功，不能重新发布抢单！");
                }
                else
                {
                    WebClient client = new WebClient();
                    client.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                    NameValueCollection postValues = new NameValueCollection();
                    string guid = gv.Rows[e.RowIndex].Cells["guid"].Value.ToString();
                    // For state 0 the posted value is the row's Memos column. Any other state that
                    // passes the checks, in practice state 1 once 600 seconds have passed, posts
                    // the order guid.
                    if (dt.Rows[0]["states"].ToString() == "0")
                    {
                        guid = dt.Rows[0]["Memos"].ToString();
                    }
                    postValues.Add("var_data", guid);
                    try
                    {
                        // Sends a form-urlencoded POST with the single field var_data and decodes
                        // the reply as UTF-8.
                        byte[] resBytes = client.UploadValues("http://www.foodnet.example/WeChat/Qiangdan/0", "POST", postValues);
                        string res = System.Text.Encoding.UTF8.GetString(resBytes);
                        if (res == "OK")
                        {
                            // A reply of exactly the text OK sets the order to state 1 and
                            // stamps uDate with the current time. That timestamp starts the
                            // 600-second window checked above.
                            SqlHelper.ExecuteNonQuery(CommandType.Text,
                                "update TBWaimaiList set states=1, uDate='" + System.DateTime.Now + "' where guid='" + gv.Rows[e.RowIndex].Cells["guid"].Value.ToString().Replace("'", "''") + "'");
                        }
                        else
                        {
                            // Any other reply text is shown to the user, and the stored state and
                            // uDate stay unchanged.
                            MessageBox.Show("参与抢单过程中发生异常：" + res);
                        }
                    }
                    catch (Exception)
                    {
                        // Covers every exception in this try, including a failure of the local
                        // update after an OK reply, and shows the connection-failure message for
                        // each of them.
                        MessageBox.Show("美食网连接失败,未能参与抢单！");
                    }
                }
            }
            else if (gv.Columns[e.ColumnIndex].Name == "Pingjia")
            {
                // Evaluation needs a non-blank openID, which the list query reads from the same
                // row. The dialog is opened in mode 2 with that openID. An OK result refreshes
                // only the item grid, not the order list.
                if(gv.Rows[e.RowIndex].Cells["openID"].Value.ToString().Trim()=="")
                {
                    MessageBox.Show("此单因没有抢单人员，不能进行评价！");
                    return;
                }
                PaotuiListS f = new PaotuiListS(2, gv.Rows[e.RowIndex].Cells["openID"].Value.ToString());
                if (f.ShowDialog() == DialogResult.OK)
                {
                    GetConsumList();
                }
            }
        }
    }
}
