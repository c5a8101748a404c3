using System.Windows.Forms;

namespace TortaVo.RENRONIX.OBRILIO
{
    // AddConsumA for the touch main window: the same order form, its checkout is CheckOutAT.
    public class AddConsumAT : AddConsumA
    {
        public AddConsumAT(string id)
            : base(id)
        {
        }

        protected override Form CreateCheckOut(string id)
        {
            return new CheckOutAT(id);
        }
    }
}
