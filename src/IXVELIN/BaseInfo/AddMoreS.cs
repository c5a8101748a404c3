/*
 * Lets the user tick remark entries of type 0 and writes the choice back to the form that owns
 * this one. On load, the remark table is bound to a checked list that shows the name column for
 * the current language and keeps RemarkID as each item's value. On save, the ticked items are
 * joined into slash-separated names and IDs. These are written onto the owner's txtRemark label,
 * and then the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Resources;
using TortaVo.RENRONIX.Common.Function;
namespace TortaVo.RENRONIX.IXVELIN.BaseInfo
{
    /// <summary>  
    /// AddMoreS 的摘要说明。  
    /// </summary>  
    public class AddMoreS : TortaVo.RENRONIX.Common.Controls.BaseForm
    {        
        /// <summary>
        /// Scratch SQL text, reassigned before each query.
        /// </summary>
        string strSql = "";
        private System.Windows.Forms.CheckedListBox chkMore;
        private TortaVo.RENRONIX.Common.Controls.ImageButton btnSave;
        /// <summary>  
        /// 必需的设计器变量。
        /// </summary>  
        private System.ComponentModel.IContainer components = null;

        public AddMoreS()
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

        private void AddMoreS_Load(object sender, EventArgs e)
        {
            //加载资料处理
            try
            {
                strSql = "SELECT * FROM TBRemark WHERE RemarkType=0 ORDER BY RemarkID";
                chkMore.DataSource = SqlHelper.ExecuteTables(CommandType.Text, strSql);
                // The display column name is built from the flag, so flag "1" shows RemarkName1
                // and flag "0" shows RemarkName0; the table needs a name column for each flag
                // value in use.
                chkMore.DisplayMember = "RemarkName"+ParamInfo.LANGUAGE_FLAG;
                chkMore.ValueMember = "RemarkID";                           
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            string screen = "";
            string screen1 = "";
            try
            {
                for (int i = 0; i < chkMore.Items.Count; i++)
                {
                    if (chkMore.GetItemChecked(i))
                    {
                        // Selecting the ticked item makes SelectedValue return that item's
                        // RemarkID, which the next line reads.
                        chkMore.SetSelected(i, true);
                        // For ticked items with IDs 3 and 7 named A and B, screen becomes "3/7/"
                        // and screen1 becomes "A/B/".
                        screen = screen + chkMore.SelectedValue+"/";
                        screen1 = screen1 + chkMore.GetItemText(chkMore.Items[i])+"/";                        
                    }
                }
                //控制父屏幕控件 
                Control[] c=Owner.Controls.Find("txtRemark",true);
                // Controls.Find searches the owner's controls recursively and the first match is
                // cast to Label; if nothing matches, nothing is written but the form still closes.
                if (c.Length > 0)
                {
                    // Checking only the names string is enough because both strings grow together.
                    // Cutting the trailing slash gives Text "A/B" and Tag "3/7"; with nothing
                    // ticked, both are set to empty.
                    if (screen1.Length > 0)
                    {
                        ((Label)c[0]).Text = screen1.Substring(0, screen1.Length - 1);
                        ((Label)c[0]).Tag = screen.Substring(0, screen.Length - 1);
                    }

                    else
                    {
                        ((Label)c[0]).Text="";
                        ((Label)c[0]).Tag = "";
                    }
                }                                                                    
                this.Close();
            }
            catch (Exception oe)
            {
                // Any failure shows its message and skips the Close call, so the form stays open.
                MessageBox.Show(oe.Message, "系统错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddMoreS));
            this.chkMore = new System.Windows.Forms.CheckedListBox();
            this.btnSave = new TortaVo.RENRONIX.Common.Controls.ImageButton();
            this.SuspendLayout();
            // 
            // chkMore 
            // 
            this.chkMore.CheckOnClick = true;
            this.chkMore.FormattingEnabled = true;
            this.chkMore.HorizontalScrollbar = true;
            this.chkMore.Location = new System.Drawing.Point(7, 7);
            this.chkMore.MultiColumn = true;
            this.chkMore.Name = "chkMore";
            this.chkMore.Size = new System.Drawing.Size(450, 164);
            this.chkMore.TabIndex = 1;
            // 
            //btnSave 
            // 
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSave.BackgroundImage")));
            this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSave.FlatAppearance.BorderSize = 0;
            this.btnSave.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.Color.White;
            this.btnSave.Location = new System.Drawing.Point(372, 186);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(85, 29);
            this.btnSave.TabIndex = 17;
            this.btnSave.Text = "保  存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            //AddMoreS 
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 225);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.chkMore);
            this.Name = "AddMoreS";
            this.Text = "设定备注信息";
            this.Load += new System.EventHandler(this.AddMoreS_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
