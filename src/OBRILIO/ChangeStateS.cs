using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;
namespace TortaVo.RENRONIX.OBRILIO
{
    public class ChangeStateS : BaseForm
    {
        private string id_ = "";
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The id passed in is kept as the table whose state this form changes.
        /// </summary>
        public ChangeStateS(string id)
        {
            InitializeComponent();
            id_ = id;
        }

        /// <summary>
        /// Disposes the designer's components before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ChangeStateS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Name = "ChangeStateS";
            this.Text = "餐台状态修改";
            this.ResumeLayout(false);
        }
    }
}
