using LORLEVEX.Model.StdDrive.Parameters;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// A text of a parameter item (its name or its units).
    /// </summary>
    public interface IDpiBasicParameterText : IStdDriveParameterTextValue, IDpiBasicParameterItemValue
    {
        /// <summary>
        /// The parameter item this text belongs to.
        /// </summary>
        new IDpiBasicParameterItem ParameterItem { get; }

        /// <summary>
        /// The manager of the parameters.
        /// </summary>
        new IDpiBasicParametersClass Manager { get; }
    }
}
