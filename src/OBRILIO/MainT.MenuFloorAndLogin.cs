using System;
using System.Linq;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class MainT : Form
    {
        /// <summary>
        /// Window procedure type handed to SetWindowLong (MainT.cs).
        /// </summary>
        public delegate nint NewWndProc(nint hWnd, int msg, nint wParam, nint lParam);

        private System.ComponentModel.IContainer components = null;
        // timer1_Tick counters: m for the table reload, AD for the advert.
        private int AD = 0;
        private int m = 0;
        // Table state filter used by GetTableInfo, 0 shows every state.
        private int stateIdx = 0;
        // What the number panel serves: 1 check-in, 2 adding items, 3 checkout, 4 kitchen note.
        private int eventFlg = 0;
        private string strCom = "";
        private TouchInfo touchInfo = new TouchInfo();
        private GlovalFunction gf = new GlovalFunction();
        // When the operator now on duty logged in: the start of the shift 交班 closes.
        private DateTime loginTime;

        public MainT()
        {
            InitializeComponent();
        }

        #region 共用：餐台和菜单
        /// <summary>
        /// The tables of one area, in their order. Main uses the same list.
        /// </summary>
        public static DataTable GetTableList(string areaID)
        {
            string sql = "SELECT TableID,TableName" + ParamInfo.LANGUAGE_FLAG + " TableName,TableState,Amount,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG
                + " FROM TBComboList WHERE ListName='TableState' AND ItemValue=TableState) StateName FROM TBTableList WHERE AreaID=@AreaID ORDER BY OrderID";
            return SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@AreaID", areaID));
        }

        /// <summary>
        /// Fills the menu from TBProgram. A MenuTire ending in "0000" is a group, any other row an
        /// item of the group before it (rows come in MenuTire order). Items are kept only when
        /// TBUserPower gives them to the logged-in user.
        /// </summary>
        public static void FillMenu(MenuStrip menu)
        {
            string sql = "SELECT MenuTire,MenuTitle" + ParamInfo.LANGUAGE_FLAG + " MenuTitle,MenuPath,Keys FROM TBProgram WHERE SystemFlag=0 AND UseYn=0"
                + " AND (SUBSTR(MenuTire,3,4)='0000' OR MenuTire IN (SELECT MenuTire FROM TBUserPower WHERE UserID=@UserID)) ORDER BY MenuTire";
            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@UserID", ParamInfo.USER_ID));
            // Items before the first group go to this node, which is never added.
            ToolStripMenuItem group = new ToolStripMenuItem();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["MenuTire"].ToString().Substring(2, 4) == "0000")
                {
                    group = new ToolStripMenuItem(dt.Rows[i]["MenuTitle"].ToString());
                    menu.Items.Add(group);
                }
                else
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(dt.Rows[i]["MenuTitle"].ToString() + dt.Rows[i]["Keys"].ToString());
                    item.Tag = dt.Rows[i]["MenuPath"].ToString();
                    item.Click += new EventHandler(MenuItem_Click);
                    group.DropDownItems.Add(item);
                }
            }
        }

        private const string members = "SELECT MenberID ID,CardID||'  '||MenberName{0} Name FROM TBMenberInfo WHERE States<>'D' ORDER BY CardID";

        /// <summary>
        /// The records (ID, Name) of the menu's editors that load a record by id; {0} is the
        /// language flag.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, string> pickLists = new System.Collections.Generic.Dictionary<string, string>
        {
            { "BaseInfo.PlaceS", "SELECT PlaceID ID,PlaceID||'  '||PlaceName{0} Name FROM TBPlace ORDER BY OrderID" },
            { "BaseInfo.TableS", "SELECT TableID ID,TableID||'  '||TableName{0} Name FROM TBTableList ORDER BY OrderID" },
            { "BaseInfo.ConsumablesS", "SELECT MenuID ID,MenuID||'  '||MenuName{0} Name FROM TBMenuList WHERE ClassID=1 ORDER BY MenuID" },
            { "BaseInfo.SubGoodsS", "SELECT MenuID ID,MenuID||'  '||MenuName{0} Name FROM TBMenuList WHERE IsSale=1 AND IsCompo=0 ORDER BY MenuID" },
            { "BaseInfo.MoreS", "SELECT RemarkID ID,RemarkName{0} Name FROM TBRemark ORDER BY RemarkType,RemarkID" },
            { "BaseInfo.ClientS", "SELECT TableID ID,TableID||'  '||IP Name FROM TBClientList ORDER BY TableID" },
            { "Menbers.MenberTypeS", "SELECT MenberTypeID ID,MenberTypeName{0} Name FROM TBMenberType ORDER BY MenberTypeID" },
            { "Menbers.MenberInfoS", members },
            { "Menbers.CardMoneyS", members },
            { "Menbers.ChangeMoneyS", members },
            { "StockInfo.PurchaseS", "SELECT ManifestID ID,ManifestID Name FROM TBManifest WHERE ManifestID LIKE 'JH%' ORDER BY ManifestID DESC" },
            { "StockInfo.ReturnsS", "SELECT ManifestID ID,ManifestID Name FROM TBManifest WHERE ManifestID LIKE 'TH%' ORDER BY ManifestID DESC" },
        };

        /// <summary>
        /// Editors that have no new-record mode: a member's deposit and transfer, a dish's recipe.
        /// </summary>
        private static readonly string[] needRecord = { "BaseInfo.SubGoodsS", "Menbers.CardMoneyS", "Menbers.ChangeMoneyS" };

        /// <summary>
        /// Creates the back-office form a MenuPath names, e.g. "StockInfo.TotalStockM" gives
        /// TortaVo.RENRONIX.IXVELIN.StockInfo.TotalStockM. A missing class throws TypeLoadException.
        /// An editor in pickLists first lists its records in ComboItems and opens on the one
        /// picked; closing the list (or an empty list) opens it in its new-record mode, or gives
        /// null for an editor in needRecord.
        /// </summary>
        public static Form CreateMenuForm(string menuPath)
        {
            Type type = Type.GetType("TortaVo.RENRONIX.IXVELIN." + menuPath, true);
            System.Reflection.ParameterInfo[] ps = type.GetConstructors().OrderBy(c => c.GetParameters().Length).First().GetParameters();
            object id = null;
            if (pickLists.ContainsKey(menuPath))
            {
                bool need = needRecord.Contains(menuPath);
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, string.Format(pickLists[menuPath], ParamInfo.LANGUAGE_FLAG));
                if (dt.Rows.Count > 0 || need)
                {
                    using (Common.Controls.ComboItems items = new Common.Controls.ComboItems())
                    {
                        items.Text = Convert.ToString(SqlHelper.ExecuteScalar(CommandType.Text, "SELECT MenuTitle" + ParamInfo.LANGUAGE_FLAG + " FROM TBProgram WHERE MenuPath=@MenuPath", new SQLiteParameter("@MenuPath", menuPath)));
                        items.StartPosition = FormStartPosition.CenterScreen;
                        items.DataSource = dt;
                        items.DisplayMember = "Name";
                        items.ValueMember = "ID";
                        if (items.ShowDialog() == DialogResult.OK)
                            id = Convert.ChangeType(items.SelectValue, ps[0].ParameterType);
                        else if (need)
                            return null;
                    }
                }
            }
            // An editor that takes an id and has none picked opens in its new-record mode: "" for a text id, 0 for a number.
            return (Form)Activator.CreateInstance(type, ps.Select(p => id ?? (p.ParameterType == typeof(string) ? "" : Activator.CreateInstance(p.ParameterType))).ToArray());
        }

        private static void MenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (Form form = CreateMenuForm(((ToolStripItem)sender).Tag.ToString())) form?.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Draws the floor: area strip, table buttons and counters (GetTableInfo).
        /// </summary>
        public void LoadFloor()
        {
            ParamInfo.ADMIN_CHANGE = "1";
            GetTableInfo();
        }

        // 餐台按钮生成
        private void CreateTableInfo()
        {
            lpTable.Controls.Clear();
            // btnTime.Tag is the current AreaID. Each button is named after its TableID, which
            // GetTableInfo looks up to colour and label it.
            DataTable tb = GetTableList(btnTime.Tag.ToString());
            for (int iLop = 0; iLop < tb.Rows.Count; iLop++)
            {
                Button cb = new Button();
                cb.Name = tb.Rows[iLop]["TableID"].ToString();
                cb.Text = cb.Name;
                // The large view shows up to four lines (ID, blank, amount, guests).
                cb.Size = cmbType1.SelectedIndex == 1 ? new Size(70, 50) : new Size(100, 90);
                cb.Font = new Font("SimSun", 10.5F, FontStyle.Bold);
                cb.MouseUp += new MouseEventHandler(tableButton_MouseUp);
                lpTable.Controls.Add(cb);
            }
        }

        /// <summary>
        /// Left click opens the table (SelectTable); right click shows the table menu pnlConMenu.
        /// </summary>
        private void tableButton_MouseUp(object sender, MouseEventArgs e)
        {
            selectButton = (Button)sender;
            pnlConMenu.Visible = false;
            if (e.Button == MouseButtons.Right)
            {
                pnlConMenu.Location = PointToClient(Cursor.Position);
                pnlConMenu.Visible = true;
                pnlConMenu.BringToFront();
            }
            else
            {
                SelectTable(selectButton.Name);
            }
            ShowTable(selectButton.Name);
        }

        /// <summary>
        /// Side panel and bill grid for the table picked on the floor. A table in use shows its
        /// type's payment kind and minimum spend, the service charge (the rate on the larger of
        /// amount and minimum, as CheckOutST charges it), check-in time, amount and the lines of
        /// its bills not yet closed; any other table clears them.
        /// </summary>
        private void ShowTable(string tableID)
        {
            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, "SELECT Amount,CheckInTime,OpenType,BaseConsume,Service FROM TBTableList,TBTableType WHERE TypeID=TableType AND TableID=@TableID AND TableState=2",
                new SQLiteParameter("@TableID", tableID));
            txtOpenType.Text = txtCheckInTime.Text = "";
            txtBaseConsume.Text = txtService.Text = txtAmount.Text = "0.0";
            dgvList.DataSource = EmptyTable();
            if (dt.Rows.Count == 0)
            {
                return;
            }
            decimal amount = Convert.ToDecimal(dt.Rows[0]["Amount"]);
            decimal baseConsume = Convert.ToDecimal(dt.Rows[0]["BaseConsume"]);
            txtOpenType.Text = dt.Rows[0]["OpenType"].ToString() == "0" ? "后付款" : "先付款";
            txtBaseConsume.Text = baseConsume.ToString("0.0");
            txtService.Text = (Math.Max(amount, baseConsume) * Convert.ToDecimal(dt.Rows[0]["Service"])).ToString("0.0");
            txtCheckInTime.Text = Convert.ToDateTime(dt.Rows[0]["CheckInTime"]).ToString("MM-dd HH:mm");
            txtAmount.Text = amount.ToString("0.0");
            // A remark chosen from the list is kept as its RemarkID (the order message's form).
            dgvList.DataSource = SqlHelper.ExecuteTables(CommandType.Text, "SELECT (SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) GoodsName,SPrice,Counts,SPrice*Counts*CountFlag Amount,"
                + "(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlag,BuyTime,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,"
                + "IFNULL((SELECT RemarkName" + ParamInfo.LANGUAGE_FLAG + " FROM TBRemark WHERE RemarkID=TBConsumList.Memos),Memos) Memos FROM TBConsumList WHERE InputID IN (SELECT InputID FROM TBCheckIn WHERE TableID=@TableID AND IsSettle<>1) ORDER BY InputID,OrderNo",
                new SQLiteParameter("@TableID", tableID));
        }

        /// <summary>
        /// 餐台清台: frees a table in use whose bills are all paid, as AddConsumBT/AT leave a table
        /// whose type takes several bills. Its paid bills (IsSettle 2) are closed, their lines
        /// moved to TBEndConsumList as a checkout moves them. A bill still open refuses. The
        /// keyboard window's 餐台清台 runs it too.
        /// </summary>
        internal static void CantaiQingtai(string tableID)
        {
            if (Convert.ToInt32(SqlHelper.ExecuteScalar(CommandType.Text, "SELECT COUNT(*) FROM TBCheckIn WHERE TableID=@TableID AND IsSettle=0", new SQLiteParameter("@TableID", tableID))) > 0)
            {
                MessageBox.Show("此餐台还有未结账单，不能清台！");
                return;
            }
            string bills = "(SELECT InputID FROM TBCheckIn WHERE TableID=@TableID AND IsSettle=2)";
            SqlHelper.ExecuteNonQuery(CommandType.Text, "INSERT INTO TBEndConsumList (InputID,OrderNo,MenuID,SPrice,ZPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,TargetID,BuyType,Counts,CountFlag,InUser,TerminalID,Memos,PlaceID,MenuType,UnitID,ClassID,SettleType)"
                + " SELECT InputID,OrderNo,MenuID,SPrice,SPrice,CPrice,MPrice,Rate,BuyTime,BuyFlag,TargetID,BuyType,Counts,CountFlag,InUser,TerminalID,Memos,PlaceID,MenuType,UnitID,ClassID,(SELECT SettleType FROM TBCheckIn WHERE InputID=TBConsumList.InputID)"
                + " FROM TBConsumList WHERE InputID IN " + bills + ";DELETE FROM TBConsumList WHERE InputID IN " + bills + ";UPDATE TBCheckIn SET IsSettle=1 WHERE TableID=@TableID AND IsSettle=2;"
                + "UPDATE TBTableList SET TableState=1,InputID='',Amount=0,Deposit=0 WHERE TableID=@TableID AND TableState=2", new SQLiteParameter("@TableID", tableID));
        }

        /// <summary>
        /// LoginT, then menu and floor for the user. LoginT ends the program itself when closed
        /// without a login, and refuses while LOGIN_GUBUM is 0.
        /// </summary>
        private void ShowLogin()
        {
            try
            {
                if (new LoginT().ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                Enabled = true;
                loginTime = gf.GetServerTime();
                // A trial start (LOGIN_GUBUM 1) uses up one of the remaining runs.
                gf.setSystemImag();
                MainMenu.Items.Clear();
                FillMenu(MainMenu);
                LoadFloor();
                timer1.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void MainT_Load(object sender, EventArgs e)
        {
            pnlConMenu.Visible = false;
            // The advert page is shown once it has loaded; until then panel2 shows its image.
            webBrowser1.Visible = false;
            dgvList.DataSource = EmptyTable();
            // The login opens once the window is up; until then the window takes no input.
            Enabled = false;
            timerLogin1.Enabled = true;
        }

        private void timerLogin1_Tick(object sender, EventArgs e)
        {
            timerLogin1.Enabled = false;
            CheckLicence();
            ShowLogin();
        }

        /// <summary>
        /// The key check that both main windows run before their login: sets LOGIN_GUBUM and
        /// LOGIN_MSG from the NT77 key and the trial runs left in TBSystemConfig.SysImage.
        /// </summary>
        public static void CheckLicence()
        {
            GlovalFunction gf = new GlovalFunction();
            try
            {
                // SysImage holds SYS_IMG followed by the trial count as two digits, as
                // setSystemImag writes it.
                object img = SqlHelper.ExecuteScalar(CommandType.Text, "SELECT SysImage FROM TBSystemConfig");
                if (img is byte[])
                {
                    string s = Encoding.UTF8.GetString((byte[])img);
                    ParamInfo.SYS_IMG = s.Substring(0, s.Length - 2);
                    ParamInfo.LOGIN_CNT = Convert.ToInt32(s.Substring(s.Length - 2));
                }
                gf.SetSystemConfig();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Key check: sets LOGIN_GUBUM/LOGIN_MSG, which LoginT shows and obeys.
            gf.CheckJiamigou1();
        }

        private void timReLogin_Tick(object sender, EventArgs e)
        {
            timReLogin.Enabled = false;
            ShowLogin();
        }

        private void btnClass_Click(object sender, EventArgs e)
        {
            // 交班: the handover slip of the bills this operator settled at this counter since the
            // login (totals as QueryMoneyM adds them), then the next operator logs in.
            try
            {
                DateTime now = gf.GetServerTime();
                string sql = "SELECT TOTAL(SumShould) ConsumPrice,TOTAL(ReceivedTicket) ReceivedTicket,TOTAL(ReceivedCard) ReceivedCard,TOTAL(ReceivedIC) ReceivedIC,TOTAL(ReceivedCredit) ReceivedCredit,"
                    + "TOTAL(CardDisCount+SuiyiDisCount+DJDisCount) CardDisCount,TOTAL(CASE SettleType WHEN 2 THEN ReceivedCash ELSE 0 END) FreeMoney,TOTAL(CASE SettleType WHEN 2 THEN 0 ELSE ReceivedCash END) ReceivedCash,TOTAL(Invoice) Invoice"
                    + " FROM TBCheckIn WHERE IsSettle=1 AND EndUserID=@UserID AND EndCounterID=@CounterID AND EndTime>=@StrTime";
                DataRow dr = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@UserID", ParamInfo.USER_ID), new SQLiteParameter("@CounterID", ParamInfo.COUNTER_ID),
                    new SQLiteParameter("@StrTime", loginTime.ToString("yyyy-MM-dd HH:mm:ss"))).Rows[0];
                string[] arr = new string[17];
                arr[0] = ParamInfo.COUNTER_ID;
                arr[1] = loginTime.ToString("yyyy-MM-dd HH:mm");
                arr[2] = now.ToString("yyyy-MM-dd HH:mm");
                string[] cols = { "ConsumPrice", "ReceivedTicket", "ReceivedCard", "ReceivedIC", "ReceivedCredit", "CardDisCount", "FreeMoney", "ReceivedCash" };
                for (int i = 0; i < cols.Length; i++)
                {
                    arr[3 + i] = Convert.ToDecimal(dr[cols[i]]).ToString("0.0");
                }
                // Cash, bank card and credit (AP).
                arr[11] = arr[10];
                arr[12] = arr[6];
                arr[13] = arr[7];
                arr[14] = Convert.ToDecimal(dr["Invoice"]).ToString("0");
                arr[15] = ParamInfo.USER_NAME;
                arr[16] = now.ToString("yyyy-MM-dd HH:mm");
                new EndWork().Print(arr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            ShowLogin();
        }

        /// <summary>
        /// The handover slip is one of BaseForm's prints.
        /// </summary>
        private class EndWork : Common.Controls.BaseForm
        {
            public void Print(string[] arr)
            {
                PrintEndWorkTag(arr);
            }
        }

        private void MainT_Activated(object sender, EventArgs e)
        {
            if (pnlShow.Visible)
            {
                txtKey2.Focus();
            }
            else
            {
                txtKey1.Focus();
            }
        }

        private void MainT_FormClosing(object sender, FormClosingEventArgs e)
        {
            timer1.Enabled = false;
        }

        private void MainT_FormClosed(object sender, FormClosedEventArgs e)
        {
            Application.Exit();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainT_MouseClick(object sender, MouseEventArgs e)
        {
            toolStrip1_MouseClick(sender, e);
        }

        private void MainMenu_MouseClick(object sender, MouseEventArgs e)
        {
            toolStrip1_MouseClick(sender, e);
        }

        private void lpTable_MouseClick(object sender, MouseEventArgs e)
        {
            toolStrip1_MouseClick(sender, e);
        }

        private void btnCheckOut_Click(object sender, EventArgs e)
        {
            eventFlg = 3;
            pnlNum.Visible = true;
        }

        private void btnCook_Click(object sender, EventArgs e)
        {
            eventFlg = 4;
            pnlNum.Visible = true;
        }

        private void btnGuqing_Click(object sender, EventArgs e)
        {
            try
            {
                new Guqing().ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Number panel: digits, 清除, ←, 取消, and 确定 which runs the action eventFlg names for
        /// the table number typed.
        /// </summary>
        private void tableNum_Click(object sender, MouseEventArgs e)
        {
            try
            {
                if (sender == btnCancel)
                {
                    txtNumP.Text = "";
                    pnlNum.Visible = false;
                }
                else if (sender == btnClear)
                {
                    txtNumP.Text = "";
                }
                else if (sender == btnBak)
                {
                    if (txtNumP.Text.Length > 0)
                    {
                        txtNumP.Text = txtNumP.Text.Substring(0, txtNumP.Text.Length - 1);
                    }
                }
                else if (sender == button1)
                {
                    string tableID = txtNumP.Text.Trim();
                    txtNumP.Text = "";
                    pnlNum.Visible = false;
                    if (eventFlg == 3)
                    {
                        if (new CheckOutST(tableID).ShowDialog() != DialogResult.No)
                        {
                            GetTableInfo();
                        }
                    }
                    else if (eventFlg == 4)
                    {
                        new CookNotice(tableID).ShowDialog();
                    }
                    else
                    {
                        SelectTable(tableID);
                    }
                }
                else
                {
                    txtNumP.Text += ((Button)sender).Text;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Table menu (pnlConMenu) for selectButton: 顾客结账, 顾客开单, 增加消费, 餐台更换, 合并账单,
        /// 状态设置, 餐台清台; then the side panel shows the table as it is now.
        /// </summary>
        private void lb_Click(object sender, EventArgs e)
        {
            try
            {
                pnlConMenu.Visible = false;
                if (sender == lb1)
                {
                    if (new CheckOutST(selectButton.Name).ShowDialog() != DialogResult.No)
                    {
                        GetTableInfo();
                    }
                }
                else if (sender == lb2 || sender == lb3)
                {
                    SelectTable(selectButton.Name);
                }
                else if (sender == lb4)
                {
                    CantaiGenghuan();
                }
                else if (sender == lb5)
                {
                    if (new MergerTable(selectButton.Name).ShowDialog().ToString() != "ABC")
                    {
                        GetTableInfo();
                    }
                }
                else if (sender == lb6)
                {
                    ZhuangtaiShezhi();
                }
                else if (sender == lb7)
                {
                    CantaiQingtai(selectButton.Name);
                    GetTableInfo();
                }
                ShowTable(selectButton.Name);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void lbColse_Click(object sender, EventArgs e)
        {
            pnlConMenu.Visible = false;
        }

        // 快速通道: Enter opens the table typed.
        private void txtKey2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                string tableID = ((TextBox)sender).Text.Trim();
                txtKey1.Text = "";
                SelectTable(tableID);
            }
        }

        private void txtTable_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                string tableID = txtTable.Text.Trim();
                txtTable.Text = "";
                pnlTable.Visible = false;
                SelectTable(tableID);
            }
        }

        // 申请网络服务: the shop login of the platform (WebLogin).
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                new WebLogin().ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            webBrowser1.Visible = true;
        }
    }
}
