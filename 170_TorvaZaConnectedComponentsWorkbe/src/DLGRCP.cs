/*
 * Wraps a datalog manager and a recipe manager as two CIP objects, so each can appear in the
 * device model under its own GUID. Each constructor stores the manager and passes a fixed number
 * and instance 1 to CIPObject. Neither object offers an upload or download action, and equality is
 * CIPObject.Equals plus a type check.
 */
using System;

using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// DLG_Manager is set only in the constructor. Equals never compares it, so two datalog objects
    /// holding different managers are equal whenever the base comparison succeeds.
    /// </summary>
    [TypeVersion("9.0")]
    public class DatalogObject : CIPObject
    {
        #region Constructors
        public DatalogObject(DLGRCP.DLG_Manager dlg_Mgr)
            : this(dlg_Mgr, null)
        {
        }

        public DatalogObject(DLGRCP.DLG_Manager dlg_Mgr, IMicro800Data controllerData)
            : base(0x13B, 1, controllerData)
        {
            DLG_Manager = dlg_Mgr;
        }
        #endregion Constructors

        #region Public Properties

        public DLGRCP.DLG_Manager DLG_Manager { get; private set; }

        #region Overrides
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_DatalogConfig;
        }

        /// <summary>
        /// Returns null in both directions, so no upload or download verbs exist for this object.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            return null;
        }

        #endregion Overrides

        #region Identity Methods
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The type check means a RecipeObject never equals a DatalogObject, even if base.Equals
        /// would accept the pair.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool isEquals = false;

            if (this == obj)
            {
                isEquals = true;
            }
            else if (base.Equals(obj) && obj is DatalogObject)
            {
                isEquals = true;
            }
            return isEquals;
        }
        #endregion
        #endregion Public Properties

    }

    /// <summary>
    /// Mirrors DatalogObject for the recipe manager. RCP_Manager is set once and, like DLG_Manager,
    /// is not part of Equals.
    /// </summary>
    [TypeVersion("9.0")]
    public class RecipeObject : CIPObject
    {
        #region Constructors
        public RecipeObject(DLGRCP.RCP_Manager rcp_Mgr)
            : this(rcp_Mgr, null)
        {
        }

        public RecipeObject(DLGRCP.RCP_Manager rcp_Mgr, IMicro800Data controllerData)
            : base(0x13C, 1, controllerData)
        {
            RCP_Manager = rcp_Mgr;
        }
        #endregion Constructors

        #region Public Properties

        public DLGRCP.RCP_Manager RCP_Manager { get; private set; }

        #region Overrides
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_RecipeConfig;
        }

        /// <summary>
        /// Neither direction is supported, so this always returns null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            return null;
        }

        #endregion Overrides

        #region Identity Methods
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            bool isEquals = false;

            if (this == obj)
            {
                isEquals = true;
            }
            else if (base.Equals(obj) && obj is RecipeObject)
            {
                isEquals = true;
            }
            return isEquals;
        }
        #endregion
        #endregion Public Properties
    }
}
