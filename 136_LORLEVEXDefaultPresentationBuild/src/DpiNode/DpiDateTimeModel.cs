using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    /// <summary>
    /// Groups the clock status and current time models for a DPI node.
    /// </summary>
    public class DpiDateTimeModel : ITimeObjectModel, IRepositoryItem
    {
        #region Member variables
        IDpiNode m_node = null;
        #endregion

        #region Properties
        public IClockStatusModel ClockStatusModel
        {
            get;
            set;
        }
        
        public ICurrentTimeModel CurrentTimeModel
        {
            get;
            set;
        }

        public bool IsOnline
        {
            get;
            private set;
        }

        public bool IsSupported
        {
            get;
            private set;
        }
        #endregion

        #region Constructor
        public DpiDateTimeModel(IDpiNode dpiNode)
        {
            m_node = dpiNode;
            // Read once at construction; a later connection change does not update this model.
            IsOnline = !m_node.Connection.IsOffline();
            var dpiTimeClass = m_node.PrimaryModule.Time;
            IsSupported = dpiTimeClass.IsSupported;
            // Both sub-models stay null unless the time class is supported and the node is online.
            if (IsSupported & IsOnline)
            {
                CurrentTimeModel = new DpiCurrentTimeModel(dpiTimeClass);
                ClockStatusModel = new DpiClockStatusModel(dpiTimeClass);
            }
        }
        #endregion
    }
}
