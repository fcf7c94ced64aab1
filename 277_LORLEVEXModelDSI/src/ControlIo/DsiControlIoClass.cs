/*
 * Builds the control I/O module for a drive node. A static constructor registers a live-adapter
 * factory under this module's GUID paired with the DpiMessage connection type. Initialize then
 * creates the status, command, control-bar, reference and feedback data objects, but only once the
 * module is known to be supported. It also hooks a sync so each reference/feedback definition
 * update is forwarded to the definition-update value and the reference and feedback items. Finally
 * it attaches a read source from any factory registered for the primary connection type.
 * TryGetChangingData maps path ids onto those objects, so it only hands out non-null data after
 * Initialize has run on a supported module.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class DsiControlIoClass : DsiModuleData, IDsiControlIoClass
    {
        // ReSharper disable InconsistentNaming

        /// <summary>
        /// "55F4EA9A-3679-4E79-972E-E193D5C0DC0D"
        /// </summary>
        internal const string IDpiControlIoGuid = "55F4EA9A-3679-4E79-972E-E193D5C0DC0D";

        // ReSharper restore InconsistentNaming

        #region Object variables

        /// <summary>
        /// The ControlBar path.
        /// </summary>
        private const String s_PathControlBar = "ControlBar";

        #endregion

        #region Class variables

        private DsiFeedbackItem m_feedbackItem;
        private DsiReferenceItem m_referenceItem;
        private DsiDefinitionDataUpdateValue m_defintionDataUpdate;

        /// <summary>
        /// Created in Initialize to route ReferenceFeedback updates into ReferenceFeedbackUpdated;
        /// stays null when the module is unsupported.
        /// </summary>
        private SingleSync m_referenceFeedbackSync;

        #endregion

        #region Constructor and Initializer

        /// <summary>
        /// Runs once for the type, before any instance is constructed, so the factory is already in
        /// the shared table when Initialize looks it up; assigning by indexer replaces any factory
        /// already stored under the same key.
        /// </summary>
        static DsiControlIoClass()
        {
            Guid iid = new Guid(IDpiControlIoGuid);
            var dataToConnectionId = new DataToConnectionId(iid, typeof(DpiMessage).GUID);
            Adapters.ChangingDataToSourceAdapterFactories[dataToConnectionId] =
                new ControlIoDpiLiveAdapterFactory();
        }

        public DsiControlIoClass() : base(typeof(IDsiControlIoClass).GUID)
        {
        }

        protected override Version Initialize(TaskToken token)
        {
            // The base initialization must run first because IsSupported reads Owner and
            // DeviceInfo; when unsupported, Version0 is returned and every data property and item
            // is left null.
            base.Initialize(token);

            if (!IsSupported)
                return Math2.Version0;

            ReferenceFeedback = new DsiReferenceFeedbackValue(this);
            m_defintionDataUpdate = new DsiDefinitionDataUpdateValue(this);
            CommonStatus = new StdDriveCommonStatusValue(this);
            Status = new StdDriveStatusValue(this);

            DsiCommonStatus = new DsiCommonStatusValue(this);
            m_referenceItem = new DsiReferenceItem(this);
            m_feedbackItem = new DsiFeedbackItem(this);
            ControlBar = new StdDriveControlBarValue(this, s_PathControlBar, StdDriveControlBarInfo.DefaultDpiControlBar);
            DsiCommonCommands = new DsiCommonCommandsValue(this);
            Command = new DsiCommandBitsValue(this);

            // Created after ReferenceFeedback and the three receivers exist, since the callback
            // calls straight into m_defintionDataUpdate, m_referenceItem and m_feedbackItem.
            m_referenceFeedbackSync = SingleSync.Create<DsiReferenceFeedback>(ReferenceFeedback,
                                                                              ReferenceFeedbackUpdated);

            // This key uses the connection's primary type, so it matches the static registration
            // only when that type is the DpiMessage GUID.
            var dataToConnectionId = new DataToConnectionId(new Guid(IDpiControlIoGuid), Connection.PrimaryConnectionType);
            Object factoryObject;
            // On a miss TryGetValue leaves factoryObject null, and the as-cast also yields null
            // for an object of another type; in both cases no read source is attached.
            Adapters.ChangingDataToSourceAdapterFactories.TryGetValue(dataToConnectionId, out factoryObject);
            var factory = factoryObject as IControlIoLiveAdapterFactory;
            if (factory.IsNotNull())
                ((DsiReferenceFeedbackValue)ReferenceFeedback).ReadSource = factory.GetReferenceFeedbackReadSource(ReferenceFeedback);

            return ObjectVersion;
        }

        public override bool IsSupported
        {
            get
            {
                // Unsupported for any node that is not a drive, and for a drive whose support bits
                // include BootMode.
                if (!Node.IsDrive(Owner.ModuleId))
                    return false;

                var supportBits = DeviceInfo.SupportBits.Data.Value;
                if (supportBits.HasFlag(DsiSupportBits.BootMode))
                    return false;

                return true;
            }
        }

        public override bool TryGetChangingData(string pathId, out IChangingData changingData)
        {
            changingData = null;

            // Prefixes are matched ordinally, so case must match; for example "Reference_X" strips
            // to "X" and is resolved by the reference item, and if that item does not know "X" the
            // method falls through to return false.
            if (pathId.StartsWith("Reference_", StringComparison.Ordinal))
            {
                pathId = pathId.Substring("Reference_".Length);
                if(m_referenceItem.TryGetChangingData(pathId, out changingData))
                {
                    return true;
                }
            }
            else if (pathId.StartsWith("Feedback_", StringComparison.Ordinal))
            {
                pathId = pathId.Substring("Feedback_".Length);
                if (m_feedbackItem.TryGetChangingData(pathId, out changingData))
                {
                    return true;
                }
            }
            else
            {
                // Plain ids map onto the top-level values; an unknown id returns false with
                // changingData still null.
                switch (pathId)
                {
                    case "StdDriveCommonStatus":    changingData = CommonStatus;                    break;
                    case "StdDriveStatus":          changingData = Status;                          break;
                    case "DsiCommonStatus":         changingData = DsiCommonStatus;                 break;
                    case "ReferenceFeedback":       changingData = ReferenceFeedback;               break;
                    case "CommonCommands":          changingData = DsiCommonCommands;               break;
                    case "CommandBits":             changingData = Command;                         break;
                    case s_PathControlBar:          changingData = ControlBar;                      break;
                    default:
                        return false;
                }

                return true;
            }

            return false;
        }

        #endregion

        #region Public Properties

        public override String Description
        {
            get
            {
                return Resources.ControlIo_Description;
            }
        }

        protected override CacheableObject CloneWithoutData()
        {
            // Returns a new, uninitialized instance; none of the data objects are carried over.
            return new DsiControlIoClass();
        }

        #endregion

        #region Command/status/feedback/reference items
        
        public IDsiRefFdbkDefinitionValue ReferenceFeedback { get; private set; }

        public IDsiCommonStatusValue DsiCommonStatus { get; private set; }

        public IDsiCommonCommandsValue DsiCommonCommands { get; private set; }

        public IStdDriveCommandValue Command { get; private set; }

        public IStdDriveReferenceItem Reference
        {
            [DebuggerStepThrough]
            get
            {
                return m_referenceItem;
            }
        }

        public IStdDriveStatusValue Status { get; private set; }

        public IStdDriveCommonStatusValue CommonStatus { get; private set; }

        public IStdDriveRefFdbkItem Feedback
        {
            [DebuggerStepThrough]
            get
            {
                return m_feedbackItem;
            }
        }

        public IStdDriveControlBarValue ControlBar { get; private set; }

        public IChangingData<int> DefinitionDataUpdate
        {
            [DebuggerStepThrough]
            get
            {
                return m_defintionDataUpdate;
            }
        }

        #endregion

        #region IStorableModuleData Members

        public IEnumerable<Guid> SecondaryKeys
        {
            // Builds a new array on each read, holding the DSI-specific and the generic std-drive
            // control I/O interface GUIDs.
            get { return new[] {typeof (IDsiControlIoClass).GUID, typeof (IStdDriveControlIoClass).GUID}; }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Forwards the same datum and updater in a fixed order: the definition-update value first,
        /// then the reference item, then the feedback item.
        /// </summary>
        private void ReferenceFeedbackUpdated(Datum<DsiReferenceFeedback> data, UpdatedDataSet updater)
        {
            m_defintionDataUpdate.ReferenceFeedbackUpdated(data, updater);
            m_referenceItem.ReferenceFeedbackUpdated(data, updater);
            m_feedbackItem.ReferenceFeedbackUpdated(data, updater);
        }

        #endregion
    }
}
