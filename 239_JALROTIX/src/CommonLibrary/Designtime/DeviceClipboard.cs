/*
 * Keeps one process-wide list of copied device entries shared through static methods. Copy clears
 * the list and then appends the given entries, so each copy replaces the previous contents; Cut
 * does the same and removes nothing itself. GetData hands out the internal list itself, so changes
 * made by callers alter the clipboard contents.
 */
namespace JALROTIX.CommonLibrary.Designtime
{
    using System;
    using System.Collections.Generic;
    using JALROTIX.CommonLibrary.Runtime;
    using System.Drawing;

    static public class DeviceClipboard
    {
        private static List<DeviceClipboardData> m_Data { get; set; }

        static DeviceClipboard()
        {
            m_Data = new List<DeviceClipboardData>();
        }

        static public void Reset()
        {
            m_Data.Clear();
        }

        static public void Copy(List<DeviceClipboardData> devices)
        {
            Reset();
            // A null list makes AddRange throw after the clipboard has already been cleared.
            m_Data.AddRange(devices);
        }

        static public void Cut(List<DeviceClipboardData> devices)
        {
            Copy(devices);
        }

        static public List<DeviceClipboardData> GetData()
        {
            return m_Data;
        }

        static public bool IsEmpty()
        {
            return (m_Data.Count == 0);
        }
    }

    [Serializable]
    public class DeviceClipboardData
    {
        public Device copiedDevice { get; set; }    //Copied device
        public Point copiedDevicePos { get; set; }  // Location
        public int copiedDeviceWidth { get; set; }
        public int copiedDeviceHeight { get; set; }
        public int copiedDeviceZIndex { get; set; }
        public string copiedObjectData { get; set; }

        public Device pastedDevice { get; set; }


    }

}
