using System.ComponentModel;

namespace SELDALOR.DeviceManager.Pages.ViewModel
{
    /// <summary>
    /// Edits one drive port test parameter; only the value can be set, while the description and
    /// parameter name are read-only.
    /// </summary>
    public interface IStdDrvPortTestEdit : INotifyPropertyChanged
    {
        /// <summary>
        /// The description of the property.
        /// </summary>
        string PortDesc { get; }

        /// <summary>
        /// Name of the parameter to write.
        /// </summary>
        string ParamName { get; }

        /// <summary>
        /// Value of the parameter to write.
        /// </summary>
        string ParamValue { get; set; }
    }
}
