/*
 * Declares an empty form on the shared base form class with a fixed 319 by 140 client area; the
 * constructor only builds the layout, and disposal frees the component container before the base.
 */
namespace TortaVo.RENRONIX.IXVELIN.Wang
{
    public class JopM : Common.Controls.BaseForm
    {
        private System.ComponentModel.IContainer components = null;

        public JopM()
        {
            InitializeComponent();
        }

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
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(319, 140);
            this.Name = "JopM";
            this.Text = "发布招聘";
            this.ResumeLayout(false);
        }
    }
}
