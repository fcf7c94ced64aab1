using System.Runtime.InteropServices;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Diagnostics;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// This is the DPI Diagnostics interface for a module.
    /// This will handle instances and will allow members of the instances to be used
    /// </summary>
    /// <remarks>
    /// All implementers of this interface should be using the IDpiDiagnosticsClassFactory
    /// to create its items.   
    /// </remarks>
    [Guid("8CC8F8D6-326F-416b-A441-9A1C7454E51A")]
    public interface IDpiDiagnosticsClass : IDpiModuleData, IDpiBasicParametersClass, IStdDriveParameterClass
    {
        /// <summary>
        /// Gets the parameter items in the module.
        /// </summary>
        /// <value>The parameter items.</value>
        ReadOnlySortedList<ushort, IDpiDiagnosticItem> Items { get; }

        /// <summary>
        /// Sets the language.
        /// </summary>
        /// <param name="langData">The language data.</param>
        void SetLanguageData(DiagnosticLanguageData langData);
    }

}
