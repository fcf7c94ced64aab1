using System.ComponentModel;

namespace SELDALOR.PVC.vsx.Nodes
{
    /// <summary>
    /// Class holding the properties of the node.
    /// </summary> 
    public class PvcAlarmNodeProperties
    {
        #region - Local variables -
        /// <summary>
        /// Never null: starts as empty and is set only through Name.
        /// </summary>
        private string m_Name;
        #endregion

        #region - Constructor -
        public PvcAlarmNodeProperties()
        {
            m_Name = string.Empty;
        }
        #endregion

        /// <summary>
        /// Raised by the Name setter; the alarm node subscribes in PostInit.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region - Properties -

        public string Name
        {
          get
          {
            return m_Name;
    	}
          set
          {
            // A notification is raised even when the value is unchanged.
            m_Name = value;
            NotifyPropertyChanged("Name");
          }
        }
        #endregion

        #region - Local methods -

        /// <summary>
        /// Notify the interesteds the property has chenged.
        /// </summary>
        /// <param name="info">The string info.</param>
        private void NotifyPropertyChanged (string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
