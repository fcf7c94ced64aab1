/*
 * Works out which help file and topic number a help view should open for a drive parameter or
 * diagnostic item. The constructor picks an initializer by the item's interface. Each initializer
 * chooses an offset from the kind of manager the item belongs to and, for DPI items, from whether
 * that manager is a virtual device on a dual port. It then adds the item's instance number to that
 * offset. The results are exposed as change-notifying properties for binding.
 */
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    public class HelpImageViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Topic ID = item instance + one of these offsets; for example a DSI item without a
        /// manager and with instance 5 gets 5 + 196608 = 196613.
        /// </summary>
        private const int m_TopicIDOffsetDefaultDiagnostic = 196608;
        private const int m_TopicIDOffsetDefaultParameter = 0;

        private const int m_TopicIDOffsetVirtualDiagnostic = 327680;
        private const int m_TopicIDOffsetVirtualParameter = 262144;

        #region HelpFilePath Property
        private string m_helpFilePath;

        public string HelpFilePath
        {
            get
            {
                return m_helpFilePath;
            }
            set
            {
                // Notification is raised only on a real change, so assigning the same path again
                // does nothing.
                if (value != m_helpFilePath)
                {
                    m_helpFilePath = value;
                    RaisePropertyChanged("HelpFilePath");
                }
            }
        }
        #endregion

        #region HelpTopicID Property
        private int m_helpTopicID;

        public int HelpTopicID
        {
            get
            {
                return m_helpTopicID;
            }
            set
            {
                if (value != m_helpTopicID)
                {
                    m_helpTopicID = value;
                    RaisePropertyChanged("HelpTopicID");
                }
            }
        }
        #endregion

        public HelpImageViewModel(IStdDriveParameterItem parItem)
        {
            // The two checks are independent: an item implementing both interfaces runs both
            // initializers, and the DPI values, set second, replace the DSI ones; an item matching
            // neither keeps a null path and topic 0.
            if (parItem is IDsiParameterItem)
                this.InitializeHelpImageViewModel((IDsiParameterItem)parItem);

            if (parItem is IDpiBasicParameterItem)
                this.InitializeHelpImageViewModel((IDpiBasicParameterItem)parItem);
        }

        public void InitializeHelpImageViewModel(IDsiParameterItem parItem)
        {
            //Calculate Offset 
            int offset = 0;
            // A DSI item with no manager is treated as a diagnostic item and gets a null help
            // path.
            if (parItem.Manager != null)
                offset = m_TopicIDOffsetDefaultParameter;
            else
                offset = m_TopicIDOffsetDefaultDiagnostic;

            this.HelpFilePath = parItem.Manager != null ? parItem.Manager.DeviceInfo.DeviceHelpPath : null;
            this.HelpTopicID = parItem.Instance + offset;
        }

        public void InitializeHelpImageViewModel(IDpiBasicParameterItem parItem)
        {
            //Calculate Offset 
            int offset = 0;
            // Only managers of the DPI parameters class count as parameters; any other manager
            // falls to the diagnostic offsets.
            if (parItem.Manager is IDpiParametersClass)
            {
                // The virtual offset applies only when the port is dual and the device is virtual;
                // either condition alone keeps the default offset.
                if (parItem.Manager.Port.IsDual && parItem.Manager.IsVirtualDevice)
                    offset = m_TopicIDOffsetVirtualParameter;
                else
                    offset = m_TopicIDOffsetDefaultParameter;
            }
            else
            {
                if (parItem.Manager.Port.IsDual && parItem.Manager.IsVirtualDevice)
                    offset = m_TopicIDOffsetVirtualDiagnostic;
                else
                    offset = m_TopicIDOffsetDefaultDiagnostic;
            }

            this.HelpFilePath = parItem.Manager.DeviceInfo.DeviceHelpPath;
            this.HelpTopicID = parItem.Instance + offset;
        }
    }
}
