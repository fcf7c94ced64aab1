using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>A control bound to one drive parameter through the wizard's cache.</summary>
    public interface IParameterControl
    {
        int PortNumber { get; set; }
        int ParameterNumber { get; set; }
        CachedParameter CachedParameter { get; }
        void LoadFromCache();
        bool IsValid();
    }

    internal static class ParameterControl
    {
        /// <summary>The wizard form of the page that holds the control.</summary>
        public static RADrvAPIForm FindWizard(Control c)
        {
            for (Control p = c; p != null; p = p.Parent)
            {
                WizardPage page = p as WizardPage;
                if (page != null && page.Wizard != null) return page.Wizard;
                RADrvAPIForm form = p as RADrvAPIForm;
                if (form != null) return form;
            }
            return null;
        }

        public static WizardPage FindPage(Control c)
        {
            for (Control p = c; p != null; p = p.Parent)
                if (p is WizardPage) return (WizardPage)p;
            return null;
        }

        public static void ShowError(Control c, string message)
        {
            RADrvAPIForm form = FindWizard(c);
            if (form != null) form.WizardErrorProvider.SetError(c, message);
        }
    }

    /// <summary>
    /// Text box showing a parameter's engineering value. An edit is checked against the
    /// parameter's limits (or the user limits where OverrideParameterBounds is set) when the box
    /// is left or IsValid is called; a legal edit goes into the wizard's cache, an illegal one is
    /// flagged with the limits and not taken.
    /// </summary>
    public class ParameterTextBox : TextBox, IParameterControl
    {
        private int port;
        private int number;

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
            }
        }

        public bool OverrideParameterBounds { get; set; }
        public string UserEngMaxValue { get; set; }
        public string UserEngMinValue { get; set; }
        public long UserInternalMaxValue { get; set; }
        public long UserInternalMinValue { get; set; }
        public bool KeepFocusWhenInvalid { get; set; }

        [Browsable(false)]
        public WizardPage WizardPage
        {
            get { return ParameterControl.FindPage(this); }
        }

        [Browsable(false)]
        public CachedParameter CachedParameter
        {
            get
            {
                RADrvAPIForm form = ParameterControl.FindWizard(this);
                return form == null || number <= 0 ? null : form.GetCachedParameter(port, number);
            }
        }

        public void Initialize()
        {
            LoadFromCache();
        }

        public void LoadFromCache()
        {
            CachedParameter cp = CachedParameter;
            if (cp == null) return;
            Text = cp.piEng.strEngValue;
            ParameterControl.ShowError(this, "");
        }

        /// <summary>The internal limits that an edit must keep.</summary>
        public void GetLimits(CachedParameter cp, out int min, out int max)
        {
            min = cp.pi.nMinValue;
            max = cp.pi.nMaxValue;
            if (!OverrideParameterBounds) return;
            int v;
            if (!string.IsNullOrEmpty(UserEngMinValue) && cp.TryToInternal(UserEngMinValue, out v)) min = v;
            else min = (int)UserInternalMinValue;
            if (!string.IsNullOrEmpty(UserEngMaxValue) && cp.TryToInternal(UserEngMaxValue, out v)) max = v;
            else max = (int)UserInternalMaxValue;
        }

        public bool IsValid()
        {
            return IsLegal();
        }

        /// <summary>Checks the text against the limits; a legal value goes into the cache.</summary>
        public virtual bool IsLegal()
        {
            CachedParameter cp = CachedParameter;
            // A parameter that this drive does not have has nothing to check or write.
            if (cp == null || !cp.pi.Exists_Valid) return true;
            int value, min, max;
            GetLimits(cp, out min, out max);
            if (!cp.TryToInternal(Text, out value) || value < min || value > max)
            {
                ParameterControl.ShowError(this, string.Format("Enter a value from {0} to {1} {2}", cp.ToEng(min), cp.ToEng(max), (cp.pi.strUnit ?? "").Trim()).TrimEnd());
                return false;
            }
            ParameterControl.ShowError(this, "");
            cp.SetInternalValue(value);
            return true;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (!IsValid() && KeepFocusWhenInvalid) e.Cancel = true;
            base.OnValidating(e);
        }

        /// <summary>Checks the edit and writes it to the drive at once.</summary>
        public WriteResult WriteToParameter()
        {
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            if (form == null || number <= 0) return new WriteResult();
            if (!IsValid())
            {
                WriteResult bad = new WriteResult();
                bad.MajorErrorCount = 1;
                return bad;
            }
            return form.WriteCached(CachedParameter, true);
        }
    }
}
