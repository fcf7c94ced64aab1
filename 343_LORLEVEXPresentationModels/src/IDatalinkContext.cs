using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels
{
    /// <summary>
    /// Binding context for one datalink parameter. It reports validation errors through
    /// INotifyDataErrorInfo, and LegalValues bounds what WriteDatalinkToModel should be given.
    /// </summary>
    public interface IDatalinkContext : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        /// <summary>
        /// Gets if the datalink parameter is read-only.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets the description of the datalink parameter.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the display text of the current parameter.
        /// </summary>
        string DisplayText { get; }

        /// <summary>
        /// Gets the legal values for the current parameter.
        /// </summary>
        IEnumerable<IStdDriveParameterItem> LegalValues { get; }

        /// <summary>
        /// Writes into the selected parameter 
        /// </summary>
        /// <param name="item">Parameter to write the Datalink too</param>
        Task<Result> WriteDatalinkToModel(IStdDriveParameterItem item);
    }
}
