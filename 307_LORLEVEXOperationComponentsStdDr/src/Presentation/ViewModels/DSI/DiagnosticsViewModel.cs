/*
 * Shows a module's diagnostic items in the shared parameter-comparison view, passing Device as
 * both source arguments and looking each item up by its number in the module's diagnostics
 * collection.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Diagnostics;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Model.StdDrive.DeviceInfo;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DSI
{
    public class DiagnosticsViewModel : ParametersViewModel
{
    public override string PropertyHeader => Resources.Compare_DiagnosticItem;

    public DiagnosticsViewModel()
      : base(typeof (IDsiDiagnosticsClass).GUID, DeviceSources.Device, DeviceSources.Device)
    {
    }

    /// <summary>
    /// The parameter number is used directly as the key or index into Diagnostics.Items, with no
    /// range check here.
    /// </summary>
    public override IDsiParameterItem GetParameterInfo(IDsiModule module, ushort parameterNumber)
    {
      return module.Diagnostics.Items[parameterNumber];
    }
  }
}
