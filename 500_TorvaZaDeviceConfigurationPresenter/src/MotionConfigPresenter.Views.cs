using SELDALOR.CCWShellUtilities;
using SELDALOR.Micro800.Motion;
using SELDALOR.UI.Framework;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800PageCreator;

namespace TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface
{
    /// <summary>
    /// The motion axes as the controller tree shows them: naming, adding and removing an axis on
    /// its node, and whether the motion configuration may be edited now.
    /// </summary>
    public partial class MotionConfigPresenter
    {
        private PropDescriptor<ushort> axisLogicalIdProp;
        private ushort currentAxisLogicalId;

        /// <summary>The logical id of the axis last named, added or removed.</summary>
        public PropDescriptor<ushort> AxisLogicalIdProp
        {
            get { return axisLogicalIdProp ?? (axisLogicalIdProp = new PropDescriptor<ushort>(this) { ID = "AxisLogicalId", IsReadOnly = true }); }
        }

        protected override object GetRawValue(PropDescriptor propDesc)
        {
            return propDesc == axisLogicalIdProp ? (object)currentAxisLogicalId : null;
        }

        /// <summary>Axes are edited offline only.</summary>
        public bool IsViewEditable
        {
            get { return !ConnectionPresenter.Instance.IsOnlineProp.GetCurrValue(); }
        }

        private static IMotionZalveLiaUtil Utils
        {
            get { return CCWShellUtilities.Instance == null ? null : CCWShellUtilities.Instance.MotionUtils; }
        }

        /// <summary>The first free name of the form Axis&lt;n&gt;, n from 1.</summary>
        public string GetDefaultAxisName()
        {
            CIPMotion motion = Motion;
            for (int n = 1; ; n++)
            {
                string name = "Axis" + n;
                if (motion == null || motion.GetConfiguredAxis(name) == null)
                {
                    return name;
                }
            }
        }

        /// <summary>
        /// Names the axis of the node: an unconfigured axis is created under the name, a configured
        /// one renamed. Returns why the name was refused, or null when it was taken.
        /// </summary>
        public string UpdateAxisName(TreeNode node, string name)
        {
            CIPMotion motion = Motion;
            DeviceInfoTreeTagAxis tag = node == null ? null : node.Tag as DeviceInfoTreeTagAxis;
            if (motion == null || tag == null)
            {
                return "No motion configuration."; // no resource gives the texts of this method
            }
            if (string.IsNullOrEmpty(name) || !Regex.IsMatch(name, "^[a-zA-Z_][a-zA-Z0-9_]*$"))
            {
                return "The axis name is not valid.";
            }
            CIPMotion.Axis other = motion.GetConfiguredAxis(name);
            if (other != null && other.LogicalAxisId != tag.AxisLogicalId)
            {
                return "The axis name is already used.";
            }
            CIPMotion.Axis axis = motion.GetConfiguredAxis(tag.AxisLogicalId);
            if (axis == null)
            {
                if (motion.AddAxis(name, tag.AxisLogicalId) == null)
                {
                    return "No free PTO channel for the axis.";
                }
                if (Utils != null)
                {
                    Utils.CreateAxisVariable(name, tag.AxisLogicalId);
                }
                tag.AxisNodeConfigured = true;
            }
            else if (axis.Name != name)
            {
                if (Utils != null)
                {
                    Utils.ChangeAxisVariableName(axis.Name, name);
                }
                axis.Name = name;
            }
            PresenterData.Edited(motion);
            currentAxisLogicalId = tag.AxisLogicalId;
            RefreshPropValue(AxisLogicalIdProp, this);
            return null;
        }

        /// <summary>Removes the axis of the node and its axis variable; the node stays, unconfigured.</summary>
        public void RemoveAxis(TreeNode node, ushort axisLogicalId)
        {
            CIPMotion motion = Motion;
            CIPMotion.Axis axis = motion == null ? null : motion.GetConfiguredAxis(axisLogicalId);
            if (axis == null)
            {
                return;
            }
            motion.RemoveAxis(axisLogicalId);
            if (Utils != null)
            {
                Utils.DeleteAxisVariable(axis.Name);
            }
            PresenterData.Edited(motion);
            DeviceInfoTreeTagAxis tag = node == null ? null : node.Tag as DeviceInfoTreeTagAxis;
            if (tag != null)
            {
                tag.AxisNodeConfigured = false;
                node.Text = DeviceInfoTree.UnconfiguredAxisText(axisLogicalId);
            }
            currentAxisLogicalId = axisLogicalId;
            RefreshPropValue(AxisLogicalIdProp, this);
        }

        /// <summary>Whether the feedback axis is paired with a PTO axis.</summary>
        public bool IsFBAxisPaired(ushort axisLogicalId)
        {
            CIPFBMotion fbMotion = PresenterData.WorkingObject<CIPFBMotion>(SuperTDBConstants.GUID_CIPFBMotion);
            FBAxis axis = fbMotion == null ? null : fbMotion.GetConfiguredFBAxis(axisLogicalId);
            return axis != null && axis.PairingFlag;
        }
    }
}
