using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>A control that a PopupParameterHolder shows collapsed as a text and opens for a
    /// choice.</summary>
    public interface ICollapsibleControl
    {
        /// <summary>The text shown while collapsed.</summary>
        string DisplayString { get; }
        string ToolTip { get; }
        event EventHandler DisplayStringChanged;
        /// <summary>Raised when the user has made a choice; the holder collapses.</summary>
        event EventHandler<EventArgs> ValueSet;
    }

    /// <summary>How a collapsible control reports an empty or unknown choice.</summary>
    public interface ICollapsibleControlSettings
    {
        bool ErrorOnNoSelect { get; set; }
        bool ErrorOnBadSelect { get; set; }
        bool Used { get; set; }
        string AuxiliaryError { get; set; }
    }

    public class ParameterLinkEventArgs : EventArgs
    {
        public ParameterLinkEventArgs(ParameterID previousLink, ParameterID link)
        {
            PreviousParameterLinkID = previousLink;
            ParameterLinkID = link;
        }

        /// <summary>The parameter the indirect parameter pointed at before.</summary>
        public ParameterID PreviousParameterLinkID { get; private set; }

        /// <summary>The parameter it points at now.</summary>
        public ParameterID ParameterLinkID { get; private set; }
    }

    public delegate void ParameterLinkEventHandler(object sender, ParameterLinkEventArgs e);

    /// <summary>
    /// Drop-down list for an indirect (selector) parameter: a parameter whose value names another
    /// parameter, the source of a reference, input or feedback. The choices are the parameters that
    /// the drive lists for it (GetParametersForIndirects); the value of a choice is port * 10000 +
    /// number (as the wizards decode a feedback selection), so a host parameter's value is its
    /// number and 0 selects none.
    /// </summary>
    public class ParameterIndirectControl : ComboBox, IParameterControl, ICollapsibleControl
    {
        private ParameterID parameterID = new ParameterID();
        private ParameterID link;
        private CachedParameter watched;
        private bool filling;

        public ParameterIndirectControl()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            DisplayMember = "Name";
        }

        public static int ToInternalValue(ParameterID link)
        {
            return link == null ? 0 : link.Port * 10000 + link.Number;
        }

        public static ParameterID ToParameterID(int value)
        {
            return new ParameterID(value / 10000, value % 10000, ParameterType.RealParameter);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID ParameterID
        {
            get { return parameterID; }
            set
            {
                parameterID = value ?? new ParameterID();
                // Set while the control sits in a wizard: it shows the new parameter at once.
                if (SDKForm != null) LoadFromCache();
            }
        }

        public int PortNumber
        {
            get { return parameterID.Port; }
            set { parameterID = new ParameterID(value, parameterID.Number, parameterID.Type); }
        }

        public int ParameterNumber
        {
            get { return parameterID.Number; }
            set { parameterID = new ParameterID(parameterID.Port, value, parameterID.Type); }
        }

        /// <summary>Leaves the "Reserved" choices out of the list.</summary>
        public bool HideReserved { get; set; }

        public bool KeepFocusWhenInvalid { get; set; }

        /// <summary>The parameter that the indirect parameter points at now (number 0: none).</summary>
        [Browsable(false)]
        public ParameterID ParameterLinkID
        {
            get
            {
                CachedParameter cp = CachedParameter;
                return cp == null ? link : ToParameterID(cp.InternalValue);
            }
        }

        public event ParameterLinkEventHandler ParameterLinkChangeEvent;
        public event EventHandler DisplayStringChanged;
        public event EventHandler<EventArgs> ValueSet;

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
                return form == null || parameterID.Number <= 0 ? null : form.GetCachedParameter(parameterID);
            }
        }

        public string DisplayString
        {
            get
            {
                ParameterName_ID item = SelectedItem as ParameterName_ID;
                if (item != null) return item.Name;
                CachedParameter cp = CachedParameter;
                return cp == null ? "" : cp.Value;
            }
        }

        public string ToolTip
        {
            get
            {
                CachedParameter cp = CachedParameter;
                return cp == null ? "" : string.Format("P{0} - {1}", cp.ParameterNumber, (cp.pi.strName ?? "").Trim());
            }
        }

        /// <summary>Fills the list from the drive's choices and selects the cached value.</summary>
        public void LoadFromCache()
        {
            CachedParameter cp = CachedParameter;
            if (cp == null) return;
            if (watched != cp)
            {
                if (watched != null) watched.ParameterValueChangeEvent -= CachedValueChanged;
                watched = cp;
                cp.ParameterValueChangeEvent += CachedValueChanged;
            }
            filling = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                ParameterName_ID[] choices = GetChoices(cp);
                foreach (ParameterName_ID choice in choices)
                    if (!HideReserved || !(choice.Name ?? "").Trim().StartsWith("Reserved", StringComparison.OrdinalIgnoreCase))
                        Items.Add(choice);
                EndUpdate();
                Select(cp.InternalValue);
            }
            finally
            {
                filling = false;
            }
            LinkChanged();
        }

        /// <summary>The parameters the indirect parameter may point at, as the drive lists them (or
        /// the one it points at now, when the drive gives no list).</summary>
        protected virtual ParameterName_ID[] GetChoices(CachedParameter cp)
        {
            ParameterName_ID[] choices;
            if (SDKForm.DeviceAccessObj.GetParametersForIndirects(parameterID.Port, parameterID, out choices) != 0 || choices == null)
                choices = new[] { new ParameterName_ID(ToParameterID(cp.InternalValue), cp.Value) };
            return choices;
        }

        public void Initialize()
        {
            LoadFromCache();
        }

        public void DeviceContextSet()
        {
            LoadFromCache();
        }

        private void Select(int value)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (ToInternalValue(((ParameterName_ID)Items[i]).ParameterID) == value)
                {
                    SelectedIndex = i;
                    return;
                }
            }
            SelectedIndex = -1;
        }

        private void CachedValueChanged(object sender, ParameterValueEventArgs e)
        {
            if (!filling && SelectedItem is ParameterName_ID && ToInternalValue(((ParameterName_ID)SelectedItem).ParameterID) != e.InternalValue)
            {
                filling = true;
                Select(e.InternalValue);
                filling = false;
            }
            LinkChanged();
        }

        private void LinkChanged()
        {
            ParameterID now = ParameterLinkID;
            if (now == link) return;
            ParameterID before = link;
            link = now;
            DisplayStringChanged?.Invoke(this, EventArgs.Empty);
            ParameterLinkChangeEvent?.Invoke(this, new ParameterLinkEventArgs(before, now));
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            ParameterName_ID item = SelectedItem as ParameterName_ID;
            CachedParameter cp = filling ? null : CachedParameter;
            if (cp == null || item == null) return;
            int value = ToInternalValue(item.ParameterID);
            if (!cp.IsLegal(value))
            {
                ParameterControl.ShowError(this, "Choose another source");
                return;
            }
            ParameterControl.ShowError(this, "");
            cp.SetInternalValue(value);
            ValueSet?.Invoke(this, EventArgs.Empty);
        }

        public bool IsValid()
        {
            CachedParameter cp = CachedParameter;
            if (cp == null || !cp.pi.Exists_Valid) return true;
            bool ok = cp.IsLegal(cp.InternalValue);
            ParameterControl.ShowError(this, ok ? "" : "Choose a source from the list");
            return ok;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (!IsValid() && KeepFocusWhenInvalid) e.Cancel = true;
            base.OnValidating(e);
        }

        public WriteResult WriteToParameter()
        {
            RADrvAPIForm form = SDKForm;
            CachedParameter cp = CachedParameter;
            return form == null || cp == null ? new WriteResult() : form.WriteCached(cp, true);
        }

        public List<ParameterID> GetUsedParameterIDs()
        {
            return new List<ParameterID> { parameterID };
        }

        public ArrayList GetPendingChanges()
        {
            CachedParameter cp = CachedParameter;
            return cp == null ? new ArrayList() : SDKForm.GetPendingChangesForParameter(cp.ParameterNumber, cp.Value, cp.PortNumber);
        }

        public ArrayList GetAppliedChanges()
        {
            CachedParameter cp = CachedParameter;
            return cp == null ? new ArrayList() : SDKForm.GetAppliedChangesForParameter(cp.ParameterNumber, cp.PortNumber);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && watched != null) watched.ParameterValueChangeEvent -= CachedValueChanged;
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Holds a collapsible control (such as a ParameterIndirectControl): collapsed it shows the
    /// control's text; a click opens the control in its place, and a choice collapses it again.
    /// </summary>
    public class PopupParameterHolder : UserControl
    {
        private readonly Label display = new Label { Dock = DockStyle.Fill, AutoEllipsis = true, BorderStyle = BorderStyle.Fixed3D, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private Control collapsible;

        public PopupParameterHolder()
        {
            display.Click += (s, e) => Expand();
            Controls.Add(display);
            Height = 21;
        }

        /// <summary>The control held; it becomes a child of the holder.</summary>
        [DefaultValue(null)]
        public Control CollapsibleControl
        {
            get { return collapsible; }
            set
            {
                ICollapsibleControl old = collapsible as ICollapsibleControl;
                if (old != null)
                {
                    old.DisplayStringChanged -= ShowDisplay;
                    old.ValueSet -= Chosen;
                }
                if (collapsible != null)
                {
                    collapsible.Leave -= Chosen;
                    Controls.Remove(collapsible);
                }
                collapsible = value;
                if (value == null) return;
                value.Dock = DockStyle.Fill;
                value.Visible = false;
                value.Leave += Chosen;
                Controls.Add(value);
                ICollapsibleControl cc = value as ICollapsibleControl;
                if (cc != null)
                {
                    cc.DisplayStringChanged += ShowDisplay;
                    cc.ValueSet += Chosen;
                }
            }
        }

        /// <summary>True while the held control is open.</summary>
        [Browsable(false)]
        public bool Expanded
        {
            get { return collapsible != null && collapsible.Visible; }
        }

        public void Expand()
        {
            if (collapsible == null || !Enabled) return;
            display.Visible = false;
            collapsible.Visible = true;
            collapsible.Focus();
            ComboBox box = collapsible as ComboBox;
            if (box != null && box.IsHandleCreated) box.DroppedDown = true;
        }

        public void Collapse()
        {
            if (collapsible == null) return;
            collapsible.Visible = false;
            display.Visible = true;
            ShowDisplay(this, EventArgs.Empty);
        }

        private void Chosen(object sender, EventArgs e)
        {
            if (Expanded) BeginInvokeIfCreated(Collapse);
        }

        private void BeginInvokeIfCreated(Action action)
        {
            if (IsHandleCreated) BeginInvoke(action);
            else action();
        }

        private void ShowDisplay(object sender, EventArgs e)
        {
            ICollapsibleControl cc = collapsible as ICollapsibleControl;
            if (cc == null) return;
            display.Text = cc.DisplayString;
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            if (form != null) form.WizardToolTip.SetToolTip(display, cc.ToolTip);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ShowDisplay(this, e);
        }
    }
}

namespace RADrvWizardControls
{
    /// <summary>
    /// Read-only box showing the value of the parameter that an indirect control points at; while
    /// updating, it reads the value from the drive twice a second.
    /// </summary>
    public class ParameterIndirectLinkTextBox : TextBox
    {
        private readonly Timer timer = new Timer { Interval = 500 };
        private ParameterIndirectControl indirect;

        public ParameterIndirectLinkTextBox()
        {
            timer.Tick += (s, e) => ShowValue();
        }

        [DefaultValue(null)]
        public ParameterIndirectControl IndirectControl
        {
            get { return indirect; }
            set
            {
                if (indirect != null) indirect.ParameterLinkChangeEvent -= LinkChanged;
                indirect = value;
                if (value != null) value.ParameterLinkChangeEvent += LinkChanged;
            }
        }

        public bool KeepFocusWhenInvalid { get; set; }

        private void LinkChanged(object sender, ParameterLinkEventArgs e)
        {
            ShowValue();
        }

        /// <summary>Shows the linked parameter's value as the drive holds it now.</summary>
        public void ShowValue()
        {
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            ParameterID link = indirect == null ? null : indirect.ParameterLinkID;
            string text = "";
            if (form != null && form.DeviceAccessObj != null && link != null && link.IsValid
                && form.DeviceAccessObj.GetParameterEngineerValueString(link.Port, link.Number, out text) != 0)
                text = "";
            Text = text ?? "";
        }

        public void StartUpdate()
        {
            ShowValue();
            timer.Start();
        }

        public void StopUpdate()
        {
            timer.Stop();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
