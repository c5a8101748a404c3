/*
 * Handles dish ordering on the AddConsumA form. A dish is picked either from the gvList grid (tab
 * 0) or from a leaf of the tvClass tree (other tabs), and a count is typed into txtNum or into the
 * pop-up pnlNum panel. AddConsum then appends an ordered row to dtConsum and recomputes the
 * running total in txtPrice; in this file it is the only code that adds rows. The Enter key in
 * txtNum, btnOK and btnAdd all lead to AddConsum, and each checks the selection and count before
 * calling it. AddConsum takes the count from txtNumP while pnlNum is visible and from txtNum
 * otherwise, so each handler shows or hides the panel before calling it. SHOW_FLAG 1 makes
 * AddConsum create and bind the list first, and SHOW_FLAG 0 then decides which items cMenu_Opening
 * offers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 点单
    /// </summary>
    public partial class AddConsumA : BaseForm
    {
        #region 鼠标事件
        /// <summary>
        /// Enter in the dish grid moves focus to txtNum with its text selected, so a typed number
        /// replaces it. With an empty grid, any key sends focus back to txtID instead. Every key
        /// also closes the count panel.
        /// </summary>
        private void gvList_KeyDown(object sender, KeyEventArgs e)
        {
            this.pnlNum.Visible = false;
            if (gvList.Rows.Count > 0)
            {
                // 13 is the Enter key value.
                if (e.KeyValue == 13)
                {
                    txtNum.Focus();
                    txtNum.Select(0, txtNum.Text.Length);
                }
            }
            else
            {

                txtID.Focus();
                txtID.Select(0, txtID.Text.Length);
            }
        }

        /// <summary>
        /// Clicking a cell shows the current dish's name (column MenuName0) in txtMenu and returns
        /// focus to txtID, so typing continues there.
        /// </summary>
        private void gvList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            this.pnlNum.Visible = false;
            // A header click on an empty list leaves no current row.
            if (gvList.CurrentRow != null)
                this.txtMenu.Text = gvList.CurrentRow.Cells["MenuName0"].Value.ToString();
            txtID.Focus();
            txtID.Select(0, txtID.Text.Length);
        }

        /// <summary>
        /// Double-click opens the pop-up count panel in add mode. Tag "1" tells btnAdd_Click to add
        /// a dish, and the count starts at 1, selected so typing overwrites it. Because the panel
        /// stays visible, AddConsum will take its count from txtNumP.
        /// </summary>
        private void gvList_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            this.pnlNum.Visible = true;
            btnAdd.Text = "增加";
            this.lbNumP.Text = "数量";
            txtNumP.Text = "1";
            btnAdd.Tag = "1";
            txtNumP.Focus();
            txtNumP.Select(0, txtNumP.Text.Length);
        }
        /// <summary>
        /// Key handling for txtNum: Up (38) returns to txtID, Down (40) steps the grid selection,
        /// and Enter (13) checks the input and adds the dish. Tab 0 works on the grid and any other
        /// tab works on the tree. The panel is hidden first, so an add from here uses the count in
        /// txtNum, not txtNumP.
        /// </summary>
        private void txtNum_KeyDown(object sender, KeyEventArgs e)
        {
            pnlNum.Visible = false;
            if (tabMenu.SelectedIndex == 0)
            {
                if (e.KeyValue == 38)
                {
                    // e.Handled keeps the arrow key from also being processed as a normal key
                    // press in txtNum.
                    e.Handled = true;
                    this.txtID.Focus();
                    this.txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 40)
                {
                    // Down arrow moves the list selection one row down and stops at the last row.
                    // With no selected row (an empty list) it does nothing.
                    if (this.gvList.SelectedRows.Count > 0 && this.gvList.Rows.Count > this.gvList.SelectedRows[0].Index + 1)
                    {
                        this.gvList.Rows[this.gvList.SelectedRows[0].Index + 1].Selected = true;
                        // txtMenu is refreshed so the shown name matches the row that AddConsum
                        // will read, which is SelectedRows[0].
                        this.txtMenu.Text = this.gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                    }
                    e.Handled = true;
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 13)
                {
                    // An empty grid or a missing current row stops here with a message, before
                    // AddConsum reaches SelectedRows[0].
                    if (gvList.Rows.Count == 0)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (gvList.CurrentRow == null)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    // A blank count gets its own message and keeps focus in txtNum so it can be
                    // corrected.
                    if (txtNum.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    // Text that is not a number is refused like a count of zero or less.
                    if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    // After a successful add, focus goes back to txtID so the next dish can be
                    // entered at once.
                    AddConsum();
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
            }
            else
            {
                if (e.KeyValue == 38)
                {
                    e.Handled = true;
                    this.txtID.Focus();
                    this.txtID.Select(0, txtID.Text.Length);
                }
                else if (e.KeyValue == 40)
                {
                    // In tree mode Down is swallowed and does nothing; the tree is navigated
                    // directly.
                    e.Handled = true;
                }
                else if (e.KeyValue == 13)
                {
                    if (tvClass.Nodes.Count == 0)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (tvClass.SelectedNode == null)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    // The tree needs one more check: the selected node's Tag must not be blank,
                    // because AddConsum splits it on '|' to read the dish fields. Nodes with a
                    // blank Tag are rejected here.
                    if (tvClass.SelectedNode.Tag.ToString().Trim() == "")
                    {
                        ShowMessge(1, "请正确选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (txtNum.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    AddConsum();
                    txtID.Focus();
                    txtID.Select(0, txtID.Text.Length);
                }
            }
        }

        /// <summary>
        /// Confirms the pop-up panel, whose meaning depends on btnAdd.Tag. "1" adds a dish with the
        /// count in txtNumP, and "3" records a deposit of that amount. The panel is hidden only at
        /// the end, after AddConsum has run, because AddConsum prefers txtNumP only while pnlNum is
        /// visible. Hiding it earlier would make the add use txtNum.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (btnAdd.Tag.ToString() == "1")
            {
                if (txtNumP.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入要增加的商品数量！");
                    txtNumP.Focus();
                    txtNumP.Select(0, txtNumP.Text.Length);
                    return;
                }
                if (Convert.ToDecimal(txtNumP.Text) <= 0)
                {
                    ShowMessge(1, "请正确输入要增加的商品数量！");
                    txtNumP.Focus();
                    txtNumP.Select(0, txtNumP.Text.Length);
                    return;
                }
                AddConsum();
            }
            else if (btnAdd.Tag.ToString() == "3")
            {
                //输入押金
                if (txtNumP.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入要押金金额！");
                    txtNumP.Focus();
                    txtNumP.Select(0, txtNumP.Text.Length);
                    return;
                }
                if (Convert.ToDecimal(txtNumP.Text) <= 0)
                {
                    ShowMessge(1, "请正确输入要押金金额！");
                    txtNumP.Focus();
                    txtNumP.Select(0, txtNumP.Text.Length);
                    return;
                }
                // The deposit is formatted with the invariant culture so the SQL text always uses
                // '.' as the decimal separator, whatever the machine's locale; for example, 12.5
                // becomes "12.5".
                string deposit = Convert.ToDecimal(txtNumP.Text).ToString(CultureInfo.InvariantCulture);
                // Single quotes in the table ID are doubled so the value stays inside the quoted
                // SQL literal; for example, A'1 becomes A''1.
                string tableId = txtTable.Text.Replace("'", "''");
                // When gvMain already has rows, only the deposit is added to the table's row in
                // TBTableList.
                if (this.gvMain.Rows.Count > 0)
                {
                    strSql = "UPDATE TBTableList SET Deposit=Deposit+" + deposit + " WHERE TableID='" + tableId + "'";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                }
                else
                {
                    // With gvMain empty, the same update also sets TableState to 2, Amount to 0
                    // and CheckInTime to the local time now, in yyyy-MM-dd HH:mm:ss form.
                    strSql = "UPDATE TBTableList SET TableState=2,Amount=0,CheckInTime='" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "',"
                          + "Deposit=Deposit+" + deposit + " WHERE TableID='" + tableId + "'";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                }
                // The shown deposit total grows by the entered amount and keeps one decimal; for
                // example, 100.0 plus 50 gives "150.0".
                this.txtYajin.Text = Convert.ToDecimal(Convert.ToDecimal(txtYajin.Text) + Convert.ToDecimal(txtNumP.Text)).ToString("0.0");
                ShowMessge(1, "押金抵押成功！");
            }
            pnlNum.Visible = false;
            txtID.Focus();
            txtID.Select(0, txtID.Text.Length);

        }

        /// <summary>
        /// Any exception from checking or adding, including one passed up from AddConsum, is shown
        /// as a message instead of escaping the click.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                this.CheckAddConsum();
            }
            catch (Exception err)
            {
                this.ShowMessge(1, err.Message);
            }
        }
        #endregion

        #region  方法
        /// <summary>
        /// 检测数据
        /// </summary>
        private void CheckAddConsum()
        {
            try
            {
                // Hiding the panel first means AddConsum takes its count from txtNum. The checks
                // below match the Enter branch of txtNum_KeyDown, but a successful add here leaves
                // focus where it is.
                this.pnlNum.Visible = false;
                if (tabMenu.SelectedIndex == 0)
                {
                    if (gvList.Rows.Count == 0)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (gvList.CurrentRow == null)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (txtNum.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    AddConsum();
                }
                else
                {
                    if (tvClass.Nodes.Count == 0)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (tvClass.SelectedNode == null)
                    {
                        ShowMessge(1, "请选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (tvClass.SelectedNode.Tag.ToString().Trim() == "")
                    {
                        ShowMessge(1, "请正确选择要增加的商品信息！");
                        txtID.Focus();
                        txtID.Select(0, txtID.Text.Length);
                        return;
                    }
                    if (txtNum.Text.Trim() == "")
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    if (!decimal.TryParse(txtNum.Text, out decimal num) || num <= 0)
                    {
                        ShowMessge(1, "请正确输入要增加的商品数量！");
                        txtNum.Focus();
                        txtNum.Select(0, txtNum.Text.Length);
                        return;
                    }
                    AddConsum();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 增加消费商品
        /// </summary>
        private void AddConsum()
        {
            try
            {
                //第一次创建消费商品列表
                if (SHOW_FLAG == 1)
                {
                    // The table is created and bound to gvConsum before the first row is added.
                    // SHOW_FLAG is then 0, so later calls reuse dtConsum and cMenu_Opening offers
                    // its delete, gift and takeout items.
                    this.CreateConsumTable();
                    gvConsum.DataSource = this.dtConsum;
                    SHOW_FLAG = 0;
                }
                // Tab 0 reads the dish from the selected grid row's columns whose names end in 0.
                // Other tabs read the same fields from the selected tree node's Tag.
                if (tabMenu.SelectedIndex == 0)
                {
                    // A sold-out flag of "1" refuses the dish with a message and adds nothing.
                    if (gvList.SelectedRows[0].Cells["IsGuqing0"].Value.ToString() == "1")
                    {
                        ShowMessge(1, "因此产品已沽清，暂停销售！");
                        return;
                    }
                    // Stock is checked only for dishes with IsStock0 "1". At zero or below the
                    // user may still confirm the sale, and choosing No adds nothing.
                    if (gvList.SelectedRows[0].Cells["IsStock0"].Value.ToString() == "1")
                    {
                        if (Convert.ToDecimal(gvList.SelectedRows[0].Cells["Stock0"].Value.ToString()) <= 0)
                        {
                            if (ShowMessge(1, "库存不足，是否要进行销售？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                        }
                    }
                    DataRow dr;
                    dr = dtConsum.NewRow();
                    dr["States"] = "已点";
                    dr["MenuID"] = gvList.SelectedRows[0].Cells["MenuID0"].Value.ToString();
                    dr["MenuName"] = gvList.SelectedRows[0].Cells["MenuName0"].Value.ToString();
                    dr["SPrice"] = gvList.SelectedRows[0].Cells["SPrice0"].Value.ToString();
                    // The count comes from the pop-up panel while it is visible (the double-click
                    // and btnAdd path) and from txtNum otherwise (the Enter and btnOK path).
                    if (pnlNum.Visible)
                    {
                        dr["Counts"] = this.txtNumP.Text;
                    }
                    else
                    {
                        dr["Counts"] = this.txtNum.Text;
                    }
                    // The line price is unit price times count; for example, SPrice 12.5 and a
                    // count of 2 give 25.0.
                    dr["Price"] = Convert.ToDecimal(Convert.ToDecimal(dr["SPrice"]) * Convert.ToDecimal(dr["Counts"]));
                    dr["BuyFlag"] = "1";
                    dr["BuyFlagName"] = "点单";
                    dr["UnitName"] = gvList.SelectedRows[0].Cells["UnitName0"].Value.ToString();
                    dr["ClassName"] = gvList.SelectedRows[0].Cells["ClassName0"].Value.ToString();
                    dr["InDate"] = DateFunc.GetServerTime();
                    dr["InUser"] = ParamInfo.USER_NAME;
                    dr["UnitID"] = gvList.SelectedRows[0].Cells["UnitID0"].Value.ToString();
                    dr["ClassID"] = gvList.SelectedRows[0].Cells["ClassID0"].Value.ToString();
                    dr["CPrice"] = gvList.SelectedRows[0].Cells["CPrice0"].Value.ToString();
                    dr["MPrice"] = gvList.SelectedRows[0].Cells["MPrice0"].Value.ToString();
                    dr["Rate"] = gvList.SelectedRows[0].Cells["Rate0"].Value.ToString();
                    string[] pid;
                    // PlaceID0 may hold a comma-separated list. With more than one entry, such as
                    // "2,5", the row takes ParamInfo.PLACE_ID, while a single value such as "2" is
                    // copied as is.
                    pid = gvList.SelectedRows[0].Cells["PlaceID0"].Value.ToString().Split(',');
                    if (pid.Length > 1)
                    {
                        dr["PlaceID"] = ParamInfo.PLACE_ID;
                    }
                    else
                    {
                        dr["PlaceID"] = gvList.SelectedRows[0].Cells["PlaceID0"].Value.ToString();
                    }
                    dr["InFlag"] = "1";
                    dr["Memos"] = "";
                    dr["TargetID"] = "";
                    dr["OrderNo"] = "0";
                    dr["IsStock"] = gvList.SelectedRows[0].Cells["IsStock0"].Value.ToString();
                    dr["MenuType"] = gvList.SelectedRows[0].Cells["IsCompo0"].Value.ToString();
                    dtConsum.Rows.Add(dr);
                }
                else
                {
                    DataRow dr;
                    string[] tag;
                    // The node Tag is a '|'-separated record that needs at least 15 fields: 0
                    // MenuID, 1 MenuName, 2 UnitName, 3 SPrice, 4 stock, 5 sold-out flag, 6
                    // IsStock, 7 CPrice, 8 MPrice, 9 Rate, 10 PlaceID list, 11 ClassID, 12
                    // ClassName, 13 UnitID and 14 MenuType.
                    tag = tvClass.SelectedNode.Tag.ToString().Split('|');
                    if (tag[5] == "1")
                    {
                        ShowMessge(1, "因此产品已沽清，暂停销售！");
                        return;
                    }
                    // This is the same stock rule as the grid branch: the user is asked only when
                    // field 6 is "1" and field 4 is zero or less.
                    if (tag[6] == "1" && Convert.ToDecimal(tag[4]) <= 0)
                    {
                        if (ShowMessge(1, "库存不足，是否要进行销售？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                    }
                    dr = dtConsum.NewRow();
                    dr["States"] = "已点";
                    dr["MenuID"] = tag[0];
                    dr["MenuName"] = tag[1];
                    dr["SPrice"] = tag[3];
                    if (pnlNum.Visible)
                    {
                        dr["Counts"] = this.txtNumP.Text;
                    }
                    else
                    {
                        dr["Counts"] = this.txtNum.Text;
                    }
                    dr["Price"] = Convert.ToDecimal(Convert.ToDecimal(dr["SPrice"]) * Convert.ToDecimal(dr["Counts"]));
                    dr["BuyFlag"] = "1";
                    dr["BuyFlagName"] = "点单";
                    dr["UnitName"] = tag[2];
                    dr["ClassName"] = tag[12];
                    dr["InDate"] = DateFunc.GetServerTime();
                    dr["InUser"] = ParamInfo.USER_NAME;
                    dr["UnitID"] = tag[13];
                    dr["ClassID"] = tag[11];
                    dr["CPrice"] = tag[7];
                    dr["MPrice"] = tag[8];
                    dr["Rate"] = tag[9];
                    string[] pid;
                    pid = tag[10].Split(',');
                    if (pid.Length > 1)
                    {
                        dr["PlaceID"] = ParamInfo.PLACE_ID;
                    }
                    else
                    {
                        dr["PlaceID"] = tag[10];
                    }
                    dr["InFlag"] = "1";
                    dr["Memos"] = "";
                    dr["TargetID"] = "";
                    dr["OrderNo"] = "0";
                    dr["IsStock"] = tag[6];
                    // Unlike the grid branch, which copies IsCompo0 as text, MenuType is stored
                    // here as an integer parsed from field 14.
                    dr["MenuType"] = Convert.ToInt32(tag[14]);
                    dtConsum.Rows.Add(dr);
                }
                // The total is recomputed over every row of dtConsum rather than adding only the
                // new line; for example, rows of 25.0 and 12.5 show "37.5".
                decimal pri = 0;
                for (int i = 0; i < dtConsum.Rows.Count; i++)
                {
                    pri = pri + Convert.ToDecimal(dtConsum.Rows[i]["Price"].ToString());
                }
                this.txtPrice.Text = pri.ToString("0.0");
                //同步客显
                if (ParamInfo.KEXIAN != "0")
                {
                    // When ParamInfo.KEXIAN is not "0", the total as formatted in txtPrice is also
                    // sent to disliay in Total mode.
                    disliay.DispiayType = CustomerDispiayType.Total;
                    disliay.DisplayData(this.txtPrice.Text);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

        #region 按钮动画
        /// <summary>
        /// Hover effect: moving over a button shows image btnMin2 and leaving it restores btnMin1.
        /// The same pair is used for btnMemo, btnAdd, btnCancel and btnDeposit.
        /// </summary>
        private void btnMemo_MouseLeave(object sender, EventArgs e)
        {
            btnMemo.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin1;
        }

        private void btnMemo_MouseMove(object sender, MouseEventArgs e)
        {
            btnMemo.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin2;
        }

        private void btnAdd_MouseLeave(object sender, EventArgs e)
        {
            btnAdd.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin1;
        }

        private void btnAdd_MouseMove(object sender, MouseEventArgs e)
        {
            btnAdd.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin2;
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin1;
        }

        private void btnCancel_MouseMove(object sender, MouseEventArgs e)
        {
            btnCancel.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin2;
        }

        private void btnDeposit_MouseLeave(object sender, EventArgs e)
        {
            btnDeposit.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin1;
        }

        private void btnDeposit_MouseMove(object sender, MouseEventArgs e)
        {
            btnDeposit.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnMin2;
        }
        #endregion

        /// <summary>
        /// A click on the form background closes the count panel.
        /// </summary>
        private void AddConsumA_MouseClick(object sender, MouseEventArgs e)
        {
            this.pnlNum.Visible = false;
        }

        private void lbTable_MouseClick(object sender, MouseEventArgs e)
        {
            this.pnlNum.Visible = false;
            this.txtID.Focus();
        }

        private void groupBox1_Enter(object sender, EventArgs e)
        {
            txtID.Visible = false;
        }

        /// <summary>
        /// Cancel closes the panel without adding anything and returns focus to txtID with its text
        /// selected.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            pnlNum.Visible = false;
            txtID.Focus();
            txtID.Select(0, txtID.Text.Length);
        }

        /// <summary>
        /// Only a leaf node whose text contains "￥" opens the count panel, in the same add mode as
        /// a grid double-click; nodes with children and other leaves are ignored. The dish name
        /// comes from field 1 of the node's '|'-separated Tag.
        /// </summary>
        private void tvClass_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (tvClass.SelectedNode == null)
            {
                return;
            }

            if (tvClass.SelectedNode.Nodes.Count > 0)
            {
                return;
            }

            if (tvClass.SelectedNode.Text.IndexOf("￥") > -1)
            {
                this.txtMenu.Text = tvClass.SelectedNode.Tag.ToString().Split('|')[1];
                this.pnlNum.Visible = true;
                btnAdd.Text = "增加";
                this.lbNumP.Text = "数量";
                txtNumP.Text = "1";
                btnAdd.Tag = "1";
                txtNumP.Focus();
                txtNumP.Select(0, txtNumP.Text.Length);
            }
        }

        /// <summary>
        /// Selecting a node with children moves the selection to its first child, which raises
        /// AfterSelect again, so the selection keeps descending until it reaches a leaf. A leaf
        /// with "￥" in its text loads its name and puts focus in txtNum, and the panel is hidden so
        /// that Enter uses txtNum.
        /// </summary>
        private void tvClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (tvClass.SelectedNode.Nodes.Count > 0)
            {
                tvClass.SelectedNode = tvClass.SelectedNode.Nodes[0];
            }
            else
            {
                if (tvClass.SelectedNode.Text.IndexOf("￥") > -1)
                {
                    this.pnlNum.Visible = false;
                    this.txtMenu.Text = tvClass.SelectedNode.Tag.ToString().Split('|')[1];
                    this.txtNum.Focus();
                    this.txtNum.Select(0, txtNum.Text.Length);
                }
            }

        }

        private void ToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 右键关联操作，退菜，赠菜，外卖等等
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cMenu_Opening(object sender, CancelEventArgs e)
        {
            // The menu is rebuilt on every opening, so items never pile up. e.Cancel suppresses
            // the menu entirely when cMenuFlag is 0 or gvConsum has no current row.
            this.cMenu.Items.Clear();
            if (this.cMenuFlag == 0)
            {
                e.Cancel = true;
                return;
            }
            if (this.gvConsum.CurrentRow == null)
            {
                e.Cancel = true;
                return;
            }
            else
            {
                // SHOW_FLAG 0, which AddConsum sets after creating dtConsum, offers delete, gift
                // and takeout for any row, tagged "1", "2" and "3" to tell the choices apart.
                if (SHOW_FLAG == 0)
                {
                    ToolStripMenuItem tt = new ToolStripMenuItem("删除菜品");
                    tt.Tag = "1";
                    this.cMenu.Items.Add(tt);

                    tt = new ToolStripMenuItem("赠送菜品");
                    tt.Tag = "2";
                    this.cMenu.Items.Add(tt);

                    tt = new ToolStripMenuItem("外卖菜品");
                    tt.Tag = "3";
                    this.cMenu.Items.Add(tt);
                }
                else
                {
                    // Otherwise only a row with BuyFlag "1", the value AddConsum gives ordered
                    // dishes, gets the single return item, also tagged "1"; other rows show no
                    // menu.
                    if (gvConsum.CurrentRow.Cells["BuyFlag"].Value.ToString() != "1")
                    {
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        ToolStripMenuItem tt = new ToolStripMenuItem("顾客退菜");
                        tt.Tag = "1";
                        this.cMenu.Items.Add(tt);
                    }

                }
            }
        }
    }
}
