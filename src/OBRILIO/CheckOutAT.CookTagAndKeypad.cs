/*
 * Prints kitchen and delivery tickets for the consumption rows of the current input ID, and
 * handles the form's on-screen keypad, the selection behind lbUser, and closing. PrintCookTag
 * reads the ordered rows once and expands combo items into their component dishes. It then prints
 * one ticket set per consumption place, and afterwards merges places that share a delivery printer
 * into one ticket per printer. The keypad handlers share the txt field: textBox_MouseDown sets it,
 * and the character, backspace and clear buttons edit whichever text box it points to. If no box
 * has been chosen yet, they show a prompt instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutAT : BaseForm
    {
        /// <summary>
        /// 打印厨房标签
        /// </summary>
        private void PrintCookTag()
        {
            DateTime ct = d.GetServerTime();

            DsReport.AddConsumDataTable dtMenuList = new DsReport.AddConsumDataTable();

            DsReport.AddConsumDataTable PrintMenuList = new DsReport.AddConsumDataTable();

            DataRow[] dr;

            DataRow drNew;

            string Prints="";


            try
            {
                // Loads every consumption row of this input ID with its menu name, place, unit and
                // class. Single quotes in the ID are doubled so the value stays inside the SQL
                // string literal.
                suf = "SELECT A.MenuID MenuID,B.MenuName0 MenuName, B.PlaceID PlaceID,A.BuyFlag BuyFlag,A.Memos Memos," +
                    "C.UnitName0 UnitName,A.Counts Counts,A.ClassID ClassID FROM TBConsumList A " +
                    "INNER JOIN TBMenuList AS B ON A.MenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID " +
                    " WHERE A.InputID='" + txtInputID.Text.Replace("'", "''") + "'";
                DataTable dtTemp = SqlHelper.ExecuteTables(System.Data.CommandType.Text, suf);

                // Rows with ClassID 2 are combo items. Each is replaced by its component dishes
                // from TBMenuCompose, so the kitchen sees the actual dishes at their own places.
                DataRow[] DR = dtTemp.Select("ClassID=2");
                DataTable dtSubTemp = new DataTable();

                if (DR.Length > 0)
                {
                    for (int i = 0; i < DR.Length; i++)
                    {
                        suf = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,C.UnitName0 UnitName FROM TBMenuCompose A " +
                        "INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID " +
                        " WHERE A.MenuID='" + DR[i]["MenuID"].ToString().Replace("'", "''") + "'";
                        dtSubTemp = SqlHelper.ExecuteTables(System.Data.CommandType.Text, suf);

                        for (int j = 0; j < dtSubTemp.Rows.Count; j++)
                        {
                            // Component rows take the parent's BuyFlag and Memos, and their count
                            // is multiplied by the parent's count. For example, 3 of a component
                            // in a combo ordered twice gives Counts 6.
                            drNew = dtTemp.NewRow();
                            drNew["MenuID"] = dtSubTemp.Rows[j]["SubMenuID"].ToString();
                            drNew["MenuName"] = dtSubTemp.Rows[j]["MenuName"].ToString();
                            drNew["PlaceID"] = dtSubTemp.Rows[j]["PlaceID"].ToString();
                            drNew["BuyFlag"] = DR[i]["BuyFlag"].ToString();
                            drNew["Memos"] = DR[i]["Memos"].ToString();
                            drNew["UnitName"] = dtSubTemp.Rows[j]["UnitName"].ToString();
                            drNew["Counts"] = Convert.ToDecimal(dtSubTemp.Rows[j]["Nums"].ToString()) *
                                Convert.ToDecimal(DR[i]["Counts"].ToString());

                            // These new rows leave ClassID unset. They are also not in DR, which
                            // was selected before they were added, so the loop never expands them
                            // again.
                            dtTemp.Rows.Add(drNew);
                        }
                        // The combo row itself is removed so only its components are printed.
                        dtTemp.Rows.Remove(DR[i]);
                    }
                }

                suf = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable dtPlace = SqlHelper.ExecuteTables(System.Data.CommandType.Text, suf);
                // One ticket set is built per consumption place. Rows are matched to a place by
                // PlaceID.
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    // A new table for each place keeps the previous place's items off this ticket.
                    dtMenuList = new DsReport.AddConsumDataTable();

                    dr = dtTemp.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");

                    for (int j = 0; j < dr.Length; j++)
                    {
                        drNew = dtMenuList.NewRow();

                        // Any BuyFlag other than "1" marks the item as a gift by appending "<赠送>"
                        // to its name.
                        if (dr[j]["BuyFlag"].ToString().Trim() == "1")
                        {
                            drNew["NM"] = dr[j]["MenuName"].ToString();
                        }
                        else
                        {
                            drNew["NM"] = dr[j]["MenuName"].ToString() + "<赠送>";
                        }
                        // NUM is the count with no decimals, then a slash and the unit name. For
                        // example, Counts 2.00 with unit name X becomes "2/X".
                        drNew["NUM"] = Convert.ToDecimal(dr[j]["Counts"].ToString()).ToString("0") + "/" + dr[j]["UnitName"].ToString(); ;
                        drNew["MSG"] = dr[j]["Memos"].ToString();

                        dtMenuList.Rows.Add(drNew);
                    }

                    // Places with no matching rows print nothing.
                    if (dr.Length > 0)
                    {
                        // A PlaceID containing a comma gets an empty printer value, the same value
                        // that "本地打印" produces below.
                        if (dtPlace.Rows[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            Prints = "";
                        }
                        else
                        {
                            // An empty Print0 or "不打印" skips this place. "本地打印" maps to an empty
                            // printer value, and any other text is passed on as the printer name.
                            if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "")
                            {
                                Prints = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "不打印")
                            {
                                Prints = "不打印";
                            }
                            else if (dtPlace.Rows[i]["Print0"].ToString().Trim() == "本地打印")
                            {
                                Prints = "";
                            }
                            else
                            {
                                Prints = dtPlace.Rows[i]["Print0"].ToString().Trim();
                            }
                        }

                        if (Prints != "不打印")
                        {
                            // With PRINTTYPE1 "0" the whole place list goes out as one ticket.
                            // With any other value, each item is printed on its own ticket.
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                // PRINTPAGE1 sets how many copies of each ticket are printed.
                                for (int k = 0; k < Convert.ToInt32(ParamInfo.PRINTPAGE1); k++)
                                {
                                    // PRINTNUMTYPE "0" titles the ticket with the table text.
                                    // Otherwise the title uses the input ID from character index 8
                                    // onward.
                                    if (ParamInfo.PRINTNUMTYPE == "0")
                                    {
                                        PrintAddConsmumTag("点菜单 (" + txtTable.Text.Trim() + ")", "即起", "", Prints, dtMenuList);
                                    }
                                    else
                                    {
                                        PrintAddConsmumTag("点菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", Prints, dtMenuList);
                                    }
                                }
                            }
                            else
                            {
                                for (int i1 = 0; i1 < dtMenuList.Rows.Count; i1++)
                                {
                                    // Each item is copied column by column into a new one-row
                                    // table, so every ticket carries exactly one dish.
                                    PrintMenuList = new DsReport.AddConsumDataTable();
                                    DataRow drmenu2 = PrintMenuList.NewRow();
                                    for (int j1 = 0; j1 < dtMenuList.Columns.Count; j1++)
                                    {
                                        drmenu2[j1] = dtMenuList.Rows[i1][j1];
                                    }
                                    PrintMenuList.Rows.Add(drmenu2);

                                    for (int k = 0; k < Convert.ToInt32(ParamInfo.PRINTPAGE1); k++)
                                    {
                                        if (ParamInfo.PRINTNUMTYPE == "0")
                                        {
                                            PrintAddConsmumTag("点菜单 (" + txtTable.Text.Trim() + ")", "即起", "", Prints, PrintMenuList);
                                        }
                                        else
                                        {
                                            PrintAddConsmumTag("点菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", Prints, PrintMenuList);
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

                suf = "";
                // Delivery tickets cover consumption places that have a delivery ID. Sorting by
                // the delivery printer puts places sharing a printer next to each other, so the
                // loop below can merge them into one ticket.
                suf = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID " +
                    " WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                dtPlace = SqlHelper.ExecuteTables(System.Data.CommandType.Text, suf);
                // Starting with an empty printer value lets the first row open a group without
                // printing anything.
                Prints = "";
                dtMenuList = new DsReport.AddConsumDataTable();

                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    // While the printer stays the same, items from consecutive places are appended
                    // to the same list. For example, places on printers A, A, B give one A ticket
                    // and one B ticket.
                    if (Prints == dtPlace.Rows[i]["Print0"].ToString().Trim() || Prints == "")
                    {
                        Prints = dtPlace.Rows[i]["Print0"].ToString().Trim();
                        dr = dtTemp.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");

                        for (int j = 0; j < dr.Length; j++)
                        {
                            drNew = dtMenuList.NewRow();

                            if (dr[j]["BuyFlag"].ToString().Trim() == "1")
                            {
                                drNew["NM"] = dr[j]["MenuName"].ToString();
                            }
                            else
                            {
                                drNew["NM"] = dr[j]["MenuName"].ToString() + "<赠送>";
                            }
                            drNew["NUM"] = Convert.ToDecimal(dr[j]["Counts"].ToString()).ToString("0") + "/" + dr[j]["UnitName"].ToString(); ;
                            drNew["MSG"] = dr[j]["Memos"].ToString();

                            dtMenuList.Rows.Add(drNew);
                        }
                    }
                    else
                    {
                        // When the printer changes, the list gathered so far is printed to the
                        // previous printer, then a new list is started for the new one.
                        if (dtMenuList.Rows.Count > 0)
                        {
                            if (ParamInfo.PRINTNUMTYPE == "0")
                            {
                                PrintAddConsmumTag("传菜单 (" + txtTable.Text.Trim() + ")", "即起", "", Prints, dtMenuList);
                            }
                            else
                            {
                                PrintAddConsmumTag("传菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", Prints, dtMenuList);
                            }
                        }

                        dtMenuList = new DsReport.AddConsumDataTable();

                        Prints = dtPlace.Rows[i]["Print0"].ToString().Trim();
                        dr = dtTemp.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");

                        for (int j = 0; j < dr.Length; j++)
                        {
                            drNew = dtMenuList.NewRow();

                            if (dr[j]["BuyFlag"].ToString().Trim() == "1")
                            {
                                drNew["NM"] = dr[j]["MenuName"].ToString();
                            }
                            else
                            {
                                drNew["NM"] = dr[j]["MenuName"].ToString() + "<赠送>";
                            }
                            drNew["NUM"] = Convert.ToDecimal(dr[j]["Counts"].ToString()).ToString("0") + "/" + dr[j]["UnitName"].ToString(); ;
                            drNew["MSG"] = dr[j]["Memos"].ToString();

                            dtMenuList.Rows.Add(drNew);
                        }
                    }


                }

                // The last group is never flushed inside the loop, so it is printed here.
                if (dtMenuList.Rows.Count > 0)
                {
                    if (ParamInfo.PRINTNUMTYPE == "0")
                    {
                        PrintAddConsmumTag("传菜单 (" + txtTable.Text.Trim() + ")", "即起", "", Prints, dtMenuList);
                    }
                    else
                    {
                        PrintAddConsmumTag("传菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", Prints, dtMenuList);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Remembers the clicked text box as the keypad target and moves the yellow highlight to it
        /// from the previous one.
        /// </summary>
        private void textBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (txt != null)
            {
                txt.BackColor = Color.White;
            }
            txt = (TextBox)sender;
            txt.BackColor = Color.LightYellow;
            // Selecting all the text makes the next keypad press replace the whole content,
            // because btn_Click deletes the selection before appending.
            txt.Select(0, txt.Text.Length);
        }

        /// <summary>
        /// Appends the pressed button's caption to the end of the target box, after first removing
        /// any selected text.
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            if (txt == null)
            {
                MessageBox.Show("请选择要输入信息的文本框！");
                return;
            }

            if (txt.SelectedText != "")
            {
                txt.SelectedText = "";
            }

            txt.Text = txt.Text + ((Button)sender).Text;
        }


        private void button28_Click(object sender, EventArgs e)
        {
            if (txt == null)
            {
                MessageBox.Show("请选择要输入信息的文本框！");
                return;
            }
            // Text that is empty or only spaces is left as it is. Otherwise the last character is
            // dropped, so "12" becomes "1".
            if (txt.Text.Trim() == "")
            {
                return;
            }
            txt.Text = txt.Text.Substring(0, txt.Text.Length - 1);
        }

        /// <summary>
        /// Clears the target box completely. Like the other keypad buttons, it prompts instead if
        /// no box has been chosen.
        /// </summary>
        private void button25_Click(object sender, EventArgs e)
        {
            if (txt == null)
            {
                MessageBox.Show("请选择要输入信息的文本框！");
                return;
            }
            txt.Text = "";
        }

        private void lbUser_Click(object sender, EventArgs e)
        {
            if (cmbFangan != null)
            {
                cmbFangan.Location = new Point(this.groupBox4.Location.X + panel2.Location.X + 3, this.Location.Y + 30);
                // Only an OK result copies the chosen text and value into lbUser. The rest of the
                // form is then updated from that choice.
                if (cmbFangan.ShowDialog() == DialogResult.OK)
                {
                    lbUser.Text = cmbFangan.SelectText;
                    lbUser.Tag = cmbFangan.SelectValue;

                    try
                    {
                        // With ISPOINT "0" and a selected value other than "0", the discount,
                        // points and name fields are cleared and btnFind is disabled. In every
                        // other case btnFind is enabled.
                        if (ParamInfo.ISPOINT == "0")
                        {
                            if (lbUser.Tag.ToString() != "0")
                            {
                                txtDisCount.Text = "";
                                txtDisCount.Tag = "";
                                txtPoint.Text = "0.0";
                                txtName.Text = "";
                                btnFind.Enabled = false;
                            }
                            else
                            {
                                btnFind.Enabled = true;
                            }
                        }
                        else
                        {
                            btnFind.Enabled = true;
                        }

                        // Runs after lbUser.Tag and the fields above are updated, so it sees the
                        // new selection.
                        CheckDosCoutInfo();
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }
        }

        private void CheckOutAT_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Unless KEXIAN is "0", on close disliay is switched to the Change type and shown the
            // text of txtPriceL.
            if (ParamInfo.KEXIAN != "0")
            {
                disliay.DispiayType = CustomerDispiayType.Change;
                disliay.DisplayData(this.txtPriceL.Text);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer's components only on an explicit dispose, not from a
            // finalizer, and then hands off to the base form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
