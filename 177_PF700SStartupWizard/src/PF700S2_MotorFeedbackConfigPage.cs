/*
 * Presents a wizard page whose controls are bound to port 0 drive parameters for primary and
 * secondary motor feedback selection, feedback-loss actions and two bit flags, and keeps the
 * wizard's following pages in step with those choices. SetupEncoderPrimarySelections and
 * SetupEncoderSecondarySelections each first remove the device pages they inserted earlier. They
 * then read cached parameters 222, 223 and 249 to decide which config page to create and insert
 * after this page. The inserted pages are held in fields so later passes and RemovePages can take
 * them out again. OnLoad and control events drive those passes, IsPageLegal rejects matching
 * primary and secondary choices while the alternate device is on, and leaving the page applies
 * changes unless the wizard was cancelled.
 */
#region

using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;
using PF700S_StartupWizard.My.Resources;

#endregion

namespace PF700S_StartupWizard
{
    /// <summary>
    /// PF700S2 Motor Feedback Device Config Page
    /// </summary>
    public class PF700S2_MotorFeedbackConfigPage : WizardPage
    {
        #region Private Attributes

        private IContainer components;
        protected Label PageDescriptionLabel;
        private Label primaryFeedbackLossActionLabel;
        /// <summary>
        /// Bound to parameter 222, whose cached value picks the primary device page; a change here
        /// rebuilds the primary pages.
        /// </summary>
        protected ParameterComboBox motorFeedbackSelectPrimaryComboBox;
        private Label motorFeedbackSelectPrimaryLabel;
        protected ParameterComboBox motorFeedbackLossConfigPrimaryComboBox;
        /// <summary>
        /// Bound to bit 11 of parameter 147. When checked, both setup methods accept the wider set
        /// of selections (ports 0 and 1 and the serial device types). When clear, they accept only
        /// port 0 or none.
        /// </summary>
        private ParameterCheckBox fullPF700SCheckBox;
        /// <summary>
        /// Bound to bit 16 of parameter 153. It enables the secondary combos, and when it is
        /// unchecked the secondary setup inserts no pages.
        /// </summary>
        protected ParameterRadioButton alternateFeedbackDeviceRadioButton;
        private Label motorFeedbackSelectSecondaryLabel;
        /// <summary>
        /// Bound to parameter 223, whose cached value picks the secondary device page; unlike the
        /// primary combo it allows reserved entries.
        /// </summary>
        protected ParameterComboBox motorFeedbackSelectSecondaryComboBox;
        private Label secondaryFeedbackLossActionLabel;
        protected ParameterComboBox motorFeedbackLossConfigSecondaryComboBox;

        /// <summary>
        /// The page the primary setup last inserted, or null. It is kept so the next pass can
        /// remove it before inserting again, which prevents duplicate pages.
        /// </summary>
        private WizardPage primaryFeedbackDeviceConfigPage;
        /// <summary>
        /// The page the secondary setup last inserted, or null. The primary and secondary passes
        /// each replace only their own page.
        /// </summary>
        private WizardPage secondaryFeedbackDeviceConfigPage;
        /// <summary>
        /// Holds the linear page, which is inserted together with a Stegmann page by either setup.
        /// It is removed only when the side being rebuilt currently holds a Stegmann-type page, or
        /// by RemovePages.
        /// </summary>
        private WizardPage port1FeedbackDeviceConfigPage;

        // Extra
        private bool closeClicked;

        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Constructs a new PF700S2_MotorFeedbackConfigPage form
        /// </summary>
        public PF700S2_MotorFeedbackConfigPage()
        {
            // Creates the bound controls and hooks the primary, secondary and alternate-device
            // change handlers, so those handlers can fire once values load.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// This method is required for the Windows Form Designer support. Don't modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof (PF700S2_MotorFeedbackConfigPage));
            PageDescriptionLabel = new Label();
            motorFeedbackLossConfigPrimaryComboBox = new ParameterComboBox();
            primaryFeedbackLossActionLabel = new Label();
            motorFeedbackSelectPrimaryComboBox = new ParameterComboBox();
            motorFeedbackSelectPrimaryLabel = new Label();
            fullPF700SCheckBox = new ParameterCheckBox();
            alternateFeedbackDeviceRadioButton = new ParameterRadioButton();
            motorFeedbackSelectSecondaryLabel = new Label();
            motorFeedbackSelectSecondaryComboBox = new ParameterComboBox();
            secondaryFeedbackLossActionLabel = new Label();
            motorFeedbackLossConfigSecondaryComboBox = new ParameterComboBox();
            SuspendLayout();
            // 
            // PageDescriptionLabel
            // 
            resources.ApplyResources(PageDescriptionLabel, "PageDescriptionLabel");
            PageDescriptionLabel.Name = "PageDescriptionLabel";
            // 
            // motorFeedbackLossConfigPrimaryComboBox
            // 
            motorFeedbackLossConfigPrimaryComboBox.AllowReserved = false;
            resources.ApplyResources(motorFeedbackLossConfigPrimaryComboBox, "motorFeedbackLossConfigPrimaryComboBox");
            motorFeedbackLossConfigPrimaryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            motorFeedbackLossConfigPrimaryComboBox.HideReserved = true;
            motorFeedbackLossConfigPrimaryComboBox.KeepFocusWhenInvalid = false;
            motorFeedbackLossConfigPrimaryComboBox.Name = "motorFeedbackLossConfigPrimaryComboBox";
            motorFeedbackLossConfigPrimaryComboBox.ParameterID = new ParameterID(0, 365, ParameterType.RealParameter);
            motorFeedbackLossConfigPrimaryComboBox.ParameterNumber = 365;
            motorFeedbackLossConfigPrimaryComboBox.PortNumber = 0;
            motorFeedbackLossConfigPrimaryComboBox.SelectedEnum = -1;
            // 
            // primaryFeedbackLossActionLabel
            // 
            resources.ApplyResources(primaryFeedbackLossActionLabel, "primaryFeedbackLossActionLabel");
            primaryFeedbackLossActionLabel.Name = "primaryFeedbackLossActionLabel";
            // 
            // motorFeedbackSelectPrimaryComboBox
            // 
            motorFeedbackSelectPrimaryComboBox.AllowReserved = false;
            resources.ApplyResources(motorFeedbackSelectPrimaryComboBox, "motorFeedbackSelectPrimaryComboBox");
            motorFeedbackSelectPrimaryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            motorFeedbackSelectPrimaryComboBox.HideReserved = false;
            motorFeedbackSelectPrimaryComboBox.KeepFocusWhenInvalid = false;
            motorFeedbackSelectPrimaryComboBox.Name = "motorFeedbackSelectPrimaryComboBox";
            motorFeedbackSelectPrimaryComboBox.ParameterID = new ParameterID(0, 222, ParameterType.RealParameter);
            motorFeedbackSelectPrimaryComboBox.ParameterNumber = 222;
            motorFeedbackSelectPrimaryComboBox.PortNumber = 0;
            motorFeedbackSelectPrimaryComboBox.SelectedEnum = -1;
            motorFeedbackSelectPrimaryComboBox.SelectedIndexChanged += motorFeedbackSelectPrimaryComboBox_SelectedIndexChanged;
            // 
            // motorFeedbackSelectPrimaryLabel
            // 
            resources.ApplyResources(motorFeedbackSelectPrimaryLabel, "motorFeedbackSelectPrimaryLabel");
            motorFeedbackSelectPrimaryLabel.Name = "motorFeedbackSelectPrimaryLabel";
            // 
            // fullPF700SCheckBox
            // 
            fullPF700SCheckBox.BitNumber = 11;
            fullPF700SCheckBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(fullPF700SCheckBox, "fullPF700SCheckBox");
            fullPF700SCheckBox.Name = "fullPF700SCheckBox";
            fullPF700SCheckBox.ParameterID = new ParameterID(0, 147, ParameterType.RealParameter);
            fullPF700SCheckBox.ParameterNumber = 147;
            // 
            // alternateFeedbackDeviceRadioButton
            // 
            resources.ApplyResources(alternateFeedbackDeviceRadioButton, "alternateFeedbackDeviceRadioButton");
            alternateFeedbackDeviceRadioButton.BitNumber = 16;
            alternateFeedbackDeviceRadioButton.KeepFocusWhenInvalid = false;
            alternateFeedbackDeviceRadioButton.Name = "alternateFeedbackDeviceRadioButton";
            alternateFeedbackDeviceRadioButton.ParameterID = new ParameterID(0, 153, ParameterType.RealParameter);
            alternateFeedbackDeviceRadioButton.ParameterNumber = 153;
            alternateFeedbackDeviceRadioButton.BitStateChanged += alternateFeedbackDeviceRadioButton_BitStateChanged;
            // 
            // motorFeedbackSelectSecondaryLabel
            // 
            resources.ApplyResources(motorFeedbackSelectSecondaryLabel, "motorFeedbackSelectSecondaryLabel");
            motorFeedbackSelectSecondaryLabel.Name = "motorFeedbackSelectSecondaryLabel";
            // 
            // motorFeedbackSelectSecondaryComboBox
            // 
            motorFeedbackSelectSecondaryComboBox.AllowReserved = true;
            resources.ApplyResources(motorFeedbackSelectSecondaryComboBox, "motorFeedbackSelectSecondaryComboBox");
            motorFeedbackSelectSecondaryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            motorFeedbackSelectSecondaryComboBox.HideReserved = false;
            motorFeedbackSelectSecondaryComboBox.KeepFocusWhenInvalid = false;
            motorFeedbackSelectSecondaryComboBox.Name = "motorFeedbackSelectSecondaryComboBox";
            motorFeedbackSelectSecondaryComboBox.ParameterID = new ParameterID(0, 223, ParameterType.RealParameter);
            motorFeedbackSelectSecondaryComboBox.ParameterNumber = 223;
            motorFeedbackSelectSecondaryComboBox.PortNumber = 0;
            motorFeedbackSelectSecondaryComboBox.SelectedEnum = -1;
            motorFeedbackSelectSecondaryComboBox.SelectedIndexChanged += motorFeedbackSelectSecondaryComboBox_SelectedIndexChanged;
            // 
            // secondaryFeedbackLossActionLabel
            // 
            resources.ApplyResources(secondaryFeedbackLossActionLabel, "secondaryFeedbackLossActionLabel");
            secondaryFeedbackLossActionLabel.Name = "secondaryFeedbackLossActionLabel";
            // 
            // motorFeedbackLossConfigSecondaryComboBox
            // 
            motorFeedbackLossConfigSecondaryComboBox.AllowReserved = false;
            resources.ApplyResources(motorFeedbackLossConfigSecondaryComboBox, "motorFeedbackLossConfigSecondaryComboBox");
            motorFeedbackLossConfigSecondaryComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            motorFeedbackLossConfigSecondaryComboBox.HideReserved = true;
            motorFeedbackLossConfigSecondaryComboBox.KeepFocusWhenInvalid = false;
            motorFeedbackLossConfigSecondaryComboBox.Name = "motorFeedbackLossConfigSecondaryComboBox";
            motorFeedbackLossConfigSecondaryComboBox.ParameterID = new ParameterID(0, 366, ParameterType.RealParameter);
            motorFeedbackLossConfigSecondaryComboBox.ParameterNumber = 366;
            motorFeedbackLossConfigSecondaryComboBox.PortNumber = 0;
            motorFeedbackLossConfigSecondaryComboBox.SelectedEnum = -1;
            // 
            // PF700S2_MotorFeedbackConfigPage
            // 
            Controls.Add(motorFeedbackSelectSecondaryLabel);
            Controls.Add(motorFeedbackSelectSecondaryComboBox);
            Controls.Add(secondaryFeedbackLossActionLabel);
            Controls.Add(motorFeedbackLossConfigSecondaryComboBox);
            Controls.Add(alternateFeedbackDeviceRadioButton);
            Controls.Add(fullPF700SCheckBox);
            Controls.Add(motorFeedbackSelectPrimaryLabel);
            Controls.Add(motorFeedbackSelectPrimaryComboBox);
            Controls.Add(primaryFeedbackLossActionLabel);
            Controls.Add(motorFeedbackLossConfigPrimaryComboBox);
            Controls.Add(PageDescriptionLabel);
            Name = "PF700S2_MotorFeedbackConfigPage";
            resources.ApplyResources(this, "$this");
            ResumeLayout(false);
        }

        #endregion

        #region Overrides

        #region OnLoad

        /// <summary>
        /// Builds the dependent device pages for the values currently cached when the page loads.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The combos are filled before the first pass so their selections match the cached
            // parameters that the setup methods read.
            motorFeedbackSelectSecondaryComboBox.LoadParameterComboBox();
            motorFeedbackSelectPrimaryComboBox.LoadParameterComboBox();

            // Primary runs before secondary because the secondary pages are anchored after the
            // primary or linear page when those exist. In the narrow mode this first pass may
            // rewrite 222 or 223 and insert no page for it.
            SetupEncoderPrimarySelections();
            SetupEncoderSecondarySelections();

            // A rewritten value is shown by reloading the combo boxes, and a second Setup pass
            // inserts the pages for it.
            motorFeedbackSelectSecondaryComboBox.LoadParameterComboBox();
            motorFeedbackSelectPrimaryComboBox.LoadParameterComboBox();

            // Each setup removes what the previous pass inserted before adding anything, so
            // running the pair twice leaves one set of pages, not two.
            SetupEncoderPrimarySelections();
            SetupEncoderSecondarySelections();
        }

        #endregion

        #region IsPageLegal

        /// <summary>
        /// Reports whether the wizard may move on. Returns false until the page has loaded, and
        /// also when the alternate device is enabled and both combos show the same entry.
        /// </summary>
        public override bool IsPageLegal()
        {
            if (!WizardPageLoaded) return false;

            // Check to see if the primary and secondary motor feedback devices are the same
            //  if so, the objects will be flagged with an error message.
            if (alternateFeedbackDeviceRadioButton.Checked)
                if (motorFeedbackSelectPrimaryComboBox.SelectedItem.ToString() ==
                    motorFeedbackSelectSecondaryComboBox.SelectedItem.ToString())
                {
                    // Both combos get the error mark so the user sees which pair conflicts; the
                    // text comes from the page's resource strings.
                    Wizard.WizardErrorProvider.SetError(motorFeedbackSelectPrimaryComboBox,
                                                        PF700S2_MotorFeedbackConfigPage2.PrimAndSecCannotBeSame);
                    Wizard.WizardErrorProvider.SetError(motorFeedbackSelectSecondaryComboBox,
                                                        PF700S2_MotorFeedbackConfigPage2.PrimAndSecCannotBeSame);

                    return false;
                }

            // Reached whenever the page is legal, including when the alternate device is off.
            // Empty text clears any mark left by an earlier failed check.
            Wizard.WizardErrorProvider.SetError(motorFeedbackSelectPrimaryComboBox, "");
            Wizard.WizardErrorProvider.SetError(motorFeedbackSelectSecondaryComboBox, "");

            return true;
        }

        #endregion

        #region OnPageShow

        public override void OnPageShow()
        {
            Cursor.Current = Cursors.WaitCursor;

            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region OnWizardCancel

        /// <summary>
        /// Records the cancel so that the unshow step that follows skips writing the page's values.
        /// </summary>
        public override void OnWizardCancel()
        {
            closeClicked = true;
            base.OnWizardCancel();
        }

        #endregion

        #region OnPageUnshow

        public override void OnPageUnshow()
        {
            // Values are applied only when the page is left by navigation. After a cancel they are
            // not applied.
            if (!closeClicked)
                ApplyChanges();

            // Cleared in both cases, so a cancelled page is not left marked as changed.
            Dirty = false;
        }

        #endregion

        #endregion

        #region Event Handlers

        #region alternateFeedbackDeviceRadioButton_BitStateChanged

        /// <summary>
        /// Enables or disables the secondary combos to match the alternate flag, then rebuilds the
        /// secondary pages. Turning the flag off removes any secondary pages and inserts none.
        /// </summary>
        private void alternateFeedbackDeviceRadioButton_BitStateChanged(object sender, EventArgs e)
        {
            motorFeedbackSelectSecondaryComboBox.Enabled = alternateFeedbackDeviceRadioButton.Checked;
            motorFeedbackLossConfigSecondaryComboBox.Enabled = alternateFeedbackDeviceRadioButton.Checked;

            SetupEncoderSecondarySelections();

            // The result is ignored; the call is made for its side effect of setting or clearing
            // the error marks on the two combos.
            IsPageLegal();

            // Focus returns to the radio button after the page rebuild and the error checks.
            alternateFeedbackDeviceRadioButton.Focus();
        }

        #endregion

        #region motorFeedbackSelectPrimaryComboBox_SelectedIndexChanged

        /// <summary>
        /// Rebuilds only the primary pages for the new selection, then re-runs the legality check
        /// to update the error marks.
        /// </summary>
        private void motorFeedbackSelectPrimaryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupEncoderPrimarySelections();

            IsPageLegal();

            motorFeedbackSelectPrimaryComboBox.Focus();
        }

        #endregion

        #region motorFeedbackSelectSecondaryComboBox_SelectedIndexChanged

        /// <summary>
        /// Rebuilds only the secondary pages for the new selection, then re-runs the legality check
        /// to update the error marks.
        /// </summary>
        private void motorFeedbackSelectSecondaryComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupEncoderSecondarySelections();

            IsPageLegal();

            motorFeedbackSelectSecondaryComboBox.Focus();
        }

        #endregion

        #endregion

        #region Events

        #region Private Methods

        #region SetupEncoderPrimarySelections

        /// <summary>
        /// Sets up the Encoder/Resolver/etc pages based on the Primary combo selection
        /// </summary>
        private void SetupEncoderPrimarySelections()
        {
            // First remove any previously inserted pages
            if (primaryFeedbackDeviceConfigPage != null)
                if (primaryFeedbackDeviceConfigPage.GetType() == typeof (PF700S2_StegmannConfigPage))
                    if (port1FeedbackDeviceConfigPage != null)
                    {
                        // A Stegmann-type primary page may have been paired with the linear page,
                        // so the linear page is taken out along with it.
                        Wizard.RemovePage(port1FeedbackDeviceConfigPage);
                        port1FeedbackDeviceConfigPage = null;
                    }
            if (primaryFeedbackDeviceConfigPage != null)
            {
                Wizard.RemovePage(primaryFeedbackDeviceConfigPage);
                primaryFeedbackDeviceConfigPage = null;
            }

            // Narrow mode: only value 0 (port 0) or 2 (none) gets a page decision. Any other value
            // is rewritten rather than shown.
            if (!fullPF700SCheckBox.Checked) // PrimaryFeedbackDevice is Port0
            {
                switch (Wizard.GetCachedParameter(0, 222).InternalValue)
                {
                    case 0: // Port 0
                        primaryFeedbackDeviceConfigPage = new PF700S2_Encoder0ConfigPage();
                        Wizard.InsertPage(primaryFeedbackDeviceConfigPage, this);
                        break;
                    case 2: // No Encoder
                        break;
                    default: // Port1 or CAN_Encoder
                        // The rewrite sets 222 and inserts no page; OnLoad's second pass shows it.
                        // Example: with 222 = 1 and 223 = 0, 222 becomes 2. With 222 = 1 and 223 =
                        // 5, 222 becomes 0.
                        if (Wizard.GetCachedParameter(0, 223).InternalValue == 0)
                            Wizard.GetCachedParameter(0, 222).SetInternalValue(2); // None
                        else
                            Wizard.GetCachedParameter(0, 222).SetInternalValue(0);// Encoder0
                        break;
                }
            }
            else // PrimaryFeedbackDevice is Port 0/1/2
            {
                // Wide mode: values 0, 1 and 5 insert pages; 2, 3 and 4 insert none, and any other
                // value also inserts none.
                switch (Wizard.GetCachedParameter(0, 222).InternalValue)
                {
                    case 0: // Port 0
                        primaryFeedbackDeviceConfigPage = new PF700S2_Encoder0ConfigPage();
                        Wizard.InsertPage(primaryFeedbackDeviceConfigPage, this);
                        break;
                    case 1: // Port 1
                        primaryFeedbackDeviceConfigPage = new PF700S2_Encoder1ConfigPage();
                        Wizard.InsertPage(primaryFeedbackDeviceConfigPage, this);
                        break;
                    case 5:// Serial Comm Encoder
                        // Only the top five bits of parameter 249 are kept. Example: 0x3123 &
                        // 0xF800 = 0x3000, which selects the linear case. A masked value matching
                        // no case inserts no page.
                        switch (Wizard.GetCachedParameter(0, 249).pi.nValue & 0xF800)
                        {
                            case 0x1000: // Resolver
                                primaryFeedbackDeviceConfigPage = new PF700S2_ResolverConfigPage();
                                Wizard.InsertPage(primaryFeedbackDeviceConfigPage, this);
                                break;

                            case 0x2000: // Stegmann
                                primaryFeedbackDeviceConfigPage = new PF700S2_StegmannConfigPage();
                                Wizard.InsertPage(primaryFeedbackDeviceConfigPage, this);
                                break;

                            case 0x3000: // Stegmann linear
                                // Both the linear page and a Stegmann page are inserted after this
                                // page. The Stegmann page is stored as the primary page, which is
                                // what lets the next pass find and remove the linear page.
                                port1FeedbackDeviceConfigPage = new PF700S2_LinearConfigPage();
                                Wizard.InsertPage(port1FeedbackDeviceConfigPage, this);
                                primaryFeedbackDeviceConfigPage = new PF700S2_StegmannConfigPage();
                                Wizard.InsertPage(primaryFeedbackDeviceConfigPage, this);
                                break;

                            case 0x4000: // Heidenhain
                                primaryFeedbackDeviceConfigPage = new PF700S2_HeidenhainConfigPage();
                                Wizard.InsertPage(primaryFeedbackDeviceConfigPage, this);
                                break;
                        }
                        break;

                    case 2: // No Encoder
                    case 3: // Simulated Encoder
                    case 4: // Voltage Feedback
                        // do nothing
                        break;
                }
            }
        }

        #endregion

        #region SetupEncoderSecondarySelections

        /// <summary>
        /// Sets up the Encoder/Resolver/etc pages based on the Secondary combo selection
        /// </summary>
        private void SetupEncoderSecondarySelections()
        {
            // First remove any previously inserted pages
            if (secondaryFeedbackDeviceConfigPage != null)
                if (secondaryFeedbackDeviceConfigPage.GetType() == typeof (PF700S2_StegmannConfigPage))
                    if (port1FeedbackDeviceConfigPage != null)
                    {
                        Wizard.RemovePage(port1FeedbackDeviceConfigPage);
                        port1FeedbackDeviceConfigPage = null;
                    }

            if (secondaryFeedbackDeviceConfigPage != null)
            {
                Wizard.RemovePage(secondaryFeedbackDeviceConfigPage);
                secondaryFeedbackDeviceConfigPage = null;
            }

            // The existing secondary pages are already gone at this point, so an unchecked
            // alternate flag leaves the wizard with no secondary pages.
            if (!alternateFeedbackDeviceRadioButton.Checked)
                return;

            if (!fullPF700SCheckBox.Checked) // SecondaryFeedbackDevice is Port0
            {
                switch (Wizard.GetCachedParameter(0, 223).InternalValue)
                {
                    case 0: // Port 0
                        secondaryFeedbackDeviceConfigPage = new PF700S2_Encoder0ConfigPage();
                        // Secondary pages are anchored after the primary page when one exists, and
                        // otherwise after this page.
                        if (primaryFeedbackDeviceConfigPage == null)
                            Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, this);
                        else
                            Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, primaryFeedbackDeviceConfigPage);
                        break;
                    case 2: // No Encoder
                        break;
                    default: // Port1 or CAN_Encoder
                        // Same narrow-mode rewrite as the primary side, applied to 223 and based
                        // on 222. Example: with 223 = 1 and 222 = 0, 223 becomes 2; with 222 = 5,
                        // 223 becomes 0.
                        if (Wizard.GetCachedParameter(0, 222).InternalValue == 0)
                            Wizard.GetCachedParameter(0, 223).SetInternalValue(2); // None
                        else
                            Wizard.GetCachedParameter(0, 223).SetInternalValue(0);// Encoder0
                        break;
                }
            }
            else // SecondaryFeedbackDevice is Port 0/1/2
            {
                switch (Wizard.GetCachedParameter(0, 223).InternalValue)
                {
                    case 0: // Port 0
                        secondaryFeedbackDeviceConfigPage = new PF700S2_Encoder0ConfigPage();
                        if (primaryFeedbackDeviceConfigPage == null)
                            Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, this);
                        else
                        {
                            // When a linear page exists, port pages go after it rather than
                            // directly after the primary page.
                            if (port1FeedbackDeviceConfigPage == null)
                                Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, primaryFeedbackDeviceConfigPage);
                            else
                                Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, port1FeedbackDeviceConfigPage);
                        }


                        break;
                    case 1: // Port 1
                        secondaryFeedbackDeviceConfigPage = new PF700S2_Encoder1ConfigPage();
                        if (primaryFeedbackDeviceConfigPage == null)
                            Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, this);
                        else
                        {
                            if (port1FeedbackDeviceConfigPage == null)
                                Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, primaryFeedbackDeviceConfigPage);
                            else
                                Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, port1FeedbackDeviceConfigPage);
                        }
                        break;
                    case 5:// Serial Comm Encoder
                        switch (Wizard.GetCachedParameter(0, 249).pi.nValue & 0xF800)
                        {
                            case 0x1000: // Resolver
                                secondaryFeedbackDeviceConfigPage = new PF700S2_ResolverConfigPage();
                                if (primaryFeedbackDeviceConfigPage == null)
                                    Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, this);
                                else
                                    Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, primaryFeedbackDeviceConfigPage);
                                break;

                            case 0x2000: // Stegmann
                                secondaryFeedbackDeviceConfigPage = new PF700S2_StegmannConfigPage();
                                if (primaryFeedbackDeviceConfigPage == null)
                                    Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, this);
                                else
                                    Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, primaryFeedbackDeviceConfigPage);
                                break;

                            case 0x3000: // Stegmann linear
                                // The linear page replaces any reference already in the shared
                                // field, then a Stegmann page is added as the secondary page. Both
                                // are anchored after the primary page, or after this page if there
                                // is none.
                                port1FeedbackDeviceConfigPage = new PF700S2_LinearConfigPage();
                                if (primaryFeedbackDeviceConfigPage == null)
                                    Wizard.InsertPage(port1FeedbackDeviceConfigPage, this);
                                else
                                    Wizard.InsertPage(port1FeedbackDeviceConfigPage, primaryFeedbackDeviceConfigPage);
                                secondaryFeedbackDeviceConfigPage = new PF700S2_StegmannConfigPage();
                                if (primaryFeedbackDeviceConfigPage == null)
                                    Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, this);
                                else
                                    Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, primaryFeedbackDeviceConfigPage);
                                break;

                            case 0x4000: // Heidenhain
                                secondaryFeedbackDeviceConfigPage = new PF700S2_HeidenhainConfigPage();
                                if (primaryFeedbackDeviceConfigPage == null)
                                    Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, this);
                                else
                                    Wizard.InsertPage(secondaryFeedbackDeviceConfigPage, primaryFeedbackDeviceConfigPage);
                                break;

                            // Unmatched masked values leave the secondary field null, so no page
                            // is inserted.
                            default:
                                secondaryFeedbackDeviceConfigPage = null;
                                break;
                        }
                        break;

                    case 2: // No Encoder
                    case 3: // Simulated Encoder
                    case 4: // Voltage Feedback
                        // do nothing
                        break;
                }
            }
        }

        #endregion

        #endregion

        #region Public Methods

        #region RemovePages

        /// <summary>
        /// Added to allow for removing/readding the vendor-specific wizard pages
        /// </summary>
        public void RemovePages()
        {
            // Removes every page this page has inserted and nulls the three fields. A later setup
            // pass can then insert fresh pages without first removing anything.
            if (primaryFeedbackDeviceConfigPage != null)
            {
                Wizard.RemovePage(primaryFeedbackDeviceConfigPage);
                primaryFeedbackDeviceConfigPage = null;
            }

            if (secondaryFeedbackDeviceConfigPage != null)
            {
                Wizard.RemovePage(secondaryFeedbackDeviceConfigPage);
                secondaryFeedbackDeviceConfigPage = null;
            }

            if (port1FeedbackDeviceConfigPage != null)
            {
                Wizard.RemovePage(port1FeedbackDeviceConfigPage);
                port1FeedbackDeviceConfigPage = null;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
