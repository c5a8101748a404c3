/*
 * Lets a cashier look up a member by card number and password, build a list of gift goods paid for
 * with points, and either spend those points on the goods or add bonus points to the card.
 * btnFind_Click loads the member and stores the member ID in lbName1.Tag; the add, remove and save
 * handlers all check that tag, so a member must be found before anything can be saved. The chosen
 * goods live in dtSet, bound to gvPoint1, and the catalogue comes from TBGetPoint into
 * gvPointGoods. A save writes one TBCardBusiness row with Flag 4 per goods line, updates
 * TBMenberInfo.Point, and reloads the history grid gvPoint2. When ParamInfo.PING_YN is "1", the
 * point change is sent to the server first, and a non-empty reply stops the save.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;
using System.Configuration;
using System.Drawing;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using GPCY_Library.Protocol;
using TortaVo.RENRONIX.Common;

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    public partial class GetPointM : BaseForm
    {
        /// <summary>
        /// One command string shared by every query and update in this class; each method
        /// overwrites it just before it executes it.
        /// </summary>
        string SQL = "";
        /// <summary>
        /// Used by btnNewPoint_Click, which forwards the GetPointS dialog's CheckMemberInfo
        /// messages through this form's own event.
        /// </summary>
        public delegate void SendMsgEventHandler(GPCY_Library.Protocol.Message e);
        public event SendMsgEventHandler CheckMemberInfo;

        #region -- Private Fields --
        /// <summary>
        /// Column names GoodsID1, GoodsName1, Num1 and MinusPoint1 match the DataPropertyName of
        /// gvPoint1's columns, so binding fills the grid directly. MinusPoint1 holds the line total
        /// (unit points × Num1), not the unit price.
        /// </summary>
        private DataTable dtSet;                                    //已选赠送物品数据集
        /// <summary>
        /// Filled from the member's phone column in btnFind_Click and passed to AddServerConsum as
        /// the account key on the server.
        /// </summary>
        private string m_PhoneNumber = "";
        /// <summary>
        /// The prefix btnSave_Click puts on order numbers. AccessMessage and AccessMessage1 read
        /// their prefix from TBSystemConfig instead.
        /// </summary>
        private string shopID = ConfigurationSettings.AppSettings.Get("SHOP_ID").ToString();
        #endregion

        public GetPointM()
        {
            InitializeComponent();
        }
        //加载窗体
        private void GetPointM_Load(object sender, EventArgs e)
        {
            // Errors from loading the catalogue, including the one GetPointGoodsInfo rethrows, end
            // up in this catch as an error box.
            try
            {
                // The tag starts as an empty string, not null, because the other handlers call
                // lbName1.Tag.ToString().Trim() and treat "" as "no member selected".
                lbName1.Tag = "";
                lbName1.Text = "";
                lbPoint1.Text = "";
                lbState1.Text = "";
                lbType1.Text = "";
                ////获取兑分物品信息
                GetPointGoodsInfo();
                //设置明细数据集
                SetTable();
                //卡号输入获取焦点
                txtID.Focus();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //设置明细数据集
        private void SetTable()
        {
            // Builds a new, empty selection table. The columns are created without a type, so they
            // hold strings, and the add and remove code converts Num1 and MinusPoint1 each time it
            // does arithmetic.
            dtSet = new DataTable();
            //会员积分赠送明细
            DataColumn dc = new DataColumn("GoodsID1");
            dtSet.Columns.Add(dc);
            dc = new DataColumn("GoodsName1");
            dtSet.Columns.Add(dc);
            dc = new DataColumn("Num1");
            dtSet.Columns.Add(dc);
            dc = new DataColumn("MinusPoint1");
            dtSet.Columns.Add(dc);
            gvPoint1.DataSource = dtSet;
        }

        //获取兑分物品信息
        private void GetPointGoodsInfo()
        {
            try
            {
                // The ParamInfo.LANGUAGE_FLAG suffix chooses which GoodsName column is read. The
                // result is aliased back to GoodsName so the grid's GoodsName column binds to it.
                SQL = "SELECT GoodsID,GoodsName" + ParamInfo.LANGUAGE_FLAG + " GoodsName,MinusPoint,MaxNum FROM TBGetPoint";
                gvPointGoods.DataSource = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                // With AllowUserToAddRows off, Rows.Count is exactly the number of catalogue
                // goods, so the add button is only enabled when there is something to pick.
                if (gvPointGoods.Rows.Count > 0)
                {
                    btnAdd.Enabled = true;
                }
                else
                {
                    btnAdd.Enabled = false;
                }

            }
            catch
            {
                // Passes the error up to the caller (the Load handler or btnNewPoint_Click), which
                // shows it.
                throw;
            }
        }

        //新建兑分物品
        private void btnNewPoint_Click(object sender, EventArgs e)
        {
            try
            {
                GetPointS frmGetPoint = new GetPointS();
                // Forwards every message from the child dialog to whoever subscribed to this
                // form's CheckMemberInfo.
                frmGetPoint.CheckMemberInfo += new GetPointS.SendMsgEventHandler(e1 =>
                {
                    this.CheckMemberInfo(e1);
                });
                DialogResult diaResult = frmGetPoint.ShowDialog();
                // DialogResult.No means nothing was created, so the catalogue is only reloaded for
                // other results.
                if (diaResult == DialogResult.No)
                {
                    return;
                }
                // Reloads gvPointGoods so new goods appear. dtSet is left as it was, so items
                // already chosen stay selected.
                GetPointGoodsInfo();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //添加按钮鼠标离开事件
        private void btnAdd_MouseLeave(object sender, EventArgs e)
        {
            // Hover feedback: MouseMove shows the btnAdd1 image and MouseLeave puts back btnAdd0,
            // the image set at design time. The delete and find buttons use the same pattern.
            btnAdd.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnAdd0;
        }

        //添加按钮鼠标移动事件
        private void btnAdd_MouseMove(object sender, MouseEventArgs e)
        {
            btnAdd.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnAdd1;
        }

        //刪除按钮鼠标离开事件
        private void btnDel_MouseLeave(object sender, EventArgs e)
        {
            btnDel.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnDel0;
        }
        //刪除按钮鼠标移动事件
        private void btnDel_MouseMove(object sender, MouseEventArgs e)
        {
            btnDel.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnDel1;
        }


        //添加按钮事件：加入可选赠送物品
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Nothing happens when no catalogue row is current, for example when the grid is
                // empty.
                if (gvPointGoods.CurrentRow == null)
                {
                    return;
                }
                // Reads the current catalogue row's values by column name, so renaming the grid
                // columns GoodsID, GoodsName, MinusPoint or MaxNum breaks this handler and the
                // double-click handler.
                string sGoodsID = gvPointGoods.CurrentRow.Cells["GoodsID"].Value.ToString();
                string sGoodsName = gvPointGoods.CurrentRow.Cells["GoodsName"].Value.ToString();
                string sPoints = gvPointGoods.CurrentRow.Cells["MinusPoint"].Value.ToString();
                string sMaxNum = gvPointGoods.CurrentRow.Cells["MaxNum"].Value.ToString();
                // Looks for an existing line for the same goods. The ID is put into the filter
                // without quotes, and at most one line per goods is kept because a repeat click
                // only increases the count.
                DataRow[] drs = dtSet.Select("GoodsID1=" + sGoodsID);
                if (drs.Length > 0)
                {
                    // The MaxNum limit is only checked once the goods is already listed, so the
                    // first unit is always added. Example: with MaxNum 3 and Num1 already 3, this
                    // test (3 <= 3) stops a fourth unit.
                    if (Convert.ToInt32(sMaxNum) <= Convert.ToInt32(drs[0]["Num1"].ToString()))
                    {
                        this.ShowMessge(41, "赠送物品数量不能大于最大赠送数量！");
                        return;
                    }
                    drs[0]["Num1"] = Convert.ToInt32(drs[0]["Num1"]) + 1;
                    // The line total is worked out again from the unit points. Example: MinusPoint
                    // 50 and Num1 rising from 2 to 3 gives MinusPoint1 = 150.
                    drs[0]["MinusPoint1"] = Convert.ToDecimal(sPoints) * Convert.ToInt32(drs[0]["Num1"]);
                }
                else
                {
                    DataRow dr = dtSet.NewRow();
                    dr["GoodsID1"] = sGoodsID;
                    dr["GoodsName1"] = sGoodsName;
                    dr["Num1"] = 1;
                    // A new line starts at one unit, so its total equals the unit points as read
                    // from the catalogue.
                    dr["MinusPoint1"] = sPoints;
                    dtSet.Rows.Add(dr);
                }
                // Sets the binding again so gvPoint1 shows the changed table.
                gvPoint1.DataSource = dtSet;
                // Save is only enabled when a member has been found. An empty tag means the
                // selection can be built but not saved yet.
                if (lbName1.Tag.ToString().Trim() != "")
                {
                    btnSave.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //刪除按钮事件：移除已选赠送物品
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                // Save is disabled before anything else and turned back on at the end only if
                // lines remain and a member is selected. An early return therefore leaves it
                // disabled.
                btnSave.Enabled = false;
                if (gvPoint1.CurrentRow == null)
                {
                    return;
                }
                string sGoodsID = gvPoint1.CurrentRow.Cells["GoodsID1"].Value.ToString();
                DataRow[] drs = dtSet.Select("GoodsID1=" + sGoodsID);
                if (drs.Length > 0)
                {
                    // Gets the unit points back from the stored total before the count goes down.
                    // Example: MinusPoint1 150 with Num1 3 gives 50, so after the step Num1 is 2
                    // and MinusPoint1 is 100.
                    decimal tmpPoints = Convert.ToDecimal(drs[0]["MinusPoint1"]) / Convert.ToInt32(drs[0]["Num1"]);
                    drs[0]["Num1"] = Convert.ToInt32(drs[0]["Num1"]) - 1;
                    drs[0]["MinusPoint1"] = Convert.ToDecimal(drs[0]["MinusPoint1"]) - tmpPoints;
                    // The count is compared as text. Once it reaches "0", the line is removed from
                    // dtSet and so from gvPoint1.
                    if (drs[0]["Num1"].ToString() == "0")
                    {
                        dtSet.Rows.Remove(drs[0]);
                    }
                }
                gvPoint1.DataSource = dtSet;
                if (dtSet.Rows.Count > 0)
                {
                    if (lbName1.Tag.ToString().Trim() != "")
                    {
                        btnSave.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //可选赠送物品里双击鼠标事件
        private void gvPointGoods_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Double-clicking a catalogue row does the same as btnAdd_Click: add one unit, or
                // increase the count up to MaxNum.
                if (gvPointGoods.CurrentRow == null)
                {
                    return;
                }
                string sGoodsID = gvPointGoods.CurrentRow.Cells["GoodsID"].Value.ToString();
                string sGoodsName = gvPointGoods.CurrentRow.Cells["GoodsName"].Value.ToString();
                string sPoints = gvPointGoods.CurrentRow.Cells["MinusPoint"].Value.ToString();
                string sMaxNum = gvPointGoods.CurrentRow.Cells["MaxNum"].Value.ToString();
                DataRow[] drs = dtSet.Select("GoodsID1=" + sGoodsID);
                if (drs.Length > 0)
                {
                    if (Convert.ToInt32(sMaxNum) <= Convert.ToInt32(drs[0]["Num1"].ToString()))
                    {
                        this.ShowMessge(41, "赠送物品数量不能大于最大赠送数量！");
                        return;
                    }
                    drs[0]["Num1"] = Convert.ToInt32(drs[0]["Num1"]) + 1;
                    drs[0]["MinusPoint1"] = Convert.ToDecimal(sPoints) * Convert.ToInt32(drs[0]["Num1"]);
                }
                else
                {
                    DataRow dr = dtSet.NewRow();
                    dr["GoodsID1"] = sGoodsID;
                    dr["GoodsName1"] = sGoodsName;
                    dr["Num1"] = 1;
                    dr["MinusPoint1"] = sPoints;
                    dtSet.Rows.Add(dr);
                }
                gvPoint1.DataSource = dtSet;
                if (lbName1.Tag.ToString().Trim() != "")
                {
                    btnSave.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //会员已选积分物品里双击事件
        private void gvPoint1_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Double-clicking a selected line does the same as btnDel_Click: remove one unit,
                // and drop the line when its count reaches zero.
                btnSave.Enabled = false;
                if (gvPoint1.CurrentRow == null)
                {
                    return;
                }
                string sGoodsID = gvPoint1.CurrentRow.Cells["GoodsID1"].Value.ToString();
                DataRow[] drs = dtSet.Select("GoodsID1=" + sGoodsID);
                if (drs.Length > 0)
                {
                    decimal tmpPoints = Convert.ToDecimal(drs[0]["MinusPoint1"]) / Convert.ToInt32(drs[0]["Num1"]);
                    drs[0]["Num1"] = Convert.ToInt32(drs[0]["Num1"]) - 1;
                    drs[0]["MinusPoint1"] = Convert.ToDecimal(drs[0]["MinusPoint1"]) - tmpPoints;
                    if (drs[0]["Num1"].ToString() == "0")
                    {
                        dtSet.Rows.Remove(drs[0]);
                    }
                }
                gvPoint1.DataSource = dtSet;
                if (dtSet.Rows.Count > 0)
                {
                    if (lbName1.Tag.ToString().Trim() != "")
                    {
                        btnSave.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //会员赠送物品保存
        private void btnSave_Click(object sender, EventArgs e)
        {
            string orderID = "";
            try
            {
                // Repeats the button-enable checks here, so the save path still needs a found
                // member and at least one selected line.
                if (lbName1.Tag.ToString().Trim() == "")
                {
                    this.ShowMessge(42, "请选择要赠送物品的会员信息！");
                    txtID.Focus();
                    return;
                }
                if (dtSet.Rows.Count == 0)
                {
                    this.ShowMessge(43, "未发现已选赠送物品信息！");
                    return;
                }
                //得到当前金额和积分
                decimal dAMOUNT = 0;
                decimal dPOINT = 0;
                // Reads the stored balance again instead of trusting lbPoint1, because the label
                // is only refreshed by a new search. If the member row is missing, both values
                // stay 0.
                SQL = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + lbName1.Tag.ToString() + "'";
                DataTable dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                if (dtType.Rows.Count > 0)
                {
                    dAMOUNT = Convert.ToDecimal(dtType.Rows[0]["Amount"].ToString());
                    dPOINT = Convert.ToDecimal(dtType.Rows[0]["Point"].ToString());
                }
                //计算当前使用的积分总和
                decimal sUsePoint = 0;
                // The total points needed is the sum of every line's MinusPoint1. Example: lines
                // of 150 and 100 make 250.
                for (int i = 0; i < dtSet.Rows.Count; i++)
                {
                    sUsePoint += Convert.ToDecimal(dtSet.Rows[i]["MinusPoint1"].ToString());
                }
                // Refuses the whole selection if the total exceeds the balance. Spending exactly
                // the balance, leaving 0, is allowed.
                if (sUsePoint > dPOINT)
                {
                    this.ShowMessge(44, "因当前会员卡的积分不够，不能进行赠送商品！");
                    return;
                }
                //判断是否有网络
                if (ParamInfo.PING_YN == "1")
                {
                    GlovalFunction gf = new GlovalFunction();
                    // Sends the used points and the remaining balance to the server. Example:
                    // balance 500 and use 250 sends "250" and "250". Any non-empty reply is shown
                    // and the save stops before any local write.
                    string msg = gf.AddServerConsum(m_PhoneNumber, sUsePoint.ToString(),"0", Convert.ToDecimal(dPOINT - sUsePoint).ToString(),"兑换积分");
                    if (msg != "")
                    {
                        MessageBox.Show(msg);
                        return;
                    }
                }
                else
                {
                    // Without a network, the user is only told and the save goes on, writing to
                    // the local database only.
                    MessageBox.Show("因当前计算机的网络不通，只能进行本地消费！");
                }

                //取得当前终端最大单据号码
                SQL = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + lbName1.Tag.ToString() + "'" +
                    " AND SUBSTR(OrderID,1," + this.shopID.Length + ")='" + this.shopID + "'" + " AND SUBSTR(OrderID," + (this.shopID.Length + 1) + ",6)='" + DateTime.Now.ToString("yyyyMM") + "'";
                // Finds the highest order number for this member that starts with shopID followed
                // by the current year and month (yyyyMM). An empty result string means no such
                // order exists yet.
                orderID = SqlHelper.ExecuteScalar(CommandType.Text, SQL).ToString();
                // The first order of the month for this member gets sequence 0001 after the shop
                // and month prefix.
                if (orderID.Trim() == "")
                {
                    orderID = this.shopID + DateTime.Now.ToString("yyyyMM") + "0001";                 
                }
                else
                {
                    // Takes the digits after the shop and month prefix, adds one and pads to four
                    // digits. Example: a highest order ending in 0041 makes this save start at
                    // 0042.
                    orderID = this.shopID + DateTime.Now.ToString("yyyyMM") + Convert.ToInt32(Convert.ToInt32(orderID.Substring(this.shopID.Length + 6)) + 1).ToString("0000");
                }
                String userName0 = "";
                String userName1 = "";
                // The operator's two name columns are read once and stored on every inserted row.
                // The history query later shows the one chosen by LANGUAGE_FLAG.
                SQL = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + ParamInfo.USER_ID + "'";
                dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                if (dtType.Rows.Count > 0)
                {
                    userName0 = dtType.Rows[0]["UserName0"].ToString();
                    userName1 = dtType.Rows[0]["UserName1"].ToString();
                }
               
                //保存会员积分赠送记录信息
                for (int i = 0; i < dtSet.Rows.Count; i++)
                {
                    // Inserts one TBCardBusiness row per selected line, using 25 parameters that
                    // match the column list below one to one.
                    SQLiteParameter[] parm = new SQLiteParameter[25];
                    parm[0] = new SQLiteParameter("@MenberID", lbName1.Tag.ToString());
                    parm[1] = new SQLiteParameter("@OrderID", orderID);
                    // txtID.Tag holds the card number confirmed by the last successful search, not
                    // whatever is in the text box now.
                    parm[2] = new SQLiteParameter("@CardID", txtID.Tag);
                    parm[3] = new SQLiteParameter("@ShopName", "");
                    // Flag 4 marks point-gift records. The history queries filter on Flag=4 to
                    // show only these.
                    parm[4] = new SQLiteParameter("@Flag", "4");
                    parm[5] = new SQLiteParameter("@AmountInOut", "0");
                    parm[6] = new SQLiteParameter("@AmountService", "0");
                    parm[7] = new SQLiteParameter("@InputID", "");
                    parm[8] = new SQLiteParameter("@AmountConsum", "0");
                    parm[9] = new SQLiteParameter("@AmountMoney", "0");
                    parm[10] = new SQLiteParameter("@AmountPoint", "0");
                    parm[11] = new SQLiteParameter("@GoodsID", dtSet.Rows[i]["GoodsID1"].ToString());
                    parm[12] = new SQLiteParameter("@GoodsNum", dtSet.Rows[i]["Num1"].ToString());
                    parm[13] = new SQLiteParameter("@MinusPoint", dtSet.Rows[i]["MinusPoint1"].ToString());
                    parm[14] = new SQLiteParameter("@MenberIDMobile", "");
                    parm[15] = new SQLiteParameter("@CardIDMobile", "");
                    parm[16] = new SQLiteParameter("@AmountMobile", "0");
                    parm[17] = new SQLiteParameter("@AmountBalance", dAMOUNT);
                    // Every row stores the balance after its own deduction. Example: starting at
                    // 500 with lines of 150 and 100, the rows record 350 and then 250.
                    dPOINT = dPOINT - Convert.ToDecimal(dtSet.Rows[i]["MinusPoint1"].ToString());
                    parm[18] = new SQLiteParameter("@PointBalance", dPOINT);
                    parm[19] = new SQLiteParameter("@NewCardID", "");
                    parm[20] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    parm[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);

                    SQL = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + ParamInfo.USER_ID + "'";
                    dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);

                    parm[22] = new SQLiteParameter("@UserName0", userName0);
                    parm[23] = new SQLiteParameter("@UserName1", userName1);
                    parm[24] = new SQLiteParameter("@DownDate", DateTime.Now.ToString("yyyyMMddHHmmss"));
                    SQL = "INSERT INTO TBCardBusiness ";
                    SQL += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                    SQL += "VALUES";
                    SQL += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";

                    // After each insert, the sequence goes up by one, so every goods line gets its
                    // own order number. Example: 0042 then 0043.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, SQL, parm);
                    orderID = this.shopID + DateTime.Now.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(orderID.Substring(this.shopID.Length + 6)) + 1).ToString("0000"));
                }
                //更新会员信息表里积分信息
                SQL = "UPDATE TBMenberInfo SET Point=" + dPOINT.ToString() + ",States='U' WHERE MenberID='" + lbName1.Tag.ToString() + "'";
                // Writes the final running balance (250 in the example above) and sets States to
                // 'U'.
                SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);

                //赠送积分历史记录
                SQL = "SELECT OrderID OrderID2, case GoodsID when '0' then '赠送积分' else (SELECT GoodsName" + ParamInfo.LANGUAGE_FLAG + " FROM TBGetPoint WHERE GoodsID=TBCardBusiness.GoodsID) end GoodsName2,GoodsNum Num2,MinusPoint MinusPoint2,SUBSTR(InDate,1,10) InDate2,UserName" + ParamInfo.LANGUAGE_FLAG + " UserName2 FROM TBCardBusiness WHERE MenberID='" + lbName1.Tag.ToString() + "' AND Flag=4";
                // Reloads gvPoint2 with this member's Flag 4 history. Rows with GoodsID '0' are
                // bonus-point grants from AccessMessage and are labelled as such instead of being
                // looked up in TBGetPoint.
                gvPoint2.DataSource = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                // Clearing the shared table empties gvPoint1 and ends the transaction. The save
                // button is turned off until new goods are chosen.
                dtSet.Rows.Clear();
                gvPoint1.DataSource = dtSet;
                btnSave.Enabled = false;
                MessageBox.Show("积分兑换成功！");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        //会议方接收消息并保存
        public void AccessMessage1(string msg)
        {
            // Saves the current selection the same way btnSave_Click does, but without the member,
            // empty-list and balance checks and without the server call. It uses the ShopID and
            // ShopName from TBSystemConfig.
            string orderID = "";
            try
            {
                //得到当前金额和积分
                decimal dAMOUNT = 0;
                decimal dPOINT = 0;
                SQL = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + lbName1.Tag.ToString() + "'";
                DataTable dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                if (dtType.Rows.Count > 0)
                {
                    dAMOUNT = Convert.ToDecimal(dtType.Rows[0]["Amount"].ToString());
                    dPOINT = Convert.ToDecimal(dtType.Rows[0]["Point"].ToString());
                }
                //计算当前使用的积分总和
                decimal sUsePoint = 0;
                for (int i = 0; i < dtSet.Rows.Count; i++)
                {
                    sUsePoint += Convert.ToDecimal(dtSet.Rows[i]["MinusPoint1"].ToString());
                }

                //获取服务器简称
                SQL = "SELECT ShopID,ShopName FROM TBSystemConfig";
                dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                // Needs at least one TBSystemConfig row. Otherwise indexing Rows[0] throws and the
                // catch shows the error.
                string strShopID = dtType.Rows[0]["ShopID"].ToString();
                string strShopName = dtType.Rows[0]["ShopName"].ToString();

                //取得当前终端最大单据号码
                SQL = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + lbName1.Tag.ToString() + "'" +
                    " AND SUBSTR(OrderID,1," + strShopID.Length + ")='" + strShopID + "'" + " AND SUBSTR(OrderID," + (strShopID.Length + 1) + ",6)='" + DateTime.Now.ToString("yyyyMM") + "'";
                orderID = SqlHelper.ExecuteScalar(CommandType.Text, SQL).ToString();
                if (orderID.Trim() == "")
                {
                    orderID = strShopID + DateTime.Now.ToString("yyyyMM") + "0001";                 
                }
                else
                {
                    // Here the sequence is read as the last four characters of the highest order
                    // number, not as the digits after the prefix.
                    orderID = strShopID + DateTime.Now.ToString("yyyyMM") + Convert.ToInt32(Convert.ToInt32(orderID.Substring(orderID.Length - 4)) + 1).ToString("0000");
                }


                string userName0 = "";
                string userName1 = "";
               
                SQL = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + ParamInfo.USER_ID + "'";
                dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                if (dtType.Rows.Count > 0)
                {
                    userName0 = dtType.Rows[0]["UserName0"].ToString();
                    userName1 = dtType.Rows[0]["UserName1"].ToString();
                }
               
                //保存会员积分赠送记录信息
                for (int i = 0; i < dtSet.Rows.Count; i++)
                {
                    SQLiteParameter[] parm = new SQLiteParameter[25];
                    parm[0] = new SQLiteParameter("@MenberID", lbName1.Tag.ToString());
                    parm[1] = new SQLiteParameter("@OrderID", orderID);
                    parm[2] = new SQLiteParameter("@CardID", txtID.Tag);
                    // Unlike btnSave_Click, this path stores the shop name from TBSystemConfig in
                    // each inserted row.
                    parm[3] = new SQLiteParameter("@ShopName", strShopName);
                    parm[4] = new SQLiteParameter("@Flag", "4");
                    parm[5] = new SQLiteParameter("@AmountInOut", "0");
                    parm[6] = new SQLiteParameter("@AmountService", "0");
                    parm[7] = new SQLiteParameter("@InputID", "");
                    parm[8] = new SQLiteParameter("@AmountConsum", "0");
                    parm[9] = new SQLiteParameter("@AmountMoney", "0");
                    parm[10] = new SQLiteParameter("@AmountPoint", "0");
                    parm[11] = new SQLiteParameter("@GoodsID", dtSet.Rows[i]["GoodsID1"].ToString());
                    parm[12] = new SQLiteParameter("@GoodsNum", dtSet.Rows[i]["Num1"].ToString());
                    parm[13] = new SQLiteParameter("@MinusPoint", dtSet.Rows[i]["MinusPoint1"].ToString());
                    parm[14] = new SQLiteParameter("@MenberIDMobile", "");
                    parm[15] = new SQLiteParameter("@CardIDMobile", "");
                    parm[16] = new SQLiteParameter("@AmountMobile", "0");
                    parm[17] = new SQLiteParameter("@AmountBalance", dAMOUNT);
                    dPOINT = dPOINT - Convert.ToDecimal(dtSet.Rows[i]["MinusPoint1"].ToString());
                    parm[18] = new SQLiteParameter("@PointBalance", dPOINT);
                    parm[19] = new SQLiteParameter("@NewCardID", "");
                    parm[20] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                    parm[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);

                    SQL = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + ParamInfo.USER_ID + "'";
                    dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);

                    parm[22] = new SQLiteParameter("@UserName0", userName0);
                    parm[23] = new SQLiteParameter("@UserName1", userName1);
                    parm[24] = new SQLiteParameter("@DownDate", DateTime.Now.ToString("yyyyMMddHHmmss"));
                    SQL = "INSERT INTO TBCardBusiness ";
                    SQL += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                    SQL += "VALUES";
                    SQL += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";

                    SqlHelper.ExecuteNonQuery(CommandType.Text, SQL, parm);
                    orderID = strShopID + DateTime.Now.ToString("yyyyMM") + (Convert.ToInt32(Convert.ToInt32(orderID.Substring(orderID.Length - 4)) + 1).ToString("0000"));
                }
                //更新会员信息表里积分信息
                SQL = "UPDATE TBMenberInfo SET Point=" + dPOINT.ToString() + ",States='U' WHERE MenberID='" + lbName1.Tag.ToString() + "'";
                SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);

                //赠送积分历史记录
                SQL = "SELECT OrderID OrderID2, case GoodsID when '0' then '赠送积分' else (SELECT GoodsName" + ParamInfo.LANGUAGE_FLAG + " FROM TBGetPoint WHERE GoodsID=TBCardBusiness.GoodsID) end GoodsName2,GoodsNum Num2,MinusPoint MinusPoint2,SUBSTR(InDate,1,10) InDate2,UserName" + ParamInfo.LANGUAGE_FLAG + " UserName2 FROM TBCardBusiness WHERE MenberID='" + lbName1.Tag.ToString() + "' AND Flag=4";
                gvPoint2.DataSource = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                dtSet.Rows.Clear();
                gvPoint1.DataSource = dtSet;
                btnSave.Enabled = false;
                // Message 45 is shown after a successful save, using the same code that
                // AccessMessage uses for a bonus-point grant.
                this.ShowMessge(45,"兑分物品赠送成功！");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        //查询按钮鼠标离开事件
        private void btnFind_MouseLeave(object sender, System.EventArgs e)
        {
            btnFind.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnFind0;
        }
        //查询按钮鼠标移动事件
        private void btnFind_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover image for the find button. MouseLeave restores btnFind0.
            btnFind.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnFind12;
        }

        private void btnFind_Enter(object sender, EventArgs e)
        {
            // Whenever the find button gets focus, including through Tab or Select(), focus goes
            // straight back to the card number box.
            txtID.Focus();
        }

        //查询按钮事件
        private void btnFind_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Clears everything about the previous member before checking the input. If the
                // new search fails, nothing from the old member is left that could be saved.
                btnAddPoint.Enabled = false;
                btnSave.Enabled = false;
                lbName1.Tag = "";
                lbName1.Text = "";
                lbPoint1.Text = "";
                lbState1.Text = "";
                lbType1.Text = "";
                // txtID.Tag is cleared with the member ID and only set again once a member passes
                // the lookup and type checks.
                txtID.Tag = "";
                if (txtID.Text.Trim() == "")
                {
                    this.ShowMessge(36, "请输入要查询的会员卡号！");
                    txtID.Focus();
                    return;
                }
                if (txtPW.Text.Trim() == "")
                {
                    this.ShowMessge(10, "请输入要查询的会员密码！");
                    txtPW.Focus();
                    return;
                }

                //得到查询的条件记录
                SQL = "SELECT MenberID,MenberName" + ParamInfo.LANGUAGE_FLAG + " MenberName,MenberTypeID,Point,CASE IsUse WHEN 0 THEN '使用' ELSE '停用' END IsUse,phone FROM TBMenberInfo WHERE CardID='" + txtID.Text.Replace("'", "''") + "' AND PassWord='" + txtPW.Text.Replace("'", "''") + "'";
                // Single quotes in the card number and password are doubled before they go into
                // the SQL literals. No row means the card number or password did not match.
                DataTable dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                if (dtType.Rows.Count == 0)
                {
                    this.ShowMessge(11, "所输入的会员卡号或密码不正确！");
                    txtID.Focus();
                    return;
                }
                //判断当前会员类型是否是积分卡会员
                //TBMenberInfo.MenberTypeID
                SQL = "SELECT MenberTypeName" + ParamInfo.LANGUAGE_FLAG + " MenberTypeName FROM TBMenberType WHERE IsPoint<>0 AND MenberTypeID=" + dtType.Rows[0]["MenberTypeID"].ToString();
                // The member type must have IsPoint other than 0. Members of non-point types are
                // rejected before any member data is shown.
                DataTable dtTypeName = SqlHelper.ExecuteTables(CommandType.Text, SQL);
                if (dtTypeName.Rows.Count == 0)
                {
                    this.ShowMessge(46, "因当前会员不是积分卡会员，不能享受赠送物品！");
                    txtID.Focus();
                    return;
                }
                //得到所有会员信息
                DataTable dtTable = dtType;
                // The member ID goes into lbName1.Tag. This tag is the "member selected" flag that
                // every add, remove and save path checks.
                lbName1.Tag = dtTable.Rows[0]["MenberID"].ToString();
                lbName1.Text = dtTable.Rows[0]["MenberName"].ToString();
                //TBMenberInfo.Point
                lbPoint1.Text = dtTable.Rows[0]["Point"].ToString();
                lbState1.Text = dtTable.Rows[0]["IsUse"].ToString();
                lbType1.Text = dtTypeName.Rows[0]["MenberTypeName"].ToString();
                // Keeps the confirmed card number apart from the text box, so later typing does
                // not change the CardID that gets saved.
                txtID.Tag = txtID.Text;
                this.m_PhoneNumber = dtTable.Rows[0]["phone"].ToString();
                SQL = "SELECT OrderID OrderID2, case GoodsID when '0' then '赠送积分' else (SELECT GoodsName" + ParamInfo.LANGUAGE_FLAG + " FROM TBGetPoint WHERE GoodsID=TBCardBusiness.GoodsID) end GoodsName2,GoodsNum Num2,MinusPoint MinusPoint2,SUBSTR(InDate,1,10) InDate2,UserName" + ParamInfo.LANGUAGE_FLAG + " UserName2 FROM TBCardBusiness WHERE MenberID='" + lbName1.Tag.ToString() + "' AND Flag=4";
                // The history is loaded even for a member who is about to be rejected as stopped,
                // so their past gifts are still shown.
                gvPoint2.DataSource = SqlHelper.ExecuteTables(CommandType.Text, SQL);


                // '停用' is the text the lookup query produces when IsUse is not 0. Such a member is
                // shown but made unselectable.
                if (lbState1.Text.Trim() == "停用")
                {
                    this.ShowMessge(47, "因当前会员状态为停用，不能享受赠送物品！");
                    // Clearing only the tag keeps the labels visible but blocks saving.
                    // btnAddPoint stays disabled because the method returns before enabling it.
                    lbName1.Tag = "";
                    return;
                }
                btnAddPoint.Enabled = true;


                // A selection built before the search can be saved right away for the member just
                // found.
                if (dtSet.Rows.Count > 0)
                {
                    btnSave.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //会员积分赠送记录单击
        private void gvPoint2_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Returns when no member is selected, the history grid is empty, or no row is
                // current.
                if (lbName1.Tag.ToString().Trim() == "")
                {
                    return;
                }
                if (gvPoint2.Rows.Count == 0)
                {
                    return;
                }
                if (gvPoint2.CurrentRow == null)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        private void txtID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 13 is Enter. In the card box it moves focus to the password box.
            if (e.KeyChar == (char)13)
            {
                txtPW.Select();
            }
        }

        private void txtPW_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13)
            {
                // Enter in the password box selects the find button. That raises btnFind_Enter,
                // which moves focus back to the card box, so the search still runs from a click.
                btnFind.Select();
            }
        }

        //赠送积分
        private void btnAddPoint_Click(object sender, EventArgs e)
        {

            DataTable dtType;

            //得到当前积分
            decimal dPOINT = 0;
            // The member ID comes from lbName1.Tag. The button is only enabled after a successful
            // search, which sets this tag.
            SQL = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + lbName1.Tag.ToString() + "'";
            dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
            if (dtType.Rows.Count > 0)
            {
                dPOINT = Convert.ToDecimal(dtType.Rows[0]["Point"].ToString());
            }
            try
            {
                // Adds the typed amount to the current balance. Example: balance 200 and input
                // "30" give 230. Text that is not a number shows an error and stops before the
                // server or the database is touched.
                dPOINT += Convert.ToDecimal(txtPoint.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //判断是否有网络
            if (ParamInfo.PING_YN == "1")
            {
                // The comment below covers the points argument. The balance sent is the new total
                // worked out above, not the old one.
                GlovalFunction gf = new GlovalFunction();
                // txtPoint.Text is passed as the points used, and its value must parse as a
                // decimal. A non-numeric entry is reported at Convert.ToDecimal above before the
                // server is reached.
                string msg = gf.AddServerConsum(m_PhoneNumber, txtPoint.Text, "0", dPOINT.ToString(), "赠送积分");
                if (msg != "")
                {
                    MessageBox.Show(msg);
                    return;
                }
            }
            else
            {
                // Without a network the grant is only recorded locally after this notice.
                MessageBox.Show("因当前计算机的网络不通，只能进行本地消费！");
            }

            // AccessMessage reads the balance again and does its own addition, so the dPOINT
            // worked out here is only used for the server call.
            this.AccessMessage();
        }

        //会议方接收消息并保存
        public void AccessMessage()
        {
            // Records a bonus-point grant of the amount in txtPoint as one TBCardBusiness row and
            // adds it to TBMenberInfo.Point. Exceptions are not caught here and go to the caller.
            string orderID = "";
            DataTable dtType;

            //得到当前金额和积分
            decimal dAMOUNT = 0;
            decimal dPOINT = 0;
            SQL = "SELECT Point,Amount FROM TBMenberInfo WHERE MenberID='" + lbName1.Tag.ToString() + "'";
            dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
            if (dtType.Rows.Count > 0)
            {
                dAMOUNT = Convert.ToDecimal(dtType.Rows[0]["Amount"].ToString());
                dPOINT = Convert.ToDecimal(dtType.Rows[0]["Point"].ToString());
            }
            //获取服务器简称
            SQL = "SELECT ShopID,ShopName FROM TBSystemConfig";
            dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
            // Rows[0] of TBSystemConfig must exist. An empty table throws here, before anything
            // has been written.
            string strShopID = dtType.Rows[0]["ShopID"].ToString();
            string strShopName = dtType.Rows[0]["ShopName"].ToString();

            SQL = "SELECT MAX(OrderID) OrderID FROM TBCardBusiness WHERE MenberID='" + lbName1.Tag.ToString() + "'" +
                   " AND SUBSTR(OrderID,1," + strShopID.Length + ")='" + strShopID + "'" + " AND SUBSTR(OrderID," + (strShopID.Length + 1) + ",6)='" + DateTime.Now.ToString("yyyyMM") + "'";
            orderID = SqlHelper.ExecuteScalar(CommandType.Text, SQL).ToString();
            if (orderID.Trim() == "")
            {
                orderID = strShopID + DateTime.Now.ToString("yyyyMM") + "0001";               
            }
            else
            {
                // As in AccessMessage1, the next sequence is the last four characters of the
                // highest matching order plus one, padded to four digits.
                orderID = strShopID + DateTime.Now.ToString("yyyyMM") + Convert.ToInt32(Convert.ToInt32(orderID.Substring(orderID.Length - 4)) + 1).ToString("0000");
            }


            //获取用户名
            //TBUserInfo.UserName
            String userName0 = "";
            String userName1 = "";
            SQL = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + ParamInfo.USER_ID + "'";
            dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);
            if (dtType.Rows.Count > 0)
            {
                userName0 = dtType.Rows[0]["UserName0"].ToString();
                userName1 = dtType.Rows[0]["UserName1"].ToString();
            }

            //保存会员积分赠送记录信息
            {
                SQLiteParameter[] parm = new SQLiteParameter[25];
                parm[0] = new SQLiteParameter("@MenberID", lbName1.Tag.ToString());
                parm[1] = new SQLiteParameter("@OrderID", orderID);
                parm[2] = new SQLiteParameter("@CardID", txtID.Tag);
                parm[3] = new SQLiteParameter("@ShopName", strShopName);
                parm[4] = new SQLiteParameter("@Flag", "4");
                parm[5] = new SQLiteParameter("@AmountInOut", "0");
                parm[6] = new SQLiteParameter("@AmountService", "0");
                parm[7] = new SQLiteParameter("@InputID", "");
                parm[8] = new SQLiteParameter("@AmountConsum", "0");
                parm[9] = new SQLiteParameter("@AmountMoney", "0");
                parm[10] = new SQLiteParameter("@AmountPoint", "0");
                // GoodsID "0" marks the row as a point grant. The history query shows it with the
                // gift-points label instead of a goods name.
                parm[11] = new SQLiteParameter("@GoodsID", "0");
                // Both GoodsNum and MinusPoint store the granted amount as typed. For a grant,
                // MinusPoint records points added, not points deducted.
                parm[12] = new SQLiteParameter("@GoodsNum", txtPoint.Text);
                parm[13] = new SQLiteParameter("@MinusPoint", txtPoint.Text);
                parm[14] = new SQLiteParameter("@MenberIDMobile", "");
                parm[15] = new SQLiteParameter("@CardIDMobile", "");
                parm[16] = new SQLiteParameter("@AmountMobile", "0");
                parm[17] = new SQLiteParameter("@AmountBalance", dAMOUNT);
                // The new balance is the stored balance plus the input. Example: 200 + 30 stores
                // PointBalance 230, and the same 230 is written to the member row below.
                dPOINT = dPOINT + Convert.ToDecimal(txtPoint.Text);
                parm[18] = new SQLiteParameter("@PointBalance", dPOINT);
                parm[19] = new SQLiteParameter("@NewCardID", "");
                parm[20] = new SQLiteParameter("@InDate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                parm[21] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                //TBUserInfo.UserName
                SQL = "SELECT UserName0,UserName1 FROM TBUserInfo WHERE UserID='" + ParamInfo.USER_ID + "'";
                dtType = SqlHelper.ExecuteTables(CommandType.Text, SQL);

                parm[22] = new SQLiteParameter("@UserName0", userName0);
                parm[23] = new SQLiteParameter("@UserName1", userName1);
                parm[24] = new SQLiteParameter("@DownDate", DateTime.Now.ToString("yyyyMMddHHmmss"));
                SQL = "INSERT INTO TBCardBusiness ";
                SQL += "(MenberID,OrderID,CardID,ShopName,Flag,AmountInOut,AmountService,InputID,AmountConsum,AmountMoney,AmountPoint,GoodsID,GoodsNum,MinusPoint,MenberIDMobile,CardIDMobile,AmountMobile,AmountBalance,PointBalance,NewCardID,InDate,InUser,UserName0,UserName1,DownDate)";
                SQL += "VALUES";
                SQL += "(@MenberID,@OrderID,@CardID,@ShopName,@Flag,@AmountInOut,@AmountService,@InputID,@AmountConsum,@AmountMoney,@AmountPoint,@GoodsID,@GoodsNum,@MinusPoint,@MenberIDMobile,@CardIDMobile,@AmountMobile,@AmountBalance,@PointBalance,@NewCardID,@InDate,@InUser,@UserName0,@UserName1,@DownDate)";

                SqlHelper.ExecuteNonQuery(CommandType.Text, SQL, parm);
            }
            //更新会员信息表里积分信息
            //TBMenberInfo.Point
            SQL = "UPDATE TBMenberInfo SET Point=" + dPOINT.ToString() + ",States='U' WHERE MenberID='" + lbName1.Tag.ToString() + "'";

            // Writes the new total and sets States to 'U', the same as the goods save paths do.
            SqlHelper.ExecuteNonQuery(CommandType.Text, SQL);
            //TBGetPoint.GoodsName,TBCardBusiness.OrderID,TBCardBusiness.GoodsNum,TBCardBusiness.MinusPoint,TBUserInfo.UserName
            //赠送积分历史记录
            SQL = "SELECT OrderID OrderID2, case GoodsID when '0' then '赠送积分' else (SELECT GoodsName" + ParamInfo.LANGUAGE_FLAG + " FROM TBGetPoint WHERE GoodsID=TBCardBusiness.GoodsID) end GoodsName2,GoodsNum Num2,MinusPoint MinusPoint2,SUBSTR(InDate,1,10) InDate2,UserName" + ParamInfo.LANGUAGE_FLAG + " UserName2 FROM TBCardBusiness WHERE MenberID='" + lbName1.Tag.ToString() + "' AND Flag=4";
            gvPoint2.DataSource = SqlHelper.ExecuteTables(CommandType.Text, SQL);
            // Also clears any goods selection still in dtSet, so a grant and a goods exchange are
            // never saved together.
            dtSet.Rows.Clear();
            gvPoint1.DataSource = dtSet;
            // Disables the grant button after each grant. A new search turns it back on for the
            // next grant.
            btnAddPoint.Enabled = false;
            this.ShowMessge(45, "积分赠送成功！");
        }

    }
}
