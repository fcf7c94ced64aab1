/*
 * Keeps a static, process-wide store of per-port module infos in two lists: a working list that
 * edits change, and a committed snapshot. LoadModuleInfos sets both, edits work on the working
 * list through GetModuleInfo and SaveModuleInfo, and Commit copies the working list into the
 * snapshot. GetModuleInfos reads only the snapshot, so uncommitted edits do not show there. The
 * deserialize half searches an XML tree for a ModuleInfo element and reads it as a list with
 * XmlSerializer.
 */
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace LORLEVEX.WpfViews.PeripheralHelpers
{
    public class DeviceModuleInfoHelper
    {
        /// <summary>
        /// Working list that the save and remove methods edit; it may hold entries not yet
        /// committed.
        /// </summary>
        private static List<DeviceModuleInfo> m_nodeModuleInfos = new List<DeviceModuleInfo>();
        /// <summary>
        /// Last committed snapshot; only LoadModuleInfos and Commit replace it, and GetModuleInfos
        /// reads from it.
        /// </summary>
        private static List<DeviceModuleInfo> m_previousModuleInfos = new List<DeviceModuleInfo>();

        #region Public Methods(Repository)

        public static void LoadModuleInfos(List<DeviceModuleInfo> nodemoduleInfos)
        {
            // The List constructor copies references only, so the working list shares its
            // DeviceModuleInfo objects with the caller's list.
            m_nodeModuleInfos = new List<DeviceModuleInfo>(nodemoduleInfos);
            m_previousModuleInfos = m_nodeModuleInfos.CloneList().ToList();
        }

        public static List<DeviceModuleInfo> GetModuleInfos()
        {
            return m_previousModuleInfos.CloneList().ToList();
        }

        /// <summary>
        /// Returns a clone of the stored entry for the port; when there is none, it adds a new
        /// entry with an empty identity to the working list and returns a clone of that. Merely
        /// reading a port therefore creates its entry, and changes to the returned object reach the
        /// list only through SaveModuleInfo.
        /// </summary>
        private static DeviceModuleInfo GetModuleInfo(int port)
        {
            var moduleInfo = m_nodeModuleInfos.Find(info => info.Port == port);
            if (moduleInfo != null)
            {
                return moduleInfo.CloneDeviceModuleInfo();
            }
            var newModuleInfo = new DeviceModuleInfo(port);
            m_nodeModuleInfos.Add(newModuleInfo);
            return newModuleInfo.CloneDeviceModuleInfo();
        }

        /// <summary>
        /// Asking for an unknown port also adds that port to the working list.
        /// </summary>
        public static DeviceIdentityInfo GetDeviceIdentityInfo(int port)
        {
            return GetModuleInfo(port).DeviceIdentityInfo;
        }

        public static void SaveModuleDeviceIdentity(int port, DeviceIdentityInfo deviceIdentityInfo)
        {
            var moduleInfo = GetModuleInfo(port);
            // The caller's identity object is set on a clone here, and SaveModuleInfo stores a
            // further clone, so later changes to deviceIdentityInfo do not reach the list.
            moduleInfo.DeviceIdentityInfo = deviceIdentityInfo;
            SaveModuleInfo(moduleInfo);
        }

        private static void SaveModuleInfo(DeviceModuleInfo nodeModuleInfo)
        {
            if (m_nodeModuleInfos.FindAll(info => info.Port == nodeModuleInfo.Port) != null)
            {
                // Every entry with this port is removed before one clone is added, so two entries
                // for port 3 become one.
                m_nodeModuleInfos.RemoveAll(info => info.Port == nodeModuleInfo.Port);
                m_nodeModuleInfos.Add(nodeModuleInfo.CloneDeviceModuleInfo());
            }
            else
            {
                m_nodeModuleInfos.Add(nodeModuleInfo.CloneDeviceModuleInfo());
            }
        }

        private static void RemoveModuleInfo(int port)
        {
            if (m_nodeModuleInfos.FindAll(info => info.Port == port) != null)
            {
                m_nodeModuleInfos.RemoveAll(info => info.Port == port);
            }
        }

        /// <summary>
        /// Reads the port's identity (creating the entry if absent), drops every entry for the
        /// port, then saves a single entry with that identity back.
        /// </summary>
        public static void RemoveModuleDevicePeripheral(int port)
        {
            var deviceIdendity = GetModuleInfo(port).DeviceIdentityInfo;
            RemoveModuleInfo(port);
            SaveModuleDeviceIdentity(port, deviceIdendity);
        }

        /// <summary>
        /// For an unknown port GetModuleInfo first adds an entry, which RemoveModuleInfo then
        /// drops, so the port ends up absent either way.
        /// </summary>
        public static void RemoveModuleDeviceIdentity(int port)
        {
            var currentModuleInfo = GetModuleInfo(port);
            RemoveModuleInfo(port);
        }

        /// <summary>
        /// Until this runs, GetModuleInfos keeps returning the list from the last load or commit.
        /// </summary>
        public static void Commit()
        {
            m_previousModuleInfos = m_nodeModuleInfos.CloneList().ToList();
        }

        #endregion

        #region Public Method(Deserialise)

        public static List<DeviceModuleInfo> GetDeserializedNodeModuleInfos(XmlNode xmlNode)
        {
            // A node that IsNull reports as null yields an empty list instead of a search.
            if (!xmlNode.IsNull())
            {
                return GetDeserializedChildNodes(xmlNode);
            }
            return new List<DeviceModuleInfo>();
        }

        /// <summary>
        /// Searches the tree for a "ModuleInfo" element. The first child whose search finds
        /// entries ends the search, so later siblings do not overwrite that result.
        /// </summary>
        private static List<DeviceModuleInfo> GetDeserializedChildNodes(XmlNode childNodes)
        {
            var result = new List<DeviceModuleInfo>();
            // A node named ModuleInfo is read as the list itself and is not searched any deeper.
            if (childNodes.Name == "ModuleInfo")
            {
                return result = DeserializedList(childNodes);
            }
            // Children are searched only when the first child is an element; a node with no
            // children or with text first returns the empty list.
            if (childNodes.FirstChild is XmlElement)
            {
                foreach (XmlNode child in childNodes.ChildNodes)
                {
                    result = GetDeserializedChildNodes(child);
                    if (result.Count > 0)
                    {
                        break;
                    }
                }
            }
            return result;
        }

        private static List<DeviceModuleInfo> DeserializedList(XmlNode item)
        {
            List<DeviceModuleInfo> moduleInfoList;
            using (var stream = new MemoryStream())
            using (var writer = new StreamWriter(stream))
            {
                // The element's outer XML is written to a memory stream, flushed and rewound to
                // position 0 so the serializer reads it from the start.
                writer.Write(item.OuterXml);
                writer.Flush();
                stream.Position = 0;
                // Using the element's own local name as the root lets the serializer accept this
                // element as the list root.
                var xmlSerializer = new XmlSerializer(typeof(List<DeviceModuleInfo>), new XmlRootAttribute(item.LocalName));
                moduleInfoList = (List<DeviceModuleInfo>)xmlSerializer.Deserialize(stream);
            }
            return moduleInfoList.CloneList().ToList();
        }

        #endregion
    }
}
