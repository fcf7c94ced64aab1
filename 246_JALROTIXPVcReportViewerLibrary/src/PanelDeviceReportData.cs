/*
 * Serializable row for one device placed on a panel screen. It holds the device name, tag type and
 * name, touch, focus and function key settings, plus its absolute position and size. Position and
 * Size are read-only text built from four public integer fields, and they are shown only when the
 * device has a name.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    [Serializable]
    public class PanelDeviceReportData
    {
        private string m_DeviceName = string.Empty;
        private string m_TagType = string.Empty;
        private string m_TagName = string.Empty;
        private string m_Touch = string.Empty;
        private string m_Focus = string.Empty;
        private string m_FuncKey = string.Empty;

        /// <summary>
        /// These four are public fields, not properties, and callers set them directly. They reach
        /// report output only through Position and Size.
        /// </summary>
        public int m_AbsX;
        public int m_AbsY;
        public int m_AbsWidth;
        public int m_AbsHeight;

        public string DeviceName
        {
            get { return m_DeviceName; }
            set { m_DeviceName = value; }
        }

        public string TagType
        {
            get { return m_TagType; }
            set { m_TagType = value; }
        }

        public string TagName
        {
            get { return m_TagName; }
            set { m_TagName = value; }
        }

        public string Position
        {
            get 
            {
                // Yields text only when the device has a name. For example, m_AbsX 10 and m_AbsY
                // 20 give "(10,20)", while an empty name gives an empty string. A null name is not
                // equal to string.Empty, so it still yields the coordinates.
                if (m_DeviceName != string.Empty)
                {
                    return "(" + m_AbsX + "," + m_AbsY + ")";
                }
                return string.Empty;
            }
        }

        public string Size
        {
            get
            {
                // Follows the same rule as Position. For example, width 100 and height 40 give
                // "(100,40)".
                if (m_DeviceName != string.Empty)
                {
                    return "(" + m_AbsWidth + "," + m_AbsHeight + ")";
                }
                return string.Empty;
            }
        }

        public string Touch
        {
            get { return m_Touch; }
            set { m_Touch = value; }
        }

        public string Focus
        {
            get { return m_Focus; }
            set { m_Focus = value; }
        }

        public string Functionkey
        {
            get { return m_FuncKey; }
            set { m_FuncKey = value; }
        }
    }
}
