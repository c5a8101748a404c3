/*
 * A WinForms dialog that creates or edits one row of TBTableArea. Each row holds two area names,
 * an order number and a comma-joined list of PlaceID values picked in a checked list. On load,
 * GetPlaceInfo binds the list to TBPlace rows with IsFront='1'; when an ID was passed in, the form
 * then reads that area and checks the entries whose PlaceID is stored on it. Saving validates the
 * inputs, joins the checked IDs, and runs an INSERT when the ID is empty or an UPDATE otherwise,
 * setting ParamInfo.ADMIN_CHANGE to "1" after either.
 */
namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    using TortaVo.RENRONIX.Common.Controls;
    using TortaVo.RENRONIX.Common.Function;
    using TortaVo.RENRONIX.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Data.SQLite;
    using System.Data;

    public class AreaS : BaseForm
    {
        /// <summary>
        /// Shared by load, GetPlaceInfo and save, each of which overwrites it before running its
        /// query.
        /// </summary>
        string commandText = "";
        GlovalFunction DbHelper = new GlovalFunction();
        private IContainer components = null;
        /// <summary>
        /// An empty string means a new area is being created; any other value is the AreaID to
        /// edit.
        /// </summary>
        private string id_ = "";
        private Label lbOrder;
        private TextBox txtName1;
        private TextBox txtName0;
        private Label lbName1;
        private Label lbName0;
        private NumTextBox txtOrder;
        private ImageButton btnSave;
        private Button btnPlace;
        private Label lbPlace;
        private CheckedListBox cmbPlace;

        public AreaS(string id)
        {
            this.InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            {
                this.GetLanguage(this);
            }
            this.id_ = id;
        }

        private void AreaS_Load(object sender, EventArgs e)
        {
            try
            {
                int i = 0;
                // Clears any checks left from an earlier binding before the list is rebound.
                for (i = 0; i < cmbPlace.Items.Count; i++)
                {
                    cmbPlace.SetItemChecked(i, false);
                }
                this.GetPlaceInfo();

                // With no front places to choose from, saving is disabled and the fields are left
                // unset, since a save needs at least one checked place.
                if (cmbPlace.Items.Count == 0)
                {
                    btnSave.Enabled = false;
                    return;
                }

                if (this.id_ == "")
                {
                    this.txtName0.Text = "";
                    this.txtName1.Text = "";
                    this.txtOrder.Text = "1";
                }
                else
                {
                    long areaId;
                    // If parsing fails, areaId stays 0, so the concatenated query holds only the
                    // parsed number.
                    long.TryParse(this.id_, out areaId);
                    this.commandText = "SELECT * FROM TBTableArea WHERE AreaID=" + areaId.ToString();
                    DataTable table = SqlHelper.ExecuteTables(CommandType.Text, this.commandText);
                    if (table.Rows.Count > 0)
                    {
                        // Setting txtName0 fires txtName0_TextChanged, which copies it into
                        // txtName1, so the stored AreaName1 must be assigned after it, not before.
                        this.txtName0.Text = table.Rows[0]["AreaName0"].ToString();
                        this.txtName1.Text = table.Rows[0]["AreaName1"].ToString();
                        this.txtOrder.Text = table.Rows[0]["OrderID"].ToString();

                        // A stored value such as "2,5,7" splits into three IDs; an empty column
                        // yields a single empty string.
                        string[] pid = table.Rows[0]["PlaceID"].ToString().Split(',');
                        if (pid.Length > 0)
                        {
                            for (i = 0; i < pid.Length; i++)
                            {
                                // Each stored ID is compared as text with the PlaceID of every
                                // row, so the list must already be bound by GetPlaceInfo; the
                                // matching row's index is then checked.
                                for (int j = 0; j < cmbPlace.Items.Count; j++)
                                {
                                    DataRowView row = cmbPlace.Items[j] as DataRowView;
                                    if (row != null && row["PlaceID"].ToString() == pid[i].Trim())
                                    {
                                        cmbPlace.SetItemChecked(j, true);
                                    }
                                }
                            }
                        }
                    }
                }
                this.txtName0.Select();
            }
            catch (Exception exception)
            {
                // Any failure, including the rethrow from GetPlaceInfo, is only reported and the
                // form stays open.
                MessageBox.Show(exception.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void GetPlaceInfo()
        {
            try
            {
                // LANGUAGE_FLAG picks the name column; for example, flag "1" reads PlaceName1. The
                // alias keeps the column called PlaceName so DisplayMember never changes.
                commandText = "SELECT PlaceID,PlaceName" + ParamInfo.LANGUAGE_FLAG + " PlaceName FROM TBPlace WHERE IsFront='1'";
                this.cmbPlace.DataSource = SqlHelper.ExecuteTables(CommandType.Text, commandText);
                this.cmbPlace.DisplayMember = "PlaceName";
                this.cmbPlace.ValueMember = "PlaceID";
            }
            catch
            {
                // The original error and its message are dropped here, so the caller sees only a
                // generic exception.
                throw new Exception();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.txtName0.Text.Trim() == "")
                {
                    this.ShowMessge(5, "请输入中文区域名称！");
                    this.txtName0.Focus();
                    return;
                }
                if (this.txtName1.Text.Trim() == "")
                {
                    // An empty foreign name falls back to the Chinese name.
                    this.txtName1.Text = this.txtName0.Text;
                }
                // A non-numeric order is reset to "1" and the save stops without a message, so the
                // user must click again.
                if (!DbHelper.IsNnumeric(this.txtOrder.Text))
                {
                    this.txtOrder.Text = "1";
                    return;
                }
                string str = "";
                for (int i = 0; i < cmbPlace.Items.Count; i++)
                {
                    if (this.cmbPlace.GetItemChecked(i))
                    {
                        this.cmbPlace.SelectedIndex = i;
                        str += this.cmbPlace.SelectedValue.ToString() + ",";
                    }
                }

                if (str.Trim() == "")
                {
                    this.ShowMessge(20, "请选择吧台信息！");
                    return;
                }
                else
                {
                    // Removes the trailing comma left by the loop.
                    str = str.Substring(0, str.Length - 1);
                }

                SQLiteParameter[] parameterValues;
                if (this.id_ == "")
                {
                    parameterValues = new SQLiteParameter[] { 
                new SQLiteParameter("@AreaName0", this.txtName0.Text), 
                new SQLiteParameter("@AreaName1", this.txtName1.Text), 
                new SQLiteParameter("@OrderID", this.txtOrder.Text),
                new SQLiteParameter("@PlaceID", str)
            };

                    this.commandText = "INSERT INTO TBTableArea (AreaName0,AreaName1,OrderID,PlaceID)VALUES(@AreaName0,@AreaName1,@OrderID,@PlaceID)";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, this.commandText, parameterValues);
                    ParamInfo.ADMIN_CHANGE = "1";
                    this.ShowMessge(6, "区域信息新建成功！");
                    // After an insert the dialog stays open for the next area. Clearing txtName0
                    // also clears txtName1 through TextChanged.
                    this.txtName0.Text = "";
                    this.txtName1.Text = "";
                    // Moves the order number on by one, for example from 4 to 5.
                    this.txtOrder.Text = Convert.ToInt32((int)(Convert.ToInt32(this.txtOrder.Text) + 1)).ToString();
                    this.txtName0.Focus();
                }
                else
                {
                    parameterValues = new SQLiteParameter[] { new SQLiteParameter("@AreaID", this.id_), 
                new SQLiteParameter("@AreaName0", this.txtName0.Text), 
                new SQLiteParameter("@AreaName1", this.txtName1.Text), 
                new SQLiteParameter("@OrderID", this.txtOrder.Text),
                new SQLiteParameter("@PlaceID", str)};

                    this.commandText = "UPDATE TBTableArea SET AreaName0=@AreaName0,AreaName1=@AreaName1,OrderID=@OrderID,PlaceID=@PlaceID WHERE AreaID=@AreaID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, this.commandText, parameterValues);
                    ParamInfo.ADMIN_CHANGE = "1";
                    // The edit path closes the form first and only then shows the confirmation.
                    this.Close();
                    this.ShowMessge(6, "区域信息修改成功！");
                    
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Builds the layout and wires the Enter-key, text-change, load, save and place-button
        /// handlers; btnPlace is created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(AreaS));
            this.lbOrder = new Label();
            this.txtName1 = new TextBox();
            this.txtName0 = new TextBox();
            this.lbName1 = new Label();
            this.lbName0 = new Label();
            this.txtOrder = new NumTextBox();
            this.btnSave = new ImageButton();
            this.btnPlace = new System.Windows.Forms.Button();
            this.lbPlace = new System.Windows.Forms.Label();
            this.cmbPlace = new System.Windows.Forms.CheckedListBox();
            base.SuspendLayout();
            this.lbOrder.Location = new Point(3, 0x4b);
            this.lbOrder.Name = "lbOrder";
            this.lbOrder.Size = new Size(0x91, 15);
            this.lbOrder.TabIndex = 0x20;
            this.lbOrder.Text = "顺序号";
            this.lbOrder.TextAlign = ContentAlignment.MiddleRight;
            this.txtName1.Location = new Point(0xa1, 0x2b);
            this.txtName1.Name = "txtName1";
            this.txtName1.Size = new Size(0xad, 0x15);
            this.txtName1.TabIndex = 0x1f;
            this.txtName1.KeyPress += new KeyPressEventHandler(this.txtName1_KeyPress);
            this.txtName0.Location = new Point(0xa1, 13);
            this.txtName0.Name = "txtName0";
            this.txtName0.Size = new Size(0xad, 0x15);
            this.txtName0.TabIndex = 30;
            this.txtName0.TextChanged += new EventHandler(this.txtName0_TextChanged);
            this.txtName0.KeyPress += new KeyPressEventHandler(this.txtName0_KeyPress);
            this.lbName1.Location = new Point(3, 0x2d);
            this.lbName1.Name = "lbName1";
            this.lbName1.Size = new Size(0x91, 15);
            this.lbName1.TabIndex = 29;
            this.lbName1.Text = "区域名称(外)";
            this.lbName1.TextAlign = ContentAlignment.MiddleRight;
            this.lbName0.Location = new Point(3, 15);
            this.lbName0.Name = "lbName0";
            this.lbName0.Size = new Size(0x91, 15);
            this.lbName0.TabIndex = 28;
            this.lbName0.Text = "区域名称(中)";
            this.lbName0.TextAlign = ContentAlignment.MiddleRight;
            this.txtOrder.Location = new Point(0xa1, 0x49);
            this.txtOrder.Name = "txtOrder";
            this.txtOrder.Size = new Size(0xad, 0x15);
            this.txtOrder.TabIndex = 34;
            this.txtOrder.KeyPress += new KeyPressEventHandler(this.txtOrder_KeyPress);
            this.btnSave.BackColor = Color.Transparent;
            this.btnSave.BackgroundImage = (Image) manager.GetObject("btnSave.BackgroundImage");
            this.btnSave.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnSave.FlatStyle = FlatStyle.Flat;
            this.btnSave.ForeColor = Color.White;
            this.btnSave.Location = new System.Drawing.Point(0xf7, 0x10f);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(0x57, 0x1d);
            this.btnSave.TabIndex = 35;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnPlace.BackColor = Color.Transparent;
            this.btnPlace.BackgroundImage = Resources.subAdd0;
            this.btnPlace.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnPlace.FlatAppearance.BorderSize = 0;
            this.btnPlace.FlatAppearance.MouseDownBackColor = Color.Transparent;
            this.btnPlace.FlatAppearance.MouseOverBackColor = Color.Transparent;
            this.btnPlace.FlatStyle = FlatStyle.Flat;
            this.btnPlace.Location = new Point(340, 109);
            this.btnPlace.Name = "btnPlace";
            this.btnPlace.Size = new Size(15, 15);
            this.btnPlace.TabIndex = 116;
            this.btnPlace.Tag = "添加打印机";
            this.btnPlace.UseVisualStyleBackColor = false;
            this.btnPlace.Visible = false;
            this.btnPlace.MouseLeave += new EventHandler(this.btnPlace_MouseLeave);
            this.btnPlace.MouseMove += new MouseEventHandler(this.btnPlace_MouseMove);
            this.btnPlace.Click += new EventHandler(this.btnPlace_Click);
            this.lbPlace.Location = new Point(10, 109);
            this.lbPlace.Name = "lbPlace";
            this.lbPlace.Size = new Size(0x91, 15);
            this.lbPlace.TabIndex = 115;
            this.lbPlace.Text = "所属收银台";
            this.lbPlace.TextAlign = ContentAlignment.MiddleRight;
            this.cmbPlace.FormattingEnabled = true;
            this.cmbPlace.Location = new System.Drawing.Point(0xa1, 106);
            this.cmbPlace.Name = "cmbPlace";
            this.cmbPlace.Size = new System.Drawing.Size(0xad, 148);
            this.cmbPlace.TabIndex = 117;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(0x180, 0x138);
            base.Controls.Add(this.cmbPlace);
            base.Controls.Add(this.btnPlace);
            base.Controls.Add(this.lbPlace);
            base.Controls.Add(this.btnSave);
            base.Controls.Add(this.txtOrder);
            base.Controls.Add(this.lbOrder);
            base.Controls.Add(this.txtName1);
            base.Controls.Add(this.txtName0);
            base.Controls.Add(this.lbName1);
            base.Controls.Add(this.lbName0);
            base.Name = "AreaS";
            this.Text = "房台区域管理";
            base.Load += new EventHandler(this.AreaS_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void txtName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter moves focus from the Chinese name to the foreign name.
            if (e.KeyChar == '\r')
            {
                this.txtName1.Select();
            }
        }

        private void txtName1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter moves focus from the foreign name to the order box.
                this.txtOrder.Select();
            }
        }

        private void txtOrder_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                // Enter moves focus from the order box to the save button.
                this.btnSave.Select();
            }
        }

        private void txtName0_TextChanged(object sender, EventArgs e)
        {
            // Every edit of the Chinese name overwrites the foreign name, so a distinct foreign
            // name has to be typed after the Chinese one.
            this.txtName1.Text = this.txtName0.Text;
        }

        private void btnPlace_Click(object sender, EventArgs e)
        {
            // Opens PlaceS with an empty ID and rebinds the place list unless the dialog returns
            // No.
            if (new PlaceS("").ShowDialog() != DialogResult.No)
            {
                this.GetPlaceInfo();
            }
        }

        private void btnPlace_MouseLeave(object sender, EventArgs e)
        {
            // Restores the normal image when the pointer leaves the button.
            this.btnPlace.BackgroundImage = Resources.subAdd0;
        }

        private void btnPlace_MouseMove(object sender, MouseEventArgs e)
        {
            // Shows the hover image while the pointer moves over the button.
            this.btnPlace.BackgroundImage = Resources.subAdd1;
        }
    }
}
