/*
 * Runs the Modbus mapping validator on the device's MB_Server table and turns each message it
 * reports into a build error. The table is looked up once in the constructor, so this instance
 * keeps whatever was found at construction. Execute returns null when Modbus mapping is
 * unsupported. It returns an empty list when there is no table or the table validates, and it can
 * also return null when validation fails without producing any messages.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class ModbusMappingBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// This is null when the mapping object is missing or is not an MB_Server, because the
        /// constructor uses an as cast.
        /// </summary>
        MB_Server mbMapTable = null;

        private bool IsModbusMappingSupported()
        {
            return BuildTaskHelper.IsSupportModbusMapping();
        }

        public ModbusMappingBuildTask()
        {
            mbMapTable = BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_MODBUSMAP) as MB_Server;
        }

        /// <summary>
        /// Generate ModbusMapping build error information
        /// </summary>
        /// <param name="errorList">Error messages from the Modbus mapping validation</param>
        /// <returns>List of build error</returns>
        List<Micro800BuildError> GenerateBuildErrorFormat(List<string> errorList)
        {
            //Check if build error has been collected and formatted
            if (null == errorList || errorList.Count == 0)
            {
                // A null or empty message list gives null rather than an empty list, and Execute
                // passes that null on.
                return null;
            }
            List<Micro800BuildError> buildErrorList = new List<Micro800BuildError>();
            // Each message becomes one Error entry with path "ModbusMapping", and the mapping GUID
            // constant is used as its category.
            foreach(string errorMsg in errorList)
            {
                FeaturePageBuildError localError = new FeaturePageBuildError();
                localError.Type = CCWBuildErrorType.Error;
                localError.Description = errorMsg;
                localError.ErrorPath = "ModbusMapping";
                localError.FeatureCategory = SuperTDBConstants.GUID_MODBUSMAP;
                buildErrorList.Add(localError);
            }
            return buildErrorList;
        }

        public override List<Micro800BuildError> Execute()
        {
            // Unsupported devices get null, not an empty list.
            if(false == IsModbusMappingSupported())
            {
                return null;
            }
            List<Micro800BuildError> buildErrorList = new List<Micro800BuildError>();
            //Log build error
            List<string> errorList = null;
            if (mbMapTable != null)
            {
                // Compile reports validity through its return value and fills errorList through
                // the out parameter.
                bool isValid = new MBMappingValidator(mbMapTable).Compile(out errorList);
                if (!isValid)
                {
                    // The empty list created above is replaced by the formatted errors, or by null
                    // when no messages came back.
                    buildErrorList = GenerateBuildErrorFormat(errorList);
                }
            }
            return buildErrorList;
        }
    }
}
