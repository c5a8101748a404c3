using System.Data;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.OBRILIO
{
    // AddConsumB for the touch main window: the same order form, its checkout is CheckOutBT.
    public class AddConsumBT : AddConsumB
    {
        public AddConsumBT(string id)
            : base(id)
        {
        }

        protected override Form CreateCheckOut(DataSet ds, string buyType)
        {
            return new CheckOutBT(ds, buyType);
        }
    }
}
