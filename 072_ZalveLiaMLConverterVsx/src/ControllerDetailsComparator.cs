/*
 * Builds a one-table DataSet that describes a target controller's features for display, one row
 * per feature holding its localized category name and value. GetFeatureComparison recreates the
 * table and the two warning dictionaries on every call. It then feeds each feature through
 * FillFeature, which also registers that feature's warning messages. Zero values display as
 * NotApplicable, and memory and communication values are formatted into text first. Dispose
 * releases the DataSet and the table behind the returned view.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using ZalveLia.MLConverter.Globalization;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;

#endregion

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// Builds the feature details of a target controller for display
    /// </summary>
    public class ControllerDetailsComparator:IDisposable
    {
        //For localizing the result and display in the message board area, I use "Table" instead of 
        //list directly, setting table columns is of confinence for having fewer code.
        private DataTable _table;
        /// <summary>
        /// Holds _table as its only table, so Tables[0] returns it; both are replaced on each
        /// GetFeatureComparison call.
        /// </summary>
        private DataSet _ds;
        /// <summary>
        /// Maps a feature category to its not-supported warning text; rebuilt on each call and
        /// filled by FillWarningMessages.
        /// </summary>
        private Dictionary<string, string> _featureNotSupported;
        /// <summary>
        /// Maps a feature category to its warning for a target with fewer of that feature; filled
        /// alongside _featureNotSupported.
        /// </summary>
        private Dictionary<string, string> _featureLessCompatible;
        /// <summary>
        /// Separator placed between port captions in the communication text.
        /// </summary>
        private const string SemiColon = "; ";
        
        /// <summary>
        /// Gets the data for displaying in the message board area
        /// </summary>
        /// <param name="controllerData"></param>
        /// <returns></returns>
        public DataView GetFeatureComparison(IMicro800Data controllerData)
        {
            // A null controller gives null rather than an empty view, and no table is built.
            if (controllerData == null)
            {
                return null;
            }

            AddColumns();
            // Fresh dictionaries are needed because FillWarningMessages uses Add, which would
            // throw on a key left over from an earlier call.
            _featureNotSupported = new Dictionary<string, string>();
            _featureLessCompatible = new Dictionary<string, string>();
            string family = controllerData.SubCategory;
            // Family has no warning entries, since only the features matched in
            // FillWarningMessages get them. Rows appear in the order of these calls.
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeatureFamily, family);
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeatureInput, controllerData.NumberOfEmbeddedInputs);
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeatureOutput, controllerData.NumberOfEmbeddedOutputs);
            string memoryDetails = GetMemoryDetails(controllerData);
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeatureMemory, memoryDetails);
            string communication = GetCommunication(controllerData.IsUsbSupported(),
                controllerData.NumberOfEmbeddedEthernetPorts,
                controllerData.NumberOfEmbeddedSerialPorts);
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeatureCommunication, communication);
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeatureHSC, controllerData.NumberOfHSCs);
            // The PTO count is turned into invariant text here. FillFeature compares the string
            // form, so zero still shows as NotApplicable.
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeatureMotion,
                controllerData.NumberOfPTOs.ToString(CultureInfo.InvariantCulture));
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeaturePlugInModule,
                controllerData.NumberOfPluginModules);
            // For a Micro870, one expansion module is subtracted from the count shown. For
            // example, 3 becomes 2, and 1 becomes 0, which displays as NotApplicable.
            FillFeature(CcwPresentationAndUIRes.ControllerChangeFeatureExpansionIO,
                controllerData.NumberOfExpansionModules - (controllerData.IsMicro870() ? 1 : 0));
            // A view over _table, whose table is disposed when this instance is disposed.
            return _ds.Tables[0].DefaultView;
        }

        /// <summary>
        /// Add columns to the table for displaying
        /// </summary>
        private void AddColumns()
        {
            // The invariant locale keeps string sorting and comparison in the view independent of
            // the user's culture.
            _ds = new DataSet {Locale = CultureInfo.InvariantCulture};
            _table = new DataTable {Locale = CultureInfo.InvariantCulture};
            _ds.Tables.Add(_table);
            // FillFeature sets only featureCategory and targetValue, so ToolTipData and IconStatus
            // stay DBNull in every row built here.
            var newColumn = new DataColumn("featureCategory", typeof(string));
            _table.Columns.Add(newColumn);
            newColumn = new DataColumn("ToolTipData", typeof(string));
            _table.Columns.Add(newColumn);
            newColumn = new DataColumn("IconStatus", typeof(string));
            _table.Columns.Add(newColumn);
            newColumn = new DataColumn("targetValue", typeof(string));
            _table.Columns.Add(newColumn);
        }

        /// <summary>
        /// For every target controller feature
        /// </summary>
        private void FillFeature(string feature, object targetControllerFamily)
        {
            // The row is added to the table before its values are set; the later assignments still
            // land in that same row.
            DataRow newRow = _table.NewRow();
            _table.Rows.Add(newRow);
            //Handling the warning messages
            FillWarningMessages(feature);
            // Any value whose text is "0", whether an int count or a string, displays as
            // NotApplicable. Other values show their ToString text, so the value must not be null.
            string targetControllerFeature = targetControllerFamily.ToString() == "0"
                                                 ? CcwPresentationAndUIRes.NotApplicable
                                                 : targetControllerFamily.ToString();

            newRow["featureCategory"] = feature;
            newRow["targetValue"] = targetControllerFeature;
        }

        /// <summary>
        /// Get the communication info for display
        /// </summary>
        /// <param name="usb">USB port</param>
        /// <param name="ethernet">number of ethernet port</param>
        /// <param name="serial">number of serial port</param>
        private string GetCommunication(bool usb, int ethernet, int serial)
        {
            // Captions are joined in a fixed order, USB then serial then Ethernet, with "; " only
            // between present parts. For example, USB plus one Ethernet port gives the USB
            // caption, "; ", then the Ethernet caption. With no ports present the result is empty.
            String communication = string.Empty;
            if (usb)
            {
                communication = CcwPresentationAndUIRes.DeviceInfoTreeUSBPortCaption;
            }
            if (serial > 0)
            {
                if (!string.IsNullOrEmpty(communication))
                {
                    communication += SemiColon;
                }
                communication += CcwPresentationAndUIRes.DeviceInfoTreeSerialPortCaption;
            }
            if (ethernet > 0)
            {
                if (!string.IsNullOrEmpty(communication))
                {
                    communication += SemiColon;
                }
                communication += CcwPresentationAndUIRes.ControllerChangeEthernetCaption;
            }
            return communication;
        }

        private static string GetMemoryDetails(IMicro800Data controllerData)
        {
            int userMem = controllerData.MaxUserMemory;
            // The step count is user memory divided by 24 on a Micro870 and by 12 otherwise, and
            // KB is memory divided by 1024, both with integer division. For example, 12288 on a
            // non-870 controller gives 1024 steps and 12 KB.
            var stepCount = (userMem / (IsLargeMemory(controllerData) ? 24 : 12));
            return string.Format("{0} {1} / {2} {3}", stepCount.ToString(CultureInfo.InvariantCulture),
                                 CcwPresentationAndUIRes.MemoryCtrlStepCaption, (userMem / 1024).ToString(CultureInfo.InvariantCulture),
                                 CcwPresentationAndUIRes.MemoryCtrlKiloBytesCaption);
        }

        /// <summary>
        /// verify is the specified controller is a Large Memory controller.
        /// </summary>
        /// <param name="controllerData"><see cref="IMicro800Data"/></param>
        /// <returns>true if it a Large Memory controller</returns>
        private static bool IsLargeMemory(IMicro800Data controllerData)
        {
            // Large-memory status comes solely from the Micro870 check, which selects the divisor
            // of 24 per step.
            return controllerData.IsMicro870();
        }
        
        /// <summary>
        /// Registers the warning messages associated with the specified feature
        /// </summary>
        /// <param name="feature"></param>
        private void FillWarningMessages(string feature)
        {
            //Handling warning messages for input
            if (feature == CcwPresentationAndUIRes.ControllerChangeFeatureInput)
            {
                // Features are matched by their localized resource text, so the category name
                // passed to FillFeature must be that same resource string.
                _featureNotSupported.Add(feature, CcwPresentationAndUIRes.ControllerChangeInputFeatureWarning);
                _featureLessCompatible.Add(feature,
                                           CcwPresentationAndUIRes.
                                               ControllerChangeInputFeatureLessInputWarning);
            }
            //Handling warning messages for output
            else if (feature == CcwPresentationAndUIRes.ControllerChangeFeatureOutput)
            {
                _featureNotSupported.Add(feature, CcwPresentationAndUIRes.ControllerChangeOutputFeatureWarning);
                _featureLessCompatible.Add(feature,
                                           CcwPresentationAndUIRes.
                                               ControllerChangeOutputFeatureLessOutputWarning);
            }
            //Handling warning messages for memory
            else if (feature == CcwPresentationAndUIRes.ControllerChangeFeatureMemory)
            {
                // Memory registers the same warning text in both dictionaries, unlike the other
                // features.
                _featureNotSupported.Add(feature, CcwPresentationAndUIRes.ControllerChangeMemoryFeatureWarning);
                _featureLessCompatible.Add(feature,
                                            CcwPresentationAndUIRes.
                                                ControllerChangeMemoryFeatureWarning);
            }
            //Handling warning messages for High Speed Counter (HSC)
            else if (feature == CcwPresentationAndUIRes.ControllerChangeFeatureHSC)
            {
                _featureNotSupported.Add(feature, CcwPresentationAndUIRes.ControllerChangeHSCFeatureWarning);
                _featureLessCompatible.Add(feature,
                                           CcwPresentationAndUIRes.ControllerChangeHSCFeatureLessNumberWarning);
            }
            //Handling warning messages for Motion(PTO)
            else if (feature == CcwPresentationAndUIRes.ControllerChangeFeatureMotion)
            {
                _featureNotSupported.Add(feature, CcwPresentationAndUIRes.ControllerChangeMotionFeatureWarning);
                _featureLessCompatible.Add(feature,
                                           CcwPresentationAndUIRes.
                                               ControllerChangeMotionFeatureLessAxisWarning);
            }
            //Handling warning messages for PlugIn Module
            else if (feature == CcwPresentationAndUIRes.ControllerChangeFeaturePlugInModule)
            {
                _featureNotSupported.Add(feature, CcwPresentationAndUIRes.ControllerChangePlugInModuleFeatureWarning);
                _featureLessCompatible.Add(feature,
                                           CcwPresentationAndUIRes.
                                               ControllerChangePlugInModuleFeatureLessModulesWarning);
            }
            //Handling warning messages for Expansion I/O
            else if (feature == CcwPresentationAndUIRes.ControllerChangeFeatureExpansionIO)
            {
                _featureNotSupported.Add(feature, CcwPresentationAndUIRes.ControllerChangeExpansionIOFeatureWarning);
                _featureLessCompatible.Add(feature,
                                           CcwPresentationAndUIRes.
                                               ControllerChangeExpansionIOFeatureLessModuleWarning);
            }
            //Handling warning messages for Communication
            else if (feature == CcwPresentationAndUIRes.ControllerChangeFeatureCommunication)
            {
                _featureNotSupported.Add(feature, CcwPresentationAndUIRes.ControllerChangeCommunicationFeatureWarning);
                _featureLessCompatible.Add(feature,
                                           CcwPresentationAndUIRes.
                                               ControllerChangeCommunicationFeatureLessCommWarning);
            }
        }

        #region IDisposable members implementation

        /// <summary>
        /// Releases the DataSet and table and tells the runtime to skip finalization for this
        /// instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Each reference is null-checked, since Dispose may run before
                // GetFeatureComparison has built them, or may run twice.
                if (_ds != null)
                {
                    _ds.Dispose();
                }
                if (_table != null)
                {
                    _table.Dispose();
                }
            }

            // The fields are cleared even when not disposing, so a later GetFeatureComparison call
            // rebuilds them through AddColumns.
            _ds = null;
            _table = null;
        }

        #endregion

    }
}
