using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Microsoft.VisualStudio.PlatformUI;
using SELDALOR.Micro800.Motion;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using UserControl = System.Windows.Forms.UserControl;
using TabControl = System.Windows.Forms.TabControl;
using TabPage = System.Windows.Forms.TabPage;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsFeaturePages
{
    /// <summary>
    /// A feature page: the working configuration objects of one controller-tree node in a
    /// property grid. An edit marks the configuration changed.
    /// </summary>
    public class FeatureConfigPage : UserControl
    {
        public FeatureConfigPage(IList<object> objects)
        {
            ConfigObjects = objects;
            var tabs = new TabControl { Dock = DockStyle.Fill };
            Grids = new List<PropertyGrid>();
            foreach (object obj in objects)
            {
                var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = obj };
                grid.PropertyValueChanged += (s, e) => MarkEdited();
                var tab = new TabPage(obj.GetType().Name);
                tab.Controls.Add(grid);
                tabs.TabPages.Add(tab);
                Grids.Add(grid);
            }
            Controls.Add(tabs);
        }

        public IList<object> ConfigObjects { get; private set; }

        /// <summary>One property grid per configuration object, in ConfigObjects order.</summary>
        public IList<PropertyGrid> Grids { get; private set; }

        private void MarkEdited()
        {
            IDeviceInfo device = DeviceInfo.Instance;
            foreach (ICIPConfigObject obj in ConfigObjects.OfType<ICIPConfigObject>())
            {
                device.EditedConfiguationChanged(obj);
            }
        }
    }

    /// <summary>Lets other pages ask the controller tree to show a feature (and slot).</summary>
    public static class FeaturePagesUIFactory
    {
        public static event Action<Guid, ushort?> EvtInvokeSpecificView;

        public static void InvokeSpecificView(Guid category, ushort? slot)
        {
            EvtInvokeSpecificView?.Invoke(category, slot);
        }
    }

    /// <summary>Picks another configured axis and copies its settings to the axis the window is for.</summary>
    public abstract class CopyAxisSettingsWindow : DialogWindow
    {
        private readonly System.Windows.Controls.ListBox axes = new System.Windows.Controls.ListBox();

        protected CopyAxisSettingsWindow(ushort axisLogicalId, IEnumerable<string> otherAxes)
        {
            AxisLogicalId = axisLogicalId;
            Title = "Copy Settings From";
            Width = 300;
            Height = 300;
            foreach (string name in otherAxes)
            {
                axes.Items.Add(name);
            }
            var ok = new System.Windows.Controls.Button { Content = "OK", IsDefault = true };
            ok.Click += (s, e) =>
            {
                if (axes.SelectedItem != null)
                {
                    Copy((string)axes.SelectedItem);
                }
                DialogResult = true;
            };
            var panel = new DockPanel();
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(axes);
            Content = panel;
        }

        public ushort AxisLogicalId { get; private set; }

        protected abstract void Copy(string sourceAxisName);
    }

    /// <summary>Copies the PTO settings of another embedded axis.</summary>
    public class PTOCopySettingsFromWindow : CopyAxisSettingsWindow
    {
        public PTOCopySettingsFromWindow(ushort axisLogicalId)
            : base(axisLogicalId, Motion == null ? new string[0] : Motion.ConfiguredAxis.Where(a => a.LogicalAxisId != axisLogicalId).Select(a => a.Name))
        {
        }

        private static CIPMotion Motion
        {
            get { return DeviceInfo.Instance.FindObject<CIPMotion>(SuperTDBConstants.GUID_CIPMotion); }
        }

        protected override void Copy(string sourceAxisName)
        {
            CIPMotion.Axis source = Motion.GetConfiguredAxis(sourceAxisName);
            CIPMotion.Axis target = Motion.GetConfiguredAxis(AxisLogicalId);
            if (source != null && target != null)
            {
                target.Pto.Copy(source.Pto);
                DeviceInfo.Instance.EditedConfiguationChanged(Motion);
            }
        }
    }

    /// <summary>Copies the settings of another feedback axis (all but its name, id and pairing).</summary>
    public class CopySettingsFromWindow : CopyAxisSettingsWindow
    {
        private static readonly string[] Own = { "Name", "LogicalAxisId", "PairingFlag", "PairedPtoID" };

        public CopySettingsFromWindow(ushort axisLogicalId)
            : base(axisLogicalId, FBMotion == null ? new string[0] : FBMotion.ConfiguredFBAxis.Where(a => a.LogicalAxisId != axisLogicalId).Select(a => a.Name))
        {
        }

        private static CIPFBMotion FBMotion
        {
            get { return DeviceInfo.Instance.FindObject<CIPFBMotion>(SuperTDBConstants.GUID_CIPFBMotion); }
        }

        protected override void Copy(string sourceAxisName)
        {
            FBAxis source = FBMotion.GetConfiguredAxis(sourceAxisName);
            FBAxis target = FBMotion.GetConfiguredFBAxis(AxisLogicalId);
            if (source == null || target == null)
            {
                return;
            }
            foreach (var property in typeof(FBAxis).GetProperties().Where(p => p.CanRead && p.CanWrite && !Own.Contains(p.Name)))
            {
                property.SetValue(target, property.GetValue(source, null), null);
            }
            DeviceInfo.Instance.EditedConfiguationChanged(FBMotion);
        }
    }
}
