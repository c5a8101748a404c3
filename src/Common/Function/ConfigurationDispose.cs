using System;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// 配置文件处理
    /// </summary>
    public static class ConfigurationDispose
    {
        /// <summary>
        /// 修改appSettings的值 (AppStatesSet.SavePropertyGrid: the key must already exist)
        /// </summary>
        public static void UpdateAppConfig(string key, string value)
        {
            new AppStatesSet().SavePropertyGrid(key, value);
        }
    }
}
