using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// List of the parameters of the wizard's drive (number and name), read from the drive when the
    /// control is created; the user picks one, or drags it onto another control.
    /// </summary>
    public partial class ParameterSelector : UserControl
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private readonly Dictionary<long, structFullParameterInfo> infos = new Dictionary<long, structFullParameterInfo>();
        private ParameterID selected;

        public ParameterSelector()
        {
            list.Columns.Add("No.", 50);
            list.Columns.Add("Name", 200);
            list.SelectedIndexChanged += (s, e) =>
            {
                if (list.SelectedItems.Count == 1) SelectedParameter = (ParameterID)list.SelectedItems[0].Tag;
            };
            list.ItemDrag += (s, e) => ListItemDrag?.Invoke(this, e);
            list.ItemActivate += (s, e) => ListItemActivate?.Invoke(this, EventArgs.Empty);
            Controls.Add(list);
        }

        public event EventHandler<EventArgs> SelectedParameterChanged;
        public event EventHandler<ItemDragEventArgs> ListItemDrag;
        public event EventHandler<EventArgs> ListItemActivate;

        /// <summary>Lists only the parameters of the drive's virtual port.</summary>
        public bool OnlyVirtuals { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID SelectedParameter
        {
            get { return selected; }
            set
            {
                selected = value;
                SelectedParameterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool TryGetParameterFullInfo(ParameterID id, out structFullParameterInfo info)
        {
            info = new structFullParameterInfo();
            return id != null && infos.TryGetValue(((long)id.Port << 32) | (uint)id.Number, out info);
        }

        private bool listed;

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Initialize();
        }

        /// <summary>Reads the list of parameters from the wizard's drive, once the control sits in
        /// the wizard: those of the wizard's port, or of each port in use that PortMask names.</summary>
        public void Initialize()
        {
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            if (listed || form == null || form.DeviceAccessObj == null) return;
            listed = true;
            DeviceAccess da = form.DeviceAccessObj;
            int[] ports = { form.PortNumber };
            if (PortMask != 0 && da.GetPortsInUse(out ports) != 0) ports = new[] { form.PortNumber };
            list.BeginUpdate();
            foreach (int port in ports)
            {
                int last;
                if ((PortMask != 0 && (port >= 64 || (PortMask & (1UL << port)) == 0)) || da.GetLastParameterNumber(port, out last) != 0) continue;
                for (int n = 1; n <= last; n++)
                {
                    structFullParameterInfo info;
                    if (da.GetFullParameterDescription(port, n, out info) != 0) continue;
                    infos[((long)port << 32) | (uint)n] = info;
                    ListViewItem item = new ListViewItem(new[] { (port == 0 ? "" : port + ":") + n, (info.strName ?? "").Trim() });
                    item.Tag = new ParameterID(port, n, OnlyVirtuals ? ParameterType.VirtualParameter : ParameterType.RealParameter);
                    list.Items.Add(item);
                }
            }
            list.EndUpdate();
        }
    }
}
