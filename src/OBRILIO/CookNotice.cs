/*
 * Lets staff send a kitchen notice for the dishes ordered at one table. On load it finds the
 * table's open order or orders and fills the grid with their consumption rows, each with an
 * unticked check column. On confirm, ticked set meals are expanded into their component dishes,
 * the chosen rows are grouped by preparation place, and one slip per place is printed with the
 * chosen notice word and the remark. The expanded rows are added to the grid's own table and
 * removed again at the end, so the grid shows what it showed before.
 */
using System;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using System.Data;
using TortaVo.RENRONIX.Common;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CookNotice : Common.Controls.BaseForm
    {
        /// <summary>
        /// SQL text buffer shared by both the load and confirm handlers; each query overwrites it
        /// before running.
        /// </summary>
        string b = "";
        /// <summary>
        /// Table ID passed in by the caller; used in every lookup and in the slip title.
        /// </summary>
        private string id_ = "";
        public CookNotice(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlQuote(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void CookNotice_Load(object sender, EventArgs e)
        {
            try
            {
                txtTableID.Text = id_;
                // The table's type decides how its orders are found: type "0" keeps a single
                // InputID on the table row itself, others go through check-in records.
                b = "SELECT (SELECT OpenType FROM TBTableType WHERE TypeID=TableType) OpenType FROM TBTableList WHERE TableID='" + SqlQuote(id_) + "'";
                string OpenType = SqlHelper.ExecuteScalar(CommandType.Text, b).ToString();
                if (OpenType == "0")
                {
                    b = "SELECT InputID FROM TBTableList WHERE TableID='" + SqlQuote(id_) + "'";
                    string InputID = SqlHelper.ExecuteScalar(CommandType.Text, b).ToString();
                    // Every row starts with States 0, so nothing is ticked until the user or the
                    // select-all option ticks it. The name, buy-mode, user and unit columns use
                    // the language suffix from ParamInfo.
                    b = "SELECT 0 States,MenuID,PlaceID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,"
                            + "Counts,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,"
                            + "BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,"
                            + "(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,ClassID FROM "
                            + "TBConsumList WHERE InputID='" + SqlQuote(InputID) + "' ORDER BY OrderNo";
                    gvConsum.DataSource = SqlHelper.ExecuteTables(CommandType.Text, b);
                    SqlHelper.ExecuteTables(CommandType.Text, b);
                }
                else
                {
                    // Only check-ins with IsSettle=2 count, and a table may have several, so all
                    // their InputIDs are collected.
                    b = "SELECT InputID FROM TBCheckIn WHERE TableID='" + SqlQuote(id_) + "' AND IsSettle=2";
                    DataTable dtInput = SqlHelper.ExecuteTables(CommandType.Text, b);
                    if (dtInput.Rows.Count > 0)
                    {
                        b = "SELECT 0 States,MenuID,PlaceID,(SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=TBConsumList.MenuID) MenuName,"
                            + "Counts,(SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText FROM TBComboList WHERE ListName='BuyFlag' AND ItemValue=SUBSTR(BuyFlag,1,1)) BuyFlagName,"
                            + "BuyTime InDate,(SELECT UserName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUserInfo WHERE UserID=TBConsumList.InUser) InUser,"
                            + "(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBConsumList.UnitID) UnitName,ClassID FROM "
                            + "TBConsumList WHERE ";
                        // Builds an OR chain of InputIDs, e.g. two IDs A and B give "InputID='A'
                        // OR  InputID='B' OR ".
                        for (int i = 0; i < dtInput.Rows.Count; i++)
                        {
                            b += " InputID='" + SqlQuote(dtInput.Rows[i]["InputID"].ToString()) + "' OR ";
                        }
                        // Cuts the last three characters, the trailing "OR ", so the chain ends
                        // with the final condition. When no check-in matches, this branch is
                        // skipped and the grid stays unbound.
                        b = b.Substring(0, b.Length - 3);
                        gvConsum.DataSource = SqlHelper.ExecuteTables(CommandType.Text, b);
                        SqlHelper.ExecuteTables(CommandType.Text, b);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only ticks rows. Switching back to the custom option leaves every row ticked.
        /// </summary>
        private void rdbAll_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbAll.Checked)
            {
                for (int i = 0; i < this.gvConsum.Rows.Count; i++)
                {
                    this.gvConsum.Rows[i].Cells["States"].Value = true;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                string Msg = "";
                // rdoNotice1 starts checked, so a notice word is normally set. Msg stays empty
                // only if no option is checked.
                if (rdoNotice1.Checked)
                {
                    Msg = "加快";
                }
                else if (rdoNotice2.Checked)
                {
                    Msg = "等叫";
                }
                else if (rdoNotice3.Checked)
                {
                    Msg = "即起";
                }
                else if (rdoNotice4.Checked)
                {
                    Msg = "叫停";
                }
                else if (rdoNotice5.Checked)
                {
                    Msg = "其它";
                }
                // Slips go only to places with IsFront='0' and IsConsume='1'. A selected row whose
                // PlaceID matches none of them is not printed.
                b = "SELECT PlaceID,Print0 FROM TBPlace WHERE IsFront='0' AND IsConsume='1'";
                DataTable dtPlace = SqlHelper.ExecuteTables(CommandType.Text, b);
                // The tick on the row still being edited reaches the table first.
                this.BindingContext[this.gvConsum.DataSource].EndCurrentEdit();
                DataTable dtCons = (DataTable)this.gvConsum.DataSource;
                DsReport.AddConsumDataTable dt = new DsReport.AddConsumDataTable();
                DataRow dr;
                DataRow[] drr;
                // Rows with ClassID 2 are set meals. Each ticked one is split into its component
                // dishes so every component reaches its own station's slip.
                DataRow[] drrCall = dtCons.Select("ClassID=2 AND States=1");
                DataTable DtComboMenu = new DataTable();
                if (drrCall.Length > 0)
                {
                    for (int j = 0; j < drrCall.Length; j++)
                    {
                        b = "SELECT A.SubMenuID SubMenuID,A.Nums Nums,B.MenuName0 MenuName,B.PlaceID PlaceID,B.IsStock IsStock,"
                            + "C.UnitName0 UnitName FROM TBMenuCompose A INNER JOIN TBMenuList AS B ON A.SubMenuID = B.MenuID INNER "
                            + "JOIN TBUnit AS C ON B.UnitID = C.UnitID  WHERE A.MenuID='" + SqlQuote(drrCall[j]["MenuID"].ToString()) + "'";
                        // Component dishes of one set meal, with per-meal quantity Nums and each
                        // component's own place and unit.
                        DtComboMenu = SqlHelper.ExecuteTables(CommandType.Text, b);
                        for (int n = 0; n < DtComboMenu.Rows.Count; n++)
                        {
                            dr = dtCons.NewRow();
                            // States "9" marks rows added only for printing. They are picked up by
                            // the per-place select below and removed afterwards.
                            dr["States"] = "9";
                            dr["MenuName"] = DtComboMenu.Rows[n]["MenuName"].ToString();
                            dr["PlaceID"] = DtComboMenu.Rows[n]["PlaceID"].ToString();
                            dr["UnitName"] = DtComboMenu.Rows[n]["UnitName"].ToString();
                            // Component quantity is Nums times the meal count, e.g. 2 per meal
                            // with 3 meals ordered gives 6.
                            dr["Counts"] = Convert.ToDecimal(DtComboMenu.Rows[n]["Nums"].ToString()) * Convert.ToDecimal(drrCall[j]["Counts"].ToString());
                            dtCons.Rows.Add(dr);
                        }
                    }
                }
                for (int i = 0; i < dtPlace.Rows.Count; i++)
                {   
                    // Ticked rows and expanded components for this place. A ticked set-meal row is
                    // itself included when its own PlaceID matches.
                    drr = dtCons.Select("(States=1 OR States=9) AND PlaceID='" + SqlQuote(dtPlace.Rows[i]["PlaceID"].ToString()) + "'");
                    if (drr.Length > 0)
                    {
                        // A fresh slip table for each place, so one place's rows never appear on
                        // another place's slip.
                        dt = new TortaVo.RENRONIX.OBRILIO.DsReport.AddConsumDataTable();
                        for (int k = 0; k < drr.Length; k++)
                        {
                            dr = dt.NewRow();
                            dr["NM"] = drr[k]["MenuName"].ToString();
                            // Quantity is rounded to a whole number before the unit is appended,
                            // e.g. 2.0 portions becomes "2/" followed by the unit name.
                            dr["NUM"] = Convert.ToDecimal(drr[k]["Counts"].ToString()).ToString("0") + "/" + drr[k]["UnitName"].ToString();
                            dr["MSG"] = "";
                            dt.Rows.Add(dr);
                        }
                        string PrintName = "";
                        // Maps the place's printer setting to the name passed to the print call. A
                        // blank setting is handled the same as the explicit no-print value, and
                        // the local-print value becomes an empty name.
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
                        // The title carries the table ID. The bracketed notice word comes first in
                        // the message, followed by the remark.
                        this.PrintAddConsmumTag("厨房知会单 (" + id_ + ")", "[" + Msg + "]" + txtRemark.Text, "", PrintName,dt);
                    }
                }
                // Removes the temporary component rows so they do not remain in the grid. The
                // index is stepped back after each removal so the row that moves into that slot is
                // still checked.
                for (int i = 0; i < dtCons.Rows.Count; i++)
                {
                    if (dtCons.Rows[i]["States"].ToString() == "9")
                    {
                        dtCons.Rows.RemoveAt(i);
                        i--;
                    }
                }
                MessageBox.Show("厨房通知成功！");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
