using System;
using System.Collections;
using System.Collections.Generic;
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
        bool Focus();
        WriteResult WriteToParameter();
        /// <summary>The parameters the control reads and writes.</summary>
        List<ParameterID> GetUsedParameterIDs();
        ArrayList GetPendingChanges();
        ArrayList GetAppliedChanges();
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

        /// <summary>Shows the control's error; with none, its auxiliary error (if any).</summary>
        public static void ShowError(Control c, string message)
        {
            RADrvAPIForm form = FindWizard(c);
            IAuxiliaryError aux = c as IAuxiliaryError;
            if (string.IsNullOrEmpty(message) && aux != null) message = aux.AuxiliaryError ?? "";
            if (form != null) form.WizardErrorProvider.SetError(c, message);
        }

        public static List<ParameterID> Used(IParameterControl pc)
        {
            return new List<ParameterID> { new ParameterID(pc.PortNumber, pc.ParameterNumber, ParameterType.RealParameter) };
        }

        public static ArrayList Pending(Control c, CachedParameter cp)
        {
            RADrvAPIForm form = FindWizard(c);
            return form == null || cp == null ? new ArrayList() : form.GetPendingChangesForParameter(cp.ParameterNumber, cp.Value, cp.PortNumber);
        }

        public static ArrayList Applied(Control c, CachedParameter cp)
        {
            RADrvAPIForm form = FindWizard(c);
            return form == null || cp == null ? new ArrayList() : form.GetAppliedChangesForParameter(cp.ParameterNumber, cp.PortNumber);
        }
    }

    /// <summary>A control that shows, besides its own check, an error the page sets.</summary>
    internal interface IAuxiliaryError
    {
        string AuxiliaryError { get; }
    }

    /// <summary>
    /// Text box showing a parameter's engineering value. An edit is checked against the
    /// parameter's limits (or the user limits where OverrideParameterBounds is set) when the box
    /// is left or IsValid is called; a legal edit goes into the wizard's cache, an illegal one is
    /// flagged with the limits and not taken.
    /// </summary>
    public partial class ParameterTextBox : TextBox, IParameterControl, IAuxiliaryError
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
                Rebind();
            }
        }

        public bool OverrideParameterBounds { get; set; }
        public string UserEngMaxValue { get; set; }
        public string UserEngMinValue { get; set; }
        public long UserInternalMaxValue { get; set; }
        public long UserInternalMinValue { get; set; }
        public bool KeepFocusWhenInvalid { get; set; }

        [Browsable(false)]
        public RADrvAPIForm SDKForm
        {
            get { return ParameterControl.FindWizard(this); }
        }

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

        /// <summary>Reads the parameter again after its limits or units changed.</summary>
        public void DeviceContextSet()
        {
            LoadFromCache();
        }

        private string auxiliaryError;

        /// <summary>An error the page sets beside the box's own check; shown while the value is
        /// legal.</summary>
        [DefaultValue(null)]
        public string AuxiliaryError
        {
            get { return auxiliaryError; }
            set
            {
                auxiliaryError = value;
                if (IsHandleCreated) IsValid();
            }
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
            if (!cp.TryToInternal(Text, out value) || cp.CompareValues(value, min) < 0 || cp.CompareValues(value, max) > 0)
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
