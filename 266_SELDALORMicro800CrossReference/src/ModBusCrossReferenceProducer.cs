namespace SELDALOR.Micro800CrossReference
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Workbench.Internal.CrossReference;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

    /// <summary>
    /// This class implements the cross reference for possible ModBus variable errors
    /// </summary>
    [Export(typeof(IWbCrossReferenceProducer))]
    [ExportMetadata("Name", "ProducerModbus")]
    public class ModBusCrossReferenceProducer : Micro800CrossReferenceProducerBase
    {
        /// <summary>
        /// File number used when the object is not mapped to a file
        /// </summary>
        private const ushort FileNotMapped = 0xFFFF;

        /// <summary>
        /// Collects the cross references for ModBus variables
        /// </summary>
        /// <param name="project">
        /// Project instance
        /// </param>
        /// <remarks>
        /// This method gathers cross reference (ModBus variable mapping) for the project
        /// also, returns empty list if the project is not a Micro800 project.
        /// </remarks>
        /// <returns>
        /// Returns WbCrossReference instance
        /// </returns>
        public override IEnumerable<IWbCrossReference> CollectCrossReferences(IAcfProject project)
        {
            // An empty list rather than null is returned on every early exit, so callers can
            // always enumerate the result.
            var crossReferenceCollection = new List<IWbCrossReference>();

            if (!IsMicro800Project(project))
            {
                return crossReferenceCollection;
            }

            var resource = AcfUtil.GetResource(project);

            // FileNotMapped asks for the object that is not tied to a file; if the Modbus map is
            // absent or of another type, no references are produced.
            var instance = DeviceInfo.Instance.FindObject(SuperTDBConstants.GUID_MODBUSMAP, FileNotMapped);
            var datamodel = instance as MB_Server;

            if (datamodel != null)
            {
                // Rows whose variable no longer resolves in the project are skipped, so every
                // created reference has a non-null variable and its comparisons cannot fail on a
                // null entry.
                crossReferenceCollection.AddRange(datamodel.MappingTable
                                                           .Where(modbusMapping => VariableUtility.GetRootIAcfVariable(resource, modbusMapping.VariableName, string.Empty) != null)
                                                           .Select(modbusMapping => new Micro800ModBusVariableCrossReference(resource, modbusMapping.VariableName, modbusMapping)));
            }

            return crossReferenceCollection;
        }
    }
}
