/*
 * Shared constants: message-box ids passed to ShowMessge, and the caption used for system-error
 * message boxes.
 */
using System;

namespace TortaVo.RENRONIX.Common
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Consts
    {
        //TBMessageBox ID
        public const int MSG_TITLE_WARN = 1;
        public const int MSG_TITLE_QUESTION = 2;

        public const string SYSTEM_ERROR_INFO = "系统错误";
    }
}
