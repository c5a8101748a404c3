/*
 * Records dish lines from a checkout into TBConsumList at a discount-adjusted sale price and
 * lowers per-place stock for a dish and for any stocked component goods of a combination dish. It
 * also runs a round-off panel where the cashier enters an amount to take off the outstanding
 * balance. The round-off path goes from btnPrice_Click, which fills and shows the panel, through
 * Enter-key hops from amount to memo to the OK button, to btnOKDJ_Click, which passes the reduced
 * figure to GetCheckOut. All queries here reuse the form-level sql field, and InsertConsum also
 * reads the form-level buyType.
 */
using System;
using System.Windows.Forms;

using System.Data;
using System.Data.SQLite;
using System.Drawing.Drawing2D;


using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 客户确认结算
    /// </summary>
    public partial class CheckOutB : BaseForm
    {
        /// <summary>
        /// 插入结算消费信息
        /// </summary>
        /// <param name="dr">数据</param>
        /// <param name="inputID">流水号</param>
        private void InsertConsum(DataRow dr, string inputID, int orderNum, DateTime inTime, int countFlag, string isDicount)
        {
            try
            {
                // The 21 slots are filled by index below and match the 21 named placeholders in
                // the INSERT statement one for one, so adding a column means growing the array and
                // the SQL together.
                SQLiteParameter[] paras = new SQLiteParameter[21];
                paras[0] = new SQLiteParameter("@InputID", inputID);
                paras[1] = new SQLiteParameter("@OrderNo", orderNum);
                paras[2] = new SQLiteParameter("@MenuID", dr["MenuID"].ToString());

                // A ratio of 1 leaves the price unchanged, so it stays at full price when the dish
                // is not discountable, when there is no default discount type, or when no
                // TBDiscountRange row matches the dish's class.
                decimal discountRTO = 1;
                if (isDicount == "0")//判断该菜品折扣
                {
                    // Only the first matching row is used if several discount types are flagged as
                    // default.
                    sql = "SELECT * FROM TBDiscountType WHERE UseYn=0 AND IsDefault='1'";//当前默认折扣
                    DataTable dt1 = SqlHelper.ExecuteTables(CommandType.Text, sql);
                    if (dt1.Rows.Count > 0)
                    {
                        // DiscountFlag "0" applies the class discount unconditionally.
                        if (dt1.Rows[0]["DiscountFlag"].ToString() == "0")
                        {
                            sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=" + dt1.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                            DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                            if (dt.Rows.Count > 0)
                            {
                                discountRTO = Convert.ToDecimal(dt.Rows[0]["DiscountValue"]);
                            }
                        }
                        else if (dt1.Rows[0]["DiscountFlag"].ToString() == "1")
                        {
                            // DiscountFlag "1" reads the column whose name is today's English day
                            // name, such as "Monday", and applies the discount only when that
                            // column holds "1".
                            if (dt1.Rows[0][DateTime.Now.DayOfWeek.ToString()].ToString() == "1")
                            {
                                sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=" + dt1.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                                if (dt.Rows.Count > 0)
                                {
                                    discountRTO = Convert.ToDecimal(dt.Rows[0]["DiscountValue"]);
                                }
                            }
                        }
                        else
                        {
                            // Any other DiscountFlag treats StrDate and EndDate as four-digit yyMM
                            // integers and applies the discount only when the current year-month
                            // falls within them inclusively.
                            if (Convert.ToInt32(dt1.Rows[0]["StrDate"]) <= Convert.ToInt32(DateTime.Now.ToString("yyMM")) &&
                                Convert.ToInt32(dt1.Rows[0]["EndDate"]) >= Convert.ToInt32(DateTime.Now.ToString("yyMM")))
                            {
                                sql = "SELECT DiscountValue FROM TBDiscountRange WHERE DiscountID=" + dt1.Rows[0]["DiscountID"].ToString() + " AND ClassID=" + dr["ClassID"].ToString();
                                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                                if (dt.Rows.Count > 0)
                                {
                                    discountRTO = Convert.ToDecimal(dt.Rows[0]["DiscountValue"]);
                                }
                            }
                        }
                    }
                }

                // The discount multiplies only the stored sale price, so a price of 20 with a
                // ratio of 0.8 is written as 16, while cost and member prices are copied
                // unchanged.
                paras[3] = new SQLiteParameter("@SPrice", Convert.ToDecimal(dr["SPrice"].ToString()) * discountRTO);//售价
                paras[4] = new SQLiteParameter("@CPrice", dr["CPrice"].ToString());//成本价格
                paras[5] = new SQLiteParameter("@MPrice", dr["MPrice"].ToString());//会员价格
                paras[6] = new SQLiteParameter("@Rate", dr["Rate"].ToString());//折扣率
                paras[7] = new SQLiteParameter("@BuyTime", inTime.ToString("yyyy-MM-dd HH:mm:ss"));//消费时间
                paras[8] = new SQLiteParameter("@BuyFlag", dr["BuyFlag"].ToString());//消费项目
                paras[9] = new SQLiteParameter("@TargetID", dr["TargetID"].ToString());//消费对象
                paras[10] = new SQLiteParameter("@BuyType", buyType);
                paras[11] = new SQLiteParameter("@Counts", dr["Counts"].ToString());//消费数量
                paras[12] = new SQLiteParameter("@CountFlag", countFlag);

                // Maps the row's textual state to the stored code 1 to 4. Any unrecognised state
                // falls back to "1", the same code as the first state.
                if ("已点" == dr["States"].ToString())
                {
                    paras[13] = new SQLiteParameter("@States", "1");//消费菜品状态（消费）
                }
                else if ("入厨" == dr["States"].ToString())
                {
                    paras[13] = new SQLiteParameter("@States", "2");//消费菜品状态（入厨）
                }
                else if ("出品" == dr["States"].ToString())
                {
                    paras[13] = new SQLiteParameter("@States", "3");//消费菜品状态（出品）
                }
                else if ("上菜" == dr["States"].ToString())
                {
                    paras[13] = new SQLiteParameter("@States", "4");//消费菜品状态（上菜）
                }
                else
                {
                    paras[13] = new SQLiteParameter("@States", "1");
                }
                paras[14] = new SQLiteParameter("@InUser", ParamInfo.USER_ID);//操作员
                paras[15] = new SQLiteParameter("@TerminalID", "0");
                paras[16] = new SQLiteParameter("@Memos", dr["Memos"].ToString());
                string pid = dr["PlaceID"].ToString();

                // A comma-separated PlaceID such as "3,5" means the dish belongs to several
                // places, so the current place from ParamInfo.PLACE_ID is used instead. A single
                // value such as "3" is used as is. An empty string splits into one empty entry and
                // is stored as empty.
                string[] placeIds = pid.Split(',');
                string placeId = "";

                if (placeIds.Length > 1)
                {
                    paras[17] = new SQLiteParameter("@PlaceID", ParamInfo.PLACE_ID);
                }
                else
                {
                    paras[17] = new SQLiteParameter("@PlaceID", placeIds[0]);
                }

                placeId = paras[17].Value.ToString();

                paras[18] = new SQLiteParameter("@MenuType", dr["MenuType"].ToString());
                paras[19] = new SQLiteParameter("@UnitID", dr["UnitID"].ToString());//单位编码
                paras[20] = new SQLiteParameter("@ClassID", dr["ClassID"].ToString());//类别编号                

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

                // A failure here is rethrown to the caller rather than shown, so the caller
                // decides what happens to the rest of the checkout.
                SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paras);
            }
            catch (Exception error)
            {
                throw error;
            }
        }

        /// <summary>
        /// 写入菜品库存信息
        /// </summary>
        /// <param name="menuID">菜品编码</param>
        /// <param name="count">消费数量</param>
        /// <param name="isStock">库存</param>
        private void SetStockInfo(string menuID, decimal count, int flag, int isStock, string placeId)
        {
            // Unlike InsertConsum, errors here are only shown in a message box and not rethrown. A
            // failed stock update therefore does not stop the caller.
            try
            {
                SQLiteParameter[] paras;
                // The dish's own stock is adjusted only when isStock is 1. The component pass
                // below runs whatever isStock is.
                if (isStock == 1)
                {
                    paras = new SQLiteParameter[3];
                    paras[0] = new SQLiteParameter("@PlaceID", placeId);//场地编码
                    paras[1] = new SQLiteParameter("@MenuID", menuID);//菜品编号
                    // The amount subtracted is count times flag, rounded to two decimals. For
                    // example, count 2 with flag 1 subtracts 2.00, and with flag -1 the
                    // subtraction adds 2.00 back.
                    paras[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(count * flag).ToString("0.00"));//销售数量
                    sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paras);//更新库存
                }

                #region 是否存在组合菜品库存出库处理
                // Lists the component goods of a combination dish with their per-dish quantity
                // Nums, and looks up each component's IsStock and PlaceID from TBMenuList. A dish
                // with no components returns no rows and nothing more happens.
                sql = "SELECT GoodsID,Nums,(SELECT IsStock FROM TBMenuList WHERE MenuID=GoodsID) IsStock,(SELECT PlaceID FROM TBMenuList WHERE MenuID=GoodsID) PlaceID FROM TBMenuGoods WHERE MenuID='" + (menuID ?? "").Replace("'", "''") + "'";
                DataTable dt = SqlHelper.ExecuteTables(CommandType.Text, sql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (dt.Rows[i]["IsStock"].ToString() == "1")
                    {
                        // Uses the same multi-place rule as InsertConsum, applied to each
                        // component's own PlaceID. The result overwrites the placeId argument for
                        // this and later iterations.
                        string[] placeIds = dt.Rows[i]["PlaceID"].ToString().Split(',');

                        if (placeIds.Length > 1)
                        {
                            placeId = ParamInfo.PLACE_ID;
                        }
                        else
                        {
                            placeId = placeIds[0];
                        }

                        paras = new SQLiteParameter[3];
                        paras[0] = new SQLiteParameter("@PlaceID", placeId);//场地编码
                        paras[1] = new SQLiteParameter("@MenuID", dt.Rows[i]["GoodsID"].ToString());//菜品编号
                        // Component usage scales by Nums. For example, Nums 0.5 with count 3 and
                        // flag 1 subtracts 1.50 from that component's stock.
                        paras[2] = new SQLiteParameter("@Stock", Convert.ToDecimal(Convert.ToDecimal(dt.Rows[i]["Nums"].ToString()) * count * flag).ToString("0.00"));//销售数量
                        sql = "UPDATE TBPlaceGoods SET Stock=Stock-@Stock WHERE PlaceID=@PlaceID AND MenuID=@MenuID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, paras);//更新库存
                    }
                }
                #endregion
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        /// <summary>
        /// 零钱调整
        /// </summary>
        private void btnPrice_Click(object sender, EventArgs e)
        {
            try
            {
                // The outstanding amount is the total minus card, coupon, bank, txtGua and txtSy
                // amounts, shown with one decimal. For example, 128.5 minus 100 with the rest zero
                // gives "28.5". Non-numeric text in any of these boxes throws and is shown by the
                // catch below.
                txtYSDJ.Text = Convert.ToDecimal(Convert.ToDecimal(txtPriceY.Text) - Convert.ToDecimal(txtCard.Text) - Convert.ToDecimal(txtCoupon.Text) - Convert.ToDecimal(txtBank.Text) - Convert.ToDecimal(txtGua.Text) - Convert.ToDecimal(txtSy.Text)).ToString("0.0");

                // Starts the entered amount at zero with a preset memo. Focusing and selecting the
                // whole text lets the first keystroke replace the zero.
                txtJEDJ.Text = "0.0";
                txtMemoDJ.Text = "结账抹零";
                pnlDJ.Visible = true;
                txtJEDJ.Focus();
                txtJEDJ.Select(0, txtJEDJ.Text.Length);
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
        /// <summary>
        /// Enter (character 13) moves from the amount box to the memo box.
        /// </summary>
        private void txtJEDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                txtMemoDJ.Focus();
            }
        }

        /// <summary>
        /// Enter in the memo box moves to the OK button, so a second Enter presses it.
        /// </summary>
        private void txtMemoDJ_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                btnOKDJ.Select();
            }
        }
        /// <summary>
        /// Both fields must be non-blank before checkout. A non-numeric amount still reaches
        /// Convert.ToDecimal and is reported by the catch.
        /// </summary>
        private void btnOKDJ_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtJEDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请正确输入任意定价金额！");
                    txtJEDJ.Focus();
                    return;
                }
                if (txtMemoDJ.Text.Trim() == "")
                {
                    ShowMessge(1, "请输入任意定价的备注信息！");
                    txtMemoDJ.Focus();
                    return;
                }
                // Passes the outstanding amount minus the entered amount. For example, 28.5 minus
                // 0.5 passes 28.0 with flag "1".
                GetCheckOut("1", Convert.ToDecimal(txtYSDJ.Text) - Convert.ToDecimal(txtJEDJ.Text));
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message);
            }
        }
    }
}
