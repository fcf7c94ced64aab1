using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// One page of a TreeWizardForm. The parameter controls on it read their values from the
    /// wizard's cache when the page first loads, and the page writes the changed ones when the
    /// wizard applies its changes.
    /// </summary>
    public partial class WizardPage : UserControl
    {
        protected int portNumber;
        private TreeWizardForm wizard;
        private string pageTitle;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeWizardForm Wizard
        {
            get { return wizard; }
            set
            {
                wizard = value;
                if (value != null && portNumber == 0) portNumber = value.PortNumber;
            }
        }

        /// <summary>The wizard form of the page (the pages' name for Wizard).</summary>
        [Browsable(false)]
        public RADrvAPIForm SDKForm
        {
            get { return wizard; }
        }

        /// <summary>Prints the page's content on a printed page; pages with something to print
        /// override it.</summary>
        public virtual void PrintDocumentPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
        }

        /// <summary>The name the pages built on the earlier form use for Wizard.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected TreeWizardForm wizardForm
        {
            get { return wizard; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DeviceAccess DeviceAccessObj
        {
            get { return wizard == null ? null : wizard.DeviceAccessObj; }
        }

        public int PortNumber
        {
            get { return portNumber; }
            set { portNumber = value; }
        }

        /// <summary>Set by a page once its controls are filled; pages clear it after load.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Dirty { get; set; }

        /// <summary>True once the page has been shown and its controls read from the cache.</summary>
        [Browsable(false)]
        public bool WizardPageLoaded { get; private set; }

        /// <summary>Text of the page in the wizard's tree.</summary>
        public string PageTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(pageTitle)) return pageTitle;
                Control title = Controls["titleLabel"];
                if (title != null && !string.IsNullOrEmpty(title.Text)) return title.Text;
                string name = GetType().Name;
                int cut = name.IndexOf('_');
                name = cut >= 0 ? name.Substring(cut + 1) : name;
                return name.EndsWith("_Page") ? name.Substring(0, name.Length - 5).Replace('_', ' ') : name.Replace('_', ' ');
            }
            set { pageTitle = value; }
        }

        /// <summary>The page's text in the wizard's tree (PageTitle).</summary>
        public string TreeItemText
        {
            get { return PageTitle; }
            set { PageTitle = value; }
        }

        /// <summary>The wizard's information provider, for hints beside the page's boxes.</summary>
        protected ErrorProvider WizardInfoProvider
        {
            get { return wizard == null ? null : wizard.WizardInfoProvider; }
        }

        /// <summary>The wizard's error provider, for errors beside the page's boxes.</summary>
        public ParameterErrorProvider WizardErrorProvider
        {
            get { return wizard == null ? null : wizard.WizardErrorProvider; }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (!DesignMode && wizard != null && !WizardPageLoaded)
            {
                InitializePageParameters();
                WizardPageLoaded = true;
            }
            base.OnLoad(e);
        }

        /// <summary>All parameter controls on the page, nested ones included.</summary>
        public List<IParameterControl> GetParameterControlsInControl(Control parent)
        {
            List<IParameterControl> list = new List<IParameterControl>();
            foreach (Control c in parent.Controls)
            {
                IParameterControl pc = c as IParameterControl;
                if (pc != null) list.Add(pc);
                list.AddRange(GetParameterControlsInControl(c));
            }
            return list;
        }

        /// <summary>Fills every parameter control from the wizard's cache.</summary>
        public virtual void InitializePageParameters()
        {
            foreach (IParameterControl pc in GetParameterControlsInControl(this))
                pc.LoadFromCache();
            foreach (Control c in AllControls(this))
                if (c is ParameterDescUnits) ((ParameterDescUnits)c).ShowUnits();
        }

        /// <summary>Reads the page's parameters from the drive again and refills its controls;
        /// edits not yet written are dropped.</summary>
        public virtual void RefreshPageParameters()
        {
            foreach (CachedParameter cp in PageParameters()) cp.Refresh();
            InitializePageParameters();
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in AllControls(c)) yield return d;
            }
        }

        /// <summary>True when every enabled parameter control holds a value within its limits.</summary>
        public virtual bool IsPageLegal()
        {
            bool legal = true;
            foreach (IParameterControl pc in GetParameterControlsInControl(this))
                if (((Control)pc).Enabled && !pc.IsValid()) legal = false;
            return legal;
        }

        public virtual void OnPageShow()
        {
        }

        public virtual void OnPageUnshow()
        {
        }

        public virtual void OnWizardCancel()
        {
        }

        private IEnumerable<CachedParameter> PageParameters()
        {
            HashSet<CachedParameter> seen = new HashSet<CachedParameter>();
            foreach (IParameterControl pc in GetParameterControlsInControl(this))
            {
                ParameterIPControl ip = pc as ParameterIPControl;
                CachedParameter[] cps = ip != null ? ip.Octets() : new[] { pc.CachedParameter };
                if (cps == null) continue;
                foreach (CachedParameter cp in cps)
                    if (cp != null && seen.Add(cp)) yield return cp;
            }
        }

        /// <summary>Writes the parameters of this page whose cached value differs from the drive's.</summary>
        public virtual WriteResult ApplyChanges()
        {
            WriteResult result = new WriteResult();
            if (!WizardPageLoaded) return result;
            foreach (CachedParameter cp in PageParameters())
                result += wizard.WriteCached(cp, false);
            return result;
        }

        public virtual ArrayList GetPendingChanges()
        {
            ArrayList list = new ArrayList();
            if (!WizardPageLoaded) return list;
            foreach (CachedParameter cp in PageParameters())
                list.AddRange(wizard.GetPendingChangesForParameter(cp.ParameterNumber, cp.piEng.strEngValue, cp.PortNumber));
            return list;
        }

        public virtual ArrayList GetAppliedChanges()
        {
            ArrayList list = new ArrayList();
            if (!WizardPageLoaded) return list;
            foreach (CachedParameter cp in PageParameters())
                list.AddRange(wizard.GetAppliedChangesForParameter(cp.ParameterNumber, cp.PortNumber));
            return list;
        }
    }
}
