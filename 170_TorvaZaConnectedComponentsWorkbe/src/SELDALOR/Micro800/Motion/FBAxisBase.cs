/*
 * Serializable data holder for one motion axis, implementing IAxisBase with a name, a logical axis
 * id and a physical id whose default comes from its backing field.
 */
using System;
using System.Xml.Serialization;

namespace SELDALOR.Micro800.Motion
{
    [Serializable()]
    public class FBAxisBase : IAxisBase
    {
        public FBAxisBase()
        {
        }

        public string Name { get; set; }
        public ushort LogicalAxisId { get; set; }
        /// <summary>
        /// A new instance starts with a MotionAxisPhysicalID built from 0 before any assignment.
        /// </summary>
        private TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.MotionAxisPhysicalID physicalID = new TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.MotionAxisPhysicalID(0);
        public TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.MotionAxisPhysicalID PhysicalId { get { return physicalID; } set { physicalID = value; } }
    }
}
