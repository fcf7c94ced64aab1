/*
 * Pairs display text with a port object for a selector. ToString returns the text, so a list
 * without an item template shows it. Both values are set only in the constructor.
 */
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;


namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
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
