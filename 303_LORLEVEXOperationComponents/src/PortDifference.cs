/*
 * Groups the difference selections found for one device on one port and copies them into an
 * observable collection at construction. The header formats the port number through a localized
 * resource, and GenericDifferenceText summarizes the group.
 */
using LORLEVEX.OperationComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;

namespace LORLEVEX.OperationComponents
{
    public class PortDifference : NotifyPropertyChanged, IPortDifference
    {
        public PortDifference(string device, byte port, IList<IDifferenceSelection> differenceSelections)
        {
            Device = device;
            Port = port;
            DifferenceSelections = new ObservableCollection<IDifferenceSelection>(differenceSelections);
        }

        public string Device { get; private set; }
        public IList<IDifferenceSelection> DifferenceSelections { get; private set; }
        public byte Port { get; private set; }

        public string PortNumberHeader
        {
            get
            {
                return string.Format(CultureInfo.CurrentCulture, Resources.Merge_PortNumberHeader, Port);
            }
        }
        public string GenericDifferenceText
        {
            get
            {
                // Any unequal selection gives null, so no summary is shown. The equal text is
                // returned only when every selection is equal, which includes an empty group.
                var hasAnyDifferences = DifferenceSelections.Any(x => x.IsEqual == false);
                if (hasAnyDifferences)
                {
                    return null;
                }
                return Resources.Diff_Equal;
            }
        }
    }
}
