/*
 * Holds process-wide settings in public static fields that any form reads and writes directly,
 * with no locking or change notification. Most values are strings, including the "0"/"1" flags;
 * only LOGIN_GUBUM and LOGIN_CNT are int. Fields with an initializer start with that value, and
 * the rest start as null, or 0 for the two ints.
 */
using System;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// 全局参数
    /// </summary>
    public static class ParamInfo
    {
        //"1" 完全联网时 (Program.cs Args[0])
        public static string PING_YN = "0";
        //"0" 中文 "1" 外文
        public static string LANGUAGE_FLAG = "0";

        //登陆
        public static string USER_ID;
        /// <summary>
        /// These stay null until some code assigns them, so a == "1" test on them is false and
        /// calling a string method on them throws a NullReferenceException.
        /// </summary>
        public static string USER_NAME;
        public static string PLACE_ID;
        public static string COUNTER_ID;
        public static string STR_COM;
        public static string LOGIN_MSG;
        public static int LOGIN_GUBUM;
        public static int LOGIN_CNT;
        public static string SYS_IMG;
        /// <summary>
        /// Starts as an empty string rather than null, so string methods on it work before login
        /// sets it.
        /// </summary>
        public static string SYS_DATE = "";

        //系统参数 (TBSystemConfig)
        public static string SHOP_ID;
        public static string SHOP_NM;
        public static string PHONE;
        public static string ADDRESS;
        public static string VPN_ID;
        public static string VPN_PW;
        public static string ISPOINT;
        public static string ISCOUPON;
        public static string ISPOINTSETTLE;
        public static string WRITECARDID;
        public static string ISROUNDING;
        public static string COUNTERPRINTWIDTH;
        public static string COOKPRINTWIDTH;
        public static string PRINTPAGE0;
        public static string PRINTBACK;
        public static string PRINTPAGE1;
        public static string ISPRINTSEND;
        public static string ISUSEPOS;
        public static string ISUSETOUCH;
        public static string ISDIRECTLY;
        public static string PRINTNUMTYPE;
        public static string STOCKSALE;
        public static string PRINTTYPE1;
        public static string PRINTTYPE2;
        public static string PRINTCOOK;
        public static string PRINTTAG;
        //客显端口号 "0" 不使用
        public static string KEXIAN = "0";

        //区域变更 "1" 重新生成区域
        public static string ADMIN_CHANGE = "1";
        //备注 退菜数量
        public static string ADD_MEMO;
        public static string BACK_NUM;
        //会员 "0" 无会员
        public static string MEM_ID = "0";
        public static string MEM_DIS = "0";
        //数量变更
        public static string CHAN_NUM;
    }
}
