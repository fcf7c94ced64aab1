using LORLEVEX.Model.DPI.BasicParameters;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    /// <summary>
    /// A diagnostic item's descriptors keep the data type, decimal places and floating point
    /// decimals in the same bits as a parameter's, so they are read the same way.
    /// </summary>
    public static class DpiDiagnosticDescriptorExtensions
    {
        public static DpiParameterType ParameterType(this DpiDiagnosticDescriptor descriptor)
        {
            return ((DpiParameterDescriptor)descriptor).ParameterType();
        }

        public static byte GetDecimalPlaces(this DpiDiagnosticDescriptor descriptor)
        {
            return ((DpiParameterDescriptor)descriptor).GetDecimalPlaces();
        }

        public static byte GetFPMaxDecimals(this DpiDiagnosticExtendedDescriptor descriptor)
        {
            return ((DpiParameterExtendedDescriptor)descriptor).GetFPMaxDecimals();
        }
    }
}
