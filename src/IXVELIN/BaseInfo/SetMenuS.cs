/*
 * Edits a set menu: a list of component dishes with quantities, plus two names and a sale price,
 * stored as one TBMenuList row and its TBMenuCompose rows. On load, the components of the menu ID
 * passed to the constructor are read into dtSub, which backs the right-hand grid, and the left
 * grid lists dishes with IsCompo=0 and useYn=0, filtered by the search box. Adding and removing
 * change only dtSub in memory and recompute the cost-based price each time. Nothing reaches the
 * database until Save, which inserts a new menu when the ID is "0" or updates the existing one,
 * and rewrites all of its component rows. dtSub and menuID_ are the state shared across these
 * steps.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public partial class SetMenuS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Holds the most recently built SQL text; each method overwrites it, so its value depends
        /// on which call ran last.
        /// </summary>
        string sqlCmd = "";
        /// <summary>
        /// "0" marks a set menu not yet saved; btnSave_Click replaces it with the new ID, and
        /// InsertComposeRow reads it for every component row.
        /// </summary>
        string menuID_ = "";
        /// <summary>
        /// In-memory component list bound to gvSubMenu; its columns come from the query in
        /// GetSubMenuInfo, so AddGoods relies on GoodsName, Nums, MPrice and SubMenuID existing
        /// there.
        /// </summary>
        DataTable dtSub = new DataTable();

        /// <summary>
        /// Translates the form's texts when the flag is "1", then keeps the menu ID for Load; pass
        /// "0" to create a new set menu.
        /// </summary>
        public SetMenuS(string menuID)
        {
            InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                this.GetLanguage(this);
            }
            menuID_ = menuID;
        }

        /// <summary>
        /// Components are loaded before the dish list; GetSubMenuInfo rethrows its errors, so they
        /// surface in the message box here.
        /// </summary>
        private void SetMenuS_Load(object sender, EventArgs e)
        {
            try
            {
                GetSubMenuInfo();
                GetMenuInfo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void GetSubMenuInfo()
        {
            try
            {
                string menuID = menuID_.Replace("'", "''");
                // LANGUAGE_FLAG is appended to MenuName, so flag "1" reads MenuName1 and "0" reads
                // MenuName0; the correlated subqueries fetch each component's name and cost price
                // from TBMenuList by SubMenuID.
                sqlCmd = "SELECT (SELECT MenuName" + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuList WHERE MenuID=SubMenuID) GoodsName,Nums,(SELECT MPrice FROM TBMenuList WHERE MenuID=SubMenuID) MPrice,SubMenuID FROM TBMenuCompose WHERE MenuID='" + menuID + "'";
                dtSub = SqlHelper.ExecuteTables(CommandType.Text, sqlCmd);
                gvSubMenu.DataSource = dtSub;
                if (gvSubMenu.Rows.Count == 0)
                {
                    btnDel.Enabled = false;
                }
                decimal GPrice = 0;
                for (int i = 0; i < dtSub.Rows.Count; i++)
                {
                    // The cost total is the sum of quantity × MPrice over all rows: 2 × 3.5 plus 1
                    // × 4 gives 11, shown as "11.0". An empty table gives "0.0".
                    GPrice += Convert.ToDecimal(dtSub.Rows[i]["Nums"].ToString()) * Convert.ToDecimal(dtSub.Rows[i]["MPrice"].ToString());
                }
                txtSPrice.Text = GPrice.ToString("0.0");

                // For an existing menu, the stored names and SPrice replace the computed total; if
                // no row is found, the fields are reset.
                if (menuID_.Trim() != "0")
                {
                    sqlCmd = "SELECT MenuName0,MenuName1,SPrice FROM TBMenuList WHERE  MenuID='" + menuID + "'";
                    DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sqlCmd);
                    if (dtMenu.Rows.Count > 0)
                    {
                        txtName0.Text = dtMenu.Rows[0]["MenuName0"].ToString();
                        // Must follow the MenuName0 line, because setting txtName0 fires
                        // txtName0_TextChanged, which copies the Chinese name into txtName1.
                        txtName1.Text = dtMenu.Rows[0]["MenuName1"].ToString();
                        txtSPrice.Text = dtMenu.Rows[0]["SPrice"].ToString();
                    }
                    else
                    {
                        txtName0.Text = "";
                        txtName1.Text = "";
                        txtSPrice.Text = "0";
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private void GetMenuInfo()
        {
            try
            {
                string subID = txtSubID.Text.Replace("'", "''");
                // Only rows with IsCompo=0 and useYn=0 are listed, so saved set menus (inserted
                // with IsCompo=1) can't be added as components. The search text is matched as a
                // substring of MenuID or QueryID; an empty box gives LIKE '%%', which lists every
                // such dish, ordered by OrderID.
                sqlCmd = "SELECT MenuID MenuID0,MPrice MPrice0,MenuName" + ParamInfo.LANGUAGE_FLAG.ToString() + " AS MenuName0,(SELECT UnitName" + ParamInfo.LANGUAGE_FLAG + " FROM TBUnit WHERE UnitID=TBMenuList.UnitID) AS  UnitName0 FROM TBMenuList WHERE IsCompo=0 AND useYn=0 AND (MenuID  LIKE '%" + subID + "%' OR  QueryID LIKE '%" + subID + "%') ORDER BY OrderID";
                DataTable dtMenu = SqlHelper.ExecuteTables(CommandType.Text, sqlCmd);
                gvShow.DataSource = dtMenu;
                // Add is disabled when the filter matches nothing and re-enabled by the next
                // search that finds rows.
                if (dtMenu.Rows.Count == 0)
                {
                    btnAdd.Enabled = false;
                }
                else
                {
                    btnAdd.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Re-queries the dish list on every change of the search text.
        /// </summary>
        private void txtSubID_TextChanged(object sender, EventArgs e)
        {
            this.GetMenuInfo();
        }

        /// <summary>
        /// Adds the dish selected in gvShow to dtSub with the quantity in txtNum, or adds to its
        /// quantity if it is already there.
        /// </summary>
        private void AddGoods()
        {
            try
            {
                if (gvShow.CurrentRow == null)
                {
                    return;
                }
                // An empty quantity defaults to 1; non-numeric text makes Convert.ToDecimal throw,
                // and the catch reports it.
                if (txtNum.Text.Trim() == "")
                {
                    txtNum.Text = "1";
                }
                int exists = -1;
                // The grid row index found here is used to index dtSub, so this relies on
                // gvSubMenu showing the dtSub rows in their table order.
                for (int i = 0; i < gvSubMenu.Rows.Count; i++)
                {
                    if (gvSubMenu.Rows[i].Cells["SubMenuID"].Value.ToString().Trim() == gvShow.CurrentRow.Cells["MenuID0"].Value.ToString())
                    {
                        exists = i;
                        break;
                    }
                }
                if (exists != -1)
                {
                    // Quantities accumulate: an existing 2 plus a typed 3 gives 5.
                    if (exists != -1) dtSub.Rows[exists]["Nums"] = Convert.ToDecimal(dtSub.Rows[exists]["Nums"]) + Convert.ToDecimal(txtNum.Text);
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlCmd);
                }
                else
                {
                    // A new row copies the name, cost price and ID from the visible and hidden
                    // gvShow columns; Nums and MPrice are stored as text.
                    DataRow dr = dtSub.NewRow();
                    dr["GoodsName"] = gvShow.CurrentRow.Cells["MenuName0"].Value.ToString();
                    dr["Nums"] = txtNum.Text;
                    dr["MPrice"] = gvShow.CurrentRow.Cells["MPrice0"].Value.ToString();
                    dr["SubMenuID"] = gvShow.CurrentRow.Cells["MenuID0"].Value.ToString();
                    dtSub.Rows.Add(dr);
                }
                btnDel.Enabled = true;
                gvSubMenu.DataSource = dtSub;
                // Same cost total as in GetSubMenuInfo; it overwrites any price already typed into
                // txtSPrice.
                decimal GPrice = 0;
                for (int i = 0; i < dtSub.Rows.Count; i++)
                {
                    GPrice += Convert.ToDecimal(dtSub.Rows[i]["Nums"].ToString()) * Convert.ToDecimal(dtSub.Rows[i]["MPrice"].ToString());
                }
                txtSPrice.Text = GPrice.ToString("0.0");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddGoods();
        }

        /// <summary>
        /// Removes the whole component row for the selected SubMenuID, whatever its quantity; with
        /// no current row the null access throws and the catch shows it.
        /// </summary>
        private void ReduceGoods()
        {
            try
            {
                // Apostrophes are doubled so the ID stays valid inside the DataTable filter
                // expression.
                DataRow[] drs = dtSub.Select("SubMenuID='" + gvSubMenu.CurrentRow.Cells["SubMenuID"].Value.ToString().Replace("'", "''") + "'");
                if (drs.Length > 0)
                {
                    dtSub.Rows.Remove(drs[0]);
                }
                gvSubMenu.DataSource = dtSub;
                if (dtSub.Rows.Count == 0)
                {
                    btnDel.Enabled = false;
                }
                decimal GPrice = 0;
                for (int i = 0; i < dtSub.Rows.Count; i++)
                {
                    GPrice += Convert.ToDecimal(dtSub.Rows[i]["Nums"].ToString()) * Convert.ToDecimal(dtSub.Rows[i]["MPrice"].ToString());
                }
                txtSPrice.Text = GPrice.ToString("0.0");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            ReduceGoods();
        }

        private void txtSubID_KeyDown(object sender, KeyEventArgs e)
        {
            // 38 and 40 are the Up and Down arrow keys; they move focus into the dish list so it
            // can be navigated from the search box.
            if (e.KeyValue == 38 || e.KeyValue == 40)
            {
                gvShow.Focus();
            }
        }

        /// <summary>
        /// Clicking a dish moves focus to the quantity box with its text selected, so a typed
        /// number replaces it and Enter (txtNum_KeyPress) adds the dish.
        /// </summary>
        private void gvShow_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            txtNum.Focus();
            txtNum.SelectAll();
        }

        private void gvShow_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            AddGoods();
        }

        private void gvSubMenu_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            ReduceGoods();
        }

        private void txtNum_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == 38 || e.KeyValue == 40)
            {
                gvShow.Focus();
            }
        }

        /// <summary>
        /// Wired to gvSubMenu's KeyPress; any key there sends focus back to the quantity box.
        /// </summary>
        private void gvShow_KeyPress(object sender, KeyPressEventArgs e)
        {
            txtNum.Focus();
            txtNum.SelectAll();
        }

        private void txtNum_KeyPress(object sender, KeyPressEventArgs e)
        {
            // KeyChar 13 is Enter.
            if (e.KeyChar == 13)
            {
                AddGoods();
            }
        }

        /// <summary>
        /// Validates in this order: Chinese name, components, then price; a blank foreign name
        /// takes the Chinese one.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (txtName0.Text.Trim() == "")
                {
                    ShowMessge(5, "请输入中文套餐名称！");
                    txtName0.Focus();
                    return;
                }
                if (txtName1.Text.Trim() == "")
                {
                    txtName1.Text = txtName0.Text;
                }
                if (dtSub.Rows.Count == 0)
                {
                    ShowMessge(28, "请设定套餐的菜品信息！");
                    return;
                }
                if (txtSPrice.Text.Trim() == "")
                {
                    ShowMessge(27, "请输入套餐价格！");
                    txtSPrice.Focus();
                    return;
                }
                // A new ID is the largest MenuID among ClassID=2 rows plus one: a maximum of 41
                // gives "42", no rows gives "1", and a maximum above 98 stops the save.
                if (menuID_ == "0")
                {
                    sqlCmd = "SELECT MAX(MenuID) FROM TBMenuList WHERE ClassID=2";
                    object objMenuID = SqlHelper.ExecuteScalar(CommandType.Text, sqlCmd);
                    if (objMenuID is DBNull)
                    {
                        menuID_ = "1";
                    }
                    else
                    {
                        if (Convert.ToInt32(objMenuID) > 98)
                        {
                            ShowMessge(29, "套餐最多只能设置100个！");
                            return;
                        }
                        // menuID_ is set before the insert so that InsertComposeRow writes the new
                        // ID.
                        menuID_ = Convert.ToInt32(Convert.ToInt32(objMenuID) + 1).ToString();
                    }
                    SQLiteParameter[] paras = new SQLiteParameter[27];
                    paras[0] = new SQLiteParameter("@MenuID", menuID_);
                    paras[1] = new SQLiteParameter("@MenuName0", txtName0.Text);
                    paras[2] = new SQLiteParameter("@MenuName1", txtName1.Text);
                    paras[3] = new SQLiteParameter("@QueryID", GetPYString(txtName0.Text));
                    paras[4] = new SQLiteParameter("@MenuImage", convertByte(TortaVo.RENRONIX.Properties.Resources.NoPic));
                    paras[5] = new SQLiteParameter("@ClassID", "2");
                    paras[6] = new SQLiteParameter("@UnitID", "0");
                    // The sale price is stored as SPrice, CPrice and MPrice alike, and IsCompo "1"
                    // marks the row as a set menu.
                    paras[7] = new SQLiteParameter("@SPrice", txtSPrice.Text);
                    paras[8] = new SQLiteParameter("@CPrice", txtSPrice.Text);
                    paras[9] = new SQLiteParameter("@MPrice", txtSPrice.Text);
                    paras[10] = new SQLiteParameter("@Rate", "0");
                    paras[11] = new SQLiteParameter("@OrderID", "1");
                    paras[12] = new SQLiteParameter("@RemarkName0", "");
                    paras[13] = new SQLiteParameter("@RemarkName1", "");
                    paras[14] = new SQLiteParameter("@IsSale", "1");
                    paras[15] = new SQLiteParameter("@PlaceID", "");
                    paras[16] = new SQLiteParameter("@IsCompo", "1");
                    paras[17] = new SQLiteParameter("@IsStock", "0");
                    paras[18] = new SQLiteParameter("@AlarmStock", "0");
                    paras[19] = new SQLiteParameter("@IsDiscount", "0");
                    paras[20] = new SQLiteParameter("@IsStop", "0");
                    paras[21] = new SQLiteParameter("@IsSeason", "0");
                    paras[22] = new SQLiteParameter("@IsService", "0");
                    paras[23] = new SQLiteParameter("@IsMCount", "0");
                    paras[24] = new SQLiteParameter("@IsShowClient", "1");
                    paras[25] = new SQLiteParameter("@useYn", "0");
                    paras[26] = new SQLiteParameter("@Stock", "0");

                    sqlCmd = "INSERT INTO TBMenuList ";
                    sqlCmd += "(MenuID,MenuName0,MenuName1,QueryID,MenuImage,ClassID,UnitID,SPrice,CPrice,MPrice,Rate,OrderID,RemarkName0,RemarkName1,IsSale,PlaceID,IsCompo,IsStock,AlarmStock,IsDiscount,IsStop,IsSeason,IsService,IsMCount,IsShowClient,useYn,Stock)";
                    sqlCmd += "VALUES";
                    sqlCmd += "(@MenuID,@MenuName0,@MenuName1,@QueryID,@MenuImage,@ClassID,@UnitID,@SPrice,@CPrice,@MPrice,@Rate,@OrderID,@RemarkName0,@RemarkName1,@IsSale,@PlaceID,@IsCompo,@IsStock,@AlarmStock,@IsDiscount,@IsStop,@IsSeason,@IsService,@IsMCount,@IsShowClient,@useYn,@Stock)";

                    // The menu row is inserted before its component rows, with one INSERT per
                    // dtSub row.
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlCmd, paras);
                    for (int i = 0; i < dtSub.Rows.Count; i++)
                    {
                        InsertComposeRow(dtSub.Rows[i]);
                    }

                }
                else
                {
                    SQLiteParameter[] paras = new SQLiteParameter[7];
                    paras[0] = new SQLiteParameter("@MenuID", menuID_);
                    paras[1] = new SQLiteParameter("@MenuName0", txtName0.Text);
                    paras[2] = new SQLiteParameter("@MenuName1", txtName1.Text);
                    paras[3] = new SQLiteParameter("@QueryID", GetPYString(txtName0.Text));
                    paras[4] = new SQLiteParameter("@SPrice", txtSPrice.Text);
                    paras[5] = new SQLiteParameter("@CPrice", txtSPrice.Text);
                    paras[6] = new SQLiteParameter("@MPrice", txtSPrice.Text);
                    // For an existing menu, only the names, query code and prices change; the
                    // other columns keep their values.
                    sqlCmd = "UPDATE TBMenuList SET MenuName0=@MenuName0,MenuName1=@MenuName1,QueryID=@QueryID,SPrice=@SPrice,CPrice=@CPrice,MPrice=@MPrice WHERE MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlCmd, paras);
                    // All old component rows are deleted and dtSub is written back in full, so
                    // removed components disappear and changed quantities take their new values.
                    sqlCmd = "DELETE FROM TBMenuCompose WHERE MenuID=@MenuID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sqlCmd, new SQLiteParameter[] { new SQLiteParameter("@MenuID", menuID_) });
                    for (int i = 0; i < dtSub.Rows.Count; i++)
                    {
                        InsertComposeRow(dtSub.Rows[i]);
                    }
                }
                ShowMessge(6, "设定套餐成功！");
                // The form closes only after every statement has run; any exception leaves it open
                // and shows the error.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads menuID_ at call time, so it must run after menuID_ holds the final ID.
        /// </summary>
        private void InsertComposeRow(DataRow row)
        {
            SQLiteParameter[] paras = new SQLiteParameter[3];
            paras[0] = new SQLiteParameter("@MenuID", menuID_);
            paras[1] = new SQLiteParameter("@SubMenuID", row["SubMenuID"]);
            paras[2] = new SQLiteParameter("@Nums", row["Nums"]);
            sqlCmd = "INSERT INTO TBMenuCompose (MenuID,SubMenuID,Nums)VALUES(@MenuID,@SubMenuID,@Nums)";
            SqlHelper.ExecuteNonQuery(CommandType.Text, sqlCmd, paras);
        }

        #region 菜品拼音索引
        /// <summary>
        /// Builds a search code from a name. Printable ASCII characters (codes 33–126) and spaces
        /// are kept, full-width parentheses become ASCII ones, and every other character is
        /// replaced by the letter GetPYChar returns. For example, "A（1）" becomes "A(1)".
        /// </summary>
        public string GetPYString(string str)
        {
            string tempStr = "";

            foreach (char c in str)
            {
                if (((int)c >= 33 && (int)c <= 126) || c == ' ' || c == '（' || c == '）')
                {
                    // 65288 and 65289 are the code points of '（' and '）', which the outer
                    // condition already lets through.
                    if ((int)c == 65288 || (int)c == 65289)
                    {
                        if ((int)c == 65288) tempStr += "(";
                        if ((int)c == 65289) tempStr += ")";

                    }
                    else
                    {
                        tempStr += c.ToString();
                    }
                }
                else
                {
                    tempStr += GetPYChar(c.ToString());
                }
            }
            return tempStr;
        }

        /// <summary>
        /// Encodes the character with the platform's default encoding and combines the first two
        /// bytes as high × 256 + low; a single-byte result returns "*".
        /// </summary>
        public string GetPYChar(string c)
        {
            byte[] array = new byte[2];
            array = System.Text.Encoding.Default.GetBytes(c);
            if (array.Length < 2) return "*";
            int i = array[0] * 256 + array[1];

            // These four exact codes are all above 55290, so without these checks each would fall
            // through the ranges and return "*".
            if (i == 58557) return "H"; else if (i == 63182) return "X"; else if (i == 60105) return "S"; else if (i == 59627) return "H";
            // The thresholds ascend, so the first one the code falls below picks the letter: 45300
            // is not below 45253 but is below 45761, which gives "B". Codes under 45217, or 55290
            // and above, return "*".
            if (i < 45217) return "*";
            if (i < 45253) return "A";
            if (i < 45761) return "B";
            if (i < 46318) return "C";
            if (i < 46826) return "D";
            if (i < 47010) return "E";
            if (i < 47297) return "F";
            if (i < 47614) return "G";
            if (i < 48119) return "H";
            if (i < 49062) return "J";
            if (i < 49324) return "K";
            if (i < 49896) return "L";
            if (i < 50371) return "M";
            if (i < 50614) return "N";
            if (i < 50622) return "O";
            if (i < 50906) return "P";
            if (i < 51387) return "Q";
            if (i < 51446) return "R";
            if (i < 52218) return "S";
            if (i < 52698) return "T";
            if (i < 52980) return "W";
            if (i < 53689) return "X";
            if (i < 54481) return "Y";
            if (i < 55290) return "Z";
            return "*";
        }
        #endregion

        /// <summary>
        /// Mirrors the Chinese name into the foreign name on every change, so a different foreign
        /// name must be typed after the Chinese one.
        /// </summary>
        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            txtName1.Text = txtName0.Text;
        }


    }
}
