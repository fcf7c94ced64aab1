/*
 * Holds the name of a Screens node in a separate object that raises PropertyChanged("Name") on
 * each assignment, even when the value is unchanged; PvcScreensNode reads it from Selection.Tag,
 * writes to it and listens to its event.
 */
using System;
using System.ComponentModel;

namespace SELDALOR.PVC.vsx.Nodes
{
    public class PvcScreensNodeProperties
    {
        public event PropertyChangedEventHandler PropertyChanged; 
        
        private string m_Name;

        public PvcScreensNodeProperties()
        {
            m_Name = string.Empty;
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

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }
}
