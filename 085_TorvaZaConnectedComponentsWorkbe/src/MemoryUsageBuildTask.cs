/*
 * Validates the project's memory usage against device limits. Each Execute computes usage once
 * through Micro800Utility and runs five checks in a fixed order: user, data, code, embedded file
 * and retentive memory. Every check appends through LogError to one shared list, prefixing the
 * memory caption and using the path "Memory". The same list instance is cleared and returned on
 * every call, so a result held from an earlier build changes when Execute runs again.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using SELDALOR.CCWShellUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class MemoryUsageBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// Results of the current Execute call; the list is cleared at the start of each call.
        /// </summary>
        private readonly List<Micro800BuildError> _buildErrorResults;

        /// <summary>
        /// The result list is created once here and reused by every Execute.
        /// </summary>
        public MemoryUsageBuildTask()
        {
            _buildErrorResults = new List<Micro800BuildError>();
        }

        public override List<Micro800BuildError> Execute()
        {
            // Without this Clear, errors from earlier builds would accumulate in the returned
            // list.
            _buildErrorResults.Clear();
            var micro800MemoryUsage = Micro800Utility.CalcMicro800MemoryUsage();
            ExecuteBuild(micro800MemoryUsage);
            return _buildErrorResults;
        }

        /// <summary>
        /// Each entry is prefixed with the memory caption and ": ", uses the fixed path "Memory"
        /// and leaves FeatureCategory unset.
        /// </summary>
        private void LogError(string errorMsg, CCWBuildErrorType errorType)
        {
            var error = new FeaturePageBuildError
            {
                Type = errorType,
                Description = PresentationAndUIRes.DeviceInfoTreeMemoryCaption + ": " + errorMsg,
                ErrorPath = "Memory"
            };
            _buildErrorResults.Add(error);        
        }

        /// <summary>
        /// The call order fixes the order of entries in the result. A null usage object makes every
        /// check return without logging.
        /// </summary>
        private void ExecuteBuild(MemoryUsage memoryUsageObject)
        {
            ValidateUserMemorySize(memoryUsageObject);
            ValidateDataMemorySize(memoryUsageObject);
            ValidateCodeMemorySize(memoryUsageObject);
            ValidateEmbeddedFile(memoryUsageObject);
            ValidateRetentiveDataMemory(memoryUsageObject);
        }

        /// <summary>
        /// User memory is code plus data and is checked only when both figures are valid. For
        /// example, code 30000 plus data 20000 gives 50000, which exceeds a maximum of 48000 and
        /// logs one error.
        /// </summary>
        private void ValidateUserMemorySize(MemoryUsage memoryUsageObject)
        {
            if (memoryUsageObject == null)
                return;
            if (memoryUsageObject.IsMemoryUsageByCodeValid == false || memoryUsageObject.IsMemoryUsageByDataValid == false)
                return;

            uint memoryBytes = memoryUsageObject.MemoryUsageByCode + memoryUsageObject.MemoryUsageByData;
            if (memoryBytes > memoryUsageObject.MaxAvailableUserMemory)
            {
                LogError(string.Format(PresentationAndUIRes.UserMemorySizeExceedErrorMessage, memoryBytes, memoryUsageObject.MaxAvailableUserMemory), CCWBuildErrorType.Error);
            }
        }

        private void ValidateDataMemorySize(MemoryUsage memoryUsageObject)
        {
            if (memoryUsageObject == null)
                return;
            if (memoryUsageObject.IsMemoryUsageByDataValid == false)
                return;
            // The comparison is strictly greater, so usage equal to the maximum passes, and the
            // same holds for the code and embedded-file checks.
            if (memoryUsageObject.MemoryUsageByData > memoryUsageObject.MaxAvailableMemoryForData)
            {
                LogError(string.Format(PresentationAndUIRes.UserDataMemorySizeExceedErrorMessage, memoryUsageObject.MemoryUsageByData, memoryUsageObject.MaxAvailableMemoryForData), CCWBuildErrorType.Error);
            }
        }

        private void ValidateCodeMemorySize(MemoryUsage memoryUsageObject)
        {
            if (memoryUsageObject == null)
                return;
            if (memoryUsageObject.IsMemoryUsageByCodeValid == false)
                return;
            if (memoryUsageObject.MemoryUsageByCode > memoryUsageObject.MaxMemoryForCode)
            {
                LogError(string.Format(PresentationAndUIRes.UserCodeMemorySizeExceedErrorMessage, memoryUsageObject.MemoryUsageByCode, memoryUsageObject.MaxMemoryForCode), CCWBuildErrorType.Error);
            }
        }

        private void ValidateEmbeddedFile(MemoryUsage memoryUsageObject)
        {
            if (memoryUsageObject == null)
                return;
            // An invalid embedded-file figure skips this check rather than being reported.
            if (memoryUsageObject.IsEmbeddedFileUsageValid == false)
                return;
            if (memoryUsageObject.MemoryUsageByEmbeddedFileSize > memoryUsageObject.MaxAvailableEmbeddedFileSize)
            {
                LogError(string.Format(PresentationAndUIRes.EmbeddedProjectSizeExceedErrorMessage, memoryUsageObject.MemoryUsageByEmbeddedFileSize, memoryUsageObject.MaxAvailableEmbeddedFileSize), CCWBuildErrorType.Error);
            }
        }

        /// <summary>
        /// Unlike the other checks, this one consults no validity flag. It runs only on Micro820,
        /// Micro870 or Micro810 devices.
        /// </summary>
        private void ValidateRetentiveDataMemory(MemoryUsage memoryUsageObject)
        {
            if (memoryUsageObject == null)
                return;

            if (!SuperTDB.Instance.IsMicro820 && !SuperTDB.Instance.IsMicro870 && !SuperTDB.Instance.IsMicro810)
                return;

            // The byte and block limits are checked separately, so exceeding both logs two errors.
            if (memoryUsageObject.MemoryUsageByRetainBytes > memoryUsageObject.MaxRententiveDataMemoryInBytes)
            {
                LogError(string.Format(PresentationAndUIRes.UsedRetentiveMemoryBytesExceedMaximum, memoryUsageObject.MemoryUsageByRetainBytes, memoryUsageObject.MaxRententiveDataMemoryInBytes), CCWBuildErrorType.Error);
            }

            if (memoryUsageObject.MemoryUsageByRetainBlocks > memoryUsageObject.MaxRententiveDataMemoryInBlocks)
            {
                LogError(string.Format(PresentationAndUIRes.UsedRetentiveMemoryBlocksExceedMaximum, memoryUsageObject.MemoryUsageByRetainBlocks, memoryUsageObject.MaxRententiveDataMemoryInBlocks), CCWBuildErrorType.Error);
            }
        }
    }
}
