/*
 * Prints kitchen tickets for the order whose ID is in txtInputID, and handles closing and disposal
 * of the checkout form. PrintCookTag loads the order's dishes into dtMenu and replaces each
 * set-menu row (ClassID=2) with its component dishes. It then prints one "点菜单" ticket batch per
 * consuming place, routed by that place's Print0 setting. Finally it groups places by their
 * delivery printer and prints one "传菜单" ticket per printer. PrintName is reused across both
 * passes, and the second pass depends on rows arriving sorted by printer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutA : BaseForm
    {
        /// <summary>
        /// 打印厨打
        /// </summary>
        private void PrintCookTag()
        {
            DateTime dt = changeData.GetServerTime();
            DsReport.AddConsumDataTable dtTemp = new DsReport.AddConsumDataTable();
            DsReport.AddConsumDataTable dtTemp1 = new DsReport.AddConsumDataTable();
            DataRow[] drPrint;
            DataRow drInsert;
            string PrintName = "";
            try
            {
                //查询菜单信息
                sql = "SELECT A.MenuID MenuID,B.MenuName0 MenuName, B.PlaceID PlaceID,A.BuyFlag BuyFlag,A.Memos Memos,C.UnitName0 UnitName,A.Counts Counts,A.ClassID ClassID FROM TBConsumList A INNER JOIN TBMenuList AS B ON A.MenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.InputID='" + txtInputID.Text.Replace("'", "''") + "'";
                DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sql);
                //查询套菜信息
                DataRow[] dr = dtMenu.Select("ClassID=2");
                DataTable dtSub = new DataTable();
                if (dr.Length > 0)
                {
                    for (int i = 0; i < dr.Length; i++)
                    {
                        // Runs one query per set-menu row to fetch that set's components together
                        // with their own place and unit.
                        sql = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID LEFT JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + dr[i]["MenuID"].ToString().Replace("'", "''") + "'";
                        dtSub = SqlHelper.ExecuteTables(CommandType.Text, sql);
                        for (int j = 0; j < dtSub.Rows.Count; j++)
                        {
                            drInsert = dtMenu.NewRow();
                            drInsert["MenuID"] = dtSub.Rows[j]["SubMenuID"].ToString();
                            drInsert["MenuName"] = dtSub.Rows[j]["MenuName"].ToString();
                            drInsert["PlaceID"] = dtSub.Rows[j]["PlaceID"].ToString();
                            // Components inherit the parent's gift flag and memo, but take their
                            // own name, place and unit.
                            drInsert["BuyFlag"] = dr[i]["BuyFlag"].ToString();
                            drInsert["Memos"] = dr[i]["Memos"].ToString();
                            drInsert["UnitName"] = dtSub.Rows[j]["UnitName"].ToString();
                            // The component quantity is the per-set amount times the number of
                            // sets ordered; for example, Nums 2 with parent Counts 3 gives 6.
                            drInsert["Counts"] =Convert.ToDecimal(dtSub.Rows[j]["Nums"].ToString())* Convert.ToDecimal(dr[i]["Counts"].ToString());
                            dtMenu.Rows.Add(drInsert);
                        }
                        // Removing the set row after its components are added means the set itself
                        // never appears on a ticket, only its parts.
                        dtMenu.Rows.Remove(dr[i]);
                    }
                }
                
                //先发就餐区 以此类推
                sql = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsConsume=1";
                DataTable dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sql);
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    // A fresh table per place keeps each place's dishes on a separate ticket.
                    dtTemp = new DsReport.AddConsumDataTable();
                    drPrint = dtMenu.Select("PlaceID='" + dtPlace.Rows[i]["PlaceID"].ToString() + "'");

                    for (int j = 0; j < drPrint.Length; j++)
                    {
                        drInsert = dtTemp.NewRow();
                        // Only BuyFlag "1" prints the bare name; any other value, including blank,
                        // gets the "<赠送>" marker appended.
                        if (drPrint[j]["BuyFlag"].ToString().Trim() == "1")
                        {
                            drInsert["NM"] = drPrint[j]["MenuName"].ToString();
                        }
                        else
                        {
                            drInsert["NM"] = drPrint[j]["MenuName"].ToString() + "<赠送>";
                        }

                        // Format "0" drops decimals, so Counts 2.4 with its unit prints as "2/"
                        // followed by the unit name.
                        drInsert["NUM"] = Convert.ToDecimal(drPrint[j]["Counts"].ToString()).ToString("0") + "/" + drPrint[j]["UnitName"].ToString();
                        drInsert["MSG"] = drPrint[j]["Memos"].ToString();
                        dtTemp.Rows.Add(drInsert);
                    }
                    // Places with no dishes in this order print nothing and leave PrintName
                    // unchanged.
                    if (drPrint.Length > 0)
                    {
                        // A PlaceID containing a comma skips the Print0 lookup and gets the same
                        // empty printer name as "本地打印".
                        if (dtPlace.Rows[i]["PlaceID"].ToString().IndexOf(',') > -1)
                        {
                            PrintName = "";
                        }
                        else
                        {
                            // Both a blank Print0 and "不打印" suppress printing for this place; any
                            // other text is passed on as the printer name.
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
                            // With PRINTTYPE1 "0", the place's whole list prints as one ticket
                            // PRINTPAGE1 times; otherwise each dish prints alone. For example, 3
                            // dishes with PRINTPAGE1 2 gives 2 tickets in the first mode and 6 in
                            // the second.
                            if (ParamInfo.PRINTTYPE1 == "0")
                            {
                                for (int j = 0; j < Convert.ToInt32(ParamInfo.PRINTPAGE1); j++)
                                {
                                    // PRINTNUMTYPE "0" titles the ticket with the table text;
                                    // otherwise it uses txtInputID from the ninth character on.
                                    if (ParamInfo.PRINTNUMTYPE == "0")
                                    {
                                        PrintAddConsmumTag("点菜单 (" + txtTable.Text.Trim() + ")", "即起", "", PrintName, dtTemp);
                                    }
                                    else
                                    {
                                        PrintAddConsmumTag("点菜单 (" + txtInputID.Text.Substring(8) + ")", "即起", "", PrintName, dtTemp);
                                    }
                                }
                            }
                            else
                            {
                                for (int j = 0; j < dtTemp.Rows.Count; j++)
                                {
                                    // Each dish gets its own one-row table so that it prints as a
                                    // separate ticket.
                                    dtTemp1 = new DsReport.AddConsumDataTable();
                                    DataRow drTemp = dtTemp1.NewRow();
                                    for (int m = 0; m < dtTemp.Columns.Count; m++)
                                    {
                                        // Copying by column index works because both tables share
                                        // the AddConsum schema.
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
                //发送渠道 
                sql = "";
                // Sorting by Prints puts places that share a delivery printer next to each other,
                // which the batching below relies on.
                sql = "SELECT A.PlaceID PlaceID,B.Prints Print0 FROM TBPlace A INNER JOIN TBDelivery B ON A.DeliveryID=B.DeliveryID WHERE A.IsConsume=1 AND A.DeliveryID<>0 ORDER BY B.Prints";
                dtPlace = SqlHelper.ExecuteTables(CommandType.Text, sql);
                // An empty PrintName matches the first row, so the first place always starts the
                // batch without a flush.
                PrintName = "";
                dtTemp = new DsReport.AddConsumDataTable();
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {
                    // While the printer name stays the same, dishes from consecutive places pile
                    // into one table. A blank Print0 keeps PrintName empty, so the next row also
                    // joins the batch.
                    if (PrintName == dtPlace.Rows[i]["Print0"].ToString().Trim() || PrintName == "")
                    {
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
                    else
                    {

                        // On a printer change, the finished batch is sent to the previous printer
                        // before dtTemp is reset for the new one.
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
                }
                // Batches are only flushed when the printer changes, so the last printer's batch
                // has to be printed here after the loop.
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
                throw ex;
            }           
        }

        /// <summary>
        /// Closing the form raises FormClosed, which updates the customer display.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void CheckOutA_FormClosed(object sender, FormClosedEventArgs e)
        {
            // When KEXIAN is anything other than "0", the display switches to change mode and
            // shows the txtPriceL text.
            if (ParamInfo.KEXIAN != "0")
            {
                disliay.DispiayType = CustomerDispiayType.Change;
                disliay.DisplayData(this.txtPriceL.Text);             
            }
           
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components only during explicit disposal, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
