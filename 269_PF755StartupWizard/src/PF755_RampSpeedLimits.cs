/*
 * Builds a wizard page that edits drive speed limits (parameters 520–523), accel and decel times,
 * S-curve percentages and the direction mode, each through a control bound to a drive parameter in
 * the wizard's parameter cache. On load it adds tooltips naming each parameter and subscribes to
 * changes of parameters 31 and 300. It then runs the speed-units handler once, so bounds and unit
 * labels match the current cache. ModifyMinMax picks Hz or RPM bounds, and SetMinMax clamps the
 * cached values to them and stores them on the text boxes. Text edits recompute the read-only
 * actual ramp times and choose the ramp pictures, while the direction mode also enables or
 * disables the reverse speed controls.
 */
using System;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755_StartupWizard
{
    /// <summary>
    /// Wizard page for the speed limits and the acceleration/deceleration ramps.
    /// </summary>
    public class PF755_RampSpeedLimits : WizardPage
    {
        #region "Members"

        /// <summary>
        /// Defines access to the LanviNixAPI. A parent variable needs to be declared
        /// in every custom control.
        /// </summary>
        private TreeWizardForm myparent;
        protected System.ComponentModel.ComponentResourceManager resources;
        /// <summary>
        /// True while the speed units are RPM. It is written by the units handler from the event
        /// value and again by ModifyMinMax from the cached value of parameter 300.
        /// </summary>
        protected bool m_isRPM;

        /// <summary>
        /// Designer component container; Dispose releases it when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.Label titleLabel;
        protected System.Windows.Forms.Label maxFwdSpeedLabel1;
        protected RADrvWizardControls.ParameterTextBox maxFwdSpeedTextBox;
        protected System.Windows.Forms.Label maxFwdSpeedLabel;
        protected System.Windows.Forms.Label minFwdSpeedLabel1;
        protected RADrvWizardControls.ParameterTextBox minFwdSpeedTextBox;
        protected System.Windows.Forms.Label minFwdSpeedLabel;
        protected System.Windows.Forms.Label minRevSpeedLabel1;
        protected RADrvWizardControls.ParameterTextBox minRevSpeedTextBox;
        protected System.Windows.Forms.Label minRevSpeedLabel;
        protected System.Windows.Forms.Label maxRevSpeedLabel1;
        protected RADrvWizardControls.ParameterTextBox maxRevSpeedTextBox;
        protected System.Windows.Forms.Label maxRevSpeedLabel;
        protected System.Windows.Forms.Label decelScurveLabel;
        protected System.Windows.Forms.Label deceltime2Label;
        protected System.Windows.Forms.Label decelScurveUnitsLabel;
        protected System.Windows.Forms.Label deceltime1Label;
        protected System.Windows.Forms.Label Label4;
        protected System.Windows.Forms.TextBox deceltime1ActualTextBox;
        protected System.Windows.Forms.Label accelScurveUnitsLabel;
        protected System.Windows.Forms.Label label5;
        protected System.Windows.Forms.TextBox acceltime1ActualTextBox;
        protected System.Windows.Forms.Label accelScurveLabel;
        protected System.Windows.Forms.Label acceltime2Label;
        protected System.Windows.Forms.Label acceltime1Label;
        protected System.Windows.Forms.Label acceltime1Label2;
        protected System.Windows.Forms.Label deceltime1Label2;
        protected RADrvWizardControls.ParameterTextBox deceltime1TextBox;
        protected RADrvWizardControls.ParameterTextBox acceltime1TextBox;
        protected System.Windows.Forms.Label label6;
        protected System.Windows.Forms.Label label7;
        private RADrvWizardControls.ParameterTextBox decelScurveTextBox;
        private RADrvWizardControls.ParameterTextBox accelScurveTextBox;
        private RADrvWizardControls.ParameterComboBox directionModeComboBox;
        protected System.Windows.Forms.GroupBox GroupBox2;
        private System.Windows.Forms.PictureBox rampRatesImageTop;
        private System.Windows.Forms.PictureBox rampRatesImageBottom;
        private RADrvWizardControls.ParameterDescUnits parameterDescUnits1;

        #endregion

        #region "Constructors"

        /// <summary>
        /// Do Not Use a Default Constructor.
        /// </summary>
        public PF755_RampSpeedLimits()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is the constructor that should be used.
        /// </summary>
        /// <param name="mywizard"></param>
        public PF755_RampSpeedLimits(TreeWizardForm mywizard)
        {
            // The wizard reference is stored only outside the designer. InitializeComponent runs
            // afterward in both constructors.
            if (!this.DesignMode)
            {
                myparent = mywizard;
            }
            InitializeComponent();
        }
        #endregion

        #region "Functions"

        #region "form events"
        /// <summary>
        /// Returns early in the designer so no cached parameter is read there. Otherwise it labels
        /// each parameter's description label with a tooltip such as "[P520 - name]", built from
        /// the cached parameter's number and name.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (this.DesignMode) return;
            ParameterID pid;
            pid = this.maxFwdSpeedTextBox.ParameterID;
            this.Wizard.WizardToolTip.SetToolTip(this.maxFwdSpeedLabel, "[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = this.minFwdSpeedTextBox.ParameterID;
            this.Wizard.WizardToolTip.SetToolTip(this.minFwdSpeedLabel, "[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = this.minRevSpeedTextBox.ParameterID;
            this.Wizard.WizardToolTip.SetToolTip(this.minRevSpeedLabel, "[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = this.maxRevSpeedTextBox.ParameterID;
            this.Wizard.WizardToolTip.SetToolTip(this.maxRevSpeedLabel, "[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = this.acceltime1TextBox.ParameterID;
            this.Wizard.WizardToolTip.SetToolTip(this.acceltime1Label, "[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = this.accelScurveTextBox.ParameterID;
            this.Wizard.WizardToolTip.SetToolTip(this.accelScurveLabel, "[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = this.deceltime1TextBox.ParameterID;
            this.Wizard.WizardToolTip.SetToolTip(this.deceltime1Label, "[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");
            pid = this.decelScurveTextBox.ParameterID;
            this.Wizard.WizardToolTip.SetToolTip(this.decelScurveLabel, "[P" + pid.Number + " - " + this.Wizard.GetCachedParameter(pid).pi.strName + "]");
            // Bound override is turned on for the four speed boxes only, the same ones whose
            // UserEngMaxValue and UserEngMinValue SetMinMax later writes.
            maxFwdSpeedTextBox.OverrideParameterBounds = true;
            minFwdSpeedTextBox.OverrideParameterBounds = true;
            maxRevSpeedTextBox.OverrideParameterBounds = true;
            minRevSpeedTextBox.OverrideParameterBounds = true;
            CachedParameter cp;
            // A change to parameter 31 or 300 in the cache reruns ModifyMinMax through these
            // handlers, so the speed bounds follow the pole count and the speed units.
            cp = Wizard.GetCachedParameter(new ParameterID(0, 31, false, false));
            cp.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(poles_Value_IDChangeEvent);
            cp = Wizard.GetCachedParameter(new ParameterID(0, 300, false, false));
            cp.ParameterValue_IDChangeEvent += new ParameterValue_IDChangeEventHandler(speedUnits_Value_IDChangeEvent);
            // Raised by hand with the current value of parameter 300, so the bounds and unit
            // labels are set on first display and not only after the next change.
            this.speedUnits_Value_IDChangeEvent(this, new ParameterValue_IDChangeEventArgs(
                new ParameterValue_ID(cp.ParameterID, "", cp.pi.nValue, new ParameterID())
                ));
        }

        private void poles_Value_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            this.ModifyMinMax();
        }

        /// <summary>
        /// ModifyMinMax runs first, so for values 0 and 1 the labels it wrote are then overwritten
        /// from this page's own resource set. Any other value keeps ModifyMinMax's labels and
        /// leaves m_isRPM as ModifyMinMax set it.
        /// </summary>
        private void speedUnits_Value_IDChangeEvent(object sender, ParameterValue_IDChangeEventArgs e)
        {
            this.ModifyMinMax();
            if (e != null && e.ParameterValue_ID != null)
            {                                    
                switch (e.ParameterValue_ID.InternalValue)
                {
                    case 0://Hz
                        m_isRPM = false;
                        maxFwdSpeedLabel1.Text = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.Hz;
                        maxRevSpeedLabel1.Text = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.Hz;
                        minFwdSpeedLabel1.Text = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.Hz;
                        minRevSpeedLabel1.Text = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.Hz;
                        break;
                    case 1://RPM
                        m_isRPM = true;
                        maxFwdSpeedLabel1.Text = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RPM;
                        maxRevSpeedLabel1.Text = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RPM;
                        minFwdSpeedLabel1.Text = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RPM;
                        minRevSpeedLabel1.Text = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RPM;
                        break;
                }
            }
                
        }
        #endregion

        #region "Display Overwrite Max/Min for P520, 521, 522, and 523"

        protected void ModifyMinMax()
        {
            bool isInRPM = this.Wizard.GetCachedParameter(new ParameterID(0, 300, ParameterType.RealParameter)).InternalValue == 1;            
            string unitsLabel, maxFwdRef;
            string minFwdRef;
            string maxRevRef;
            string minRevRef;
            string minValue;
            string maxValue;
            int poles = this.Wizard.GetCachedParameter(new ParameterID(0, 31, ParameterType.RealParameter)).InternalValue;
            if (isInRPM)
            {
                unitsLabel = PF755_StartupWizardResources.PF755_StartupWizard2.RPM;
                // Worked example: with 4 poles this gives 78000.0 / 4 = 19500. The forward speed
                // boxes are then capped at 19500 and the reverse boxes floored at -19500, both
                // rounded to two places.
                double converteddv655maxValue = 78000.0 / poles;
                maxValue = "88" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "25";
                minValue = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                maxFwdRef = System.Math.Round(converteddv655maxValue, 2).ToString();
                maxRevRef = System.Math.Round(-1.0 * (converteddv655maxValue), 2).ToString();
                minRevRef = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
            }
            else
            {                
                unitsLabel = PF755_StartupWizardResources.PF755_StartupWizard2.Hz;
                maxValue = "3" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                minValue = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";                
                maxFwdRef = "650" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                maxRevRef = "-650" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
                minRevRef = "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0";
            }
            // Forward boxes get the positive reference as their ceiling. Reverse boxes get zero as
            // ceiling and the negative reference as floor, so in Hz a reverse speed may range from
            // -650.0 to 0.0. The two forward boxes take different floors: in Hz, maximum forward
            // speed cannot go below 3.0 while minimum forward speed can reach 0.0.
            this.SetMinMax(ref maxFwdSpeedTextBox, maxFwdRef, maxValue);
            this.SetMinMax(ref minFwdSpeedTextBox, maxFwdRef, minValue);
            this.SetMinMax(ref maxRevSpeedTextBox, minRevRef, maxRevRef);
            this.SetMinMax(ref minRevSpeedTextBox, minRevRef, maxRevRef);
            maxFwdSpeedLabel1.Text = unitsLabel;
            minFwdSpeedLabel1.Text = unitsLabel;
            maxRevSpeedLabel1.Text = unitsLabel;
            minRevSpeedLabel1.Text = unitsLabel;
            // The same unit string is stored in each speed parameter's cached info, keeping the
            // cache in step with the labels just set.
            this.Wizard.GetCachedParameter(maxFwdSpeedTextBox.ParameterID).pi.strUnit = unitsLabel;
            this.Wizard.GetCachedParameter(minFwdSpeedTextBox.ParameterID).pi.strUnit = unitsLabel;
            this.Wizard.GetCachedParameter(maxRevSpeedTextBox.ParameterID).pi.strUnit = unitsLabel;
            this.Wizard.GetCachedParameter(minRevSpeedTextBox.ParameterID).pi.strUnit = unitsLabel;

            if (m_isRPM == isInRPM) return;
            m_isRPM = isInRPM;
        }

        public void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            if (myTextBox.ParameterID.IsValid)
            {
                if (Convert.ToDouble(Wizard.GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue)
                    > System.Convert.ToDouble(newMax))
                {
                    Wizard.WizardInfoProvider.SetError(myTextBox
                        , String.Format(PF755_StartupWizardResources.PF755_StartupWizard2.NewMaxChange,
                        Wizard.GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue
                        , newMax)
                        );
                    myTextBox.Text = newMax;
                    this.Wizard.SetCachedParameter(myTextBox.ParameterID, newMax);
                }
                else if (Convert.ToDouble(Wizard.GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue)
                < System.Convert.ToDouble(newMin))
                {
                    Wizard.WizardInfoProvider.SetError(myTextBox
                        , String.Format(PF755_StartupWizardResources.PF755_StartupWizard2.NewMinChange,
                        Wizard.GetCachedParameter(myTextBox.ParameterID).piEng.strEngValue
                        , newMin)
                        );
                    myTextBox.Text = newMin;
                    this.Wizard.SetCachedParameter(myTextBox.ParameterID, newMin);
                }
                // Stored on the box in every valid case, whether or not the value was clamped.
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }            
        }

        #endregion
        #region "UI events"
        /// <summary>
        /// Params minRevSpeed and maxRevSpeed are enabled when
        /// enableReverse is true, disabled when enableReverse is false.
        /// </summary>
        private void EnableReverse(bool bEnable)
        {
            // Label, unit label and text box for both reverse speeds change together, so none is
            // left editable while its caption looks disabled.
            minRevSpeedLabel.Enabled = bEnable;
            minRevSpeedLabel1.Enabled = bEnable;
            minRevSpeedTextBox.Enabled = bEnable;
            maxRevSpeedLabel.Enabled = bEnable;
            maxRevSpeedLabel1.Enabled = bEnable;
            maxRevSpeedTextBox.Enabled = bEnable;
        }

        /// <summary>
        /// Wired to both the accel S-curve box and the accel time box in InitializeComponent, so a
        /// change to either recomputes the actual accel time and the pictures.
        /// </summary>
        private void accelScurveTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateAct_DefTime(this.acceltime1ActualTextBox, this.acceltime1TextBox, this.accelScurveTextBox);
            UpdateMainImage();
        }

        /// <summary>
        /// Wired to both the decel S-curve box and the decel time box, mirroring the accel handler.
        /// </summary>
        private void decelScurveTextBox_TextChanged(object sender, EventArgs e)
        {
            UpdateAct_DefTime(this.deceltime1ActualTextBox, this.deceltime1TextBox, this.decelScurveTextBox);
            UpdateMainImage();
        }     

        /// <summary>
        /// Actual time is the defined time stretched by the S-curve percentage: defined 2.0 with 50
        /// percent gives (1 + 50/100) * 2.0 = 3.0. Unparsable defined text counts as 1.0 and
        /// unparsable S-curve text as 0.0, so an empty S-curve box shows the defined time
        /// unchanged.
        /// </summary>
        protected void UpdateAct_DefTime(System.Windows.Forms.TextBox Actual, RADrvWizardControls.ParameterTextBox Defined, RADrvWizardControls.ParameterTextBox SCurve)
        {
            double localActual;
            double localDefined;
            if (!Double.TryParse(Defined.Text, out localDefined))
            {
                localDefined = 1.0;
            }
            double localSCurve;
            if (!Double.TryParse(SCurve.Text, out localSCurve))
            {
                localSCurve = 0.0;
            }
            localActual = (1.0 + (localSCurve / 100.0)) * localDefined;
            ZenmeTro.structParameterDescriptorAttributes sp;
            // Decimal places come from the S-curve parameter's descriptor, not the time
            // parameter's; with two digits, 3.0 is shown as "3.00".
            this.Wizard.GetCachedParameter(SCurve.ParameterID).GetDescriptorAttributes(out sp);
            Actual.Text = localActual.ToString("F" + sp.nParameterDecimalDigits.ToString());
        }


        /// <summary>
        /// Unparsable S-curve text counts as zero here as well, matching UpdateAct_DefTime.
        /// </summary>
        protected void UpdateMainImage()
        {
            double localAccelS;
            double localDecelS;
            if (!Double.TryParse(this.accelScurveTextBox.Text, out localAccelS))
            {
                localAccelS = 0.0;
            }
            if (!Double.TryParse(this.decelScurveTextBox.Text, out localDecelS))
            {
                localDecelS = 0.0;
            }
            // Both zero gives the plain ramp, only accel nonzero gives S1, only decel nonzero
            // gives S2, and both nonzero gives the full S picture. Each test allows zero, so the
            // first matching branch decides. A negative value matches no branch and leaves the
            // current image in place.
            if ((localAccelS == 0.0) && (localDecelS == 0.0))
                rampRatesImageTop.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RampPicture_Image;
            else if ((localAccelS >= 0.0) && (localDecelS == 0.0))
                rampRatesImageTop.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RampS1Picture_Image;
            else if ((localAccelS == 0.0) && (localDecelS >= 0.0))
                rampRatesImageTop.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RampS2Picture_Image;
            else if ((localAccelS >= 0.0) && (localDecelS >= 0.0))
                rampRatesImageTop.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RampSPicture_Image;

            // Direction mode index 0 or 1 uses the same four-way choice with the reverse pictures.
            // Any other index shows the no-reverse picture whatever the S-curve values.
            if ((this.directionModeComboBox.SelectedIndex == 0)
                || (this.directionModeComboBox.SelectedIndex == 1))
            {
                if ((localAccelS == 0.0) && (localDecelS == 0.0))
                    rampRatesImageBottom.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RevRampPicture_Image;
                else if ((localAccelS >= 0.0) && (localDecelS == 0.0))
                    rampRatesImageBottom.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RevRampS1Picture_Image;
                else if ((localAccelS == 0.0) && (localDecelS >= 0.0))
                    rampRatesImageBottom.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RevRampS2Picture_Image;
                else if ((localAccelS >= 0.0) && (localDecelS >= 0.0))
                    rampRatesImageBottom.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RevRampSPicture_Image;
            }
            else//Forward Only.
            {
                rampRatesImageBottom.Image = PF755_RampSpeedLimitsResources.PF755_RampSpeedLimits_Page2.RevNoRampPicture_Image;
            }

        }

        //Enables the reverse settings for the selected direction mode and updates the ramp pictures.
        private void directionModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same index test as UpdateMainImage; changing one without the other would
            // pair reverse pictures with disabled reverse controls, or the opposite.
            if (this.directionModeComboBox.SelectedIndex == 0 || this.directionModeComboBox.SelectedIndex == 1)
                EnableReverse(true);
            else
                EnableReverse(false);
            UpdateMainImage();
        }
        #endregion
        #region "Dispose"
        /// <summary>
        /// The base disposal runs whether or not the container existed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #endregion

        #region "Constructor override for loading language"
        /// <summary>
        /// Designer layout: texts and positions come from the resource manager, and each parameter
        /// box is bound to port 0 and its parameter number (520–523 speeds, 535 and 537 times, 540
        /// and 541 S-curves, 308 direction). User engineering bounds start at "0" until SetMinMax
        /// replaces the speed ones. Time and S-curve boxes share the two TextChanged handlers, and
        /// the direction combo box is placed inside parameterDescUnits1.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755_RampSpeedLimits));
            this.titleLabel = new System.Windows.Forms.Label();
            this.maxFwdSpeedLabel1 = new System.Windows.Forms.Label();
            this.maxFwdSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.maxFwdSpeedLabel = new System.Windows.Forms.Label();
            this.minFwdSpeedLabel1 = new System.Windows.Forms.Label();
            this.minFwdSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.minFwdSpeedLabel = new System.Windows.Forms.Label();
            this.minRevSpeedLabel1 = new System.Windows.Forms.Label();
            this.minRevSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.minRevSpeedLabel = new System.Windows.Forms.Label();
            this.maxRevSpeedLabel1 = new System.Windows.Forms.Label();
            this.maxRevSpeedTextBox = new RADrvWizardControls.ParameterTextBox();
            this.maxRevSpeedLabel = new System.Windows.Forms.Label();
            this.decelScurveLabel = new System.Windows.Forms.Label();
            this.deceltime2Label = new System.Windows.Forms.Label();
            this.decelScurveUnitsLabel = new System.Windows.Forms.Label();
            this.deceltime1Label = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.deceltime1ActualTextBox = new System.Windows.Forms.TextBox();
            this.accelScurveUnitsLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.acceltime1ActualTextBox = new System.Windows.Forms.TextBox();
            this.accelScurveLabel = new System.Windows.Forms.Label();
            this.acceltime2Label = new System.Windows.Forms.Label();
            this.acceltime1Label = new System.Windows.Forms.Label();
            this.acceltime1Label2 = new System.Windows.Forms.Label();
            this.deceltime1Label2 = new System.Windows.Forms.Label();
            this.deceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.acceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.decelScurveTextBox = new RADrvWizardControls.ParameterTextBox();
            this.accelScurveTextBox = new RADrvWizardControls.ParameterTextBox();
            this.directionModeComboBox = new RADrvWizardControls.ParameterComboBox();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.rampRatesImageTop = new System.Windows.Forms.PictureBox();
            this.rampRatesImageBottom = new System.Windows.Forms.PictureBox();
            this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesImageTop)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesImageBottom)).BeginInit();
            this.parameterDescUnits1.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Width = 300;
            // 
            // maxFwdSpeedLabel1
            // 
            this.maxFwdSpeedLabel1.AccessibleDescription = null;
            this.maxFwdSpeedLabel1.AccessibleName = null;
            resources.ApplyResources(this.maxFwdSpeedLabel1, "maxFwdSpeedLabel1");
            this.maxFwdSpeedLabel1.Font = null;
            this.maxFwdSpeedLabel1.Name = "maxFwdSpeedLabel1";
            // 
            // maxFwdSpeedTextBox
            // 
            this.maxFwdSpeedTextBox.AccessibleDescription = null;
            this.maxFwdSpeedTextBox.AccessibleName = null;
            resources.ApplyResources(this.maxFwdSpeedTextBox, "maxFwdSpeedTextBox");
            this.maxFwdSpeedTextBox.BackgroundImage = null;
            this.maxFwdSpeedTextBox.Font = null;
            this.maxFwdSpeedTextBox.KeepFocusWhenInvalid = false;
            this.maxFwdSpeedTextBox.Name = "maxFwdSpeedTextBox";
            this.maxFwdSpeedTextBox.OverrideParameterBounds = false;
            this.maxFwdSpeedTextBox.ParameterID = new ParameterID(0, 520, ParameterType.RealParameter);
            this.maxFwdSpeedTextBox.ParameterNumber = ((ushort)(520));
            this.maxFwdSpeedTextBox.PortNumber = ((ushort)(0));
            this.maxFwdSpeedTextBox.UserEngMaxValue = "0";
            this.maxFwdSpeedTextBox.UserEngMinValue = "0";
            this.maxFwdSpeedTextBox.UserInternalMaxValue = 0;
            this.maxFwdSpeedTextBox.UserInternalMinValue = 0;
            // 
            // maxFwdSpeedLabel
            // 
            this.maxFwdSpeedLabel.AccessibleDescription = null;
            this.maxFwdSpeedLabel.AccessibleName = null;
            resources.ApplyResources(this.maxFwdSpeedLabel, "maxFwdSpeedLabel");
            this.maxFwdSpeedLabel.Font = null;
            this.maxFwdSpeedLabel.ForeColor = System.Drawing.Color.MediumBlue;
            this.maxFwdSpeedLabel.Name = "maxFwdSpeedLabel";
            // 
            // minFwdSpeedLabel1
            // 
            this.minFwdSpeedLabel1.AccessibleDescription = null;
            this.minFwdSpeedLabel1.AccessibleName = null;
            resources.ApplyResources(this.minFwdSpeedLabel1, "minFwdSpeedLabel1");
            this.minFwdSpeedLabel1.Font = null;
            this.minFwdSpeedLabel1.Name = "minFwdSpeedLabel1";
            // 
            // minFwdSpeedTextBox
            // 
            this.minFwdSpeedTextBox.AccessibleDescription = null;
            this.minFwdSpeedTextBox.AccessibleName = null;
            resources.ApplyResources(this.minFwdSpeedTextBox, "minFwdSpeedTextBox");
            this.minFwdSpeedTextBox.BackgroundImage = null;
            this.minFwdSpeedTextBox.Font = null;
            this.minFwdSpeedTextBox.KeepFocusWhenInvalid = false;
            this.minFwdSpeedTextBox.Name = "minFwdSpeedTextBox";
            this.minFwdSpeedTextBox.OverrideParameterBounds = false;
            this.minFwdSpeedTextBox.ParameterID = new ParameterID(0, 522, ParameterType.RealParameter);
            this.minFwdSpeedTextBox.ParameterNumber = ((ushort)(522));
            this.minFwdSpeedTextBox.PortNumber = ((ushort)(0));
            this.minFwdSpeedTextBox.UserEngMaxValue = "0";
            this.minFwdSpeedTextBox.UserEngMinValue = "0";
            this.minFwdSpeedTextBox.UserInternalMaxValue = 0;
            this.minFwdSpeedTextBox.UserInternalMinValue = 0;
            // 
            // minFwdSpeedLabel
            // 
            this.minFwdSpeedLabel.AccessibleDescription = null;
            this.minFwdSpeedLabel.AccessibleName = null;
            resources.ApplyResources(this.minFwdSpeedLabel, "minFwdSpeedLabel");
            this.minFwdSpeedLabel.Font = null;
            this.minFwdSpeedLabel.Name = "minFwdSpeedLabel";
            // 
            // minRevSpeedLabel1
            // 
            this.minRevSpeedLabel1.AccessibleDescription = null;
            this.minRevSpeedLabel1.AccessibleName = null;
            resources.ApplyResources(this.minRevSpeedLabel1, "minRevSpeedLabel1");
            this.minRevSpeedLabel1.Font = null;
            this.minRevSpeedLabel1.Name = "minRevSpeedLabel1";
            // 
            // minRevSpeedTextBox
            // 
            this.minRevSpeedTextBox.AccessibleDescription = null;
            this.minRevSpeedTextBox.AccessibleName = null;
            resources.ApplyResources(this.minRevSpeedTextBox, "minRevSpeedTextBox");
            this.minRevSpeedTextBox.BackgroundImage = null;
            this.minRevSpeedTextBox.Font = null;
            this.minRevSpeedTextBox.KeepFocusWhenInvalid = false;
            this.minRevSpeedTextBox.Name = "minRevSpeedTextBox";
            this.minRevSpeedTextBox.OverrideParameterBounds = false;
            this.minRevSpeedTextBox.ParameterID = new ParameterID(0, 523, ParameterType.RealParameter);
            this.minRevSpeedTextBox.ParameterNumber = ((ushort)(523));
            this.minRevSpeedTextBox.PortNumber = ((ushort)(0));
            this.minRevSpeedTextBox.UserEngMaxValue = "0";
            this.minRevSpeedTextBox.UserEngMinValue = "0";
            this.minRevSpeedTextBox.UserInternalMaxValue = 0;
            this.minRevSpeedTextBox.UserInternalMinValue = 0;
            // 
            // minRevSpeedLabel
            // 
            this.minRevSpeedLabel.AccessibleDescription = null;
            this.minRevSpeedLabel.AccessibleName = null;
            resources.ApplyResources(this.minRevSpeedLabel, "minRevSpeedLabel");
            this.minRevSpeedLabel.Font = null;
            this.minRevSpeedLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.minRevSpeedLabel.Name = "minRevSpeedLabel";
            // 
            // maxRevSpeedLabel1
            // 
            this.maxRevSpeedLabel1.AccessibleDescription = null;
            this.maxRevSpeedLabel1.AccessibleName = null;
            resources.ApplyResources(this.maxRevSpeedLabel1, "maxRevSpeedLabel1");
            this.maxRevSpeedLabel1.Font = null;
            this.maxRevSpeedLabel1.Name = "maxRevSpeedLabel1";
            // 
            // maxRevSpeedTextBox
            // 
            this.maxRevSpeedTextBox.AccessibleDescription = null;
            this.maxRevSpeedTextBox.AccessibleName = null;
            resources.ApplyResources(this.maxRevSpeedTextBox, "maxRevSpeedTextBox");
            this.maxRevSpeedTextBox.BackgroundImage = null;
            this.maxRevSpeedTextBox.Font = null;
            this.maxRevSpeedTextBox.KeepFocusWhenInvalid = false;
            this.maxRevSpeedTextBox.Name = "maxRevSpeedTextBox";
            this.maxRevSpeedTextBox.OverrideParameterBounds = false;
            this.maxRevSpeedTextBox.ParameterID = new ParameterID(0, 521, ParameterType.RealParameter);
            this.maxRevSpeedTextBox.ParameterNumber = ((ushort)(521));
            this.maxRevSpeedTextBox.PortNumber = ((ushort)(0));
            this.maxRevSpeedTextBox.UserEngMaxValue = "0";
            this.maxRevSpeedTextBox.UserEngMinValue = "0";
            this.maxRevSpeedTextBox.UserInternalMaxValue = 0;
            this.maxRevSpeedTextBox.UserInternalMinValue = 0;
            // 
            // maxRevSpeedLabel
            // 
            this.maxRevSpeedLabel.AccessibleDescription = null;
            this.maxRevSpeedLabel.AccessibleName = null;
            resources.ApplyResources(this.maxRevSpeedLabel, "maxRevSpeedLabel");
            this.maxRevSpeedLabel.Font = null;
            this.maxRevSpeedLabel.ForeColor = System.Drawing.Color.MediumBlue;
            this.maxRevSpeedLabel.Name = "maxRevSpeedLabel";
            // 
            // decelScurveLabel
            // 
            this.decelScurveLabel.AccessibleDescription = null;
            this.decelScurveLabel.AccessibleName = null;
            resources.ApplyResources(this.decelScurveLabel, "decelScurveLabel");
            this.decelScurveLabel.BackColor = System.Drawing.Color.Transparent;
            this.decelScurveLabel.Font = null;
            this.decelScurveLabel.ForeColor = System.Drawing.Color.Red;
            this.decelScurveLabel.Name = "decelScurveLabel";
            // 
            // deceltime2Label
            // 
            this.deceltime2Label.AccessibleDescription = null;
            this.deceltime2Label.AccessibleName = null;
            resources.ApplyResources(this.deceltime2Label, "deceltime2Label");
            this.deceltime2Label.BackColor = System.Drawing.Color.Transparent;
            this.deceltime2Label.Font = null;
            this.deceltime2Label.ForeColor = System.Drawing.Color.Red;
            this.deceltime2Label.Name = "deceltime2Label";
            // 
            // decelScurveUnitsLabel
            // 
            this.decelScurveUnitsLabel.AccessibleDescription = null;
            this.decelScurveUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.decelScurveUnitsLabel, "decelScurveUnitsLabel");
            this.decelScurveUnitsLabel.Font = null;
            this.decelScurveUnitsLabel.Name = "decelScurveUnitsLabel";
            // 
            // deceltime1Label
            // 
            this.deceltime1Label.AccessibleDescription = null;
            this.deceltime1Label.AccessibleName = null;
            resources.ApplyResources(this.deceltime1Label, "deceltime1Label");
            this.deceltime1Label.BackColor = System.Drawing.Color.Transparent;
            this.deceltime1Label.Font = null;
            this.deceltime1Label.ForeColor = System.Drawing.Color.Red;
            this.deceltime1Label.Name = "deceltime1Label";
            this.deceltime1Label.Width = 80;
            this.deceltime1Label.Left = 255;
            // 
            // Label4
            // 
            this.Label4.AccessibleDescription = null;
            this.Label4.AccessibleName = null;
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Font = null;
            this.Label4.Name = "Label4";
            // 
            // deceltime1ActualTextBox
            // 
            this.deceltime1ActualTextBox.AccessibleDescription = null;
            this.deceltime1ActualTextBox.AccessibleName = null;
            resources.ApplyResources(this.deceltime1ActualTextBox, "deceltime1ActualTextBox");
            this.deceltime1ActualTextBox.BackgroundImage = null;
            this.deceltime1ActualTextBox.Font = null;
            this.deceltime1ActualTextBox.Name = "deceltime1ActualTextBox";
            this.deceltime1ActualTextBox.ReadOnly = true;
            // 
            // accelScurveUnitsLabel
            // 
            this.accelScurveUnitsLabel.AccessibleDescription = null;
            this.accelScurveUnitsLabel.AccessibleName = null;
            resources.ApplyResources(this.accelScurveUnitsLabel, "accelScurveUnitsLabel");
            this.accelScurveUnitsLabel.Font = null;
            this.accelScurveUnitsLabel.Name = "accelScurveUnitsLabel";
            // 
            // label5
            // 
            this.label5.AccessibleDescription = null;
            this.label5.AccessibleName = null;
            resources.ApplyResources(this.label5, "label5");
            this.label5.Font = null;
            this.label5.Name = "label5";
            // 
            // acceltime1ActualTextBox
            // 
            this.acceltime1ActualTextBox.AccessibleDescription = null;
            this.acceltime1ActualTextBox.AccessibleName = null;
            resources.ApplyResources(this.acceltime1ActualTextBox, "acceltime1ActualTextBox");
            this.acceltime1ActualTextBox.BackgroundImage = null;
            this.acceltime1ActualTextBox.Font = null;
            this.acceltime1ActualTextBox.Name = "acceltime1ActualTextBox";
            this.acceltime1ActualTextBox.ReadOnly = true;
            // 
            // accelScurveLabel
            // 
            this.accelScurveLabel.AccessibleDescription = null;
            this.accelScurveLabel.AccessibleName = null;
            resources.ApplyResources(this.accelScurveLabel, "accelScurveLabel");
            this.accelScurveLabel.BackColor = System.Drawing.Color.Transparent;
            this.accelScurveLabel.Font = null;
            this.accelScurveLabel.ForeColor = System.Drawing.Color.Green;
            this.accelScurveLabel.Name = "accelScurveLabel";
            // 
            // acceltime2Label
            // 
            this.acceltime2Label.AccessibleDescription = null;
            this.acceltime2Label.AccessibleName = null;
            resources.ApplyResources(this.acceltime2Label, "acceltime2Label");
            this.acceltime2Label.BackColor = System.Drawing.Color.Transparent;
            this.acceltime2Label.Font = null;
            this.acceltime2Label.ForeColor = System.Drawing.Color.Green;
            this.acceltime2Label.Name = "acceltime2Label";
            // 
            // acceltime1Label
            // 
            this.acceltime1Label.AccessibleDescription = null;
            this.acceltime1Label.AccessibleName = null;
            resources.ApplyResources(this.acceltime1Label, "acceltime1Label");
            this.acceltime1Label.BackColor = System.Drawing.Color.Transparent;
            this.acceltime1Label.Font = null;
            this.acceltime1Label.ForeColor = System.Drawing.Color.Green;
            this.acceltime1Label.Name = "acceltime1Label";
            // 
            // acceltime1Label2
            // 
            this.acceltime1Label2.AccessibleDescription = null;
            this.acceltime1Label2.AccessibleName = null;
            resources.ApplyResources(this.acceltime1Label2, "acceltime1Label2");
            this.acceltime1Label2.Font = null;
            this.acceltime1Label2.Name = "acceltime1Label2";
            // 
            // deceltime1Label2
            // 
            this.deceltime1Label2.AccessibleDescription = null;
            this.deceltime1Label2.AccessibleName = null;
            resources.ApplyResources(this.deceltime1Label2, "deceltime1Label2");
            this.deceltime1Label2.Font = null;
            this.deceltime1Label2.Name = "deceltime1Label2";
            // 
            // deceltime1TextBox
            // 
            this.deceltime1TextBox.AccessibleDescription = null;
            this.deceltime1TextBox.AccessibleName = null;
            resources.ApplyResources(this.deceltime1TextBox, "deceltime1TextBox");
            this.deceltime1TextBox.BackgroundImage = null;
            this.deceltime1TextBox.Font = null;
            this.deceltime1TextBox.KeepFocusWhenInvalid = false;
            this.deceltime1TextBox.Name = "deceltime1TextBox";
            this.deceltime1TextBox.OverrideParameterBounds = false;
            this.deceltime1TextBox.ParameterID = new ParameterID(0, 537, ParameterType.RealParameter);
            this.deceltime1TextBox.ParameterNumber = ((ushort)(537));
            this.deceltime1TextBox.PortNumber = ((ushort)(0));
            this.deceltime1TextBox.UserEngMaxValue = "0";
            this.deceltime1TextBox.UserEngMinValue = "0";
            this.deceltime1TextBox.UserInternalMaxValue = 0;
            this.deceltime1TextBox.UserInternalMinValue = 0;
            this.deceltime1TextBox.TextChanged += new System.EventHandler(this.decelScurveTextBox_TextChanged);
            // 
            // acceltime1TextBox
            // 
            this.acceltime1TextBox.AccessibleDescription = null;
            this.acceltime1TextBox.AccessibleName = null;
            resources.ApplyResources(this.acceltime1TextBox, "acceltime1TextBox");
            this.acceltime1TextBox.BackgroundImage = null;
            this.acceltime1TextBox.Font = null;
            this.acceltime1TextBox.KeepFocusWhenInvalid = false;
            this.acceltime1TextBox.Name = "acceltime1TextBox";
            this.acceltime1TextBox.OverrideParameterBounds = false;
            this.acceltime1TextBox.ParameterID = new ParameterID(0, 535, ParameterType.RealParameter);
            this.acceltime1TextBox.ParameterNumber = ((ushort)(535));
            this.acceltime1TextBox.PortNumber = ((ushort)(0));
            this.acceltime1TextBox.UserEngMaxValue = "0";
            this.acceltime1TextBox.UserEngMinValue = "0";
            this.acceltime1TextBox.UserInternalMaxValue = 0;
            this.acceltime1TextBox.UserInternalMinValue = 0;
            this.acceltime1TextBox.TextChanged += new System.EventHandler(this.accelScurveTextBox_TextChanged);
            // 
            // label6
            // 
            this.label6.AccessibleDescription = null;
            this.label6.AccessibleName = null;
            resources.ApplyResources(this.label6, "label6");
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = null;
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Name = "label6";
            // 
            // label7
            // 
            this.label7.AccessibleDescription = null;
            this.label7.AccessibleName = null;
            resources.ApplyResources(this.label7, "label7");
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = null;
            this.label7.ForeColor = System.Drawing.Color.Green;
            this.label7.Name = "label7";
            // 
            // decelScurveTextBox
            // 
            this.decelScurveTextBox.AccessibleDescription = null;
            this.decelScurveTextBox.AccessibleName = null;
            resources.ApplyResources(this.decelScurveTextBox, "decelScurveTextBox");
            this.decelScurveTextBox.BackgroundImage = null;
            this.decelScurveTextBox.Font = null;
            this.decelScurveTextBox.KeepFocusWhenInvalid = false;
            this.decelScurveTextBox.Name = "decelScurveTextBox";
            this.decelScurveTextBox.OverrideParameterBounds = false;
            this.decelScurveTextBox.ParameterID = new ParameterID(0, 541, ParameterType.RealParameter);
            this.decelScurveTextBox.ParameterNumber = ((ushort)(541));
            this.decelScurveTextBox.PortNumber = ((ushort)(0));
            this.decelScurveTextBox.UserEngMaxValue = "0";
            this.decelScurveTextBox.UserEngMinValue = "0";
            this.decelScurveTextBox.UserInternalMaxValue = 0;
            this.decelScurveTextBox.UserInternalMinValue = 0;
            this.decelScurveTextBox.TextChanged += new System.EventHandler(this.decelScurveTextBox_TextChanged);
            // 
            // accelScurveTextBox
            // 
            this.accelScurveTextBox.AccessibleDescription = null;
            this.accelScurveTextBox.AccessibleName = null;
            resources.ApplyResources(this.accelScurveTextBox, "accelScurveTextBox");
            this.accelScurveTextBox.BackgroundImage = null;
            this.accelScurveTextBox.Font = null;
            this.accelScurveTextBox.KeepFocusWhenInvalid = false;
            this.accelScurveTextBox.Name = "accelScurveTextBox";
            this.accelScurveTextBox.OverrideParameterBounds = false;
            this.accelScurveTextBox.ParameterID = new ParameterID(0, 540, ParameterType.RealParameter);
            this.accelScurveTextBox.ParameterNumber = ((ushort)(540));
            this.accelScurveTextBox.PortNumber = ((ushort)(0));
            this.accelScurveTextBox.UserEngMaxValue = "0";
            this.accelScurveTextBox.UserEngMinValue = "0";
            this.accelScurveTextBox.UserInternalMaxValue = 0;
            this.accelScurveTextBox.UserInternalMinValue = 0;
            this.accelScurveTextBox.TextChanged += new System.EventHandler(this.accelScurveTextBox_TextChanged);
            // 
            // directionModeComboBox
            // 
            this.directionModeComboBox.AccessibleDescription = null;
            this.directionModeComboBox.AccessibleName = null;
            this.directionModeComboBox.AllowReserved = false;
            resources.ApplyResources(this.directionModeComboBox, "directionModeComboBox");
            this.directionModeComboBox.BackgroundImage = null;
            this.directionModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.directionModeComboBox.Font = null;
            this.directionModeComboBox.FormattingEnabled = true;
            this.directionModeComboBox.HideReserved = true;
            this.directionModeComboBox.KeepFocusWhenInvalid = false;
            this.directionModeComboBox.Name = "directionModeComboBox";
            this.directionModeComboBox.ParameterID = new ParameterID(0, 308, ParameterType.RealParameter);
            this.directionModeComboBox.ParameterNumber = ((ushort)(308));
            this.directionModeComboBox.PortNumber = ((ushort)(0));
            this.directionModeComboBox.SelectedEnum = -1;
            this.directionModeComboBox.SelectedIndexChanged += new System.EventHandler(this.directionModeComboBox_SelectedIndexChanged);
            // 
            // GroupBox2
            // 
            this.GroupBox2.AccessibleDescription = null;
            this.GroupBox2.AccessibleName = null;
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.BackgroundImage = null;
            this.GroupBox2.Font = null;
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            // 
            // rampRatesImageTop
            // 
            this.rampRatesImageTop.AccessibleDescription = null;
            this.rampRatesImageTop.AccessibleName = null;
            resources.ApplyResources(this.rampRatesImageTop, "rampRatesImageTop");
            this.rampRatesImageTop.BackgroundImage = null;
            this.rampRatesImageTop.Font = null;
            this.rampRatesImageTop.ImageLocation = null;
            this.rampRatesImageTop.Name = "rampRatesImageTop";
            this.rampRatesImageTop.TabStop = false;
            // 
            // rampRatesImageBottom
            // 
            this.rampRatesImageBottom.AccessibleDescription = null;
            this.rampRatesImageBottom.AccessibleName = null;
            resources.ApplyResources(this.rampRatesImageBottom, "rampRatesImageBottom");
            this.rampRatesImageBottom.BackgroundImage = null;
            this.rampRatesImageBottom.Font = null;
            this.rampRatesImageBottom.ImageLocation = null;
            this.rampRatesImageBottom.Name = "rampRatesImageBottom";
            this.rampRatesImageBottom.TabStop = false;
            // 
            // parameterDescUnits1
            // 
            this.parameterDescUnits1.AccessibleDescription = null;
            this.parameterDescUnits1.AccessibleName = null;
            resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
            this.parameterDescUnits1.BackgroundImage = null;
            this.parameterDescUnits1.Controls.Add(this.directionModeComboBox);
            this.parameterDescUnits1.Font = null;
            this.parameterDescUnits1.Name = "parameterDescUnits1";
            // 
            // PF755_RampSpeedLimits
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.maxRevSpeedLabel);
            this.Controls.Add(this.minRevSpeedLabel);
            this.Controls.Add(this.minFwdSpeedLabel);
            this.Controls.Add(this.maxFwdSpeedLabel);
            this.Controls.Add(this.parameterDescUnits1);
            this.Controls.Add(this.rampRatesImageBottom);
            this.Controls.Add(this.rampRatesImageTop);
            this.Controls.Add(this.GroupBox2);
            this.Controls.Add(this.decelScurveLabel);
            this.Controls.Add(this.deceltime2Label);
            this.Controls.Add(this.decelScurveUnitsLabel);
            this.Controls.Add(this.deceltime1Label);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.deceltime1ActualTextBox);
            this.Controls.Add(this.accelScurveUnitsLabel);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.acceltime1ActualTextBox);
            this.Controls.Add(this.accelScurveLabel);
            this.Controls.Add(this.acceltime2Label);
            this.Controls.Add(this.acceltime1Label);
            this.Controls.Add(this.acceltime1Label2);
            this.Controls.Add(this.deceltime1Label2);
            this.Controls.Add(this.deceltime1TextBox);
            this.Controls.Add(this.acceltime1TextBox);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.decelScurveTextBox);
            this.Controls.Add(this.accelScurveTextBox);
            this.Controls.Add(this.maxRevSpeedLabel1);
            this.Controls.Add(this.maxRevSpeedTextBox);
            this.Controls.Add(this.minRevSpeedLabel1);
            this.Controls.Add(this.minRevSpeedTextBox);
            this.Controls.Add(this.minFwdSpeedLabel1);
            this.Controls.Add(this.minFwdSpeedTextBox);
            this.Controls.Add(this.maxFwdSpeedLabel1);
            this.Controls.Add(this.maxFwdSpeedTextBox);
            this.Controls.Add(this.titleLabel);
            this.Font = null;
            this.Name = "PF755_RampSpeedLimits";
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesImageTop)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rampRatesImageBottom)).EndInit();
            this.parameterDescUnits1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion Constructor override for loading language
    }
}
