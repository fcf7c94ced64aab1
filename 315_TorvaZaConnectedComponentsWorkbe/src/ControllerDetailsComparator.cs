/*
 * Builds a table that compares the loaded controller, read from SuperTDB.Instance, with a chosen
 * target controller one feature at a time, and flags the rows where the target offers less.
 * GetFeatureComparison resets the shared state (warning list, DataSet and table, and the two
 * message dictionaries) and then calls FillFeature for each feature in a fixed order. Each
 * FillFeature registers that feature's messages, writes a row of source and target values, and
 * passes the row to SetStatus, which picks the icon, tooltip and output messages. Warnings collect
 * in warningList, which GetLessCompatibilityFeatureWarnings reads after the comparison. Dispose
 * releases the DataSet and table.
 */
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.ControllerChange
{
    /// <summary>
    ///  This class to identify the differences between target and source controllers. This class can be useful in migrating source app to target controller.
    /// </summary>
    public class ControllerDetailsComparator : IDisposable
    {
        #region Constants
        /// <summary>
        /// Separator used by GetCommunication when it joins port captions, giving text such as
        /// "&lt;USB caption&gt;; &lt;serial caption&gt;; &lt;Ethernet caption&gt;".
        /// </summary>
        private readonly string SEMI_COLON = "; ";
        /// <summary>
        /// Value used for indicating a non applicable value
        /// </summary>
        private const string NotApplicable = "0";

        /// <summary>
        /// Value used for indicating a feature is supported
        /// </summary>
        private const string IsSupported = "1";

        /// <summary>
        /// Not Applicable Value
        /// </summary>
        private const int NotApplicableValue = 0;

        /// <summary>
        /// Feature id of the USB port
        /// </summary>
        private const string UsbPortFeatureId = "USB Port";
        #endregion Constants
        
        #region Private Variables

        /// <summary>
        /// a TDB info
        /// </summary>
        private ControllerTDBInfo controllerTdbInfo;

        /// <summary>
        /// Holds the the feature comparison data
        /// </summary>
        private DataTable table = null;

        /// <summary>
        /// Holds the the feature comparison dataset
        /// </summary>
        private DataSet ds = null;

        /// <summary>
        ///  Holds the neccessary details related to device not supported
        /// </summary>
        private Dictionary<string, string> featureNotSupported;

        /// <summary>
        ///  Holds the neccessary details related to settings discarded
        /// </summary>
        private Dictionary<string, string> featureLessCompatible;

        /// <summary>
        /// Collection of warning details
        /// </summary>
        private List<OutputMessage> warningList;

        #endregion Private Variables

        /// <summary>
        /// This method Retrieves the feature comparison between TDB driven controllers
        /// </summary>
        /// <param name="target"> target controller product id </param>
        /// <returns>Dataview object</returns>
        public DataView GetFeatureComparison(CIPProductID target)
        {
            // A null target returns null and leaves the table, dictionaries and warning list from
            // the previous call as they were.
            if (null != target)
            {
                // A new list on each call means GetLessCompatibilityFeatureWarnings reports only
                // the most recent comparison.
                warningList = new List<OutputMessage>();

                // Creates a fresh DataSet and table, so rows appear in the same order as the
                // FillFeature calls below.
                AddColumns();

                // The dictionaries must be new on each call because FillWarningMessages uses Add,
                // which throws ArgumentException on a duplicate key if a feature is registered
                // twice.
                featureNotSupported = new Dictionary<string, string>();
                featureLessCompatible = new Dictionary<string, string>();

                // Every source value comes from SuperTDB.Instance, the loaded controller, and
                // every target value comes from this ControllerTDBInfo, which is built from the
                // target's unique key.
                controllerTdbInfo = new ControllerTDBInfo(target.UniqueKey);

                // The family row holds non-numeric text, so SetStatus never marks it unless one
                // side's family text equals "0".
                string sourceControllerFamily = ControllerType.GetControllerType(SuperTDB.Instance.ProductID.DisplayName);
                string targetControllerFamily = ControllerType.GetControllerType(target.DisplayName);

                FillFeature(PresentationAndUIRes.ControllerChangeFeatureFamily, sourceControllerFamily, targetControllerFamily);
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureInput, SuperTDB.Instance.NumEmIn, controllerTdbInfo.NumEmIn);
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureOutput, SuperTDB.Instance.NumEmOut, controllerTdbInfo.NumEmOut);

                // Memory is shown as "steps / bytes" text, and SetStatus later reads back only the
                // leading step count.
                string sourceControllerMemory = GetMemoryDetails(SuperTDB.Instance.MaxUserMemory, SuperTDB.Instance.ProductID.DisplayName);
                string targetControllerMemory = GetMemoryDetails(controllerTdbInfo.MaxUserMemory, target.DisplayName);

                FillFeature(PresentationAndUIRes.ControllerChangeFeatureMemory, sourceControllerMemory, targetControllerMemory);

                string sourceControllerCommunication = GetCommunication(SuperTDB.Instance.ProductID.UniqueKey, SuperTDB.Instance.NumEmEth, SuperTDB.Instance.NumEmSer);
                string targetControllerCommunication = GetCommunication(controllerTdbInfo.UniqueKey, controllerTdbInfo.NumEmEth, controllerTdbInfo.NumEmSer);

                FillFeature(PresentationAndUIRes.ControllerChangeFeatureCommunication, sourceControllerCommunication, targetControllerCommunication);
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureHSC, SuperTDB.Instance.NumHSC, controllerTdbInfo.NumHSC);

                // The source PTO count is shown only when motion is supported, and "0" otherwise.
                // The target uses NumPTO directly, so a target with zero PTO also shows as not
                // applicable.
                string sourceControllerMotionFeature = SuperTDB.Instance.IsMotionSupported ? SuperTDB.Instance.NumPTO.ToString() : NotApplicable;
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureMotion, sourceControllerMotionFeature, controllerTdbInfo.NumPTO.ToString());

                // Feedback axes are capped at PPICDConstants.MaxFeedbackAxisSupported. If NumUPM
                // is above the cap, the cap is shown instead.
                int sourceFeedbackAxis = SuperTDB.Instance.NumUPM > PPICDConstants.MaxFeedbackAxisSupported ? PPICDConstants.MaxFeedbackAxisSupported : SuperTDB.Instance.NumUPM;
                string sourceControllerFeedbackMotionFeature = SuperTDB.Instance.IsFeedbackMotionSupported ? sourceFeedbackAxis.ToString() : NotApplicable;

                // Starts at 0 so that a target without feedback motion shows as not applicable.
                // Otherwise the same cap as the source applies.
                int targetFeedbackAxis = NotApplicableValue;
                if (controllerTdbInfo.IsFeedbackMotionSupported)
                {
                    targetFeedbackAxis = controllerTdbInfo.NumUPM > PPICDConstants.MaxFeedbackAxisSupported ? PPICDConstants.MaxFeedbackAxisSupported : controllerTdbInfo.NumUPM;
                }
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureFeedBackMotion, sourceControllerFeedbackMotionFeature, targetFeedbackAxis.ToString());

                // Yes/no features are encoded as "1" or "0". The "0" becomes the not-applicable
                // text, so SetStatus compares them by presence alone, because 1 versus 1 never
                // triggers a warning.
                string sourceControllerEmbeddedRTC = SuperTDB.Instance.IsEmbeddedRTCSupported ? IsSupported : NotApplicable;
                string targetControllerEmbeddedRTC = SuperTDB.ControllerSupportsEmbeddedRTC(target.Name) ? IsSupported : NotApplicable;
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureEmbeddedRTC, sourceControllerEmbeddedRTC, targetControllerEmbeddedRTC);

                string sourceControllerLCD = SuperTDB.Instance.IsRemoteLCDSupported ? IsSupported : NotApplicable;
                string targetControllerLCD = SuperTDB.ControllerSupportsRemoteLCD(target.Name) ? IsSupported : NotApplicable;
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureRemoteLCD, sourceControllerLCD, targetControllerLCD);

                string sourceControllerMemoryCard = SuperTDB.Instance.IsSDCardSupported ? IsSupported : NotApplicable;
                string targetControllerMemoryCard = SuperTDB.ControllerSupportsSDCard(target.Name, target.Revision.MajorRev, target.UniqueKey) ? IsSupported : NotApplicable;
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureMemoryCard, sourceControllerMemoryCard, targetControllerMemoryCard);

                string sourceControllerDataLog = SuperTDB.Instance.IsDatalogSupported ? IsSupported : NotApplicable;
                string targetControllerDataLog = SuperTDB.ControllerSupportsDatalog(target.Name, target.Revision.MajorRev, target.UniqueKey) ? IsSupported : NotApplicable;
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureDatalog, sourceControllerDataLog, targetControllerDataLog);

                string sourceControllerRecipe = SuperTDB.Instance.IsRecipeSupported ? IsSupported : NotApplicable;
                string targetControllerRecipe = SuperTDB.ControllerSupportsRecipe(target.Name, target.Revision.MajorRev, target.UniqueKey) ? IsSupported : NotApplicable;
                FillFeature(PresentationAndUIRes.ControllerChangeFeatureRecipe, sourceControllerRecipe, targetControllerRecipe);

                // The plug-in module row uses the raw NumUPM on both sides and is not capped like
                // the feedback axis row.
                FillFeature(PresentationAndUIRes.ControllerChangeFeaturePlugInModule, SuperTDB.Instance.NumUPM, controllerTdbInfo.NumUPM);

                #region Expansion IO & Skip Counter Handling

                // When the source has a skip counter and the target does not, the expansion I/O
                // row goes through a separate path that records skip-counter messages in addition
                // to the module-count message.
                bool sourceSkipCounter = SuperTDB.Instance.IsSkipCounterSupported;
                bool targetSkipCounter = SuperTDB.ControllerSupportsSkipCounter(target.Name, target.Revision.MajorRev);
                if (sourceSkipCounter && !targetSkipCounter)
                {
                    FillExpansionIOAndSkipCounterFeature(GetSourceNumNeo(), GetTargetNumNeo(controllerTdbInfo, target));
                }
                else
                {
                    FillFeature(PresentationAndUIRes.ControllerChangeFeatureExpansionIO, GetSourceNumNeo(), GetTargetNumNeo(controllerTdbInfo, target));
                }

                #endregion

                // Tables[0] is the single table created in AddColumns, and its default view
                // returns every row filled above.
                return ds.Tables[0].DefaultView;
            }

            return null;
        }

        /// <summary>
        /// This function calculates the number of source Controller expansion IO
        /// Micro870 controllers contain an expansion bus which is always included
        /// therefore we need to substract 1 from NEO
        /// </summary>
        /// <returns></returns>
        private static int GetSourceNumNeo()
        {
            // For a Micro870 with NumNEO of 3, this reports 2.
            return SuperTDB.Instance.IsMicro870 ? (SuperTDB.Instance.NumNEO - 1) : SuperTDB.Instance.NumNEO;
        }

        /// <summary>
        /// This function calculates the number of target controller expansion IO
        /// Micro870 controllers contain an expansion bus which is always included
        /// therefore we need to substract 1 from NEO
        /// </summary>
        /// <returns></returns>
        private static int GetTargetNumNeo(ControllerTDBInfo controllerTdbInfo, CIPProductID targetProductID)
        {
            // A null argument gives 0, which FillFeature then shows as not applicable.
            if (null == controllerTdbInfo || null == targetProductID)
            {
                return 0;
            }
            // The Micro870 check uses the target's display name through
            // SuperTDB.IsMicro870Controller, because SuperTDB.Instance describes the source
            // controller.
            return SuperTDB.IsMicro870Controller(targetProductID.DisplayName) ? (controllerTdbInfo.NumNEO - 1) : controllerTdbInfo.NumNEO;
        }
        /// <summary>
        /// This Function add columns to feature comparison table
        /// </summary>
        private void AddColumns()
        {
            ds = new DataSet();
            table = new DataTable();
            ds.Tables.Add(table);

            // These column names must match exactly the string indexers used in FillFeature,
            // FillExpansionIOAndSkipCounterFeature and SetStatus, including the "featureCatagory"
            // spelling. Renaming only one side throws at runtime.
            DataColumn featureCategory = new DataColumn("featureCatagory", typeof(string));
            table.Columns.Add(featureCategory);

            DataColumn toolTipData = new DataColumn("ToolTipData", typeof(string));
            table.Columns.Add(toolTipData);

            DataColumn iconStatus = new DataColumn("IconStatus", typeof(string));
            table.Columns.Add(iconStatus);

            DataColumn sourceFeature = new DataColumn("sourceValue", typeof(string));
            table.Columns.Add(sourceFeature);

            DataColumn targetFeature = new DataColumn("targetValue", typeof(string));
            table.Columns.Add(targetFeature);
        }

        /// <summary>
        /// This function fills the features to DataSet.
        /// </summary>
        /// <param name="feature">Feature family</param>
        /// <param name="sourceControllerFamily">source Controller Feature</param>
        /// <param name="targetControllerFamily">target Controller Feature</param>
        private void FillFeature(string feature, object sourceControllerFamily, object targetControllerFamily)
        {
            // The row is attached to the table before its cells are set. Values assigned
            // afterwards still land in the table because the row stays the same object.
            DataRow row = table.NewRow();
            table.Rows.Add(row);

            // Must run before SetStatus, because SetStatus indexes the dictionaries by feature
            // name and throws KeyNotFoundException for a feature that has no entry.
            FillWarningMessages(feature);

            // Only an exact "0" is replaced. An empty string, such as a controller with no ports
            // or no catalog name, stays empty and is not treated as not applicable.
            string source = (sourceControllerFamily.ToString() == NotApplicable) ? PresentationAndUIRes.NotApplicable : sourceControllerFamily.ToString();
            string target = (targetControllerFamily.ToString() == NotApplicable) ? PresentationAndUIRes.NotApplicable : targetControllerFamily.ToString();

            row["featureCatagory"] = feature;
            row["sourceValue"] = source;
            row["targetValue"] = target;

            SetStatus(feature, source, target, row);
        }

        /// <summary>
        /// handles the expansion IO and skip counter feature population
        /// </summary>
        /// <param name="sourceControllerFamily">source controller details</param>
        /// <param name="targetControllerFamily">target controller details</param>
        private void FillExpansionIOAndSkipCounterFeature(object sourceControllerFamily, object targetControllerFamily)
        {
            DataRow row = table.NewRow();
            table.Rows.Add(row);

            string feature = PresentationAndUIRes.ControllerChangeFeatureExpansionIO;
            // Registers the entries directly instead of through FillWarningMessages. The
            // less-compatible entry holds the combined module and skip-counter text used for the
            // tooltip. A second registration of this feature in the same call would throw on Add.
            featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeExpansionIOFeatureWarning);
            featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeExpansionIOFeatureLessModuleSkipCounterDiscardWarning);

            string source = (sourceControllerFamily.ToString() == NotApplicable) ? PresentationAndUIRes.NotApplicable : sourceControllerFamily.ToString();
            string target = (targetControllerFamily.ToString() == NotApplicable) ? PresentationAndUIRes.NotApplicable : targetControllerFamily.ToString();

            row["featureCatagory"] = PresentationAndUIRes.ControllerChangeFeatureExpansionIO;
            row["sourceValue"] = source;
            row["targetValue"] = target;

            // The true flag makes SetStatus emit two separate information messages in place of the
            // tooltip text when the target has fewer modules.
            SetStatus(PresentationAndUIRes.ControllerChangeFeatureExpansionIO, source, target, row, true);
        }

        /// <summary>
        /// This function retrieves the USB Port associated with the controller
        /// </summary>
        /// <param name="uniqueKey">Unique Key ID of the controller</param>
        /// <returns>return USB if the controller support</returns>
        private string GetUSBPort(string uniqueKey)
        {
            // The feature Id is compared with "USB Port" by exact ordinal match, so a difference
            // in case does not match.
            var isUsbPortExist = ControllerFeatureManager.Instance.GetControllerFeatures(uniqueKey).Any(x => string.Equals(x.Id, UsbPortFeatureId, StringComparison.Ordinal));
            return isUsbPortExist ? PresentationAndUIRes.DeviceInfoTreeUSBPortCaption : string.Empty;
        }


        /// <summary>
        /// This function retrieves the controller communication details 
        /// </summary>
        /// <param name="uniqueKey">Controller Unique Key</param>
        /// <param name="ethernet">Ethernet value</param>
        /// <param name="serial">Serial value</param>
        /// <returns></returns>
        private string GetCommunication(string uniqueKey, int ethernet, int serial)
        {
            // Captions are added in the order USB, serial, Ethernet, and each is prefixed with the
            // separator only when text already exists. A controller with none of the three gives
            // an empty string.
            string commValue = GetUSBPort(uniqueKey);

            if (serial > 0)
            {
                commValue = (string.IsNullOrEmpty(commValue) ? string.Empty : commValue + SEMI_COLON) + PresentationAndUIRes.DeviceInfoTreeSerialPortCaption;
            }
            if (ethernet > 0)
            {
                commValue = (string.IsNullOrEmpty(commValue) ? string.Empty : commValue + SEMI_COLON) + PresentationAndUIRes.ControllerChangeEthernetCaption;
            }
            return commValue;
        }

        /// <summary>
        ///  This function deciphers the memory details
        /// </summary>
        /// <param name="userMemory">source/target controller user memory</param>
        /// <param name="controllerCatalogId">Controller type</param>
        /// <returns></returns>
        private string GetMemoryDetails(int userMemory, string controllerCatalogId)
        {
            // A blank catalog name gives an empty string. SetStatus cannot parse it, so the memory
            // row gets no icon.
            if (string.IsNullOrWhiteSpace(controllerCatalogId))
            {
                return string.Empty;
            }
            // The step size depends on whether the named controller is classed as a large model,
            // so source and target may be divided by different sizes.
            bool isLargeModelController = SuperTDB.Instance.IsLargeModelController(controllerCatalogId);
            uint stepSizeInByte = GetStepSizeInByte(isLargeModelController);
            // Integer division truncates. With 10000 bytes on a small model, 10000 / 12 gives 833,
            // formatted as "833 <step caption> / 10000 <byte caption>".
            return string.Format("{0} {1} / {2} {3}", (userMemory / stepSizeInByte), PresentationAndUIRes.MemoryCtrlStepCaption, userMemory, PresentationAndUIRes.MemoryCtrlBytesCaption);
        }

        /// <summary>
        /// This retrieves the step size in bytes 
        /// </summary>
        /// <param name="isLargeMemoryController">is large memory controller value</param>
        /// <returns></returns>
        private uint GetStepSizeInByte(bool isLargeMemoryController)
        {
            // Bytes per memory step for each model size, used only for the displayed step count.
            const uint LargeModelMemoryStepSize = 24;
            const uint SmallModelMemoryStepSize = 12;

            return isLargeMemoryController ? LargeModelMemoryStepSize : SmallModelMemoryStepSize;
        }

        /// <summary>
        /// This function sets the Status indicator for features.
        /// </summary>
        /// <param name="feature">Feature family</param>
        /// <param name="sourceControllerValue">source Controller Feature</param>
        /// <param name="targetControllerValue">target Controller Feature</param>
        /// <param name="row">data rows</param>
        private void SetStatus(string feature, string sourceControllerValue, string targetControllerValue, DataRow row, bool isSkipCounterInfoIncluded = false)
        {
            // The branches are checked in order and the first match wins. This one fires when the
            // source has a value and the target text contains the not-applicable text. The HSC row
            // still gets the icon and tooltip but adds no output message.
            if (!sourceControllerValue.Contains(PresentationAndUIRes.NotApplicable) && targetControllerValue.Contains(PresentationAndUIRes.NotApplicable))
            {
                row["IconStatus"] = Status.Warning.ToString();
                row["ToolTipData"] = featureNotSupported[feature];
                if (feature != PresentationAndUIRes.ControllerChangeFeatureHSC)
                {
                    warningList.Add(new OutputMessage(featureNotSupported[feature], MessageType.Warning));
                }
            }
            else if (PresentationAndUIRes.ControllerChangeFeatureCommunication == feature)
            {
                // In this branch the icon and tooltip are set even when both sides list the same
                // ports. Output messages are added only for each port type that the source has and
                // the target lacks.
                row["IconStatus"] = Status.Warning.ToString();
                row["ToolTipData"] = featureLessCompatible[feature];
                if (sourceControllerValue.Contains(PresentationAndUIRes.ControllerChangeEthernetCaption) && !targetControllerValue.Contains(PresentationAndUIRes.ControllerChangeEthernetCaption))
                {
                    warningList.Add(new OutputMessage(featureLessCompatible[feature], MessageType.Information));
                }
                if (sourceControllerValue.Contains(PresentationAndUIRes.DeviceInfoTreeSerialPortCaption) && !targetControllerValue.Contains(PresentationAndUIRes.DeviceInfoTreeSerialPortCaption))
                {
                    warningList.Add(new OutputMessage(PresentationAndUIRes.ControllerChangeSerialPortDiscardWarning, MessageType.Information));
                }

                if (sourceControllerValue.Contains(PresentationAndUIRes.DeviceInfoTreeUSBPortCaption) && !targetControllerValue.Contains(PresentationAndUIRes.DeviceInfoTreeUSBPortCaption))
                {
                    warningList.Add(new OutputMessage(PresentationAndUIRes.ControllerChangeUSBPortDiscardWarning, MessageType.Information));
                }
            }
            //Remote LCD
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureRemoteLCD &&
                    sourceControllerValue.Contains(PresentationAndUIRes.NotApplicable) &&
                    !targetControllerValue.Contains(PresentationAndUIRes.NotApplicable))
            {
                // Remote LCD warns even when only the target supports it. This branch must come
                // before the next one, which would otherwise clear the icon.
                row["IconStatus"] = Status.Warning.ToString();
                row["ToolTipData"] = featureLessCompatible[feature];
                warningList.Add(new OutputMessage(featureLessCompatible[feature], MessageType.Information));
            }
            else if (sourceControllerValue.Contains(PresentationAndUIRes.NotApplicable) && !targetControllerValue.Contains(PresentationAndUIRes.NotApplicable))
            {
                // Any other feature that the target gains gets no icon or tooltip.
                row["IconStatus"] = null;
                row["ToolTipData"] = null;
            }
            else
            {
                int sourceFeatureValue;
                int targetFeatureValue;

                // Memory text starts with the step count, so only the first space-separated token
                // is compared. For example, "833 steps / 10000 bytes" becomes "833".
                if (feature == PresentationAndUIRes.ControllerChangeFeatureMemory)
                {
                    string[] delimiter = { " " };
                    sourceControllerValue = sourceControllerValue.Trim().Split(delimiter, StringSplitOptions.None)[0];
                    targetControllerValue = targetControllerValue.Trim().Split(delimiter, StringSplitOptions.None)[0];
                }

                // Values that do not parse, such as family or port text, are skipped without a
                // status. Equal or larger target values also leave the row blank.
                if (int.TryParse(sourceControllerValue, out sourceFeatureValue) && int.TryParse(targetControllerValue, out targetFeatureValue))
                {
                    if (sourceFeatureValue > targetFeatureValue)
                    {
                        row["IconStatus"] = Status.Warning.ToString();
                        row["ToolTipData"] = featureLessCompatible[feature];

                        // On the skip-counter path, the module-count message and the skip-counter
                        // discard message are added separately instead of the combined tooltip
                        // text.
                        if (isSkipCounterInfoIncluded)
                        {
                            warningList.Add(new OutputMessage(PresentationAndUIRes.ControllerChangeExpansionIOFeatureLessModuleWarning, MessageType.Information));
                            warningList.Add(new OutputMessage(PresentationAndUIRes.ControllerChangeSkipCounterDiscardWarning, MessageType.Information));
                        }
                        else
                        {
                            warningList.Add(new OutputMessage(featureLessCompatible[feature], MessageType.Information));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function initializes the warning messages.
        /// </summary>
        /// <param name="feature">Feature family</param>
        private void FillWarningMessages(string feature)
        {
            // Each feature maps to a not-supported message and usually a less-compatible one. The
            // family feature has no entry, and the expansion I/O registered here is the normal
            // path only.
            if (feature == PresentationAndUIRes.ControllerChangeFeatureInput)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeInputFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeInputFeatureLessInputWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureOutput)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeOutputFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeOutputFeatureLessOutputWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureMemory)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeMemoryFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeMemoryFeatureWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureHSC)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeHSCFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeHSCFeatureLessNumberWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureMotion)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeMotionFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeMotionFeatureLessAxisWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureFeedBackMotion)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeFBMotionFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeFBMotionFeatureLessAxisWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeaturePlugInModule)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangePlugInModuleFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangePlugInModuleFeatureLessModulesWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureExpansionIO)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeExpansionIOFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeExpansionIOFeatureLessModuleWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureCommunication)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeCommunicationFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeCommunicationFeatureLessCommWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureEmbeddedRTC)
            {
                // Embedded RTC, memory card, datalog and recipe register only a not-supported
                // message. Their values are "1" or not applicable, so SetStatus never looks up a
                // less-compatible entry for them.
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeEmbeddedRTCFeatureWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureRemoteLCD)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeRemoteLCDFeatureWarning);
                featureLessCompatible.Add(feature, PresentationAndUIRes.ControllerChangeRemoteLCDFeatureConfigWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureMemoryCard)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeMemoryCardFeatureWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureDatalog)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeDatalogFeatureWarning);
            }
            else if (feature == PresentationAndUIRes.ControllerChangeFeatureRecipe)
            {
                featureNotSupported.Add(feature, PresentationAndUIRes.ControllerChangeRecipeFeatureWarning);
            }
        }

        /// <summary>
        /// This function Retrieves the LessCompatibilityFeatureWarnings
        /// </summary>
        /// <returns>LessCompatibilityFeatureWarnings</returns>
        public List<OutputMessage> GetLessCompatibilityFeatureWarnings()
        {
            // Returns null before the first comparison with a non-null target, because warningList
            // is created only in GetFeatureComparison.
            return warningList;
        }

        /// <summary>
        ///To dipose the dataset, table
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize stops the runtime from running a finalizer for this object after
            // its resources have been released here.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both fields are null until GetFeatureComparison has run, so disposing an unused
                // comparator does nothing.
                if (null != this.ds)
                {
                    // The DataSet and its table are disposed one after the other. Each disposal is
                    // separate and neither depends on the other.
                    this.ds.Dispose();
                }
                if (null != this.table)
                {
                    this.table.Dispose();
                }
            }
        }
    }
}
