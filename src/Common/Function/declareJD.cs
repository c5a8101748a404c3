/*
 * Declares P/Invoke bindings to the native JD2000DLL.dll, along with the enums and callback
 * delegate types used with it. Calls go straight to the native library. FindJDDevs, SetReadNo and
 * SetKeyPress are exposed under dll-prefixed managed names through EntryPoint, and the rest bind
 * by their own method names. The two delegate types are passed to native code as callbacks, so
 * each delegate instance handed over must stay referenced from managed code for as long as the
 * library may call it, or the garbage collector can reclaim it.
 */
using System.Runtime.InteropServices;

namespace TortaVo.RENRONIX.Common.Function
{
    public class declareJD
    {
        #region 委托和枚举
        /// <summary>
        /// Named integer codes; the native functions below take and return plain int, so these
        /// values are cast when passed or compared.
        /// </summary>
        public enum JDSetChanelStatus
        {
            HandUp = 0,
            HandOn = 1,
        }
        public enum JDchanelStatus
        {
            DialTone = 0,
            Other = 0xff,
        }
        /// <summary>
        /// No calling-convention attribute is set, so delegates of these types are marshalled to
        /// native code with the platform default convention.
        /// </summary>
        public delegate void JDOnKeyPress(string key, string devid);
        public delegate int funcTelReadNo(string TeleNo, string time, string DevID);
        #endregion

        #region  调用的dll函数
        /// <summary>
        /// The bool return value is marshalled from a 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("JD2000DLL.dll", EntryPoint = "SetPort")]
        public static extern bool SetPort();

        /// <summary> 
        /// 扫描来电卡 
        /// </summary> 
        /// <returns>是否找到设备，端口信息通过strPorts返回</returns> 
        [DllImport("JD2000DLL.dll", EntryPoint = "FindJDDevs", CallingConvention = CallingConvention.StdCall)]
        public static extern bool dllFindJDDevs(ref string strPorts);

        /// <summary> 
        /// 打开来电卡 
        /// </summary> 
        /// <returns></returns> 
        [DllImport("JD2000DLL.dll", CharSet = CharSet.Auto)]
        public static extern int OpenDevice();

        /// <summary> 
        /// 关闭来电卡 
        /// </summary> 
        /// <returns></returns> 
        [DllImport("JD2000DLL.dll", CharSet = CharSet.Auto)]
        public static extern int Closedev();

        /// <summary> 
        /// 设置来电委托 
        /// </summary> 
        /// <returns></returns> 
        [DllImport("JD2000DLL.dll", EntryPoint = "SetReadNo")]
        public static extern int dllSetReadNo(funcTelReadNo CID);

        /// <summary> 
        /// 设置按键委托(仅限于FSK卡，只能收到FSK来电按下的按键值) 
        /// </summary> 
        /// <param name="GetKeyPress"></param> 
        [DllImport("JD2000DLL.dll", EntryPoint = "SetKeyPress", CallingConvention = CallingConvention.StdCall)]
        public static extern void dllOnKeyPress(JDOnKeyPress GetKeyPress);

        /// <summary> 
        /// 获取通道线路状态 
        /// </summary> 
        /// <param name="chanl"></param> 
        /// <returns></returns> 
        [DllImport("JD2000DLL.dll", CharSet = CharSet.Auto)]
        public static extern int LineStatusChanl(int chanl);

        /// <summary> 
        /// 设置摘机（拿起话筒） 
        /// </summary> 
        /// <param name="ishandup"></param> 
        /// <param name="chanl"></param> 
        /// <returns></returns> 
        [DllImport("JD2000DLL.dll", CharSet = CharSet.Auto)]
        public static extern int SetHandup(int ishandup, int chanl);

        /// <summary> 
        /// 对编号为chanl的通道进行拨号 
        /// </summary> 
        /// <param name="TelNo"></param> 
        /// <param name="Chanl"></param> 
        /// <returns></returns> 
        [DllImport("JD2000DLL.dll")]
        public static extern int DialupChanl(string TelNo, int Chanl);

        #endregion
    }
}
