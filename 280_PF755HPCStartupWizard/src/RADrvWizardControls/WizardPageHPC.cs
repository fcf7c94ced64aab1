using System.Collections.Generic;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// A page of the PowerFlex 755 HPC wizard: it knows its wizard as a TreeWizardFormHPC, tells
    /// whether it is shown while the drive is online or offline, gives its help text, and tells
    /// whether it is running the drive (the direction test and tuning pages).
    /// </summary>
    public abstract class WizardPageHPC : WizardPage
    {
        protected WizardPageHPC()
        {
        }

        protected WizardPageHPC(TreeWizardFormHPC wizard)
        {
            WizardHPC = wizard;
        }

        /// <summary>The wizard that the page belongs to.</summary>
        public TreeWizardFormHPC WizardHPC { get; private set; }

        /// <summary>Whether the page is in the wizard while the drive is offline.</summary>
        public bool VisibleOffline { get; set; } = true;

        /// <summary>Whether the page is in the wizard while the drive is online.</summary>
        public bool VisibleOnline { get; set; } = true;

        /// <summary>The page's help text.</summary>
        public abstract string HelpInfo();

        /// <summary>Set by a page while its test runs the drive.</summary>
        public bool TestRunning { get; set; }

        /// <summary>True while the page holds control of the drive (its drive control runs).</summary>
        public virtual bool IsControlling()
        {
            return false;
        }

        /// <summary>The parameters of the page whose cached value differs from the drive's.</summary>
        public virtual List<ParameterID> DetermineChangedParameters()
        {
            List<ParameterID> changed = new List<ParameterID>();
            foreach (IParameterControl pc in GetParameterControlsInControl(this))
                foreach (ParameterID id in pc.GetUsedParameterIDs())
                {
                    if (id == null || !id.IsValid || changed.Contains(id)) continue;
                    CachedParameter cp = Wizard == null ? null : Wizard.GetCachedParameter(id);
                    if (cp != null && cp.IsChanged) changed.Add(id);
                }
            return changed;
        }
    }
}
