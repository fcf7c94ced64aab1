/*
 * Serializable holder for one screen in a report. It keeps the screen's id, number, name,
 * description, rights and colour, a captured image as raw bytes, and the list of panel devices
 * placed on the screen.
 */
using System;
using System.Collections.Generic;

namespace JALROTIX.PVcReportViewerLibrary
{
    [Serializable]
    public class ScreenReportData
    {
        /// <summary>
        /// ScreenId and ScreenNum are separate integers that both start at 0, and nothing here ties
        /// one to the other.
        /// </summary>
        private int m_ScreenId;
        private int m_ScreenNum;
        /// <summary>
        /// PanelDeviceList has no initializer and stays null until a list is assigned, so readers
        /// must check for null before enumerating it.
        /// </summary>
        private List<PanelDeviceReportData> m_PanelDeviceList;
        /// <summary>
        /// The getter returns the stored array itself, so bytes changed through it alter this
        /// object's image.
        /// </summary>
        private byte[] m_ScreenImage;
        private string m_ScreenName = string.Empty;
        private string m_ScreenDesc = string.Empty;
        private string m_ScreenRights = string.Empty;
        private string m_ScreenColor = string.Empty;

        #region "Data Properties"
        public string ScreenColor
        {
            get { return m_ScreenColor; }
            set { m_ScreenColor = value; }
        }

        public int ScreenId
        {
            get { return m_ScreenId; }
            set { m_ScreenId = value; }
        }

        public string ScreenName
        {
            get { return m_ScreenName; }
            set { m_ScreenName = value; }
        }

        public byte[] ScreenImage
        {
            get { return m_ScreenImage; }
            set { m_ScreenImage = value; }
        }

        public int ScreenNum
        {
            get { return m_ScreenNum; }
            set { m_ScreenNum = value; }
        }

        public string ScreenDesc
        {
            get { return m_ScreenDesc; }
            set { m_ScreenDesc = value; }
        }

        public string ScreenRights
        {
            get { return m_ScreenRights; }
            set { m_ScreenRights = value; }
        }

        public List<PanelDeviceReportData> PanelDeviceList
        {
            get { return m_PanelDeviceList; }
            set { m_PanelDeviceList = value; }
        }
        #endregion
    }
}
