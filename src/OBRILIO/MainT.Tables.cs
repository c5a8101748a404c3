/*
 * Loads the table areas and tables of the current place from SQLite and paints them as coloured
 * buttons in lpTable or as rows in lvTable. It also opens the check-in, ordering, check-out,
 * state, move, merge and booking dialogs for a table and repaints the floor after them. State is
 * shared through form fields: btnTime.Tag holds the current AreaID, selectButton is the button
 * matched by the search box, stateIdx picks the state filter, and cmbType1 picks the display mode.
 * When the area changes, CreateTableInfo must run before GetTableInfo, because GetTableInfo only
 * recolours buttons that already exist in lpTable. timer1_Tick repeats the refresh at a fixed tick
 * interval.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using System.Collections.Generic;


namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class MainT : Form
    {

        // 开台信息获取    −02−
        private void GetTableInfo()
        {
            // Rebuilds the area strip when an admin change is flagged, then queries the tables of
            // the current area and paints them in the mode chosen by cmbType1. It also counts
            // tables per state and totals the amounts of tables in use. Callers run it after every
            // dialog that can change a table, so it must stay cheap enough to run often.
            try
            {
                // ParamInfo.ADMIN_CHANGE set to "1" asks for a one-time rebuild of the area strip.
                // It is set back to "0" at once, so later refreshes from the timer or dialogs skip
                // this block and keep the area the user picked.
                if (ParamInfo.ADMIN_CHANGE == "1")
                {
                    ParamInfo.ADMIN_CHANGE = "0";
                    // btnTime.Tag holds the AreaID of the current area and is used in every table
                    // query below. It is cleared first, so it stays empty when no area belongs to
                    // this place, and the floor then shows no tables.
                    btnTime.Tag = "";
                    lbUser2.Text = ParamInfo.USER_NAME;
                    btnTime.Text = System.DateTime.Now.ToString("<< yyyy-MM-dd HH:mm:ss <<");
                    // LANGUAGE_FLAG is appended to the column name to pick a language-specific
                    // column, and the alias restores the plain name AreaName. Code that reads the
                    // row can then use the same key in every language.
                    strCom = "SELECT AreaID,AreaName" + ParamInfo.LANGUAGE_FLAG + " AreaName,PlaceID FROM TBTableArea ORDER BY OrderID";
                    DataTable da = SqlHelper.ExecuteTables(CommandType.Text, strCom);
                    tsArea.Items.Clear();
                    int iFlg = 0;
                    for (int iLop = 0; iLop < da.Rows.Count; iLop++)
                    {
                        // PlaceID holds a comma-separated list of places. Each entry is trimmed
                        // before it is compared, so a stored value of "1, 3" matches PLACE_ID "3",
                        // and the area then gets a button.
                        string[] sAryPlaceID = da.Rows[iLop]["PlaceID"].ToString().Split(',');
                        int iFlag = 0;
                        for (int iyLop = 0; iyLop < sAryPlaceID.Length; iyLop++)
                        {
                            if (sAryPlaceID[iyLop].Trim() == ParamInfo.PLACE_ID)
                            {
                                iFlag = 1;
                                break;
                            }
                        }
                        if (iFlag == 1)
                        {
                            ToolStripButton btnNewImage = new ToolStripButton();
                            btnNewImage.AutoSize = false;
                            // iFlg marks whether a matching area has been seen yet. Only the first
                            // match in OrderID order gets the highlighted image and becomes the
                            // current area in btnTime.Tag and lbCapion1.
                            if (iFlg == 0)
                            {
                                btnNewImage.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnArea2;
                                btnTime.Tag = da.Rows[iLop]["AreaID"].ToString();
                                lbCapion1.Text = da.Rows[iLop]["AreaName"].ToString();
                                iFlg = 1;
                            }
                            else
                            {
                                btnNewImage.BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnArea1;
                            }
                            btnNewImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                            btnNewImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
                            btnNewImage.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
                            btnNewImage.ForeColor = System.Drawing.Color.White;
                            btnNewImage.ImageTransparentColor = System.Drawing.Color.Magenta;
                            btnNewImage.Margin = new System.Windows.Forms.Padding(5, 1, 10, 2);
                            // The button Name carries the AreaID; toolImage_Click compares Names
                            // to find which area was clicked.
                            btnNewImage.Name = da.Rows[iLop]["AreaID"].ToString();
                            btnNewImage.Size = new System.Drawing.Size(109, 40);
                            btnNewImage.Text = da.Rows[iLop]["AreaName"].ToString();
                            // Every area button shares the toolImage_Click handler; the sender's
                            // Name tells them apart.
                            btnNewImage.Click += new System.EventHandler(toolImage_Click);
                            tsArea.Items.Add(btnNewImage);
                        }
                    }
                    // Index 0 of cmbType1 is the detailed button view, so after a rebuild the
                    // floor is shown as buttons with amount, guest and booking details.
                    cmbState1.SelectedIndex = 0;
                    cmbState2.SelectedIndex = 0;
                    cmbType1.SelectedIndex = 0;
                    cmbType2.SelectedIndex = 0;
                    touchInfo.CheckState();
                    // Builds the buttons for the current area before the query below looks them up
                    // by TableID.
                    CreateTableInfo();
                }
                // stateIdx selects the filter: 0 shows every table, 1 to 3 show only that
                // TableState, and any other value shows TableState 4. The queries differ only in
                // that extra condition.
                if (stateIdx == 0)
                {
                    // Correlated subqueries add, per table, the guest count of its check-in, the
                    // start time of its booking, the localized state name and the OpenType of its
                    // table type. A table without a matching row gets an empty value in that
                    // column.
                    strCom = "SELECT TableID,TableName" + ParamInfo.LANGUAGE_FLAG + " TableName,InputID,Amount,(select GuestCount from TBCheckIn where InputID=TBTableList.InputID) GuestCount,(select StrTime from TBBookingMain where BookingID=TBTableList.BookingID) Booking,TableType,TableState,(SELECT ItemText"
                           + ParamInfo.LANGUAGE_FLAG + " FROM TBComboList WHERE ListName='TableState' AND ItemValue=TableState) StateName, CheckInTime,"
                           + "(SELECT  OpenType FROM TBTableType WHERE TypeID=TableType) OpenType FROM TBTableList WHERE AreaID=@AreaID"
                           + " ORDER BY OrderID";
                }
                else if (stateIdx == 1)
                {
                    strCom = "SELECT TableID,TableName" + ParamInfo.LANGUAGE_FLAG + " TableName,InputID,Amount,(select GuestCount from TBCheckIn where InputID=TBTableList.InputID) GuestCount,(select StrTime from TBBookingMain where BookingID=TBTableList.BookingID) Booking,TableType,TableState,(SELECT ItemText"
                           + ParamInfo.LANGUAGE_FLAG + " FROM TBComboList WHERE ListName='TableState' AND ItemValue=TableState) StateName,CheckInTime,"
                           + "(SELECT  OpenType FROM TBTableType WHERE TypeID=TableType) OpenType  FROM TBTableList WHERE AreaID=@AreaID"
                           + " AND TableState=1 ORDER BY OrderID";
                }
                else if (stateIdx == 2)
                {
                    strCom = "SELECT TableID,TableName" + ParamInfo.LANGUAGE_FLAG + " TableName,InputID,Amount,(select GuestCount from TBCheckIn where InputID=TBTableList.InputID) GuestCount,(select StrTime from TBBookingMain where BookingID=TBTableList.BookingID) Booking,TableType,TableState,(SELECT ItemText"
                        + ParamInfo.LANGUAGE_FLAG + " FROM TBComboList WHERE ListName='TableState' AND ItemValue=TableState) StateName,CheckInTime,"
                        + "(SELECT  OpenType FROM TBTableType WHERE TypeID=TableType) OpenType  FROM TBTableList WHERE AreaID=@AreaID"
                        + " AND  TableState=2 ORDER BY OrderID";

                }
                else if (stateIdx == 3)
                {
                    strCom = "SELECT TableID,TableName" + ParamInfo.LANGUAGE_FLAG + " TableName,InputID,Amount,(select GuestCount from TBCheckIn where InputID=TBTableList.InputID) GuestCount,(select StrTime from TBBookingMain where BookingID=TBTableList.BookingID) Booking,TableType,TableState,(SELECT ItemText"
                        + ParamInfo.LANGUAGE_FLAG + " FROM TBComboList WHERE ListName='TableState' AND ItemValue=TableState) StateName,CheckInTime,"
                        +"(SELECT  OpenType FROM TBTableType WHERE TypeID=TableType) OpenType  FROM TBTableList WHERE AreaID=@AreaID"
                        + " AND TableState=3 ORDER BY OrderID";

                }
                else
                {
                    strCom = "SELECT TableID,TableName" + ParamInfo.LANGUAGE_FLAG + " TableName,InputID,Amount,(select GuestCount from TBCheckIn where InputID=TBTableList.InputID) GuestCount,(select StrTime from TBBookingMain where BookingID=TBTableList.BookingID) Booking,TableType,TableState,(SELECT ItemText"
                           + ParamInfo.LANGUAGE_FLAG + " FROM TBComboList WHERE ListName='TableState' AND ItemValue=TableState) StateName,CheckInTime,"
                           +"(SELECT  OpenType FROM TBTableType WHERE TypeID=TableType) OpenType  FROM TBTableList WHERE AreaID=@AreaID"
                           + " AND TableState=4 ORDER BY OrderID";
                }
                // The AreaID is bound as a parameter from btnTime.Tag, so the floor always shows
                // the area last chosen on the strip.
                DataTable tb = SqlHelper.ExecuteTables(CommandType.Text, strCom, new SQLiteParameter("@AreaID", btnTime.Tag.ToString()));

                // 卓台显示
                int iUnUse, iUse, iBooking, iStop;
                // Counters for free (1), in use (2), booked (3) and stopped (4) tables. dAmount
                // adds up the Amount of in-use tables only.
                iUnUse = 0; iUse = 0; iBooking = 0; iStop = 0;
                decimal dAmount = 0;
                // cmbType1 picks the view: 0 is buttons with details, 1 is buttons showing only
                // the ID, and 2 is the list view. Any other index leaves the floor unpainted but
                // still fills the totals.
                if (cmbType1.SelectedIndex == 0)
                {
                    lvTable.Visible = false;
                    lpTable.Visible = true;
                    for (int iLop = 0; iLop < tb.Rows.Count; iLop++)
                    {
                        // Requires a Button named after each TableID anywhere under lpTable. If
                        // one is missing, indexing [0] throws and the catch below rethrows.
                        Button cb = (Button)lpTable.Controls.Find(tb.Rows[iLop]["TableID"].ToString(), true)[0];

                        if (tb.Rows[iLop]["TableState"].ToString().Trim() == "1")
                        {
                            iUnUse += 1;
                            cb.BackColor = Color.White;
                            cb.ForeColor = Color.Black;
                            cb.Text = tb.Rows[iLop]["TableID"].ToString();
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "2")
                        {
                            iUse += 1;
                            // Amount must parse as a decimal for in-use tables; otherwise the
                            // conversion throws and the whole refresh fails.
                            dAmount += Convert.ToDecimal(tb.Rows[iLop]["Amount"].ToString());
                            cb.BackColor = Color.Green;
                            cb.ForeColor = Color.Yellow;
                            if (cmbType1.SelectedIndex == 0)
                            {
                                // The guest line is left out when GuestCount is blank or 0. For
                                // example, Amount 128.4 with 3 guests shows the ID, a blank line,
                                // "128元" and "3人" on separate lines.
                                if (tb.Rows[iLop]["GuestCount"].ToString().Trim() == "" || tb.Rows[iLop]["GuestCount"].ToString().Trim() == "0")
                                {
                                    cb.Text = tb.Rows[iLop]["TableID"].ToString() + "\n\n" + Convert.ToDecimal(tb.Rows[iLop]["Amount"].ToString()).ToString("0") + "元";
                                }
                                else
                                {
                                    cb.Text = tb.Rows[iLop]["TableID"].ToString() + "\n\n" + Convert.ToDecimal(tb.Rows[iLop]["Amount"].ToString()).ToString("0") + "元\n" + tb.Rows[iLop]["GuestCount"].ToString() + "人";
                                }
                            }
                            else
                            {
                                cb.Text = tb.Rows[iLop]["TableID"].ToString();
                            }
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "3")
                        {
                            iBooking += 1;
                            cb.BackColor = Color.PeachPuff;
                            // A booking whose start time has passed gets red text, so overdue
                            // reservations stand out. An empty or unparsable Booking value throws
                            // here.
                            if (Convert.ToDateTime(tb.Rows[iLop]["Booking"].ToString()) < DateTime.Now)
                            {
                                cb.ForeColor = Color.Red;
                            }
                            else
                            {
                                cb.ForeColor = Color.Black;
                            }
                            if (cmbType1.SelectedIndex == 0)
                            {
                                // The "h" pattern gives a 12-hour hour with no AM/PM marker, after
                                // the day of the month.
                                cb.Text = tb.Rows[iLop]["TableID"].ToString() + "\n\n" + Convert.ToDateTime(tb.Rows[iLop]["Booking"].ToString()).ToString("d日 h:mm");
                            }
                            else
                            {
                                cb.Text = tb.Rows[iLop]["TableID"].ToString();
                            }
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "4")
                        {
                            iStop += 1;
                            cb.BackColor = Color.DarkGray;
                            cb.ForeColor = Color.White;
                            cb.Text = tb.Rows[iLop]["TableID"].ToString();
                        }
                        // The tag packs six comma-separated fields in a fixed order: CheckInTime,
                        // TableState, Amount, TableType, InputID, OpenType. Any code that splits
                        // it relies on that order, and a comma inside a value would shift the
                        // fields.
                        cb.Tag = tb.Rows[iLop]["CheckInTime"].ToString() + "," + tb.Rows[iLop]["TableState"].ToString() + "," 
                            + tb.Rows[iLop]["Amount"].ToString() + "," + tb.Rows[iLop]["TableType"].ToString() + ","
                             + tb.Rows[iLop]["InputID"].ToString() + "," + tb.Rows[iLop]["OpenType"].ToString();
                        // When the search box holds exactly this TableID, its button becomes
                        // selectButton, which ZhuangtaiShezhi and CantaiGenghuan act on.
                        if (txtKey1.Text.Trim() != "")
                        {
                            if (txtKey1.Text.Trim() == tb.Rows[iLop]["TableID"].ToString().Trim())
                            {
                                selectButton = cb;
                            }
                        }
                    }
                }
                else if (cmbType1.SelectedIndex == 1)
                {
                    // Same counting and colours as the detailed view, but each button shows only
                    // its TableID.
                    lvTable.Visible = false;
                    lpTable.Visible = true;
                    for (int iLop = 0; iLop < tb.Rows.Count; iLop++)
                    {
                        Button cb = (Button)lpTable.Controls.Find(tb.Rows[iLop]["TableID"].ToString(), true)[0];

                        if (tb.Rows[iLop]["TableState"].ToString().Trim() == "1")
                        {
                            iUnUse += 1;
                            cb.BackColor = Color.White;
                            cb.ForeColor = Color.Black;
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "2")
                        {
                            iUse += 1;
                            dAmount += Convert.ToDecimal(tb.Rows[iLop]["Amount"].ToString());
                            cb.BackColor = Color.Green;
                            cb.ForeColor = Color.Yellow;
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "3")
                        {
                            iBooking += 1;
                            cb.BackColor = Color.PeachPuff;
                            cb.ForeColor = Color.White;
                            if (Convert.ToDateTime(tb.Rows[iLop]["Booking"].ToString()) < DateTime.Now)
                            {
                                cb.ForeColor = Color.Red;
                            }
                            else
                            {
                                cb.ForeColor = Color.Black;
                            }
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "4")
                        {
                            iStop += 1;
                            cb.BackColor = Color.DarkGray;
                            cb.ForeColor = Color.White;
                        }
                        cb.Tag = tb.Rows[iLop]["CheckInTime"].ToString() + "," + tb.Rows[iLop]["TableState"].ToString() + "," 
                            + tb.Rows[iLop]["Amount"].ToString() + "," + tb.Rows[iLop]["TableType"].ToString() + ","
                            + tb.Rows[iLop]["InputID"].ToString() + "," + tb.Rows[iLop]["OpenType"].ToString();
                        cb.Text = tb.Rows[iLop]["TableID"].ToString();
                        if (txtKey1.Text.Trim() != "")
                        {
                            if (txtKey1.Text.Trim() == tb.Rows[iLop]["TableID"].ToString().Trim())
                            {
                                selectButton = cb;
                            }
                        }
                    }

                }
                else if (cmbType1.SelectedIndex == 2)
                {
                    // List mode builds one ListViewItem per row in query order and swaps them all
                    // in at once. iSel remembers the row that matches the search key.
                    lvTable.Visible = true;
                    lpTable.Visible = false;
                    int iSel = -1;
                    lvTable.View = View.Details;
                    lvTable.SmallImageList = imageList3;
                    ListViewItem[] lisCon = new ListViewItem[tb.Rows.Count];
                    for (int iLop = 0; iLop < tb.Rows.Count; iLop++)
                    {

                        if (tb.Rows[iLop]["TableState"].ToString().Trim() == "1")
                        {
                            iUnUse += 1;
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "2")
                        {
                            iUse += 1;
                            dAmount += Convert.ToDecimal(tb.Rows[iLop]["Amount"].ToString());
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "3")
                        {
                            iBooking += 1;
                        }
                        else if (tb.Rows[iLop]["TableState"].ToString().Trim() == "4")
                        {
                            iStop += 1;
                        }
                        // Only in-use rows show the amount and check-in time, on a BlanchedAlmond
                        // background; other rows leave those two columns blank.
                        if (tb.Rows[iLop]["TableState"].ToString() == "2")
                        {
                            lisCon[iLop] = new ListViewItem(new string[] { tb.Rows[iLop]["TableID"].ToString(), tb.Rows[iLop]["StateName"].ToString(), tb.Rows[iLop]["Amount"].ToString(), tb.Rows[iLop]["CheckInTime"].ToString() },
                                    Convert.ToInt32(tb.Rows[iLop]["TableState"].ToString()) - 1, Color.Black, Color.BlanchedAlmond, new Font("宋体", 10));
                        }
                        else
                        {
                            lisCon[iLop] = new ListViewItem(new string[] { tb.Rows[iLop]["TableID"].ToString(), tb.Rows[iLop]["StateName"].ToString(), "", "" },
                                    Convert.ToInt32(tb.Rows[iLop]["TableState"].ToString()) - 1, Color.Black, Color.White, new Font("宋体", 10));
                        }
                        lisCon[iLop].Tag = tb.Rows[iLop]["CheckInTime"].ToString() + "," + tb.Rows[iLop]["TableState"].ToString() + "," 
                            + tb.Rows[iLop]["Amount"].ToString() + "," + tb.Rows[iLop]["TableType"].ToString() + ","
                            + tb.Rows[iLop]["InputID"].ToString() + "," + tb.Rows[iLop]["OpenType"].ToString();
                        // The item Name is the TableID, which ZhuangtaiShezhi and CantaiGenghuan
                        // pass to their dialogs.
                        lisCon[iLop].Name = tb.Rows[iLop]["TableID"].ToString();
                        if (txtKey1.Text.Trim() != "")
                        {
                            if (txtKey1.Text.Trim() == tb.Rows[iLop]["TableID"].ToString().Trim())
                            {
                                iSel = iLop;
                            }
                        }
                    }
                    // Items are cleared and re-added on every refresh, so any selection the user
                    // made is lost unless the search key re-selects a row.
                    lvTable.Items.Clear();
                    lvTable.Items.AddRange(lisCon);
                    if (iSel != -1)
                    {
                        lvTable.Items[iSel].Selected = true;
                    }
                }
                // txtAll counts every returned row, including rows with a state outside 1 to 4, so
                // it can exceed the sum of the four counters.
                txtAll.Text = tb.Rows.Count.ToString();
                txtUse.Text = iUse.ToString();
                txtUnUse.Text = iUnUse.ToString();
                txtBooking.Text = iBooking.ToString();
                txtStop.Text = iStop.ToString();
                // One decimal place; for example, in-use amounts 30.2 and 12 show "42.2".
                txtAllAmount.Text = dAmount.ToString("0.0");
            }
            catch (Exception)
            {
                // Any failure reaches the caller as a new Exception without the original message;
                // toolImage_Click shows it in a message box.
                throw new Exception();
            }

        }
        /// <summary>
        /// Switches the floor to the clicked area: it highlights that button, stores its AreaID in
        /// btnTime.Tag, then rebuilds and repaints the tables.
        /// </summary>
        private void toolImage_Click(object sender, System.EventArgs e)
        {
            try
            {

                // Every strip item is revisited, so exactly the clicked area gets btnArea2 and all
                // others revert to btnArea1.
                for (int iLop = 0; iLop < tsArea.Items.Count; iLop++)
                {
                    if (tsArea.Items[iLop].Name == ((ToolStripButton)sender).Name)
                    {
                        tsArea.Items[iLop].BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnArea2;
                        btnTime.Tag = tsArea.Items[iLop].Name;
                        lbCapion1.Text = tsArea.Items[iLop].Text;
                    }
                    else
                    {
                        tsArea.Items[iLop].BackgroundImage = global::TortaVo.RENRONIX.Properties.Resources.btnArea1;
                    }
                }
                // Clears the search key so a TableID from the old area cannot pick selectButton in
                // the new one.
                txtKey1.Text = "";
                touchInfo.CheckState();
                // CreateTableInfo comes first because GetTableInfo looks up the new area's buttons
                // by TableID.
                CreateTableInfo();
                GetTableInfo();
                this.DoubleBuffered = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the floor on a tick counter and updates the clock text on every tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // m counts up from 0, and the tick that finds it at 21 refreshes and resets it. So,
            // starting from 0, the floor reloads on every 22nd tick.
            if (m > 20)
            {
                touchInfo.CheckState();
                GetTableInfo();
                m = 0;
            }
            else
            {
                m++;
            }
            // AD counts ticks and wraps to 0 on the tick after it reaches 6001.
            if (AD > 6000)
            {
                AD = 0;
            }
            else
            {
                AD++;
            }
            btnTime.Text = DateTime.Now.ToString("<< yyyy-MM-dd HH:mm:ss <<");
        }

        /// <summary>
        /// Collapses the left panel and shows btnShow so it can be reopened; focus goes to
        /// whichever search box is currently usable.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            scMain.Panel1Collapsed = true;
            btnShow.Visible = true;
            // pnlShow visible means the sub panel holding txtKey1 is collapsed, so txtKey2 takes
            // the focus instead.
            if (pnlShow.Visible)
            {
                txtKey2.Focus();
            }
            else
            {
                txtKey1.Focus();
            }
        }

        private void btnShow_Click(object sender, EventArgs e)
        {
            scMain.Panel1Collapsed = false;
            btnShow.Visible = false;
            if (pnlShow.Visible)
            {
                txtKey2.Focus();
            }
            else
            {
                txtKey1.Focus();
            }
        }

        /// <summary>
        /// Expands scSub's second panel and hides pnlShow, which moves input to txtKey1.
        /// </summary>
        private void pnlShow_Click(object sender, EventArgs e)
        {
            pnlHide.BackColor = Color.LightSeaGreen;
            pnlShow.BackColor = Color.LightSeaGreen;
            scSub.Panel2Collapsed = false;
            pnlShow.Visible = false;
            txtKey1.Focus();
        }

        /// <summary>
        /// Collapses scSub's second panel and shows pnlShow, so txtKey2 becomes the active search
        /// box.
        /// </summary>
        private void pnlHide_Click(object sender, EventArgs e)
        {
            pnlHide.BackColor = Color.LightSeaGreen;
            pnlShow.BackColor = Color.LightSeaGreen;
            scSub.Panel2Collapsed = false;
            scSub.Panel2Collapsed = true;
            pnlShow.Visible = true;
            txtKey2.Focus();
        }

        private void pnlHide_MouseLeave(object sender, EventArgs e)
        {
            pnlHide.BackColor = Color.LightSeaGreen;
            pnlShow.BackColor = Color.LightSeaGreen;
        }

        /// <summary>
        /// pnlHide and pnlShow are darkened together on hover and restored together on leave, so
        /// they look like one control.
        /// </summary>
        private void pnlHide_MouseMove(object sender, MouseEventArgs e)
        {
            pnlHide.BackColor = Color.DarkCyan;
            pnlShow.BackColor = Color.DarkCyan;
        }

        /// <summary>
        /// Mirrors the key into txtKey2 so both search boxes hold the same text whichever panel is
        /// visible.
        /// </summary>
        private void txtKey1_TextChanged(object sender, EventArgs e)
        {
            txtKey2.Text = txtKey1.Text;
        }

        /// <summary>
        /// Opens the dialog chain for a clicked table based on its state and its type's OpenType,
        /// then repaints. An unknown TableID does nothing.
        /// </summary>
        private void SelectTable(string tableID)
        {
            try
            {
                // Single quotes in the ID are doubled so the ID stays one SQL literal; for
                // example, A'1 becomes 'A''1'.
                strCom = "SELECT (SELECT OpenType FROM TBTableType WHERE TypeID=TableType) OpenType,TableState FROM TBTableList WHERE TableID='" + (tableID ?? "").Replace("'", "''") + "'";
                DataTable da = SqlHelper.ExecuteTables(CommandType.Text, strCom);
                if (da.Rows.Count == 0)
                {
                    return;
                }
                // A stopped table (state 4) only offers SetState, whatever its OpenType; the floor
                // refreshes unless that dialog returns No.
                if (da.Rows[0]["TableState"].ToString().Trim() == "4")
                {
                    if (new SetState(tableID).ShowDialog() != DialogResult.No)
                    {
                        GetTableInfo();
                    }
                    return;
                }
                // OpenType "0" uses the check-in, order, check-out chain. Every other OpenType
                // goes straight to an ordering dialog below.
                if (da.Rows[0]["OpenType"].ToString().Trim() == "0")
                {
                    if (da.Rows[0]["TableState"].ToString().Trim() == "1")
                    {
                        // 加载界面－XX会话开台点击。
                        {

                            // Free table: the check-in dialog's result chooses the next step. No
                            // refreshes at once, OK continues to ordering with mode "0", and any
                            // other result does nothing.
                            DialogResult resCheck = new CheckInST(tableID, "1").ShowDialog();
                            if (resCheck == DialogResult.No)
                            {
                                GetTableInfo();
                            }
                            else if (resCheck == DialogResult.OK)
                            {
                                // Ordering returning No leads on to check-out; the floor then
                                // refreshes unless check-out also returns No. Any other ordering
                                // result refreshes at once.
                                if (new AddConsumST(tableID, "0").ShowDialog() == DialogResult.No)
                                {
                                    if (new CheckOutST(tableID).ShowDialog() != DialogResult.No)
                                    {
                                        GetTableInfo();
                                    }
                                }
                                else
                                {
                                    GetTableInfo();
                                }
                            }
                        }
                    }
                    else if (da.Rows[0]["TableState"].ToString().Trim() == "2")
                    {
                        // An in-use table skips check-in and opens ordering with mode "1",
                        // followed by the same check-out rule.
                        if (new AddConsumST(tableID, "1").ShowDialog() == DialogResult.No)
                        {
                            if (new CheckOutST(tableID).ShowDialog() != DialogResult.No)
                            {
                                GetTableInfo();
                            }
                        }
                        else
                        {
                            GetTableInfo();
                        }
                    }
                    else if (da.Rows[0]["TableState"].ToString().Trim() == "3")
                    {
                        // A booked table first shows the booking check-in. OK continues to
                        // ordering, No falls back to a regular check-in, and any other result just
                        // refreshes.
                        DialogResult resCheck = new CheckInBT(tableID).ShowDialog();
                        if (resCheck == DialogResult.OK)
                        {
                            if (new AddConsumST(tableID, "1").ShowDialog() == DialogResult.No)
                            {
                                if (new CheckOutST(tableID).ShowDialog() != DialogResult.No)
                                {
                                    GetTableInfo();
                                }
                            }
                            else
                            {
                                GetTableInfo();
                            }

                        }
                        else if (resCheck == DialogResult.No)
                        {
                            // In this fallback a No from the regular check-in leaves the floor
                            // unrefreshed, unlike the free-table path above.
                            resCheck = new CheckInST(tableID, "1").ShowDialog();
                            if (resCheck == DialogResult.No)
                            {
                                
                            }
                            else if (resCheck == DialogResult.OK)
                            {
                                if (new AddConsumST(tableID, "0").ShowDialog() == DialogResult.No)
                                {
                                    if (new CheckOutST(tableID).ShowDialog() != DialogResult.No)
                                    {
                                        GetTableInfo();
                                    }
                                }
                                else
                                {
                                    GetTableInfo();
                                }
                            }  
                            
                        }
                        else
                        {
                            GetTableInfo();
                        }
                    }
                }
                else
                {
                    // ParamInfo.ISDIRECTLY chooses between AddConsumBT ("0") and AddConsumAT (any
                    // other value); both results refresh the floor.
                    if (ParamInfo.ISDIRECTLY == "0")
                    {
                        if (new AddConsumBT(tableID).ShowDialog() == DialogResult.No)
                        {
                            GetTableInfo();
                        }
                        else
                        {
                            GetTableInfo();
                        }
                    }
                    else
                    {
                        if (new AddConsumAT(tableID).ShowDialog() == DialogResult.No)
                        {
                            GetTableInfo();
                        }
                        else
                        {
                            GetTableInfo();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }
        /// <summary>
        /// Returns a new table with no rows and eight string-typed columns for an order-detail
        /// layout (name, price, count, amount, buy flag and time, user, memo).
        /// </summary>
        private DataTable EmptyTable()
        {
            DataTable tbDetail = new DataTable();
            DataColumn dcDetail = new DataColumn("GoodsName");
            tbDetail.Columns.Add(dcDetail);
            dcDetail = new DataColumn("SPrice");
            tbDetail.Columns.Add(dcDetail);
            dcDetail = new DataColumn("Counts");
            tbDetail.Columns.Add(dcDetail);
            dcDetail = new DataColumn("Amount");
            tbDetail.Columns.Add(dcDetail);
            dcDetail = new DataColumn("BuyFlag");
            tbDetail.Columns.Add(dcDetail);
            dcDetail = new DataColumn("BuyTime");
            tbDetail.Columns.Add(dcDetail);
            dcDetail = new DataColumn("InUser");
            tbDetail.Columns.Add(dcDetail);
            dcDetail = new DataColumn("Memos");
            tbDetail.Columns.Add(dcDetail);
            return tbDetail;
        }


        private void btnCheckIn_Click(object sender, EventArgs e)
        {
            try
            {
                // eventFlg tells the code that handles pnlNum which button opened it: 1 here, 2
                // from btnAdd.
                eventFlg = 1;
                pnlNum.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Hides pnlTable when its text box loses focus and sends focus back to the active search
        /// box.
        /// </summary>
        private void txtTable_Leave(object sender, EventArgs e)
        {
            pnlTable.Visible = false;
            if (pnlShow.Visible)
            {
                txtKey2.Focus();
            }
            else
            {
                txtKey1.Focus();
            }
        }

        /// <summary>
        /// A click on the toolbar also closes pnlConMenu, in addition to the usual pnlTable hiding
        /// and refocusing.
        /// </summary>
        private void toolStrip1_MouseClick(object sender, MouseEventArgs e)
        {
            pnlTable.Visible = false;
            if (pnlShow.Visible)
            {
                txtKey2.Focus();
            }
            else
            {
                txtKey1.Focus();
            }
            pnlConMenu.Visible = false;
        }

        /// <summary>
        /// Same dismissal as the toolbar click, for clicks on the area strip.
        /// </summary>
        private void tsArea_MouseClick(object sender, MouseEventArgs e)
        {
            pnlTable.Visible = false;
            if (pnlShow.Visible)
            {
                txtKey2.Focus();
            }
            else
            {
                txtKey1.Focus();
            }
            pnlConMenu.Visible = false;
        }

        /// <summary>
        /// Hides pnlTable and refocuses the search box, but unlike the strip handlers it leaves
        /// pnlConMenu as it is.
        /// </summary>
        private void lbCapion1_MouseClick(object sender, MouseEventArgs e)
        {
            pnlTable.Visible = false;
            if (pnlShow.Visible)
            {
                txtKey2.Focus();
            }
            else
            {
                txtKey1.Focus();
            }
        }


        private void btnAdd_Click(object sender, EventArgs e)
        {
            eventFlg = 2;
            pnlNum.Visible = true;
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            new ConsumListS().ShowDialog();
        }

        private void btnPaotui_Click(object sender, EventArgs e)
        {
            // The button image is swapped before the modal list opens.
            btnPaotui.Image = global::TortaVo.RENRONIX.Properties.Resources.paotui1;
            new PaotuiList().ShowDialog();
        }

        private void btnPWChange_Click(object sender, EventArgs e)
        {
            try
            {
                new IXVELIN.Systems.frmPassword().ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }


        /// <summary>
        /// Opens SetState for the selected table: the selected list item in list mode, otherwise
        /// selectButton. In button mode the only guard is that lpTable has controls, so
        /// selectButton must already be set.
        /// </summary>
        private void ZhuangtaiShezhi()
        {
            try
            {
                if (cmbType1.SelectedIndex == 2)
                {
                    if (lvTable.SelectedItems.Count == 0)
                    {
                        return;
                    }
                    // DialogResult.ToString() returns a member name such as OK or Cancel, so this
                    // test holds for every result and the floor always reloads afterwards.
                    if (new SetState(lvTable.SelectedItems[0].Name).ShowDialog().ToString() != "ABC")
                    {
                        GetTableInfo();
                    }
                }
                else
                {
                    if (lpTable.Controls.Count == 0)
                    {
                        return;
                    }
                    if (new SetState(selectButton.Name).ShowDialog().ToString() != "ABC")
                    {
                        GetTableInfo();
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void btnOut_Click(object sender, EventArgs e)
        {
            try
            {
                // Opened with Show rather than ShowDialog, so this handler does not wait for the
                // dialog or refresh the floor.
                new TakeAwayT("").Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnBooking_Click(object sender, EventArgs e)
        {
            try
            {
                if (new Booking().ShowDialog().ToString() != "ABC")
                {
                    GetTableInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnTable_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty ID opens ChangeTable without a preselected table; CantaiGenghuan passes
                // the selected one.
                if (new ChangeTable("").ShowDialog().ToString() != "ABC")
                {
                    GetTableInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Opens ChangeTable for the selected table, picked the same way as in ZhuangtaiShezhi, and
        /// always refreshes after the dialog closes.
        /// </summary>
        private void CantaiGenghuan()
        {
            try
            {
                if (cmbType1.SelectedIndex == 2)
                {
                    if (lvTable.SelectedItems.Count == 0)
                    {
                        return;
                    }
                    if (new ChangeTable(lvTable.SelectedItems[0].Name).ShowDialog().ToString() != "ABC")
                    {
                        GetTableInfo();
                    }
                }
                else
                {
                    if (lpTable.Controls.Count == 0)
                    {
                        return;
                    }
                    if (new ChangeTable(selectButton.Name).ShowDialog().ToString() != "ABC")
                    {
                        GetTableInfo();
                    }
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnSum_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens MergerTable with no preselected table and reloads the floor when it
                // closes.
                if (new MergerTable("").ShowDialog().ToString() != "ABC")
                {
                    GetTableInfo();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
