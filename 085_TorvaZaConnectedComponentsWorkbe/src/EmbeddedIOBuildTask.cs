/*
 * Validates the embedded IO calibration settings as part of a build and returns the problems it
 * finds. The class is exported through MEF as an ICCWBuildTask. Execute asks the SuperTDB
 * singleton which controller model is in use and runs the matching routine; for any other model it
 * returns an empty list. Each routine fetches the IOConfig object from the DeviceInfo singleton,
 * casts its embedded IO data element to the model's element type, and checks the gain multiplier
 * and offset of each calibration entry. Each failure is turned into a formatted message and handed
 * to LogError, which appends it to the shared results list.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// Build task for embedded IO.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class EmbeddedIOBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// MEF builds the exported part through this parameterless constructor, because no
        /// importing constructor is marked.
        /// </summary>
        public EmbeddedIOBuildTask() : base()
        {
        }
        /// <summary>
        /// This method is run build device build for embedded IO.
        /// </summary>
        /// <returns></returns>
        public override List<Micro800BuildError> Execute()
        {
            // Both routines fill this list in place, so it stays empty when the model matches
            // neither branch or no embedded IO data is found.
            List<Micro800BuildError> results = new List<Micro800BuildError>();

            // The 820 check runs first, so if both flags were true only the 820 rules would apply.
            if (TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.SuperTDB.Instance.IsMicro820)
            {
                // Feature specific build task messages, Errors/warnings (micro820)
                this.Execute820EmbeddedIOBuild(results);
            }
            else if (TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.SuperTDB.Instance.IsMicro810)
            {
                // Feature specific build task messages, Errors/warnings (micro810)
                this.Execute810EmbeddedIOBuild(results);
            }
            return results;
        }
        /// <summary>
        /// Building once device information configuration change to validate all FeaturePages
        /// </summary>
        /// <param name="results">list which holds errors and warnings</param>
        private void Execute810EmbeddedIOBuild(List<Micro800BuildError> results)
        {
            TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.IOObjectEmbedded embeddedObj = null;
            TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.EmbeddedIODataElement810 embeddedIoDataElement = null;
            // The "as" cast yields null when the object found is not an IOConfig, and the rest of
            // the routine then adds nothing.
            TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.IOConfig ioConfigData = Micro800DeviceDetailsDataModel.DeviceInfo.Instance.FindObject(Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_IOConfig, 0xFFFF) as Micro800DeviceDetailsDataModel.IOConfig;
            if (ioConfigData != null)
            {
                embeddedObj = ioConfigData.EmbeddedIO;
                if (embeddedObj != null)
                { 
                    // A data element of any other type, such as the 820 element, becomes null
                    // here, so no entries are checked.
                    embeddedIoDataElement = embeddedObj.DataElement as TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.EmbeddedIODataElement810;
                }
            }

            if (embeddedIoDataElement != null)
            {
                // Zero-based index that is appended to the input caption in messages, so the third
                // calibration entry is reported as the input caption followed by " 2".
                int count = 0;
                foreach (Micro800DeviceDetailsDataModel.InputCalibrationConfigurationElement inputCalibrationObj in embeddedIoDataElement.InputCalibrations)
                {
                    // The validator's return value is read as an error text; a null or empty
                    // string means the gain passed.
                    string errorMsg = DeviceConfigurationPresenterInterface.EmbeddedIO.EmbeddedIOValidators.ValidateAnalogInputGain(inputCalibrationObj.Multiplier);
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        // The format receives three values: the device tree embedded IO caption,
                        // the numbered input caption and the validator's message.
                        errorMsg = System.String.Format(SELDALOR.Micro800.Globalization.PresentationAndUIRes.BuildErrorMessageFormat,
                                                                                  SELDALOR.Micro800.Globalization.PresentationAndUIRes.DeviceInfoTreeEmbeddedIOCaption, SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOInputCaption + " " + count, errorMsg);
                        this.LogError(results, errorMsg);
                    }

                    errorMsg = string.Empty;

                    // If OffsetValue is a wider integer type, the explicit sbyte cast keeps only
                    // the low 8 bits in C#'s default unchecked context; for example, 200 reaches
                    // the validator as -56.
                    errorMsg = DeviceConfigurationPresenterInterface.EmbeddedIO.EmbeddedIOValidators.ValidateAnalogInputOffset((sbyte)inputCalibrationObj.OffsetValue);
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        errorMsg = System.String.Format(SELDALOR.Micro800.Globalization.PresentationAndUIRes.BuildErrorMessageFormat,
                                                                                  SELDALOR.Micro800.Globalization.PresentationAndUIRes.DeviceInfoTreeEmbeddedIOCaption, SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOInputCaption + " " + count, errorMsg);
                        this.LogError(results, errorMsg);
                    }

                    // The index advances for every entry, including valid ones, so it always
                    // matches the entry's position in the collection.
                    count++;
                }
            }
        }
        /// <summary>
        /// Building once device information configuration change to validate all FeaturePages
        /// </summary>
        /// <param name="results">list which holds errors and warnings</param>
        private void Execute820EmbeddedIOBuild(List<Micro800BuildError> results)
        {
            TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.IOObjectEmbedded embeddedObj = null;
            TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.EmbeddedIODataElement820 embeddedIoDataElement = null;

            // Same lookup as the 810 routine; only the data element type and the validators
            // differ.
            TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.IOConfig ioConfigData = Micro800DeviceDetailsDataModel.DeviceInfo.Instance.FindObject(Micro800DeviceDetailsMetadata.SuperTDBConstants.GUID_IOConfig, 0xFFFF) as Micro800DeviceDetailsDataModel.IOConfig;
            if (ioConfigData != null)
            {
                embeddedObj = ioConfigData.EmbeddedIO;
                if (embeddedObj != null)
                {
                    // Only an EmbeddedIODataElement820 passes this cast; any other element type
                    // leaves the variable null and skips all checks.
                    embeddedIoDataElement = embeddedObj.DataElement as TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.EmbeddedIODataElement820;
                }
            }

            if (embeddedIoDataElement != null)
            {
                int count = 0;
                foreach (Micro800DeviceDetailsDataModel.InputCalibrationConfigurationElement inputCalibrationObj in embeddedIoDataElement.InputCalibrations)
                {
                    // Inputs here use the 820 validator class; the caption passed below is
                    // EmbeddedIOCaption, not the device tree caption used for the 810.
                    string errorMsg = DeviceConfigurationPresenterInterface.EmbeddedIO.EmbeddedIOValidators820.ValidateAnalogInputGain(inputCalibrationObj.Multiplier);
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        errorMsg = System.String.Format(SELDALOR.Micro800.Globalization.PresentationAndUIRes.BuildErrorMessageFormat,
                                                                                 SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOCaption, SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOInputCaption + " " + count, errorMsg);
                        this.LogError(results, errorMsg);
                    }

                    errorMsg = string.Empty;

                    errorMsg = DeviceConfigurationPresenterInterface.EmbeddedIO.EmbeddedIOValidators820.ValidateAnalogInputOffset((sbyte)inputCalibrationObj.OffsetValue);
                    if (!string.IsNullOrEmpty(errorMsg))
                    {
                        errorMsg = System.String.Format(SELDALOR.Micro800.Globalization.PresentationAndUIRes.BuildErrorMessageFormat,
                                                                                  SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOCaption, SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOInputCaption + " " + count, errorMsg);
                        this.LogError(results, errorMsg);
                    }

                    count++;
                }

                // Outputs are numbered from zero on their own, separately from the inputs, so the
                // first output is reported as the output caption followed by " 0".
                count = 0;

                // Unlike InputCalibrations, the output collection is checked for null and for
                // being empty before the loop.
                if (embeddedIoDataElement.OutputCalibrations != null && embeddedIoDataElement.OutputCalibrations.Count > 0)
                {
                    foreach (Micro800DeviceDetailsDataModel.OutputCalibrationconfigurationElement outputCalibrationObj in embeddedIoDataElement.OutputCalibrations)
                    {
                        // Output entries go through the same analog input gain and offset
                        // validators as the inputs; only the caption in the message shows that an
                        // output is meant.
                        string errorMsg = DeviceConfigurationPresenterInterface.EmbeddedIO.EmbeddedIOValidators820.ValidateAnalogInputGain(outputCalibrationObj.Multiplier);
                        if (!string.IsNullOrEmpty(errorMsg))
                        {
                            errorMsg = System.String.Format(SELDALOR.Micro800.Globalization.PresentationAndUIRes.BuildErrorMessageFormat,
                                                                                     SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOCaption, SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOOutputCaption + " " + count, errorMsg);
                            this.LogError(results, errorMsg);
                        }

                        errorMsg = string.Empty;

                        // Same sbyte cast as for the inputs, so the same wrap-around applies to
                        // out-of-range offset values.
                        errorMsg = DeviceConfigurationPresenterInterface.EmbeddedIO.EmbeddedIOValidators820.ValidateAnalogInputOffset((sbyte)outputCalibrationObj.OffsetValue);
                        if (!string.IsNullOrEmpty(errorMsg))
                        {
                            errorMsg = System.String.Format(SELDALOR.Micro800.Globalization.PresentationAndUIRes.BuildErrorMessageFormat,
                                                                                      SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOCaption, SELDALOR.Micro800.Globalization.PresentationAndUIRes.EmbeddedIOOutputCaption + " " + count, errorMsg);
                            this.LogError(results, errorMsg);
                        }

                        count++;
                    }
                }
            }
        }
        /// <summary>
        ///   Logging Errors in build.
        /// </summary>
        /// <param name="results"></param>
        /// <param name="errorMsg"></param>
        private void LogError(List<Micro800BuildError> results, string errorMsg)
        {
            // Every entry added here has type Error, so these checks never produce warnings or
            // messages in the build output.
            TorvaZa.ConnectedComponentsWorkbench.InfoModelBase.FeaturePageBuildError buildError = new FeaturePageBuildError();
            buildError.Type = CCWBuildErrorType.Error;
            buildError.Description = errorMsg;
            // Formatting "{0}" with a single string returns that string unchanged, so every entry
            // gets the path "EmbeddedIO".
            buildError.ErrorPath = String.Format("{0}", "EmbeddedIO");
            results.Add(buildError);
        }
    }
}
