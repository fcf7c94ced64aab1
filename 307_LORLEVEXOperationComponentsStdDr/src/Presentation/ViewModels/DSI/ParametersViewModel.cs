/*
 * Lists, for a DSI module, each parameter whose displayed value differs between the project and
 * configured records. The parameter numbers of both records are merged. Each number is rendered on
 * both sides as a scaled value plus units, using the module's parameter metadata, and only rows
 * whose two strings differ are yielded. The rows are produced lazily, so DataGridObjects and
 * GuiDisplayShowsEqual recompute them on every read.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive.Presentation.ViewModels.DSI
{
    public class ParametersViewModel : DsiBaseDifferenceSelection
    {
        /// <summary>
        /// Lets subclasses target another module GUID. The parameterless constructor uses the DSI
        /// parameters class with the device as the only source.
        /// </summary>
        public ParametersViewModel(
            System.Guid moduleGuid,
            DeviceSources availableSources,
            DeviceSources selectedSource = DeviceSources.ProjectAndDevice)
            : base(moduleGuid, availableSources, selectedSource)
        {
        }

        public ParametersViewModel()
            : base(typeof(Model.DSI.Parameters.IDsiParametersClass).GUID, DeviceSources.Device)
        {
        }

        /// <summary>
        /// Any() stops at the first differing parameter, so this check does not build the whole
        /// list.
        /// </summary>
        public override bool GuiDisplayShowsEqual
        {
            get { return !DataGridObjects.Any(); }
        }

        public override IEnumerable<DataGridDisplayObject> DataGridObjects
        {
            get { return GetParameterDifferences(); }
        }

        public override string PropertyHeader
        {
            get { return Properties.Resources.Compare_Parameter; }
        }

        IEnumerable<DataGridDisplayObject> GetParameterDifferences()
        {
            var projectList = ((ParametersLiveData)ProjectRecord).Parameters;
            var configlist = ((ParametersLiveData)ConfiguredRecord).Parameters;
            // The key sets are merged. For example, project {1,2} and configured {2,3} give
            // {1,2,3}, where 1 and 3 exist on one side only and show the not-supported text on the
            // other side.
            var parameters = new HashSet<ushort>(projectList.Keys);
            parameters.UnionWith(configlist.Keys);

            foreach (var param in parameters)
            {
                var baseParameterData = string.Empty;
                var configuredParameterData = string.Empty;
                var parameterName = string.Empty;
                {
                    // The project side is read first, so the name comes from project metadata when
                    // the project has the parameter, and from configured metadata otherwise.
                    baseParameterData = GetParameterData(projectList, ProjectModule, param, ref parameterName);
                    configuredParameterData = GetParameterData(configlist, ConfiguredModule, param, ref parameterName);
                }
                // Formatted strings are compared rather than raw values, so two raw values that
                // scale to the same text count as equal.
                if (baseParameterData != configuredParameterData)
                {
                    var itemString = param.ToString() + " - " + parameterName;
                    yield return new DataGridDisplayObject(itemString, baseParameterData, configuredParameterData);
                }
            }
        }
        
        /// <summary>
        /// Wraps the raw value as an internal value of the descriptor's type, converts it to scaled
        /// form, and appends a space and the units when the units are non-empty; scaled 50 with
        /// units Hz gives "50 Hz". It sets name only while name is still empty.
        /// </summary>
        string GetParameterData(IDictionary<ushort, ParametersLiveItemData> parameter_list, IDsiModule module, ushort parameterNumber, ref string name)
        {
            var parameterData = string.Empty;
            ParametersLiveItemData generic_data;
            if (parameter_list.TryGetValue(parameterNumber, out generic_data))
            {
                var iv = new DsiInternalValue(generic_data.Value.Value, GetParameterInfo(module, parameterNumber).Descriptor.Data.Value.ParameterType);

                var internalData = new Datum<DsiInternalValue>(iv, iv.ToString(), generic_data.Value.Value, System.DateTime.MinValue);

                var scaledData = GetParameterInfo(module, parameterNumber).ConvertInternalToScaled(internalData, false);

                if (name == string.Empty)
                {
                    name = ((IStdDriveParameterItem)GetParameterInfo(module, parameterNumber)).Name.OfflineValue.String;
                }

                var units = ((IChangingData<string>)((IStdDriveParameterItem)GetParameterInfo(module, parameterNumber)).Units).Data.ToString();

                parameterData = scaledData.ToString();
                if (units.Length > 0)
                {
                    parameterData += @" " + units;
                }

            }
            else
            {
                parameterData = Properties.Resources.Compare_NotSupported;
            }
            return parameterData;
        }

        /// <summary>
        /// Virtual so that derived view models can take metadata from another item collection of
        /// the module.
        /// </summary>
        public virtual IDsiParameterItem GetParameterInfo(IDsiModule module, ushort parameterNumber)
        {
            return module.Parameters.Items[parameterNumber];
        }
    }
}
