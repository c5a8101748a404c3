/*
 * Writes one consumption row per ordered item into TBConsumList, applying the default discount
 * when asked, and deducts stock in TBPlaceGoods for a dish and the ingredients it uses. It also
 * runs the arbitrary pricing panel pnlDJ. btnPrice_Click fills and shows the panel, Enter moves
 * focus from txtJEDJ to txtMemoDJ to btnOKDJ, and btnOKDJ_Click checks the inputs and hands the
 * reduced amount to GetCheckOut. InsertConsum and SetStockInfo both reuse the form's shared sql
 * field for each statement they run. The txt field holds whichever input box is highlighted, so
 * every focus change resets its colour before reassigning it.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    public partial class CheckOutBT : BaseForm
    {
        /// <summary>
        /// Builds 21 parameters from the item row dr plus the caller's order data and inserts a
        /// single TBConsumList row; any exception is rethrown to the caller, so nothing is inserted
        /// on failure.
        /// </summary>
        private void InsertConsum(DataRow dr, string inputID, int orderNum, DateTime inTime, int countFlag, string isDicount)
        {
            try
            {
                SQLiteParameter[] param = new SQLiteParameter[21];
                param[0] = new SQLiteParameter("@InputID", inputID);
                param[1] = new SQLiteParameter("@OrderNo", orderNum);
                param[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());

                /*折扣计算*/
                decimal vipflag = 1;
                DataTable dtDis;
                // Only the string "0" turns on discount lookup; any other value, including null,
                // skips straight to full price.
                if (isDicount == "0")
                {
                    sql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";
                    dtDis = SqlHelper.ExecuteTables(CommandType.Text, sql);

                    if (dtDis.Rows.Count > 0)
                    {

                        // DiscountFlag "0" applies on every day, "1" applies only when the column
                        // named after today's DayOfWeek (such as "Monday") holds "1", and any
                        // other flag value checks that the current yyMM falls between StrDate and
                        // EndDate.
                        if (dtDis.Rows[0]["DiscountFlag"].ToString() == "0")
                        {
                            sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=@DiscountID AND ClassID=@ClassID";
                            // The DiscountID argument is read from the default discount row before
                            // dtDis is overwritten with the range query result, so the order of
                            // evaluation matters here.
                            dtDis = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@DiscountID", dtDis.Rows[0]["DiscountID"].ToString()), new SQLiteParameter("@ClassID", dr["ClassID"].ToString()));
                            if (dtDis.Rows.Count > 0)
                            {
                                // DiscountValue is a multiplier: an SPrice of 20 with a
                                // DiscountValue of 0.8 is stored as 16.
                                vipflag = Convert.ToDecimal(dtDis.Rows[0]["DiscountValue"]);
                            }
                        }
                        else if (dtDis.Rows[0]["DiscountFlag"].ToString() == "1")
                        {

                            if (dtDis.Rows[0][System.DateTime.Now.DayOfWeek.ToString()].ToString() == "1")
                            {
                                sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=@DiscountID AND ClassID=@ClassID";
                                dtDis = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@DiscountID", dtDis.Rows[0]["DiscountID"].ToString()), new SQLiteParameter("@ClassID", dr["ClassID"].ToString()));
                                if (dtDis.Rows.Count > 0)
                                {
                                    vipflag = Convert.ToDecimal(dtDis.Rows[0]["DiscountValue"]);
                                }
                            }
                        }
                        else
                        {
                            // Both bounds are inclusive, and the comparison is done on integers,
                            // so StrDate and EndDate must hold four-digit yyMM numbers or
                            // Convert.ToInt32 throws.
                            if (Convert.ToInt32(dtDis.Rows[0]["StrDate"]) <= Convert.ToInt32(System.DateTime.Now.ToString("yyMM")) && Convert.ToInt32(dtDis.Rows[0]["EndDate"]) >= Convert.ToInt32(System.DateTime.Now.ToString("yyMM")))
                            {
                                sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=@DiscountID AND ClassID=@ClassID";
                                dtDis = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@DiscountID", dtDis.Rows[0]["DiscountID"].ToString()), new SQLiteParameter("@ClassID", dr["ClassID"].ToString()));
                                if (dtDis.Rows.Count > 0)
                                {
                                    vipflag = Convert.ToDecimal(dtDis.Rows[0]["DiscountValue"]);
                                }
                            }
                        }
                    }
                }

                // Only SPrice is discounted; CPrice, MPrice and Rate are copied through unchanged
                // as text.
                param[3] = new SQLiteParameter("@SPrice", Convert.ToDecimal(dr["SPrice"].ToString()) * vipflag);
                param[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());
                param[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());
                param[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());
                param[7] = new SQLiteParameter("@BuyTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));
                param[8] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());
                param[9] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());
                // buyType comes from form state rather than from dr, so it must be set before this
                // method runs.
                param[10] = new SQLiteParameter("@BuyType", buyType);
                param[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());
                param[12] = new SQLiteParameter("@CountFlag", countFlag);

                // Maps the four known status captions to codes "1" to "4"; an unrecognised or
                // empty caption is stored as "1".
                if (dr["States"].ToString() == "已点")
                {
                    param[13] = new SQLiteParameter("@States", "1");
                }
                else if (dr["States"].ToString() == "入厨")
                {
                    param[13] = new SQLiteParameter("@States", "2");
                }
                else if (dr["States"].ToString() == "出品")
                {
                    param[13] = new SQLiteParameter("@States", "3");
                }
                else if (dr["States"].ToString() == "上菜")
                {
                    param[13] = new SQLiteParameter("@States", "4");
                }
                else
                {
                    param[13] = new SQLiteParameter("@States", "1");
                }

                param[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);
                param[15] = new SQLiteParameter("@TerminalID", "0");
                param[16] = new SQLiteParameter("@Memos", dr["Memos"].ToString());

                // PlaceID can be a comma-separated list: "3,5" stores the terminal's
                // ParamInfo.PLACE_ID, while "3" stores "3"; an empty value splits to a single
                // empty string and is stored as empty.
                string placeID = dr["PlaceID"].ToString();
                string[] arrPlaceID = placeID.Split(',');

                string s = "";
                if (arrPlaceID.Length > 1)
                {
                    param[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    param[17] = new SQLiteParameter("@PlaceID", arrPlaceID[0]);
                }
                s = param[17].Value.ToString();

                param[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                param[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());
                param[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());

                // The column list and the VALUES list must stay in the same order as each other,
                // and every placeholder needs a matching entry in param.
                sql = "INSERT INTO TBConsumList ";
                sql += "(InputID,";
                sql += "OrderNo,";
                sql += "MenuID,";
                sql += "SPrice,";
                sql += "CPrice,";
                sql += "MPrice,";
                sql += "Rate,";
                sql += "BuyTime,";
                sql += "BuyFlag,";
                sql += "TargetID,";
                sql += "BuyType,";
                sql += "Counts,";
                sql += "CountFlag,";
                sql += "States,";
                sql += "InUser,";
                sql += "TerminalID,";
                sql += "Memos,";
                sql += "PlaceID,";
                sql += "MenuType,";
                sql += "UnitID,";
                sql += "ClassID)";
                sql += "VALUES";
                sql += "(@InputID,";
                sql += "@OrderNo,";
                sql += "@MenuID,";
                sql += "@SPrice,";
                sql += "@CPrice,";
                sql += "@MPrice,";
                sql += "@Rate,";
                sql += "@BuyTime,";
                sql += "@BuyFlag,";
                sql += "@TargetID,";
                sql += "@BuyType,";
                sql += "@Counts,";
                sql += "@CountFlag,";
                sql += "@States,";
                sql += "@InUser,";
                sql += "@TerminalID,";
                sql += "@Memos,";
                sql += "@PlaceID,";
                sql += "@MenuType,";
                sql += "@UnitID,";
                sql += "@ClassID)";
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            try
            {
                SQLiteParameter[] param;
                //成品菜库存计算

                if (isStock == 1)
                {
                    param = new SQLiteParameter[3];
                    param[0] = new SQLiteParameter("@PlaceID", placeId);
                    param[1] = new SQLiteParameter("@MenuID", menuID);
                    // Example: count 2 and flag 1 give "2.00", which is subtracted from the row
                    // for this place and menu.
                    param[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));
                    sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);
                }

                //主料计算库存
                sql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID=@MenuID";
                // Fetches the ingredient rows for the dish, with each ingredient's own IsStock and
                // PlaceID looked up from TBMenuList by GoodsID.
                DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sql, new SQLiteParameter("@MenuID", menuID));
                for (int i = 0; i < dtMenu.Rows.Count; i++)
                {
                    // Ingredients whose IsStock is not "1", or whose TBMenuList row is missing,
                    // leave their stock untouched.
                    if (dtMenu.Rows[i]["IsStock"].ToString() == "1")
                    {
                        // Uses the same place rule as InsertConsum, taken from the ingredient's
                        // own PlaceID; this overwrites the placeId argument for each ingredient.
                        string[] arrPlaceID = dtMenu.Rows[i]["PlaceID"].ToString().Split(',');
                        if (arrPlaceID.Length > 1)
                        {
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = arrPlaceID[0];
                        }

                        param = new SQLiteParameter[3];
                        param[0] = new SQLiteParameter("@PlaceID", placeId);
                        param[1] = new SQLiteParameter("@MenuID", dtMenu.Rows[i]["GoodsID"].ToString());
                        // The deduction is scaled by the ingredient quantity: Nums 0.5, count 2
                        // and flag 1 give "1.00".
                        param[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dtMenu.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));
                        sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, param);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown rather than rethrown, so updates that already ran are kept and
                // the caller carries on.
                MessageBox.Show(ex.Message);
            }
        }

        //点击任意定价按钮
        private void btnPrice_Click(object sender, EventArgs e)
        {
            try
            {
                // The payable amount is txtPriceY minus every payment already entered: 100 with 20
                // in txtCard and zero elsewhere gives "80.0". Non-numeric text in any of these
                // boxes throws, and the catch below shows the message.
                txtYSDJ.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCard.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtBank.Text) - Convert.ToDecimal(txtGua.Text) - Convert.ToDecimal(txtSy.Text)).ToString("0.0");
                // The amount box starts at zero and the memo gets a default text, so confirming
                // without typing still passes the empty-field checks.
                txtJEDJ.Text = "0.0";
                txtMemoDJ.Text = "结账抹零";

                pnlDJ.Visible = true;

                txtJEDJ.Focus();
                txtJEDJ.Select(0, txtJEDJ.Text.Length);
                // Clears the highlight from the previous box before txt moves to the amount box,
                // so only one box stays yellow.
                txt.BackColor = Color.White;
                txt = txtJEDJ;
                txt.BackColor = Color.LightYellow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void txtJEDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves on to the memo box and carries the highlight with it; other keys are
            // left to the text box.
            if (e.KeyChar == '\r')
            {
                txtMemoDJ.Focus();
                txtMemoDJ.Select(0, txtMemoDJ.Text.Length);
                txt.BackColor = Color.White;
                txt = txtMemoDJ;
                txt.BackColor = Color.LightYellow;
            }
        }

        private void txtMemoDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter in the memo box only selects the confirm button, so a second Enter or a
                // click is needed to confirm.
                btnOKDJ.Select();
            }
        }

        //确认任意定价
        private void btnOKDJ_Click(object sender, EventArgs e)
        {
            try
            {
                // Only blank input is rejected here; a non-numeric amount passes this check and
                // fails at Convert.ToDecimal, which the catch reports.
                if (txtJEDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入任意定价金额！");
                    txtJEDJ.Focus();
                    txtJEDJ.Select(0, txtJEDJ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtJEDJ;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                if (txtMemoDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入任意定价的备注信息！");
                    txtMemoDJ.Focus();
                    txtMemoDJ.Select(0, txtMemoDJ.Text.Length);
                    txt.BackColor = Color.White;
                    txt = txtMemoDJ;
                    txt.BackColor = Color.LightYellow;
                    return;
                }
                // Settles with the payable amount minus the entered amount: 80.0 and 5 pass 75.0
                // to GetCheckOut, together with the mode "1".
                GetCheckOut("1", Convert.ToDecimal(txtYSDJ.Text) - Convert.ToDecimal(txtJEDJ.Text));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
