/*
 * A device node that keeps no device information.
 */
namespace ZalveLia.ObviFen.DeviceManagement
{
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.DeviceManagement;

    public class Isa5DeviceNode : AcfDeviceNode, IAcfDeviceNode, ZalveLia.Acf.IAcfSymbolicElement, ZalveLia.Acf.IAcfElement, ZalveLia.Acf.Core.Authoring.IAcfVerifiablePart, ZalveLia.Acf.Core.Authoring.IAcfCommentedPart, ZalveLia.Acf.IAcfViewpointProvider, ZalveLia.Acf.IAcfNamedPart, ZalveLia.Acf.IAcfNotifyChange, ZalveLia.Acf.IAcfPart, System.ComponentModel.INotifyPropertyChanging, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Always returns null, so a caller asking this node for its device info gets nothing.
        /// </summary>
        protected override IAcfDeviceInfo GetDeviceInfoCore()
        {
            return null;
        }

        /// <summary>
        /// Discards the value, so a set followed by a get still yields null.
        /// </summary>
        protected override void SetDeviceInfoCore(IAcfDeviceInfo value)
        {
        }
    }
}
