/*
 * Keeps one popup setting per fault type in a shared static list and stores it in an XML file in
 * the config directory. LoadConfig replaces the list contents with the file's entries, skipping
 * those whose fault ID matches no known fault type; SaveConfig writes the whole list back as one
 * element per setting. The popup form reads the same list when an alarm arrives, so edits to the
 * list take effect without saving.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using ICSharpCode.Core;
using TORTAVIA.NetView.Module.Entity;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// 一个告警类型的弹出配置
    /// </summary>
    class OneConfig
    {
        private FaultType fault;

        internal OneConfig(FaultType fault)
        {
            this.fault = fault;
            // A new setting pops up by default; the other flags start false and the stop time at
            // 0.
            IsPopup = true;
        }

        public FaultType Fault
        {
            get { return fault; }
        }

        public bool IsPopup { get; set; }

        public bool IsAutoFade { get; set; }

        public bool IsSoundAutoStop { get; set; }

        /// <summary>
        /// 声音停止时间(秒)
        /// </summary>
        public int SoundAutoStopTime { get; set; }

        public string GetDescription()
        {
            return fault.Name;
        }
    }

    /// <summary>
    /// 告警弹出配置服务，配置保存在配置目录下的XML文件中
    /// </summary>
    static class AlarmPopupConfigService
    {
        /// <summary>
        /// The list object is never replaced; LoadConfig clears it in place, so references taken
        /// from ConfigCollection stay current.
        /// </summary>
        private static List<OneConfig> configCollection = new List<OneConfig>();

        public static List<OneConfig> ConfigCollection
        {
            get { return configCollection; }
        }

        private static string FileName
        {
            get { return Path.Combine(PropertyService.ConfigDirectory, "AlarmPopupConfig.xml"); }
        }

        /// <summary>
        /// 从磁盘加载配置，没有文件时集合为空
        /// </summary>
        public static void LoadConfig()
        {
            // Clearing before the file check means a missing file leaves an empty list, not stale
            // settings.
            configCollection.Clear();
            if (!File.Exists(FileName))
                return;

            foreach (XElement e in XElement.Load(FileName).Elements())
            {
                // An element without a Fault attribute casts to a null string, matches no fault
                // type and is skipped.
                FaultType fault = Alarm.Faults.Find(delegate(FaultType f) { return f.ID == (string)e.Attribute("Fault"); });
                if (fault == null)   // 已没有的告警类型
                    continue;

                OneConfig config = new OneConfig(fault);
                // These explicit XAttribute casts throw when an attribute is missing or its text
                // is not a valid bool or int, stopping the load partway through.
                config.IsPopup = (bool)e.Attribute("IsPopup");
                config.IsAutoFade = (bool)e.Attribute("IsAutoFade");
                config.IsSoundAutoStop = (bool)e.Attribute("IsSoundAutoStop");
                config.SoundAutoStopTime = (int)e.Attribute("SoundAutoStopTime");
                configCollection.Add(config);
            }
        }

        /// <summary>
        /// 保存配置到磁盘
        /// </summary>
        public static void SaveConfig()
        {
            XElement root = new XElement("AlarmPopupConfig");
            foreach (OneConfig config in configCollection)
            {
                // Attribute names match the ones LoadConfig reads, so a saved file loads back
                // unchanged.
                root.Add(new XElement("OneConfig",
                    new XAttribute("Fault", config.Fault.ID),
                    new XAttribute("IsPopup", config.IsPopup),
                    new XAttribute("IsAutoFade", config.IsAutoFade),
                    new XAttribute("IsSoundAutoStop", config.IsSoundAutoStop),
                    new XAttribute("SoundAutoStopTime", config.SoundAutoStopTime)));
            }
            // The existing file is overwritten with the current list.
            root.Save(FileName);
        }
    }
}
