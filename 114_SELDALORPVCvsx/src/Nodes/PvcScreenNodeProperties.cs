/*
 * Holds a screen node's name, screen number and id. Every assignment raises PropertyChanged with
 * the property name, even when the value is unchanged, and PvcScreenNode listens and refreshes
 * when Name is reported.
 */
using System;
using System.ComponentModel;

namespace SELDALOR.PVC.vsx.Nodes
{
    public class PvcScreenNodeProperties
    {
        private string m_Name;
        /// <summary>
        /// Compared with the PVC node's startup screen number to choose the screen node's icon.
        /// </summary>
        private int m_ScreenNum;
        private int m_Id;

        public event PropertyChangedEventHandler PropertyChanged;

        public PvcScreenNodeProperties()
        {
            m_Name = String.Empty;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        public int ScreenNum
        {
            get
            {
                return m_ScreenNum;
            }
            set
            {
                m_ScreenNum = value;
                NotifyPropertyChanged("ScreenNum");
            }
        }

        public int Id
        {
            get
            {
                return m_Id;
            }
            set
            {
                m_Id = value;
                NotifyPropertyChanged("Id");
            }
        }

        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
