using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    // Members under the names that the wizards built on the earlier form use.
    public partial class RADrvAPIForm
    {
        /// <summary>The drive (DeviceAccessObj).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected DeviceAccess deviceAccessObj
        {
            get { return DeviceAccessObj; }
        }

        /// <summary>Whether the tips of the wizard's parameter controls give the parameter's
        /// number.</summary>
        [DefaultValue(true)]
        public bool ShowParameterNumberInTips { get; set; } = true;

        /// <summary>The cached parameter, with the number as the earlier form took it.</summary>
        public CachedParameter GetCachedParameter(int port, uint number)
        {
            return GetCachedParameter(port, (int)number);
        }

        /// <summary>The parameter's default value, as engineering text.</summary>
        public void GetDefaultValue(int number, ref string value, int port)
        {
            CachedParameter cp = GetCachedParameter(port, number);
            value = cp.ToEng(cp.pi.nDefaultValue);
        }

        /// <summary>True once the form has loaded.</summary>
        [Browsable(false)]
        public bool IsLoaded { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            IsLoaded = true;
        }

        /// <summary>The drive's port (PortNumber).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected int portNumber
        {
            get { return PortNumber; }
        }
    }

    public partial class ParameterComboBox
    {
        /// <summary>Index in the list of the choice with the given value, or -1.</summary>
        public int FindEnum(int value)
        {
            for (int i = 0; i < Items.Count; i++)
                if (Items[i] is EnumeratedParameterItem && ((EnumeratedParameterItem)Items[i]).EnumValue == value) return i;
            return -1;
        }
    }

    public partial class DriveControl
    {
        /// <summary>How the control runs the drive.</summary>
        public enum DriveType
        {
            VelocityControl
        }

        /// <summary>Takes control of the drive to run it by its speed reference (the time-out of
        /// the other callers, 5).</summary>
        public void StartDriveControl(DeviceAccess deviceAccess, DriveType type)
        {
            StartDriveControl(deviceAccess, 5);
        }
    }

    public partial class TreeWizardForm
    {
        /// <summary>The page of the given type name (or control name), or null.</summary>
        public WizardPage GetPage(string name)
        {
            foreach (WizardPage page in Pages)
                if (page.GetType().Name == name || page.Name == name) return page;
            return null;
        }

        /// <summary>The Cancel button reads Close: a wizard whose pages write to the drive as they
        /// go has nothing left to cancel.</summary>
        public void CancelToClose()
        {
            cancelBtn.Text = "Close";
        }

        /// <summary>Marks the pages from the given index on as not yet shown (after a reset of the
        /// drive, they show and write their values afresh).</summary>
        public void ResetPagesShownState(int firstPage)
        {
            for (int i = Math.Max(firstPage, 0); i < Pages.Count; i++) Pages[i].WizardPageShown = false;
        }
    }

    public partial class WizardPage
    {
        /// <summary>True once the page has been shown (ResetPagesShownState clears it).</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool WizardPageShown { get; set; }

        /// <summary>Loaded (WizardPageLoaded), under the name the pages of the earlier form set.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected bool wizardPageLoaded
        {
            get { return WizardPageLoaded; }
            set { WizardPageLoaded = value; }
        }

        /// <summary>The wizard's tool tip.</summary>
        protected ToolTip WizardToolTip
        {
            get { return Wizard == null ? null : Wizard.WizardToolTip; }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible && Wizard != null && Wizard.CurrentPage == this) WizardPageShown = true;
            base.OnVisibleChanged(e);
        }
    }

    public partial class WriteResult
    {
        /// <summary>What went wrong in a write, as flags.</summary>
        [Flags]
        public enum WriteResultType
        {
            Success = 0,
            NotAllSuccessful = 1,
            Range = 2
        }

        public WriteResultType ResultType { get; set; }

        /// <summary>The control whose value the drive refused, for the page to show.</summary>
        public Control ControlWithError { get; set; }
    }
}
