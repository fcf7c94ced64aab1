using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>One choice of an enumerated parameter: its value and the drive's text.</summary>
    public class EnumeratedParameterItem
    {
        public EnumeratedParameterItem(int value, string text)
        {
            EnumValue = value;
            EnumText = text;
        }

        public int EnumValue { get; private set; }
        public string EnumText { get; private set; }

        public override string ToString()
        {
            return EnumText;
        }
    }

    /// <summary>
    /// Drop-down list of an enumerated parameter's choices, as texts read from the drive for each
    /// value from the parameter's minimum to its maximum. Choosing one puts its value in the
    /// wizard's cache.
    /// </summary>
    public partial class ParameterComboBox : ComboBox, IParameterControl
    {
        private int port;
        private int number;
        private bool filling;

        public ParameterComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public int PortNumber
        {
            get { return port; }
            set { port = value; }
        }

        public int ParameterNumber
        {
            get { return number; }
            set { number = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID ParameterID
        {
            get { return new ParameterID(port, number, ParameterType.RealParameter); }
            set
            {
                port = value.Port;
                number = value.Number;
                Rebind();
            }
        }

        /// <summary>Lets a choice whose text is "Reserved" be selected.</summary>
        public bool AllowReserved { get; set; }

        /// <summary>Leaves the "Reserved" choices out of the list.</summary>
        public bool HideReserved { get; set; }

        public bool KeepFocusWhenInvalid { get; set; }

        [Browsable(false)]
        public RADrvAPIForm SDKForm
        {
            get { return ParameterControl.FindWizard(this); }
        }

        [Browsable(false)]
        public CachedParameter CachedParameter
        {
            get
            {
                RADrvAPIForm form = SDKForm;
                return form == null || number <= 0 ? null : form.GetCachedParameter(port, number);
            }
        }

        /// <summary>Value of the selected choice, or -1 when none is selected.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedEnum
        {
            get
            {
                EnumeratedParameterItem item = SelectedItem as EnumeratedParameterItem;
                return item == null ? -1 : item.EnumValue;
            }
            set
            {
                // Texts that a designer put in the list (before the drive's choices are read)
                // hold no value.
                for (int i = 0; i < Items.Count; i++)
                {
                    EnumeratedParameterItem item = Items[i] as EnumeratedParameterItem;
                    if (item != null && item.EnumValue == value)
                    {
                        SelectedIndex = i;
                        return;
                    }
                }
                SelectedIndex = -1;
            }
        }

        private static bool IsReserved(string text)
        {
            return text.Trim().StartsWith("Reserved", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Fills the list from the drive and selects the cached value.</summary>
        public void Initialize()
        {
            CachedParameter cp = CachedParameter;
            if (cp == null) return;
            filling = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                DeviceAccess da = SDKForm.DeviceAccessObj;
                for (int v = cp.pi.nMinValue; v <= cp.pi.nMaxValue && v - cp.pi.nMinValue < 1024; v++)
                {
                    string text;
                    if (da.GetEnumText(port, number, v, out text) != 0 || text == null) text = v.ToString();
                    if (HideReserved && IsReserved(text)) continue;
                    Items.Add(new EnumeratedParameterItem(v, text.Trim()));
                }
                EndUpdate();
                SelectedEnum = cp.InternalValue;
            }
            finally
            {
                filling = false;
            }
        }

        public void LoadFromCache()
        {
            Initialize();
        }

        public void DeviceContextSet()
        {
            Initialize();
        }

        public List<ParameterID> GetUsedParameterIDs()
        {
            return ParameterControl.Used(this);
        }

        public ArrayList GetPendingChanges()
        {
            return ParameterControl.Pending(this, CachedParameter);
        }

        public ArrayList GetAppliedChanges()
        {
            return ParameterControl.Applied(this, CachedParameter);
        }

        /// <summary>Fills the list again with all of the parameter's choices; true when it holds
        /// them.</summary>
        public bool LoadParameterComboBox()
        {
            Initialize();
            return Items.Count > 0;
        }

        /// <summary>Takes a choice out of the list.</summary>
        public void RemoveEnum(int value)
        {
            int selected = SelectedEnum;
            filling = true;
            try
            {
                for (int i = Items.Count - 1; i >= 0; i--)
                    if (((EnumeratedParameterItem)Items[i]).EnumValue == value) Items.RemoveAt(i);
            }
            finally
            {
                filling = false;
            }
            if (SelectedEnum != selected) SelectedEnum = selected;
        }

        public bool IsValid()
        {
            CachedParameter cp = CachedParameter;
            if (cp == null || !cp.pi.Exists_Valid) return true;
            EnumeratedParameterItem item = SelectedItem as EnumeratedParameterItem;
            bool ok = item != null && cp.IsLegal(item.EnumValue) && (AllowReserved || !IsReserved(item.EnumText));
            ParameterControl.ShowError(this, ok ? "" : "Choose a value from the list");
            return ok;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // The cache takes the choice before the page's own handlers run, so they read it.
            CachedParameter cp = filling ? null : CachedParameter;
            if (cp != null && SelectedEnum >= 0 && IsValid()) cp.SetInternalValue(SelectedEnum);
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (!IsValid() && KeepFocusWhenInvalid) e.Cancel = true;
            base.OnValidating(e);
        }

        /// <summary>Writes the selected choice to the drive at once.</summary>
        public WriteResult WriteToParameter()
        {
            RADrvAPIForm form = SDKForm;
            if (form == null || number <= 0) return new WriteResult();
            if (!IsValid())
            {
                WriteResult bad = new WriteResult();
                bad.MajorErrorCount = 1;
                return bad;
            }
            CachedParameter.SetInternalValue(SelectedEnum);
            return form.WriteCached(CachedParameter, true);
        }
    }
}
