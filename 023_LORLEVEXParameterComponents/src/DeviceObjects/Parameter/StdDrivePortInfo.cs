using RA.Common.DIB;
using RA.Common.DIB.Data;
using LORLEVEX.Framework.Diagnostics;
using LORLEVEX.Model.Core.ChangingData;
using LORLEVEX.Model.DSI.ChangingData;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Commands;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Model.StdDrive.Ports;
using LORLEVEX.OperationComponents.Actions;
using LORLEVEX.ParameterComponents.Actions;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Data;
using LORLEVEX.Utilities.Diagnostics;
using LORLEVEX.Utilities.WPF;
using DsiDataCommands = LORLEVEX.Model.DSI.ChangingData.Commands.DataCommands;
using StdDriveDataCommands = LORLEVEX.Model.StdDrive.ChangingData.Commands.DataCommands;
using StdDriveDataCommandsProtocols = LORLEVEX.Model.StdDrive.ChangingData.Protocols;


namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    /// <summary>
    /// Pairs display text with an opaque port object; ToString returns Text, so lists that show
    /// items by ToString display that text.
    /// </summary>
    public class StdDrivePortInfo : NotifyPropertyChanged
    {
        public string Text { get; private set; }

        public object PortInfo { get; private set; }

        public StdDrivePortInfo(string value, object portInfo)
        {
            Text = value;
            PortInfo = portInfo;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
