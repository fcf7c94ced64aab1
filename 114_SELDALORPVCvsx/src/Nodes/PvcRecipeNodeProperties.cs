/*
 * Holds the recipe node's name for the property page. It raises PropertyChanged on every
 * assignment, even when the value is unchanged. PvcRecipeNode listens to this event to refresh its
 * caption and pass the change on.
 */
namespace SELDALOR.PVC.vsx.Nodes
{
    #region Using directives

    using System.ComponentModel;
	using System.Xml.Serialization;
	using System;
	using System.Diagnostics.CodeAnalysis;

	using Microsoft.VisualStudio.Shell;
	using Microsoft.VisualStudio.Shell.Interop;

    #endregion

    /// <summary>
    /// This class is here to store recipe relevant variables for the property page.	
    /// </summary>
    public class PvcRecipeNodeProperties
    {
        private string m_Name;
        public PvcRecipeNodeProperties()
        {
            m_Name = String.Empty;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                // There is no equality check, so assigning the same name still raises the event,
                // and PvcRecipeNode relays it.
                m_Name = value;
                NotifyPropertyChanged("Name");
            }
        }

        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion
    }
}
