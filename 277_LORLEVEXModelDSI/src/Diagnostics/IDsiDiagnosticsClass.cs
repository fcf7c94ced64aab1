using System.Runtime.InteropServices;
using LORLEVEX.Model.DSI.Parameters;

namespace LORLEVEX.Model.DSI.Diagnostics
{
    /// <summary>
    /// The diagnostic items of a DSI drive: a parameter set read with diagnostic messages.
    /// </summary>
    [Guid(DsiDiagnosticsClass.IDsiDiagnosticsGuid)]
    public interface IDsiDiagnosticsClass : IDsiParametersClass
    {
    }
}
