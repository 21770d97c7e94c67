/*
 * Contacts for all encoders are held in one static in-memory list that every caller shares.
 * LoadConfig replaces that list from PUPrincipal.xml in the host's config directory, and
 * SaveConfig writes the whole list back to that file. GetInstance searches the list by encoder ID
 * and returns the first match or null. Nothing here stops two entries from having the same ID, and
 * in that case only the first is found. Callers such as ConfigForm add and edit entries through
 * Collection and must call SaveConfig to keep the changes.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using ICSharpCode.Core;
using TORTAVIA.NetView.Module.Entity;

namespace AlarmPopUpConfig
{
    /// <summary>
    /// PU负责人服务，负责人保存在配置目录下的XML文件中
    /// </summary>
    static class PUPrincipalService
    {
        /// <summary>
        /// This is a single list for the whole process: Collection hands out the list itself, so
        /// additions made through it are the ones that SaveConfig writes.
        /// </summary>
        private static List<OnePUPrincipal> collection = new List<OnePUPrincipal>();

        public static List<OnePUPrincipal> Collection
        {
            get { return collection; }
        }

        private static string FileName
        {
            get { return Path.Combine(PropertyService.ConfigDirectory, "PUPrincipal.xml"); }
        }

        /// <summary>
        /// 从磁盘加载
        /// </summary>
        public static void LoadConfig()
        {
            // The list is cleared before the existence check, so a missing file leaves an empty
            // list rather than stale entries.
            collection.Clear();
            if (!File.Exists(FileName))
                return;

            // Every child of the root is read whatever its element name, and a missing attribute
            // casts to null.
            foreach (XElement e in XElement.Load(FileName).Elements())
            {
                OnePUPrincipal one = new OnePUPrincipal((string)e.Attribute("EncoderID"));
                one.Principal1 = (string)e.Attribute("Principal1");
                one.PhoneNO1 = (string)e.Attribute("PhoneNO1");
                one.Principal2 = (string)e.Attribute("Principal2");
                one.PhoneNO2 = (string)e.Attribute("PhoneNO2");
                collection.Add(one);
            }
        }

        /// <summary>
        /// 保存到磁盘
        /// </summary>
        public static void SaveConfig()
        {
            XElement root = new XElement("PUPrincipal");
            foreach (OnePUPrincipal one in collection)
            {
                // Every field must be non-null here, because XAttribute throws
                // ArgumentNullException for a null value, which is what LoadConfig produces for an
                // absent attribute.
                root.Add(new XElement("OnePUPrincipal",
                    new XAttribute("EncoderID", one.EncoderID),
                    new XAttribute("Principal1", one.Principal1),
                    new XAttribute("PhoneNO1", one.PhoneNO1),
                    new XAttribute("Principal2", one.Principal2),
                    new XAttribute("PhoneNO2", one.PhoneNO2)));
            }
            // Overwrites the whole file, and creates it if it does not exist.
            root.Save(FileName);
        }

        /// <summary>
        /// 编码器的负责人，没有配置时为null
        /// </summary>
        public static OnePUPrincipal GetInstance(EncoderDevice device)
        {
            return GetInstance(device.ID);
        }

        public static OnePUPrincipal GetInstance(string encoderID)
        {
            // String == compares ordinally and is case-sensitive, so "ab" does not match "AB".
            return collection.Find(delegate(OnePUPrincipal one) { return one.EncoderID == encoderID; });
        }
    }
}
