/*
 * Holds the name of a Tags node in its own object and raises PropertyChanged("Name") on every
 * assignment, even when the value is the same; PvcTagNode reads it from Selection.Tag, writes to
 * it and subscribes to it.
 */
using System;
using System.ComponentModel;

namespace SELDALOR.PVC.vsx.Nodes
{
    public class PvcTagNodeProperties
    {
        public event PropertyChangedEventHandler PropertyChanged; 
        
        private string m_Name;

        public PvcTagNodeProperties()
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
