using System;
using System.Data;
using System.Data.SQLite;
using TortaVo.RENRONIX.Common.Function;

namespace TortaVo.RENRONIX.OBRILIO
{
    /// <summary>
    /// 送餐或外卖 (touch): a takeaway or phone order taken at the counter. It is the takeaway order
    /// form AddConsumM with its address book, opened without a web order: msg is the caller's phone
    /// number ("" when there is none), the address comes from TBTakeAway, prices and dishes start
    /// empty, and the order gets a new guid as its TBWaimaiList key.
    /// </summary>
    public class TakeAwayT : AddConsumM
    {
        public TakeAwayT(string msg)
            : base(msg + "≌" + GetAdds(msg) + "≌≌0≌0≌≌≌" + Guid.NewGuid().ToString("N"))
        {
        }

        /// <summary>
        /// Adds holds "address≌rating"; only the address part is returned.
        /// </summary>
        private static string GetAdds(string tel)
        {
            if (tel.Trim() == "")
            {
                return "";
            }
            object obj = SqlHelper.ExecuteScalar(CommandType.Text, "SELECT Adds FROM TBTakeAway WHERE Tel=@Tel", new SQLiteParameter[] { new SQLiteParameter("@Tel", tel.Trim()) });
            return obj == null ? "" : obj.ToString().Split('≌')[0];
        }
    }
}
