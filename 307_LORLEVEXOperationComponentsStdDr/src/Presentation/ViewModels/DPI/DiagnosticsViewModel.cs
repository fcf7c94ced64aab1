/*
 * Compares DPI diagnostic items, available from the device source only: rows use the
 * diagnostic-item header, and each number's metadata is looked up in the module's
 * Diagnostics.Items collection.
 */
using System;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI
{
    public class DiagnosticsViewModel : ParametersViewModel
    {
        public DiagnosticsViewModel()
            : base(typeof(IDpiDiagnosticsClass).GUID, DeviceSources.Device)
        {
        }

        public override string PropertyHeader
        {
            get { return Properties.Resources.Compare_DiagnosticItem; }
        }

        public override IDpiBasicParameterItem GetParameterInfo(IDpiModule module, UInt16 parameterNumber)
        {
            return module.Diagnostics.Items[parameterNumber];
        }
    }
}
