using System;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// Type of MainT.socketManager; no member is used.
    /// </summary>
    public class SocketManager
    {
    }
}
