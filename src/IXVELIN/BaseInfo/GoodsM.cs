/*
 * Implements a goods management window: a two-level category tree on the left drives a read-only
 * goods grid on the right, and both are loaded from the database through SqlHelper. GetClassInfo
 * rebuilds the tree from TBMenuClass and selects its root. GetMenuInfo then builds a TBMenuList
 * query from the selected node and the search text, binds the grid and places the current row
 * according to a flag. The isFist field is set to 1 around tree rebuilds so that the AfterSelect
 * handler does not reload the grid a second time. Toolbar buttons open the GoodsS, ClassS and
 * GoodsI dialogs and refresh afterwards unless the dialog returns No, while the delete buttons run
 * DELETE statements directly.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

using TortaVo.RENRONIX.Common.Function;
namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    public class GoodsM : TortaVo.RENRONIX.Common.Controls.BaseForm
    {
        /// <summary>
        /// Shared scratch buffer for SQL text; every method overwrites it before executing, so its
        /// content carries nothing from one call to the next.
        /// </summary>
        string SQLCommand = "";
        public GoodsM()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Set to 1 while the tree is rebuilt or a search runs; tvClass_AfterSelect returns at once
        /// while it is 1, so selecting the root inside GetClassInfo neither clears txtID nor
        /// reloads the grid. Every setter resets it to 0 afterwards, in the handlers with a finally
        /// block.
        /// </summary>
        int isFist=0;

        /// <summary>
        /// The tree must be built first because GetMenuInfo reads tvClass.SelectedNode, which
        /// GetClassInfo sets to the root; "F" then puts the cursor on the first grid row.
        /// </summary>
        private void GoodsM_Load(object sender, EventArgs e)
        {
            try
            {
                isFist = 1;
                GetClassInfo();
                GetMenuInfo("F");
                isFist = 0;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }
        /// <summary>
        /// flg chooses where the cursor lands after reloading: "N" the last row, "F" the first, "D"
        /// wherever binding leaves it, and any other value is treated as a MenuID to reselect. The
        /// query itself depends on which tree level is selected.
        /// </summary>
        private void GetMenuInfo(string flg)
        {
            try
            {
                // Doubling single quotes keeps the text inside the LIKE literals. The same text is
                // matched against both MenuID and QueryID, and an empty box gives LIKE '%%'.
                string strID = txtID.Text.Replace("'", "''");
                // Default query, kept when the root is selected: every goods row outside ClassID 1
                // and 2, the same classes GetClassInfo leaves out of the tree. ClassName comes
                // from a correlated subquery whose column name is suffixed with
                // ParamInfo.LANGUAGE_FLAG.
                @SQLCommand = "SELECT MenuID,MenuName0,QueryID,(SELECT ClassName"
                    + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,"
                    + "UnitID UnitName,SPrice,CPrice,IsSale,IsStock,IsDiscount FROM TBMenuList "
                    + " WHERE (MenuID LIKE '%" + strID + "%' OR QueryID LIKE '%" + strID + "%')"
                    +" AND  ClassID<>1 AND  ClassID<>2";
                

                // The root test has to come first, because the root's Parent is null and the next
                // test dereferences Parent. A node whose parent is the root is top-level; any
                // other node is a child, and its own ClassID is used.
                if (tvClass.SelectedNode.Text.Trim().ToString() == "全部分类")
                { }
                else if (tvClass.SelectedNode.Parent.Text.Trim().ToString() == "全部分类")
                {
                    // A top-level class has ClassID equal to ParentID (see GetClassInfo), so this
                    // returns the class itself plus its children; for example, top-level 5 with
                    // children 7 and 8 yields 5, 7, 8.
                    @SQLCommand = "SELECT ClassID FROM TBMenuClass WHERE ParentID IN (SELECT ParentID FROM TBMenuClass WHERE ClassID="
                        + tvClass.SelectedNode.Tag.ToString().Trim() + ")";
                    DataTable dtTmp = SqlHelper.ExecuteTables(System.Data.CommandType.Text, @SQLCommand);
                    if (dtTmp.Rows.Count > 0)
                    {
                        @SQLCommand = "SELECT MenuID,MenuName0,QueryID,(SELECT ClassName"
                    + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,"
                    + "UnitID UnitName,SPrice,CPrice,IsSale,IsStock,IsDiscount FROM TBMenuList WHERE (";
                        // Builds " ClassID=5 OR  ClassID=7 OR  ClassID=8 OR "; the Substring then
                        // drops the final three characters "OR ", leaving "... ClassID=8 " before
                        // the closing parenthesis.
                        for (int i = 0; i < dtTmp.Rows.Count; i++)
                        {
                            @SQLCommand = @SQLCommand + " ClassID=" + dtTmp.Rows[i]["ClassID"].ToString() + " OR ";
                        }
                        @SQLCommand = @SQLCommand.Substring(0, @SQLCommand.Length - 3);
                        @SQLCommand = @SQLCommand + ") AND (MenuID LIKE '%" + strID + "%' OR QueryID LIKE '%"
                            + strID + "%') AND  ClassID<>1 AND  ClassID<>2";
                    }
                    else
                    {
                        // If the subquery finds no classes, the fallback query filters only on
                        // ClassID=0 and ignores the search text.
                        @SQLCommand = "SELECT MenuID,MenuName0,QueryID,(SELECT ClassName"
                    + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,"
                    + "UnitID UnitName,SPrice,CPrice,IsSale,IsStock,IsDiscount FROM TBMenuList WHERE ClassID=0";
                    }
                }
                else
                {
                    @SQLCommand = "SELECT MenuID,MenuName0,QueryID,(SELECT ClassName"
                    + ParamInfo.LANGUAGE_FLAG + " FROM TBMenuClass WHERE ClassID=TBMenuList.ClassID) ClassName,"
                    + "UnitID UnitName,SPrice,CPrice,IsSale,IsStock,IsDiscount FROM TBMenuList " 
                    + " WHERE ClassID=" + tvClass.SelectedNode.Tag.ToString().Trim()
                    + " AND (MenuID LIKE '%" + strID + "%' OR QueryID LIKE '%"
                        + strID + "%') AND  ClassID<>1 AND  ClassID<>2";

                }

                // Grid columns pick up the result by DataPropertyName, so the column aliases in
                // the queries above must match the names set in InitializeComponent.
                DataTable dt = SqlHelper.ExecuteTables(System.Data.CommandType.Text, @SQLCommand);
                this.gvMenu.DataSource = dt;

                if (dt.Rows.Count > 0)
                {
                    if (flg == "N")
                    {
                        // Cells[1] is the name column. Setting CurrentCell also changes
                        // CurrentRow, which the edit, double-click and delete handlers read.
                        gvMenu.CurrentCell = this.gvMenu.Rows[this.gvMenu.Rows.Count - 1].Cells[1];
                    }
                    else if (flg == "F")
                    {
                        gvMenu.CurrentCell = this.gvMenu.Rows[0].Cells[1];
                    }
                    else if (flg == "D")
                    {
                    }
                    else
                    {

                        // Looks the MenuID up in the DataTable and uses its position in dt.Rows
                        // directly as the grid row index. If nothing matches, the cursor stays
                        // where binding put it.
                        DataRow[] dr = new DataRow[0];
                        dr = dt.Select("MenuID='" + flg.Replace("'", "''") + "'");
                        if (dr.Length > 0)
                        {
                            gvMenu.CurrentCell = this.gvMenu.Rows[dt.Rows.IndexOf(dr[0])].Cells[1];
                        }
                    }
                }
                // Edit and delete are enabled only while the grid shows at least one row.
                if (this.gvMenu.Rows.Count == 0)
                {
                    btnEdit.Enabled = false;
                    btnDel.Enabled = false;
                }
                else
                {
                    btnEdit.Enabled = true;
                    btnDel.Enabled = true;
                }
            }

            catch (Exception ex)
            {
                // Passes the exception up to the calling handler, which shows it in a message box.
                throw ex;
            }
        }

        /// <summary>
        /// Rebuilds the tree with exactly two levels below a root node using image 0. Rows with
        /// ClassID equal to ParentID become top-level nodes with image 1, and rows whose ParentID
        /// points at one of those become their children with image 2. Rows that point at a child
        /// are never added. Each Tag holds the ClassID as a string.
        /// </summary>
        private void GetClassInfo()
        {
            TreeNode node = new TreeNode();
            TreeNode node1 = new TreeNode();
            TreeNode node2 = new TreeNode();
            

            try
            {

                this.tvClass.Nodes.Clear();

                node = new TreeNode("全部分类", 0, 0);

                @SQLCommand = "SELECT * FROM TBMenuClass WHERE ClassID<>1 AND  ClassID<>2 ORDER BY OrderID";

                DataTable dt = SqlHelper.ExecuteTables(System.Data.CommandType.Text, @SQLCommand);

                // ClassID=ParentID marks a top-level class in this table.
                DataRow[] dr1 = dt.Select("ClassID=ParentID");
                DataRow[] dr2;
                for (int i = 0; i < dr1.Length; i++)
                {
                    node1 = new TreeNode(dr1[i]["ClassName" + ParamInfo.LANGUAGE_FLAG].ToString(), 1, 1);
                    node1.Tag = dr1[i]["ClassID"].ToString();
                    // The ParentID<>ClassID term keeps the top-level row, whose ParentID also
                    // equals its own ClassID, out of its own children.
                    dr2 = dt.Select("ParentID=" + dr1[i]["ClassID"].ToString() + " AND ParentID<>ClassID");
                    for (int j = 0; j < dr2.Length; j++)
                    {
                        node2 = new TreeNode(dr2[j]["ClassName" + ParamInfo.LANGUAGE_FLAG].ToString(), 2, 2);
                        node2.Tag = dr2[j]["ClassID"].ToString();
                        node1.Nodes.Add(node2);
                    }
                    node.Nodes.Add(node1);
                }

                this.tvClass.Nodes.Add(node);
                this.tvClass.ExpandAll();
                // Selecting the root raises AfterSelect, so callers set isFist to 1 before calling
                // this.
                this.tvClass.SelectedNode = this.tvClass.Nodes[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }



        }

        /// <summary>
        /// A user selection clears the search box and then lists the node's goods from the first
        /// row.
        /// </summary>
        private void tvClass_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (isFist==1)
                {
                    return;
                }
                this.txtID.Text = "";
                GetMenuInfo("F");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The new goods form gets the selected node's ClassID as a preset (empty for the root) and
        /// an empty MenuID; "N" then moves to the last row after reloading.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            string strClass = "";
            if (tvClass.SelectedNode.Text.Trim().ToString() != "全部分类")
            {
                strClass = tvClass.SelectedNode.Tag.ToString();
            }
            GoodsS frmGoods = new GoodsS(strClass,"");
            if (frmGoods.ShowDialog() != DialogResult.No)
            {
                GetMenuInfo("N");
            }
        }

        /// <summary>
        /// Same flow as btnEdit_Click. After the dialog closes, the MenuID is read again from
        /// CurrentRow so the same goods can be reselected after reloading.
        /// </summary>
        private void gvMenu_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (gvMenu.CurrentRow == null)
                {
                    return;
                }
                string strClass = "";
                if (tvClass.SelectedNode.Text.Trim().ToString() != "全部分类")
                {
                    strClass = tvClass.SelectedNode.Tag.ToString();
                }
                GoodsS frmGoods = new GoodsS(strClass,(gvMenu.CurrentRow.Cells["MenuID"].Value.ToString()));
                if (frmGoods.ShowDialog() != DialogResult.No)
                {
                    GetMenuInfo(gvMenu.CurrentRow.Cells["MenuID"].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens GoodsS for the current row's MenuID, preset with the selected class, and reselects
        /// that MenuID after reloading.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvMenu.CurrentRow == null)
                {
                    return;
                }
                string strClass = "";
                if (tvClass.SelectedNode.Text.Trim().ToString() != "全部分类")
                {
                    strClass = tvClass.SelectedNode.Tag.ToString();
                }
                GoodsS frmGoods = new GoodsS(strClass, (gvMenu.CurrentRow.Cells["MenuID"].Value.ToString()));
                if (frmGoods.ShowDialog() != DialogResult.No)
                {
                    GetMenuInfo(gvMenu.CurrentRow.Cells["MenuID"].Value.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Removes the goods row and the rows that reference it in three other tables, where it may
        /// appear either as MenuID or as GoodsID/SubMenuID.
        /// </summary>
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.gvMenu.CurrentRow == null)
                {
                    ShowMessge(1, "请选择要进行删除的商品信息！");
                    return;
                }
                if (ShowMessge(2, "您确定要删除当前商品信息吗？", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Quotes are doubled once here, and the result is reused in all four
                    // statements.
                    string strMenuID = this.gvMenu.CurrentRow.Cells["MenuID"].Value.ToString().Replace("'", "''");

                    @SQLCommand = "DELETE FROM TBMenuList WHERE MenuID='"
                        + strMenuID + "'";
                    // The four statements run as separate calls in this order; an exception stops
                    // the rest and goes to the message box below.
                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, @SQLCommand);

                    @SQLCommand = "DELETE FROM TBMenuGoods WHERE MenuID='"
                        + strMenuID + "'"
                        +" OR GoodsID='" + strMenuID + "'";
                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, @SQLCommand);

                    @SQLCommand = "DELETE FROM TBMenuCompose WHERE MenuID='"
                        + strMenuID + "'"
                        + " OR SubMenuID='" + strMenuID + "'";
                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, @SQLCommand);

                    @SQLCommand = "DELETE FROM TBPlaceGoods WHERE MenuID='"
                        + strMenuID + "'";
                    SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, @SQLCommand);

                    ShowMessge(3, "商品信息删除成功！");

                    // "D" reloads without moving the cursor to a particular row.
                    GetMenuInfo("D");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reruns the query with the current search text within the selected tree node.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            try
            {
                isFist = 1;
                GetMenuInfo("F");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                isFist = 0;
            }
        }

        /// <summary>
        /// The two mouse handlers swap the button image between the normal and hover images.
        /// </summary>
        private void btnFind_MouseLeave(object sender, EventArgs e)
        {
            btnFind.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnFind0;
        }

        private void btnFind_MouseMove(object sender, MouseEventArgs e)
        {
            btnFind.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnFind12;
        }

        /// <summary>
        /// Whenever the button gets focus, focus moves straight to the search box.
        /// </summary>
        private void btnFind_Enter(object sender, EventArgs e)
        {
            txtID.Focus();
        }

        /// <summary>
        /// The new-class dialog receives the top-level ClassID of the selection: empty for the
        /// root, the node's own tag for a top-level node, and the parent's tag for a child. After
        /// the dialog, the tree is rebuilt and the grid reloaded.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            string strClass;
            if (tvClass.SelectedNode.Text.Trim().ToString() == "全部分类")
            {
                strClass = "";
            }
            else if (tvClass.SelectedNode.Parent.Text.Trim().ToString() == "全部分类")
            {
                strClass = tvClass.SelectedNode.Tag.ToString();
            }
            else
            {
                strClass = tvClass.SelectedNode.Parent.Tag.ToString();
            }
            ClassS frmClass = new ClassS(strClass,"");

            if (frmClass.ShowDialog() != DialogResult.No)
            {
                try
                {
                    isFist = 1;
                    GetClassInfo();
                    GetMenuInfo("F");
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    isFist = 0;
                }
            }
        }

        /// <summary>
        /// Edit-class: the first argument is the parent ClassID (empty for a top-level class), the
        /// second the class being edited. With the root selected, only a message is shown.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            string strClass;
            if (tvClass.SelectedNode.Text.Trim().ToString() == "全部分类")
            {
                strClass = "";
                MessageBox.Show("请选择要修改商品类信息！");
            }
            else
            {
                string strMenuClass;
                if (tvClass.SelectedNode.Parent.Text.Trim().ToString() == "全部分类")
                {
                    strClass = "";
                    strMenuClass = tvClass.SelectedNode.Tag.ToString();
                }
                else
                {
                    strClass = tvClass.SelectedNode.Parent.Tag.ToString();
                    strMenuClass = tvClass.SelectedNode.Tag.ToString();
                }
                ClassS frmClass = new ClassS(strClass, strMenuClass);

                if (frmClass.ShowDialog() != DialogResult.No)
                {
                    try
                    {
                        isFist = 1;
                        GetClassInfo();
                        GetMenuInfo("F");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        isFist = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Both branches take the selected node's tag. The DELETE removes the class and every class
        /// whose ParentID equals it, so for a top-level class it also removes its children.
        /// TBMenuList rows are not touched here.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            if (tvClass.SelectedNode.Text.Trim().ToString() == "全部分类")
            {
                MessageBox.Show("请选择要删除商品类信息！");
                return;
            }
            else
            {
                string strMenuClass;
                if (tvClass.SelectedNode.Parent.Text.Trim().ToString() == "全部分类")
                {
                    strMenuClass = tvClass.SelectedNode.Tag.ToString();
                }
                else
                {
                    strMenuClass = tvClass.SelectedNode.Tag.ToString();
                }
                if (ShowMessge(2, "您确定要删除当前商品分类信息吗？", MessageBoxButtons.YesNo,
                 MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    try
                    {
                        // strMenuClass is inserted without quotes, so the tag is used as a numeric
                        // literal.
                        @SQLCommand = "DELETE FROM TBMenuClass WHERE ClassID=" + strMenuClass
                            +" or ParentID=" + strMenuClass;
                        SqlHelper.ExecuteNonQuery(System.Data.CommandType.Text, @SQLCommand);

                        ShowMessge(3, "商品分类信息删除成功！");
                        isFist = 1;
                        GetClassInfo();
                        GetMenuInfo("F");
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        isFist = 0;
                    }
                }
            }
        }

        /// <summary>
        /// After the import dialog only the grid is reloaded; the tree is left as it is.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            GoodsI frmGoodsI = new GoodsI();
            if (frmGoodsI.ShowDialog()!=DialogResult.No)
            {
                GetMenuInfo("F");
            }
        }

        /// <summary>
        /// Container for the non-control components created in InitializeComponent, such as
        /// imageList1.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container only when called from Dispose(), then lets the base
        /// form release the controls.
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
        /// Lays out the tree and toolbar on the left and the goods toolbar, search box and grid on
        /// the right, and wires every event handler used above. txtID accepts at most four
        /// characters, and colAuto has no data property, so it only fills the remaining width.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoodsM));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbType = new System.Windows.Forms.GroupBox();
            this.tvClass = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.gbGoods = new System.Windows.Forms.GroupBox();
            this.txtID = new System.Windows.Forms.TextBox();
            this.lbID = new System.Windows.Forms.Label();
            this.btnFind = new System.Windows.Forms.Button();
            this.gvMenu = new System.Windows.Forms.DataGridView();
            this.MenuID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MenuName0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QueryID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClassName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UnitName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsSale = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsStock = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.IsDiscount = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colAuto = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tsBtn0 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDel = new System.Windows.Forms.ToolStripButton();
            this.btnImport = new System.Windows.Forms.ToolStripButton();
            this.gbType.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.gbGoods.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvMenu)).BeginInit();
            this.tsBtn0.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbType
            // 
            this.gbType.Controls.Add(this.tvClass);
            this.gbType.Controls.Add(this.toolStrip1);
            this.gbType.Location = new System.Drawing.Point(2, 2);
            this.gbType.Name = "gbType";
            this.gbType.Size = new System.Drawing.Size(220, 564);
            this.gbType.TabIndex = 0;
            this.gbType.TabStop = false;
            this.gbType.Text = "商品类信息";
            // 
            // tvClass
            // 
            this.tvClass.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvClass.ImageIndex = 0;
            this.tvClass.ImageList = this.imageList1;
            this.tvClass.ItemHeight = 30;
            this.tvClass.Location = new System.Drawing.Point(6, 75);
            this.tvClass.Name = "tvClass";
            this.tvClass.SelectedImageIndex = 0;
            this.tvClass.Size = new System.Drawing.Size(207, 483);
            this.tvClass.TabIndex = 1;
            this.tvClass.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvClass_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "house.png");
            this.imageList1.Images.SetKeyName(1, "folder.png");
            this.imageList1.Images.SetKeyName(2, "page.png");
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(50, 45);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3});
            this.toolStrip1.Location = new System.Drawing.Point(17, 17);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(200, 70);
            this.toolStrip1.TabIndex = 35;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Font = new System.Drawing.Font("SimSun", 1F);
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.toolStripButton1.Margin = new System.Windows.Forms.Padding(0, 1, 0, 20);
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(54, 49);
            this.toolStripButton1.Text = "新建商品类";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Margin = new System.Windows.Forms.Padding(5, 1, 0, 20);
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(54, 49);
            this.toolStripButton2.Text = "修改商品类";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Margin = new System.Windows.Forms.Padding(5, 1, 0, 20);
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(54, 49);
            this.toolStripButton3.Text = "删除商品类";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // gbGoods
            // 
            this.gbGoods.Controls.Add(this.txtID);
            this.gbGoods.Controls.Add(this.lbID);
            this.gbGoods.Controls.Add(this.btnFind);
            this.gbGoods.Controls.Add(this.gvMenu);
            this.gbGoods.Controls.Add(this.tsBtn0);
            this.gbGoods.Location = new System.Drawing.Point(228, 2);
            this.gbGoods.Name = "gbGoods";
            this.gbGoods.Size = new System.Drawing.Size(714, 564);
            this.gbGoods.TabIndex = 13;
            this.gbGoods.TabStop = false;
            this.gbGoods.Text = "商品信息";
            // 
            // txtID
            // 
            this.txtID.Location = new System.Drawing.Point(572, 32);
            this.txtID.MaxLength = 4;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(75, 21);
            this.txtID.TabIndex = 127;
            // 
            // lbID
            // 
            this.lbID.Location = new System.Drawing.Point(419, 38);
            this.lbID.Name = "lbID";
            this.lbID.Size = new System.Drawing.Size(147, 15);
            this.lbID.TabIndex = 128;
            this.lbID.Text = "商品代码/拼音码";
            this.lbID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnFind
            // 
            this.btnFind.BackColor = System.Drawing.Color.Transparent;
            this.btnFind.BackgroundImage = TortaVo.RENRONIX.Properties.Resources.btnFind0;
            this.btnFind.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnFind.FlatAppearance.BorderSize = 0;
            this.btnFind.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnFind.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnFind.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFind.ForeColor = System.Drawing.Color.Transparent;
            this.btnFind.Location = new System.Drawing.Point(654, 17);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(54, 49);
            this.btnFind.TabIndex = 126;
            this.btnFind.UseVisualStyleBackColor = false;
            this.btnFind.MouseLeave += new System.EventHandler(this.btnFind_MouseLeave);
            this.btnFind.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnFind_MouseMove);
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            this.btnFind.Enter += new System.EventHandler(this.btnFind_Enter);
            // 
            // gvMenu
            // 
            this.gvMenu.AllowUserToAddRows = false;
            this.gvMenu.AllowUserToDeleteRows = false;
            this.gvMenu.AllowUserToOrderColumns = true;
            this.gvMenu.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvMenu.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvMenu.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvMenu.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvMenu.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.MenuID,
            this.MenuName0,
            this.QueryID,
            this.ClassName,
            this.UnitName,
            this.SPrice,
            this.CPrice,
            this.IsSale,
            this.IsStock,
            this.IsDiscount,
            this.colAuto});
            this.gvMenu.EnableHeadersVisualStyles = false;
            this.gvMenu.Location = new System.Drawing.Point(6, 75);
            this.gvMenu.MultiSelect = false;
            this.gvMenu.Name = "gvMenu";
            this.gvMenu.ReadOnly = true;
            this.gvMenu.RowHeadersVisible = false;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            this.gvMenu.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.gvMenu.RowTemplate.Height = 23;
            this.gvMenu.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gvMenu.Size = new System.Drawing.Size(702, 482);
            this.gvMenu.TabIndex = 14;
            this.gvMenu.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvMenu_CellMouseDoubleClick);
            // 
            // MenuID
            // 
            this.MenuID.DataPropertyName = "MenuID";
            this.MenuID.HeaderText = "商品编号";
            this.MenuID.Name = "MenuID";
            this.MenuID.ReadOnly = true;
            // 
            // MenuName0
            // 
            this.MenuName0.DataPropertyName = "MenuName0";
            this.MenuName0.HeaderText = "商品名称";
            this.MenuName0.Name = "MenuName0";
            this.MenuName0.ReadOnly = true;
            this.MenuName0.Width = 150;
            // 
            // QueryID
            // 
            this.QueryID.DataPropertyName = "QueryID";
            this.QueryID.HeaderText = "拼音码";
            this.QueryID.Name = "QueryID";
            this.QueryID.ReadOnly = true;
            this.QueryID.Width = 120;
            // 
            // ClassName
            // 
            this.ClassName.DataPropertyName = "ClassName";
            this.ClassName.HeaderText = "商品分类";
            this.ClassName.Name = "ClassName";
            this.ClassName.ReadOnly = true;
            this.ClassName.Width = 150;
            // 
            // UnitName
            // 
            this.UnitName.DataPropertyName = "UnitName";
            this.UnitName.HeaderText = "计量单位";
            this.UnitName.Name = "UnitName";
            this.UnitName.ReadOnly = true;
            // 
            // SPrice
            // 
            this.SPrice.DataPropertyName = "SPrice";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.SPrice.DefaultCellStyle = dataGridViewCellStyle3;
            this.SPrice.HeaderText = "销售价";
            this.SPrice.Name = "SPrice";
            this.SPrice.ReadOnly = true;
            this.SPrice.Width = 70;
            // 
            // CPrice
            // 
            this.CPrice.DataPropertyName = "CPrice";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.CPrice.DefaultCellStyle = dataGridViewCellStyle4;
            this.CPrice.HeaderText = "成本价";
            this.CPrice.Name = "CPrice";
            this.CPrice.ReadOnly = true;
            this.CPrice.Width = 70;
            // 
            // IsSale
            // 
            this.IsSale.DataPropertyName = "IsSale";
            this.IsSale.HeaderText = "销售";
            this.IsSale.Name = "IsSale";
            this.IsSale.ReadOnly = true;
            this.IsSale.Width = 60;
            // 
            // IsStock
            // 
            this.IsStock.DataPropertyName = "IsStock";
            this.IsStock.HeaderText = "库存";
            this.IsStock.Name = "IsStock";
            this.IsStock.ReadOnly = true;
            this.IsStock.Width = 60;
            // 
            // IsDiscount
            // 
            this.IsDiscount.DataPropertyName = "IsDiscount";
            this.IsDiscount.HeaderText = "打折";
            this.IsDiscount.Name = "IsDiscount";
            this.IsDiscount.ReadOnly = true;
            this.IsDiscount.Width = 60;
            // 
            // colAuto
            // 
            this.colAuto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAuto.HeaderText = "Column1";
            this.colAuto.Name = "colAuto";
            this.colAuto.ReadOnly = true;
            // 
            // tsBtn0
            // 
            this.tsBtn0.AutoSize = false;
            this.tsBtn0.BackColor = System.Drawing.Color.Transparent;
            this.tsBtn0.Dock = System.Windows.Forms.DockStyle.None;
            this.tsBtn0.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsBtn0.ImageScalingSize = new System.Drawing.Size(50, 45);
            this.tsBtn0.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,
            this.btnDel,
            this.btnImport});
            this.tsBtn0.Location = new System.Drawing.Point(7, 17);
            this.tsBtn0.Name = "tsBtn0";
            this.tsBtn0.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsBtn0.Size = new System.Drawing.Size(277, 70);
            this.tsBtn0.TabIndex = 34;
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAdd.Font = new System.Drawing.Font("SimSun", 1F);
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.btnAdd.Margin = new System.Windows.Forms.Padding(0, 1, 0, 20);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(54, 49);
            this.btnAdd.Text = "新建商品类";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Margin = new System.Windows.Forms.Padding(5, 1, 0, 20);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(54, 49);
            this.btnEdit.Text = "修改商品类";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDel
            // 
            this.btnDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDel.Margin = new System.Windows.Forms.Padding(5, 1, 0, 20);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(54, 49);
            this.btnDel.Text = "删除商品类";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnImport
            // 
            this.btnImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnImport.Image = TortaVo.RENRONIX.Properties.Resources.Import;
            this.btnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImport.Margin = new System.Windows.Forms.Padding(5, 1, 0, 20);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(54, 49);
            this.btnImport.Text = "toolStripButton4";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // GoodsM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(944, 571);
            this.Controls.Add(this.gbGoods);
            this.Controls.Add(this.gbType);
            this.Name = "GoodsM";
            this.Text = "商品信息管理";
            this.Load += new System.EventHandler(this.GoodsM_Load);
            this.gbType.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.gbGoods.ResumeLayout(false);
            this.gbGoods.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvMenu)).EndInit();
            this.tsBtn0.ResumeLayout(false);
            this.tsBtn0.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls and grid columns created in InitializeComponent; the column objects' Names are
        /// what GetMenuInfo and the handlers use to read cells such as MenuID.
        /// </summary>
        private System.Windows.Forms.GroupBox gbType;
        private System.Windows.Forms.TreeView tvClass;
        private System.Windows.Forms.GroupBox gbGoods;
        private System.Windows.Forms.DataGridView gvMenu;
        private System.Windows.Forms.ToolStrip tsBtn0;
        private System.Windows.Forms.ToolStripButton btnAdd;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.ToolStripButton btnDel;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label lbID;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton btnImport;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuID;
        private System.Windows.Forms.DataGridViewTextBoxColumn MenuName0;
        private System.Windows.Forms.DataGridViewTextBoxColumn QueryID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClassName;
        private System.Windows.Forms.DataGridViewTextBoxColumn UnitName;
        private System.Windows.Forms.DataGridViewTextBoxColumn SPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn CPrice;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsSale;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsStock;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IsDiscount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAuto;

    }
}
