/*
 * Describes a multi-port apply view model that also reports its port number and desired id.
 */
using LORLEVEX.Model.StdDrive;

using System.ComponentModel;

namespace LORLEVEX.OperationComponents.StdDrive
{
    public interface IMultiPortApply : IDifferenceSelection, ICompareResult, IDeviceConfiguration, INotifyPropertyChanged
    {
        byte PortNumber { get; }
        DraroVioId DesiredId { get; }
    }
}
