// Stands in for GPCY_Library.dll, the maker's own library, which is not available here.
// Only the members the program uses: Message is a parameter type of the member forms'
// SendMsgEventHandler delegates; Auth and ShowType hold the WebLogin entries.
namespace GPCY_Library.Protocol
{
    public class Message
    {
    }

    public class Auth
    {
        public string UserID { get; set; }

        public string Password { get; set; }

        public GPCY_Library.Enmu.ShowType ShowType { get; set; }
    }
}

namespace GPCY_Library.Enmu
{
    public enum ShowType
    {
        Login
    }
}
