/*
 * Edits one department row in the TBPlace table through a WinForms dialog. An empty id creates a
 * new row; any other id updates the existing row. On load the Yes/No lists are bound first, the
 * stored record is read into the fields, the printer and delivery lists are built from the front
 * and output choices, and the record is read again so those lists show the stored values. The isF
 * field stays 0 through that sequence so the combo change handlers do not rebuild the lists
 * mid-load. Afterwards, changing either choice or closing the printer or delivery dialog rebuilds
 * them, and saving writes all nine columns with parameters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Function;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Properties;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public class PlaceS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        private ComboBox cmbConsume;
        private Label lbConsume;
        private Label lbOrder;
        private Label lbName1;
        private TextBox txtName1;
        private ComboBox cmbStock;
        private Label lbName0;
        private TextBox txtName0;
        private Label lbStock;
        private Label lbID;
        private NumTextBox txtID;
        private NumTextBox txtOrder;
        private ImageButton btnSave;
        private Label lbFront;
        private ComboBox cmbFront;
        private Button btnPrint;
        private ComboBox cmbPrint1;
        private ComboBox cmbPrint0;
        private Label lbPrint1;
        private Label lbPrint0;
        private Button btnDelivery;
        /// <summary>
        /// Load gate for the cmbFront and cmbConsume change handlers: 0 while PlaceS_Load binds and
        /// fills the combos, set to 1 once loading ends, so only later user changes call
        /// GetPrintInfo.
        /// </summary>
        private int isF = 0;

        /// <summary>
        /// Key of the department being edited; an empty string puts the form in create mode for
        /// GetPlaceInfo and btnSave_Click, and it is never reassigned after the constructor.
        /// </summary>
        private string id_ = "";

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The id is stored after InitializeComponent, so the controls exist before Load reads the
        /// record; GetLanguage runs on the form only when LANGUAGE_FLAG is "1".
        /// </summary>
        public PlaceS(string id)
        {
            InitializeComponent();

            if (TortaVo.RENRONIX.Common.Function.ParamInfo.LANGUAGE_FLAG == "1")
            {
                this.GetLanguage(this);
            }

            id_ = id;
        }

        /// <summary>
        /// The order matters: GetPlaceInfo sets SelectedIndex on the combos GetListInfo has just
        /// bound, and GetPrintInfo reads those indices to choose which lists to build. Any
        /// exception, including one rethrown from GetListInfo, is shown as a message box and leaves
        /// isF at 0.
        /// </summary>
        private void PlaceS_Load(object sender, EventArgs e)
        {
            try
            {
                this.GetListInfo();
                this.GetPlaceInfo();
                this.GetPrintInfo();
                // Once more, so that the stored printer and delivery are picked in the lists
                // GetPrintInfo has just built.
                this.GetPlaceInfo();
                // Set only after the loads finish, so the SelectedIndexChanged events raised by
                // binding and by setting indices above did not trigger GetPrintInfo.
                isF = 1;
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 读取部门信息
        /// </summary>
        private void GetPlaceInfo()
        {
            // Fills the fields from the TBPlace row whose PlaceID equals id_, or clears them for a
            // new department, and sets which controls are enabled or visible.
            StringBuilder strSql = new StringBuilder();

            try
            {
                //判断是否新增
                if (id_ == "")
                {
                    // Create mode: the code box is left editable so the user can type the new
                    // two-digit key (MaxLength is 2).
                    txtID.Text = "";
                    txtID.Enabled = true;
                    txtName0.Text = "";
                    txtName1.Text = "";
                    txtOrder.Text = "1";
                }
                else
                {
                    // Single quotes in the id are doubled so it stays one string literal; for
                    // example O'1 becomes 'O''1'.
                    strSql.Append("SELECT * FROM TBPlace WHERE PlaceID='" + id_.Replace("'", "''") + "'");
                    DataTable dtInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql.ToString());

                    if (dtInfo.Rows.Count > 0)
                    {
                        // Name0 is set before Name1 because txtName0_TextChanged copies Name0 into
                        // Name1; this order lets the stored Name1 overwrite the copy.
                        txtName0.Text = dtInfo.Rows[0]["PlaceName0"].ToString();
                        txtName1.Text = dtInfo.Rows[0]["PlaceName1"].ToString();

                        // Stored flag "1" selects the first Yes/No entry (index 0); anything else,
                        // including "0" or an empty value, selects index 1. btnSave_Click applies
                        // the inverse mapping.
                        if (dtInfo.Rows[0]["IsFront"].ToString() == "1")
                        {
                            cmbFront.SelectedIndex = 0;
                        }
                        else
                        {
                            cmbFront.SelectedIndex = 1;
                        }

                        if (dtInfo.Rows[0]["IsStock"].ToString() == "1")
                        {
                            cmbStock.SelectedIndex = 0;
                        }
                        else
                        {
                            cmbStock.SelectedIndex = 1;
                        }

                        if (dtInfo.Rows[0]["IsConsume"].ToString() == "1")
                        {
                            cmbConsume.SelectedIndex = 0;
                        }
                        else
                        {
                            cmbConsume.SelectedIndex = 1;
                        }

                        // These picks only match if GetPrintInfo has already filled the two lists,
                        // which is why PlaceS_Load calls this method a second time.
                        cmbPrint0.Text = dtInfo.Rows[0]["Print0"].ToString();
                        cmbPrint1.SelectedValue = dtInfo.Rows[0]["DeliveryID"].ToString();
                        txtOrder.Text = dtInfo.Rows[0]["OrderID"].ToString();

                    }
                    else
                    {
                        // No row for the given id: names are cleared and the order defaults to 1,
                        // but the id is still shown and locked below, so a later save runs the
                        // UPDATE branch.
                        txtName0.Text = "";
                        txtName1.Text = "";
                        txtOrder.Text = "1";
                    }

                    txtID.Text = id_;
                    // The key cannot change in edit mode; btnSave_Click uses id_, not txtID, in
                    // the WHERE clause.
                    txtID.Enabled = false;
                    //部门为01时，禁止修改
                    if (id_=="01")
                    {
                        // Department "01" keeps its names and front flag fixed; stock, order and
                        // output can still be edited.
                        txtName0.Enabled = false;
                        txtName1.Enabled = false;
                        cmbFront.Enabled = false;
                    }

                    // Index 1 means the department has no output, so the printer and delivery
                    // pickers are hidden.
                    if (cmbConsume.SelectedIndex == 1)
                    {
                        lbPrint0.Visible = false;
                        lbPrint1.Visible = false;
                        cmbPrint0.Visible = false;
                        cmbPrint1.Visible = false;
                        btnPrint.Visible = false;
                    }
                    else
                    {
                        lbPrint0.Visible = true;
                        lbPrint1.Visible = true;
                        cmbPrint0.Visible = true;
                        cmbPrint1.Visible = true;
                        btnPrint.Visible = true;
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 加载下拉列表信息
        /// </summary>
        private void GetListInfo()
        {
            // Binds the same Yes/No rows from TBComboList to the stock, output and front combos.
            // Errors are rethrown so PlaceS_Load reports them.
            StringBuilder strSql = new StringBuilder();

            try
            {
                // The display column is chosen by appending LANGUAGE_FLAG to ItemText and aliasing
                // the result back to ItemText; flag "1", for example, reads ItemText1 as ItemText.
                strSql.Append("SELECT ItemText" + ParamInfo.LANGUAGE_FLAG + " ItemText,ItemValue FROM TBComboList WHERE ListName='YesNo'");
                DataTable dtInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql.ToString());

                // Each combo gets its own copy of the table. Combos bound to one shared table
                // share a currency position, and picking Yes in one would move the other two as
                // well.
                cmbStock.DataSource = dtInfo.Copy();
                cmbStock.DisplayMember = "ItemText";
                cmbStock.ValueMember = "ItemValue";

                cmbConsume.DataSource = dtInfo.Copy();
                cmbConsume.DisplayMember = "ItemText";
                cmbConsume.ValueMember = "ItemValue";

                cmbFront.DataSource = dtInfo.Copy();
                cmbFront.DisplayMember = "ItemText";
                cmbFront.ValueMember = "ItemValue";
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
        /// <summary>
        /// 鼠标单击btnPrint按钮时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The printer list is rebuilt after the dialog closes with any result other than No.
            PrintM printM = new TortaVo.RENRONIX.IXVELIN.BaseInfo.PrintM();

            if (printM.ShowDialog() != System.Windows.Forms.DialogResult.No)
            {
                //读取打印机列表信息
                this.GetPrintInfo();
            }
        }
        /// <summary>
        /// 读取打印机列表
        /// </summary>
        private void GetPrintInfo()
        {
            // Rebuilds the printer (cmbPrint0) and delivery (cmbPrint1) lists from the current
            // front and output choices, and shows or hides them with their add buttons.
            StringBuilder strSql = new StringBuilder();

            try
            {

                // Output index 1 (No) hides everything, including btnDelivery, and leaves the
                // existing list data untouched.
                if (cmbConsume.SelectedIndex == 1)
                {
                    lbPrint0.Visible = false;
                    lbPrint1.Visible = false;
                    cmbPrint0.Visible = false;
                    cmbPrint1.Visible = false;
                    btnPrint.Visible = false;
                    btnDelivery.Visible = false;
                }
                else
                {
                    lbPrint0.Visible = true;
                    lbPrint1.Visible = true;
                    cmbPrint0.Visible = true;
                    cmbPrint1.Visible = true;
                    btnPrint.Visible = true;
                    btnDelivery.Visible = true;

                    DataTable dtInfo;
                    DataRow dr;
                    // Front index 0 (Yes): both queries filter on the key instead of reading every
                    // row. In both branches each list starts with an inserted row whose key is
                    // "0".
                    if (cmbFront.SelectedIndex == 0)
                    {
                        //后厨打印机
                        strSql.Append("SELECT PrintID,PrintName FROM TBPrint WHERE PrintID=''");
                        dtInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql.ToString());

                        // The local-print entry is inserted at position 0, so it is the first and
                        // default item in the printer list.
                        dr = dtInfo.NewRow();
                        dr[0] = "0";
                        dr[1] = "本地打印";
                        dtInfo.Rows.InsertAt(dr, 0);
                        dtInfo.AcceptChanges();

                        cmbPrint0.DataSource = dtInfo;
                        cmbPrint0.DisplayMember = "PrintName";
                        cmbPrint0.ValueMember = "PrintID";

                        //传菜部列表
                        strSql.Clear();
                        strSql.Append("SELECT DeliveryID,Name"+ParamInfo.LANGUAGE_FLAG +" Names FROM TBDelivery WHERE DeliveryID='0'");
                        dtInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql.ToString());

                        // The no-delivery entry has key "0", the same value btnSave_Click writes
                        // when output is off, so SelectedValue "0" below selects it.
                        dr = dtInfo.NewRow();
                        dr[0] = "0";
                        dr[1] = "没有传菜部";
                        dtInfo.Rows.InsertAt(dr, 0);

                        cmbPrint1.DataSource = dtInfo;
                        cmbPrint1.DisplayMember = "Names";
                        cmbPrint1.ValueMember = "DeliveryID";
                        // The delivery picker resets to the no-delivery entry on every rebuild; a
                        // stored DeliveryID is restored only by a later GetPlaceInfo call.
                        cmbPrint1.SelectedValue = "0";
                    }
                    else
                    {
                        //后厨打印机
                        strSql.Append("SELECT PrintID,PrintName FROM TBPrint");
                        // Non-front departments list every printer in TBPrint after the
                        // local-print entry.
                        dtInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql.ToString());

                        dr = dtInfo.NewRow();
                        dr[0] = "0";
                        dr[1] = "本地打印";
                        dtInfo.Rows.InsertAt(dr, 0);
                        dtInfo.AcceptChanges();

                        cmbPrint0.DataSource = dtInfo.Copy();
                        cmbPrint0.DisplayMember = "PrintName";
                        cmbPrint0.ValueMember = "PrintID";

                        //传菜部列表
                        strSql.Clear();
                        // The display column is chosen by LANGUAGE_FLAG and aliased to Names, as
                        // in GetListInfo.
                        strSql.Append("SELECT DeliveryID,Name" + ParamInfo.LANGUAGE_FLAG + " Names FROM TBDelivery");
                        dtInfo = SqlHelper.ExecuteTables(CommandType.Text, strSql.ToString());

                        dr = dtInfo.NewRow();
                        dr[0] = "0";
                        dr[1] = "没有传菜部";
                        dtInfo.Rows.InsertAt(dr, 0);

                        cmbPrint1.DataSource = dtInfo;
                        cmbPrint1.DisplayMember = "Names";
                        cmbPrint1.ValueMember = "DeliveryID";
                        cmbPrint1.SelectedValue = "0";
                    }
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Switching between front and non-front changes which printer and delivery rows are
        /// offered; isF keeps this from running during load.
        /// </summary>
        private void cmbFront_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if(isF==1)
                {
                    this.GetPrintInfo();
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Switching output on or off shows or hides the pickers and rebuilds them; isF keeps this
        /// from running during load.
        /// </summary>
        private void cmbConsume_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (isF == 1)
                {
                    this.GetPrintInfo();
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 鼠标单击btnSave按钮时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Validates the inputs, then inserts a new TBPlace row when id_ is empty or updates
            // the row keyed by id_ otherwise.
            StringBuilder strSql = new StringBuilder();

            try
            {
                // The checks run in order: a missing code stops the save, then a missing Chinese
                // name stops it, and only then is an empty foreign name filled from the Chinese
                // name.
                if (txtID.Text.Trim() == "")
                {
                    this.ShowMessge(8, "请输入部门代码(只能输入2位的数字)！");
                    txtID.Focus();
                    return;
                }
                else if (txtName0.Text.Trim() == "")
                {
                    this.ShowMessge(5, "请输入部门中文名称！");
                    txtName0.Focus();
                    return;
                }
                else if (txtName1.Text.Trim() == "")
                {
                    txtName1.Text = txtName0.Text;
                }
                // An empty order number is saved as 1, the same default GetPlaceInfo shows for new
                // records.
                if (txtOrder.Text.Trim() == "")
                {
                    txtOrder.Text = "1";
                }

                // Parameter slots 0–8 follow the column order of the INSERT statement; the UPDATE
                // uses all nine by name, with PlaceID only in its WHERE clause.
                SQLiteParameter[] parameters = new SQLiteParameter[9];

                if (id_.Trim() == "")
                {
                    parameters[0] = new SQLiteParameter("PlaceID", txtID.Text);
                    parameters[1] = new SQLiteParameter("PlaceName0", txtName0.Text);
                    parameters[2] = new SQLiteParameter("PlaceName1", txtName1.Text);

                    // Index 0 of each Yes/No combo is stored as "1" and any other index as "0",
                    // the inverse of GetPlaceInfo's mapping.
                    if (cmbFront.SelectedIndex == 0)
                    {
                        parameters[3] = new SQLiteParameter("IsFront", "1");
                    }
                    else
                    {
                        parameters[3] = new SQLiteParameter("IsFront", "0");
                    }

                    if (cmbStock.SelectedIndex == 0)
                    {
                        parameters[4] = new SQLiteParameter("IsStock", "1");
                    }
                    else
                    {
                        parameters[4] = new SQLiteParameter("IsStock", "0");
                    }

                    // The printer is stored by its display text and the delivery by its key. With
                    // output off, they are stored as an empty printer name and the "0" no-delivery
                    // key.
                    if (cmbConsume.SelectedIndex == 0)
                    {
                        parameters[5] = new SQLiteParameter("IsConsume", "1");
                        parameters[6] = new SQLiteParameter("Print0", cmbPrint0.Text);
                        parameters[7] = new SQLiteParameter("DeliveryID", cmbPrint1.SelectedValue);
                    }
                    else
                    {
                        parameters[5] = new SQLiteParameter("IsConsume", "0");
                        parameters[6] = new SQLiteParameter("Print0", "");
                        parameters[7] = new SQLiteParameter("DeliveryID", "0");
                    }

                    parameters[8] = new SQLiteParameter("OrderID", txtOrder.Text);

                    strSql.Append("INSERT INTO TBPlace (PlaceID,PlaceName0,PlaceName1,IsFront,IsStock,IsConsume,Print0,DeliveryID,OrderID)");
                    strSql.Append("VALUES(@PlaceID,@PlaceName0,@PlaceName1,@IsFront,@IsStock,@IsConsume,@Print0,@DeliveryID,@OrderID)");

                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
                    this.ShowMessge(6, "部门信息新建成功！");
                    // id_ is still empty, so this call clears the fields and keeps the form open
                    // in create mode for the next department.
                    this.GetPlaceInfo();
                }
                else
                {
                    parameters[0] = new SQLiteParameter("PlaceID", id_);
                    parameters[1] = new SQLiteParameter("PlaceName0", txtName0.Text);
                    parameters[2] = new SQLiteParameter("PlaceName1", txtName1.Text);

                    if (cmbFront.SelectedIndex == 0)
                    {
                        parameters[3] = new SQLiteParameter("IsFront", "1");
                    }
                    else
                    {
                        parameters[3] = new SQLiteParameter("IsFront", "0");
                    }

                    if (cmbStock.SelectedIndex == 0)
                    {
                        parameters[4] = new SQLiteParameter("IsStock", "1");
                    }
                    else
                    {
                        parameters[4] = new SQLiteParameter("IsStock", "0");
                    }

                    if (cmbConsume.SelectedIndex == 0)
                    {
                        parameters[5] = new SQLiteParameter("IsConsume", "1");
                        parameters[6] = new SQLiteParameter("Print0", cmbPrint0.Text);
                        parameters[7] = new SQLiteParameter("DeliveryID", cmbPrint1.SelectedValue);
                    }
                    else
                    {
                        parameters[5] = new SQLiteParameter("IsConsume", "0");
                        parameters[6] = new SQLiteParameter("Print0", "");
                        parameters[7] = new SQLiteParameter("DeliveryID", "0");
                    }

                    parameters[8] = new SQLiteParameter("OrderID", txtOrder.Text);

                    strSql.Append("UPDATE TBPlace SET ");
                    strSql.Append("PlaceName0=@PlaceName0,");
                    strSql.Append("PlaceName1=@PlaceName1,");
                    strSql.Append("IsFront=@IsFront,");
                    strSql.Append("IsStock=@IsStock,");
                    strSql.Append("IsConsume=@IsConsume,");
                    strSql.Append("Print0=@Print0,");
                    strSql.Append("DeliveryID=@DeliveryID,");
                    strSql.Append("OrderID=@OrderID ");
                    strSql.Append("WHERE PlaceID=@PlaceID");

                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, strSql.ToString(), parameters);
                    this.ShowMessge(6, "部门信息修改成功！");
                    // Edit mode closes the form after a successful update, while create mode stays
                    // open.
                    this.Close();
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDelivery_Click(object sender, EventArgs e)
        {
            try
            {
                TortaVo.RENRONIX.IXVELIN.BaseInfo.DeliveryM deliveryF = new DeliveryM();

                // ShowDialog returns a DialogResult whose name is not empty, so the lists are
                // rebuilt after the delivery dialog closes whatever its result.
                if (deliveryF.ShowDialog().ToString().Trim() != "")
                {
                    this.GetPrintInfo();
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus through the fields in this order: code, Chinese name, foreign
            // name, stock, front, order, output, printer, delivery, then the save button.
            if (e.KeyChar == '\r')
            {
                txtName0.Select();
            }
        }
        /// <summary>
        /// 面板文本框键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtName1.Select();
            }
        }
        /// <summary>
        /// 面板文本框键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtName1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbStock.Select();
            }
        }
        /// <summary>
        /// 下拉菜单键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbStock_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbFront.Select();
            }
        }
        /// <summary>
        /// 下拉菜单键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbFront_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                txtOrder.Select();
            }
        }
        /// <summary>
        /// 面板文本框键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtOrder_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Moving from the order number to the output combo, which comes before the printer
                // pickers, so the user can turn output off before reaching them.
                cmbConsume.Select();
            }
        }
        /// <summary>
        /// 下拉菜单键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbConsume_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbPrint0.Select();
            }
        }
        /// <summary>
        /// 下拉菜单键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPrint0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                cmbPrint1.Select();
            }
        }
        /// <summary>
        /// 下拉菜单键盘输入事件，处理输入回车
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPrint1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter on the delivery picker ends the chain on the save button; it only focuses
                // the button and does not click it.
                btnSave.Select();
            }
        }
        /// <summary>
        /// 鼠标离开btnPrint按钮时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            // The pointer leaving the button restores the subAdd0 image, undoing the subAdd1 image
            // set while it hovers.
            btnPrint.BackgroundImage = Resources.subAdd0;
        }
        /// <summary>
        /// 鼠标移动到btnPrint按钮上时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_MouseMove(object sender, MouseEventArgs e)
        {
            btnPrint.BackgroundImage = Resources.subAdd1;
        }

        /// <summary>
        /// Every change to the Chinese name overwrites the foreign name, so the foreign name has to
        /// be edited after the Chinese name is final.
        /// </summary>
        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            txtName1.Text = txtName0.Text;
        }
        /// <summary>
        /// 鼠标离开btnDelivery按钮时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelivery_MouseLeave(object sender, EventArgs e)
        {
            btnDelivery.BackgroundImage = Resources.subAdd0;
        }
        /// <summary>
        /// 鼠标移动到btnDelivery按钮上时发生
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelivery_MouseMove(object sender, MouseEventArgs e)
        {
            btnDelivery.BackgroundImage = Resources.subAdd1;
        }

        /// <summary>
        /// Disposes the designer component container, if one was created, before the base form
        /// releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and wires their handlers. The tab order follows the
        /// Enter chain through TabIndex 0 to 8, the printer and delivery pickers carry higher
        /// indices, and Load is hooked to PlaceS_Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlaceS));
            this.cmbConsume = new System.Windows.Forms.ComboBox();
            this.lbConsume = new System.Windows.Forms.Label();
            this.lbOrder = new System.Windows.Forms.Label();
            this.lbName1 = new System.Windows.Forms.Label();
            this.txtName1 = new System.Windows.Forms.TextBox();
            this.cmbStock = new System.Windows.Forms.ComboBox();
            this.lbName0 = new System.Windows.Forms.Label();
            this.txtName0 = new System.Windows.Forms.TextBox();
            this.lbStock = new System.Windows.Forms.Label();
            this.lbID = new System.Windows.Forms.Label();
            this.txtID = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.txtOrder = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.lbFront = new System.Windows.Forms.Label();
            this.cmbFront = new System.Windows.Forms.ComboBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.cmbPrint1 = new System.Windows.Forms.ComboBox();
            this.cmbPrint0 = new System.Windows.Forms.ComboBox();
            this.lbPrint1 = new System.Windows.Forms.Label();
            this.lbPrint0 = new System.Windows.Forms.Label();
            this.btnDelivery = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cmbConsume
            // 
            this.cmbConsume.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbConsume.FormattingEnabled = true;
            this.cmbConsume.Items.AddRange(new object[] {
            "58",
            "78"});
            this.cmbConsume.Location = new System.Drawing.Point(155, 188);
            this.cmbConsume.Name = "cmbConsume";
            this.cmbConsume.Size = new System.Drawing.Size(172, 20);
            this.cmbConsume.TabIndex = 6;
            this.cmbConsume.SelectedIndexChanged += new System.EventHandler(this.cmbConsume_SelectedIndexChanged);
            this.cmbConsume.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbConsume_KeyPress);
            // 
            // lbConsume
            // 
            this.lbConsume.Location = new System.Drawing.Point(4, 190);
            this.lbConsume.Name = "lbConsume";
            this.lbConsume.Size = new System.Drawing.Size(145, 15);
            this.lbConsume.TabIndex = 69;
            this.lbConsume.Text = "是否出品";
            this.lbConsume.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbOrder
            // 
            this.lbOrder.Location = new System.Drawing.Point(4, 160);
            this.lbOrder.Name = "lbOrder";
            this.lbOrder.Size = new System.Drawing.Size(145, 15);
            this.lbOrder.TabIndex = 68;
            this.lbOrder.Text = "顺序号";
            this.lbOrder.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbName1
            // 
            this.lbName1.Location = new System.Drawing.Point(3, 75);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new System.Drawing.Size(145, 15);
            this.lbName1.TabIndex = 65;
            this.lbName1.Text = "部门名称(外)";
            this.lbName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName1
            // 
            this.txtName1.AcceptsTab = true;
            this.txtName1.Location = new System.Drawing.Point(154, 73);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new System.Drawing.Size(173, 21);
            this.txtName1.TabIndex = 2;
            this.txtName1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName1_KeyPress);
            // 
            // cmbStock
            // 
            this.cmbStock.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStock.FormattingEnabled = true;
            this.cmbStock.Items.AddRange(new object[] {
            "58",
            "78"});
            this.cmbStock.Location = new System.Drawing.Point(155, 129);
            this.cmbStock.Name = "cmbStock";
            this.cmbStock.Size = new System.Drawing.Size(172, 20);
            this.cmbStock.TabIndex = 3;
            this.cmbStock.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbStock_KeyPress);
            // 
            // lbName0
            // 
            this.lbName0.Location = new System.Drawing.Point(3, 45);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new System.Drawing.Size(145, 15);
            this.lbName0.TabIndex = 62;
            this.lbName0.Text = "部门名称(中)";
            this.lbName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtName0
            // 
            this.txtName0.AcceptsTab = true;
            this.txtName0.Location = new System.Drawing.Point(154, 43);
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new System.Drawing.Size(173, 21);
            this.txtName0.TabIndex = 1;
            this.txtName0.TextChanged += new System.EventHandler(this.txtName0_TextChanged);
            this.txtName0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtName0_KeyPress);
            // 
            // lbStock
            // 
            this.lbStock.Location = new System.Drawing.Point(4, 131);
            this.lbStock.Name = "lbStock";
            this.lbStock.Size = new System.Drawing.Size(145, 15);
            this.lbStock.TabIndex = 60;
            this.lbStock.Text = "是否仓库";
            this.lbStock.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(3, 15);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(145, 15);
            this.lbID.TabIndex = 59;
            this.lbID.Text = "部门编码";
            this.lbID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(154, 13);
            this.txtID.MaxLength = 2;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(172, 21);
            this.txtID.TabIndex = 0;
            this.txtID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtID_KeyPress);
            // 
            // txtOrder
            // 
            this.txtOrder.Location = new System.Drawing.Point(155, 158);
            this.txtOrder.Name = "txtOrder";
            this.txtOrder.Size = new System.Drawing.Size(172, 21);
            this.txtOrder.TabIndex = 5;
            this.txtOrder.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOrder_KeyPress);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(240, 281);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // lbFront
            // 
            this.lbFront.Location = new System.Drawing.Point(4, 102);
            this.lbFront.Name = "lbFront";
            this.lbFront.Size = new System.Drawing.Size(145, 15);
            this.lbFront.TabIndex = 71;
            this.lbFront.Text = "是否吧台";
            this.lbFront.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbFront
            // 
            this.cmbFront.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFront.FormattingEnabled = true;
            this.cmbFront.Items.AddRange(new object[] {
            "58",
            "78"});
            this.cmbFront.Location = new System.Drawing.Point(155, 100);
            this.cmbFront.Name = "cmbFront";
            this.cmbFront.Size = new System.Drawing.Size(172, 20);
            this.cmbFront.TabIndex = 4;
            this.cmbFront.SelectedIndexChanged += new System.EventHandler(this.cmbFront_SelectedIndexChanged);
            this.cmbFront.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbFront_KeyPress);
            // 
            // btnPrint
            // 
            this.btnPrint.BackColor = System.Drawing.Color.Transparent;
            this.btnPrint.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.subAdd0;
            this.btnPrint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnPrint.FlatAppearance.BorderSize = 0;
            this.btnPrint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnPrint.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrint.Location = new System.Drawing.Point(330, 220);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(15, 15);
            this.btnPrint.TabIndex = 116;
            this.btnPrint.Tag = "添加打印机";
            this.btnPrint.UseVisualStyleBackColor = false;
            this.btnPrint.MouseLeave += new System.EventHandler(this.btnPrint_MouseLeave);
            this.btnPrint.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnPrint_MouseMove);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // cmbPrint1
            // 
            this.cmbPrint1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrint1.FormattingEnabled = true;
            this.cmbPrint1.Location = new System.Drawing.Point(155, 244);
            this.cmbPrint1.Name = "cmbPrint1";
            this.cmbPrint1.Size = new System.Drawing.Size(172, 20);
            this.cmbPrint1.TabIndex = 112;
            this.cmbPrint1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbPrint1_KeyPress);
            // 
            // cmbPrint0
            // 
            this.cmbPrint0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrint0.FormattingEnabled = true;
            this.cmbPrint0.Location = new System.Drawing.Point(155, 216);
            this.cmbPrint0.Name = "cmbPrint0";
            this.cmbPrint0.Size = new System.Drawing.Size(172, 20);
            this.cmbPrint0.TabIndex = 111;
            this.cmbPrint0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbPrint0_KeyPress);
            // 
            // lbPrint1
            // 
            this.lbPrint1.Location = new System.Drawing.Point(4, 250);
            this.lbPrint1.Name = "lbPrint1";
            this.lbPrint1.Size = new System.Drawing.Size(145, 15);
            this.lbPrint1.TabIndex = 115;
            this.lbPrint1.Text = "传菜部名称";
            this.lbPrint1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbPrint0
            // 
            this.lbPrint0.Location = new System.Drawing.Point(4, 221);
            this.lbPrint0.Name = "lbPrint0";
            this.lbPrint0.Size = new System.Drawing.Size(145, 15);
            this.lbPrint0.TabIndex = 114;
            this.lbPrint0.Text = "后厨打印机名称";
            this.lbPrint0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnDelivery
            // 
            this.btnDelivery.BackColor = System.Drawing.Color.Transparent;
            this.btnDelivery.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.subAdd0;
            this.btnDelivery.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnDelivery.FlatAppearance.BorderSize = 0;
            this.btnDelivery.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnDelivery.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnDelivery.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDelivery.Location = new System.Drawing.Point(330, 246);
            this.btnDelivery.Name = "btnDelivery";
            this.btnDelivery.Size = new System.Drawing.Size(15, 15);
            this.btnDelivery.TabIndex = 117;
            this.btnDelivery.Tag = "添加打印机";
            this.btnDelivery.UseVisualStyleBackColor = false;
            this.btnDelivery.MouseLeave += new System.EventHandler(this.btnDelivery_MouseLeave);
            this.btnDelivery.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnDelivery_MouseMove);
            this.btnDelivery.Click += new System.EventHandler(this.btnDelivery_Click);
            // 
            // PlaceS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 326);
            this.Controls.Add(this.btnDelivery);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.cmbPrint1);
            this.Controls.Add(this.cmbPrint0);
            this.Controls.Add(this.lbPrint1);
            this.Controls.Add(this.lbPrint0);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtOrder);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.cmbFront);
            this.Controls.Add(this.lbFront);
            this.Controls.Add(this.cmbConsume);
            this.Controls.Add(this.lbConsume);
            this.Controls.Add(this.lbOrder);
            this.Controls.Add(this.lbName1);
            this.Controls.Add(this.txtName1);
            this.Controls.Add(this.cmbStock);
            this.Controls.Add(this.lbName0);
            this.Controls.Add(this.txtName0);
            this.Controls.Add(this.lbStock);
            this.Controls.Add(this.lbID);
            this.Name = "PlaceS";
            this.Text = "部门管理";
            this.Load += new System.EventHandler(this.PlaceS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
