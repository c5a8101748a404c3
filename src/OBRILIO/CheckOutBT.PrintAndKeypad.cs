/*
 * Handles printing and on-screen keypad input for a full-bill checkout form. PrintTag reads the
 * form's totals and the consumption grid, builds a receipt text block and a line-item table, and
 * hands both to PrintConsumListTag. PrintCookTag reloads the bill's items from the database,
 * expands set items into their components, and sends one slip per place and then combined slips
 * per delivery printer through PrintAddConsmumTag. The keypad handlers all act on the shared txt
 * field, the text box picked last by a mouse press. The scheme picker, the close handler and
 * Dispose also read or update form state.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 全部结账
    /// </summary>
    public partial class CheckOutBT :BaseForm
    {
        #region  打印方法
        /// <summary>
        /// Builds the bill slip from what the form currently shows, so every amount text box must
        /// hold a parseable decimal or a conversion throws.
        /// </summary>
        private void PrintTag()
        {
            try
            {
                // Seven positional parameters are filled in order and passed on together; PriceA
                // is always sent empty.
                Microsoft.Reporting.WinForms.ReportParameter[] ParameterArray = new Microsoft.Reporting.WinForms.ReportParameter[7];
                ParameterArray[0] = new Microsoft.Reporting.WinForms.ReportParameter("InputID", "" + "账单号：" + this.txtInputID.Text.Trim());
                // PRINTNUMTYPE "0" heads the slip with the table number; any other value uses a
                // sequence number cut from the bill id.
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    ParameterArray[1] = new Microsoft.Reporting.WinForms.ReportParameter("TableID", "餐台号：" + this.txtTable.Text + "   [" + this.txtGuestCount.Text + "位]");
                }
                else
                {
                    // Takes four characters starting at index 8 of the trimmed bill id, so the id
                    // must be at least 12 characters long.
                    ParameterArray[1] = new Microsoft.Reporting.WinForms.ReportParameter("TableID", "顺序号：" + this.txtInputID.Text.Trim().Substring(8, 4) + "   [" + this.txtGuestCount.Text + "位]");
                }
                ParameterArray[2] = new Microsoft.Reporting.WinForms.ReportParameter("PriceA", "");
                string TagString = "";
                // ss starts from txtPriceY and only card, coupon, bank, "挂账" and "任意打折" amounts
                // are taken off it. For example, 100 with card 30 and bank 20 prints "50.0" as the
                // amount due.
                decimal ss = Convert.ToDecimal(this.txtPriceY.Text);
                TagString = TagString + "消费 总 额：" + this.txtPrice.Text.ToString() + "\r\n";
                // The minimum-spend line appears only when the total is below txtMin; deposit,
                // service fee and the discounts are listed but never change ss.
                if (Convert.ToDecimal(this.txtPrice.Text) < Convert.ToDecimal(Convert.ToDecimal(this.txtMin.Text)))
                {
                    TagString = TagString + "最低 消 费：" + this.txtMin.Text.ToString() + "\r\n";
                }
                if (Convert.ToDecimal(this.txtDeposit.Text) > 0)
                {
                    TagString = TagString + "押金 金 额：" + this.txtDeposit.Text.ToString() + "\r\n";
                }

                if (Convert.ToDecimal(this.txtService.Text) > 0)
                {
                    TagString = TagString + "服  务  费：" + this.txtService.Text + "\r\n";
                }
                // How the discount line is labelled depends on the scheme chosen in lbUser_Click
                // (its Tag) and on whether txtName carries a member tag.
                if (Convert.ToDecimal(this.txtSale.Text) > 0)
                {
                    // A Tag of "0" means no scheme was chosen, so the discount is labelled as a
                    // member-card discount.
                    if (this.lbUser.Tag.ToString() == "0")
                    {
                        TagString = TagString + "会员卡打折：" + this.txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (this.txtName.Tag.ToString().Trim() == "")
                        {
                            TagString = TagString + "方案 打 折：" + this.txtSale.Text + "\r\n";
                        }
                        else
                        {
                            TagString = TagString + "打折方案/会员卡打折：" + this.txtSale.Text + "\r\n";
                        }
                    }

                }
                if (Convert.ToDecimal(this.txtCard.Text) > 0)
                {
                    TagString = TagString + "存储卡支付：" + this.txtCard.Text + "\r\n";
                    ss = ss - Convert.ToDecimal(this.txtCard.Text);
                }
                if (Convert.ToDecimal(this.txtCoupon.Text) > 0)
                {
                    TagString = TagString + "代金卷卡支付：" + this.txtCoupon.Text + "\r\n";
                    ss = ss - Convert.ToDecimal(this.txtCoupon.Text);
                }

                if (Convert.ToDecimal(this.txtBank.Text) > 0)
                {
                    TagString = TagString + "银行卡支付：" + this.txtBank.Text + "\r\n";
                    ss = ss - Convert.ToDecimal(this.txtBank.Text);
                }
                if (Convert.ToDecimal(this.txtGua.Text) > 0)
                {
                    TagString = TagString + "单位 挂 账：" + this.txtGua.Text + "\r\n";
                    ss = ss - Convert.ToDecimal(this.txtGua.Text);
                }
                if (Convert.ToDecimal(this.txtSy.Text) > 0)
                {
                    TagString = TagString + "任意 打 折：" + this.txtSy.Text + "\r\n";
                    ss = ss - Convert.ToDecimal(this.txtSy.Text);
                }
                // Formatted to one decimal place, for example 37.25 prints as "37.3".
                TagString = TagString + "应付 金 额：" + ss.ToString("0.0") + "\r\n";
                ParameterArray[3] = new Microsoft.Reporting.WinForms.ReportParameter("InType", TagString);
                ParameterArray[4] = new Microsoft.Reporting.WinForms.ReportParameter("InUser", "操作员：" + ParamInfo.USER_NAME);
                ParameterArray[5] = new Microsoft.Reporting.WinForms.ReportParameter("InTime", "打印时间：" + DateTime.Now.ToString());
                ParameterArray[6] = new Microsoft.Reporting.WinForms.ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                // Each grid row becomes at most one slip line: name in NM, "price×count" in NUM
                // and the amount in PC.
                DsReport.CheckOutDataTable TagTable = new DsReport.CheckOutDataTable();
                for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                {
                    // Only BuyFlag "1" and "5" rows carry a real amount (price × count, one
                    // decimal); flags 2, 3 and 4 get a suffix and a PC of "0.0". Rows with any
                    // other flag are left off the slip.
                    if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1" || this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5")
                    {
                        DataRow tgRow = TagTable.NewRow();
                        tgRow["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        tgRow["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        tgRow["PC"] = Convert.ToDecimal(Convert.ToDecimal(this.gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(this.gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        TagTable.Rows.Add(tgRow);
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        // Flag 2 and flag 4 rows are printed only when PRINTBACK is "0"; flag 3
                        // rows are always printed.
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow tgRow = TagTable.NewRow();
                            tgRow["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            tgRow["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            tgRow["PC"] = "0.0";
                            TagTable.Rows.Add(tgRow);
                        }
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow tgRow = TagTable.NewRow();
                            tgRow["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            tgRow["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            tgRow["PC"] = "0.0";
                            TagTable.Rows.Add(tgRow);
                        }
                    }
                    else if (this.gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow tgRow = TagTable.NewRow();
                        tgRow["NM"] = this.gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        tgRow["NUM"] = this.gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + this.gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        tgRow["PC"] = "0.0";
                        TagTable.Rows.Add(tgRow);
                    }
                }
                // Hands the parameters and the line table to PrintConsumListTag; whatever it
                // throws propagates to the caller like every other failure here.
                PrintConsumListTag(TagTable, ParameterArray);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Prints kitchen slips per consuming place and then combined slips per delivery printer,
        /// from the bill's items as stored in the database rather than as shown in the grid.
        /// </summary>
        private void PrintCookTag()
        {
            DateTime ST = this.d.GetServerTime();
            DsReport.AddConsumDataTable TagTable = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable TagTable2 = new DsReport.AddConsumDataTable();
            DataRow[] CuRow;
            DataRow tgRow;
            string PrintID = "";
            try
            {
                // Loads every stored item of the bill with its place and unit; a menu item with no
                // unit still appears because TBUnit is left-joined.
                sql = "SELECT A.MenuID MenuID,B.MenuName0 MenuName, B.PlaceID PlaceID,A.BuyFlag BuyFlag,A.Memos Memos,C.UnitName0 UnitName,A.Counts Counts,A.ClassID ClassID FROM TBConsumList A INNER JOIN TBMenuList AS B ON A.MenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.InputID='" + this.txtInputID.Text + "'";
                DataTable TagDT = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // ClassID 2 rows are set items. Each is replaced by its components, which inherit
                // the parent's BuyFlag and memo, so a kitchen gets only the dishes routed to its
                // place.
                DataRow[] dr = TagDT.Select("ClassID=2");
                DataTable ZuHe = new DataTable();
                if (dr.Length > 0)
                {
                    for (int i = 0; i < dr.Length; i++)
                    {
                        sql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + dr[i]["MenuID"].ToString() + "'";
                        ZuHe = SqlHelper.ExecuteTables(CommandType.Text, sql);
                        for (int m = 0; m < ZuHe.Rows.Count; m++)
                        {
                            tgRow = TagDT.NewRow();
                            tgRow["MenuID"] = ZuHe.Rows[m]["SubMenuID"].ToString();
                            tgRow["MenuName"] = ZuHe.Rows[m]["MenuName"].ToString();
                            tgRow["PlaceID"] = ZuHe.Rows[m]["PlaceID"].ToString();
                            tgRow["BuyFlag"] = dr[i]["BuyFlag"].ToString();
                            tgRow["Memos"] = dr[i]["Memos"].ToString();
                            tgRow["UnitName"] = ZuHe.Rows[m]["UnitName"].ToString();
                            // The component quantity is scaled by the ordered count: 3 per set × 2
                            // sets gives 6.
                            tgRow["Counts"] = Convert.ToDecimal(ZuHe.Rows[m]["Nums"].ToString()) * Convert.ToDecimal(dr[i]["Counts"].ToString());
                            TagDT.Rows.Add(tgRow);
                        }
                        // The dr array is a snapshot taken before rows were added, so removing the
                        // parent here does not disturb the loop, and the new component rows are
                        // never expanded again.
                        TagDT.Rows.Remove(dr[i]);
                    }
                }
                // Every place marked IsConsume=1 gets its own pass, and a slip is printed only
                // when the bill has items for that place.
                sql = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable TagPrint = SqlHelper.ExecuteTables(CommandType.Text, sql);
                for (int m = 0; m < TagPrint.Rows.Count; m++)
                {
                    TagTable = new DsReport.AddConsumDataTable();
                    // A fresh table is built per place; NUM shows the count as a whole number
                    // followed by the unit.
                    CuRow = TagDT.Select("PlaceID='" + TagPrint.Rows[m]["PlaceID"].ToString() + "'");
                    for (int i = 0; i < CuRow.Length; i++)
                    {
                        tgRow = TagTable.NewRow();
                        // Any BuyFlag other than "1" is printed with the "<赠送>" suffix.
                        if (CuRow[i]["BuyFlag"].ToString().Trim() == "1")
                        {
                            tgRow["NM"] = CuRow[i]["MenuName"].ToString();
                        }
                        else
                        {
                            tgRow["NM"] = CuRow[i]["MenuName"].ToString() + "<赠送>";
                        }
                        tgRow["NUM"] = Convert.ToDecimal(CuRow[i]["Counts"].ToString()).ToString("0") + "/" + CuRow[i]["UnitName"].ToString();
                        tgRow["MSG"] = CuRow[i]["Memos"].ToString();
                        TagTable.Rows.Add(tgRow);
                    }
                    if (CuRow.Length > 0)
                    {
                        // Selects the printer id: a PlaceID containing a comma and a Print0 of
                        // "本地打印" both give an empty id, while an empty Print0 or "不打印" suppresses
                        // the slip. Any other Print0 is used as the printer id.
                        if (TagPrint.Rows[m]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            PrintID = "";
                        }
                        else
                        {
                            if (TagPrint.Rows[m]["Print0"].ToString().Trim() == "")
                            {
                                PrintID = "不打印";
                            }
                            else if (TagPrint.Rows[m]["Print0"].ToString().Trim() == "不打印")
                            {
                                PrintID = "不打印";
                            }
                            else if (TagPrint.Rows[m]["Print0"].ToString().Trim() == "本地打印")
                            {
                                PrintID = "";
                            }
                            else
                            {
                                PrintID = TagPrint.Rows[m]["Print0"].ToString().Trim();
                            }
                        }
                        if (PrintID != "不打印")
                        {
                            // PRINTTYPE1 "0" prints the whole place table PRINTPAGE1 times; any
                            // other value prints one slip per item.
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE1); i++)
                                {
                                    if (ParamInfo.PRINTNUMTYPE == "0")
                                    {
                                        PrintAddConsmumTag("点菜单 (" + this.txtTable.Text.Trim() + ")", "即起", "", PrintID, TagTable);
                                    }
                                    else
                                    {
                                        PrintAddConsmumTag("点菜单 (" + this.txtInputID.Text.Substring(8) + ")", "即起", "", PrintID, TagTable);
                                    }
                                }
                            }
                            else
                            {
                                // Each row is copied column by column into a new single-row table.
                                // For example, 3 items with PRINTPAGE1 at 2 give 6 slips.
                                for (int h = 0; h < TagTable.Rows.Count; h++)
                                {
                                    TagTable2 = new DsReport.AddConsumDataTable();
                                    tgRow = TagTable2.NewRow();
                                    for (int g = 0; g < TagTable.Columns.Count; g++)
                                    {
                                        tgRow[g] = TagTable.Rows[h][g];
                                    }
                                    TagTable2.Rows.Add(tgRow);
                                    for (int i = 0; i < Convert.ToInt32(ParamInfo.PRINTPAGE1); i++)
                                    {
                                        if (ParamInfo.PRINTNUMTYPE == "0")
                                        {
                                            PrintAddConsmumTag("点菜单 (" + this.txtTable.Text.Trim() + ")", "即起", "", PrintID, TagTable2);
                                        }
                                        else
                                        {
                                            PrintAddConsmumTag("点菜单 (" + this.txtInputID.Text.Substring(8) + ")", "即起", "", PrintID, TagTable2);
                                        }
                                    }
                                }


                            }
                        }
                    }
                }
                sql = "";
                // Sorting by the delivery printer puts places that share a printer next to each
                // other, which the grouping loop below depends on.
                sql = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                TagPrint = SqlHelper.ExecuteTables(CommandType.Text, sql);
                PrintID = "";
                TagTable = new DsReport.AddConsumDataTable();
                for (int m = 0; m < TagPrint.Rows.Count; m++)
                {
                    // While the printer matches the current group, or no group has started yet,
                    // the place's items are appended to the same table, so one slip covers several
                    // places.
                    if (PrintID == TagPrint.Rows[m]["Print0"].ToString().Trim() || PrintID == "")
                    {
                        PrintID = TagPrint.Rows[m]["Print0"].ToString().Trim();
                        CuRow = TagDT.Select("PlaceID='" + TagPrint.Rows[m]["PlaceID"].ToString() + "'");
                        for (int i = 0; i < CuRow.Length; i++)
                        {
                            tgRow = TagTable.NewRow();
                            if (CuRow[i]["BuyFlag"].ToString().Trim() == "1")
                            {
                                tgRow["NM"] = CuRow[i]["MenuName"].ToString();
                            }
                            else
                            {
                                tgRow["NM"] = CuRow[i]["MenuName"].ToString() + "<赠送>";
                            }
                            tgRow["NUM"] = Convert.ToDecimal(CuRow[i]["Counts"].ToString()).ToString("0") + "/" + CuRow[i]["UnitName"].ToString();
                            tgRow["MSG"] = CuRow[i]["Memos"].ToString();
                            TagTable.Rows.Add(tgRow);

                        }
                    }
                    else
                    {
                        // On a printer change the collected group is printed first (only if it has
                        // rows), then a new table is started for the new printer.
                        if (TagTable.Rows.Count > 0)
                        {
                            if (ParamInfo.PRINTNUMTYPE == "0")
                            {
                                PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", "即起", "", PrintID, TagTable);
                            }
                            else
                            {
                                PrintAddConsmumTag("传菜单 (" + this.txtInputID.Text.Substring(8) + ")", "即起", "", PrintID, TagTable);
                            }

                        }
                        TagTable = new DsReport.AddConsumDataTable();
                        PrintID = TagPrint.Rows[m]["Print0"].ToString().Trim();
                        CuRow = TagDT.Select("PlaceID='" + TagPrint.Rows[m]["PlaceID"].ToString() + "'");
                        for (int i = 0; i < CuRow.Length; i++)
                        {
                            tgRow = TagTable.NewRow();
                            if (CuRow[i]["BuyFlag"].ToString().Trim() == "1")
                            {
                                tgRow["NM"] = CuRow[i]["MenuName"].ToString();
                            }
                            else
                            {
                                tgRow["NM"] = CuRow[i]["MenuName"].ToString() + "<赠送>";
                            }
                            tgRow["NUM"] = Convert.ToDecimal(CuRow[i]["Counts"].ToString()).ToString("0") + "/" + CuRow[i]["UnitName"].ToString();
                            tgRow["MSG"] = CuRow[i]["Memos"].ToString();
                            TagTable.Rows.Add(tgRow);
                        }
                    }
                }
                // The last group is never flushed inside the loop, so it is printed here.
                if (TagTable.Rows.Count > 0)
                {
                    if (ParamInfo.PRINTNUMTYPE == "0")
                    {
                        PrintAddConsmumTag("传菜单 (" + this.txtTable.Text.Trim() + ")", "即起", "", PrintID, TagTable);
                    }
                    else
                    {
                        PrintAddConsmumTag("传菜单 (" + this.txtInputID.Text.Substring(8) + ")", "即起", "", PrintID, TagTable);
                    }

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Registered as a mouse-down handler for text boxes: it makes the pressed box the keypad
        /// target. It resets the previous target's colour, so txt must already refer to a box.
        /// </summary>
        private void textBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.txt.BackColor = Color.White;
            this.txt = (TextBox)sender;
            this.txt.BackColor = Color.LightYellow;
            // Selecting all the text makes the next keypad press replace the content rather than
            // append to it.
            this.txt.Select(0, txt.Text.Length);
        }

        /// <summary>
        /// Appends the pressed button's caption to the target box. With "12" fully selected,
        /// pressing "5" clears the selection and leaves "5".
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            if (this.txt == null)
            {
                MessageBox.Show("请选择要输入信息的文本框！");
            }
            else
            {
                // Only a non-empty selection is cleared; with nothing selected, the caption is
                // added to the end.
                if (this.txt.SelectedText != "")
                {
                    this.txt.SelectedText = "";
                }
                this.txt.Text = this.txt.Text + ((Button)sender).Text;
            }
        }

        /// <summary>
        /// Deletes the last character; an empty or whitespace-only box is left as it is.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            if (this.txt.Text.Trim() == "")
            { }
            else
                this.txt.Text = this.txt.Text.Substring(0, this.txt.Text.Length - 1);
        }

        /// <summary>
        /// Clears the target box completely.
        /// </summary>
        private void button25_Click(object sender, EventArgs e)
        {
            this.txt.Text = "";
        }



        /// <summary>
        /// Opens the cmbFangan picker beside the form and, on OK, stores the chosen text and value
        /// in lbUser. PrintTag later reads that value to pick the discount label.
        /// </summary>
        private void lbUser_Click(object sender, EventArgs e)
        {
            if (this.cmbFangan != null)
            {
                // The X position comes from the offsets of groupBox4 and panel2; the Y position is
                // 30 below the form's top.
                this.cmbFangan.Location = new Point(this.groupBox4.Location.X + this.panel2.Location.X + 3, this.Location.Y + 30);
                if (this.cmbFangan.ShowDialog() == DialogResult.OK)
                {
                    this.lbUser.Text = this.cmbFangan.SelectText;
                    this.lbUser.Tag = this.cmbFangan.SelectValue;

                    try
                    {
                        // With ISPOINT "0", choosing a non-zero scheme clears the member discount,
                        // points and name and disables btnFind. Choosing "0", or any ISPOINT other
                        // than "0", leaves btnFind enabled.
                        if (ParamInfo.ISPOINT == "0")
                        {
                            if (this.lbUser.Tag.ToString() != "0")
                            {
                                this.txtDisCount.Text = "";
                                this.txtDisCount.Tag = "";
                                this.txtPoint.Text = "0.0";
                                this.txtName.Text = "";
                                this.btnFind.Enabled = false;
                            }
                            else
                            {
                                this.btnFind.Enabled = true;
                            }
                        }
                        else
                        {
                            this.btnFind.Enabled = true;
                        }
                        // CheckDosCoutInfo runs only after lbUser and the member fields hold their
                        // new state.
                        this.CheckDosCoutInfo();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// When KEXIAN is not "0", sends txtPriceL to disliay in Change mode once the form has
        /// closed.
        /// </summary>
        private void CheckOutBT_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ParamInfo.KEXIAN != "0")
            {
                this.disliay.DispiayType = CustomerDispiayType.Change;
                this.disliay.DisplayData(this.txtPriceL.Text);
            }
        }

        /// <summary> 
        /// 释放资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Frees the designer components only on an explicit dispose, then always lets the base
            // form release its own resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
