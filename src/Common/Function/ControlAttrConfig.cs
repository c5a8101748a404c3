/*
 * Defines configuration sections for a control setting and writes values back to the running
 * executable's .config file. SaveWindowsElemnetState replaces a whole named section, while
 * SavePropertyGrid changes one existing appSettings value. Both save only the modified parts and
 * then refresh the cached section so that later reads see the new value.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace TortaVo.RENRONIX.Common.Function
{
    /// <summary>
    /// Holds one required string attribute, jdControl, stored in the base class's property bag.
    /// </summary>
    public sealed class ControlAttrConfigurationSection : ConfigurationSection
    {
        [ConfigurationProperty("jdControl", IsRequired = true)]
        public string JDControl
        {
            get
            {
                return (string)this["jdControl"];
            }
            set
            {
                this["jdControl"] = value;
            }
        }
    }

    /// <summary>
    /// Exposes a ControlAttrConfigurationSection as the required nested element controlAttrSection.
    /// </summary>
    public class ControlAttrsOperWithXML : ConfigurationSection
    {
        public ControlAttrsOperWithXML(ControlAttrConfigurationSection section)
        { }
        [ConfigurationProperty("controlAttrSection", IsRequired = true)]
        public ControlAttrConfigurationSection ControlAttrSection
        {
            get
            {
                return (ControlAttrConfigurationSection)this["controlAttrSection"];
            }
            set
            {
                this["controlAttrSection"] = value;
            }
        }

        public void SaveWindowsElemnetState(ControlAttrConfigurationSection controlAttssection, string sectionName)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Sections.Add throws if a section with this name is already present, so any existing
            // one is removed first.
            config.Sections.Remove(sectionName);
            config.Sections.Add(sectionName, controlAttssection);
            config.Save(ConfigurationSaveMode.Modified);
            // Without the refresh, ConfigurationManager would keep serving its cached copy of the
            // section.
            ConfigurationManager.RefreshSection(sectionName);
        }
    }

    public class AppStatesSet
    {

        public AppStatesSet()
        { }

        /// <summary>
        /// 存储PropertyGrid的值
        /// </summary>
        /// <param name="_SettingKey"></param>
        /// <param name="_Value"></param>
        public void SavePropertyGrid(string _SettingKey, string _Value)
        {
            // Only an existing key is updated. For a missing key the indexer returns null and the
            // assignment throws, so the catch shows the exception message and no key is added.
            try
            {
                //读取应用程序配置文件
                Configuration config = System.Configuration.ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

                // 如果存在，修改相应的值             
                config.AppSettings.Settings[_SettingKey].Value = _Value;
                // 写回应用程序配置文件
                config.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
    }
}
