using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Controls
{
    /// <summary>
    /// Text box for numbers: typed keys other than digits, the decimal point, the minus sign and
    /// control keys (Backspace, Enter...) are dropped. Text set in code is not checked.
    /// </summary>
    public class NumTextBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != '.' && e.KeyChar != '-' && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }
    }
}
