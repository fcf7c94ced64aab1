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
    public class ParameterSelector : UserControl
    {
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
        private readonly Dictionary<int, structFullParameterInfo> infos = new Dictionary<int, structFullParameterInfo>();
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
            return infos.TryGetValue(id.Number, out info) && id.Port == PortOfList;
        }

        private int PortOfList { get; set; }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            if (form == null || form.DeviceAccessObj == null) return;
            DeviceAccess da = form.DeviceAccessObj;
            PortOfList = form.PortNumber;
            int last;
            if (da.GetLastParameterNumber(PortOfList, out last) != 0) return;
            list.BeginUpdate();
            for (int n = 1; n <= last; n++)
            {
                structFullParameterInfo info;
                if (da.GetFullParameterDescription(PortOfList, n, out info) != 0) continue;
                infos[n] = info;
                ListViewItem item = new ListViewItem(new[] { n.ToString(), (info.strName ?? "").Trim() });
                item.Tag = new ParameterID(PortOfList, n, OnlyVirtuals ? ParameterType.VirtualParameter : ParameterType.RealParameter);
                list.Items.Add(item);
            }
            list.EndUpdate();
        }
    }
}
