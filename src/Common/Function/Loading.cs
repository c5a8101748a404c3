using System;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// 加载中 (label1 carries the message; DBUpdate finds it by name)
    /// </summary>
    public partial class Loading : Form
    {
        public Loading()
        {
            InitializeComponent();
        }
    }
}
