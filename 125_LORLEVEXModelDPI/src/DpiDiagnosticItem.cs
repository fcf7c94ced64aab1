using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// A diagnostic parameter for a drive.
    /// </summary>
    public interface IDpiDiagnosticItem : IDpiBasicParameterItem, IStdDriveParameterItem
    {
        /// <summary>
        /// Gets the parameter class that holds this parameter item.
        /// </summary>
        /// <value>The manager.</value>
        IDpiDiagnosticsClass Manager { get; }

        /// <summary>
        /// The extended descriptor that contains the currently written language items.
        /// </summary>
        DpiDiagnosticExtendedDescriptor ExtendedDescriptor { get; }

        /// <summary>
        /// Basic parameter details.
        /// </summary>
        DpiDiagnosticDescriptor Descriptor { get; }

        /// <summary>
        /// Gets the online read full functionality.
        /// </summary>
        /// <value>The online read full.</value>
        IDpiDiagnosticOnlineReadFull OnlineReadFull { get; }
    }

    /// <summary>
    /// The item that supports Online Read Full functionality.
    /// </summary>
    public interface IDpiDiagnosticOnlineReadFull : IChangingData<DpiDiagnosticOnlineFull>, IDpiBasicOnlineReadFull
    {
        /// <summary>
        /// Gets the DPI Diagnostic item this belongs to.
        /// </summary>
        IDpiDiagnosticItem ParameterItem { get; }
    }

    /// <summary>
    /// A data source for a Diagnostic value.
    /// </summary>
    public interface IDpiDiagnosticValue : IDpiBasicParameterInternalValue, ITrendData
    {
        /// <summary>
        /// Gets the IDpiParameter object this is a value of.
        /// </summary>
        /// <value>The parameter item.</value>
        IDpiDiagnosticItem ParameterItem { get; }
    }

    /// <summary>
    /// A diagnostic item whose values are chosen from a list of texts.
    /// </summary>
    public interface IDpiDiagnosticItemEnum : IDpiDiagnosticItem, IDpiBasicParameterItemEnum
    {
    }

    /// <summary>
    /// A diagnostic item whose value is a set of bits, each with its text.
    /// </summary>
    public interface IDpiDiagnosticItemBit : IDpiDiagnosticItemEnum, IDpiBasicParameterItemBit
    {
    }
}
