using System;
using System.Net;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Configuration;
using System.Security.Cryptography;

using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// 全局函数
    /// </summary>
    public class GlovalFunction
    {
        //处理字符串型
        string strCom = "";

        /// <summary>
        /// The field order and the short sizes match the Windows SYSTEMTIME layout, which
        /// SetLocalTime reads directly.
        /// </summary>
        private struct SYSTEMTIME
        {
            public short year;
            public short month;
            public short dayOfWeek;
            public short day;
            public short hour;
            public short minute;
            public short second;
            public short milliseconds;
        }
        [DllImport("kernel32.dll", EntryPoint = "SetLocalTime")]

        private static extern bool SetLocalTime(ref SYSTEMTIME time);

        /// <summary>
        ///  会员积分及信息相关添加
        /// </summary>
        /// <param name="hp">卡片信息</param>
        /// <param name="pod">公司编号营业厅编号</param>
        ///<param name="mon">会员ID金额</param>
        ///<param name="num">积分数量</param>
        ///<param name="memo">备注</param>
        ///<returns>返回会员ID</returns>
        public string AddServerConsum(string hp, string pod, string mon, string num, string memo)
        {
            WebClient MyWebClient = new WebClient();
            MyWebClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            NameValueCollection PostVars = new NameValueCollection();
            // SHOP_ID is read from the app config and not from the database. A missing key throws
            // before the try block.
            string useID = System.Configuration.ConfigurationSettings.AppSettings.Get("SHOP_ID").ToString();
            // The fields are joined with "|" in a fixed order: shop ID, card, pod, amount, points,
            // memo. A value that contains "|" would shift the fields that follow it.
            string hjm1 = useID + "|" + hp + "|" + pod + "|" + mon + "|" + num + "|" + memo;
            PostVars.Add("data", hjm1);
            try
            {
                // The server address comes from the MSW_IP app setting and is sent over plain
                // HTTP. A missing setting throws here, and the exception message is returned.
                byte[] byResult = MyWebClient.UploadValues("http://" + System.Configuration.ConfigurationSettings.AppSettings.Get("MSW_IP").ToString() + "/Clients/AddConsum", "POST", PostVars);
                string result = System.Text.Encoding.UTF8.GetString(byResult);
                return result;
            }
            catch (Exception ex)
            {
                // A failure is returned as the exception message in place of the server's reply,
                // so callers cannot tell the two apart by type.
                return ex.Message;
            }
        }

        /// <summary>
        /// 多语言D切Q
        /// </summary>
        /// <param name="frm"></param>
        public void GetLanguage(System.Windows.Forms.Form frm)
        {
            try
            {
                strCom = "SELECT * FROM TBLanguage WHERE FormID='" + frm.Name + "'";
                DataTable myDataTable = SqlHelper.ExecuteTables(CommandType.Text, strCom);
                for (int i = 0; i < myDataTable.Rows.Count; i++)
                {
                    Control[] ctls = null;
                    switch (myDataTable.Rows[i]["ControlType"].ToString().Trim())
                    {
                        case "Label":
                            ctls = frm.Controls.Find(myDataTable.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (ctls.Length > 0)
                            {
                                // The cast assumes the named control really is a Label. Any other
                                // type makes the cast throw, and the catch below rethrows it to
                                // the caller.
                                Label lab = (Label)ctls[0];
                                lab.Text = myDataTable.Rows[i]["ControlText"].ToString().Trim();
                            }
                            break;
                        case "Button":
                            ctls = frm.Controls.Find(myDataTable.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (ctls.Length > 0)
                            {
                                Button btn = (Button)ctls[0];
                                btn.Text = myDataTable.Rows[i]["ControlText"].ToString().Trim();
                            }
                            break;
                        case "ToolStripButton":
                            // For a ToolStripButton, ColName holds the name of the ToolStrip.
                            // ControlName is then looked up among that strip's items.
                            ctls = frm.Controls.Find(myDataTable.Rows[i]["ColName"].ToString().Trim(), true);
                            if (ctls.Length > 0)
                            {
                                ToolStripItem[] istm = ((ToolStrip)ctls[0]).Items.Find(myDataTable.Rows[i]["ControlName"].ToString().Trim(), true);
                                if (istm.Length > 0)
                                {
                                    // The image resource name is ControlText with "01" appended.
                                    // For example, "Save" loads resource "Save01". A name that is
                                    // not found gives a null image.
                                    istm[0].Image = (System.Drawing.Image)TortaVo.RENRONIX.Properties.Resources.ResourceManager.GetObject(myDataTable.Rows[i]["ControlText"].ToString().Trim() + "01");
                                }
                            }
                            break;
                        case "RadioButton":
                            ctls = frm.Controls.Find(myDataTable.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (ctls.Length > 0)
                            {
                                RadioButton rdo = (RadioButton)ctls[0];
                                rdo.Text = myDataTable.Rows[i]["ControlText"].ToString().Trim();
                            }
                            break;
                        case "GroupBox":
                            ctls = frm.Controls.Find(myDataTable.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (ctls.Length > 0)
                            {
                                GroupBox grp = (GroupBox)ctls[0];
                                grp.Text = myDataTable.Rows[i]["ControlText"].ToString().Trim();
                            }
                            break;
                        case "TabPage":
                            ctls = frm.Controls.Find(myDataTable.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (ctls.Length > 0)
                            {
                                TabPage tbp = (TabPage)ctls[0];
                                tbp.Text = myDataTable.Rows[i]["ControlText"].ToString().Trim();
                            }
                            break;
                        case "CheckBox":
                            ctls = frm.Controls.Find(myDataTable.Rows[i]["ControlName"].ToString().Trim(), true);
                            if (ctls.Length > 0)
                            {
                                CheckBox cxb = (CheckBox)ctls[0];
                                cxb.Text = myDataTable.Rows[i]["ControlText"].ToString().Trim();
                            }
                            break;

                        //处理DataGridView
                        case "DataGridView":
                            //获取DataRow内容
                            DataView dwc = new DataView(myDataTable);
                            // Collects every column row for this grid, in the order given by
                            // Indexs. This is why the DataGridView case is handled once per grid
                            // and not once per row.
                            dwc.RowFilter = "ControlType='DataGridView' AND ControlName='" + myDataTable.Rows[i]["ControlName"] + "'";
                            dwc.Sort = "Indexs";
                            if (dwc.Count > 0)
                            {
                                ctls = frm.Controls.Find(dwc[0]["ControlName"].ToString().Trim(), true);
                                if (ctls.Length > 0)
                                {
                                    DataGridView dgvColumn = (DataGridView)ctls[0];
                                    dgvColumn.Columns.Clear();
                                    //动态赋值DataGridView
                                    for (int dcCount = 0; dcCount < dwc.Count; dcCount++)
                                    {
                                        DataGridViewColumn dgvc;
                                        if (dwc[dcCount]["ColType"].ToString().Trim() == "1")
                                        {
                                            dgvc = new DataGridViewButtonColumn();
                                        }
                                        else if (dwc[dcCount]["ColType"].ToString().Trim() == "2")
                                        {
                                            dgvc = new DataGridViewCheckBoxColumn();
                                        }
                                        else if (dwc[dcCount]["ColType"].ToString().Trim() == "3")
                                        {
                                            dgvc = new DataGridViewComboBoxColumn();
                                        }
                                        else if (dwc[dcCount]["ColType"].ToString().Trim() == "4")
                                        {
                                            dgvc = new DataGridViewImageColumn();
                                        }
                                        else if (dwc[dcCount]["ColType"].ToString().Trim() == "5")
                                        {
                                            dgvc = new DataGridViewLinkColumn();
                                        }
                                        else
                                        {
                                            dgvc = new DataGridViewTextBoxColumn();
                                        }
                                        dgvc.HeaderText = dwc[dcCount]["ControlText"].ToString().Trim();
                                        dgvc.Name = dwc[dcCount]["ColName"].ToString().Trim();
                                        dgvc.DataPropertyName = dwc[dcCount]["ColName"].ToString().Trim();
                                        // A width of 0 hides the column but keeps it, so its
                                        // DataPropertyName can still bind to data. A width that is
                                        // not an integer makes Convert.ToInt32 throw.
                                        if (Convert.ToInt32(dwc[dcCount]["Widths"].ToString()) == 0)
                                        {
                                            dgvc.Visible = false;
                                        }
                                        else
                                        {
                                            dgvc.Width = Convert.ToInt32(dwc[dcCount]["Widths"].ToString());
                                        }

                                        //处理DataGridView列靠左靠右属性
                                        if (dwc[dcCount]["ControlText"].ToString().Trim() == "0")
                                        {
                                            dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                                        }
                                        else if (dwc[dcCount]["ControlText"].ToString().Trim() == "1")
                                        {
                                            dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                                        }
                                        else if (dwc[dcCount]["ControlText"].ToString().Trim() == "2")
                                        {
                                            dgvc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                        }
                                        dgvc.ReadOnly = true;
                                        dgvColumn.Columns.Add(dgvc);
                                    }
                                    // A trailing fill column with no header takes up the spare
                                    // width, so the sized columns keep their set widths.
                                    DataGridViewColumn dgvcAuto = new DataGridViewTextBoxColumn();
                                    dgvcAuto.Name = "colAuto";
                                    dgvcAuto.HeaderText = "";
                                    dgvcAuto.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                    dgvcAuto.ReadOnly = true;
                                    dgvColumn.Columns.Add(dgvcAuto);
                                    // The grid's rows are consecutive in the table, so the loop
                                    // skips the rest of them: i lands on the last one and the
                                    // for-loop's i++ moves past it. For example, five column rows
                                    // starting at i=3 set i to 7, and the next row read is 8. This
                                    // only holds if the query returns a grid's rows together.
                                    i = i + dwc.Count - 1;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string GetMessageInfo(int id)
        {
            strCom = "SELECT Message FROM TBMessageBox WHERE ID=" + id.ToString();
            // An ID with no message gives a null scalar, and ToString then throws.
            return SqlHelper.ExecuteScalar(CommandType.Text, strCom).ToString();
        }

        /// <summary>
        /// 判断是否为正确数值
        /// </summary>
        /// <param name="str">参数</param>
        /// <returns>是或否</returns>
        public bool IsNnumeric(string str)
        {
            // A null string throws here instead of returning false.
            if (str.Trim().Length == 0)
                return false;

            // Only one leading minus is allowed. "-" alone becomes empty and is rejected by the
            // length check below.
            if (str.Substring(0, 1) == "-")
                str = str.Substring(1);

            int POINT_COUNT = 0;
            for (int i = 0; i < str.Length; i++)
            {
                if (str.Substring(i, 1) == ".")
                    POINT_COUNT++;
            }
            // At most one decimal point is allowed, so "." and "1." still pass as numbers.
            if (POINT_COUNT > 1)
                return false;

            char[] dt = new char[str.Trim().Length];

            dt = str.ToCharArray();
            if (dt.Length == 0)
                return false;

            for (int j = 0; j < dt.Length; j++)
            {
                //如果不是数字返回false
                if ((dt[j] < '0' || dt[j] > '9') && (dt[j] != '.'))
                    return false;
            }
            //如果是数字则返回true
            return true;
        }

        /// <summary>
        /// 获取系统参数
        /// </summary>
        public void SetSystemConfig()
        {
            try
            {
                string strCom = "SELECT * FROM TBSystemConfig";
                DataTable myDataTable = SqlHelper.ExecuteTables(CommandType.Text, strCom);
                // SHOP_ID is cleared here and is not read from the table. Only the first row of
                // TBSystemConfig is used.
                ParamInfo.SHOP_ID = "";
                ParamInfo.SHOP_NM = myDataTable.Rows[0]["ShopName"].ToString();
                ParamInfo.PHONE = myDataTable.Rows[0]["Phone"].ToString();
                ParamInfo.ADDRESS = myDataTable.Rows[0]["Address"].ToString();
                ParamInfo.VPN_ID = myDataTable.Rows[0]["VpnID"].ToString();
                ParamInfo.VPN_PW = myDataTable.Rows[0]["VpnPW"].ToString();
                ParamInfo.ISPOINT = myDataTable.Rows[0]["IsPoint"].ToString();
                ParamInfo.ISCOUPON = myDataTable.Rows[0]["IsCoupon"].ToString();
                ParamInfo.ISPOINTSETTLE = myDataTable.Rows[0]["IsPointSettle"].ToString();
                ParamInfo.WRITECARDID = myDataTable.Rows[0]["WRITECARDID"].ToString();
                ParamInfo.ISROUNDING = myDataTable.Rows[0]["ISROUNDING"].ToString();
                ParamInfo.COUNTERPRINTWIDTH = myDataTable.Rows[0]["COUNTERPRINTWIDTH"].ToString();
                ParamInfo.COOKPRINTWIDTH = myDataTable.Rows[0]["COOKPRINTWIDTH"].ToString();
                ParamInfo.PRINTPAGE0 = myDataTable.Rows[0]["PRINTPAGE0"].ToString();
                ParamInfo.PRINTBACK = myDataTable.Rows[0]["PRINTBACK"].ToString();
                ParamInfo.PRINTPAGE1 = myDataTable.Rows[0]["PRINTPAGE1"].ToString();
                ParamInfo.ISPRINTSEND = myDataTable.Rows[0]["ISPRINTSEND"].ToString();
                ParamInfo.ISUSEPOS = myDataTable.Rows[0]["ISUSEPOS"].ToString();
                ParamInfo.ISUSETOUCH = myDataTable.Rows[0]["ISUSETOUCH"].ToString();
                ParamInfo.ISDIRECTLY = myDataTable.Rows[0]["ISDIRECTLY"].ToString();
                ParamInfo.PRINTNUMTYPE = myDataTable.Rows[0]["PRINTNUMTYPE"].ToString();
                ParamInfo.STOCKSALE = myDataTable.Rows[0]["STOCKSALE"].ToString();
                ParamInfo.PRINTTYPE1 = myDataTable.Rows[0]["PRINTTYPE1"].ToString();
                ParamInfo.PRINTTYPE2 = myDataTable.Rows[0]["PRINTTYPE2"].ToString();
                ParamInfo.PRINTCOOK = myDataTable.Rows[0]["PRINTCOOK"].ToString();
                ParamInfo.PRINTTAG = myDataTable.Rows[0]["PRINTTAG"].ToString();
                ParamInfo.KEXIAN = myDataTable.Rows[0]["kexian"].ToString();
            }
            catch
            {
                // An empty table or a missing column is turned into a bare Exception, and the
                // original cause is lost.
                throw new Exception();
            }
        }

        /// <summary>
        /// 检查加密狗
        /// </summary>
        public bool CheckJiamigou1()
        {
            try
            {
                int loginStatus = 1;
                //加密狗前段判断
                loginStatus = NT77.NTFindFirst("tortavo-GpRestaurantSystem");
                // Any non-zero status means the key was not found or the serial did not match. The
                // remaining trial count then decides the message: LOGIN_GUBUM 1 means trial runs
                // are left and 0 means none are left. Both cases return false.
                if (loginStatus != 0)
                {
                    if (ParamInfo.LOGIN_CNT > 0)
                    {
                        ParamInfo.LOGIN_MSG = "当前系统是试用版，您还能试用" + ParamInfo.LOGIN_CNT.ToString() + "次！";
                        ParamInfo.LOGIN_GUBUM = 1;
                        return false;
                    }
                    else
                    {
                        ParamInfo.LOGIN_MSG = "当前系统的试用期已过，请与开发商联系！";
                        ParamInfo.LOGIN_GUBUM = 0;
                        return false;
                    }
                }
                //核对序列号
                loginStatus = NT77.NTLogin(ParamInfo.SYS_IMG);
                if (loginStatus != 0)
                {
                    if (ParamInfo.LOGIN_CNT > 0)
                    {
                        ParamInfo.LOGIN_MSG = "当前系统是试用版，您还能试用" + ParamInfo.LOGIN_CNT.ToString() + "次！";
                        ParamInfo.LOGIN_GUBUM = 1;
                        return false;
                    }
                    else
                    {
                        ParamInfo.LOGIN_MSG = "当前系统的试用期已过，请与开发商联系！";
                        ParamInfo.LOGIN_GUBUM = 0;
                        return false;
                    }
                }
                ParamInfo.LOGIN_MSG = "";
                // LOGIN_GUBUM 2 marks a passed key check. In that state setSystemImag leaves the
                // trial count unchanged.
                ParamInfo.LOGIN_GUBUM = 2;
                return true;
            }
            catch (Exception)
            {
                // Any exception while calling the key library counts as a failure with no trial
                // run left.
                ParamInfo.LOGIN_MSG = "系统发生异常，请与开发商联系！";
                ParamInfo.LOGIN_GUBUM = 0;
                return false;
            }
        }

        /// <summary>
        /// 保存加密信息
        /// </summary>
        public void setSystemImag()
        {
            // Only LOGIN_GUBUM 1, the state where the key check failed but trial uses remain, uses
            // up a trial run.
            if (ParamInfo.LOGIN_GUBUM == 1)
            {
                SQLiteParameter[] paramList = new SQLiteParameter[1];
                // The saved image is SYS_IMG followed by the trial count minus one, as two digits.
                // For example, LOGIN_CNT 5 appends "04", and a count of 1 appends "00".
                paramList[0] = new SQLiteParameter("@SysImage", Encoding.UTF8.GetBytes(ParamInfo.SYS_IMG + Convert.ToInt32(Convert.ToInt32(ParamInfo.LOGIN_CNT) - 1).ToString("00")));
                strCom = "UPDATE TBSystemConfig SET SysImage=@SysImage";
                SqlHelper.ExecuteNonQuery(CommandType.Text, strCom, paramList);
            }
        }

        /// <summary>
        /// 修改本地时间
        /// </summary>
        public void SetLocalTime()
        {
            SYSTEMTIME sysTimes;
            DateTime psTime = DateTime.Now;
            try
            {
                // The time comes from SQLite's CURRENT_TIMESTAMP converted to local time. The
                // query needs at least one row in TBProgram; with none, psTime stays at the
                // machine's own time.
                string dbTime = "SELECT  datetime(CURRENT_TIMESTAMP,'localtime') dt FROM TBProgram ";
                using (DataTable dbt = SqlHelper.ExecuteTables(CommandType.Text, dbTime))
                {
                    if (dbt.Rows.Count > 0)
                    {
                        psTime = Convert.ToDateTime(dbt.Rows[0][0].ToString());
                    }
                }
                sysTimes.year = (short)psTime.Year;
                sysTimes.month = (short)psTime.Month;
                // Windows ignores dayOfWeek when setting the time, but it is filled in for
                // completeness. The field order of SYSTEMTIME must not change, because it is
                // passed by reference to SetLocalTime.
                sysTimes.dayOfWeek = (short)psTime.DayOfWeek;
                sysTimes.day = (short)psTime.Day;
                sysTimes.hour = (short)psTime.Hour;
                sysTimes.minute = (short)psTime.Minute;
                sysTimes.second = (short)psTime.Second;
                sysTimes.milliseconds = (short)psTime.Millisecond;
                // The return value is not checked, so a call that fails, such as one without the
                // right to change the system time, leaves the clock as it was without reporting
                // it.
                SetLocalTime(ref sysTimes);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 取得服务器时间
        /// </summary>
        /// <returns></returns>
        public DateTime GetServerTime()
        {
            DateTime psTime = DateTime.Now;

            try
            {
                string dbTime = "SELECT  datetime(CURRENT_TIMESTAMP,'localtime') dt FROM TBProgram ";
                DataTable dbt = SqlHelper.ExecuteTables(CommandType.Text, dbTime);
                if (dbt.Rows.Count > 0)
                {
                    psTime = Convert.ToDateTime(dbt.Rows[0][0].ToString());
                }
                return psTime;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns 插入TBCheckIn的语句
        /// </summary>
        /// <returns></returns>
        public string GetInserTBCheckInQuery()
        {
            // The parameter names must match the column list one to one. The caller must supply
            // every @ name.
            strCom = "INSERT INTO TBCheckIn (" +
                "InputID," +
                "CheckInFlag," +
                "TableID," +
                "GuestCount," +
                "GuestName," +
                "StrTime," +
                "StrWorkTime," +
                "StrUserID," +
                 "StrPlaceID," +
                 "StrCounterID," +
                 "StrOrderID," +
                 "GroupID," +
                 "ConsumPrice," +
                 "BaseConsume," +
                 "Service," +
                 "Rate," +
                 "SumShould," +
                 "CardDisCount," +
                 "DisCountType," +
                 "DisCountCard," +
                 "PointCard," +
                 "PointNum," +
                 "SuiyiDisCount," +
                 "DJDisCount," +
                 "ReceivedCard," +
                 "MenberID," +
                 "CardID," +
                 "ReceivedTicket," +
                 "ReceivedIC," +
                 "ICCardNO," +
                 "ReceivedCredit," +
                 "CompanyID," +
                 "IsSettle," +
                 "SettleType," +
                 "ReceivedCash," +
                 "SumCost," +
                 "MPrice," +
                 "Memos," +
                 "EndTime," +
                 "EndWorkTime," +
                 "EndUserID," +
                 "EndPlaceID," +
                 "EndCounterID," +
                 "EndOrderID," +

                "Invoice)" +
                "VALUES" +

                "(@InputID," +
                "@CheckInFlag," +
                "@TableID," +
                "@GuestCount," +
                "@GuestName," +
                "@StrTime," +
                "@StrWorkTime," +
                "@StrUserID," +
                "@StrPlaceID," +
                "@StrCounterID," +
                "@StrOrderID," +
                "@GroupID," +
                "@ConsumPrice," +
                "@BaseConsume," +
                "@Service," +
                "@Rate," +
                "@SumShould," +
                "@CardDisCount," +
                "@DisCountType," +
                "@DisCountCard," +
                "@PointCard," +
                "@PointNum," +
                "@SuiyiDisCount," +
                "@DJDisCount," +
                "@ReceivedCard," +
                "@MenberID," +
                "@CardID," +
                "@ReceivedTicket," +
                "@ReceivedIC," +
                "@ICCardNO," +
                "@ReceivedCredit," +
                "@CompanyID," +
                "@IsSettle," +
                "@SettleType," +
                "@ReceivedCash," +
                "@SumCost," +
                "@MPrice," +
                "@Memos," +
                "@EndTime," +
                "@EndWorkTime," +
                "@EndUserID," +
                "@EndPlaceID," +
                "@EndCounterID," +
                "@EndOrderID," +
                "@Invoice)";
            return strCom;
        }

        /// <summary>
        /// Returns 修改 TBCheckIn的语句
        /// </summary>
        /// <returns></returns>
        public string GetUpdateTBCheckInQuery()
        {
            strCom = "UPDATE TBCheckIn SET " +
                "ConsumPrice=@ConsumPrice," +
                "BaseConsume=@BaseConsume," +
                "Service=@Service," +
                "SumShould=@SumShould," +
                "CardDisCount=@CardDisCount," +
                "DisCountType=@DisCountType," +
                "DisCountCard=@DisCountCard," +
                "PointCard=@PointCard," +
                "PointNum=@PointNum," +
                "SuiyiDisCount=@SuiyiDisCount," +
                "DJDisCount=@DJDisCount," +
                "ReceivedCard=@ReceivedCard," +
                "MenberID=@MenberID," +
                "CardID=@CardID," +
                 "ReceivedTicket=@ReceivedTicket," +
                "ReceivedIC=@ReceivedIC," +
                "ICCardNO=@ICCardNO," +
                 "ReceivedCredit=@ReceivedCredit," +
                 "CompanyID=@CompanyID," +
                "IsSettle=@IsSettle," +
                "SettleType=@SettleType," +
                "ReceivedCash=@ReceivedCash," +
                "SumCost=@SumCost," +
                "MPrice=@MPrice," +
                "Memos=@Memos," +
                "EndTime=@EndTime," +
                "EndWorkTime=@EndWorkTime," +
                "EndUserID=@EndUserID," +
                "EndPlaceID=@EndPlaceID," +
                "EndCounterID=@EndCounterID," +
                "EndOrderID=@EndOrderID," +
                "Invoice=@Invoice" +

                " WHERE " +
                "InputID=@InputID";
            return strCom;
        }

        /// <summary>
        /// Returns 插入TBEndConsumList的语句
        /// </summary>
        /// <returns></returns>
        public string GetInsertTBEndConsumList()
        {
            strCom = "INSERT INTO TBEndConsumList " +
            "(InputID," +
            "OrderNo," +
            "MenuID," +
            "SPrice," +
            "ZPrice," +
            "CPrice," +
            "MPrice," +
            "Rate," +
            "BuyTime," +
            "BuyFlag," +
            "TargetID," +
            "BuyType," +
            "Counts," +
            "CountFlag," +
            "InUser," +
            "TerminalID," +
            "Memos," +
            "PlaceID," +
            "MenuType," +
            "UnitID," +
            "ClassID," +
            "SettleType)" +


            "VALUES" +

            "(@InputID," +
            "@OrderNo," +
            "@MenuID," +
            "@SPrice," +
            "@ZPrice," +
            "@CPrice," +
            "@MPrice," +
            "@Rate," +
            "@BuyTime," +
            "@BuyFlag," +
            "@TargetID," +
            "@BuyType," +
            "@Counts," +
            "@CountFlag," +
            "@InUser," +
            "@TerminalID," +
            "@Memos," +
            "@PlaceID," +
            "@MenuType," +
            "@UnitID," +
            "@ClassID," +
            "@SettleType)";
            return strCom;
        }

        /// <summary>
        /// Returns 插入TBConsumList的语句
        /// </summary>
        /// <returns></returns>
        public string GetInsertTBConsumList()
        {
            strCom = "INSERT INTO TBConsumList " +
            "(InputID," +
            "OrderNo," +
            "MenuID," +
            "SPrice," +
            "CPrice," +
            "MPrice," +
            "Rate," +
            "BuyTime," +
            "BuyFlag," +
            "TargetID," +
            "BuyType," +
            "Counts," +
            "CountFlag," +
            "States," +
            "InUser," +
            "TerminalID," +
            "Memos," +
            "PlaceID," +
            "MenuType," +
            "UnitID," +
            "ClassID)" +

        "VALUES" +

            "(@InputID," +
            "@OrderNo," +
            "@MenuID," +
            "@SPrice," +
            "@CPrice," +
            "@MPrice," +
            "@Rate," +
            "@BuyTime," +
            "@BuyFlag," +
            "@TargetID," +
            "@BuyType," +
            "@Counts," +
            "@CountFlag," +
            "@States," +
            "@InUser," +
            "@TerminalID," +
            "@Memos," +
            "@PlaceID," +
            "@MenuType," +
            "@UnitID," +
            "@ClassID)";
            return strCom;
        }

        public int GetMaxOrderNum(string inputID)
        {
            // Single quotes are doubled so the ID stays inside the SQL literal. A null ID is
            // treated as an empty string.
            strCom = "SELECT MAX(OrderNo) FROM TBConsumList WHERE InputID='" + (inputID ?? "").Replace("'", "''") + "'";
            object ob = SqlHelper.ExecuteScalar(CommandType.Text, strCom);
            // A table with no lines for this InputID gives DBNull, so the first order number
            // starts from 0.
            if (ob is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToInt32(ob);
            }
        }

        public decimal GetMenuPrice(string menuID)
        {
            strCom = "SELECT Sprice FROM TBMenuList WHERE MenuID='" + (menuID ?? "").Replace("'", "''") + "'";
            object ob = SqlHelper.ExecuteScalar(CommandType.Text, strCom);
            // An unknown menu ID returns a price of 0 and does not throw.
            if (ob is DBNull)
            {
                return 0;
            }
            else
            {
                return Convert.ToDecimal(ob);
            }
        }
    }
}
