using System.Collections.Generic;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// Drop-down list for a parameter whose value refers to any other parameter of the drive (a
    /// parameter reference), rather than to one of a list the drive gives: the choices are the
    /// parameters of every port in use, and "not used" (0). A choice's value is port * 10000 +
    /// number, as for an indirect parameter.
    /// </summary>
    public class ParameterReferenceSelector : ParameterIndirectControl
    {
        /// <summary>Lists indirect parameters (those that point at others) too.</summary>
        public bool AllowIndirectSelection { get; set; }

        protected override ParameterName_ID[] GetChoices(CachedParameter cp)
        {
            DeviceAccess da = SDKForm.DeviceAccessObj;
            List<ParameterName_ID> choices = new List<ParameterName_ID> { new ParameterName_ID(new ParameterID(0, 0, ParameterType.RealParameter), "Not used") };
            int[] ports;
            if (da.GetPortsInUse(out ports) != 0 || ports == null) ports = new[] { cp.PortNumber };
            foreach (int port in ports)
            {
                int last;
                if (da.GetLastParameterNumber(port, out last) != 0) continue;
                for (int n = 1; n <= last; n++)
                {
                    structFullParameterInfo info;
                    if (da.GetFullParameterDescription(port, n, out info) != 0 || (!AllowIndirectSelection && IsIndirect(info.extendedDescriptorAttributes))) continue;
                    choices.Add(new ParameterName_ID(new ParameterID(port, n, ParameterType.RealParameter), string.Format("{0}{1} - {2}", port == 0 ? "" : port + ":", n, (info.strName ?? "").Trim())));
                }
            }
            return choices.ToArray();
        }

        private static bool IsIndirect(ExtendedDescriptorAttributes x)
        {
            return x.IsExtendedParameterReference || x.IncludeAnalogInputList || x.IncludeAnalogOutputList || x.IncludeDigitalInputList
                || x.IncludeDigitalOutputList || x.IncludeFeedbackList || x.IncludeType05List || x.IncludeType06List || x.IncludeType07List
                || x.IncludeType08List || x.IncludeType09List || x.IncludeType10List || x.IncludeType11List || x.IncludeType12List
                || x.IncludeType13List || x.IncludeType14List;
        }
    }
}
