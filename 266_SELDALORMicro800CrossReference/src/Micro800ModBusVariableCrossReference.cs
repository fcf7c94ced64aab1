/*
 * Represents one Modbus server mapping entry as a variable cross reference. The constructor
 * resolves the mapped variable name against the resource and caches the variable, its POU name and
 * the device name. The getters expose the name, Modbus address and device for display, and the
 * navigation context opens the Modbus mapping page at that address. The rename handlers compare
 * incoming variables and POUs with the cached values and write new names back into the shared
 * ModbusServerMapping object, so edits land in the mapping table itself.
 */
namespace SELDALOR.Micro800CrossReference
{
    using System;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Internal.CrossReference;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
    using SELDALOR.Framework.Types;
    using SELDALOR.Micro800.Globalization;

    /// <summary>
    /// This class implements the cross reference for Modbus variables
    /// </summary>
    public class Micro800ModBusVariableCrossReference : Micro800CrossReferenceBase, IVariableRenameHandler, IPouRenameHandler
    {
        /// <summary>
        /// Variable name string
        /// </summary>
        private readonly string variableName;

        /// <summary>
        /// IAcfVariable instance
        /// </summary>
        private readonly IAcfVariable variableEntry;

        /// <summary>
        /// IAcfElement instance
        /// </summary>
        private readonly IAcfElement referringElement;

        /// <summary>
        /// ModbusServerMapping instance
        /// </summary>
        private readonly ModbusServerMapping mappingItem;

        /// <summary>
        /// The pou name
        /// </summary>
        private readonly string pouName;

        /// <summary>
        /// The device name
        /// </summary>
        private readonly string deviceName;

        /// <summary>
        /// Initializes a new instance of the <see cref="Micro800ModBusVariableCrossReference" /> class.
        /// </summary>
        /// <param name="resource">
        ///  <see cref="IAcfResource" /> instance
        /// </param>
        /// <param name="variableName">
        /// Variable name string
        /// </param>
        /// <param name="mappingItem">
        /// <see cref="ModbusServerMapping" /> instance
        /// </param>
        public Micro800ModBusVariableCrossReference(IAcfResource resource, string variableName, ModbusServerMapping mappingItem)
        {
            this.variableName = variableName;

            // The lookup passes an empty third argument, and ModBusCrossReferenceProducer makes
            // the same call and skips mappings that do not resolve, so the instances it builds
            // hold a non-null entry.
            this.variableEntry = VariableUtility.GetRootIAcfVariable(resource, this.variableName, string.Empty);
            // A failed lookup is only logged, and construction continues with a null entry.
            if (this.variableEntry == null)
            {
                Logger.ErrorFormat("Modbus mapping variable {0} is empty", this.variableName);
            }

            // The resource serves both as the referring element and as the source of the device
            // name.
            this.deviceName = resource.Name;

            this.mappingItem = mappingItem;

            this.referringElement = resource;

            this.pouName = VariableUtility.GetPouName(this.variableEntry);
        }

        /// <inheritdoc/>
        public override string Name
        {
            get
            {
                return this.variableName;
            }
        }

        /// <inheritdoc/>
        public override string Location
        {
            get
            {
                // The address is read from the shared mapping object on each call, so it reflects
                // later edits to that entry.
                return this.mappingItem.ModbusAddress;
            }
        }

        /// <inheritdoc/>
        public override string Container
        {
            get
            {
                return CrossReferenceBrowser.ModbusMappingCaption;
            }
        }

        /// <inheritdoc/>
        public override string Device
        {
            get
            {
                return this.deviceName;
            }
        }

        /// <inheritdoc/>
        public override INavigationContext GetNavigateContext()
        {
            // Opens the Modbus mapping feature page with an empty second argument and selects the
            // row by Modbus address, which is the same value shown as Location.
            return new Micro800FeaturePageControlNavigationContext("ModbusMapping", string.Empty, this.mappingItem.ModbusAddress);
        }

        /// <inheritdoc/>
        public override WbCrossReferenceKind Kind
        {
            get
            {
                return WbCrossReferenceKind.Variable;
            }
        }

        /// <inheritdoc/>
        public override IAcfSymbolicElement Referred
        {
            get
            {
                return this.variableEntry;
            }
        }

        /// <inheritdoc/>
        public override IAcfElement Referring
        {
            get
            {
                return this.referringElement;
            }
        }

        /// <inheritdoc />
        public bool IsVariableReferenced(IAcfVariable variable)
        {
            // The comparison of full names is ordinal and case-insensitive, so a variable named
            // "MOTOR.SPEED" matches a cached "Motor.Speed".
            return string.Compare(variable.FullName, this.variableEntry.FullName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <inheritdoc />
        public void OnVariableRenamed(IAcfVariable variable, string oldName)
        {
            // The rename starts from the stored mapping text, not from the cached variableName.
            // Because that field is readonly, Name keeps returning the name seen at construction.
            string renamedVariable = UpdateVariableName(this.mappingItem.VariableName, variable.Name);

            this.mappingItem.VariableName = renamedVariable;
        }

        /// <inheritdoc />
        public bool IsPouReferenced(IAcfPou pou)
        {
            // pouName is fixed at construction, so after OnPouRenamed this check still compares
            // against the old POU name.
            return string.Compare(pou.Name, this.pouName, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <inheritdoc />
        public void OnPouRenamed(IAcfPou pou)
        {
            // Both the mapped variable text and ParentName are rewritten, so the mapping entry
            // names the renamed POU.
            this.mappingItem.VariableName = UpdatePouName(this.mappingItem.VariableName, pou.Name);
            this.mappingItem.ParentName = pou.Name;
        }
    }
}
