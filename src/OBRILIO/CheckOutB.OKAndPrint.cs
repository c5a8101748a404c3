/*
 * Handles the checkout form's confirm, close and print actions. The per-line discount button
 * rewrites the selected grid row's unit price and line total, and adds the amount saved to txtSy,
 * which PrintTag later subtracts from the amount due. PrintTag turns the form's totals and the
 * grid rows into report parameters and a CheckOut table for the bill. PrintCookTag reads the
 * bill's lines from SQLite and expands set dishes into their parts; it then sends kitchen slips
 * for each consuming place and serving slips grouped by dispatch printer. Both print methods
 * rethrow errors to their caller, while the click handlers show errors in a message box.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 结账、打印
    /// </summary>
    public partial class CheckOutB : BaseForm
    {
        /// <summary>
        /// Applies the price typed in the per-line discount panel to the selected grid row. An
        /// empty box is refused with a message. Non-numeric text or a grid with no selected row
        /// throws, and the catch shows the error.
        /// </summary>
        private void btnOKSY_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtPriceSY.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入折后单价！");
                    return;
                }

                // The rows of this form carry no CountFlag (they come from the order, not from
                // TBConsumList), so the line total is the new unit price times Counts.
                gvConsum.SelectedRows[0].Cells["ZPrice"].Value = txtPriceSY.Text;
                // Example: with Counts 2 and a new unit price of 15, Price becomes 30; if the Tag
                // held 20, txtSy below grows by (20 − 15) × 2 = 10.
                gvConsum.SelectedRows[0].Cells["Price"].Value = Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["ZPrice"].Value) * Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value);
                // txtPriceSY.Tag holds the unit price from when the panel opened.
                txtSy.Text = Convert.ToDecimal(Convert.ToDecimal(txtSy.Text) + (Convert.ToDecimal(txtPriceSY.Tag) - Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["ZPrice"].Value)) * Convert.ToDecimal(gvConsum.SelectedRows[0].Cells["Counts"].Value)).ToString();
                // ZhaoLing is called only after txtSy already holds the new discount total.
                ZhaoLing();
                // The memo is overwritten with a fixed note, replacing any text the user had
                // typed.
                txtMemo.Text = "因客人要求，进行任意打折";
                pnlSY.Visible = false;
                // After the panel closes, focus returns to txtPriceF with its text selected, so
                // the next entry replaces it.
                txtPriceF.Focus();
                txtPriceF.Select(0, txtPriceF.Text.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The whole checkout runs inside GetCheckOut with these fixed arguments; any exception
        /// from it is shown in a message box instead of propagating.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                GetCheckOut("0", 0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closing the form also raises the FormClosed handler below.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// When KEXIAN is not "0", the value left in txtPriceL is sent to disliay in Change mode as
        /// the form closes; when it is "0", nothing is sent.
        /// </summary>
        private void CheckOutB_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (ParamInfo.KEXIAN != "0")
            {
                disliay.DispiayType = CustomerDispiayType.Change;
                disliay.DisplayData(this.txtPriceL.Text);
            }
        }

        /// <summary>
        /// 账单打印
        /// </summary>
        private void PrintTag()
        {
            try
            {
                // The array size and the seven parameter names go together: every slot is filled
                // before the array is passed on, and adding a parameter means growing the array.
                ReportParameter[] param = new ReportParameter[7];
                param[0] = new ReportParameter("InputID", "账单号：" + txtInputID.Text.Trim());
                if (ParamInfo.PRINTNUMTYPE == "0")
                {
                    param[1] = new ReportParameter("TableID", "餐台号：" + txtTable.Text + "   [" + txtGuestCount.Text + "位]");
                }
                else
                {
                    // Substring(8, 4) needs an InputID of at least 12 characters; a shorter one
                    // throws, and the catch rethrows the error.
                    param[1] = new ReportParameter("TableID", "顺序号：" + txtInputID.Text.Trim().Substring(8, 4) + "   [" + txtGuestCount.Text + "位]");
                }
                // PriceA is always sent empty; all the totals go into the multi-line InType text
                // instead.
                param[2] = new ReportParameter("PriceA", "");
                string InType = "";
                // PriceD starts from txtPriceY, and each payment or discount above zero is
                // subtracted from it; a zero or negative amount leaves it unchanged and adds no
                // line.
                decimal PriceD = Convert.ToDecimal(txtPriceY.Text);
                InType += "消费 总 额：" + txtPrice.Text + "\r\n";
                // The minimum-charge line is printed only when the consumption total is below
                // txtMin.
                if (Convert.ToDecimal(txtPrice.Text) < Convert.ToDecimal(txtMin.Text))
                {
                    InType += "最低 消 费：" + txtMin.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtDeposit.Text) > 0)
                {
                    InType += "押金 金 额：" + txtDeposit.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtService.Text) > 0)
                {
                    InType += "服  务  费：" + txtService.Text + "\r\n";
                }
                if (Convert.ToDecimal(txtSale.Text) > 0)
                {
                    // The label depends on where the discount came from. A SelectedValue of "0"
                    // gives the member-card wording; otherwise an empty txtName.Tag gives the plan
                    // wording and a filled one the combined wording. Both SelectedValue and Tag
                    // must be non-null here.
                    if (cmbDisCount.SelectedValue.ToString() == "0")
                    {
                        InType += "会员卡打折：" + txtSale.Text + "\r\n";
                    }
                    else
                    {
                        if (txtName.Tag.ToString().Trim() == "")
                        {
                            InType += "方案 打 折：" + txtSale.Text + "\r\n";
                        }
                        else
                        {
                            InType += "打折方案/会员卡打折：" + txtSale.Text + "\r\n";
                        }
                    }
                }
                if (Convert.ToDecimal(txtCard.Text) > 0)
                {
                    InType += "存储卡支付：" + txtCard.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtCard.Text);
                }
                if (Convert.ToDecimal(txtCoupon.Text) > 0)
                {
                    InType += "代金卷卡支付：" + txtCoupon.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtCoupon.Text);
                }
                if (Convert.ToDecimal(txtBank.Text) > 0)
                {
                    InType += "银行卡支付：" + txtBank.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtBank.Text);
                }
                if (Convert.ToDecimal(txtGua.Text) > 0)
                {
                    InType += "单位 挂 账：" + txtGua.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtGua.Text);
                }
                // txtSy holds the per-line discounts accumulated by btnOKSY_Click.
                if (Convert.ToDecimal(txtSy.Text) > 0)
                {
                    InType += "任意 打 折：" + txtSy.Text + "\r\n";
                    PriceD = PriceD - Convert.ToDecimal(txtSy.Text);
                }
                // Example: txtPriceY 100, a card payment of 30 and txtSy 10 leave 60, printed as
                // "60.0".
                InType += "应付 金 额：" + PriceD.ToString("0.0") + "\r\n";
                param[3] = new ReportParameter("InType", InType);
                param[4] = new ReportParameter("InUser", "操作员：" + ParamInfo.USER_NAME);
                param[5] = new ReportParameter("InTime", "打印时间：" + System.DateTime.Now.ToString());
                param[6] = new ReportParameter("Msg", ParamInfo.SHOP_NM + "(Tel:" + ParamInfo.PHONE + ")");
                DsReport.CheckOutDataTable dtPrint = new DsReport.CheckOutDataTable();
                // Every grid row needs a non-null BuyFlag cell, or ToString throws and the whole
                // bill print fails.
                for (int i = 0; i < gvConsum.Rows.Count; i++)
                {
                    // Rows flagged 1 or 5 print with their amount, SPrice × Counts to one decimal
                    // (12.5 × 2 gives "25.0"). SPrice is used, not ZPrice or Price, so a price
                    // changed in btnOKSY_Click does not alter these lines; the difference appears
                    // in the 任意打折 line instead.
                    if ((gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "1") || (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "5"))
                    {
                        DataRow r = dtPrint.NewRow();
                        r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString();
                        r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        r["PC"] = Convert.ToDecimal(Convert.ToDecimal(gvConsum.Rows[i].Cells["SPrice"].Value) * Convert.ToDecimal(gvConsum.Rows[i].Cells["Counts"].Value)).ToString("0.0");
                        dtPrint.Rows.Add(r);
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "2")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow r = dtPrint.NewRow();
                            r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(退)";
                            r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            r["PC"] = "0.0";
                            dtPrint.Rows.Add(r);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "4")
                    {
                        if (ParamInfo.PRINTBACK == "0")
                        {
                            DataRow r = dtPrint.NewRow();
                            r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(转)";
                            r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                            r["PC"] = "0.0";
                            dtPrint.Rows.Add(r);
                        }
                    }
                    else if (gvConsum.Rows[i].Cells["BuyFlag"].Value.ToString() == "3")
                    {
                        DataRow r = dtPrint.NewRow();
                        r["NM"] = gvConsum.Rows[i].Cells["MenuName"].Value.ToString() + "(增)";
                        r["NUM"] = gvConsum.Rows[i].Cells["SPrice"].Value.ToString() + "×" + gvConsum.Rows[i].Cells["Counts"].Value.ToString();
                        r["PC"] = "0.0";
                        dtPrint.Rows.Add(r);
                    }
                }
                PrintConsumListTag(dtPrint, param);
            }
            catch (Exception ex)
            {
                // Rethrowing hands the error to the caller of PrintTag.
                throw ex;
            }
        }

        /// <summary>
        /// 打印厨打
        /// </summary>
        private void PrintCookTag()
        {
            // dtTemp collects the rows of one slip and is rebuilt for each place; dtTemp1 holds a
            // single row when slips are printed per dish.
            DsReport.AddConsumDataTable dtTemp = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable dtTemp1 = new DsReport.AddConsumDataTable();
            DataRow[] drPrint;
            DataRow drInsert;
            string PrintName = "";
            try
            {
                //查询菜单信息
                sql = "SELECT A.MenuID MenuID,B.MenuName0 MenuName, B.PlaceID PlaceID,A.BuyFlag BuyFlag,A.Memos Memos,C.UnitName0 UnitName,A.Counts Counts,A.ClassID ClassID FROM TBConsumList A INNER JOIN TBMenuList AS B ON A.MenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.InputID=@InputID";
                // dtMenu holds every line of the current bill, whatever its BuyFlag; it is changed
                // in memory only and never written back.
                DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@InputID", txtInputID.Text));
                //查询套菜信息: a set is printed as its dishes
                DataRow[] dr = dtMenu.Select("ClassID=2");
                DataTable dtSub = new DataTable();
                // dr is a snapshot taken by Select, so removing rows from dtMenu inside this loop
                // does not disturb the iteration.
                for (int i = 0; i < dr.Length; i++)
                {
                    sql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID=@MenuID";
                    dtSub = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@MenuID", dr[i]["MenuID"].ToString()));
                    for (int j = 0; j < dtSub.Rows.Count; j++)
                    {
                        drInsert = dtMenu.NewRow();
                        drInsert["MenuID"] = dtSub.Rows[j]["SubMenuID"].ToString();
                        drInsert["MenuName"] = dtSub.Rows[j]["MenuName"].ToString();
                        drInsert["PlaceID"] = dtSub.Rows[j]["PlaceID"].ToString();
                        drInsert["BuyFlag"] = dr[i]["BuyFlag"].ToString();
                        drInsert["Memos"] = dr[i]["Memos"].ToString();
                        drInsert["UnitName"] = dtSub.Rows[j]["UnitName"].ToString();
                        // Each part takes the set's BuyFlag and memo, and its count is the part's
                        // Nums times the set's count; for example, 3 of a part per set and 2 sets
                        // give 6.
                        drInsert["Counts"] = Convert.ToDecimal(dtSub.Rows[j]["Nums"].ToString()) * Convert.ToDecimal(dr[i]["Counts"].ToString());
                        dtMenu.Rows.Add(drInsert);
                    }
                    // The set row itself is removed so that only its parts reach the slips; a set
                    // with no rows in TBMenuCompose disappears from the slips entirely.
                    dtMenu.Rows.Remove(dr[i]);
                }

                //先发就餐区 以此类推
                sql = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sql);
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    dtTemp = new DsReport.AddConsumDataTable();
                    // Rows are matched on the PlaceID text; a place with no matching rows builds
                    // an empty dtTemp and prints nothing.
                    drPrint = dtMenu.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");
                    for (int j = 0; j < drPrint.Length; j++)
                    {
                        drInsert = dtTemp.NewRow();
                        // Any BuyFlag other than "1" gets the <赠送> suffix.
                        if (drPrint[j]["BuyFlag"].ToString().Trim() == "1")
                        {
                            drInsert["NM"] = drPrint[j]["MenuName"].ToString();
                        }
                        else
                        {
                            drInsert["NM"] = drPrint[j]["MenuName"].ToString() + "<赠送>";
                        }
                        // Counts is formatted as a whole number, so 1.5 prints as "2".
                        drInsert["NUM"] = Convert.ToDecimal(drPrint[j]["Counts"].ToString()).ToString("0") + "/" + drPrint[j]["UnitName"].ToString();
                        drInsert["MSG"] = drPrint[j]["Memos"].ToString();
                        dtTemp.Rows.Add(drInsert);
                    }
                    if (drPrint.Length > 0)
                    {
                        // Printer choice for the place: a PlaceID containing a comma, or a Print0
                        // of "本地打印", gives an empty printer name. An empty Print0 or "不打印" skips
                        // printing. Any other Print0 text is used as the printer name.
                        if (dtPlace.Rows[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            PrintName = "";
                        }
                        else
                        {
                            if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "")
                            {
                                PrintName = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "不打印")
                            {
                                PrintName = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "本地打印")
                            {
                                PrintName = "";
                            }
                            else
                            {
                                PrintName = dtPlace.Rows[i]["Print0"].ToString().Trim();
                            }
                        }

                        if (PrintName != "不打印")
                        {
                            // PRINTTYPE1 "0": one slip per place; otherwise one slip per dish.
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                // PRINTPAGE1 is parsed on every pass and sets the number of
                                // copies; a value that is not an integer throws.
                                for (int j = 0; j < Convert.ToInt32(ParamInfo.PRINTPAGE1); j++)
                                {
                                    if (ParamInfo.PRINTNUMTYPE == "0")
                                    {
                                        PrintAddConsmumTag("点菜单 (" + txtTable.Text.Trim() + ")", "即起", "", PrintName, dtTemp);
                                    }
                                    else
                                    {
                                        // Substring(8) needs an InputID of at least 8 characters;
                                        // the heading then shows everything after the eighth
                                        // character.
                                        PrintAddConsmumTag("点菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", PrintName, dtTemp);
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < dtTemp.Rows.Count; j++)
                                {
                                    // Each dish is copied column by column into a fresh one-row
                                    // table, and that table is printed PRINTPAGE1 times.
                                    dtTemp1 = new DsReport.AddConsumDataTable();
                                    DataRow drTemp = dtTemp1.NewRow();
                                    for (int m = 0; m < dtTemp.Columns.Count; m++)
                                    {
                                        drTemp[m] = dtTemp.Rows[j][m];
                                    }
                                    dtTemp1.Rows.Add(drTemp);
                                    for (int k = 0; k < Convert.ToInt32(ParamInfo.PRINTPAGE1); k++)
                                    {
                                        if (ParamInfo.PRINTNUMTYPE == "0")
                                        {
                                            PrintAddConsmumTag("点菜单 (" + txtTable.Text.Trim() + ")", "即起", "", PrintName, dtTemp1);
                                        }
                                        else
                                        {
                                            PrintAddConsmumTag("点菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", PrintName, dtTemp1);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //发送渠道: places sharing a dispatch printer get one serving slip
                sql = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                // Ordering by Prints keeps places that share a dispatch printer next to each
                // other, and the loop relies on this to merge them into one slip.
                dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sql);
                PrintName = "";
                dtTemp = new DsReport.AddConsumDataTable();
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    // When the printer changes, the rows gathered for the previous printer are
                    // printed once and a new table is started. The empty-name check skips this
                    // step on the first row, and serving slips have no copy count.
                    if (PrintName != dtPlace.Rows[i]["Print0"].ToString().Trim() && PrintName != "")
                    {
                        if (dtTemp.Rows.Count > 0)
                        {
                            if (ParamInfo.PRINTNUMTYPE == "0")
                            {
                                PrintAddConsmumTag("传菜单 (" + txtTable.Text.Trim() + ")", "即起", "", PrintName, dtTemp);
                            }
                            else
                            {
                                PrintAddConsmumTag("传菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", PrintName, dtTemp);
                            }
                        }
                        dtTemp = new DsReport.AddConsumDataTable();
                    }
                    PrintName = dtPlace.Rows[i]["Print0"].ToString().Trim();
                    drPrint = dtMenu.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");
                    for (int j = 0; j < drPrint.Length; j++)
                    {
                        drInsert = dtTemp.NewRow();
                        if (drPrint[j]["BuyFlag"].ToString().Trim() == "1")
                        {
                            drInsert["NM"] = drPrint[j]["MenuName"].ToString();
                        }
                        else
                        {
                            drInsert["NM"] = drPrint[j]["MenuName"].ToString() + "<赠送>";
                        }
                        drInsert["NUM"] = Convert.ToDecimal(drPrint[j]["Counts"].ToString()).ToString("0") + "/" + drPrint[j]["UnitName"].ToString();
                        drInsert["MSG"] = drPrint[j]["Memos"].ToString();
                        dtTemp.Rows.Add(drInsert);
                    }
                }
                // The loop never prints the last printer's rows, so they are printed here.
                if (dtTemp.Rows.Count > 0)
                {
                    if (ParamInfo.PRINTNUMTYPE == "0")
                    {
                        PrintAddConsmumTag("传菜单 (" + txtTable.Text.Trim() + ")", "即起", "", PrintName, dtTemp);
                    }
                    else
                    {
                        PrintAddConsmumTag("传菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", PrintName, dtTemp);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing passes the error on to the caller of PrintCookTag.
                throw ex;
            }
        }
    }
}
