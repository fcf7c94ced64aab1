using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.OperationComponents.StdDrive.Properties;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DPI
{
    /// <summary>
    ///     Compare view model for std drive parameters.
    /// </summary>
    public class ParametersViewModel : DpiBaseDifferenceSelection
    {
        /// <inheritdoc />
        public override bool GuiDisplayShowsEqual => !(ParametersVisible || ParameterLinksVisible);

        /// <summary>
        ///     Determines if there are any Parameter Difference rows in the data grid.
        /// </summary>
        public bool ParametersVisible => ParameterDataGridObjects.Any();

        /// <summary>
        ///     Determines if there are any Parameter Link Difference rows in the data grid.
        /// </summary>
        public bool ParameterLinksVisible => ParameterLinkGridObjects.Any();

        /// <summary>
        ///     Gets the difference objects for the parameters grid.
        /// </summary>
        public IEnumerable<DataGridDisplayObject> ParameterDataGridObjects
        {
            // Lazily yields real-parameter differences before virtual ones, so the grid lists
            // every real row first; each enumeration recomputes the comparison from the current
            // records.
            get
            {

                foreach (DataGridDisplayObject diff in GetParameterDifferences(CompareTypes.Real_Parameters))
                {
                    yield return diff;
                }

                foreach (DataGridDisplayObject diff in GetParameterDifferences(CompareTypes.Virtual_Parameters))
                {
                    yield return diff;
                }

            }
        }

        /// <summary>
        ///     Gets the difference objects for the parameter links grid.
        /// </summary>
        public IEnumerable<DataGridDisplayObject> ParameterLinkGridObjects
        {
            // Same real-then-virtual order as the parameter grid, but rows come from link values
            // instead of parameter values.
            get
            {
                foreach (DataGridDisplayObject diff in GetParameterDifferences(CompareTypes.Real_ParameterLinks))
                {
                    yield return diff;
                }

                foreach (DataGridDisplayObject diff in GetParameterDifferences(CompareTypes.Virtual_ParameterLinks))
                {
                    yield return diff;
                }
            }
        }

        /// <summary>
        ///     Parameter Compare Constructor
        /// </summary>
        /// <param name="moduleGuid">GUID of the associated module.</param>
        /// <param name="availableSources">Data sources available for comparison.</param>
        /// <param name="selectedSource">Selected source of comparison.</param>
        public ParametersViewModel(Guid moduleGuid, DeviceSources availableSources, DeviceSources selectedSource = DeviceSources.Device) : base(moduleGuid, availableSources, selectedSource) { }

        /// <summary>
        ///     Default instance constructor.
        /// </summary>
        public ParametersViewModel() : base(typeof(IDpiParametersClass).GUID, DeviceSources.Project, DeviceSources.Device) { }

        /// <summary>
        ///     For the given comparison type, returns the differences of the configured parameters vs. the project parameters.
        /// </summary>
        /// <param name="compare_type">The DataGrid configuration to be displayed.</param>
        /// <returns>The generated difference objects for the specific grid.</returns>
        private IEnumerable<DataGridDisplayObject> GetParameterDifferences(CompareTypes compare_type)
        {
            ParameterLiveData projectValueData;
            IDpiModule projectModuleData;
            ParameterLiveData compareAgainstValueData;
            IDpiModule compareAgainstModuleData;
            // Real and virtual ports are compared separately; the module data supplies
            // descriptors, names and units, while the live records supply the values being
            // compared.
            if (compare_type == CompareTypes.Real_Parameters || compare_type == CompareTypes.Real_ParameterLinks)
            {
                projectModuleData = ProjectModule.PortInfo.Real;
                compareAgainstModuleData = ConfiguredModule.PortInfo.Real;
                projectValueData = (ParameterLiveData)ProjectRealRecord;
                compareAgainstValueData = (ParameterLiveData)ConfiguredRealRecord;
            }
            else
            {
                projectModuleData = ProjectModule.PortInfo.Virtual;
                compareAgainstModuleData = ConfiguredModule.PortInfo.Virtual;
                projectValueData = (ParameterLiveData)ProjectVirtualRecord;
                compareAgainstValueData = (ParameterLiveData)ConfiguredVirtualRecord;
            }
            // Only the project record is checked here, so the configured record for the same port
            // must be non-null whenever the project record is.
            if (projectValueData.IsNotNull())
            {
                // The superset holds every number that has a value or link on either side, so an
                // entry present on only one side still yields a row showing "not supported" on the
                // other.
                HashSet<ushort> parameterList = GetParameterSuperset(compare_type, projectValueData.Parameters, compareAgainstValueData.Parameters);
                foreach (ushort parameter in parameterList)
                {
                    string projectStringData = string.Empty;
                    string compareAgainstStringData = string.Empty;
                    // Name starts empty and is filled by whichever side first has the parameter,
                    // so the project module's name wins when both have it.
                    string name = string.Empty;
                    projectStringData = GetParameterData(compare_type, projectValueData.Parameters, projectModuleData, parameter, ref name);
                    compareAgainstStringData = GetParameterData(compare_type, compareAgainstValueData.Parameters, compareAgainstModuleData, parameter, ref name);
                    // Comparison is on the formatted display strings, so two raw values that scale
                    // and format to the same text count as equal and produce no row.
                    if (projectStringData != compareAgainstStringData)
                    {
                        // Row label joins the number and name, for example parameter 42 named
                        // "Accel Time" becomes "42 - Accel Time".
                        string nameWithNumber = parameter + " - " + name;
                        yield return new DataGridDisplayObject(nameWithNumber, projectStringData, compareAgainstStringData);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the union of parameter numbers from both dictionaries, keeping only entries whose
        /// Value (parameter grids) or Link (link grids) has a value; duplicates collapse in the
        /// set.
        /// </summary>
        private HashSet<ushort> GetParameterSuperset(CompareTypes compare_type, IDictionary<ushort, ParameterLiveItemData> set1, IDictionary<ushort, ParameterLiveItemData> set2)
        {
            var differences = new HashSet<ushort>();
            var allPossibilities = new HashSet<ushort>();
            if (compare_type == CompareTypes.Real_Parameters || compare_type == CompareTypes.Virtual_Parameters)
            {
                allPossibilities.AddRange(set1.Where(item => item.Value.Value.HasValue).Select(item => item.Key));
                differences.AddRange(set2.Where(item => item.Value.Value.HasValue).Select(item => item.Key));
            }
            else
            {
                allPossibilities.AddRange(set1.Where(item => item.Value.Link.HasValue).Select(item => item.Key));
                differences.AddRange(set2.Where(item => item.Value.Link.HasValue).Select(item => item.Key));
            }
            // The set is unordered, so row order follows HashSet enumeration rather than parameter
            // number.
            allPossibilities.UnionWith(differences);
            return allPossibilities;
        }

        /// <summary>
        ///     Gets the data at the given parameter number.
        /// </summary>
        /// <param name="compare_type">The data grid compare type.</param>
        /// <param name="parameter_list">The full parameter list to search through.</param>
        /// <param name="module">The drive associated with the parameter list.</param>
        /// <param name="parameterNumber">The parameter number to return the data for.</param>
        /// <param name="name">The parameter name to populate if not already in.</param>
        /// <returns>The parameter data as a string.</returns>
        private string GetParameterData(CompareTypes compare_type, IDictionary<ushort, ParameterLiveItemData> parameter_list, IDpiModule module, ushort parameterNumber, ref string name)
        {
            string returnString = string.Empty;
            ParameterLiveItemData parameterInfo;
            // A number missing from this side's dictionary reports the not-supported text rather
            // than an empty string, which makes it differ from the other side.
            if (parameter_list.TryGetValue(parameterNumber, out parameterInfo))
            {
                if ((compare_type == CompareTypes.Real_Parameters || compare_type == CompareTypes.Virtual_Parameters) && parameterInfo.Value.HasValue)
                {
                    // The raw value is wrapped with the module's descriptor so the module can
                    // convert it to engineering units before display; the timestamp is irrelevant
                    // for this conversion.
                    var itemInternal = DpiParameterData.Create(parameterInfo.Value.Value, GetParameterInfo(module, parameterNumber).Descriptor);
                    var dataInternal = new Datum<DpiParameterData>(itemInternal, itemInternal.ToString(), (long)parameterInfo.Value.Value, DateTime.MinValue);
                    Datum<DpiParameterData> dataScaled = GetParameterInfo(module, parameterNumber).ConvertInternalToScaled(dataInternal, MMDVType.Value);

                    if (name == string.Empty)
                    {
                        name = ((IStdDriveParameterTextValue)GetParameterInfo(module, parameterNumber).Name).OfflineValue.String;
                    }

                    string units = GetParameterInfo(module, parameterNumber).Units.ToString();
                    returnString = dataScaled.ToString();

                    // Units are appended only when non-empty, so unitless parameters show the bare
                    // scaled value.
                    if (units.Length > 0)
                    {
                        returnString = returnString + " " + units;
                    }
                }
                else if (compare_type != CompareTypes.Real_Parameters && compare_type != CompareTypes.Virtual_Parameters && parameterInfo.Link.IsNotNull())
                {
                    returnString = parameterInfo.Link.Value.ToString(CultureInfo.CurrentCulture);
                    // A link of zero shows only the number; a positive link also gets a name,
                    // looked up at the linked parameter number.
                    if (parameterInfo.Link.Value > 0)
                    {
                        returnString = returnString + " - " + ((IStdDriveParameterTextValue)GetParameterInfo(module, (ushort)parameterInfo.Link.Value).Name).OfflineValue.String;
                    }

                    if (name == string.Empty)
                    {
                        name = ((IStdDriveParameterTextValue)GetParameterInfo(module, parameterNumber).Name).OfflineValue.String;
                    }
                }
                else
                {
                    returnString = Resources.Compare_NotSupported;
                }
            }
            else
            {
                returnString = Resources.Compare_NotSupported;
            }

            return returnString;
        }

        /// <summary>
        ///     Retrieves the DpiBasicParamterItem for the drive at the given parameter number.
        /// </summary>
        /// <param name="module">The drive in question.</param>
        /// <param name="parameterNumber">The parameter number of which to return data for.</param>
        /// <returns>The requested DpiBasicParameterItem.</returns>
        public virtual IDpiBasicParameterItem GetParameterInfo(IDpiModule module, ushort parameterNumber)
        {
            // Indexing throws if the module has no item at this number; virtual so tests or
            // subclasses can supply parameter info without a live module.
            return module.Parameters.Items[parameterNumber];
        }

        /// <summary>
        ///     The possible parameter comparison types.
        /// </summary>
        private enum CompareTypes
        {
            /// <summary>
            ///     Requests the real parameter data scaled in EGU.
            /// </summary>
            Real_Parameters,

            /// <summary>
            ///     Requests the virtual parameter data scaled in EGU.
            /// </summary>
            Virtual_Parameters,

            /// <summary>
            ///     Requests the real parameter link data.
            /// </summary>
            Real_ParameterLinks,

            /// <summary>
            ///     Requests the virtual parameter link data.
            /// </summary>
            Virtual_ParameterLinks
        }
    }
}
