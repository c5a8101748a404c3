/*
 * Shows a small dialog that creates or edits one row of TBMenuClass, a two-level category table in
 * which a top-level category is its own parent (ClassID equal to ParentID). The constructor stores
 * the parent id and the row id. On Load the form fills the parent combo first, then fills the name
 * and order fields from those ids. Saving reads the parent back from the combo, then either
 * inserts a new row and clears the fields for another entry, or updates the existing row and
 * closes. The sql field is shared by the load and save steps, and each one overwrites it before
 * use.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TortaVo.RENRONIX.Common.Function;
using TortaVo.RENRONIX.Common.Controls;

using System.Data.SQLite;
using System.Data;

namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public class ClassS : BaseForm
    {
        /// <summary>
        /// Message type codes passed to ShowMessge together with the text: 1 after a successful
        /// insert or update, 2 when the first name field is empty.
        /// </summary>
        class MSGTPSYSTEM { public const int 操作成功 = 1, 类别名称不能为空 = 2; }
        string sql = "";
        #region - layout -
        private System.Windows.Forms.Label lbClassName0;
        private System.Windows.Forms.TextBox txtClassName0;
        private System.Windows.Forms.TextBox txtClassName1;
        private System.Windows.Forms.Label lbClassName1;
        private System.Windows.Forms.Label lbOrderID;
        private NumTextBox txtOrderID;
        private ImageButton btnSave;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbClass;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region - variable -
        /// <summary>
        /// Parent category id; empty means top level or no parent given. SaveData overwrites it
        /// from the combo selection.
        /// </summary>
        private string id0_ = "";
        /// <summary>
        /// ClassID of the row being edited; empty means a new row will be inserted.
        /// </summary>
        private string id1_ = "";
        #endregion

        #region - init -
        /// <summary>
        /// Both ids are only stored here; they are read when the Load event fires, after the
        /// controls exist.
        /// </summary>
        public ClassS(string id0, string id1)
        {
            InitializeComponent();
            if (ParamInfo.LANGUAGE_FLAG == "1")
            { GetLanguage(this); }
            this.id0_ = id0;
            this.id1_ = id1;
        }

        /// <summary>
        /// 窗体载入时执行
        /// </summary>
        private void ClassS_Load(object sender, EventArgs e)
        {
            try
            {
                // The combo is filled before the fields. GetClassInfo does not touch the combo,
                // but SaveData later reads the parent only from it.
                GetClassList();

                GetClassInfo();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 获得商品大类
        /// </summary>
        private void GetClassList()
        {
            // The name column read depends on the language flag and is aliased to ClassName, so
            // DisplayMember stays fixed; for example flag "1" reads ClassName1. Only self-parented
            // rows with UseYn 0 are listed, and ClassID 1 and 2 are left out.
            string sql = "SELECT ClassID,ClassName" + ParamInfo.LANGUAGE_FLAG +
                " ClassName FROM TBMenuClass WHERE ClassID=ParentID AND UseYn=0 AND ClassID<>1 AND  ClassID<>2 ORDER BY OrderID";
            DataTable table = SqlHelper.ExecuteTables(CommandType.Text, sql);
            
            // A placeholder row with ClassID "0" goes first so that a category can be top level;
            // SaveData turns "0" back into an empty parent id.
            DataRow dr = table.NewRow();
            dr[0] = "0";
            dr[1] = "没有大类";
            table.Rows.InsertAt(dr,0);

            cmbClass.DataSource = table;
            cmbClass.DisplayMember = "ClassName";
            cmbClass.ValueMember = "ClassID";

            if (id0_ != "")
            {
                // Preselects the given parent; if no row matches, the combo keeps its default
                // selection.
                DataRow[] dt = table.Select("ClassID=" + id0_);

                if (dt.Length > 0)
                {
                    cmbClass.SelectedIndex = table.Rows.IndexOf(dt[0]);
                }
            }
        }

        /// <summary>
        /// 获得类别资料
        /// </summary>
        private void GetClassInfo()
        {
            try
            {
                // Picks the row by ClassID id1_ and ParentID. With no parent given, the row is
                // looked up as self-parented, so both parameters are id1_; for example id0_ "" and
                // id1_ "7" query ClassID 7 with ParentID 7. With no id1_, the fields are reset for
                // a new entry.
                if (id0_.Trim() == "")
                {
                    if (id1_.Trim() == "")
                    {
                        txtClassName0.Text = "";
                        txtClassName1.Text = "";
                        txtOrderID.Text = "1";
                    }
                    else
                    {
                        sql = "SELECT ClassName0,ClassName1,Flag,OrderID FROM TBMenuClass WHERE ClassID=@ClassID AND ParentID=@ParentID";
                        SQLiteParameter[] para = new SQLiteParameter[2];
                        para[0] = new SQLiteParameter("@ClassID", id1_.Trim());
                        para[1] = new SQLiteParameter("@ParentID", id1_.Trim());
                        using (SQLiteDataReader dr = SqlHelper.ExecuteReader(CommandType.Text, sql, para))
                        {
                            while (dr.Read())
                            {
                                // Name0 must be set before name1. Setting txtClassName0 fires
                                // TextChanged, which copies it into txtClassName1, and the next
                                // line then replaces that copy with the stored value.
                                txtClassName0.Text = dr.GetString(0);
                                txtClassName1.Text = dr.GetString(1);
                                txtOrderID.Text = dr.GetInt32(3).ToString();
                                // Flag 0 locks all three fields so the row cannot be edited,
                                // though the combo stays enabled; any other value unlocks them.
                                if (dr.GetInt32(2).ToString() == "0")
                                {
                                    this.txtClassName0.Enabled = false;
                                    this.txtClassName1.Enabled = false;
                                    this.txtOrderID.Enabled = false;
                                }
                                else
                                {
                                    this.txtClassName0.Enabled = true;
                                    this.txtClassName1.Enabled = true;
                                    this.txtOrderID.Enabled = true;
                                }
                            }
                        }
                    }
                }
                else
                {

                    // With a parent given, the row is looked up under that parent; the field order
                    // and Flag handling match the branch above.
                    if (id1_.Trim() == "")
                    {
                        txtClassName0.Text = "";
                        txtClassName1.Text = "";
                        txtOrderID.Text = "1";
                    }
                    else
                    {
                        sql = "SELECT ClassName0,ClassName1,Flag,OrderID FROM TBMenuClass WHERE ClassID=@ClassID AND ParentID=@ParentID";
                        SQLiteParameter[] para = new SQLiteParameter[2];
                        para[0] = new SQLiteParameter("@ClassID", id1_.Trim());
                        para[1] = new SQLiteParameter("@ParentID", id0_.Trim());
                        using (SQLiteDataReader dr = SqlHelper.ExecuteReader(CommandType.Text, sql, para))
                        {
                            while (dr.Read())
                            {
                                txtClassName0.Text = dr.GetString(0);
                                txtClassName1.Text = dr.GetString(1);
                                txtOrderID.Text = dr.GetInt32(3).ToString();

                                if (dr.GetInt32(2).ToString() == "0")
                                {
                                    this.txtClassName0.Enabled = false;
                                    this.txtClassName1.Enabled = false;
                                    this.txtOrderID.Enabled = false;
                                }
                                else
                                {
                                    this.txtClassName0.Enabled = true;
                                    this.txtClassName1.Enabled = true;
                                    this.txtOrderID.Enabled = true;
                                }

                            }

                        }

                    }



                }
   
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        #endregion

        #region - button event -
        /// <summary>
        /// Whenever the save button takes focus, focus is sent back to the first name field. Saving
        /// therefore happens by a click or by pressing Enter in txtOrderID.
        /// </summary>
        private void btnSave_Enter(object sender, EventArgs e)
        {
            this.txtClassName0.Focus();
        }

        /// <summary>
        /// 按“保存”时保存数据
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                this.SaveData();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        private void SaveData()
        {
            try
            {
                // Only the first name is required; an empty second name takes the first name's
                // text.
                if (this.txtClassName0.Text.Trim() == "")
                {
                    ShowMessge(MSGTPSYSTEM.类别名称不能为空, "请输入中文分类名称！");
                    this.txtClassName0.Focus();
                    return;
                }
                if (this.txtClassName1.Text.Trim() == "")
                {
                    this.txtClassName1.Text = this.txtClassName0.Text;
                }

                // Non-numeric order text falls back to 1.
                int orderID = 1;
                if (!int.TryParse(this.txtOrderID.Text, out orderID))
                {
                    orderID = 1;
                }

                // The combo is the only source of the parent on save: the placeholder "0" means
                // top level and is stored as an empty id0_.
                if (this.cmbClass.SelectedValue.ToString() == "0")
                {
                    id0_ = "";
                }
                else
                {
                    id0_ = this.cmbClass.SelectedValue.ToString();
                }

                if (id1_.Trim() == "")
                {
                    SQLiteParameter[] para = new SQLiteParameter[6];
                    para[0] = new SQLiteParameter("@ClassName0", this.txtClassName0.Text);
                    para[1] = new SQLiteParameter("@ClassName1", this.txtClassName1.Text);
                    para[2] = new SQLiteParameter("@ParentID", id0_.Trim());
                    // New rows get Flag 1, which leaves them editable when reopened, and UseYn 0,
                    // which GetClassList requires.
                    para[3] = new SQLiteParameter("@Flag", "1");
                    para[4] = new SQLiteParameter("@OrderID", orderID.ToString());
                    para[5] = new SQLiteParameter("@UseYn", "0");

                    // A new top-level row is inserted with an empty ParentID. The highest ClassID
                    // is then read back as the new row, and its ParentID is set to itself, so
                    // GetClassList lists it as top level.
                    if (id0_.Trim()=="")
                    {
                        sql = "INSERT INTO TBMenuClass (ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn)"
                        + "VALUES(@ClassName0,@ClassName1,@ParentID,@Flag,@OrderID,@UseYn); ";
                        sql += "select ClassID from [TBMenuClass] order by ClassID desc limit 1;";                       
                        string ClassID = SqlHelper.ExecuteScalar(CommandType.Text, sql, para).ToString();

                        sql = " UPDATE TBMenuClass SET ParentID=@ClassID WHERE ClassID=@ClassID";
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, new SQLiteParameter("@ClassID", ClassID));
                    }
                    else
                    {
                        sql = "INSERT INTO TBMenuClass (ClassName0,ClassName1,ParentID,Flag,OrderID,UseYn)"
                                + "VALUES(@ClassName0,@ClassName1,@ParentID,@Flag,@OrderID,@UseYn) ";
                        // A child row keeps the selected parent as its ParentID and needs no
                        // follow-up update.
                        SqlHelper.ExecuteNonQuery(CommandType.Text, sql, para);

                    }
                    ShowMessge(MSGTPSYSTEM.操作成功, "商品分类信息新建成功！");

                    // After an insert the form stays open and resets for the next entry; id1_
                    // stays empty, so the next save inserts again.
                    this.txtClassName0.Text = "";
                    this.txtClassName1.Text = "";
                    this.txtOrderID.Text = "1";
                    this.txtClassName0.Focus();

                }
                else
                {
                    // Editing with the placeholder chosen makes the row its own parent, which
                    // means top level; for example id1_ "7" saves ParentID 7.
                    if (id0_ == "")
                    {
                        id0_ = id1_;
                    }

                    SQLiteParameter[] para = new SQLiteParameter[5];
                    para[0] = new SQLiteParameter("@ClassID", id1_.Trim());
                    para[1] = new SQLiteParameter("@ClassName0", this.txtClassName0.Text);
                    para[2] = new SQLiteParameter("@ClassName1", this.txtClassName1.Text);
                    para[3] = new SQLiteParameter("@OrderID", orderID.ToString());
                    para[4] = new SQLiteParameter("@ParentID", id0_.Trim());

                    sql = "UPDATE TBMenuClass SET ParentID=@ParentID,ClassName0=@ClassName0,"
                        + "ClassName1=@ClassName1,OrderID=@OrderID WHERE ClassID=@ClassID";
                    SqlHelper.ExecuteNonQuery(CommandType.Text, sql, para);

                    ShowMessge(MSGTPSYSTEM.操作成功, "商品分类信息修改成功！");
                    // The edit dialog closes after one update.
                    this.Close();

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Enter (char 13) moves from each field to the next; in txtOrderID it saves directly.
        /// </summary>
        private void txtClassName0_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.txtClassName1.Focus();
            }
        }
        private void txtClassName1_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                this.txtOrderID.Focus();
            }
        }
        private void txtOrderID_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                // SaveData catches and shows its own errors, so none escape this handler.
                this.SaveData();
            }
        }

        /// <summary>
        /// Every change to the first name overwrites the second, so a typed second name is replaced
        /// if the first name is edited afterwards.
        /// </summary>
        private void txtClassName0_TextChanged(object sender, EventArgs e)
        {
            this.txtClassName1.Text = this.txtClassName0.Text;
        }
        #endregion

        #region - Layout-Dispose -
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only during explicit disposal, then lets the base
            // form finish.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the Load, save, key and text handlers; txtOrderID starts
        /// at "1", the same value the code resets it to elsewhere.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassS));
            this.lbClassName0 = new System.Windows.Forms.Label();
            this.txtClassName0 = new System.Windows.Forms.TextBox();
            this.txtClassName1 = new System.Windows.Forms.TextBox();
            this.lbClassName1 = new System.Windows.Forms.Label();
            this.lbOrderID = new System.Windows.Forms.Label();
            this.txtOrderID = new TortaVo.RENRONIX.Common.Controls.NumTextBox();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbClass = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lbClassName0
            // 
            this.lbClassName0.Location = new System.Drawing.Point(-3, 57);
            this.lbClassName0.Name = "lbClassName0";
            this.lbClassName0.Size = new System.Drawing.Size(145, 15);
            this.lbClassName0.TabIndex = 28;
            this.lbClassName0.Text = "分类名称(中)";
            this.lbClassName0.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtClassName0
            // 
            this.txtClassName0.Location = new System.Drawing.Point(148, 51);
            this.txtClassName0.Name = "txtClassName0";
            this.txtClassName0.Size = new System.Drawing.Size(158, 21);
            this.txtClassName0.TabIndex = 1;
            this.txtClassName0.TextChanged += new System.EventHandler(this.txtClassName0_TextChanged);
            this.txtClassName0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtClassName0_KeyPress);
            // 
            // txtClassName1
            // 
            this.txtClassName1.Location = new System.Drawing.Point(148, 80);
            this.txtClassName1.Name = "txtClassName1";
            this.txtClassName1.Size = new System.Drawing.Size(158, 21);
            this.txtClassName1.TabIndex = 2;
            this.txtClassName1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtClassName1_KeyPress);
            // 
            // lbClassName1
            // 
            this.lbClassName1.Location = new System.Drawing.Point(-3, 86);
            this.lbClassName1.Name = "lbClassName1";
            this.lbClassName1.Size = new System.Drawing.Size(145, 15);
            this.lbClassName1.TabIndex = 30;
            this.lbClassName1.Text = "分类名称(外)";
            this.lbClassName1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbOrderID
            // 
            this.lbOrderID.Location = new System.Drawing.Point(-3, 112);
            this.lbOrderID.Name = "lbOrderID";
            this.lbOrderID.Size = new System.Drawing.Size(145, 15);
            this.lbOrderID.TabIndex = 111;
            this.lbOrderID.Text = "顺序号";
            this.lbOrderID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtOrderID
            // 
            this.txtOrderID.Location = new System.Drawing.Point(148, 109);
            this.txtOrderID.Name = "txtOrderID";
            this.txtOrderID.Size = new System.Drawing.Size(158, 21);
            this.txtOrderID.TabIndex = 5;
            this.txtOrderID.Text = "1";
            this.txtOrderID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOrderID_KeyPress);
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
            this.btnSave.Location = new System.Drawing.Point(219, 146);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(87, 29);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            this.btnSave.Enter += new System.EventHandler(this.btnSave_Enter);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(-3, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 15);
            this.label1.TabIndex = 112;
            this.label1.Text = "商品大类";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbClass
            // 
            this.cmbClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbClass.FormattingEnabled = true;
            this.cmbClass.Location = new System.Drawing.Point(148, 20);
            this.cmbClass.Name = "cmbClass";
            this.cmbClass.Size = new System.Drawing.Size(158, 20);
            this.cmbClass.TabIndex = 113;
            // 
            // ClassS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(330, 190);
            this.Controls.Add(this.cmbClass);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtOrderID);
            this.Controls.Add(this.lbOrderID);
            this.Controls.Add(this.txtClassName1);
            this.Controls.Add(this.lbClassName1);
            this.Controls.Add(this.txtClassName0);
            this.Controls.Add(this.lbClassName0);
            this.Name = "ClassS";
            this.Text = "商品类别管理";
            this.Load += new System.EventHandler(this.ClassS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
