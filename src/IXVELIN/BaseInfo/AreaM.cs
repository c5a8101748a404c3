/*
 * Manages table areas: lists them in a grid and lets the user add, edit or delete them.
 * GetAreaInfo reloads the grid from TBTableArea and sets the Edit and Delete buttons to match the
 * row count. The add, edit and double-click handlers open the AreaS dialog, with an empty ID for a
 * new area or the selected row's AreaID for an existing one, and reload afterwards. Delete removes
 * the selected area after a confirmation and reloads. All handlers show errors in a message box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using TortaVo.RENRONIX.Common.Function;
namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    /// <summary>  
    /// AreaM 的摘要说明。  
    /// </summary>  
    public class AreaM : TortaVo.RENRONIX.Common.Controls.BaseForm
    {                         
        /// <summary>
        /// Scratch SQL text shared by the load and delete paths.
        /// </summary>
        string strSql = "";
        private ToolStrip tsBtn0;
        private ToolStripButton btnAdd;

        private ToolStripButton btnEdit;
        private ToolStripButton btnDel;
        private DataGridView gvArea;
        private DataGridViewTextBoxColumn AreaID;
        private DataGridViewTextBoxColumn AreaName0;
        private DataGridViewTextBoxColumn AreaName1;
        private DataGridViewTextBoxColumn PlaceID;
        private DataGridViewTextBoxColumn colAuto;        
        /// <summary>  
        /// 必需的设计器变量。  
        /// </summary>  
        private System.ComponentModel.IContainer components = null;                
        public AreaM()
        {
            //  
            // Windows 窗体设计器支持所必需的  
            //  
            InitializeComponent();
            // The base form's GetLanguage switches the captions only when the language flag is
            // "1".
            if (ParamInfo.LANGUAGE_FLAG == "1")
                GetLanguage(this);
        }    
        private void AreaM_Load(object sender, EventArgs e)
        {
            //加载资料处理
            try
            {
                GetAreaInfo();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //取得房台区域信息
        private void GetAreaInfo()
        {
            try
            {
                // Rows come back in Orderid order. Grid columns bind by DataPropertyName, so each
                // row's ID lands in the hidden AreaID column that the edit and delete handlers
                // read by name.
                strSql = "SELECT AreaID,AreaName0,AreaName1 "
                       + "FROM TBTableArea ORDER BY Orderid";
                SqlHelper.ExecuteTables(CommandType.Text, strSql);
                gvArea.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // With no rows, Edit and Delete are disabled. Otherwise the first row is selected
                // and both are enabled again, which restores them after a reload that follows an
                // emptied list.
                if (gvArea.Rows.Count == 0)
                {
                    btnDel.Enabled = false;
                    btnEdit.Enabled = false;
                }
                else
                {
                    gvArea.Rows[0].Selected = true;
                    btnDel.Enabled = true;
                    btnEdit.Enabled = true;
                }
            }
            catch (Exception oe)
            {
                // Errors go back to the caller, whose own catch shows them in a message box.
                throw oe;
            }
        }
        private void btnDel_Click(object sender, EventArgs e)
        {
            //删除房台区域处理
            try
            {
                if (gvArea.CurrentRow == null)
                {
                    ShowMessge(1, "请选择要进行删除的房台区域信息！");
                    return;
                }
                // Deletion needs a current row and a Yes answer. The ID is converted to an integer
                // before it is put into the statement, so a value of 12 yields "DELETE FROM
                // TBTableArea WHERE AreaID=12".
                if (ShowMessge(2, "您确实要删除此房台区域信息吗？", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    //删除资料
                    strSql = "DELETE FROM TBTableArea WHERE AreaID=" + Convert.ToInt32(gvArea.CurrentRow.Cells["AreaID"].Value).ToString();
                    SqlHelper.ExecuteNonQuery(CommandType.Text, strSql);
                    // Sets the shared ParamInfo.ADMIN_CHANGE flag to "1"; this form only sets it
                    // and never reads it.
                    ParamInfo.ADMIN_CHANGE = "1";
                    ShowMessge(3, "房台区域信息删除成功！");
                    GetAreaInfo();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // An empty ID string opens AreaS for a new area. The list is reloaded for any dialog
            // result other than No, including Cancel.
            AreaS frm = new AreaS("");
            if (frm.ShowDialog() != DialogResult.No)
                GetAreaInfo();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            //房台基础信息修改处理
            try
            {
                if (gvArea.CurrentRow == null)
                {
                    ShowMessge(4, "请选择要进行修改的房台区域信息！");
                    return;
                }
                // Passes the selected row's AreaID as text so AreaS opens that existing area.
                AreaS s = new AreaS(gvArea.CurrentRow.Cells["AreaID"].Value.ToString());
                if (s.ShowDialog() != DialogResult.No)
                    GetAreaInfo();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void gvArea_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            //修改房台区域信息
            try
            {
                // Takes the same path as the Edit button: AreaS opens with the current row's
                // AreaID, and the grid reloads unless the result is No.
                AreaS areaS = new AreaS(gvArea.CurrentRow.Cells["AreaID"].Value.ToString());
                if (areaS.ShowDialog() != DialogResult.No)
                    GetAreaInfo();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //清理所有正在使用的资源。
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// Builds the icon toolbar and a read-only grid that selects one whole row at a time; the
        /// last, header-less colAuto column fills the leftover width.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AreaM));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            this.tsBtn0 = new System.Windows.Forms.ToolStrip();
            this.btnAdd = new System.Windows.Forms.ToolStripButton();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.btnDel = new System.Windows.Forms.ToolStripButton();
            this.gvArea = new System.Windows.Forms.DataGridView();

            this.AreaID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AreaName0 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AreaName1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PlaceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAuto = new System.Windows.Forms.DataGridViewTextBoxColumn();

            this.tsBtn0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvArea)).BeginInit();
            this.SuspendLayout();
            // 
            //tsBtn0 
            // 
            this.tsBtn0.AutoSize = false;
            this.tsBtn0.BackColor = System.Drawing.Color.Transparent;
            this.tsBtn0.Dock = System.Windows.Forms.DockStyle.None;
            this.tsBtn0.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsBtn0.ImageScalingSize = new System.Drawing.Size(50, 45);
            this.tsBtn0.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAdd,
            this.btnEdit,                                 
            this.btnDel});
            this.tsBtn0.Location = new System.Drawing.Point(1, 1);
            this.tsBtn0.Name = "tsBtn0";
            this.tsBtn0.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsBtn0.Size = new System.Drawing.Size(200, 70);
            this.tsBtn0.TabIndex = 7;
            // 
            //btnAdd 
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnAdd.Font = new Font("SimSun",1);
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Yellow;
            this.btnAdd.Margin = new System.Windows.Forms.Padding(0, 1, 0, 20);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(54, 49);
            this.btnAdd.Text = "新建计量单位";                     
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            //btnEdit 
            // 
            this.btnEdit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnEdit.Image = ((System.Drawing.Image)(resources.GetObject("btnEdit.Image")));
            this.btnEdit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnEdit.Margin = new System.Windows.Forms.Padding(5, 1, 0, 20);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(54, 49);
            this.btnEdit.Text = "修改计量单位";                      
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            //btnDel 
            // 
            this.btnDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnDel.Image = ((System.Drawing.Image)(resources.GetObject("btnDel.Image")));
            this.btnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDel.Margin = new System.Windows.Forms.Padding(5, 1, 0, 20);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(54, 49);
            this.btnDel.Text = "删除计量单位";                    
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            //gvArea 
            // 
            this.gvArea.AllowUserToAddRows = false;
            this.gvArea.AllowUserToDeleteRows = false;
            this.gvArea.AllowUserToOrderColumns = true;
            this.gvArea.BackgroundColor = System.Drawing.Color.AliceBlue;
            this.gvArea.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new Font("SimSun", 9f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gvArea.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gvArea.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.gvArea.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                            this.AreaID,
                            this.AreaName0,
                            this.AreaName1,
                            this.PlaceID,
                            this.colAuto});
            this.gvArea.EnableHeadersVisualStyles = false;
            this.gvArea.Location = new System.Drawing.Point(5, 60);
                         
            this.gvArea.MultiSelect = false;
            this.gvArea.Name = "gvArea";
            this.gvArea.ReadOnly = true;
            this.gvArea.RowHeadersVisible = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.Lime;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.gvArea.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.gvArea.RowTemplate.Height = 23;
            //选择模式定义为整行选择
            this.gvArea.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gvArea.Size = new System.Drawing.Size(322, 318);
            this.gvArea.TabIndex = 8;
            this.gvArea.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.gvArea_CellMouseDoubleClick);
            // 
            //AreaID 
            //                        
            this.AreaID.DataPropertyName = "AreaID";
            this.AreaID.HeaderText = "AreaID";
            this.AreaID.Name = "AreaID";
            this.AreaID.ReadOnly = true;
            this.AreaID.Visible = false;
            this.AreaID.Width = 5;
            // 
            //AreaName0 
            //                        
            this.AreaName0.DataPropertyName = "AreaName0";
            this.AreaName0.HeaderText = "房台区域名称(中)";
            this.AreaName0.Name = "AreaName0";
            this.AreaName0.ReadOnly = true;
            this.AreaName0.Width = 150;
            // 
            //AreaName1 
            //                        
            this.AreaName1.DataPropertyName = "AreaName1";
            this.AreaName1.HeaderText = "房台区域名称(外)";
            this.AreaName1.Name = "AreaName1";
            this.AreaName1.ReadOnly = true;
            this.AreaName1.Width = 150;
            // 
            //PlaceID 
            // 
            this.PlaceID.DataPropertyName = "PlaceID";
            this.PlaceID.HeaderText = "所属收银台";
            this.PlaceID.Name = "PlaceID";
            this.PlaceID.ReadOnly = true;
            this.PlaceID.Visible = false;
            this.PlaceID.Width = 250;
            // 
            //colAuto 
            // 
            this.colAuto.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colAuto.HeaderText = "";
            this.colAuto.Name = "colAuto";
            this.colAuto.ReadOnly = true;
            // 
            //AreaM 
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 382);
            this.Controls.Add(this.gvArea);            
            this.Controls.Add(this.tsBtn0);
            this.Name = "AreaM";
            this.Text = "房台区域管理";
            this.Load += new System.EventHandler(this.AreaM_Load);
            this.tsBtn0.ResumeLayout(false);
            this.tsBtn0.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvArea)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
