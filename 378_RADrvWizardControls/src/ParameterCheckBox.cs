using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// One bit of a parameter shown as a check box: checked while the bit is set. A change that
    /// keeps the parameter within its limits goes into the wizard's cache and raises
    /// BitStateChanged; one that does not is undone and flagged.
    /// </summary>
    public class ParameterCheckBox : CheckBox, IParameterControl, IAuxiliaryError
    {
        /// <summary>Shows the drive's name of the bit as the box's text.</summary>
        [DefaultValue(false)]
        public bool UseParameterBitText { get; set; }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            string text;
            if (UseParameterBitText && form != null && form.DeviceAccessObj != null && ParameterNumber > 0
                && form.DeviceAccessObj.GetEnumText(PortNumber, ParameterNumber, BitNumber, out text) == 0 && !string.IsNullOrEmpty(text))
                Text = text.Trim();
        }

        private readonly ParameterBitBinding binding;

        public ParameterCheckBox()
        {
            binding = new ParameterBitBinding(this);
        }

        public int PortNumber { get; set; }
        public int ParameterNumber { get; set; }
        public int BitNumber { get; set; }
        public bool KeepFocusWhenInvalid { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID ParameterID
        {
            get { return new ParameterID(PortNumber, ParameterNumber, ParameterType.RealParameter); }
            set { PortNumber = value.Port; ParameterNumber = value.Number; }
        }

        public event EventHandler BitStateChanged;

        [Browsable(false)]
        public CachedParameter CachedParameter
        {
            get { return binding.Cached(PortNumber, ParameterNumber); }
        }

        public void Initialize() { LoadFromCache(); }

        public void LoadFromCache() { binding.Load(CachedParameter, BitNumber, v => Checked = v); }

        public void DeviceContextSet() { LoadFromCache(); }

        public bool IsValid() { return true; }

        public WriteResult WriteToParameter() { return binding.Write(CachedParameter); }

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

        private string auxiliaryError;

        /// <summary>An error the page sets beside the box (a warning about the choice).</summary>
        [DefaultValue(null)]
        public string AuxiliaryError
        {
            get { return auxiliaryError; }
            set { auxiliaryError = value; ParameterControl.ShowError(this, ""); }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (binding.Take(CachedParameter, BitNumber, Checked, v => Checked = v))
                BitStateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// One bit of a parameter shown as a radio button: checked while the bit is set; a click
    /// sets or clears the bit (it is taken like ParameterCheckBox's).
    /// </summary>
    public class ParameterRadioButton : RadioButton, IParameterControl
    {
        private readonly ParameterBitBinding binding;

        public ParameterRadioButton()
        {
            binding = new ParameterBitBinding(this);
            AutoCheck = false;
        }

        public int PortNumber { get; set; }
        public int ParameterNumber { get; set; }
        public int BitNumber { get; set; }
        public bool KeepFocusWhenInvalid { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID ParameterID
        {
            get { return new ParameterID(PortNumber, ParameterNumber, ParameterType.RealParameter); }
            set { PortNumber = value.Port; ParameterNumber = value.Number; }
        }

        public event EventHandler BitStateChanged;

        [Browsable(false)]
        public CachedParameter CachedParameter
        {
            get { return binding.Cached(PortNumber, ParameterNumber); }
        }

        public void Initialize() { LoadFromCache(); }

        public void LoadFromCache() { binding.Load(CachedParameter, BitNumber, v => Checked = v); }

        public void DeviceContextSet() { LoadFromCache(); }

        public bool IsValid() { return true; }

        public WriteResult WriteToParameter() { return binding.Write(CachedParameter); }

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

        protected override void OnClick(EventArgs e)
        {
            Checked = !Checked;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (binding.Take(CachedParameter, BitNumber, Checked, v => Checked = v))
                BitStateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>What the bit controls share: reading the bit from the cache and taking a change.</summary>
    internal class ParameterBitBinding
    {
        private readonly Control owner;
        private bool loading;

        public ParameterBitBinding(Control owner)
        {
            this.owner = owner;
        }

        public CachedParameter Cached(int port, int number)
        {
            RADrvAPIForm form = ParameterControl.FindWizard(owner);
            return form == null || number <= 0 ? null : form.GetCachedParameter(port, number);
        }

        public void Load(CachedParameter cp, int bit, Action<bool> show)
        {
            if (cp == null) return;
            loading = true;
            show(((cp.InternalValue >> bit) & 1) != 0);
            loading = false;
            ParameterControl.ShowError(owner, "");
        }

        /// <summary>Puts the new bit state into the cache; false (and the state undone) when the
        /// value with it leaves the parameter's limits, or when nothing changed.</summary>
        public bool Take(CachedParameter cp, int bit, bool state, Action<bool> show)
        {
            if (loading || cp == null) return false;
            int mask = 1 << bit;
            int value = state ? cp.InternalValue | mask : cp.InternalValue & ~mask;
            if (value == cp.InternalValue) return false;
            if (!cp.IsLegal(value))
            {
                ParameterControl.ShowError(owner, string.Format("Bit {0} cannot be {1} here", bit, state ? "set" : "cleared"));
                loading = true;
                show(!state);
                loading = false;
                return false;
            }
            ParameterControl.ShowError(owner, "");
            cp.SetInternalValue(value);
            return true;
        }

        public WriteResult Write(CachedParameter cp)
        {
            RADrvAPIForm form = ParameterControl.FindWizard(owner);
            return form == null || cp == null ? new WriteResult() : form.WriteCached(cp, true);
        }
    }
}
