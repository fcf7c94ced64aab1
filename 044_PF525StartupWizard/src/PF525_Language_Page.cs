/*
 * Builds the wizard page where the drive language is picked through a single drop-down bound to
 * parameter 30, with static labels loaded from resources. The constructor that takes the wizard
 * copies its port number into the drop-down. On load outside the designer, the language label's
 * tooltip is filled with the cached parameter name. No handler is attached to the drop-down, so
 * changing the selection runs no code on this page.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace PF525StartupWizard
{
    public class PF525_Language_Page : RADrvWizardControls.WizardPage
    {

        /// <summary>
        /// This constructor does not touch the port, so cmbLanguage keeps the port number 0 that
        /// InitializeComponent gives it.
        /// </summary>
        public PF525_Language_Page() : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();

        }

        /// <summary>
        /// The parent must be a RADrvAPIForm or the cast throws. InitializeComponent must come
        /// first, since it creates cmbLanguage and sets its port to 0 before the line below
        /// replaces it.
        /// </summary>
        public PF525_Language_Page(RADrvWizardControls.TreeWizardForm parent)
            : base()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Set the port number for this page. 

            // Get the port number from the wizard.
            this.portNumber = ((RADrvWizardControls.RADrvAPIForm)parent).PortNumber;

            this.cmbLanguage.PortNumber = this.portNumber;
        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The components field is not assigned here, so the null check keeps disposal from
                // failing, and the finally block still disposes the base class if that call
                // throws.
                if (disposing && this.components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_Language_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.cmbLanguage = new RADrvWizardControls.ParameterComboBox();
            this.SuspendLayout();
            //
            //Label1
            //
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            //
            //Label2
            //
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            //
            //lblLanguage
            //
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.Name = "lblLanguage";
            //
            //Label4
            //
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            //
            //cmbLanguage
            //
            this.cmbLanguage.AllowReserved = false;
            this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLanguage.FormattingEnabled = true;
            this.cmbLanguage.HideReserved = true;
            this.cmbLanguage.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.cmbLanguage, "cmbLanguage");
            this.cmbLanguage.Name = "cmbLanguage";
            this.cmbLanguage.ParameterID = new ZenmeTro.ParameterID(0, 30, ZenmeTro.ParameterType.RealParameter);
            this.cmbLanguage.ParameterNumber = 30;
            this.cmbLanguage.PortNumber = 0;
            this.cmbLanguage.SelectedEnum = -1;
            //
            //PF525_Language_Page
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbLanguage);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label1);
            this.Name = "PF525_Language_Page";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private Label _Label1;

        internal virtual Label Label2
        {
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private Label _Label2;

        internal virtual Label lblLanguage
        {
            get
            {
                return _lblLanguage;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblLanguage = value;
            }
        }

        private Label _lblLanguage;

        internal virtual Label Label4
        {
            get
            {
                return _Label4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private Label _Label4;

        internal virtual RADrvWizardControls.ParameterComboBox cmbLanguage
        {
            get
            {
                return _cmbLanguage;
            }

            // This setter only stores the control. Unlike the feedback page's drop-down property,
            // it attaches no event handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cmbLanguage = value;
            }
        }

        private RADrvWizardControls.ParameterComboBox _cmbLanguage;

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Skipped in the designer because it casts Wizard and reads the cached parameter. The
            // tooltip reads "[P30 - " plus the parameter name plus "]", looked up on this page's
            // port.
            if (!this.DesignMode)
            {
                //change all applicable tooltip code here
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.lblLanguage, "[P30 - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 30).pi.strName + "]");
            }
        }
    }
}
