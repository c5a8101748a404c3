using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Controls
{
    /// <summary>
    /// Button whose look comes from the BackgroundImage the forms set (and swap on mouse over).
    /// </summary>
    public class ImageButton : Button
    {
    }
}
