using System.Data;
using System.Windows.Forms;
using TortaVo.RENRONIX.Common.Controls;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.IXVELIN.Menbers
{
    /// <summary>
    /// The menu opens CardMoneyS and ChangeMoneyS with an empty member id (their member list form
    /// is missing); they then ask for the member in the shared list picker.
    /// </summary>
    internal static class MenberPick
    {
        /// <summary>
        /// MenberID of the member picked, "" when the picker is closed without a choice.
        /// </summary>
        public static string Show()
        {
            ComboItems items = new ComboItems();
            items.Text = "会员卡号/名称";
            items.StartPosition = FormStartPosition.CenterScreen;
            items.DataSource = SqlHelper.ExecuteTables(CommandType.Text, "SELECT MenberID,CardID||'  '||MenberName" + ParamInfo.LANGUAGE_FLAG + " MenberName FROM TBMenberInfo WHERE States<>'D' ORDER BY CardID");
            items.DisplayMember = "MenberName";
            items.ValueMember = "MenberID";
            return items.ShowDialog() == DialogResult.OK ? items.SelectValue.ToString() : "";
        }
    }
}
