using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace PF400StartupWizard
{
    public class PF400_StopBrakeModes_Page : RADrvWizardControls.WizardPage
    {
        // Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.

        private System.Windows.Forms.Label _titleLabel;

        private System.Windows.Forms.Label _dcbraketimeLabel2;

        private System.Windows.Forms.Label _dcbrakelevelLabel2;

        private System.Windows.Forms.Label _dcbraketimeLabel;

        private System.Windows.Forms.Label _dcbrakelevelLabel;

        private RADrvWizardControls.ParameterTextBox _dcbraketimeTextBox;

        private RADrvWizardControls.ParameterTextBox _dcbrakelevelTextBox;

        private RADrvWizardControls.ParameterComboBox _stopmodeComboBox;

        private System.Windows.Forms.Label _stopmodeLabel;
        public PF400_StopBrakeModes_Page() : base()
        {
            // This call is required by the designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call
        }
        public PF400_StopBrakeModes_Page(RADrvWizardControls.TreeWizardForm parent) : base()
        {

            // This call is required by the designer.
            InitializeComponent();
            // Add any initialization after the InitializeComponent() call

            portNumber = ((PF400StartupWizard)parent).m_Port;
            dcbraketimeTextBox.PortNumber = portNumber;
            dcbrakelevelTextBox.PortNumber = portNumber;
            stopmodeComboBox.PortNumber = portNumber;
        }
        // Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if ((disposing))
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        protected virtual System.Windows.Forms.Label titleLabel
        {
            get
            {
                return _titleLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }
        protected virtual System.Windows.Forms.Label dcbraketimeLabel2
        {
            get
            {
                return _dcbraketimeLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbraketimeLabel2 = value;
            }
        }
        protected virtual System.Windows.Forms.Label dcbrakelevelLabel2
        {
            get
            {
                return _dcbrakelevelLabel2;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbrakelevelLabel2 = value;
            }
        }
        protected virtual System.Windows.Forms.Label dcbraketimeLabel
        {
            get
            {
                return _dcbraketimeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbraketimeLabel = value;
            }
        }
        protected virtual System.Windows.Forms.Label dcbrakelevelLabel
        {
            get
            {
                return _dcbrakelevelLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbrakelevelLabel = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterTextBox dcbraketimeTextBox
        {
            get
            {
                return _dcbraketimeTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _dcbraketimeTextBox = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterTextBox dcbrakelevelTextBox
        {
            get
            {
                return _dcbrakelevelTextBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler eventHandler = new System.EventHandler(UnsetInfoDueToTextChanged);
                if (_dcbrakelevelTextBox != null)
                {
                    _dcbrakelevelTextBox.TextChanged -= eventHandler;
                }
                _dcbrakelevelTextBox = value;
                if (_dcbrakelevelTextBox != null)
                {
                    _dcbrakelevelTextBox.TextChanged += eventHandler;
                }
            }
        }
        protected virtual RADrvWizardControls.ParameterComboBox stopmodeComboBox
        {
            get
            {
                return _stopmodeComboBox;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler eventHandler = new System.EventHandler(stopmodeComboBox_SelectedIndexChanged);
                if (_stopmodeComboBox != null)
                {
                    _stopmodeComboBox.SelectedIndexChanged -= eventHandler;
                }
                _stopmodeComboBox = value;
                if (_stopmodeComboBox != null)
                {
                    _stopmodeComboBox.SelectedIndexChanged += eventHandler;
                }
            }
        }
        protected virtual System.Windows.Forms.Label stopmodeLabel
        {
            get
            {
                return _stopmodeLabel;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _stopmodeLabel = value;
            }
        }
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF400_StopBrakeModes_Page));
            this.titleLabel = new System.Windows.Forms.Label();
            this.dcbraketimeLabel2 = new System.Windows.Forms.Label();
            this.dcbrakelevelLabel2 = new System.Windows.Forms.Label();
            this.dcbraketimeLabel = new System.Windows.Forms.Label();
            this.dcbrakelevelLabel = new System.Windows.Forms.Label();
            this.dcbraketimeTextBox = new RADrvWizardControls.ParameterTextBox();
            this.dcbrakelevelTextBox = new RADrvWizardControls.ParameterTextBox();
            this.stopmodeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.stopmodeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // dcbraketimeLabel2
            // 
            this.dcbraketimeLabel2.AccessibleDescription = null;
            this.dcbraketimeLabel2.AccessibleName = null;
            resources.ApplyResources(this.dcbraketimeLabel2, "dcbraketimeLabel2");
            this.dcbraketimeLabel2.Font = null;
            this.dcbraketimeLabel2.Name = "dcbraketimeLabel2";
            // 
            // dcbrakelevelLabel2
            // 
            this.dcbrakelevelLabel2.AccessibleDescription = null;
            this.dcbrakelevelLabel2.AccessibleName = null;
            resources.ApplyResources(this.dcbrakelevelLabel2, "dcbrakelevelLabel2");
            this.dcbrakelevelLabel2.Font = null;
            this.dcbrakelevelLabel2.Name = "dcbrakelevelLabel2";
            // 
            // dcbraketimeLabel
            // 
            this.dcbraketimeLabel.AccessibleDescription = null;
            this.dcbraketimeLabel.AccessibleName = null;
            resources.ApplyResources(this.dcbraketimeLabel, "dcbraketimeLabel");
            this.dcbraketimeLabel.Font = null;
            this.dcbraketimeLabel.Name = "dcbraketimeLabel";
            // 
            // dcbrakelevelLabel
            // 
            this.dcbrakelevelLabel.AccessibleDescription = null;
            this.dcbrakelevelLabel.AccessibleName = null;
            resources.ApplyResources(this.dcbrakelevelLabel, "dcbrakelevelLabel");
            this.dcbrakelevelLabel.Font = null;
            this.dcbrakelevelLabel.Name = "dcbrakelevelLabel";
            // 
            // dcbraketimeTextBox
            // 
            this.dcbraketimeTextBox.AccessibleDescription = null;
            this.dcbraketimeTextBox.AccessibleName = null;
            resources.ApplyResources(this.dcbraketimeTextBox, "dcbraketimeTextBox");
            this.dcbraketimeTextBox.BackgroundImage = null;
            this.dcbraketimeTextBox.Font = null;
            this.dcbraketimeTextBox.KeepFocusWhenInvalid = false;
            this.dcbraketimeTextBox.Name = "dcbraketimeTextBox";
            this.dcbraketimeTextBox.OverrideParameterBounds = false;
            this.dcbraketimeTextBox.ParameterNumber = 176;
            this.dcbraketimeTextBox.PortNumber = 0;
            this.dcbraketimeTextBox.UserEngMaxValue = "0";
            this.dcbraketimeTextBox.UserEngMinValue = "0";
            this.dcbraketimeTextBox.UserInternalMaxValue = 0;
            this.dcbraketimeTextBox.UserInternalMinValue = 0;
            // 
            // dcbrakelevelTextBox
            // 
            this.dcbrakelevelTextBox.AccessibleDescription = null;
            this.dcbrakelevelTextBox.AccessibleName = null;
            resources.ApplyResources(this.dcbrakelevelTextBox, "dcbrakelevelTextBox");
            this.dcbrakelevelTextBox.BackgroundImage = null;
            this.dcbrakelevelTextBox.Font = null;
            this.dcbrakelevelTextBox.KeepFocusWhenInvalid = false;
            this.dcbrakelevelTextBox.Name = "dcbrakelevelTextBox";
            this.dcbrakelevelTextBox.OverrideParameterBounds = false;
            this.dcbrakelevelTextBox.ParameterNumber = 177;
            this.dcbrakelevelTextBox.PortNumber = 0;
            this.dcbrakelevelTextBox.UserEngMaxValue = "0";
            this.dcbrakelevelTextBox.UserEngMinValue = "0";
            this.dcbrakelevelTextBox.UserInternalMaxValue = 0;
            this.dcbrakelevelTextBox.UserInternalMinValue = 0;
            // 
            // stopmodeComboBox
            // 
            this.stopmodeComboBox.AccessibleDescription = null;
            this.stopmodeComboBox.AccessibleName = null;
            this.stopmodeComboBox.AllowReserved = false;
            resources.ApplyResources(this.stopmodeComboBox, "stopmodeComboBox");
            this.stopmodeComboBox.BackgroundImage = null;
            this.stopmodeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stopmodeComboBox.Font = null;
            this.stopmodeComboBox.HideReserved = true;
            this.stopmodeComboBox.KeepFocusWhenInvalid = false;
            this.stopmodeComboBox.Name = "stopmodeComboBox";
            this.stopmodeComboBox.ParameterNumber = 37;
            this.stopmodeComboBox.PortNumber = 0;
            this.stopmodeComboBox.SelectedEnum = -1;
            // 
            // stopmodeLabel
            // 
            this.stopmodeLabel.AccessibleDescription = null;
            this.stopmodeLabel.AccessibleName = null;
            resources.ApplyResources(this.stopmodeLabel, "stopmodeLabel");
            this.stopmodeLabel.Font = null;
            this.stopmodeLabel.Name = "stopmodeLabel";
            // 
            // PF400_StopBrakeModes_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.dcbraketimeLabel2);
            this.Controls.Add(this.dcbrakelevelLabel2);
            this.Controls.Add(this.dcbraketimeLabel);
            this.Controls.Add(this.dcbrakelevelLabel);
            this.Controls.Add(this.dcbraketimeTextBox);
            this.Controls.Add(this.dcbrakelevelTextBox);
            this.Controls.Add(this.stopmodeLabel);
            this.Controls.Add(this.stopmodeComboBox);
            this.Controls.Add(this.titleLabel);
            this.Font = null;
            this.Name = "PF400_StopBrakeModes_Page";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected override void OnLoad(System.EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(stopmodeLabel, "[P37 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 37).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(dcbrakelevelLabel, "[P177 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 177).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(dcbraketimeLabel, "[P176 - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 176).pi.strName + "]");

            Dirty = false;
            dcbrakelevelTextBox.OverrideParameterBounds = true;
            ModifyMinMax();

            base.OnLoad(e);
        }

        public override bool IsPageLegal()
        {
            ModifyMinMax();

            return base.IsPageLegal();
        }

        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
            StopModeChoice();
        }

        protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterNumber > 0)
            {
                if (Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF400StartupWizard.My.Resources.PF400_StopBrakeModes_Page2.NewMaxChange, ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                else if (Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF400StartupWizard.My.Resources.PF400_StopBrakeModes_Page2.NewMinChange, ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }

        protected void ModifyMinMax()
        {
            string sAmps = "";
            DeviceAccessObj.GetDeviceConfigurationText(portNumber, out sAmps);
            string sTemp = "0";
            int Idx = sAmps.IndexOf("A");
            if (Idx > 0)
            {
                Idx = sAmps.IndexOf("V");
                if (Idx > 0)
                {
                    sTemp = sAmps.Substring(Idx);
                }
                else
                {
                    sTemp = sAmps;
                }
                while (true)
                {
                    if (!Microsoft.VisualBasic.Information.IsNumeric(sTemp.Substring(0, 1)))
                    {
                        sTemp = sTemp.Substring(1);
                    }
                    else
                    {
                        break;
                    }

                    if (sTemp.Length <= 0)
                    {
                        break;
                    }
                }

                Idx = sTemp.IndexOf("A");
                if (Idx > 0)
                {
                    sTemp = sTemp.Substring(0, Idx);
                    if (Microsoft.VisualBasic.Information.IsNumeric(sTemp))
                    {
                        RADrvWizardControls.ParameterTextBox levelTextBox = dcbrakelevelTextBox;
                        SetMinMax(ref levelTextBox, (Convert.ToDouble(sTemp) * 1.5d).ToString(), 0.ToString());
                        dcbrakelevelTextBox = levelTextBox;
                    }
                    else
                    {
                        dcbrakelevelTextBox.OverrideParameterBounds = false;
                    }
                }
                else
                {
                    dcbrakelevelTextBox.OverrideParameterBounds = false;
                }
            }
            else
            {
                dcbrakelevelTextBox.OverrideParameterBounds = false;
            }
        }

        private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
        {
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardInfoProvider.SetError((Control)sender, "");
        }

        protected string MultInternaltoEng(int Parameter, double MultFactor)
        {
            string strEng = "";
            int nInternal = checked((int)Math.Round(((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor));
            DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, nInternal, out strEng);
            return strEng;
        }
        protected virtual void stopmodeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            StopModeChoice();
        }

        protected void StopModeChoice()
        {
            //only show the DC parameters when the stop mode is DC hold
            if (stopmodeComboBox.SelectedIndex >= 0)
            {
                if (stopmodeComboBox.SelectedEnum == 3 | stopmodeComboBox.SelectedEnum == 6 | stopmodeComboBox.SelectedEnum == 7)
                {
                    dcbrakelevelTextBox.Enabled = true;
                    dcbrakelevelLabel.Enabled = true;
                    dcbrakelevelLabel2.Enabled = true;
                    dcbraketimeTextBox.Enabled = true;
                    dcbraketimeLabel.Enabled = true;
                    dcbraketimeLabel2.Enabled = true;
                }
                else
                {
                    dcbrakelevelTextBox.Enabled = false;
                    dcbrakelevelLabel.Enabled = false;
                    dcbrakelevelLabel2.Enabled = false;
                    dcbraketimeTextBox.Enabled = false;
                    dcbraketimeLabel.Enabled = false;
                    dcbraketimeLabel2.Enabled = false;
                }
            }
        }
    }
}
