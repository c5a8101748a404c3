using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// These are P/Invoke entry points into NT77.dll, using Cdecl and ANSI strings. The shown
    /// caller treats a return value of 0 as success. NTRead and NTWrite fill or send a
    /// StringBuilder buffer, which must hold at least Length characters.
    /// </summary>
    class NT77
    {
        //登陆
        [DllImport("NT77.dll", EntryPoint = "NTLogin", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 NTLogin(string NTpassword);

        //注销
        [DllImport("NT77.dll", EntryPoint = "NTLogout", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 NTLogout();

        //开始查找
        [DllImport("NT77.dll", EntryPoint = "NTFindFirst", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 NTFindFirst(string NTCode);

        //读取加密锁数据
        [DllImport("NT77.dll", EntryPoint = "NTRead", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 NTRead(Int32 address, Int32 Length, StringBuilder pBuffer);

        //写入数据
        [DllImport("NT77.dll", EntryPoint = "NTWrite", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 NTWrite(Int32 address, Int32 Length, StringBuilder pBuffer);

        //读取硬盘ID号
        [DllImport("NT77.dll", EntryPoint = "NTGetHardwareID", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern Int32 NTGetHardwareID(StringBuilder hardwareID);
    }
}
