using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// The bits of a bit parameter as a checked list: one row per bit that the drive names,
    /// checked while the bit is set. Read-only, it only shows the drive's value (LoadItems reads it
    /// again); else a check puts the bit into the wizard's cache.
    /// </summary>
    public class ParameterListView : ListView, IParameterControl
    {
        private bool loading;

        public ParameterListView()
        {
            View = View.List;
            CheckBoxes = true;
        }

        public int PortNumber { get; set; }
        public int ParameterNumber { get; set; }
        public bool KeepFocusWhenInvalid { get; set; }

        [DefaultValue(false)]
        public bool ReadOnly { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID ParameterID
        {
            get { return new ParameterID(PortNumber, ParameterNumber, ParameterType.RealParameter); }
            set { PortNumber = value.Port; ParameterNumber = value.Number; }
        }

        [Browsable(false)]
        public CachedParameter CachedParameter
        {
            get
            {
                RADrvAPIForm form = ParameterControl.FindWizard(this);
                return form == null || ParameterNumber <= 0 ? null : form.GetCachedParameter(PortNumber, ParameterNumber);
            }
        }

        /// <summary>Reads the parameter from the drive and lists its bits.</summary>
        public void LoadItems()
        {
            CachedParameter cp = CachedParameter;
            if (cp == null) return;
            if (ReadOnly) cp.Refresh();
            loading = true;
            BeginUpdate();
            Items.Clear();
            DeviceAccess da = ParameterControl.FindWizard(this).DeviceAccessObj;
            for (int bit = 0; bit < 32; bit++)
            {
                string text;
                if (da.GetEnumText(PortNumber, ParameterNumber, bit, out text) != 0 || string.IsNullOrEmpty(text)) continue;
                Items.Add(new ListViewItem(text.Trim()) { Tag = bit, Checked = ((cp.InternalValue >> bit) & 1) != 0 });
            }
            EndUpdate();
            loading = false;
        }

        public void LoadFromCache()
        {
            LoadItems();
        }

        protected override void OnItemCheck(ItemCheckEventArgs e)
        {
            if (!loading && ReadOnly) e.NewValue = e.CurrentValue;
            base.OnItemCheck(e);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            base.OnItemChecked(e);
            CachedParameter cp = CachedParameter;
            if (loading || ReadOnly || cp == null) return;
            int mask = 1 << (int)e.Item.Tag;
            cp.SetInternalValue(e.Item.Checked ? cp.InternalValue | mask : cp.InternalValue & ~mask);
        }

        public bool IsValid()
        {
            return true;
        }

        public WriteResult WriteToParameter()
        {
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            return form == null || ReadOnly || CachedParameter == null ? new WriteResult() : form.WriteCached(CachedParameter, true);
        }

        public List<ParameterID> GetUsedParameterIDs()
        {
            return ParameterControl.Used(this);
        }

        public ArrayList GetPendingChanges()
        {
            return ReadOnly ? new ArrayList() : ParameterControl.Pending(this, CachedParameter);
        }

        public ArrayList GetAppliedChanges()
        {
            return ParameterControl.Applied(this, CachedParameter);
        }
    }
}
