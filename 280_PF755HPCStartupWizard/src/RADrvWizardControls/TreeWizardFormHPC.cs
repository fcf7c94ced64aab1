using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// The PowerFlex 755 HPC wizard's form: its pages are WizardPageHPC pages, each in the tree
    /// only while the drive's state (online or offline) and the torque mode allow it. The wizard
    /// watches one parameter (the torque mode) and filters its pages when it changes; a warning
    /// line tells that the motor may move while a page runs the drive.
    /// </summary>
    public class TreeWizardFormHPC : TreeWizardForm
    {
        private readonly List<WizardPageHPC> allPages = new List<WizardPageHPC>();
        private readonly Label movementWarning = new Label { Name = "movementWarning", Dock = DockStyle.Top, Height = 22, Visible = false, ForeColor = Color.DarkRed, TextAlign = ContentAlignment.MiddleLeft, Text = "Caution: the motor may move." };
        private CachedParameter watched;
        protected IRAAcquisitionUpdate m_acqUpdate;

        public TreeWizardFormHPC()
        {
            pagePanel.Controls.Add(movementWarning);
        }

        public TreeWizardFormHPC(DeviceAccess da)
            : base(da)
        {
            pagePanel.Controls.Add(movementWarning);
        }

        private bool Online
        {
            get
            {
                bool online = false;
                return DeviceAccessObj != null && DeviceAccessObj.IsDeviceOnline(out online) == 0 && online;
            }
        }

        /// <summary>All pages added, those out of the tree too (base.Pages: those in the tree).</summary>
        public new IList<WizardPage> Pages
        {
            get { return allPages.ConvertAll(p => (WizardPage)p).AsReadOnly(); }
        }

        /// <summary>Adds a page; it enters the tree when its Visible flag for the drive's state is set.</summary>
        public void AddPageHPC(WizardPageHPC page)
        {
            allPages.Add(page);
            if (Online ? page.VisibleOnline : page.VisibleOffline) AddPage(page);
        }

        /// <summary>Puts into the tree the pages whose Visible flag allows them and takes out the
        /// others, keeping the order in which they were added.</summary>
        public void UpdateVisiblePages()
        {
            bool online = Online;
            int index = 0;
            foreach (WizardPageHPC page in allPages)
            {
                bool visible = online ? page.VisibleOnline : page.VisibleOffline;
                bool shown = base.Pages.Contains(page);
                if (visible && !shown) InsertPage(index, page);
                else if (!visible && shown) RemovePage(page);
                if (visible) index++;
            }
        }

        /// <summary>Watches the given parameter (of the wizard's port) and filters the pages by
        /// its value, now and whenever it changes.</summary>
        public void StartDynamicPeripheralChecks(int torqueModeParameter)
        {
            if (DeviceAccessObj == null) return;
            if (watched != null) watched.ParameterValueChangeEvent -= TorqueModeChanged;
            watched = GetCachedParameter(PortNumber, torqueModeParameter);
            watched.ParameterValueChangeEvent += TorqueModeChanged;
        }

        private void TorqueModeChanged(object sender, ParameterValueEventArgs e)
        {
            FilterPagesTorqueMode(e.InternalValue);
            UpdateVisiblePages();
        }

        /// <summary>Sets the pages' Visible flags for a torque mode.</summary>
        public virtual void FilterPagesTorqueMode(int torqueMode)
        {
        }

        /// <summary>True once the form has loaded.</summary>
        public bool FormLoaded { get; private set; }

        /// <summary>When set, the changes of a page are written to the drive as the user leaves it
        /// (Finish writes what is left).</summary>
        public bool IsImmediateCommit2 { get; set; }

        private WizardPage shownPage;

        protected override void OnLoad(EventArgs e)
        {
            if (watched != null)
            {
                FilterPagesTorqueMode(watched.InternalValue);
                UpdateVisiblePages();
            }
            base.OnLoad(e);
            FormLoaded = true;
        }

        public void ShowMovementWarning()
        {
            movementWarning.Visible = true;
            movementWarning.BringToFront();
        }

        public void HideMovementWarning()
        {
            movementWarning.Visible = false;
        }

        /// <summary>With IsImmediateCommit2, writes the changes of the page just left.</summary>
        public override void SetActiveButtons()
        {
            if (IsImmediateCommit2 && shownPage != null && shownPage != CurrentPage && base.Pages.Contains(shownPage))
                shownPage.ApplyChanges();
            shownPage = CurrentPage;
            base.SetActiveButtons();
        }
    }
}
