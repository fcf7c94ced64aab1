using SELDALOR.CCWShellUtilities;
using SELDALOR.Micro800.Motion;
using SELDALOR.UI.Framework;
using System;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The motion axes of the controller, over the working CIPMotion object. Each axis and
    /// feedback axis has its reference variable in the controller project.
    /// </summary>
    public partial class MotionConfigPresenter : PresenterBase
    {
        public static MotionConfigPresenter Instance { get; } = new MotionConfigPresenter();

        private MotionConfigPresenter()
        {
        }

        private static CIPMotion Motion
        {
            get { return PresenterData.WorkingObject<CIPMotion>(SuperTDBConstants.GUID_CIPMotion); }
        }

        /// <summary>The number of axes (PTO channels) that the controller supports; 0 without motion.</summary>
        public int NumAxisSupported
        {
            get
            {
                CIPMotion motion = Motion;
                return motion == null ? 0 : motion.NumAxisSupported;
            }
        }

        /// <summary>
        /// Adds an axis on the first free PTO channel and creates its axis variable. Returns null
        /// when no channel is free, or the name or id is taken.
        /// </summary>
        public CIPMotion.Axis CreateAxis(string name, ushort logicalID)
        {
            CIPMotion motion = Motion;
            if (motion == null)
            {
                return null;
            }
            CIPMotion.Axis axis = motion.AddAxis(name, logicalID);
            if (axis != null)
            {
                CCWShellUtilities.Instance.MotionUtils.CreateAxisVariable(name, logicalID);
                PresenterData.Edited(motion);
            }
            return axis;
        }

        public void CreateFeedbackAxisVariable(FBAxis axis)
        {
            if (axis != null)
            {
                CCWShellUtilities.Instance.MotionUtils.CreateFeedbackAxisVariable(axis.Name, axis.LogicalAxisId);
            }
        }

        public void DeleteFeedbackAxisVariable(FBAxis axis)
        {
            if (axis != null)
            {
                CCWShellUtilities.Instance.MotionUtils.DeleteFeedbackAxisVariable(axis.Name);
            }
        }

        protected override bool OkToUpdateGui()
        {
            return true;
        }

        /// <summary>The axes were changed in the data model: the motion node of the tree re-reads them.</summary>
        public void ReloadMotionNode()
        {
            OnDataRefreshing(EventArgs.Empty);
            OnDataRefreshed(EventArgs.Empty);
        }
    }
}
