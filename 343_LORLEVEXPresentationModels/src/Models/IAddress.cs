using System.ComponentModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// The network address of a device: an indexed (node) address, an Ethernet address or a NAT
    /// address.
    /// </summary>
    public interface IAddress : IValidationRulesSource, INotifyPropertyChanged
    {
    }
}
